// Stand-in for SQL Server Compact's SqlCeCommand, SqlCeParameter and SqlCeParameterCollection.
// The command keeps its own text and parameters and runs each Execute on a fresh SQLite command,
// so its text may change while a reader from it is open. The T-SQL forms SQLite refuses or reads
// differently are rewritten at execution; the caller's text stays as written.
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeCommand : IDisposable
    {
        private readonly SqlCeConnection connection;
        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        internal SqlCeCommand(SqlCeConnection connection) { this.connection = connection; }

        internal SqlCeConnection Connection { get { return connection; } }

        public string CommandText { get; set; }

        public SqlCeParameterCollection Parameters { get { return parameters; } }

        public SqlCeTransaction Transaction { get; set; }

        /// <summary>Nothing to do: each Execute prepares its own SQLite statement.</summary>
        public void Prepare() { }

        private SqliteCommand Build()
        {
            if (connection == null || connection.Inner == null)
                throw new InvalidOperationException("The connection is not open.");
            SqliteCommand cmd = connection.Inner.CreateCommand();
            cmd.CommandText = Rewrite(CommandText);
            foreach (SqlCeParameter p in parameters.List)
                cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.BoundValue()));
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Build())
            {
                try { return cmd.ExecuteNonQuery(); }
                catch (SqliteException e) { throw new SqlCeException(e); }
            }
        }

        public object ExecuteScalar()
        {
            using (SqlCeDataReader reader = ExecuteReader())
                return reader.Read() ? reader.GetValue(0) : null;
        }

        public SqlCeDataReader ExecuteReader()
        {
            SqliteCommand cmd = Build();
            try { return new SqlCeDataReader(cmd, cmd.ExecuteReader()); }
            catch (SqliteException e) { cmd.Dispose(); throw new SqlCeException(e); }
        }

        public void Dispose() { }

        private static readonly KeyValuePair<Regex, string>[] rewrites =
        {
            Rule(@"^(\s*)INSERT\s+(?!INTO\b)", "$1INSERT INTO "),
            Rule(@"@@IDENTITY", "last_insert_rowid()"),
            Rule(@"^(\s*SELECT\s+)top\s*\(\s*(\d+)\s*\)([\s\S]*?);?\s*$", "$1$3 LIMIT $2"),
            Rule(@"dateadd\(\s*day\s*,\s*datediff\(\s*day\s*,\s*0\s*,\s*getdate\(\)\s*\)\s*,\s*0\s*\)", "datetime('now','localtime','start of day')"),
            Rule(@"(=\s*)'TRUE'", "${1}1"),
            Rule(@"(=\s*)'FALSE'", "${1}0"),
            // DATETIME values are stored as text with seconds; a literal without them means :00.
            Rule(@"'(\d{4}-\d\d-\d\d \d\d:\d\d)'", "'$1:00'"),
            // SQLite returns MAX of a DATETIME column as text; the newest row keeps the column's type.
            Rule(@"^(\s*SELECT\s+)MAX\(\s*([\w.]+)\s*\)(\s+FROM\s(?:(?!\b(?:GROUP|ORDER)\s+BY\b)[\s\S])*?);?\s*$", "$1$2$3 ORDER BY $2 DESC LIMIT 1"),
        };

        private static KeyValuePair<Regex, string> Rule(string pattern, string replacement)
        {
            return new KeyValuePair<Regex, string>(new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant), replacement);
        }

        /// <summary>The SQLite form of a SQL CE statement.</summary>
        internal static string Rewrite(string sql)
        {
            foreach (KeyValuePair<Regex, string> rule in rewrites)
                sql = rule.Key.Replace(sql ?? string.Empty, rule.Value);
            return sql;
        }
    }

    public class SqlCeParameter
    {
        public SqlCeParameter(string parameterName, SqlDbType dbType) : this(parameterName, dbType, 0) { }

        public SqlCeParameter(string parameterName, SqlDbType dbType, int size)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
            Size = size;
        }

        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            SqlDbType = SqlDbType.Variant;
            Value = value;
        }

        internal string ParameterName { get; private set; }
        internal SqlDbType SqlDbType { get; private set; }
        internal int Size { get; private set; }

        public object Value { get; set; }
        public byte Precision { get; set; }
        public byte Scale { get; set; }

        /// <summary>The value as SQL CE would store it: NCHAR padded to its size, decimals rounded to their scale.</summary>
        internal object BoundValue()
        {
            if (Value == null || Value is DBNull) return DBNull.Value;
            if (SqlDbType == SqlDbType.NChar && Size > 0) return Value.ToString().PadRight(Size);
            if (SqlDbType == SqlDbType.Decimal && Precision > 0) return Math.Round(Convert.ToDecimal(Value), Scale);
            return Value;
        }
    }

    public class SqlCeParameterCollection
    {
        internal readonly List<SqlCeParameter> List = new List<SqlCeParameter>();

        public SqlCeParameter this[string parameterName]
        {
            get
            {
                SqlCeParameter p = List.Find(x => string.Equals(x.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
                if (p == null) throw new IndexOutOfRangeException("No parameter " + parameterName + ".");
                return p;
            }
        }

        public SqlCeParameter Add(SqlCeParameter value) { List.Add(value); return value; }

        public SqlCeParameter Add(string parameterName, SqlDbType type) { return Add(new SqlCeParameter(parameterName, type)); }

        public SqlCeParameter Add(string parameterName, SqlDbType type, int size) { return Add(new SqlCeParameter(parameterName, type, size)); }

        public void Clear() { List.Clear(); }
    }
}
