using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using OUTSIDER.BusinessFacade.Combinaison;
using EVVOTIX.BLL.Statistiques;
using OUTSIDER.BusinessFacade.Course;
using EVVOTIX.Model.Programme;

namespace EVVOTIX.Statistics
{
    public partial class CourbeFavTocYear : Window
    {
        #region Members
        /// <summary>
        ///   Jeu de pari utilisé.
        /// </summary>
        private Jeu m_jeu;
        /// <summary>
        ///   Nombre de fois favoris arrivé à un rang.
        /// </summary>
        private readonly int[] m_favsCpt = new int[4];
        /// <summary>
        ///   Collection des performances des favoris sur l'année sélectionnée.
        /// </summary>
        private List<int> m_perfsFav;
        /// <summary>
        ///   Nombre de fois tocard arrivé à un rang.
        /// </summary>
        private readonly int[] m_tocsCpt = new int[5];
        /// <summary>
        ///   Collection des performances des tocards sur l'année sélectionnée.
        /// </summary>
        private List<int> m_perfsToc;
        #endregion

        #region CTOR
        /// <summary>
        ///   Constructeur
        /// </summary>
        public CourbeFavTocYear()
        {
            InitializeComponent();

            // charge la combo avec l'année courante, plus les 4 années précédentes.
            FillYear();
            // Setting the index raises lstYear_SelectionChanged, which only clears the labels.
            // Nothing is computed until Lancer is clicked.
            lstYear.SelectedIndex = 0;

            // masque les rangs 4 et 5, propres au quarté et au quinté.
            lbl4F.Visibility = Visibility.Hidden;
            // Hidden, not Collapsed, keeps the grid rows reserved so the layout does not shift.
            // This set must match the "T" branch of Stat_Click.
            lblNbrFoisF4.Visibility = Visibility.Hidden;
            lblStatF4.Visibility = Visibility.Hidden;
            lbl4T.Visibility = Visibility.Hidden;
            lblNbrFoisT4.Visibility = Visibility.Hidden;
            lblStatT4.Visibility = Visibility.Hidden;
            lbl5T.Visibility = Visibility.Hidden;
            lblNbrFoisT5.Visibility = Visibility.Hidden;
            lblStatT5.Visibility = Visibility.Hidden;
        }
        #endregion

        #region Methods
        /// <summary>
        ///   Efface les infos statistiques, construit la série des favoris, puis des tocards des courses joué, et affiche les performances favoris, puis tocard dans le jeu
        /// </summary>
        private void AddChart()
        {
            VideInfoStat();
            VideFooter();

            m_perfsFav = null;
            m_perfsToc = null;

            // Zeroing must come before BuildSerieOfFavoriAndTocards, whose loop only adds to these
            // counters.
            for (byte i = 0; i < 4; i++)
            {
                m_favsCpt[i] = 0;
            }
            for (byte i = 0; i < 5; i++)
            {
                m_tocsCpt[i] = 0;
            }
            // When no year is selected, both lists stay null and the display methods are skipped,
            // so neither is dereferenced.
            if (lstYear.SelectedValue != null)
            {
                BuildSerieOfFavoriAndTocards();

                affichePerfRangFavoris();
                affichePerfRangTocards();
            }
        }

        /// <summary>
        ///   Efface la partie infos bet
        /// </summary>
        private void VideInfoStat()
        {
            lblNbrFoisF0.Content = "";
            lblStatF0.Content = "";

            lblNbrFoisF1.Content = "";
            lblStatF1.Content = "";

            lblNbrFoisF2.Content = "";
            lblStatF2.Content = "";

            lblNbrFoisF3.Content = "";
            lblStatF3.Content = "";

            lblNbrFoisF4.Content = "";
            lblStatF4.Content = "";

            lblNbrFoisT0.Content = "";
            lblStatT0.Content = "";

            lblNbrFoisT1.Content = "";
            lblStatT1.Content = "";

            lblNbrFoisT2.Content = "";
            lblStatT2.Content = "";

            lblNbrFoisT3.Content = "";
            lblStatT3.Content = "";

            lblNbrFoisT4.Content = "";
            lblStatT4.Content = "";

            lblNbrFoisT5.Content = "";
            lblStatT5.Content = "";

            lblTotRace.Content = "";
        }

