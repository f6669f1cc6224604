/*
 * Drives the ten forecast rows of the game window. Each row has a count list, up to eight entry
 * boxes, an optional finish-vision list with one or two boxes, a parameter toggle and a validation
 * image. Choosing a count shows that many boxes, and editing any part of a row switches its
 * validation image off; only ValiderPronoX switches it back on, once the row passes
 * IsGoodSaisieProno or IsGoodSaisiePronoNeg. The images' Tag strings "ON"/"OFF" are the shared
 * state that SetGlobalPastillePlayProno counts to light or clear the global prono indicator. Rows
 * are 0-based in m_paramProno and in the X helpers, while validation images are numbered 1 to 10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Input;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using EVVOTIX.BLL;
using System.Data.OleDb;
using System.Data.Common;
using EVVOTIX.BLL.CommonServices;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.Design;

namespace EVVOTIX.UI
{
    /// <summary>
    /// Logique d'interaction pour winJeu.xaml
    /// </summary>
    /// 
    public partial class winJeu : Window
    {
        /// <summary>
        /// Validates one row. On success it turns the row's validation image on, lights the prono
        /// indicator and calls ValiderAll; on failure it turns the image off and shows the retry
        /// message. p_ligne is the 0-based row, so row 0 drives ProImg1. The rules applied depend
        /// on m_paramProno[p_ligne], which basculeParamPronoDetail sets to 99 for a row marked as
        /// not seeing the finish and to 0 otherwise.
        /// </summary>
        private void ValiderPronoX(Byte p_ligne, TextBox txtXpro1, TextBox txtXpro2, TextBox txtXpro3, TextBox txtXpro4, TextBox txtXpro5, TextBox txtXpro6, TextBox txtXpro7, TextBox txtXpro8, ComboBox lstproX, TextBox txtVisionProX, TextBox txtVisionProXEt, ComboBox lstVisionProX)
        {
            // Clears the previous message, so a successful validation leaves the label empty.
            lblResult.Content = "";
            SendKeys.Send(Key.Tab);
            //1. verif la cohérence pour un pronostic normal
            if (m_paramProno[p_ligne] != 99)
            {
                // In normal mode all three conditions must hold: the entry and vision boxes pass
                // IsGoodSaisieProno, a count is chosen in lstproX and a vision choice is made in
                // lstVisionProX.
                if (IsGoodSaisieProno(txtXpro1, txtXpro2, txtXpro3, txtXpro4, txtXpro5, txtXpro6, txtXpro7, txtXpro8, txtVisionProX, txtVisionProXEt) &
                    (lstproX.SelectedIndex != -1 & lstVisionProX.SelectedIndex != -1))
                {
                    // The indicator is lit directly here rather than by recounting the tags, since
                    // this row is about to be marked ON.
                    SetPastillePlay(null, true, "prono");
                    // Adding 1 maps the 0-based row to the 1-based image number; for example,
                    // p_ligne 2 enables ProImg3.
                    ActiveValidationProno(Convert.ToByte(p_ligne + 1));
                    ValiderAll();
                    return;
                }
                else
                {
                    // The failure path also recounts every tag through DeActiveValidationProno, so
                    // the global indicator goes off when no other row remains validated.
                    DeActiveValidationProno(Convert.ToByte(p_ligne + 1));
                    // The message stays until an edit, a count choice, a toggle or another
                    // validation attempt clears lblResult.
                    lblResult.Content = "Vérifiez votre saisie";
                    return;
                }
            }
            else
            {
                //2. verif la cohérence pour un pronostic Neg
                if (IsGoodSaisiePronoNeg(txtXpro1, txtXpro2, txtXpro3, txtXpro4, txtXpro5, txtXpro6, txtXpro7, txtXpro8) & lstproX.SelectedIndex != -1)
                {
                    // In the 99 mode the vision boxes and the vision list are not checked; only
                    // the entry boxes, through IsGoodSaisiePronoNeg, and a selected count matter.
                    SetPastillePlay(null, true, "prono");
                    ActiveValidationProno(Convert.ToByte(p_ligne + 1));
                    ValiderAll();
                    return;
                }
                else
                {
                    // Same failure handling as the normal mode: image off, indicator recounted,
                    // message shown.
                    DeActiveValidationProno(Convert.ToByte(p_ligne + 1));
                    lblResult.Content = "Vérifiez votre saisie";
                    return;
                }
            }
        }

        /// <summary>
        /// Enables the validation image of a 1-based row and sets its Tag to "ON", the value
        /// SetGlobalPastillePlayProno counts. Numbers outside 1 to 10 match no case and change
        /// nothing. It does not recount the indicator, so callers light it themselves, as
        /// ValiderPronoX does.
        /// </summary>
        private void ActiveValidationProno(Byte p_prono)
        {
            switch (p_prono)
            {
                case 1:
                    BigService.EnableImage(ProImg1);
                    ProImg1.Tag = "ON";
                    break;
                case 2:
                    BigService.EnableImage(ProImg2);
                    ProImg2.Tag = "ON";
                    break;
                case 3:
                    BigService.EnableImage(ProImg3);
                    ProImg3.Tag = "ON";
                    break;
                case 4:
                    BigService.EnableImage(ProImg4);
                    ProImg4.Tag = "ON";
                    break;
                case 5:
                    BigService.EnableImage(ProImg5);
                    ProImg5.Tag = "ON";
                    break;
                case 6:
                    BigService.EnableImage(ProImg6);
                    ProImg6.Tag = "ON";
                    break;
                case 7:
                    BigService.EnableImage(ProImg7);
                    ProImg7.Tag = "ON";
                    break;
                case 8:
                    BigService.EnableImage(ProImg8);
                    ProImg8.Tag = "ON";
                    break;
                case 9:
                    BigService.EnableImage(ProImg9);
                    ProImg9.Tag = "ON";
                    break;
                case 10:
                    BigService.EnableImage(ProImg10);
                    ProImg10.Tag = "ON";
                    break;
            }
        }
        /// <summary>
        /// Counterpart of ActiveValidationProno: it dims the 1-based row's image and sets its Tag
        /// to "OFF". It then always recounts all ten tags, so the global indicator reflects the
        /// rows still validated. Even an out-of-range number triggers that recount.
        /// </summary>
        private void DeActiveValidationProno(Byte p_prono)
        {
            switch (p_prono)
            {
                case 1:
                    BigService.DisableImage(ProImg1);
                    ProImg1.Tag = "OFF";
                    break;
                case 2:
                    BigService.DisableImage(ProImg2);
                    ProImg2.Tag = "OFF";
                    break;
                case 3:
                    BigService.DisableImage(ProImg3);
                    ProImg3.Tag = "OFF";
                    break;
                case 4:
                    BigService.DisableImage(ProImg4);
                    ProImg4.Tag = "OFF";
                    break;
                case 5:
                    BigService.DisableImage(ProImg5);
                    ProImg5.Tag = "OFF";
                    break;
                case 6:
                    BigService.DisableImage(ProImg6);
                    ProImg6.Tag = "OFF";
                    break;
                case 7:
                    BigService.DisableImage(ProImg7);
                    ProImg7.Tag = "OFF";
                    break;
                case 8:
                    BigService.DisableImage(ProImg8);
                    ProImg8.Tag = "OFF";
                    break;
                case 9:
                    BigService.DisableImage(ProImg9);
                    ProImg9.Tag = "OFF";
                    break;
                case 10:
                    BigService.DisableImage(ProImg10);
                    ProImg10.Tag = "OFF";
                    break;
            }
            //éteint la pastille vert
            SetGlobalPastillePlayProno();
        }

        /// <summary>
        /// Applies the count chosen in lstproX to a row: for a count n, the first n entry boxes are
        /// shown, the rest are hidden and the vision list becomes usable. For example, choosing 3
        /// shows txtXpro1 to txtXpro3 and hides txtXpro4 to txtXpro8, while any count above 8 shows
        /// all eight. The item's Content must convert to a byte, or Convert.ToByte throws.
        /// </summary>
        private void lstproXSelect(Byte p_ligne, ComboBox lstproX, TextBox txtXpro1, TextBox txtXpro2, TextBox txtXpro3, TextBox txtXpro4, TextBox txtXpro5, TextBox txtXpro6, TextBox txtXpro7, TextBox txtXpro8, TextBox txtVisionProX, TextBox txtVisionProXEt, ComboBox lstVisionProX, Label lblVisionProXEt)
        {
            // Stays 0 when nothing is selected, such as after RefreshProX clears the list, which
            // leads to the reset block below.
            Byte nbTrot = 0;
            if (lstproX.SelectedItem != null)
            {
                // Clears any earlier failure message as soon as a count is picked.
                lblResult.Content = "";
                var selectedValue = (ComboBoxItem)lstproX.SelectedItem;
                nbTrot = Convert.ToByte(selectedValue.Content);
                if (nbTrot >= 1)
                {
                    txtXpro1.Visibility = Visibility.Visible;
                }
                else
                {
                    txtXpro1.Visibility = Visibility.Hidden;
                }
                if (nbTrot >= 2)
                {
                    txtXpro2.Visibility = Visibility.Visible;
                }
                else
                {
                    txtXpro2.Visibility = Visibility.Hidden;
                }
                if (nbTrot >= 3)
                {
                    txtXpro3.Visibility = Visibility.Visible;
                }
                else
                {
                    txtXpro3.Visibility = Visibility.Hidden;
                }
                if (nbTrot >= 4)
                {
                    txtXpro4.Visibility = Visibility.Visible;
                }
                else
                {
                    txtXpro4.Visibility = Visibility.Hidden;
                }
                if (nbTrot >= 5)
                {
                    txtXpro5.Visibility = Visibility.Visible;
                }
                else
                {
                    txtXpro5.Visibility = Visibility.Hidden;
                }
                if (nbTrot >= 6)
                {
                    txtXpro6.Visibility = Visibility.Visible;
                }
                else
                {
                    txtXpro6.Visibility = Visibility.Hidden;
                }
                if (nbTrot >= 7)
                {
                    txtXpro7.Visibility = Visibility.Visible;
                }
                else
                {
                    txtXpro7.Visibility = Visibility.Hidden;
                }
                if (nbTrot >= 8)
                {
                    txtXpro8.Visibility = Visibility.Visible;
                }
                else
                {
                    txtXpro8.Visibility = Visibility.Hidden;
                }
                // Enabled only while a count exists; the block below locks it again for a count of
                // 0.
                lstVisionProX.IsEnabled = true;
            }
            // A count of 0, or no selection at all, hides the vision boxes and clears and locks
            // the vision list, so no finish vision is kept for an empty row. When the selection is
            // null, the entry boxes keep their previous visibility.
            if (nbTrot == 0)
            {
                txtVisionProX.Visibility = Visibility.Hidden;
                lblVisionProXEt.Visibility = Visibility.Hidden;
                txtVisionProXEt.Visibility = Visibility.Hidden;
                lstVisionProX.SelectedIndex = -1;
                lstVisionProX.IsEnabled = false;
            }

            //désactive et cache le bouton de validation
            DeActiveValidationProno(Convert.ToByte(p_ligne + 1));
        }

        /// <summary>
        /// Counts the validation images whose Tag is "ON", then lights the prono indicator if at
        /// least one is ON and clears it otherwise. For example, with only ProImg3 and ProImg7 ON,
        /// nb is 2 and the indicator stays lit; with all OFF, nb is 0 and it is cleared. Every Tag
        /// must be non-null before the first call, since ToString is called on all ten; nb can
        /// reach at most 10.
        /// </summary>
        private void SetGlobalPastillePlayProno()
        {
            Byte nb = 0;
            if (ProImg1.Tag.ToString() == "ON")
            {
                nb = Convert.ToByte(nb + 1);
            }
            if (ProImg2.Tag.ToString() == "ON")
            {
                nb = Convert.ToByte(nb + 1);
            }
            if (ProImg3.Tag.ToString() == "ON")
            {
                nb = Convert.ToByte(nb + 1);
            }
            if (ProImg4.Tag.ToString() == "ON")
            {
                nb = Convert.ToByte(nb + 1);
            }
            if (ProImg5.Tag.ToString() == "ON")
            {
                nb = Convert.ToByte(nb + 1);
            }
            if (ProImg6.Tag.ToString() == "ON")
            {
                nb = Convert.ToByte(nb + 1);
            }
            if (ProImg7.Tag.ToString() == "ON")
            {
                nb = Convert.ToByte(nb + 1);
            }
            if (ProImg8.Tag.ToString() == "ON")
            {
                nb = Convert.ToByte(nb + 1);
            }
            if (ProImg9.Tag.ToString() == "ON")
            {
                nb = Convert.ToByte(nb + 1);
            }
            if (ProImg10.Tag.ToString() == "ON")
            {
                nb = Convert.ToByte(nb + 1);
            }
            if (nb > 0)
            {
                SetPastillePlay(null, true, "prono");
            }
            else
            {
                SetPastillePlay(null, false, "prono");
            }
        }

        //changement dans une saisie de prono
        private void txtProno_Changed(object sender, TextChangedEventArgs e)
        {
            // Any edit invalidates the row the box belongs to, found from substrings of the box's
            // name. Because && binds tighter than ||, the "10" exclusion applies only to the
            // txtVisionPro1 test, so edits in txtVisionPro10 reach only row 10. Row 1 matches
            // "txt1p" rather than "txt1", which keeps names such as txt10pro1 out of row 1.
            string txtName = ((TextBox)sender).Name;
            //refresh des pastilles
            if (txtName.Contains("txt1p") || txtName.Contains("txtVisionPro1") && !txtName.Contains("10"))
            {
                DeActiveValidationProno(1);
            }
            if (txtName.Contains("txt2") || txtName.Contains("txtVisionPro2"))
            {
                DeActiveValidationProno(2);
            }
            if (txtName.Contains("txt3") || txtName.Contains("txtVisionPro3"))
            {
                DeActiveValidationProno(3);
            }
            if (txtName.Contains("txt4") || txtName.Contains("txtVisionPro4"))
            {
                DeActiveValidationProno(4);
            }
            if (txtName.Contains("txt5") || txtName.Contains("txtVisionPro5"))
            {
                DeActiveValidationProno(5);
            }
            if (txtName.Contains("txt6") || txtName.Contains("txtVisionPro6"))
            {
                DeActiveValidationProno(6);
            }
            if (txtName.Contains("txt7") || txtName.Contains("txtVisionPro7"))
            {
                DeActiveValidationProno(7);
            }
            if (txtName.Contains("txt8") || txtName.Contains("txtVisionPro8"))
            {
                DeActiveValidationProno(8);
            }
            if (txtName.Contains("txt9") || txtName.Contains("txtVisionPro9"))
            {
                DeActiveValidationProno(9);
            }
            if (txtName.Contains("txt10") || txtName.Contains("txtVisionPro10"))
            {
                DeActiveValidationProno(10);
            }
            //esface le label
            lblResult.Content = "";
        }
        /// <summary>
        /// Runs when either vision box of a row loses focus. The first box's handler passes null
        /// for txtVisionProXEt, and the second box's handler passes the real box. Once a count is
        /// selected, the vision check is handed to testVision along with that count.
        /// </summary>
        private void txtVisionProXUnfocused(object sender, ComboBox lstproX, TextBox txtVisionProX, TextBox txtVisionProXEt, ComboBox lstVisionProX)
        {
            if (txtVisionProXEt != null)//le temps
            {
                string _tempo = "";
                // Keeps the range ascending. For example, 5 then 2 becomes 2 then 5. It only runs
                // when both boxes hold whole numbers.
                int valeurEt, valeur;
                if (txtVisionProXEt.Text != "" && txtVisionProX.Text != "" && int.TryParse(txtVisionProXEt.Text, out valeurEt) && int.TryParse(txtVisionProX.Text, out valeur) && valeurEt < valeur)
                {
                    // Swaps the two texts through a temporary, so the smaller value ends up in
                    // txtVisionProX.
                    _tempo = txtVisionProXEt.Text;
                    txtVisionProXEt.Text = txtVisionProX.Text;
                    txtVisionProX.Text = _tempo;
                }
            }
            else//les cyclistes
            {
                if (txtVisionProX.Text == "0" && txtVisionProXEt != null)
                {
                    lstVisionProX.SelectedValue = 1;
                }
            }
            //teste de viable du temps
            if (lstproX.SelectedItem != null)
            {
                var selectedValue = (ComboBoxItem)lstproX.SelectedItem;
                // The count item's Content must be numeric; for example, "5" becomes 5.0 for
                // testVision.
                double _nbTrot = Convert.ToDouble(selectedValue.Content);
                testVision(sender, _nbTrot);
            }
        }

        /// <summary>
        /// Runs when an entry box of a row loses focus. It colours the box from its own content,
        /// runs the duplicate test against the row's other boxes with listproX, then re-checks the
        /// whole row. It can only switch the row off; switching it on is left to ValiderPronoX.
        /// </summary>
        private void proXUnfocused(Byte p_ligne, object sender, KeyboardFocusChangedEventArgs e, ComboBox lstproX, List<byte> listproX, TextBox txtXpro1, TextBox txtXpro2, TextBox txtXpro3, TextBox txtXpro4, TextBox txtXpro5, TextBox txtXpro6, TextBox txtXpro7, TextBox txtXpro8, TextBox txtVisionProX, TextBox txtVisionProXEt)
        {
            TextBox txt = (TextBox)sender;
            VerifSaisiePronoAndColor(txt, e);
            TestDoublon(txt, e, listproX, txtXpro1, txtXpro2, txtXpro3, txtXpro4, txtXpro5, txtXpro6, txtXpro7, txtXpro8);

            //test colonne colonne
            if (!IsGoodSaisieProno(txtXpro1, txtXpro2, txtXpro3, txtXpro4, txtXpro5, txtXpro6, txtXpro7, txtXpro8, txtVisionProX, txtVisionProXEt))
            {
                // A failing row loses its validation image, so a row validated earlier has to be
                // validated again.
                DeActiveValidationProno(Convert.ToByte(p_ligne + 1));
                return;
            }
        }

        /// <summary>
        /// Returns a row to its empty state. Both lists lose their selection, the vision list is
        /// locked, and every entry box, both vision boxes and the Et label are hidden. Texts are
        /// hidden, not cleared, so earlier entries reappear once a count is chosen again.
        /// </summary>
        private void RefreshProX(ComboBox lstproX, TextBox txtXpro1, TextBox txtXpro2, TextBox txtXpro3, TextBox txtXpro4, TextBox txtXpro5, TextBox txtXpro6, TextBox txtXpro7, TextBox txtXpro8, TextBox txtVisionProX, TextBox txtVisionProXEt, ComboBox lstVisionProX, Label lblVisionProXEt)
        {
            lstVisionProX.SelectedIndex = -1;
            lstproX.SelectedIndex = -1;
            txtXpro1.Visibility = Visibility.Hidden;
            txtXpro2.Visibility = Visibility.Hidden;
            txtXpro3.Visibility = Visibility.Hidden;
            txtXpro4.Visibility = Visibility.Hidden;
            txtXpro5.Visibility = Visibility.Hidden;
            txtXpro6.Visibility = Visibility.Hidden;
            txtXpro7.Visibility = Visibility.Hidden;
            txtXpro8.Visibility = Visibility.Hidden;
            lstVisionProX.IsEnabled = false;
            txtVisionProX.Visibility = Visibility.Hidden;
            txtVisionProXEt.Visibility = Visibility.Hidden;
            lblVisionProXEt.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// The clicked image's Tag names the row, from "PRO1" to "PRO10", matched exactly. The row
        /// is reset, its validation is dropped and ValiderAll runs. An unknown tag resets nothing
        /// but still reaches ValiderAll, and a null Tag throws on ToString.
        /// </summary>
        private void RefreshPro_Click(object sender, MouseButtonEventArgs e)
        {
            string _cible = ((Image)sender).Tag.ToString();
            if (_cible == "PRO1")
            {
                RefreshProX(lstpro1, txt1pro1, txt1pro2, txt1pro3, txt1pro4, txt1pro5, txt1pro6, txt1pro7, txt1pro8, txtVisionPro1, txtVisionPro1Et, lstVisionPro1, lblVisionPro1Et);
                DeActiveValidationProno(1);
            }
            if (_cible == "PRO2")
            {
                RefreshProX(lstpro2, txt2pro1, txt2pro2, txt2pro3, txt2pro4, txt2pro5, txt2pro6, txt2pro7, txt2pro8, txtVisionPro2, txtVisionPro2Et, lstVisionPro2, lblVisionPro2Et);
                DeActiveValidationProno(2);
            }
            if (_cible == "PRO3")
            {
                RefreshProX(lstpro3, txt3pro1, txt3pro2, txt3pro3, txt3pro4, txt3pro5, txt3pro6, txt3pro7, txt3pro8, txtVisionPro3, txtVisionPro3Et, lstVisionPro3, lblVisionPro3Et);
                DeActiveValidationProno(3);
            }
            if (_cible == "PRO4")
            {
                RefreshProX(lstpro4, txt4pro1, txt4pro2, txt4pro3, txt4pro4, txt4pro5, txt4pro6, txt4pro7, txt4pro8, txtVisionPro4, txtVisionPro4Et, lstVisionPro4, lblVisionPro4Et);
                DeActiveValidationProno(4);
            }
            if (_cible == "PRO5")
            {
                RefreshProX(lstpro5, txt5pro1, txt5pro2, txt5pro3, txt5pro4, txt5pro5, txt5pro6, txt5pro7, txt5pro8, txtVisionPro5, txtVisionPro5Et, lstVisionPro5, lblVisionPro5Et);
                DeActiveValidationProno(5);
            }
            if (_cible == "PRO6")
            {
                RefreshProX(lstpro6, txt6pro1, txt6pro2, txt6pro3, txt6pro4, txt6pro5, txt6pro6, txt6pro7, txt6pro8, txtVisionPro6, txtVisionPro6Et, lstVisionPro6, lblVisionPro6Et);
                DeActiveValidationProno(6);
            }
            if (_cible == "PRO7")
            {
                RefreshProX(lstpro7, txt7pro1, txt7pro2, txt7pro3, txt7pro4, txt7pro5, txt7pro6, txt7pro7, txt7pro8, txtVisionPro7, txtVisionPro7Et, lstVisionPro7, lblVisionPro7Et);
                DeActiveValidationProno(7);
            }
            if (_cible == "PRO8")
            {
                RefreshProX(lstpro8, txt8pro1, txt8pro2, txt8pro3, txt8pro4, txt8pro5, txt8pro6, txt8pro7, txt8pro8, txtVisionPro8, txtVisionPro8Et, lstVisionPro8, lblVisionPro8Et);
                DeActiveValidationProno(8);
            }
            if (_cible == "PRO9")
            {
                RefreshProX(lstpro9, txt9pro1, txt9pro2, txt9pro3, txt9pro4, txt9pro5, txt9pro6, txt9pro7, txt9pro8, txtVisionPro9, txtVisionPro9Et, lstVisionPro9, lblVisionPro9Et);
                DeActiveValidationProno(9);
            }
            if (_cible == "PRO10")
            {
                RefreshProX(lstpro10, txt10pro1, txt10pro2, txt10pro3, txt10pro4, txt10pro5, txt10pro6, txt10pro7, txt10pro8, txtVisionPro10, txtVisionPro10Et, lstVisionPro10, lblVisionPro10Et);
                DeActiveValidationProno(10);
            }
            ValiderAll();
        }
        /// <summary>
        /// The image's Tag holds the 0-based row number as text, for example "0" for the first row,
        /// and it must convert to a byte.
        /// </summary>
        private void Param_Click(object sender, MouseButtonEventArgs e)
        {
            Image img = (Image)sender;
            string _tag = img.Tag.ToString();
            basculeParamProno(img, Convert.ToByte(_tag));
        }
        /// <summary>
        /// Toggles a row between its two modes by comparing the label's exact text. From "j'en vois
        /// à l'arrivée" it switches to the other text, hides all four vision controls, stores 99
        /// and dims the toggle image. From any other text it shows the vision list and the first
        /// vision box, stores 0 and enables the image; the Et label and box stay hidden on the way
        /// back.
        /// </summary>
        private void basculeParamPronoDetail(Byte p_pronoLigne, Image basculePronoX, Label lblParamX, ComboBox lstVisionProX, TextBox txtVisionProX, Label lblVisionProXEt, TextBox txtVisionProXEt)
        {
            if (lblParamX.Content.ToString() == "j'en vois à l'arrivée")
            {
                lblParamX.Content = ("je n'aurai pas l'arrivée !");
                lstVisionProX.Visibility = Visibility.Hidden;
                txtVisionProX.Visibility = Visibility.Hidden;
                lblVisionProXEt.Visibility = Visibility.Hidden;
                txtVisionProXEt.Visibility = Visibility.Hidden;
                // 99 is the value ValiderPronoX tests to choose the IsGoodSaisiePronoNeg rules.
                m_paramProno[p_pronoLigne] = 99;
                BigService.DisableImage(basculePronoX);
            }
            else
            {
                lblParamX.Content = ("j'en vois à l'arrivée");
                lstVisionProX.Visibility = Visibility.Visible;
                txtVisionProX.Visibility = Visibility.Visible;
                m_paramProno[p_pronoLigne] = 0;
                BigService.EnableImage(basculePronoX);
            }
            // The row's rules have changed, so its validation is dropped in both directions and
            // must be redone.
            DeActiveValidationProno(Convert.ToByte(p_pronoLigne + 1));
        }
        /// <summary>
        /// Routes a 0-based row number to that row's controls: 0 uses the controls numbered 1, up
        /// to 9, which uses those numbered 10. Any other value only clears the message label.
        /// </summary>
        private void basculeParamProno(Image basculePronoX, Byte p_pronoLigne)
        {
            lblResult.Content = "";
            if (p_pronoLigne == 0)
                basculeParamPronoDetail(p_pronoLigne, basculePronoX, lblParam1, lstVisionPro1, txtVisionPro1, lblVisionPro1Et, txtVisionPro1Et);
            if (p_pronoLigne == 1)
                basculeParamPronoDetail(p_pronoLigne, basculePronoX, lblParam2, lstVisionPro2, txtVisionPro2, lblVisionPro2Et, txtVisionPro2Et);
            if (p_pronoLigne == 2)
                basculeParamPronoDetail(p_pronoLigne, basculePronoX, lblParam3, lstVisionPro3, txtVisionPro3, lblVisionPro3Et, txtVisionPro3Et);
            if (p_pronoLigne == 3)
                basculeParamPronoDetail(p_pronoLigne, basculePronoX, lblParam4, lstVisionPro4, txtVisionPro4, lblVisionPro4Et, txtVisionPro4Et);
            if (p_pronoLigne == 4)
                basculeParamPronoDetail(p_pronoLigne, basculePronoX, lblParam5, lstVisionPro5, txtVisionPro5, lblVisionPro5Et, txtVisionPro5Et);
            if (p_pronoLigne == 5)
                basculeParamPronoDetail(p_pronoLigne, basculePronoX, lblParam6, lstVisionPro6, txtVisionPro6, lblVisionPro6Et, txtVisionPro6Et);
            if (p_pronoLigne == 6)
                basculeParamPronoDetail(p_pronoLigne, basculePronoX, lblParam7, lstVisionPro7, txtVisionPro7, lblVisionPro7Et, txtVisionPro7Et);
            if (p_pronoLigne == 7)
                basculeParamPronoDetail(p_pronoLigne, basculePronoX, lblParam8, lstVisionPro8, txtVisionPro8, lblVisionPro8Et, txtVisionPro8Et);
            if (p_pronoLigne == 8)
                basculeParamPronoDetail(p_pronoLigne, basculePronoX, lblParam9, lstVisionPro9, txtVisionPro9, lblVisionPro9Et, txtVisionPro9Et);
            if (p_pronoLigne == 9)
                basculeParamPronoDetail(p_pronoLigne, basculePronoX, lblParam10, lstVisionPro10, txtVisionPro10, lblVisionPro10Et, txtVisionPro10Et);
        }
        /// <summary>
        /// Each row's handlers pass that row's 0-based index and its own controls; row 1 uses index
        /// 0.
        /// </summary>
        private void ValiderProno1_Click(object sender, MouseButtonEventArgs e)
        {
            ValiderPronoX(0, txt1pro1, txt1pro2, txt1pro3, txt1pro4, txt1pro5, txt1pro6, txt1pro7, txt1pro8, lstpro1, txtVisionPro1, txtVisionPro1Et, lstVisionPro1);

        }
        private void lstpro1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lstproXSelect(0, lstpro1, txt1pro1, txt1pro2, txt1pro3, txt1pro4, txt1pro5, txt1pro6, txt1pro7, txt1pro8, txtVisionPro1, txtVisionPro1Et, lstVisionPro1, lblVisionPro1Et);
        }

        /// <summary>
        /// One handler serves every entry box of row 1. The box that lost focus arrives as sender,
        /// and listpro1 is the row's list handed to TestDoublon.
        /// </summary>
        private void pro11_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            proXUnfocused(0, sender, e, lstpro1, listpro1, txt1pro1, txt1pro2, txt1pro3, txt1pro4, txt1pro5, txt1pro6, txt1pro7, txt1pro8, txtVisionPro1, txtVisionPro1Et);
        }
        /// <summary>
        /// Passing null as the Et box takes the first-box path, where no range reordering happens.
        /// </summary>
        private void txtVisionPro1_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro1, txtVisionPro1, null, lstVisionPro1);
        }
        /// <summary>
        /// The second box passes both boxes, so an inverted range can be put in ascending order.
        /// </summary>
        private void txtVisionPro1Et_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro1, txtVisionPro1, txtVisionPro1Et, lstVisionPro1);
        }
        /// <summary>
        /// Lets ManageVisionProno arrange the vision boxes for the new choice, then drops row 1's
        /// validation. Here the image number 1 is given directly, not derived from a 0-based index.
        /// </summary>
        private void lstVisionPro1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ManageVisionProno(lstVisionPro1, txtVisionPro1, lblVisionPro1Et, txtVisionPro1Et);
            DeActiveValidationProno(1);
        }

        /// <summary>
        /// Row 2 repeats the row 1 wiring with index 1 and the controls numbered 2.
        /// </summary>
        private void ValiderProno2_Click(object sender, MouseButtonEventArgs e)
        {
            ValiderPronoX(1, txt2pro1, txt2pro2, txt2pro3, txt2pro4, txt2pro5, txt2pro6, txt2pro7, txt2pro8, lstpro2, txtVisionPro2, txtVisionPro2Et, lstVisionPro2);
        }
        private void lstpro2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lstproXSelect(1, lstpro2, txt2pro1, txt2pro2, txt2pro3, txt2pro4, txt2pro5, txt2pro6, txt2pro7, txt2pro8, txtVisionPro2, txtVisionPro2Et, lstVisionPro2, lblVisionPro2Et);
        }
        private void pro22_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            proXUnfocused(1, sender, e, lstpro2, listpro2, txt2pro1, txt2pro2, txt2pro3, txt2pro4, txt2pro5, txt2pro6, txt2pro7, txt2pro8, txtVisionPro2, txtVisionPro2Et);
        }
        private void txtVisionPro2_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro2, txtVisionPro2, null, lstVisionPro2);
        }
        private void txtVisionPro2Et_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro2, txtVisionPro2, txtVisionPro2Et, lstVisionPro2);
        }
        private void lstVisionPro2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ManageVisionProno(lstVisionPro2, txtVisionPro2, lblVisionPro2Et, txtVisionPro2Et);
            DeActiveValidationProno(2);
        }

        /// <summary>
        /// Row 3 repeats the same wiring with index 2 and the controls numbered 3.
        /// </summary>
        private void ValiderProno3_Click(object sender, MouseButtonEventArgs e)
        {
            ValiderPronoX(2, txt3pro1, txt3pro2, txt3pro3, txt3pro4, txt3pro5, txt3pro6, txt3pro7, txt3pro8, lstpro3, txtVisionPro3, txtVisionPro3Et, lstVisionPro3);
        }
        private void lstpro3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lstproXSelect(2, lstpro3, txt3pro1, txt3pro2, txt3pro3, txt3pro4, txt3pro5, txt3pro6, txt3pro7, txt3pro8, txtVisionPro3, txtVisionPro3Et, lstVisionPro3, lblVisionPro3Et);
        }
        private void pro33_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            proXUnfocused(2, sender, e, lstpro3, listpro3, txt3pro1, txt3pro2, txt3pro3, txt3pro4, txt3pro5, txt3pro6, txt3pro7, txt3pro8, txtVisionPro3, txtVisionPro3Et);
        }
        private void txtVisionPro3_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro3, txtVisionPro3, null, lstVisionPro3);
        }
        private void txtVisionPro3Et_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro3, txtVisionPro3, txtVisionPro3Et, lstVisionPro3);
        }
        private void lstVisionPro3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ManageVisionProno(lstVisionPro3, txtVisionPro3, lblVisionPro3Et, txtVisionPro3Et);
            DeActiveValidationProno(3);
        }

        /// <summary>
        /// Row 4 repeats the same wiring with index 3 and the controls numbered 4.
        /// </summary>
        private void ValiderProno4_Click(object sender, MouseButtonEventArgs e)
        {
            ValiderPronoX(3, txt4pro1, txt4pro2, txt4pro3, txt4pro4, txt4pro5, txt4pro6, txt4pro7, txt4pro8, lstpro4, txtVisionPro4, txtVisionPro4Et, lstVisionPro4);
        }
        private void lstpro4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lstproXSelect(3, lstpro4, txt4pro1, txt4pro2, txt4pro3, txt4pro4, txt4pro5, txt4pro6, txt4pro7, txt4pro8, txtVisionPro4, txtVisionPro4Et, lstVisionPro4, lblVisionPro4Et);
        }
    }
}
