// Stand-in for System.Data.OleDb.OleDbCommand over SQLite (see OleDbConnection.cs). Before it runs,
// the SQL is given the meaning Access gives it: positional "?" parameters are bound in order
// whatever their names; day(), month() and year() compare equal to 3, '3' and a bound "3" alike;
// dates written as DateTime.ToString() text, bound or quoted, are stored as sortable ISO text;
// a duplicate key fails with a message that speaks of "doublons", as Access does in French.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand
    {
        private const string IsoDate = "yyyy-MM-dd HH:mm:ss";
        private static readonly Regex DateFunction = new Regex(@"\b(day|month|year)\s*\(([^()]*)\)", RegexOptions.IgnoreCase);

        public OleDbCommand() { Parameters = new OleDbParameterCollection(); }

        public OleDbCommand(string commandText, OleDbConnection connection) : this()
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; }

        public OleDbDataReader ExecuteReader()
        {
            using (SqliteDataReader reader = Prepare().ExecuteReader())
            {
                return new OleDbDataReader(reader);
            }
        }

        public object ExecuteScalar()
        {
            return Prepare().ExecuteScalar();
        }

        public int ExecuteNonQuery()
        {
            try
            {
                return Prepare().ExecuteNonQuery();
            }
            catch (SqliteException ex) when (ex.SqliteExtendedErrorCode == 1555 || ex.SqliteExtendedErrorCode == 2067)
            {
                throw new InvalidOperationException("Les modifications n'ont pas abouti car elles créeraient des doublons dans l'index ou la clé primaire.", ex);
            }
        }

        internal static bool TryParseDate(string text, out DateTime date)
        {
            return DateTime.TryParseExact(text, IsoDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date);
        }

        // A text that DateTime.ToString() wrote in the current culture becomes ISO text.
        private static string Normalize(string text)
        {
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date) && date.ToString() == text)
            {
                return date.ToString(IsoDate, CultureInfo.InvariantCulture);
            }
            return text;
        }

        private SqliteCommand Prepare()
        {
            var sql = new StringBuilder();
            int parameter = 0;
            int i = 0;
            while (i < CommandText.Length)
            {
                char c = CommandText[i];
                if (c == '\'')
                {
                    int end = CommandText.IndexOf('\'', i + 1);
                    if (end < 0) end = CommandText.Length - 1;
                    sql.Append('\'').Append(Normalize(CommandText.Substring(i + 1, end - i - 1))).Append('\'');
                    i = end + 1;
                    continue;
                }
                if (c == '?') sql.Append("@p").Append(parameter++);
                else sql.Append(c);
                i++;
            }
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = DateFunction.Replace(sql.ToString(), "CAST($1($2) AS INTEGER)");
            for (int p = 0; p < parameter && p < Parameters.Values.Count; p++)
            {
                object value = Parameters.Values[p];
                command.Parameters.AddWithValue("@p" + p, value is string text ? Normalize(text) : value ?? DBNull.Value);
            }
            return command;
        }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        // OleDb binds by position: the name is not used.
        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }
    }
}
