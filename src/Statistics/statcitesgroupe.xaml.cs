/*
 * Computes, for a chosen month or year and game type, how often four groups of ticket slots hit
 * the race arrival, and shows the rates as percentages in a label grid. A run walks each day,
 * fetches that day's ticket values and arrival, and sorts the 21 ticket slots into four groups by
 * value. Each group goes to citation, which records its hit level in the shared tabprociter field.
 * After each race, the period table qui gains one per nonzero cell of tabprociter, which is then
 * zeroed for the next race. afficheResultGroup divides qui by the provider's race count; m_jeu,
 * set by Stat_Click, decides how many arrival places count.
 */
using OUTSIDER.BusinessFacade.Combinaison;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;

namespace EVVOTIX.Statistics
{
    /// <summary>
    /// Logique d'interaction pour StatCitesGroupe.xaml
    /// </summary>
    public partial class StatCites
    {

        /// <summary>
        /// Game chosen by the radio buttons; citation compares a group with the first 3, 4 or 5
        /// arrival places for TIERCE, QUARTE or QUINTE, and with none otherwise.
        /// </summary>
        Jeu m_jeu;
        /// <summary>
        /// Arrival text filled per day by DataCourse; an empty value means that day had no race and
        /// the day is skipped.
        /// </summary>
        string m_arriv;
        /// <summary>
        /// Per-race scratch table: rows 3, 7, 11 and 15 are the four groups and columns 0 to 5 the
        /// hit levels. During one race each cell holds 0 or 1, and the whole table is zeroed after
        /// each race.
        /// </summary>
        int[,] tabprociter = new int[17, 6];

        public StatCites()
        {
            InitializeComponent();
            // The month list is zero-based, so January is index 0.
            lstMois.SelectedIndex = DateTime.Now.Month - 1;
            FillYear();
            // Index 0 is the current year, since FillYear adds years newest first.
            lstYear.SelectedIndex = 0;
        }
        #region Mes methodes

        /// <summary>
        /// Blanks every result cell of Grille, keeping column 0 and rows 0 to 2 as headers, and
        /// also blanks the race total label.
        /// </summary>
        private void RazGrille()
        {
            foreach (Label ctrl in Grille.Children)
            {
                if (Grid.GetColumn(ctrl) != 0 && Grid.GetRow(ctrl) > 2)
                {
                    ctrl.Content = "";
                }
            }
            lblTotRace.Content = "";
        }

        /// <summary>
        /// Counts matches between the group entries montab[1..kqui] and the first arrival places
        /// for the game, then marks the result in row qui of tabprociter. Column 0 is marked only
        /// when nothing matched; for n matches, columns 1 to n are all marked, so column k means at
        /// least k hits. Example: a QUARTE group holding 4, 9 and 17, two of which are among the
        /// first four arrival bytes, gives nbr_trouve 2 and marks columns 1 and 2. For AUTRES no
        /// case runs, so the group lands in column 0.
        /// </summary>
        private void citation(Jeu jeu,byte qui,byte kqui,byte[] montab,byte[] arri)
        {
            int nbr_trouve = 0;
     
            switch (jeu)
            {
                case Jeu.TIERCE:
                    nbr_trouve = 0;
                    // Index 0 of montab is unused. Entries above kqui may be left from an earlier
                    // race and are never read.
                    for (int j = 1; j <= kqui; j++)
                    {
                        if (montab[j] == arri[0])
                            nbr_trouve++;
                        if (montab[j] == arri[1])
                            nbr_trouve++;
                        if (montab[j] == arri[2])
                            nbr_trouve++;
                    }
                    break;
                case Jeu.QUARTE:
                    nbr_trouve = 0;
                    for (int j = 1; j <= kqui; j++)
                    {
                        if (montab[j] == arri[0])
                            nbr_trouve++;
                        if (montab[j] == arri[1])
                            nbr_trouve++;
                        if (montab[j] == arri[2])
                            nbr_trouve++;
                        if (montab[j] == arri[3])
                            nbr_trouve++;
                    }                    
                    break;
                case Jeu.QUINTE:
                    nbr_trouve = 0;
                    for (int j = 1; j <= kqui; j++)
                    {
                        if (montab[j] == arri[0])
                            nbr_trouve++;
                        if (montab[j] == arri[1])
                            nbr_trouve++;
                        if (montab[j] == arri[2])
                            nbr_trouve++;
                        if (montab[j] == arri[3])
                            nbr_trouve++;
                        if (montab[j] == arri[4])
                            nbr_trouve++;
                    }                    
                    break;
            }
            switch (nbr_trouve)
            {
                case 0:
                    tabprociter[qui, nbr_trouve] = tabprociter[qui, nbr_trouve] + 1;
                    break;
                case 1:
                    tabprociter[qui, nbr_trouve] = tabprociter[qui, nbr_trouve] + 1;
                    break;
                case 2:
                    tabprociter[qui, nbr_trouve] = tabprociter[qui, nbr_trouve] + 1;
                    tabprociter[qui, nbr_trouve - 1] = tabprociter[qui, nbr_trouve - 1] + 1;
                    break;
                case 3:
                    tabprociter[qui, nbr_trouve] = tabprociter[qui, nbr_trouve] + 1;
                    tabprociter[qui, nbr_trouve - 1] = tabprociter[qui, nbr_trouve - 1] + 1;
                    tabprociter[qui, nbr_trouve - 2] = tabprociter[qui, nbr_trouve - 2] + 1;
                    break;
                case 4:
                    tabprociter[qui, nbr_trouve] = tabprociter[qui, nbr_trouve] + 1;
                    tabprociter[qui, nbr_trouve - 1] = tabprociter[qui, nbr_trouve - 1] + 1;
                    tabprociter[qui, nbr_trouve - 2] = tabprociter[qui, nbr_trouve - 2] + 1;
                    tabprociter[qui, nbr_trouve - 3] = tabprociter[qui, nbr_trouve - 3] + 1;
                    break;
                case 5:
                    tabprociter[qui, nbr_trouve] = tabprociter[qui, nbr_trouve] + 1;
                    tabprociter[qui, nbr_trouve - 1] = tabprociter[qui, nbr_trouve - 1] + 1;
                    tabprociter[qui, nbr_trouve - 2] = tabprociter[qui, nbr_trouve - 2] + 1;
                    tabprociter[qui, nbr_trouve - 3] = tabprociter[qui, nbr_trouve - 3] + 1;
                    tabprociter[qui, nbr_trouve - 4] = tabprociter[qui, nbr_trouve - 4] + 1;
                    break;
            }
        }

