// Stand-in for System.Data.OleDb.OleDbDataAdapter over SQLite (see OleDbConnection.cs): Fill loads
// the rows of its command into a DataTable.
namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter
    {
        private readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            command = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            OleDbDataReader reader = command.ExecuteReader();
            foreach (string name in reader.Names)
            {
                dataTable.Columns.Add(name);
            }
            foreach (object[] row in reader.Rows)
            {
                dataTable.Rows.Add(row);
            }
            return reader.Rows.Count;
        }
    }
}
