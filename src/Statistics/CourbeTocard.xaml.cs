/*
 * Draws on a line chart one of five pairs of integer series that the caller hands to the
 * constructor. Which pair is drawn is set by a rank taken from a radio button's Tag. The
 * constructor stores the lists, selects the month and fills the year list with the current year
 * and the four before it. It then selects a year and draws. AddChart always lays down a flat zero
 * grid first. When a year is selected, it replaces that grid with the chosen rank's citations as
 * green dotted lines and its arrivals as pink dash-dot lines, where the value 55 breaks a line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using EVVOTIX.Statistics.basis;

namespace EVVOTIX.Statistics
{
    public partial class CourbeTocard
    {
        /// <summary>
        /// Five citation series, with the five matching arrival series below them, one pair per
        /// rank 0–4. The constructor replaces these empty lists with the caller's own list
        /// references, so changes the caller makes later show up on the next redraw.
        /// </summary>
        List<int> m_toctoc1 = new List<int>();
        List<int> m_toctoc2 = new List<int>();
        List<int> m_toctoc3 = new List<int>();
        List<int> m_toctoc4 = new List<int>();
        List<int> m_toctoc5 = new List<int>();
        List<int> m_toc1Arriv = new List<int>();
        List<int> m_toc2Arriv = new List<int>();
        List<int> m_toc3Arriv = new List<int>();
        List<int> m_toc4Arriv = new List<int>();
        List<int> m_toc5Arriv = new List<int>();
        DataSeriesLineChartControl ds;
        /// <summary>
        /// Rank of the pair to draw. It starts at 0, so the first pair is drawn at construction.
        /// </summary>
        byte m_rang;

        string m_tqk;
        public CourbeTocard(int p_mois, int p_yearInd, string TQK, List<int> datatoc1, List<int> datatoc2, List<int> datatoc3, List<int> datatoc4, List<int> datatoc5, List<int> dataArr1, List<int> dataArr2, List<int> dataArr3, List<int> dataArr4, List<int> dataArr5)
        {
            this.InitializeComponent();
            m_tqk = TQK;
            m_toctoc1 = datatoc1;
            m_toctoc2 = datatoc2;
            m_toctoc3 = datatoc3;
            m_toctoc4 = datatoc4;
            m_toctoc5 = datatoc5;

            m_toc1Arriv = dataArr1;
            m_toc2Arriv = dataArr2;
            m_toc3Arriv = dataArr3;
            m_toc4Arriv = dataArr4;
            m_toc5Arriv = dataArr5;

            lstMois.SelectedIndex = p_mois;
            FillYear();
            // Set after FillYear so the index points at an existing item; index 0 is the current
            // year.
            lstYear.SelectedIndex = p_yearInd;
            AddChart();
        }

    /// <summary>
    /// Clears the canvas and the data list, then draws one series of zeros at x = 1 to 29 (29
    /// points), so the grid shows even without data.
    /// </summary>
    void DessineGridVide()
    {
      myLineChart.chartCanvas.Children.Clear();
      myLineChart.ControlDataCollection.DataList.Clear();
      ds = new DataSeriesLineChartControl();
      for (int i = 1; i < 30; i++)
      {
        ds.LineSeries.Points.Add(new System.Windows.Point(i, 0));
      }
      myLineChart.ControlDataCollection.DataList.Add(ds);
      myLineChart.ControlDataCollection.AddLines();
    }

    void AddChart()
    {
      DessineGridVide();
      // With no year selected, only the zero grid stays on screen.
      if (lstYear.SelectedValue != null)
        BuildSerieOfTocards();
    }

        void NewDS()
        {
            ds = new DataSeriesLineChartControl();
            ds.LineColor = Brushes.ForestGreen;
            ds.LineThickness = 1;
            ds.Symbols.BorderColor = Brushes.Navy;
            ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Dot;
        }

        void NewDSimpulse()
        {
            ds = new DataSeriesLineChartControl();
            ds.LineColor = Brushes.DeepPink;
            ds.LineThickness = 1;
            ds.Symbols.BorderColor = ds.LineColor;
            ds.LinePattern = DataSeriesLineChartControl.LinePatternEnum.DashDot;
        }

        void BuildSerieOfTocards()
        {
            int jImpulse = 1;
            int numRdm = 0;
            myLineChart.GridlinePattern = ChartStyleLineChartControl.GridlinePatternEnum.Dot;
            myLineChart.ControlDataCollection.DataList.Clear();
            NewDS();
            List<int> toctoc = new List<int>();
            List<int> toc1Arriv = new List<int>();
            // A rank outside 0–4 matches no case and leaves numRdm at 0, so no series is added and
            // AddLines runs on an emptied data list.
            switch (m_rang)
            {
                case 0:
                    toctoc = m_toctoc1;
                    numRdm = m_toctoc1.Count;
                    toc1Arriv = m_toc1Arriv;
                    break;
                case 1:
                    toctoc = m_toctoc2;
                    numRdm = m_toctoc2.Count;
                    toc1Arriv = m_toc2Arriv;
                    break;
                case 2:
                    toctoc = m_toctoc3;
                    numRdm = m_toctoc3.Count;
                    toc1Arriv = m_toc3Arriv;
                    break;
                case 3:
                    toctoc = m_toctoc4;
                    numRdm = m_toctoc4.Count;
                    toc1Arriv = m_toc4Arriv;
                    break;
                case 4:
                    toctoc = m_toctoc5;
                    numRdm = m_toctoc5.Count;
                    toc1Arriv = m_toc5Arriv;
                    break;
            }
            jImpulse = 1;
            if (numRdm != 0)
            {
                foreach (var toc in toctoc)
                {
                    // The value 55 is a break marker: the current series is stored and a fresh one
                    // started, while jImpulse still advances, leaving a gap. For example, [3, 7,
                    // 55, 4] gives (1,3),(2,7), then a new series holding (4,4).
                    if (toc != 55)
                        ds.LineSeries.Points.Add(new System.Windows.Point(jImpulse, toc));
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS();
                    }
                    jImpulse++;
                }
                // Stores the last open series, which is empty when the list ends with 55.
                myLineChart.ControlDataCollection.DataList.Add(ds);
            }

            NewDSimpulse();
            jImpulse = 1;
            // Gated on numRdm, the citation count, so arrivals are drawn only when the same rank's
            // citation list is non-empty.
            if (numRdm != 0)
            {
                foreach (var toc1 in toc1Arriv)
                {
                    if (toc1 != 55)
                        ds.LineSeries.Points.Add(new System.Windows.Point(jImpulse, toc1));
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDSimpulse();
                    }
                    jImpulse++;
                }
            myLineChart.ControlDataCollection.DataList.Add(ds);
            }
            myLineChart.ControlDataCollection.AddLines();
        }

        void FillYear()
        {
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }

        private void RadioButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The Tag text is parsed as a byte; a non-numeric tag or a value above 255 makes
            // Convert.ToByte throw.
            m_rang = Convert.ToByte(((System.Windows.Controls.RadioButton)sender).Tag.ToString());
            AddChart();
        }

    }
}
