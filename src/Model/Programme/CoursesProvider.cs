/*
 * Reads race data from an OLE DB database through DbAccess.getConnection, each method opening its
 * own connection and closing it before it returns normally. The one instance method fills a
 * DataTable with a single Programmes row picked by ID and departure number. The static methods
 * return single values from Courses or Programmes, or lists covering a month or a year. The list
 * methods pick a Panier, Borne or Simul column by the Jeu value, read rows in datecourse order,
 * and turn each stored code string into an int, so list positions follow race dates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using EVVOTIX.Model;
using EVVOTIX.BLL.CommonServices;
using OUTSIDER.BusinessFacade.Combinaison;

namespace EVVOTIX.Model.Programme
{
    class CoursesProvider
    {
        /// <summary>
        /// Each call to GetCourseByIDAndDep replaces both fields; a table already returned stays
        /// with its caller.
        /// </summary>
        OleDbDataAdapter adapter;
        DataTable datatable;

        /// <summary>
        /// Builds the query from both numbers, fills a new DataTable through an adapter, then
        /// closes the connection. With no match the table has its columns and zero rows.
        /// </summary>
        public DataTable GetCourseByIDAndDep(int p_numID, byte p_numDepart)
        {
            OleDbCommand oleDbCommand = new OleDbCommand();
            OleDbConnection oleDbConnection = DbAccess.getConnection();
            // Opens only when the connection is not already open, because Open throws on an open
            // connection.
            if (oleDbConnection.State != System.Data.ConnectionState.Open)
            {
                oleDbConnection.Open();
            }
            oleDbCommand.Connection = oleDbConnection;
            oleDbCommand.CommandText = "select NumDepart, Depart, NomCourse, Partant, Genre, Distance, Prix, isTierce,Lieu from programmes where ID = " + p_numID.ToString() + " AND NumDepart = " + p_numDepart.ToString();
            adapter = new OleDbDataAdapter(oleDbCommand);
            datatable = new DataTable();
            adapter.Fill(datatable);
            oleDbConnection.Close();
            return datatable;
        }

        #region -- Statics --

        /// <summary>
        /// Returns Courses.DateCourse for the ID, or a date derived from the ID when none is found.
        /// </summary>
        public static DateTime GetDateCourseByID(int p_numID)
        {
            OleDbCommand oleDbCommand = new OleDbCommand();
            DateTime d;
            OleDbConnection oleDbConnection = DbAccess.getConnection();
            if (oleDbConnection.State != System.Data.ConnectionState.Open)
            {
                oleDbConnection.Open();
            }
            oleDbCommand.Connection = oleDbConnection;
            oleDbCommand.CommandText = "select DateCourse from courses where ID = " + p_numID.ToString();
            // With no matching row ExecuteScalar returns null, and Convert.ToDateTime(null) gives
            // DateTime.MinValue, whose Year is 1.
            d = Convert.ToDateTime(oleDbCommand.ExecuteScalar());
            if (d.Year == 1)
            {
                // The substitute date comes from BigService.CreateDateByIDCourse for the same ID,
                // moved one day earlier.
                d = BigService.CreateDateByIDCourse(p_numID).AddDays(-1d);
            }
            oleDbConnection.Close();
            return d;
        }

        /// <summary>
        /// Returns Courses.Partant for the ID. A missing row gives null, which Convert.ToByte turns
        /// into 0.
        /// </summary>
        public static byte GetNbrPartant(int p_numID)
        {
            OleDbCommand oleDbCommand = new OleDbCommand();
            OleDbConnection oleDbConnection = DbAccess.getConnection();
            if (oleDbConnection.State != System.Data.ConnectionState.Open)
            {
                oleDbConnection.Open();
            }
            oleDbCommand.Connection = oleDbConnection;
            oleDbCommand.CommandText = "select Partant from courses where ID = " + p_numID.ToString();
            // A stored value above 255 makes Convert.ToByte throw OverflowException.
            byte result = Convert.ToByte(oleDbCommand.ExecuteScalar());
            oleDbConnection.Close();

            return result;
        }

        /// <summary>
        /// Counts Courses rows in the given month and year. count(lieu) skips rows whose lieu is
        /// null.
        /// </summary>
        public static byte GetNbrCourseInMonth(int p_month, int p_year)
        {
            OleDbCommand oleDbCommand = new OleDbCommand();
            OleDbConnection oleDbConnection = DbAccess.getConnection();
            // Calls Open without checking State, unlike the lookups above, so it needs
            // getConnection to return a closed connection.
            oleDbConnection.Open();
            oleDbCommand.Connection = oleDbConnection;
            oleDbCommand.CommandText = "select count(lieu) from courses where month(datecourse) = " + p_month.ToString() + " and year(datecourse) = " + p_year.ToString();
            // The count is narrowed to a byte, so more than 255 matching rows throws
            // OverflowException.
            byte result = Convert.ToByte(oleDbCommand.ExecuteScalar());

            oleDbConnection.Close();
            return result;
        }

        /// <summary>
        /// Same count as GetNbrCourseInMonth for a whole year, returned as an int, so large totals
        /// do not overflow.
        /// </summary>
        public static int GetNbrCourseInYear(int p_year)
        {
            OleDbCommand oleDbCommand = new OleDbCommand();
            OleDbConnection oleDbConnection = DbAccess.getConnection();
            oleDbConnection.Open();
            oleDbCommand.Connection = oleDbConnection;
            oleDbCommand.CommandText = "select count(lieu) from courses where year(datecourse) = " + p_year.ToString() + "";
            int result = Convert.ToInt32(oleDbCommand.ExecuteScalar());
            oleDbConnection.Close();
            return result;
        }

        /// <summary>
        /// Reads Programmes.isTierce for the ID and departure number.
        /// </summary>
        public static bool isEventRace(int p_numID, byte p_numDepart)
        {
            OleDbCommand oleDbCommand = new OleDbCommand();
            OleDbConnection oleDbConnection = DbAccess.getConnection();
            if (oleDbConnection.State != System.Data.ConnectionState.Open)
            {
                oleDbConnection.Open();
            }
            oleDbCommand.Connection = oleDbConnection;
            oleDbCommand.CommandText = "select isTierce from programmes where ID = " + p_numID.ToString() + " AND NumDepart = " + p_numDepart.ToString();
            // No matching row gives null, and Convert.ToBoolean(null) returns false, so a missing
            // row reads as false.
            bool result = Convert.ToBoolean(oleDbCommand.ExecuteScalar());
            oleDbConnection.Close();
            return result;
        }

        /// <summary>
        /// Returns one int per Courses row in the month, in date order, taken from the Panier
        /// column chosen by p_Jeu.
        /// </summary>
        public static List<int> GetPanierOfMonth(Jeu p_Jeu, string p_mois, string p_year)
        {
            string query = "";
            string tmpValue = "";
            List<int> tmpResult = new List<int>();

            OleDbConnection oleDbConnection = new OleDbConnection();
            oleDbConnection = DbAccess.getConnection();
            oleDbConnection.Open();

            // Any Jeu value other than these three leaves query empty, and ExecuteReader then
            // throws.
            if (p_Jeu == Jeu.TIERCE) { query = "select PanierT from Courses where month(datecourse)=? and year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUARTE) { query = "select PanierQ from Courses where month(datecourse)=? and year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUINTE) { query = "select PanierK from Courses where month(datecourse)=? and year(datecourse)=? ORDER BY datecourse"; }

            OleDbCommand oleDbCommand = new OleDbCommand(query, oleDbConnection);
            // OleDb binds "?" markers by position, so the month must be added before the year to
            // match the order in the query. A null argument is sent as an empty string.
            oleDbCommand.Parameters.AddWithValue("?", p_mois ?? "");
            oleDbCommand.Parameters.AddWithValue("?", p_year ?? "");
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                // A DBNull or empty cell becomes "", which selects the 555 case below.
                tmpValue = oleDbDataReader[0] == DBNull.Value || oleDbDataReader[0].ToString() == "" ? "" : oleDbDataReader[0].ToString();
                switch (tmpValue)
                {
                    // Codes P12 to P30 map to their number times ten, for example "P17" gives 170.
                    case "P12":
                        tmpResult.Add(120);
                        break;
                    case "P13":
                        tmpResult.Add(130);
                        break;
                    case "P14":
                        tmpResult.Add(140);
                        break;
                    case "P15":
                        tmpResult.Add(150);
                        break;
                    case "P16":
                        tmpResult.Add(160);
                        break;
                    case "P17":
                        tmpResult.Add(170);
                        break;
                    case "P18":
                        tmpResult.Add(180);
                        break;
                    case "P19":
                        tmpResult.Add(190);
                        break;
                    case "P20":
                        tmpResult.Add(200);
                        break;
                    case "P21":
                        tmpResult.Add(210);
                        break;
                    case "P22":
                        tmpResult.Add(220);
                        break;
                    case "P23":
                        tmpResult.Add(230);
                        break;
                    case "P24":
                        tmpResult.Add(240);
                        break;
                    case "P25":
                        tmpResult.Add(250);
                        break;
                    case "P26":
                        tmpResult.Add(260);
                        break;
                    case "P27":
                        tmpResult.Add(270);
                        break;
                    case "P28":
                        tmpResult.Add(280);
                        break;
                    case "P29":
                        tmpResult.Add(290);
                        break;
                    case "P30":
                        tmpResult.Add(300);
                        break;
                    // Empty values get 555, outside the 110 to 300 range of the other results, so
                    // every row still adds one entry.
                    case "":
                        tmpResult.Add(555);
                        break;
                    // Any code not listed, "P11" included, gives 110.
                    default:
                        tmpResult.Add(110);
                        break;
                }
            }

            oleDbDataReader.Close();
            oleDbConnection.Close();
            return tmpResult;
        }

        /// <summary>
        /// Same code mapping as GetPanierOfMonth over a whole year, with the year as the only
        /// positional parameter.
        /// </summary>
        public static List<int> GetPanierOfYear(Jeu p_Jeu, string p_year)
        {
            string query = "";
            string tmpValue = "";
            List<int> tmpResult = new List<int>();

            OleDbConnection oleDbConnection = new OleDbConnection();
            oleDbConnection = DbAccess.getConnection();
            oleDbConnection.Open();

            if (p_Jeu == Jeu.TIERCE) { query = "select PanierT from Courses where year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUARTE) { query = "select PanierQ from Courses where year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUINTE) { query = "select PanierK from Courses where year(datecourse)=? ORDER BY datecourse"; }

            OleDbCommand oleDbCommand = new OleDbCommand(query, oleDbConnection);
            oleDbCommand.Parameters.AddWithValue("?", p_year ?? "");
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                // As in the month version, DBNull or empty gives "" and so 555, and unknown codes
                // give 110, so the list has one entry per row.
                tmpValue = oleDbDataReader[0] == DBNull.Value || oleDbDataReader[0].ToString() == "" ? "" : oleDbDataReader[0].ToString();
                switch (tmpValue)
                {
                    case "P12":
                        tmpResult.Add(120);
                        break;
                    case "P13":
                        tmpResult.Add(130);
                        break;
                    case "P14":
                        tmpResult.Add(140);
                        break;
                    case "P15":
                        tmpResult.Add(150);
                        break;
                    case "P16":
                        tmpResult.Add(160);
                        break;
                    case "P17":
                        tmpResult.Add(170);
                        break;
                    case "P18":
                        tmpResult.Add(180);
                        break;
                    case "P19":
                        tmpResult.Add(190);
                        break;
                    case "P20":
                        tmpResult.Add(200);
                        break;
                    case "P21":
                        tmpResult.Add(210);
                        break;
                    case "P22":
                        tmpResult.Add(220);
                        break;
                    case "P23":
                        tmpResult.Add(230);
                        break;
                    case "P24":
                        tmpResult.Add(240);
                        break;
                    case "P25":
                        tmpResult.Add(250);
                        break;
                    case "P26":
                        tmpResult.Add(260);
                        break;
                    case "P27":
                        tmpResult.Add(270);
                        break;
                    case "P28":
                        tmpResult.Add(280);
                        break;
                    case "P29":
                        tmpResult.Add(290);
                        break;
                    case "P30":
                        tmpResult.Add(300);
                        break;
                    case "":
                        tmpResult.Add(555);
                        break;
                    default:
                        tmpResult.Add(110);
                        break;
                }
            }

            oleDbDataReader.Close();
            oleDbConnection.Close();
            return tmpResult;
        }

        /// <summary>
        /// Reads the Borne column chosen by p_Jeu for the month and maps each code to an int in
        /// date order.
        /// </summary>
        public static List<int> GetGroupesOfMonth(Jeu p_Jeu, string p_mois, string p_year)
        {
            string query = "";
            string tmpValue = "";
            List<int> tmpResult = new List<int>();

            OleDbConnection oleDbConnection = new OleDbConnection();
            oleDbConnection = DbAccess.getConnection();
            oleDbConnection.Open();

            if (p_Jeu == Jeu.TIERCE) { query = "select BorneT from Courses where month(datecourse)=? and year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUARTE) { query = "select BorneQ from Courses where month(datecourse)=? and year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUINTE) { query = "select BorneK from Courses where month(datecourse)=? and year(datecourse)=? ORDER BY datecourse"; }

            OleDbCommand oleDbCommand = new OleDbCommand(query, oleDbConnection);
            oleDbCommand.Parameters.AddWithValue("?", p_mois ?? "");
            oleDbCommand.Parameters.AddWithValue("?", p_year ?? "");
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                // Only DBNull is turned into ""; a stored empty string also reaches the 555 case
                // because it equals "".
                tmpValue = oleDbDataReader[0] == DBNull.Value ? "" : oleDbDataReader[0].ToString();
                // Codes G1 to G7 map to their number times ten, for example "G3" gives 30. With no
                // default, an unknown code adds nothing, so the list can be shorter than the row
                // count.
                switch (tmpValue)
                {
                    case "G1":
                        tmpResult.Add(10);
                        break;
                    case "G2":
                        tmpResult.Add(20);
                        break;
                    case "G3":
                        tmpResult.Add(30);
                        break;
                    case "G4":
                        tmpResult.Add(40);
                        break;
                    case "G5":
                        tmpResult.Add(50);
                        break;
                    case "G6":
                        tmpResult.Add(60);
                        break;
                    case "G7":
                        tmpResult.Add(70);
                        break;
                    case "":
                        tmpResult.Add(555);
                        break;
                }
            }

            oleDbDataReader.Close();
            oleDbConnection.Close();
            return tmpResult;
        }

        /// <summary>
        /// Year version of GetGroupesOfMonth, except that empty values are skipped instead of being
        /// added as 555.
        /// </summary>
        public static List<int> GetGroupesOfYear(Jeu p_Jeu, string p_year)
        {
            string query = "";
            string tmpValue = "";
            List<int> tmpResult = new List<int>();

            OleDbConnection oleDbConnection = new OleDbConnection();
            oleDbConnection = DbAccess.getConnection();
            oleDbConnection.Open();

            if (p_Jeu == Jeu.TIERCE) { query = "select BorneT from Courses where year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUARTE) { query = "select BorneQ from Courses where year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUINTE) { query = "select BorneK from Courses where year(datecourse)=? ORDER BY datecourse"; }

            OleDbCommand oleDbCommand = new OleDbCommand(query, oleDbConnection);
            oleDbCommand.Parameters.AddWithValue("?", p_year ?? "");
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                tmpValue = oleDbDataReader[0] == DBNull.Value ? "" : oleDbDataReader[0].ToString();
                // Skipping "" here means the year list holds only rows with a known G code and
                // never contains 555.
                if (tmpValue != "")
                {
                    switch (tmpValue)
                    {
                        case "G1":
                            tmpResult.Add(10);
                            break;
                        case "G2":
                            tmpResult.Add(20);
                            break;
                        case "G3":
                            tmpResult.Add(30);
                            break;
                        case "G4":
                            tmpResult.Add(40);
                            break;
                        case "G5":
                            tmpResult.Add(50);
                            break;
                        case "G6":
                            tmpResult.Add(60);
                            break;
                        case "G7":
                            tmpResult.Add(70);
                            break;
                    }
                }
            }

            oleDbDataReader.Close();
            oleDbConnection.Close();
            return tmpResult;
        }

        /// <summary>
        /// Reads the Simul column chosen by p_Jeu for the month and maps each code to an int in
        /// date order.
        /// </summary>
        public static List<int> GetSimulatorOfMonth(Jeu p_Jeu, string p_mois, string p_year)
        {
            string query = "";
            string tmpValue = "";

            List<int> tmpResult = new List<int>();

            OleDbConnection oleDbConnection = new OleDbConnection();
            oleDbConnection = DbAccess.getConnection();
            oleDbConnection.Open();

            if (p_Jeu == Jeu.TIERCE) { query = "select SimulT from Courses where month(datecourse)=? and year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUARTE) { query = "select SimulQ from Courses where month(datecourse)=? and year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUINTE) { query = "select SimulK from Courses where month(datecourse)=? and year(datecourse)=? ORDER BY datecourse"; }

            OleDbCommand oleDbCommand = new OleDbCommand(query, oleDbConnection);
            oleDbCommand.Parameters.AddWithValue("?", p_mois ?? "");
            oleDbCommand.Parameters.AddWithValue("?", p_year ?? "");
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                tmpValue = oleDbDataReader[0] == DBNull.Value ? "" : oleDbDataReader[0].ToString();
                // The mapping runs in descending steps: "S90" gives 50, "S75" 40, "S55" 30, "S20"
                // 20 and "S03" 10. An empty value gives 555, and any other code adds nothing.
                switch (tmpValue)
                {
                    case "S90":
                        tmpResult.Add(50);
                        break;
                    case "S75":
                        tmpResult.Add(40);
                        break;
                    case "S55":
                        tmpResult.Add(30);
                        break;
                    case "S20":
                        tmpResult.Add(20);
                        break;
                    case "S03":
                        tmpResult.Add(10);
                        break;
                    case "":
                        tmpResult.Add(555);
                        break;
                }
            }

            oleDbDataReader.Close();
            oleDbConnection.Close();
            return tmpResult;
        }

        /// <summary>
        /// Year version of GetSimulatorOfMonth; empty values and unknown codes are both skipped, so
        /// 555 never appears.
        /// </summary>
        public static List<int> GetSimulatorOfYear(Jeu p_Jeu, string p_year)
        {
            string query = "";
            string tmpValue = "";

            List<int> tmpResult = new List<int>();

            OleDbConnection oleDbConnection = new OleDbConnection();
            oleDbConnection = DbAccess.getConnection();
            oleDbConnection.Open();

            if (p_Jeu == Jeu.TIERCE) { query = "select SimulT from Courses where year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUARTE) { query = "select SimulQ from Courses where year(datecourse)=? ORDER BY datecourse"; }
            if (p_Jeu == Jeu.QUINTE) { query = "select SimulK from Courses where year(datecourse)=? ORDER BY datecourse"; }

            OleDbCommand oleDbCommand = new OleDbCommand(query, oleDbConnection);
            oleDbCommand.Parameters.AddWithValue("?", p_year ?? "");
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                tmpValue = oleDbDataReader[0] == DBNull.Value ? "" : oleDbDataReader[0].ToString();
                if (tmpValue != "")
                {
                    switch (tmpValue)
                    {
                        case "S90":
                            tmpResult.Add(50);
                            break;
                        case "S75":
                            tmpResult.Add(40);
                            break;
                        case "S55":
                            tmpResult.Add(30);
                            break;
                        case "S20":
                            tmpResult.Add(20);
                            break;
                        case "S03":
                            tmpResult.Add(10);
                            break;
                    }
                }
            }

            oleDbDataReader.Close();
            oleDbConnection.Close();
            return tmpResult;
        }

        /// <summary>
        /// Returns the raw Simul code for one race ID as a string, for example "S55", without the
        /// number mapping used by the month and year methods.
        /// </summary>
        public static string GetSimulatorOfDay(Jeu p_Jeu, int p_id)
        {
            string query = "";
            object tmpValue = "";

            List<int> tmpResult = new List<int>();

            OleDbConnection oleDbConnection = new OleDbConnection();
            oleDbConnection = DbAccess.getConnection();
            oleDbConnection.Open();

            // Only the ID is placed in the text; a Jeu other than these three leaves the query
            // empty.
            if (p_Jeu == Jeu.TIERCE) { query = "select SimulT from Courses where ID = " + p_id.ToString(); }
            if (p_Jeu == Jeu.QUARTE) { query = "select SimulQ from Courses where ID = " + p_id.ToString(); }
            if (p_Jeu == Jeu.QUINTE) { query = "select SimulK from Courses where ID = " + p_id.ToString(); }

            OleDbCommand oleDbCommand = new OleDbCommand(query, oleDbConnection);
            try
            {
                // If a NullReferenceException is raised while the query runs, the result falls
                // back to "".
                tmpValue = oleDbCommand.ExecuteScalar();
            }
            catch (NullReferenceException)
            {
                tmpValue = "";
            }

            // No matching row gives null, which is turned into "". A DBNull cell also comes out as
            // "" through ToString.
            if (tmpValue == null)
            {
                tmpValue = "";
            }

            oleDbConnection.Close();
            return tmpValue.ToString();
        }

        #endregion -- Statics --
    }
}
