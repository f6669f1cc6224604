/*
 * Builds a WPF window that measures, for a chosen month or year, how often each of the five
 * tocards of a race finished in the counted arrival places, broken down by the citation value that
 * tocard had. GoStat or GoStatYear walks each day of the period, loads the tocards, citations and
 * arrival of that day's race through DataCourse, skips days with no arrival, and scores each
 * tocard with citation, which marks hits in the shared tabprociter table for the current race
 * only. Hits are summed into a local resultat table, and the per-race citation values and scores
 * are kept in the toctoc and toc…Arriv fields, or in their year variants keyed by race date.
 * afficheResult then divides hits by the number of races with the same citation value for each
 * rank and writes percentages into the grid labels, and VisuCourbe_Click hands the kept lists to a
 * curve window. Whether the month path or the year path runs is decided in every handler by
 * whether lblMois is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using OUTSIDER.BusinessFacade.Combinaison;


namespace EVVOTIX.Statistics
{
	/// <summary>
	/// Logique d'interaction pour StatTocard.xaml
	/// </summary>
	public partial class StatTocard:Window
	{
		//Variables généerales
		private int[,] tabprociter = new int[17, 5];
		/// <summary>
		/// Game type chosen in Stat_Click. citation uses it to decide whether 3, 4 or 5 arrival
		/// places count as a hit, and any other value counts none.
		/// </summary>
		private Jeu m_jeu;
		/// <summary>
		/// Label text passed unchanged to both curve windows.
		/// </summary>
		private string m_jeuS = " Tiercé";

		//Variable de résultats
		private List<int> toctoc1 = new List<int>();
		/// <summary>
		/// Together with toctoc1, one list per tocard rank (first to fifth tocard of the race).
		/// Each holds the citation value of that rank's tocard for every processed race of the
		/// month, in day order.
		/// </summary>
		private List<int> toctoc2 = new List<int>();
		private List<int> toctoc3 = new List<int>();
		private List<int> toctoc4 = new List<int>();
		private List<int> toctoc5 = new List<int>();

		/// <summary>
		/// Parallel to the toctoc lists, with one entry per processed race. The entry is 3 when
		/// that rank's tocard finished in the counted places and 1 otherwise, as returned by
		/// citation.
		/// </summary>
		private List<int> toc1Arriv = new List<int>();
		private List<int> toc2Arriv = new List<int>();
		private List<int> toc3Arriv = new List<int>();
		private List<int> toc4Arriv = new List<int>();
		private List<int> toc5Arriv = new List<int>();

		//Variable de résultats pour les années
		private List<KeyValuePair<DateTime, double>> ytoctoc1 = new List<KeyValuePair<DateTime, double>>();
		/// <summary>
		/// Year counterparts of the toctoc lists. Each entry pairs the race date from
		/// CoursesProvider with the citation value.
		/// </summary>
		private List<KeyValuePair<DateTime, double>> ytoctoc2 = new List<KeyValuePair<DateTime, double>>();
		private List<KeyValuePair<DateTime, double>> ytoctoc3 = new List<KeyValuePair<DateTime, double>>();
		private List<KeyValuePair<DateTime, double>> ytoctoc4 = new List<KeyValuePair<DateTime, double>>();
		private List<KeyValuePair<DateTime, double>> ytoctoc5 = new List<KeyValuePair<DateTime, double>>();

		/// <summary>
		/// Year counterparts of the toc…Arriv lists. Each entry pairs the race date with the 3 or 1
		/// score.
		/// </summary>
		private List<KeyValuePair<DateTime, double>> ytoc1Arriv = new List<KeyValuePair<DateTime, double>>();
		private List<KeyValuePair<DateTime, double>> ytoc2Arriv = new List<KeyValuePair<DateTime, double>>();
		private List<KeyValuePair<DateTime, double>> ytoc3Arriv = new List<KeyValuePair<DateTime, double>>();
		private List<KeyValuePair<DateTime, double>> ytoc4Arriv = new List<KeyValuePair<DateTime, double>>();
		private List<KeyValuePair<DateTime, double>> ytoc5Arriv = new List<KeyValuePair<DateTime, double>>();

		public StatTocard ()
		{
			InitializeComponent();
			// SelectedIndex is zero-based while Month runs from 1 to 12, so this preselects the
			// current month. Callers add 1 back before querying.
			lstMois.SelectedIndex = DateTime.Now.Month - 1;
			// FillYear lists the current year first, so selecting index 0 picks the current year.
			FillYear();
			lstYear.SelectedIndex = 0;
		}

		/// <summary>
		/// Blanks every result cell, meaning labels outside column 0 and below row 2, and clears
		/// lblTotRace. VisuCourbe_Click treats an empty lblTotRace as statistics not yet run, so
		/// any clear forces a new run before curves can be shown.
		/// </summary>
		private void RazGrille ()
		{
			foreach(Label l in Grille.Children)
				if(Grid.GetColumn(l) != 0 && Grid.GetRow(l) > 2)
					l.Content = "";

			lblTotRace.Content = "";
		}

		/// <summary>
		/// Runs after afficheResult to blank cells whose percentage came out as NaN or infinity.
		/// This happens when GetTotalOfTrancheCite returns 0: 0/0 gives NaN and a nonzero count
		/// over 0 gives infinity. The check compares the formatted text against the exact strings
		/// "NaN %" and "∞ %".
		/// </summary>
		private void FormatNaNGrille ()
		{
			foreach(Label l in Grille.Children)
				if(Grid.GetColumn(l) != 0 && Grid.GetRow(l) > 2)
					l.Content = l.Content.ToString() == "NaN %" || l.Content.ToString() == "∞ %" ? "" : l.Content;
		}

		/// <summary>
		///  Cette fonction assigne 3 points pour un tocard cité sur la course du mois
		/// </summary>
		private int citation (Jeu jeu, byte qui, byte p_toc, byte kqui, string[] arri)
		{
			// Counts how many of the first 3 (TIERCE), 4 (QUARTE) or 5 (QUINTE) arrival entries
			// equal horse number p_toc; any other game leaves the count at 0. Each entry read must
			// convert to a byte. Example: QUARTE, p_toc 7 and arrival 3, 7, 12, 1 gives a count of
			// 1.
			int pnt = 0;
			switch(jeu)
			{
				case Jeu.TIERCE:
					pnt = 0;
					if(p_toc == Convert.ToByte(arri[0])) pnt++;
					if(p_toc == Convert.ToByte(arri[1])) pnt++;
					if(p_toc == Convert.ToByte(arri[2])) pnt++;
					break;
				case Jeu.QUARTE:
					pnt = 0;
					if(p_toc == Convert.ToByte(arri[0])) pnt++;
					if(p_toc == Convert.ToByte(arri[1])) pnt++;
					if(p_toc == Convert.ToByte(arri[2])) pnt++;
					if(p_toc == Convert.ToByte(arri[3])) pnt++;
					break;
				case Jeu.QUINTE:
					pnt = 0;
					if(p_toc == Convert.ToByte(arri[0])) pnt++;
					if(p_toc == Convert.ToByte(arri[1])) pnt++;
					if(p_toc == Convert.ToByte(arri[2])) pnt++;
					if(p_toc == Convert.ToByte(arri[3])) pnt++;
					if(p_toc == Convert.ToByte(arri[4])) pnt++;
					break;
			}

			// A hit marks cell [citation value qui, rank kqui] for the current race, so qui must
			// be below 17 to index the table. Each rank is scored once per race, so a cell reaches
			// at most 1 before GoStat or GoStatYear resets it.
			if(pnt != 0) tabprociter[qui, kqui] += 1;

			// The returned score ignores how many places matched: any hit gives 3 and no hit gives
			// 1. In the example above the result is 3.
			pnt = pnt > 0 ? 3 : 1;

			return pnt;
		}

		#region Gestion des mois

		/// <summary>
		/// programme les statistiques du mois
		/// </summary>
		private void GoStat (int p_mois, int p_year)
		{
			// Fresh lists on each run, so figures from an earlier run are not mixed into this one.
			toctoc1 = new List<int>();
			toctoc2 = new List<int>();
			toctoc3 = new List<int>();
			toctoc4 = new List<int>();
			toctoc5 = new List<int>();

			toc1Arriv = new List<int>();
			toc2Arriv = new List<int>();
			toc3Arriv = new List<int>();
			toc4Arriv = new List<int>();
			toc5Arriv = new List<int>();

			Pbar.Value = 0;

			// The DataCourse calls inside the loop replace these initial arrays. Only resultat
			// accumulates across races.
			string[] tabtcard = new string[10];
			string[] citations = new string[20];
			int[,] resultat = new int[17, 5];
			string[] arriv = new string[5];
			int totrace;

			// Clearing also empties lblTotRace, which is set again a few lines below.
			RazGrille();

			#region Initialisation variables

			// Clears the per-race hit table before the first race. resultat is a new array and
			// already zero.
			for(int i = 0; i < 17; i++)
			{
				for(int k = 1; k < 5; k++)
				{
					tabprociter[i, k] = 0;
					resultat[i, k] = 0;
				}
			}

			for(int i = 0; i < 20; i++)
				citations[i] = "0";

			#endregion Initialisation variables

			//Variable de compteur
			int qte1;
			// resu holds the race id of the current day, built by BigService from the day, month
			// and year strings.
			int resu;
			int win;
			int win1x1;
			int win1x2;
			int win1x3;
			int win1x4;

			// The race count is read from the list selections rather than from p_mois and p_year.
			// Every caller passes those same selections, so both agree.
			qte1 = CoursesProvider.GetNbrCourseInMonth(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));
			// totrace counts the month's races, including days later skipped for lacking an
			// arrival. It is both the progress bar maximum and the guard that afficheResult
			// checks.
			totrace = qte1; //Donne le nombre de courses+1
			lblTotRace.Content = totrace.ToString() + " courses";

			// With 0 races the maximum keeps its previous value and afficheResult writes nothing,
			// so the grid stays blank next to "0 courses".
			if(totrace != 0)
			{
				Pbar.Maximum = totrace;
			}

			// One pass per calendar day. Days without a usable arrival are dropped by the check
			// below.
			for(int i = 1; i <= DateTime.DaysInMonth(p_year, p_mois); i++) //for dans la boucle des courses à faire
			{
				win = 0;
				win1x1 = 0;
				win1x2 = 0;
				win1x3 = 0;
				win1x4 = 0;

				// Id used for citations and arrival, while the tocards below are fetched by year,
				// month and day.
				resu = BigService.ConvertDateStringToIdCourse(i.ToString(), p_mois.ToString(), p_year.ToString());
				//Recupère les tocards de la course 'i' du mois 'lstmois.SelectedIndex+1' et l'année 'p_year' validée
				tabtcard = DataCourse.GetTocardsOfCourse(Convert.ToInt32(lstYear.SelectedValue.ToString()), lstMois.SelectedIndex + 1, i);

				//Recupère les citations des tocards de la course 'i' du mois 'lstmois.SelectedIndex+1' et l'année 'p_year' validé
				citations = DataCourse.GetCitations(resu);

				// The arrival comes back as strings that citation reads by position. An empty or
				// null first entry means no result: the day is skipped and the progress bar stays
				// short of its maximum.
				arriv = DataCourse.Data_GetArrivee(resu);

				//Verifie que l'arrivée n'est pas vide
				if(arriv[0] == "" || arriv[0] == null)
				{
					continue;
				}
				else
				{
					//Regarde si le tocard est cité.
					win = citation(m_jeu, Convert.ToByte(citations[Convert.ToInt32(tabtcard[0]) - 1]), Convert.ToByte(tabtcard[0]), 0, arriv);
					// Each tocard's citation value is looked up by its horse number, with
					// citations[n - 1] belonging to horse n; tocard 12 reads citations[11]. That
					// value picks the tabprociter row and the rank 0 to 4 picks the column.
					win1x1 = citation(m_jeu, Convert.ToByte(citations[Convert.ToInt32(tabtcard[1]) - 1]), Convert.ToByte(tabtcard[1]), 1, arriv);
					win1x2 = citation(m_jeu, Convert.ToByte(citations[Convert.ToInt32(tabtcard[2]) - 1]), Convert.ToByte(tabtcard[2]), 2, arriv);
					win1x3 = citation(m_jeu, Convert.ToByte(citations[Convert.ToInt32(tabtcard[3]) - 1]), Convert.ToByte(tabtcard[3]), 3, arriv);
					win1x4 = citation(m_jeu, Convert.ToByte(citations[Convert.ToInt32(tabtcard[4]) - 1]), Convert.ToByte(tabtcard[4]), 4, arriv);

					//Remplie le tableau résultat
					for(int a = 0; a < 17; a++)
					{
						// Adds this race's hits to the running totals. resultat[c, r] ends up as
						// the number of races where the rank r tocard had citation value c and
						// finished in the counted places.
						for(int b = 0; b < 5; b++)
						{
							if(tabprociter[a, b] != 0) resultat[a, b] += 1;
						}
					}

					//Rempli les variables d'enregistrement
					toctoc1.Add(Convert.ToByte(citations[Convert.ToInt32(tabtcard[0]) - 1]));
					// Records the same citation values per rank. GetTotalOfTrancheCite later
					// counts them to get the denominator for each grid cell.
					toctoc2.Add(Convert.ToByte(citations[Convert.ToInt32(tabtcard[1]) - 1]));
					toctoc3.Add(Convert.ToByte(citations[Convert.ToInt32(tabtcard[2]) - 1]));
					toctoc4.Add(Convert.ToByte(citations[Convert.ToInt32(tabtcard[3]) - 1]));
					toctoc5.Add(Convert.ToByte(citations[Convert.ToInt32(tabtcard[4]) - 1]));

					// The 3 or 1 score per rank, kept for the curve window.
					toc1Arriv.Add((byte)win);
					toc2Arriv.Add((byte)win1x1);
					toc3Arriv.Add((byte)win1x2);
					toc4Arriv.Add((byte)win1x3);
					toc5Arriv.Add((byte)win1x4);

					//Remise a ZERO
					for(int a = 0; a < 20; a++)
					{
						citations[a] = "0";
					}

					// Must run before the next race; without it, this race's hits would be added
					// to resultat again on every later race.
					for(int a = 0; a < 17; a++)
					{
						for(int k = 0; k < 5; k++)
						{
							tabprociter[a, k] = 0;
						}
					}

					// Invoking from the UI thread at Background priority lets queued work of
					// higher priority, such as rendering, run first. The bar can then repaint
					// while this loop holds the thread.
					Pbar.Dispatcher.Invoke(new Action(() => { Pbar.Value += 1; }), DispatcherPriority.Background);
				}
			}

			// Progress is cleared before the grid is filled.
			Pbar.Value = 0;
			// isYear keeps its default of false, so denominators come from the month toctoc lists.
			afficheResult(totrace, resultat);
		}

		#endregion Gestion des mois

		#region Gestion des années

		/// <summary>
		/// programme les statistiques de l'année
		/// </summary>
		private void GoStatYear (int p_year)
		{
			// Same flow as GoStat, but over each day number of the year, with every recorded value
			// paired with its race date.
			ytoctoc1 = new List<KeyValuePair<DateTime, double>>();
			ytoctoc2 = new List<KeyValuePair<DateTime, double>>();
			ytoctoc3 = new List<KeyValuePair<DateTime, double>>();
			ytoctoc4 = new List<KeyValuePair<DateTime, double>>();
			ytoctoc5 = new List<KeyValuePair<DateTime, double>>();

			ytoc1Arriv = new List<KeyValuePair<DateTime, double>>();
			ytoc2Arriv = new List<KeyValuePair<DateTime, double>>();
			ytoc3Arriv = new List<KeyValuePair<DateTime, double>>();
			ytoc4Arriv = new List<KeyValuePair<DateTime, double>>();
			ytoc5Arriv = new List<KeyValuePair<DateTime, double>>();

			Pbar.Value = 0;

			string[] tabtcard = new string[10];
			string[] citations = new string[20];
			int[,] resultat = new int[17, 5];
			string[] arriv = new string[5];
			int totrace;

			RazGrille();

			#region Initialisation variables

			for(int i = 0; i < 17; i++)
			{
				for(int k = 1; k < 5; k++)
				{
					tabprociter[i, k] = 0;
					resultat[i, k] = 0;
				}
			}

			for(int i = 0; i < 20; i++)
				citations[i] = "0";

			#endregion Initialisation variables

			//Variable de compteur
			int qte1;
			DateTime resudate;
			int win;
			int win1x1;
			int win1x2;
			int win1x3;
			int win1x4;

			// The year's race count comes from the selected year. As in GoStat, it includes races
			// later skipped for lacking an arrival.
			qte1 = CoursesProvider.GetNbrCourseInYear(Convert.ToInt32(lstYear.SelectedValue.ToString()));
			totrace = qte1; //Donne le nombre de courses+1
			lblTotRace.Content = totrace.ToString() + " courses";

			if(totrace != 0)
			{
				Pbar.Maximum = totrace;
			}

			// 366 passes in a leap year and 365 otherwise. Each day number is turned into a race
			// id below.
			for(int i = 1; i <= (DateTime.IsLeapYear(p_year) ? 366 : 365); i++) //for dans la boucle des courses à faire
			{
				win = 0;
				win1x1 = 0;
				win1x2 = 0;
				win1x3 = 0;
				win1x4 = 0;

				// The course id is the day of the year followed by the year as digits. For
				// example, day 12 in 2023 gives "122023", which becomes 122023.
				var r = Convert.ToInt32(i.ToString() + lstYear.SelectedValue.ToString());
				// Date of race r, used as the key of every year list entry for this race.
				resudate = CoursesProvider.GetDateCourseByID(r);
				//Recupère les tocards de la course 'r'
				tabtcard = DataCourse.GetTocardsOfCourse(r);

				//Recupère les citations des tocards de la course 'r'
				citations = DataCourse.GetCitations(r);

				// Unlike GoStat, which fetches tocards by date, tocards, citations and arrival are
				// all fetched with the same id r.
				arriv = DataCourse.Data_GetArrivee(r);

				//Verifie que l'arrivée n'est pas vide
				if(arriv[0] == "" || arriv[0] == null)
				{
					continue;
				}
				else
				{
					//Regarde si le tocard est cité.
					win = citation(m_jeu, Convert.ToByte(citations[Convert.ToInt32(tabtcard[0]) - 1]), Convert.ToByte(tabtcard[0]), 0, arriv);
					// Same scoring as in GoStat: citations[n - 1] holds horse n's citation value,
					// which selects the tabprociter row for this rank.
					win1x1 = citation(m_jeu, Convert.ToByte(citations[Convert.ToInt32(tabtcard[1]) - 1]), Convert.ToByte(tabtcard[1]), 1, arriv);
					win1x2 = citation(m_jeu, Convert.ToByte(citations[Convert.ToInt32(tabtcard[2]) - 1]), Convert.ToByte(tabtcard[2]), 2, arriv);
					win1x3 = citation(m_jeu, Convert.ToByte(citations[Convert.ToInt32(tabtcard[3]) - 1]), Convert.ToByte(tabtcard[3]), 3, arriv);
					win1x4 = citation(m_jeu, Convert.ToByte(citations[Convert.ToInt32(tabtcard[4]) - 1]), Convert.ToByte(tabtcard[4]), 4, arriv);

					//Remplie le tableau résultat
					for(int a = 0; a < 17; a++)
					{
						for(int b = 0; b < 5; b++)
						{
							// Same accumulation as the month path: each cell counts races where
							// that rank's tocard with that citation value was placed.
							if(tabprociter[a, b] != 0) resultat[a, b] += 1;
						}
					}

					//Rempli les variables d'enregistrement
					ytoctoc1.Add(new KeyValuePair<DateTime, double>(resudate, Convert.ToByte(citations[Convert.ToInt32(tabtcard[0]) - 1])));
					// Citation values stored with the race date. GetTotalOfTrancheCite compares
					// only the Value part.
					ytoctoc2.Add(new KeyValuePair<DateTime, double>(resudate, Convert.ToByte(citations[Convert.ToInt32(tabtcard[1]) - 1])));
					ytoctoc3.Add(new KeyValuePair<DateTime, double>(resudate, Convert.ToByte(citations[Convert.ToInt32(tabtcard[2]) - 1])));
					ytoctoc4.Add(new KeyValuePair<DateTime, double>(resudate, Convert.ToByte(citations[Convert.ToInt32(tabtcard[3]) - 1])));
					ytoctoc5.Add(new KeyValuePair<DateTime, double>(resudate, Convert.ToByte(citations[Convert.ToInt32(tabtcard[4]) - 1])));

					// Scores of 3 or 1 stored with the race date for CourbeTocardYear.
					ytoc1Arriv.Add(new KeyValuePair<DateTime, double>(resudate, (byte)win));
					ytoc2Arriv.Add(new KeyValuePair<DateTime, double>(resudate, (byte)win1x1));
					ytoc3Arriv.Add(new KeyValuePair<DateTime, double>(resudate, (byte)win1x2));
					ytoc4Arriv.Add(new KeyValuePair<DateTime, double>(resudate, (byte)win1x3));
					ytoc5Arriv.Add(new KeyValuePair<DateTime, double>(resudate, (byte)win1x4));

					//Remise a ZERO
					for(int a = 0; a < 20; a++)
					{
						citations[a] = "0";
					}

					// Per-race reset, as in GoStat, so each hit is counted once.
					for(int a = 0; a < 17; a++)
					{
						for(int k = 0; k < 5; k++)
						{
							tabprociter[a, k] = 0;
						}
					}

					// Progress only advances for races that had an arrival.
					Pbar.Dispatcher.Invoke(new Action(() => { Pbar.Value += 1; }), DispatcherPriority.Background);
				}
			}

			Pbar.Value = 0;
			// isYear set to true makes afficheResult count denominators in the ytoctoc lists.
			afficheResult(totrace, resultat, true);
		}

		#endregion Gestion des années

		#region Mise en Forme

		/// <summary>
		/// Calcule le nombre de fois où le tocard est cité pour chaque tranche de citation
		/// </summary>
		/// <param name="p_rang">Tocard 1,2,3,4,5</param>
		/// <param name="p_tranche">Tranche de citation. Exemple : 5x2, 5x3</param>
		/// <param name="isYear">true = année, false = mois (défaut)</param>
		/// <returns>Renvoie le nombre de citations</returns>
		private double GetTotalOfTrancheCite (byte p_rang, int p_tranche, bool isYear = false)
		{
			// Both branches pick the list for rank 0 to 4; any other rank leaves the empty list
			// and returns 0. The result is the number of races whose tocard of that rank had
			// citation value p_tranche. Example: toctoc2 holding 15, 3, 15 gives 2 for rank 1 and
			// tranche 15.
			List<int> toctoc = new List<int>();
			List<KeyValuePair<DateTime, double>> yyy = new List<KeyValuePair<DateTime, double>>();

			if(!isYear)
			{
				switch(p_rang)
				{
					case 0:
						toctoc = toctoc1;
						break;

					case 1:
						toctoc = toctoc2;
						break;

					case 2:
						toctoc = toctoc3;
						break;

					case 3:
						toctoc = toctoc4;
						break;

					case 4:
						toctoc = toctoc5;
						break;
				}
				// The count is widened to double, so the caller's division is done in floating
				// point.
				return toctoc.Count(p => p == p_tranche);
			}
			//Pas de mois
			else
			{
				switch(p_rang)
				{
					case 0:
						yyy = ytoctoc1;
						break;

					case 1:
						yyy = ytoctoc2;
						break;

					case 2:
						yyy = ytoctoc3;
						break;

					case 3:
						yyy = ytoctoc4;
						break;

					case 4:
						yyy = ytoctoc5;
						break;
				}

				// Year entries are compared on their Value; the date key plays no part.
				return yyy.Count(p => p.Value == p_tranche);
			}
		}

		/// <summary>
		/// Rempli la grille
		/// </summary>
		/// <param name="total">le total possibles de résultat à remplir</param>
		/// <param name="resul">Le tableau de résultat</param>
		/// <param name="isYear">Si true alors c'est une année donc pas de mois</param>
		private void afficheResult (int total, int[,] resul, bool isYear = false)
		{
			// Starts at citation value 15 for grid row lbl3 and steps down by one per row, so row
			// lblN shows citation value 18 - N, ending at 0 for lbl18. Row 16 of resul is not
			// displayed.
			int ligne = 15;
			// With no race in the period nothing is written, and the grid stays blank from
			// RazGrille.
			if(total != 0)
			{
				//Affiche le résultats des tocards
				lbl3x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				// Each cell is hits over races with that citation value for that rank, times 100,
				// with at most two decimals. Example: citation 15 seen 8 times for a rank with 2
				// hits gives 2 / 8 * 100 = 25, shown as "25 %".
				lbl3x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl3x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl3x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl3x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				// Next row down, for citation value 14. Each later block repeats this, one value
				// lower.
				ligne -= 1;
				lbl4x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl4x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl4x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl4x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl4x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl5x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl5x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl5x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl5x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl5x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl6x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl6x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl6x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl6x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl6x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl7x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl7x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl7x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl7x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl7x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl8x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl8x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl8x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl8x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl8x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl9x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl9x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl9x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl9x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl9x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl10x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl10x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl10x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl10x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl10x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl11x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl11x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl11x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl11x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl11x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl12x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl12x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl12x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl12x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl12x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl13x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl13x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl13x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl13x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl13x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl14x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl14x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl14x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl14x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl14x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl15x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl15x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl15x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl15x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl15x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl16x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl16x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl16x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl16x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl16x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl17x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl17x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl17x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl17x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl17x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				ligne -= 1;
				lbl18x1.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 0]) / GetTotalOfTrancheCite(0, ligne, isYear)) * 100) + " %";
				lbl18x2.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 1]) / GetTotalOfTrancheCite(1, ligne, isYear)) * 100) + " %";
				lbl18x3.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 2]) / GetTotalOfTrancheCite(2, ligne, isYear)) * 100) + " %";
				lbl18x4.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 3]) / GetTotalOfTrancheCite(3, ligne, isYear)) * 100) + " %";
				lbl18x5.Content = string.Format("{0:##0.##}", (Convert.ToDouble(resul[ligne, 4]) / GetTotalOfTrancheCite(4, ligne, isYear)) * 100) + " %";

				// ligne ends at -1 and is not used afterwards.
				ligne -= 1;
				// Blanks the cells whose denominator was 0.
				FormatNaNGrille();
			}
		}

		/// <summary>
		/// Adds the current year and then the four years before it, so index 0 is the current year
		/// and index 4 the oldest.
		/// </summary>
		private void FillYear ()
		{
			lstYear.Items.Add(DateTime.Now.Year);
			lstYear.Items.Add(DateTime.Now.Year - 1);
			lstYear.Items.Add(DateTime.Now.Year - 2);
			lstYear.Items.Add(DateTime.Now.Year - 3);
			lstYear.Items.Add(DateTime.Now.Year - 4);
		}

		#endregion Mise en Forme

		/// <summary>
		/// On détecte le choix d'une nouvelle année
		/// </summary>
		private void lstYear_SelectionChanged (object sender, SelectionChangedEventArgs e)
		{
			// Changing the year clears the results and lblTotRace, so curves stay unavailable
			// until statistics are run again.
			RazGrille();
		}

		/// <summary>
		/// Quand on a un nouveau mois sélectionné
		/// </summary>
		private void lstMois_SelectionChanged (object sender, SelectionChangedEventArgs e)
		{
			// Same as a year change: the grid and lblTotRace are cleared, forcing a new run before
			// curves.
			RazGrille();
		}

		/// <summary>
		/// Execute par click les statistiques
		/// </summary>
		private void Stat_Click (object sender, RoutedEventArgs e)
		{
			//Envoyer la partie de tiercé
			String myTag = ((RadioButton)sender).Tag.ToString();

			// The Tag of the clicked radio button selects the game; a tag other than T, Q, K or A
			// leaves m_jeu unchanged. AUTRES matches no case in citation, so every score is 1 and
			// no cell gets a hit.
			if(myTag == "T")
				m_jeu = Jeu.TIERCE;

			if(myTag == "Q")
				m_jeu = Jeu.QUARTE;

			if(myTag == "K")
				m_jeu = Jeu.QUINTE;

			if(myTag == "A")
				m_jeu = Jeu.AUTRES;

			// Visible month controls mean month mode; otherwise the whole year is processed.
			if(lblMois.Visibility == Visibility.Visible)
				GoStat(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));
			else
				GoStatYear(Convert.ToInt32(lstYear.SelectedValue.ToString()));
		}

		/// <summary>
		/// Visualisation de la période
		/// </summary>
		private void VisuStat_Click (object sender, MouseButtonEventArgs e)
		{
			// Toggles the mode held by lblMois visibility and immediately runs the statistics for
			// the new mode. After a toggle, the grid and the kept lists therefore match the mode
			// shown.
			if(lblMois.Visibility == Visibility.Visible)
			{
				lblMois.Visibility = Visibility.Hidden;
				lstMois.Visibility = Visibility.Hidden;
				GoStatYear(Convert.ToInt32(lstYear.SelectedValue.ToString()));
				// In year mode the label offers switching back to the month.
				lblPeriode.Content = " Voir sur le mois :";
			}
			else
			{
				// In month mode the label offers the year view, and the month controls come back
				// before the month run.
				lblPeriode.Content = " Voir sur l'année :";
				lblMois.Visibility = Visibility.Visible;
				lstMois.Visibility = Visibility.Visible;
				GoStat(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));
			}
		}

		/// <summary>
		/// Visualisation sous forme de courbe
		/// </summary>
		private void VisuCourbe_Click (object sender, MouseButtonEventArgs e)
		{
			//Vérifie si les statistiques ont été lancées
			if((lblTotRace.Content).ToString() != "")
			{
				// Month mode passes the zero-based month and year indexes, not their values,
				// together with the month lists. Year mode passes the game, the year value and the
				// year lists. These are the lists of the last run, which matches the current mode
				// because every mode change triggers a run.
				if(lblMois.Visibility == Visibility.Visible)
					new CourbeTocard
					(
						lstMois.SelectedIndex,
						lstYear.SelectedIndex,
						m_jeuS,
						toctoc1,
						toctoc2,
						toctoc3,
						toctoc4,
						toctoc5,
						toc1Arriv,
						toc2Arriv,
						toc3Arriv,
						toc4Arriv,
						toc5Arriv
					).ShowDialog();
				else
					new CourbeTocardYear
					(
						m_jeu,
						lstYear.SelectedValue.ToString(),
						0,
						m_jeuS,
						ytoctoc1,
						ytoctoc2,
						ytoctoc3,
						ytoctoc4,
						ytoctoc5,
						ytoc1Arriv,
						ytoc2Arriv,
						ytoc3Arriv,
						ytoc4Arriv,
						ytoc5Arriv
					).ShowDialog();
			}
			else
				MessageBox.Show("Lancez d'abord les statistiques", "PELVONIA Statistiques", MessageBoxButton.OK, MessageBoxImage.Warning);
		}

		/// <summary>
		/// Lancer la requête
		/// </summary>
		private void LancerStat_Click (object sender, MouseButtonEventArgs e)
		{
			//Vérifie si on n'est pas sur une année. On vérifie si le mois est renseigné;
			if(lstYear.SelectedValue != null && lblMois.Visibility == Visibility.Visible && lstMois.SelectedIndex != -1)
				GoStat(lstMois.SelectedIndex + 1, Convert.ToInt32(lstYear.SelectedValue.ToString()));
			else
				GoStatYear(Convert.ToInt32(lstYear.SelectedValue.ToString()));
		}

		private void Help_MouseLeftButtonDown (object sender, MouseButtonEventArgs e)
		{
			// Passes the clicked element to BigService.OpenHtml, which decides what to open.
			BigService.OpenHtml(sender);
		}
	}
}
