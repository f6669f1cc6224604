/*
 * Loads the full race programme for one ID into a DataTable, using the same column list as
 * CoursesProvider.GetCourseByIDAndDep but without the departure filter.
 */
using System.Data;
using System.Data.OleDb;
using System.Linq;
using EVVOTIX.Model;

namespace EVVOTIX.Model.Programme
{
    class ProgrammeProvider
    {
        OleDbDataAdapter adapter;
        DataTable datatable;

        public DataTable GetProgramme(int numID)
        {
            OleDbCommand oleDbCommand = new OleDbCommand();
            OleDbConnection oleDbConnection = DbAccess.getConnection();
            if (oleDbConnection.State != System.Data.ConnectionState.Open)
            {
                oleDbConnection.Open();
            }
            oleDbCommand.Connection = oleDbConnection;
            // Rows are sorted by NumDepart so the table follows departure order; an unknown ID
            // gives an empty table.
            oleDbCommand.CommandText = "select NumDepart, Depart, NomCourse, Partant, Genre, Distance, Prix, isTierce,Lieu from Programmes where ID = " + numID.ToString() + " ORDER By NumDepart";
            adapter = new OleDbDataAdapter(oleDbCommand);
            datatable = new DataTable();
            adapter.Fill(datatable);
            oleDbConnection.Close();
            return datatable;
        }
    }
}
