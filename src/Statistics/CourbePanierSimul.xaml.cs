/*
 * Plots, for one month of one year and one game, the daily basket values against a simulator
 * series on one chart with two Y axes. Every change of month or year, radio-button click or resize
 * of chartGrid ends in AddChart. AddChart rebuilds the chart style, the data collection and the
 * series from scratch and fetches both lists from CoursesProvider. The fields m_jeu, cs, dc and ds
 * are state shared between AddChart and the NewDS and NewDS2 helpers, which each replace ds with a
 * freshly styled series. In both lists a value of 555 breaks the line into separate series.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;

using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using System.Windows.Media;

namespace EVVOTIX.Statistics
{
	/// <summary>
	/// Logique d'interaction pour CourbePanierSimul.xaml
	/// </summary>
	public partial class CourbePanierSimul : Window
	{
		/// <summary>
		/// Game passed to CoursesProvider; until a radio button sets it, it keeps the enum's
		/// default value.
		/// </summary>
		private Jeu m_jeu;
		private List<int> m_paniers;
		private List<int> m_simul;
		private ChartStyleGridlines2Y cs;
		private DataCollection2Y dc;
		private DataSeries2Y ds;

		public CourbePanierSimul()
		{
			this.InitializeComponent();

			// Insert code required on object creation below this point.
			lstMois.SelectedIndex = DateTime.Now.Month - 1;
			// The year list must be filled before index 0 is selected; AddChart plots data only
			// once lstYear has a selected value.
			FillYear();
			lstYear.SelectedIndex = 0;
			AddChart();
		}

		private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			AddChart();
		}

		private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			AddChart();
		}

		private void Stat_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Tag T, Q or K picks TIERCE, QUARTE or QUINTE; any other tag leaves m_jeu as it was,
			// but the chart is still redrawn.
			string lTag = ((System.Windows.Controls.RadioButton)(sender)).Tag.ToString();
			if (lTag == "T")
			{
				m_jeu = Jeu.TIERCE;
			}
			if (lTag == "Q")
			{
				m_jeu = Jeu.QUARTE;
			}
			if (lTag == "K")
			{
				m_jeu = Jeu.QUINTE;
			}
			AddChart();
		}

		private void FillYear()
		{
			// Current year first and then the four before it, so index 0 is the current year.
			lstYear.Items.Add(DateTime.Now.Year);
			lstYear.Items.Add(DateTime.Now.Year - 1);
			lstYear.Items.Add(DateTime.Now.Year - 2);
			lstYear.Items.Add(DateTime.Now.Year - 3);
			lstYear.Items.Add(DateTime.Now.Year - 4);
		}

		private void NewDS()
		{
			// Replaces the shared ds, so the caller must already have added the previous series to
			// dc or it is lost. The Y label takes the line colour, which ties the blue axis to the
			// basket curve.
			ds = new DataSeries2Y();
			ds.LineColor = System.Windows.Media.Brushes.Blue;
			ds.Symbols.BorderColor = ds.LineColor;
			tbYLabel.Foreground = ds.LineColor;
			ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
		}

		private void NewDS2()
		{
			// Same pattern as NewDS, but IsY2Data puts these points on the Y2 axis and the Y2
			// label takes the chocolate colour.
			ds = new DataSeries2Y();
			ds.LineColor = System.Windows.Media.Brushes.Chocolate;
			ds.Symbols.BorderColor = ds.LineColor;
			tbY2Label.Foreground = ds.LineColor;
			ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
			ds.Symbols.FillColor = Brushes.Red;
			ds.IsY2Data = true;
			ds.SeriesName = "Simulator";
			ds.LinePattern = Statistics.basis.DataSeries.LinePatternEnum.DashDot;
		}

		private void AddChart()
		{
			m_paniers = null;
			m_simul = null;
			// A fresh style, collection and series on each call, so no series from a previous
			// month, year or game survives a redraw.
			cs = new ChartStyleGridlines2Y();
			dc = new DataCollection2Y();
			ds = new DataSeries2Y();

			dc.DataList.Clear();
			chartCanvas.Children.Clear();
			cs.ChartCanvas = chartCanvas;
			cs.TextCanvas = textCanvas;
			cs.Title = "Panier / Simulator Courbe";
			// Axis ranges are fixed whatever the data: X covers positions 1 to 31, the basket axis
			// 100 to 300 and the simulator axis 0 to 70.
			cs.Xmin = 1;
			cs.Xmax = 31;
			cs.Ymin = 100;
			cs.Ymax = 300;
			cs.YTick = 10;
			cs.XTick = 1;
			cs.Y2min = 0;
			cs.Y2max = 70;
			cs.Y2Tick = 10;
			cs.XLabel = "Jours";
			cs.YLabel = "Paniers";
			cs.Y2Label = "Simulator";
			cs.Title = "Relation entre Panier et Simulator";
			cs.GridlinePattern = ChartStyleGridlines2Y.GridlinePatternEnum.Dot;
			cs.AddChartStyle(tbTitle, tbXLabel, tbYLabel, tbY2Label);

			if (lstYear.SelectedValue != null)
			{
				NewDS();
				ds.SeriesName = "Paniers";
				byte lCpt = 1;
				// The month is the 1-based list index as a string, so January (index 0) is sent as
				// "1".
				m_paniers = GetPaniersOfMonths(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
				// X is the position in the list, not a date read from the data. A 555 entry closes
				// the current series and starts a new one while lCpt still advances. For [150,
				// 555, 170], the first series gets (1,150) and the second gets (3,170), leaving a
				// gap at 2.
				foreach (int lVal in m_paniers)
				{
					if (lVal != 555)
					{
						ds.LineSeries.Points.Add(new Point((int)lCpt, (int)lVal));
					}
					else
					{
						dc.DataList.Add(ds);
						NewDS();
					}
					lCpt++;
				}
				// Adds the last open series, which the loop only adds when it meets a 555.
				dc.DataList.Add(ds);

				NewDS2();
				m_simul = GetSimulatorsOfMonths(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
				// Restarts the position count so simulator points line up with the basket points
				// at the same position.
				lCpt = 1;
				foreach (int lVal in m_simul)
				{
					if (lVal != 555)
					{
						ds.LineSeries.Points.Add(new Point((int)lCpt, (int)lVal));
					}
					else
					{
						dc.DataList.Add(ds);
						NewDS2();
					}
					lCpt++;
				}
				dc.DataList.Add(ds);
				// Draws every collected series against cs once both lists are in.
				dc.AddLines2Y(cs);
			}
		}

		private void chartGrid_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// The text canvas follows the grid size. The first child of chartCanvas and of
			// textCanvas is kept and the rest are removed before the rebuild.
			textCanvas.Width = chartGrid.ActualWidth;
			textCanvas.Height = chartGrid.ActualHeight;
			legendCanvas.Children.Clear();
			chartCanvas.Children.RemoveRange(1, chartCanvas.Children.Count - 1);
			textCanvas.Children.RemoveRange(1, textCanvas.Children.Count - 1);

			AddChart();
		}

		private List<int> GetPaniersOfMonths(Jeu p_jeu, string p_mois, string p_year)
		{
			return CoursesProvider.GetPanierOfMonth(p_jeu, p_mois, p_year);
		}

		private List<int> GetGroupesOfMonths(Jeu p_jeu, string p_mois, string p_year)
		{
			return CoursesProvider.GetGroupesOfMonth(p_jeu, p_mois, p_year);
		}

		private List<int> GetSimulatorsOfMonths(Jeu p_jeu, string p_mois, string p_year)
		{
			return CoursesProvider.GetSimulatorOfMonth(p_jeu, p_mois, p_year);
		}

		private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			BigService.OpenHtml(sender);
		}
	}
}
