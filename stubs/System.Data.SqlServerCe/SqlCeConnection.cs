// Stand-in for SQL Server Compact's SqlCeConnection and SqlCeTransaction: a connection to a SQLite
// file through Mono.Data.Sqlite. Only Data Source is kept from the connection string.
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : IDisposable
    {
        internal SqliteConnection Inner;

        public SqlCeConnection() { }

        public SqlCeConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; set; }

        public ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }

        /// <summary>The Data Source of a SQL CE connection string, with the path separators of this system.</summary>
        internal static string DataSource(string connectionString)
        {
            foreach (string part in (connectionString ?? string.Empty).Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Replace(" ", string.Empty).Equals("DataSource", StringComparison.OrdinalIgnoreCase))
                    return part.Substring(eq + 1).Trim().Trim('\'', '"').Replace('\\', IO.Path.DirectorySeparatorChar);
            }
            return string.Empty;
        }

        public void Open()
        {
            Close();
            Inner = new SqliteConnection("Data Source=" + DataSource(ConnectionString) + ";FailIfMissing=True");
            try { Inner.Open(); }
            catch (SqliteException e) { Inner.Dispose(); Inner = null; throw new SqlCeException(e); }
        }

        public void Close()
        {
            if (Inner != null) { Inner.Dispose(); Inner = null; }
        }

        public void Dispose() { Close(); }

        public SqlCeCommand CreateCommand() { return new SqlCeCommand(this); }

        public SqlCeTransaction BeginTransaction()
        {
            try { return new SqlCeTransaction(Inner.BeginTransaction()); }
            catch (SqliteException e) { throw new SqlCeException(e); }
        }
    }

    /// <summary>A SQLite transaction; SQLite joins every command of the connection to it.</summary>
    public class SqlCeTransaction : IDisposable
    {
        private readonly SqliteTransaction inner;

        internal SqlCeTransaction(SqliteTransaction inner) { this.inner = inner; }

        public void Commit()
        {
            try { inner.Commit(); }
            catch (SqliteException e) { throw new SqlCeException(e); }
        }

        public void Rollback()
        {
            try { inner.Rollback(); }
            catch (SqliteException e) { throw new SqlCeException(e); }
        }

        public void Dispose() { inner.Dispose(); }
    }
}
