/*
 * Window logic for two blocks of bet entry: horses to exclude (txtout1 to txtout8, counted by
 * outSlider, tagged "hs") and the favourite/outsider block (favpro, tocpro and the vision lists,
 * tagged "fav" and "toc"). Both blocks follow the same cycle: any edit clears the block's check
 * image, turns its marker off through SetPastillePlay and empties lblResult; a validate click runs
 * an IsGoodSaisie check and, on success, enables the image, turns the marker on and calls
 * ValiderAll. RecupDepass, RecupFAVTOC and RecupIndices prefill fields and labels from
 * CourseManager.getLoiPoissonIndice, whose array is read by runner number minus one. The Tag
 * strings "OR" and "VERT" on CheckFav and CheckToc carry each block's state between handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using OUTSIDER.BusinessFacade.Combinaison;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Net.Http;

using System.Text.Json;
using OUTSIDER.BusinessFacade.Course;
using EVVOTIX.BLL.CommonServices;

namespace EVVOTIX.UI
{
    /// <summary>
    /// Logique d'interaction pour winJeu.xaml
    /// </summary>
    public partial class winJeu : Window
    {
        private void outSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Snaps the value to the nearest multiple of this step. For example, 2.4 becomes 2.
            // Assigning Value re-raises this handler with the snapped value when it differs, so
            // the later checks settle on a whole number. The visibility lines below still test the
            // unsnapped e.NewValue of the current call.
            double resultat = 1; //même valeur que le tickfrequency
            double reste = Math.Round(e.NewValue / resultat);
            outSlider.Value = reste * resultat;

            lblResult.Content = "";
            // Box n is shown when the count reaches n. With a value of 3, txtout1 to txtout3 are
            // visible and txtout4 to txtout8 are hidden.
            txtout1.Visibility = e.NewValue >= 1 ? Visibility.Visible : Visibility.Hidden;
            txtout2.Visibility = e.NewValue >= 2 ? Visibility.Visible : Visibility.Hidden;
            txtout3.Visibility = e.NewValue >= 3 ? Visibility.Visible : Visibility.Hidden;
            txtout4.Visibility = e.NewValue >= 4 ? Visibility.Visible : Visibility.Hidden;
            txtout5.Visibility = e.NewValue >= 5 ? Visibility.Visible : Visibility.Hidden;
            txtout6.Visibility = e.NewValue >= 6 ? Visibility.Visible : Visibility.Hidden;
            txtout7.Visibility = e.NewValue >= 7 ? Visibility.Visible : Visibility.Hidden;
            txtout8.Visibility = e.NewValue >= 8 ? Visibility.Visible : Visibility.Hidden;
            // The message is chosen by count: plural above 1, singular at exactly 1. At 0 the
            // label is hidden and every box is reset.
            if (e.NewValue > 1)
            {
                lblHS.Visibility = Visibility.Visible;
                lblHS.Content = "Ces chevaux seront éliminés d'office !";
            }
            if (e.NewValue == 1)
            {
                lblHS.Visibility = Visibility.Visible;
                lblHS.Content = "Ce cheval sera éliminé d'office !";
            }
            if (e.NewValue == 0)
            {
                lblHS.Visibility = Visibility.Hidden;
                txtout1.ToWhiteTextZone();
                txtout2.ToWhiteTextZone();
                txtout3.ToWhiteTextZone();
                txtout4.ToWhiteTextZone();
                txtout5.ToWhiteTextZone();
                txtout6.ToWhiteTextZone();
                txtout7.ToWhiteTextZone();
                txtout8.ToWhiteTextZone();
            }

            // si une zone est masquée on vire le text
            txtout1.Text = (txtout1.Visibility == Visibility.Hidden ? "" : txtout1.Text);
            txtout2.Text = (txtout2.Visibility == Visibility.Hidden ? "" : txtout2.Text);
            txtout3.Text = (txtout3.Visibility == Visibility.Hidden ? "" : txtout3.Text);
            txtout4.Text = (txtout4.Visibility == Visibility.Hidden ? "" : txtout4.Text);
            txtout5.Text = (txtout5.Visibility == Visibility.Hidden ? "" : txtout5.Text);
            txtout6.Text = (txtout6.Visibility == Visibility.Hidden ? "" : txtout6.Text);
            txtout7.Text = (txtout7.Visibility == Visibility.Hidden ? "" : txtout7.Text);
            txtout8.Text = (txtout8.Visibility == Visibility.Hidden ? "" : txtout8.Text);

            // Any slider move cancels an earlier validation of the block, so it has to be
            // validated again.
            SetPastillePlay(null, false, "hs");
            checkHS.DisableImage();
            // A count of zero needs no entry, so the overall state is re-evaluated straight away
            // instead of waiting for the validate click.
            if (e.NewValue == 0)
            {
                ValiderAll();
            }
        }

        /// <summary>
        /// Validates the exclusion block. RecupDepass also calls this with a null e, so e must not
        /// be used here. The sender is cast to Image, so callers must pass an Image.
        /// </summary>
        private void ValiderHS_Click(object sender, MouseButtonEventArgs e)
        {
            lblResult.Content = "";
            // A Tab key is sent before the check runs.
            SendKeys.Send(Key.Tab);
            // Success needs at least one exclusion and a non-empty text in every visible box.
            if (outSlider.Value > 0 && IsGoodSaisieHS())
            {
                checkHS.EnableImage();
                SetPastillePlay(null, true, "hs");
                ((Image)sender).Focus();
                ValiderAll();
            }
            else
            {
                SetPastillePlay(null, false, "hs");
                checkHS.DisableImage();
            }
        }

        /// <summary>
        /// Counts the visible exclusion boxes whose text is null or empty. Since &amp;&amp; binds
        /// tighter than ||, each line reads (visible and null) or (visible and empty). IsVisible is
        /// WPF's rendered state, not the Visibility property, so a box in a window that is not
        /// shown counts as filled.
        /// </summary>
        private bool IsGoodSaisieHS()
        {
            int erreur = 0;

            if (txtout1.IsVisible && txtout1.Text == null || (txtout1.IsVisible && txtout1.Text == "")) { erreur++; }
            if (txtout2.IsVisible && txtout2.Text == null || (txtout2.IsVisible && txtout2.Text == "")) { erreur++; }
            if (txtout3.IsVisible && txtout3.Text == null || (txtout3.IsVisible && txtout3.Text == "")) { erreur++; }
            if (txtout4.IsVisible && txtout4.Text == null || (txtout4.IsVisible && txtout4.Text == "")) { erreur++; }
            if (txtout5.IsVisible && txtout5.Text == null || (txtout5.IsVisible && txtout5.Text == "")) { erreur++; }
            if (txtout6.IsVisible && txtout6.Text == null || (txtout6.IsVisible && txtout6.Text == "")) { erreur++; }
            if (txtout7.IsVisible && txtout7.Text == null || (txtout7.IsVisible && txtout7.Text == "")) { erreur++; }
            if (txtout8.IsVisible && txtout8.Text == null || (txtout8.IsVisible && txtout8.Text == "")) { erreur++; }

            // Any single empty box fails the whole block and clears its check image.
            if (erreur > 0)
            {
                lblResult.Content = "Vérifiez votre saisie !";
                checkHS.DisableImage();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the same empty-text check as the overload above, to one given box only.
        /// </summary>
        private bool IsGoodSaisieHS(TextBox txtout)
        {
            int erreur = 0;

            if (txtout.IsVisible && txtout.Text == null || (txtout.IsVisible && txtout.Text == "")) { erreur++; }
            if (erreur > 0)
            {
                lblResult.Content = "Vérifiez votre saisie !";
                checkHS.DisableImage();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shared by the exclusion boxes. Any keystroke undoes the block's validation, and the box
        /// loses its error look through ToWhiteTextZone.
        /// </summary>
        private void out_Changed(object sender, TextChangedEventArgs e)
        {
            TextBox txtout = (TextBox)sender;
            SetPastillePlay(null, false, "hs");
            txtout.ToWhiteTextZone();
            checkHS.DisableImage();
            lblResult.Content = "";
        }

        /// <summary>
        /// The entry checks run first and the duplicate check second. The duplicate test compares
        /// the edited box against listout and all eight exclusion boxes.
        /// </summary>
        private void out_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            VerifComplexeSaisie(sender, e, checkHS, "hs");
            TextBox txtout = (TextBox)sender;
            TestDoublon(txtout, e, listout, txtout1, txtout2, txtout3, txtout4, txtout5, txtout6, txtout7, txtout8);
        }

        /// <summary>
        /// Prefills the exclusions with up to 7 runners whose index is above 199, taken from the
        /// highest indices downward, and sets the slider to that count.
        /// </summary>
        private void RecupDepass(byte p_partant)
        {

            int partant = p_partant;
            byte[] horszone = new byte[7];
            Dictionary<byte, double> IncDec = new Dictionary<byte, double>();
            // Récupère les 7 premiers de l'indice

            //récupère le indices dans un dictionnaire
            double[] m_indice = CourseManager.getLoiPoissonIndice(partant);
            // Keys are runner numbers starting at 1, so a real key is never 0. getLoiPoissonIndice
            // must return at least p_partant values.
            for (byte co = 1; co <= partant; co++)
            {
                IncDec.Add(co, m_indice[co - 1]);
            }
            int result = 0;
            // Ranks by index, highest first, and keeps 7 at most. A runner is written at its rank
            // only when its value is above 199; other slots stay 0.
            foreach (var item in (from ind in IncDec orderby ind.Value descending select ind).Take(7))
            {
                if (item.Value > 199)
                {
                    horszone[result] = item.Key;
                }
                result++;
            }


            // Sorting puts every value above 199 at the front, so the leading non-zero run holds
            // exactly those runners. For example, top values 250, 210, 180 give [k1, k2, 0, ...],
            // which becomes two entries.
            horszone = horszone.TakeWhile(n => n != 0).ToArray();
            // Exactly one of these lines runs and fills the first boxes in rank order. txtout8 is
            // never filled here because at most 7 are taken.
            if (horszone.Count() == 1) { txtout1.Text = horszone[0].ToString(); }
            if (horszone.Count() == 2) { txtout1.Text = horszone[0].ToString(); txtout2.Text = horszone[1].ToString(); }
            if (horszone.Count() == 3) { txtout1.Text = horszone[0].ToString(); txtout2.Text = horszone[1].ToString(); txtout3.Text = horszone[2].ToString(); }
            if (horszone.Count() == 4) { txtout1.Text = horszone[0].ToString(); txtout2.Text = horszone[1].ToString(); txtout3.Text = horszone[2].ToString(); txtout4.Text = horszone[3].ToString(); }
            if (horszone.Count() == 5) { txtout1.Text = horszone[0].ToString(); txtout2.Text = horszone[1].ToString(); txtout3.Text = horszone[2].ToString(); txtout4.Text = horszone[3].ToString(); txtout5.Text = horszone[4].ToString(); }
            if (horszone.Count() == 6) { txtout1.Text = horszone[0].ToString(); txtout2.Text = horszone[1].ToString(); txtout3.Text = horszone[2].ToString(); txtout4.Text = horszone[3].ToString(); txtout5.Text = horszone[4].ToString(); txtout6.Text = horszone[5].ToString(); }
            if (horszone.Count() == 7) { txtout1.Text = horszone[0].ToString(); txtout2.Text = horszone[1].ToString(); txtout3.Text = horszone[2].ToString(); txtout4.Text = horszone[3].ToString(); txtout5.Text = horszone[4].ToString(); txtout6.Text = horszone[5].ToString(); txtout7.Text = horszone[6].ToString(); }

            // The texts are set before the slider moves. The slider handler then shows boxes 1 to
            // count and blanks only the hidden ones, so the prefilled values are kept.
            outSlider.Value = horszone.Count();
            minSliderVal = horszone.Count();
            // Validates the prefilled block at once. With a count of 0 the slider check fails, so
            // the block ends up not validated.
            ValiderHS_Click(checkHS, null);
        }

        private void lstVisionFav_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            lblResult.Content = "";
            // Index -1 and index 4 hide every vision field. Indexes 0 to 2 show only txtVisionFav.
            // Index 3 also shows the second "Et" field and its label.
            if (lstVisionFav.SelectedIndex == -1)
            {
                txtVisionFav.Visibility = Visibility.Hidden;
                lblVisionFavEt.Visibility = Visibility.Hidden;
                txtVisionFavEt.Visibility = Visibility.Hidden;
            }
            if (lstVisionFav.SelectedIndex == 0)
            {
                txtVisionFav.Visibility = Visibility.Visible;
                lblVisionFavEt.Visibility = Visibility.Hidden;
                txtVisionFavEt.Visibility = Visibility.Hidden;
            }
            if (lstVisionFav.SelectedIndex == 1)
            {
                txtVisionFav.Visibility = Visibility.Visible;
                lblVisionFavEt.Visibility = Visibility.Hidden;
                txtVisionFavEt.Visibility = Visibility.Hidden;
            }
            if (lstVisionFav.SelectedIndex == 2)
            {
                txtVisionFav.Visibility = Visibility.Visible;
                lblVisionFavEt.Visibility = Visibility.Hidden;
                txtVisionFavEt.Visibility = Visibility.Hidden;
            }
            if (lstVisionFav.SelectedIndex == 3)
            {
                txtVisionFav.Visibility = Visibility.Visible;
                lblVisionFavEt.Visibility = Visibility.Visible;
                txtVisionFavEt.Visibility = Visibility.Visible; ;
            }
            if (lstVisionFav.SelectedIndex == 4)
            {
                txtVisionFav.Visibility = Visibility.Hidden;
                lblVisionFavEt.Visibility = Visibility.Hidden;
                txtVisionFavEt.Visibility = Visibility.Hidden;
            }
            // Changing the vision mode undoes any validation of the favourite block.
            CheckFav.Tag = "OR";
            SetPastillePlay(null, false, "fav");
            CheckFav.DisableImage();
        }

        private void lstfav_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            byte nbPartant = 0;

            // The item content is the number of favourite boxes to show. Favpro n is visible when
            // that number reaches n, from 1 to 4.
            if (lstfav.SelectedItem != null)
            {
                lblResult.Content = "";
                ComboBoxItem typeItem = lstfav.SelectedItem as ComboBoxItem;
                // Convert.ToByte parses the content, so each item must hold a number from 0 to
                // 255.
                nbPartant = Convert.ToByte(typeItem.Content);

                favpro1.Visibility = nbPartant >= 1 ? Visibility.Visible : Visibility.Hidden;
                favpro2.Visibility = nbPartant >= 2 ? Visibility.Visible : Visibility.Hidden;
                favpro3.Visibility = nbPartant >= 3 ? Visibility.Visible : Visibility.Hidden;
                favpro4.Visibility = nbPartant >= 4 ? Visibility.Visible : Visibility.Hidden;
                lstVisionFav.IsEnabled = true;
            }
            // With no selection, or a count of 0, the vision choice is cleared and locked. Setting
            // SelectedIndex to -1 raises lstVisionFav_SelectionChanged when it changes the value.
            if (nbPartant == 0)
            {
                txtVisionFav.Visibility = Visibility.Hidden;
                lblVisionFavEt.Visibility = Visibility.Hidden;
                txtVisionFavEt.Visibility = Visibility.Hidden;
                lstVisionFav.SelectedIndex = -1;
                lstVisionFav.IsEnabled = false;
            }
            CheckFav.Tag = "OR";
            SetPastillePlay(null, false, "fav");
            CheckFav.DisableImage();
        }

        private void ValiderFav_Click(object sender, MouseButtonEventArgs e)
        {
            lblResult.Content = "";
            // Focus moves to the first favourite box before the check runs, taking it off
            // whichever field was being edited.
            favpro1.Focus();
            if (IsGoodSaisieFav())
            {
                // The "VERT" tag marks the block as validated. The other handlers set it back to
                // "OR" on any change.
                CheckFav.Tag = "VERT";
                SetPastillePlay(null, true, "fav");
                CheckFav.EnableImage();
                ValiderAll();
            }
            else
            {
                CheckFav.Tag = "OR";
                SetPastillePlay(null, false, "fav");
                CheckFav.DisableImage();
            }
        }

        private void fav_Change(object sender, TextChangedEventArgs e)
        {
            CheckFav.DisableImage();
            CheckFav.Tag = "OR";
            lblResult.Content = "";
            // The favourite marker is turned off only while the outsider block is in its "OR"
            // state. A change made while CheckToc is validated leaves the marker as it is.
            if (CheckToc.Tag.ToString() == "OR")
            { SetPastillePlay(null, false, "fav"); }

        }

        /// <summary>
        /// Checks a vision field's text against the bet type and the p_valVisible limit. Invalid
        /// text is cleared and refocused, and the favourite block is invalidated. Blank text also
        /// invalidates the block but is not refocused.
        /// </summary>
        private void testVision(Object p_sender, double p_valVisible)
        {
            TextBox txt = (TextBox)p_sender;
            if ((txt.Text != null) && (txt.Text.Trim() == ""))
            {
                CheckFav.Tag = "OR";
                CheckFav.DisableImage();
                return;
            }

            // Text with no digit at all is rejected before any parsing.
            if ((txt.Text != null) && (txt.Text.IndexOfAny("0123456789".ToCharArray()) == -1))
            {
                txt.Text = ""; CheckFav.Tag = "OR";
                CheckFav.DisableImage();
                txt.Focus();
                return;
            }
            // The limit is 3, 4 or 5 for tiercé, quarté or quinté. For any other bet, m_maxVu
            // keeps the value it already had.
            if (CourseManager.Pari == Jeu.TIERCE) { m_maxVu = 3; }
            if (CourseManager.Pari == Jeu.QUARTE) { m_maxVu = 4; }
            if (CourseManager.Pari == Jeu.QUINTE) { m_maxVu = 5; }
            int valVu;
            // Rejects text that is not an integer or that exceeds either limit. For a quarté with
            // p_valVisible 3, "4" is cleared even though 4 is within m_maxVu. "2a" contains a
            // digit but fails TryParse, so it is cleared too.
            if ((txt.Text != null) && (txt.Text.Trim() != "") && (!int.TryParse(txt.Text, out valVu) || (valVu > m_maxVu) || (valVu > p_valVisible)))
            {
                txt.Text = ""; CheckFav.Tag = "OR";
                CheckFav.DisableImage();
                txt.Focus();
                return;
            }
        }

        /// <summary>
        /// Prefills four favourites (lowest indices) and five outsiders (highest indices), then
        /// applies coloriIfInArriv to each box.
        /// </summary>
        private void RecupFAVTOC(byte p_partant)
        {
            int partant = p_partant;
            byte[] fav = new byte[4];
            byte[] toc = new byte[5];
            Dictionary<byte, double> IncDec = new Dictionary<byte, double>();

            //récupère le indices dans un dictionnaire
            double[] m_indice = CourseManager.getLoiPoissonIndice(partant);
            for (byte co = 1; co <= partant; co++)
            {
                IncDec.Add(co, m_indice[co - 1]);
            }

            int result = 0;
            // The index is stored before the break test, so slots 0 to 3 are filled. With fewer
            // than 4 runners the remaining slots stay 0 and show as "0".
            foreach (var item in from ind in IncDec orderby ind.Value ascending select ind.Key)
            {
                fav[result] = item;
                if (result == 3)
                {
                    break;
                }
                result++;
            }
            result = 0;
            // Works the same way in descending order, filling slots 0 to 4 with the five highest
            // indices.
            foreach (var item in from cot in IncDec orderby cot.Value descending select cot.Key)
            {
                toc[result] = item;
                if (result == 4)
                {
                    break;
                }
                result++;
            }
            favpro1.Text = fav[0].ToString(); coloriIfInArriv(favpro1);
            favpro2.Text = fav[1].ToString(); coloriIfInArriv(favpro2);
            favpro3.Text = fav[2].ToString(); coloriIfInArriv(favpro3);
            favpro4.Text = fav[3].ToString(); coloriIfInArriv(favpro4);

            tocpro1.Text = toc[0].ToString(); coloriIfInArriv(tocpro1);
            tocpro2.Text = toc[1].ToString(); coloriIfInArriv(tocpro2);
            tocpro3.Text = toc[2].ToString(); coloriIfInArriv(tocpro3);
            tocpro4.Text = toc[3].ToString(); coloriIfInArriv(tocpro4);
            tocpro5.Text = toc[4].ToString(); coloriIfInArriv(tocpro5);
        }

        /// <summary>
        /// Writes each runner's index into lblCo1 to lblCo20 and shows the number labels for
        /// runners 1 to p_partant.
        /// </summary>
        private void RecupIndices(byte p_partant)
        {
            try
            {
                double[] m_indice = CourseManager.getLoiPoissonIndice(p_partant);

                // Every occurrence of the text "200" is removed before "/1" is appended. An index
                // of 200 shows as "/1", and 12.5 shows as "12.5/1" with the current culture's
                // decimal separator.
                lblCo1.Content = m_indice[0].ToString().Replace("200", "") + "/1"; lblCo2.Content = m_indice[1].ToString().Replace("200", "") + "/1"; lblCo3.Content = m_indice[2].ToString().Replace("200", "") + "/1";
                lblCo4.Content = m_indice[3].ToString().Replace("200", "") + "/1"; lblCo5.Content = m_indice[4].ToString().Replace("200", "") + "/1"; lblCo6.Content = m_indice[5].ToString().Replace("200", "") + "/1";
                lblCo7.Content = m_indice[6].ToString().Replace("200", "") + "/1"; lblCo8.Content = m_indice[7].ToString().Replace("200", "") + "/1"; lblCo9.Content = m_indice[8].ToString().Replace("200", "") + "/1";
                lblCo10.Content = m_indice[9].ToString().Replace("200", "") + "/1"; lblCo11.Content = m_indice[10].ToString().Replace("200", "") + "/1"; lblCo12.Content = m_indice[11].ToString().Replace("200", "") + "/1";
                lblCo13.Content = m_indice[12].ToString().Replace("200", "") + "/1"; lblCo14.Content = m_indice[13].ToString().Replace("200", "") + "/1"; lblCo15.Content = m_indice[14].ToString().Replace("200", "") + "/1";
                lblCo16.Content = m_indice[15].ToString().Replace("200", "") + "/1"; lblCo17.Content = m_indice[16].ToString().Replace("200", "") + "/1"; lblCo18.Content = m_indice[17].ToString().Replace("200", "") + "/1";
                lblCo19.Content = m_indice[18].ToString().Replace("200", "") + "/1"; lblCo20.Content = m_indice[19].ToString().Replace("200", "") + "/1";
            }
            catch { }

            // Visibility depends only on p_partant, not on how many index labels were filled.
            lblNo1.Visibility = p_partant >= 1 ? Visibility.Visible : Visibility.Hidden;
            lblNo2.Visibility = p_partant >= 2 ? Visibility.Visible : Visibility.Hidden;
            lblNo3.Visibility = p_partant >= 3 ? Visibility.Visible : Visibility.Hidden;
            lblNo4.Visibility = p_partant >= 4 ? Visibility.Visible : Visibility.Hidden;
            lblNo5.Visibility = p_partant >= 5 ? Visibility.Visible : Visibility.Hidden;
            lblNo6.Visibility = p_partant >= 6 ? Visibility.Visible : Visibility.Hidden;
            lblNo7.Visibility = p_partant >= 7 ? Visibility.Visible : Visibility.Hidden;
            lblNo8.Visibility = p_partant >= 8 ? Visibility.Visible : Visibility.Hidden;
            lblNo9.Visibility = p_partant >= 9 ? Visibility.Visible : Visibility.Hidden;
            lblNo10.Visibility = p_partant >= 10 ? Visibility.Visible : Visibility.Hidden;
            lblNo11.Visibility = p_partant >= 11 ? Visibility.Visible : Visibility.Hidden;
            lblNo12.Visibility = p_partant >= 12 ? Visibility.Visible : Visibility.Hidden;
            lblNo13.Visibility = p_partant >= 13 ? Visibility.Visible : Visibility.Hidden;
            lblNo14.Visibility = p_partant >= 14 ? Visibility.Visible : Visibility.Hidden;
            lblNo15.Visibility = p_partant >= 15 ? Visibility.Visible : Visibility.Hidden;
            lblNo16.Visibility = p_partant >= 16 ? Visibility.Visible : Visibility.Hidden;
            lblNo17.Visibility = p_partant >= 17 ? Visibility.Visible : Visibility.Hidden;
            lblNo18.Visibility = p_partant >= 18 ? Visibility.Visible : Visibility.Hidden;
            lblNo19.Visibility = p_partant >= 19 ? Visibility.Visible : Visibility.Hidden;
            lblNo20.Visibility = p_partant >= 20 ? Visibility.Visible : Visibility.Hidden;
        }

        private void RefreshFavToc_Click(object sender, MouseButtonEventArgs e)
        {
            // The "FAV" tag resets the favourite vision choice, and any other tag resets the
            // outsider one. Either way the block is invalidated, and ValiderAll then re-evaluates
            // the whole state.
            if (((Image)sender).Tag.ToString() == "FAV")
            {

                lstVisionFav.SelectedIndex = -1;
                txtVisionFav.Visibility = Visibility.Hidden;
                txtVisionFavEt.Visibility = Visibility.Hidden;
                lblVisionFavEt.Visibility = Visibility.Hidden;
                CheckFav.Tag = "OR";
                SetPastillePlay(null, false, "fav");
                CheckFav.DisableImage();
            }
            else
            {
                lstVisionToc.SelectedIndex = -1;
                txtVisionToc.Visibility = Visibility.Hidden;
                txtVisionTocEt.Visibility = Visibility.Hidden;
                lblVisionTocEt.Visibility = Visibility.Hidden;
                CheckToc.Tag = "OR";
                SetPastillePlay(null, false, "toc");
                CheckToc.DisableImage();
            }
            ValiderAll();
        }

        private bool IsGoodSaisieFav()
        {
            int erreur = 0;

            // VerifBadZoneFav returns an error count for the four favourite boxes and both vision
            // fields; zero means valid.
            erreur += VerifBadZoneFav(favpro1, favpro2, favpro3, favpro4, txtVisionFav, txtVisionFavEt);

            if (erreur > 0)
            {
                // On failure, the message and the "OR" state match those set by the other
                // invalidating handlers, so the block must be validated again.
                lblResult.Content = "Vérifiez votre saisie !";
                CheckFav.Tag = "OR";
                CheckFav.DisableImage();
                return false;
            }
            return true;
        }

    }

}
