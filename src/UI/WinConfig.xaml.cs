/*
 * Opens 30 units up and left of the given position, checks the radio button that matches the
 * stored background setting and saves the new choice as soon as a button is checked.
 */
using EVVOTIX.BLL.CommonServices;
using System.Windows;
using System.Windows.Input;

namespace EVVOTIX.UI
{
    public partial class WinConfig : Window
    {
        public WinConfig(double p_top, double p_left)
        {
            InitializeComponent();

            this.Top = p_top - 30;
            this.Left = p_left - 30;

            if (BigService.GetFondCuir() == "BLACK")
                rdBlack.IsChecked = true;
            else
                rdBrown.IsChecked = true;
        }

        private void rd_Checked(object sender, RoutedEventArgs e)
        {
            // Tag "B" saves "BLACK" and any other tag saves "MARRON"; WinChoiJeu reads it only
            // when built.
            if (((System.Windows.Controls.RadioButton)sender).Tag.ToString() == "B")
                BigService.SetFondCuir("BLACK");
            else
                BigService.SetFondCuir("MARRON");
        }

        private void Validation_Click(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
