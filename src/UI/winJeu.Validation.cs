/*
 * Recomputes which betting combinations remain for the current bet type, from the settings held on
 * the game window. ValiderAll walks a fixed chain of elimination modules over the combinations of
 * CourseManager.Pari, then shows how many remain and what they cost. The click handlers open the
 * results window, go back to the game-choice window, or open a statistics window. Going back first
 * calls ReverseTilt, which lowers CourseManager.Pari and Combinaison.MaxCombi when the window is
 * in tilt mode.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;
using EVVOTIX.Statistics;
using Pelvonia.BLL.Validator;

namespace EVVOTIX.UI
{
    /// <summary>
    /// Logique d'interaction pour winJeu.xaml
    /// </summary>
    public partial class winJeu : System.Windows.Window {

        /// <summary>
        /// Each module is handled in two steps. First, AnnuleElimination clears the eliminations
        /// under the rank that GetAffectationRang gives for that module. Then the module's
        /// eliminator runs again from the current controls and fields. So each validation reflects
        /// only the present settings of every module. The result label is written last, from
        /// whatever survives the whole chain.
        /// </summary>
        private void ValiderAll()
        {
            lblResult.Content = "";
            Combinaison.AnnuleElimination(CourseManager.Pari, Combinaison.GetAffectationRang(CourseManager.Pari, Combinaison.ModuleElimine.PANIER));
            Combinaison.EliminateurPanier(CourseManager.Pari);
            Combinaison.AnnuleElimination(CourseManager.Pari, Combinaison.GetAffectationRang(CourseManager.Pari, Combinaison.ModuleElimine.SIMUL));
            Combinaison.EliminateurSimul(CourseManager.Pari, m_choixSimul);
            Combinaison.AnnuleElimination(CourseManager.Pari, Combinaison.GetAffectationRang(CourseManager.Pari, Combinaison.ModuleElimine.MORECITE));
            // The points for Race.Par are fetched only so they can be passed to the MoreCite
            // eliminator with m_choixGroupe.
            byte[] tabXPoints = CourseManager.getPoints(Race.Par);
            Combinaison.EliminateurMoreCite(CourseManager.Pari, m_choixGroupe, tabXPoints);
            Combinaison.AnnuleElimination(CourseManager.Pari, Combinaison.GetAffectationRang(CourseManager.Pari, Combinaison.ModuleElimine.HS));
            // The eight out boxes apply only while outSlider is above zero. Each non-empty box is
            // run through EliminateurHS on its own. Convert.ToByte throws on text that is not a
            // number or falls outside 0–255, which stops the rest of the validation.
            if (outSlider.Value > 0 && txtout1.Text != "")
            {
                Combinaison.EliminateurHS(CourseManager.Pari, Convert.ToByte(txtout1.Text));
            }
            if (outSlider.Value > 0 && txtout2.Text != "")
            {
                Combinaison.EliminateurHS(CourseManager.Pari, Convert.ToByte(txtout2.Text));
            }
            if (outSlider.Value > 0 && txtout3.Text != "")
            {
                Combinaison.EliminateurHS(CourseManager.Pari, Convert.ToByte(txtout3.Text));
            }
            if (outSlider.Value > 0 && txtout4.Text != "")
            {
                Combinaison.EliminateurHS(CourseManager.Pari, Convert.ToByte(txtout4.Text));
            }
            if (outSlider.Value > 0 && txtout5.Text != "")
            {
                Combinaison.EliminateurHS(CourseManager.Pari, Convert.ToByte(txtout5.Text));
            }
            if (outSlider.Value > 0 && txtout6.Text != "")
            {
                Combinaison.EliminateurHS(CourseManager.Pari, Convert.ToByte(txtout6.Text));
            }
            if (outSlider.Value > 0 && txtout7.Text != "")
            {
                Combinaison.EliminateurHS(CourseManager.Pari, Convert.ToByte(txtout7.Text));
            }
            if (outSlider.Value > 0 && txtout8.Text != "")
            {
                Combinaison.EliminateurHS(CourseManager.Pari, Convert.ToByte(txtout8.Text));
            }

            // The ten pronostic rows are refreshed from m_paramProno before the pronostic undo and
            // apply. The checks below read column 11 of tabloXProno, so the rows must be current
            // first.
            this.RemplirLigneXTableauProno(0, m_paramProno[0]);
            this.RemplirLigneXTableauProno(1, m_paramProno[1]);
            this.RemplirLigneXTableauProno(2, m_paramProno[2]);
            this.RemplirLigneXTableauProno(3, m_paramProno[3]);
            this.RemplirLigneXTableauProno(4, m_paramProno[4]);
            this.RemplirLigneXTableauProno(5, m_paramProno[5]);
            this.RemplirLigneXTableauProno(6, m_paramProno[6]);
            this.RemplirLigneXTableauProno(7, m_paramProno[7]);
            this.RemplirLigneXTableauProno(8, m_paramProno[8]);
            this.RemplirLigneXTableauProno(9, m_paramProno[9]);
            Combinaison.AnnuleElimination(CourseManager.Pari, Combinaison.GetAffectationRang(CourseManager.Pari, Combinaison.ModuleElimine.PRONO));
            // A value of 1 in column 11 marks a row as active. Only active rows are passed to
            // EliminateurPronostic, together with their own entry of m_paramProno.
            if (tabloXProno[0, 11] == 1)
            {
                Combinaison.EliminateurPronostic(CourseManager.Pari, GetLigneXProno(0), m_paramProno[0]);
            }
            if (tabloXProno[1, 11] == 1)
            {
                Combinaison.EliminateurPronostic(CourseManager.Pari, GetLigneXProno(1), m_paramProno[1]);
            }
            if (tabloXProno[2, 11] == 1)
            {
                Combinaison.EliminateurPronostic(CourseManager.Pari, GetLigneXProno(2), m_paramProno[2]);
            }
            if (tabloXProno[3, 11] == 1)
            {
                Combinaison.EliminateurPronostic(CourseManager.Pari, GetLigneXProno(3), m_paramProno[3]);
            }
            if (tabloXProno[4, 11] == 1)
            {
                Combinaison.EliminateurPronostic(CourseManager.Pari, GetLigneXProno(4), m_paramProno[4]);
            }
            if (tabloXProno[5, 11] == 1)
            {
                Combinaison.EliminateurPronostic(CourseManager.Pari, GetLigneXProno(5), m_paramProno[5]);
            }
            if (tabloXProno[6, 11] == 1)
            {
                Combinaison.EliminateurPronostic(CourseManager.Pari, GetLigneXProno(6), m_paramProno[6]);
            }
            if (tabloXProno[7, 11] == 1)
            {
                Combinaison.EliminateurPronostic(CourseManager.Pari, GetLigneXProno(7), m_paramProno[7]);
            }
            if (tabloXProno[8, 11] == 1)
            {
                Combinaison.EliminateurPronostic(CourseManager.Pari, GetLigneXProno(8), m_paramProno[8]);
            }
            if (tabloXProno[9, 11] == 1)
            {
                Combinaison.EliminateurPronostic(CourseManager.Pari, GetLigneXProno(9), m_paramProno[9]);
            }
            // The two FavToc rows follow the same pattern as the pronostic rows. They are
            // refreshed first, the module is cleared, then each row whose column 11 is 1 is
            // applied.
            this.RemplirLigneXTableauFavToc(0);
            this.RemplirLigneXTableauFavToc(1);
            Combinaison.AnnuleElimination(CourseManager.Pari, Combinaison.GetAffectationRang(CourseManager.Pari, Combinaison.ModuleElimine.FAVTOC));
            if (tabloXFavToc[0, 11] == 1)
            {
                Combinaison.EliminateurFavToc(CourseManager.Pari, GetLigneXFavToc(0));
            }
            if (tabloXFavToc[1, 11] == 1)
            {
                Combinaison.EliminateurFavToc(CourseManager.Pari, GetLigneXFavToc(1));
            }
            Combinaison.AnnuleElimination(CourseManager.Pari, Combinaison.GetAffectationRang(CourseManager.Pari, Combinaison.ModuleElimine.TRI15));
            // Tri15 runs only when a press item is selected; SelectedIndex -1 means no selection.
            // The index becomes the byte item, and the two text boxes go through
            // Validationor.ConvertIfByte.
            if (lstVisionPress.SelectedIndex != -1)
            {
                byte item = Convert.ToByte(lstVisionPress.SelectedIndex);
                byte presst = Validationor.ConvertIfByte(txtVisionPress.Text, false);
                byte presste = Validationor.ConvertIfByte(txtVisionPressEt.Text, false);
                Combinaison.EliminateurTri15(CourseManager.Pari, item, presst, presste);
            }
            Combinaison.AnnuleElimination(CourseManager.Pari, Combinaison.GetAffectationRang(CourseManager.Pari, Combinaison.ModuleElimine.SERIE));
            // EliminateurSerie is called only if at least one of the five series flags is set.
            // Otherwise the module stays cleared.
            if (isSeri0 || isSeri2 || isSeri3 || isSeri4 || isSeri5)
            {
                Combinaison.EliminateurSerie(CourseManager.Pari, isSeri0, isSeri2, isSeri3, isSeri4, isSeri5);
            }
            Combinaison.AnnuleElimination(CourseManager.Pari, Combinaison.GetAffectationRang(CourseManager.Pari, Combinaison.ModuleElimine.TUYO));
            // At most the first five tuyo values are used, and a zero entry is skipped. For
            // example, [7, 0, 3] calls EliminateurTuyo with 7, then with 3.
            List<byte> tmp = Combinaison.GetAllTuyo();
            if ((tmp.Count >= 1) && (tmp[0] > 0))
            {
                Combinaison.EliminateurTuyo(CourseManager.Pari, tmp[0]);
            }
            if ((tmp.Count >= 2) && (tmp[1] > 0))
            {
                Combinaison.EliminateurTuyo(CourseManager.Pari, tmp[1]);
            }
            if ((tmp.Count >= 3) && (tmp[2] > 0))
            {
                Combinaison.EliminateurTuyo(CourseManager.Pari, tmp[2]);
            }
            if ((tmp.Count >= 4) && (tmp[3] > 0))
            {
                Combinaison.EliminateurTuyo(CourseManager.Pari, tmp[3]);
            }
            if ((tmp.Count == 5) && (tmp[4] > 0))
            {
                Combinaison.EliminateurTuyo(CourseManager.Pari, tmp[4]);
            }

            // The pastille colour depends only on whether GetAllTuyo returned any entry, not on
            // their values. A list of [0] still gets the first brush, although no tuyo eliminator
            // ran.
            this.afficheTuyauMise();
            this.DisableTuyauHS();
            if (tmp.Count > 0)
            {
                pastille_TUYAU.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(32 + 14, 255 - 51, 215 - 102));
            }
            else
            {
                pastille_TUYAU.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255 - 14, 255 - 59, 255 - 240));
            }
            // The count is stored in restant and the cost comes from CourseManager.getCoutJeu.
            // Only a count above 1 gets the plural. Both 1 and 0 read "combinaison !". A count of
            // 12 reads "Il reste 12 combinaisons pour" followed by the cost with two decimals.
            restant = Combinaison.CalculCombiRestant(CourseManager.Pari);
            lblResult.Content = "Il reste " + restant + ((restant > 1) ? " combinaisons" : " combinaison !") + " pour " + CourseManager.getCoutJeu(CourseManager.Pari, restant).ToString("F2") + " €";
        }

        /// <summary>
        /// The checks run in order. With no active pastille it shows a message. If every
        /// combination is eliminated it shows a different message. Only otherwise does it open the
        /// results window. It does not rerun ValiderAll, so it shows the state left by the last
        /// validation.
        /// </summary>
        private void Visualiser_Click(object sender, MouseButtonEventArgs e)
        {
            if (HowMuchActivePastille() == 0)
            {
                lblResult.Content = "Vous n'avez encore lancé aucun module jeu !";
            }
            else if (Combinaison.CalculCombiRestant(CourseManager.Pari) == 0)
            {
                lblResult.Content = "Toutes les combinaisons ont été éliminées !";
            }
            else
            {
                // The results window gets the remaining combinations, the runners, the race date,
                // place and name, and this window as owner. It is modal, so this handler waits
                // until it closes.
                WinResultat fenetre = new WinResultat(Combinaison.GetCombisRestant(CourseManager.Pari), m_partant, true, this, l_dateCourse, l_lieu, l_nomCourse);
                fenetre.ShowDialog();
            }
        }

        /// <summary>
        /// ReverseTilt runs before Close so that CourseManager.Pari and MaxCombi are already
        /// lowered when the game-choice window opens. That window is then shown modally.
        /// </summary>
        private void Back_Click(object sender, MouseButtonEventArgs e)
        {
            this.ReverseTilt();
            this.Close();
            new WinChoiJeu().ShowDialog();
        }

        private void Statis_Click(object sender, MouseButtonEventArgs e)
        {
            // The sender is cast to Image, and the window is chosen by comparing its Tag text
            // exactly. "FavToc" is mixed case while the other tags are upper case. A tag matching
            // none of them opens nothing.
            Image tmp = (Image)sender;
            if (tmp.Tag.ToString() == "PANIER")
            {
                new CourbePaniers().ShowDialog();
            }
            if (tmp.Tag.ToString() == "GROUPE")
            {
                new CourbeGroupes().ShowDialog();
            }
            if (tmp.Tag.ToString() == "SIMUL")
            {
                new CourbeSimulator().ShowDialog();
            }
            if (tmp.Tag.ToString() == "FavToc")
            {
                new CourbeFavToc().ShowDialog();
            }
            if (tmp.Tag.ToString() == "PRESSE")
            {
                new StatPressGlobal().ShowDialog();
            }
            if (tmp.Tag.ToString() == "SERIES")
            {
                new StatNum().ShowDialog();
            }
        }

        /// <summary>
        /// This has an effect only when m_isTilt is set; any bet type other than Quarte or Quinte
        /// is left unchanged. Quarte goes back to Tierce. Quinte goes back to Quarte, or straight
        /// to Tierce when CourseManager.DirectTKTilt is set.
        /// </summary>
        private void ReverseTilt()
        {
            if (m_isTilt)
            {
                if (CourseManager.Pari == Jeu.QUARTE)
                {
                    CourseManager.Pari = Jeu.TIERCE;
                    // MaxCombi is recomputed right after each change so that it matches the new
                    // bet type for Race.Par.
                    Combinaison.MaxCombi = Combinaison.Combi.donMaxCombi(CourseManager.Pari, Race.Par);
                }
                else if ((CourseManager.Pari == Jeu.QUINTE) && !CourseManager.DirectTKTilt)
                {
                    CourseManager.Pari = Jeu.QUARTE;
                    Combinaison.MaxCombi = Combinaison.Combi.donMaxCombi(CourseManager.Pari, Race.Par);
                }
                else if ((CourseManager.Pari == Jeu.QUINTE) && CourseManager.DirectTKTilt)
                {
                    CourseManager.Pari = Jeu.TIERCE;
                    Combinaison.MaxCombi = Combinaison.Combi.donMaxCombi(CourseManager.Pari, Race.Par);
                }
            }
        }
    }

}
