/*
 * Keeps the window's status indicators in step with the user's choices. PutImage swaps an image's
 * tierce icon for its quarte or quinte variant, and the fav and toc focus handlers send their
 * check controls to the shared VerifComplexeSaisie routine. SetPastillePlay colours one indicator
 * green or gold according to a piste key and writes the matching Tag string "VERT" or "OR".
 * HowMuchActivePastille reads only those Tags plus the m_isTilt flag, so each indicator's Tag must
 * hold a value before counting, since calling ToString on a null Tag throws.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using OUTSIDER.BusinessFacade.Combinaison;

namespace EVVOTIX.UI
{
    public partial class winJeu : Window
    {

        // Пиктограмма КВИНТЕ или КВАРТЕ
        private void PutImage(object sender, Jeu p_jeu)
        {
            // The sender must be an Image, otherwise the cast throws InvalidCastException.
            Image img = (Image)sender;
            string iconStr = string.Empty;
            // Only QUARTE and QUINTE set iconStr; any other value leaves it empty, and building an
            // absolute Uri from it fails. If the source has no "tierce.png" part, Replace returns
            // it unchanged and the same image is reloaded.
            if (p_jeu == Jeu.QUARTE) iconStr = img.Source.ToString().Replace("tierce.png", "quarte.png");
            if (p_jeu == Jeu.QUINTE) iconStr = img.Source.ToString().Replace("tierce.png", "quinte.png");
            img.Source = new BitmapImage(new Uri(iconStr, UriKind.Absolute));
        }

        // Vérification de la saisie simple
        private void fav_lostKeyBoardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Both focus handlers share one check routine and differ only in the control and key
            // they pass, here CheckFav with "fav".
            VerifComplexeSaisie(sender, e, CheckFav, "fav"); 
        }

        // Vérification de la saisie simple
        private void toc_lostKeyBoardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            VerifComplexeSaisie(sender, e, CheckToc, "toc");
        }

        // Позволяет выполнить перерисовку пиктограмм состояния
        private void SetPastillePlay(object sender, bool p_isActiver, string p_pisteName)
        {
            Image img = (Image)sender;

            // Valeur 'Tiercé, Quarté, Quinté'
            if (p_pisteName == "panier")
            {
                // For panier, groupe, simul and tuyo the indicator changes only when the sender's
                // image source contains the piste key; any other image leaves it as it was. RGB
                // 46,204,113 always goes with Tag "VERT" and RGB 241,196,15 with "OR", and the
                // count relies on that pairing.
                if (img.Source.ToString().Contains(p_pisteName) && p_isActiver)
                {
                    pastille_PANIER.Background = new SolidColorBrush(Color.FromRgb(46, 204, 113));
                    pastille_PANIER.Tag = "VERT";
                }
                if (img.Source.ToString().Contains(p_pisteName) && !p_isActiver)
                {
                    pastille_PANIER.Background = new SolidColorBrush(Color.FromRgb(241, 196, 15));
                    pastille_PANIER.Tag = "OR";
                }
            }

            // Valeur 'Tiercé, Quarté, Quinté'
            if (p_pisteName == "groupe")
            {
                if (img.Source.ToString().Contains(p_pisteName) && p_isActiver)
                {
                    pastille_GROUPE.Background = new SolidColorBrush(Color.FromRgb(46, 204, 113));
                    pastille_GROUPE.Tag = "VERT";
                }
                if (img.Source.ToString().Contains(p_pisteName) && !p_isActiver)
                {
                    pastille_GROUPE.Background = new SolidColorBrush(Color.FromRgb(241, 196, 15));
                    pastille_GROUPE.Tag = "OR";
                }
            }

            // Valeur 'SIMULTANÉ'
            if (p_pisteName == "simul")
            {
                if (img.Source.ToString().Contains(p_pisteName) && p_isActiver)
                {
                    pastille_SIMUL.Background = new SolidColorBrush(Color.FromRgb(46, 204, 113));
                    pastille_SIMUL.Tag = "VERT";
                }
                if (img.Source.ToString().Contains(p_pisteName) && !p_isActiver)
                {
                    pastille_SIMUL.Background = new SolidColorBrush(Color.FromRgb(241, 196, 15));
                    pastille_SIMUL.Tag = "OR";
                }
            }

            // Valeur 'HS'
            if (p_pisteName == "hs")
            {
                // HS ignores the image and also reads the slider, so green needs both activation
                // and a value above 0. Every other case falls to gold, for example activating
                // while the slider is at 0.
                if (outSlider.Value > 0 && p_isActiver)
                {
                    pastille_HS.Background = new SolidColorBrush(Color.FromRgb(46, 204, 113));
                    pastille_HS.Tag = "VERT";
                }
                else
                {
                    pastille_HS.Background = new SolidColorBrush(Color.FromRgb(241, 196, 15));
                    pastille_HS.Tag = "OR";
                }
            }

            // Valeur 'FAV+TOC'
            if (p_pisteName == "fav" || p_pisteName == "toc")
            {
                // Fav and toc share one indicator. Activating either one turns it green.
                // Deactivating turns it gold only when both CheckFav and CheckToc carry "OR". For
                // example, with fav switched off while CheckToc is still "VERT", the indicator
                // stays green.
                if (p_isActiver)
                {
                    pastille_FAVTOC.Background = new SolidColorBrush(Color.FromRgb(46, 204, 113));
                    pastille_FAVTOC.Tag = "VERT";
                }
                else if (CheckFav.Tag.ToString() == "OR" && CheckToc.Tag.ToString() == "OR")
                {
                    pastille_FAVTOC.Background = new SolidColorBrush(Color.FromRgb(241, 196, 15));
                    pastille_FAVTOC.Tag = "OR";
                }
            }

            // Valeur 'SÉRIE'
            if (p_pisteName == "serie")
            {
                // Serie, prono and presse do not look at the image, so any sender with the
                // matching key sets the state directly.
                if (p_isActiver)
                {
                    pastille_SERIE.Background = new SolidColorBrush(Color.FromRgb(46, 204, 113));
                    pastille_SERIE.Tag = "VERT";
                }
                else
                {
                    pastille_SERIE.Background = new SolidColorBrush(Color.FromRgb(241, 196, 15));
                    pastille_SERIE.Tag = "OR";
                }
            }

            // Valeur 'TUYAU'
            if (p_pisteName == "tuyo")
            {
                // The key here is "tuyo", and the image path must contain exactly that spelling
                // for the tuyau indicator to change.
                if (img.Source.ToString().Contains(p_pisteName) && p_isActiver)
                {
                    pastille_TUYAU.Background = new SolidColorBrush(Color.FromRgb(46, 204, 113));
                    pastille_TUYAU.Tag = "VERT";
                }
                if (img.Source.ToString().Contains(p_pisteName) && !p_isActiver)
                {
                    pastille_TUYAU.Background = new SolidColorBrush(Color.FromRgb(241, 196, 15));
                    pastille_TUYAU.Tag = "OR";
                }
            }

            // Valeur 'PRONO'
            if (p_pisteName == "prono")
            {
                if (p_isActiver)
                {
                    pastille_PRONOPERSO.Background = new SolidColorBrush(Color.FromRgb(46, 204, 113));
                    pastille_PRONOPERSO.Tag = "VERT";
                }
                else
                {
                    pastille_PRONOPERSO.Background = new SolidColorBrush(Color.FromRgb(241, 196, 15));
                    pastille_PRONOPERSO.Tag = "OR";
                }
            }

            // Valeur 'PRESSE'
            if (p_pisteName == "presse")
            {
                if (p_isActiver)
                {
                    pastille_PRESSE.Background = new SolidColorBrush(Color.FromRgb(46, 204, 113));
                    pastille_PRESSE.Tag = "VERT";
                }
                else
                {
                    pastille_PRESSE.Background = new SolidColorBrush(Color.FromRgb(241, 196, 15));
                    pastille_PRESSE.Tag = "OR";
                }
            }
        }

        // Позволяет определить какое количество колонок было активировано
        private byte HowMuchActivePastille()
        {
            // A byte is enough because the total can reach at most 10: nine indicators plus the
            // tilt flag.
            byte i = 0;

            // Only the exact Tag string "VERT" counts, so the background colour plays no part in
            // the total.
            if (pastille_PANIER.Tag.ToString() == "VERT") i++;
            if (pastille_GROUPE.Tag.ToString() == "VERT") i++;
            if (pastille_SIMUL.Tag.ToString() == "VERT") i++;
            if (pastille_HS.Tag.ToString() == "VERT") i++;
            if (pastille_FAVTOC.Tag.ToString() == "VERT") i++;
            if (pastille_SERIE.Tag.ToString() == "VERT") i++;
            if (pastille_TUYAU.Tag.ToString() == "VERT") i++;
            if (pastille_PRONOPERSO.Tag.ToString() == "VERT") i++;
            if (pastille_PRESSE.Tag.ToString() == "VERT") i++;
            // Tilt has no indicator of its own and adds one to the total straight from its flag.
            if (m_isTilt) i++;

            return i;
        }
    }
}
