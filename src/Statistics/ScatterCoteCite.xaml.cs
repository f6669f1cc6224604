/*
 * Draws a bubble chart of odds against citations for the first 3, 4 or 5 finishers over a chosen
 * month or year. The constructor fills five years and preselects the current month and year.
 * Changing either list only clears the chart. Drawing happens from the radio buttons, the launch
 * click or the period toggle, each calling StatScatter with the shared m_ari and basculePeriode.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Statistics.basis;

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour ScatterCoteCite.xaml
    /// </summary>
    public partial class ScatterCoteCite : Window
    {
        /// <summary>
        /// Finisher count passed to the query, 3 by default; Stat_Click sets it to 3, 4 or 5 and
        /// leaves it unchanged for any other tag.
        /// </summary>
        private byte m_ari = 3;
        // si = Y alors statistique par année
        // si = M alors statitique par mois
        private char basculePeriode = 'M';
        public ScatterCoteCite()
        {
            InitializeComponent();
            FillYear();
            // Month index is zero-based and StatScatter's callers add one back, so index 0 is
            // month 1.
            lstMois.SelectedIndex = DateTime.Now.Month - 1;
            // Index 0 is the current year because FillYear adds it first.
            lstYear.SelectedIndex = 0;
        }
        private void FillYear()
        {
            // Five years, newest first, from the current year down to four years back.
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }
        /// <summary>
        /// Clears the previous period's bubbles; StatScatter draws them again.
        /// </summary>
        private void RefreshStat()
        {
            ((BubbleSeries)mcChart.Series[0]).ItemsSource = null;
            // The chart stays empty until one of the drawing handlers runs.
            lblError.Content = "";
        }
        /// <summary>
        /// Odds against citations of the first m_ari finishers of the month, or of the year in the
        /// year view.
        /// </summary>
        private void StatScatter(string mois, string year)
        {
            // In the year view the month is sent as 0 instead of the selection: with the third
            // month selected, 'M' sends 3 and 'Y' sends 0.
            List<BubblePlot> cotesCites = DataCourse.GetCotesWithCitesTQK(m_ari, basculePeriode == 'Y' ? 0 : Convert.ToInt32(mois), Convert.ToInt32(year));
            ((BubbleSeries)mcChart.Series[0]).ItemsSource = cotesCites;
            // An empty result leaves no bubbles, so the label tells the user why.
            lblError.Content = cotesCites.Count == 0 ? "Aucune statistiques sur cette période !" : "";
        }
        private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new month only clears the chart; nothing is drawn until a drawing handler runs.
            RefreshStat();
        }
        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshStat();
        }
        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            // The tag picks the count: T gives 3, Q gives 4, K gives 5.
            String m_sens = ((RadioButton)sender).Tag.ToString();
            if (m_sens == "T")
            {
                m_ari = 3;
            }
            if (m_sens == "Q")
            {
                m_ari = 4;
            }
            if (m_sens == "K")
            {
                m_ari = 5;
            }
            StatScatter((lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
        }
        private void LancerStat_Click(object sender, MouseButtonEventArgs e)
        {
            // Draws only when both a year and a month are selected.
            if (lstYear.SelectedValue != null && lstMois.SelectedIndex != -1)
            {
                StatScatter((lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
            }
        }
        private void VisuYearBarre_Click(object sender, MouseButtonEventArgs e)
        {
            // Each click switches between the month and year views.
            if (basculePeriode == 'M')
            {
                lblPeriode.Content = " Voir sur le mois :";
                basculePeriode = 'Y';
                // The month list is hidden in the year view because the month is not used there.
                lblMois.Visibility = Visibility.Hidden;
                lstMois.Visibility = Visibility.Hidden;
            }
            else
            {
                lblPeriode.Content = " Voir sur l'année :";
                basculePeriode = 'M';
                lblMois.Visibility = Visibility.Visible;
                lstMois.Visibility = Visibility.Visible;
            }
            RefreshStat();
            // Redraws at once so the chart matches the new view.
            StatScatter((lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
        }
        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BigService.OpenHtml(sender);
        }
        private void bs()
        {
            Pbar.Value++;
        }
    }
}
