/*
 * Opens a help window whose showHtml control loads the named page from the UIHelp folder under
 * Directory.GetParent of the application base directory.
 */
using System;
using System.IO;
using System.Windows;

namespace EVVOTIX.UIHelp
{
    public partial class WinHelp : Window
    {
        public WinHelp(string p_page)
        {
            InitializeComponent();

            string pathParent = Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).FullName;
            var adress = pathParent + "\\UIHelp\\" + p_page;
            showHtml.Source = new Uri(adress);
        }
    }
}
