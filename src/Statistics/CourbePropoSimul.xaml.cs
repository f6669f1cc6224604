/*
 * Plots, for one month and one game (Jeu.TIERCE, QUARTE or QUINTE), whether each day's race had
 * its simulator class among the three classes most often reached by combinations of the race's
 * first forecast row. The user picks a month, a year and a game, and Search_Click calls AddChart.
 * AddChart runs one of three per-game methods, each of which walks every calendar day and returns
 * one value per day: 555 for a day without runners, 4 for a hit, 0 otherwise. AddChart turns that
 * list into line series, breaking the line at each 555, while the per-game methods share the
 * statos counter with the window and write the month's hit rate to lblError. Selection changes
 * only redraw an empty grid, so results appear only after Search.
 */
namespace EVVOTIX.Statistics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Pelvonia.BLL.Combinaison;
    using EVVOTIX.BLL.CommonServices;
    using EVVOTIX.Model.Programme;
    using EVVOTIX.Statistics.basis;
    using OUTSIDER.BusinessFacade.Combinaison;

    /// <summary>
    /// Logique d'interaction pour CourbePropoSimul.xaml
    /// </summary>
    public partial class CourbePropoSimul : Window
    {
        private List<byte> m_pronoCols15
            = new List<byte>();

        // Dataseries to be plotted as a line.
        private DataSeriesLineChartControl ds;

        /// <summary>
        /// Set by Stat_Click and read by NewDS, AddChart and ValiderYear_Click; until a radio
        /// button is clicked it holds the enum's default value, and AddChart then takes its last
        /// branch for any value other than TIERCE or QUARTE.
        /// </summary>
        private Jeu m_jeu;

        /// <summary>
        /// Per-day values of the last search, one entry per calendar day (555, 4 or 0); AddChart
        /// sets it to null before each search.
        /// </summary>
        private List<int> m_simuls;

        /// <summary>
        /// Runner count of the day being processed, written by each per-game method before it
        /// decides whether that day has a race at all.
        /// </summary>
        private byte m_partant;
        /// <summary>
        /// Number of days in the searched month where the race's class was in the top three;
        /// AddChart zeroes it and the per-game methods increment it, then divide it by the month's
        /// race count.
        /// </summary>
        private double statos;

        public CourbePropoSimul()
        {
            InitializeComponent();

            // The month list is indexed from zero, so the current month, e.g. month 5, selects
            // index 4.
            lstMois.SelectedIndex
                = DateTime.Now.Month - 1;

            FillYear();
            // Index 0 is the current year, since FillYear adds the years newest first.
            lstYear.SelectedIndex = 0;
        }

        /// <summary>
        /// Starts a new empty series styled for m_jeu; AddChart calls it again after each 555
        /// marker, so every segment of one curve has the same colour and open diamond symbols.
        /// </summary>
        private void NewDS()
        {
            ds = new DataSeriesLineChartControl();

            // Any game other than TIERCE, QUARTE or QUINTE is drawn in crimson.
            ds.LineColor =
                    m_jeu == Jeu.TIERCE ? Brushes.Goldenrod :
                    m_jeu == Jeu.QUARTE ? Brushes.Navy :
                    m_jeu == Jeu.QUINTE ? Brushes.ForestGreen :
                    Brushes.Crimson;

            ds.LineThickness = 1;
            ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
            // Symbol borders copy the line colour, so this must come after LineColor is set.
            ds.Symbols.BorderColor = ds.LineColor;
        }

        /// <summary>
        /// Rebuilds the curve for the selected month, year and game, running one per-game method on
        /// the UI thread before anything is drawn.
        /// </summary>
        private void AddChart()
        {
            // statos is only ever incremented by the per-game methods, so it is zeroed here to
            // keep the percentage from adding up across searches.
            m_simuls = null;
            statos = 0.0;
            DessineGridVide();

            myLineChart.GridlinePattern =
                ChartStyleLineChartControl
                    .GridlinePatternEnum.Dot;

            // DessineGridVide left its blank series in the data list; clearing it means only the
            // series built below are in the list when AddLines runs.
            myLineChart.ControlDataCollection.DataList.Clear();

            // Without a selected year nothing is computed and the blank grid stays.
            if (lstYear.SelectedValue != null)
            {
                NewDS();
                // lg is the x coordinate, the day of the month starting at 1.
                int lg = 1;
                if (m_jeu == Jeu.TIERCE)
                {
                    // The month goes in as text counted from 1, e.g. index 2 becomes "3".
                    m_simuls = GetPropoSimulTOfMonths(
                        (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                }
                else if (m_jeu == Jeu.QUARTE)
                {
                    m_simuls = GetPropoSimulQOfMonths(
                        (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                }
                else
                {
                    m_simuls = GetPropoSimulKOfMonths(
                        (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                }

                // Example: values [4, 0, 4, 555, 0] give points (1,4), (2,0) and (3,4) in a first
                // series; the 555 for day 4 adds that series and opens a new one, whose first
                // point is (5,0), because lg still advances on a 555.
                foreach (int s in m_simuls)
                {
                    if (s != 555)
                    {
                        ds.LineSeries.Points.Add(new Point(lg, s));
                    }
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS ();
                    }

                    lg++;
                }

                // The last series is never followed by a 555, so it is added here after the loop.
                myLineChart.ControlDataCollection.DataList.Add(ds);
                myLineChart.ControlDataCollection.AddLines();
            }
        }

        /// <summary>
        /// Five years, current first, so the list reaches back four years.
        /// </summary>
        private void FillYear()
        {
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }

        private void Help_MouseLeftButtonDown(
            object sender,
            System.Windows.Input.MouseButtonEventArgs e)
        {
            BigService.OpenHtml(sender);
        }

        /// <summary>
        /// A month change only blanks the chart; the new month is computed on the next Search
        /// click.
        /// </summary>
        private void lstMois_SelectionChanged(
            object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DessineGridVide();
        }

        /// <summary>
        /// Draws an empty chart, one series of points at x 1 to 29 with y -1, and clears the
        /// hit-rate label; every selection change, game change and search starts from it.
        /// </summary>
        private void DessineGridVide()
        {
            myLineChart.chartCanvas.Children.Clear();
            myLineChart.ControlDataCollection.DataList.Clear();

            ds = new DataSeriesLineChartControl();

            for (int j = 1; j < 30; j++)
            {
                // y -1 lies below the 0 and 4 values that real days take.
                ds.LineSeries.Points.Add(new Point(j, -1));
            }

            myLineChart.ControlDataCollection.DataList.Add(ds);
            myLineChart.ControlDataCollection.AddLines();
            lblError.Content = "";
        }

        private void lstYear_SelectionChanged(
            object sender,
            System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DessineGridVide();
        }

        /// <summary>
        /// Opens the yearly view as a modal dialog for the selected year and the current game;
        /// ShowDialog blocks until it is closed.
        /// </summary>
        private void ValiderYear_Click(
            object sender,
            System.Windows.Input.MouseButtonEventArgs e)
        {
            (new CourbePropositionSimulYear(
                lstYear.SelectedValue.ToString(),
                m_jeu)).ShowDialog();
        }

        private void Search_Click(
            object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            AddChart();
        }

        /// <summary>
        /// For each day of the month, builds every three-horse combination of the eight horses in
        /// the race's first forecast row, asks Simulator for each combination's class, counts the
        /// classes S90, S75, S55, S20 and S03, and counts a hit when the class from
        /// Data_GetOneSimulT is among the three most frequent.
        /// </summary>
        private List<int> GetPropoSimulTOfMonths(string p_mois, string p_year)
        {
            // k_ran is how many of the most frequent classes count as a hit.
            int k_ran = 3;
            Dictionary<string, byte> m_topRangs
                = new Dictionary<string, byte>();
            string[] topRang = new string[k_ran];
            List<int> lstPerfsReel = new List<int>();
            // Only the first five slots are used, one per class in the switch below.
            byte[] verifPartant = new byte[20];
            string ordreArrivTransform;
            int idcouse;
            string[,] allPronos = new string[15, 8];
            byte[] arriv;
            int nbrLigne = 8;
            byte[] tbl1 = new byte[8];
            byte[,] _76pc;
            List<string> m_listRang
                = new List<string>();

            string sTop1 = "";
            string wTir = "";
            int indexdata = 0;
            var maxElement = false;
            // ncr is read from the list selections, not from p_mois and p_year; AddChart passes
            // the same values, so both agree there. It is the progress bar maximum and the
            // denominator of the hit rate.
            int ncr = 
                CoursesProvider.GetNbrCourseInMonth(
                    lstMois.SelectedIndex + 1,
                    Convert.ToInt32(lstYear.SelectedValue.ToString()));

            Pbar.Value = 0.0;
            Pbar.Maximum = ncr;

            // One pass per calendar day, e.g. 28 or 29 passes for February depending on the year.
            for (int ic = 1; ic <= DateTime.DaysInMonth(Convert.ToInt32(p_year), Convert.ToInt32(p_mois)); ic++)
            {
                // The buffers are reused across days, so the previous day's state is reset first.
                maxElement = false;
                wTir = "";
                m_listRang.Clear();
                m_topRangs.Clear();

                for (int i = 0; i < 20; i++)
                {
                    verifPartant[i] = 0;
                }

                for (int i = 0; i < k_ran; i++)
                {
                    topRang[i] = "";
                }

                // The race id is derived from the date alone, so each day yields one id.
                idcouse = BigService.ConvertDateStringToIdCourse(
                    ic.ToString(),
                    p_mois.ToString(),
                    p_year.ToString());
                m_partant =
                    CoursesProvider.GetNbrPartant(idcouse);
                // No runners means no race; 555 is the marker on which AddChart splits the curve.
                if (m_partant == 0)
                {
                    lstPerfsReel.Add(555);
                    // Going through the dispatcher at Background priority lets higher-priority
                    // work such as rendering run first, so the bar can repaint while this loop
                    // holds the UI thread.
                    Pbar.Dispatcher.Invoke(
                        new Action(() => Pbar.Value++),
                        System.Windows.Threading
                            .DispatcherPriority.Background);
                    continue;
                }

                allPronos =
                    DataCourse.GetAllPronosOneRaceInGrille(
                        idcouse,
                        out ordreArrivTransform);
                // A race with no arrival order is a miss, as one whose arrival reads 0 below: it
                // adds 0 and advances the progress bar, so the curve stays on the day number.
                if (ordreArrivTransform == "")
                {
                    lstPerfsReel.Add(0);
                    Pbar.Dispatcher.Invoke(
                        new Action(() => Pbar.Value++),
                        System.Windows.Threading
                            .DispatcherPriority.Background);
                    continue;
                }

                arriv =
                    BigService.ConvertArrivToByte(
                        ordreArrivTransform);
                // Only the first forecast row is used; each of its eight cells must parse as a
                // number from 0 to 255 or Convert.ToByte throws.
                tbl1[0] = Convert.ToByte(allPronos[0, 0]);
                tbl1[1] = Convert.ToByte(allPronos[0, 1]);
                tbl1[2] = Convert.ToByte(allPronos[0, 2]);
                tbl1[3] = Convert.ToByte(allPronos[0, 3]);
                tbl1[4] = Convert.ToByte(allPronos[0, 4]);
                tbl1[5] = Convert.ToByte(allPronos[0, 5]);
                tbl1[6] = Convert.ToByte(allPronos[0, 6]);
                tbl1[7] = Convert.ToByte(allPronos[0, 7]);
                _76pc =
                    PronosPress.CreateCombiJeuTForPropo(tbl1);
                sTop1 = "";
                // Number of three-horse combinations of 8: 8*7*6/6 = 56, so the array from
                // CreateCombiJeuTForPropo must have at least 56 rows.
                indexdata = (nbrLigne * (nbrLigne - 1) * (nbrLigne - 2)) / 6;
                byte[] cominaison;

                string zi = "";
                for (int ir = 0; ir < indexdata; ir++)
                {
                    // The two trailing zeros fill the unused fourth and fifth slots of the
                    // five-slot combination.
                    cominaison = new byte[]
                        {
                            _76pc[ir, 0],
                            _76pc[ir, 1],
                            _76pc[ir, 2], 0, 0
                        };

                    zi = Simulator
                            .CalculSimulCombi(
                                Jeu.TIERCE, idcouse, cominaison);
                    m_listRang.Add(zi);
                }

                // An arrival whose first byte is 0 skips the comparison; the combinations above
                // are still simulated, but maxElement stays false and the day counts as a miss.
                if (arriv[0] != 0)
                {
                    sTop1
                        = DataCourse.Data_GetOneSimulT(idcouse);

                    foreach (string rangT1 in m_listRang)
                    {
                        // Class strings other than these five are not counted.
                        switch (rangT1)
                        {
                            case "S90":
                                verifPartant[0]++;
                                break;
                            case "S75":
                                verifPartant[1]++;
                                break;
                            case "S55":
                                verifPartant[2]++;
                                break;
                            case "S20":
                                verifPartant[3]++;
                                break;
                            case "S03":
                                verifPartant[4]++;
                                break;
                        }
                    }

                    // All five classes enter the dictionary even with a count of 0, so the top
                    // three below always has three entries.
                    m_topRangs.Add("S90", verifPartant[0]);
                    m_topRangs.Add("S75", verifPartant[1]);
                    m_topRangs.Add("S55", verifPartant[2]);
                    m_topRangs.Add("S20", verifPartant[3]);
                    m_topRangs.Add("S03", verifPartant[4]);

                    indexdata = 0;
                    for (int i = 0; i < k_ran; i++)
                    {
                        topRang[i] = "";
                    }

                    // OrderByDescending is stable, so ties keep the dictionary's enumeration
                    // order; with counts S90=0, S75=20, S55=12, S20=12, S03=12 the top three are
                    // S75 followed by the first two of the tied classes in that order.
                    foreach (KeyValuePair<string, byte> top in
                        m_topRangs.OrderByDescending(
                            p => p.Value)
                        .Take(k_ran))
                    {
                        topRang[indexdata] = top.Key;
                        indexdata++;
                    }

                    foreach (string tirr in topRang)
                    {
                        wTir += " " + tirr;
                    }

                    // A hit needs sTop1 to equal one of the three class names exactly.
                    foreach (string tirr in topRang)
                    {
                        if (tirr == sTop1)
                        {
                            maxElement = true;
                            break;
                        }
                    }

                    if (maxElement)
                    {
                        statos++;
                    }
                }

                // 4 marks a hit on the curve and 0 a miss, one value per day with a race.
                lstPerfsReel.Add(maxElement ? 4 : 0);

                Pbar.Dispatcher.Invoke(
                            new Action(
                            () => Pbar.Value++),
                    System.Windows.Threading
                            .DispatcherPriority.Background);
            }

            // With no races in the month the label is cleared rather than dividing by zero, which
            // would show NaN or infinity.
            if (ncr == 0)
            {
                lblError.Content = "";
            }
            else
            {
                // {0:P} multiplies by 100: 6 hits over 20 races give 0.3, shown as 30.00 % in the
                // current culture's format.
                lblError.Content =
                       "Performance proposition Simulator : "
                       + string.Format("{0:P}", statos / (double)ncr);
            }

            // The bar returns to empty once the month is done.
            Pbar.Value = 0.0;
            return lstPerfsReel;
        }

        /// <summary>
        /// Same day-by-day procedure as GetPropoSimulTOfMonths, for Jeu.QUARTE: four-horse
        /// combinations from CreateCombiJeuQForPropo, with the race's class taken from
        /// Data_GetOneSimulQ.
        /// </summary>
        private List<int> GetPropoSimulQOfMonths(string p_mois, string p_year)
        {
            int k_ran = 3;
            Dictionary<string, byte> m_topRangs
                = new Dictionary<string, byte>();
            string[] topRang = new string[k_ran];
            List<int> lstPerfsReel = new List<int>();
            byte[] verifPartant = new byte[20];
            string ordreArrivTransform;
            int idcouse;
            string[,] allPronos = new string[15, 8];
            byte[] arriv;
            int nbrLigne = 8;
            byte[] tbl1 = new byte[8];
            byte[,] _up12;
            List<string> m_listRang
                = new List<string>();

            string sTop1 = "";
            string wTir = "";
            int indexdata = 0;
            var maxElement = false;
            int ncr = 
                CoursesProvider.GetNbrCourseInMonth(
                    lstMois.SelectedIndex + 1,
                    Convert.ToInt32(lstYear.SelectedValue.ToString()));

            Pbar.Value = 0.0;
            Pbar.Maximum = ncr;

            for (int ic = 1; ic <= DateTime.DaysInMonth(Convert.ToInt32(p_year), Convert.ToInt32(p_mois)); ic++)
            {
                maxElement = false;
                wTir = "";
                m_listRang.Clear();
                m_topRangs.Clear();

                for (int i = 0; i < 20; i++)
                {
                    verifPartant[i] = 0;
                }

                for (int i = 0; i < k_ran; i++)
                {
                    topRang[i] = "";
                }

                idcouse = BigService.ConvertDateStringToIdCourse(
                    ic.ToString(),
                    p_mois.ToString(),
                    p_year.ToString());
                m_partant =
                    CoursesProvider.GetNbrPartant(idcouse);
                // As in the tiercé method, a day without runners gets the 555 marker that splits
                // the curve.
                if (m_partant == 0)
                {
                    lstPerfsReel.Add(555);
                    Pbar.Dispatcher.Invoke(
                        new Action(() => Pbar.Value++),
                        System.Windows.Threading
                            .DispatcherPriority.Background);
                    continue;
                }

                allPronos =
                    DataCourse.GetAllPronosOneRaceInGrille(
                        idcouse,
                        out ordreArrivTransform);
                if (ordreArrivTransform == "")
                {
                    lstPerfsReel.Add(0);
                    Pbar.Dispatcher.Invoke(
                        new Action(() => Pbar.Value++),
                        System.Windows.Threading
                            .DispatcherPriority.Background);
                    continue;
                }

                arriv =
                    BigService.ConvertArrivToByte(
                        ordreArrivTransform);
                tbl1[0] = Convert.ToByte(allPronos[0, 0]);
                tbl1[1] = Convert.ToByte(allPronos[0, 1]);
                tbl1[2] = Convert.ToByte(allPronos[0, 2]);
                tbl1[3] = Convert.ToByte(allPronos[0, 3]);
                tbl1[4] = Convert.ToByte(allPronos[0, 4]);
                tbl1[5] = Convert.ToByte(allPronos[0, 5]);
                tbl1[6] = Convert.ToByte(allPronos[0, 6]);
                tbl1[7] = Convert.ToByte(allPronos[0, 7]);
                _up12
                    = PronosPress.CreateCombiJeuQForPropo(tbl1);
                sTop1 = "";
                // Number of four-horse combinations of 8: 8*7*6*5/24 = 70, so _up12 must have at
                // least 70 rows.
                indexdata = (nbrLigne * (nbrLigne - 1) * (nbrLigne - 2) * (nbrLigne - 3)) / 24;
                byte[] cominaison;

                string zi = "";
                for (int ir = 0; ir < indexdata; ir++)
                {
                    // One trailing zero fills the unused fifth slot.
                    cominaison = new byte[]
                        {
                            _up12[ir, 0],
                            _up12[ir, 1],
                            _up12[ir, 2],
                            _up12[ir, 3], 0
                        };

                    zi = Simulator
                            .CalculSimulCombi(
                                Jeu.QUARTE,
                                idcouse,
                                cominaison);
                    m_listRang.Add(zi);
                }

                // As in the tiercé method, an arrival starting with 0 leaves the day as a miss.
                if (arriv[0] != 0)
                {
                    sTop1
                        = DataCourse.Data_GetOneSimulQ(idcouse);

                    foreach (string rangQ1 in m_listRang)
                    {
                        switch (rangQ1)
                        {
                            case "S90":
                                verifPartant[0]++;
                                break;
                            case "S75":
                                verifPartant[1]++;
                                break;
                            case "S55":
                                verifPartant[2]++;
                                break;
                            case "S20":
                                verifPartant[3]++;
                                break;
                            case "S03":
                                verifPartant[4]++;
                                break;
                        }
                    }

                    m_topRangs.Add("S90", verifPartant[0]);
                    m_topRangs.Add("S75", verifPartant[1]);
                    m_topRangs.Add("S55", verifPartant[2]);
                    m_topRangs.Add("S20", verifPartant[3]);
                    m_topRangs.Add("S03", verifPartant[4]);

                    indexdata = 0;
                    for (int i = 0; i < k_ran; i++)
                    {
                        topRang[i] = "";
                    }

                    // Ties are ordered as in the tiercé method, so three classes are always taken.
                    foreach (KeyValuePair<string, byte> top in
                        m_topRangs.OrderByDescending(
                            p => p.Value)
                        .Take(k_ran))
                    {
                        topRang[indexdata] = top.Key;
                        indexdata++;
                    }

                    foreach (string tirr in topRang)
                    {
                        wTir += " " + tirr;
                    }

                    foreach (string tirr in topRang)
                    {
                        if (tirr == sTop1)
                        {
                            maxElement = true;
                            break;
                        }
                    }

                    if (maxElement)
                    {
                        statos++;
                    }
                }

                // One value per raced day: 4 for a hit, 0 for a miss.
                lstPerfsReel.Add(maxElement ? 4 : 0);

                Pbar.Dispatcher.Invoke(
                            new Action(
                            () => Pbar.Value++),
                    System.Windows.Threading
                            .DispatcherPriority.Background);
            }

            // No races means no percentage, avoiding a division by zero.
            if (ncr == 0)
            {
                lblError.Content = "";
            }
            else
            {
                lblError.Content =
                       "Performance proposition Simulator : "
                       + string.Format("{0:P}", statos / (double)ncr);
            }

            Pbar.Value = 0.0;
            return lstPerfsReel;
        }

        /// <summary>
        /// Same day-by-day procedure as GetPropoSimulTOfMonths, for Jeu.QUINTE: five-horse
        /// combinations from CreateCombiJeuKForPropo, with the race's class taken from
        /// Data_GetOneSimulK.
        /// </summary>
        private List<int> GetPropoSimulKOfMonths(string p_mois, string p_year)
        {
            int k_ran = 3;
            Dictionary<string, byte> m_topRangs
                = new Dictionary<string, byte>();
            string[] topRang = new string[k_ran];
            List<int> lstPerfsReel = new List<int>();
            byte[] verifPartant = new byte[20];
            string ordreArrivTransform;
            int idcouse;
            string[,] allPronos = new string[15, 8];
            byte[] arriv;
            int nbrLigne = 8;
            byte[] tbl1 = new byte[8];
            byte[,] _up12;
            List<string> m_listRang
                = new List<string>();

            string sTop1 = "";
            string wTir = "";
            int indexdata = 0;
            var maxElement = false;
            // Like the other methods, the race count comes from the list selections and sets the
            // progress bar maximum.
            int ncr = CoursesProvider.GetNbrCourseInMonth(
                lstMois.SelectedIndex + 1,
                Convert.ToInt32(lstYear.SelectedValue.ToString()));

            Pbar.Value = 0.0;
            Pbar.Maximum = ncr;

            for (int ic = 1; ic <= DateTime.DaysInMonth(Convert.ToInt32(p_year), Convert.ToInt32(p_mois)); ic++)
            {
                maxElement = false;
                wTir = "";
                m_listRang.Clear();
                m_topRangs.Clear();

                for (int i = 0; i < 20; i++)
                {
                    verifPartant[i] = 0;
                }

                for (int i = 0; i < k_ran; i++)
                {
                    topRang[i] = "";
                }

                idcouse = BigService.ConvertDateStringToIdCourse(
                    ic.ToString(),
                    p_mois.ToString(),
                    p_year.ToString());
                m_partant =
                    CoursesProvider.GetNbrPartant(idcouse);
                // Days without runners get the 555 marker.
                if (m_partant == 0)
                {
                    lstPerfsReel.Add(555);
                    Pbar.Dispatcher.Invoke(
                        new Action(() => Pbar.Value++),
                        System.Windows.Threading
                            .DispatcherPriority.Background);
                    continue;
                }

                allPronos =
                    DataCourse.GetAllPronosOneRaceInGrille(
                        idcouse,
                        out ordreArrivTransform);
                if (ordreArrivTransform == "")
                {
                    lstPerfsReel.Add(0);
                    Pbar.Dispatcher.Invoke(
                        new Action(() => Pbar.Value++),
                        System.Windows.Threading
                            .DispatcherPriority.Background);
                    continue;
                }

                arriv =
                    BigService.ConvertArrivToByte(
                        ordreArrivTransform);
                tbl1[0] = Convert.ToByte(allPronos[0, 0]);
                tbl1[1] = Convert.ToByte(allPronos[0, 1]);
                tbl1[2] = Convert.ToByte(allPronos[0, 2]);
                tbl1[3] = Convert.ToByte(allPronos[0, 3]);
                tbl1[4] = Convert.ToByte(allPronos[0, 4]);
                tbl1[5] = Convert.ToByte(allPronos[0, 5]);
                tbl1[6] = Convert.ToByte(allPronos[0, 6]);
                tbl1[7] = Convert.ToByte(allPronos[0, 7]);
                _up12
                    = PronosPress.CreateCombiJeuKForPropo(tbl1);
                sTop1 = "";
                // Number of five-horse combinations of 8: 8*7*6*5*4/120 = 56, so _up12 must have
                // at least 56 rows.
                indexdata = (nbrLigne * (nbrLigne - 1) * (nbrLigne - 2) * (nbrLigne - 3) * (nbrLigne - 4)) / 120;
                byte[] cominaison;

                string zi = "";
                for (int ir = 0; ir < indexdata; ir++)
                {
                    // All five slots hold horse numbers here, so no zero padding is needed.
                    cominaison = new byte[]
                        {
                            _up12[ir, 0],
                            _up12[ir, 1],
                            _up12[ir, 2],
                            _up12[ir, 3],
                            _up12[ir, 4]
                        };

                    zi = Simulator
                            .CalculSimulCombi(
                                Jeu.QUINTE,
                                idcouse,
                                cominaison);
                    m_listRang.Add(zi);
                }

                // An arrival starting with 0 skips the comparison and counts as a miss.
                if (arriv[0] != 0)
                {
                    sTop1
                        = DataCourse.Data_GetOneSimulK(idcouse);

                    foreach (string rangQ1 in m_listRang)
                    {
                        switch (rangQ1)
                        {
                            case "S90":
                                verifPartant[0]++;
                                break;
                            case "S75":
                                verifPartant[1]++;
                                break;
                            case "S55":
                                verifPartant[2]++;
                                break;
                            case "S20":
                                verifPartant[3]++;
                                break;
                            case "S03":
                                verifPartant[4]++;
                                break;
                        }
                    }

                    m_topRangs.Add("S90", verifPartant[0]);
                    m_topRangs.Add("S75", verifPartant[1]);
                    m_topRangs.Add("S55", verifPartant[2]);
                    m_topRangs.Add("S20", verifPartant[3]);
                    m_topRangs.Add("S03", verifPartant[4]);

                    indexdata = 0;
                    for (int i = 0; i < k_ran; i++)
                    {
                        topRang[i] = "";
                    }

                    // The three most frequent classes are taken, with ties ordered as in the
                    // tiercé method.
                    foreach (KeyValuePair<string, byte> top in
                        m_topRangs.OrderByDescending(
                              p => p.Value)
                        .Take(k_ran))
                    {
                        topRang[indexdata] = top.Key;
                        indexdata++;
                    }

                    foreach (string tirr in topRang)
                    {
                        wTir += " " + tirr;
                    }

                    foreach (string tirr in topRang)
                    {
                        if (tirr == sTop1)
                        {
                            maxElement = true;
                            break;
                        }
                    }

                    if (maxElement)
                    {
                        statos++;
                    }
                }

                // One value per raced day: 4 for a hit, 0 for a miss.
                lstPerfsReel.Add(maxElement ? 4 : 0);

                Pbar.Dispatcher.Invoke(
                            new Action(
                            () => Pbar.Value++),
                    System.Windows.Threading
                            .DispatcherPriority.Background);
            }

            if (ncr == 0)
            {
                lblError.Content = "";
            }
            else
            {
                // Same hit-rate label as the other games: hits divided by the month's race count.
                lblError.Content =
                       "Performance proposition Simulator : "
                       + string.Format("{0:P}", statos / (double)ncr);
            }

            Pbar.Value = 0.0;
            return lstPerfsReel;
        }

        /// <summary>
        /// The sender must be a RadioButton whose Tag is "T", "Q" or "K"; any other tag leaves
        /// m_jeu unchanged, and the chart is blanked until the next search.
        /// </summary>
        private void Stat_Click(
            object sender,
            System.Windows.RoutedEventArgs e)
        {
            string ct = ((System.Windows.Controls.RadioButton)sender)
                .Tag
                .ToString();
            if (ct == "T")
            {
                m_jeu = Jeu.TIERCE;
            }

            if (ct == "Q")
            {
                m_jeu = Jeu.QUARTE;
            }

            if (ct == "K")
            {
                m_jeu = Jeu.QUINTE;
            }

            DessineGridVide();
        }
    }
}
