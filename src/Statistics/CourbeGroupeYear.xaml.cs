using OUTSIDER.BusinessFacade.Combinaison;
using System.Windows;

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
    }
}
