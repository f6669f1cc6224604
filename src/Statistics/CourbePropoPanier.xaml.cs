/*
 * Charts, day by day for one chosen month and year, whether a set of six labels built from a
 * race's first-row forecast contains the label of that race's real arrival, for the tiercé, quarté
 * or quinté game. Search calls AddChart, which resets the hit counter statos and calls one of the
 * three GetPropoPanier…OfMonths methods, picked by m_jeu. Each of these walks every day of the
 * month and adds one value per day: 4 for a hit, 0 for a miss or a race with no arrival, and 555
 * for a day with no runners. It also drives Pbar and writes the hit rate into lblError. AddChart
 * plots the values against the day number and starts a new line at each 555. Changing the month,
 * year or game only redraws an empty grid, so the chart is refreshed only by Search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using OUTSIDER.BusinessFacade.Combinaison;
using EVVOTIX.Statistics.basis;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Interaction logic for CourbePropoPanier.xaml
    /// </summary>
    public partial class CourbePropoPanier : Window
    {
        /// <summary>
        /// Series being filled. NewDS and DessineGridVide each replace it with a new instance, and
        /// AddChart pushes every finished one into DataList before starting the next.
        /// </summary>
        DataSeriesLineChartControl ds;
        /// <summary>
        /// Game type set by Stat_Click from the radio button Tag. It picks the calc method in
        /// AddChart, the line colour in NewDS and the game passed to the yearly window.
        /// </summary>
        Jeu m_jeu;
        /// <summary>
        /// Per-day values from the last search (4, 0 or 555). AddChart sets it to null before the
        /// new list is assigned.
        /// </summary>
        List<int> m_paniers;
        List<byte> m_pronoCols15 = new List<byte>();

        /// <summary>
        /// Runner count for the race of the day being processed. Zero marks a day with no race, and
        /// that day gets the 555 value.
        /// </summary>
        byte m_partant;


        /// <summary>
        /// The month list is indexed 0 to 11, so Month - 1 selects the current month. FillYear must
        /// run before SelectedIndex = 0 because the year list is empty until then, and index 0 is
        /// the current year.
        /// </summary>
        public CourbePropoPanier()
        {
            InitializeComponent();
            lstMois.SelectedIndex = DateTime.Now.Month - 1;
            FillYear();
            lstYear.SelectedIndex = 0;
        }

        #region custom method

        #region Méthodes d'affichage du inding

        /// <summary>
        /// Starts a fresh series whose line and symbol border take the game's colour: Goldenrod for
        /// tiercé, Navy for quarté, ForestGreen for quinté, and Crimson for any other m_jeu value.
        /// </summary>
        private void NewDS()
        {
            ds = new DataSeriesLineChartControl();

            ds.LineColor = m_jeu == Jeu.TIERCE ? Brushes.Goldenrod : m_jeu == Jeu.QUARTE ? Brushes.Navy
                             : m_jeu == Jeu.QUINTE ? Brushes.ForestGreen : Brushes.Crimson;
            ds.LineThickness = 1;

            ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;

            ds.Symbols.BorderColor = ds.LineColor;
        }

        /// <summary>
        /// Builds the chart for the selected month. statos must be zeroed here because the calc
        /// methods only increment it; without the reset, hits from an earlier search would inflate
        /// the rate shown in lblError.
        /// </summary>
        private void AddChart()
        {
            m_paniers = null;
            statos = 0;

            // The empty grid is drawn first. Its placeholder series is then cleared from DataList,
            // so only the month's series are given to AddLines below.
            DessineGridVide();
            myLineChart.GridlinePattern = ChartStyleLineChartControl.GridlinePatternEnum.Dot;
            myLineChart.ControlDataCollection.DataList.Clear();
            // With no year selected, only the empty grid stays on screen.
            if (lstYear.SelectedValue != null)
            {
                NewDS();
                // n is the x coordinate, meaning the day of the month. A byte is enough because a
                // month has at most 31 days.
                byte n = 1;

                // The final else covers QUINTE and any other m_jeu value. All three methods take
                // the month as 1 to 12 in text form.
                if (m_jeu == Jeu.TIERCE)
                {
                    m_paniers = this.GetPropoPanierTOfMonths((lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                }
                else if (m_jeu == Jeu.QUARTE)
                {
                    m_paniers = this.GetPropoPanierQOfMonths((lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                }
                else
                {
                    m_paniers = this.GetPropoPanierKOfMonths((lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                }


                foreach (int nnn in m_paniers)
                {
                    // 555 is the value the calc methods add for a day whose race has zero runners.
                    // It is never plotted.
                    if (nnn != 555)//toujours le cas de dépassement avec 2 partants alors 
                                   //il n y de ligne,mais ça decale le compteur n++
                    {

                        ds.LineSeries.Points.Add(new Point(n, nnn));

                    }
                    else //avec 2 partants il n y de ligne,alors il faut en commencer une autre 
                    {
                        // Closing the current series and opening a new one leaves a gap in the
                        // curve over days without a race. Two 555 days in a row each push a
                        // series, and one of them may hold no points.
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS();

                    }
                    // n advances on every value, 555 included, so x stays equal to the day. For
                    // example, values [4, 555, 0] give point (1,4), a break, then point (3,0).
                    n++;
                }

                // The last open series is added only after the loop. AddLines then draws every
                // series in DataList.
                myLineChart.ControlDataCollection.DataList.Add(ds);
                myLineChart.ControlDataCollection.AddLines();

            }
        } //fin AddChart()



        /// <summary>
        /// Offers the current year and the four before it, current year first, so that the
        /// constructor's index 0 picks the current year.
        /// </summary>
        private void FillYear()
        {
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }

        #endregion

        #endregion

        #region UI
        /// <summary>
        /// Opens the help page through BigService, which receives the clicked element as sender.
        /// </summary>
        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BigService.OpenHtml(sender);
        }

        /// <summary>
        /// A new month hides the previous chart. The data is computed again only on Search.
        /// </summary>
        private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DessineGridVide();
        }

        /// <summary>
        /// Clears lblError, the canvas and DataList. It then draws one series of 29 points at y =
        /// -1 for x from 1 to 29, which shows an empty grid. This replaces ds, so anything being
        /// built in it is dropped.
        /// </summary>
        private void DessineGridVide()
        {
            lblError.Content = "";
            myLineChart.chartCanvas.Children.Clear();
            myLineChart.ControlDataCollection.DataList.Clear();
            ds = new DataSeriesLineChartControl();
            for (int i = 1; i < 30; i++)
                ds.LineSeries.Points.Add(new Point(i, -1));
            myLineChart.ControlDataCollection.DataList.Add(ds);
            myLineChart.ControlDataCollection.AddLines();
        }

        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DessineGridVide();
        }

        /// <summary>
        /// Opens the yearly view as a modal dialog for the selected year and the current game.
        /// ShowDialog blocks this window until that one closes.
        /// </summary>
        private void ValiderYear_Click(object sender, MouseButtonEventArgs e)
        {
            new CourbePropositionPanierYear(lstYear.SelectedValue.ToString(), m_jeu).ShowDialog();
        }

        /// <summary>
        /// The only place the month chart is computed.
        /// </summary>
        private void Search_Click(object sender, MouseButtonEventArgs e)
        {
            AddChart();
        }

        #endregion

        #region calc


        #region T

        /// <summary>
        /// Tiercé scoring for one month. It returns one entry per day, increments statos for each
        /// hit and updates Pbar and lblError as a side effect.
        /// </summary>
        private List<int> GetPropoPanierTOfMonths(string p_mois, string p_year)
        {
            // Number of labels kept per race. It sizes arrayFinalPostOrder and the Take in the
            // ranking step.
            int nbrPanier = 6;//L'Idéale serait de 6
            Dictionary<string, byte> dicoPostOrder = new Dictionary<string, byte>();
            string[] arrayFinalPostOrder = new string[nbrPanier];// pour N lignes => 6 maxi attendu d'abord voir par la suite.
            string[] arrayIndices = new string[20];
            List<int> performances_p = new List<int>();
            // Per-label tally for one race: index 0 is PXX, and indexes 1 to 19 are P12 to P30 in
            // order.
            byte[] postOrder = new byte[20]; //POSTORDER[0] --> maximum 20 postes 
            int allwaysTrue = 0;
            string strArrivee;
            int idcourse;
            // The allocation is replaced by the array returned from GetAllPronosOneRaceInGrille.
            // Only row 0 is read below.
            string[,] pronoUDAST = new string[15, 8];//15 Lignes maximum à la Quinté !!!
            byte[] uDAST;
            int NN = 0;
            int nbrCombi = 0;

            byte[] teamUDAST = new byte[8];
            byte[,] teamUDASTCombi;
            List<string> stringList = new List<string>();
            string postArrivee = "";
            string postCombiTkFinal = "";
            double dblPost = 0;
            int rankPanier = 0;

            // Reads the list boxes directly rather than p_mois and p_year. AddChart passes the
            // same selection, so both describe the same month.
            int nbrCourseInMonth = CoursesProvider.GetNbrCourseInMonth(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));

            Pbar.Value = 0;
            // The bar's maximum is the race count, while the loop advances it once per calendar
            // day.
            Pbar.Maximum = nbrCourseInMonth;
            // i is the day of the month passed to ConvertDateStringToIdCourse, from 1 to the
            // month's last day.
            for (int i = 1; i <= DateTime.DaysInMonth(Convert.ToInt32(p_year), Convert.ToInt32(p_mois)); i++)

            {
                // All per-day state is reset at the top of each day. The dictionary must be empty
                // before the 20 Add calls below, because Add throws on a key that already exists.
                allwaysTrue = 0;
                postCombiTkFinal = "";
                stringList.Clear();
                dicoPostOrder.Clear();
                for (int z = 0; z < 20; z++)
                    postOrder[z] = 0;
                for (int pp = 0; pp < nbrPanier; pp++)
                {

                    arrayFinalPostOrder[pp] = "";
                }

                // Builds the race id from the day, month and year strings.
                idcourse = BigService.ConvertDateStringToIdCourse(i.ToString(), p_mois.ToString(), p_year.ToString());
                m_partant = CoursesProvider.GetNbrPartant(idcourse);
                // A zero runner count is taken as no race that day, and the else branch adds 555.
                if (m_partant != 0)
                {
                    // One index string per horse, read below at horse number minus one.
                    arrayIndices = DataCourse.GetIndices(idcourse);

                    // Returns the forecast grid and, through strArrivee, the arrival string of the
                    // same race.
                    pronoUDAST = DataCourse.GetAllPronosOneRaceInGrille(idcourse, out strArrivee);
                    // A race with no arrival is a miss, as one whose arrival reads 0 below: it adds
                    // 0 and advances the progress bar, so the chart index in AddChart stays on the
                    // day number.
                    if (strArrivee == "")
                    {
                        performances_p.Add(0);
                        Pbar.Dispatcher.Invoke(() => Pbar.Value = Pbar.Value + 1,
                                                System.Windows.Threading.DispatcherPriority.Background);
                        // continue skips the progress call at the loop's end, which is why the bar
                        // is advanced in this branch too.
                        continue;
                    }
                    // Arrival as horse numbers in finishing order. Only the first three are read
                    // in this method.
                    uDAST = BigService.ConvertArrivToByte(strArrivee);
                    // Takes the eight horses of the grid's first forecast row only. Each cell must
                    // parse as a byte.
                    teamUDAST[0] = Convert.ToByte(pronoUDAST[0, 0]);
                    teamUDAST[1] = Convert.ToByte(pronoUDAST[0, 1]);
                    teamUDAST[2] = Convert.ToByte(pronoUDAST[0, 2]);
                    teamUDAST[3] = Convert.ToByte(pronoUDAST[0, 3]);
                    teamUDAST[4] = Convert.ToByte(pronoUDAST[0, 4]);
                    teamUDAST[5] = Convert.ToByte(pronoUDAST[0, 5]);
                    teamUDAST[6] = Convert.ToByte(pronoUDAST[0, 6]);
                    teamUDAST[7] = Convert.ToByte(pronoUDAST[0, 7]);
                    // NN is always 8, the length of teamUDAST.
                    NN = teamUDAST.Length;
                    // Expected to return one row per three-horse combination of the eight horses,
                    // three columns each.
                    teamUDASTCombi = Pelvonia.BLL.Combinaison.PronosPress.CreateCombiJeuTForPropo(
                        teamUDAST);

                    postArrivee = "";
                    // 8 * 7 * 6 / 6 = 56, the number of three-horse subsets of eight. The loop
                    // reads this many rows from teamUDASTCombi.
                    nbrCombi = NN * (NN - 1) * (NN - 2) / 6;
                    for (int j = 0; j < nbrCombi; j++)
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            // Adds the index of each horse in the combination. The horse number
                            // minus one selects its index in arrayIndices.
                            dblPost += Convert.ToDouble(arrayIndices[teamUDASTCombi[j, k] - 1]);
                        }
                        // The expression reduces to floor((300 - sum) / 10). For example, sum 150
                        // gives 15, so "P15", and sum 163.4 gives floor(13.66), so "P13".
                        stringList.Add("P" + Math.Floor((100 - dblPost + 200) / 10 * 10 / 10).ToString());
                        // dblPost is shared with the arrival sum below, so it must go back to zero
                        // after each combination.
                        dblPost = 0;

                    }
                    //DERNIERE PERF - CALCUL TOP ==> pour chaque course il nous faut le KEY 
                    // aui a le plus grand Value ça nous donnera le TOP panier
                    //On addition les POST/Order decroissant pour avoir
                    //donc ici le resultat course par course
                    if (uDAST[0] != 0)
                    {
                        // The arrival label uses the same formula on the first three finishers.
                        // When the first arrival number is 0, this block is skipped and the day
                        // counts as a miss.
                        dblPost = 0;
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[0] - 1]);
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[1] - 1]);
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[2] - 1]);


                        postArrivee = "P" + Math.Floor((100 - dblPost + 200) / 10 * 10 / 10).ToString();
                        // Counts how many combinations fall on each label. Only sums above -10 and
                        // up to 180 give P12 to P30; other labels, such as "P11" for sum 181, are
                        // not counted. The counts are bytes, and at most 56 combinations fit
                        // easily.
                        foreach (string s in stringList)
                        {
                            switch (s)
                            {
                                case "PXX": postOrder[0]++; break;
                                case "P12": postOrder[1]++; break;
                                case "P13": postOrder[2]++; break;
                                case "P14": postOrder[3]++; break;
                                case "P15": postOrder[4]++; break;
                                case "P16": postOrder[5]++; break;
                                case "P17": postOrder[6]++; break;
                                case "P18": postOrder[7]++; break;
                                case "P19": postOrder[8]++; break;
                                case "P20": postOrder[9]++; break;
                                case "P21": postOrder[10]++; break;
                                case "P22": postOrder[11]++; break;
                                case "P23": postOrder[12]++; break;
                                case "P24": postOrder[13]++; break;
                                case "P25": postOrder[14]++; break;
                                case "P26": postOrder[15]++; break;
                                case "P27": postOrder[16]++; break;
                                case "P28": postOrder[17]++; break;
                                case "P29": postOrder[18]++; break;
                                case "P30": postOrder[19]++; break;
                            }
                        }
                        // The keys are added in a fixed order, PXX first, and this order decides
                        // ties in the ranking below.
                        dicoPostOrder.Add("PXX", postOrder[0]);
                        dicoPostOrder.Add("P12", postOrder[1]);
                        dicoPostOrder.Add("P13", postOrder[2]);
                        dicoPostOrder.Add("P14", postOrder[3]);
                        dicoPostOrder.Add("P15", postOrder[4]);
                        dicoPostOrder.Add("P16", postOrder[5]);
                        dicoPostOrder.Add("P17", postOrder[6]);
                        dicoPostOrder.Add("P18", postOrder[7]);
                        dicoPostOrder.Add("P19", postOrder[8]);
                        dicoPostOrder.Add("P20", postOrder[9]);
                        dicoPostOrder.Add("P21", postOrder[10]);
                        dicoPostOrder.Add("P22", postOrder[11]);
                        dicoPostOrder.Add("P23", postOrder[12]);
                        dicoPostOrder.Add("P24", postOrder[13]);
                        dicoPostOrder.Add("P25", postOrder[14]);
                        dicoPostOrder.Add("P26", postOrder[15]);
                        dicoPostOrder.Add("P27", postOrder[16]);
                        dicoPostOrder.Add("P28", postOrder[17]);
                        dicoPostOrder.Add("P29", postOrder[18]);
                        dicoPostOrder.Add("P30", postOrder[19]);

                        rankPanier = 0;
                        for (int pp = 0; pp < nbrPanier; pp++)
                        {
                            arrayFinalPostOrder[pp] = "";
                        }
                        // Keeps the six labels with the highest counts. OrderByDescending is a
                        // stable sort, so equal counts keep the dictionary's enumeration order.
                        // With 20 keys, all six slots are always filled, and zero-count keys fill
                        // the slots left when fewer than six labels were counted.
                        foreach (var v in dicoPostOrder.OrderByDescending(p => p.Value).Take(nbrPanier))
                        {
                            arrayFinalPostOrder[rankPanier] = v.Key;
                            rankPanier++;
                        }

                        // Joins the six labels into one space-separated string, each label
                        // preceded by a space.
                        foreach (string tt in arrayFinalPostOrder)
                        {
                            postCombiTkFinal = postCombiTkFinal + " " + tt;
                        }
                        postCombiTkFinal = Panier.TransformPropoPanierT(postCombiTkFinal);
                        // A hit means the arrival label is one of the six kept. The break stops at
                        // the first match, so allwaysTrue is at most 1.
                        foreach (string tt in arrayFinalPostOrder)
                        {
                            if (tt == postArrivee)
                            {
                                allwaysTrue++;
                                break;
                            }
                        }
                    }
                    // statos counts hits across the whole month and is reset only by AddChart.
                    if (allwaysTrue > 0)
                        statos++;

                    //toujours une performance!!!


                    performances_p.Add(allwaysTrue > 0 ? 4 : 0);
                }
                else
                    performances_p.Add(555);
                // Advances the bar once per day, 555 days included. Invoking at Background
                // priority lets work queued at higher priority run first, so the bar can repaint
                // during this loop on the UI thread.
                Pbar.Dispatcher.Invoke(() => Pbar.Value = Pbar.Value + 1,
                                                System.Windows.Threading.DispatcherPriority.Background);

            }
            // statos is a double, so the division keeps its fraction. For example, 9 hits over 20
            // races gives 0.45, shown as a percentage by {0:P}. The zero check leaves the label
            // empty instead of formatting a division by zero.
            if (nbrCourseInMonth == 0)
                lblError.Content = "";
            else
                lblError.Content = "Performance proposition Panier : " + string.Format("{0:P}", statos / nbrCourseInMonth);//gérer le cas de Zero 
            // The bar is reset once the month is done.
            Pbar.Value = 0;
            // The list has one entry per calendar day, 30 for April for example, which is what
            // AddChart relies on to keep x equal to the day.
            return performances_p;

        } //fin GetPropoPanierTOfMonths()


        #endregion
        #region Q

        /// <summary>
        /// Quarté scoring for one month. It follows the same steps as the tiercé method, but
        /// combinations and the arrival use four horses.
        /// </summary>
        private List<int> GetPropoPanierQOfMonths(string p_mois, string p_year)
        {

            int nbrPanier = 6;//L'Idéale serait de 6
            Dictionary<string, byte> dicoPostOrder = new Dictionary<string, byte>();
            string[] arrayFinalPostOrder = new string[nbrPanier];// pour N lignes => 6 maxi attendu d'abord voir par la suite.
            string[] arrayIndices = new string[20];
            List<int> performances_p = new List<int>();
            byte[] postOrder = new byte[20]; //POSTORDER[0] --> maximum 20 postes 
            int allwaysTrue = 0;
            string strArrivee;
            int idcourse;
            string[,] pronoUDAST = new string[15, 8];//15 Lignes maximum à la Quinté !!!
            byte[] uDAST;
            int NN = 0;
            int nbrCombi = 0;

            byte[] teamUDAST = new byte[8];
            byte[,] teamUDASTCombi;
            List<string> stringList = new List<string>();
            string postArrivee = "";
            string postCombiTkFinal = "";
            double dblPost = 0;
            int rankPanier = 0;

            // Same race count from the list boxes. It sets the bar maximum and is the divisor of
            // the hit rate.
            int nbrCourseInMonth = CoursesProvider.GetNbrCourseInMonth(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));

            Pbar.Value = 0;
            Pbar.Maximum = nbrCourseInMonth;
            // Loops over every calendar day, building the race id from the day number.
            for (int i = 1; i <= DateTime.DaysInMonth(Convert.ToInt32(p_year), Convert.ToInt32(p_mois)); i++)

            {
                // Per-day reset. Without it the tally and dictionary would carry the previous
                // day's counts, and the dictionary Adds would throw.
                allwaysTrue = 0;
                postCombiTkFinal = "";
                stringList.Clear();
                dicoPostOrder.Clear();
                for (int z = 0; z < 20; z++)
                    postOrder[z] = 0;
                for (int pp = 0; pp < nbrPanier; pp++)
                {

                    arrayFinalPostOrder[pp] = "";
                }

                idcourse = BigService.ConvertDateStringToIdCourse(i.ToString(), p_mois.ToString(), p_year.ToString());
                m_partant = CoursesProvider.GetNbrPartant(idcourse);
                // Zero runners leads to 555, which breaks the curve in AddChart.
                if (m_partant != 0)
                {

                    arrayIndices = DataCourse.GetIndices(idcourse);

                    pronoUDAST = DataCourse.GetAllPronosOneRaceInGrille(idcourse, out strArrivee);
                    // A race without an arrival adds 0, advances the bar itself and skips to the
                    // next day.
                    if (strArrivee == "")
                    {
                        performances_p.Add(0);
                        Pbar.Dispatcher.Invoke(() => Pbar.Value = Pbar.Value + 1,
                                                System.Windows.Threading.DispatcherPriority.Background);
                        continue;
                    }
                    uDAST = BigService.ConvertArrivToByte(strArrivee);
                    teamUDAST[0] = Convert.ToByte(pronoUDAST[0, 0]);
                    teamUDAST[1] = Convert.ToByte(pronoUDAST[0, 1]);
                    teamUDAST[2] = Convert.ToByte(pronoUDAST[0, 2]);
                    teamUDAST[3] = Convert.ToByte(pronoUDAST[0, 3]);
                    teamUDAST[4] = Convert.ToByte(pronoUDAST[0, 4]);
                    teamUDAST[5] = Convert.ToByte(pronoUDAST[0, 5]);
                    teamUDAST[6] = Convert.ToByte(pronoUDAST[0, 6]);
                    teamUDAST[7] = Convert.ToByte(pronoUDAST[0, 7]);
                    NN = teamUDAST.Length;
                    // Expected to return one row of four horse numbers per four-horse combination
                    // of the first forecast row.
                    teamUDASTCombi = Pelvonia.BLL.Combinaison.PronosPress.CreateCombiJeuQForPropo(
                        teamUDAST);

                    postArrivee = "";
                    // 8 * 7 * 6 * 5 / 24 = 70, the number of four-horse subsets of eight.
                    nbrCombi = NN * (NN - 1) * (NN - 2) * (NN - 3) / 24;
                    for (int j = 0; j < nbrCombi; j++)
                    {
                        for (int k = 0; k < 4; k++)
                        {
                            dblPost += Convert.ToDouble(arrayIndices[teamUDASTCombi[j, k] - 1]);
                        }
                        // Same label formula. With four horses the sum can be larger: for example,
                        // sum 230 gives floor(7), so "P7", which no case below counts.
                        stringList.Add("P" + Math.Floor((100 - dblPost + 200) / 10 * 10 / 10).ToString());
                        dblPost = 0;

                    }
                    //DERNIERE PERF - CALCUL TOP ==> pour chaque course il nous faut le KEY 
                    // aui a le plus grand Value ça nous donnera le TOP panier
                    //On addition les POST/Order decroissant pour avoir
                    //donc ici le resultat course par course
                    if (uDAST[0] != 0)
                    {
                        dblPost = 0;
                        // The arrival label uses the first four finishers, so the arrival must
                        // hold at least four numbers.
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[0] - 1]);
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[1] - 1]);
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[2] - 1]);
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[3] - 1]);

                        postArrivee = "P" + Math.Floor((100 - dblPost + 200) / 10 * 10 / 10).ToString();
                        // The tally holds at most 70 combinations per race, within a byte's range.
                        foreach (string s in stringList)
                        {
                            switch (s)
                            {
                                case "PXX": postOrder[0]++; break;
                                case "P12": postOrder[1]++; break;
                                case "P13": postOrder[2]++; break;
                                case "P14": postOrder[3]++; break;
                                case "P15": postOrder[4]++; break;
                                case "P16": postOrder[5]++; break;
                                case "P17": postOrder[6]++; break;
                                case "P18": postOrder[7]++; break;
                                case "P19": postOrder[8]++; break;
                                case "P20": postOrder[9]++; break;
                                case "P21": postOrder[10]++; break;
                                case "P22": postOrder[11]++; break;
                                case "P23": postOrder[12]++; break;
                                case "P24": postOrder[13]++; break;
                                case "P25": postOrder[14]++; break;
                                case "P26": postOrder[15]++; break;
                                case "P27": postOrder[16]++; break;
                                case "P28": postOrder[17]++; break;
                                case "P29": postOrder[18]++; break;
                                case "P30": postOrder[19]++; break;
                            }
                        }
                        dicoPostOrder.Add("PXX", postOrder[0]);
                        dicoPostOrder.Add("P12", postOrder[1]);
                        dicoPostOrder.Add("P13", postOrder[2]);
                        dicoPostOrder.Add("P14", postOrder[3]);
                        dicoPostOrder.Add("P15", postOrder[4]);
                        dicoPostOrder.Add("P16", postOrder[5]);
                        dicoPostOrder.Add("P17", postOrder[6]);
                        dicoPostOrder.Add("P18", postOrder[7]);
                        dicoPostOrder.Add("P19", postOrder[8]);
                        dicoPostOrder.Add("P20", postOrder[9]);
                        dicoPostOrder.Add("P21", postOrder[10]);
                        dicoPostOrder.Add("P22", postOrder[11]);
                        dicoPostOrder.Add("P23", postOrder[12]);
                        dicoPostOrder.Add("P24", postOrder[13]);
                        dicoPostOrder.Add("P25", postOrder[14]);
                        dicoPostOrder.Add("P26", postOrder[15]);
                        dicoPostOrder.Add("P27", postOrder[16]);
                        dicoPostOrder.Add("P28", postOrder[17]);
                        dicoPostOrder.Add("P29", postOrder[18]);
                        dicoPostOrder.Add("P30", postOrder[19]);

                        rankPanier = 0;
                        for (int pp = 0; pp < nbrPanier; pp++)
                        {
                            arrayFinalPostOrder[pp] = "";
                        }
                        // Keeps the six most frequent labels. Ties follow the dictionary's
                        // enumeration order because OrderByDescending is stable.
                        foreach (var v in dicoPostOrder.OrderByDescending(p => p.Value).Take(nbrPanier))
                        {
                            arrayFinalPostOrder[rankPanier] = v.Key;
                            rankPanier++;
                        }

                        foreach (string tt in arrayFinalPostOrder)
                        {
                            postCombiTkFinal = postCombiTkFinal + " " + tt;
                        }
                        postCombiTkFinal = Panier.TransformPropoPanierQ(postCombiTkFinal);
                        // The day is a hit if the four-horse arrival label is among the six.
                        foreach (string tt in arrayFinalPostOrder)
                        {
                            if (tt == postArrivee)
                            {
                                allwaysTrue++;
                                break;
                            }
                        }
                    }
                    // statos also collects quarté hits. It was zeroed by AddChart before this
                    // call.
                    if (allwaysTrue > 0)
                        statos++;

                    //toujours une performance!!!


                    performances_p.Add(allwaysTrue > 0 ? 4 : 0);
                }
                else
                    performances_p.Add(555);
                // The bar advances once per calendar day.
                Pbar.Dispatcher.Invoke(() => Pbar.Value = Pbar.Value + 1,
                                                System.Windows.Threading.DispatcherPriority.Background);

            }
            // Shows hits divided by races in the month as a percentage, or clears the label when
            // the month has no race.
            if (nbrCourseInMonth == 0)
                lblError.Content = "";
            else
                lblError.Content = "Performance proposition Panier : " + string.Format("{0:P}", statos / nbrCourseInMonth);//gérer le cas de Zero 
            Pbar.Value = 0;
            // One value per calendar day: 4, 0 or 555.
            return performances_p;
        } //fin GetPropoPanierQOfMonths()


        #endregion
        #region K

        /// <summary>
        /// Quinté scoring for one month. It follows the same steps as the other two methods, with
        /// five-horse combinations and a five-horse arrival.
        /// </summary>
        private List<int> GetPropoPanierKOfMonths(string p_mois, string p_year)
        {
            int nbrPanier = 6;//L'Idéale serait de 6
            Dictionary<string, byte> dicoPostOrder = new Dictionary<string, byte>();
            string[] arrayFinalPostOrder = new string[nbrPanier];// pour N lignes => 6 maxi attendu d'abord voir par la suite.
            string[] arrayIndices = new string[20];
            List<int> performances_p = new List<int>();
            byte[] postOrder = new byte[20]; //POSTORDER[0] --> maximum 20 postes 
            int allwaysTrue = 0;
            string strArrivee;
            int idcourse;
            string[,] pronoUDAST = new string[15, 8];//15 Lignes maximum à la Quinté !!!
            byte[] uDAST;
            int NN = 0;
            int nbrCombi = 0;

            byte[] teamUDAST = new byte[8];
            byte[,] teamUDASTCombi;
            List<string> stringList = new List<string>();
            string postArrivee = "";
            string postCombiTkFinal = "";
            double dblPost = 0;
            int rankPanier = 0;

            // Race count for the selected month and year. It sets the bar maximum and is the
            // divisor of the rate.
            int nbrCourseInMonth = CoursesProvider.GetNbrCourseInMonth(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));

            Pbar.Value = 0;
            Pbar.Maximum = nbrCourseInMonth;
            for (int i = 1; i <= DateTime.DaysInMonth(Convert.ToInt32(p_year), Convert.ToInt32(p_mois)); i++)

            {
                allwaysTrue = 0;
                postCombiTkFinal = "";
                stringList.Clear();
                dicoPostOrder.Clear();
                for (int z = 0; z < 20; z++)
                    postOrder[z] = 0;
                for (int pp = 0; pp < nbrPanier; pp++)
                {

                    arrayFinalPostOrder[pp] = "";
                }

                idcourse = BigService.ConvertDateStringToIdCourse(i.ToString(), p_mois.ToString(), p_year.ToString());
                m_partant = CoursesProvider.GetNbrPartant(idcourse);
                // Zero runners leads to 555 for this day.
                if (m_partant != 0)
                {

                    arrayIndices = DataCourse.GetIndices(idcourse);

                    pronoUDAST = DataCourse.GetAllPronosOneRaceInGrille(idcourse, out strArrivee);
                    // An empty arrival adds 0 and advances the bar before continue skips the end
                    // of the loop.
                    if (strArrivee == "")
                    {
                        performances_p.Add(0);
                        Pbar.Dispatcher.Invoke(() => Pbar.Value = Pbar.Value + 1,
                                                System.Windows.Threading.DispatcherPriority.Background);
                        continue;
                    }
                    uDAST = BigService.ConvertArrivToByte(strArrivee);
                    teamUDAST[0] = Convert.ToByte(pronoUDAST[0, 0]);
                    teamUDAST[1] = Convert.ToByte(pronoUDAST[0, 1]);
                    teamUDAST[2] = Convert.ToByte(pronoUDAST[0, 2]);
                    teamUDAST[3] = Convert.ToByte(pronoUDAST[0, 3]);
                    teamUDAST[4] = Convert.ToByte(pronoUDAST[0, 4]);
                    teamUDAST[5] = Convert.ToByte(pronoUDAST[0, 5]);
                    teamUDAST[6] = Convert.ToByte(pronoUDAST[0, 6]);
                    teamUDAST[7] = Convert.ToByte(pronoUDAST[0, 7]);
                    NN = teamUDAST.Length;
                    // Expected to return one row of five horse numbers per five-horse combination
                    // of the first forecast row.
                    teamUDASTCombi = Pelvonia.BLL.Combinaison.PronosPress.CreateCombiJeuKForPropo(
                        teamUDAST);

                    postArrivee = "";
                    // 8 * 7 * 6 * 5 * 4 / 120 = 56, the number of five-horse subsets of eight.
                    nbrCombi = NN * (NN - 1) * (NN - 2) * (NN - 3) * (NN - 4) / 120;
                    for (int j = 0; j < nbrCombi; j++)
                    {
                        for (int k = 0; k < 5; k++)
                        {
                            dblPost += Convert.ToDouble(arrayIndices[teamUDASTCombi[j, k] - 1]);
                        }
                        // Same formula over five indices. For example, sum 120 gives (300 - 120) /
                        // 10 = 18, so "P18".
                        stringList.Add("P" + Math.Floor((100 - dblPost + 200) / 10 * 10 / 10).ToString());
                        dblPost = 0;

                    }
                    //DERNIERE PERF - CALCUL TOP ==> pour chaque course il nous faut le KEY 
                    // aui a le plus grand Value ça nous donnera le TOP panier
                    //On addition les POST/Order decroissant pour avoir
                    //donc ici le resultat course par course
                    if (uDAST[0] != 0)
                    {
                        dblPost = 0;
                        // The arrival label sums the first five finishers, so the arrival must
                        // hold at least five numbers.
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[0] - 1]);
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[1] - 1]);
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[2] - 1]);
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[3] - 1]);
                        dblPost += Convert.ToDouble(arrayIndices[uDAST[4] - 1]);


                        postArrivee = "P" + Math.Floor((100 - dblPost + 200) / 10 * 10 / 10).ToString();
                        // Tallies the 56 combination labels into the P12 to P30 counters. Labels
                        // outside that range are left out.
                        foreach (string s in stringList)
                        {
                            switch (s)
                            {
                                case "PXX": postOrder[0]++; break;
                                case "P12": postOrder[1]++; break;
                                case "P13": postOrder[2]++; break;
                                case "P14": postOrder[3]++; break;
                                case "P15": postOrder[4]++; break;
                                case "P16": postOrder[5]++; break;
                                case "P17": postOrder[6]++; break;
                                case "P18": postOrder[7]++; break;
                                case "P19": postOrder[8]++; break;
                                case "P20": postOrder[9]++; break;
                                case "P21": postOrder[10]++; break;
                                case "P22": postOrder[11]++; break;
                                case "P23": postOrder[12]++; break;
                                case "P24": postOrder[13]++; break;
                                case "P25": postOrder[14]++; break;
                                case "P26": postOrder[15]++; break;
                                case "P27": postOrder[16]++; break;
                                case "P28": postOrder[17]++; break;
                                case "P29": postOrder[18]++; break;
                                case "P30": postOrder[19]++; break;
                            }
                        }
                        dicoPostOrder.Add("PXX", postOrder[0]);
                        dicoPostOrder.Add("P12", postOrder[1]);
                        dicoPostOrder.Add("P13", postOrder[2]);
                        dicoPostOrder.Add("P14", postOrder[3]);
                        dicoPostOrder.Add("P15", postOrder[4]);
                        dicoPostOrder.Add("P16", postOrder[5]);
                        dicoPostOrder.Add("P17", postOrder[6]);
                        dicoPostOrder.Add("P18", postOrder[7]);
                        dicoPostOrder.Add("P19", postOrder[8]);
                        dicoPostOrder.Add("P20", postOrder[9]);
                        dicoPostOrder.Add("P21", postOrder[10]);
                        dicoPostOrder.Add("P22", postOrder[11]);
                        dicoPostOrder.Add("P23", postOrder[12]);
                        dicoPostOrder.Add("P24", postOrder[13]);
                        dicoPostOrder.Add("P25", postOrder[14]);
                        dicoPostOrder.Add("P26", postOrder[15]);
                        dicoPostOrder.Add("P27", postOrder[16]);
                        dicoPostOrder.Add("P28", postOrder[17]);
                        dicoPostOrder.Add("P29", postOrder[18]);
                        dicoPostOrder.Add("P30", postOrder[19]);

                        rankPanier = 0;
                        for (int pp = 0; pp < nbrPanier; pp++)
                        {
                            arrayFinalPostOrder[pp] = "";
                        }
                        // Top six labels by count. Equal counts keep dictionary enumeration order.
                        foreach (var v in dicoPostOrder.OrderByDescending(p => p.Value).Take(nbrPanier))
                        {
                            arrayFinalPostOrder[rankPanier] = v.Key;
                            rankPanier++;
                        }

                        foreach (string tt in arrayFinalPostOrder)
                        {
                            postCombiTkFinal = postCombiTkFinal + " " + tt;
                        }
                        postCombiTkFinal = Panier.TransformPropoPanierQ(postCombiTkFinal);
                        // The day is a hit when the five-horse arrival label matches one of the
                        // six kept labels.
                        foreach (string tt in arrayFinalPostOrder)
                        {
                            if (tt == postArrivee)
                            {
                                allwaysTrue++;
                                break;
                            }
                        }
                    }
                    // Each quinté hit adds one to statos.
                    if (allwaysTrue > 0)
                        statos++;

                    //toujours une performance!!!


                    performances_p.Add(allwaysTrue > 0 ? 4 : 0);
                }
                else
                    performances_p.Add(555);
                // Background-priority progress step, once per calendar day.
                Pbar.Dispatcher.Invoke(() => Pbar.Value = Pbar.Value + 1,
                                                System.Windows.Threading.DispatcherPriority.Background);

            }
            // The rate is statos over the month's race count, and the label is left empty for a
            // month without races.
            if (nbrCourseInMonth == 0)
                lblError.Content = "";
            else
                lblError.Content = "Performance proposition Panier : " + string.Format("{0:P}", statos / nbrCourseInMonth);//gérer le cas de Zero 
            Pbar.Value = 0;
            // Returns the per-day list that AddChart plots.
            return performances_p;
        } //fin GetPropoPanierKOfMonths()


        #endregion

        #endregion

        #region switch type jeu
        /// <summary>
        /// Sets the game from the radio button Tag: "T", "Q" or "K". Any other tag keeps the
        /// previous m_jeu. The chart is reset to an empty grid until the next Search.
        /// </summary>
        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            string pas = ((RadioButton)sender).Tag.ToString();
            if (pas == "T")
            {

                m_jeu = Jeu.TIERCE;
            }
            if (pas == "Q")
            {

                m_jeu = Jeu.QUARTE;
            }
            if (pas == "K")
            {

                m_jeu = Jeu.QUINTE;
            }
            DessineGridVide();
        }

        /// <summary>
        /// Hit count for the current search, zeroed by AddChart and incremented by the calc
        /// methods. It is a double so that the rate division in lblError keeps its fraction.
        /// </summary>
        double statos;





        #endregion
    }
}
