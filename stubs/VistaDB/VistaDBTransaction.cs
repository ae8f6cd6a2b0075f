// Stand-in for VistaDB.Provider.VistaDBTransaction of the VistaDB 5 engine (not served): an SQLite
// transaction through Mono.Data.Sqlite.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace VistaDB.Provider
{
    /// <summary>
    /// Transaction on a <see cref="VistaDBConnection"/>.
    /// </summary>
    public sealed class VistaDBTransaction : DbTransaction
    {
        private readonly VistaDBConnection _connection;
        private readonly SqliteTransaction _inner;

        internal VistaDBTransaction(VistaDBConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            _inner = inner;
        }

        internal SqliteTransaction Inner
        {
            get { return _inner; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return _inner.IsolationLevel; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
        }

        public override void Commit()
        {
            _inner.Commit();
        }

        public override void Rollback()
        {
            _inner.Rollback();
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