        /// <summary>
        ///   Construit la série de toutes les performances des favoris, ainsi que tous les tocards d'une même année.
        /// </summary>
        private void BuildSerieOfFavoriAndTocards()
        {
            int nbrCourses = 0;

            // récupère les favoris.
            m_perfsFav = GetPerfsFavorisOrTocardsOfYear(m_jeu, lstYear.SelectedValue.ToString(), out m_perfsToc);
            // This total includes the no-arrival races marked 55, so it can be lower than the
            // CoursesProvider count only by the skipped row 0.
            nbrCourses = m_perfsFav.Count;

            // Zero and one both take the singular, as in "0 course" and "1 course".
            lblTotRace.Content = nbrCourses > 1 ? nbrCourses + " courses" : nbrCourses + " course";

            // si pas de courses dans l'année alors on ne calcule pas
            if (nbrCourses != 0)
            {
                double nbrFois = 0;
                double statFois = 0;

                statFois = m_perfsFav.Count();

                // Each entry is the number of favourites found in the arrival, so row k counts the
                // races with exactly k favourites placed. For example, 3 such races out of 12
                // gives "3 fois" and 0.25, shown as 25 % by {0:P} in the current culture.
                nbrFois = m_perfsFav.Count(p => p == 0);

                lblNbrFoisF0.Content = nbrFois + " fois";
                lblStatF0.Content = string.Format("{0:P}", (nbrFois / statFois));

                nbrFois = m_perfsFav.Count(p => p == 1);

                lblNbrFoisF1.Content = nbrFois + " fois";
                lblStatF1.Content = string.Format("{0:P}", (nbrFois / statFois));

                nbrFois = m_perfsFav.Count(p => p == 2);

                lblNbrFoisF2.Content = nbrFois + " fois";
                lblStatF2.Content = string.Format("{0:P}", (nbrFois / statFois));

                nbrFois = m_perfsFav.Count(p => p == 3);

                lblNbrFoisF3.Content = nbrFois + " fois";
                lblStatF3.Content = string.Format("{0:P}", (nbrFois / statFois));

                nbrFois = m_perfsFav.Count(p => p == 4);

                lblNbrFoisF4.Content = nbrFois + " fois";
                lblStatF4.Content = string.Format("{0:P}", (nbrFois / statFois));
            }

            // si pas de courses dans l'année alors on ne calcule pas
            if (nbrCourses != 0)
            {
                double nbrFois = 0;
                double statFois = 0;

                // The nbrCourses test above also keeps this division from being 0/0, because both
                // lists always have equal counts.
                statFois = m_perfsToc.Count();

                nbrFois = m_perfsToc.Count(p => p == 0);

                lblNbrFoisT0.Content = nbrFois + " fois";
                lblStatT0.Content = string.Format("{0:P}", (nbrFois / statFois));

                nbrFois = m_perfsToc.Count(p => p == 1);

                lblNbrFoisT1.Content = nbrFois + " fois";
                lblStatT1.Content = string.Format("{0:P}", (nbrFois / statFois));

                nbrFois = m_perfsToc.Count(p => p == 2);

                lblNbrFoisT2.Content = nbrFois + " fois";
                lblStatT2.Content = string.Format("{0:P}", (nbrFois / statFois));

                nbrFois = m_perfsToc.Count(p => p == 3);

                lblNbrFoisT3.Content = nbrFois + " fois";
                lblStatT3.Content = string.Format("{0:P}", (nbrFois / statFois));

                nbrFois = m_perfsToc.Count(p => p == 4);

                lblNbrFoisT4.Content = nbrFois + " fois";
                lblStatT4.Content = string.Format("{0:P}", (nbrFois / statFois));

                // Row 5 exists only for outsiders, because there are five outsider columns against
                // four favourite columns.
                nbrFois = m_perfsToc.Count(p => p == 5);

                lblNbrFoisT5.Content = nbrFois + " fois";
                lblStatT5.Content = string.Format("{0:P}", (nbrFois / statFois));
            }
        }

