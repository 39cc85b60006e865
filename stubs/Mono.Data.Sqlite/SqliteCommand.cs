// Stand-in for Mono's SQLite command (Mono.Data.Sqlite.SqliteCommand): runs its SQL through
// Microsoft.Data.Sqlite on the connection's file.
using System;

namespace Mono.Data.Sqlite
{
    public class SqliteCommand : IDisposable
    {
        private readonly Microsoft.Data.Sqlite.SqliteCommand _inner;

        public SqliteCommand(string commandText, SqliteConnection connection)
        {
            _inner = new Microsoft.Data.Sqlite.SqliteCommand(commandText, connection?.Inner);
            Parameters = new SqliteParameterCollection(_inner.Parameters);
        }

        public SqliteParameterCollection Parameters { get; }

        public SqliteDataReader ExecuteReader()
        {
            return SqliteException.Wrap(() => new SqliteDataReader(_inner.ExecuteReader()));
        }

        public int ExecuteNonQuery()
        {
            return SqliteException.Wrap(() => _inner.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            return SqliteException.Wrap(() => _inner.ExecuteScalar());
        }

        public void Dispose()
        {
            _inner.Dispose();
        }
    }
}
