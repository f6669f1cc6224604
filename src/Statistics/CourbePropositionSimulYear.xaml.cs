/*
 * Shows, for one year and one game, the share of races per month where the simulator band proposed
 * from the first tipster's picks matches the race's own band. A click on the image clears the stat
 * label and goes through a per-game method to GoStatExpert. GoStatExpert passes the simulator flag
 * to the shared yearly walk, CourbePropositionPanierYear.GetPerfsOfYear, which calls
 * IsSimulArriveePropose back for each race that has an arrival. The walk fills the chart series
 * and returns the year's rate through its out parameter into statos, which the label then shows.
 */
#region Using

using System;
using EVVOTIX.Model.Programme;
using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using System.Windows;
using System.Windows.Input;
using System.Timers;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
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
        /// p_year is kept as text and is only parsed when the image is clicked.
        /// </summary>
        public CourbePropositionSimulYear(string p_year, Jeu p_jeu)
        {
            InitializeComponent();
            
            m_jeu = p_jeu;
            lblYear.Content = p_year + "  (" + m_jeu.ToString() + ")";
            m_year = p_year;
        }


        /// <summary>
        /// All three increment methods take the same single step. The one passed in runs once per
        /// month, so the bar reaches 12 before GetPerfsOfYear resets it to 0.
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
            // Any game other than TIERCE or QUARTE takes the QUINTE path. A year text that is not
            // an integer makes Convert.ToInt32 throw before any work starts.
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
            ((LineSeries)ExpertChart.Series[0]).ItemsSource = CourbePropositionPanierYear.GetPerfsOfYear(p_year, p_jeu, true, Pbar, p_increment, out statos);
            // statos is a fraction of the year's races and the P format scales it, so 0.25 shows
            // as 25 percent.
            lblStat.Content = "Performance proposition Simulator : " + string.Format("{0:P}", statos);
        }

        /// <summary>
        /// A hit as CourbePropoSimul counts it: the race's simulator band is among the three bands,
        /// S90 first on equal counts, that rate the most combinations of the first tipster's eight
        /// picks (p_combis). No hit when the arrival's first horse is 0.
        /// </summary>
        internal static bool IsSimulArriveePropose(Jeu p_jeu, int p_idcourse, byte[,] p_combis, byte[] p_arrivee)
        {
            string[] tranches = { "S90", "S75", "S55", "S20", "S03" };
            byte[] nbr = new byte[5];
            string sTop1;

            if (p_arrivee[0] == 0)
                return false;

            if (p_jeu == Jeu.TIERCE)
                sTop1 = DataCourse.Data_GetOneSimulT(p_idcourse);
            else if (p_jeu == Jeu.QUARTE)
                sTop1 = DataCourse.Data_GetOneSimulQ(p_idcourse);
            else
                sTop1 = DataCourse.Data_GetOneSimulK(p_idcourse);

            for (int j = 0; j < p_combis.GetLength(0); j++)
            {
                // Five slots whatever the bet; those past its horses stay 0.
                byte[] combi = new byte[5];
                for (int k = 0; k < p_combis.GetLength(1); k++)
                    combi[k] = p_combis[j, k];
                // A band string that is none of the five is counted in no band.
                string rang = Simulator.CalculSimulCombi(p_jeu, p_idcourse, combi);
                for (int t = 0; t < 5; t++)
                {
                    if (tranches[t] == rang)
                        nbr[t]++;
                }
            }
            // Example: with counts {2, 5, 5, 0, 1}, the top three are S75, then S55 (S75 wins the
            // tie because it comes earlier), then S90. So an sTop1 of S90 is a hit and S20 is not.
            return CourbePropositionPanierYear.IsInTop(tranches, nbr, 3, sTop1);
        }

        #endregion
    }
}
