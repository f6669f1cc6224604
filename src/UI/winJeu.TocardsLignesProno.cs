/*
 * Validates and records the player's forecast entries on the game window: the fav and toc blocks
 * and ten forecast rows. Selection handlers show or collapse the entry boxes that a list choice
 * calls for. Any edit puts the block's check image and Tag back to "OR", so an earlier validation
 * no longer counts. Validation counts visible boxes that are empty or hold no digit, plus lists
 * with no selection; a count above zero writes "Vérifiez votre saisie !" to lblResult. The Remplir
 * methods then copy the boxes into the byte tables tabloXProno (ten rows) and tabloXFavToc (row 0
 * fav, row 1 toc), twelve cells per row, which the getters hand out.
 */
using Pelvonia.BLL.Validator;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using EVVOTIX.BLL;
using CommonServices = EVVOTIX.BLL.CommonServices;

namespace EVVOTIX.UI
{
    /// <summary>
    /// Logique d'interaction pour winJeu.xaml
    /// </summary>
    public partial class winJeu : Window
    {
        /// <summary>
        /// Counts problems in the fav block, and only zero means valid. Because &amp;&amp; binds
        /// tighter than ||, each of the first six tests reads (visible and null) or (visible and
        /// empty), so hidden boxes are never counted. One empty visible txtVision adds to three
        /// separate tests, so the total is not a count of distinct fields. It is at most nine,
        /// which fits easily in a byte.
        /// </summary>
        private byte VerifBadZoneFav(TextBox pro1, TextBox pro2, TextBox pro3, TextBox pro4, TextBox txtVision, TextBox txtVisionEt) //contrôle zone de saisie prono fav
        {
            byte cpt = 0;
            if (pro1.IsVisible == true && pro1.Text == null || pro1.IsVisible == true && pro1.Text == "")
            {
                cpt++;
            }
            if (pro2.IsVisible == true && pro2.Text == null || pro2.IsVisible == true && pro2.Text == "")
            {
                cpt++;
            }

            if (pro3.IsVisible == true && pro3.Text == null || pro3.IsVisible == true && pro3.Text == "")
            {
                cpt++;
            }
            if (pro4.IsVisible == true && pro4.Text == null || pro4.IsVisible == true && pro4.Text == "")
            {
                cpt++;
            }
             if (txtVision.IsVisible == true && txtVision.Text == null || txtVision.IsVisible == true && txtVision.Text == "")
            {
                cpt++;
            }
            if (txtVisionEt.IsVisible == true && txtVisionEt.Text == null || txtVisionEt.IsVisible == true && txtVisionEt.Text == "")
            {
                cpt++;
            }

            // Also fails when either list has no selection, whatever the boxes hold.
            if (lstfav.SelectedIndex == -1 || lstVisionFav.SelectedIndex == -1 || (txtVision.Text == "" && txtVision.IsVisible == true))
            {
                cpt++;
            }
            // Unlike the tests above, this one ignores visibility. The vision text must contain a
            // digit unless the vision choice is index 4, and it still counts when no vision choice
            // is made (-1). Example: "abc" with index 0 adds one here.
            if (txtVision.Text.IndexOfAny("0123456789".ToCharArray()) == -1 && lstVisionFav.SelectedIndex != 4)//rien de saisie
            {
                cpt++;
            }
            // The second vision box needs a digit only while it is visible.
            if (txtVisionEt.Text.IndexOfAny("0123456789".ToCharArray()) == -1 && txtVisionEt.IsVisible == true)//rien de saisie
            {
                cpt++;
            }
            return cpt;
        }
        /// <summary>
        /// Reads the selected item's content as a number N, then shows tocpro1 through tocproN and
        /// collapses the rest. Example: content "3" shows boxes 1 to 3 and hides 4 and 5.
        /// </summary>
        private void lsttoc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            byte bWeek = 0;
            if (lsttoc.SelectedItem != null)
            {
                lblResult.Content = "";
                // Each item must be a ContentControl whose content converts to a byte, or the cast
                // or Convert.ToByte throws.
                bWeek = Convert.ToByte(((ContentControl)lsttoc.SelectedItem).Content);
                tocpro1.Visibility = bWeek >= 1 ? Visibility.Visible : Visibility.Collapsed;
                tocpro2.Visibility = bWeek >= 2 ? Visibility.Visible : Visibility.Collapsed;
                tocpro3.Visibility = bWeek >= 3 ? Visibility.Visible : Visibility.Collapsed;
                tocpro4.Visibility = bWeek >= 4 ? Visibility.Visible : Visibility.Collapsed;
                tocpro5.Visibility = bWeek >= 5 ? Visibility.Visible : Visibility.Collapsed;
                lstVisionToc.IsEnabled = true;
            }
            // Reached with no selection, or with content 0. The vision list is cleared and
            // disabled and its boxes are hidden, so no vision entry from an earlier choice
            // remains.
            if (bWeek == 0)
            {
                txtVisionToc.Visibility = Visibility.Collapsed;
                lblVisionTocEt.Visibility = Visibility.Collapsed;
                txtVisionTocEt.Visibility = Visibility.Collapsed;
                // If an item was selected, this raises lstVisionToc's SelectionChanged, which runs
                // its hiding logic as well.
                this.lstVisionToc.SelectedIndex = -1;
                lstVisionToc.IsEnabled = false;
            }
            // Any change to the count voids a previous validation of the toc block, so the check
            // returns to the "OR" state and its play marker goes off.
            CheckToc.Tag = "OR";
            SetPastillePlay(null, false, "toc");
            CommonServices.BigService.DisableImage(CheckToc);
        }
        /// <summary>
        /// Wraps VerifBadZoneToc with the toc controls. It writes the error message only on failure
        /// and leaves lblResult alone otherwise.
        /// </summary>
        private bool IsGoodSaisieToc()
        {
            if (VerifBadZoneToc(tocpro1, tocpro2, tocpro3, tocpro4, tocpro5, txtVisionToc, txtVisionTocEt) > 0)
            {
                lblResult.Content = "Vérifiez votre saisie !";
                return false;
            }
            return true;
        }
        /// <summary>
        /// lblResult is cleared first, so a stale error disappears once the input is valid. On
        /// success the toc check becomes "VERT", its play marker lights and ValiderAll runs; on
        /// failure the check returns to "OR".
        /// </summary>
        private void ValiderToc_Click(object sender, MouseButtonEventArgs e)
        {
            lblResult.Content = "";
            tocpro1.Focus();
            if (IsGoodSaisieToc() == true)
            {
                CheckToc.Tag = "VERT";
                SetPastillePlay(null, true, "toc");
                CommonServices.BigService.EnableImage(CheckToc);
                ValiderAll();

            }
            else
            {
                CheckToc.Tag = "OR";
                SetPastillePlay(null, false, "toc");
                CommonServices.BigService.DisableImage(CheckToc);
            }
        }
        /// <summary>
        /// Editing any toc box voids the toc validation. If the fav check is still "OR", the fav
        /// play marker is also set off. CheckFav.Tag must be set, since ToString is called on it.
        /// </summary>
        private void toc_Change(object sender, TextChangedEventArgs e)
        {
            CommonServices.BigService.DisableImage(CheckToc);
            CheckToc.Tag = "OR";
            lblResult.Content = "";
            if (CheckFav.Tag.ToString() == "OR")
            {
                SetPastillePlay(null, false, "fav");
            }
        }
        /// <summary>
        /// Indexes 0 to 2 need one value. Index 3 needs two, so the "Et" label and the second box
        /// appear. Index 4, or no selection, needs none. Any other index leaves visibility as it
        /// was. Every change resets the toc validation.
        /// </summary>
        private void lstVisionToc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lblResult.Content = "";
            if (lstVisionToc.SelectedIndex == -1)
            {
                txtVisionToc.Visibility = Visibility.Collapsed;
                lblVisionTocEt.Visibility = Visibility.Collapsed;
                txtVisionTocEt.Visibility = Visibility.Collapsed;
            }
            if (lstVisionToc.SelectedIndex == 0)
            {
                txtVisionToc.Visibility = Visibility.Visible;
                lblVisionTocEt.Visibility = Visibility.Collapsed;
                txtVisionTocEt.Visibility = Visibility.Collapsed;
            }
            if (lstVisionToc.SelectedIndex == 1)
            {
                txtVisionToc.Visibility = Visibility.Visible;
                lblVisionTocEt.Visibility = Visibility.Collapsed;
                txtVisionTocEt.Visibility = Visibility.Collapsed;
            }
            if (lstVisionToc.SelectedIndex == 2)
            {
                txtVisionToc.Visibility = Visibility.Visible;
                lblVisionTocEt.Visibility = Visibility.Collapsed;
                txtVisionTocEt.Visibility = Visibility.Collapsed;
            }
            if (lstVisionToc.SelectedIndex == 3)
            {
                txtVisionToc.Visibility = Visibility.Visible;
                lblVisionTocEt.Visibility = Visibility.Visible;
                txtVisionTocEt.Visibility = Visibility.Visible;
            }
            if (lstVisionToc.SelectedIndex == 4)
            {
                txtVisionToc.Visibility = Visibility.Collapsed;
                lblVisionTocEt.Visibility = Visibility.Collapsed;
                txtVisionTocEt.Visibility = Visibility.Collapsed;
            }

