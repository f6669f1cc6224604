/*
 * Main application window whose menu handlers open the program's other windows and help pages.
 * MenuItem_Click serves many menu entries at once by switching on the clicked item's Tag string,
 * so each entry's XAML Tag must match one of the case labels exactly. Every window it creates is
 * shown with ShowDialog, so the main window stays blocked until that dialog closes, and each click
 * builds a fresh instance. Help entries call BigService.OpenHtml with a page file name instead of
 * opening a window.
 */
using System.Windows;
using EVVOTIX.UI;
using EVVOTIX.Statistics;
using EVVOTIX.BLL.CommonServices;
using System.Windows.Controls;

namespace EVVOTIX
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();     

        }

        #region Click Menu généraux
        /// <summary>
        /// Builds a new WinChoiJeu on every click; ShowDialog does not return until the user closes
        /// it, so no state carries over between clicks.
        /// </summary>
        private void MnuJouer_Click(object sender, RoutedEventArgs e)
        {
            var winJouer = new WinChoiJeu();
            winJouer.ShowDialog();

        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {

            // The sender must be a MenuItem with a non-null Tag, or the cast or ToString throws; a
            // Tag with no matching case falls through and does nothing. For example, a menu item
            // whose Tag is "Grp" opens CourbeGroupes, and one tagged "grp" opens nothing because
            // the match is case-sensitive.
            switch (((MenuItem)sender).Tag.ToString())
            {
                case "Sup":                    
                    // Opens an HTML page by file name rather than a window, so nothing here waits
                    // for it to close.
                    BigService.OpenHtml("HTMLSupport.html");  break;
                case "Dip":
                    var winCoteC = new ScatterAllocPanier();
                    winCoteC.ShowDialog();
                    break;
                case "Pan":
                    var winCour = new CourbePaniers();
                    winCour.ShowDialog();
                    break;
                case "PanG":
                    var winCurF = new CourbePanierGroupe();
                    winCurF.ShowDialog();
                    break;
                case "PanS":
                    var winCurS = new CourbePanierSimul();
                    winCurS.ShowDialog();
                    break;
                case "Grp":
                    var winGrp = new CourbeGroupes();
                    winGrp.ShowDialog();
                    break;
                case "Pre":
                    var winCurP = new CourbePronoPress();
                    winCurP.ShowDialog();
                    break;
                case "Sim":
                    var winSimu = new CourbeSimulator();
                    winSimu.ShowDialog();
                    break;
                case "FT":
                    var winFT = new CourbeFavToc();
                    winFT.ShowDialog();
                    break;
                case "Cit":
                    var winStat = new StatCites();
                    winStat.ShowDialog();
                    break;
                case "Sur":
                    var winPos = new StatPosition();
                    winPos.ShowDialog();
                    break;
                case "TCit":
                    var winTC = new StatTocard();
                    winTC.ShowDialog();
                    break;
                case "FCit":
                    var winFav = new StatFavori();
                    winFav.ShowDialog();
                    break;
                case "Rcc":
                    var winC = new ScatterCoteCite();
                    winC.ShowDialog();
                    break;
                case "Ser":
                    var winN = new StatNum();
                    winN.ShowDialog();
                    break;
                case "Con":
                    // The two integer arguments are passed as fixed literals; what they control is
                    // decided inside WinConfig's constructor.
                    var winConfig = new WinConfig(160,1111);
                    winConfig.ShowDialog();
                    break;
                case "Abo":
                    var winAbon = new WinAbon();
                    winAbon.ShowDialog();
                    break;
                case "Tel":
                    var winLoad = new WinLoad();
                    winLoad.ShowDialog();
                    break;
                case "Glo":
                    var winPL = new StatPressGlobal();
                    winPL.ShowDialog();
                    break;
                case "Pri":
                    var winPrem = new StatFirstCites();
                    winPrem.ShowDialog();
                    break;
                case "Per":
                    var winCourP = new CourbePropoPanier();
                    winCourP.ShowDialog();
                    break;
                case "PerS":
                    var winCourP2 = new CourbePropoSimul();
                    winCourP2.ShowDialog();
                    break;

            }
        }

       

        /// <summary>
        /// Because every other window here is opened modally, none of them can still be open when
        /// this handler runs.
        /// </summary>
        private void CloseKZK(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Helpme(object sender, RoutedEventArgs e)
        {
           // Takes a page file name, while WinAbon passes the sender object instead, so OpenHtml
           // accepts both forms.
           BigService.OpenHtml("HTMLBegin.html");
        }
       

        #endregion

       
    }
}
