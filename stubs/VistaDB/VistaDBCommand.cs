// Stand-in for VistaDB.Provider.VistaDBCommand of the VistaDB 5 engine (not served): an SQLite
// command through Mono.Data.Sqlite. The T-SQL text is handed on as it is, except for the forms
// SQLite lacks, which are translated: "TOP n", "@@IDENTITY", "DELETE alias FROM ... JOIN ..." and
// statements of one batch that are not separated by ';'.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace VistaDB.Provider
{
    /// <summary>
    /// Command on a <see cref="VistaDBConnection"/>.
    /// </summary>
    public sealed class VistaDBCommand : DbCommand
    {
        private const RegexOptions OPTIONS = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        /// <summary>
        /// A DELETE or SELECT @@IDENTITY that starts a new statement without a ';' before it (not
        /// the first statement in a trigger body).
        /// </summary>
        private static readonly Regex MissingSeparator = new Regex(@"(?<=[^;\s])(?<!\bBEGIN)(\s+)(?=DELETE\s+(?:\w+\s+)?FROM\s|SELECT\s+@@IDENTITY)", OPTIONS);

        /// <summary>
        /// DELETE alias FROM Table [AS] alias INNER JOIN ... up to the end of the statement.
        /// </summary>
        private static readonly Regex DeleteJoin = new Regex(@"DELETE\s+(\w+)\s+FROM\s+(\w+)\s+(?:AS\s+)?\1\s+(INNER\s+JOIN\s[^;]*)", OPTIONS);

        /// <summary>
        /// SELECT TOP n ... up to the end of the statement.
        /// </summary>
        private static readonly Regex SelectTop = new Regex(@"SELECT\s+TOP\s+(\d+)\s([^;]*)", OPTIONS);

        private readonly SqliteCommand _inner = new SqliteCommand();
        private VistaDBConnection _connection;
        private VistaDBTransaction _transaction;

        /// <summary>
        /// Turns the T-SQL forms that SQLite lacks into SQLite's forms; all else stays.
        /// </summary>
        internal static string Translate(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }
            sql = MissingSeparator.Replace(sql, ";$1");
            sql = Regex.Replace(sql, @"@@IDENTITY", "last_insert_rowid()", OPTIONS);
            sql = DeleteJoin.Replace(sql, "DELETE FROM $2 WHERE rowid IN (SELECT $1.rowid FROM $2 AS $1 $3)");
            sql = SelectTop.Replace(sql, m => string.Format("SELECT {0} LIMIT {1} ", m.Groups[2].Value.TrimEnd(), m.Groups[1].Value));
            return sql;
        }

        public override string CommandText
        {
            get { return _inner.CommandText; }
            set { _inner.CommandText = Translate(value); }
        }

        public override int CommandTimeout
        {
            get { return _inner.CommandTimeout; }
            set { _inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return _inner.CommandType; }
            set { _inner.CommandType = value; }
        }

        public override bool DesignTimeVisible
        {
            get { return _inner.DesignTimeVisible; }
            set { _inner.DesignTimeVisible = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return _inner.UpdatedRowSource; }
            set { _inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set
            {
                _connection = (VistaDBConnection)value;
                _inner.Connection = _connection == null ? null : _connection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _inner.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set
            {
                _transaction = (VistaDBTransaction)value;
                _inner.Transaction = _transaction == null ? null : _transaction.Inner;
            }
        }

        public override void Cancel()
        {
            _inner.Cancel();
        }

        public override int ExecuteNonQuery()
        {
            return _inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return _inner.ExecuteScalar();
        }

        public override void Prepare()
        {
            _inner.Prepare();
        }

        protected override DbParameter CreateDbParameter()
        {
            return _inner.CreateParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return _inner.ExecuteReader(behavior);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
