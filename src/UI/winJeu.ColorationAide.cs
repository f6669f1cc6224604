/*
 * Handles the checking and coloring of numbers typed into the game window, plus the help image and
 * proposition area that change with the selected tab. tbc_SelectionChanged copies the selected
 * tab's Tag into imgStats.Tag and shows or hides PropoZone and imgStats. Help_MouseLeftButtonDown
 * later reads that same Tag to pick which HTML help page to open, so the two methods share
 * imgStats.Tag as state and the tab change must come before a useful click. For the PANIER and
 * SIMUL tabs the proposition label is filled by Panier or Simulator, according to the current
 * CourseManager.Pari. VerifSaisiePronoAndColor rejects a bad entry in one box before passing it to
 * coloriIfInArriv, and coloriOnce runs that same coloring over the window's fixed boxes.
 */
using EVVOTIX.BLL.CommonServices;
using OUTSIDER.BusinessFacade.Combinaison;
using System;
using System.Windows;
using System.Windows.Input;

using System.Windows.Controls;
using Pelvonia.BLL.Combinaison;
using Newtonsoft.Json;
using OUTSIDER.BusinessFacade.Course;


namespace EVVOTIX.UI
{
    public partial class winJeu : Window
    {

        /// <summary>
        /// Passes each fixed input box of the window to coloriIfInArriv, one call per box: four
        /// favpro boxes, five tocpro boxes, then fifteen txtPress rows of eight pro boxes each. It
        /// has no logic of its own, so whether and how a box is colored is decided entirely inside
        /// coloriIfInArriv. A box added to the window is not covered here unless a call for it is
        /// added.
        /// </summary>
        private void coloriOnce()
        {
                //Colorisation seulement quand le bouton pressé est en arrivée
                coloriIfInArriv(favpro1);
                coloriIfInArriv(favpro2);
                coloriIfInArriv(favpro3);
                coloriIfInArriv(favpro4);

                // The toc group has five boxes, one more than the favpro group above.
                coloriIfInArriv(tocpro1);
                coloriIfInArriv(tocpro2);
                coloriIfInArriv(tocpro3);
                coloriIfInArriv(tocpro4);
                coloriIfInArriv(tocpro5);

                // From here each block covers pro1 to pro8 of one txtPress row, with the row going
                // from 1 to 15.
                coloriIfInArriv(txtPress1pro1);
                coloriIfInArriv(txtPress1pro2);
                coloriIfInArriv(txtPress1pro3);
                coloriIfInArriv(txtPress1pro4);
                coloriIfInArriv(txtPress1pro5);
                coloriIfInArriv(txtPress1pro6);
                coloriIfInArriv(txtPress1pro7);
                coloriIfInArriv(txtPress1pro8);

                coloriIfInArriv(txtPress2pro1);
                coloriIfInArriv(txtPress2pro2);
                coloriIfInArriv(txtPress2pro3);
                coloriIfInArriv(txtPress2pro4);
                coloriIfInArriv(txtPress2pro5);
                coloriIfInArriv(txtPress2pro6);
                coloriIfInArriv(txtPress2pro7);
                coloriIfInArriv(txtPress2pro8);

                coloriIfInArriv(txtPress3pro1);
                coloriIfInArriv(txtPress3pro2);
                coloriIfInArriv(txtPress3pro3);
                coloriIfInArriv(txtPress3pro4);
                coloriIfInArriv(txtPress3pro5);
                coloriIfInArriv(txtPress3pro6);
                coloriIfInArriv(txtPress3pro7);
                coloriIfInArriv(txtPress3pro8);

                coloriIfInArriv(txtPress4pro1);
                coloriIfInArriv(txtPress4pro2);
                coloriIfInArriv(txtPress4pro3);
                coloriIfInArriv(txtPress4pro4);
                coloriIfInArriv(txtPress4pro5);
                coloriIfInArriv(txtPress4pro6);
                coloriIfInArriv(txtPress4pro7);
                coloriIfInArriv(txtPress4pro8);

                coloriIfInArriv(txtPress5pro1);
                coloriIfInArriv(txtPress5pro2);
                coloriIfInArriv(txtPress5pro3);
                coloriIfInArriv(txtPress5pro4);
                coloriIfInArriv(txtPress5pro5);
                coloriIfInArriv(txtPress5pro6);
                coloriIfInArriv(txtPress5pro7);
                coloriIfInArriv(txtPress5pro8);

                coloriIfInArriv(txtPress6pro1);
                coloriIfInArriv(txtPress6pro2);
                coloriIfInArriv(txtPress6pro3);
                coloriIfInArriv(txtPress6pro4);
                coloriIfInArriv(txtPress6pro5);
                coloriIfInArriv(txtPress6pro6);
                coloriIfInArriv(txtPress6pro7);
                coloriIfInArriv(txtPress6pro8);

                coloriIfInArriv(txtPress7pro1);
                coloriIfInArriv(txtPress7pro2);
                coloriIfInArriv(txtPress7pro3);
                coloriIfInArriv(txtPress7pro4);
                coloriIfInArriv(txtPress7pro5);
                coloriIfInArriv(txtPress7pro6);
                coloriIfInArriv(txtPress7pro7);
                coloriIfInArriv(txtPress7pro8);

                coloriIfInArriv(txtPress8pro1);
                coloriIfInArriv(txtPress8pro2);
                coloriIfInArriv(txtPress8pro3);
                coloriIfInArriv(txtPress8pro4);
                coloriIfInArriv(txtPress8pro5);
                coloriIfInArriv(txtPress8pro6);
                coloriIfInArriv(txtPress8pro7);
                coloriIfInArriv(txtPress8pro8);

                coloriIfInArriv(txtPress9pro1);
                coloriIfInArriv(txtPress9pro2);
                coloriIfInArriv(txtPress9pro3);
                coloriIfInArriv(txtPress9pro4);
                coloriIfInArriv(txtPress9pro5);
                coloriIfInArriv(txtPress9pro6);
                coloriIfInArriv(txtPress9pro7);
                coloriIfInArriv(txtPress9pro8);

                coloriIfInArriv(txtPress10pro1);
                coloriIfInArriv(txtPress10pro2);
                coloriIfInArriv(txtPress10pro3);
                coloriIfInArriv(txtPress10pro4);
                coloriIfInArriv(txtPress10pro5);
                coloriIfInArriv(txtPress10pro6);
                coloriIfInArriv(txtPress10pro7);
                coloriIfInArriv(txtPress10pro8);

                coloriIfInArriv(txtPress11pro1);
                coloriIfInArriv(txtPress11pro2);
                coloriIfInArriv(txtPress11pro3);
                coloriIfInArriv(txtPress11pro4);
                coloriIfInArriv(txtPress11pro5);
                coloriIfInArriv(txtPress11pro6);
                coloriIfInArriv(txtPress11pro7);
                coloriIfInArriv(txtPress11pro8);

                coloriIfInArriv(txtPress12pro1);
                coloriIfInArriv(txtPress12pro2);
                coloriIfInArriv(txtPress12pro3);
                coloriIfInArriv(txtPress12pro4);
                coloriIfInArriv(txtPress12pro5);
                coloriIfInArriv(txtPress12pro6);
                coloriIfInArriv(txtPress12pro7);
                coloriIfInArriv(txtPress12pro8);

                coloriIfInArriv(txtPress13pro1);
                coloriIfInArriv(txtPress13pro2);
                coloriIfInArriv(txtPress13pro3);
                coloriIfInArriv(txtPress13pro4);
                coloriIfInArriv(txtPress13pro5);
                coloriIfInArriv(txtPress13pro6);
                coloriIfInArriv(txtPress13pro7);
                coloriIfInArriv(txtPress13pro8);

                coloriIfInArriv(txtPress14pro1);
                coloriIfInArriv(txtPress14pro2);
                coloriIfInArriv(txtPress14pro3);
                coloriIfInArriv(txtPress14pro4);
                coloriIfInArriv(txtPress14pro5);
                coloriIfInArriv(txtPress14pro6);
                coloriIfInArriv(txtPress14pro7);
                coloriIfInArriv(txtPress14pro8);

                coloriIfInArriv(txtPress15pro1);
                coloriIfInArriv(txtPress15pro2);
                coloriIfInArriv(txtPress15pro3);
                coloriIfInArriv(txtPress15pro4);
                coloriIfInArriv(txtPress15pro5);
                coloriIfInArriv(txtPress15pro6);
                coloriIfInArriv(txtPress15pro7);
                coloriIfInArriv(txtPress15pro8);
        }
        /// <summary>
        /// Checks the text of one box when its keyboard focus changes, then colors it. Each
        /// rejecting check clears the text, marks the focus event handled and calls Focus, which
        /// puts the caret back into the emptied box. Only a value that passes every check reaches
        /// coloriIfInArriv. Example with Race.Par = 16: "7" is colored, while "0", "x", "1a" and
        /// "17" are all cleared.
        /// </summary>
        private void VerifSaisiePronoAndColor(TextBox sorcheval, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // A blank or whitespace-only box is returned from untouched and is not colored, so
            // leaving a box empty is always accepted.
            if (sorcheval.Text != null && sorcheval.Text.Trim() == "")
            {
                return;
            }
            // The exact text "0" is rejected by comparing strings, before any parsing happens.
            if (sorcheval.Text != null && sorcheval.Text == "0")
            {
                sorcheval.Text = "";
                e.Handled = true;
                sorcheval.Focus();
                return;
            }
            // Text with no digit at all, such as "abc", is cleared here. Text that mixes digits
            // with other characters, such as "1a", passes this test and is caught by the parse
            // below.
            if (sorcheval.Text != null && sorcheval.Text.IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' }) == -1)
            {
                sorcheval.Text = "";
                e.Handled = true;
                sorcheval.Focus();
                return;
            }
            int numero;
            // int.TryParse with default settings accepts leading and trailing spaces, so " 5 "
            // parses as 5. Anything that does not parse, or that is above Race.Par, is cleared.
            // For example, with Race.Par = 16, "17" is cleared here.
            if (sorcheval.Text != null && sorcheval.Text.Trim() != "" && (!int.TryParse(sorcheval.Text, out numero) || numero > Race.Par))
            {
                sorcheval.Text = "";
                e.Handled = true;
                sorcheval.Focus();
                return;
            }
            // Only text that survived every check above gets here.
            coloriIfInArriv(sorcheval);
        }
        /// <summary>
        /// Opens the help page that belongs to the tab recorded in imgStats.Tag. A Tag matching
        /// none of the branches opens nothing.
        /// </summary>
        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // imgStats.Tag must be non-null, because ToString is called on it before each
            // comparison. tbc_SelectionChanged sets it on every tab change.
            if (imgStats.Tag.ToString() == "PANIER")
            {
                ((Image)sender).Tag = "HTMLModulPanier.html";
                // OpenHtml receives only the clicked image, so the page name has to be written
                // into that image's Tag before the call.
                BigService.OpenHtml((Image)sender);
            }
            if (imgStats.Tag.ToString() == "GROUPE")
            {
                ((Image)sender).Tag = "HTMLModulGroupe.html";
                BigService.OpenHtml((Image)sender);
            }

            if (imgStats.Tag.ToString() == "SIMUL")
            {
                ((Image)sender).Tag = "HTMLModulSimul.html";
                BigService.OpenHtml((Image)sender);
            }
            // On the HS tab imgStats is hidden by tbc_SelectionChanged, yet this branch still maps
            // the HS tag to a page.
            if (imgStats.Tag.ToString() == "HS")
            {
                ((Image)sender).Tag = "HTMLModulHS.html";
                BigService.OpenHtml((Image)sender);
            }
            if (imgStats.Tag.ToString() == "PronoPerso")
            {
                ((Image)sender).Tag = "HTMLModulProno.html";
                BigService.OpenHtml((Image)sender);
            }
            if (imgStats.Tag.ToString() == "PRESSE")
            {
                ((Image)sender).Tag = "HTMLModulPRESSE.html";
                BigService.OpenHtml((Image)sender);
            }
            if (imgStats.Tag.ToString() == "FavToc")
            {
                ((Image)sender).Tag = "HTMLModulFavToc.html";
                BigService.OpenHtml((Image)sender);
            }
            if (imgStats.Tag.ToString() == "SERIES")
            {
                ((Image)sender).Tag = "HTMLModulNum.html";
                BigService.OpenHtml((Image)sender);
            }
            if (imgStats.Tag.ToString() == "TUYAU")
            {
                ((Image)sender).Tag = "HTMLModulTuyo.html";
                BigService.OpenHtml((Image)sender);
            }
        }

