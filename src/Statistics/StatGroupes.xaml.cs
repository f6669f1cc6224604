/*
 * Shows, for one game, how races spread over seven groups during a month or a year: a column chart
 * of the shares and a row of counts under it. The constructor stores game, month and year, checks
 * the matching game radio button and loads the month view. VisuYearBarre_Click flips
 * basculePeriode between 'M' and 'Y' and reloads both the chart and the counts for the other
 * period. The month name is computed once and put back when returning to the month view.
 */
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model;
using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade.Combinaison;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls.DataVisualization.Charting;

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour StatGroupes.xaml
    /// </summary>
    public partial class StatGroupes : Window
    {
        char basculePeriode = 'M';

        Jeu m_jeu;
        string m_mois;
        string m_moisLetter;
        string m_year;
        OUTSIDER.BusinessFacade.Course.Stat m_groupes;

        public StatGroupes(Jeu p_jeu, string p_mois, string p_year)
        {
            InitializeComponent();

            m_mois = p_mois;
            m_year = p_year;
            m_jeu = p_jeu;
            m_moisLetter = BigService.GetStringMonth(m_mois);

            lblMois.Content = m_moisLetter;
            lblYear.Content = m_year;

            // Only three games have a button, so for any other game none is checked.
            if (m_jeu == Jeu.TIERCE) rdT.IsChecked = true;
            if (m_jeu == Jeu.QUARTE) rdQ.IsChecked = true;
            if (m_jeu == Jeu.QUINTE) rdK.IsChecked = true;

            LoadBarChartDataMonth();
        }


        //============================ VOIR  
        private void VisuYearBarre_Click(object sender, MouseButtonEventArgs e)
        {
            // lblPeriode names the period a further click would switch to, not the one on screen.
            if (basculePeriode == 'M')
            {
                lblPeriode.Content = " Voir sur le mois :";
                basculePeriode = 'Y';
                lblMois.Content = "Année";
                LoadBarChartDataYear();

            }
            else
            {
                lblPeriode.Content = " Voir sur l'année :";
                basculePeriode = 'M';
                lblMois.Content = m_moisLetter;
                LoadBarChartDataMonth();
            }
        }



        /// <summary>
        /// Share of the month's races in each group, then the counts below the chart.
        /// </summary>
        private void LoadBarChartDataMonth()
        {
            ((ColumnSeries)groupesChart.Series[0]).ItemsSource = StatsProvider.GetStatGroupesBarre(m_jeu, m_mois, m_year);
            AfficheStatSortie(m_jeu, "MONTH");
        }

        private void LoadBarChartDataYear()
        {
            ((ColumnSeries)groupesChart.Series[0]).ItemsSource = StatsProvider.GetStatGroupesBarre(m_jeu, m_year);
            AfficheStatSortie(m_jeu, "YEAR");
        }

        private void AfficheStatSortie(Jeu p_jeu, string p_periode)
        {
            // Labels are cleared first, so a failed load leaves them blank and only the total
            // shows an error.
            ResetGrilleStat();
            try
            {


                if (p_periode == "MONTH")
                {
                    m_groupes = StatsProvider.GetStatSortieGroupes(m_jeu, m_mois, m_year);
                }
                else
                {
                    m_groupes = StatsProvider.GetStatSortieGroupes(m_jeu, m_year);
                }
                lblTotRace.Content = m_groupes.TotCourse.ToString() + " courses";
                // Stats is read at indexes 0 to 6; a shorter array throws after the earlier labels
                // are filled, and the catch then overwrites only the total.
                lblG1.Content = m_groupes.Stats[0].ToString() + " fois";
                lblG2.Content = m_groupes.Stats[1].ToString() + " fois";
                lblG3.Content = m_groupes.Stats[2].ToString() + " fois";
                lblG4.Content = m_groupes.Stats[3].ToString() + " fois";
                lblG5.Content = m_groupes.Stats[4].ToString() + " fois";
                lblG6.Content = m_groupes.Stats[5].ToString() + " fois";
                lblG7.Content = m_groupes.Stats[6].ToString() + " fois";
            }
            catch (NullReferenceException)
            {
                lblTotRace.Content = "Erreur data";
            }
            catch (Exception)
            {
                lblTotRace.Content = "Erreur data";
            }

        }

        private void ResetGrilleStat()
        {
            lblG1.Content = "";
            lblG2.Content = "";
            lblG3.Content = "";
            lblG4.Content = "";
            lblG5.Content = "";
            lblG6.Content = "";
            lblG7.Content = "";

            lblTotRace.Content = "";
        }
    }
}
