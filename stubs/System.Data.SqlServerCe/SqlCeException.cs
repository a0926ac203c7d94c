// Stand-in for SQL Server Compact's SqlCeException, SqlCeError and SqlCeErrorCollection: carries
// the SQLite error that stopped a statement.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        private readonly SqlCeErrorCollection errors = new SqlCeErrorCollection();

        internal SqlCeException(string message) : base(message)
        {
            errors.List.Add(new SqlCeError(HResult, message, 0, "SQL Server Compact"));
        }

        internal SqlCeException(SqliteException e) : base(e.Message, e)
        {
            // NativeError gets SQLite's result code (19 for a constraint), not a SQL CE error
            // number.
            errors.List.Add(new SqlCeError(e.HResult, e.Message, (int)e.ErrorCode, e.Source));
        }

        public SqlCeErrorCollection Errors { get { return errors; } }
    }

    public class SqlCeErrorCollection : IEnumerable
    {
        internal readonly List<SqlCeError> List = new List<SqlCeError>();

        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }

    public class SqlCeError
    {
        internal SqlCeError(int hResult, string message, int nativeError, string source)
        {
            HResult = hResult;
            Message = message;
            NativeError = nativeError;
            Source = source;
        }

        public int HResult { get; private set; }
        public string Message { get; private set; }
        public int NativeError { get; private set; }
        public string Source { get; private set; }
        /// <summary>
        /// Zeros and empty strings here, where SQL CE fills them for some errors.
        /// </summary>
        public int[] NumericErrorParameters { get { return new int[3]; } }
        public string[] ErrorParameters { get { return new[] { string.Empty, string.Empty, string.Empty }; } }
    }
}