        /// <summary>
        /// Runs when the selected tab of tbc changes. It assumes the selected item is a TabItem
        /// with a non-null Tag, since both are cast and dereferenced without checks. The Tag is
        /// copied into imgStats.Tag before any branch, so every tab is recorded, including HS,
        /// whose branch sets no Tag. The per-tab assignments that follow write the same value
        /// again.
        /// </summary>
        private void tbc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            imgStats.Tag = ((TabItem)tbc.SelectedItem).Tag.ToString();
            if (((TabItem)tbc.SelectedItem).Tag.ToString() == "PANIER")
            {
                imgStats.Tag = "PANIER";
                PropoZone.Visibility = Visibility.Visible;
                imgStats.Visibility = Visibility.Visible;
                // The proposition depends on CourseManager.Pari: TIERCE, QUARTE and QUINTE each
                // call their own Panier method with getLoiPoissonIndice(m_partant) and
                // getFirstProno(). Any other Pari value leaves lblProposition with its previous
                // content while PropoZone is still shown.
                switch (OUTSIDER.BusinessFacade.Course.CourseManager.Pari)
                {
                    case Jeu.TIERCE:
                        lblProposition.Content = Panier.PropositionPanierT(OUTSIDER.BusinessFacade.Course.CourseManager.getLoiPoissonIndice(m_partant), CourseManager.getFirstProno());
                        break;
                    case Jeu.QUARTE:
                        lblProposition.Content = Panier.PropositionPanierQ(OUTSIDER.BusinessFacade.Course.CourseManager.getLoiPoissonIndice(m_partant), CourseManager.getFirstProno());
                        break;
                    case Jeu.QUINTE:
                        lblProposition.Content = Panier.PropositionPanierK(OUTSIDER.BusinessFacade.Course.CourseManager.getLoiPoissonIndice(m_partant), CourseManager.getFirstProno());
                        break;
                }
            }
            if (((TabItem)tbc.SelectedItem).Tag.ToString() == "GROUPE")
            {
                imgStats.Tag = "GROUPE";
                PropoZone.Visibility = Visibility.Hidden;
                imgStats.Visibility = Visibility.Visible;
            }
            if (((TabItem)tbc.SelectedItem).Tag.ToString() == "SIMUL")
            {
                imgStats.Tag = "SIMUL";
                PropoZone.Visibility = Visibility.Visible;
                imgStats.Visibility = Visibility.Visible;
                // This is the same choice by Pari as in the PANIER branch, but the proposition
                // comes from Simulator instead.
                switch (OUTSIDER.BusinessFacade.Course.CourseManager.Pari)
                {
                    case Jeu.TIERCE:
                        lblProposition.Content = Simulator.PropositionSimulT(OUTSIDER.BusinessFacade.Course.CourseManager.getLoiPoissonIndice(m_partant), CourseManager.getFirstProno());
                        break;
                    case Jeu.QUARTE:
                        lblProposition.Content = Simulator.PropositionSimulQ(OUTSIDER.BusinessFacade.Course.CourseManager.getLoiPoissonIndice(m_partant), CourseManager.getFirstProno());
                        break;
                    case Jeu.QUINTE:
                        lblProposition.Content = Simulator.PropositionSimulK(OUTSIDER.BusinessFacade.Course.CourseManager.getLoiPoissonIndice(m_partant), CourseManager.getFirstProno());
                        break;
                }
            }
            if (((TabItem)tbc.SelectedItem).Tag.ToString() == "HS")
            {
                // Hidden, unlike Collapsed, keeps the space of PropoZone and imgStats reserved in
                // the layout.
                PropoZone.Visibility = Visibility.Hidden;
                imgStats.Visibility = Visibility.Hidden;
            }
            if (((TabItem)tbc.SelectedItem).Tag.ToString() == "PronoPerso")
            {
                imgStats.Tag = "PronoPerso";
                PropoZone.Visibility = Visibility.Hidden;
                imgStats.Visibility = Visibility.Hidden;
            }
            if (((TabItem)tbc.SelectedItem).Tag.ToString() == "PRESSE")
            {
                imgStats.Tag = "PRESSE";
                PropoZone.Visibility = Visibility.Hidden;
                imgStats.Visibility = Visibility.Visible;
            }
            if (((TabItem)tbc.SelectedItem).Tag.ToString() == "FavToc")
            {
                imgStats.Tag = "FavToc";
                PropoZone.Visibility = Visibility.Hidden;
                imgStats.Visibility = Visibility.Visible;

                //Init Fav et Toc sur les F2
                if (lstfav.SelectedIndex == -1 && lsttoc.SelectedIndex == -1)
                {
                    // Defaults are set only when neither list has a selection, so a choice already
                    // made in lstfav or lsttoc is kept across tab changes. The indexes are
                    // zero-based, so these are the third and fourth items. Assigning SelectedIndex
                    // also raises the lists' own SelectionChanged events.
                    lstfav.SelectedIndex = 2;
                    lsttoc.SelectedIndex = 3;
                }
            }
            if (((TabItem)tbc.SelectedItem).Tag.ToString() == "SERIES")
            {
                imgStats.Tag = "SERIES";
                PropoZone.Visibility = Visibility.Hidden;
                imgStats.Visibility = Visibility.Visible;
            }
            if (((TabItem)tbc.SelectedItem).Tag.ToString() == "TUYAU")
            {
                imgStats.Tag = "TUYAU";
                PropoZone.Visibility = Visibility.Hidden;
                imgStats.Visibility = Visibility.Hidden;
                // SwitchTuyauHS runs before ValiderAll, and both run again every time the TUYAU
                // tab is selected, not just the first time.
                SwitchTuyauHS();
                ValiderAll();
            }
        }
    }
}
