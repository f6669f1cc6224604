/*
 * Shows the final list of combinations for the current bet, titled with their count and cost, and
 * selects the one that matches the race arrival if it is known. StrapArriver performs that match.
 * Its result greys out the WinOrNot image at construction, and its result enables or disables that
 * image after the reduced-field window closes or the full list is restored. The transfer handlers
 * rebuild combinations for the next bet type from those remaining, switch the static
 * CourseManager.Pari, close this window and its parent, and open a new modal winJeu. Print lays
 * the items out in a FlowDocument sized to the chosen printer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using EVVOTIX.BLL.CommonServices;
using OUTSIDER.BusinessFacade.Combinaison;
using OUTSIDER.BusinessFacade.Course;

namespace EVVOTIX.UI
{
    public partial class WinResultat : Window
    {
        public List<string> Items { get; set; }
        /// <summary>
        /// Keeps the list given to the constructor so Champ_Clicked can point Items back at it if
        /// Items is later reassigned.
        /// </summary>
        private List<string> SavItems { get; set; }
        /// <summary>
        /// Number of runners; it is passed to combination generation and to the next winJeu on
        /// transfer.
        /// </summary>
        private byte m_partant;
        /// <summary>
        /// Parent window; it is closed together with this one when a transfer opens a new winJeu.
        /// </summary>
        private Window m_win;
        /// <summary>
        /// Null until ChampReduit_Clicked opens the reduced-field window; Retour_Clicked closes it
        /// only if it was set.
        /// </summary>
        private WinCReduit m_winReduit;
        private DateTime m_dateCourse;
        private string m_lieu;
        private string m_nameCourse;

        public WinResultat(List<string> p_items, byte p_partant, bool p_isTilt,
            Window p_win, DateTime p_dateCourse, string p_lieu, string p_nameCourse)
        {
            InitializeComponent();
            Items = p_items;
            SavItems = p_items;

            m_partant = p_partant;
            m_win = p_win;
            m_dateCourse = p_dateCourse;
            m_lieu = p_lieu;
            m_nameCourse = p_nameCourse;

            combisFinal.ItemsSource = Items;
            // The title uses the singular form for one item; for 12 items it reads "12 combis pour
            // " plus getCoutJeu(Pari, 12) with two decimals and the euro sign.
            Title = Items.Count + (Items.Count > 1 ? " combis" : " combi") + " pour "
                    + CourseManager.getCoutJeu(CourseManager.Pari, Items.Count).ToString("F2") + " €";

            // Tilt buttons appear only when p_isTilt is set: a tiercé shows both btnTilt and
            // btnTiltK, a quarté shows only btnTilt, and any other bet shows neither.
            if (p_isTilt)
            {
                if (CourseManager.Pari == Jeu.TIERCE)
                {
                    btnTilt.Visibility = Visibility.Visible;
                    btnTiltK.Visibility = Visibility.Visible;
                }
                else if (CourseManager.Pari == Jeu.QUARTE)
                {
                    btnTilt.Visibility = Visibility.Visible;
                    btnTiltK.Visibility = Visibility.Hidden;
                }
                else
                {
                    btnTilt.Visibility = Visibility.Hidden;
                    btnTiltK.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                btnTilt.Visibility = Visibility.Hidden;
                btnTiltK.Visibility = Visibility.Hidden;
            }

            // StrapArriver runs even when no arrival is known, but its result is used only when
            // getArriveString is non-empty; otherwise the image is simply hidden.
            var win = StrapArriver();

            if (CourseManager.getArriveString() != "")
            {
                lblArriv.Content = "Arrivée : " + CourseManager.getArriveString() +
                                   CourseManager.getPanierOfArrive(CourseManager.Pari) + " - " +
                                   CourseManager.getGroupeOfArrive(CourseManager.Pari) + " - " +
                                   CourseManager.getSimulOfArrive(CourseManager.Pari);
                if (!win)
                    BigService.DisableImage(WinOrNot);
            }
            else
                WinOrNot.Visibility = Visibility.Hidden;
        }

        private void Resultat_Click(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Returns true and selects the first item that matches the sorted arrival. It reads
        /// Items[0] to choose the format, so Items must not be empty. Plain items must equal the
        /// arrival string once four-space runs are removed. Items containing "**" are split into
        /// base numbers (win3) and complement numbers (win2).
        /// </summary>
        private bool StrapArriver()
        {
            var arriveEvenTrier = CourseManager.getArriveEvenTrier(CourseManager.Pari, true);
            // Starts at -1 and is incremented before each test, so it equals the index of the item
            // being checked.
            var win = -1;
            var wn = false;
            if (!Items[0].Contains("**"))
            {
                foreach (var item in Items)
                {
                    win++;
                    // This is an exact string comparison against the value from
                    // getArriveEvenTrier; an empty arrival matches nothing unless an item is empty
                    // too.
                    if (item.Replace("    ", "") == arriveEvenTrier)
                    {
                        combisFinal.SelectedItem = Items[win];
                        wn = true;
                        break;
                    }
                }
            }
            else
            {
                var win2 = 0;
                var win3 = 0;
                foreach (var item in Items)
                {
                    win++;
                    if (item.Contains("**"))
                    {
                        // num is the count of base numbers; the rest of the places must come from
                        // the complement.
                        var numArray = BigService.ConvertBaseToByte(item);
                        var num = numArray.Length;
                        var numArray2 = BigService.ConvertComplementRToByte(item.Replace("    ", ""));
                        // With no arrival, no counting happens and wn stays false for this item.
                        if (arriveEvenTrier != "")
                        {
                            var numArray3 = BigService.ConvertArrivReduitToByte(arriveEvenTrier);
                            foreach (var item2 in numArray)
                            {
                                foreach (var num2 in numArray3)
                                {
                                    if (item2 == num2)
                                        win3++;
                                }
                            }

                            foreach (var item3 in numArray2)
                            {
                                foreach (var num3 in numArray3)
                                {
                                    if (item3 == num3)
                                        win2++;
                                }
                            }

                            // For example, a tiercé item with one base horse wins when that horse
                            // is in the arrival (win3 = 1) and two complement horses are too (win2
                            // = 2 = 3 - 1).
                            if (CourseManager.Pari == Jeu.TIERCE && win3 == num && win2 == 3 - num)
                                wn = true;
                            if (CourseManager.Pari == Jeu.QUARTE && win3 == num && win2 == 4 - num)
                                wn = true;
                            if (CourseManager.Pari == Jeu.QUINTE && win3 == num && win2 == 5 - num)
                                wn = true;
                        }
                    }
                    else
                    {
                        // In a list whose first item has "**", an item without it is matched as a
                        // full combination: all 3, 4 or 5 of its numbers must appear in the
                        // arrival.
                        var numArray2 = BigService.ConvertCombiToByte(item.Replace("    ", ""));
                        if (arriveEvenTrier != "")
                        {
                            var numArray3 = BigService.ConvertArrivReduitToByte(arriveEvenTrier);
                            foreach (var item4 in numArray2)
                            {
                                foreach (var num4 in numArray3)
                                {
                                    if (item4 == num4)
                                        win2++;
                                }
                            }

                            if (CourseManager.Pari == Jeu.TIERCE && win2 == 3)
                                wn = true;
                            if (CourseManager.Pari == Jeu.QUARTE && win2 == 4)
                                wn = true;
                            if (CourseManager.Pari == Jeu.QUINTE && win2 == 5)
                                wn = true;
                        }
                    }

                    // The loop stops at the first winning item and leaves it selected.
                    if (wn)
                    {
                        combisFinal.SelectedItem = Items[win];
                        break;
                    }

                    // Counters are reset per item so that hits do not add up across combinations.
                    win2 = 0;
                    win3 = 0;
                }
            }

            return wn;
        }

        private void Transfert_Clicked(object sender, MouseButtonEventArgs e)
        {
            // The flag is cleared here; only the direct tiercé-to-quinté path in
            // TransfertTK_Clicked sets it.
            CourseManager.DirectTKTilt = false;

            if (CourseManager.Pari == Jeu.TIERCE)
            {
                // The current bet's combination count is taken before the next bet's combinations
                // are built. The snapshot of remaining tiercé combinations is also taken with the
                // bet named explicitly, so Pari can safely change only at the end.
                var num = Combinaison.Combi.donMaxCombi(Jeu.TIERCE, m_partant);
                Combinaison.Combi.CreerCombinaison(Jeu.QUARTE, m_partant);
                Panier.CalculTotalCombiInAllPanier(Jeu.QUARTE, m_partant);
                // Clears any earlier transfer elimination on the quarté before applying the new
                // one from the tiercé snapshot.
                Combinaison.AnnuleElimination(Jeu.QUARTE,
                    Combinaison.GetAffectationRang(Jeu.QUARTE, Combinaison.ModuleElimine.TRANSFERT));
                Combinaison.EliminateurTransfertQ(Combinaison.GetPhotoCombisRestant(Jeu.TIERCE, num), num);
                CourseManager.Pari = Jeu.QUARTE;
                Close();
                // The parent is closed too, so the new winJeu replaces the whole chain; ShowDialog
                // blocks until it closes.
                m_win.Close();
                new winJeu(m_dateCourse, m_lieu, m_nameCourse, m_partant, true).ShowDialog();
            }
            else if (CourseManager.Pari == Jeu.QUARTE)
            {
                var num = Combinaison.Combi.donMaxCombi(Jeu.QUARTE, m_partant);
                Combinaison.Combi.CreerCombinaison(Jeu.QUINTE, m_partant);
                Panier.CalculTotalCombiInAllPanier(Jeu.QUINTE, m_partant);
                Combinaison.AnnuleElimination(Jeu.QUINTE,
                    Combinaison.GetAffectationRang(Jeu.QUINTE, Combinaison.ModuleElimine.TRANSFERT));
                Combinaison.EliminateurTransfertK(Combinaison.GetPhotoCombisRestant(Jeu.QUARTE, num), num);
                CourseManager.Pari = Jeu.QUINTE;
                Close();
                m_win.Close();
                new winJeu(m_dateCourse, m_lieu, m_nameCourse, m_partant, true).ShowDialog();
            }
        }

        /// <summary>
        /// Both branches lead to the quinté. From a tiercé it uses EliminateurTransfertTK and sets
        /// DirectTKTilt. The quarté branch repeats Transfert_Clicked's quarté path but leaves
        /// DirectTKTilt as it is.
        /// </summary>
        private void TransfertTK_Clicked(object sender, MouseButtonEventArgs e)
        {
            if (CourseManager.Pari == Jeu.TIERCE)
            {
                var num = Combinaison.Combi.donMaxCombi(Jeu.TIERCE, m_partant);
                Combinaison.Combi.CreerCombinaison(Jeu.QUINTE, m_partant);
                Panier.CalculTotalCombiInAllPanier(Jeu.QUINTE, m_partant);
                Combinaison.AnnuleElimination(Jeu.QUINTE,
                    Combinaison.GetAffectationRang(Jeu.QUINTE, Combinaison.ModuleElimine.TRANSFERT));
                Combinaison.EliminateurTransfertTK(Combinaison.GetPhotoCombisRestant(Jeu.TIERCE, num), num);
                CourseManager.Pari = Jeu.QUINTE;
                CourseManager.DirectTKTilt = true;
                Close();
                m_win.Close();
                new winJeu(m_dateCourse, m_lieu, m_nameCourse, m_partant, true).ShowDialog();
            }
            else if (CourseManager.Pari == Jeu.QUARTE)
            {
                var num = Combinaison.Combi.donMaxCombi(Jeu.QUARTE, m_partant);
                Combinaison.Combi.CreerCombinaison(Jeu.QUINTE, m_partant);
                Panier.CalculTotalCombiInAllPanier(Jeu.QUINTE, m_partant);
                Combinaison.AnnuleElimination(Jeu.QUINTE,
                    Combinaison.GetAffectationRang(Jeu.QUINTE, Combinaison.ModuleElimine.TRANSFERT));
                Combinaison.EliminateurTransfertK(Combinaison.GetPhotoCombisRestant(Jeu.QUARTE, num), num);
                CourseManager.Pari = Jeu.QUINTE;
                Close();
                m_win.Close();
                new winJeu(m_dateCourse, m_lieu, m_nameCourse, m_partant, true).ShowDialog();
            }
        }

        private void Retour_Clicked(object sender, MouseButtonEventArgs e)
        {
            // Closes the reduced-field window first if one was opened, so it does not outlive this
            // one.
            if (m_winReduit != null) m_winReduit.Close();
            Close();
        }

        private void ChampReduit_Clicked(object sender, MouseButtonEventArgs e)
        {
            (m_winReduit = new WinCReduit(this, Items, CourseManager.Pari)).ShowDialog();

            // Rechecks against whatever Items now holds and updates the image either way, so a
            // previous win state does not linger.
            if (!StrapArriver())
                BigService.DisableImage(WinOrNot);
            else
                BigService.EnableImage(WinOrNot);
        }

        private void Champ_Clicked(object sender, MouseButtonEventArgs e)
        {
            // ItemsSource is reassigned as well as Items so that the list control actually shows
            // the restored list.
            combisFinal.ItemsSource = SavItems;
            Items = SavItems;

            if (!StrapArriver())
                BigService.DisableImage(WinOrNot);
            else
                BigService.EnableImage(WinOrNot);
        }

        private void Print_Clicked(object sender, MouseButtonEventArgs e)
        {
            // The first block is the bold title with the race date; each item then becomes its own
            // paragraph.
            var flowDocument = new FlowDocument();
            flowDocument.Blocks.Add(new Paragraph(new Run("PELVONIA -- Course du " + m_dateCourse.ToShortDateString())));
            flowDocument.Blocks.FirstBlock.FontSize = 18.0;
            flowDocument.Blocks.FirstBlock.FontWeight = FontWeights.Bold;
            foreach (var run in Items)
                flowDocument.Blocks.Add(new Paragraph(new Run(run.ToString())));
            var printDialog = new PrintDialog();
            // Returns without printing if the dialog is cancelled or closed.
            if (printDialog.ShowDialog() != true) return;
            flowDocument.PageHeight = printDialog.PrintableAreaHeight;
            flowDocument.PageWidth = printDialog.PrintableAreaWidth;
            // Reduced-format items (with "**") are longer lines, so they get 300-unit columns
            // instead of 100. Like StrapArriver, this reads Items[0] and needs a non-empty list.
            if (Items[0].Contains("**"))
            {
                flowDocument.ColumnWidth = 300.0;
                flowDocument.ColumnGap = 40.0;
            }
            else
            {
                flowDocument.ColumnWidth = 100.0;
                flowDocument.ColumnGap = 40.0;
            }

            var documentSource = flowDocument;
            printDialog.PrintDocument(((IDocumentPaginatorSource)documentSource).DocumentPaginator, "Combinaisons restantes...");
        }

        private void Help_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The sender is passed on so BigService can open the help page for the element that
            // was clicked.
            BigService.OpenHtml(sender);
        }
    }
}
