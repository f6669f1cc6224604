/*
 * Shows fifteen integer curves as colored line series in one chart and counts, for each day, how
 * many curves equal a target score. The constructor draws a placeholder series, stores the fifteen
 * lists, sets the target from the bet type and then calls AfficheAllCourbe. AfficheAllCourbe
 * clears the chart, adds each curve through AfficheCourbe, draws the lines and runs AfficheStat.
 * AfficheStat fills compteOJour with one count per day until a curve runs out, and FillGrille
 * writes those counts into the labels of TheGrille. The value 55 in a curve marks a break in its
 * line.
 */
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Input;

namespace EVVOTIX.Statistics
{
    public partial class CourbePressGlobal : Window
    {
        /// <summary>
        /// The series being built; NewDS replaces it, so AfficheCourbe must add it to the chart's
        /// data list before starting the next segment.
        /// </summary>
        private DataSeriesLineChartControl ds;
        /// <summary>
        /// The fifteen curves are indexed by day from 0, and each is drawn in the color
        /// GetCourbeColor gives its rank from 1 to 15.
        /// </summary>
        private List<int> courbe1;
        private List<int> courbe2;
        private List<int> courbe3;
        private List<int> courbe4;
        private List<int> courbe5;
        private List<int> courbe6;
        private List<int> courbe7;
        private List<int> courbe8;
        private List<int> courbe9;
        private List<int> courbe10;
        private List<int> courbe11;
        private List<int> courbe12;
        private List<int> courbe13;
        private List<int> courbe14;
        private List<int> courbe15;
        byte mustbe = 3;
        /// <summary>
        /// Per-day counts of curves equal to mustbe, appended in day order by AfficheStat and read
        /// by FillGrille.
        /// </summary>
        List<int> compteOJour = new List<int>();

        public CourbePressGlobal(
            List<int> c1, List<int> c2, List<int> c3, List<int> c4, List<int> c5,
            List<int> c6, List<int> c7, List<int> c8, List<int> c9, List<int> c10,
            List<int> c11, List<int> c12, List<int> c13, List<int> c14, List<int> c15,
            Jeu p_jeu)
        {
            InitializeComponent();
            DessineGridVide();
            courbe1 = c1;
            courbe2 = c2;
            courbe3 = c3;
            courbe4 = c4;
            courbe5 = c5;
            courbe6 = c6;
            courbe7 = c7;
            courbe8 = c8;
            courbe9 = c9;
            courbe10 = c10;
            courbe11 = c11;
            courbe12 = c12;
            courbe13 = c13;
            courbe14 = c14;
            courbe15 = c15;

            // The score a curve must equal on a day to count as a finish: 3 for TIERCE, 4 for
            // QUARTE, 5 for any other bet type. It must be set before AfficheAllCourbe, which runs
            // the count.
            if (p_jeu == Jeu.TIERCE)
                mustbe = 3;
            else if (p_jeu == Jeu.QUARTE)
                mustbe = 4;
            else
                mustbe = 5;
            AfficheAllCourbe();
        }

        /// <summary>
        /// Adds one series of 29 points at y = -1, at x from 1 to 29, and draws it.
        /// AfficheAllCourbe later clears both the data list and the canvas, so this placeholder
        /// does not stay in the chart.
        /// </summary>
        private void DessineGridVide()
        {
            ds = new DataSeriesLineChartControl();
            for (int i = 1; i < 30; i++)
            {
                ds.LineSeries.Points.Add(new Point(i, -1));
            }
            myLineChart.ControlDataCollection.DataList.Add(ds);
            myLineChart.ControlDataCollection.AddLines();
        }

