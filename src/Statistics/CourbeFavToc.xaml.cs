/*
 * Shows, for a chosen month, year and game, how many of each race's listed favourites and
 * outsiders appear in its arrival. The results are drawn as two line series on a chart, with count
 * and percentage labels beside it. Choosing a game or clicking the launch control runs AddChart.
 * AddChart clears the display, zeroes the per-rank counters and calls
 * BuildSerieOfFavoriAndTocards. That method gets both per-race lists from
 * GetPerfsFavorisOrTocardsOfMonths, which also adds into the counters. The footer methods then
 * divide those counters by the race count. Changing month or year only clears the display until
 * the next run.
 */
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.BLL.Statistiques;
using EVVOTIX.Model.Programme;
using EVVOTIX.Statistics.basis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static EVVOTIX.Statistics.basis.Symbols;
using JEU = OUTSIDER.BusinessFacade.Combinaison.Jeu;

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour CourbeFavToc.xaml
    /// </summary>
    public partial class CourbeFavToc : Window
    {
        /// <summary>
        /// Series being filled right now; NewDS and NewDS2 replace it, and each finished series is
        /// added to the chart's DataList before a new one is created.
        /// </summary>
        private DataSeriesLineChartControl ds; 
        /// <summary>
        /// Game passed to StatisticProvider; only Stat_Click sets it.
        /// </summary>
        private JEU m_jeu; 
        /// <summary>
        /// One entry per race of the month: the number of favourites in the arrival, or 55 for a
        /// race whose first arrival item is "0".
        /// </summary>
        private List<int> m_perfsFav; 
        /// <summary>
        /// Same for outsiders, with the same length and race order as m_perfsFav.
        /// </summary>
        private List<int> m_perfsToc; 
        /// <summary>
        /// Month totals of GetPerfRangFavs results, one slot per favourite rank;
        /// GetPerfsFavorisOrTocardsOfMonths adds to them with +=, so AddChart zeroes them first.
        /// </summary>
        private int[] m_favsCpt = new int[4];
        /// <summary>
        /// Month totals of GetPerfRangTocs results, one slot per outsider rank.
        /// </summary>
        private int[] m_tocsCpt = new int[5];

        public CourbeFavToc()
        {
            InitializeComponent();
            // Month index is zero-based, so the current month N selects index N-1 (March selects
            // 2).
            lstMois.SelectedIndex = DateTime.Now.Month - 1;
            FillYear();
            // FillYear adds the current year first, so index 0 is the current year.
            lstYear.SelectedIndex = 0;
            DessineGridVide();
            // Starts in the same layout Stat_Click sets for "T": the fourth-favourite row and the
            // fourth and fifth outsider rows stay hidden until a quarté or quinté is chosen.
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
        /// <summary>
        /// Resets the chart: removes drawn elements and all series, then adds and draws one series
        /// with y = -1 at x = 1 to 29.
        /// </summary>
        private void DessineGridVide()
        {
            myLineChart.chartCanvas.Children.Clear();
            myLineChart.ControlDataCollection.DataList.Clear();
            ds = new DataSeriesLineChartControl();
            for (int i = 1; i < 30; i++)
                ds.LineSeries.Points.Add(new Point(Convert.ToDouble(i), -1));
            myLineChart.ControlDataCollection.DataList.Add(ds);
            myLineChart.ControlDataCollection.AddLines();
        }
        /// <summary>
        /// Runs a full rebuild for the current month, year and game; the order matters because the
        /// counters must be zero before the build, and the footer methods need the lists the build
        /// sets.
        /// </summary>
        private void AddChart()
        {
            DessineGridVide();
            VideInfoStat();
            VideFooter();
            // Clears lists from a previous run; they are set again only if a year is selected.
            m_perfsFav = m_perfsToc = null;
            // Without this reset, each run would add the new month's rank results onto the old
            // totals.
            for (byte i = 0; i < 4; i++) m_favsCpt[i] = 0;
            for (byte i = 0; i < 5; i++) m_tocsCpt[i] = 0;
            // With no year selected, the chart and labels stay empty.
            if (lstYear.SelectedValue != null)
            {
                BuildSerieOfFavoriAndTocards();
                affichePerfRangFavoris();
                affichePerfRangTocards();
            }
        }
        /// <summary>
        /// Clears the count and percentage labels for every rank, hidden rows included, and the
        /// race total.
        /// </summary>
        private void VideInfoStat()
        {
            // les rendements favoris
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
            // les rendements tocards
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
            //
            lblTotRace.Content = "";
        }
        /// <summary>
        /// Favourite series style: green line with open diamonds, symbol border matching the line.
        /// </summary>
        private void NewDS()
        {
            this.ds = new DataSeriesLineChartControl(); 
            ds.LineColor = Brushes.ForestGreen;
            ds.LineThickness = 1;
            ds.Symbols.SymbolType = SymbolTypeEnum.OpenDiamond;
            ds.Symbols.BorderColor = this.ds.LineColor;
        }
        /// <summary>
        /// Outsider series style: red line with dots, symbol border matching the line.
        /// </summary>
        private void NewDS2()
        {
            this.ds = new DataSeriesLineChartControl();
            ds.LineColor = Brushes.Red;  
            ds.LineThickness = 1;
            ds.Symbols.SymbolType = SymbolTypeEnum.Dot;
            ds.Symbols.BorderColor = this.ds.LineColor;
        }

        /// <summary>
        /// Builds the green favourite series and the red outsider series with x = race position and
        /// y = count in the arrival, and fills the per-count labels.
        /// </summary>
        private void BuildSerieOfFavoriAndTocards()
        {
            byte cpt = 1;
            int nbrCourse = 0;
            //
            myLineChart.GridlinePattern = ChartStyleLineChartControl.GridlinePatternEnum.Dot; 
            // Removes the placeholder series added by DessineGridVide.
            myLineChart.ControlDataCollection.DataList.Clear();
            // Série 1 - les favoris
            this.NewDS();
            // Month goes as a 1-based string, year as the selected item's text.
            this.m_perfsFav = this.GetPerfsFavorisOrTocardsOfMonths(this.m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString(), out this.m_perfsToc);
            nbrCourse = m_perfsFav.Count;
            // Only a count above 1 takes the plural, so 0 shows "0 course".
            lblTotRace.Content = nbrCourse > 1 ? nbrCourse.ToString() + " courses" : nbrCourse.ToString() + " course";  
            // chaque point représente le rang du favori
            if (nbrCourse != 0) //pour évite les erreurs
            {
                foreach (int p in m_perfsFav)
                {
                    // A 55 closes the current series and starts a new one, leaving a gap in the
                    // line; cpt still advances so later races keep their x. For example [2, 55, 1]
                    // gives one series with (1,2) and another with (3,1).
                    if (p != 55)
                        ds.LineSeries.Points.Add(new Point(Convert.ToDouble(cpt), Convert.ToDouble(p)));
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        this.NewDS();
                    }
                    cpt++;
                }
                myLineChart.ControlDataCollection.DataList.Add(ds);
                // affichage des info
                int nbrRang0, nbrRang1, nbrRang2, nbrRang3, nbrRang4;
                int total;
                nbrRang0 = nbrRang1 = nbrRang2 = nbrRang3 = nbrRang4 = 0;
                // The total includes the 55 entries, so each share is over all races of the month.
                // For example, 5 races with value 1 out of 20 give 0.25, shown in the current
                // culture's percent format.
                total = m_perfsFav.Count();
                nbrRang0 = m_perfsFav.Count(p => p == 0);
                lblNbrFoisF0.Content = nbrRang0.ToString() + " fois";
                lblStatF0.Content = string.Format("{0:P}", (nbrRang0 / Convert.ToDouble(total)));
                nbrRang1 = m_perfsFav.Count(p => p == 1);
                lblNbrFoisF1.Content = nbrRang1.ToString() + " fois";
                lblStatF1.Content = string.Format("{0:P}", (nbrRang1 / Convert.ToDouble(total)));
                nbrRang2 = m_perfsFav.Count(p => p == 2);
                lblNbrFoisF2.Content = nbrRang2.ToString() + " fois";
                lblStatF2.Content = string.Format("{0:P}", (nbrRang2 / Convert.ToDouble(total)));
                nbrRang3 = m_perfsFav.Count(p => p == 3);
                lblNbrFoisF3.Content = nbrRang3.ToString() + " fois";
                lblStatF3.Content = string.Format("{0:P}", (nbrRang3 / Convert.ToDouble(total)));
                // Computed for every game, even when its labels are hidden for tiercé.
                nbrRang4 = m_perfsFav.Count(p => p == 4);
                lblNbrFoisF4.Content = nbrRang4.ToString() + " fois";
                lblStatF4.Content = string.Format("{0:P}", (nbrRang4 / Convert.ToDouble(total)));
            }
            // Série 2 - les tocards
            this.NewDS2();
            // chaque point représente le rang du tocard
            cpt = 1;
            // The favourite count is used as the guard because both lists are filled together with
            // equal lengths.
            if (nbrCourse != 0)
            {
                foreach (int p in m_perfsToc)
                {
                    if (p != 55)
                        ds.LineSeries.Points.Add(new Point(Convert.ToDouble(cpt), Convert.ToDouble(p)));
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        this.NewDS2();
                    }
                    cpt++;
                } 
                myLineChart.ControlDataCollection.DataList.Add(ds);
                // Affichage des % 
                int nbrRang0, nbrRang1, nbrRang2, nbrRang3, nbrRang4, nbrRang5;
                int total;
                nbrRang0 = nbrRang1 = nbrRang2 = nbrRang3 = nbrRang4 = nbrRang5 = 0;
                // Same shares as for favourites, over all races, for counts 0 to 5.
                total = m_perfsToc.Count();
                nbrRang0 = m_perfsToc.Count(p => p == 0);
                lblNbrFoisT0.Content = nbrRang0.ToString() + " fois";
                lblStatT0.Content = string.Format("{0:P}", (nbrRang0 / Convert.ToDouble(total)));
                nbrRang1 = m_perfsToc.Count(p => p == 1);
                lblNbrFoisT1.Content = nbrRang1.ToString() + " fois";
                lblStatT1.Content = string.Format("{0:P}", (nbrRang1 / Convert.ToDouble(total)));
                nbrRang2 = m_perfsToc.Count(p => p == 2);
                lblNbrFoisT2.Content = nbrRang2.ToString() + " fois";
                lblStatT2.Content = string.Format("{0:P}", (nbrRang2 / Convert.ToDouble(total)));
                nbrRang3 = m_perfsToc.Count(p => p == 3);
                lblNbrFoisT3.Content = nbrRang3.ToString() + " fois";
                lblStatT3.Content = string.Format("{0:P}", (nbrRang3 / Convert.ToDouble(total)));
                nbrRang4 = m_perfsToc.Count(p => p == 4);
                lblNbrFoisT4.Content = nbrRang4.ToString() + " fois";
                lblStatT4.Content = string.Format("{0:P}", (nbrRang4 / Convert.ToDouble(total)));
                nbrRang5 = m_perfsToc.Count(p => p == 5);
                lblNbrFoisT5.Content = nbrRang5.ToString() + " fois";
                lblStatT5.Content = string.Format("{0:P}", (nbrRang5 / Convert.ToDouble(total))); 
            } 
            // Draws every series added above in one pass.
            myLineChart.ControlDataCollection.AddLines();
        }

        /// <summary>
        /// Reads the month's favourites, outsiders and arrival per race, returns the favourite
        /// counts, outputs the outsider counts, and adds each race's per-rank results into
        /// m_favsCpt and m_tocsCpt.
        /// </summary>
        private List<int> GetPerfsFavorisOrTocardsOfMonths(JEU p_jeu, string p_mois, string p_year, out List<int> p_perfsToc)
        {
            // Race count and data array come from separate calls; rows 1 to nbrCourse are read, so
            // the array needs at least nbrCourse + 1 rows.
            int nbrCourse = CoursesProvider.GetNbrCourseInMonth(Convert.ToInt32(p_mois), (Convert.ToInt32(p_year)));
            // Pbar is passed through to the month fetch.
            String[,] CoursesOfMonths = DataCourse.GetMonthFavorisAndTocards(Convert.ToInt32(p_year), Convert.ToInt32(p_mois), Pbar);
            string[] Favoris = new string[4];
            string[] Tocards = new string[5];
            // Favoris and Tocards get new arrays each row, but this one array is rewritten in
            // place for every race.
            string[] ItemOfPrognostic = new string[5];
            int perfFavTmp = 0, perfTocTmp = 0; 
            List<int> perfFav = new List<int>();
            List<int> perfToc = new List<int>();
            int[] tabTmp = new int[4];
            int[] tabToc = new int[5]; 
            // Rows 1 to nbrCourse are read; row 0 is never used. Columns 0-3 hold favourites,
            // 4-8 outsiders and 9-13 the arrival.
            for (int i = 1; i <= nbrCourse; i++)
            {
                Favoris = new string[] { CoursesOfMonths[i, 0], CoursesOfMonths[i, 1], CoursesOfMonths[i, 2], CoursesOfMonths[i, 3] };
                Tocards = new string[] { CoursesOfMonths[i, 4], CoursesOfMonths[i, 5], CoursesOfMonths[i, 6], CoursesOfMonths[i, 7], CoursesOfMonths[i, 8] };
                ItemOfPrognostic[0] = CoursesOfMonths[i, 9];
                ItemOfPrognostic[1] = CoursesOfMonths[i, 10];
                ItemOfPrognostic[2] = CoursesOfMonths[i, 11];
                ItemOfPrognostic[3] = CoursesOfMonths[i, 12];
                ItemOfPrognostic[4] = CoursesOfMonths[i, 13];

                // A first arrival item of "0" marks the race as unusable: both lists get 55 and no
                // counter changes, yet the race still counts in every total.
                if (ItemOfPrognostic[0] == "0")
                {
                    perfFav.Add(55);
                    perfToc.Add(55);
                }
                else
                {
                    // Counts how many of the race's favourites, then outsiders, appear in its
                    // arrival for the chosen game.
                    perfFavTmp = StatisticProvider.CombienFavTocInArrivee(p_jeu, Favoris, ItemOfPrognostic);
                    perfTocTmp = StatisticProvider.CombienFavTocInArrivee(p_jeu, Tocards, ItemOfPrognostic);
                    //
                    tabTmp = StatisticProvider.GetPerfRangFavs(p_jeu, Favoris, ItemOfPrognostic);
                    // Each rank slot is summed over the month; affichePerfRangFavoris later
                    // divides these sums by the race count.
                    this.m_favsCpt[0] += tabTmp[0];
                    this.m_favsCpt[1] += tabTmp[1];
                    this.m_favsCpt[2] += tabTmp[2];
                    this.m_favsCpt[3] += tabTmp[3];
                    //
                    tabToc = StatisticProvider.GetPerfRangTocs(p_jeu, Tocards, ItemOfPrognostic);
                    // Same summing for the five outsider ranks.
                    this.m_tocsCpt[0] += tabToc[0];
                    this.m_tocsCpt[1] += tabToc[1];
                    this.m_tocsCpt[2] += tabToc[2];
                    this.m_tocsCpt[3] += tabToc[3];
                    this.m_tocsCpt[4] += tabToc[4];
                    //
                    perfFav.Add(perfFavTmp);
                    perfToc.Add(perfTocTmp);
                    perfFavTmp = -1; 
                    perfTocTmp = -1;
                }
            }
            // Both lists hold one entry per race, 1 to nbrCourse, in race order.
            p_perfsToc = perfToc;
            return perfFav;
        }

        /// <summary>
        /// Each label is a favourite-rank total divided by the race count, 55 races included; for
        /// example 6 over 20 races gives 0.30. With no races, 0/0 gives NaN, and its text is
        /// replaced by "?". AddChart calls this only after m_perfsFav is set.
        /// </summary>
        private void affichePerfRangFavoris()
        {
            double total = 0.0;
            total = Convert.ToDouble(this.m_perfsFav.Count());
            lblPerfF1.Content = string.Format("{0:P}", (Convert.ToDouble(this.m_favsCpt[0]) / total)).Replace("NaN", "?");
            lblPerfF2.Content = string.Format("{0:P}", (Convert.ToDouble(this.m_favsCpt[1]) / total)).Replace("NaN", "?");
            lblPerfF3.Content = string.Format("{0:P}", (Convert.ToDouble(this.m_favsCpt[2]) / total)).Replace("NaN", "?");
            lblPerfF4.Content = string.Format("{0:P}", (Convert.ToDouble(this.m_favsCpt[3]) / total)).Replace("NaN", "?");
        }
        /// <summary>
        /// Same as for favourites, with five labels from m_tocsCpt divided by the outsider list's
        /// length.
        /// </summary>
        private void affichePerfRangTocards()
        {
            double total = 0.0;
            total = Convert.ToDouble(this.m_perfsToc.Count());
            lblPerfT1.Content = string.Format("{0:P}", (Convert.ToDouble(this.m_tocsCpt[0]) / total)).Replace("NaN", "?");
            lblPerfT2.Content = string.Format("{0:P}", (Convert.ToDouble(this.m_tocsCpt[1]) / total)).Replace("NaN", "?");
            lblPerfT3.Content = string.Format("{0:P}", (Convert.ToDouble(this.m_tocsCpt[2]) / total)).Replace("NaN", "?");
            lblPerfT4.Content = string.Format("{0:P}", (Convert.ToDouble(this.m_tocsCpt[3]) / total)).Replace("NaN", "?");
            lblPerfT5.Content = string.Format("{0:P}", (Convert.ToDouble(this.m_tocsCpt[4]) / total)).Replace("NaN", "?");
        }
        /// <summary>
        /// Clears only the per-rank labels below the chart.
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
        /// Five years, newest first, from the current year to four years earlier.
        /// </summary>
        private void FillYear()
        {
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }
        #region Event
        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            // Expected tags are "T", "Q" and "K"; any other tag leaves the game and row visibility
            // unchanged but still rebuilds.
            string tag = (sender as RadioButton).Tag.ToString();
            // tiercé
            if (tag == "T")
            {
                this.m_jeu = JEU.TIERCE;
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
            // quarté
            if (tag == "Q")
            {
                this.m_jeu = JEU.QUARTE;
                lbl5T.Visibility = Visibility.Hidden;
                lblNbrFoisT5.Visibility = Visibility.Hidden;
                lblStatT5.Visibility = Visibility.Hidden; 
                //
                lbl4F.Visibility = Visibility.Visible;
                lblNbrFoisF4.Visibility = Visibility.Visible;
                lblStatF4.Visibility = Visibility.Visible;
                lbl4T.Visibility = Visibility.Visible;
                lblNbrFoisT4.Visibility = Visibility.Visible;
                lblStatT4.Visibility = Visibility.Visible;
            }
            // quinté
            if (tag == "K")
            {
                this.m_jeu = JEU.QUINTE;
                lbl5T.Visibility = Visibility.Visible;
                lblNbrFoisT5.Visibility = Visibility.Visible;
                lblStatT5.Visibility = Visibility.Visible;
                //
                lbl4F.Visibility = Visibility.Visible;
                lblNbrFoisF4.Visibility = Visibility.Visible;
                lblStatF4.Visibility = Visibility.Visible;
                lbl4T.Visibility = Visibility.Visible;
                lblNbrFoisT4.Visibility = Visibility.Visible;
                lblStatT4.Visibility = Visibility.Visible;
            }
            // Rebuilds at once with the new game.
            AddChart();
        }
        /// <summary>
        /// Only clears the display; nothing is rebuilt until the launch control or a game button is
        /// clicked.
        /// </summary>
        private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VideInfoStat();
            VideFooter();
            DessineGridVide();
        }
        /// <summary>
        /// Same clearing as a month change.
        /// </summary>
        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VideInfoStat();
            VideFooter();
            DessineGridVide();
        }
        /// <summary>
        /// Reruns with the current month, year and game.
        /// </summary>
        private void LancerStat_Click(object sender, MouseButtonEventArgs e)
        {
            AddChart();
        }
        /// <summary>
        /// Opens the yearly view modally; this window waits until it closes.
        /// </summary>
        private void VisuYearBarre_Click(object sender, MouseButtonEventArgs e)
        {
            var courbeGlobal = new CourbeFavTocYear();
            courbeGlobal.ShowDialog();
        }
        /// <summary>
        /// Passes the clicked element to BigService.OpenHtml.
        /// </summary>
        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BigService.OpenHtml(sender);
        }

        #endregion
    }
}
