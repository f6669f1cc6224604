#region Using

using System;
using System.Collections.Generic;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using Pelvonia.BLL.Combinaison;
using System.Windows;
using System.Windows.Input;
using System.Timers;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Threading;

#endregion

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour CourbePropositionPanierYear.xaml
    /// </summary>
    public partial class CourbePropositionPanierYear : Window
    {
        private byte m_partant;
        private string m_year;
        private double statos;

        private Jeu m_jeu;

        /// <summary>
        /// The header reads the year string followed by the bet type's enum name in parentheses,
        /// with two spaces before the parenthesis.
        /// </summary>
        public CourbePropositionPanierYear(string p_year, Jeu p_jeu)
        {
            InitializeComponent();
            
            m_jeu = p_jeu;
            lblYear.Content = p_year + "  (" + m_jeu.ToString() + ")";
            m_year = p_year;
        }


        /// <summary>
        /// The three increment methods behave the same. ProgressBar coerces Value to its Maximum,
        /// so extra calls stop moving the bar.
        /// </summary>
        private void IncrementProgress1()
        {

            Pbar.Value += 1;
        }
        private void IncrementProgress2()
        {

            Pbar.Value += 1;
        }
        private void IncrementProgress3()
        {

            Pbar.Value += 1;
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            lblStat.Content = "";
            // Any bet type other than TIERCE or QUARTE takes the K branch. Convert.ToInt32 throws
            // FormatException on a non-numeric year.
            if(m_jeu == Jeu.TIERCE)
                GoStatExpertT(Convert.ToInt32(m_year));
            else if (m_jeu == Jeu.QUARTE)
                GoStatExpertQ(Convert.ToInt32(m_year));
            else
                GoStatExpertK(Convert.ToInt32(m_year));

    
        }

        #region calc

        private void GoStatExpertT(int p_year)
        {
            GoStatExpert(p_year, Jeu.TIERCE, IncrementProgress1);
        }

        private void GoStatExpertQ(int p_year)
        {
            GoStatExpert(p_year, Jeu.QUARTE, IncrementProgress2);
        }

        private void GoStatExpertK(int p_year)
        {
            GoStatExpert(p_year, Jeu.QUINTE, IncrementProgress3);
        }

        private void GoStatExpert(int p_year, Jeu p_jeu, Action p_increment)
        {
            ((LineSeries)ExpertChart.Series[0]).ItemsSource = GetPerfsOfYear(p_year, p_jeu, false, Pbar, p_increment, out statos);
            lblStat.Content = "Performance proposition Panier : " + string.Format("{0:P}", statos);
        }

        /// <summary>
        /// Walks the days of p_year and gives, month by month, the share in % of the month's races
        /// that are hits, over the month's race count as the month windows divide; p_statos is the
        /// share over the year and p_increment moves p_bar on. A hit is counted as
        /// CourbePropoPanier counts it, or with p_simul as CourbePropoSimul does. Also used by
        /// CourbePropositionSimulYear.
        /// </summary>
        internal static List<KeyValuePair<string, double>> GetPerfsOfYear(int p_year, Jeu p_jeu, bool p_simul, ProgressBar p_bar, Action p_increment, out double p_statos)
        {
            List<KeyValuePair<string, double>> performances = new List<KeyValuePair<string, double>>();
            double touches = 0;
            string strArrivee;
            bool touche;

            p_bar.Value = 0;
            p_bar.Maximum = 12;
            for (int mois = 1; mois <= 12; mois++)
            {
                double touchesMois = 0;
                for (int jour = 1; jour <= DateTime.DaysInMonth(p_year, mois); jour++)
                {
                    int idcourse = BigService.CreateIDCourse(new DateTime(p_year, mois, jour));
                    if (CoursesProvider.GetNbrPartant(idcourse) == 0)
                        continue;
                    string[,] pronos = DataCourse.GetAllPronosOneRaceInGrille(idcourse, out strArrivee);
                    if (strArrivee == "")
                        continue;
                    byte[] arrivee = BigService.ConvertArrivToByte(strArrivee);
                    byte[,] combis = GetCombisProno1(p_jeu, pronos);
                    if (p_simul)
                        touche = CourbePropositionSimulYear.IsSimulArriveePropose(p_jeu, idcourse, combis, arrivee);
                    else
                        touche = IsPanierArriveePropose(combis, DataCourse.GetIndices(idcourse), arrivee);
                    if (touche)
                        touchesMois++;
                }
                int nbrCourseInMonth = CoursesProvider.GetNbrCourseInMonth(mois, p_year);
                performances.Add(new KeyValuePair<string, double>(BigService.GetStringMonth(mois.ToString()), nbrCourseInMonth == 0 ? 0 : touchesMois / nbrCourseInMonth * 100));
                touches += touchesMois;
                // Invoked at Background priority so the bar repaints while this loop holds the UI
                // thread, as the month windows do.
                p_bar.Dispatcher.Invoke(p_increment, DispatcherPriority.Background);
            }
            p_bar.Value = 0;
            int nbrCourseInYear = CoursesProvider.GetNbrCourseInYear(p_year);
            p_statos = nbrCourseInYear == 0 ? 0 : touches / nbrCourseInYear;
            return performances;
        }

        /// <summary>
        /// The combinations of the game's horse count from the first tipster's eight picks (row 0
        /// of p_pronos).
        /// </summary>
        private static byte[,] GetCombisProno1(Jeu p_jeu, string[,] p_pronos)
        {
            byte[] prono1 = new byte[8];
            for (int c = 0; c < 8; c++)
                prono1[c] = Convert.ToByte(p_pronos[0, c]);

            if (p_jeu == Jeu.TIERCE)
                return PronosPress.CreateCombiJeuTForPropo(prono1);
            else if (p_jeu == Jeu.QUARTE)
                return PronosPress.CreateCombiJeuQForPropo(prono1);
            else
                return PronosPress.CreateCombiJeuKForPropo(prono1);
        }

        /// <summary>
        /// A hit as CourbePropoPanier counts it: the basket of the first finishers is among the six
        /// baskets that the most combinations fall in, untransformed, PXX then P12 to P30 first on
        /// equal counts. No hit when the arrival's first horse is 0.
        /// </summary>
        private static bool IsPanierArriveePropose(byte[,] p_combis, string[] p_indices, byte[] p_arrivee)
        {
            string[] paniers = new string[20];
            byte[] postOrder = new byte[20];
            int nbrChevaux = p_combis.GetLength(1);
            double dblPost;

            if (p_arrivee[0] == 0)
                return false;

            paniers[0] = "PXX";
            for (int p = 1; p < 20; p++)
                paniers[p] = "P" + (p + 11).ToString();
            for (int j = 0; j < p_combis.GetLength(0); j++)
            {
                dblPost = 0;
                for (int k = 0; k < nbrChevaux; k++)
                    dblPost += Convert.ToDouble(p_indices[p_combis[j, k] - 1]);
                string panier = "P" + Math.Floor((100 - dblPost + 200) / 10 * 10 / 10).ToString();
                for (int p = 0; p < 20; p++)
                {
                    if (paniers[p] == panier)
                        postOrder[p]++;
                }
            }

            dblPost = 0;
            for (int k = 0; k < nbrChevaux; k++)
                dblPost += Convert.ToDouble(p_indices[p_arrivee[k] - 1]);
            return IsInTop(paniers, postOrder, 6, "P" + Math.Floor((100 - dblPost + 200) / 10 * 10 / 10).ToString());
        }

        /// <summary>
        /// Tells whether p_valeur is one of the p_top keys of highest count, the earlier key first
        /// on equal counts, as the month windows' stable descending sort takes them. Also used by
        /// CourbePropositionSimulYear.
        /// </summary>
        internal static bool IsInTop(string[] p_cles, byte[] p_nbr, int p_top, string p_valeur)
        {
            bool[] pris = new bool[p_cles.Length];
            for (int rang = 0; rang < p_top; rang++)
            {
                int meilleur = -1;
                for (int c = 0; c < p_cles.Length; c++)
                {
                    if (!pris[c] && (meilleur == -1 || p_nbr[c] > p_nbr[meilleur]))
                        meilleur = c;
                }
                pris[meilleur] = true;
                if (p_cles[meilleur] == p_valeur)
                    return true;
            }
            return false;
        }

        #endregion
    }
}