        /// <summary>
        /// Year run: scans every day of p_year, groups and scores each day that has an arrival,
        /// then shows the rates. The bar advances once per day with a race, against a maximum taken
        /// from the provider's race count.
        /// </summary>
        private void GoStatGrouperYear(int p_year)
        {
            Pbar.Value = 0;
            byte[] montickets = new byte[21];
            // Period totals: qui[row, col] counts races in which that group reached that hit
            // level. It is a fresh local, so each run starts from zero.
            int[,] qui = new int[17, 6];
            int nb;

            // Slot 0 stays unused and all 21 ticket slots may fall in one group.
            byte[] gcit_accoso = new byte[22];
            byte[] gcit_c = new byte[22];
            byte[] gcit_dd = new byte[22];
            byte[] gcit_Z = new byte[22];

            byte b_accoso;
            byte b_c;
            byte b_dd;
            byte b_Z;

            RazGrille();

            // Only the low slots are cleared here. citation reads a group only up to its count,
            // and those entries are rewritten for each race.
            for (int i = 0; i < 11; i++)
            {
                gcit_accoso[i] = 0;
                gcit_c[i] = 0;
                gcit_dd[i] = 0;
                gcit_Z[i] = 0;
            }

            // Column 0 of tabprociter is already zero here, since the field starts at zero and
            // every race ends by zeroing the whole table.
            for (int i = 0; i < 17; i++)
            {
                for (int j = 1; j < 6; j++)
                {
                    tabprociter[i, j] = 0;
                    qui[i, j] = 0;
                }
            }
            for (int k = 0; k < 20; k++)
                montickets[k] = 0;

            // nb comes from the provider, not from the days scanned below, and it is the divisor
            // of every percentage.
            nb = CoursesProvider.GetNbrCourseInYear( Convert.ToInt32(lstYear.SelectedValue.ToString()));
            lblTotRace.Content = nb + " courses";

            m_arriv = "";
            // With no race, the bar keeps its previous maximum and afficheResultGroup writes
            // nothing, so the grid stays blank.
            if (nb != 0)
            {
                Pbar.Maximum = nb;
            }

            // Leap years add day 366, so the whole year is scanned.
            for (int i = 1; i <= (DateTime.IsLeapYear(p_year) ? 366 : 365); i++)
            {
                // The race id is the day of the year followed by the year, joined as text: day 12
                // of 2023 gives 122023.
                montickets = DataCourse.GetCitationOfOneCource(Convert.ToInt32(i.ToString() + lstYear.SelectedValue.ToString()), out m_arriv);
                if (m_arriv != "")
                {
                    b_accoso = 0;
                    b_c = 0;
                    b_dd = 0;
                    b_Z = 0;

                    // Values 0 to 15 are split into four bands of four, each band one group; a
                    // slot holding 16 or more joins no group. Each slot has one value, so it
                    // enters at most one group. Each group lists its slots by ascending value,
                    // then by slot. Example: montickets[5] = 9 puts slot 5 into the 8 to 11 group.
                    for (byte j = 0; j < 16; j++)
                    {
                        for (int k = 0; k < 21; k++)
                        {
                            if (montickets[k] == j)
                            {
                                if (j == 12 || j == 13 || j == 14 || j == 15)
                                {
                                    b_accoso++;
                                    // The count is raised before storing, so entries start at
                                    // index 1, as citation expects.
                                    gcit_accoso[b_accoso] = (byte)k;
                                }
                                else if (j == 8 || j == 9 || j == 10 || j == 11)
                                {
                                    b_c++;
                                    gcit_c[b_c] = (byte)k;
                                }
                                else if (j == 4 || j == 5 || j == 6 || j == 7)
                                {
                                    b_dd++;
                                    gcit_dd[b_dd] = (byte)k;
                                }
                                else if (j == 0 || j == 1 || j == 2 || j == 3)
                                {
                                    b_Z++;
                                    gcit_Z[b_Z] = (byte)k;
                                }
                            }
                        }
                    }

                    // The arrival text becomes bytes in arrival order; citation reads only the
                    // first 3, 4 or 5 of them.
                    byte[] tab_arr = BigService.ConvertArrivToByte(m_arriv);

                    // Row numbers 15, 11, 7 and 3 are the top value of each band, and they are the
                    // rows afficheResultGroup reads.
                    citation(m_jeu, 15, b_accoso, gcit_accoso, tab_arr);
                    citation(m_jeu, 11, b_c, gcit_c, tab_arr);
                    citation(m_jeu, 7, b_dd, gcit_dd, tab_arr);
                    citation(m_jeu, 3, b_Z, gcit_Z, tab_arr);

                    // Each cell is 0 or 1 after one race, so this adds one per level reached: qui
                    // counts races, not hits.
                    for (int idx = 0; idx < 17; idx++)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            if (tabprociter[idx, j] != 0)
                            {
                                qui[idx, j]++;
                            }
                        }
                    }  //On remplit le tabbleau global si trouvé...
                    for (int l = 0; l < 21; l++)
                        montickets[l] = 0;

                    for (int m = 0; m < 11; m++)
                    {
                        gcit_accoso[m] = 0;
                        gcit_c[m] = 0;
                        gcit_dd[m] = 0;
                        gcit_Z[m] = 0;
                    }
                    // This reset must stay after the copy into qui. Otherwise the race's marks
                    // would be lost, or carried into the next race.
                    for (int n = 0; n < 17; n++)
                    {
                        for (int f = 0; f < 6; f++)
                        {
                            tabprociter[n, f] = 0;
                        }
                    }
                    // Invoke at Background priority from the UI thread lets pending rendering run
                    // first, so the bar repaints while the loop is still running.
                    Pbar.Dispatcher.Invoke((() => Pbar.Value = Pbar.Value + 1), System.Windows.Threading.DispatcherPriority.Background);
                }
            }
            afficheResultGroup(nb, qui);    //On affiche ...
        }


        /// <summary>
        /// Month version of GoStatGrouperYear: it does the same grouping and scoring, but walks the
        /// days of p_mois in p_year and fetches each race by year, month and day.
        /// </summary>
        private void GoStatGrouper(int p_mois, int p_year)
        {
            Pbar.Value = 0;
            byte[] montickets = new byte[21];
            int[,] qui = new int[17, 6];
            int nb;

            // Slot 0 stays unused and all 21 ticket slots may fall in one group.
            byte[] gcit_accoso = new byte[22];
            byte[] gcit_c = new byte[22];
            byte[] gcit_dd = new byte[22];
            byte[] gcit_Z = new byte[22];

            byte b_accoso;
            byte b_c;
            byte b_dd;
            byte b_Z;

            RazGrille();

            for (int i = 0; i < 11; i++)
            {
                gcit_accoso[i] = 0;
                gcit_c[i] = 0;
                gcit_dd[i] = 0;
                gcit_Z[i] = 0;
            }

            for (int i = 0; i < 17; i++)
            {
                for (int j = 1; j < 6; j++)
                {
                    tabprociter[i, j] = 0;
                    qui[i, j] = 0;
                }
            }
            for (int k = 0; k < 20; k++)
                montickets[k] = 0;

            // The count is read from the list selections, so callers must pass the same month and
            // year as p_mois and p_year.
            nb = Model.Programme.CoursesProvider.GetNbrCourseInMonth(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));
            lblTotRace.Content = nb + " courses";

            m_arriv = "";
            if (nb != 0)
            {
                Pbar.Maximum = nb;
            }

            // DaysInMonth gives 28 to 31, so February of a leap year also scans day 29.
            for (int i = 1; i <= DateTime.DaysInMonth(p_year, p_mois); i++)
            {
                montickets = DataCourse.GetCitationOfOneCource(p_year, p_mois, i, out m_arriv);
                if (m_arriv != "")
                {
                    b_accoso = 0;
                    b_c = 0;
                    b_dd = 0;
                    b_Z = 0;

                    for (byte j = 0; j < 16; j++)
                    {
                        for (byte k = 0; k < 21; k++)
                        {
                            if (montickets[k] == j)
                            {
                                if (j == 12 || j == 13 || j == 14 || j == 15)
                                {
                                    b_accoso++;
                                    gcit_accoso[b_accoso] = k;
                                }
                                else if (j == 8 || j == 9 || j == 10 || j == 11)
                                {
                                    b_c++;
                                    gcit_c[b_c] = k;
                                }
                                else if (j == 4 || j == 5 || j == 6 || j == 7)
                                {
                                    b_dd++;
                                    gcit_dd[b_dd] = k;
                                }
                                else if (j == 0 || j == 1 || j == 2 || j == 3)
                                {
                                    b_Z++;
                                    gcit_Z[b_Z] = k;
                                }
                            }
                        }
                    }
                    
                    byte[] tab_arr = BigService.ConvertArrivToByte(m_arriv);

                    citation(m_jeu, 15, b_accoso, gcit_accoso, tab_arr);
                    citation(m_jeu, 11, b_c, gcit_c, tab_arr);
                    citation(m_jeu, 7, b_dd, gcit_dd, tab_arr);
                    citation(m_jeu, 3, b_Z, gcit_Z, tab_arr);

                    for (int idx = 0; idx < 17; idx++)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            if (tabprociter[idx, j] != 0)
                            {
                                qui[idx, j]++;
                            }
                        }
                    }  //On remplit le tabbleau global si trouvé...
                    for (int l = 0; l < 21; l++)
                        montickets[l] = 0;

                    for (int m = 0; m < 11; m++)
                    {
                        gcit_accoso[m] = 0;
                        gcit_c[m] = 0;
                        gcit_dd[m] = 0;
                        gcit_Z[m] = 0;
                    }
                    for (int n = 0; n < 17; n++)
                    {
                        for (int f = 0; f < 6; f++)
                        {
                            tabprociter[n, f] = 0;
                        }
                    }
                    Pbar.Dispatcher.Invoke((() => Pbar.Value = Pbar.Value + 1), System.Windows.Threading.DispatcherPriority.Background);
                }
            }
            afficheResultGroup(nb, qui);    //On affiche ...
        }

        /// <summary>
        /// Writes resul as percentages of total. Each of the four rows fills six labels, with
        /// column k going to label x(k+1). Row 15 goes to the lbl3 labels, 11 to lbl7, 7 to lbl11
        /// and 3 to lbl15. Example: 7 races out of 20 give 7 / 20 * 100 = 35, shown as 35 %; the
        /// format keeps at most two decimals. A total of 0 skips all writing, which avoids dividing
        /// by zero.
        /// </summary>
        private void afficheResultGroup(int total, int[,] resul)
        {
            int ll;
            ll = 15;
            if (total != 0)
            {
                lbl3x1.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 0]) / total * 100) + " %";
                lbl3x2.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 1]) / total * 100) + " %";
                lbl3x3.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 2]) / total * 100) + " %";
                lbl3x4.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 3]) / total * 100) + " %";
                lbl3x5.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 4]) / total * 100) + " %";
                lbl3x6.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 5]) / total * 100) + " %";
                ll -= 4;
                lbl7x1.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 0]) / total * 100) + " %";
                lbl7x2.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 1]) / total * 100) + " %";
                lbl7x3.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 2]) / total * 100) + " %";
                lbl7x4.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 3]) / total * 100) + " %";
                lbl7x5.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 4]) / total * 100) + " %";
                lbl7x6.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 5]) / total * 100) + " %";
                ll -= 4;
                lbl11x1.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 0]) / total * 100) + " %";
                lbl11x2.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 1]) / total * 100) + " %";
                lbl11x3.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 2]) / total * 100) + " %";
                lbl11x4.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 3]) / total * 100) + " %";
                lbl11x5.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 4]) / total * 100) + " %";
                lbl11x6.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 5]) / total * 100) + " %";
                ll -= 4;
                lbl15x1.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 0]) / total * 100) + " %";
                lbl15x2.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 1]) / total * 100) + " %";
                lbl15x3.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 2]) / total * 100) + " %";
                lbl15x4.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 3]) / total * 100) + " %";
                lbl15x5.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 4]) / total * 100) + " %";
                lbl15x6.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[ll, 5]) / total * 100) + " %";
                ll = ll - 1;
                // Three arrival places cannot give four or five hits, so TIERCE blanks those two
                // columns; QUARTE blanks only the five-hit column.
                if (m_jeu == Jeu.TIERCE)
                    EffaceCaseInutileT();

                if (m_jeu == Jeu.QUARTE)
                    EffaceCaseInutileQ();

                // The bar is reset here only when results were shown.
                Pbar.Value = 0;
            }
        }

        private void EffaceCaseInutileT()
        {
            lbl3x5.Content = "";
            lbl3x6.Content = "";
            lbl7x5.Content = "";
            lbl7x6.Content = "";
            lbl11x5.Content = "";
            lbl11x6.Content = "";
            lbl15x5.Content = "";
            lbl15x6.Content = "";
        }
        private void EffaceCaseInutileQ()
        {
            lbl3x6.Content = "";
            lbl7x6.Content = "";
            lbl11x6.Content = "";
            lbl15x6.Content = "";
        }
        /// <summary>
        /// Adds the current year and the four before it, newest first.
        /// </summary>
        private void FillYear()
        {
            lstYear.Items.Add(DateTime.Now.Year);
            lstYear.Items.Add(DateTime.Now.Year - 1);
            lstYear.Items.Add(DateTime.Now.Year - 2);
            lstYear.Items.Add(DateTime.Now.Year - 3);
            lstYear.Items.Add(DateTime.Now.Year - 4);
        }

        #endregion
        #region Mes evenements

        /// <summary>
        /// Changing the period only blanks the grid; a new run needs a game click or the launch
        /// control.
        /// </summary>
        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RazGrille();
        }

        private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RazGrille();
        }


        /// <summary>
        /// A tag not listed here leaves m_jeu unchanged. A selects AUTRES, for which every group
        /// scores in column 0. Whether the month list is visible decides between a month run and a
        /// year run.
        /// </summary>
        private void Stat_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string getselect;
            // Tag holds T, Q or K from the radio buttons. Choosing a game recomputes the statistic
            // of the period shown at once.
            getselect = ((RadioButton)sender).Tag.ToString();
            if (getselect == "T") m_jeu = Jeu.TIERCE;
            if (getselect == "Q") m_jeu = Jeu.QUARTE;
            if (getselect == "K") m_jeu = Jeu.QUINTE;
            if (getselect == "A") m_jeu = Jeu.AUTRES;
            if (lblMois.Visibility == System.Windows.Visibility.Visible)
                GoStatGrouper(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));
            else
                GoStatGrouperYear(Convert.ToInt32(lstYear.SelectedValue.ToString()));
        }

        /// <summary>
        /// Toggles between the month and year views and runs the statistic for the new view.
        /// lblPeriode then names the view that the next click switches to.
        /// </summary>
        private void VisuStat_Click(object sender, MouseButtonEventArgs e)
        {
            if (lblMois.Visibility == System.Windows.Visibility.Visible)
            {
                lblMois.Visibility = System.Windows.Visibility.Hidden;
                lstMois.Visibility = System.Windows.Visibility.Hidden;
                GoStatGrouperYear(Convert.ToInt32(lstYear.SelectedValue.ToString()));
                lblPeriode.Content = " Voir sur le mois :";
            }
            else
            {
                lblPeriode.Content = " Voir sur l'année :";
                lblMois.Visibility = System.Windows.Visibility.Visible;
                lstMois.Visibility = System.Windows.Visibility.Visible;
                GoStatGrouper(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));
            }
        }

        /// <summary>
        /// Runs the month statistic, whichever view is shown, only when both a year and a month are
        /// selected, since the run reads both lists. Invoke on the application dispatcher runs the
        /// work synchronously on the UI thread.
        /// </summary>
        private void LancerStat_Click(object sender, MouseButtonEventArgs e)
        {
            if (lstYear.SelectedValue != null && lstMois.SelectedIndex != -1)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    GoStatGrouper(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));
                }));
            }
        }
        #endregion



    }
}
