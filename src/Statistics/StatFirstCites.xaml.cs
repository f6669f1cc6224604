/*
 * Computes, for one month or one whole year of races, how often the horses with the most (or
 * fewest) citations reach the arrival, and shows the shares in a grid. The game buttons and the
 * launch image call GoGoGo, which runs GoStat or GoStatYear depending on m_periode. Both walk the
 * days of the period, fetch each race's citation counts and arrival, rank horses with TriCitation,
 * count how many of the ranked window arrived, and hand the tallies to afficheResult. The fields
 * m_jeu, m_dir and m_periode keep the user's choices between clicks, while changing month, year,
 * window or direction only clears the grid until the next run.
 */
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.BLL.Statistiques;
using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade;
using OUTSIDER.BusinessFacade.Combinaison;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace EVVOTIX.Statistics
{
	/// <summary>
	/// Logique d'interaction pour StatFirstCites.xaml
	/// </summary>
	public partial class StatFirstCites : Window
	{

		int[,] tabprociter= new int[17,6];
		Jeu m_jeu;
		Dir m_dir;
		string Arriv_M_A;
		char m_periode = 'M';

		public StatFirstCites()
		{
			InitializeComponent();

			// SelectedIndex is zero-based, so the current month becomes Month-1 here and GoStat
			// later gets SelectedIndex+1 back.
			lstMois.SelectedIndex =System.DateTime.Now.Month -1;
			FillYear();

			lstFenetre.Items.Add(5);
			lstFenetre.Items.Add(6);
			lstFenetre.Items.Add(7);
			lstFenetre.Items.Add(8);
			lstFenetre.Items.Add(9);
			lstFenetre.Items.Add(10);

			lstYear.SelectedIndex = 0;
			// Index 4 of the window list 5..10 selects 9 horses by default.
			lstFenetre.SelectedIndex = 4;
		}

		private void RazGrille()
		{
			foreach (UIElement child in Grille.Children)
			{
				// Only cells right of column 0 and below row 2 hold results, and each of them must
				// be a Label or the cast throws.
				if (Grid.GetColumn(child) != 0 && Grid.GetRow(child) > 2)
				{
					Label c1 = (Label)child;
					c1.Content = "";
				}
			}
			lblTotRace.Content = "";
		}

		/// <summary>
		/// Returns the numbers "1".."20" of the p_x most cited (UP) or least cited horses, in sort
		/// order. p_tabcite holds horse n at index n, and p_x is at most 10. Unused slots stay "0", so
		/// p_x=5 fills tab[0..4] and leaves tab[5..9] at "0".
		/// </summary>
		private string[] TriCitation(byte[] p_tabcite, byte p_x)
		{
			string[] tab = new string[10];   // contient la suite créée
			Dictionary<string, double> dico; // dictionnaire dans lequel seront calculés les intervalles pour chaques numéros

			//initialisation du tableau
			for (int i = 0; i < 10; i += 1) tab[i] = "0";

			// remplissage du dico   num,valeur
			dico = new Dictionary<string, double>();
			// Index 0 of p_tabcite is never read, so the array needs at least 21 entries for
			// horses 1 to 20.
			for (byte i = 0; i < 20; i += 1) dico.Add((i + 1).ToString(), p_tabcite[i + 1]);

			//tri du dic dans tab en fonction de la direction
			int count = 0;
			if (m_dir == Dir.UP)
			{
				// OrderByDescending and OrderBy are stable, so horses with equal counts keep the
				// order in which dico enumerates them.
				foreach (var pair in dico.OrderByDescending(point => point.Value).Take(p_x))
				{
					tab[count] = pair.Key;
					count++;
				}
			}
			else
			{
				foreach (var pair in dico.OrderBy(point => point.Value).Take(p_x))
				{
					tab[count] = pair.Key;
					count++;
				}
			}

			return tab;
		}

		private void GoStat(int p_mois, int p_year)
		{
			Pbar.Value = 0;

			byte[] cites = new byte[20]; // stocke les citations des 20 chevaux pour une course
			string[] tripart = new string[10]; // stocke les x chevaux dans l'ordre des tris des citations
			int[,] stat = new int[1, 6]; // tableau des résultats
			int nb;
			int count = 0;

			RazGrille();

			for (int i = 0; i < 20; i += 1)  cites[i] = 0;

			// The race count comes from the provider, not from the days looped below, and is both
			// the progress maximum and the divisor of every percentage.
			int nbrCourse = CoursesProvider.GetNbrCourseInMonth(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));

			nb = nbrCourse;

			lblTotRace.Content = nb.ToString() + " courses";
			Arriv_M_A = "";

			// With no races the bar keeps its previous maximum and afficheResult later writes
			// nothing.
			if (nb != 0) Pbar.Maximum = nb;
	

			for (int i = 1; i <= DateTime.DaysInMonth(p_year, p_mois); i += 1)
			{
				// Arriv_M_A comes back empty on days without a race; those days are skipped and do
				// not advance the bar.
				cites = DataCourse.GetCitationOfOneCource(p_year, p_mois, i, out Arriv_M_A);

				if (Arriv_M_A != "")
				{

					tripart = TriCitation(cites, Convert.ToByte(lstFenetre.SelectedItem.ToString()));
					string[] chevArriv = BigService.ConvertArrivToString(Arriv_M_A);
					// The returned count indexes a column of stat, so it must stay within 0 to 5.
					count = StatisticProvider.CombienChevauxTrouverForOneProno(m_jeu, tripart, chevArriv, Convert.ToInt32(lstFenetre.SelectedValue.ToString()));
					stat[0, count]=stat[0, count]+1;

					// Makes columns 1 to 5 cumulative, each meaning at least that many found,
					// while column 0 counts races with none; count=3 increments columns 3, 2 and 1
					// and leaves column 0 alone.
					while (count > 0)
					{
						count--;
						if (count != 0) stat[0, count] = stat[0, count] + 1;
					}

					//RAZ tableaux
					for (int x = 0; x < 21; x += 1) cites[x] = 0;
					for (int x = 0; x < 10; x += 1) tripart[x] = "0";

					// Invoking at Background priority from the UI thread lets pending
					// higher-priority work such as rendering run first, so the bar repaints while
					// the loop is still going.
					Pbar.Dispatcher.Invoke(() => Pbar.Value = Pbar.Value + 1, System.Windows.Threading.DispatcherPriority.Background);
					count = 0;
				}

			}

			afficheResult(nb, stat);


		}

		private void GoStatYear(int p_year)
		{
			byte[] cites = new byte[20]; // stocke les citations des 20 chevaux pour une course
			string[] tripart = new string[10]; // stocke les x chevaux dans l'ordre des tris des citations
			int[,] stat = new int[1, 6]; // tableau des résultats
			int nb;
			int count = 0;

			RazGrille();

			for (int i = 0; i < 20; i += 1)  cites[i] = 0;

			int nbrCourse = CoursesProvider.GetNbrCourseInYear(Convert.ToInt32(lstYear.SelectedValue.ToString())); 

			nb = nbrCourse;

			lblTotRace.Content = nb.ToString() + " courses";
			Arriv_M_A = "";

			if (nb != 0) Pbar.Maximum = nb;

			// Walks every day number of the year, 366 in a leap year.
			for (int i = 1; i <= (DateTime.IsLeapYear(p_year) ? 366 : 365); i += 1)
			{
				// The key is the digits of the day of the year i followed by the year digits, so
				// i=12 gives 12 and then the four year digits.
				cites = DataCourse.GetCitationOfOneCource(Convert.ToInt32(i.ToString()+lstYear.SelectedValue.ToString()), out Arriv_M_A);

				if (Arriv_M_A != "")
				{

					tripart = TriCitation(cites, Convert.ToByte(lstFenetre.SelectedItem.ToString()));
					string[] chevArriv = BigService.ConvertArrivToString(Arriv_M_A);
					// Same tally as in GoStat: one column for the exact count, then every lower
					// column down to 1.
					count = StatisticProvider.CombienChevauxTrouverForOneProno(m_jeu, tripart, chevArriv, Convert.ToInt32(lstFenetre.SelectedValue.ToString()));
					stat[0, count] = stat[0, count] + 1;

					while (count > 0)
					{
						count--;
						if (count != 0) stat[0, count] = stat[0, count] + 1;
					}

					//RAZ tableaux
					for (int x = 0; x < 21; x += 1) cites[x] = 0;
					for (int x = 0; x < 10; x += 1) tripart[x] = "0";

					Pbar.Dispatcher.Invoke(() => Pbar.Value = Pbar.Value + 1, System.Windows.Threading.DispatcherPriority.Background);
					count = 0;
				}

			}

			afficheResult(nb, stat);


		}

		private void afficheResult(int total, int[,] resul)
		{

			// When total is 0 nothing is written, so the grid stays as RazGrille left it and the
			// bar is not reset.
			if (total != 0)
			{
				// Each label shows one column as a share of total with at most two decimals: 3
				// races out of 40 gives 7.5 %, and lbl3x1 holds column 0, the races with no horse
				// found.
				lbl3x1.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[0, 0]) / total * 100) + " %";
				lbl3x2.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[0, 1]) / total * 100) + " %";
				lbl3x3.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[0, 2]) / total * 100) + " %";
				lbl3x4.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[0, 3]) / total * 100) + " %";
				lbl3x5.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[0, 4]) / total * 100) + " %";
				lbl3x6.Content = String.Format("{0:##0.##}", Convert.ToDouble(resul[0, 5]) / total * 100) + " %";

				// For TIERCE lbl3x5 and lbl3x6 are blanked, for QUARTE only lbl3x6; the other
				// games keep all six.
				if (m_jeu == Jeu.TIERCE)
				{
					EffaceCaseInutileT();
				}
				else if (m_jeu == Jeu.QUARTE)
				{
					EffaceCaseInutileQ();
				}

				Pbar.Value = 0;
			}
		}

		private void EffaceCaseInutileT()
		{
			lbl3x5.Content = "";
			lbl3x6.Content = "";
		}

		private void EffaceCaseInutileQ()
		{
			lbl3x6.Content = "";
		}

		private void FillYear()
		{
			lstYear.Items.Add(DateTime.Now.Year);
			lstYear.Items.Add(DateTime.Now.Year-1);
			lstYear.Items.Add(DateTime.Now.Year-2);
			lstYear.Items.Add(DateTime.Now.Year-3);
			lstYear.Items.Add(DateTime.Now.Year-4);
		}

		private void lstYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			RazGrille();
		}

		private void lstMois_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			RazGrille();
		}

		private void Stat_Click(object sender, RoutedEventArgs e)
		{
			// The radio button's Tag picks the game; any other tag leaves m_jeu as it was.
			string junk = ((RadioButton)sender).Tag.ToString();
			
			if (junk == "T") m_jeu = Jeu.TIERCE;
			if (junk == "Q") m_jeu = Jeu.QUARTE;
			if (junk == "K") m_jeu = Jeu.QUINTE;
			if (junk == "A") m_jeu = Jeu.AUTRES;

			GoGoGo();
		}

		private void VisuStat_Click(object sender, MouseButtonEventArgs e)
		{
			// The month controls' visibility doubles as the period state, and lblPeriode always
			// names the period the next click would switch to.
			if (lblMois.Visibility.Equals(Visibility.Visible))
			{
				lblMois.Visibility = Visibility.Hidden;
				lstMois.Visibility = Visibility.Hidden;

				GoStatYear(Convert.ToInt32(lstYear.SelectedValue.ToString()));
				lblPeriode.Content = " Voir sur le mois :";
				m_periode = 'A';
			}
			else
			{
				lblPeriode.Content = " Voir sur l'année :";
				lblMois.Visibility = Visibility.Visible;
				lstMois.Visibility = Visibility.Visible; 

				GoStat(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));
				m_periode = 'M';
			}
		}



		private void LancerStat_Click(object sender, MouseButtonEventArgs e)
		{
			GoGoGo();
		}

		private void lstFenetre_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			RazGrille();
			lblQuestion.Content = "Parmi les " + lstFenetre.SelectedValue.ToString() + " plus cités, combien sont à l'arrivée ?";
		}

		private void GoGoGo()
		{
			// Any m_periode other than 'M' runs the yearly statistics.
			if ( m_periode == 'M')
			{
				GoStat(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));
			}
			else 
			{
				GoStatYear(Convert.ToInt32(lstYear.SelectedValue.ToString()));
			}
		}

		private void InverseDir_Click(object sender, MouseButtonEventArgs e)
		{
			// The sender must be an Image; the grid is cleared here but only recomputed on the
			// next run.
			Image i = (Image)sender;
			RazGrille();

			if (m_dir == Dir.UP)
			{
				BigService.DisableImage(i);
				lblDir.Content = "moins cités.";
				lblQuestion.Content = "Parmi les " + lstFenetre.SelectedValue.ToString() + " moins cités, combien sont à l'arrivée ?";
				m_dir = Dir.DOWN;
			}
			else
			{
				BigService.EnableImage(i);
				lblDir.Content = "plus cités.";
				lblQuestion.Content = "Parmi les " + lstFenetre.SelectedValue.ToString() + " plus cités, combien sont à l'arrivée ?";
				m_dir = Dir.UP;
			}
		}


		private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			BigService.OpenHtml(sender);
		}



	}
}