            CheckToc.Tag = "OR";
            SetPastillePlay(null, false, "toc");
            CommonServices.BigService.DisableImage(CheckToc);
        }
        /// <summary>
        /// Same counting rules as VerifBadZoneFav, with a fifth pro box and the lsttoc and
        /// lstVisionToc lists, so the count is at most ten.
        /// </summary>
        private byte VerifBadZoneToc(TextBox pro1, TextBox pro2, TextBox pro3, TextBox pro4, TextBox pro5, TextBox txtVision, TextBox txtVisionEt) //contrôle zone de saisie prono toc
        {
            byte cpt = 0;
            if (pro1.IsVisible == true && pro1.Text == null || pro1.IsVisible == true && pro1.Text == "")
            {
                cpt++;
            }
            if (pro2.IsVisible == true && pro2.Text == null || pro2.IsVisible == true && pro2.Text == "")
            {
                cpt++;
            }

            if (pro3.IsVisible == true && pro3.Text == null || pro3.IsVisible == true && pro3.Text == "")
            {
                cpt++;
            }
            if (pro4.IsVisible == true && pro4.Text == null || pro4.IsVisible == true && pro4.Text == "")
            {
                cpt++;
            }
            if (pro5.IsVisible == true && pro5.Text == null || pro5.IsVisible == true && pro5.Text == "")
            {
                cpt++;
            }
            if (txtVision.IsVisible == true && txtVision.Text == null || txtVision.IsVisible == true && txtVision.Text == "")
            {
                cpt++;
            }
            if (txtVisionEt.IsVisible == true && txtVisionEt.Text == null || txtVisionEt.IsVisible == true && txtVisionEt.Text == "")
            {
                cpt++;
            }
            if (lsttoc.SelectedIndex == -1 || lstVisionToc.SelectedIndex == -1 || (txtVision.Text == "" && txtVision.IsVisible == true))
            {
                cpt++;
            }
            // Index 4 is the choice that collapses both vision boxes in
            // lstVisionToc_SelectionChanged, so no digit is required then.
            if (txtVision.Text.IndexOfAny("0123456789".ToCharArray()) == -1 && lstVisionToc.SelectedIndex != 4)//rien de saisie
            {
                cpt++;
            }
            if (txtVisionEt.Text.IndexOfAny("0123456789".ToCharArray()) == -1 && txtVisionEt.IsVisible == true)//rien de saisie
            {
                cpt++;
            }
            return cpt;
        }
        /// <summary>
        /// The loops assume tabloXProno has at least 10 rows of 12 cells.
        /// </summary>
        private void InitTabProno() //Initialiser à zéro le tableau du pronostic des 10 matchs
        {
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 12; j++)
                tabloXProno[i, j] = 0;
            }
        }
        /// <summary>
        /// Same for the two rows of tabloXFavToc.
        /// </summary>
        private void InitTabFavToc() //Initialiser à zéro le tableau fav et toc
        {
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 12; j++)
                    tabloXFavToc[i, j] = 0;
            }
        }
        /// <summary>
        /// Returns the table itself, not a copy, so callers see later fills and can change the
        /// cells.
        /// </summary>
        public byte[,] GetTableauProno //retourne le tableau des 10 pronostic
        {
            get { return tabloXProno; }
        }
        /// <summary>
        /// Copies one row into a new 12-byte array, so changing the result leaves the table
        /// untouched. A row index past the table's rows throws IndexOutOfRangeException.
        /// </summary>
        public byte[] GetLigneXProno(byte p_ligne)
        {
          byte[] bgetLigne = new byte[12]{
            tabloXProno[p_ligne, 0],
            tabloXProno[p_ligne, 1],
            tabloXProno[p_ligne, 2],
            tabloXProno[p_ligne, 3],
            tabloXProno[p_ligne, 4],
            tabloXProno[p_ligne, 5],
            tabloXProno[p_ligne, 6],
            tabloXProno[p_ligne, 7],
            tabloXProno[p_ligne, 8],
            tabloXProno[p_ligne, 9],
            tabloXProno[p_ligne, 10],
            tabloXProno[p_ligne, 11]
            };
            return bgetLigne;
        }
        /// <summary>
        /// Same copy for tabloXFavToc, where row 0 is fav and row 1 is toc.
        /// </summary>
        public byte[] GetLigneXFavToc(byte p_ligne)
        {
            byte[] bgetLigne = new byte[12]{
            tabloXFavToc[p_ligne, 0],
            tabloXFavToc[p_ligne, 1],
            tabloXFavToc[p_ligne, 2],
            tabloXFavToc[p_ligne, 3],
            tabloXFavToc[p_ligne, 4],
            tabloXFavToc[p_ligne, 5],
            tabloXFavToc[p_ligne, 6],
            tabloXFavToc[p_ligne, 7],
            tabloXFavToc[p_ligne, 8],
            tabloXFavToc[p_ligne, 9],
            tabloXFavToc[p_ligne, 10],
            tabloXFavToc[p_ligne, 11]
            };
            return bgetLigne;
        }
        /// <summary>
        /// Fills one row of tabloXProno. Cells 0 to 7 take the eight boxes. Cells 0 and 1 need any
        /// selection in lstproX, and cell k (k at least 2) needs SelectedIndex of at least k-1. An
        /// empty box or too low an index stores 0. Example: index 2 fills cells 0 to 3 and zeroes
        /// cells 4 to 7.
        /// </summary>
        private void RemplirLigneXwith(byte p_ligne, byte p_case8, TextBox txtXpro1, TextBox txtXpro2, TextBox txtXpro3, TextBox txtXpro4, TextBox txtXpro5, TextBox txtXpro6, TextBox txtXpro7, TextBox txtXpro8,TextBox txtVisionProX, TextBox txtVisionProXEt, ComboBox lstproX, ComboBox lstVisionProX)
        {
            tabloXProno[p_ligne, 0] = txtXpro1.Text != "" && lstproX.SelectedIndex >= 0 ? Validationor.ConvertIfByte(txtXpro1.Text, false) : (byte)0;
            tabloXProno[p_ligne, 1] = txtXpro2.Text != "" && lstproX.SelectedIndex >= 0 ? Validationor.ConvertIfByte(txtXpro2.Text, false) : (byte)0;
            tabloXProno[p_ligne, 2] = txtXpro3.Text != "" && lstproX.SelectedIndex >= 1 ? Validationor.ConvertIfByte(txtXpro3.Text, false) : (byte)0;
            tabloXProno[p_ligne, 3] = txtXpro4.Text != "" && lstproX.SelectedIndex >= 2 ? Validationor.ConvertIfByte(txtXpro4.Text, false) : (byte)0;
            tabloXProno[p_ligne, 4] = txtXpro5.Text != "" && lstproX.SelectedIndex >= 3 ? Validationor.ConvertIfByte(txtXpro5.Text, false) : (byte)0;
            tabloXProno[p_ligne, 5] = txtXpro6.Text != "" && lstproX.SelectedIndex >= 4 ? Validationor.ConvertIfByte(txtXpro6.Text, false) : (byte)0;
            tabloXProno[p_ligne, 6] = txtXpro7.Text != "" && lstproX.SelectedIndex >= 5 ? Validationor.ConvertIfByte(txtXpro7.Text, false) : (byte)0;
            tabloXProno[p_ligne, 7] = txtXpro8.Text != "" && lstproX.SelectedIndex >= 6 ? Validationor.ConvertIfByte(txtXpro8.Text, false) : (byte)0;

            // Cell 8 stores the vision choice plus one (1 to 5, or 0 for none), cells 9 and 10 the
            // two vision values, and cell 11 a flag.
            if (p_case8 != 99)
            {
                tabloXProno[p_ligne, 8] = lstVisionProX.SelectedIndex != -1 ? Convert.ToByte(lstVisionProX.SelectedIndex + 1) : (byte)0;
                tabloXProno[p_ligne, 9] = Validationor.ConvertIfByte(txtVisionProX.Text, false);
                tabloXProno[p_ligne, 10] = Validationor.ConvertIfByte(txtVisionProXEt.Text, false);
                // Cell 11 is 1 when cell 8 is 5 (vision index 4, the choice whose boxes are
                // hidden) or when the first vision box is not empty, and 0 otherwise. Example:
                // vision index 1 with empty text gives 0.
                tabloXProno[p_ligne, 11] = txtVisionProX.Text != "" && (tabloXProno[p_ligne, 8] != 5) ? (byte)1 : (tabloXProno[p_ligne, 8] == 5) ? (byte)1 : (byte)0;
            }
            else
            {
                // With p_case8 equal to 99, cell 8 becomes 99 and cell 11 becomes 1 without
                // reading the vision controls. Cells 9 and 10 keep whatever they held before.
                tabloXProno[p_ligne, 8] = 99;
                tabloXProno[p_ligne, 11] = 1;
            }
        }
        /// <summary>
        /// Row 0 takes the four fav boxes and row 1 the five toc boxes, with the same index gating
        /// as RemplirLigneXwith. The unused cells up to 7 are zeroed, and any other row number
        /// changes nothing.
        /// </summary>
        private void RemplirLigneXTableauFavToc(byte p_ligne)
        {
            if (p_ligne == 0)
            {
                #region Fav
                tabloXFavToc[p_ligne, 0] = favpro1.Text != "" && lstfav.SelectedIndex >= 0 ? Validationor.ConvertIfByte(favpro1.Text, false) : (byte)0;
                tabloXFavToc[p_ligne, 1] = favpro2.Text != "" && lstfav.SelectedIndex >= 0 ? Validationor.ConvertIfByte(favpro2.Text, false) : (byte)0;
                tabloXFavToc[p_ligne, 2] = favpro3.Text != "" && lstfav.SelectedIndex >= 1 ? Validationor.ConvertIfByte(favpro3.Text, false) : (byte)0;
                tabloXFavToc[p_ligne, 3] = favpro4.Text != "" && lstfav.SelectedIndex >= 2 ? Validationor.ConvertIfByte(favpro4.Text, false) : (byte)0;
                tabloXFavToc[p_ligne, 4] = 0;
                tabloXFavToc[p_ligne, 5] = 0;
                tabloXFavToc[p_ligne, 6] = 0;
                tabloXFavToc[p_ligne, 7] = 0;
                // Cells 8 to 11 follow the same rules as in RemplirLigneXwith, but here there is
                // no 99 case.
                tabloXFavToc[p_ligne, 8] = lstVisionFav.SelectedIndex != -1 ? Convert.ToByte(lstVisionFav.SelectedIndex + 1) : (byte)0;
                tabloXFavToc[p_ligne, 9] = Validationor.ConvertIfByte(txtVisionFav.Text, false);
                tabloXFavToc[p_ligne, 10] = Validationor.ConvertIfByte(txtVisionFavEt.Text, false);
                tabloXFavToc[p_ligne, 11] = txtVisionFav.Text != "" && (tabloXFavToc[p_ligne, 8] != 5) ? (byte)1 : (tabloXFavToc[p_ligne, 8] == 5) ? (byte)1 : (byte)0;
                #endregion
            }
            if (p_ligne == 1)
            {
                #region TOC
                tabloXFavToc[p_ligne, 0] = tocpro1.Text != "" && lsttoc.SelectedIndex >= 0 ? Validationor.ConvertIfByte(tocpro1.Text, false) : (byte)0;
                tabloXFavToc[p_ligne, 1] = tocpro2.Text != "" && lsttoc.SelectedIndex >= 0 ? Validationor.ConvertIfByte(tocpro2.Text, false) : (byte)0;
                tabloXFavToc[p_ligne, 2] = tocpro3.Text != "" && lsttoc.SelectedIndex >= 1 ? Validationor.ConvertIfByte(tocpro3.Text, false) : (byte)0;
                tabloXFavToc[p_ligne, 3] = tocpro4.Text != "" && lsttoc.SelectedIndex >= 2 ? Validationor.ConvertIfByte(tocpro4.Text, false) : (byte)0;
                tabloXFavToc[p_ligne, 4] = tocpro5.Text != "" && lsttoc.SelectedIndex >= 3 ? Validationor.ConvertIfByte(tocpro5.Text, false) : (byte)0;
                tabloXFavToc[p_ligne, 5] = 0;
                tabloXFavToc[p_ligne, 6] = 0;
                tabloXFavToc[p_ligne, 7] = 0;
                // Same vision encoding for the toc row: index 4 stores 5, and cell 11 is then 1
                // even though the vision boxes are collapsed.
                tabloXFavToc[p_ligne, 8] = lstVisionToc.SelectedIndex != -1 ? Convert.ToByte(lstVisionToc.SelectedIndex + 1) : (byte)0;
                tabloXFavToc[p_ligne, 9] = Validationor.ConvertIfByte(txtVisionToc.Text, false);
                tabloXFavToc[p_ligne, 10] = Validationor.ConvertIfByte(txtVisionTocEt.Text, false);
                tabloXFavToc[p_ligne, 11] = txtVisionToc.Text != "" && (tabloXFavToc[p_ligne, 8] != 5) ? (byte)1 : (tabloXFavToc[p_ligne, 8] == 5) ? (byte)1 : (byte)0;
                #endregion
            }
        }
        /// <summary>
        /// Picks the control set for row p_ligne (0 to 9) and passes it on with p_case8. Any other
        /// value fills nothing.
        /// </summary>
        private void RemplirLigneXTableauProno(byte p_ligne, byte p_case8)
        {
            if (p_ligne == 0)
            {
                #region ligne 1
                RemplirLigneXwith(p_ligne, p_case8, txt1pro1, txt1pro2, txt1pro3, txt1pro4, txt1pro5, txt1pro6, txt1pro7, txt1pro8, txtVisionPro1, txtVisionPro1Et, lstpro1, lstVisionPro1);
                #endregion
            }
            if (p_ligne == 1)
            {
                #region ligne 2
                RemplirLigneXwith(p_ligne, p_case8, txt2pro1, txt2pro2, txt2pro3, txt2pro4, txt2pro5, txt2pro6, txt2pro7, txt2pro8, txtVisionPro2, txtVisionPro2Et, lstpro2, lstVisionPro2);
                #endregion
            }
            if (p_ligne == 2)
            {
                #region ligne 3
                RemplirLigneXwith(p_ligne, p_case8, txt3pro1, txt3pro2, txt3pro3, txt3pro4, txt3pro5, txt3pro6, txt3pro7, txt3pro8, txtVisionPro3, txtVisionPro3Et, lstpro3, lstVisionPro3);
                #endregion
            }
            if (p_ligne == 3)
            {
                #region ligne 4
                RemplirLigneXwith(p_ligne, p_case8, txt4pro1, txt4pro2, txt4pro3, txt4pro4, txt4pro5, txt4pro6, txt4pro7, txt4pro8, txtVisionPro4, txtVisionPro4Et, lstpro4, lstVisionPro4);
                #endregion
            }
            if (p_ligne == 4)
            {
                #region ligne 5
                RemplirLigneXwith(p_ligne, p_case8, txt5pro1, txt5pro2, txt5pro3, txt5pro4, txt5pro5, txt5pro6, txt5pro7, txt5pro8, txtVisionPro5, txtVisionPro5Et, lstpro5, lstVisionPro5);
                #endregion
            }
            if (p_ligne == 5)
            {
                #region ligne 6
                RemplirLigneXwith(p_ligne, p_case8, txt6pro1, txt6pro2, txt6pro3, txt6pro4, txt6pro5, txt6pro6, txt6pro7, txt6pro8, txtVisionPro6, txtVisionPro6Et, lstpro6, lstVisionPro6);
                #endregion
            }
            if (p_ligne == 6)
            {
                #region ligne 7
                RemplirLigneXwith(p_ligne, p_case8, txt7pro1, txt7pro2, txt7pro3, txt7pro4, txt7pro5, txt7pro6, txt7pro7, txt7pro8, txtVisionPro7, txtVisionPro7Et, lstpro7, lstVisionPro7);
                #endregion
            }
            if (p_ligne == 7)
            {
                #region ligne 8
                RemplirLigneXwith(p_ligne, p_case8, txt8pro1, txt8pro2, txt8pro3, txt8pro4, txt8pro5, txt8pro6, txt8pro7, txt8pro8, txtVisionPro8, txtVisionPro8Et, lstpro8, lstVisionPro8);
                #endregion
            }
            if (p_ligne == 8)
            {
                #region ligne 9
                RemplirLigneXwith(p_ligne, p_case8, txt9pro1, txt9pro2, txt9pro3, txt9pro4, txt9pro5, txt9pro6, txt9pro7, txt9pro8, txtVisionPro9, txtVisionPro9Et, lstpro9, lstVisionPro9);
                #endregion
            }
            if (p_ligne == 9)
            {
                #region ligne 10
                RemplirLigneXwith(p_ligne, p_case8, txt10pro1, txt10pro2, txt10pro3, txt10pro4, txt10pro5, txt10pro6, txt10pro7, txt10pro8, txtVisionPro10, txtVisionPro10Et, lstpro10, lstVisionPro10);
                #endregion
            }
        }
        /// <summary>
        /// Shared per-row version of the lstVisionToc logic: indexes 0 to 2 show one box, index 3
        /// shows both boxes and the "Et" label, and index 4 or no selection hides all. Unlike the
        /// toc handler it resets no check state and only clears lblResult.
        /// </summary>
        private void ManageVisionProno(ComboBox lstVisionPro, TextBox txtVisionPro, Label lblVisionProEt, TextBox txtVisionProEt)
        {
            lblResult.Content = "";
            if (lstVisionPro.SelectedIndex == -1)
            {
                txtVisionPro.Visibility = Visibility.Collapsed;
                lblVisionProEt.Visibility = Visibility.Collapsed;
                txtVisionProEt.Visibility = Visibility.Collapsed;
            }
            if (lstVisionPro.SelectedIndex == 0)
            {
                txtVisionPro.Visibility = Visibility.Visible;
                lblVisionProEt.Visibility = Visibility.Collapsed;
                txtVisionProEt.Visibility = Visibility.Collapsed;
            }
            if (lstVisionPro.SelectedIndex == 1)
            {
                txtVisionPro.Visibility = Visibility.Visible;
                lblVisionProEt.Visibility = Visibility.Collapsed;
                txtVisionProEt.Visibility = Visibility.Collapsed;
            }
            if (lstVisionPro.SelectedIndex == 2)
            {
                txtVisionPro.Visibility = Visibility.Visible;
                lblVisionProEt.Visibility = Visibility.Collapsed;
                txtVisionProEt.Visibility = Visibility.Collapsed;
            }
            if (lstVisionPro.SelectedIndex == 3)
            {
                txtVisionPro.Visibility = Visibility.Visible;
                lblVisionProEt.Visibility = Visibility.Visible;
                txtVisionProEt.Visibility = Visibility.Visible;
            }
            if (lstVisionPro.SelectedIndex == 4)
            {
                txtVisionPro.Visibility = Visibility.Collapsed;
                lblVisionProEt.Visibility = Visibility.Collapsed;
                txtVisionProEt.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// A nonzero count from VerifBadZone over the row's eight boxes and two vision boxes
        /// rejects the row and sets the error message.
        /// </summary>
        private bool IsGoodSaisieProno(TextBox pro1, TextBox pro2, TextBox pro3, TextBox pro4, TextBox pro5, TextBox pro6, TextBox pro7, TextBox pro8, TextBox txtVision, TextBox txtVisionEt)
        {
         
            if (VerifBadZone(pro1, pro2, pro3, pro4, pro5, pro6, pro7, pro8, txtVision, txtVisionEt) > 0)
            {
                lblResult.Content = "Vérifiez votre saisie !";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same check through VerifBadZoneNeg, which receives only the eight boxes and no vision
        /// boxes.
        /// </summary>
        private bool IsGoodSaisiePronoNeg(TextBox pro1, TextBox pro2, TextBox pro3, TextBox pro4, TextBox pro5, TextBox pro6, TextBox pro7, TextBox pro8)
        {
            if(VerifBadZoneNeg(pro1, pro2, pro3, pro4, pro5, pro6, pro7, pro8) > 0)
            {
                lblResult.Content = "Vérifiez votre saisie !";
                return false;
            }
            return true;
        }
    }
}
