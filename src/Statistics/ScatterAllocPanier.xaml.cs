/*
 * Bubble chart of allocations, loaded by DataCourse.GetAllocationsWithPanierTQK for a game size, a
 * month and a year. Changing the month, the year or the T/Q/K radio button first resets the zoom
 * controls. When both a month and a year are selected, it then reloads the data through
 * StatScatterTQK. ActualiseAxeY sizes the chart height and the Y axis from a maximum value and the
 * list's minimum. The zoom list lets the user lower that maximum and reports how many bubbles then
 * fall above it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using EVVOTIX.Statistics.basis;
using EVVOTIX.BLL.CommonServices;
using System;
using System.Windows.Input;

namespace EVVOTIX.Statistics
{
    public partial class ScatterAllocPanier : Window
    {
        /// <summary>
        /// Game size sent to the query: 3, 4 or 5 for the T, Q or K radio buttons, with 3 as the
        /// default.
        /// </summary>
        byte m_ari = 3;
        /// <summary>
        /// Largest Value of the loaded allocations; only StatScatterTQK writes this field.
        /// </summary>
        double maxvalue;
        List<BubblePlot> m_allocations;
        public ScatterAllocPanier()
        {
            InitializeComponent();
            lstYear.SelectedIndex = 0;
            FillYear();
        }
        /// <summary>
        /// Detaches the old data, runs the query with m_ari and the month and year parsed to
        /// integers, fits the axis to the largest value, rebinds the series and scrolls the view
        /// down.
        /// </summary>
        public void StatScatterTQK(byte p_ari, string p_mois, string p_year)
        {
            m_allocations = new List<BubblePlot>();
            ((BubbleSeries)mcChart.Series[0]).ItemsSource = null;
            m_allocations = DataCourse.GetAllocationsWithPanierTQK(m_ari, Convert.ToInt32(p_mois.ToString()), Convert.ToInt32(p_year.ToString()));
            // With an empty result, the axis keeps its previous range and height.
            if (m_allocations.Count > 0)
            {
                maxvalue = m_allocations.OrderByDescending(item => item.Value).First().Value;
                ActualiseAxeY(maxvalue);
            }
            ((BubbleSeries)mcChart.Series[0]).ItemsSource = m_allocations;
            // The ScrollViewer clamps Double.MaxValue to its largest offset, which puts the view
            // at the bottom.
            scroly.ScrollToVerticalOffset(Double.MaxValue);
        }

        void FillYear()
        {
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }


        void ActualiseAxeY(double p_maxvalue)
        {
            // Math.Ceiling(630 / 100000) is Math.Ceiling(0.0063) = 1, so the height is p_maxvalue
            // / 100; a maximum of 25000 gives a height of 250.
            mcChart.Height = Math.Ceiling(Convert.ToDouble(630) / Convert.ToDouble(100000)) * p_maxvalue / 100;
            AxeYY.Maximum = p_maxvalue;
            // The minimum always comes from the full loaded list, also while zoomed.
            double min = m_allocations.OrderBy(item => item.Value).First().Value;
            AxeYY.Minimum = min;
        }

        private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            decocheZoom();
            // SelectedIndex is zero-based, so adding 1 gives the month number; index 0 is sent as
            // "1".
            if (lstYear.SelectedValue != null && lstMois.SelectedIndex != -1)
            {
                StatScatterTQK(m_ari, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
            }
        }

        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            decocheZoom();
            if (lstYear.SelectedValue != null && lstMois.SelectedIndex != -1)
            {
                StatScatterTQK(m_ari, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
            }
        }

        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            string tag = ((RadioButton)sender).Tag.ToString();
            // Any other tag leaves m_ari at its previous value.
            if (tag == "T") m_ari = 3;
            if (tag == "Q") m_ari = 4;
            if (tag == "K") m_ari = 5;
            decocheZoom();
            if (lstYear.SelectedValue != null && lstMois.SelectedIndex != -1)
            {
                StatScatterTQK(m_ari, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
            }
        }

        private void chkZoom_ZoomPrincipal(object sender, RoutedEventArgs e)
        {
            if (chkZoom.IsChecked == true)
            {
                if (m_allocations != null && m_allocations.Count > 0)
                {
                    lstMaxZoomPrix.Visibility = Visibility.Visible;
                    lblZoom.Visibility = Visibility.Visible;
                    // Cleared so that picking any entry, even the earlier one, raises
                    // lstZoom_SelectionChanged.
                    lstMaxZoomPrix.SelectedIndex = -1;
                }
            }
            else
            {
                if (m_allocations != null && m_allocations.Count > 0)
                {
                    decocheZoom();
                    // This local copy shadows the field, so the field maxvalue keeps its value.
                    double maxvalue = m_allocations.OrderByDescending(item => item.Value).First().Value;
                    ActualiseAxeY(maxvalue);
                }
            }

        }

        private void decocheZoom()
        {
            chkZoom.IsChecked = false;
            lstMaxZoomPrix.Visibility = Visibility.Hidden;
            lblZoom.Visibility = Visibility.Hidden;
            lblHorsChamp.Content = "";
            lblHorsChamp.Visibility = Visibility.Hidden;
        }

        private void lstZoom_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstMaxZoomPrix.SelectedValue != null)
            {
                double maxvalue;
                // The cap is the number that BigService.RecupOnlyIntInString reads from the
                // selected entry's text.
                maxvalue = BigService.RecupOnlyIntInString(lstMaxZoomPrix.SelectedValue.ToString());

                ActualiseAxeY(maxvalue);
                // Counts the values above the cap by walking down from the largest. For example,
                // values 900, 700 and 300 with a cap of 500 give n = 2 and "(2 bulles hors
                // champ)". The singular text appears only when n is 0 or 1.
                int n = m_allocations.OrderByDescending(item => item.Value).TakeWhile(p => p.Value > maxvalue).Count();
                lblHorsChamp.Visibility = Visibility.Visible;
                lblHorsChamp.Content = "(" + n.ToString() + (n > 1 ? " bulles hors champ)" : " bulle hors champ)");
            }
        }

        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // BigService.OpenHtml is given the clicked element itself.
            BigService.OpenHtml(sender);
        }



    }


}
