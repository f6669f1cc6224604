#region Using

using System;
using EVVOTIX.Model.Programme;
using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using System.Windows;
using System.Windows.Input;
using System.Timers;
using System.Windows.Controls;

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

    }
}
