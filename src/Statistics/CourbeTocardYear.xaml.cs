/*
 * Window that shows, for one year, one of five pairs of date/value series on a chart with two line
 * series. The rank is first given to the constructor and then changed through radio buttons. Each
 * time the rank changes, the label text is rebuilt and AddChart rebinds both series to the lists
 * of that rank, so no points are copied. The fields m_jeu and m_tqk are stored from the
 * constructor only.
 */
using System;
using System.Collections.Generic;
using OUTSIDER.BusinessFacade.Combinaison;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;

namespace EVVOTIX.Statistics
{
    public partial class CourbeTocardYear : Window
    {
        /// <summary>
        /// Five dated citation series and, below them, five dated arrival series, indexed together
        /// by rank 0–4; the constructor swaps in the caller's list references.
        /// </summary>
        List<System.Collections.Generic.KeyValuePair<DateTime, double>> m_toctoc1 = new List<System.Collections.Generic.KeyValuePair<DateTime, double>>();
        List<System.Collections.Generic.KeyValuePair<DateTime, double>> m_toctoc2 = new List<System.Collections.Generic.KeyValuePair<DateTime, double>>();
        List<System.Collections.Generic.KeyValuePair<DateTime, double>> m_toctoc3 = new List<System.Collections.Generic.KeyValuePair<DateTime, double>>();
        List<System.Collections.Generic.KeyValuePair<DateTime, double>> m_toctoc4 = new List<System.Collections.Generic.KeyValuePair<DateTime, double>>();
        List<System.Collections.Generic.KeyValuePair<DateTime, double>> m_toctoc5 = new List<System.Collections.Generic.KeyValuePair<DateTime, double>>();
        List<System.Collections.Generic.KeyValuePair<DateTime, double>> m_toc1Arriv = new List<System.Collections.Generic.KeyValuePair<DateTime, double>>();
        List<System.Collections.Generic.KeyValuePair<DateTime, double>> m_toc2Arriv = new List<System.Collections.Generic.KeyValuePair<DateTime, double>>();
        List<System.Collections.Generic.KeyValuePair<DateTime, double>> m_toc3Arriv = new List<System.Collections.Generic.KeyValuePair<DateTime, double>>();
        List<System.Collections.Generic.KeyValuePair<DateTime, double>> m_toc4Arriv = new List<System.Collections.Generic.KeyValuePair<DateTime, double>>();
        List<System.Collections.Generic.KeyValuePair<DateTime, double>> m_toc5Arriv = new List<System.Collections.Generic.KeyValuePair<DateTime, double>>();
        string m_year;
        Jeu m_jeu;
        byte m_rang;
        string m_tqk;
    public CourbeTocardYear(Jeu p_jeu, string p_year, byte p_rang, string TQK, List<System.Collections.Generic.KeyValuePair<DateTime, double>> datatoc1, List<System.Collections.Generic.KeyValuePair<DateTime, double>> datatoc2, List<System.Collections.Generic.KeyValuePair<DateTime, double>> datatoc3, List<System.Collections.Generic.KeyValuePair<DateTime, double>> datatoc4, List<System.Collections.Generic.KeyValuePair<DateTime, double>> datatoc5, List<System.Collections.Generic.KeyValuePair<DateTime, double>> dataArr1, List<System.Collections.Generic.KeyValuePair<DateTime, double>> dataArr2, List<System.Collections.Generic.KeyValuePair<DateTime, double>> dataArr3, List<System.Collections.Generic.KeyValuePair<DateTime, double>> dataArr4, List<System.Collections.Generic.KeyValuePair<DateTime, double>> dataArr5)
        {
            this.InitializeComponent();
            m_year = p_year;
            m_jeu = p_jeu;
            m_rang = p_rang;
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

            // The label shows the rank as one-based, so m_rang 0 reads as the 1° tocard, followed
            // by the year text m_year.
            lblCritere.Content = "Perfs citations du " + (m_rang + 1).ToString() + "° tocard... sur " + m_year;
            AddChart();
        }

        private void RadioButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same parsing as the constructor's rank: the Tag text must convert to a byte, and the
            // label and chart are refreshed right after.
            m_rang = Convert.ToByte(((System.Windows.Controls.RadioButton)sender).Tag.ToString());
            lblCritere.Content = "Perfs citations du " + (m_rang + 1).ToString() + "° tocard... sur " + m_year;
            AddChart();
        }

        /// <summary>
        /// Draws, race by race, the citations and the arrivals of the tocard of rank m_rang.
        /// </summary>
        void AddChart()
        {
            // The arrays are rebuilt from the current fields on each call. m_rang must be 0–4,
            // since any other value indexes past these five-element arrays and throws
            // IndexOutOfRangeException. Series[0] of the chart takes the citations and Series[1]
            // the arrivals.
            List<System.Collections.Generic.KeyValuePair<DateTime, double>>[] toctocs = { m_toctoc1, m_toctoc2, m_toctoc3, m_toctoc4, m_toctoc5 };
            List<System.Collections.Generic.KeyValuePair<DateTime, double>>[] tocsArriv = { m_toc1Arriv, m_toc2Arriv, m_toc3Arriv, m_toc4Arriv, m_toc5Arriv };
            ((LineSeries)tocardChart.Series[0]).ItemsSource = toctocs[m_rang];
            ((LineSeries)tocardChart.Series[1]).ItemsSource = tocsArriv[m_rang];
        }
    }
}
