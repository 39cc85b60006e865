// Stand-in for Mono's SQLite transaction (Mono.Data.Sqlite.SqliteTransaction): a Microsoft.Data.Sqlite
// transaction on the connection; the connection's commands run in it until Commit or Rollback.
using System;

namespace Mono.Data.Sqlite
{
    public class SqliteTransaction : IDisposable
    {
        private readonly SqliteConnection _connection;

        internal SqliteTransaction(SqliteConnection connection)
        {
            _connection = connection;
            Inner = SqliteException.Wrap(() => connection.Inner.BeginTransaction());
        }

        internal Microsoft.Data.Sqlite.SqliteTransaction Inner { get; }

        public void Commit()
        {
            SqliteException.Wrap(() => Inner.Commit());
        }

        public void Rollback()
        {
            SqliteException.Wrap(() => Inner.Rollback());
        }

        public void Dispose()
        {
            Inner.Dispose();
            _connection.Transaction = null;
        }
    }
}
