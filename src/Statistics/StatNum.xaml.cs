/*
 * Shows, for a chosen bet type (Tiercé, Quarté or Quinté), what percentage of races fell into each
 * category of consecutive numbers, either for one month or for a whole year. The radio buttons set
 * m_jeu. Clicking the period label flips m_periode between 'M' (month) and 'A' (year). Every
 * trigger then calls one of the two AfficheStat overloads, chosen by m_periode. Each overload
 * clears the labels, fetches a Stat from StatsProvider and writes one percentage label per
 * category.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;
using EVVOTIX.BLL.CommonServices;
using StatsProvider = EVVOTIX.Model.Programme.StatsProvider;
using EVVOTIX.Model.Programme;

namespace EVVOTIX.Statistics
{
	/// <summary>
	/// Logique d'interaction pour StatNum.xaml
	/// </summary>
	public partial class StatNum : Window
	{
		/// <summary>
		/// Latest Stat fetched; its Stats entries are divided by TotCourse to get each percentage.
		/// </summary>
		private Stat m_seri;
		private Jeu m_jeu;
		/// <summary>
		/// 'M' means month mode (month and year lists used); 'A' means year mode (month list
		/// hidden).
		/// </summary>
		private char m_periode = 'M';

		public StatNum()
		{
			InitializeComponent();
			// FillYear must run before SelectedIndex = 0 below, because index 0 only exists once
			// the years are added.
			FillYear();
			// SelectedIndex is zero-based, so the current month 5 becomes index 4; handlers add 1
			// back to send "5".
			lstMois.SelectedIndex = DateTime.Now.Month - 1;
			lstYear.SelectedIndex = 0;
		}

		private void FillYear()
		{
			// Index 0 is the current year Y, followed by Y-1 down to Y-4, so selecting index 0
			// picks the current year.
			lstYear.Items.Add(DateTime.Now.Year);
			lstYear.Items.Add(DateTime.Now.Year - 1);
			lstYear.Items.Add(DateTime.Now.Year - 2);
			lstYear.Items.Add(DateTime.Now.Year - 3);
			lstYear.Items.Add(DateTime.Now.Year - 4);
		}

		private void AfficheStat(Jeu p_jeu, string p_month, string p_year)
		{
			// Clearing first means no figures from the previous selection stay on screen if the
			// fetch fails or returns zero races.
			ResetStat();
			try
			{
				m_seri = StatsProvider.GetStatNum(p_jeu, p_month, p_year);
				lblTotRace.Content = m_seri.TotCourse.ToString() + " courses";
				int nbrejours = m_seri.TotCourse;

				// With zero races nothing is divided; the labels stay empty and only "0 courses"
				// is shown.
				if (nbrejours != 0)
				{
					 // Tiercé
					if (p_jeu == Jeu.TIERCE)
					{
						// Percentage is Stats[i] / TotCourse × 100 with one decimal, e.g. a value
						// of 12.0 over 40 races shows "30.0 %". Tiercé fills three categories and
						// blanks the last two.
						lblnoseri.Content = ((m_seri.Stats[0] / nbrejours) * 100).ToString("F1") + " %";
						lblseri2.Content = ((m_seri.Stats[1] / nbrejours) * 100).ToString("F1") + " %";
						lblseri3.Content = ((m_seri.Stats[2] / nbrejours) * 100).ToString("F1") + " %";
						lblseri4.Content = "";
						lblseri5.Content = "";
					}

					// Quarté
					if (p_jeu == Jeu.QUARTE)
					{
						// Quarté uses four categories, so only the fifth label is blanked.
						lblnoseri.Content = ((m_seri.Stats[0] / nbrejours) * 100).ToString("F1") + " %";
						lblseri2.Content = ((m_seri.Stats[1] / nbrejours) * 100).ToString("F1") + " %";
						lblseri3.Content = ((m_seri.Stats[2] / nbrejours) * 100).ToString("F1") + " %";
						lblseri4.Content = ((m_seri.Stats[3] / nbrejours) * 100).ToString("F1") + " %";
						lblseri5.Content = "";
					}

					// Quinté
					if (p_jeu == Jeu.QUINTE)
					{
						// Quinté uses all five Stats entries; fewer entries throw and end in the
						// error message below.
						lblnoseri.Content = ((m_seri.Stats[0] / nbrejours) * 100).ToString("F1") + " %";
						lblseri2.Content = ((m_seri.Stats[1] / nbrejours) * 100).ToString("F1") + " %";
						lblseri3.Content = ((m_seri.Stats[2] / nbrejours) * 100).ToString("F1") + " %";
						lblseri4.Content = ((m_seri.Stats[3] / nbrejours) * 100).ToString("F1") + " %";
						lblseri5.Content = ((m_seri.Stats[4] / nbrejours) * 100).ToString("F1") + " %";
					}
				}
				else
				{
					ResetStat();
				}
			}
			catch (NullReferenceException)
			{
				// Reached, for example, when the provider returns null and TotCourse is read. The
				// labels are cleared again and the total label shows the error text.
				ResetStat();
				lblTotRace.Content = "Erreur récupération données";
			}
			catch (Exception)
			{
				ResetStat();
				lblTotRace.Content = "Erreur récupération données";
			}
		}

		/// <summary>
		/// Year-wide version of the overload above: it asks for a year only and formats the same
		/// way.
		/// </summary>
		private void AfficheStat(Jeu p_jeu, string p_year)
		{
			ResetStat();
			try
			{
				m_seri = Model.Programme.StatsProvider.GetStatNum(p_jeu, p_year);
				lblTotRace.Content = m_seri.TotCourse.ToString() + " courses";
				int nbrejours = m_seri.TotCourse;
	
				if (nbrejours != 0)
				{
					// Tiercé
					if (p_jeu == Jeu.TIERCE)
					{
						lblnoseri.Content = ((m_seri.Stats[0] / nbrejours) * 100).ToString("F1") + " %";
						lblseri2.Content = ((m_seri.Stats[1] / nbrejours) * 100).ToString("F1") + " %";
						lblseri3.Content = ((m_seri.Stats[2] / nbrejours) * 100).ToString("F1") + " %";
						lblseri4.Content = "";
						lblseri5.Content = "";
					}

					// Quarté
					if (p_jeu == Jeu.QUARTE)
					{
						lblnoseri.Content = ((m_seri.Stats[0] / nbrejours) * 100).ToString("F1") + " %";
						lblseri2.Content = ((m_seri.Stats[1] / nbrejours) * 100).ToString("F1") + " %";
						lblseri3.Content = ((m_seri.Stats[2] / nbrejours) * 100).ToString("F1") + " %";
						lblseri4.Content = ((m_seri.Stats[3] / nbrejours) * 100).ToString("F1") + " %";
						lblseri5.Content = "";
					}

					// Quinté
					if (p_jeu == Jeu.QUINTE)
					{
						lblnoseri.Content = ((m_seri.Stats[0] / nbrejours) * 100).ToString("F1") + " %";
						lblseri2.Content = ((m_seri.Stats[1] / nbrejours) * 100).ToString("F1") + " %";
						lblseri3.Content = ((m_seri.Stats[2] / nbrejours) * 100).ToString("F1") + " %";
						lblseri4.Content = ((m_seri.Stats[3] / nbrejours) * 100).ToString("F1") + " %";
						lblseri5.Content = ((m_seri.Stats[4] / nbrejours) * 100).ToString("F1") + " %";
					}
				}
				else
				{
					ResetStat();
				}
			}
			catch (NullReferenceException)
			{
				ResetStat();
				lblTotRace.Content = "Erreur récupération données";
			}
			catch (Exception)
			{
				ResetStat();
				lblTotRace.Content = "Erreur récupération données";
			}
		}

		private void Stat_Click(object sender, RoutedEventArgs e)
		{
			// Tags map "T", "Q", "K" and "A" to the four games; any other tag leaves m_jeu as it
			// was.
			string jeuselect = ((RadioButton)sender).Tag.ToString();
			if (jeuselect == "T")
			{
				m_jeu = Jeu.TIERCE;
			}
			if (jeuselect == "Q")
			{
				m_jeu = Jeu.QUARTE;
			}
			if (jeuselect == "K")
			{
				m_jeu = Jeu.QUINTE;
			}

			// AUTRES matches no branch in AfficheStat, so only the race total is shown and all
			// percentage labels stay empty.
			if (jeuselect == "A")
			{
				m_jeu = Jeu.AUTRES;
			}

			// The same game is reloaded for the current period mode, so switching games keeps the
			// month/year selection.
			if (m_periode == 'M')
			{
				AfficheStat(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
			}
			else
			{
				AfficheStat(m_jeu, lstYear.SelectedValue.ToString());
			}
		}

		private void ResetStat()
		{
			lblnoseri.Content = "";
			lblseri2.Content = "";
			lblseri3.Content = "";
			lblseri4.Content = "";
			lblseri5.Content = "";
			// Any game other than TIERCE or QUARTE, including AUTRES and m_jeu's initial value,
			// gets the Quinté title.
			this.Title = m_jeu == Jeu.TIERCE ? "Numéros consécutifs Tiercé" : (m_jeu == Jeu.QUARTE ? "Numéros consécutifs Quarté" : "Numéros consécutifs Quinté");
			lblTotRace.Content = "";
		}

		private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// No null check here, unlike lstMois_SelectionChanged, so this relies on a year
			// already being selected.
			if (m_periode == 'M')
			{
				AfficheStat(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
			}
			else
			{
				AfficheStat(m_jeu, lstYear.SelectedValue.ToString());
			}
		}

		private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (m_periode == 'M')
			{
				// Guards the moment the constructor selects the month before any year is selected.
				if (lstYear.SelectedValue != null)
				{
					AfficheStat(m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString());
				}
			}
			else
			{
				if (lstYear.SelectedValue != null)
				{
					AfficheStat(m_jeu, lstYear.SelectedValue.ToString());
				}
			}
		}

		private void StatYear_Click( object sender, System.Windows.Input.MouseButtonEventArgs e )
		{
			// Visibility of lblMois is the toggle state. It is kept in step with m_periode because
			// both are changed together in each branch.
			if ( lblMois.Visibility == System.Windows.Visibility.Visible ) // Voir résulats sur l'année
			{
				lblMois.Visibility = System.Windows.Visibility.Hidden;
				lstMois.Visibility = System.Windows.Visibility.Hidden;
				m_periode = 'A';
				// The label names the mode a further click will switch to, not the current one.
				lblPeriode.Content = " Voir sur le mois :";
				if ( lstYear.SelectedIndex != -1 )
				{
					AfficheStat( m_jeu, lstYear.SelectedValue.ToString() );
				}
			}
			else // Voir résultats sur un mois précis
			{
				m_periode = 'M';
				lblPeriode.Content = " Voir sur l'année :";
				lblMois.Visibility = System.Windows.Visibility.Visible;
				lstMois.Visibility = System.Windows.Visibility.Visible;
				// Reloads only when both lists have a selection, since both values are needed for
				// the monthly query.
				if ( lstMois.SelectedIndex != -1 && lstYear.SelectedIndex != -1 )
				{
					AfficheStat( m_jeu, (lstMois.SelectedIndex + 1).ToString(), lstYear.SelectedValue.ToString() );
				}
			}
		}

		private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Passes the clicked element itself to BigService.OpenHtml.
			BigService.OpenHtml(sender);
		}
	}
}
