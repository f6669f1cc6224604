/*
 * Event handlers for one window: ten numbered prognosis rows (those from 4 to 10 appear here), a
 * press-vision range entry, series toggles and "tuyau" (tip) picks. Each row handler passes that
 * row's own text boxes and lists to shared helpers with a zero-based index one below the row
 * number, while DeActiveValidationProno gets the row number itself. The press handlers check a
 * choice in lstVisionPress plus one or two numeric boxes capped at 15. The series and tip handlers
 * update flags or the tip table held by Combinaison, which is capped per bet type by
 * GetMaxTuyoPossible. Several handlers then set a pastille through SetPastillePlay and call
 * ValiderAll, so the overall validation is recomputed after each change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.DataVisualization.Charting;
using System.Timers;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;
using EVVOTIX.BLL.CommonServices;
using System.Media;
using System.Windows.Media.Animation;

namespace EVVOTIX.UI
{
    /// <summary>
    /// Interaction logic for winJeu.xaml
    /// </summary>
    public partial class winJeu : Window
    {
        #region lstpro4
        /// <summary>
        /// Row 4 passes zero-based index 3. It hands proXUnfocused both the control this.lstpro4
        /// and listpro4, then the eight entry boxes in column order, then the two vision boxes. The
        /// other rows follow the same argument order, so a new row must keep it.
        /// </summary>
        private void pro44_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            proXUnfocused(3, sender, e, this.lstpro4, listpro4, txt4pro1, txt4pro2, txt4pro3, txt4pro4, txt4pro5, txt4pro6, txt4pro7, txt4pro8, txtVisionPro4, txtVisionPro4Et);
        }

        private void txtVisionPro4_Unfocused(object sender, RoutedEventArgs e)
        {
            // Passes null for the second vision box because only the first box lost focus. The Et
            // handler below passes both boxes, so the helper can work on the pair.
            txtVisionProXUnfocused(sender, lstpro4, txtVisionPro4, null, lstVisionPro4);
        }

        private void txtVisionPro4Et_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro4, txtVisionPro4, txtVisionPro4Et, lstVisionPro4);
        }

        private void lstVisionPro4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Visibility of the vision boxes is updated first, and then the row's validation is
            // cleared. DeActiveValidationProno takes the one-based row number (4), unlike the
            // zero-based index (3) that the other row helpers receive.
            ManageVisionProno(lstVisionPro4, txtVisionPro4, lblVisionPro4Et, txtVisionPro4Et);
            DeActiveValidationProno(4);
        }
        #endregion

        #region lstpro5
        private void ValiderProno5_Click(object sender, MouseButtonEventArgs e)
        {
            // Row 5 validates under zero-based index 4. A wrong index here would make
            // ValiderPronoX act on another row's slot while reading this row's boxes.
            ValiderPronoX(4, txt5pro1, txt5pro2, txt5pro3, txt5pro4, txt5pro5, txt5pro6, txt5pro7, txt5pro8, lstpro5, txtVisionPro5, txtVisionPro5Et, lstVisionPro5);
        }

        private void lstpro5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The argument list matches ValiderPronoX, plus lblVisionPro5Et at the end, so the
            // helper can also reach the label shown beside the second vision box.
            lstproXSelect(4, lstpro5, txt5pro1, txt5pro2, txt5pro3, txt5pro4, txt5pro5, txt5pro6, txt5pro7, txt5pro8, txtVisionPro5, txtVisionPro5Et, lstVisionPro5, lblVisionPro5Et);
        }

        private void pro55_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            proXUnfocused(4, sender, e, this.lstpro5, listpro5, txt5pro1, txt5pro2, txt5pro3, txt5pro4, txt5pro5, txt5pro6, txt5pro7, txt5pro8, txtVisionPro5, txtVisionPro5Et);
        }

        private void txtVisionPro5_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro5, txtVisionPro5, null, lstVisionPro5);
        }

        private void txtVisionPro5Et_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro5, txtVisionPro5, txtVisionPro5Et, lstVisionPro5);
        }

        private void lstVisionPro5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ManageVisionProno(lstVisionPro5, txtVisionPro5, lblVisionPro5Et, txtVisionPro5Et);
            // One-based row number 5, matching the other rows' pattern of passing the row's own
            // number here.
            DeActiveValidationProno(5);
        }
        #endregion

        #region lstpro6
        private void ValiderProno6_Click(object sender, MouseButtonEventArgs e)
        {
            ValiderPronoX(5, txt6pro1, txt6pro2, txt6pro3, txt6pro4, txt6pro5, txt6pro6, txt6pro7, txt6pro8, lstpro6, txtVisionPro6, txtVisionPro6Et, lstVisionPro6);
        }

        private void lstpro6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Row 6 uses zero-based index 5 across the selection, validation and unfocus helpers.
            lstproXSelect(5, lstpro6, txt6pro1, txt6pro2, txt6pro3, txt6pro4, txt6pro5, txt6pro6, txt6pro7, txt6pro8, txtVisionPro6, txtVisionPro6Et, lstVisionPro6, lblVisionPro6Et);
        }

        private void pro66_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Index 5 must match the value used in ValiderProno6_Click and
            // lstpro6_SelectionChanged so all three helpers address the same row.
            proXUnfocused(5, sender, e, this.lstpro6, listpro6, txt6pro1, txt6pro2, txt6pro3, txt6pro4, txt6pro5, txt6pro6, txt6pro7, txt6pro8, txtVisionPro6, txtVisionPro6Et);
        }

        private void txtVisionPro6_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro6, txtVisionPro6, null, lstVisionPro6);
        }

        private void txtVisionPro6Et_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro6, txtVisionPro6, txtVisionPro6Et, lstVisionPro6);
        }

        private void lstVisionPro6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ManageVisionProno(lstVisionPro6, txtVisionPro6, lblVisionPro6Et, txtVisionPro6Et);
            DeActiveValidationProno(6);
        }
        #endregion

        #region lstpro7
        private void ValiderProno7_Click(object sender, MouseButtonEventArgs e)
        {
            // Row 7 maps to zero-based index 6.
            ValiderPronoX(6, txt7pro1, txt7pro2, txt7pro3, txt7pro4, txt7pro5, txt7pro6, txt7pro7, txt7pro8, lstpro7, txtVisionPro7, txtVisionPro7Et, lstVisionPro7);
        }

        private void lstpro7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lstproXSelect(6, lstpro7, txt7pro1, txt7pro2, txt7pro3, txt7pro4, txt7pro5, txt7pro6, txt7pro7, txt7pro8, txtVisionPro7, txtVisionPro7Et, lstVisionPro7, lblVisionPro7Et);
        }

        private void pro77_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Same index 6 as the other row 7 handlers; listpro7 goes with the lstpro7 control, as
            // in every row.
            proXUnfocused(6, sender, e, this.lstpro7, listpro7, txt7pro1, txt7pro2, txt7pro3, txt7pro4, txt7pro5, txt7pro6, txt7pro7, txt7pro8, txtVisionPro7, txtVisionPro7Et);
        }

        private void txtVisionPro7_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro7, txtVisionPro7, null, lstVisionPro7);
        }

        private void txtVisionPro7Et_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro7, txtVisionPro7, txtVisionPro7Et, lstVisionPro7);
        }

        private void lstVisionPro7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ManageVisionProno(lstVisionPro7, txtVisionPro7, lblVisionPro7Et, txtVisionPro7Et);
            // Row number 7, one-based, while the other helpers for this row use 6.
            DeActiveValidationProno(7);
        }
        #endregion

        #region lstpro8
        private void ValiderProno8_Click(object sender, MouseButtonEventArgs e)
        {
            // Row 8 maps to zero-based index 7.
            ValiderPronoX(7, txt8pro1, txt8pro2, txt8pro3, txt8pro4, txt8pro5, txt8pro6, txt8pro7, txt8pro8, lstpro8, txtVisionPro8, txtVisionPro8Et, lstVisionPro8);
        }

        private void lstpro8_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lstproXSelect(7, lstpro8, txt8pro1, txt8pro2, txt8pro3, txt8pro4, txt8pro5, txt8pro6, txt8pro7, txt8pro8, txtVisionPro8, txtVisionPro8Et, lstVisionPro8, lblVisionPro8Et);
        }

        private void pro88_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            proXUnfocused(7, sender, e, this.lstpro8, listpro8, txt8pro1, txt8pro2, txt8pro3, txt8pro4, txt8pro5, txt8pro6, txt8pro7, txt8pro8, txtVisionPro8, txtVisionPro8Et);
        }

        private void txtVisionPro8_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro8, txtVisionPro8, null, lstVisionPro8);
        }

        private void txtVisionPro8Et_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro8, txtVisionPro8, txtVisionPro8Et, lstVisionPro8);
        }

        private void lstVisionPro8_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ManageVisionProno(lstVisionPro8, txtVisionPro8, lblVisionPro8Et, txtVisionPro8Et);
            // One-based 8 for the deactivation helper.
            DeActiveValidationProno(8);
        }
        #endregion

        #region lstpro9
        private void ValiderProno9_Click(object sender, MouseButtonEventArgs e)
        {
            // Row 9 maps to zero-based index 8.
            ValiderPronoX(8, txt9pro1, txt9pro2, txt9pro3, txt9pro4, txt9pro5, txt9pro6, txt9pro7, txt9pro8, lstpro9, txtVisionPro9, txtVisionPro9Et, lstVisionPro9);
        }

        private void lstpro9_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lstproXSelect(8, lstpro9, txt9pro1, txt9pro2, txt9pro3, txt9pro4, txt9pro5, txt9pro6, txt9pro7, txt9pro8, txtVisionPro9, txtVisionPro9Et, lstVisionPro9, lblVisionPro9Et);
        }

        private void pro99_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            proXUnfocused(8, sender, e, this.lstpro9, listpro9, txt9pro1, txt9pro2, txt9pro3, txt9pro4, txt9pro5, txt9pro6, txt9pro7, txt9pro8, txtVisionPro9, txtVisionPro9Et);
        }

        private void txtVisionPro9_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro9, txtVisionPro9, null, lstVisionPro9);
        }

        private void txtVisionPro9Et_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro9, txtVisionPro9, txtVisionPro9Et, lstVisionPro9);
        }

        private void lstVisionPro9_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ManageVisionProno(lstVisionPro9, txtVisionPro9, lblVisionPro9Et, txtVisionPro9Et);
            // One-based 9 for the deactivation helper.
            DeActiveValidationProno(9);
        }
        #endregion

        #region lstpro10
        private void ValiderProno10_Click(object sender, MouseButtonEventArgs e)
        {
            // Row 10 maps to zero-based index 9.
            ValiderPronoX(9, txt10pro1, txt10pro2, txt10pro3, txt10pro4, txt10pro5, txt10pro6, txt10pro7, txt10pro8, lstpro10, txtVisionPro10, txtVisionPro10Et, lstVisionPro10);
        }

        private void lstpro10_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lstproXSelect(9, lstpro10, txt10pro1, txt10pro2, txt10pro3, txt10pro4, txt10pro5, txt10pro6, txt10pro7, txt10pro8, txtVisionPro10, txtVisionPro10Et, lstVisionPro10, lblVisionPro10Et);
        }

        private void pro100_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The handler name pro100 still belongs to row 10. Its index 9 and lstpro10/listpro10
            // arguments are what tie it to this row.
            proXUnfocused(9, sender, e, this.lstpro10, listpro10, txt10pro1, txt10pro2, txt10pro3, txt10pro4, txt10pro5, txt10pro6, txt10pro7, txt10pro8, txtVisionPro10, txtVisionPro10Et);
        }

        private void txtVisionPro10_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro10, txtVisionPro10, null, lstVisionPro10);
        }

        private void txtVisionPro10Et_Unfocused(object sender, RoutedEventArgs e)
        {
            txtVisionProXUnfocused(sender, lstpro10, txtVisionPro10, txtVisionPro10Et, lstVisionPro10);
        }

        private void lstVisionPro10_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ManageVisionProno(lstVisionPro10, txtVisionPro10, lblVisionPro10Et, txtVisionPro10Et);
            // One-based 10 for the deactivation helper.
            DeActiveValidationProno(10);
        }
        #endregion


        #region presse
        /// <summary>
        /// Validates the press-vision entry and turns the "presse" pastille and the CheckPress
        /// image on or off to match. It calls ValiderAll only on success, and leaves an error
        /// message in lblResult on failure.
        /// </summary>
        private void ValiderPress_Click(object sender, MouseButtonEventArgs e)
        {
            // Clears any earlier message, so a stale error never shows beside a fresh result.
            this.lblResult.Content = "";
            SendKeys.Send(System.Windows.Input.Key.Tab);

            // The input is accepted in two shapes. A choice other than index 3 needs only
            // txtVisionPress visible and non-empty. Choice 3 needs both txtVisionPress and
            // txtVisionPressEt visible and non-empty. Example: choice 3 with "5" and "12" passes
            // the second shape, while choice 3 with only "5" fails both.
            if (((this.lstVisionPress.SelectedIndex != -1) & (this.txtVisionPress.IsVisible && this.txtVisionPress.Text != null && this.txtVisionPress.IsVisible && this.txtVisionPress.Text != "") && (this.lstVisionPress.SelectedIndex != 3)) || (this.txtVisionPressEt.IsVisible && this.txtVisionPressEt.Text != null && this.txtVisionPressEt.IsVisible && this.txtVisionPressEt.Text != "" && this.lstVisionPress.SelectedIndex == 3 && this.txtVisionPress.IsVisible && this.txtVisionPress.Text != ""))
            {
                SetPastillePlay(null, true, "presse");
                EVVOTIX.BLL.CommonServices.BigService.EnableImage(CheckPress);
                ValiderAll();
                return;
            }

            // Index 4 is the one choice accepted with no text at all. Anything else that failed
            // the test above, including no selection (-1), is reported as an input error. Example:
            // -1 with empty boxes fails the first test and differs from 4, so the message is
            // shown.
            if (this.lstVisionPress.SelectedIndex != 4)
            {
                SetPastillePlay(null, false, "presse");
                EVVOTIX.BLL.CommonServices.BigService.DisableImage(CheckPress);
                this.lblResult.Content = "Vérifiez votre saisie";
                return;
            }
            // Index 4 path, handled the same as a successful validation above.
            SetPastillePlay(null, true, "presse");
            EVVOTIX.BLL.CommonServices.BigService.EnableImage(CheckPress);
            ValiderAll();
        }

        private void RefreshPress_Click(object sender, MouseButtonEventArgs e)
        {
            // If an item was selected, setting -1 raises lstVisionPress_SelectionChanged. The
            // three Hidden assignments come after it, so they override whatever visibility
            // ManageVisionProno applies.
            lstVisionPress.SelectedIndex = -1;
            txtVisionPress.Visibility = Visibility.Hidden;
            txtVisionPressEt.Visibility = Visibility.Hidden;
            lblVisionPressEt.Visibility = Visibility.Hidden;
            SetPastillePlay(null, false, "presse");
            EVVOTIX.BLL.CommonServices.BigService.DisableImage(CheckPress);
            // ValiderAll runs even though the press pick is now cleared, so the global state drops
            // the press contribution.
            ValiderAll();

        }

        /// <summary>
        /// Any text edit in a vision box voids an earlier press validation. The user must click
        /// validate again before the pastille comes back on.
        /// </summary>
        private void vision_Changed(object sender, TextChangedEventArgs e)
        {
            this.lblResult.Content = "";
            SetPastillePlay(null, false, "presse");
            EVVOTIX.BLL.CommonServices.BigService.DisableImage(CheckPress);
        }

        private void lstVisionPress_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Shows or hides the second box and its label for the new choice, then cancels
            // validation, because the old text may not fit the new choice.
            ManageVisionProno(lstVisionPress, txtVisionPress, lblVisionPressEt, txtVisionPressEt);
            this.lblResult.Content = "";
            SetPastillePlay(null, false, "presse");
            EVVOTIX.BLL.CommonServices.BigService.DisableImage(CheckPress);
        }

        private void txtVisionPress_Unfocused(object sender, RoutedEventArgs e)
        {
            // Only the box that lost focus is checked. The first box has no ordering step, unlike
            // the Et box below.
            testVisionPress(sender);

        }

        private void txtVisionPressEt_Unfocused(object sender, RoutedEventArgs e)
        {
            string tmpTxt = "";
            // Keeps the smaller number in txtVisionPress and the larger in txtVisionPressEt. The
            // comparison is numeric, so "12" and "5" end as "5" and "12", which a string
            // comparison would not do. Both boxes must hold whole numbers for the swap to take
            // place.
            int valeurEt, valeurPress;
            if ((txtVisionPressEt.Text != "") && (txtVisionPress.Text != "") && int.TryParse(txtVisionPressEt.Text, out valeurEt) && int.TryParse(txtVisionPress.Text, out valeurPress) && valeurEt < valeurPress)
            {
                tmpTxt = txtVisionPressEt.Text;
                txtVisionPressEt.Text = txtVisionPress.Text;
                txtVisionPress.Text = tmpTxt;
            }
            // The Et box is the one tested, so after a swap the value checked is the former
            // first-box value. Example: "12" then "5" becomes "5" then "12", and Et's "12" passes
            // the limit of 15.
            testVisionPress(sender);
        }

        //Récupération des valeurs des pronos 15
        private void RecupAllPronos15()
        {
            // Fills the 15 by 8 grid of press boxes. Row r and column c of the array go to
            // txtPress{r+1}pro{c+1}. The returned array needs at least 15 rows and 8 columns,
            // otherwise an IndexOutOfRangeException is thrown partway through the fill.
            string[,] rep = OUTSIDER.BusinessFacade.Course.CourseManager.getPronos15();

            //Courses France Gallop
            //------------------------------------
            //Piste 1
            //------------------------------------
            txtPress1pro1.Text = rep[0, 0];
            txtPress1pro2.Text = rep[0, 1];
            txtPress1pro3.Text = rep[0, 2];
            txtPress1pro4.Text = rep[0, 3];
            txtPress1pro5.Text = rep[0, 4];
            txtPress1pro6.Text = rep[0, 5];
            txtPress1pro7.Text = rep[0, 6];
            txtPress1pro8.Text = rep[0, 7];

            //------------------------------------
            //Piste 2
            //------------------------------------
            txtPress2pro1.Text = rep[1, 0];
            txtPress2pro2.Text = rep[1, 1];
            txtPress2pro3.Text = rep[1, 2];
            txtPress2pro4.Text = rep[1, 3];
            txtPress2pro5.Text = rep[1, 4];
            txtPress2pro6.Text = rep[1, 5];
            txtPress2pro7.Text = rep[1, 6];
            txtPress2pro8.Text = rep[1, 7];

            //------------------------------------
            //Piste 3
            //------------------------------------
            txtPress3pro1.Text = rep[2, 0];
            txtPress3pro2.Text = rep[2, 1];
            txtPress3pro3.Text = rep[2, 2];
            txtPress3pro4.Text = rep[2, 3];
            txtPress3pro5.Text = rep[2, 4];
            txtPress3pro6.Text = rep[2, 5];
            txtPress3pro7.Text = rep[2, 6];
            txtPress3pro8.Text = rep[2, 7];

            //------------------------------------
            //Piste 4
            //------------------------------------
            txtPress4pro1.Text = rep[3, 0];
            txtPress4pro2.Text = rep[3, 1];
            txtPress4pro3.Text = rep[3, 2];
            txtPress4pro4.Text = rep[3, 3];
            txtPress4pro5.Text = rep[3, 4];
            txtPress4pro6.Text = rep[3, 5];
            txtPress4pro7.Text = rep[3, 6];
            txtPress4pro8.Text = rep[3, 7];

            //------------------------------------
            //Piste 5
            //------------------------------------
            txtPress5pro1.Text = rep[4, 0];
            txtPress5pro2.Text = rep[4, 1];
            txtPress5pro3.Text = rep[4, 2];
            txtPress5pro4.Text = rep[4, 3];
            txtPress5pro5.Text = rep[4, 4];
            txtPress5pro6.Text = rep[4, 5];
            txtPress5pro7.Text = rep[4, 6];
            txtPress5pro8.Text = rep[4, 7];

            //------------------------------------
            //Piste 6
            //------------------------------------
            txtPress6pro1.Text = rep[5, 0];
            txtPress6pro2.Text = rep[5, 1];
            txtPress6pro3.Text = rep[5, 2];
            txtPress6pro4.Text = rep[5, 3];
            txtPress6pro5.Text = rep[5, 4];
            txtPress6pro6.Text = rep[5, 5];
            txtPress6pro7.Text = rep[5, 6];
            txtPress6pro8.Text = rep[5, 7];

            //------------------------------------
            //Piste 7
            //------------------------------------
            txtPress7pro1.Text = rep[6, 0];
            txtPress7pro2.Text = rep[6, 1];
            txtPress7pro3.Text = rep[6, 2];
            txtPress7pro4.Text = rep[6, 3];
            txtPress7pro5.Text = rep[6, 4];
            txtPress7pro6.Text = rep[6, 5];
            txtPress7pro7.Text = rep[6, 6];
            txtPress7pro8.Text = rep[6, 7];

            //------------------------------------
            //Piste 8
            //------------------------------------
            txtPress8pro1.Text = rep[7, 0];
            txtPress8pro2.Text = rep[7, 1];
            txtPress8pro3.Text = rep[7, 2];
            txtPress8pro4.Text = rep[7, 3];
            txtPress8pro5.Text = rep[7, 4];
            txtPress8pro6.Text = rep[7, 5];
            txtPress8pro7.Text = rep[7, 6];
            txtPress8pro8.Text = rep[7, 7];

            //------------------------------------
            //Piste 9
            //------------------------------------
            txtPress9pro1.Text = rep[8, 0];
            txtPress9pro2.Text = rep[8, 1];
            txtPress9pro3.Text = rep[8, 2];
            txtPress9pro4.Text = rep[8, 3];
            txtPress9pro5.Text = rep[8, 4];
            txtPress9pro6.Text = rep[8, 5];
            txtPress9pro7.Text = rep[8, 6];
            txtPress9pro8.Text = rep[8, 7];

            //------------------------------------
            //Piste 10
            //------------------------------------
            txtPress10pro1.Text = rep[9, 0];
            // Array row 9 is Piste 10. The one-off gap between the comment numbering and the array
            // index holds for every block.
            txtPress10pro2.Text = rep[9, 1];
            txtPress10pro3.Text = rep[9, 2];
            txtPress10pro4.Text = rep[9, 3];
            txtPress10pro5.Text = rep[9, 4];
            txtPress10pro6.Text = rep[9, 5];
            txtPress10pro7.Text = rep[9, 6];
            txtPress10pro8.Text = rep[9, 7];

            //------------------------------------
            //Piste 11
            //------------------------------------
            txtPress11pro1.Text = rep[10, 0];
            txtPress11pro2.Text = rep[10, 1];
            txtPress11pro3.Text = rep[10, 2];
            txtPress11pro4.Text = rep[10, 3];
            txtPress11pro5.Text = rep[10, 4];
            txtPress11pro6.Text = rep[10, 5];
            txtPress11pro7.Text = rep[10, 6];
            txtPress11pro8.Text = rep[10, 7];

            //------------------------------------
            //Piste 12
            //------------------------------------
            txtPress12pro1.Text = rep[11, 0];
            txtPress12pro2.Text = rep[11, 1];
            txtPress12pro3.Text = rep[11, 2];
            txtPress12pro4.Text = rep[11, 3];
            txtPress12pro5.Text = rep[11, 4];
            txtPress12pro6.Text = rep[11, 5];
            txtPress12pro7.Text = rep[11, 6];
            txtPress12pro8.Text = rep[11, 7];

            //------------------------------------
            //Piste 13
            //------------------------------------
            txtPress13pro1.Text = rep[12, 0];
            txtPress13pro2.Text = rep[12, 1];
            txtPress13pro3.Text = rep[12, 2];
            txtPress13pro4.Text = rep[12, 3];
            txtPress13pro5.Text = rep[12, 4];
            txtPress13pro6.Text = rep[12, 5];
            txtPress13pro7.Text = rep[12, 6];
            txtPress13pro8.Text = rep[12, 7];

            //------------------------------------
            //Piste 14
            //------------------------------------
            txtPress14pro1.Text = rep[13, 0];
            txtPress14pro2.Text = rep[13, 1];
            txtPress14pro3.Text = rep[13, 2];
            txtPress14pro4.Text = rep[13, 3];
            txtPress14pro5.Text = rep[13, 4];
            txtPress14pro6.Text = rep[13, 5];
            txtPress14pro7.Text = rep[13, 6];
            txtPress14pro8.Text = rep[13, 7];

            //------------------------------------
            //Piste 15
            //------------------------------------
            txtPress15pro1.Text = rep[14, 0];
            txtPress15pro2.Text = rep[14, 1];
            txtPress15pro3.Text = rep[14, 2];
            txtPress15pro4.Text = rep[14, 3];
            txtPress15pro5.Text = rep[14, 4];
            txtPress15pro6.Text = rep[14, 5];
            txtPress15pro7.Text = rep[14, 6];
            txtPress15pro8.Text = rep[14, 7];
        }
        #endregion

        /// <summary>
        /// Checks one vision box when it loses focus. A blank entry only cancels validation and
        /// keeps its whitespace. An entry with no digit, one that is not an integer, or one above
        /// m_maxVu is cleared and refocused. An accepted value leaves the pastille as it was,
        /// because only ValiderPress_Click turns it on.
        /// </summary>
        private void testVisionPress(Object p_sender)
        {
            TextBox txt = (TextBox)p_sender;
            this.lblResult.Content = "";
            // Trim makes a box that holds only spaces count as empty, so "   " takes this branch
            // and not the clearing branches below.
            if ((txt.Text != null) && (txt.Text.Trim() == ""))
            {

                SetPastillePlay(null, false, "presse");
                EVVOTIX.BLL.CommonServices.BigService.DisableImage(CheckPress);

                return;
            }
            // Rejects text with no digit at all. Example: "abc" is cleared here, while "7a" has a
            // digit and moves on to the parse check.
            if ((txt.Text != null) && (txt.Text.IndexOfAny("0123456789".ToCharArray()) == -1))
            {
                txt.Text = "";
                SetPastillePlay(null, false, "presse");
                EVVOTIX.BLL.CommonServices.BigService.DisableImage(CheckPress);
                txt.Focus();

                return;

            }
            // m_maxVu is a class field. Every press check assigns it 15, so after one it holds 15
            // whatever other code set before.
            m_maxVu = 15;


            int valeur;
            // int.TryParse with its default style accepts surrounding spaces and a sign, so " 7 "
            // passes, while "7a" fails to parse and "20" exceeds 15. Both of those are cleared.
            // Only the upper limit is tested here.
            if ((txt.Text != null) && (txt.Text.Trim() != "") && (!int.TryParse(txt.Text, out valeur) || valeur > m_maxVu))
            {
                txt.Text = "";
                SetPastillePlay(null, false, "presse");
                EVVOTIX.BLL.CommonServices.BigService.DisableImage(CheckPress);
                txt.Focus();

                return;
            }
        }

        /// <summary>
        /// Toggles one series flag from the clicked image's Tag ("Serie2" to "Serie5", or
        /// "Serie0"). The flag is set to the image's current active state. A Tag matching none of
        /// these changes no flag. The "serie" pastille then reflects whether any series is on, and
        /// ValiderAll recomputes the global state.
        /// </summary>
        private void Serie_Click(object sender, MouseButtonEventArgs e)
        {
            this.lblResult.Content = "";

            Image serie = (Image)sender;
            string nomImage = serie.Name;
            string nomSerie = serie.Tag.ToString();
            byte maxSerie = OUTSIDER.BusinessFacade.Combinaison.Combinaison.GetMaxTuyoPossible(OUTSIDER.BusinessFacade.Course.CourseManager.Pari);

            // The flag follows the image's active state as reported by isImageActive at this
            // moment, so the two switches below mirror each other and only differ in the value
            // written.
            if (EVVOTIX.BLL.CommonServices.BigService.isImageActive(sender))
            {
                switch (nomSerie)
                {
                    case "Serie2":
                        isSeri2 = true;
                        break;
                    case "Serie3":
                        isSeri3 = true;
                        break;
                    case "Serie4":
                        isSeri4 = true;
                        break;
                    case "Serie5":
                        isSeri5 = true;
                        break;
                    case "Serie0":
                        isSeri0 = true;
                        break;

                }
            }
            else
            {

                switch (nomSerie)
                {
                    case "Serie2":
                        isSeri2 = false;
                        break;
                    case "Serie3":
                        isSeri3 = false;
                        break;
                    case "Serie4":
                        isSeri4 = false;
                        break;
                    case "Serie5":
                        isSeri5 = false;
                        break;
                    case "Serie0":
                        isSeri0 = false;
                        break;

                }
            }
            // Passes sender so SetPastillePlay knows which image was clicked, with true while at
            // least one series flag remains set.
            SetPastillePlay(sender, IsOneSeriePlay(), "serie");

            ValiderAll();
        }

        /// <summary>
        /// Maps a game type to a series limit: TIERCE 3, QUARTE 4, QUINTE 5 and AUTRES 3. Any other
        /// Jeu value returns 0. It is static and reads no window state.
        /// </summary>
        public static byte GetLimiteSerie(OUTSIDER.BusinessFacade.Combinaison.Jeu p_jeu)
        {
            byte limite = 0;
            if (p_jeu == OUTSIDER.BusinessFacade.Combinaison.Jeu.TIERCE) limite = 3;
            if (p_jeu == OUTSIDER.BusinessFacade.Combinaison.Jeu.QUARTE) limite = 4;
            if (p_jeu == OUTSIDER.BusinessFacade.Combinaison.Jeu.QUINTE) limite = 5;
            if (p_jeu == OUTSIDER.BusinessFacade.Combinaison.Jeu.AUTRES) limite = 3;
            return limite;
        }

        /// <summary>
        /// True as soon as any of the five series flags (2, 3, 4, 5, 0) is set.
        /// </summary>
        public bool IsOneSeriePlay()
        {
            if (isSeri2 || isSeri2 || isSeri3 || isSeri4 || isSeri5 || isSeri0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Records a tip for the runner number held in the image Tag. Convert.ToByte throws if the
        /// Tag is not a number from 0 to 255. Changes are allowed only while the current tip count
        /// is below the maximum for the current bet (CourseManager.Pari). At the cap the image is
        /// forced inactive and the slot is zeroed.
        /// </summary>
        private void Tuyo_Click(object sender, MouseButtonEventArgs e)
        {
            this.lblResult.Content = "";

            Image serie = (Image)sender;
            string nomImage = serie.Name;
            byte nomSerie = Convert.ToByte(serie.Tag.ToString());
            byte maxSerie = OUTSIDER.BusinessFacade.Combinaison.Combinaison.GetMaxTuyoPossible(OUTSIDER.BusinessFacade.Course.CourseManager.Pari);

            // The count is read before this click is applied. Example: with a maximum of 2 and two
            // tips already set, a third click takes the else branch and is undone. Clicking a set
            // tip to remove it at the cap also lands there, and writing 0 gives the same result.
            if (OUTSIDER.BusinessFacade.Combinaison.Combinaison.GetNbrTuyo() < maxSerie)
            {
                if (EVVOTIX.BLL.CommonServices.BigService.isImageActive(sender))
                {
                    OUTSIDER.BusinessFacade.Combinaison.Combinaison.SetTabTuyo(nomSerie, 1);
                }
                else
                {
                    OUTSIDER.BusinessFacade.Combinaison.Combinaison.SetTabTuyo(nomSerie, 0);
                }
            }
            else
            {
                EVVOTIX.BLL.CommonServices.BigService.DisableImage(sender);
                OUTSIDER.BusinessFacade.Combinaison.Combinaison.SetTabTuyo(nomSerie, 0);
            }

            // The count is read again after the update, so the message matches the new state:
            // plural above one tip, singular at exactly one, and at zero an explanation that a tip
            // removes every combination lacking it.
            if (OUTSIDER.BusinessFacade.Combinaison.Combinaison.GetNbrTuyo() > 1)
                this.lblTuyau.Content = "Ces chevaux sélectionnés devront être à l'arrivée !";
            else
               if (OUTSIDER.BusinessFacade.Combinaison.Combinaison.GetNbrTuyo() == 1)
                this.lblTuyau.Content = "Ce cheval sélectionné devra être à l'arrivée !";
            else
                this.lblTuyau.Content = "Donner un tuyau, éliminera toutes les combinaisons n'ayant pas ce tuyau !";


            // Refreshes the tip stake display before the pastille and global validation, so
            // ValiderAll runs after the tip table is final.
            afficheTuyauMise();
            SetPastillePlay(sender, IsOneTuyauPlay(), "tuyo");
            ValiderAll();
        }

        /// <summary>
        /// Counts the non-zero entries among the first 20 slots of the tip table and returns true
        /// if there is at least one. The table from GetTabTuyo needs 20 or more entries. The byte
        /// total cannot exceed 20.
        /// </summary>
        public static bool IsOneTuyauPlay()
        {
            byte total = 0;
            for (int i = 0; i < 20; i++)
            {
                if (OUTSIDER.BusinessFacade.Combinaison.Combinaison.GetTabTuyo()[i] != 0)
                {
                    total += 1;
                }
            }
            if (total > 0)
                return true;
            else
                return false;
        }
    }
}