        /// <summary>
        ///   Pour chaque courses, boucle sur les favoris, et les partants ce cette course, compile le classement des favoris, et calcul la position des tocards. Ajoute la valeur 55 lorsque la course n'a pas d'arrivée.
        /// </summary>
        /// <param name="p_jeu"> Jeu utilisé. </param>
        /// <param name="p_year"> Année sélectionnée. </param>
        /// <param name="p_perfsToc"> Performances des tocards. </param>
        /// <returns> Collection d'int qui représente les performances des favoris et des tocards, d'une année.</returns>
        private List<int> GetPerfsFavorisOrTocardsOfYear(Jeu p_jeu, string p_year, out List<int> p_perfsToc)
        {
            int nbrCourses = CoursesProvider.GetNbrCourseInYear(Convert.ToInt32(p_year));
            string[,] arrivFavTocs;
            string[] colsPartant = new string[4];
            string[] colsPartantT = new string[5];
            string[] colsPartantM = new string[5];

            int intFav = 0;
            int intToc = 0;
            List<int> perfsFavs = new List<int>();
            List<int> perfsTocs = new List<int>();
            int[] perfsFavClassement = new int[4];
            int[] perfsTocClassement = new int[5];

            // récup l'arrivé de tous les favoris d'une course et la position des partants sur l'année.            
            arrivFavTocs = DataCourse.GetYearFavorisAndTocards(Convert.ToInt32(p_year), Pbar);

            // place sur la case 1 de l'array car 0 = pas de données.
            for (int i = 1; i <= nbrCourses; i++)
            {
                // on récupère séparément dans un array la position des favoris et la position des partants d'un même course sélectionner par la boucle.
                colsPartant = new[] { arrivFavTocs[i, 0], arrivFavTocs[i, 1], arrivFavTocs[i, 2], arrivFavTocs[i, 3] };
                // Row layout: columns 0 to 3 are the four favourites, 4 to 8 the five outsiders
                // and 9 to 13 the arrival. The 4 and 5 sizes must stay in step with m_favsCpt,
                // m_tocsCpt and the footer labels.
                colsPartantT = new[] { arrivFavTocs[i, 4], arrivFavTocs[i, 5], arrivFavTocs[i, 6], arrivFavTocs[i, 7], arrivFavTocs[i, 8] };

                // on récupère l'info de la position d'arrivée des partants montés après la course.
                colsPartantM[0] = arrivFavTocs[i, 9];
                colsPartantM[1] = arrivFavTocs[i, 10];
                colsPartantM[2] = arrivFavTocs[i, 11];
                colsPartantM[3] = arrivFavTocs[i, 12];
                colsPartantM[4] = arrivFavTocs[i, 13];

                // A "0" in the first arrival column marks a race with no arrival. The value 55 is
                // still added to both lists, so the race counts in the race total and in every
                // denominator, but it matches none of the 0 to 5 rows. The shares shown per row
                // then no longer add up to 100 %.
                if (colsPartantM[0] == "0")
                {
                    // Both lists receive one entry per row, including no-arrival rows, so
                    // m_perfsToc always has the same Count as m_perfsFav.
                    perfsFavs.Add(55);
                    perfsTocs.Add(55);
                }
                else
                {
                    // On calcule combien l'un des favoris est arrivé.
                    intFav = StatisticProvider.CombienFavTocInArrivee(p_jeu, colsPartant, colsPartantM);

                    // On calcule combien l'un des tocards est arrivé.
                    intToc = StatisticProvider.CombienFavTocInArrivee(p_jeu, colsPartantT, colsPartantM);

                    // on récupère la position des favoris.
                    perfsFavClassement = StatisticProvider.GetPerfRangFavs(p_jeu, colsPartant, colsPartantM);
                    // Accumulates with += across every race of the year. AddChart must zero the
                    // counters before this runs, or a second launch adds onto the previous totals.
                    m_favsCpt[0] += perfsFavClassement[0];
                    m_favsCpt[1] += perfsFavClassement[1];
                    m_favsCpt[2] += perfsFavClassement[2];
                    m_favsCpt[3] += perfsFavClassement[3];


                    // on récupère la position des tocards.
                    perfsTocClassement = StatisticProvider.GetPerfRangTocs(p_jeu, colsPartantT, colsPartantM);
                    m_tocsCpt[0] += perfsTocClassement[0];
                    m_tocsCpt[1] += perfsTocClassement[1];
                    m_tocsCpt[2] += perfsTocClassement[2];
                    m_tocsCpt[3] += perfsTocClassement[3];
                    m_tocsCpt[4] += perfsTocClassement[4];

                    // on ajoute les performances dans les courses joué.
                    perfsFavs.Add(intFav);
                    perfsTocs.Add(intToc);
                    intFav = -1;
                    intToc = -1;
                }
            }

            p_perfsToc = perfsTocs;
            return perfsFavs;
        }

