/*
 * Plots, for a chosen month, year and game, the values returned by
 * CoursesProvider.GetGroupesOfMonth as points on myLineChart. It draws either one curve for the
 * game picked by the radio buttons or the tiercé, quarté and quinté curves together. Every rebuild
 * clears the chart and its series list, then walks the list with an x counter starting at 1, and
 * the value 555 closes the current series and opens a new one. ShowCourbe and Courbe3_Click read
 * the text of lbl3Courbes to choose the mode, so that label is the only mode state. Valider_Click
 * and ValiderYear_Click open the StatGroupes and CourbeGroupeYear windows for the same selection.
 */
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour CourbeGroupes.xaml
    /// </summary>
    public partial class CourbeGroupes : Window
    {
        /// <summary>
        /// Series being filled; NewDS and NewDS3 replace it, and the loops add it to the chart's
        /// data list before each replacement.
        /// </summary>
        private DataSeriesLineChartControl ds;
        /// <summary>
        /// Game set by the radio buttons; until one is clicked it holds the enum's default value,
        /// and NewDS colours any value other than the three games Crimson.
        /// </summary>
        private Jeu m_jeu;
        private List<int> m_groupes;
        public CourbeGroupes()
        {
            InitializeComponent();
            // The month list is taken to hold January to December in order, so index 0 is month 1;
            // every query uses the same index + 1 mapping.
            lstMois.SelectedIndex = DateTime.Now.Month - 1;
            // Years must be filled before a year is selected; a selection handler that runs
            // earlier sees SelectedValue null and only clears the chart.
            FillYear();
            lstYear.SelectedIndex = 0;
            // The first draw is always the single curve, whatever lbl3Courbes shows.
            AddChart();
        }

        void NewDS()
        {
            ds = new DataSeriesLineChartControl();
            // Colour follows the game: Goldenrod for tiercé, Navy for quarté, ForestGreen for
            // quinté, Crimson otherwise.
            ds.LineColor = m_jeu == Jeu.TIERCE ? Brushes.Goldenrod : m_jeu == Jeu.QUARTE ? Brushes.Navy : m_jeu == Jeu.QUINTE ? Brushes.ForestGreen : Brushes.Crimson;
            ds.LineThickness = 1;
            ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
            ds.Symbols.BorderColor = ds.LineColor;
        }
        /// <summary>
        /// Same as NewDS but with the colour given, so AddChart3 can draw every game regardless of
        /// m_jeu; callers change the symbol type afterwards.
        /// </summary>
        void NewDS3(Brush p_color)
        {
            ds = new DataSeriesLineChartControl();
            ds.LineColor = p_color;
            ds.LineThickness = 1;
            ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
            ds.Symbols.BorderColor = ds.LineColor;
        }
        private void AddChart()
        {
            // Reset before the query so that, with no year selected, m_groupes stays null rather
            // than keeping the previous list.
            m_groupes = null;
            myLineChart.GridlinePattern = ChartStyleLineChartControl.GridlinePatternEnum.Dot;
            // Both the drawn shapes and the stored series are cleared so each call starts from an
            // empty chart.
            myLineChart.chartCanvas.Children.Clear();
            myLineChart.ControlDataCollection.DataList.Clear();
            if (lstYear.SelectedValue != null)
            {
                NewDS();
                // x is the position in the list, not a date: it advances for every entry, markers
                // included. Example: [20, 30, 555, 40] gives (1,20),(2,30) in one series and
                // (4,40) in the next, leaving a gap at x 3.
                byte l_x = 1;
                m_groupes = GetGroupesOfMonths(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                foreach (int i in m_groupes)
                {
                    if (i != 555)
                    {
                        ds.LineSeries.Points.Add(new Point(l_x, i));
                    }
                    else
                    {
                        // The marker ends the current line; that series goes to the chart and a
                        // fresh one with the same colour takes its place.
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS();
                    }
                    l_x++;
                }
                // The last series has no marker after it, so it is added here before the lines are
                // drawn.
                myLineChart.ControlDataCollection.DataList.Add(ds);
                myLineChart.ControlDataCollection.AddLines();
            }
        }
        private List<int> GetGroupesOfMonths(Jeu p_jeu, string p_mois, string p_year)
        {
            return CoursesProvider.GetGroupesOfMonth(p_jeu, p_mois, p_year);
        }
        private void FillYear()
        {
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }

        private void Valider_Click(object sender, MouseButtonEventArgs e)
        {
            StatGroupes l_sg = new StatGroupes(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
            l_sg.ShowDialog();
        }

        /// <summary>
        /// Tag is T, Q or K; any other tag leaves m_jeu unchanged but still redraws.
        /// </summary>
        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            string l_typeStat = ((RadioButton)sender).Tag.ToString();
            if (l_typeStat == "T")
            { m_jeu = Jeu.TIERCE; }
            if (l_typeStat == "Q")
            { m_jeu = Jeu.QUARTE; }
            if (l_typeStat == "K")
            { m_jeu = Jeu.QUINTE; }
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
            CourbeGroupeYear l_cg = new CourbeGroupeYear(m_jeu, lstYear.SelectedValue.ToString());
            l_cg.ShowDialog();
        }

        /// <summary>
        /// Draws the three games on one chart, each with its own colour and symbol (diamond, dot,
        /// cross), using the same x counting and 555 splitting as AddChart; AddLines runs once
        /// after all series are added.
        /// </summary>
        private void AddChart3()
        {
            m_groupes = null;
            myLineChart.GridlinePattern = ChartStyleLineChartControl.GridlinePatternEnum.Dot;
            myLineChart.chartCanvas.Children.Clear();
            myLineChart.ControlDataCollection.DataList.Clear();
            if (lstYear.SelectedValue != null)
            {
                //Tiercé
                NewDS3(Brushes.Goldenrod);

                byte l_x = 1;
                m_groupes = GetGroupesOfMonths(Jeu.TIERCE, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                foreach (int i in m_groupes)
                {
                    if (i != 555)
                    {
                        ds.LineSeries.Points.Add(new Point(l_x, i));
                    }
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS3(Brushes.Goldenrod);
                    }
                    l_x++;
                }
                myLineChart.ControlDataCollection.DataList.Add(ds);

                //Quarté
                NewDS3(Brushes.Navy);
                ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Dot;

                // The counter restarts so each game's curve begins at x 1 on the shared axis.
                l_x = 1;
                m_groupes = GetGroupesOfMonths(Jeu.QUARTE, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                foreach (int i in m_groupes)
                {
                    if (i != 555)
                    {
                        ds.LineSeries.Points.Add(new Point(l_x, i));
                    }
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS3(Brushes.Navy);
                        // NewDS3 resets the symbol to OpenDiamond, so the game's symbol is set
                        // again on every new series.
                        ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Dot;
                    }
                    l_x++;
                }
                myLineChart.ControlDataCollection.DataList.Add(ds);

                //Quinté
                NewDS3(Brushes.ForestGreen);
                ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Cross;
                ds.Symbols.BorderColor = ds.LineColor;
                l_x = 1;
                m_groupes = GetGroupesOfMonths(Jeu.QUINTE, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                foreach (int i in m_groupes)
                {
                    if (i != 555)
                    {
                        ds.LineSeries.Points.Add(new Point(l_x, i));
                    }
                    else
                    {
                        myLineChart.ControlDataCollection.DataList.Add(ds);
                        NewDS3(Brushes.ForestGreen);
                        ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Cross;
                    }
                    l_x++;
                }
                myLineChart.ControlDataCollection.DataList.Add(ds);
                myLineChart.ControlDataCollection.AddLines();
            }
        }
        private void Courbe3_Click(object sender, MouseButtonEventArgs e)
        {
            // A label containing 3 means the single curve is shown; a click switches to three
            // curves and relabels the button to offer one curve, and the other way round.
            if (lbl3Courbes.Content.ToString().Contains("3"))
            {
                lbl3Courbes.Content = "Une courbe : ";
                AddChart3();
                return;
            }

            lbl3Courbes.Content = "Les 3 courbes :";
            AddChart();
        }

        private void ShowCourbe()
        {
            // Redraws in the current mode without changing the label.
            if (lbl3Courbes.Content.ToString().Contains("3"))
            {
                AddChart();
                return;
            }
            AddChart3();
        }

        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BigService.OpenHtml(sender);
        }
    }
}
