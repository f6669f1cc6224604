using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade.Combinaison;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour CourbeGroupeYear.xaml
    /// </summary>
    public partial class CourbeGroupeYear : Window
    {
        /// <summary>
        /// Bet type and year chosen in CourbeGroupes for the yearly view.
        /// </summary>
        private string m_year;
        private Jeu m_jeu;

        /// <summary>
        /// One point per race of the year: the group of its arrival, G1 at 10 up to G7 at 70.
        /// </summary>
        public CourbeGroupeYear(Jeu p_jeu, string p_year)
        {
            InitializeComponent();
            m_jeu = p_jeu;
            m_year = p_year;
            ((LineSeries)groupesChart.Series[0]).ItemsSource = StatsProvider.GetStatGroupeCourbeYear(m_jeu, m_year);
        }
    }
}