        /// <summary>
        ///   Affiche les performances des favoris à un rang.
        /// </summary>
        private void affichePerfRangFavoris()
        {
            double rangFois = 0;

            // With no race, the division is 0/0 and gives NaN, and the Replace swaps that text for
            // "?".
            rangFois = m_perfsFav.Count();

            // m_favsCpt[0] feeds footer column "1", and so on, each divided by the total race
            // count, no-arrival races included.
            lblPerfF1.Content = string.Format("{0:P}", (Convert.ToDouble(m_favsCpt[0]) / rangFois)).Replace("NaN", "?");
            lblPerfF2.Content = string.Format("{0:P}", (Convert.ToDouble(m_favsCpt[1]) / rangFois)).Replace("NaN", "?");
            lblPerfF3.Content = string.Format("{0:P}", (Convert.ToDouble(m_favsCpt[2]) / rangFois)).Replace("NaN", "?");
            lblPerfF4.Content = string.Format("{0:P}", (Convert.ToDouble(m_favsCpt[3]) / rangFois)).Replace("NaN", "?");
        }

        /// <summary>
        ///   Affiche les performances des tocards à un rang.
        /// </summary>
        private void affichePerfRangTocards()
        {
            double rangFois = 0;

            rangFois = m_perfsToc.Count();

            lblPerfT1.Content = string.Format("{0:P}", (Convert.ToDouble(m_tocsCpt[0]) / rangFois)).Replace("NaN", "?");
            lblPerfT2.Content = string.Format("{0:P}", (Convert.ToDouble(m_tocsCpt[1]) / rangFois)).Replace("NaN", "?");
            lblPerfT3.Content = string.Format("{0:P}", (Convert.ToDouble(m_tocsCpt[2]) / rangFois)).Replace("NaN", "?");
            lblPerfT4.Content = string.Format("{0:P}", (Convert.ToDouble(m_tocsCpt[3]) / rangFois)).Replace("NaN", "?");
            lblPerfT5.Content = string.Format("{0:P}", (Convert.ToDouble(m_tocsCpt[4]) / rangFois)).Replace("NaN", "?");
        }

        /// <summary>
        ///   Vide les labels du footer.
        /// </summary>
        private void VideFooter()
        {
            lblPerfF1.Content = "";
            lblPerfF2.Content = "";
            lblPerfF3.Content = "";
            lblPerfF4.Content = "";
            lblPerfT1.Content = "";
            lblPerfT2.Content = "";
            lblPerfT3.Content = "";
            lblPerfT4.Content = "";
            lblPerfT5.Content = "";
        }

