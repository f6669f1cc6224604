/*
 * Builds a column chart of how often each of 15 tipsters fully hit the chosen bet over a month or
 * a year, plus a hit count for each of them. Loop_Click and VisuYearBarre_Click pick the period
 * and call LoadBarChartDataMonth or LoadBarChartDataYear. These call the matching
 * GetPerfsOnePronostiqueurOf method once per tipster, numbered 1 to 15. Each call fills tabTouche,
 * m_tot and myListbarre. The chart is then bound to myListbarre and AfficheStatSortie writes the
 * labels. The period flag, year and pick window are fields shared by every handler, so a redraw
 * always uses their current values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Windows.Controls.DataVisualization.Charting;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using EVVOTIX.BLL.Statistiques;
using OUTSIDER.BusinessFacade.Combinaison;

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour StatPress.xaml
    /// </summary>
    public partial class StatPress : Window
    {
        /// <summary>
        /// Full-hit race count per tipster, where index 0 holds tipster 1 and index 14 holds
        /// tipster 15; it is filled by the GetPerfs methods and read by AfficheStatSortie.
        /// </summary>
        readonly Double[] tabTouche = new Double[15];
        private Jeu m_jeu;
        private String m_mois;
        private String m_moisLetter;
        private String m_year;
        /// <summary>
        /// Number of races in the last computed period. Every tipster is scored over the same rows,
        /// so the value left by the final tipster is the period's race count.
        /// </summary>
        private double m_tot;
        /// <summary>
        /// How many of each tipster's picks are compared with the arrival, from 4 to 8;
        /// lstNbrProno_SelectionChanged sets it as the selected index plus 4.
        /// </summary>
        private int m_fenetreProno = 8;
        /// <summary>
        /// 'M' draws the month chart and any other value draws the year chart; VisuYearBarre_Click
        /// switches between 'M' and 'Y'.
        /// </summary>
        private char basculePeriode = 'M';
        /// <summary>
        /// Chart rows of tipster label and hit percentage. Each load starts a new list, so bars
        /// from an earlier period do not stay on the chart.
        /// </summary>
        List<KeyValuePair<string, double>> myListbarre = new List<KeyValuePair<string, double>>();


        public StatPress(Jeu p_jeu, string p_mois, string p_year, int p_yearInd)
        {
            InitializeComponent();
            this.m_mois = p_mois;
            lstYear.SelectedIndex = p_yearInd;
            this.m_year = p_year;
            this.m_jeu = p_jeu;
            // Adds the current year and the four years before it, newest first, so list index 0 is
            // the current year.
            this.FillYear();

            // Turns the numeric month into the name shown in lblMois; the name is kept so
            // VisuYearBarre_Click can restore it when going back from the year view.
            this.m_moisLetter = BigService.GetStringMonth(this.m_mois);
            lblMois.Content = m_moisLetter;
            lblYear.Content = this.m_year;
            this.lstYear.SelectedItem = this.m_year;

            // Only TIERCE, QUARTE and QUINTE have a matching radio button; any other game leaves
            // all three unchecked.
            if (m_jeu == Jeu.TIERCE)
            { this.rdT.IsChecked = true; }

            if (m_jeu == Jeu.QUARTE)
            { this.rdQ.IsChecked = true; }

            if (m_jeu == Jeu.QUINTE)
            { this.rdK.IsChecked = true; }

            lstNbrProno.SelectedIndex = 4;
        }

        private void FillYear()
        {
            this.lstYear.Items.Add(DateTime.Now.Year);
            this.lstYear.Items.Add(DateTime.Now.Year - 1);
            this.lstYear.Items.Add(DateTime.Now.Year - 2);
            this.lstYear.Items.Add(DateTime.Now.Year - 3);
            this.lstYear.Items.Add(DateTime.Now.Year - 4);
        }

        /// <summary>
        /// AfficheStat:allow to show statistic on the sheet
        /// </summary>
        private void AfficheStatSortie()
        {
            this.ResetGrilleStat();

            // With no races in the period, the labels stay empty after the reset above.
            if (m_tot > 0)
            {
                // Picks the singular or plural word for the race total, for example 1 course or 12
                // courses.
                lblTotRace.Content = (m_tot > 1 ? m_tot.ToString() + " courses" : m_tot.ToString() + " course");
                this.lblP1.Content = (tabTouche[0].ToString() + " fois");
                this.lblP2.Content = (tabTouche[1].ToString() + " fois");
                this.lblP3.Content = (tabTouche[2].ToString() + " fois");
                this.lblP4.Content = (tabTouche[3].ToString() + " fois");
                this.lblP5.Content = (tabTouche[4].ToString() + " fois");
                this.lblP6.Content = (tabTouche[5].ToString() + " fois");
                this.lblP7.Content = (tabTouche[6].ToString() + " fois");
                this.lblP8.Content = (tabTouche[7].ToString() + " fois");
                this.lblP9.Content = (tabTouche[8].ToString() + " fois");
                this.lblP10.Content = (tabTouche[9].ToString() + " fois");
                this.lblP11.Content = (tabTouche[10].ToString() + " fois");
                this.lblP12.Content = (tabTouche[11].ToString() + " fois");
                this.lblP13.Content = (tabTouche[12].ToString() + " fois");
                this.lblP14.Content = (tabTouche[13].ToString() + " fois");
                this.lblP15.Content = (tabTouche[14].ToString() + " fois");
            }
        }

        /// <summary>
        /// ResetGrilleStat:allow to reset statistic sheet sortie
        /// </summary>
        private void ResetGrilleStat()
        {
            // Clears all fifteen hit labels and the race total so that values from the previous
            // period do not remain.
            this.lblP1.Content = "";
            this.lblP2.Content = "";
            this.lblP3.Content = "";
            this.lblP4.Content = "";
            this.lblP5.Content = "";
            this.lblP6.Content = "";
            this.lblP7.Content = "";
            this.lblP8.Content = "";
            this.lblP9.Content = "";
            this.lblP10.Content = "";
            this.lblP11.Content = "";
            this.lblP12.Content = "";
            this.lblP13.Content = "";
            this.lblP14.Content = "";
            this.lblP15.Content = "";
            this.lblTotRace.Content = "";
        }

        /// <summary>
        /// GetPerfsOnePronostiqueurOfMonths: allow to get performances of one pronostiqueur
        /// for all months races
        /// </summary>
        private void GetPerfsOnePronostiqueurOfMonths(Jeu p_jeu, byte p_pronostiqueur, string p_mois, string p_year)
        {
            // The race count for the month sets how many rows are read, starting at row 1, so the
            // array returned below must have at least that many rows plus one.
            int m_nbr_course = CoursesProvider.GetNbrCourseInMonth(Convert.ToInt32(p_mois), Convert.ToInt32(p_year));
            string[,] myPronos;
            string[] chx = new string[8];
            string[] result = new string[5];
            int nbTrouve = 0;
            double tot_courses = 0;
            double totFound = 0;
            string tabRes = "";
            List<int> myListNBR = new List<int>();

            myPronos = DataCourse.Data_GetMonthPronosOfOnePress(Convert.ToInt32(p_year), Convert.ToInt32(p_mois), p_pronostiqueur);
            
            // Reads rows 1 to m_nbr_course of myPronos. Each row must have at least 10
            // columns: 0 to 7 hold the picks and 9 holds the result.
            for (int i = 1; i <= m_nbr_course; i++)
            {
                // Copies only the first m_fenetreProno picks. With a window of 5, columns 0 to 4
                // are compared and columns 5 to 7 are ignored. A value outside 4 to 8 leaves chx
                // as it was.
                switch (m_fenetreProno)
                {
                    case 8:
                        chx = new string[8] { myPronos[i, 0], myPronos[i, 1], myPronos[i, 2], myPronos[i, 3], myPronos[i, 4], myPronos[i, 5], myPronos[i, 6], myPronos[i, 7] };
                        break;
                    case 7:
                        chx = new string[7] { myPronos[i, 0], myPronos[i, 1], myPronos[i, 2], myPronos[i, 3], myPronos[i, 4], myPronos[i, 5], myPronos[i, 6] };
                        break;
                    case 6:
                        chx = new string[6] { myPronos[i, 0], myPronos[i, 1], myPronos[i, 2], myPronos[i, 3], myPronos[i, 4], myPronos[i, 5] };
                        break;
                    case 5:
                        chx = new string[5] { myPronos[i, 0], myPronos[i, 1], myPronos[i, 2], myPronos[i, 3], myPronos[i, 4] };
                        break;
                    case 4:
                        chx = new string[4] { myPronos[i, 0], myPronos[i, 1], myPronos[i, 2], myPronos[i, 3] };
                        break;
                }

                // Column 9 holds the arrival as space-separated text. A race without its arrival
                // is compared with five nulls, so it counts in the total but never as a hit.
                tabRes = (myPronos[i, 9] == null ? "" : myPronos[i, 9].ToString().TrimStart().TrimEnd());
                result = (tabRes != "" ? tabRes.Split(' ') : new string[5]);

                // The provider returns how many of the picked horses it finds in the arrival for
                // this game and window, and the result is kept for every race.
                nbTrouve = StatisticProvider.CombienChevauxTrouverForOneProno(p_jeu, chx, result, m_fenetreProno);
                myListNBR.Add(nbTrouve);
            }

            // The list gets one entry per row read, so the total equals the month's race count.
            tot_courses = myListNBR.Count();
            this.m_tot = tot_courses;
            totFound = 0;
            // A race counts as a hit only when the number found equals the bet size: 3 for TIERCE,
            // 4 for QUARTE, 5 for QUINTE. Any other count, higher or lower, does not count.
            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    totFound = myListNBR.Count(p => p == 3);
                    break;

                case Jeu.QUARTE:
                    totFound = myListNBR.Count(p => p == 4);
                    break;

                case Jeu.QUINTE:
                    totFound = myListNBR.Count(p => p == 5);
                    break;

                // AUTRES uses the same threshold as TIERCE, which is 3 horses found.
                case Jeu.AUTRES:
                    totFound = myListNBR.Count(p => p == 3);
                    break;
            }
            // Tipster numbers start at 1 and the array starts at 0, so tipster 15 is stored at
            // index 14.
            this.tabTouche[p_pronostiqueur - 1] = totFound;

            // The bar height is the hit rate in percent, rounded to two decimals by formatting and
            // parsing back. For example, 3 hits out of 20 races gives 0.15 times 100, which is
            // 15.00, and the bar is labelled Pr3 for tipster 3.
            myListbarre.Add(new KeyValuePair<string, double>("Pr" + p_pronostiqueur.ToString(), Convert.ToDouble(String.Format("{0:0.00}", ((totFound / tot_courses) * 100)))));


        }

        /// <summary>
        /// GetPerfsOnePronostiqueurOfYear: allow to get performances of one pronostiqueur
        /// for all the year races
        /// </summary>
        private void GetPerfsOnePronostiqueurOfYear(Jeu p_jeu, byte p_pronostiqueur, string p_year)
        {
            // The same scoring as the monthly method, but over every race of the year, so the
            // yearly race count sets how many rows are read.
            int m_nbr_course = CoursesProvider.GetNbrCourseInYear(Convert.ToInt32(p_year));
            string[,] myPronos;
            string[] chx = new string[8];
            string[] result = new string[5];
            int nbTrouve = 0;
            double tot_courses = 0;
            double totFound = 0;
            string tabRes = "";
            List<int> myListNBR = new List<int>();
            myPronos = DataCourse.Data_GetYearPronosOfOnePress(Convert.ToInt32(p_year), p_pronostiqueur);

            // Rows are read from 1 up to the yearly count, with picks in columns 0 to 7 and the
            // arrival in column 9, as in the monthly method.
            for (int i = 1; i <= m_nbr_course; i++)
            {
                switch (m_fenetreProno)
                {
                    case 8:
                        chx = new string[8] { myPronos[i, 0], myPronos[i, 1], myPronos[i, 2], myPronos[i, 3], myPronos[i, 4], myPronos[i, 5], myPronos[i, 6], myPronos[i, 7] };
                        break;
                    case 7:
                        chx = new string[7] { myPronos[i, 0], myPronos[i, 1], myPronos[i, 2], myPronos[i, 3], myPronos[i, 4], myPronos[i, 5], myPronos[i, 6] };
                        break;
                    case 6:
                        chx = new string[6] { myPronos[i, 0], myPronos[i, 1], myPronos[i, 2], myPronos[i, 3], myPronos[i, 4], myPronos[i, 5] };
                        break;
                    case 5:
                        chx = new string[5] { myPronos[i, 0], myPronos[i, 1], myPronos[i, 2], myPronos[i, 3], myPronos[i, 4] };
                        break;
                    case 4:
                        chx = new string[4] { myPronos[i, 0], myPronos[i, 1], myPronos[i, 2], myPronos[i, 3] };
                        break;
                }

                // A missing arrival becomes five nulls, so the race adds to the total but never to
                // the hits.
                tabRes = (myPronos[i, 9] == null ? "" : myPronos[i, 9].ToString().TrimStart().TrimEnd());
                result = (tabRes != "" ? tabRes.Split(' ') : new string[5]);

                nbTrouve = StatisticProvider.CombienChevauxTrouverForOneProno(p_jeu, chx, result, m_fenetreProno);
                myListNBR.Add(nbTrouve);
            }

            // The yearly total replaces m_tot, so the race total beside the chart shows the year.
            tot_courses = myListNBR.Count();
            this.m_tot = tot_courses;
            totFound = 0;

            switch (p_jeu)
            {
                case Jeu.TIERCE:
                    totFound = myListNBR.Count(p => p == 3);
                    break;

                case Jeu.QUARTE:
                    totFound = myListNBR.Count(p => p == 4);
                    break;

                case Jeu.QUINTE:
                    totFound = myListNBR.Count(p => p == 5);
                    break;

                case Jeu.AUTRES:
                    totFound = myListNBR.Count(p => p == 3);
                    break;
            }
            // Stores the year's hit count at the tipster's index, replacing the monthly value
            // shown earlier.
            this.tabTouche[p_pronostiqueur - 1] = totFound;

            // The yearly bar uses the same percentage and rounding as the monthly one. For
            // example, 30 hits out of 600 races gives 5.00.
            myListbarre.Add(new KeyValuePair<string, double>("Pr" + p_pronostiqueur.ToString(), Convert.ToDouble(String.Format("{0:0.00}", ((totFound / tot_courses) * 100)))));
        }

        /// <summary>
        /// One bar per tipster over the month, then the hit counts beside the chart.
        /// </summary>
        private void LoadBarChartDataMonth()
        {
            // A new list is made before the 15 calls, because each call adds one pair, which would
            // otherwise be added after the previous period's bars.
            this.myListbarre = new List<KeyValuePair<string, double>>();
            for (byte p = 1; p <= 15; p++)
            { this.GetPerfsOnePronostiqueurOfMonths(this.m_jeu, p, this.m_mois, this.m_year); }
            ((ColumnSeries)this.pressChart.Series[0]).ItemsSource = this.myListbarre;
            this.AfficheStatSortie();
        }

        private void LoadBarChartDataYear()
        {
            this.myListbarre = new List<KeyValuePair<string, double>>();
            for (byte p = 1; p <= 15; p++)
            { this.GetPerfsOnePronostiqueurOfYear(this.m_jeu, p, this.m_year); }
            ((ColumnSeries)this.pressChart.Series[0]).ItemsSource = this.myListbarre;
            this.AfficheStatSortie();
        }

        /// <summary>
        /// The year picked here is the one Loop_Click computes next.
        /// </summary>
        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the year field and its label change here; the chart is redrawn on the next
            // Loop_Click or pick-window change.
            if (this.lstYear.SelectedValue != null)
            {
                this.m_year = this.lstYear.SelectedValue.ToString();
                this.lblYear.Content = this.m_year;
            }
        }

        /// <summary>
        /// The items run 4 to 8, so the constructor's index 4 gives 8 picks and draws the month.
        /// </summary>
        private void lstNbrProno_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.m_fenetreProno = this.lstNbrProno.SelectedIndex + 4;
            this.Loop_Click(sender, null);
        }

        private void VisuYearBarre_Click(object sender, MouseButtonEventArgs e)
        {
            // The label always offers the other period. When the year is shown it reads as the way
            // back to the month, and lblMois shows Année in place of the month name.
            if (this.basculePeriode == 'M')
            {
                this.lblPeriode.Content = " Voir sur le mois :";
                this.basculePeriode = 'Y';
                this.lblMois.Content = "Année";
                this.LoadBarChartDataYear();
            }
            else
            {
                this.lblPeriode.Content = " Voir sur l'année :";
                this.basculePeriode = 'M';
                this.lblMois.Content = m_moisLetter;
                this.LoadBarChartDataMonth();
            }
        }

        /// <summary>
        /// Redraws whichever period basculePeriode selects, using the current year and pick window;
        /// lstNbrProno_SelectionChanged calls it with a null event argument.
        /// </summary>
        private void Loop_Click(object sender, MouseButtonEventArgs e)
        {
            if (this.basculePeriode == 'M')
            { this.LoadBarChartDataMonth(); }
            else { this.LoadBarChartDataYear(); }
        }

    }
}
