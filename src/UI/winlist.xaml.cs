/*
 * Lists the dates that have no race saved locally, or no arrival, for a year picked from the
 * current one and the four before it, then fetches the missing data from the server and saves it.
 * BuildList fills the Manquant list in the mode held by m_choi. In race mode it probes each day
 * through GetListCourseManquant; in arrival mode it asks the data layer. A double-click fetches
 * one date and a bulk run fetches them all. Both set the shared fields, call RecRaceLocal or
 * RecArriveLocal, and then SuppDateInList removes the date from the list.
 */
using Pelvonia.BLL.DataWeb;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVVOTIX.UI
{/// <summary>
 /// Logique d'interaction pour WinList.xaml
 /// </summary>
    public partial class WinList : Window
    {
        /// <summary>
        /// Short-date text of the date being fetched, set together with l_IDCourse after a server
        /// call returns. The save methods read it, and SuppDateInList matches list entries against
        /// it.
        /// </summary>
        private string l_DateCourse;
        private int l_IDCourse;
        /// <summary>
        /// 'C' looks for missing races and 'A' for missing arrivals. It is set by Manquant_Click.
        /// </summary>
        private char m_choi = 'C';//ou A

        /// <summary>
        /// Last race or arrival fetched; the save methods read these, so each must be assigned
        /// before its save call.
        /// </summary>
        private OUTSIDER.BusinessFacade.Course.Race m_course;
        private BLL.Course.Arriv m_arriv;
        public WinList()
        {
            InitializeComponent();
            FillYear();
        }

        /// <summary>
        /// Items are ints, read back through ToString and Convert.ToInt32 when a year is used.
        /// </summary>
        private void FillYear()
        {
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }

        /// <summary>
        /// Clears the results and the message so a list built for the previous year is not left
        /// showing.
        /// </summary>
        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Manquant.ItemsSource = null;
            lblError.Content = "";
        }

        /// <summary>
        /// Sur demande crée une liste de date pour chaque date sans course ou arrivée
        /// </summary>
        private void BuildList()
        {
            if (lstYear.SelectedIndex != -1)
            {
                List<String> listManquant;
                if (m_choi == 'C')
                {
                    listManquant = GetListCourseManquant(Convert.ToInt32(lstYear.SelectedValue.ToString()));
                }
                else 
                { 
                    // Arrival mode hands the year and the progress bar to the data layer, which
                    // builds the date list itself.
                    listManquant = DataCourse.Data_GetAllRaceSansArriv(Convert.ToInt32(lstYear.SelectedValue.ToString()),Pbar);
                }
                Manquant.ItemsSource = listManquant;
            }
        }

        // Sur choix du test de la liste    
        private void Manquant_Click(object sender, RoutedEventArgs e)
        {
            // Any tag other than "C" selects arrival mode, and the list is emptied because it was
            // built for the other mode.
            m_choi = ((RadioButton)sender).Tag.ToString() == "C" ? 'C' : 'A';
            Manquant.ItemsSource = null;
            lblError.Content = "";
        }

        /// <summary>
        /// Returns, as short date strings, the days of the year whose race name lookup gives null.
        /// </summary>
        private List<string> GetListCourseManquant(int p_Year)
        {
            List<string> rList = new List<string>();
            Pbar.Value = 0;
            if (p_Year == DateTime.Now.Year)
            {//année en cours
                // For the current year the scan stops at the day after today. For example, on day
                // 40 Maximum is 41, so days 1 to 41 are checked.
                Pbar.Maximum = DateTime.Now.DayOfYear + 1 ;
            }
            else
            {
                Pbar.Maximum = 365;                
            }


            for (int j = 1; j < Pbar.Maximum + 1; j++)
            {

                // The ID is the day number's digits followed by the year's digits; for example,
                // day 42 gives 42 then the four digits of the year. The same ID is turned into the
                // listed date by CreateDateByIDCourse.
                int p_idCourse = Convert.ToInt32(j.ToString() + lstYear.SelectedValue.ToString());

                if (DataCourse.Data_GetNameOfRace(p_idCourse) == null)
                {
                    rList.Add(BLL.CommonServices.BigService.CreateDateByIDCourse(p_idCourse).ToShortDateString());
                }

                // Moves the bar one step per day checked; it is reset to zero once the scan is
                // over.
                this.Pbar.Dispatcher.Invoke(
                   System.Windows.Threading.DispatcherPriority.Background,
                   new Action(delegate { Pbar.Value += 1; }));

            }
            Pbar.Value = 0;
            return rList;
        }


        private void LancerSearch_Click(object sender, MouseButtonEventArgs e)
        {
            lblError.Content = "";
            BuildList();
        }

        /// <summary>
        /// Removes only the first entry equal to l_DateCourse. It copies the items to an array,
        /// blanks the match and rebinds the list to the non-empty entries that remain.
        /// </summary>
        private void SuppDateInList()
        {
            string[] _t = new string[Manquant.Items.Count];
            List<String> l = new List<String>();

            Manquant.Items.CopyTo(_t, 0);

            for (int i = 1; i <= Manquant.Items.Count; i++)
            {
                Manquant.SelectedIndex = i - 1;
                if (Manquant.SelectedValue.ToString() == l_DateCourse)
                {
                    _t[i - 1] = "";
                    break;
                }
            }
            // A new list is bound because Items cannot be edited directly while ItemsSource is
            // set.
            l = _t.ToList().Where(p => p != "").ToList();
            Manquant.ItemsSource = l;
        }

        // double clic pour traitement
        private async void Manquant_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The selection goes through DateTime and back to short-date text, so l_DateCourse has
            // the same format as the list entries. It is then turned into the race ID passed to
            // the server.
            string l_date = Convert.ToDateTime(((ListBox)sender).SelectedValue).ToShortDateString();
            int l_id = BLL.CommonServices.BigService.CreateIDCourse(Convert.ToDateTime(l_date));
            if (m_choi == 'C')
            {
                try
                {
                    m_course = await DataService.GetCourseAsync(l_id);
                    // The shared fields are set only after the await, just before the save step
                    // and SuppDateInList read them.
                    l_DateCourse = l_date; l_IDCourse = l_id;
                    // A race without a name has not reached the server yet, so the date stays in
                    // the list.
                    if (m_course.NomCourse == null)
                    {
                        lblError.Content = "La course n'est pas encore sur le serveur PELVONIA !";
                        return;
                    }
                    else
                    {//COURSE 
                        RecRaceLocal();
                        SuppDateInList();
                        return;
                    }                                       

                }
                catch (Exception ex)
                {
                    // A message containing "tentative" is shown as a connection error, and any
                    // other message is shown as is.
                    if (ex.Message.Contains("tentative"))
                    {
                        lblError.Content = "Une erreur de connexion est survenue...";
                        return;

                    }
                    else
                    {
                        lblError.Content = ex.Message;
                        return;

                    }


                }
            }
            else
            {// ARRIVEE
                try
                {
                    m_arriv = await DataService.GetArrivAsync(l_id);
                    l_DateCourse = l_date; l_IDCourse = l_id;
                    // A null or blank arrival counts as not yet available, and so does any
                    // exception from the fetch.
                    if (m_arriv.Arrivee == null || m_arriv.Arrivee.Trim() == "")
                    {
                        lblError.Content = "L'arrivée n'est pas encore sur le serveur PELVONIA !";
                        return;
                    }
                }
                catch 
                {
                    lblError.Content = "L'arrivée n'est pas encore sur le serveur PELVONIA !";
                    return;
                }
                RecArriveLocal();
                SuppDateInList();
                return;
            }
        }

        // Récupération en masse de toute la liste
        private async void RecupMasse()
        {
            // Iterates over a copy of the items because each success rebinds the list through
            // SuppDateInList. Failures and empty results skip the date silently and leave it in
            // the list.
            foreach (string l_dateCourse in Manquant.Items.Cast<string>().ToList())
            {
                // l_DateCourse and l_IDCourse are shared with the double-click handler and are read
                // by RecRaceLocal and RecArriveLocal, so they are set after each await, just before
                // those calls.
                string l_date = Convert.ToDateTime(l_dateCourse).ToShortDateString();
                int l_id = BLL.CommonServices.BigService.CreateIDCourse(Convert.ToDateTime(l_date));
                if (m_choi == 'C')
                {
                    try
                    {
                        m_course = await DataService.GetCourseAsync(l_id);
                        l_DateCourse = l_date; l_IDCourse = l_id;
                        if (m_course.NomCourse == null)
                        {continue; }
                        else
                        {//COURSE 
                            RecRaceLocal();
                            SuppDateInList();
                            continue ;
                        }

                    }
                    catch 
                    {
                        continue;
                    }
                }
                else
                {// ARRIVEE
                    try
                    {
                        m_arriv = await DataService.GetArrivAsync(l_id);
                        l_DateCourse = l_date; l_IDCourse = l_id;
                        if (m_arriv.Arrivee == null || m_arriv.Arrivee.Trim() == "")
                        {continue;}
                    }
                    catch 
                    {continue;}
                    
                    RecArriveLocal();
                    SuppDateInList();
                    continue;

                }
            }
        }
  
        // Enregistrement & formatage
        private void RecRaceLocal()
        {
            // Saves the race under l_IDCourse with the first three entries of each of Paniers,
            // Groupes and Simulators and the price converted to int. Errors become a message
            // chosen by substrings of the exception text and never leave the method.
            try
            {
                DataCourse.Data_RecCourse(l_IDCourse, Convert.ToDateTime(l_DateCourse), m_course.NomCourse, m_course.Partant, m_course.Arrivee,
                                          m_course.Paniers[0], m_course.Paniers[1], m_course.Paniers[2],
                                          m_course.Groupes[0], m_course.Groupes[1], m_course.Groupes[2],
                                          m_course.Simulators[0], m_course.Simulators[1], m_course.Simulators[2],
                                          m_course.Lieu, Convert.ToInt32(m_course.Prix), m_course.Genre, m_course.Indices, m_course.PointCites, m_course.Pronos15);
                lblError.Content = "La course du '" + l_DateCourse + "' a bien été téléchargée...";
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
                // Updates the arrival of the race already saved under l_IDCourse. As in
                // RecRaceLocal, errors are shown and not thrown.
                DataCourse.Data_UpdateArrivee(l_IDCourse, m_arriv.Arrivee, m_arriv.Paniers[0], m_arriv.Paniers[1], m_arriv.Paniers[2],
                                                      m_arriv.Groupes[0], m_arriv.Groupes[1], m_arriv.Groupes[2],
                                                      m_arriv.Simulators[0], m_arriv.Simulators[1], m_arriv.Simulators[2]);

                lblError.Content = "L'arrivée du '" + l_DateCourse + "' a bien été téléchargée...";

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
        /// Page html d'aide
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BLL.CommonServices.BigService.OpenHtml(sender);
        }

        // Lancemement de la récup en masse
        private void LancerMasse_Click(object sender, MouseButtonEventArgs e)
        {
            // Otherwise the bulk run starts without being awaited, so this handler returns at once
            // while downloads go on.
            if (Manquant.Items.Count == 0)
            {
                lblError.Content = "Rien à télécharger !";
                return;
            }
            RecupMasse();
        }
    }
}
