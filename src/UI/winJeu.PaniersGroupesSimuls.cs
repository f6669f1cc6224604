/*
 * Drives the window that lets the user narrow one race's betting combinations by basket, group and
 * simulation images. The constructor loads the race's per-runner values and spreads runner numbers
 * over sixteen labels. It disables basket and group images that hold zero combinations, shows the
 * count for each basket, group and simulation, and loads the prono data. Each click handler
 * toggles one selection, updates the play marker through SetPastillePlay and then calls ValiderAll
 * to recompute. The handlers share state filled by the constructor: m_choixGroupe holds seven
 * flags, m_choixSimul five, and m_groups and m_simuls hold the counts that index them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EVVOTIX.BLL.CommonServices;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;

namespace EVVOTIX.UI
{
	public partial class winJeu : Window
	{
		public winJeu(DateTime p_DateCourse, string p_lieu, string p_NomCourse, byte p_partant, bool p_isTransf)
		{
			InitializeComponent();
			l_dateCourse = p_DateCourse;
			l_lieu = p_lieu;
			l_nomCourse = p_NomCourse;
			m_partant = p_partant;
			affichCourse();
			// The background depends only on whether GetFondCuir returns exactly "BLACK": if so
			// fondg.png is used, and any other value gives fondb.png.
			if (BigService.GetFondCuir() == "BLACK")
			{
				ImageBrush background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/images/fondg.png", UriKind.RelativeOrAbsolute)));
				base.Background = background;
			}
			else
			{
				ImageBrush background2 = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/images/fondb.png", UriKind.RelativeOrAbsolute)));
				base.Background = background2;
			}
			BigService.SetTypeImageJeu(imgTypeJeu);
			m_partant = p_partant;
			m_isTilt = p_isTransf;
			// Only TIERCE and QUARTE are tested; any other Pari value, not just QUINTE, gets the
			// "Quinté" title.
			base.Title = "Combis " + (((CourseManager.Pari == Jeu.TIERCE) ? "Tiercé en selle !" : ((CourseManager.Pari == Jeu.QUARTE) ? "Quarté en selle !" : "Quinté en selle !")));
			// The arrival line is built only when an arrival string exists; it then appends that
			// arrival's basket, group and simul for the current Pari, separated by " - ".
			if (CourseManager.getArriveString() != "")
			{
				lblArrive.Content = CourseManager.getArriveString() + CourseManager.getPanierOfArrive(CourseManager.Pari) + " - " + CourseManager.getGroupeOfArrive(CourseManager.Pari) + " - " + CourseManager.getSimulOfArrive(CourseManager.Pari);
			}
			else
			{
				lblArrive.Content = "";
			}
			// The loop bounds match the images: seven group flags for G1–G7 and five simul flags
			// for S1–S5. The handlers later index these arrays with Tag minus one.
			for (byte b = 0; b < 7; b = (byte)(b + 1))
			{
				m_choixGroupe[b] = false;
			}
			for (byte b2 = 0; b2 < 5; b2 = (byte)(b2 + 1))
			{
				m_choixSimul[b2] = false;
			}
			for (byte b3 = 0; b3 < m_nbrProno; b3 = (byte)(b3 + 1))
			{
				m_paramProno[b3] = 0;
			}
			Combinaison.InitTabTuyo();
			string arrivee = "";
			// lesciter is read by runner number from 1 to m_partant, so its slot 0 is never used
			// here.
			lesciter = DataCourse.GetCitationOfOneCource(l_dateCourse.Year, l_dateCourse.Month, l_dateCourse.Day, out arrivee);
			// Each runner number is appended to the string for its lesciter value. For example, if
			// lesciter[3] and lesciter[7] are both 2, Str2 ends as "  3  7". Values outside 0–15
			// fall to default and the runner appears in no label.
			for (byte b4 = 1; b4 <= m_partant; b4 = (byte)(b4 + 1))
			{
				switch (lesciter[(int)b4])
				{
				case 0:
					Str0 = Str0 + "  " + b4;
					break;
				case 1:
					Str1 = Str1 + "  " + b4;
					break;
				case 2:
					Str2 = Str2 + "  " + b4;
					break;
				case 3:
					Str3 = Str3 + "  " + b4;
					break;
				case 4:
					Str4 = Str4 + "  " + b4;
					break;
				case 5:
					Str5 = Str5 + "  " + b4;
					break;
				case 6:
					Str6 = Str6 + "  " + b4;
					break;
				case 7:
					Str7 = Str7 + "  " + b4;
					break;
				case 8:
					Str8 = Str8 + "  " + b4;
					break;
				case 9:
					Str9 = Str9 + "  " + b4;
					break;
				case 10:
					Str10 = Str10 + "  " + b4;
					break;
				case 11:
					Str11 = Str11 + "  " + b4;
					break;
				case 12:
					Str12 = Str12 + "  " + b4;
					break;
				case 13:
					Str13 = Str13 + "  " + b4;
					break;
				case 14:
					Str14 = Str14 + "  " + b4;
					break;
				case 15:
					Str15 = Str15 + "  " + b4;
					break;
				default:
					break;
				}
			}
			// Label lblCn shows the runners whose lesciter value is n.
			lblC15.Content = Str15;
			lblC14.Content = Str14;
			lblC13.Content = Str13;
			lblC12.Content = Str12;
			lblC11.Content = Str11;
			lblC10.Content = Str10;
			lblC9.Content = Str9;
			lblC8.Content = Str8;
			lblC7.Content = Str7;
			lblC6.Content = Str6;
			lblC5.Content = Str5;
			lblC4.Content = Str4;
			lblC3.Content = Str3;
			lblC2.Content = Str2;
			lblC1.Content = Str1;
			lblC0.Content = Str0;
			// InitAllPanier runs before the Panier totals are read in DisablePaniersVide. m_groups
			// and m_simuls are filled before the methods that index them, so this order must be
			// kept.
			Panier.InitAllPanier();
			DisablePaniersVide();
			afficheNbrCombiByPanier();
			m_groups = Combinaison.GetNbrCombiInGroupes(CourseManager.Pari);
			DisableGroupesVide();
			afficheNbrCombiByGroupe();
			m_simuls = Combinaison.GetNbrCombiInSimul(CourseManager.Pari);
			afficheNbrCombiBySimul();
			RecupDepass(p_partant);
			RecupFAVTOC(p_partant);
			RecupIndices(p_partant);
			afficheChoixTuyau();
			afficheTuyauMise();
			RecupAllPronos15();
			coloriOnce();
			// The series checkboxes follow the bet size: tiercé shows 2 and 3, quarté adds 4,
			// quinté adds 5. chkNoSerie is visible in all three cases. The image and the Tilt
			// title suffix are set here only for quarté and quinté. Tiercé keeps the image set by
			// SetTypeImageJeu.
			if (CourseManager.Pari == Jeu.TIERCE)
			{
				chkSerie2.Visibility = Visibility.Visible;
				chkSerie3.Visibility = Visibility.Visible;
				chkSerie4.Visibility = Visibility.Hidden;
				chkSerie5.Visibility = Visibility.Hidden;
				chkNoSerie.Visibility = Visibility.Visible;
			}
			if (CourseManager.Pari == Jeu.QUARTE)
			{
				chkSerie2.Visibility = Visibility.Visible;
				chkSerie3.Visibility = Visibility.Visible;
				chkSerie4.Visibility = Visibility.Visible;
				chkSerie5.Visibility = Visibility.Hidden;
				chkNoSerie.Visibility = Visibility.Visible;
				PutImage(imgTypeJeu, Jeu.QUARTE);
				if (m_isTilt)
				{
					base.Title += " (sur la base d'un Tilt)";
				}
			}
			if (CourseManager.Pari == Jeu.QUINTE)
			{
				chkSerie2.Visibility = Visibility.Visible;
				chkSerie3.Visibility = Visibility.Visible;
				chkSerie4.Visibility = Visibility.Visible;
				chkSerie5.Visibility = Visibility.Visible;
				chkNoSerie.Visibility = Visibility.Visible;
				PutImage(imgTypeJeu, Jeu.QUINTE);
				if (m_isTilt)
				{
					base.Title += " (sur la base d'un Tilt)";
				}
			}
			// In Tilt mode, DicoReduit is cleared and ValiderAll runs at once, so a result is
			// computed before any click.
			if (m_isTilt)
			{
				imgTilt.Visibility = Visibility.Visible;
				BigService.DicoReduit.Clear();
				ValiderAll();
			}
			else
			{
				imgTilt.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// The image's Name serves as the basket key and its Tag as a byte. Convert.ToByte throws
		/// if the Tag is not an integer from 0 to 255. When isImageActive reports the image as
		/// active, the name is stored in Combinaison; otherwise the fixed value "AAA" is stored for
		/// that slot instead.
		/// </summary>
		private void Panier_Click(object sender, MouseButtonEventArgs e)
		{
			string text = ((Image)sender).Name;
			byte b = Convert.ToByte(((Image)sender).Tag.ToString());
			lblResult.Content = "";
			if (BigService.isImageActive(sender))
			{
				Combinaison.SetTabMargi(CourseManager.Pari, b, text);
			}
			else
			{
				Combinaison.SetTabMargi(CourseManager.Pari, b, "AAA");
			}
			// The play marker receives whether any basket is still played overall, not just the
			// clicked one. lblResult was cleared above, before ValiderAll refills it.
			SetPastillePlay(sender, Panier.IsOnePanierPlay(), "panier");
			ValiderAll();
		}

		/// <summary>
		/// Each label shows the count from Combinaison for the current Pari, for baskets P12 to P30
		/// plus PXX. The string keys must match the basket image names used in Panier_Click.
		/// </summary>
		private void afficheNbrCombiByPanier()
		{
			lblP12.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P12");
			lblP13.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P13");
			lblP14.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P14");
			lblP15.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P15");
			lblP16.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P16");
			lblP17.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P17");
			lblP18.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P18");
			lblP19.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P19");
			lblP20.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P20");
			lblP21.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P21");
			lblP22.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P22");
			lblP23.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P23");
			lblP24.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P24");
			lblP25.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P25");
			lblP26.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P26");
			lblP27.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P27");
			lblP28.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P28");
			lblP29.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P29");
			lblP30.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "P30");
			lblPXX.Content = Combinaison.GetNbrCombiInOnePanier(CourseManager.Pari, "PXX");
		}

		/// <summary>
		/// Baskets are looked up by the image's Name, so each XAML name must match a Panier key.
		/// This method only disables images whose total is zero and never enables any.
		/// </summary>
		private void DisablePaniersVide()
		{
			if (Panier.GetTotalCombiInOnePanier(P12.Name) == 0)
			{
				BigService.DisableImage(P12);
				P12.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P13.Name) == 0)
			{
				BigService.DisableImage(P13);
				P13.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P14.Name) == 0)
			{
				BigService.DisableImage(P14);
				P14.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P15.Name) == 0)
			{
				BigService.DisableImage(P15);
				P15.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P16.Name) == 0)
			{
				BigService.DisableImage(P16);
				P16.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P17.Name) == 0)
			{
				BigService.DisableImage(P17);
				P17.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P18.Name) == 0)
			{
				BigService.DisableImage(P18);
				P18.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P19.Name) == 0)
			{
				BigService.DisableImage(P19);
				P19.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P20.Name) == 0)
			{
				BigService.DisableImage(P20);
				P20.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P21.Name) == 0)
			{
				BigService.DisableImage(P21);
				P21.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P22.Name) == 0)
			{
				BigService.DisableImage(P22);
				P22.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P23.Name) == 0)
			{
				BigService.DisableImage(P23);
				P23.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P24.Name) == 0)
			{
				BigService.DisableImage(P24);
				P24.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P25.Name) == 0)
			{
				BigService.DisableImage(P25);
				P25.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P26.Name) == 0)
			{
				BigService.DisableImage(P26);
				P26.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P27.Name) == 0)
			{
				BigService.DisableImage(P27);
				P27.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P28.Name) == 0)
			{
				BigService.DisableImage(P28);
				P28.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P29.Name) == 0)
			{
				BigService.DisableImage(P29);
				P29.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(P30.Name) == 0)
			{
				BigService.DisableImage(P30);
				P30.IsEnabled = false;
			}
			if (Panier.GetTotalCombiInOnePanier(PXX.Name) == 0)
			{
				BigService.DisableImage(PXX);
				PXX.IsEnabled = false;
			}
		}

		/// <summary>
		/// The Tag is expected to be 1 to 7 and is mapped to index Tag − 1. A Tag of 0 gives index
		/// −1, and a Tag above 7 also exceeds the seven-slot array; both throw.
		/// </summary>
		private void Groupe_Click(object sender, MouseButtonEventArgs e)
		{
			byte b = Convert.ToByte(((Image)sender).Tag.ToString());
			if (BigService.isImageActive(sender))
			{
				m_choixGroupe[b - 1] = true;
			}
			else
			{
				m_choixGroupe[b - 1] = false;
			}
			lblResult.Content = "";
			SetPastillePlay(sender, IsOneGroupePlay(), "groupe");
			ValiderAll();
		}

		/// <summary>
		/// m_groups[i] is the count for image G(i+1); a zero count greys out the image and disables
		/// it so it cannot be clicked.
		/// </summary>
		private void DisableGroupesVide()
		{
			if (m_groups[0] == 0)
			{
				BigService.DisableImage(G1);
				G1.IsEnabled = false;
			}
			if (m_groups[1] == 0)
			{
				BigService.DisableImage(G2);
				G2.IsEnabled = false;
			}
			if (m_groups[2] == 0)
			{
				BigService.DisableImage(G3);
				G3.IsEnabled = false;
			}
			if (m_groups[3] == 0)
			{
				BigService.DisableImage(G4);
				G4.IsEnabled = false;
			}
			if (m_groups[4] == 0)
			{
				BigService.DisableImage(G5);
				G5.IsEnabled = false;
			}
			if (m_groups[5] == 0)
			{
				BigService.DisableImage(G6);
				G6.IsEnabled = false;
			}
			if (m_groups[6] == 0)
			{
				BigService.DisableImage(G7);
				G7.IsEnabled = false;
			}
		}

		/// <summary>
		/// Counts the selected groups and returns true when at least one of the seven flags is set.
		/// The count is a byte, which is enough for seven.
		/// </summary>
		private bool IsOneGroupePlay()
		{
			byte b = 0;
			for (byte b2 = 0; b2 < 7; b2 = (byte)(b2 + 1))
			{
				if (m_choixGroupe[b2])
				{
					b = (byte)(b + 1);
				}
			}
			if (b > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The labels show the counts computed once in the constructor; they are not refreshed when
		/// selections change.
		/// </summary>
		private void afficheNbrCombiByGroupe()
		{
			lblG1.Content = m_groups[0];
			lblG2.Content = m_groups[1];
			lblG3.Content = m_groups[2];
			lblG4.Content = m_groups[3];
			lblG5.Content = m_groups[4];
			lblG6.Content = m_groups[5];
			lblG7.Content = m_groups[6];
		}

		/// <summary>
		/// The Tag is expected to be 1 to 5 and is mapped to index Tag − 1 of m_choixSimul. Whether
		/// any simulation is played is decided by IsOneSimulatorPlay over that same array.
		/// </summary>
		private void Simul_Click(object sender, MouseButtonEventArgs e)
		{
			byte num = Convert.ToByte(((Image)sender).Tag.ToString());
			if (BigService.isImageActive(sender))
			{
				m_choixSimul[num - 1] = true;
			}
			else
			{
				m_choixSimul[num - 1] = false;
			}
			lblResult.Content = "";
			SetPastillePlay(sender, Pelvonia.BLL.Combinaison.Simulator.IsOneSimulatorPlay(m_choixSimul), "simul");
			ValiderAll();
		}

		/// <summary>
		/// m_simuls[i] is shown on label S(i+1). Unlike groups, simulation images with a zero count
		/// are not disabled.
		/// </summary>
		private void afficheNbrCombiBySimul()
		{
			lblS1.Content = m_simuls[0];
			lblS2.Content = m_simuls[1];
			lblS3.Content = m_simuls[2];
			lblS4.Content = m_simuls[3];
			lblS5.Content = m_simuls[4];
		}
	}
}
