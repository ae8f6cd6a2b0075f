// Stand-in for VistaDB.Provider.VistaDBConnection of the VistaDB 5 engine (not served): a
// connection to an SQLite file through Mono.Data.Sqlite. The VistaDB connection string
// ("Data Source=...;Pooling=true;Open Mode=NonExclusiveReadWrite;") is passed on unchanged.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace VistaDB.Provider
{
    /// <summary>
    /// Connection to a database file.
    /// </summary>
    public sealed class VistaDBConnection : DbConnection
    {
        private readonly SqliteConnection _inner = new SqliteConnection();

        /// <summary>
        /// Closes the pooled connections of all databases.
        /// </summary>
        public static void ClearAllPools()
        {
            SqliteConnection.ClearAllPools();
        }

        internal SqliteConnection Inner
        {
            get { return _inner; }
        }

        public override string ConnectionString
        {
            get { return _inner.ConnectionString; }
            set { _inner.ConnectionString = value; }
        }

        public override string Database
        {
            get { return _inner.Database; }
        }

        public override string DataSource
        {
            get { return _inner.DataSource; }
        }

        public override string ServerVersion
        {
            get { return _inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return _inner.State; }
        }

        public override void ChangeDatabase(string databaseName)
        {
            _inner.ChangeDatabase(databaseName);
        }

        public override void Open()
        {
            _inner.Open();
        }

        public override void Close()
        {
            _inner.Close();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new VistaDBTransaction(this, _inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new VistaDBCommand { Connection = this };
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
