/*
 * Builds an unopened OLE DB connection to a password-protected Access database kept in a
 * DataAccess folder beside the running assembly.
 */
using EVVOTIX;
using System.Data.OleDb;
using System.Reflection;
using System.Windows;

namespace EVVOTIX
{
    public static class DbAccess
    {

        public static OleDbConnection getConnection()
        {
            OleDbConnection conn = new OleDbConnection();
            // Uses the assembly's folder rather than the working directory, so the database path
            // stays the same however the app is launched.
            string folderExe = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                                                                                        
            conn.ConnectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source = " + folderExe + @"\DataAccess\DbPelvonia.accde;Jet OLEDB:Database Password=<database-password>";
                                        
            // The connection is returned unopened; callers open it and own its disposal.
            return conn;
        }
    }
}
