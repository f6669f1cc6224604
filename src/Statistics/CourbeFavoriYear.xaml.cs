/*
 * Shows, over a year, the citations and arrivals of one favourite rank as two line series of a
 * chart, each point a date with a value. The constructor stores four citation lists and four
 * arrival lists, one pair per rank, plus the starting rank, then draws the chart. The radio
 * buttons change the rank, update the caption and redraw. Redrawing only rebinds the two series to
 * the lists of the current rank, so the chart reads the caller's list objects.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using OUTSIDER.BusinessFacade.Combinaison;
using System.Windows.Controls.DataVisualization.Charting;

namespace EVVOTIX.Statistics
{
    public partial class CourbeFavoriYear : Window
    {
        private string m_year;
        private Jeu m_jeu;
        /// <summary>
        /// Rank 0 to 3 indexing the four list pairs; any other value makes AddChart throw
        /// IndexOutOfRangeException.
        /// </summary>
        private byte m_rang;
        private string m_tqk;
        private List<KeyValuePair<DateTime, double>> m_favfav1 = new List<KeyValuePair<DateTime, double>>();
        private List<KeyValuePair<DateTime, double>> m_favfav2 = new List<KeyValuePair<DateTime, double>>();
        private List<KeyValuePair<DateTime, double>> m_favfav3 = new List<KeyValuePair<DateTime, double>>();
        private List<KeyValuePair<DateTime, double>> m_favfav4 = new List<KeyValuePair<DateTime, double>>();

        private List<KeyValuePair<DateTime, double>> m_fav1Arriv = new List<KeyValuePair<DateTime, double>>();
        private List<KeyValuePair<DateTime, double>> m_fav2Arriv = new List<KeyValuePair<DateTime, double>>();
        private List<KeyValuePair<DateTime, double>> m_fav3Arriv = new List<KeyValuePair<DateTime, double>>();
        private List<KeyValuePair<DateTime, double>> m_fav4Arriv = new List<KeyValuePair<DateTime, double>>();
        public CourbeFavoriYear(Jeu p_jeu, string p_year, byte p_rang, string TQK, List<KeyValuePair<DateTime, double>> datafav1, List<KeyValuePair<DateTime, double>> datafav2, List<KeyValuePair<DateTime, double>> datafav3, List<KeyValuePair<DateTime, double>> datafav4
                                , List<KeyValuePair<DateTime, double>> dataArr1
                                , List<KeyValuePair<DateTime, double>> dataArr2
                                , List<KeyValuePair<DateTime, double>> dataArr3
                                , List<KeyValuePair<DateTime, double>> dataArr4)
        {
            // Runs first so lblCritere and tocardChart exist before the caption and chart are set.
            InitializeComponent();

            m_year = p_year;
            m_jeu = p_jeu;
            m_rang = p_rang;
            m_tqk = TQK;
            m_favfav1 = datafav1;
            m_favfav2 = datafav2;
            m_favfav3 = datafav3;
            m_favfav4 = datafav4;

            m_fav1Arriv = dataArr1;
            m_fav2Arriv = dataArr2;
            m_fav3Arriv = dataArr3;
            m_fav4Arriv = dataArr4;

            // The caption counts ranks from 1: m_rang 2 reads as the 3° favori of m_year.
            lblCritere.Content = "Perfs citations du " + (m_rang + 1).ToString() + "° favori... sur " + m_year;
            AddChart();

        }

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Tag text parsed as the new rank; the caption and chart are rebuilt from it.
            m_rang = Convert.ToByte(((System.Windows.Controls.RadioButton)sender).Tag.ToString());
            lblCritere.Content = "Perfs citations du " + (m_rang + 1).ToString() + "° favori... sur " + m_year;
            AddChart();
        }

        /// <summary>
        /// Draws, race by race, the citations and the arrivals of the favourite of rank m_rang.
        /// </summary>
        private void AddChart()
        {
            // The arrays line up the four ranks so m_rang picks one citation list for series 0 and
            // its matching arrival list for series 1.
            List<KeyValuePair<DateTime, double>>[] favfavs = { m_favfav1, m_favfav2, m_favfav3, m_favfav4 };
            List<KeyValuePair<DateTime, double>>[] favsArriv = { m_fav1Arriv, m_fav2Arriv, m_fav3Arriv, m_fav4Arriv };
            ((LineSeries)tocardChart.Series[0]).ItemsSource = favfavs[m_rang];
            ((LineSeries)tocardChart.Series[1]).ItemsSource = favsArriv[m_rang];
        }
    }
}
