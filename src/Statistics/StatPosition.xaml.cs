/*
 * Builds a WPF window that counts, over one month or one year of races, how often each cell of a
 * 15-by-8 prediction grid held a number from the official arrival, and shows each count as a
 * percentage of the period's races. GoStat (month) and GoStatYear (year) clear the shared
 * m_GrilleCompte counts, walk every day of the period, and fetch that day's grid and arrival
 * through DataCourse. Each day that has an arrival goes to ComptageGrille, which adds matches
 * against the first three, four or five finishers according to m_jeu. AfficheResult then writes
 * the percentages into labels, and RepereBestInGrille highlights cells at or above the lstSeuil
 * threshold. Changing the year or month only clears the display; changing the threshold recolours
 * cells without recounting.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade.Combinaison;

namespace EVVOTIX.Statistics
{
    /// <summary>
    ///     le but de cette classe est d afficher les stats des pronos presents dans une grille selon
    ///     un reel classé par position
    /// </summary>
    public partial class StatPosition : Window
    {
        #region attribut

        /// <summary>
        /// Match counter per prediction cell, indexed [row 0..14, column 0..7] in the same shape as
        /// the grid DataCourse returns. It accumulates across every race of a period and is zeroed
        /// only at the start of GoStat or GoStatYear, so one count is shared by all the races in
        /// that period.
        /// </summary>
        private readonly double[,] m_GrilleCompte = new double[15, 8];
        /// <summary>
        /// Arrival text of the last race read, filled by the out parameter of
        /// DataCourse.GetAllPronosOneRaceInGrille. An empty string means that day had no arrival,
        /// and the loops then skip it.
        /// </summary>
        private string m_arriv;
        /// <summary>
        /// Game type chosen through Stat_Click. ComptageGrille reads it to decide how many arrival
        /// places to compare. Until a radio button is clicked it keeps the enum's default value.
        /// </summary>
        private Jeu m_jeu;

        #endregion

        #region constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public StatPosition()
        {
            InitializeComponent();
            // SelectedIndex is zero-based while DateTime months start at 1, so March (3) selects
            // index 2. GoStat later adds the 1 back.
            lstMois.SelectedIndex = System.DateTime.Now.Month - 1;
            // The years must be added before index 0 can be selected. Index 0 is the current year
            // because FillYear adds the years newest first.
            FillYear();
            lstYear.SelectedIndex = 0;
            // Setting this index raises lstSeuil_SelectionChanged. By then the year and month
            // lists already have a selection, so its guard lets the recolouring run, on a grid
            // that is still empty.
            lstSeuil.SelectedIndex = 3;
        }

        #endregion

        #region methode perso

        /// <summary>
        ///     remet la grille a vide
        /// </summary>
        private void RazGrille()
        {
            // The foreach casts every child of Grille to Label, so the grid must contain only
            // Label children or the cast throws.
            foreach (Label label in Grille.Children)
            {
                // Column 0 and rows 0 to 2 are skipped, which keeps those labels' content and
                // colour. Only the percentage cells, starting at row 3, are reset. DecoloreGrille
                // and RepereBestInGrille use the same filter.
                if (Grid.GetColumn(label) != 0 && Grid.GetRow(label) > 2)
                {
                    label.Content = "";
                    // Resets each cell to the base background, which also removes any highlight
                    // that RepereBestInGrille applied earlier.
                    label.Background = BigService.BrushFromHex("#FFA0C8F7");
                }
            }

            // Clears the race total. m_GrilleCompte is left unchanged here; the counting methods
            // zero it themselves.
            lblTotRace.Content = "";
        }

        /// <summary>
        ///     permet de colorier les cellule >x % si fonction appelée par auto pas besoin de raze au
        ///     prealable on ne s occupe pas ici de lm grille des row =2 cad res armivé contient
        ///     condition >x ets selon lstSeuil
        /// </summary>
        private void RepereBestInGrille()
        {
            string valeur = "";
            foreach (Label label in Grille.Children)
            {
                if (Grid.GetColumn(label) != 0 && Grid.GetRow(label) > 2)
                {
                    // Cells hold text such as "35 %". Removing the " %" suffix leaves the bare
                    // number to parse. A zero count is written as " %" and becomes "" here; a
                    // cleared cell is already "".
                    valeur = label.Content.ToString().Replace(" %", "").Trim();
                    // An empty value is skipped before parsing, so zero and cleared cells are
                    // never highlighted. The threshold is the number
                    // BigService.RecupOnlyIntInString takes from the selected lstSeuil item. The
                    // comparison is inclusive, so with a threshold of 30 a cell showing "30 %" is
                    // highlighted.
                    if (valeur != "" && System.Convert.ToDouble(valeur) >= BigService.RecupOnlyIntInString(lstSeuil.SelectedValue.ToString()))
                    {
                        // This method only adds the highlight and never removes it. A new
                        // threshold therefore needs DecoloreGrille first, or cells that no longer
                        // qualify would stay coloured.
                        label.Background = new SolidColorBrush(Color.FromRgb(241, 196, 15));
                    }
                }
            }
        }

        /// <summary>
        ///     permet de decolorier la grille suite a changement de contition
        /// </summary>
        private void DecoloreGrille()
        {
            foreach (Label label in Grille.Children)
            {
                if (Grid.GetColumn(label) != 0 && Grid.GetRow(label) > 2)
                {
                    // Only the background is reset; the percentage text is kept, so highlighting
                    // can be redone without recounting.
                    label.Background = BigService.BrushFromHex("#FFA0C8F7");
                }
            }
        }

        /// <summary>
        ///     fonction qui struct le compte selon le type de jeu recup la grille de la course sous
        ///     forme de tableau ainsi que le resul darriv sous forme de tableau
        /// </summary>
        ///
        /// <param name="jeu"></param>
        /// <param name="p_mes15pronos"></param>
        /// <param name="arri"></param>
        private void ComptageGrille(Jeu jeu, string[,] p_mes15pronos, byte[] arri)
        {
            // Each branch adds 1 to a cell for every leading arrival place whose number equals the
            // cell's text. With arrival 7-3-12 in TIERCE, a cell holding "3" gains 1 and a cell
            // holding "9" gains nothing. A game type not listed here adds nothing at all.
            switch (jeu)
            {
                // TIERCE compares the first three places, so arri must hold at least 3 entries or
                // indexing throws. If a number appears in more than one of those places, a cell
                // holding it gains 1 for each place it matches.
                case Jeu.TIERCE:
                    for (int i = 0; i < 15; i++)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            // Bytes are turned into strings for the comparison, so a cell must
                            // hold the plain decimal number, e.g. "7", to match. A null or empty
                            // cell never matches.
                            if (p_mes15pronos[i, j] == arri[0].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;
                            }

                            if (p_mes15pronos[i, j] == arri[1].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;
                            }

                            if (p_mes15pronos[i, j] == arri[2].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;

                            }
                        }
                    }

                    break;

                // QUARTE compares the first four arrival places, so arri needs at least 4 entries.
                case Jeu.QUARTE:
                    for (int i = 0; i < 15; i++)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (p_mes15pronos[i, j] == arri[0].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;
                            }

                            if (p_mes15pronos[i, j] == arri[1].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;
                            }

                            if (p_mes15pronos[i, j] == arri[2].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;

                            }

                            if (p_mes15pronos[i, j] == arri[3].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;
                            }
                        }
                    }

                    break;

                // QUINTE compares the first five arrival places, so arri needs at least 5 entries.
                case Jeu.QUINTE:
                    for (int i = 0; i < 15; i++)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (p_mes15pronos[i, j] == arri[0].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;
                            }

                            if (p_mes15pronos[i, j] == arri[1].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;
                            }

                            if (p_mes15pronos[i, j] == arri[2].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;

                            }

                            if (p_mes15pronos[i, j] == arri[3].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;
                            }

                            if (p_mes15pronos[i, j] == arri[4].ToString())
                            {
                                m_GrilleCompte[i, j] += 1;
                            }
                        }
                    }

                    break;
            }
        }

        /// <summary>
        ///     permet de faire la grille de stat pour un mois c est juste les fonctions preceden
        /// </summary>
        ///
        /// <param name="p_mois"></param>
        /// <param name="p_year"></param>
        private void GoStat(int p_mois, int p_year)
        {
            // Resets the bar before a new pass. Each day that has an arrival then adds 1 to it.
            Pbar.Value = 0;
            string[,] mes15pronos = new string[15, 8];

            // Clears the labels first, so a period with zero races leaves an empty grid instead of
            // the previous results. AfficheResult writes nothing when the total is 0.
            RazGrille();
            // The counts must start at zero because ComptageGrille only ever adds to them.
            for (int i = 0; i < 15; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    m_GrilleCompte[i, j] = 0;
                }
            }

            // The race count, which becomes the percentage denominator, is read from the month and
            // year lists rather than from p_mois and p_year. Every caller passes values taken from
            // those same lists.
            int noCourse = CoursesProvider.GetNbrCourseInMonth(lstMois.SelectedIndex + 1, System.Convert.ToInt32(lstYear.SelectedValue.ToString()));
            int nbrCourse = noCourse;
            lblTotRace.Content = nbrCourse.ToString() + " courses";
            m_arriv = "";

            // Pbar.Maximum is only changed when races exist. With zero races it keeps its previous
            // maximum.
            if (nbrCourse != 0)
            {
                Pbar.Maximum = nbrCourse;
            }

            // Walks each calendar day of the month, using the loop value as the day, and asks
            // DataCourse for that day's 15-by-8 grid and arrival. February 2024 gives days 1 to
            // 29.
            for (int nocourse = 1; nocourse <= DateTime.DaysInMonth(p_year, p_mois); nocourse++)
            {
                mes15pronos = DataCourse.GetAllPronosOneRaceInGrille(p_year, p_mois, nocourse, out m_arriv);
                // Days with no arrival are neither counted nor shown as progress.
                if (m_arriv != "")
                {
                    // The arrival text is converted to bytes so ComptageGrille can index places 0
                    // to 4.
                    byte[] arri = BigService.ConvertArrivToByte(m_arriv);
                    ComptageGrille(m_jeu, mes15pronos, arri);
                    // Calling Invoke from the UI thread at Background priority lets
                    // higher-priority queued work, such as rendering, run first, so the bar can
                    // repaint while the loop runs.
                    Pbar.Dispatcher.Invoke(() => { Pbar.Value += 1; }, System.Windows.Threading.DispatcherPriority.Background);
                }
            }

            // Percentages use the provider's race total as the denominator, not the number of days
            // that had an arrival.
            AfficheResult(nbrCourse);
        }

        /// <summary>
        ///     permet de faire la stat du type de jeu choisi sur l'année
        /// </summary>
        private void GoStatYear()
        {
            // Same sequence as GoStat, but over every day of the selected year: reset the bar,
            // clear the labels, zero the counts, then accumulate.
            Pbar.Value = 0;
            string[,] mes15pronos = new string[15, 8];

            RazGrille();
            for (int i = 0; i < 15; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    m_GrilleCompte[i, j] = 0;
                }
            }

            // The yearly race total from CoursesProvider becomes the denominator for every
            // percentage.
            int noCourse = CoursesProvider.GetNbrCourseInYear(System.Convert.ToInt32(lstYear.SelectedValue.ToString()));
            int nbrCourse = noCourse;
            lblTotRace.Content = nbrCourse.ToString() + " courses";
            m_arriv = "";

            if (nbrCourse != 0)
            {
                Pbar.Maximum = nbrCourse;
            }

            // Walks day-of-year values from 1 up to 365, or up to 366 when the selected year is a
            // leap year.
            for (int nocourse = 1; nocourse <= (DateTime.IsLeapYear(System.Convert.ToInt32(lstYear.SelectedValue.ToString())) ? 366 : 365); nocourse++)
            {
                // The race key is the day of the year's digits followed by the year's digits, so
                // day 12 of 2023 becomes 122023.
                mes15pronos = DataCourse.GetAllPronosOneRaceInGrille(System.Convert.ToInt32(nocourse.ToString() + lstYear.SelectedValue.ToString()), out m_arriv);
                // As in the monthly pass, a day without an arrival adds nothing to the counts or
                // to the bar.
                if (m_arriv != "")
                {
                    byte[] arri = BigService.ConvertArrivToByte(m_arriv);
                    ComptageGrille(m_jeu, mes15pronos, arri);
                    Pbar.Dispatcher.Invoke(() => { Pbar.Value += 1; }, System.Windows.Threading.DispatcherPriority.Background);
                }
            }

            AfficheResult(nbrCourse);
        }

        /// <summary>
        ///     permet d afficher le resul du compte
        /// </summary>
        ///
        /// <param name="total"></param>
        private void AfficheResult(int total)
        {
            // Index into m_GrilleCompte. It starts at 0 and goes up by one after each block of
            // eight labels, so label row lbl3 shows count row 0 and lbl17 shows count row 14.
            int ligne = 0;
            // With a total of 0 nothing is written, highlighted or reset. The grid stays as
            // RazGrille left it, which also avoids dividing by zero.
            if (total != 0)
            {
                // Each cell shows count / total * 100. The "##.##" format keeps at most two
                // decimals and drops zeros: 7 of 20 races gives "35 %", 2 of 3 gives "66.67 %", 1
                // of 200 gives ".5 %", and 0 gives just " %".
                lbl3x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl3x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl3x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl3x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl3x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl3x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl3x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl3x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                // Advancing here moves the next eight labels to the next row of counts. Every
                // block must advance exactly once to keep labels and rows aligned.
                ligne += 1;

                lbl4x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl4x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl4x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl4x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl4x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl4x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl4x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl4x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                lbl5x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl5x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl5x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl5x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl5x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl5x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl5x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl5x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                lbl6x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl6x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl6x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl6x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl6x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl6x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl6x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl6x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                lbl7x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl7x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl7x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl7x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl7x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl7x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl7x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl7x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                lbl8x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl8x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl8x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl8x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl8x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl8x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl8x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl8x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                lbl9x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl9x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl9x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl9x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl9x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl9x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl9x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl9x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                lbl10x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl10x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl10x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl10x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl10x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl10x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl10x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl10x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                lbl11x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl11x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl11x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl11x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl11x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl11x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl11x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl11x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                lbl12x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl12x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl12x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl12x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl12x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl12x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl12x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl12x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                lbl13x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl13x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl13x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl13x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl13x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl13x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl13x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl13x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                lbl14x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl14x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl14x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl14x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl14x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl14x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl14x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl14x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                lbl15x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl15x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl15x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl15x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl15x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl15x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl15x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl15x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                // Count row 13. The fixed label names tie the display to exactly fifteen count
                // rows, so changing m_GrilleCompte's first dimension also means changing these
                // blocks.
                lbl16x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl16x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl16x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl16x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl16x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl16x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl16x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl16x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                // Last block, count row 14. After it ligne equals 15, the size of m_GrilleCompte's
                // first dimension.
                lbl17x1.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 0]) / (double)total * 100) + " %";
                lbl17x2.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 1]) / (double)total * 100) + " %";
                lbl17x3.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 2]) / (double)total * 100) + " %";
                lbl17x4.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 3]) / (double)total * 100) + " %";
                lbl17x5.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 4]) / (double)total * 100) + " %";
                lbl17x6.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 5]) / (double)total * 100) + " %";
                lbl17x7.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 6]) / (double)total * 100) + " %";
                lbl17x8.Content = string.Format("{0:##.##}", Convert.ToDouble(m_GrilleCompte[ligne, 7]) / (double)total * 100) + " %";
                ligne += 1;

                // Highlighting must follow the label writes because it reads the text just
                // produced. Colours left by a previous run were already removed by RazGrille at
                // the start of the pass.
                RepereBestInGrille();

                // The bar returns to empty once results are shown.
                Pbar.Value = 0;
            }
        }

        /// <summary>
        ///     fonction perso pour remplir la liste des annees ou on trouvera des resultats d arrivées
        ///     on part sur un historique de 5 ans pour tester les stats
        /// </summary>
        private void FillYear()
        {
            // Offers the current year and the four before it, newest first. The items are ints,
            // which callers convert back with ToString and Convert.ToInt32.
            lstYear.Items.Add(System.DateTime.Now.Year);
            lstYear.Items.Add(System.DateTime.Now.Year - 1);
            lstYear.Items.Add(System.DateTime.Now.Year - 2);
            lstYear.Items.Add(System.DateTime.Now.Year - 3);
            lstYear.Items.Add(System.DateTime.Now.Year - 4);
        }

        #region event controle

        /// <summary>
        ///     event sur la liste des annees
        /// </summary>
        ///
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only clears the display. New figures for the year appear after a game type is
            // clicked or the stat is launched.
            RazGrille();
        }

        /// <summary>
        ///     event sur le mois
        /// </summary>
        ///
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same as the year list: the grid is emptied and waits for an explicit recompute.
            RazGrille();
        }

        /// <summary>
        ///     clic sur un type de jeu
        /// </summary>
        ///
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Stat_Click(object sender, RoutedEventArgs e)
        {
            // The radio button's Tag picks the game: "T" gives TIERCE, "Q" gives QUARTE, "K" gives
            // QUINTE. Any other tag leaves m_jeu unchanged. Tag must not be null, since ToString
            // is called on it.
            string r = ((RadioButton)sender).Tag.ToString();
            if (r == "T")
            {
                m_jeu = Jeu.TIERCE;
            }

            if (r == "Q")
            {
                m_jeu = Jeu.QUARTE;
            }

            if (r == "K")
            {
                m_jeu = Jeu.QUINTE;
            }

            // lblMois visibility is the month/year mode flag, as in VisuStat_Click.
            if (lblMois.Visibility == Visibility.Visible)
                GoStat(lstMois.SelectedIndex + 1, System.Convert.ToInt32(lstYear.SelectedValue.ToString()));
            else
                GoStatYear();
        }

        /// <summary>
        ///     perme de changer de mode visu
        /// </summary>
        ///
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VisuStat_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A visible month label means month mode. The click switches to year mode, hides the
            // month controls and recomputes over the whole year; otherwise it does the reverse.
            if (lblMois.Visibility == Visibility.Visible)
            {
                lblMois.Visibility = Visibility.Hidden;
                lstMois.Visibility = Visibility.Hidden;
                GoStatYear();
                // The caption names the mode the next click will switch to, not the current one.
                lblPeriode.Content = " Voir sur le mois :";
            }
            else
            {
                lblPeriode.Content = " Voir sur l'année :";
                lblMois.Visibility = Visibility.Visible;
                lstMois.Visibility = Visibility.Visible;
                GoStat(lstMois.SelectedIndex + 1, System.Convert.ToInt32(lstYear.SelectedValue.ToString()));
            }
        }

        /// <summary>
        ///     changement valeur seuil
        /// </summary>
        ///
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstSeuil_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The guard skips recolouring until both a year and a month are selected. Only colours
            // change here; percentages and counts stay.
            if (lstYear.SelectedValue != null && lstMois.SelectedIndex != -1)
            {
                // Colours are cleared first because RepereBestInGrille never removes a highlight.
                DecoloreGrille();
                RepereBestInGrille();
            }
        }

        /// <summary>
        ///     bouton d action
        /// </summary>
        ///
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LancerStat_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Recomputes the monthly grid for the selected month and year with the current m_jeu.
            // The guard skips it until both lists have a selection.
            if (lstYear.SelectedValue != null && lstMois.SelectedIndex != -1)
            {
                GoStat(lstMois.SelectedIndex + 1, System.Convert.ToInt32(lstYear.SelectedValue.ToString()));
            }
        }

        #endregion

        #region gestion aide et info outils

        /// <summary>
        /// permet de recuperer l'appel de help html
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Help_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Passes the clicked element itself to BigService.OpenHtml.
            BigService.OpenHtml(sender);
        }
        #endregion 
        #endregion methode perso
    }
}
