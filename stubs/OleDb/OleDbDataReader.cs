// Stand-in for System.Data.OleDb.OleDbDataReader over SQLite (see OleDbConnection.cs). The rows are
// read at once, so no SQLite lock outlives the call; names are looked up without regard to case
// and a NULL comes back as DBNull.Value.
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader
    {
        private readonly List<object[]> rows = new List<object[]>();
        private readonly Dictionary<string, int> ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private int current = -1;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                ordinals.TryAdd(reader.GetName(i), i);
            }
            while (reader.Read())
            {
                var values = new object[reader.FieldCount];
                reader.GetValues(values);
                rows.Add(values);
            }
        }

        internal IEnumerable<string> Names { get { return ordinals.Keys; } }
        internal List<object[]> Rows { get { return rows; } }

        public bool HasRows { get { return rows.Count > 0; } }

        public object this[int ordinal] { get { return rows[current][ordinal]; } }

        public object this[string name] { get { return rows[current][ordinals[name]]; } }

        public bool Read()
        {
            return ++current < rows.Count;
        }

        public void Close()
        {
        }
    }
}
