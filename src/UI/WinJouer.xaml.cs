/*
 * Day-programme window: picking a date converts it to an ID with BigService.CreateIDCourse and
 * loads that day's rows from ProgrammeProvider into the grid. As each row loads, column 7 decides
 * its highlight and column 8 fills the location label. The date handler must run before any rows
 * appear, since it sets both fields and rebinds the grid.
 */
using EVVOTIX.BLL.CommonServices;
using EVVOTIX.Model.Programme;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace EVVOTIX.UI
{
    /// <summary>
    /// Logique d'interaction pour ObsoWinJouer.xaml
    /// </summary>
    public partial class WinJouer : Window
    {
        #region variables locales

        /// <summary>
        /// ID and date of the most recently picked day, always set together when the date changes.
        /// </summary>
        private int l_numID;
        private DateTime l_dateCourse;
        #endregion

        #region proprietes
        #endregion

        #region constructeur
        public WinJouer()
        {
            InitializeComponent();
        }

        #endregion

        #region methodes

        private void BindDataGrid(int numID)
        {
            lblError.Content = "";
            lblLieu.Content = "";
            // Unbinds the old view first; if GetProgramme throws, the grid stays empty with both
            // labels cleared.
            gvData.ItemsSource = null;
            ProgrammeProvider obj = new ProgrammeProvider();
            var allCoursesD = obj.GetProgramme(numID);
            gvData.ItemsSource = allCoursesD.AsDataView();
            // An empty table still stays bound, so the grid shows no rows and the label explains
            // why.
            if (allCoursesD.Rows.Count == 0)
                lblError.Content = "Aucune course à cette date...";
        }

        #endregion

        private void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the date fires this event with no value; returning keeps the previous ID
            // and grid.
            if (!calendra.SelectedDate.HasValue)
                return;
            l_numID = BigService.CreateIDCourse(calendra.SelectedDate.Value);
            l_dateCourse = calendra.SelectedDate.Value;
            BindDataGrid(l_numID);
        }

        private void gvData_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            DataGridRow row = e.Row;
            DataRowView rowView = row.Item as DataRowView;

            if (rowView != null)
            {
                // Columns are read by position, so they must follow the column order GetProgramme
                // returns; any value whose text contains "True" gets the orange background.
                if (rowView.Row.ItemArray[7].ToString().Contains("True"))
                    row.Background = new SolidColorBrush(Color.FromRgb(255, 189, 25));


                // Overwritten for each row that loads, so the label shows the location of the last
                // row loaded.
                lblLieu.Content = rowView.Row.ItemArray[8].ToString();
            }

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The parameter must parse as a byte (0–255); otherwise Convert.ToByte throws before
            // Close runs.
            int choix = Convert.ToByte(((Button)sender).CommandParameter.ToString());

            Close();
        }

        private void Retour_Click(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        private void Valider_Click(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
