/*
 * Draws the simulator values of one month's races on a custom line chart, either for the chosen
 * game or for all three games at once. Changing the month, year or game, or clicking Visualiser,
 * goes through ShowCourbe, which picks AddChart or AddChart3 from the text of lbl3Courbes.
 * Courbe3_Click flips that text and redraws. Both draw methods clear the canvas and data list,
 * fetch the month's values from CoursesProvider, and split them into separate series at each 555
 * entry before AddLines renders them. Two other buttons open modal windows for the selected
 * month's statistics or the year's curve.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using EVVOTIX.Model.Programme;
using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Timers;
using System.Windows.Controls;
using EVVOTIX.BLL.CommonServices;

#endregion

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour CourbeSimulator.xaml
    /// </summary>
    public partial class CourbeSimulator : Window
    {

        /// <summary>
        /// Series being filled. NewDS and NewDS3 replace it, and the draw loops add it to the chart
        /// before each replacement.
        /// </summary>
        private DataSeriesLineChartControl ds;
        private Jeu m_jeu;
        /// <summary>
        /// Holds the last list fetched, so after AddChart3 it holds the QUINTE list.
        /// </summary>
        private List<int> m_simuls;

        public CourbeSimulator()
        {
            InitializeComponent();
            // The month index is 0-based, so January is 0; the draw methods add 1 before querying.
            lstMois.SelectedIndex = DateTime.Now.Month - 1;
            FillYear();
            lstYear.SelectedIndex = 0;
           
            // Draws the single-game view directly, whatever lbl3Courbes holds.
            AddChart();
        }

        private void AddChart()
        {
            m_simuls = null;
            myLineChart.GridlinePattern = ChartStyleLineChartControl.GridlinePatternEnum.Dot;
            myLineChart.chartCanvas.Children.Clear();
            myLineChart.ControlDataCollection.DataList.Clear();

            // With no year selected, the chart is only cleared and m_simuls stays null.
            if (lstYear.SelectedValue != null)
            {
                NewDS();
                // j is the x value and advances on every entry, 555 included, so points after a
                // break keep their place in the month's order.
                byte j = 1;
                m_simuls = GetSimulatorsOfMonths(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());

                foreach (int p in m_simuls)
                {
                    // Example: {40, 50, 555, 30} gives one series with (1,40) and (2,50), then a
                    // second series with (4,30).
                    if (p != 555)
                        ds.LineSeries.Points.Add(new Point(j, p));
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS();
                    }
                    j++;
                }
                // The last series is added after the loop, so a list with no 555 gives one series
                // and an empty list gives one empty series.
                myLineChart.ControlDataCollection.DataList.Add(ds);
                myLineChart.ControlDataCollection.AddLines();
            }
        }

        private void NewDS()
        {
            ds = new DataSeriesLineChartControl();

            // The colour follows the game, with Crimson for any other value.
            ds.LineColor = (m_jeu == Jeu.TIERCE) ? Brushes.Goldenrod :
                           (m_jeu == Jeu.QUARTE) ? Brushes.Navy : 
                           (m_jeu == Jeu.QUINTE) ? Brushes.ForestGreen : Brushes.Crimson;
            ds.LineThickness = 1;
            ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
            ds.Symbols.BorderColor = ds.LineColor;
        }

        /// <summary>
        /// Styles the series like NewDS but with a given colour. It resets the symbol to
        /// OpenDiamond, so callers set any other symbol afterwards.
        /// </summary>
        private void NewDS3(Brush p_color)
        {
            ds = new DataSeriesLineChartControl();

            ds.LineColor = p_color;
            ds.LineThickness = 1;
            ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond; ;
            ds.Symbols.BorderColor = ds.LineColor;
        }

        private List<int> GetSimulatorsOfMonths(Jeu p_jeu, string p_mois, string p_year)
        {

            return CoursesProvider.GetSimulatorOfMonth(p_jeu, p_mois, p_year);

        }

        private void FillYear()
        {
            // Years are listed newest first, so index 0 is the current year.
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }

        private void Valider_Click(object sender, MouseButtonEventArgs e)
        {
            // The month is passed 1-based as text, as in the chart queries.
            StatSimulator m_StatSim = new StatSimulator(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
            m_StatSim.ShowDialog();
        }
        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            string m_sel = ((FrameworkElement)sender).Tag.ToString();
            // A tag other than T, Q or K leaves the game as it was, but the redraw still happens.
            // In the three-curve view the game does not change the drawing.
            if (m_sel == "T")
            {
                m_jeu = Jeu.TIERCE;
            }
            if (m_sel == "Q")
            {
                m_jeu = Jeu.QUARTE;
            }
            if (m_sel == "K")
            {
                m_jeu = Jeu.QUINTE;
            }
            ShowCourbe();
        }

        
        private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowCourbe();
        }

        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowCourbe();
        }

        private void Visualiser_Click(object sender, MouseButtonEventArgs e)
        {
            ShowCourbe();
        }

        private void ValiderYear_Click(object sender, MouseButtonEventArgs e)
        {
            CourbeSimulatorYear m_Courb = new CourbeSimulatorYear(m_jeu, lstYear.SelectedValue.ToString());
            m_Courb.ShowDialog();
        }

        private void AddChart3()
        {
            m_simuls = null;
            myLineChart.GridlinePattern = ChartStyleLineChartControl.GridlinePatternEnum.Dot;
            myLineChart.chartCanvas.Children.Clear();
            myLineChart.ControlDataCollection.DataList.Clear();

            if (lstYear.SelectedValue != null)
            {
                byte j;
                // Each game gets its own colour and symbol so the overlaid curves stay apart. j
                // restarts at 1 for each game, so all three share the same x scale.
                NewDS3(Brushes.Goldenrod);
                m_simuls = GetSimulatorsOfMonths(Jeu.TIERCE, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());

                j = 1;
                foreach (int s in m_simuls)
                {
                    if (s != 555)
                        ds.LineSeries.Points.Add(new Point(j, s));
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS3(Brushes.Goldenrod);
                    }
                    j++;
                }
                myLineChart.ControlDataCollection.DataList.Add(ds);

                NewDS3(Brushes.Navy);
                // Set after NewDS3, which would otherwise leave OpenDiamond, and set again after
                // each break for the same reason.
                ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Dot;
                m_simuls = GetSimulatorsOfMonths(Jeu.QUARTE, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());

                j = 1;
                foreach (int r in m_simuls)
                {
                    if (r != 555)
                        ds.LineSeries.Points.Add(new Point(j, r));
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS3(Brushes.Navy);
                        ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Dot;
                    }
                    j++;
                }
                myLineChart.ControlDataCollection.DataList.Add(ds);

                NewDS3(Brushes.ForestGreen);
                ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Cross;
                m_simuls = GetSimulatorsOfMonths(Jeu.QUINTE, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());

                j = 1;
                foreach (int e in m_simuls)
                {
                    if (e != 555)
                        ds.LineSeries.Points.Add(new Point(j, e));
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS3(Brushes.ForestGreen);
                        ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Cross;
                    }
                    j++;
                }
                myLineChart.ControlDataCollection.DataList.Add(ds);

                // Lines are rendered once, after all three games' series are in the data list.
                myLineChart.ControlDataCollection.AddLines();
            }
        }

        private void Courbe3_Click(object sender, MouseButtonEventArgs e)
        {
            // The label names the view a click switches to. Text containing 3 means one curve is
            // shown now, so the click switches to three curves and relabels the button to offer
            // one.
            if (lbl3Courbes.Content.ToString().Contains("3"))
            {
                lbl3Courbes.Content = "Une courbe : ";
                AddChart3();
            }
            else
            {
                lbl3Courbes.Content = "Les 3 courbes :";
                AddChart();
            }
        }

        private void ShowCourbe()
        {
            // Reads the label the same way as Courbe3_Click, but redraws the current view without
            // switching it.
            if (lbl3Courbes.Content.ToString().Contains("3"))
                AddChart();
            else
                AddChart3();
        }

        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            BigService.OpenHtml(sender);
        }
    }
}
