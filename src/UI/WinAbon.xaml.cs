/*
 * Subscription window that shows the stored email and key, checks the subscription status and
 * validates a newly typed key. The constructor fills the fields from AbonProvider and locks the
 * key box when a key is already stored. Each activation re-runs BigService.VerifAbonnement and
 * shows its text. Validation fetches the subscription for the typed key from DataService and
 * stores it locally with the machine name only when both key and email match. Both async handlers
 * turn exceptions into status messages.
 */
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Subscriber;
using Pelvonia.BLL.DataWeb;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVVOTIX.UI
{
    /// <summary>
    /// Logique d'interaction pour WinAbon.xaml
    /// </summary>
    public partial class WinAbon : Window
    {
        #region constructeur

        public WinAbon()
        {
            InitializeComponent();            
            // Fixed screen position in device-independent units, applied after
            // InitializeComponent.
            Top = 50;
            Left = 890;

            Abonn l_abon = AbonProvider.GetInfoAbon();
            txtmail.Text = l_abon.Email;
            txtKey.Text = l_abon.KeyA;
            // A non-empty stored key makes the key read-only and hides imgValid, so a registered
            // key can't be retyped here.
            if (txtKey.Text != "")
            {
                txtKey.IsEnabled = false;
                imgValid.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #region Methodes
        /// <summary>
        /// Thin wrapper so Window_Activated awaits the service call through one place.
        /// </summary>
        private async Task<string> VerifAb()
        {
            return await BigService.VerifAbonnement();
        }

        #endregion

        #region evenement
        private async void Validation_Click(object sender, MouseButtonEventArgs e)
        {
            string vipcode = System.Environment.MachineName;

            try
            {
                Abonn info = await DataService.GetSubcribtionAsync(txtKey.Text);
                // The server key is compared with the input upper-cased, so typing "ab12" matches
                // a returned "AB12"; the email comparison is exact and case-sensitive.
                if((info.KeyA == txtKey.Text.ToUpper()) && (info.Email == txtmail.Text))
                {
                    AbonProvider.Data_RecAbon(txtmail.Text, txtKey.Text, vipcode);
                    lblError.Content = "Abonnement opérationnel  jusqu'au " + info.DateFin.ToShortDateString();
                    // Runs after the success text is set; if it throws, the catch block replaces
                    // that text with an error message.
                    await DataService.GetNotifChroAsync(txtKey.Text);
                    imgValid.Visibility = Visibility.Hidden;
                }
                else lblError.Content = "Erreur service abonnement...";

            }
            catch (Exception ex)
            {
                // Matching uses the exception text in this order, so a message containing both
                // "404" and "500" shows the 404 text.
                if (ex.Message.Contains("hôte impossible"))
                    lblError.Content = "Problème de connexion, vérifiez votre accès Internet...";
                else if (ex.Message.Contains("404"))
                    lblError.Content = "Erreur 404, le serveur PELVONIA a un souci...";
                else if (ex.Message.Contains("500"))
                    lblError.Content = "Erreur 500, serveur PELVONIA en maintenance...";
                else
                    lblError.Content = ex.Message;
            }
        }
        /// <summary>
        /// Activated fires every time the window regains focus, so the status check repeats, for
        /// example after switching back from another program; as an async void handler it must
        /// catch its own exceptions.
        /// </summary>
        private async void Window_Activated(object sender, EventArgs e)
        {
            try
            {
                lblError.Content = await VerifAb();
            }
            catch (Exception ex)
            {
                // Same message mapping as Validation_Click; the two must be changed together to
                // stay consistent.
                if (ex.Message.Contains("hôte impossible"))
                    lblError.Content = "Problème de connexion, vérifiez votre accès Internet...";
                else if (ex.Message.Contains("404"))
                    lblError.Content = "Erreur 404, le serveur PELVONIA a un souci...";
                else if (ex.Message.Contains("500"))
                    lblError.Content = "Erreur 500, serveur PELVONIA en maintenance...";
                else
                    lblError.Content = ex.Message;
            }
        }

        private void Help_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Passes the clicked element itself, letting OpenHtml choose the page from it.
            BigService.OpenHtml(sender);
        }


        #endregion
    }
}
