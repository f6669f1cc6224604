/*
 * Draws, for a chosen game, month and year, two curves on one chart with a second Y axis. The
 * values from CoursesProvider.GetPanierOfMonth appear in blue against the left axis, and those
 * from GetGroupesOfMonth in red dash-dot against the right one. AddChart rebuilds the chart style,
 * data collection and series from scratch on every month, year, game or size change. It then walks
 * each list with an x counter from 1, where 555 starts a new series. NewDS and NewDS2 also colour
 * the axis labels to match their curves.
 */
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour CourbePanierGroupe.xaml
    /// </summary>
    public partial class CourbePanierGroupe : Window
    {
        /// <summary>
        /// The constructor's first draw queries with the enum's default value, before any radio
        /// button sets this.
        /// </summary>
        private Jeu m_jeu;
        private List<int> m_paniers;
        private List<int> m_groupes;
        /// <summary>
        /// Style, collection and current series are all recreated by each AddChart call.
        /// </summary>
        private ChartStyleGridlines2Y cs;
        private DataCollection2Y dc;
        private DataSeries2Y ds;
        public CourbePanierGroupe()
        {
            InitializeComponent();
            lstMois.SelectedIndex = DateTime.Now.Month - 1;
            FillYear();
            lstYear.SelectedIndex = 0;
            AddChart();
        }

        private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AddChart();
        }

        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AddChart();
        }
        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            string l_typeStat = ((RadioButton)sender).Tag.ToString();
            if (l_typeStat == "T")
            { m_jeu = Jeu.TIERCE; }
            if (l_typeStat == "Q")
            { m_jeu = Jeu.QUARTE; }
            if (l_typeStat == "K")
            { m_jeu = Jeu.QUINTE; }
            AddChart();
        }
        private void FillYear()
        {
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }
        void NewDS()
        {
            ds = new DataSeries2Y();
            ds.LineColor = Brushes.Blue;
            ds.Symbols.BorderColor = ds.LineColor;
            tbYLabel.Foreground = ds.LineColor;
            ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
        }
        void NewDS2()
        {
            ds = new DataSeries2Y();
            ds.LineColor = Brushes.Red;
            ds.Symbols.BorderColor = ds.LineColor;
            tbY2Label.Foreground = ds.LineColor;
            ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
            ds.Symbols.FillColor = Brushes.Red;
            // Plots this series against the Y2 axis (0 to 70) rather than the left one.
            ds.IsY2Data = true;
            ds.SeriesName = "Groupes";
            ds.LinePattern = DataSeries.LinePatternEnum.DashDot;
        }
        private void AddChart()
        {
            m_paniers = null;
            m_groupes = null;
            // A new style and collection each time, so nothing from a previous month or size is
            // kept.
            cs = new ChartStyleGridlines2Y();
            dc = new DataCollection2Y();
            ds = new DataSeries2Y();
            dc.DataList.Clear();
            chartCanvas.Children.Clear();
            cs.ChartCanvas = chartCanvas;
            cs.TextCanvas = textCanvas;
            cs.Title = "Panier / Groupe Courbe";
            // Fixed ranges: x 1 to 31 for days, left axis 100 to 300 for paniers, right axis 0 to
            // 70 for groupes; they do not adapt to the data.
            cs.Xmin = 1;
            cs.Xmax = 31;
            cs.Ymin = 100;
            cs.Ymax = 300;
            cs.YTick = 10;
            cs.XTick = 1;
            cs.Y2min = 0;
            cs.Y2max = 70;
            cs.Y2Tick = 10;
            cs.XLabel = "Jours";
            cs.YLabel = "Paniers";
            cs.Y2Label = "Groupes";
            // This title replaces the one set above before AddChartStyle reads it.
            cs.Title = "Relation entre Panier et Groupe";
            cs.GridlinePattern = ChartStyleGridlines2Y.GridlinePatternEnum.Dot;
            cs.AddChartStyle(tbTitle, tbXLabel, tbYLabel, tbY2Label);
            if (lstYear.SelectedValue != null)
            {
                NewDS();
                ds.SeriesName = "Paniers";
                // x counts list entries, markers included: [150, 555, 170] gives (1,150) and then
                // (3,170) in a new series.
                byte l_x = 1;
                m_paniers = GetPaniersOfMonths(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                foreach (int i in m_paniers)
                {
                    if (i != 555)
                    {
                        ds.LineSeries.Points.Add(new Point(l_x, i));
                    }
                    else
                    {
                        // A 555 entry closes the current series and starts another with the same
                        // style.
                        dc.DataList.Add(ds);
                        NewDS();
                    }
                    l_x++;
                }
                dc.DataList.Add(ds);
                // Groupes restart x at 1, so each of their points lines up with the paniers entry
                // at the same index.
                NewDS2();
                l_x = 1;
                m_groupes = GetGroupesOfMonths(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
                foreach (int i in m_groupes)
                {
                    if (i != 555)
                    {
                        ds.LineSeries.Points.Add(new Point(l_x, i));
                    }
                    else
                    {
                        dc.DataList.Add(ds);
                        NewDS2();
                    }
                    l_x++;
                }
                dc.DataList.Add(ds);
                // Draws all collected series using the axis ranges held in cs.
                dc.AddLines2Y(cs);
            }
        }

        private void chartGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The text canvas follows the grid size before redrawing, so labels are laid out on
            // the new size.
            textCanvas.Width = chartGrid.ActualWidth;
            textCanvas.Height = chartGrid.ActualHeight;
            legendCanvas.Children.Clear();
            // Only the first child of each canvas is kept here; AddChart later clears chartCanvas
            // fully before redrawing.
            chartCanvas.Children.RemoveRange(1, chartCanvas.Children.Count - 1);
            textCanvas.Children.RemoveRange(1, textCanvas.Children.Count - 1);
            this.AddChart();
        }
        private List<int> GetPaniersOfMonths(Jeu p_jeu, string p_mois, string p_year)
        {
            return CoursesProvider.GetPanierOfMonth(p_jeu,p_mois, p_year);
        }
        private List<int> GetGroupesOfMonths(Jeu p_jeu, string p_mois, string p_year)
        {
            return CoursesProvider.GetGroupesOfMonth(p_jeu,p_mois, p_year);
        }

        #region Méthodes visualisation d'aide
        #region void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        /// <summary>
        /// affiche le fichier html contenant l'aide concernant la fenêtre
        /// </summary>
        /// <param name="sender">Fenêtre sur laquelle est effectué le contrôle</param>
        /// <param name="e">Evénement relatif au clic de la souris</param>
        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BigService.OpenHtml(sender);
        }
        #endregion
        #endregion
    }
}
