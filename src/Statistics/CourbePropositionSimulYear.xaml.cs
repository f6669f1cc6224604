#region Using

using System;
using System.Collections.Generic;
using System.Linq;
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
            GoStatExpert(p_year, Jeu.TIERCE, PronosPress.CreateCombiJeuTForPropo, DataCourse.Data_GetOneSimulT, IncrementProgress1);
        }

        private void GoStatExpertQ(int p_year)
        {
            GoStatExpert(p_year, Jeu.QUARTE, PronosPress.CreateCombiJeuQForPropo, DataCourse.Data_GetOneSimulQ, IncrementProgress2);
        }

        private void GoStatExpertK(int p_year)
        {
            GoStatExpert(p_year, Jeu.QUINTE, PronosPress.CreateCombiJeuKForPropo, DataCourse.Data_GetOneSimulK, IncrementProgress3);
        }

        /// <summary>
        /// A race is a hit when its simulator band is among the three bands, S90 first on a tie,
        /// that rate the most combinations of the first tipster's eight picks, as CourbePropoSimul
        /// counts them for a month.
        /// </summary>
        private void GoStatExpert(int p_year, Jeu p_jeu, Func<byte[], byte[,]> p_combis, Func<int, string> p_simulArrivee, Action p_increment)
        {
            string[] tranches = { "S90", "S75", "S55", "S20", "S03" };
            ((LineSeries)ExpertChart.Series[0]).ItemsSource = CourbePropositionPanierYear.GetPerfsOfYear(p_year, (idcourse, prono1) =>
            {
                byte[,] combis = p_combis(prono1);
                List<string> rangs = new List<string>();
                for (int r = 0; r < combis.GetLength(0); r++)
                {
                    // Five slots whatever the bet; those past its horses stay 0.
                    byte[] combi = new byte[5];
                    for (int k = 0; k < combis.GetLength(1); k++)
                        combi[k] = combis[r, k];
                    rangs.Add(Simulator.CalculSimulCombi(p_jeu, idcourse, combi));
                }
                return tranches.OrderByDescending(t => rangs.Count(rang => rang == t)).Take(3).Contains(p_simulArrivee(idcourse));
            }, Pbar, p_increment, out statos);
            lblStat.Content = "Performance proposition Simulator : " + string.Format("{0:P}", statos);
        }

        #endregion
    }
}
