/*
 * Shows the basket values of one month as a line chart, either for the chosen game alone or for
 * TIERCE, QUARTE and QUINTE together. Month, year and game changes go through ShowCourbe, which
 * picks AddChart or AddChart3 from the text of lbl3Courbes, so that label text is the only record
 * of the display mode. Both builders clear myLineChart's canvas and data list, fetch the month
 * from CoursesProvider, split each list into series at every 555 entry and finish with AddLines.
 * Two buttons open StatPaniers and CourbePanierYear as modal dialogs for the current selection.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System;

using EVVOTIX.Statistics.basis;
using OUTSIDER.BusinessFacade.Combinaison;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;

namespace EVVOTIX.Statistics
{
	/// <summary>
	/// Logique d'interaction pour CourbePaniers.xaml
	/// </summary>
	public partial class CourbePaniers : Window
	{
		/// <summary>
		/// Series being filled; NewDS and NewDS3 overwrite it, so it must be added to DataList
		/// before either is called again.
		/// </summary>
		private DataSeriesLineChartControl ds;
		private Jeu m_jeu;
		private List<int> m_paniers;

		public CourbePaniers()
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

		private void NewDS()
		{
			ds = new DataSeriesLineChartControl();
			// The colour follows the game: TIERCE goldenrod, QUARTE navy, QUINTE forest green, any
			// other value crimson.
			ds.LineColor = (m_jeu == Jeu.TIERCE ? Brushes.Goldenrod : (m_jeu == Jeu.QUARTE ? Brushes.Navy : (m_jeu == Jeu.QUINTE ? Brushes.ForestGreen : Brushes.Crimson)));
			ds.LineThickness = 1.0;
			ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
			ds.Symbols.BorderColor = ds.LineColor;
		}

		private void NewDS3(Brush p_color)
		{
			// Like NewDS, but the caller chooses the colour, and the symbol is reset to
			// OpenDiamond on every call.
			ds = new DataSeriesLineChartControl();
			ds.LineColor = p_color;
			ds.LineThickness = 1.0;
			ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.OpenDiamond;
			ds.Symbols.BorderColor = ds.LineColor;
		}

		private void AddChart()
		{
			m_paniers = null;
			myLineChart.GridlinePattern = Statistics.basis.ChartStyleLineChartControl.GridlinePatternEnum.Dot;
			// Clears the drawn shapes and the series list so a redraw never stacks on the previous
			// one.
			myLineChart.chartCanvas.Children.Clear();
			myLineChart.ControlDataCollection.DataList.Clear();
			if (lstYear.SelectedValue != null)
			{
				NewDS();
				byte lCpt = 1;
				m_paniers = GetPaniersOfMonths(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
				// X is the 1-based position in the list. A 555 entry ends the current series and
				// opens a new one without adding a point, so the line shows a gap. For [200, 555,
				// 210], the points are (1,200) in one series and (3,210) in the next.
				foreach (int lVal in m_paniers)
				{
					if (lVal != 555)
					{
						ds.LineSeries.Points.Add(new Point((int)lCpt, (int)lVal));
					}
					else
					{
						myLineChart.ControlDataCollection.DataList.Add(ds);
						NewDS();
					}
					lCpt++;
				}
				// The last open series is added here, since the loop only adds a series when it
				// meets a 555.
				myLineChart.ControlDataCollection.DataList.Add(ds);
				myLineChart.ControlDataCollection.AddLines();
			}
		}

		private void AddChart3()
		{
			m_paniers = null;
			myLineChart.GridlinePattern = Statistics.basis.ChartStyleLineChartControl.GridlinePatternEnum.Dot;
			myLineChart.chartCanvas.Children.Clear();
			myLineChart.ControlDataCollection.DataList.Clear();
			if (lstYear.SelectedValue != null)
			{
				NewDS3(Brushes.Goldenrod);
				byte lCpt = 1;
				// Uses fixed games rather than m_jeu, so the radio buttons do not change this
				// view.
				m_paniers = GetPaniersOfMonths(Jeu.TIERCE, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
				foreach (int lVal in m_paniers)
				{
					if (lVal != 555)
					{
						ds.LineSeries.Points.Add(new Point((int)lCpt, (int)lVal));
					}
					else
					{
						myLineChart.ControlDataCollection.DataList.Add(ds);
						NewDS3(Brushes.Goldenrod);
					}
					lCpt++;
				}
				myLineChart.ControlDataCollection.DataList.Add(ds);

				NewDS3(Brushes.Navy);
				// Dot here, and Cross below, tell the three curves apart. NewDS3 resets the symbol
				// to OpenDiamond, so it is set again after every 555 split.
				ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Dot;
				lCpt = 1;
				m_paniers = GetPaniersOfMonths(Jeu.QUARTE, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
				foreach (int lVal in m_paniers)
				{
					if (lVal != 555)
					{
						ds.LineSeries.Points.Add(new Point((int)lCpt, (int)lVal));
					}
					else
					{
						myLineChart.ControlDataCollection.DataList.Add(ds);
						NewDS3(Brushes.Navy);
						ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Dot;
					}
					lCpt++;
				}
				myLineChart.ControlDataCollection.DataList.Add(ds);

				NewDS3(Brushes.ForestGreen);
				ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Cross;
				lCpt = 1;
				m_paniers = GetPaniersOfMonths(Jeu.QUINTE, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
				foreach (int lVal in m_paniers)
				{
					if (lVal != 555)
					{
						ds.LineSeries.Points.Add(new Point((int)lCpt, (int)lVal));
					}
					else
					{
						myLineChart.ControlDataCollection.DataList.Add(ds);
						NewDS3(Brushes.ForestGreen);
						ds.Symbols.SymbolType = Symbols.SymbolTypeEnum.Cross;
					}
					lCpt++;
				}
				myLineChart.ControlDataCollection.DataList.Add(ds);

				myLineChart.ControlDataCollection.AddLines();
			}
		}

		private List<int> GetPaniersOfMonths(Jeu p_jeu, string p_mois, string p_year)
		{
			return CoursesProvider.GetPanierOfMonth(p_jeu, p_mois, p_year);
		}

		private void FillYear()
		{
			lstYear.Items.Add(DateTime.Now.Year);
			lstYear.Items.Add(DateTime.Now.Year - 1);
			lstYear.Items.Add(DateTime.Now.Year - 2);
			lstYear.Items.Add(DateTime.Now.Year - 3);
			lstYear.Items.Add(DateTime.Now.Year - 4);
		}

		private void Valider_Click(object sender, MouseButtonEventArgs e)
		{
			// Opens a modal StatPaniers for the current game, month and year; this window waits
			// until it closes.
			new StatPaniers(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString()).ShowDialog();
		}

		/// <summary>
		/// Choix du type : T ou Q ou K
		/// </summary>
		private void Stat_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			string lTag=((System.Windows.Controls.RadioButton)(sender)).Tag.ToString();
			if(lTag=="T")
			{
				m_jeu=Jeu.TIERCE;
			}
			if (lTag == "Q")
			{
				m_jeu = Jeu.QUARTE;
			}
			if (lTag == "K")
			{
				m_jeu = Jeu.QUINTE;
			}
			// Redraws through ShowCourbe so the current one-curve or three-curve mode is kept.
			ShowCourbe();
		}

		/// <summary>
		/// Select Month
		/// </summary>
		private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ShowCourbe();
		}

		/// <summary>
		/// Select Year
		/// </summary>
		private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ShowCourbe();
		}

		/// <summary>
		/// Visualiser
		/// </summary>
		private void Visualiser_Click(object sender, MouseButtonEventArgs e)
		{
			ShowCourbe();
		}

		private void ValiderYear_Click(object sender, MouseButtonEventArgs e)
		{
			// Passes only the game and the year; no month goes to CourbePanierYear.
			new CourbePanierYear(m_jeu, lstYear.SelectedValue.ToString()).ShowDialog();
		}

		private void Courbe3_Click(object sender, MouseButtonEventArgs e)
		{
			// The label offers the other mode. While it contains "3", one curve is shown, so a
			// click switches to three curves and relabels; otherwise the click switches back.
			if (lbl3Courbes.Content.ToString().Contains("3"))
			{
				lbl3Courbes.Content = "Une courbe : ";
				AddChart3();
			}
			else
			{
				lbl3Courbes.Content = "Les 3 courbes :";
				AddChart();
			}
		}

		private void ShowCourbe()
		{
			// Relies on the same label texts as Courbe3_Click: "Les 3 courbes :" means
			// single-curve mode and "Une courbe : " means three curves. A changed text with or
			// without a "3" would flip the mode.
			if (lbl3Courbes.Content.ToString().Contains("3"))
			{
				AddChart();
			}
			else
			{
				AddChart3();
			}
		}

		private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			BigService.OpenHtml(sender);
		}
	}
}
