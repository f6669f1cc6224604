/*
 * Computes, for a chosen year and bet type, how many races in each month had at least one of
 * fifteen pronostiqueurs finding exactly as many horses as the bet requires, and shows each
 * month's race count, hit count and percentage. A click handler fixes the bet type, clears the
 * labels and calls LanceStatYear. That method zeroes the monthly totals and runs
 * LoadGloPerfsBarChartDataMonth for months 1 to 12, advancing the progress bar each time. Each
 * monthly load fetches one result list per pronostiqueur through
 * GetGloPerfsOnePronostiqueurOfMonths. AfficheGloStatSortie then writes the twelve label groups
 * from the shared m_tot and tottouche arrays.
 */
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.BLL.Statistiques;
using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade.Combinaison;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour StatPressGloYear.xaml
    /// </summary>

    public partial class StatPressGloYear : Window
    {
        #region

        /// <summary>
        /// Bet type chosen by the last Stat_Click; LancerStat_Click reuses it as is.
        /// </summary>
        private Jeu m_jeu;
        /// <summary>
        /// Year as text, set only in lstYear_SelectionChanged and later converted back with
        /// Convert.ToInt32 for every query.
        /// </summary>
        private string m_year;
        /// <summary>
        /// Races per month, index 0 for January; each monthly load overwrites its own slot.
        /// </summary>
        private readonly double[] m_tot = new double[12];
        /// <summary>
        /// One list per pronostiqueur 1 to 15, each holding one entry per race of the month being
        /// loaded: the value returned for that race, or 55 when the race has no pronostic text.
        /// </summary>
        private List<int> toucher1 = new List<int>();
        private List<int> toucher2 = new List<int>();
        private List<int> toucher3 = new List<int>();
        private List<int> toucher4 = new List<int>();
        private List<int> toucher5 = new List<int>();
        private List<int> toucher6 = new List<int>();
        private List<int> toucher7 = new List<int>();
        private List<int> toucher8 = new List<int>();
        private List<int> toucher9 = new List<int>();
        private List<int> toucher10 = new List<int>();
        private List<int> toucher11 = new List<int>();
        private List<int> toucher12 = new List<int>();
        private List<int> toucher13 = new List<int>();
        private List<int> toucher14 = new List<int>();
        private List<int> toucher15 = new List<int>();
        /// <summary>
        /// Hit count per month, index 0 for January; it is only ever incremented, so it must be
        /// zeroed before each yearly run.
        /// </summary>
        private readonly double[] tottouche = new double[12];

        #endregion

        #region

        public StatPressGloYear()
        {
            InitializeComponent();
            // Index 0 is the current year, so selecting it starts on the current year.
            FillYear();
            lstYear.SelectedIndex = 0;
            for (int i = 0; i < 12; i++)
            {
                m_tot[i] = 0.0;
                tottouche[i] = 0.0;
            }
        }

        #endregion

        #region

        /// <summary>
        /// Offers the current year and the four before it, newest first.
        /// </summary>
        private void FillYear()
        {
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }

        /// <summary>
        /// Takes the month as text ("1" to "12") and fills slot month-1 of m_tot and tottouche.
        /// Example: for "3", a month of 20 races in which 7 races have at least one list entry
        /// equal to the target goes to m_tot[2] = 20 and tottouche[2] = 7.
        /// </summary>
        private void LoadGloPerfsBarChartDataMonth(string m_mois)
        {
            lblError.Content = "";
            // Target hit count: 3 for Tierce, 4 for Quarte, 5 for Quinte; any other Jeu value
            // keeps 3.
            int numero = 3;

            switch (m_jeu)
            {
                case Jeu.TIERCE:
                    numero = 3;
                    break;

                case Jeu.QUARTE:
                    numero = 4;
                    break;

                case Jeu.QUINTE:
                    numero = 5;
                    break;
            }
            // The fifteen calls share the same month and year, so each computes the same course
            // count and returns a list of the same length; the index loop below depends on that.
            toucher1 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 1, m_mois, m_year);
            toucher2 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 2, m_mois, m_year);
            toucher3 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 3, m_mois, m_year);
            toucher4 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 4, m_mois, m_year);
            toucher5 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 5, m_mois, m_year);
            toucher6 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 6, m_mois, m_year);
            toucher7 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 7, m_mois, m_year);
            toucher8 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 8, m_mois, m_year);
            toucher9 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 9, m_mois, m_year);
            toucher10 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 10, m_mois, m_year);
            toucher11 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 11, m_mois, m_year);
            toucher12 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 12, m_mois, m_year);
            toucher13 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 13, m_mois, m_year);
            toucher14 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 14, m_mois, m_year);
            toucher15 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 15, m_mois, m_year);

            // The race count comes from the first list only, which is valid because all fifteen
            // lists have equal length.
            m_tot[Convert.ToInt32(m_mois) - 1] = toucher1.Count();
            for (int i = 0; i < m_tot[Convert.ToInt32(m_mois) - 1]; i++)
            {
                // A race counts once, however many pronostiqueurs reach the target. The 55 entries
                // for races without a pronostic never equal 3, 4 or 5, so those races count toward
                // the total but never as hits.
                if (toucher1.ElementAt(i) == numero || toucher2.ElementAt(i) == numero ||
                    toucher3.ElementAt(i) == numero || toucher4.ElementAt(i) == numero ||
                     toucher5.ElementAt(i) == numero || toucher6.ElementAt(i) == numero ||
                      toucher7.ElementAt(i) == numero || toucher8.ElementAt(i) == numero ||
                       toucher9.ElementAt(i) == numero || toucher10.ElementAt(i) == numero ||
                        toucher11.ElementAt(i) == numero || toucher12.ElementAt(i) == numero ||
                        toucher13.ElementAt(i) == numero || toucher14.ElementAt(i) == numero ||
                        toucher15.ElementAt(i) == numero)
                {
                    tottouche[Convert.ToInt32(m_mois) - 1]++;
                }
            }
        }

        /// <summary>
        /// Months with no races are skipped and keep the empty text left by ResetGloResultat.
        /// </summary>
        private void AfficheGloStatSortie()
        {

            if (m_tot[0] > 0)
            {
                // Singular "course" for exactly one race, plural otherwise.
                lblTotRace1.Content = m_tot[0] > 1 ? m_tot[0].ToString() + " courses" : m_tot[0].ToString() + " course";
                lblNbrFois1.Content = tottouche[0].ToString() + " fois";
                // The percentage is formatted with two decimals and parsed back to a double, which
                // drops trailing zeros. For example, 7/21*100 = 33.333… gives "33.33 %", and
                // 7/20*100 = 35 gives "35.00", then 35, shown as "35 %". The format and the parse
                // both use the current culture, so the decimal separator survives the round trip.
                lblStat1.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[0] / m_tot[0] * 100)).ToString() + " %";
            }

            if (m_tot[1] > 0)
            {
                lblTotRace2.Content = m_tot[1] > 1 ? m_tot[1].ToString() + " courses" : m_tot[1].ToString() + " course";
                lblNbrFois2.Content = tottouche[1].ToString() + " fois";
                lblStat2.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[1] / m_tot[1] * 100)).ToString() + " %";
            }

            if (m_tot[2] > 0)
            {
                lblTotRace3.Content = m_tot[2] > 1 ? m_tot[2].ToString() + " courses" : m_tot[2].ToString() + " course";
                lblNbrFois3.Content = tottouche[2].ToString() + " fois";
                lblStat3.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[2] / m_tot[2] * 100)).ToString() + " %";
            }

            if (m_tot[3] > 0)
            {
                lblTotRace4.Content = m_tot[3] > 1 ? m_tot[3].ToString() + " courses" : m_tot[3].ToString() + " course";
                lblNbrFois4.Content = tottouche[3].ToString() + " fois";
                lblStat4.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[3] / m_tot[3] * 100)).ToString() + " %";
            }

            if (m_tot[4] > 0)
            {
                lblTotRace5.Content = m_tot[4] > 1 ? m_tot[4].ToString() + " courses" : m_tot[4].ToString() + " course";
                lblNbrFois5.Content = tottouche[4].ToString() + " fois";
                lblStat5.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[4] / m_tot[4] * 100)).ToString() + " %";
            }

            if (m_tot[5] > 0)
            {
                lblTotRace6.Content = m_tot[5] > 1 ? m_tot[5].ToString() + " courses" : m_tot[5].ToString() + " course";
                lblNbrFois6.Content = tottouche[5].ToString() + " fois";
                lblStat6.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[5] / m_tot[5] * 100)).ToString() + " %";
            }

            if (m_tot[6] > 0)
            {
                lblTotRace7.Content = m_tot[6] > 1 ? m_tot[6].ToString() + " courses" : m_tot[6].ToString() + " course";
                lblNbrFois7.Content = tottouche[6].ToString() + " fois";
                lblStat7.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[6] / m_tot[6] * 100)).ToString() + " %";
            }
            if (m_tot[7] > 0)
            {
                lblTotRace8.Content = m_tot[7] > 1 ? m_tot[7].ToString() + " courses" : m_tot[7].ToString() + " course";
                lblNbrFois8.Content = tottouche[7].ToString() + " fois";
                lblStat8.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[7] / m_tot[7] * 100)).ToString() + " %";
            }
            if (m_tot[8] > 0)
            {
                lblTotRace9.Content = m_tot[8] > 1 ? m_tot[8].ToString() + " courses" : m_tot[8].ToString() + " course";
                lblNbrFois9.Content = tottouche[8].ToString() + " fois";
                lblStat9.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[8] / m_tot[8] * 100)).ToString() + " %";
            }
            if (m_tot[9] > 0)
            {
                lblTotRace10.Content = m_tot[9] > 1 ? m_tot[9].ToString() + " courses" : m_tot[9].ToString() + " course";
                lblNbrFois10.Content = tottouche[9].ToString() + " fois";
                lblStat10.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[9] / m_tot[9] * 100)).ToString() + " %";
            }
            if (m_tot[10] > 0)
            {
                lblTotRace11.Content = m_tot[10] > 1 ? m_tot[10].ToString() + " courses" : m_tot[10].ToString() + " course";
                lblNbrFois11.Content = tottouche[10].ToString() + " fois";
                lblStat11.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[10] / m_tot[10] * 100)).ToString() + " %";
            }
            if (m_tot[11] > 0)
            {
                lblTotRace12.Content = m_tot[11] > 1 ? m_tot[11].ToString() + " courses" : m_tot[11].ToString() + " course";
                lblNbrFois12.Content = tottouche[11].ToString() + " fois";
                lblStat12.Content = Convert.ToDouble(string.Format("{0:0.00}", tottouche[11] / m_tot[11] * 100)).ToString() + " %";
            }
        }

        /// <summary>
        /// Empties the error label and the three labels of all twelve months, so figures from an
        /// earlier year or bet type cannot remain on screen.
        /// </summary>
        private void ResetGloResultat()
        {
            lblError.Content = "";
            lblNbrFois1.Content = "";
            lblStat1.Content = "";
            lblTotRace1.Content = "";

            lblNbrFois2.Content = "";
            lblStat2.Content = "";
            lblTotRace2.Content = "";

            lblNbrFois3.Content = "";
            lblStat3.Content = "";
            lblTotRace3.Content = "";

            lblNbrFois4.Content = "";
            lblStat4.Content = "";
            lblTotRace4.Content = "";

            lblNbrFois5.Content = "";
            lblStat5.Content = "";
            lblTotRace5.Content = "";

            lblNbrFois6.Content = "";
            lblStat6.Content = "";
            lblTotRace6.Content = "";

            lblNbrFois7.Content = "";
            lblStat7.Content = "";
            lblTotRace7.Content = "";

            lblNbrFois8.Content = "";
            lblStat8.Content = "";
            lblTotRace8.Content = "";

            lblNbrFois9.Content = "";
            lblStat9.Content = "";
            lblTotRace9.Content = "";

            lblNbrFois10.Content = "";
            lblStat10.Content = "";
            lblTotRace10.Content = "";

            lblNbrFois11.Content = "";
            lblStat11.Content = "";
            lblTotRace11.Content = "";

            lblNbrFois12.Content = "";
            lblStat12.Content = "";
            lblTotRace12.Content = "";
        }

        /// <summary>
        /// Returns one entry per race of the month, in row order, for the given pronostiqueur
        /// number.
        /// </summary>
        private List<int> GetGloPerfsOnePronostiqueurOfMonths(Jeu p_jeu, byte p_pronostiqueur, string p_mois, string p_year)
        {
            // The loop below reads this many rows, so the list length always equals this count.
            byte courses = CoursesProvider.GetNbrCourseInMonth(Convert.ToInt32(p_mois), Convert.ToInt32(p_year));
            string[,] tabResult;
            string[] tab = new string[8];
            string[] prono = new string[5];
            int numero = 0;
            string texte = "";
            List<int> toucher = new List<int>();

            tabResult = DataCourse.Data_GetMonthPronosOfOnePress(Convert.ToInt32(p_year), Convert.ToInt32(p_mois), p_pronostiqueur);

            // Rows run from 1 to courses inclusive; row 0 is not read. The bound is computed as an
            // int, so it does not wrap even when courses is 255.
            for (byte i = 1; i < courses + 1; i++)
            {
                // Columns 0 to 7 go as an eight-element array, together with the length 8, to
                // CombienChevauxTrouverForOneProno.
                tab = new string[8] { tabResult[i, 0], tabResult[i, 1], tabResult[i, 2], tabResult[i, 3], tabResult[i, 4], tabResult[i, 5], tabResult[i, 6], tabResult[i, 7] };
                // Column 9 holds the pronostic text; null becomes empty, and the ends are trimmed
                // so that Split does not produce empty leading or trailing entries.
                texte = tabResult[i, 9] == null ? "" : tabResult[i, 9].ToString().TrimStart().TrimEnd();
                if (texte != "")
                {
                    // Splits on single spaces only, so two spaces in a row would leave an empty
                    // element in prono.
                    prono = texte.Split(' ');
                    numero = StatisticProvider.CombienChevauxTrouverForOneProno(p_jeu, tab, prono, 8);
                    toucher.Add(numero);
                }
                else
                {
                    // 55 marks a race without pronostic text; it can never match the 3, 4 or 5
                    // that LoadGloPerfsBarChartDataMonth looks for.
                    toucher.Add(55);
                }
            }

            return toucher;
        }

        #endregion

        #region Events

        /// <summary>
        /// Clears the results because they belong to the previously selected year.
        /// </summary>
        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            m_year = lstYear.SelectedValue.ToString();
            ResetGloResultat();
        }

        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            // Invoking at Background priority from the UI thread lets pending rendering run first,
            // so "Patientez..." is drawn before the work that follows holds the thread.
            lblError.Dispatcher.Invoke(new Action(() => lblError.Content = "Patientez..."), System.Windows.Threading.DispatcherPriority.Background);
            System.Threading.Thread.Sleep(2000);

            // Tag "3" selects Tierce and "4" selects Quarte; any other tag selects Quinte.
            if (((RadioButton)sender).Tag.ToString() == "3")
            {
                m_jeu = Jeu.TIERCE;
            }
            else if (((RadioButton)sender).Tag.ToString() == "4")
            {
                m_jeu = Jeu.QUARTE;
            }
            else
            {
                m_jeu = Jeu.QUINTE;
            }
            ResetGloResultat();
            LanceStatYear();
        }

        /// <summary>
        /// Runs on the UI thread; every monthly load, and so every data query, completes before the
        /// labels are written at the end.
        /// </summary>
        private void LanceStatYear()
        {
            // The bar starts at 1 and gains 1 per month, so after twelve months it reaches the
            // maximum of 13, and then it is set back to 0.
            Pbar.Minimum = 0;
            Pbar.Value = 1;
            Pbar.Maximum = 13;
            // Required before every run: tottouche only grows, and months whose slots were not
            // overwritten would otherwise keep old totals.
            for (int i = 0; i < 12; i++)
            {
                m_tot[i] = 0.0;
                tottouche[i] = 0.0;
            }
            lblError.Dispatcher.Invoke(new Action(() => lblError.Content = ""), System.Windows.Threading.DispatcherPriority.Background);
            for (int i = 1; i < 13; i++)
            {
                LoadGloPerfsBarChartDataMonth(i.ToString());
                // The Background-priority invoke lets the bar repaint between months while the
                // loop holds the UI thread.
                Pbar.Dispatcher.Invoke(new Action(() => Pbar.Value = Pbar.Value + 1), System.Windows.Threading.DispatcherPriority.Background);
            }
            Pbar.Value = 0;
            AfficheGloStatSortie();
        }

        /// <summary>
        /// Recomputes with the stored year and bet type, without clearing the labels first; months
        /// with no races keep whatever text they had.
        /// </summary>
        private void LancerStat_Click(object sender, MouseButtonEventArgs e)
        {
            lblError.Dispatcher.Invoke(new Action(() => lblError.Content = "Patientez..."), System.Windows.Threading.DispatcherPriority.Background);
            System.Threading.Thread.Sleep(2000);
            LanceStatYear();
        }

        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BigService.OpenHtml(sender);
        }

        #endregion
    }
}
