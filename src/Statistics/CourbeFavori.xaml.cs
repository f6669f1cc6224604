/*
 * Plots, for one favourite rank, the race-by-race values of that favourite and its arrivals as two
 * curves on the same line chart. The constructor stores eight integer lists (four favourite ranks,
 * each with a matching arrival list), sets lstMois and lstYear, then calls AddChart. AddChart
 * first draws a flat zero grid and, when a year is selected, BuildSerieOfFavoris replaces the data
 * with series built from the lists of the current rank m_rang. A value of 55 in either list ends
 * the current series and starts a new one, so a curve can be split into separate segments.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using EVVOTIX.Statistics.basis;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media.Converters;
using System.Windows.Controls.DataVisualization;

namespace EVVOTIX.Statistics
{
    public partial class CourbeFavori : Window
    {
        /// <summary>
        /// Values for favourite ranks 1 to 4, one per race; m_rang 0 selects m_favfav1. The
        /// constructor replaces these empty lists with the caller's lists, so the chart reads the
        /// caller's objects.
        /// </summary>
        private List<int> m_favfav1 = new List<int>();
        private List<int> m_favfav2 = new List<int>();
        private List<int> m_favfav3 = new List<int>();
        private List<int> m_favfav4 = new List<int>();

        /// <summary>
        /// Arrival values matched position by position with the m_favfavN list of the same number;
        /// both curves use the same x scale.
        /// </summary>
        private List<int> m_fav1Arriv = new List<int>();
        private List<int> m_fav2Arriv = new List<int>();
        private List<int> m_fav3Arriv = new List<int>();
        private List<int> m_fav4Arriv = new List<int>();

        /// <summary>
        /// Series being filled; NewDS and NewDSimpulse replace it, so a series must be added to
        /// DataList before either is called or its points are lost.
        /// </summary>
        private DataSeriesLineChartControl ds; 

        /// <summary>
        /// Rank chosen by the radio buttons, 0 to 3; it starts at 0, so the first chart shows the
        /// first favourite.
        /// </summary>
        private byte m_rang;
        private string m_tqk;
        public CourbeFavori(int p_mois, int p_yearInd
            , string TQK
            , List<int> datafav1, List<int> datafav2, List<int> datafav3, List<int> datafav4
            , List<int> dataArr1, List<int> dataArr2, List<int> dataArr3, List<int> dataArr4)
        {
            m_tqk = TQK;
            m_favfav1 = datafav1;
            m_favfav2 = datafav2;
            m_favfav3 = datafav3;
            m_favfav4 = datafav4;

            m_fav1Arriv = dataArr1;
            m_fav2Arriv = dataArr2;
            m_fav3Arriv = dataArr3;
            m_fav4Arriv = dataArr4;

            // Must run before lstMois and lstYear are used, since the named controls are created
            // here.
            InitializeComponent();

            this.lstMois.SelectedIndex = p_mois;

            FillYear();
            // Index 0 is the current year, 1 the year before, and so on, in the order FillYear
            // adds them.
            lstYear.SelectedIndex = p_yearInd;

            AddChart();
           
        }

        /// <summary>
        /// Resets the chart to one flat series of 29 points at y = 0 (x from 1 to 29), drawn
        /// through AddLines so the grid shows even with no data.
        /// </summary>
        private void DessineGridVide()
        {
            this.myLineChart.chartCanvas.Children.Clear();
            myLineChart.ControlDataCollection.DataList.Clear();
            ds = new DataSeriesLineChartControl();
            for (int n = 1; n < 30; n++)
            {
                ds.LineSeries.Points.Add(new System.Windows.Point(n, 0)); ;
            }
            myLineChart.ControlDataCollection.DataList.Add(ds);
            myLineChart.ControlDataCollection.AddLines();
        }

        private void AddChart()
        {
            DessineGridVide();
            myLineChart.Title = m_tqk;

            // With no selected year only the flat grid is shown.
            if (this.lstYear.SelectedValue != null)
            { BuildSerieOfFavoris(); }

        }


       
        /// <summary>
        /// Fresh series for the favourite curve: solid green line with dot symbols.
        /// </summary>
        private void NewDS()
        {
            ds = new DataSeriesLineChartControl();
            ds.LineColor = System.Windows.Media.Brushes.ForestGreen;
            ds.LineThickness = 1;
            ds.Symbols.BorderColor = System.Windows.Media.Brushes.ForestGreen;
            ds.Symbols.SymbolType = EVVOTIX.Statistics.basis.Symbols.SymbolTypeEnum.Dot;
        }
        /// <summary>
        /// Fresh series for the arrival curve: pink dash-dot line, symbol border matching the line
        /// colour.
        /// </summary>
        private void NewDSimpulse()
        {

            ds = new DataSeriesLineChartControl();
            ds.LineColor = System.Windows.Media.Brushes.DeepPink;
            ds.LineThickness = 1;
            ds.Symbols.BorderColor = ds.LineColor;
            ds.LinePattern = EVVOTIX.Statistics.basis.DataSeriesLineChartControl.LinePatternEnum.DashDot;
        }



        /// <summary>
        /// x is the item's position in the list, from 1, and y its value. For dataFav = [3, 5, 55,
        /// 2] one series gets (1,3),(2,5), the 55 closes it, and a new one gets (4,2), so later
        /// points stay aligned with the same races in dataArr.
        /// </summary>
        private void BuildSerieOfFavoris()
        {
   
            //on prépare la courbe des arrivées des chevaux favoris
            int totabs = 1;
            int n = 0;
            myLineChart.GridlinePattern = basis.ChartStyleLineChartControl.GridlinePatternEnum.Dot;

            //on enlève l'ancienne
            myLineChart.ControlDataCollection.DataList.Clear();

            NewDS();


            List<int> dataFav = new List<int>();
            List<int> dataArr = new List<int>();

            //on affecte les fav de la ligne choisie
            switch (m_rang)
            {
                // A rank outside 0 to 3 matches no case: n stays 0, no curve is built and AddLines
                // runs on an empty list.
                case 0: dataFav = m_favfav1; n = m_favfav1.Count; dataArr = m_fav1Arriv; break;
                case 1: dataFav = m_favfav2; n = m_favfav2.Count; dataArr = m_fav2Arriv; break;
                case 2: dataFav = m_favfav3; n = m_favfav3.Count; dataArr = m_fav3Arriv; break;
                case 3: dataFav = m_favfav4; n = m_favfav4.Count; dataArr = m_fav4Arriv; break;
            }
            totabs = 1;
            // n is the favourite count, so when the favourite list is empty the arrival list below
            // is skipped as well.
            if (n != 0)
            {
                //on trace la ligne du rang choisi
                foreach (int item in dataFav)
                {
                    //si 55 on change de ligne pour les séparations on rajoute le dataserie et on croe un newdataserie
                    if (item != 55)
                    {
                       
                        ds.LineSeries.Points.Add(new System.Windows.Point(totabs, item));
                    }
                    else
                    {
                        
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS();
                    }
                    // Advances on separators too, so x stays equal to the item's position.
                    totabs++;
                }

                // Adds the last open series, which has no closing 55 after it.
                myLineChart.ControlDataCollection.DataList.Add(ds);
            }


            NewDSimpulse();


            totabs = 1;
            // Gated on the favourite count n, not on dataArr.Count.
            if (n != 0)
            {
                //on trace la ligne des perfs du rang choisi
                foreach (int item in dataArr)
                {
                    //si 55 on change de ligne pour les séparations on rajoute le dataserie et on croe un newdataserie
                    if (item != 55)
                    {
                        ds.LineSeries.Points.Add(new System.Windows.Point(totabs, item));
                    }
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDSimpulse();
                    }
                    totabs++;
                }

                myLineChart.ControlDataCollection.DataList.Add(ds);
            }

            // Called once, after both curves are in DataList.
            myLineChart.ControlDataCollection.AddLines();
        }
        private void FillYear()
        {


            // Five years, newest first, so the constructor's p_yearInd indexes this order.
            this.lstYear.Items.Add(DateTime.Now.Year);
            this.lstYear.Items.Add(DateTime.Now.Year - 1);
            this.lstYear.Items.Add(DateTime.Now.Year - 2);
            this.lstYear.Items.Add(DateTime.Now.Year - 3);
            this.lstYear.Items.Add(DateTime.Now.Year - 4);

        }

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        { 
            // The Tag holds the rank as text, 0 to 3 for the four cases in BuildSerieOfFavoris; a
            // non-numeric Tag or one above 255 makes Convert.ToByte throw.
            m_rang = Convert.ToByte(((System.Windows.Controls.RadioButton)sender).Tag.ToString());
            AddChart();
        }

        private void Help_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            BLL.CommonServices.BigService.OpenHtml(sender);
        }

        
    }
}
