/*
 * Sets up a betting window that shows up to twenty tuyau controls (T1 to T20), each with a cost
 * label (lblMise1 to lblMise20). The code shows as many tuyaux as there are runners in m_partant
 * and writes each cost, computed by CourseManager.getCoutJeu from counts given by Combinaison. It
 * then reads that label text back to enable tuyaux and to clear selected ones whose cost is zero
 * from Combinaison's selection array. The cost labels are therefore the state shared between
 * computing costs and enabling tuyaux, so afficheTuyauMise has to run before DisableTuyauHS or
 * SwitchTuyauHS. Number text boxes are checked when keyboard focus changes: each number must be in
 * range against Race.Par, and TestDoublon rejects the same number entered twice among up to eight
 * boxes.
 */
#region

using EVVOTIX.BLL.CommonServices;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#endregion

namespace EVVOTIX.UI
{
    /// <summary>
    ///     Logique d'interaction pour win_jeu.xaml
    /// </summary>
    public partial class winJeu : Window
    {
        #region PROCEDURE

        //Cette procédure ne fait que regarder le nombre de partant et la "SET" en fonction. Le SET servira
        //ensuite à afficher les tuyaux valides et invalides.
        private void afficheChoixTuyau()
        {
            // Tuyau n is shown only when m_partant is at least n. For example, with 14 runners T1
            // to T14 are visible and T15 to T20 are hidden. Zero or less hides all twenty, and any
            // value above 20 shows all twenty. Hidden, not Collapsed, is used, so each tuyau keeps
            // its place in the layout.
            if (m_partant >= 1)
                T1.Visibility = Visibility.Visible;
            else
                T1.Visibility = Visibility.Hidden;
            // The label copies its tuyau's visibility after the if, so a cost label is never shown
            // beside a hidden tuyau.
            lblMise1.Visibility = T1.Visibility;

            if (m_partant >= 2)
                T2.Visibility = Visibility.Visible;
            else
                T2.Visibility = Visibility.Hidden;
            lblMise2.Visibility = T2.Visibility;

            if (m_partant >= 3)
                T3.Visibility = Visibility.Visible;
            else
                T3.Visibility = Visibility.Hidden;
            lblMise3.Visibility = T3.Visibility;

            if (m_partant >= 4)
                T4.Visibility = Visibility.Visible;
            else
                T4.Visibility = Visibility.Hidden;
            lblMise4.Visibility = T4.Visibility;

            if (m_partant >= 5)
                T5.Visibility = Visibility.Visible;
            else
                T5.Visibility = Visibility.Hidden;
            lblMise5.Visibility = T5.Visibility;

            if (m_partant >= 6)
                T6.Visibility = Visibility.Visible;
            else
                T6.Visibility = Visibility.Hidden;
            lblMise6.Visibility = T6.Visibility;

            if (m_partant >= 7)
                T7.Visibility = Visibility.Visible;
            else
                T7.Visibility = Visibility.Hidden;
            lblMise7.Visibility = T7.Visibility;

            if (m_partant >= 8)
                T8.Visibility = Visibility.Visible;
            else
                T8.Visibility = Visibility.Hidden;
            lblMise8.Visibility = T8.Visibility;

            if (m_partant >= 9)
                T9.Visibility = Visibility.Visible;
            else
                T9.Visibility = Visibility.Hidden;
            lblMise9.Visibility = T9.Visibility;

            if (m_partant >= 10)
                T10.Visibility = Visibility.Visible;
            else
                T10.Visibility = Visibility.Hidden;
            lblMise10.Visibility = T10.Visibility;

            if (m_partant >= 11)
                T11.Visibility = Visibility.Visible;
            else
                T11.Visibility = Visibility.Hidden;
            lblMise11.Visibility = T11.Visibility;

            if (m_partant >= 12)
                T12.Visibility = Visibility.Visible;
            else
                T12.Visibility = Visibility.Hidden;
            lblMise12.Visibility = T12.Visibility;

            if (m_partant >= 13)
                T13.Visibility = Visibility.Visible;
            else
                T13.Visibility = Visibility.Hidden;
            lblMise13.Visibility = T13.Visibility;

            if (m_partant >= 14)
                T14.Visibility = Visibility.Visible;
            else
                T14.Visibility = Visibility.Hidden;
            lblMise14.Visibility = T14.Visibility;

            if (m_partant >= 15)
                T15.Visibility = Visibility.Visible;
            else
                T15.Visibility = Visibility.Hidden;
            lblMise15.Visibility = T15.Visibility;

            if (m_partant >= 16)
                T16.Visibility = Visibility.Visible;
            else
                T16.Visibility = Visibility.Hidden;
            lblMise16.Visibility = T16.Visibility;

            if (m_partant >= 17)
                T17.Visibility = Visibility.Visible;
            else
                T17.Visibility = Visibility.Hidden;
            lblMise17.Visibility = T17.Visibility;

            if (m_partant >= 18)
                T18.Visibility = Visibility.Visible;
            else
                T18.Visibility = Visibility.Hidden;
            lblMise18.Visibility = T18.Visibility;

            if (m_partant >= 19)
                T19.Visibility = Visibility.Visible;
            else
                T19.Visibility = Visibility.Hidden;
            lblMise19.Visibility = T19.Visibility;

            if (m_partant >= 20)
                T20.Visibility = Visibility.Visible;
            else
                T20.Visibility = Visibility.Hidden;
            lblMise20.Visibility = T20.Visibility;
        }

