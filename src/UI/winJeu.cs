/*
 * Checks the bet entry screen before it is accepted, and recolors one entry box to match a lookup
 * in CourseManager. IsGoodSaisie walks every entry box in a fixed order and adds one to a running
 * count for each visible box left empty. It passes the fav and toc groups to VerifBadZone, which
 * also tests their two rank boxes against a limit taken from CourseManager.Pari. VerifBadZoneNeg
 * applies the same emptiness rule to eight boxes, with no rank test. coloriIfInArriv asks
 * CourseManager.IsInArrive about a box's text under the current bet. CourseManager.Pari is shared
 * state read at call time, so the current bet must be set before these methods run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;

using OUTSIDER.BusinessFacade.Course;
using OUTSIDER.BusinessFacade.Combinaison;


namespace EVVOTIX.UI
{
    public partial class winJeu : Window
    {
        /// <summary>
        /// Returns true only when every visible entry box on the screen holds text and the fav and
        /// toc rank boxes are within the current bet's limit. No check stops early, so every box is
        /// evaluated.
        /// </summary>
        private bool IsGoodSaisie()
        {
            // Each failing check adds one to this int tally, and only a total of zero matters, so
            // the count itself is never reported. With the number of boxes here, the sum stays far
            // below the int range.
            int BadText = 0;

            // A box counts only when IsVisible is true. In WPF that is false for a box whose own
            // Visibility, or any ancestor's, is Hidden or Collapsed, or that is not yet displayed.
            // So a box inside a collapsed panel never blocks the entry. The two clauses amount to
            // visible and (null or empty). Text that is only a space passes.
            if ((txtout1.IsVisible && txtout1.Text == null) || (txtout1.IsVisible && txtout1.Text == "")) BadText++;
            if ((txtout2.IsVisible && txtout2.Text == null) || (txtout2.IsVisible && txtout2.Text == "")) BadText++;
            if ((txtout3.IsVisible && txtout3.Text == null) || (txtout3.IsVisible && txtout3.Text == "")) BadText++;
            if ((txtout4.IsVisible && txtout4.Text == null) || (txtout4.IsVisible && txtout4.Text == "")) BadText++;
            if ((txtout5.IsVisible && txtout5.Text == null) || (txtout5.IsVisible && txtout5.Text == "")) BadText++;
            if ((txtout6.IsVisible && txtout6.Text == null) || (txtout6.IsVisible && txtout6.Text == "")) BadText++;
            if ((txtout7.IsVisible && txtout7.Text == null) || (txtout7.IsVisible && txtout7.Text == "")) BadText++;
            if ((txtout8.IsVisible && txtout8.Text == null) || (txtout8.IsVisible && txtout8.Text == "")) BadText++;

            // The fav group has four boxes, so pro5 to pro8 are passed as null. VerifBadZone
            // guards only those four slots against null. Its byte result widens into the int
            // tally.
            BadText += VerifBadZone(favpro1, favpro2, favpro3, favpro4, null, null, null, null, txtVisionFav, txtVisionFavEt);
            // The toc group fills one more slot, tocpro5. Its five boxes and two rank boxes are
            // checked against the same bet-dependent rank limit as fav.
            BadText += VerifBadZone(tocpro1, tocpro2, tocpro3, tocpro4, tocpro5, null, null, null, txtVisionToc, txtVisionTocEt);

            // Ten groups follow, txt1pro to txt10pro. Each has eight boxes plus its txtVisionProN
            // and txtVisionProNEt pair. Unlike the fav and toc rank boxes, these vision boxes are
            // only checked for being filled, so any non-empty text, such as "9" or "abc", passes
            // with no limit.
            if ((txt1pro1.IsVisible == true && txt1pro1.Text == null) || (txt1pro1.IsVisible == true && txt1pro1.Text == "")) BadText++; 
            if ((txt1pro2.IsVisible == true && txt1pro2.Text == null) || (txt1pro2.IsVisible == true && txt1pro2.Text == "")) BadText++;
            if ((txt1pro3.IsVisible == true && txt1pro3.Text == null) || (txt1pro3.IsVisible == true && txt1pro3.Text == "")) BadText++;
            if ((txt1pro4.IsVisible == true && txt1pro4.Text == null) || (txt1pro4.IsVisible == true && txt1pro4.Text == "")) BadText++;
            if ((txt1pro5.IsVisible == true && txt1pro5.Text == null) || (txt1pro5.IsVisible == true && txt1pro5.Text == "")) BadText++;
            if ((txt1pro6.IsVisible == true && txt1pro6.Text == null) || (txt1pro6.IsVisible == true && txt1pro6.Text == "")) BadText++;
            if ((txt1pro7.IsVisible == true && txt1pro7.Text == null) || (txt1pro7.IsVisible == true && txt1pro7.Text == "")) BadText++;
            if ((txt1pro8.IsVisible == true && txt1pro8.Text == null) || (txt1pro8.IsVisible == true && txt1pro8.Text == "")) BadText++;
            if ((txtVisionPro1.IsVisible == true && txtVisionPro1.Text == null) || (txtVisionPro1.IsVisible == true && txtVisionPro1.Text == "")) BadText++;
            if ((txtVisionPro1Et.IsVisible == true && txtVisionPro1Et.Text == null) || (txtVisionPro1Et.IsVisible == true && txtVisionPro1Et.Text == "")) BadText++;
            if ((txt2pro1.IsVisible == true && txt2pro1.Text == null) || (txt2pro1.IsVisible == true && txt2pro1.Text == "")) BadText++;
            if ((txt2pro2.IsVisible == true && txt2pro2.Text == null) || (txt2pro2.IsVisible == true && txt2pro2.Text == "")) BadText++;
            if ((txt2pro3.IsVisible == true && txt2pro3.Text == null) || (txt2pro3.IsVisible == true && txt2pro3.Text == "")) BadText++;
            if ((txt2pro4.IsVisible == true && txt2pro4.Text == null) || (txt2pro4.IsVisible == true && txt2pro4.Text == "")) BadText++;
            if ((txt2pro5.IsVisible == true && txt2pro5.Text == null) || (txt2pro5.IsVisible == true && txt2pro5.Text == "")) BadText++;
            if ((txt2pro6.IsVisible == true && txt2pro6.Text == null) || (txt2pro6.IsVisible == true && txt2pro6.Text == "")) BadText++;
            if ((txt2pro7.IsVisible == true && txt2pro7.Text == null) || (txt2pro7.IsVisible == true && txt2pro7.Text == "")) BadText++;
            if ((txt2pro8.IsVisible == true && txt2pro8.Text == null) || (txt2pro8.IsVisible == true && txt2pro8.Text == "")) BadText++;
            if ((txtVisionPro2.IsVisible == true && txtVisionPro2.Text == null) || (txtVisionPro2.IsVisible == true && txtVisionPro2.Text == "")) BadText++;
            if ((txtVisionPro2Et.IsVisible == true && txtVisionPro2Et.Text == null) || (txtVisionPro2Et.IsVisible == true && txtVisionPro2Et.Text == "")) BadText++;
            if ((txt3pro1.IsVisible == true && txt3pro1.Text == null) || (txt3pro1.IsVisible == true && txt3pro1.Text == "")) BadText++;
            if ((txt3pro2.IsVisible == true && txt3pro2.Text == null) || (txt3pro2.IsVisible == true && txt3pro2.Text == "")) BadText++;
            if ((txt3pro3.IsVisible == true && txt3pro3.Text == null) || (txt3pro3.IsVisible == true && txt3pro3.Text == "")) BadText++;
            if ((txt3pro4.IsVisible == true && txt3pro4.Text == null) || (txt3pro4.IsVisible == true && txt3pro4.Text == "")) BadText++;
            if ((txt3pro5.IsVisible == true && txt3pro5.Text == null) || (txt3pro5.IsVisible == true && txt3pro5.Text == "")) BadText++;
            if ((txt3pro6.IsVisible == true && txt3pro6.Text == null) || (txt3pro6.IsVisible == true && txt3pro6.Text == "")) BadText++;
            if ((txt3pro7.IsVisible == true && txt3pro7.Text == null) || (txt3pro7.IsVisible == true && txt3pro7.Text == "")) BadText++;
            if ((txt3pro8.IsVisible == true && txt3pro8.Text == null) || (txt3pro8.IsVisible == true && txt3pro8.Text == "")) BadText++;
            if ((txtVisionPro3.IsVisible == true && txtVisionPro3.Text == null) || (txtVisionPro3.IsVisible == true && txtVisionPro3.Text == "")) BadText++;
            if ((txtVisionPro3Et.IsVisible == true && txtVisionPro3Et.Text == null) || (txtVisionPro3Et.IsVisible == true && txtVisionPro3Et.Text == "")) BadText++;
            if ((txt4pro1.IsVisible == true && txt4pro1.Text == null) || (txt4pro1.IsVisible == true && txt4pro1.Text == "")) BadText++;
            if ((txt4pro2.IsVisible == true && txt4pro2.Text == null) || (txt4pro2.IsVisible == true && txt4pro2.Text == "")) BadText++;
            if ((txt4pro3.IsVisible == true && txt4pro3.Text == null) || (txt4pro3.IsVisible == true && txt4pro3.Text == "")) BadText++;
            if ((txt4pro4.IsVisible == true && txt4pro4.Text == null) || (txt4pro4.IsVisible == true && txt4pro4.Text == "")) BadText++;
            if ((txt4pro5.IsVisible == true && txt4pro5.Text == null) || (txt4pro5.IsVisible == true && txt4pro5.Text == "")) BadText++;
            if ((txt4pro6.IsVisible == true && txt4pro6.Text == null) || (txt4pro6.IsVisible == true && txt4pro6.Text == "")) BadText++;
            if ((txt4pro7.IsVisible == true && txt4pro7.Text == null) || (txt4pro7.IsVisible == true && txt4pro7.Text == "")) BadText++;
            if ((txt4pro8.IsVisible == true && txt4pro8.Text == null) || (txt4pro8.IsVisible == true && txt4pro8.Text == "")) BadText++;
            if ((txtVisionPro4.IsVisible == true && txtVisionPro4.Text == null) || (txtVisionPro4.IsVisible == true && txtVisionPro4.Text == "")) BadText++;
            if ((txtVisionPro4Et.IsVisible == true && txtVisionPro4Et.Text == null) || (txtVisionPro4Et.IsVisible == true && txtVisionPro4Et.Text == "")) BadText++;
            if ((txt5pro1.IsVisible == true && txt5pro1.Text == null) || (txt5pro1.IsVisible == true && txt5pro1.Text == "")) BadText++;
            if ((txt5pro2.IsVisible == true && txt5pro2.Text == null) || (txt5pro2.IsVisible == true && txt5pro2.Text == "")) BadText++;
            if ((txt5pro3.IsVisible == true && txt5pro3.Text == null) || (txt5pro3.IsVisible == true && txt5pro3.Text == "")) BadText++;
            if ((txt5pro4.IsVisible == true && txt5pro4.Text == null) || (txt5pro4.IsVisible == true && txt5pro4.Text == "")) BadText++;
            if ((txt5pro5.IsVisible == true && txt5pro5.Text == null) || (txt5pro5.IsVisible == true && txt5pro5.Text == "")) BadText++;
            if ((txt5pro6.IsVisible == true && txt5pro6.Text == null) || (txt5pro6.IsVisible == true && txt5pro6.Text == "")) BadText++;
            if ((txt5pro7.IsVisible == true && txt5pro7.Text == null) || (txt5pro7.IsVisible == true && txt5pro7.Text == "")) BadText++;
            if ((txt5pro8.IsVisible == true && txt5pro8.Text == null) || (txt5pro8.IsVisible == true && txt5pro8.Text == "")) BadText++;
            if ((txtVisionPro5.IsVisible == true && txtVisionPro5.Text == null) || (txtVisionPro5.IsVisible == true && txtVisionPro5.Text == "")) BadText++;
            if ((txtVisionPro5Et.IsVisible == true && txtVisionPro5Et.Text == null) || (txtVisionPro5Et.IsVisible == true && txtVisionPro5Et.Text == "")) BadText++;
            if ((txt6pro1.IsVisible == true && txt6pro1.Text == null) || (txt6pro1.IsVisible == true && txt6pro1.Text == "")) BadText++;
            if ((txt6pro2.IsVisible == true && txt6pro2.Text == null) || (txt6pro2.IsVisible == true && txt6pro2.Text == "")) BadText++;
            if ((txt6pro3.IsVisible == true && txt6pro3.Text == null) || (txt6pro3.IsVisible == true && txt6pro3.Text == "")) BadText++;
            if ((txt6pro4.IsVisible == true && txt6pro4.Text == null) || (txt6pro4.IsVisible == true && txt6pro4.Text == "")) BadText++;
            if ((txt6pro5.IsVisible == true && txt6pro5.Text == null) || (txt6pro5.IsVisible == true && txt6pro5.Text == "")) BadText++;
            if ((txt6pro6.IsVisible == true && txt6pro6.Text == null) || (txt6pro6.IsVisible == true && txt6pro6.Text == "")) BadText++;
            if ((txt6pro7.IsVisible == true && txt6pro7.Text == null) || (txt6pro7.IsVisible == true && txt6pro7.Text == "")) BadText++;
            if ((txt6pro8.IsVisible == true && txt6pro8.Text == null) || (txt6pro8.IsVisible == true && txt6pro8.Text == "")) BadText++;
            if ((txtVisionPro6.IsVisible == true && txtVisionPro6.Text == null) || (txtVisionPro6.IsVisible == true && txtVisionPro6.Text == "")) BadText++;
            if ((txtVisionPro6Et.IsVisible == true && txtVisionPro6Et.Text == null) || (txtVisionPro6Et.IsVisible == true && txtVisionPro6Et.Text == "")) BadText++;
            if ((txt7pro1.IsVisible == true && txt7pro1.Text == null) || (txt7pro1.IsVisible == true && txt7pro1.Text == "")) BadText++;
            if ((txt7pro2.IsVisible == true && txt7pro2.Text == null) || (txt7pro2.IsVisible == true && txt7pro2.Text == "")) BadText++;
            if ((txt7pro3.IsVisible == true && txt7pro3.Text == null) || (txt7pro3.IsVisible == true && txt7pro3.Text == "")) BadText++;
            if ((txt7pro4.IsVisible == true && txt7pro4.Text == null) || (txt7pro4.IsVisible == true && txt7pro4.Text == "")) BadText++;
            if ((txt7pro5.IsVisible == true && txt7pro5.Text == null) || (txt7pro5.IsVisible == true && txt7pro5.Text == "")) BadText++;
            if ((txt7pro6.IsVisible == true && txt7pro6.Text == null) || (txt7pro6.IsVisible == true && txt7pro6.Text == "")) BadText++;
            if ((txt7pro7.IsVisible == true && txt7pro7.Text == null) || (txt7pro7.IsVisible == true && txt7pro7.Text == "")) BadText++;
            if ((txt7pro8.IsVisible == true && txt7pro8.Text == null) || (txt7pro8.IsVisible == true && txt7pro8.Text == "")) BadText++;
            if ((txtVisionPro7.IsVisible == true && txtVisionPro7.Text == null) || (txtVisionPro7.IsVisible == true && txtVisionPro7.Text == "")) BadText++;
            if ((txtVisionPro7Et.IsVisible == true && txtVisionPro7Et.Text == null) || (txtVisionPro7Et.IsVisible == true && txtVisionPro7Et.Text == "")) BadText++;
            if ((txt8pro1.IsVisible == true && txt8pro1.Text == null) || (txt8pro1.IsVisible == true && txt8pro1.Text == "")) BadText++;
            if ((txt8pro2.IsVisible == true && txt8pro2.Text == null) || (txt8pro2.IsVisible == true && txt8pro2.Text == "")) BadText++;
            if ((txt8pro3.IsVisible == true && txt8pro3.Text == null) || (txt8pro3.IsVisible == true && txt8pro3.Text == "")) BadText++;
            if ((txt8pro4.IsVisible == true && txt8pro4.Text == null) || (txt8pro4.IsVisible == true && txt8pro4.Text == "")) BadText++;
            if ((txt8pro5.IsVisible == true && txt8pro5.Text == null) || (txt8pro5.IsVisible == true && txt8pro5.Text == "")) BadText++;
            if ((txt8pro6.IsVisible == true && txt8pro6.Text == null) || (txt8pro6.IsVisible == true && txt8pro6.Text == "")) BadText++;
            if ((txt8pro7.IsVisible == true && txt8pro7.Text == null) || (txt8pro7.IsVisible == true && txt8pro7.Text == "")) BadText++;
            if ((txt8pro8.IsVisible == true && txt8pro8.Text == null) || (txt8pro8.IsVisible == true && txt8pro8.Text == "")) BadText++;
            if ((txtVisionPro8.IsVisible == true && txtVisionPro8.Text == null) || (txtVisionPro8.IsVisible == true && txtVisionPro8.Text == "")) BadText++;
            if ((txtVisionPro8Et.IsVisible == true && txtVisionPro8Et.Text == null) || (txtVisionPro8Et.IsVisible == true && txtVisionPro8Et.Text == "")) BadText++;
            if ((txt9pro1.IsVisible == true && txt9pro1.Text == null) || (txt9pro1.IsVisible == true && txt9pro1.Text == "")) BadText++;
            if ((txt9pro2.IsVisible == true && txt9pro2.Text == null) || (txt9pro2.IsVisible == true && txt9pro2.Text == "")) BadText++;
            if ((txt9pro3.IsVisible == true && txt9pro3.Text == null) || (txt9pro3.IsVisible == true && txt9pro3.Text == "")) BadText++;
            if ((txt9pro4.IsVisible == true && txt9pro4.Text == null) || (txt9pro4.IsVisible == true && txt9pro4.Text == "")) BadText++;
            if ((txt9pro5.IsVisible == true && txt9pro5.Text == null) || (txt9pro5.IsVisible == true && txt9pro5.Text == "")) BadText++;
            if ((txt9pro6.IsVisible == true && txt9pro6.Text == null) || (txt9pro6.IsVisible == true && txt9pro6.Text == "")) BadText++;
            if ((txt9pro7.IsVisible == true && txt9pro7.Text == null) || (txt9pro7.IsVisible == true && txt9pro7.Text == "")) BadText++;
            if ((txt9pro8.IsVisible == true && txt9pro8.Text == null) || (txt9pro8.IsVisible == true && txt9pro8.Text == "")) BadText++;
            if ((txtVisionPro9.IsVisible == true && txtVisionPro9.Text == null) || (txtVisionPro9.IsVisible == true && txtVisionPro9.Text == "")) BadText++;
            if ((txtVisionPro9Et.IsVisible == true && txtVisionPro9Et.Text == null) || (txtVisionPro9Et.IsVisible == true && txtVisionPro9Et.Text == "")) BadText++;
            if ((txt10pro1.IsVisible == true && txt10pro1.Text == null) || (txt10pro1.IsVisible == true && txt10pro1.Text == "")) BadText++;
            if ((txt10pro2.IsVisible == true && txt10pro2.Text == null) || (txt10pro2.IsVisible == true && txt10pro2.Text == "")) BadText++;
            if ((txt10pro3.IsVisible == true && txt10pro3.Text == null) || (txt10pro3.IsVisible == true && txt10pro3.Text == "")) BadText++;
            if ((txt10pro4.IsVisible == true && txt10pro4.Text == null) || (txt10pro4.IsVisible == true && txt10pro4.Text == "")) BadText++;
            if ((txt10pro5.IsVisible == true && txt10pro5.Text == null) || (txt10pro5.IsVisible == true && txt10pro5.Text == "")) BadText++;
            if ((txt10pro6.IsVisible == true && txt10pro6.Text == null) || (txt10pro6.IsVisible == true && txt10pro6.Text == "")) BadText++;
            if ((txt10pro7.IsVisible == true && txt10pro7.Text == null) || (txt10pro7.IsVisible == true && txt10pro7.Text == "")) BadText++;
            if ((txt10pro8.IsVisible == true && txt10pro8.Text == null) || (txt10pro8.IsVisible == true && txt10pro8.Text == "")) BadText++;
            if ((txtVisionPro10.IsVisible == true && txtVisionPro10.Text == null) || (txtVisionPro10.IsVisible == true && txtVisionPro10.Text == "")) BadText++;
            // This is the last of the ten groups. Nothing loops over the boxes, so a box that is
            // not written out in a line here is never checked.
            if ((txtVisionPro10Et.IsVisible == true && txtVisionPro10Et.Text == null) || (txtVisionPro10Et.IsVisible == true && txtVisionPro10Et.Text == "")) BadText++;

            // Example: txtout3 is visible and empty, and txtVisionFav holds "7" while the bet is
            // QUINTE. That gives BadText 2, so the result is false. When every visible box is
            // filled and both fav ranks are 5 or less, the total stays 0 and the result is true.
            if (BadText > 0) return false;

            return true;
        }

        /// <summary>
        /// Counts the unfilled visible boxes in one zone and its rank boxes that are not a number
        /// within the limit for the current bet. pro1 to pro4, txtVision and txtVisionEt are
        /// dereferenced, so they must be non-null. Hidden boxes never count, whatever their text.
        /// </summary>
        private byte VerifBadZone(TextBox pro1, TextBox pro2, TextBox pro3, TextBox pro4, TextBox pro5, TextBox pro6, TextBox pro7, TextBox pro8, TextBox txtVision,
            TextBox txtVisionEt)
        {
            // Ten boxes are tested. Each can add one for being empty, and a non-empty rank box can
            // add one more through its range check, so the count stays far below the byte limit of
            // 255.
            byte nbBadText = 0;

            // pro1 to pro4 have no null guard, so every caller must pass real boxes in these
            // slots. The fav and toc calls both do.
            if ((pro1.IsVisible == true && pro1.Text == null) || (pro1.IsVisible == true && pro1.Text == "")) nbBadText++;
            if ((pro2.IsVisible == true && pro2.Text == null) || (pro2.IsVisible == true && pro2.Text == "")) nbBadText++;
            if ((pro3.IsVisible == true && pro3.Text == null) || (pro3.IsVisible == true && pro3.Text == "")) nbBadText++;
            if ((pro4.IsVisible == true && pro4.Text == null) || (pro4.IsVisible == true && pro4.Text == "")) nbBadText++;
            // pro5 to pro8 are optional. A null slot is skipped by the leading null test, which
            // lets the fav call pass four nulls and the toc call three.
            if (pro5 != null && ((pro5.IsVisible == true && pro5.Text == null) || (pro5.IsVisible == true && pro5.Text == ""))) nbBadText++;
            if (pro6 != null && ((pro6.IsVisible == true && pro6.Text == null) || (pro6.IsVisible == true && pro6.Text == ""))) nbBadText++;
            if (pro7 != null && ((pro7.IsVisible == true && pro7.Text == null) || (pro7.IsVisible == true && pro7.Text == ""))) nbBadText++;
            if (pro8 != null && ((pro8.IsVisible == true && pro8.Text == null) || (pro8.IsVisible == true && pro8.Text == ""))) nbBadText++;
            // The two rank boxes are first checked here for emptiness and then below for range. A
            // visible empty rank box counts once and skips the range check.
            if ((txtVision.IsVisible == true && txtVision.Text == null) || (txtVision.IsVisible == true && txtVision.Text == "")) nbBadText++;
            if ((txtVisionEt.IsVisible == true && txtVisionEt.Text == null) || (txtVisionEt.IsVisible == true && txtVisionEt.Text == "")) nbBadText++;

            // The empty text is skipped here because it was already counted above.
            byte rang;
            if (txtVision.IsVisible == true && txtVision.Text != "")
            {
                // The rank limit depends on the bet type: 3 for tiercé, 4 for
                // quarté, 5 for quinté, and 3 for any other bet. For example, under QUARTE "4"
                // passes and "5" counts as bad, and "0" always passes. Text that is not a number
                // from 0 to 255 counts as bad too.
                if (!byte.TryParse(txtVision.Text, out rang) || rang > (CourseManager.Pari == Jeu.TIERCE ? 3 : CourseManager.Pari == Jeu.QUARTE ? 4 : CourseManager.Pari == Jeu.QUINTE ? 5 : 3))
                {
                    // A parse failure and an out-of-range value each add one. Examples are "-1",
                    // "2.5", "300" and "x". byte.TryParse accepts spaces around the digits, so "
                    // 3" passes.
                    nbBadText++;
                }

            }

            if (txtVisionEt.IsVisible == true && txtVisionEt.Text != "")
            {
                // This uses the same parse and limit as the first rank box, applied on its own, so
                // each box can add one. Under QUINTE with texts "5" and "6", only "6" counts. rang
                // is only reused as an out target, and its value is not read afterward.
                if (!byte.TryParse(txtVisionEt.Text, out rang) || rang > (CourseManager.Pari == Jeu.TIERCE ? 3 : CourseManager.Pari == Jeu.QUARTE ? 4 : CourseManager.Pari == Jeu.QUINTE ? 5 : 3))
                {
                    nbBadText++;
                }

            }

            // The caller only sums this value, and nothing in it tells which box failed.
            return nbBadText;
        }

        /// <summary>
        /// Counts visible empty boxes among eight, using the same visible-and-(null-or-empty) rule
        /// as VerifBadZone, but with no rank boxes and no range check. All eight parameters are
        /// dereferenced without a null guard, so a group with fewer boxes cannot pass null here the
        /// way it can for VerifBadZone's last four slots.
        /// </summary>
        private byte VerifBadZoneNeg(TextBox pro1, TextBox pro2, TextBox pro3, TextBox pro4, TextBox pro5, TextBox pro6, TextBox pro7, TextBox pro8)
        {
            byte nbBadText = 0;

            if ((pro1.IsVisible == true && pro1.Text == null) || (pro1.IsVisible == true && pro1.Text == "")) nbBadText++;
            if ((pro2.IsVisible == true && pro2.Text == null) || (pro2.IsVisible == true && pro2.Text == "")) nbBadText++;
            if ((pro3.IsVisible == true && pro3.Text == null) || (pro3.IsVisible == true && pro3.Text == "")) nbBadText++;
            if ((pro4.IsVisible == true && pro4.Text == null) || (pro4.IsVisible == true && pro4.Text == "")) nbBadText++;
            if ((pro5.IsVisible == true && pro5.Text == null) || (pro5.IsVisible == true && pro5.Text == "")) nbBadText++;
            if ((pro6.IsVisible == true && pro6.Text == null) || (pro6.IsVisible == true && pro6.Text == "")) nbBadText++;
            if ((pro7.IsVisible == true && pro7.Text == null) || (pro7.IsVisible == true && pro7.Text == "")) nbBadText++;
            if ((pro8.IsVisible == true && pro8.Text == null) || (pro8.IsVisible == true && pro8.Text == "")) nbBadText++;
            // The result ranges from 0 to 8. Zero means every visible box in the group holds some
            // text, spaces included.
            return nbBadText;
        }

        /// <summary>
        /// Colors one entry box by whether CourseManager.IsInArrive reports its current text for
        /// the current bet. Both branches set a background and the same foreground. Calling it
        /// again after the text changes therefore turns a box that no longer matches back to white.
        /// </summary>
        private void coloriIfInArriv(TextBox p_Echeval)
        {
            // The box text is passed as typed, including empty text, and the matching itself is
            // done by CourseManager.IsInArrive. The bet comes from CourseManager.Pari at call
            // time, so the check follows whatever bet is current.
            if (CourseManager.IsInArrive(CourseManager.Pari, p_Echeval.Text))
            {
                // Fresh brushes are created on every call rather than shared. The foreground color
                // is the same in both branches, so only the background shows a match.
                p_Echeval.Background = new SolidColorBrush(Color.FromRgb(255, 189, 25));
                p_Echeval.Foreground = new SolidColorBrush(Color.FromRgb(139, 69, 19));
            }
            else
            {
                // Setting the background back to white explicitly undoes an earlier match
                // highlight when the same box is recolored.
                p_Echeval.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                p_Echeval.Foreground = new SolidColorBrush(Color.FromRgb(139, 69, 19));
            }
        }
    }
}
