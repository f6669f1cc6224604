#region Using

using System;
using System.Collections.Generic;
using System.Linq;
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
            GoStatExpert(p_year, Panier.PropositionPanierT, DataCourse.Data_GetOnePanierT, IncrementProgress1);
        }

        private void GoStatExpertQ(int p_year)
        {
            GoStatExpert(p_year, Panier.PropositionPanierQ, DataCourse.Data_GetOnePanierQ, IncrementProgress2);
        }

        private void GoStatExpertK(int p_year)
        {
            GoStatExpert(p_year, Panier.PropositionPanierK, DataCourse.Data_GetOnePanierK, IncrementProgress3);
        }

        /// <summary>
        /// A race is a hit when the basket of its arrival is among the baskets proposed, as winJeu
        /// proposes them, from the first tipster's eight picks and the race's odds.
        /// </summary>
        private void GoStatExpert(int p_year, Func<double[], byte[], string> p_proposition, Func<int, string> p_panierArrivee, Action p_increment)
        {
            ((LineSeries)ExpertChart.Series[0]).ItemsSource = GetPerfsOfYear(p_year, (idcourse, prono1) =>
                p_proposition(Array.ConvertAll<string, double>(DataCourse.GetIndices(idcourse), Convert.ToDouble), prono1).Split(' ').Contains(p_panierArrivee(idcourse)),
                Pbar, p_increment, out statos);
            lblStat.Content = "Performance proposition Panier : " + string.Format("{0:P}", statos);
        }

        /// <summary>
        /// Walks the days of p_year (one race a day, as the course ids have it) and gives, month by
        /// month, the share in % of the races p_touche finds a hit; p_statos is the share over the
        /// year. p_touche gets the course id and the first tipster's eight picks. A day without
        /// runners or arrival counts for nothing. Also used by CourbePropositionSimulYear.
        /// </summary>
        internal static List<KeyValuePair<string, double>> GetPerfsOfYear(int p_year, Func<int, byte[], bool> p_touche, ProgressBar p_bar, Action p_increment, out double p_statos)
        {
            List<KeyValuePair<string, double>> performances = new List<KeyValuePair<string, double>>();
            double touches = 0;
            double courses = 0;
            string strArrivee;

            p_bar.Value = 0;
            p_bar.Maximum = 12;
            for (int mois = 1; mois <= 12; mois++)
            {
                double touchesMois = 0;
                double coursesMois = 0;
                for (int jour = 1; jour <= DateTime.DaysInMonth(p_year, mois); jour++)
                {
                    int idcourse = BigService.CreateIDCourse(new DateTime(p_year, mois, jour));
                    if (CoursesProvider.GetNbrPartant(idcourse) == 0)
                        continue;
                    string[,] pronos = DataCourse.GetAllPronosOneRaceInGrille(idcourse, out strArrivee);
                    if (strArrivee == "")
                        continue;
                    byte[] prono1 = new byte[8];
                    for (int c = 0; c < 8; c++)
                        prono1[c] = Convert.ToByte(pronos[0, c]);
                    coursesMois++;
                    if (p_touche(idcourse, prono1))
                        touchesMois++;
                }
                performances.Add(new KeyValuePair<string, double>(BigService.GetStringMonth(mois.ToString()), coursesMois == 0 ? 0 : touchesMois / coursesMois * 100));
                touches += touchesMois;
                courses += coursesMois;
                p_bar.Dispatcher.Invoke(p_increment, DispatcherPriority.Background);
            }
            p_bar.Value = 0;
            p_statos = courses == 0 ? 0 : touches / courses;
            return performances;
        }

        #endregion
    }
}
