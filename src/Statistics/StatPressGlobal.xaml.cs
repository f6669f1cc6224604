/*
 * Computes, for a chosen month, year and bet type, how many of that month's races were hit by at
 * least one of fifteen press forecasters. Each forecaster number from 1 to 15 gets a list of
 * per-race scores. A race counts when any forecaster's score equals the number of horses the bet
 * needs. The list handlers only store month and year and hide the old result. The search click and
 * the bet-type radio click run the computation and display totals and a percentage. The curves
 * button reuses the fifteen lists, so it needs a displayed result first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade.Combinaison;
using EVVOTIX.BLL.CommonServices;


namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour StatPressGlobal.xaml
    /// </summary>
    public partial class StatPressGlobal : Window
    {
        /// <summary>
        /// Bet type set by Stat_Click; it picks the target score and is passed to the scorer and to
        /// the curves window.
        /// </summary>
        private Jeu m_jeu;
        /// <summary>
        /// One list per forecaster number, from toucher1 for number 1 to toucher15 for number 15.
        /// Each is replaced on every computation; element i is the score of the i-th race of the
        /// month, or 55 when that race had no arrival string.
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
        /// Month (1-based) and year are kept as strings from the list selections and converted to
        /// int only when querying data.
        /// </summary>
        private string m_mois;
        private string m_year;
        /// <summary>
        /// Race count and hit count are doubles so that tottouche / m_tot gives a fractional
        /// percentage.
        /// </summary>
        private double m_tot;
        private double tottouche;

        public StatPressGlobal()
        {
            InitializeComponent();
            // The month list is indexed from 0, so the current month is month-1;
            // lstMois_SelectionChanged adds the 1 back.
            lstMois.SelectedIndex = DateTime.Now.Month-1;
            // Years must be added before index 0 is selected; index 0 is the current year.
            FillYear();
            lstYear.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills the current year first, then the four previous ones, so the list runs newest to
        /// oldest.
        /// </summary>
        private void FillYear()
        {
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year-1);
            lstYear.Items.Add(DateTime.Now.Year-2);
            lstYear.Items.Add(DateTime.Now.Year-3);
            lstYear.Items.Add(DateTime.Now.Year-4);
        }

        /// <summary>
        /// Totals are reset so that repeated runs do not accumulate. The bar maximum of 16 is one
        /// step per forecaster plus one final display step.
        /// </summary>
        private void LoadGloPerfsBarChartDataMonth()
        {
            lblError.Content = "";
            Pbar.Value = 0;
            m_tot = 0;
            tottouche = 0;
            Pbar.Maximum = 16;

            // Target score for a hit, mapped from the bet type: 3, 4 or 5 horses. A bet type
            // outside the switch keeps 3.
            int colonne = 3;

            switch (m_jeu)
            {
                case Jeu.TIERCE:
                    colonne = 3;
                    break;

                case Jeu.QUARTE:
                    colonne = 4;
                    break;

                case Jeu.QUINTE:
                    colonne = 5;
                    break;
            }
            // Each forecaster is loaded in turn, and the bar advances after each load through the
            // dispatcher at Render priority.
            this.toucher1 = this.GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 1, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher2 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 2, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher3 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 3, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher4 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 4, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher5 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 5, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher6 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 6, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher7 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 7, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher8 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 8, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher9 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 9, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher10 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 10, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher11 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 11, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher12 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 12, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher13 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 13, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher14 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 14, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);
            toucher15 = GetGloPerfsOnePronostiqueurOfMonths(m_jeu, 15, m_mois, m_year);
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                                        System.Windows.Threading.DispatcherPriority.Render);

            // All fifteen lists have one entry per race of the same month and year, so the first
            // list's length is the race count.
            m_tot = this.toucher1.Count(); // en faisant la somme du premier suffit! les autres ont le meme nbr d'elts

            // A race counts once even if several forecasters hit it. For example, in QUARTE with
            // 20 races, a race where forecasters 2 and 7 both score 4 adds 1. Races marked 55
            // never match 3, 4 or 5, but they still count in m_tot.
            for (int i = 0; i < m_tot; i++)
            {
                if (this.toucher1.ElementAt(i) == colonne ||
                   this.toucher2.ElementAt(i) == colonne ||
                   this.toucher3.ElementAt(i) == colonne ||
                   this.toucher4.ElementAt(i) == colonne ||
                   this.toucher5.ElementAt(i) == colonne ||
                   this.toucher6.ElementAt(i) == colonne ||
                   this.toucher7.ElementAt(i) == colonne ||
                   this.toucher8.ElementAt(i) == colonne ||
                   this.toucher9.ElementAt(i) == colonne ||
                   this.toucher10.ElementAt(i) == colonne ||
                   this.toucher11.ElementAt(i) == colonne ||
                   this.toucher12.ElementAt(i) == colonne ||
                   this.toucher13.ElementAt(i) == colonne ||
                   this.toucher14.ElementAt(i) == colonne ||
                   this.toucher15.ElementAt(i) == colonne)

                {
                    tottouche = tottouche + 1;
                }
            }
            //Affiche
            Pbar.Dispatcher.Invoke((Action)(() => Pbar.Value = Pbar.Value + 1),
                            System.Windows.Threading.DispatcherPriority.Render);
            // The bar is returned to 0 once the final step is shown, ready for the next run.
            Pbar.Value = 0;
            AfficheGloStatSortie();
        }

        /// <summary>
        /// With no races, only the error label is set and the grid stays hidden. The percentage is
        /// rounded to two decimals, then parsed and printed again so that trailing zeros drop. For
        /// example, 7 hits in 20 races gives "35 %", and 7 in 30 gives "23.33 %".
        /// </summary>
        private void AfficheGloStatSortie()
        {
            if (m_tot > 0)
            {    
                    grille.Visibility = Visibility.Visible;
                    // Singular wording is used only below 2 races.
                    lblTotRace.Content = (m_tot < 2 ) ? m_tot + " course" : (m_tot + " courses");
                    lblNbrFois.Content = tottouche + " fois";
                    lblStat.Content = (Convert.ToDouble(string.Format("{0:0.00}",(tottouche / m_tot * 100))).ToString()) + " %";
            }
            else
            {
                lblError.Content = "Aucune statistiques sur cette période !";
            }
        
        }

        /// <summary>
        /// A hidden grid is the signal GoCourbes_Click reads as "no current result", so every reset
        /// also blocks the curves window.
        /// </summary>
        private void ResetGloResultat()
        {
            grille.Visibility = Visibility.Hidden;
            lblError.Content = "";
        }

        /// <summary>
        /// Returns one score per race of the month. Forecast rows are read from index 1 up to
        /// nbrCourse; row 0 is not used. Columns 0 to 7 hold the forecast horses, and column 9
        /// holds the space-separated arrival. An empty arrival yields the marker 55 instead of a
        /// score.
        /// </summary>
        private List<int> GetGloPerfsOnePronostiqueurOfMonths(Jeu p_jeu, byte p_pronostiqueur, string p_mois, string p_year)
        {
            byte nbrCourse = CoursesProvider.GetNbrCourseInMonth(Convert.ToInt32(p_mois), Convert.ToInt32(p_year));
            String[,] MesData;
            String[] ppMesData = new String[8];
            String[] pp = new String[5];
            int _touche = 0;
            string _pp = "";

            List<int> oTouchePosition = new List<int>();

            MesData = DataCourse.Data_GetMonthPronosOfOnePress(Convert.ToInt32(p_year), Convert.ToInt32(p_mois), p_pronostiqueur);

            for (byte i = 1; i < nbrCourse + 1; i++)
            {

                //pour chaque code course on lance une statistique 
                ppMesData = new String[] { MesData[i, 0], MesData[i, 1], MesData[i, 2], MesData[i, 3],
                    MesData[i, 4], MesData[i, 5], MesData[i, 6], MesData[i, 7] };
                // Trimming both ends stops Split from producing empty leading or trailing tokens;
                // repeated inner spaces would still yield empty ones.
                _pp = (MesData[i, 9] == null || MesData[i, 9] == "") ? "" : MesData[i, 9].ToString().TrimStart().TrimEnd();

                if (_pp != "")
                {
                    pp = _pp.Split(' ');
                    // The eight forecast horses and the arrival tokens go to the statistics
                    // provider, which returns the score stored for this race.
                    _touche = BLL.Statistiques.StatisticProvider.CombienChevauxTrouverForOneProno(p_jeu, ppMesData, pp, 8);
                    oTouchePosition.Add(_touche);
                }
                else
                    oTouchePosition.Add(55);
            }
            return (oTouchePosition);
        }

        /// <summary>
        /// A new year invalidates the shown result, so it is hidden but not recomputed until a
        /// search or radio click.
        /// </summary>
        void lstYear_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            m_year = lstYear.SelectedValue.ToString();
            this.ResetGloResultat();
        }

        /// <summary>
        /// The search click recomputes with whatever month, year and bet type are currently stored.
        /// </summary>
        private void LancerStat_Click(object sender, MouseButtonEventArgs e)
        {
            ResetGloResultat();
            this.LoadGloPerfsBarChartDataMonth();
        }

        private void Stat_Click(object sender, RoutedEventArgs e)
        {

            // Tag "3" selects TIERCE and "4" selects QUARTE. Any other tag falls through to
            // QUINTE. Unlike the list handlers, a radio click recomputes at once.
            if (((RadioButton)sender).Tag.ToString() == "3")
                m_jeu = Jeu.TIERCE;
            else if (((RadioButton)sender).Tag.ToString() == "4")
                m_jeu = Jeu.QUARTE;
            else
                m_jeu = Jeu.QUINTE;

            this.ResetGloResultat();
            this.LoadGloPerfsBarChartDataMonth();
        }

        void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Month stored 1-based to match the data queries.
            m_mois = (lstMois.SelectedIndex + 1).ToString();
            this.ResetGloResultat();
        }

        private void GoCourbes_Click(object sender, MouseButtonEventArgs e)
        {
            // The grid is also hidden when the last run found no races or after any selection
            // change, so curves open only for a result on screen.
            if (grille.Visibility == Visibility.Hidden)
                lblError.Content = "Cliquez d'abord sur le bouton Recherche.";
            else
            {
                // The curves window receives the lists and bet type of the last computation and is
                // shown modally.
                CourbePressGlobal cpg = new CourbePressGlobal(toucher1, toucher2, toucher3, toucher4, toucher5, toucher6, toucher7, toucher8,
                    toucher9, toucher10, toucher11, toucher12, toucher13, toucher14, toucher15, m_jeu);
                cpg.ShowDialog();
            }
        }

        /// <summary>
        /// The yearly statistics window is opened modally and takes nothing from this window's
        /// state.
        /// </summary>
        private void GoStatYear_Click(object sender, MouseButtonEventArgs e)
        {
            StatPressGloYear spgy = new StatPressGloYear();
            spgy.ShowDialog();
        }

        /// <summary>
        /// The clicked element is handed to BigService.OpenHtml.
        /// </summary>
        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BigService.OpenHtml(sender);
        }
    }
}