        private void FillGrille()
        {
            int I = 0;
            foreach (Label l in TheGrille.Children)
            {
                try
                {
                    l.Content = "Le " + (I + 1) + " :     arrivée donnée " + compteOJour.ElementAt(I) + " fois";
                    I += 1;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// For each day index from 0 to 30, counts the curves whose value at that index equals
        /// mustbe and appends the count. Any exception, such as ElementAt reading past the end of
        /// the shortest curve, ends the loop without adding that day. A 55 break marker counts as
        /// an ordinary value. Example with mustbe 3: if on day 0 only curves 2 and 7 hold 3,
        /// compteOJour[0] is 2.
        /// </summary>
        private void AfficheStat()
        {
            int compte = 0;
            for (int i = 0; i < 31; i += 1)
            {
                try
                {
                    if (courbe1.ElementAt(i) == mustbe) compte += 1;
                    if (courbe2.ElementAt(i) == mustbe) compte += 1;
                    if (courbe3.ElementAt(i) == mustbe) compte += 1;
                    if (courbe4.ElementAt(i) == mustbe) compte += 1;
                    if (courbe5.ElementAt(i) == mustbe) compte += 1;
                    if (courbe6.ElementAt(i) == mustbe) compte += 1;
                    if (courbe7.ElementAt(i) == mustbe) compte += 1;
                    if (courbe8.ElementAt(i) == mustbe) compte += 1;
                    if (courbe9.ElementAt(i) == mustbe) compte += 1;
                    if (courbe10.ElementAt(i) == mustbe) compte += 1;
                    if (courbe11.ElementAt(i) == mustbe) compte += 1;
                    if (courbe12.ElementAt(i) == mustbe) compte += 1;
                    if (courbe13.ElementAt(i) == mustbe) compte += 1;
                    if (courbe14.ElementAt(i) == mustbe) compte += 1;
                    if (courbe15.ElementAt(i) == mustbe) compte += 1;
                    compteOJour.Add(compte);
                }
                catch (IndexOutOfRangeException)
                {
                    compte = 0;
                    break;
                }
                catch (Exception )
                {
                    compte = 0;
                    break;
                }
                // Resets the count so that each day starts from zero.
                compte = 0;
            }
            FillGrille();
        }

        /// <summary>
        /// Starts a new empty series in the given color, with its diamond symbols bordered in the
        /// same color.
        /// </summary>
        private void NewDS(Brush p_col)
        {
            ds = new DataSeriesLineChartControl();
            ds.LineColor = p_col;
            ds.LineThickness = 0.5;
            ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
            ds.Symbols.BorderColor = ds.LineColor;
        }

        /// <summary>
        /// Maps ranks 1 to 15 to distinct colors; any other rank falls back to SteelBlue, the same
        /// color as rank 1.
        /// </summary>
        private Brush GetCourbeColor(byte p_rang)
        {
            Brush c = Brushes.SteelBlue;
            switch (p_rang)
            {
                case 1:
                    c = Brushes.SteelBlue;
                    break;
                case 2:
                    c = Brushes.Orange;
                    break;
                case 3:
                    c = Brushes.Salmon;
                    break;
                case 4:
                    c = Brushes.Navy;
                    break;
                case 5:
                    c = Brushes.Fuchsia;
                    break;
                case 6:
                    c = Brushes.Purple;
                    break;
                case 7:
                    c = Brushes.ForestGreen;
                    break;
                case 8:
                    c = Brushes.Olive;
                    break;
                case 9:
                    c = Brushes.Aqua;
                    break;
                case 10:
                    c = Brushes.Red;
                    break;
                case 11:
                    c = Brushes.Gray;
                    break;
                case 12:
                    c = Brushes.Maroon;
                    break;
                case 13:
                    c = Brushes.Black;
                    break;
                case 14:
                    c = Brushes.Teal;
                    break;
                case 15:
                    c = Brushes.Goldenrod;
                    break;
                default:
                    break;
            }
            return c;
        }

        /// <summary>
        /// Plots p_courbe with x running from 1 upward. Each 55 closes the current series and opens
        /// a new one in the same color, which leaves a gap at that x. Because val still advances on
        /// a 55, later points keep their day position. Example: [2, 3, 55, 4] gives one series with
        /// (1,2) and (2,3), and another with (4,4).
        /// </summary>
        public void AfficheCourbe(byte p_rang, List<int> p_courbe)
        {
            NewDS(GetCourbeColor(p_rang));
            byte val = 1;
            foreach (int i in p_courbe)
            {
                if (i != 55)
                {
                    ds.LineSeries.Points.Add(new Point(val, i));
                }
                else
                {
                    myLineChart.ControlDataCollection.DataList.Add(ds);
                    NewDS(GetCourbeColor(p_rang));
                }
                val++;
            }
            // Adds the last segment, which is empty if the curve is empty or ends with 55.
            myLineChart.ControlDataCollection.DataList.Add(ds);
        }

        private void AfficheAllCourbe()
        {
            myLineChart.GridlinePattern = ChartStyleLineChartControl.GridlinePatternEnum.Dot;
            // Clearing both the canvas and the data list removes the placeholder drawn by
            // DessineGridVide.
            myLineChart.chartCanvas.Children.Clear();
            myLineChart.ControlDataCollection.DataList.Clear();
            AfficheCourbe(1, courbe1);
            AfficheCourbe(2, courbe2);
            AfficheCourbe(3, courbe3);
            AfficheCourbe(4, courbe4);
            AfficheCourbe(5, courbe5);
            AfficheCourbe(6, courbe6);
            AfficheCourbe(7, courbe7);
            AfficheCourbe(8, courbe8);
            AfficheCourbe(9, courbe9);
            AfficheCourbe(10, courbe10);
            AfficheCourbe(11, courbe11);
            AfficheCourbe(12, courbe12);
            AfficheCourbe(13, courbe13);
            AfficheCourbe(14, courbe14);
            AfficheCourbe(15, courbe15);
            // Lines are drawn only after all fifteen curves have been added.
            myLineChart.ControlDataCollection.AddLines();
            // The statistics run last; they read the same curve fields and the mustbe value set in
            // the constructor.
            AfficheStat();
        }

        private void chk_Checked(object sender, RoutedEventArgs e)
        {
        }
        
        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BigService.OpenHtml(sender);
        }
    }
}
