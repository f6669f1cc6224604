#region Using

using System;
using System.Collections.Generic;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using System.Windows;
using System.Windows.Input;
using System.Timers;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Threading;
using Pelvonia.BLL.Combinaison;

#endregion

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour CourbePropositionSimulYear.xaml
    /// </summary>
    public partial class CourbePropositionSimulYear : Window
    {
        private byte m_partant;
        private string m_year;
        private double statos;

        private Jeu m_jeu;

        /// <summary>
        /// The year stays a string until the click handler converts it. The label shows it with the
        /// enum name of the bet type.
        /// </summary>
        public CourbePropositionSimulYear(string p_year, Jeu p_jeu)
        {
            InitializeComponent();
            
            m_jeu = p_jeu;
            lblYear.Content = p_year + "  (" + m_jeu.ToString() + ")";
            m_year = p_year;
        }


        /// <summary>
        /// The three increment methods behave the same. ProgressBar coerces Value into its
        /// Minimum–Maximum range.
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
            // lblStat is cleared before the branch. Every bet type other than TIERCE and QUARTE
            // falls through to the K branch.
            if (m_jeu == Jeu.TIERCE)
                GoStatExpertT(Convert.ToInt32(m_year));
            else if (m_jeu == Jeu.QUARTE)
                GoStatExpertQ(Convert.ToInt32(m_year));
            else
                GoStatExpertK(Convert.ToInt32(m_year));
        }

        #region calc

        private void GoStatExpertT(int p_year)
        {
            GoStatExpert(p_year, Jeu.TIERCE);
        }

        private void GoStatExpertQ(int p_year)
        {
            GoStatExpert(p_year, Jeu.QUARTE);
        }

        private void GoStatExpertK(int p_year)
        {
            GoStatExpert(p_year, Jeu.QUINTE);
        }

        /// <summary>
        /// Counts each month of p_year as CourbePropoSimul counts its month: the races whose
        /// simulator band is proposed, over the month's race count, in %. statos is the share over
        /// the year.
        /// </summary>
        private void GoStatExpert(int p_year, Jeu p_jeu)
        {
            List<KeyValuePair<string, double>> performances = new List<KeyValuePair<string, double>>();
            double touches = 0;
            string ordreArrivTransform;

            Pbar.Value = 0;
            Pbar.Maximum = 12;
            for (int mois = 1; mois <= 12; mois++)
            {
                double touchesMois = 0;
                for (int jour = 1; jour <= DateTime.DaysInMonth(p_year, mois); jour++)
                {
                    int idcourse = BigService.CreateIDCourse(new DateTime(p_year, mois, jour));
                    m_partant = CoursesProvider.GetNbrPartant(idcourse);
                    if (m_partant == 0)
                        continue;
                    string[,] pronos = DataCourse.GetAllPronosOneRaceInGrille(idcourse, out ordreArrivTransform);
                    if (ordreArrivTransform != "" && IsSimulArriveePropose(p_jeu, idcourse, pronos, BigService.ConvertArrivToByte(ordreArrivTransform)))
                        touchesMois++;
                }
                int ncr = CoursesProvider.GetNbrCourseInMonth(mois, p_year);
                performances.Add(new KeyValuePair<string, double>(BigService.GetStringMonth(mois.ToString()), ncr == 0 ? 0 : touchesMois / ncr * 100));
                touches += touchesMois;
                Pbar.Dispatcher.Invoke(new Action(IncrementProgress1), DispatcherPriority.Background);
            }
            Pbar.Value = 0;
            int nbrCourseInYear = CoursesProvider.GetNbrCourseInYear(p_year);
            statos = nbrCourseInYear == 0 ? 0 : touches / nbrCourseInYear;
            ((LineSeries)ExpertChart.Series[0]).ItemsSource = performances;
            lblStat.Content = "Performance proposition Simulator : " + string.Format("{0:P}", statos);
        }

        /// <summary>
        /// A hit as CourbePropoSimul counts it: the race's simulator band is among the three bands,
        /// S90 first on equal counts, that rate the most combinations of the first tipster's eight
        /// picks. No hit when the arrival's first horse is 0.
        /// </summary>
        private static bool IsSimulArriveePropose(Jeu p_jeu, int p_idcourse, string[,] p_pronos, byte[] p_arrivee)
        {
            string[] tranches = { "S90", "S75", "S55", "S20", "S03" };
            byte[] nbr = new byte[5];
            byte[,] combis = CourbePropositionPanierYear.GetCombisProno1(p_jeu, p_pronos);
            string sTop1;

            if (p_arrivee[0] == 0)
                return false;

            if (p_jeu == Jeu.TIERCE)
                sTop1 = DataCourse.Data_GetOneSimulT(p_idcourse);
            else if (p_jeu == Jeu.QUARTE)
                sTop1 = DataCourse.Data_GetOneSimulQ(p_idcourse);
            else
                sTop1 = DataCourse.Data_GetOneSimulK(p_idcourse);

            for (int j = 0; j < combis.GetLength(0); j++)
            {
                // Five slots whatever the bet; those past its horses stay 0.
                byte[] combi = new byte[5];
                for (int k = 0; k < combis.GetLength(1); k++)
                    combi[k] = combis[j, k];
                string rang = Simulator.CalculSimulCombi(p_jeu, p_idcourse, combi);
                for (int t = 0; t < 5; t++)
                {
                    if (tranches[t] == rang)
                        nbr[t]++;
                }
            }
            return CourbePropositionPanierYear.IsInTop(tranches, nbr, 3, sTop1);
        }

        #endregion
    }
}
