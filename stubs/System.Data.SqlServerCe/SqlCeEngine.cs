// Stand-in for SQL Server Compact's SqlCeEngine, on SQLite files.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString) { this.connectionString = connectionString; }

        /// <summary>Creates an empty database file; fails if the file exists, as SQL CE does.</summary>
        public void CreateDatabase()
        {
            string path = SqlCeConnection.DataSource(connectionString);
            if (IO.File.Exists(path)) throw new SqlCeException("The database file already exists. [ " + path + " ]");
            SqliteConnection.CreateFile(path);
        }

        /// <summary>Nothing to do: a SQLite file has no older SQL CE format to upgrade from.</summary>
        public void Upgrade() { }

        /// <summary>Writes a compacted copy of the database to the destination's Data Source.</summary>
        public void Compact(string destConnectionString)
        {
            using (SqlCeConnection conn = new SqlCeConnection(connectionString))
            {
                conn.Open();
                SqlCeCommand cmd = conn.CreateCommand();
                cmd.CommandText = "VACUUM INTO '" + SqlCeConnection.DataSource(destConnectionString).Replace("'", "''") + "'";
                cmd.ExecuteNonQuery();
            }
        }

        public void Dispose() { }
    }
}
