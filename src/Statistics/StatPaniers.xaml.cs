/*
 * Shows, for one bet type, how often races fell into each numbered basket, for a given month or
 * for the whole year. The caller supplies the game, month and year. The constructor ticks the
 * matching radio button and loads the monthly view. Clicking the period label flips basculePeriode
 * between 'M' and 'Y'. Each load fills the column chart from StatsProvider and then writes the
 * count labels via AfficheStatSortie.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;
using OUTSIDER.BusinessFacade.Course;
using EVVOTIX.BLL.CommonServices;
using OUTSIDER.BusinessFacade.Combinaison;
using StatsProvider = EVVOTIX.Model.Programme.StatsProvider;

namespace EVVOTIX.Statistics
{
	/// <summary>
	/// Logique d'interaction pour StatPaniers.xaml
	/// </summary>
	public partial class StatPaniers : Window
	{
		private char basculePeriode = 'M';
		private Jeu m_jeu;
		private string m_mois;
		/// <summary>
		/// Month text from BigService.GetStringMonth, kept so it can be put back when returning
		/// from year mode.
		/// </summary>
		private string m_moisLetter;
		private string m_year;
		private Stat m_paniers;

		public StatPaniers(Jeu p_jeu, string p_mois, string p_year)
		{
			InitializeComponent();
			m_mois = p_mois;
			m_year = p_year;
			m_jeu = p_jeu;
			m_moisLetter = BigService.GetStringMonth(m_mois);
			lblMois.Content = m_moisLetter;
			lblYear.Content = m_year;
			// AUTRES matches none of these checks, so no radio button is ticked for it.
			if (m_jeu == Jeu.TIERCE)
			{
				rdT.IsChecked = true;
			}
			if (m_jeu == Jeu.QUARTE)
			{
				rdQ.IsChecked = true;
			}
			if (m_jeu == Jeu.QUINTE)
			{
				rdK.IsChecked = true;
			}

			LoadBarChartDataMonth();
		}

		private void VisuYearBarre_Click(object sender, MouseButtonEventArgs e)
		{
			if (basculePeriode == 'M')
			{
				lblPeriode.Content = " Voir sur le mois :";
				basculePeriode = 'Y';
				// In year mode the month label shows "Année" instead of a month name.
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
		/// Share of the month's races in each basket, then the counts below the chart.
		/// </summary>
		private void LoadBarChartDataMonth()
		{
			((ColumnSeries)paniersChart.Series[0]).ItemsSource = StatsProvider.GetStatPaniersBarre(m_jeu, m_mois, m_year);
			// The chart is filled outside any try, so a provider failure here is not caught,
			// unlike the counts below.
			AfficheStatSortie(m_jeu, "MONTH");
		}

		/// <summary>
		/// Year counterpart of LoadBarChartDataMonth: the chart and counts cover m_year only.
		/// </summary>
		private void LoadBarChartDataYear()
		{
			((ColumnSeries)paniersChart.Series[0]).ItemsSource = StatsProvider.GetStatPaniersBarre(m_jeu, m_year);
			AfficheStatSortie(m_jeu, "YEAR");
		}

		private void AfficheStatSortie(Jeu p_jeu, string p_periode)
		{
			ResetGrilleStat();
			try
			{
				// Only the exact string "MONTH" selects the monthly query; anything else falls
				// through to the yearly one.
				if (p_periode == "MONTH")
				{
					m_paniers = StatsProvider.GetStatSortiePaniers(m_jeu, m_mois, m_year);
				}
				else
				{
					m_paniers = StatsProvider.GetStatSortiePaniers(m_jeu, m_year);
				}

				lblTotRace.Content = m_paniers.TotCourse.ToString() + " courses";
	
				// Stats holds 20 counts: indices 0–18 go to baskets P12–P30 and index 19 to PXX,
				// e.g. Stats[3] = 7 shows "7 fois" on lblP15.
				lblP12.Content = m_paniers.Stats[0].ToString() + " fois";
				lblP13.Content = m_paniers.Stats[1].ToString() + " fois";
				lblP14.Content = m_paniers.Stats[2].ToString() + " fois";
				lblP15.Content = m_paniers.Stats[3].ToString() + " fois";
				lblP16.Content = m_paniers.Stats[4].ToString() + " fois";
				lblP17.Content = m_paniers.Stats[5].ToString() + " fois";
				lblP18.Content = m_paniers.Stats[6].ToString() + " fois";
				lblP19.Content = m_paniers.Stats[7].ToString() + " fois";
				lblP20.Content = m_paniers.Stats[8].ToString() + " fois";
				lblP21.Content = m_paniers.Stats[9].ToString() + " fois";
				lblP22.Content = m_paniers.Stats[10].ToString() + " fois";
				lblP23.Content = m_paniers.Stats[11].ToString() + " fois";
				lblP24.Content = m_paniers.Stats[12].ToString() + " fois";
				lblP25.Content = m_paniers.Stats[13].ToString() + " fois";
				lblP26.Content = m_paniers.Stats[14].ToString() + " fois";
				lblP27.Content = m_paniers.Stats[15].ToString() + " fois";
				lblP28.Content = m_paniers.Stats[16].ToString() + " fois";
				lblP29.Content = m_paniers.Stats[17].ToString() + " fois";
				lblP30.Content = m_paniers.Stats[18].ToString() + " fois";
				lblPXX.Content = m_paniers.Stats[19].ToString() + " fois";
			}
			catch (NullReferenceException)
			{
				// Labels already filled before the exception keep their values; only the total
				// label shows the error.
				lblTotRace.Content = "Erreur data";
			}
			catch (Exception)
			{
				lblTotRace.Content = "Erreur data";
			}
		}

		private void ResetGrilleStat()
		{
			// Run before each fetch so counts from the other period never stay next to new ones.
			lblP12.Content = "";
			lblP13.Content = "";
			lblP14.Content = "";
			lblP15.Content = "";
			lblP16.Content = "";
			lblP17.Content = "";
			lblP18.Content = "";
			lblP19.Content = "";
			lblP20.Content = "";
			lblP21.Content = "";
			lblP22.Content = "";
			lblP23.Content = "";
			lblP24.Content = "";
			lblP25.Content = "";
			lblP26.Content = "";
			lblP27.Content = "";
			lblP28.Content = "";
			lblP29.Content = "";
			lblP30.Content = "";
			lblPXX.Content = "";
			lblTotRace.Content = "";
		}

		private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			BigService.OpenHtml(sender);
		}
	}
}
