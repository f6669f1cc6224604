/*
 * Lets the user pick a date on a calendar, awaits the string from BigService.VerifAbonnement and
 * runs BigService.VerifVip, then loads that date's race, copies its data into CourseManager and
 * shows its details. The four bet images stay disabled until a race with a name is loaded.
 * Clicking tierce, quarte or quinte sets CourseManager.Pari, builds combinations for the runner
 * count and swaps this window for winJeu, while Flash opens WinFlashMalin on top. m_course,
 * l_IDCourse and l_DateCourse are set by the date handler and read by the click handler, so a
 * click only acts after a date has loaded a named race.
 */
using EVVOTIX.BLL.CommonServices;
using OUTSIDER.BusinessFacade.Course;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace EVVOTIX.UI
{
    public partial class WinChoiJeu : Window
    {
        /// <summary>
        /// Race for the selected date; it is null before any date is picked and is reset to null at
        /// the start of each date change, so image clicks are ignored until a new race loads.
        /// </summary>
        private Race m_course;
        /// <summary>
        /// Built by BigService.CreateIDCourse from the selected date and used both to load the race
        /// and to count its runners.
        /// </summary>
        private int l_IDCourse;
        private DateTime l_DateCourse;
        /// <summary>
        /// Last string returned by VerifAb; its text decides whether the date change goes on.
        /// </summary>
        private string msgjour;

        public WinChoiJeu()
        {
            InitializeComponent();

            // Any value other than "BLACK" falls to the second image, so an unset or unknown
            // setting gives fondb.png.
            if (BigService.GetFondCuir() == "BLACK")
            {
                var myBrush = new System.Windows.Media.ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/images/fondg.png", UriKind.RelativeOrAbsolute)));
                Background = myBrush;
            }
            else
            {
                var myBrush = new System.Windows.Media.ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/images/fondb.png", UriKind.RelativeOrAbsolute)));
                Background = myBrush;
            }
        }

        /// <summary>
        /// Keeps the awaited call inside the date handler's try block, so network failures reach
        /// its catch.
        /// </summary>
        private async System.Threading.Tasks.Task<string> VerifAb()
        {
            var response = await BigService.VerifAbonnement();

            return response;
        }

        //#### AFFICHAGE INFOS COURSE ###
        private void affichInfoCourse()
        {
            // Labels are emptied and all four images disabled first, so when no race is found
            // nothing from the previous date stays on screen or can be clicked.
            lblLieu.Content = "";
            lblNameCourse.Content = "";
            lblPartant.Content = "";
            lblDate.Content = "";
            lblArrive.Content = "";
            BigService.DisableImage(tierce);
            BigService.DisableImage(quarte);
            BigService.DisableImage(quinte);
            BigService.DisableImage(Flash);
            tierce.IsEnabled = false;
            quarte.IsEnabled = false;
            quinte.IsEnabled = false;
            Flash.IsEnabled = false;

            //préparation data course
            prepareCourseEvent();
            
            //clear
            BigService.DicoReduit.Clear();

            //si ya des courses
            if (m_course.NomCourse != null)
            {
                // Reached only when prepareCourseEvent loaded a named race; the date label uses
                // l_DateCourse, set by the date handler just before this method runs.
                lblLieu.Content = " - " + m_course.Lieu;
                lblNameCourse.Content = m_course.NomCourse;
                lblPartant.Content = m_course.Partant.ToString() + " partants";
                lblDate.Content = l_DateCourse.ToLongDateString();

                if (CourseManager.getArriveString() != "")
                {
                    // Every " - " separator is removed, so an arrival string such as "3 - 7 - 1"
                    // is shown as "371".
                    lblArrive.Content = CourseManager.getArriveString().Replace(" - ", "");
                }
                else
                {
                    lblArrive.Content = "";
                }

                BigService.SetImageActive(tierce);
                BigService.SetImageActive(quarte);
                BigService.SetImageActive(quinte);
                BigService.SetImageActive(Flash);
                tierce.IsEnabled = true;
                quarte.IsEnabled = true;
                quinte.IsEnabled = true;
                Flash.IsEnabled = true;
                // lblError also serves as the status line, so success replaces any earlier
                // message.
                lblError.Content = " Bonne chance...";
            }
        }

        private void prepareCourseEvent()
        {
            // Cleared so an old error is not left beside a freshly loaded race.
            lblError.Content = "";
            try
            {
                // Blanking the old race's name first means that if the load below throws, m_course
                // still reads as having no race and clicks do nothing.
                if (m_course != null)
                    m_course.NomCourse = null;

                m_course = DataCourse.Data_GetInfoRace(l_IDCourse);

                // Only a named race is pushed into CourseManager; otherwise it keeps the previous
                // race's data.
                if (m_course.NomCourse != null)
                {
                    CourseManager.setArrive(m_course.Arrivee);
                    CourseManager.setPanier(m_course.Paniers);
                    CourseManager.setSimul(m_course.Simulators);
                    CourseManager.setLoiPoisson(m_course.Indices);
                    CourseManager.setTarifs(m_course.Tarifs);
                    CourseManager.setPoints(m_course.PointCites);
                    CourseManager.setGroupes(m_course.Groupes);
                    CourseManager.setPronos15(m_course.Pronos15);
                    CourseManager.setNomCourse(m_course.NomCourse);
                }
                else
                {
                    lblError.Content = "Aucune course trouvée à la date du " + calendra.SelectedDate.Value.ToLongDateString();
                }
            }
            catch (Exception ex)
            {
                // The exception text is shown as is and m_course stays as it was before the load.
                lblError.Content = ex.Message;
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The clicked image's name selects the bet, so it must match the names compared below.
            var test = ((Image)sender).Name;

            // Both checks are needed: m_course is null right after a date change and has a null
            // name when no race was found.
            if (m_course != null && m_course.NomCourse != null)
            {
                //donc les data sont OK
                byte nbrpart = Model.Programme.CoursesProvider.GetNbrPartant(l_IDCourse);

                // In each of these three branches Pari is set before CreerCombinaison and
                // CalculTotalCombiInAllPanier, which receive it with the runner count; this window
                // closes before winJeu is shown modally.
                if (test == "tierce")
                {
                    CourseManager.Pari = OUTSIDER.BusinessFacade.Combinaison.Jeu.TIERCE;
                    OUTSIDER.BusinessFacade.Combinaison.Combinaison.Combi.CreerCombinaison(CourseManager.Pari, nbrpart);
                    OUTSIDER.BusinessFacade.Combinaison.Panier.CalculTotalCombiInAllPanier(CourseManager.Pari, nbrpart);
                    winJeu wJeu = new winJeu(this.l_DateCourse, m_course.Lieu, m_course.NomCourse, m_course.Partant, false);
                    this.Close();
                    wJeu.ShowDialog();
                }
                if (test == "quarte")
                {
                    CourseManager.Pari = OUTSIDER.BusinessFacade.Combinaison.Jeu.QUARTE;
                    OUTSIDER.BusinessFacade.Combinaison.Combinaison.Combi.CreerCombinaison(CourseManager.Pari, nbrpart);
                    OUTSIDER.BusinessFacade.Combinaison.Panier.CalculTotalCombiInAllPanier(CourseManager.Pari, nbrpart);
                    winJeu wJeu = new winJeu(this.l_DateCourse, m_course.Lieu, m_course.NomCourse, m_course.Partant, false);
                    this.Close();
                    wJeu.ShowDialog();
                }
                if (test == "quinte")
                {
                    CourseManager.Pari = OUTSIDER.BusinessFacade.Combinaison.Jeu.QUINTE;
                    OUTSIDER.BusinessFacade.Combinaison.Combinaison.Combi.CreerCombinaison(CourseManager.Pari, nbrpart);
                    OUTSIDER.BusinessFacade.Combinaison.Panier.CalculTotalCombiInAllPanier(CourseManager.Pari, nbrpart);
                    winJeu wJeu = new winJeu(this.l_DateCourse, m_course.Lieu, m_course.NomCourse, m_course.Partant, false);
                    this.Close();
                    wJeu.ShowDialog();
                }
                // Unlike the other bets, Flash leaves this window open and passes the race's
                // Indices straight to the dialog.
                if (test == "Flash")
                {
                    WinFlashMalin wFlash = new WinFlashMalin(m_course.Indices, m_course.Partant, this.l_DateCourse.ToLongDateString(), m_course.Lieu, m_course.NomCourse);
                    wFlash.ShowDialog();
                }
            }
        }

        /// <summary>
        /// m_course is cleared before the await, so a click made while the check is still running
        /// finds no race.
        /// </summary>
        private async void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            //prudence !
            m_course = null;

            try
            {
                //verif abonnement OK ?
                msgjour = await VerifAb();
            }
            catch (Exception ex)
            {
                // Messages are matched by substring in this order, so one containing both "404"
                // and "500" shows the 404 text.
                if (ex.Message.Contains("hôte impossible"))
                {
                    lblError.Content = "Problème de connexion, vérifiez votre accès Internet...";
                }
                else if (ex.Message.Contains("404"))
                {
                    lblError.Content = "Erreur 404, le serveur PELVONIA a un souci...";
                }
                else if (ex.Message.Contains("500"))
                {
                    lblError.Content = "Erreur 500, serveur PELVONIA en maintenance...";
                }
                else
                {
                    lblError.Content = ex.Message;
                }

                // Clearing the calendar and returning leaves m_course null, so no bet can be
                // chosen.
                calendra.Text = "";
                return;
            }

            // A response containing either phrase stops the load and is shown word for word.
            if (msgjour.Contains("terminé..") || msgjour.Contains("inscrivez"))
            {
                lblError.Content = msgjour;
                calendra.Text = "";
                return;
            }

            // This check stops the load without clearing the calendar.
            if (BigService.VerifVip() == false)
            {
                lblError.Content = "Problème carton rouge détecté !!!";
                return;
            }

            if (calendra.SelectedDate.HasValue)
            {
                try
                {
                    l_DateCourse = calendra.SelectedDate.Value;
                    // The date is stored before the identifier, and the catch covers failures in
                    // CreateIDCourse as well as in displaying the race.
                    l_IDCourse = BigService.CreateIDCourse(calendra.SelectedDate.Value);
                    affichInfoCourse();
                }
                catch
                {
                    lblError.Content = "Petit souci, réessayez...";
                    calendra.Text = "";
                }
            }
        }

        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BigService.OpenHtml(sender);
        }
    }
}
