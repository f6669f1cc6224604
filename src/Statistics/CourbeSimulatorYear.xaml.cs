#region Using

using EVVOTIX.Model.Programme;
using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using System.Windows;
using System.Timers;
using System.Windows.Controls;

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
        /// The bet type and year are only stored here. The year arrives as a string, taken from the
        /// caller's year list.
        /// </summary>
        public CourbeSimulatorYear(Jeu p_jeu, string p_year)
        {
            InitializeComponent();
            m_jeu = p_jeu;
            m_year = p_year;
        }
    }
}
