#region Using

using EVVOTIX.Model.Programme;
using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using System.Windows;
using System.Timers;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;

#endregion

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour CourbeSimulatorYear.xaml
    /// </summary>
    public partial class CourbeSimulatorYear : Window
    {
        private string m_year;
        private Jeu m_jeu;

        /// <summary>
        /// The year arrives as a string, taken from the caller's year list. One point per race of
        /// the year: the band of its arrival, S03 at 10 up to S90 at 50.
        /// </summary>
        public CourbeSimulatorYear(Jeu p_jeu, string p_year)
        {
            InitializeComponent();
            m_jeu = p_jeu;
            m_year = p_year;
            ((LineSeries)tranchesChart.Series[0]).ItemsSource = StatsProvider.GetStatSimulCourbeYear(m_jeu, m_year);
        }
    }
}
