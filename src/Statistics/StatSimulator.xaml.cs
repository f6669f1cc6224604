/*
 * Shows statistics for one bet type, either for a month or for a whole year. A column chart is
 * filled from StatsProvider, and a row of labels below it shows the race total and five counts.
 * The constructor stores the game, month and year, fills the header labels, ticks the matching
 * radio button and loads the month view. Each click toggles basculePeriode and reloads both the
 * chart and the counts for the other period.
 */
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;


namespace EVVOTIX.Statistics
{
    public partial class StatSimulator : Window
    {
        /// <summary>
        /// Set once in the constructor and passed to every StatsProvider query.
        /// </summary>
        private Jeu m_jeu;
        private string m_mois;
        private string m_moisLetter;
        private string m_year;
        /// <summary>
        /// Holds the result of the last count query and is replaced on every call to
        /// AfficheStatSortie.
        /// </summary>
        private Stat m_tranches;
        /// <summary>
        /// 'M' means the month view is shown and 'Y' the year view; it starts at 'M' because the
        /// constructor loads the month.
        /// </summary>
        private char basculePeriode = 'M';

        // CONSTRUCTEUR__________________________________________________________________
        public StatSimulator(Jeu p_jeu, string p_mois, string p_year)
        {
            InitializeComponent();
            this.m_mois = p_mois;
            // année 4c
            this.m_year = p_year;

            this.m_jeu = p_jeu;

            // Numéro du mois sous forme de Lettre M / A / M ...
            this.m_moisLetter = BigService.GetStringMonth(this.m_mois);
            // The year view overwrites this label with "Année", and the click handler later
            // restores it from m_moisLetter.
            this.lblMois.Content = this.m_moisLetter;

            // Affichera l'année en cours
            this.lblYear.Content = this.m_year;

            // Coche le bon jeu
            if (this.m_jeu == Jeu.TIERCE)
                this.rdT.IsChecked = true;

            // If m_jeu matches none of the three checks, no radio button is ticked.
            if (this.m_jeu == Jeu.QUARTE)
                this.rdQ.IsChecked = true;

            if (this.m_jeu == Jeu.QUINTE)
                this.rdK.IsChecked = true;

            // The first view is the month, which matches the initial 'M' in basculePeriode.
            LoadBarChartDataMonth();
        }

        // --------------------------------------------------------------------

        /// <summary>
        /// Méthode de stat
        /// </summary>
        private void VisuYearBarre_Click(object sender, MouseButtonEventArgs e)
        {

            // Stat sur l'année ou le mois
            if (this.basculePeriode == 'M')
            {
                // lblPeriode names the view the next click switches to, not the one now on screen.
                this.lblPeriode.Content = " Voir sur le mois :";
                this.basculePeriode = 'Y';
                this.lblMois.Content = "Année";
                LoadBarChartDataYear();
            }
            else
            {
                this.lblPeriode.Content = " Voir sur l'année :";
                this.basculePeriode = 'M';
                this.lblMois.Content = this.m_moisLetter;
                LoadBarChartDataMonth();
            }
        }
        /// <summary>
        /// Part des courses du mois dans chaque tranche, puis les comptes du bas
        /// </summary>
        private void LoadBarChartDataMonth()
        {
            ((ColumnSeries)this.simulChart.Series[0]).ItemsSource = StatsProvider.GetStatSimulatorBarre(this.m_jeu, this.m_mois, this.m_year);
            // AfficheStatSortie compares this string with "MONTH", and any other value takes the
            // year query.
            this.AfficheStatSortie(this.m_jeu, "MONTH");
        }

        /// <summary>
        /// Uses the year overloads, so m_mois plays no part in either query.
        /// </summary>
        private void LoadBarChartDataYear()
        {
            ((ColumnSeries)this.simulChart.Series[0]).ItemsSource = StatsProvider.GetStatSimulatorBarre(this.m_jeu, this.m_year);
            this.AfficheStatSortie(this.m_jeu, "YEAR");
        }

        /// <summary>
        /// Affichage des infos pour le bas de stat
        /// </summary>
        private void AfficheStatSortie(Jeu p_jeu, string p_periode)
        {
            // RaZ
            this.ResetGrilleStat();

            // Any exception, such as a null result or fewer than five Stats entries, replaces the
            // total with "Erreur data". Counts already written before the failure stay visible.
            try
            {
                // Va chercher les infos en BDD
                if (p_periode == "MONTH")
                    this.m_tranches = StatsProvider.GetStatSortieSimuls(this.m_jeu, this.m_mois, this.m_year);
                else
                    this.m_tranches = StatsProvider.GetStatSortieSimuls(this.m_jeu, this.m_year);

                this.lblTotRace.Content = this.m_tranches.TotCourse.ToString() + " courses";
                int tot = this.m_tranches.TotCourse;

                // Lis les résultats
                this.lbl90.Content = this.m_tranches.Stats[0].ToString() + " fois";
                // Stats is read by position: entries 0 to 4 go in order to lbl90, lbl75, lbl55,
                // lbl20 and lbl03.
                this.lbl75.Content = this.m_tranches.Stats[1].ToString() + " fois";
                this.lbl55.Content = this.m_tranches.Stats[2].ToString() + " fois";
                this.lbl20.Content = this.m_tranches.Stats[3].ToString() + " fois";
                this.lbl03.Content = this.m_tranches.Stats[4].ToString() + " fois";
            }
            catch (NullReferenceException) { this.lblTotRace.Content = "Erreur data"; }
            catch (Exception) { this.lblTotRace.Content = "Erreur data"; }
        }

        // Vide la grille bas page
        private void ResetGrilleStat()
        {
            // Called before each query so a failed load never shows counts left over from the
            // other period.
            this.lbl90.Content = "";
            this.lbl75.Content = "";
            this.lbl55.Content = "";
            this.lbl20.Content = "";
            this.lbl03.Content = "";
            this.lblTotRace.Content = "";
        }
    }
}
