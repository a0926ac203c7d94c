// Stand-in for SQL Server Compact's SqlCeDataAdapter and SqlCeCommandBuilder: fills tables from
// the stand-in's readers, so the column types are those SQL CE would give.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public class SqlCeDataAdapter : DataAdapter
    {
        internal readonly SqlCeCommand SelectCommand;

        public SqlCeDataAdapter(SqlCeCommand selectCommand) { SelectCommand = selectCommand; }

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
        {
            SelectCommand = selectConnection.CreateCommand();
            SelectCommand.CommandText = selectCommandText;
        }

        public SqlCeCommand InsertCommand { get; set; }

        /// <summary>
        /// The connection must already be open, because ExecuteReader throws otherwise; the
        /// library's adapter instead opens a closed connection for the fill and closes it again.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            using (SqlCeDataReader reader = SelectCommand.ExecuteReader())
                return Fill(new[] { dataTable }, reader, 0, 0);
        }

        public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType, string srcTable)
        {
            using (SqlCeDataReader reader = SelectCommand.ExecuteReader())
                return FillSchema(dataSet, schemaType, srcTable, reader);
        }
    }

    public class SqlCeCommandBuilder
    {
        private readonly SqlCeDataAdapter adapter;

        public SqlCeCommandBuilder(SqlCeDataAdapter adapter) { this.adapter = adapter; }

        /// <summary>An INSERT of every column the adapter's SELECT reads from its table, one parameter each.</summary>
        public SqlCeCommand GetInsertCommand()
        {
            DataTable schema;
            using (SqlCeDataReader reader = adapter.SelectCommand.ExecuteReader())
                schema = reader.GetSchemaTable();
            List<string> columns = new List<string>();
            foreach (DataRow row in schema.Rows)
                columns.Add((string)row[SchemaTableColumn.BaseColumnName]);
            SqlCeCommand insert = adapter.SelectCommand.Connection.CreateCommand();
            insert.CommandText = "INSERT INTO " + schema.Rows[0][SchemaTableColumn.BaseTableName] + " (" + string.Join(", ", columns) +
                ") VALUES (@" + string.Join(", @", columns) + ")";
            foreach (string column in columns)
                insert.Parameters.Add(new SqlCeParameter("@" + column, (object)null));
            return insert;
        }
    }
}
