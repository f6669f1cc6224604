// Stand-in for System.Data.OleDb.OleDbConnection: Microsoft Access (ACE OLE DB) cannot run here, so
// the connection opens the database named by "Data Source" as a SQLite file. When that file does
// not exist it is created from the schema file beside it (same name, ".sql"). The provider and
// the database password of the connection string have no SQLite counterpart and are ignored.
using System.Globalization;
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection
    {
        internal SqliteConnection Inner;

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        public void Open()
        {
            string path = DataSource();
            bool create = !File.Exists(path);
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            Inner.Open();
            // Access's day(), month() and year() of a Date/Time column.
            Inner.CreateFunction("day", (object value) => DatePart(value, d => d.Day));
            Inner.CreateFunction("month", (object value) => DatePart(value, d => d.Month));
            Inner.CreateFunction("year", (object value) => DatePart(value, d => d.Year));
            if (create)
            {
                var schema = Inner.CreateCommand();
                schema.CommandText = File.ReadAllText(Path.ChangeExtension(path, ".sql"));
                schema.ExecuteNonQuery();
            }
        }

        public void Close()
        {
            if (Inner != null) Inner.Close();
        }

        private string DataSource()
        {
            foreach (string part in ConnectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    return part.Substring(eq + 1).Trim().Replace('\\', Path.DirectorySeparatorChar);
                }
            }
            throw new ArgumentException("No Data Source in the connection string.");
        }

        private static object DatePart(object value, Func<DateTime, int> part)
        {
            if (value is string text && OleDbCommand.TryParseDate(text, out DateTime date)) return part(date);
            return null;
        }
    }
}
