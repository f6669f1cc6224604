/*
 * Downloads the race or the arrival of one date picked in the calendar and saves it locally, once
 * the subscription checks made on each window activation allow it. Window_Activated sets
 * m_notransfert and shows or hides the two action images. DatePicker_SelectedDateChanged stores
 * the date and its race ID only while transfers are allowed. Validation_Click fetches by that ID
 * in the mode set by Trans_Click and then calls RecRaceLocal or RecArriveLocal. The list of
 * missing dates opens as a modal WinList.
 */
using Pelvonia.BLL.DataWeb;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace EVVOTIX.UI
{/// <summary>
 /// Logique d'interaction pour WinLoad.xaml
 /// </summary>
    public partial class WinLoad : Window
    {
        /// <summary>
        /// Set together with l_IDCourse only when a date is accepted; Validation_Click fetches by
        /// the ID, and the saves use both.
        /// </summary>
        private DateTime l_DateCourse;
        private int l_IDCourse;
        /// <summary>
        /// Last subscription message. It keeps its previous value when the check throws, so an
        /// earlier blocking message still applies.
        /// </summary>
        private string msgjour = "";
        /// <summary>
        /// True blocks date entry. It starts true and stays false only after a successful
        /// subscription check with no blocking message and a passing VIP check.
        /// </summary>
        private bool m_notransfert = true;
        /// <summary>
        /// "C" fetches the race and "A" the arrival; it is set by Trans_Click.
        /// </summary>
        private string m_tag = "C"; // ou A pour l'arrivée

        private OUTSIDER.BusinessFacade.Course.Race m_course;
        private BLL.Course.Arriv m_arriv;
        public WinLoad()
        {
            InitializeComponent();
            // Opens at a fixed screen position.
            this.Top = 70;
            this.Left = 880;
        }

        /// <summary>
        /// Validation d'une course
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Validation_Click(object sender, MouseButtonEventArgs e)
        {
            // Only the calendar selection is checked here; the ID used is the one stored when the
            // date was accepted.
            if (calendra.SelectedDate != null)
            {
                try
                {
                    if (m_tag == "C")
                    {
                        m_course = await DataService.GetCourseAsync(l_IDCourse);
                        if (m_course.NomCourse == null)
                        {
                            lblError.Content = "La course n'est pas encore sur le serveur PELVONIA !";
                        }
                        else
                        { RecRaceLocal(); }
                    }
                    else
                    {
                        m_arriv = await DataService.GetArrivAsync(l_IDCourse);
                        if (m_arriv.Arrivee.Trim() == "")
                        {
                            lblError.Content = "L'arrivée n'est pas encore sur le serveur PELVONIA !";
                        }
                        else
                        { RecArriveLocal(); }
                    }
                }
                catch (Exception ex)
                {
                    // The server could not be reached or answered with an error; the saves catch
                    // their own.
                    lblError.Content = ex.Message.Contains("404") ? "Erreur 404, le serveur PELVONIA est en panne..." : "Problème de connexion, vérifiez votre accès Internet...";
                }
            }
            else
            {
                lblError.Content = "Choisissez une date !";
            }
        }

        /// <summary>
        /// Returns the subscription message text; exceptions from the check reach Window_Activated.
        /// </summary>
        private async System.Threading.Tasks.Task<string> VerifAb()
        {
            return await BLL.CommonServices.BigService.VerifAbonnement();
        }

        /// <summary>
        /// Saves the fetched race as WinList does, but here the date is kept as a DateTime. Errors
        /// become a message chosen by substrings of the exception text.
        /// </summary>
        private void RecRaceLocal()
        {
            try
            {
                DataCourse.Data_RecCourse(l_IDCourse, l_DateCourse, m_course.NomCourse, m_course.Partant, m_course.Arrivee,
                                          m_course.Paniers[0], m_course.Paniers[1], m_course.Paniers[2],
                                          m_course.Groupes[0], m_course.Groupes[1], m_course.Groupes[2],
                                          m_course.Simulators[0], m_course.Simulators[1], m_course.Simulators[2],
                                          m_course.Lieu, Convert.ToInt32(m_course.Prix), m_course.Genre, m_course.Indices, m_course.PointCites, m_course.Pronos15);
                lblError.Content = "La course du " + l_DateCourse.ToShortDateString() + " a bien été téléchargée...";
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("hôte impossible"))
                {
                    lblError.Content = "Problème de connexion, vérifiez votre accès Internet...";

                }
                else if (ex.Message.Contains("doublon"))
                {
                    lblError.Content = "Risque de doublons, la course a déjà été téléchargée !";

                }
                else if (ex.Message.Contains("404"))
                {
                    lblError.Content = "Erreur 404, le serveur PELVONIA est en panne...";

                }
                else
                {
                    lblError.Content = ex.Message;

                }
            }
        }

        private void RecArriveLocal()
        {
            try
            {
                // Updates the arrival of the race saved under l_IDCourse with the arrival text and
                // the first three entries of its three arrays.
                DataCourse.Data_UpdateArrivee(l_IDCourse, m_arriv.Arrivee, m_arriv.Paniers[0], m_arriv.Paniers[1], m_arriv.Paniers[2],
                                              m_arriv.Groupes[0], m_arriv.Groupes[1], m_arriv.Groupes[2],
                                              m_arriv.Simulators[0], m_arriv.Simulators[1], m_arriv.Simulators[2]);

                lblError.Content = "L'arrivée du " + l_DateCourse.ToShortDateString() + " a bien été téléchargée...";

            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("hôte impossible"))
                {
                    lblError.Content = "Problème de connexion, vérifiez votre accès Internet...";

                }
                else if (ex.Message.Contains("404"))
                {
                    lblError.Content = "Erreur 404, le serveur PELVONIA est en panne...";

                }
                else
                {
                    lblError.Content = ex.Message;

                }
            }
        }

        /// <summary>
        /// Saisie date calendrier
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            lblError.Content = "";
            // A date is accepted only while transfers are allowed. Otherwise the field is emptied
            // and the stored date and ID keep their former values.
            if (calendra.SelectedDate != null && m_notransfert == false)
            {
                l_DateCourse = (DateTime)calendra.SelectedDate;
                l_IDCourse = BLL.CommonServices.BigService.CreateIDCourse((DateTime)calendra.SelectedDate);
            }
            else
            {
                calendra.Text = "";
                lblError.Content = "Problème détecté, téléchargement indisponible...";

            }
        }

        // Vérifie l'abonnement à l'activation de la fenêtre
        private async void Window_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, for example when the WinList dialog closes, so the checks
            // are repeated each time.
            try
            {
                msgjour = await VerifAb();
                imgValid.Visibility = Visibility.Visible;
                imgArriv.Visibility = Visibility.Visible;
                m_notransfert = false;
            }
            catch (Exception ex)
            {
                m_notransfert = true;
                if (ex.Message.Contains("hôte impossible"))
                {
                    lblError.Content = "Problème de connexion, vérifiez votre accès Internet...";
                }
                else
                {
                    lblError.Content = ex.Message;
                }
                imgValid.Visibility = Visibility.Hidden;
                imgArriv.Visibility = Visibility.Hidden;
            }
             
            // A message containing "terminé.." or "inscrivez" blocks transfers and disables the
            // calendar, even when the check itself succeeded.
            if (msgjour.Contains("terminé..") || msgjour.Contains("inscrivez"))
            {
                m_notransfert = true;
                lblError.Content = msgjour;
                imgValid.Visibility = Visibility.Hidden;
                imgArriv.Visibility = Visibility.Hidden;
                calendra.IsEnabled = false;
            }

            //Vérifie abonnement VIP
            bool conVIP = BLL.CommonServices.BigService.VerifVip();
            // A failed VIP check only sets the block flag and the message.
            if (conVIP == false)
            {
                lblError.Content = "Problème carton rouge détecté !!!";
                m_notransfert = true;
            }

        }

        private void Trans_Click(object sender, RoutedEventArgs e)
        {            
            lblError.Content = "";
            // Any tag other than "C" selects arrival mode, and the label and tooltip follow the
            // mode.
            if (((RadioButton)sender).Tag.ToString() == "C")
            {
                lblContext.Content = "Télécharger la course du : ";
                m_tag = "C";
                imgValid.ToolTip = "Télécharger la course";
            }
            else
            {
                lblContext.Content = "Télécharger l'arrivée du : ";
                m_tag = "A";
                imgValid.ToolTip = "Télécharger l'arrivée";
            }
            
        }

        /// <summary>
        /// Ouvre la fenêtre de la liste
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Manquant_Click(object sender, MouseButtonEventArgs e)
        {
            WinList win = new WinList();
            // ShowDialog blocks until the list window closes.
            win.ShowDialog();
        }

        /// <summary>
        /// Page html d'aide
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BLL.CommonServices.BigService.OpenHtml(sender);
        }
    }
}
