/*
 * Builds a table of how often each of the first four favourites of a race finishes placed, broken
 * down by the favourite's citation value, over one month or one year. A run (GoStat for a month,
 * GoStatYear for a year) asks for one race id per day of the period. For each day it loads the
 * favourites, citations and arrival and calls citation, which marks placed favourites in the
 * shared tabprociter matrix. That matrix is folded into a per-run result matrix and cleared before
 * the next day. The same pass stores each favourite's citation and a 1-or-3 placed flag in field
 * lists. GetTotalOfTrancheCite counts these lists to give afficheResult its denominators, and
 * VisuCourbe_Click hands them to the curve windows; the visibility of lblMois decides month or
 * year mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade.Combinaison;

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour StatFavori.xaml
    /// </summary>
    public partial class StatFavori : Window
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// Game type chosen by Stat_Click; citation uses it to decide whether the first 3, 4 or 5
        /// arrival places count as placed.
        /// </summary>
        private Jeu m_jeu;

        /// <summary>
        /// Game name handed to the curve windows with the lists; Stat_Click updates it together
        /// with m_jeu.
        /// </summary>
        private string m_jeuS = " Tiercé";

        /// <summary>
        /// Per-race scratch matrix indexed [citation value, favourite rank 0-3]. citation marks a
        /// cell when that favourite is placed, and the run loops copy marked cells into their
        /// result counts and then zero the whole matrix before the next race. A citation of 17 or
        /// more would fall outside the first dimension.
        /// </summary>
        private int[,] tabprociter = new int[17,4];

        /// <summary>
        /// One entry per race with an arrival in the monthly run: the citation of the rank-1
        /// favourite. favfav2 to favfav4 hold ranks 2 to 4 in the same race order.
        /// </summary>
        private List<int> favfav1 = new List<int>();

        private List<int> favfav2 = new List<int>();

        private List<int> favfav3 = new List<int>();

        private List<int> favfav4 = new List<int>();

        /// <summary>
        /// Parallel to favfav1: per race, 3 if the rank-1 favourite was placed and 1 if not, as
        /// returned by citation; fav2Arriv to fav4Arriv do the same for ranks 2 to 4.
        /// </summary>
        private List<int> fav1Arriv = new List<int>();

        private List<int> fav2Arriv = new List<int>();

        private List<int> fav3Arriv = new List<int>();

        private List<int> fav4Arriv = new List<int>();

        private string m_arriv;

        /// <summary>
        /// Yearly counterpart of favfav1: the same citation value, stored as a double and keyed by
        /// the race date from CoursesProvider.GetDateCourseByID.
        /// </summary>
        private List<KeyValuePair<DateTime, double>> yfavfav1 = new List<KeyValuePair<DateTime, double>>();

        private List<KeyValuePair<DateTime, double>> yfavfav2 = new List<KeyValuePair<DateTime, double>>();

        private List<KeyValuePair<DateTime, double>> yfavfav3 = new List<KeyValuePair<DateTime, double>>();

        private List<KeyValuePair<DateTime, double>> yfavfav4 = new List<KeyValuePair<DateTime, double>>();

        /// <summary>
        /// Yearly counterpart of fav1Arriv: the 1-or-3 flag keyed by race date.
        /// </summary>
        private List<KeyValuePair<DateTime, double>> yfav1Arriv = new List<KeyValuePair<DateTime, double>>();

        private List<KeyValuePair<DateTime, double>> yfav2Arriv = new List<KeyValuePair<DateTime, double>>();

        private List<KeyValuePair<DateTime, double>> yfav3Arriv = new List<KeyValuePair<DateTime, double>>();

        private List<KeyValuePair<DateTime, double>> yfav4Arriv = new List<KeyValuePair<DateTime, double>>();

        #endregion

        #region CONSTRUCTORS

        public StatFavori()
        {
            this.InitializeComponent();
            // The month list is 0-based, so the current month sits at Month - 1; for example March
            // (Month 3) selects index 2.
            this.lstMois.SelectedIndex = DateTime.Now.Month - 1;
            this.FillYear();
            // FillYear adds the current year first, so index 0 selects it.
            this.lstYear.SelectedIndex = 0;
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Blanks every result cell (any column but the first, any row after the third) and the
        /// race count. Clearing lblTotRace matters because VisuCourbe_Click treats an empty count
        /// as a sign that the stats must be run again.
        /// </summary>
        private void RazGrille()
        {
            // The foreach casts every child of Grille to Label, so a child of any other type would
            // throw an InvalidCastException here.
            foreach (Label l in Grille.Children)
            {
                if (Grid.GetColumn(l) != 0 && Grid.GetRow(l) > 2)
                    l.Content = ""; 
            }
            lblTotRace.Content = "";
        }

        /// <summary>
        /// for % NaN
        /// </summary>
        private void FormatNaNGrille()
        {
            // afficheResult divides by a race count that is zero when no favourite of that rank
            // had that citation, and 0/0 formats as NaN. Those cells, and any infinite ones, are
            // blanked, so only real percentages stay visible; the row and column filter is the
            // same as in RazGrille.
            foreach (Label l in Grille.Children)
            {
                if (Grid.GetColumn(l) != 0 && Grid.GetRow(l) > 2)
                    l.Content = l.Content.ToString() == "NaN %"||l.Content.ToString() =="∞ %"? "" : l.Content; 
            }
        }

        /// <summary>
        /// Counts how often the favourite's horse number p_fav appears among the first 3 (TIERCE),
        /// 4 (QUARTE) or 5 (QUINTE) arrival entries; any other game leaves the count at 0. A
        /// non-zero count marks tabprociter[qui, kqui], where qui is the favourite's citation and
        /// kqui is its rank 0-3. The method returns 3 if the favourite is placed and 1 if not,
        /// whatever the number of matches. Example: with a tiercé arrival of 7, 3, 12 and a rank-0
        /// favourite that is horse 3 cited 9, tabprociter[9, 0] becomes 1 and the method returns 3.
        /// </summary>
        private int citation(Jeu jeu, byte qui, byte p_fav, byte kqui, string[] arri)
        {
            int p = 0;
            switch (jeu)
            {
                case Jeu.TIERCE:
                    p = 0;
                    // Each arrival entry goes through Convert.ToByte, so arri must hold at least
                    // as many numeric entries, each 0-255, as the game has places.
                    if (p_fav == Convert.ToByte(arri[0])) p++;
                    if (p_fav == Convert.ToByte(arri[1])) p++;
                    if (p_fav == Convert.ToByte(arri[2])) p++;
                    break;
                case Jeu.QUARTE:
                    p = 0;
                    if (p_fav == Convert.ToByte(arri[0])) p++;
                    if (p_fav == Convert.ToByte(arri[1])) p++;
                    if (p_fav == Convert.ToByte(arri[2])) p++;
                    if (p_fav == Convert.ToByte(arri[3])) p++;
                    break;
                case Jeu.QUINTE:
                    p = 0;
                    if (p_fav == Convert.ToByte(arri[0])) p++;
                    if (p_fav == Convert.ToByte(arri[1])) p++;
                    if (p_fav == Convert.ToByte(arri[2])) p++;
                    if (p_fav == Convert.ToByte(arri[3])) p++;
                    if (p_fav == Convert.ToByte(arri[4])) p++;
                    break;
                default:
                    break;
            }
            // Each rank has its own column and the run loops zero the matrix after every race, so
            // a cell is 0 or 1 when the loops read it.
            if (p != 0) this.tabprociter[qui, kqui] = this.tabprociter[qui, kqui] + 1;
            // Collapses the match count to the 1-or-3 flag that ends up in the fav*Arriv lists.
            p = p == 0 ? 1 : 3;
            return p;
        }

        /// <summary>
        /// Computes the month table. Each day of p_mois/p_year gives one race id, and days whose
        /// arrival has an empty or null first entry add nothing. At the end, resul[c, r] holds the
        /// number of races in which the rank-r favourite had citation c and was placed, and
        /// afficheResult turns that into percentages.
        /// </summary>
        private void GoStat(Int32 p_mois, Int32 p_year)
        {
            this.lblError.Content = "";
            // The lists are replaced rather than cleared, so a curve window opened afterwards sees
            // only this month's races.
            this.favfav1 = new List<int>();
            this.favfav2 = new List<int>();
            this.favfav3 = new List<int>();
            this.favfav4 = new List<int>();
            this.fav1Arriv = new List<int>();
            this.fav2Arriv = new List<int>();
            this.fav3Arriv = new List<int>();
            this.fav4Arriv = new List<int>();
            this.Pbar.Value = 0;
            string[] favoriTab = new string[10];
            string[] citaTab = new string[20];
            int[,] resul = new int[17, 4];
            string[] arri;
            Int32 id_Course;
            Byte[] valFav1fav1 = new Byte[20];
            Byte[] valFav2fav1 = new Byte[20];
            Byte[] valFav3fav1 = new Byte[20];
            Byte[] valFav4fav1 = new Byte[20];
            Byte[] valFav1fav2 = new Byte[20];
            Byte[] valFav2fav2 = new Byte[20];
            Byte[] valFav3fav2 = new Byte[20];
            Byte[] valFav4fav2 = new Byte[20];
            Byte[] valFav1fav3 = new Byte[20];
            Byte[] valFav2fav3 = new Byte[20];
            Byte[] valFav3fav3 = new Byte[20];
            Byte[] valFav4fav3 = new Byte[20];
            Byte[] valFav1fav4 = new Byte[20];
            Byte[] valFav2fav4 = new Byte[20];
            Byte[] valFav3fav4 = new Byte[20];
            Byte[] valFav4fav4 = new Byte[20];

            RazGrille();
            for (int i = 0; i < 4; i++) 
            {
                valFav1fav1[i] = 0;
                valFav2fav1[i] = 0;
                valFav3fav1[i] = 0;
                valFav4fav1[i] = 0;
                valFav1fav2[i] = 0;
                valFav2fav2[i] = 0;
                valFav3fav2[i] = 0;
                valFav4fav2[i] = 0;
                valFav1fav3[i] = 0;
                valFav2fav3[i] = 0;
                valFav3fav3[i] = 0;
                valFav4fav3[i] = 0;
                valFav1fav4[i] = 0;
                valFav2fav4[i] = 0;
                valFav3fav4[i] = 0;
                valFav4fav4[i] = 0;
            }
            for (int i = 0; i < 17; i++)
            {
                for (int j = 1; j < 4; j++)
                {
                    this.tabprociter[i, j] = 0;
                    resul[i, j] = 0;
                }
            }
            for (int i = 0; i < 20; i++)
            {
                citaTab[i] = "0";
            }
            // The race count comes from the month and year list selections, not from
            // p_mois/p_year; every caller passes those same selections. It sets the progress
            // maximum and the "N courses" label that VisuCourbe_Click checks.
            int nbCourses = CoursesProvider.GetNbrCourseInMonth(this.lstMois.SelectedIndex + 1, Convert.ToInt32(this.lstYear.SelectedValue.ToString()));
            int total = nbCourses;
            this.lblTotRace.Content = total.ToString() + " courses";
            // With a count of zero the maximum is left as it was, and afficheResult writes
            // nothing, so the grid stays blank.
            if (total != 0)
            {
                Pbar.Maximum = total;
            }

            // DaysInMonth bounds the loop; for example, February of a leap year gives 29
            // iterations.
            for (int i = 1; i <= DateTime.DaysInMonth(p_year, p_mois); i++)
            {
                int nvarivv1 = 0;
                int nvarivv2 = 0;
                int nvarivv3 = 0;
                int nvarivv4 = 0;
                id_Course = BigService.ConvertDateStringToIdCourse(i.ToString(), p_mois.ToString(),p_year.ToString());
                favoriTab = DataCourse.GetFavorisOfCourse(id_Course);
                citaTab = DataCourse.GetCitations(id_Course);
                arri = DataCourse.Data_GetArrivee(id_Course);
                // Only races with a recorded first place are counted; the list entries and the
                // progress step below are skipped otherwise.
                if (arri[0] != "" && arri[0] != null)
                {
                    // favoriTab holds the four favourites' horse numbers as strings, and citaTab
                    // is indexed by horse number minus one, so horse 5's citation is citaTab[4].
                    // That citation becomes the tabprociter row, and the fourth argument (0-3) is
                    // the rank column.
                    nvarivv1 = this.citation(this.m_jeu, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[0]) - 1]), Convert.ToByte(favoriTab[0]), 0, arri);
                    nvarivv2 = this.citation(this.m_jeu, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[1]) - 1]), Convert.ToByte(favoriTab[1]), 1, arri);
                    nvarivv3 = this.citation(this.m_jeu, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[2]) - 1]), Convert.ToByte(favoriTab[2]), 2, arri);
                    nvarivv4 = this.citation(this.m_jeu, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[3]) - 1]), Convert.ToByte(favoriTab[3]), 3, arri);
                    // Folds this race into resul: each marked cell adds one race to the same cell
                    // of resul.
                    for (int i2 = 0; i2 < 17; i2++)
                    {
                        for (int j2 = 0; j2 < 4; j2++)
                        {
                            if (this.tabprociter[i2, j2] != 0)
                                resul[i2, j2]++;
                        }
                    }

                    // These citations feed GetTotalOfTrancheCite, whose per-citation counts are
                    // the denominators of the displayed percentages.
                    this.favfav1.Add(Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[0]) - 1]));
                    this.favfav2.Add(Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[1]) - 1]));
                    this.favfav3.Add(Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[2]) - 1]));
                    this.favfav4.Add(Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[3]) - 1]));
                    // The 1-or-3 flags from citation, kept in the same race order as the favfav
                    // lists.
                    this.fav1Arriv.Add(nvarivv1);
                    this.fav2Arriv.Add(nvarivv2);
                    this.fav3Arriv.Add(nvarivv3);
                    this.fav4Arriv.Add(nvarivv4);
                    
                    for (int ii = 0; ii < 20; ii++)
                    {
                        citaTab[ii] = "0";
                    }
                    for (int j = 0; j < 11; j++)
                    {
                        valFav1fav1[j] = 0;
                        valFav2fav1[j] = 0;
                        valFav3fav1[j] = 0;
                        valFav4fav1[j] = 0;
                        valFav1fav2[j] = 0;
                        valFav2fav2[j] = 0;
                        valFav3fav2[j] = 0;
                        valFav4fav2[j] = 0;
                        valFav1fav3[j] = 0;
                        valFav2fav3[j] = 0;
                        valFav3fav3[j] = 0;
                        valFav4fav3[j] = 0;
                        valFav1fav4[j] = 0;
                        valFav2fav4[j] = 0;
                        valFav3fav4[j] = 0;
                        valFav4fav4[j] = 0;
                    }
                    // This reset must come after the fold into resul; without it, this race's
                    // marks would be counted again for every later race.
                    for(int i2 = 0; i2 < 17; i2++)
                    {
                        for (int j2 = 0; j2 < 4; j2++)
                        {
                            this.tabprociter[i2, j2] = 0;
                        }
                    }
                    // GoStat runs from click handlers on the UI thread. Invoking through the
                    // dispatcher at Background priority lets queued higher-priority work, such as
                    // rendering, run first, so the bar visibly advances during the loop.
                    this.Pbar.Dispatcher.Invoke(() =>
                    {
                        this.Pbar.Value = this.Pbar.Value + 1;
                    }, System.Windows.Threading.DispatcherPriority.Background);
                }
            }
            // The bar is reset once every day has been walked, and then the table is drawn.
            this.Pbar.Value = 0;
            this.afficheResult(total, resul);
        }

        /// <summary>
        /// Yearly variant of GoStat. It walks every day of p_year (366 in a leap year, 365
        /// otherwise), builds each race id from the day of the year and the year, and records the
        /// same citations and 1-or-3 flags keyed by race date in the y* lists. It then draws the
        /// table with isYear set.
        /// </summary>
        private void GoStatYear(Int32 p_year)
        {
            this.lblError.Content = "";
            this.yfavfav1 = new List<KeyValuePair<DateTime, double>>();
            this.yfavfav2 = new List<KeyValuePair<DateTime, double>>();
            this.yfavfav3 = new List<KeyValuePair<DateTime, double>>();
            this.yfavfav4 = new List<KeyValuePair<DateTime, double>>();
            this.yfav1Arriv = new List<KeyValuePair<DateTime, double>>();
            this.yfav2Arriv = new List<KeyValuePair<DateTime, double>>();
            this.yfav3Arriv = new List<KeyValuePair<DateTime, double>>();
            this.yfav4Arriv = new List<KeyValuePair<DateTime, double>>();
            this.Pbar.Value = 0;
            string[] favoriTab = new string[10];
            string[] citaTab = new string[20];
            int[,] resul = new int[17, 4];
            string[] arri;
            Byte[] valFav1fav1 = new Byte[20];
            Byte[] valFav2fav1 = new Byte[20];
            Byte[] valFav3fav1 = new Byte[20];
            Byte[] valFav4fav1 = new Byte[20];
            Byte[] valFav1fav2 = new Byte[20];
            Byte[] valFav2fav2 = new Byte[20];
            Byte[] valFav3fav2 = new Byte[20];
            Byte[] valFav4fav2 = new Byte[20];
            Byte[] valFav1fav3 = new Byte[20];
            Byte[] valFav2fav3 = new Byte[20];
            Byte[] valFav3fav3 = new Byte[20];
            Byte[] valFav4fav3 = new Byte[20];
            Byte[] valFav1fav4 = new Byte[20];
            Byte[] valFav2fav4 = new Byte[20];
            Byte[] valFav3fav4 = new Byte[20];
            Byte[] valFav4fav4 = new Byte[20];

            RazGrille();
            for (int i = 0; i < 4; i++)
            {
                valFav1fav1[i] = 0;
                valFav2fav1[i] = 0;
                valFav3fav1[i] = 0;
                valFav4fav1[i] = 0;
                valFav1fav2[i] = 0;
                valFav2fav2[i] = 0;
                valFav3fav2[i] = 0;
                valFav4fav2[i] = 0;
                valFav1fav3[i] = 0;
                valFav2fav3[i] = 0;
                valFav3fav3[i] = 0;
                valFav4fav3[i] = 0;
                valFav1fav4[i] = 0;
                valFav2fav4[i] = 0;
                valFav3fav4[i] = 0;
                valFav4fav4[i] = 0;
            }
            for (int i = 0; i < 17; i++)
            {
                for (int j = 1; j < 4; j++)
                {
                    this.tabprociter[i, j] = 0;
                    resul[i, j] = 0;
                }
            }
            for (int i = 0; i < 20; i++)
            {
                citaTab[i] = "0";
            }
            // The count comes from the year list selection, which every caller also passes as
            // p_year.
            int nbCourses = CoursesProvider.GetNbrCourseInYear(Convert.ToInt32(this.lstYear.SelectedValue.ToString()));
            int total = nbCourses;
            this.lblTotRace.Content = total.ToString() + " courses";
            this.m_arriv = "";
            if (total != 0)
            {
                Pbar.Maximum = total;
            }

            for (int i = 1; i <= (DateTime.IsLeapYear(p_year) ? 366 : 365); i++)
            {
                int nvarivv1 = 0;
                int nvarivv2 = 0;
                int nvarivv3 = 0;
                int nvarivv4 = 0;
                // The race id is the digits of the day of the year followed by the digits of the
                // year, parsed as one number. For example, i = 12 gives "12" followed by the four
                // year digits.
                Int32 id_Course = Convert.ToInt32(i.ToString() + p_year.ToString());
                // The date is fetched for every day, before the arrival check, and serves only as
                // the key of the y* entries.
                DateTime fdt = CoursesProvider.GetDateCourseByID(id_Course);
                favoriTab = DataCourse.GetFavorisOfCourse(id_Course);
                citaTab = DataCourse.GetCitations(id_Course);
                arri = DataCourse.Data_GetArrivee(id_Course);
                // As in GoStat, a day with no recorded first place adds nothing to the lists, the
                // counts or the progress bar.
                if (arri[0] != "" && arri[0] != null)
                {
                    nvarivv1 = this.citation(this.m_jeu, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[0]) - 1]), Convert.ToByte(favoriTab[0]), 0, arri);
                    nvarivv2 = this.citation(this.m_jeu, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[1]) - 1]), Convert.ToByte(favoriTab[1]), 1, arri);
                    nvarivv3 = this.citation(this.m_jeu, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[2]) - 1]), Convert.ToByte(favoriTab[2]), 2, arri);
                    nvarivv4 = this.citation(this.m_jeu, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[3]) - 1]), Convert.ToByte(favoriTab[3]), 3, arri);
                    for (int i2 = 0; i2 < 17; i2++)
                    {
                        for (int j2 = 0; j2 < 4; j2++)
                        {
                            if (this.tabprociter[i2, j2] != 0)
                                resul[i2, j2]++;
                        }
                    }

                    // The citation is stored as a double; GetTotalOfTrancheCite compares it with
                    // an integer tranche when isYear is set.
                    this.yfavfav1.Add(new KeyValuePair<DateTime, double>(fdt, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[0]) - 1])));
                    this.yfavfav2.Add(new KeyValuePair<DateTime, double>(fdt, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[1]) - 1])));
                    this.yfavfav3.Add(new KeyValuePair<DateTime, double>(fdt, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[2]) - 1])));
                    this.yfavfav4.Add(new KeyValuePair<DateTime, double>(fdt, Convert.ToByte(citaTab[Convert.ToInt32(favoriTab[3]) - 1])));
                    this.yfav1Arriv.Add(new KeyValuePair<DateTime, double>(fdt, nvarivv1));
                    this.yfav2Arriv.Add(new KeyValuePair<DateTime, double>(fdt, nvarivv2));
                    this.yfav3Arriv.Add(new KeyValuePair<DateTime, double>(fdt, nvarivv3));
                    this.yfav4Arriv.Add(new KeyValuePair<DateTime, double>(fdt, nvarivv4));
                    
                    for (int ii = 0; ii < 20; ii++)
                    {
                        citaTab[ii] = "0";
                    }
                    for (int j = 0; j < 11; j++)
                    {
                        valFav1fav1[j] = 0;
                        valFav2fav1[j] = 0;
                        valFav3fav1[j] = 0;
                        valFav4fav1[j] = 0;
                        valFav1fav2[j] = 0;
                        valFav2fav2[j] = 0;
                        valFav3fav2[j] = 0;
                        valFav4fav2[j] = 0;
                        valFav1fav3[j] = 0;
                        valFav2fav3[j] = 0;
                        valFav3fav3[j] = 0;
                        valFav4fav3[j] = 0;
                        valFav1fav4[j] = 0;
                        valFav2fav4[j] = 0;
                        valFav3fav4[j] = 0;
                        valFav4fav4[j] = 0;
                    }
                    // Same per-race reset as in GoStat; without it, marks would carry into the
                    // next day's fold.
                    for (int i2 = 0; i2 < 17; i2++)
                    {
                        for (int j2 = 0; j2 < 4; j2++)
                        {
                            this.tabprociter[i2, j2] = 0;
                        }
                    }
                    this.Pbar.Dispatcher.Invoke(() =>
                    {
                        this.Pbar.Value = this.Pbar.Value + 1;
                    }, System.Windows.Threading.DispatcherPriority.Background);
                }
            }
            this.Pbar.Value = 0;
            // isYear makes afficheResult take its denominators from the yearly lists just filled.
            this.afficheResult(total, resul, true);
        }

        /// <param name="p_rang"></param>
        /// <param name="p_tranche"></param>
        /// <param name="isYear"></param>
        private double GetTotalOfTrancheCite(Byte p_rang, Int32 p_tranche, bool isYear = false)
        {
            // Returns how many races of the last run gave the rank-p_rang favourite (0-3) citation
            // p_tranche, read from the favfav lists or, with isYear, from the yfavfav lists. A
            // rank outside 0-3 keeps the empty list and yields 0. Example: if favfav1 holds 4, 9,
            // 4, then rank 0 with tranche 4 gives 2.
            List<int> favoriListe = new List<int>();
            List<KeyValuePair<DateTime, double>> favoriListeYear = new List<KeyValuePair<DateTime, double>>();

            if (!isYear)
            {
                switch (p_rang)
                {
                    case 0:
                        favoriListe = this.favfav1;
                        break;
                    case 1:
                        favoriListe = this.favfav2;
                        break;
                    case 2:
                        favoriListe = this.favfav3;
                        break;
                    case 3:
                        favoriListe = this.favfav4;
                        break;
                    default:
                        break;
                }
                return favoriListe.Count<int>(p => p == p_tranche);
            }

            switch (p_rang)
            {
                case 0:
                    favoriListeYear = this.yfavfav1;
                    break;
                case 1:
                    favoriListeYear = this.yfavfav2;
                    break;
                case 2:
                    favoriListeYear = this.yfavfav3;
                    break;
                case 3:
                    favoriListeYear = this.yfavfav4;
                    break;
                default:
                    break;
            }
            // The stored doubles came from whole byte citations, so equality with the integer
            // tranche is exact.
            return favoriListeYear.Count<KeyValuePair<DateTime, double>>(p => p.Value == p_tranche);
        }

        /// <summary>
        /// Writes one percentage into each label named lbl{n}x{k}. Row n shows citation 18 - n
        /// (lbl3 is citation 15, down to lbl18 for citation 0), and column k shows favourite rank k
        /// - 1. Each value is placed races divided by races with that citation and rank, times 100.
        /// Citation 16, though counted in resul, has no row. With a total of 0 nothing is written,
        /// and the grid keeps the blanks left by RazGrille.
        /// </summary>
        private void afficheResult(int total, int[,] resul, bool isYear = false)
        {
            int i = 15;
            if (total != 0)
            {
                // The format ##0.## keeps at most two decimals, using the current culture's
                // separator. For example, 2 placed out of 3 races gives 66.666… and shows as 66.67
                // %; a zero denominator gives NaN, which FormatNaNGrille clears.
                this.lbl3x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i,isYear)) * 100) + " %";
                this.lbl3x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl3x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl3x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                // i drops by one per block, so each row of labels reads the next lower citation.
                i = i - 1;
                this.lbl4x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl4x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl4x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl4x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl5x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl5x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl5x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl5x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl6x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl6x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl6x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl6x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl7x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl7x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl7x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl7x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl8x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl8x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl8x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl8x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl9x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl9x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl9x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl9x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl10x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl10x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl10x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl10x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl11x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl11x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl11x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl11x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl12x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl12x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl12x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl12x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl13x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl13x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl13x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl13x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl14x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl14x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl14x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl14x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl15x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl15x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl15x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl15x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl16x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl16x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl16x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl16x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl17x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl17x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl17x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl17x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                this.lbl18x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 0]) / this.GetTotalOfTrancheCite(0, i, isYear)) * 100) + " %";
                this.lbl18x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 1]) / this.GetTotalOfTrancheCite(1, i, isYear)) * 100) + " %";
                this.lbl18x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 2]) / this.GetTotalOfTrancheCite(2, i, isYear)) * 100) + " %";
                this.lbl18x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble((double)resul[i, 3]) / this.GetTotalOfTrancheCite(3, i, isYear)) * 100) + " %";
                i = i - 1;
                // Runs only after every label is written, so every NaN cell is caught.
                this.FormatNaNGrille();
            }
        }

        /// <summary>
        /// Offers the current year and the four before it, newest first.
        /// </summary>
        private void FillYear()
        {
            this.lstYear.Items.Add(DateTime.Now.Year);
            this.lstYear.Items.Add(DateTime.Now.Year - 1);
            this.lstYear.Items.Add(DateTime.Now.Year - 2);
            this.lstYear.Items.Add(DateTime.Now.Year - 3);
            this.lstYear.Items.Add(DateTime.Now.Year - 4);
        }

        #endregion


        #region EVENTS

        /// <summary>
        /// Changing the year blanks the grid and the race count, so the curve button refuses to
        /// open until the stats are run again.
        /// </summary>
        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.RazGrille();
        }

        private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same as for the year list: the grid and the race count are blanked until the next
            // run.
            this.RazGrille();
        }

        /// <summary>
        /// Game radio buttons: the Tag T, Q or K selects tiercé, quarté or quinté, and any other
        /// tag keeps the previous game. The stats are then rerun for the current mode: month if
        /// lblMois is visible, year otherwise.
        /// </summary>
        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            // sender must be a RadioButton whose Tag is set, or the cast or ToString throws.
            string Tag = ((RadioButton)sender).Tag.ToString();
            if (Tag == "T")
            {
                this.m_jeu = Jeu.TIERCE;
                this.m_jeuS = " Tiercé";
            }
            if (Tag == "Q")
            {
                this.m_jeu = Jeu.QUARTE;
                this.m_jeuS = " Quarté";
            }
            if (Tag == "K")
            {
                this.m_jeu = Jeu.QUINTE;
                this.m_jeuS = " Quinté";
            }
            if (this.lblMois.Visibility == Visibility.Visible)
            {
                this.GoStat(this.lstMois.SelectedIndex + 1, Convert.ToInt32(this.lstYear.SelectedValue.ToString()));
            }
            else
            {
                this.GoStatYear(Convert.ToInt32(this.lstYear.SelectedValue.ToString()));
            }
        }

        /// <summary>
        /// Toggles between month and year mode through the visibility of the month controls, then
        /// reruns the stats for the new mode. lblPeriode then names the other mode as the next
        /// choice.
        /// </summary>
        private void VisuStat_Click(object sender, MouseButtonEventArgs e)
        {
            if (this.lblMois.Visibility == Visibility.Visible)
            {
                this.lblMois.Visibility = Visibility.Hidden;
                this.lstMois.Visibility = Visibility.Hidden;
                this.GoStatYear(Convert.ToInt32(this.lstYear.SelectedValue.ToString()));
                this.lblPeriode.Content = " Voir sur le mois :";
            }
            else
            {
                this.lblPeriode.Content = " Voir sur l'année :";
                this.lblMois.Visibility = Visibility.Visible;
                this.lstMois.Visibility = Visibility.Visible;
                this.GoStat(this.lstMois.SelectedIndex + 1, Convert.ToInt32(this.lstYear.SelectedValue.ToString()));
            }
        }

        /// <summary>
        /// Opens the curve window for the current mode as a modal dialog, passing the lists filled
        /// by the last GoStat or GoStatYear. The month window gets the list indices (0-based month,
        /// and the index of the year rather than its value); the year window gets the year text.
        /// </summary>
        private void VisuCourbe_Click(object sender, MouseButtonEventArgs e)
        {
            // A blank count means RazGrille ran after the last stats run, so the lists may not
            // match the current selection.
            if (this.lblTotRace.Content.ToString() != "")
            {
                if (this.lblMois.Visibility == Visibility.Visible)
                    new CourbeFavori(this.lstMois.SelectedIndex, this.lstYear.SelectedIndex, this.m_jeuS,
                        this.favfav1, this.favfav2, this.favfav3, this.favfav4,
                        this.fav1Arriv, this.fav2Arriv, this.fav3Arriv, this.fav4Arriv).ShowDialog();
                else
                    new CourbeFavoriYear(this.m_jeu, this.lstYear.SelectedValue.ToString(), 0, this.m_jeuS,
                        this.yfavfav1, this.yfavfav2, this.yfavfav3, this.yfavfav4,
                        this.yfav1Arriv, this.yfav2Arriv, this.yfav3Arriv, this.yfav4Arriv).ShowDialog();
            }
            else
            {
                this.lblError.Content = "Lancez d'abord les statistiques !";
            }
        }

        /// <summary>
        /// Runs the month stats only when a year is selected, month mode is on and a month is
        /// chosen; any other case falls to the yearly run.
        /// </summary>
        private void LancerStat_Click(object sender, MouseButtonEventArgs e)
        {
            if (this.lstYear.SelectedValue != null && this.lblMois.Visibility == Visibility.Visible && this.lstMois.SelectedIndex != -1)
            {
                this.GoStat(this.lstMois.SelectedIndex + 1, Convert.ToInt32(this.lstYear.SelectedValue.ToString()));
            }
            else
            {
                this.GoStatYear(Convert.ToInt32(this.lstYear.SelectedValue.ToString()));
            }
        }

        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Delegates to BigService.OpenHtml with the clicked element.
            BigService.OpenHtml(sender);
        }
        #endregion
    }
}