        //Afin de garder une cohérence avec les montants des tuyaux suite à la modif. du nombre de partant, on
        //récupère les "SET" AVEC "GET" afin de recalculer les montants des tuyaux.
        private void afficheTuyauMise()
        {
            // Entry i of this array goes with T(i+1) and lblMise(i+1), and indexes 0 to 19 are
            // read, so the array must hold at least twenty entries. Each entry is passed, together
            // with CourseManager.Pari, to getCoutJeu.
            var teste = Combinaison.GetSumNumRestant(CourseManager.Pari);

            // F2 gives two decimals with the current culture's separator, followed by " €".
            // DisableTuyauHS and SwitchTuyauHS parse this exact shape back. All twenty labels are
            // filled, including those of hidden tuyaux.
            lblMise1.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[0]).ToString("F2") + " €";
            lblMise2.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[1]).ToString("F2") + " €";
            lblMise3.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[2]).ToString("F2") + " €";
            lblMise4.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[3]).ToString("F2") + " €";
            lblMise5.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[4]).ToString("F2") + " €";
            lblMise6.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[5]).ToString("F2") + " €";
            lblMise7.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[6]).ToString("F2") + " €";
            lblMise8.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[7]).ToString("F2") + " €";
            lblMise9.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[8]).ToString("F2") + " €";
            lblMise10.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[9]).ToString("F2") + " €";
            lblMise11.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[10]).ToString("F2") + " €";
            lblMise12.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[11]).ToString("F2") + " €";
            lblMise13.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[12]).ToString("F2") + " €";
            lblMise14.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[13]).ToString("F2") + " €";
            lblMise15.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[14]).ToString("F2") + " €";
            lblMise16.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[15]).ToString("F2") + " €";
            lblMise17.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[16]).ToString("F2") + " €";
            lblMise18.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[17]).ToString("F2") + " €";
            lblMise19.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[18]).ToString("F2") + " €";
            lblMise20.Content = CourseManager.getCoutJeu(CourseManager.Pari, teste[19]).ToString("F2") + " €";
        }

        //Désactive les tuyaux en fonction de leur cout de mise. Si le cout est de 000€000 le tuyau est non
        //seulement grisé mais il est aussi désactivé.
        private void DisableTuyauHS()
        {
            // The number is read back by removing " €" and the comma, so "1,50 €" becomes "150",
            // which is 150 and enables T1, while "0,00 €" becomes "000", which is 0 and disables
            // it. Only whether the value is above zero matters, so the factor of 100 has no
            // effect. The parse expects a comma decimal separator and no other characters. Hidden
            // tuyaux are enabled or disabled by the same rule.
            T1.IsEnabled = Convert.ToInt32(lblMise1.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T2.IsEnabled = Convert.ToInt32(lblMise2.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T3.IsEnabled = Convert.ToInt32(lblMise3.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T4.IsEnabled = Convert.ToInt32(lblMise4.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T5.IsEnabled = Convert.ToInt32(lblMise5.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T6.IsEnabled = Convert.ToInt32(lblMise6.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T7.IsEnabled = Convert.ToInt32(lblMise7.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T8.IsEnabled = Convert.ToInt32(lblMise8.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T9.IsEnabled = Convert.ToInt32(lblMise9.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T10.IsEnabled = Convert.ToInt32(lblMise10.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T11.IsEnabled = Convert.ToInt32(lblMise11.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T12.IsEnabled = Convert.ToInt32(lblMise12.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T13.IsEnabled = Convert.ToInt32(lblMise13.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T14.IsEnabled = Convert.ToInt32(lblMise14.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T15.IsEnabled = Convert.ToInt32(lblMise15.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T16.IsEnabled = Convert.ToInt32(lblMise16.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T17.IsEnabled = Convert.ToInt32(lblMise17.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T18.IsEnabled = Convert.ToInt32(lblMise18.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T19.IsEnabled = Convert.ToInt32(lblMise19.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
            T20.IsEnabled = Convert.ToInt32(lblMise20.Content.ToString().Replace(" €", "").Replace(",", "")) > 0;
        }

        //Pour éviter que lorsqu'on change de partant des tuyaux déjà sélectionnés soient validés on désactive
        //les tuyaux non valides sélectionnés
        private void SwitchTuyauHS()
        {
            // A tuyau is cleared only when both tests hold: its label parses to zero, with the
            // same " €" and comma removal as DisableTuyauHS, and its slot in Combinaison's array
            // is 1. Tuyaux that cost more than zero, or that are not selected, are left as they
            // are.
            if (Convert.ToInt32(lblMise1.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[0] == 1)
            {
                // Slots are zero-based, so slot 0 belongs to T1. Setting it to 0 removes the
                // selection in Combinaison, and DisableImage greys the matching control so the
                // screen matches.
                Combinaison.SetTabTuyo(0, 0);
                BigService.DisableImage(T1);
            }

            if (Convert.ToInt32(lblMise2.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[1] == 1)
            {
                Combinaison.SetTabTuyo(1, 0);
                BigService.DisableImage(T2);
            }

            if (Convert.ToInt32(lblMise3.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[2] == 1)
            {
                Combinaison.SetTabTuyo(2, 0);
                BigService.DisableImage(T3);
            }

            if (Convert.ToInt32(lblMise4.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[3] == 1)
            {
                Combinaison.SetTabTuyo(3, 0);
                BigService.DisableImage(T4);
            }

            if (Convert.ToInt32(lblMise5.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[4] == 1)
            {
                Combinaison.SetTabTuyo(4, 0);
                BigService.DisableImage(T5);
            }

            if (Convert.ToInt32(lblMise6.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[5] == 1)
            {
                Combinaison.SetTabTuyo(5, 0);
                BigService.DisableImage(T6);
            }

            if (Convert.ToInt32(lblMise7.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[6] == 1)
            {
                Combinaison.SetTabTuyo(6, 0);
                BigService.DisableImage(T7);
            }

            if (Convert.ToInt32(lblMise8.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[7] == 1)
            {
                Combinaison.SetTabTuyo(7, 0);
                BigService.DisableImage(T8);
            }

            if (Convert.ToInt32(lblMise9.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[8] == 1)
            {
                Combinaison.SetTabTuyo(8, 0);
                BigService.DisableImage(T9);
            }

            if (Convert.ToInt32(lblMise10.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[9] == 1)
            {
                Combinaison.SetTabTuyo(9, 0);
                BigService.DisableImage(T10);
            }

            if (Convert.ToInt32(lblMise11.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[10] == 1)
            {
                Combinaison.SetTabTuyo(10, 0);
                BigService.DisableImage(T11);
            }

            if (Convert.ToInt32(lblMise12.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[11] == 1)
            {
                Combinaison.SetTabTuyo(11, 0);
                BigService.DisableImage(T12);
            }

            if (Convert.ToInt32(lblMise13.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[12] == 1)
            {
                Combinaison.SetTabTuyo(12, 0);
                BigService.DisableImage(T13);
            }

            if (Convert.ToInt32(lblMise14.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[13] == 1)
            {
                Combinaison.SetTabTuyo(13, 0);
                BigService.DisableImage(T14);
            }

            if (Convert.ToInt32(lblMise15.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[14] == 1)
            {
                Combinaison.SetTabTuyo(14, 0);
                BigService.DisableImage(T15);
            }

            if (Convert.ToInt32(lblMise16.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[15] == 1)
            {
                Combinaison.SetTabTuyo(15, 0);
                BigService.DisableImage(T16);
            }

            if (Convert.ToInt32(lblMise17.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[16] == 1)
            {
                Combinaison.SetTabTuyo(16, 0);
                BigService.DisableImage(T17);
            }

            if (Convert.ToInt32(lblMise18.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[17] == 1)
            {
                Combinaison.SetTabTuyo(17, 0);
                BigService.DisableImage(T18);
            }

            if (Convert.ToInt32(lblMise19.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[18] == 1)
            {
                Combinaison.SetTabTuyo(18, 0);
                BigService.DisableImage(T19);
            }

            // The last slot, index 19, goes with T20 and lblMise20, the same twenty-slot mapping
            // used by afficheTuyauMise.
            if (Convert.ToInt32(lblMise20.Content.ToString().Replace(" €", "").Replace(",", "")) == 0 &&
                Combinaison.GetTabTuyo()[19] == 1)
            {
                Combinaison.SetTabTuyo(19, 0);
                BigService.DisableImage(T20);
            }
        }

        //Sert a verifier qu'il n'y ait pas le meme numéro pour deux sorcheval
        private void TestDoublon(TextBox sorcheval, KeyboardFocusChangedEventArgs e,
            System.Collections.Generic.List<byte> mylist, TextBox txt1, TextBox txt2, TextBox txt3, TextBox txt4,
            TextBox txt5, TextBox txt6, TextBox txt7, TextBox txt8)
        {
            // Counts how many collected values equal sorcheval's number. A byte is enough, because
            // at most eight values are collected.
            byte counter = 0;
            // The list comes from the caller and is emptied and rebuilt on every call, so values
            // from an earlier check never count.
            mylist.Clear();
            // A box is counted only if it is visible, not blank and contains no "." character.
            // Convert.ToByte then needs digits that give a value from 0 to 255.
            if (txt1.IsVisible && txt1.Text != null && txt1.Text.Trim() != "" && !txt1.Text.Contains("."))
                mylist.Add(Convert.ToByte(txt1.Text));
            if (txt2.IsVisible && txt2.Text != null && txt2.Text.Trim() != "" && !txt2.Text.Contains("."))
                mylist.Add(Convert.ToByte(txt2.Text));
            if (txt3.IsVisible && txt3.Text != null && txt3.Text.Trim() != "" && !txt3.Text.Contains("."))
                mylist.Add(Convert.ToByte(txt3.Text));
            if (txt4.IsVisible && txt4.Text != null && txt4.Text.Trim() != "" && !txt4.Text.Contains("."))
                mylist.Add(Convert.ToByte(txt4.Text));
            if (txt5.IsVisible && txt5.Text != null && txt5.Text.Trim() != "" && !txt5.Text.Contains("."))
                mylist.Add(Convert.ToByte(txt5.Text));
            if (txt6.IsVisible && txt6.Text != null && txt6.Text.Trim() != "" && !txt6.Text.Contains("."))
                mylist.Add(Convert.ToByte(txt6.Text));
            if (txt7.IsVisible && txt7.Text != null && txt7.Text.Trim() != "" && !txt7.Text.Contains("."))
                mylist.Add(Convert.ToByte(txt7.Text));
            if (txt8.IsVisible && txt8.Text != null && txt8.Text.Trim() != "" && !txt8.Text.Contains("."))
                mylist.Add(Convert.ToByte(txt8.Text));
            // With fewer than two collected values there can be no duplicate, so the count is
            // skipped and counter stays 0. An empty sorcheval is never compared.
            if (mylist.Count > 1) //condition pour tester s'il n'y a pas de fausse valeurs
                foreach (var myValue in mylist.ToList())
                    if (sorcheval.Text != "" && myValue == Convert.ToByte(sorcheval.Text))
                        counter++;

            // When sorcheval is one of the visible boxes, it matches itself once, so a count above
            // 1 means another box holds the same number. For example, with values 4, 7 and 4 and
            // sorcheval "4", counter reaches 2 and the box is cleared.
            if (counter > 1)
            {
                sorcheval.Text = "";
                sorcheval.Background = System.Windows.Media.Brushes.White;
                // Marking the event handled and taking focus back keeps the user in the cleared
                // box.
                e.Handled = true;
                sorcheval.Focus();
            }
        }

        //Procédure de base a la saisie de sorcheval n'appartenant qu'au complexe
        private void VerifComplexeSaisie(object sender, KeyboardFocusChangedEventArgs e, Image p_img,
            string p_pastilleStr)
        {
            // The sender must be a TextBox, because the cast throws otherwise.
            var textbox = (TextBox) sender;
            // The result label is cleared on every check, whatever the outcome.
            lblResult.Content = "";
            // Blank or whitespace-only text is the only case that resets the pastille through
            // SetPastillePlay. It is also the only reject that lets focus leave, since it does not
            // set e.Handled.
            if (textbox.Text != null && textbox.Text.Trim() == string.Empty)
            {
                SetPastillePlay(null, false, p_pastilleStr);
                BigService.ToWhiteTextZone(textbox);
                BigService.DisableImage(p_img);
                return;
            }

            // Exactly "0" is refused. The box is cleared and focus is kept there.
            if (textbox.Text != null && textbox.Text == "0")
            {
                textbox.Text = "";
                BigService.ToWhiteTextZone(textbox);
                BigService.DisableImage(p_img);
                e.Handled = true;
                textbox.Focus();
                return;
            }

            // This rejects text with no digit at all. Text that mixes digits and other characters
            // is rejected below.
            if (textbox.Text != null && textbox.Text.IndexOfAny(new[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'}) ==
                -1)
            {
                textbox.Text = "";
                BigService.ToWhiteTextZone(textbox);
                BigService.DisableImage(p_img);
                e.Handled = true;
                textbox.Focus();
                return;
            }

            int numero;
            // int.TryParse with its default style accepts spaces around the number but fails on
            // mixed text such as "1a". Race.Par is the upper bound: if it were 16, "17" would be
            // cleared and "12" would be kept.
            if (textbox.Text != null && textbox.Text.Trim() != string.Empty && (!int.TryParse(textbox.Text, out numero) || numero > Race.Par))
            {
                textbox.Text = "";
                BigService.ToWhiteTextZone(textbox);
                BigService.DisableImage(p_img);
                e.Handled = true;
                textbox.Focus();
                return;
            }

            // Only text that passes every check above reaches coloriIfInArriv.
            coloriIfInArriv(textbox);
        }

        #endregion

        #region MODIF VISUEL

        //Afficher les données relatives à la course en cours.
        private void affichCourse()
        {
            // ToLongDateString uses the current culture's long date pattern.
            lblDate.Content = l_dateCourse.ToLongDateString();
            // The " - " prefix separates the place from the date shown before it.
            lblLieu.Content = " - " + l_lieu;
            lblNameCourse.Content = l_nomCourse;
            // The runner count is followed by " partants", so 14 is shown as "14 partants".
            lblPartant.Content = m_partant + " partants";
        }

        #endregion
    }
}