        /// <summary>
        ///   Charge les 5 derniers années dans la liste déroulante.
        /// </summary>
        private void FillYear()
        {
            // Items are stored as int; the year comes back through SelectedValue.ToString() and
            // Convert.ToInt32.
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }

        /// <summary>
        ///   Change de jeu, tiercé, quarté, quinté
        /// </summary>
        /// <param name="sender"> RadioButton du jeu. </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            // récupère le jeu demandé.
            string tag = ((FrameworkElement)sender).Tag.ToString();

            // The tags "T", "Q" and "K" come from the RadioButtons in the XAML. Any other tag
            // leaves m_jeu unchanged but still recomputes.
            if (tag == "T")
            {
                m_jeu = Jeu.TIERCE;
                lbl4F.Visibility = Visibility.Hidden;
                lblNbrFoisF4.Visibility = Visibility.Hidden;
                lblStatF4.Visibility = Visibility.Hidden;
                lbl4T.Visibility = Visibility.Hidden;
                lblNbrFoisT4.Visibility = Visibility.Hidden;
                lblStatT4.Visibility = Visibility.Hidden;
                lbl5T.Visibility = Visibility.Hidden;
                lblNbrFoisT5.Visibility = Visibility.Hidden;
                lblStatT5.Visibility = Visibility.Hidden;
            }

            if (tag == "Q")
            {
                m_jeu = Jeu.QUARTE;
                lbl5T.Visibility = Visibility.Hidden;
                lblNbrFoisT5.Visibility = Visibility.Hidden;
                lblStatT5.Visibility = Visibility.Hidden;
                lbl4F.Visibility = Visibility.Visible;
                lblNbrFoisF4.Visibility = Visibility.Visible;
                lblStatF4.Visibility = Visibility.Visible;
                lbl4T.Visibility = Visibility.Visible;
                lblNbrFoisT4.Visibility = Visibility.Visible;
                lblStatT4.Visibility = Visibility.Visible;
            }

            if (tag == "K")
            {
                m_jeu = Jeu.QUINTE;
                lbl5T.Visibility = Visibility.Visible;
                lblNbrFoisT5.Visibility = Visibility.Visible;
                lblStatT5.Visibility = Visibility.Visible;
                lbl4F.Visibility = Visibility.Visible;
                lblNbrFoisF4.Visibility = Visibility.Visible;
                lblStatF4.Visibility = Visibility.Visible;
                lbl4T.Visibility = Visibility.Visible;
                lblNbrFoisT4.Visibility = Visibility.Visible;
                lblStatT4.Visibility = Visibility.Visible;
            }

            // Changing the game recomputes at once, unlike a year change, which only clears.
            AddChart();
        }

        /// <summary>
        ///   Sélection change dans la listebox.
        /// </summary>
        /// <param name="sender"> ListBox lstMois </param>
        /// <param name="e"> SelectionChangedEventArgs </param>
        private void lstMois_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            VideInfoStat();
            VideFooter();
        }

        /// <summary>
        ///   Liste des années déroulante change.
        /// </summary>
        /// <param name="sender"> ComboBox lstYear. </param>
        /// <param name="e"> SelectionChangedEventArgs </param>
        private void lstYear_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A year change only blanks the results, so stale figures never sit beside the new
            // year. The year is loaded only from LancerStat_Click.
            VideInfoStat();
            VideFooter();
        }

        /// <summary>
        ///   Lance les statistiques.
        /// </summary>
        /// <param name="sender"> Image Lancer. </param>
        /// <param name="e"> MouseButtonEventArgs </param>
        private void LancerStat_Click(object sender, MouseButtonEventArgs e)
        {
            // Uses m_jeu as last set by Stat_Click. IsChecked in the XAML raises no Click, so
            // before any radio click m_jeu holds default(Jeu).
            AddChart();
        }
        #endregion
    }
}
