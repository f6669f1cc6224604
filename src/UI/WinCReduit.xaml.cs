using System.Collections.Generic;
using System.Windows;
using EVVOTIX.BLL.CommonServices;
using OUTSIDER.BusinessFacade.Combinaison;

namespace EVVOTIX.UI
{
    /// <summary>
    /// Champ réduit: the combinations WinResultat lists, grouped into reduced fields
    /// (BigService.ReduireChamp). Valider puts them in WinResultat's list; closing keeps it.
    /// </summary>
    public partial class WinCReduit : Window
    {
        private WinResultat m_owner;
        private List<string> m_reduits;

        public WinCReduit(WinResultat p_owner, List<string> p_items, Jeu p_pari)
        {
            InitializeComponent();
            Owner = p_owner;
            m_owner = p_owner;
            m_reduits = BigService.ReduireChamp(p_items, p_pari);
            lstReduit.ItemsSource = m_reduits;
            Title = "Champ réduit : " + m_reduits.Count + (m_reduits.Count > 1 ? " lignes" : " ligne");
        }

        private void Valider_Click(object sender, RoutedEventArgs e)
        {
            m_owner.Items = m_reduits;
            m_owner.combisFinal.ItemsSource = m_reduits;
            Close();
        }
    }
}
