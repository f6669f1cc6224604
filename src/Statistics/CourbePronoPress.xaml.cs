/*
 * Shows, for one forecaster and a chosen month and year, how many horses each race's forecast
 * found, as a line chart with one point per race and a table of how often 0 to 5 were found. Radio
 * buttons and lists set the game, the forecaster number and a window of 4 to 8 leading horses.
 * AddChart fills m_pronos through GetPerfsOnePronostiqueurOfMonths, and AfficheTableau then reads
 * that list, so the table must come after the chart. Changing the month, the year or the window
 * only resets the chart to an empty grid.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;

using OUTSIDER.BusinessFacade.Combinaison;

using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Statistics.basis;
using CoursesProvider = EVVOTIX.Model.Programme.CoursesProvider;

using StatisticProvider = EVVOTIX.BLL.Statistiques.StatisticProvider;

#endregion

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Interaction logic for CourbePronoPress.xaml
    /// </summary>
    public partial class CourbePronoPress : System.Windows.Window
    {
        #region Variables

        /// <summary>
        /// Series being filled; BuildSerieOfOneProno swaps in a fresh one each time a race has no
        /// data.
        /// </summary>
        private DataSeriesLineChartControl ds;

        /// <summary>
        /// Game picked by the T/Q/K radio buttons and passed to the found-horses count and to
        /// StatPress.
        /// </summary>
        private Jeu m_jeu;

        /// <summary>
        /// Forecaster number from the radio button Tag; AddChart gives numbers 1 to 15 their own
        /// colour.
        /// </summary>
        private byte m_pronostiqueurNum = 1;

        /// <summary>
        /// One entry per race of the month: horses found, or 555 when the race has no data in
        /// column 9. It is null between the start of AddChart and the rebuild.
        /// </summary>
        private List<int> m_pronos;

        /// <summary>
        /// Number of leading horses compared per race, kept from 4 to 8 by the switch in
        /// GetPerfsOnePronostiqueurOfMonths.
        /// </summary>
        private int m_fenetreProno = 8;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public CourbePronoPress()
        {
            InitializeComponent();

            // Index 0 stands for January, so the current month is selected; the handlers add 1
            // back before querying.
            lstMois.SelectedIndex = DateTime.Now.Month - 1;
            FillYear();
            // Index 0 is the current year, since FillYear adds it first.
            lstYear.SelectedIndex = 0;
            // Index 4 gives a window of 4 + 4 = 8, matching the default of m_fenetreProno.
            lstNbrProno.SelectedIndex = 4;

            // Rows 5 and 6 show counts of 4 and 5 found, so they stay hidden until Quarté or
            // Quinté is chosen.
            lblTrouve5.Visibility = Visibility.Hidden;
            lblNbrFois5.Visibility = Visibility.Hidden;
            lblStat5.Visibility = Visibility.Hidden;

            lblTrouve6.Visibility = Visibility.Hidden;
            lblNbrFois6.Visibility = Visibility.Hidden;
            lblStat6.Visibility = Visibility.Hidden;

            DessineGridVide();
        }

        #endregion

        #region Methods

        #region BuildGraphics

        /// <summary>
        /// Resets the chart to a flat line of 29 zero points at x 1 to 29 so the axes and grid
        /// still draw, and blanks every count and percentage label.
        /// </summary>
        private void DessineGridVide()
        {
            myLineChart.chartCanvas.Children.Clear();
            myLineChart.ControlDataCollection.DataList.Clear();

            ds = new DataSeriesLineChartControl();
            for (int i = 1; i < 30; i++)
            {
                ds.LineSeries.Points.Add(new Point(i, 0));
            }

            myLineChart.ControlDataCollection.DataList.Add(ds);
            myLineChart.ControlDataCollection.AddLines();

            lblTotRace.Content = "";

            lblNbrFois2.Content = "";
            lblStat2.Content = "";

            lblNbrFois3.Content = "";
            lblStat3.Content = "";

            lblNbrFois4.Content = "";
            lblStat4.Content = "";

            lblNbrFois5.Content = "";
            lblStat5.Content = "";

            lblNbrFois6.Content = "";
            lblStat6.Content = "";

            lblNbrFois7.Content = "";
            lblStat7.Content = "";
        }

        /// <summary>
        /// Rebuilds the chart for the current forecaster. It clears first, so the previous
        /// forecaster's series never remain underneath.
        /// </summary>
        private void AddChart()
        {
            DessineGridVide();
            m_pronos = null;
            // Stays SteelBlue for any number outside 1 to 15.
            Brush color = System.Windows.Media.Brushes.SteelBlue;


            switch (m_pronostiqueurNum)
            {
                case 1:
                    color = System.Windows.Media.Brushes.SteelBlue;
                    break;

                case 2:
                    color = System.Windows.Media.Brushes.Orange;
                    break;

                case 3:
                    color = System.Windows.Media.Brushes.Salmon;
                    break;

                case 4:
                    color = System.Windows.Media.Brushes.Navy;
                    break;

                case 5:
                    color = System.Windows.Media.Brushes.Fuchsia;
                    break;

                case 6:
                    color = System.Windows.Media.Brushes.Purple;
                    break;

                case 7:
                    color = System.Windows.Media.Brushes.ForestGreen;
                    break;

                case 8:
                    color = System.Windows.Media.Brushes.Olive;
                    break;

                case 9:
                    color = System.Windows.Media.Brushes.Aqua;
                    break;

                case 10:
                    color = System.Windows.Media.Brushes.Red;
                    break;

                case 11:
                    color = System.Windows.Media.Brushes.Gray;
                    break;

                case 12:
                    color = System.Windows.Media.Brushes.Maroon;
                    break;

                case 13:
                    color = System.Windows.Media.Brushes.Black;
                    break;

                case 14:
                    color = System.Windows.Media.Brushes.Teal;
                    break;

                case 15:
                    color = System.Windows.Media.Brushes.Goldenrod;
                    break;
            }

            // Without a year there is nothing to query, so the empty grid from DessineGridVide
            // stays and m_pronos stays null.
            if (lstYear.SelectedValue != null)
            {
                BuildSerieOfOneProno(m_pronostiqueurNum, color);
                // Draws the series that BuildSerieOfOneProno put into DataList.
                myLineChart.ControlDataCollection.AddLines();
            }
        }

        /// <summary>
        /// Starts a series in the forecaster's colour with open diamond markers. It is not added to
        /// the chart here; the caller adds it when the series ends.
        /// </summary>
        private void NewDS(Brush p_color)
        {
            ds = new DataSeriesLineChartControl();

            ds.LineColor = p_color;
            ds.LineThickness = 1;
            ds.Symbols.BorderColor = p_color;
            ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
        }

        /// <summary>
        /// Turns m_pronos into chart series. The x value is the race's position in the month,
        /// counted from 1, and the y value is the number of horses found.
        /// </summary>
        private void BuildSerieOfOneProno(byte p_pronostiqueur, Brush p_color)
        {
            byte cntValue = 1;
            int cntTotValue = 0;

            myLineChart.GridlinePattern = ChartStyleLineChartControl.GridlinePatternEnum.Dot;
            // Removes the flat placeholder series so it is not drawn beside the real data.
            myLineChart.ControlDataCollection.DataList.Clear();

            NewDS(p_color);
            m_pronos = GetPerfsOnePronostiqueurOfMonths(m_jeu, p_pronostiqueur, ((lstMois.SelectedIndex) + 1).ToString(), lstYear.SelectedValue.ToString());

            #region Remplir les data series avec les chevaux trouves

            cntTotValue = m_pronos.Count;
            // Counts every race, including those with no data (555), in the total.
            lblTotRace.Content = cntTotValue > 1 ? cntTotValue.ToString() + " courses" : cntTotValue.ToString() + " course";

            //Si le pronostiqueur a fait au moins un prono un dessine la courbe
            //sinon la courbe est vide
            if (cntTotValue != 0)
            {
                foreach (int prono in m_pronos)
                {
                    // A 555 entry ends the current series and starts a new one, so the line breaks
                    // instead of dropping to a value. For example, results 2, 555, 3 give one
                    // series with the point (1,2) and another with (3,3). Two 555 entries in a row
                    // add an empty series.
                    if (prono != 555)
                        ds.LineSeries.Points.Add(new Point(cntValue, prono));

                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS(p_color);
                    }

                    // Advances even for a 555 entry, so later races keep their own x position and
                    // a gap appears.
                    cntValue++;
                }

                // Adds the last open series, which has no 555 after it.
                myLineChart.ControlDataCollection.DataList.Add(ds);
            }
            #endregion
        }

        #endregion

        /// <summary>
        /// Fills the table from m_pronos. lblNbrFois2 and lblStat2 hold the count of 1, up to
        /// lblNbrFois6 for 5, and lblNbrFois7 holds 0. The divisor is the full list, 555 entries
        /// included. For example, 5 races with 2 found out of 20 gives 5 / 20 = 0.25, shown as
        /// about 25 % by the culture's "P" format. An empty list gives 0 / 0 on doubles, which is
        /// NaN.
        /// </summary>
        private void AfficheTableau()
        {
            double cntDouble = 0;
            double cntTotPronos = 0;

            cntTotPronos = m_pronos.Count();

            //Nbr fois 1 pro trouver
            cntDouble = m_pronos.Count(p => p == 1);
            lblNbrFois2.Content = (cntDouble.ToString() + " fois");
            lblStat2.Content = string.Format("{0:P}", (cntDouble / cntTotPronos));

            //Nbr fois 2 pro trouver
            cntDouble = m_pronos.Count(p => p == 2);
            lblNbrFois3.Content = (cntDouble.ToString() + " fois");
            lblStat3.Content = string.Format("{0:P}", (cntDouble / cntTotPronos));

            //Nbr fois 3 pro trouver
            cntDouble = m_pronos.Count(p => p == 3);
            lblNbrFois4.Content = (cntDouble.ToString() + " fois");
            lblStat4.Content = string.Format("{0:P}", (cntDouble / cntTotPronos));

            //Nbr fois 4 pro trouver
            cntDouble = m_pronos.Count(p => p == 4);
            lblNbrFois5.Content = (cntDouble.ToString() + " fois");
            lblStat5.Content = string.Format("{0:P}", (cntDouble / cntTotPronos));

            //Nbr fois 5 pro trouver
            cntDouble = m_pronos.Count(p => p == 5);
            lblNbrFois6.Content = (cntDouble.ToString() + " fois");
            lblStat6.Content = string.Format("{0:P}", (cntDouble / cntTotPronos));

            //Nbr fois 0 pro trouver
            cntDouble = m_pronos.Count(p => p == 0);
            lblNbrFois7.Content = (cntDouble.ToString() + " fois");
            lblStat7.Content = string.Format("{0:P}", (cntDouble / cntTotPronos));
        }

        #region CreateProno

        //Construit une liste de pronos trouvés pour un pronostiqueur pour un mois
        private List<int> GetPerfsOnePronostiqueurOfMonths(Jeu p_jeu, byte p_pronostiqueur, string p_mois, string p_year)
        {
            // The race count sets how many rows of the month's array are read.
            int nbrCourse = CoursesProvider.GetNbrCourseInMonth(Convert.ToInt32(p_mois), Convert.ToInt32(p_year));

            string[,] allTenPronostiqueur = null;

            string[] fenetreProno8 = new string[8];
            string[] pronos = new string[5];
            string strPronos;

            int nbrTrouveChx = 0;

            List<int> lstTrouve = new List<int>();

            // Rows are read from 1 to nbrCourse, so row 0 is never used. Columns 0 to 7 give the
            // forecast order and column 9 the text split into tokens below.
            allTenPronostiqueur = DataCourse.Data_GetMonthPronosOfOnePress(Convert.ToInt32(p_year), Convert.ToInt32(p_mois), p_pronostiqueur);

            for (int i = 1; i < (nbrCourse + 1); i++)
            {
                // Keeps only the first m_fenetreProno horses of the row, for example columns 0 to
                // 4 when the window is 5.
                switch (m_fenetreProno)
                {
                    case 8:
                        fenetreProno8 = new string[] { allTenPronostiqueur[i, 0], allTenPronostiqueur[i, 1], allTenPronostiqueur[i, 2], allTenPronostiqueur[i, 3],
                                                       allTenPronostiqueur[i, 4], allTenPronostiqueur[i, 5], allTenPronostiqueur[i, 6], allTenPronostiqueur[i, 7] };
                        break;

                    case 7:
                        fenetreProno8 = new string[] { allTenPronostiqueur[i, 0], allTenPronostiqueur[i, 1], allTenPronostiqueur[i, 2], allTenPronostiqueur[i, 3],
                                                       allTenPronostiqueur[i, 4], allTenPronostiqueur[i, 5], allTenPronostiqueur[i, 6] };
                        break;

                    case 6:
                        fenetreProno8 = new string[] { allTenPronostiqueur[i, 0], allTenPronostiqueur[i, 1], allTenPronostiqueur[i, 2], allTenPronostiqueur[i, 3],
                                                       allTenPronostiqueur[i, 4], allTenPronostiqueur[i, 5] };
                        break;

                    case 5:
                        fenetreProno8 = new string[] { allTenPronostiqueur[i, 0], allTenPronostiqueur[i, 1], allTenPronostiqueur[i, 2], allTenPronostiqueur[i, 3],
                                                       allTenPronostiqueur[i, 4] };
                        break;

                    case 4:
                        fenetreProno8 = new string[] { allTenPronostiqueur[i, 0], allTenPronostiqueur[i, 1], allTenPronostiqueur[i, 2], allTenPronostiqueur[i, 3] };
                        break;
                }

                // A null cell is treated like an empty one. Trimming both ends stops a leading or
                // trailing space from adding an empty token to the split.
                strPronos = allTenPronostiqueur[i, 9] == null ? "" : allTenPronostiqueur[i, 9].ToString().TrimStart().TrimEnd();
                if (strPronos != "")
                {
                    pronos = strPronos.Split(' ');
                    // The found-horses count comes from StatisticProvider for the chosen game, the
                    // window slice and the split tokens.
                    nbrTrouveChx = StatisticProvider.CombienChevauxTrouverForOneProno(p_jeu, fenetreProno8, pronos, m_fenetreProno);
                }
                else
                    nbrTrouveChx = 555;

                lstTrouve.Add(nbrTrouveChx);
            }

            return (lstTrouve);
        }

        #endregion

        /// <summary>
        /// Lists the current year and the four before it, newest first.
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

        #region Events

        /// <summary>
        /// Opens the StatPress window modally for the selected month (1-based), year and year
        /// index. Nothing happens until both are chosen.
        /// </summary>
        private void Valider_Click(object sender, MouseButtonEventArgs e)
        {
            if ((lstMois.SelectedIndex != -1) && (lstYear.SelectedValue != null))
            {
                StatPress fen = new StatPress(m_jeu, ((lstMois.SelectedIndex) + 1).ToString(), lstYear.SelectedValue.ToString(), lstYear.SelectedIndex);
                fen.ShowDialog();
            }
        }

        /// <summary>
        /// The Tag picks the game: "T" shows the rows for 0 to 3 found, "Q" adds the row for 4, and
        /// "K" adds the row for 5. Any other tag keeps the earlier game but still rebuilds.
        /// </summary>
        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            string strJeu = ((RadioButton)sender).Tag.ToString();

            if (strJeu == "T")
            {
                m_jeu = Jeu.TIERCE;
                lblTrouve5.Visibility = Visibility.Hidden;
                lblNbrFois5.Visibility = Visibility.Hidden;
                lblStat5.Visibility = Visibility.Hidden;

                lblTrouve6.Visibility = Visibility.Hidden;
                lblNbrFois6.Visibility = Visibility.Hidden;
                lblStat6.Visibility = Visibility.Hidden;
            }

            if (strJeu == "Q")
            {
                m_jeu = Jeu.QUARTE;
                lblTrouve5.Visibility = Visibility.Visible;
                lblNbrFois5.Visibility = Visibility.Visible;
                lblStat5.Visibility = Visibility.Visible;

                lblTrouve6.Visibility = Visibility.Hidden;
                lblNbrFois6.Visibility = Visibility.Hidden;
                lblStat6.Visibility = Visibility.Hidden;
            }

            if (strJeu == "K")
            {
                m_jeu = Jeu.QUINTE;

                lblTrouve5.Visibility = Visibility.Visible;
                lblNbrFois5.Visibility = Visibility.Visible;
                lblStat5.Visibility = Visibility.Visible;

                lblTrouve6.Visibility = Visibility.Visible;
                lblNbrFois6.Visibility = Visibility.Visible;
                lblStat6.Visibility = Visibility.Visible;
            }

            AddChart();
            AfficheTableau();
        }

        /// <summary>
        /// A new month invalidates the drawn results, so only the empty grid is shown until the
        /// user redraws.
        /// </summary>
        private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DessineGridVide();
        }

        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DessineGridVide();
        }

        /// <summary>
        /// Same rebuild as LancerStat_Click: the chart first, because AfficheTableau reads the
        /// m_pronos it sets.
        /// </summary>
        private void Visualiser_Click(object sender, MouseButtonEventArgs e)
        {
            AddChart();
            AfficheTableau();
        }

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            // The Tag must be a number that fits in a byte, or Convert.ToByte throws.
            m_pronostiqueurNum = Convert.ToByte(((RadioButton)sender).Tag.ToString());
            lblPerf.Content = "Perfs sur " + m_fenetreProno.ToString() + " chevaux du pronostiqueur " + m_pronostiqueurNum.ToString();
            AddChart();
            AfficheTableau();
        }

        private void lstNbrProno_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Indexes 0 to 4 give windows of 4 to 8 horses. The chart is cleared, not recomputed,
            // so the new window applies on the next redraw.
            m_fenetreProno = lstNbrProno.SelectedIndex + 4;
            lblPerf.Content = "Perfs sur " + m_fenetreProno.ToString() + " chevaux du pronostiqueur " + m_pronostiqueurNum.ToString();
            DessineGridVide();
        }

        private void LancerStat_Click(object sender, MouseButtonEventArgs e)
        {
            AddChart();
            AfficheTableau();
        }

        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Passes the clicked element to BigService.OpenHtml.
            BigService.OpenHtml(sender);
        }
        #endregion
    }
}
