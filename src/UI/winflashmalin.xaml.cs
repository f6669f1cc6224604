/*
 * Lets the user build a "flash" of up to eight runners for one race from a per-runner index array,
 * then counts the tiercé, quarté or quinté combinations that remain. The constructor ranks runners
 * by index: the four lowest become the favourites (favs) and the five highest become the long
 * shots (tocs). Marabout_Click draws a random flash from a chosen number of each group, plus the
 * middle pool minus the runners typed in the out boxes. Visualiser_Click passes the flash and the
 * must-finish runners typed in the tip boxes to the Combinaison facade and opens WinResultat.
 * Focus-loss handlers check each number box and paint it orange when its runner is in the arrival
 * given by CourseManager for the current bet. Changing the bet, the out slider or either count
 * list disables the tip boxes, and a new draw enables them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EVVOTIX.UI
{
    /// <summary>
    /// Logique d'interaction pour winflashmalin.xaml
    /// </summary>
    public partial class WinFlashMalin : Window
    {
        /// <summary>
        /// One index per runner, with runner n at position n - 1. RecupTFC reads the first
        /// m_partant entries, so a shorter array throws IndexOutOfRangeException in the
        /// constructor.
        /// </summary>
        double[] m_indices;
        /// <summary>
        /// Number of runners. It caps the runner numbers accepted in the flash and tip boxes and
        /// sets the middle-pool size of Marabout_Click as m_partant - 9.
        /// </summary>
        int m_partant;

        /// <summary>
        /// Runner numbers of the four lowest indices, in ascending index order. Marabout_Click
        /// draws from a copy, so these stay intact across draws. With fewer than four runners the
        /// trailing slots stay 0.
        /// </summary>
        byte[] favs = new byte[4];
        /// <summary>
        /// Runner numbers of the five highest indices, in descending index order. With five to
        /// eight runners, a runner can be both a favourite and a long shot.
        /// </summary>
        byte[] tocs = new byte[5];

        /// <summary>
        /// Runner number to index, filled once by RecupTFC. Dictionary.Add would throw on a second
        /// fill because the keys 1..m_partant already exist.
        /// </summary>
        Dictionary<byte, double> dictIndices = new Dictionary<byte, double>();

        /// <summary>
        /// Each of these lists is cleared and rebuilt from the visible text boxes just before it is
        /// read, so it mirrors the screen at that moment and not a running record.
        /// </summary>
        List<byte> listtuyo = new List<byte>();
        List<byte> listflash = new List<byte>();
        List<byte> listout = new List<byte>();
        /// <summary>
        /// Out-box runners captured by the last Marabout_Click. Visualiser_Click reuses its count,
        /// so it reflects the last draw even if the out boxes changed afterwards.
        /// </summary>
        List<byte> listout2 = new List<byte>();
        List<byte> listfavtoc = new List<byte>();

        /// <summary>
        /// Bet chosen in Jeu_Click. It is kept together with the static CourseManager.Pari, which
        /// the arrival colouring and the combination calls read.
        /// </summary>
        OUTSIDER.BusinessFacade.Combinaison.Jeu m_jeu;
        /// <summary>
        /// 0, 1 or 2 for tiercé, quarté or quinté. This is the minimum number of candidates that
        /// the compatibility checks in Marabout_Click and Visualiser_Click require.
        /// </summary>
        int m_jeuSlider;
        /// <summary>
        /// Arrival text with dashes removed, as shown in lblArrive.
        /// </summary>
        string m_arrive = "";

        string m_date;
        string m_lieu;

        public WinFlashMalin(double[] p_indices, int p_partant, string p_dateCourse, string p_lieu, string p_Nomcourse)
        {
            // Must run first: every named control used below is created by the XAML load.
            InitializeComponent();
            m_indices = p_indices;
            m_partant = p_partant;

            // Chooses between two packed background images from the shared BigService setting.
            if (BLL.CommonServices.BigService.GetFondCuir() == "BLACK")
            {
                ImageBrush fond = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/images/fondg.png", UriKind.RelativeOrAbsolute)));
                Background = fond;
            }
            else
            {
                ImageBrush fond = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/images/fondb.png", UriKind.RelativeOrAbsolute)));
                Background = fond;
            }

            // Runs before coloriOnce so that the favourite and long-shot boxes already hold runner
            // numbers when their arrival colour is decided.
            RecupTFC();
            // The arrival string loses its dashes, e.g. "3-7-12" is displayed and stored as
            // "3712".
            lblArrive.Content = OUTSIDER.BusinessFacade.Course.CourseManager.getArriveString().Replace("-", "");
            m_arrive = lblArrive.Content.ToString();
            lblNameCourse.Content = p_Nomcourse;
            m_date = p_dateCourse;
            m_lieu = p_lieu;
            lblDate.Content = m_date;
            lblLieu.Content = " - " + m_lieu;
            lblPartant.Content = m_partant.ToString() + " partants";
            // Initial colouring of every runner box against the arrival for whatever bet
            // CourseManager.Pari currently holds.
            coloriOnce();
        }

        /// <summary>
        /// Récup les meilleurs indices et complète les libellés favoris et tocard
        /// </summary>
        void RecupTFC()
        {
            //On remplie le dictionnaire tant qu'à mettre
            for (byte i = 1; i <= m_partant; i++)
            {
                // Keys run from 1 to m_partant, so runner numbers match positions in p_indices
                // shifted by one.
                dictIndices.Add(i, m_indices[i - 1]);
            }

            int cpt = 0;
            // OrderBy is stable, so equal indices keep the lower runner number first. With indices
            // 1:4.0, 2:2.5, 3:9.1, 4:2.5 and 5:6.0, the favourites are 2, 4, 1, 5.
            foreach (KeyValuePair<byte, double> cot in dictIndices.OrderBy(cot => cot.Value).Take(4))
            {
                favs[cpt] = cot.Key;
                cpt++;
            }

            cpt = 0;
            // With the same five runners, the long shots come out as 3, 5, 1, 2, 4. Ties again
            // keep runner order, and every runner appears because there are only five.
            foreach (KeyValuePair<byte, double> cot in dictIndices.OrderByDescending(cot => cot.Value).Take(5))
            {
                tocs[cpt] = cot.Key;
                cpt++;
            }
            // The fixed boxes always show four favourites and five long shots. A slot left at 0 by
            // a short field shows "0".
            favpro1.Text = favs[0].ToString();
            favpro2.Text = favs[1].ToString();
            favpro3.Text = favs[2].ToString();
            favpro4.Text = favs[3].ToString();

            tocpro1.Text = tocs[0].ToString();
            tocpro2.Text = tocs[1].ToString();
            tocpro3.Text = tocs[2].ToString();
            tocpro4.Text = tocs[3].ToString();
            tocpro5.Text = tocs[4].ToString();
        }


        private void fav_Unfocused(object sender, RoutedEventArgs e)
        {
            TextBox tbox = (TextBox)sender;

            // Any edit here first clears all eight flash boxes, so the user must draw a new flash
            // afterwards.
            ResetProposition();

            int nombre;
            // && binds tighter than ||, so the box is reset to "0" when it holds none of the
            // digits 0-4, does not parse as an int, or parses above 4. For example, "7" fails the
            // first test and "12" fails the last, while "3" is kept.
            if (tbox.Text != null && tbox.Text.IndexOfAny("01234".ToCharArray()) == -1 || !int.TryParse(tbox.Text, out nombre) || nombre > 4)
            {
                tbox.Text = "0";
                return;
            }
        }

        private void toc_Unfocused(object sender, RoutedEventArgs e)
        {
            TextBox tbox = (TextBox)sender;
            ResetProposition();

            int nombre;
            // Same rule as fav_Unfocused with an upper bound of 5: "6" and "15" become "0", while
            // "5" is kept.
            if (tbox.Text != null && tbox.Text.IndexOfAny("012345".ToCharArray()) == -1 || !int.TryParse(tbox.Text, out nombre) || nombre > 5)
            {
                tbox.Text = "0";
                return;
            }
        }


        /// <summary>
        /// Nettoie la proposition
        /// </summary>
        void ResetProposition()
        {
            // Only the text is cleared. The visibility and background of each flash box stay as
            // they were.
            txtfla1.Text = "";
            txtfla2.Text = "";
            txtfla3.Text = "";
            txtfla4.Text = "";
            txtfla5.Text = "";
            txtfla6.Text = "";
            txtfla7.Text = "";
            txtfla8.Text = "";
        }

        /// <summary>
        /// Each AfficheAlert method writes one message into lblError. Marabout_Click and
        /// Visualiser_Click blank that label first and stop at the first failed check.
        /// </summary>
        void AfficheAlertNoValid()
        {
            this.lblError.Content = "Lancer d'abord un Flash en cliquant sur les dés autant de fois que vous voulez !!!";
        }

        void AfficheAlertBadSaisie()
        {
            this.lblError.Content = "Précisez le nombre de favoris et tocards à inclure !";
        }

        void AfficheAlertOublieTuyo()
        {
            this.lblError.Content = "Vérifiez votre tuyau !";
        }

        void AfficheAlertOublieHS()
        {
            this.lblError.Content = "Vérifiez le module chevaux HS !";
        }

        private void AfficheAlertIncompatible()
        {
            this.lblError.Content = "Incompatibilité des données, revoir votre saisie !";
        }

        void AfficheAlertBadTuyau()
        {
            this.lblError.Content = "Le tuyau doit faire partie du Flash !";
        }

        /// <summary>
        /// Validates a tip box on focus loss. Each rejection marks the event handled and puts focus
        /// back, so the user cannot leave the box until it holds an accepted runner.
        /// </summary>
        private void tuyo_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tbox = (TextBox)sender;
            // An empty box is not accepted either: focus returns without any message.
            if (tbox.Text != null && tbox.Text.Trim() == "")
            {
                e.Handled = true;
                tbox.Focus();
                return;
            }
            //0.0.0

            if (tbox.Text != null && tbox.Text == "0")
            {
                // "0" is cleared, since runner numbers start at 1.
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }

            // Text with no digit at all, such as "a", is cleared without a message.
            if (tbox.Text != null && tbox.Text.IndexOfAny("0123456789".ToCharArray()) == -1)
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }
            byte tuyo;
            // The value must parse as a byte and already sit in one of the flash boxes.
            // isTuyoInFlash rebuilds listflash from the boxes as they are now, e.g. a tip of 9 is
            // refused when no flash box shows 9.
            if (tbox.Text != null && tbox.Text.Trim() != "" && (!byte.TryParse(tbox.Text, out tuyo) || !isTuyoInFlash(tuyo)))
            {
                AfficheAlertBadTuyau();
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }
            // Convert.ToInt32 cannot fail here because byte.TryParse just succeeded. Numbers above
            // the runner count are cleared without a message.
            if (tbox.Text != null && tbox.Text.Trim() != "" && Convert.ToInt32(tbox.Text) > m_partant)
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }
            // Colours the accepted box orange when its runner is in the arrival, light green
            // otherwise.
            coloriIfInArriv(tbox, 'T');
            Byte cpt = 0;

            // Rebuilds the tip list from the boxes the slider currently shows. Hidden boxes are
            // left out even if they still hold text.
            listtuyo.Clear();
            if (txtTuyo1.IsVisible && txtTuyo1.Text != null && txtTuyo1.Text.Trim() != "" && !txtTuyo1.Text.Contains("."))
            {
                listtuyo.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtTuyo1.Text, false));
            }
            if (txtTuyo2.IsVisible && txtTuyo2.Text != null && txtTuyo2.Text.Trim() != "" && !txtTuyo2.Text.Contains("."))
            {
                listtuyo.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtTuyo2.Text, false));
            }
            if (txtTuyo3.IsVisible && txtTuyo3.Text != null && txtTuyo3.Text.Trim() != "" && !txtTuyo3.Text.Contains("."))
            {
                listtuyo.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtTuyo3.Text, false));
            }
            if (txtTuyo4.IsVisible && txtTuyo4.Text != null && txtTuyo4.Text.Trim() != "" && !txtTuyo4.Text.Contains("."))
            {
                listtuyo.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtTuyo4.Text, false));
            }
            if (txtTuyo5.IsVisible && txtTuyo5.Text != null && txtTuyo5.Text.Trim() != "" && !txtTuyo5.Text.Contains("."))
            {
                listtuyo.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtTuyo5.Text, false));
            }

            // The count includes the box being left, so a second copy makes it 2. For example,
            // with 5 in box 1 and box 3, leaving box 3 clears it.
            if (listtuyo.Count > 1)
            {
                foreach (Byte cote in listtuyo.ToList())
                {
                    if (tbox.Text != "" && cote == Convert.ToByte(tbox.Text))
                    {
                        cpt++;
                    }
                }
                if (cpt > 1)
                {
                    tbox.Text = "";
                    e.Handled = true;
                    tbox.Focus();
                }
            }
        }

        /// <summary>
        /// Validates a flash box on focus loss and recompacts the flash after each rejection.
        /// </summary>
        private void flash_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tbox = (TextBox)sender;
            //Vide = pas d'erreur cela veut dire qu'on revient pour revoir le pronostic
            if (tbox.Text != null && tbox.Text.Trim() == "")
            {
                // An empty box is allowed, because the user may be revising the draw. RebuildFlash
                // then closes the gap.
                RebuildFlash();
                return;
            }
            //0.0.0

            if (tbox.Text != null && tbox.Text == "0")
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                RebuildFlash();
                return;
            }

            if (tbox.Text != null && tbox.Text.IndexOfAny("0123456789".ToCharArray()) == -1)
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                RebuildFlash();
                return;
            }

            byte numFlash;
            // Numbers that are not a byte, or that exceed the runner count, are cleared and the
            // flash is recompacted.
            if (tbox.Text != null && tbox.Text.Trim() != "" && (!byte.TryParse(tbox.Text, out numFlash) || numFlash > m_partant))
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                RebuildFlash();
                return;
            }
            coloriIfInArriv(tbox, 'F');
            Byte cpt = 0;
            // listflash is refreshed here so that the duplicate count below sees the box's new
            // value.
            RempliListFlash();
            if (listflash.Count > 1)
            {
                foreach (Byte cote in listflash.ToList())
                {
                    if (tbox.Text != "" && cote == Convert.ToByte(tbox.Text))
                    {
                        cpt++;
                    }
                }
                // A runner typed twice: the box just left is cleared. Unlike the tip boxes, the
                // flash is not recompacted here.
                if (cpt > 1)
                {
                    tbox.Text = "";
                    e.Handled = true;
                    tbox.Focus();
                }
            }
        }

        /// <summary>
        /// Recolours all eight flash boxes. When a visible one is empty, it rewrites them so that
        /// the remaining numbers sit in the first boxes with no gaps.
        /// </summary>
        void RebuildFlash()
        {
            coloriIfInArriv(txtfla1, 'F');
            coloriIfInArriv(txtfla2, 'F');
            coloriIfInArriv(txtfla3, 'F');
            coloriIfInArriv(txtfla4, 'F');
            coloriIfInArriv(txtfla5, 'F');
            coloriIfInArriv(txtfla6, 'F');
            coloriIfInArriv(txtfla7, 'F');
            coloriIfInArriv(txtfla8, 'F');

            // Hidden boxes do not count as gaps. Only a visible empty box triggers the rewrite.
            if ((txtfla1.IsVisible && txtfla1.Text != null && txtfla1.Text.Trim() == "") ||
              (txtfla2.IsVisible && txtfla2.Text != null && txtfla2.Text.Trim() == "") ||
              (txtfla3.IsVisible && txtfla3.Text != null && txtfla3.Text.Trim() == "") ||
              (txtfla4.IsVisible && txtfla4.Text != null && txtfla4.Text.Trim() == "") ||
              (txtfla5.IsVisible && txtfla5.Text != null && txtfla5.Text.Trim() == "") ||
              (txtfla6.IsVisible && txtfla6.Text != null && txtfla6.Text.Trim() == "") ||
              (txtfla7.IsVisible && txtfla7.Text != null && txtfla7.Text.Trim() == "") ||
              ((txtfla8.IsVisible && txtfla8.Text != null && txtfla8.Text.Trim() == "")))
            {
                //la liste flash est incomplete on la rebuild
                RempliListFlash();
                // Numbers are gathered from the boxes before this clears them. For example, 3, 8,
                // empty, 11 with the others hidden gives listflash 3, 8, 11, which is written back
                // into boxes 1 to 3.
                ResetProposition();
                // listflash usually holds fewer than eight numbers. Reading past its end throws
                // ArgumentOutOfRangeException, which ends the writes and leaves the later boxes
                // blank.
                try
                {
                    this.txtfla1.Text = listflash[0].ToString();
                    this.txtfla2.Text = listflash[1].ToString();
                    this.txtfla3.Text = listflash[2].ToString();
                    this.txtfla4.Text = listflash[3].ToString();
                    this.txtfla5.Text = listflash[4].ToString();
                    this.txtfla6.Text = listflash[5].ToString();
                    this.txtfla7.Text = listflash[6].ToString();
                    this.txtfla8.Text = listflash[7].ToString();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Gathers the runner numbers shown in the visible favourite and long-shot boxes, skipping
        /// empty text and any text containing a dot.
        /// </summary>
        void RempliListFavToc()
        {
            listfavtoc.Clear();
            if (favpro1.IsVisible && favpro1.Text != null && favpro1.Text.Trim() != "" && !favpro1.Text.Contains("."))
            {
                listfavtoc.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(favpro1.Text, false));
            }
            if (favpro2.IsVisible && favpro2.Text != null && favpro2.Text.Trim() != "" && !favpro2.Text.Contains("."))
            {
                listfavtoc.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(favpro2.Text, false));
            }
            if (favpro3.IsVisible && favpro3.Text != null && favpro3.Text.Trim() != "" && !favpro3.Text.Contains("."))
            {
                listfavtoc.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(favpro3.Text, false));
            }
            if (favpro4.IsVisible && favpro4.Text != null && favpro4.Text.Trim() != "" && !favpro4.Text.Contains("."))
            {
                listfavtoc.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(favpro4.Text, false));
            }
            if (tocpro1.IsVisible && tocpro1.Text != null && tocpro1.Text.Trim() != "" && !tocpro1.Text.Contains("."))
            {
                listfavtoc.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(tocpro1.Text, false));
            }
            if (tocpro2.IsVisible && tocpro2.Text != null && tocpro2.Text.Trim() != "" && !tocpro2.Text.Contains("."))
            {
                listfavtoc.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(tocpro2.Text, false));
            }
            if (tocpro3.IsVisible && tocpro3.Text != null && tocpro3.Text.Trim() != "" && !tocpro3.Text.Contains("."))
            {
                listfavtoc.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(tocpro3.Text, false));
            }
            if (tocpro4.IsVisible && tocpro4.Text != null && tocpro4.Text.Trim() != "" && !tocpro4.Text.Contains("."))
            {
                listfavtoc.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(tocpro4.Text, false));
            }
            if (tocpro5.IsVisible && tocpro5.Text != null && tocpro5.Text.Trim() != "" && !tocpro5.Text.Contains("."))
            {
                listfavtoc.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(tocpro5.Text, false));
            }

        }
        /// <summary>
        /// True when the runner appears among the displayed favourites or long shots. The list is
        /// rebuilt on each call, so edits to those boxes are picked up.
        /// </summary>
        private bool isHSInFavToc(byte p_HS)
        {
            bool ret = false;
            RempliListFavToc();
            foreach (byte _p in listfavtoc)
            {
                if (p_HS == _p)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Gathers the runner numbers in the visible flash boxes in box order, skipping empty text
        /// and text containing a dot.
        /// </summary>
        void RempliListFlash()
        {
            listflash.Clear();
            if (txtfla1.IsVisible && txtfla1.Text != null && txtfla1.Text.Trim() != "" && !txtfla1.Text.Contains("."))
            {
                listflash.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtfla1.Text, false));
            }
            if (txtfla2.IsVisible && txtfla2.Text != null && txtfla2.Text.Trim() != "" && !txtfla2.Text.Contains("."))
            {
                listflash.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtfla2.Text, false));
            }
            if (txtfla3.IsVisible && txtfla3.Text != null && txtfla3.Text.Trim() != "" && !txtfla3.Text.Contains("."))
            {
                listflash.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtfla3.Text, false));
            }
            if (txtfla4.IsVisible && txtfla4.Text != null && txtfla4.Text.Trim() != "" && !txtfla4.Text.Contains("."))
            {
                listflash.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtfla4.Text, false));
            }
            if (txtfla5.IsVisible && txtfla5.Text != null && txtfla5.Text.Trim() != "" && !txtfla5.Text.Contains("."))
            {
                listflash.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtfla5.Text, false));
            }
            if (txtfla6.IsVisible && txtfla6.Text != null && txtfla6.Text.Trim() != "" && !txtfla6.Text.Contains("."))
            {
                listflash.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtfla6.Text, false));
            }
            if (txtfla7.IsVisible && txtfla7.Text != null && txtfla7.Text.Trim() != "" && !txtfla7.Text.Contains("."))
            {
                listflash.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtfla7.Text, false));
            }
            if (txtfla8.IsVisible && txtfla8.Text != null && txtfla8.Text.Trim() != "" && !txtfla8.Text.Contains("."))
            {
                listflash.Add(Pelvonia.BLL.Validator.Validationor.ConvertIfByte(txtfla8.Text, false));
            }
        }
        /// <summary>
        /// True when the runner appears in the flash as it is currently displayed.
        /// </summary>
        private bool isTuyoInFlash(byte p_tuyo)
        {
            bool ret = false;
            RempliListFlash();
            foreach (byte _p in listflash)
            {
                if (p_tuyo == _p)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }


        /// <summary>
        /// Shows as many tip boxes as the slider value and sets the reminder label for singular or
        /// plural.
        /// </summary>
        private void TSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double increment = 1.0;
            // Snaps the thumb to a whole value. The box count below follows the snapped value: for
            // example, 2.0 shows the first two tip boxes.
            double newStep = Math.Round((e.NewValue / increment));

            // When the raw value is fractional, assigning the snapped value raises this handler
            // again with a whole number. That nested call is when the exact comparisons below with
            // 0 and 1 match.
            TSlider.Value = (newStep * increment);

            // Extra boxes are Hidden, not Collapsed, so the layout keeps their space. Any text
            // left in a hidden box is ignored by every list that tests IsVisible.
            txtTuyo1.Visibility = newStep >= 1 ? Visibility.Visible : Visibility.Hidden;
            txtTuyo2.Visibility = newStep >= 2 ? Visibility.Visible : Visibility.Hidden;
            txtTuyo3.Visibility = newStep >= 3 ? Visibility.Visible : Visibility.Hidden;
            txtTuyo4.Visibility = newStep >= 4 ? Visibility.Visible : Visibility.Hidden;
            txtTuyo5.Visibility = newStep >= 5 ? Visibility.Visible : Visibility.Hidden;

            // Values above 1 give the plural label, 1 gives the singular, and 0 hides it.
            if (e.NewValue > 1)
            {
                this.lblTuyau.Visibility = Visibility.Visible;
                this.lblTuyau.Content = "Ces chevaux devront être à l'arrivée !";
            }
            if (e.NewValue == 1)
            {
                this.lblTuyau.Visibility = Visibility.Visible;
                this.lblTuyau.Content = "Ce cheval devra être à l'arrivée !";
            }
            if (e.NewValue == 0)
                this.lblTuyau.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// Shows as many out boxes as the snapped slider value, using the same re-entrant snapping
        /// as TSlider_ValueChanged.
        /// </summary>
        private void outSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double increment = 1.0;
            double newStep = Math.Round((e.NewValue / increment));

            outSlider.Value = (newStep * increment);
            txtout1.Visibility = newStep >= 1 ? Visibility.Visible : Visibility.Hidden;
            txtout2.Visibility = newStep >= 2 ? Visibility.Visible : Visibility.Hidden;
            txtout3.Visibility = newStep >= 3 ? Visibility.Visible : Visibility.Hidden;
            txtout4.Visibility = newStep >= 4 ? Visibility.Visible : Visibility.Hidden;
            txtout5.Visibility = newStep >= 5 ? Visibility.Visible : Visibility.Hidden;
            // The number of out boxes changes the middle pool, so the tip boxes lock until the
            // next draw.
            blocageTuyau();
        }

        /// <summary>
        /// Validates an out box on focus loss. The steps are the same as in out_LostKeyboardFocus,
        /// except that an empty box here also takes the focus back.
        /// </summary>
        private void out_Unfocused(object sender, RoutedEventArgs e)
        {
            TextBox tbox = (TextBox)sender;
            if (tbox.Text != null && tbox.Text.Trim() == "")
            {
                e.Handled = true;
                tbox.Focus();
                return;
            }
            //0.0.0

            if (tbox.Text != null && tbox.Text == "0")
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }

            if (tbox.Text != null && tbox.Text.IndexOfAny("0123456789".ToCharArray()) == -1)
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }
            int numHS;
            // The upper bound is Race.Par from the course facade, not m_partant.
            if (tbox.Text != null && tbox.Text.Trim() != "" && (!int.TryParse(tbox.Text, out numHS) || numHS > OUTSIDER.BusinessFacade.Course.Race.Par))
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }

            // A runner that is already a favourite or long shot cannot be put out. For example, if
            // favourite 4 is typed here, the box is cleared and refocused.
            if (tbox.Text != null && tbox.Text.Trim() != "" && isHSInFavToc(Convert.ToByte(tbox.Text)))
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }
            coloriIfInArriv(tbox, 'T');
            Byte cpt = 0;

            listout.Clear();
            if (txtout1.IsVisible && txtout1.Text != null && txtout1.Text.Trim() != "" && !txtout1.Text.Contains("."))
            {
                // Convert.ToByte throws on text that is not a byte. Each value reaching this list
                // passed the checks above when its own box lost focus.
                listout.Add(Convert.ToByte(txtout1.Text));
            }
            if (txtout2.IsVisible && txtout2.Text != null && txtout2.Text.Trim() != "" && !txtout2.Text.Contains("."))
            {
                listout.Add(Convert.ToByte(txtout2.Text));
            }
            if (txtout3.IsVisible && txtout3.Text != null && txtout3.Text.Trim() != "" && !txtout3.Text.Contains("."))
            {
                listout.Add(Convert.ToByte(txtout3.Text));
            }
            if (txtout4.IsVisible && txtout4.Text != null && txtout4.Text.Trim() != "" && !txtout4.Text.Contains("."))
            {
                listout.Add(Convert.ToByte(txtout4.Text));
            }
            if (txtout5.IsVisible && txtout5.Text != null && txtout5.Text.Trim() != "" && !txtout5.Text.Contains("."))
            {
                listout.Add(Convert.ToByte(txtout5.Text));
            }

            // Duplicate rule as for the tip boxes: a second occurrence of the same runner clears
            // the box just left.
            if (listout.Count > 1)
            {
                foreach (Byte cote in listout.ToList())
                {
                    if (tbox.Text != "" && cote == Convert.ToByte(tbox.Text))
                    {
                        cpt++;
                    }
                }
                if (cpt > 1)
                {
                    tbox.Text = "";
                    e.Handled = true;
                    tbox.Focus();
                }
            }
        }

        /// <summary>
        /// On teste si le cheval de la textbox de paramètre se trouve dans la colonnne arrivée
        /// si oui on change la couleur de fond 
        /// </summary>
        /// <param name="p_Echeval">textbox cheval</param>
        private void coloriIfInArriv(TextBox p_Echeval, char p_ori)
        {
            // The arrival test is made for the current CourseManager.Pari. Changing the bet can
            // therefore change which boxes turn orange, which is why Jeu_Click recolours
            // everything.
            if (OUTSIDER.BusinessFacade.Course.CourseManager.IsInArrive(OUTSIDER.BusinessFacade.Course.CourseManager.Pari, p_Echeval.Text))
            {
                p_Echeval.Background = new SolidColorBrush(Color.FromRgb(255, 189, 25));
                return;
            }
            // 'F' gives the darker green used for the favourite, long-shot and flash boxes, and
            // 'T' the pale green used for the tip and out boxes. Any other code leaves the
            // background unchanged.
            if (p_ori == 'F')
            {
                p_Echeval.Background = EVVOTIX.BLL.CommonServices.BigService.BrushFromHex("#9ed670");
                return;
            }
            if (p_ori == 'T')
            {
                p_Echeval.Background = EVVOTIX.BLL.CommonServices.BigService.BrushFromHex("#e1f7d5");
                return;
            }
        }

        /// <summary>
        /// Recolours the favourite, long-shot, flash and out boxes for the current bet. The tip
        /// boxes are recoloured separately, where they change.
        /// </summary>
        private void coloriOnce()
        {
            //FAVORIS ET TOCARDS
            coloriIfInArriv(favpro1, 'F');
            coloriIfInArriv(favpro2, 'F');
            coloriIfInArriv(favpro3, 'F');
            coloriIfInArriv(favpro4, 'F');

            coloriIfInArriv(tocpro1, 'F');
            coloriIfInArriv(tocpro2, 'F');
            coloriIfInArriv(tocpro3, 'F');
            coloriIfInArriv(tocpro4, 'F');
            coloriIfInArriv(tocpro5, 'F');

            //FLASH COTE INVESTISSEMENT
            coloriIfInArriv(txtfla1, 'F');
            coloriIfInArriv(txtfla2, 'F');
            coloriIfInArriv(txtfla3, 'F');
            coloriIfInArriv(txtfla4, 'F');
            coloriIfInArriv(txtfla5, 'F');
            coloriIfInArriv(txtfla6, 'F');
            coloriIfInArriv(txtfla7, 'F');
            coloriIfInArriv(txtfla8, 'F');

            //OUTSIDER FOCUS TOTAL (HS)
            coloriIfInArriv(txtout1, 'T');
            coloriIfInArriv(txtout2, 'T');
            coloriIfInArriv(txtout3, 'T');
            coloriIfInArriv(txtout4, 'T');
            coloriIfInArriv(txtout5, 'T');
        }

        /// <summary>
        /// Selects the bet from the radio button Tag. "T", "Q" and "K" set tiercé, quarté and
        /// quinté. Any other tag leaves m_jeu and Pari unchanged but still runs the refresh below.
        /// </summary>
        private void Jeu_Click(object sender, RoutedEventArgs e)
        {
            string strpari = ((RadioButton)sender).Tag.ToString();
            if (strpari == "T")
            {
                m_jeu = OUTSIDER.BusinessFacade.Combinaison.Jeu.TIERCE;
                // 0, 1, 2 for T, Q, K. This is the candidate minimum used by the compatibility
                // checks.
                m_jeuSlider = 0;
                OUTSIDER.BusinessFacade.Course.CourseManager.Pari = OUTSIDER.BusinessFacade.Combinaison.Jeu.TIERCE;
            }
            if (strpari == "Q")
            {
                m_jeu = OUTSIDER.BusinessFacade.Combinaison.Jeu.QUARTE;
                m_jeuSlider = 1;
                OUTSIDER.BusinessFacade.Course.CourseManager.Pari = OUTSIDER.BusinessFacade.Combinaison.Jeu.QUARTE;
            }
            if (strpari == "K")
            {
                m_jeu = OUTSIDER.BusinessFacade.Combinaison.Jeu.QUINTE;
                m_jeuSlider = 2;
                OUTSIDER.BusinessFacade.Course.CourseManager.Pari = OUTSIDER.BusinessFacade.Combinaison.Jeu.QUINTE;
            }

            // At most 3, 4 or 5 tip boxes, matching the number of places in the bet.
            TSlider.Maximum = OUTSIDER.BusinessFacade.Course.CourseManager.Pari == OUTSIDER.BusinessFacade.Combinaison.Jeu.TIERCE ? 3 : OUTSIDER.BusinessFacade.Course.CourseManager.Pari == OUTSIDER.BusinessFacade.Combinaison.Jeu.QUARTE ? 4 : 5;
            // The arrival colouring depends on Pari, so every box is repainted after the change.
            coloriOnce();
            BLL.CommonServices.BigService.SetTypeImageJeu(this.imgTypeJeu);
            // Tip boxes lock until a new draw, since the flash they must belong to may no longer
            // suit the bet.
            blocageTuyau();
        }

        /// <summary>
        /// Generation d'une proposition
        /// -Met à jour le TSlider
        /// -Met à jour le OutSlider
        /// L'utlisateur peut ensuite préciser sa saisie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Marabout_Click(object sender, MouseButtonEventArgs e)
        {
            // Sending Tab moves the focus away, so the current box's focus-loss validation runs
            // before the form is read.
            BLL.CommonServices.SendKeys.Send(Key.Tab);
            this.lblError.Content = "";
            // Size of the flash, and so the most runners one draw can place.
            int tes1partant = 8;

            int erreurDetectee = 0;
            // Both count lists must have a selection, because their contents are converted to the
            // numbers of favourites and long shots to draw.
            if (((ComboBoxItem)lstVisionFav.SelectedItem) == null || ((ComboBoxItem)lstVisionToc.SelectedItem) == null)
                erreurDetectee++;
            if (erreurDetectee > 0)
            {
                AfficheAlertBadSaisie();
                return;
            }

            erreurDetectee = 0;
            // && binds tighter than ||, so each test means "visible and null or empty". Hidden out
            // boxes never count as errors.
            if (txtout1.IsVisible && txtout1.Text == null || (txtout1.IsVisible && txtout1.Text == ""))
                erreurDetectee++;
            if (txtout2.IsVisible && txtout2.Text == null || (txtout2.IsVisible && txtout2.Text == ""))
                erreurDetectee++;
            if (txtout3.IsVisible && txtout3.Text == null || (txtout3.IsVisible && txtout3.Text == ""))
                erreurDetectee++;
            if (txtout4.IsVisible && txtout4.Text == null || (txtout4.IsVisible && txtout4.Text == ""))
                erreurDetectee++;
            if (txtout5.IsVisible && txtout5.Text == null || (txtout5.IsVisible && txtout5.Text == ""))
                erreurDetectee++;

            if (erreurDetectee > 0)
            {
                AfficheAlertOublieHS();
                return;
            }

            // Draws work on copies, so zeroing taken runners does not damage favs and tocs.
            Byte[] finalFavs = new Byte[4];
            Byte[] finalTocs = new Byte[5];
            Byte[] flash = new Byte[tes1partant];
            Byte indexFlash = 0;

            finalFavs[0] = favs[0];
            finalFavs[1] = favs[1];
            finalFavs[2] = favs[2];
            finalFavs[3] = favs[3];

            finalTocs[0] = tocs[0];
            finalTocs[1] = tocs[1];
            finalTocs[2] = tocs[2];
            finalTocs[3] = tocs[3];
            finalTocs[4] = tocs[4];

            var random = new Random();

            // Starting slot. When it points at a runner already taken, the inner loop redraws
            // until it hits one not yet taken.
            int index = random.Next(0, 4);

            #region 1er lot
            //On rempli d'abord avec les favoris
            if (Convert.ToByte(((ComboBoxItem)this.lstVisionFav.SelectedItem).Content) != 0)
            {
                for (int i = 1; i <= Convert.ToByte(((ComboBoxItem)this.lstVisionFav.SelectedItem).Content); i++)
                {

                    // A zero marks a runner already placed. Asking for k favourites yields k
                    // distinct ones, e.g. asking for 2 might give favs[3] then favs[0].
                    while (finalFavs[index] == 0)
                    {
                        index = random.Next(0, 4);
                    }

                    // Stops once all eight flash slots are filled.
                    if (indexFlash >= tes1partant)
                        break;
                    flash[indexFlash] = finalFavs[index];
                    // Zeroing the slot prevents the same favourite from being drawn twice.
                    finalFavs[index] = 0; //Pour pas retomber dessus
                    indexFlash++; // On incremente
                }
            }
            //Fin lot
            #endregion

            random = new Random();
            index = random.Next(0, 5);

            #region 2eme lot
            //On rempli ensuite avec les tocards
            if (Convert.ToByte(((ComboBoxItem)this.lstVisionToc.SelectedItem).Content) != 0)
            {
                // Same drawing scheme over the five long shots, appended after the favourites in
                // the flash.
                for (int i = 1; i <= Convert.ToByte(((ComboBoxItem)this.lstVisionToc.SelectedItem).Content); i++)
                {

                    while (finalTocs[index] == 0)
                    {
                        index = random.Next(0, 5);
                    }

                    if (indexFlash >= tes1partant)
                        break;
                    flash[indexFlash] = finalTocs[index];
                    finalTocs[index] = 0; //Pour pas retomber dessus
                    indexFlash++; // On incremente
                }
            }
            //fin lot
            #endregion

            listout2.Clear();
            //Construction list HS
            if (txtout1.IsVisible)
            {
                // Every visible out box is included. The emptiness check above guarantees that
                // each of them has text.
                listout2.Add(Convert.ToByte(txtout1.Text));
            }
            if (txtout2.IsVisible)
            {
                listout2.Add(Convert.ToByte(txtout2.Text));
            }
            if (txtout3.IsVisible)
            {
                listout2.Add(Convert.ToByte(txtout3.Text));
            }
            if (txtout4.IsVisible)
            {
                listout2.Add(Convert.ToByte(txtout4.Text));
            }
            if (txtout5.IsVisible)
            {
                listout2.Add(Convert.ToByte(txtout5.Text));
            }

            #region lot 3
            //On rempli ensuite avec le reste en commençant par le meilleur indice

            Byte[] partit = new Byte[Math.Max(0, m_partant - 9)];
            // Number of middle runners written into partit.
            int nb = 0;
            // Middle pool: after skipping the four favourites, only m_partant - 9 horses are
            // taken, so the five long shots are left out as well. For example, 16 runners give 7
            // middle horses. Nine runners or fewer leave it empty.
            foreach (KeyValuePair<byte, double> cot in dictIndices.OrderBy(cot => cot.Value).Skip(4).Take(m_partant - 9))
            {
                partit[nb] = cot.Key;
                nb++;
            }

            // Middle pool minus the excluded horses. For example, 16 runners and 2 excluded give
            // 16 - (9 + 2) = 5 horses, and never fewer than none.
            Byte[] partat = new Byte[Math.Max(0, m_partant - (9 + listout2.Count))];

            Byte cptpar = 0;
            // Keeps pool order and skips excluded horses. It stops once partat is full, before
            // the first horse when it is empty, so an excluded horse found later costs nothing.
            for (int i = 0; i < m_partant - 9; i++)
            {
                if (cptpar >= m_partant - (9 + listout2.Count))
                    break;
                if (!listout2.Contains(partit[i]))
                {
                    partat[cptpar] = partit[i];
                    cptpar++;
                }
            }
            #endregion

            //controle de la saisie

            int pari = m_jeu == OUTSIDER.BusinessFacade.Combinaison.Jeu.TIERCE ? 3 : (m_jeu == OUTSIDER.BusinessFacade.Combinaison.Jeu.QUARTE ? 4 : 5);

            // Fails when favourites + long shots + usable middle runners fall below m_jeuSlider.
            // For example, a quinté (2) with 1 favourite, 0 long shots, 10 runners and 1 out gives
            // 1 + 0 + 0 = 1 < 2. The term is negative below nine runners. The check fails before
            // any box is written.
            if (Convert.ToByte(((ComboBoxItem)this.lstVisionFav.SelectedItem).Content) + Convert.ToByte(((ComboBoxItem)this.lstVisionToc.SelectedItem).Content) + (m_partant - (9 + listout2.Count)) < m_jeuSlider
               || tes1partant < pari)
            {
                AfficheAlertIncompatible();
                return;
            }

            random = new Random();
            // Random.Next(0, 0) returns 0, so an empty pool does no harm here: the loop below does
            // not run when the pool is empty.
            index = random.Next(0, partat.Length);
            #region lot 4
            // The loop allows exactly as many passes as there are usable middle runners. For
            // example, with 5 slots already filled and 5 usable runners it would fill slots 5 to
            // 9, but it stops after slot 7.
            int dernierIndex = indexFlash - 1;
            while (indexFlash <= dernierIndex + (m_partant - (9 + listout2.Count)))
            {
                // Zero marks a runner already used. The redraw range equals partat.Length, so the
                // pick stays within the array.
                while (partat[index] == 0)
                {
                    index = random.Next(0, (m_partant - (9 + listout2.Count)));
                }

                if (indexFlash >= tes1partant)
                    break;
                flash[indexFlash] = partat[index];
                indexFlash++;
                // Zeroing the entry keeps the same middle runner from being drawn twice.
                partat[index] = 0; //Pour pas retomber dessus
            }
            #endregion
            //fin lot

            txtfla1.Text = flash[0].ToString();
            // The first two boxes always take the drawn value, even 0. From the third box on, an
            // unfilled slot (0) becomes empty text.
            txtfla2.Text = flash[1].ToString();
            txtfla3.Text = flash[2].ToString() != "0" ? flash[2].ToString() : "";
            txtfla4.Text = flash[3].ToString() != "0" ? flash[3].ToString() : "";
            txtfla5.Text = flash[4].ToString() != "0" ? flash[4].ToString() : "";
            txtfla6.Text = flash[5].ToString() != "0" ? flash[5].ToString() : "";
            txtfla7.Text = flash[6].ToString() != "0" ? flash[6].ToString() : "";
            txtfla8.Text = flash[7].ToString() != "0" ? flash[7].ToString() : "";


            // A box is shown only when it has text. Boxes 1 and 2 therefore always show, and the
            // others follow the number of runners drawn.
            txtfla1.Visibility = txtfla1.Text != "" ? Visibility.Visible : Visibility.Hidden;
            txtfla2.Visibility = txtfla2.Text != "" ? Visibility.Visible : Visibility.Hidden;
            txtfla3.Visibility = txtfla3.Text != "" ? Visibility.Visible : Visibility.Hidden;
            txtfla4.Visibility = txtfla4.Text != "" ? Visibility.Visible : Visibility.Hidden;
            txtfla5.Visibility = txtfla5.Text != "" ? Visibility.Visible : Visibility.Hidden;
            txtfla6.Visibility = txtfla6.Text != "" ? Visibility.Visible : Visibility.Hidden;
            txtfla7.Visibility = txtfla7.Text != "" ? Visibility.Visible : Visibility.Hidden;
            txtfla8.Visibility = txtfla8.Text != "" ? Visibility.Visible : Visibility.Hidden;

            // Repaints the new flash, together with the other boxes, against the arrival.
            coloriOnce();

            //Déverrouillage des tuyaux
            txtTuyo1.IsEnabled = true;
            txtTuyo2.IsEnabled = true;
            txtTuyo3.IsEnabled = true;
            txtTuyo4.IsEnabled = true;
            txtTuyo5.IsEnabled = true;
            // The tip boxes are cleared with the new draw, since tips must come from the current
            // flash. Each one is repainted to its pale green, or orange if it is in the arrival.
            txtTuyo1.Text = "";
            coloriIfInArriv(txtTuyo1, 'T');
            txtTuyo2.Text = "";
            coloriIfInArriv(txtTuyo2, 'T');
            txtTuyo3.Text = "";
            coloriIfInArriv(txtTuyo3, 'T');
            txtTuyo4.Text = "";
            coloriIfInArriv(txtTuyo4, 'T');
            txtTuyo5.Text = "";
            coloriIfInArriv(txtTuyo5, 'T');
        }

        /// <summary>
        /// Fonction de blocage du tuyau en fonction de TSlider et OutSlider
        /// </summary>
        void blocageTuyau()
        {
            // Disables all five tip boxes without touching their text or visibility.
            // Marabout_Click is where they are enabled again.
            txtTuyo1.IsEnabled = false;
            txtTuyo2.IsEnabled = false;
            txtTuyo3.IsEnabled = false;
            txtTuyo4.IsEnabled = false;
            txtTuyo5.IsEnabled = false;
        }

        /// <summary>
        /// Contrôle de la saisie
        /// Création liste arrivée
        /// Emission du visuel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Visualiser_Click(object sender, MouseButtonEventArgs e)
        {
            // Moves the focus first, so the last edited box is validated before the checks below.
            BLL.CommonServices.SendKeys.Send(Key.Tab);
            this.lblError.Content = "";

            // An empty first flash box means no draw has been made yet.
            if (this.txtfla1.Text == null || this.txtfla1.Text == "")
            {
                AfficheAlertNoValid();
                return;
            }
            int erreurDetectee = 0;

            if (((ComboBoxItem)lstVisionFav.SelectedItem) == null || ((ComboBoxItem)lstVisionToc.SelectedItem) == null)
                erreurDetectee++;
            if (erreurDetectee > 0)
            {
                AfficheAlertBadSaisie();
                return;
            }

            erreurDetectee = 0;
            if (txtout1.IsVisible && txtout1.Text == null || (txtout1.IsVisible && txtout1.Text == ""))
                erreurDetectee++;
            if (txtout2.IsVisible && txtout2.Text == null || (txtout2.IsVisible && txtout2.Text == ""))
                erreurDetectee++;
            if (txtout3.IsVisible && txtout3.Text == null || (txtout3.IsVisible && txtout3.Text == ""))
                erreurDetectee++;
            if (txtout4.IsVisible && txtout4.Text == null || (txtout4.IsVisible && txtout4.Text == ""))
                erreurDetectee++;
            if (txtout5.IsVisible && txtout5.Text == null || (txtout5.IsVisible && txtout5.Text == ""))
                erreurDetectee++;

            if (erreurDetectee > 0)
            {
                AfficheAlertOublieHS();
                return;
            }

            // The compatibility check below mirrors the one in Marabout_Click, but listout2.Count
            // comes from the last draw rather than from the out boxes now on screen.
            int pari = m_jeu == OUTSIDER.BusinessFacade.Combinaison.Jeu.TIERCE ? 3 : (m_jeu == OUTSIDER.BusinessFacade.Combinaison.Jeu.QUARTE ? 4 : 5);

            //Vérif saisie de la proposition

            if (Convert.ToByte(((ComboBoxItem)this.lstVisionFav.SelectedItem).Content) + Convert.ToByte(((ComboBoxItem)this.lstVisionToc.SelectedItem).Content) + (m_partant - (9 + listout2.Count)) < m_jeuSlider
                || 8 < pari)
            {
                AfficheAlertIncompatible();
                return;
            }

            erreurDetectee = 0;
            // Each visible tip box must be filled. The number of visible boxes follows TSlider.
            if (txtTuyo1.IsVisible && txtTuyo1.Text == null || (txtTuyo1.IsVisible && txtTuyo1.Text == ""))
                erreurDetectee++;
            if (txtTuyo2.IsVisible && txtTuyo2.Text == null || (txtTuyo2.IsVisible && txtTuyo2.Text == ""))
                erreurDetectee++;
            if (txtTuyo3.IsVisible && txtTuyo3.Text == null || (txtTuyo3.IsVisible && txtTuyo3.Text == ""))
                erreurDetectee++;
            if (txtTuyo4.IsVisible && txtTuyo4.Text == null || (txtTuyo4.IsVisible && txtTuyo4.Text == ""))
                erreurDetectee++;
            if (txtTuyo5.IsVisible && txtTuyo5.Text == null || (txtTuyo5.IsVisible && txtTuyo5.Text == ""))
                erreurDetectee++;

            if (erreurDetectee > 0)
            {
                AfficheAlertOublieTuyo();
                return;
            }

            //Envoi course et proposition

            Byte[] prop = new Byte[12];
            // Slots 0 to 7 carry the flash runner numbers in box order. Empty or hidden boxes give
            // 0.
            prop[0] = txtfla1.Text != null && txtfla1.Text != "" && txtfla1.IsVisible ? Convert.ToByte(txtfla1.Text) : Convert.ToByte(0);
            prop[1] = txtfla2.Text != null && txtfla2.Text != "" && txtfla2.IsVisible ? Convert.ToByte(txtfla2.Text) : Convert.ToByte(0);
            prop[2] = txtfla3.Text != null && txtfla3.Text != "" && txtfla3.IsVisible ? Convert.ToByte(txtfla3.Text) : Convert.ToByte(0);
            prop[3] = txtfla4.Text != null && txtfla4.Text != "" && txtfla4.IsVisible ? Convert.ToByte(txtfla4.Text) : Convert.ToByte(0);
            prop[4] = txtfla5.Text != null && txtfla5.Text != "" && txtfla5.IsVisible ? Convert.ToByte(txtfla5.Text) : Convert.ToByte(0);
            prop[5] = txtfla6.Text != null && txtfla6.Text != "" && txtfla6.IsVisible ? Convert.ToByte(txtfla6.Text) : Convert.ToByte(0);
            prop[6] = txtfla7.Text != null && txtfla7.Text != "" && txtfla7.IsVisible ? Convert.ToByte(txtfla7.Text) : Convert.ToByte(0);
            prop[7] = txtfla8.Text != null && txtfla8.Text != "" && txtfla8.IsVisible ? Convert.ToByte(txtfla8.Text) : Convert.ToByte(0);
            // Slots 8 to 11 take fixed values, except slot 9, which holds the number of places in
            // the bet (3, 4 or 5).
            prop[8] = 2;
            prop[9] = (byte)(OUTSIDER.BusinessFacade.Course.CourseManager.Pari == OUTSIDER.BusinessFacade.Combinaison.Jeu.TIERCE ? 3 : (OUTSIDER.BusinessFacade.Course.CourseManager.Pari == OUTSIDER.BusinessFacade.Combinaison.Jeu.QUARTE ? 4 : 5));
            prop[10] = 0;
            prop[11] = 1;
            // Every facade call here is passed the same CourseManager.Pari. The combination set is
            // created for that bet and the runner count, then filtered by the flash, then by each
            // visible tip, and only then read back.
            OUTSIDER.BusinessFacade.Combinaison.Combinaison.Combi.CreerCombinaison(OUTSIDER.BusinessFacade.Course.CourseManager.Pari, Convert.ToByte(m_partant));

            // Filters the combinations against the prop array built above.
            OUTSIDER.BusinessFacade.Combinaison.Combinaison.EliminateurPronostic(OUTSIDER.BusinessFacade.Course.CourseManager.Pari, prop, 0);

            // One filter call per visible tip box. Each text was accepted by
            // tuyo_LostKeyboardFocus, and the emptiness check above rules out blank boxes.
            if (txtTuyo1.IsVisible)
            {
                OUTSIDER.BusinessFacade.Combinaison.Combinaison.EliminateurTuyo(OUTSIDER.BusinessFacade.Course.CourseManager.Pari, Convert.ToByte(txtTuyo1.Text));
            }
            if (txtTuyo2.IsVisible)
            {
                OUTSIDER.BusinessFacade.Combinaison.Combinaison.EliminateurTuyo(OUTSIDER.BusinessFacade.Course.CourseManager.Pari, Convert.ToByte(txtTuyo2.Text));
            }
            if (txtTuyo3.IsVisible)
            {
                OUTSIDER.BusinessFacade.Combinaison.Combinaison.EliminateurTuyo(OUTSIDER.BusinessFacade.Course.CourseManager.Pari, Convert.ToByte(txtTuyo3.Text));
            }
            if (txtTuyo4.IsVisible)
            {
                OUTSIDER.BusinessFacade.Combinaison.Combinaison.EliminateurTuyo(OUTSIDER.BusinessFacade.Course.CourseManager.Pari, Convert.ToByte(txtTuyo4.Text));
            }
            if (txtTuyo5.IsVisible)
            {
                OUTSIDER.BusinessFacade.Combinaison.Combinaison.EliminateurTuyo(OUTSIDER.BusinessFacade.Course.CourseManager.Pari, Convert.ToByte(txtTuyo5.Text));
            }
            // Reads back the combinations left after all the filters.
            List<string> combi = OUTSIDER.BusinessFacade.Combinaison.Combinaison.GetCombisRestant(OUTSIDER.BusinessFacade.Course.CourseManager.Pari);

            if (combi.Count() > 0)
            {
                // Opens the results modally with this window as a parameter. Convert.ToDateTime
                // throws FormatException if the stored date text cannot be parsed under the
                // current culture.
                new WinResultat(combi, Convert.ToByte(m_partant), false, this, Convert.ToDateTime(m_date), m_lieu, lblNameCourse.Content.ToString()).ShowDialog();
            }
            else
            {
                // An empty result is reported in place, and no results window opens.
                lblError.Content = "Aucune combinaison restante !";
            }
        }

        private void Autre_Click(object sender, MouseButtonEventArgs e)
        {
            // Closes this window without computing anything.
            this.Close();
        }

        private void lstVisionFav_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new favourite count changes what a draw would produce, so the tip boxes lock until
            // a new draw.
            blocageTuyau();
        }

        private void lstVisionToc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same lock when the long-shot count changes.
            blocageTuyau();
        }

        /// <summary>
        /// Repaints an out box on every keystroke, so it turns orange as soon as the typed runner
        /// is in the arrival.
        /// </summary>
        private void out_Changed(object sender, TextChangedEventArgs e)
        {
            TextBox tbox = (TextBox)sender;
            coloriIfInArriv(tbox, 'T');
        }

        /// <summary>
        /// Focus-loss check for an out box. Unlike out_Unfocused, an empty box lets the focus go,
        /// so a box can be left blank until a draw or Visualiser_Click reports it.
        /// </summary>
        private void out_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tbox = (TextBox)sender;
            if (tbox.Text != null && tbox.Text.Trim() == "")
            {
                // Leaving an empty box is accepted without any refocus.
                return;
            }
            //0.0.0

            if (tbox.Text != null && tbox.Text == "0")
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }

            if (tbox.Text != null && tbox.Text.IndexOfAny("0123456789".ToCharArray()) == -1)
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }
            int numHS;
            // The value must be an int no larger than Race.Par. For example, "25" with Par at 16
            // is cleared.
            if (tbox.Text != null && tbox.Text.Trim() != "" && (!int.TryParse(tbox.Text, out numHS) || numHS > OUTSIDER.BusinessFacade.Course.Race.Par))
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }

            // The runner must not already be a displayed favourite or long shot.
            if (tbox.Text != null && tbox.Text.Trim() != "" && isHSInFavToc(Convert.ToByte(tbox.Text)))
            {
                tbox.Text = "";
                e.Handled = true;
                tbox.Focus();
                return;
            }
            coloriIfInArriv(tbox, 'T');
            Byte cpt = 0;

            listout.Clear();
            if (txtout1.IsVisible && txtout1.Text != null && txtout1.Text.Trim() != "" && !txtout1.Text.Contains("."))
            {
                listout.Add(Convert.ToByte(txtout1.Text));
            }
            if (txtout2.IsVisible && txtout2.Text != null && txtout2.Text.Trim() != "" && !txtout2.Text.Contains("."))
            {
                listout.Add(Convert.ToByte(txtout2.Text));
            }
            if (txtout3.IsVisible && txtout3.Text != null && txtout3.Text.Trim() != "" && !txtout3.Text.Contains("."))
            {
                listout.Add(Convert.ToByte(txtout3.Text));
            }
            if (txtout4.IsVisible && txtout4.Text != null && txtout4.Text.Trim() != "" && !txtout4.Text.Contains("."))
            {
                listout.Add(Convert.ToByte(txtout4.Text));
            }
            if (txtout5.IsVisible && txtout5.Text != null && txtout5.Text.Trim() != "" && !txtout5.Text.Contains("."))
            {
                listout.Add(Convert.ToByte(txtout5.Text));
            }

            // A second copy of the same runner among the visible out boxes clears the box just
            // left.
            if (listout.Count > 1)
            {
                foreach (Byte cote in listout.ToList())
                {
                    if (tbox.Text != "" && cote == Convert.ToByte(tbox.Text))
                    {
                        cpt++;
                    }
                }
                if (cpt > 1)
                {
                    tbox.Text = "";
                    e.Handled = true;
                    tbox.Focus();
                }
            }
        }

        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the help page for this window through the shared BigService.
            BLL.CommonServices.BigService.OpenHtml("HTMLFlash.html");
        }
    }
}
