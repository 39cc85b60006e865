// Stand-in for Mono's SQLite command (Mono.Data.Sqlite.SqliteCommand): runs its SQL through
// Microsoft.Data.Sqlite on the connection's file, in the connection's open transaction if any.
using System;
using System.Data;

namespace Mono.Data.Sqlite
{
    public class SqliteCommand : IDbCommand
    {
        private readonly Microsoft.Data.Sqlite.SqliteCommand _inner;
        private readonly SqliteConnection _connection;

        public SqliteCommand(string commandText, SqliteConnection connection)
        {
            _inner = new Microsoft.Data.Sqlite.SqliteCommand(commandText, connection?.Inner);
            Parameters = new SqliteParameterCollection(_inner.Parameters);
            _connection = connection;
        }

        private void JoinTransaction()
        {
            _inner.Transaction = _connection?.Transaction?.Inner;
        }

        public SqliteParameterCollection Parameters { get; }

        public SqliteDataReader ExecuteReader()
        {
            JoinTransaction();
            return SqliteException.Wrap(() => new SqliteDataReader(_inner.ExecuteReader()));
        }

        public int ExecuteNonQuery()
        {
            JoinTransaction();
            return SqliteException.Wrap(() => _inner.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            JoinTransaction();
            return SqliteException.Wrap(() => _inner.ExecuteScalar());
        }

        string IDbCommand.CommandText { get => _inner.CommandText; set => _inner.CommandText = value; }

        int IDbCommand.CommandTimeout { get => _inner.CommandTimeout; set => _inner.CommandTimeout = value; }

        CommandType IDbCommand.CommandType { get => _inner.CommandType; set => _inner.CommandType = value; }

        /// <summary>
        /// Setting Connection, or Transaction below, throws in this stub, whereas Mono's command
        /// lets both be set.
        /// </summary>
        IDbConnection IDbCommand.Connection { get => _inner.Connection; set => throw new NotSupportedException(); }

        IDataParameterCollection IDbCommand.Parameters => _inner.Parameters;

        IDbTransaction IDbCommand.Transaction { get => _inner.Transaction; set => throw new NotSupportedException(); }

        UpdateRowSource IDbCommand.UpdatedRowSource { get => _inner.UpdatedRowSource; set => _inner.UpdatedRowSource = value; }

        void IDbCommand.Cancel() => _inner.Cancel();

        IDbDataParameter IDbCommand.CreateParameter() => _inner.CreateParameter();

        IDataReader IDbCommand.ExecuteReader() => ExecuteReader();

        /// <summary>
        /// The behavior argument is ignored in this stub, whereas Mono's command honours it, for
        /// example closing the connection with the reader under CloseConnection.
        /// </summary>
        IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior) => ExecuteReader();

        void IDbCommand.Prepare() => _inner.Prepare();

        public void Dispose()
        {
            _inner.Dispose();
        }
    }
}
