// Stand-in for Mono's SQLite exception (Mono.Data.Sqlite.SqliteException): the error of a
// Microsoft.Data.Sqlite call, with its SQLite result code as ErrorCode.
using System;
using System.Data.Common;

namespace Mono.Data.Sqlite
{
    public class SqliteException : DbException
    {
        public SqliteException(SQLiteErrorCode errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public new SQLiteErrorCode ErrorCode { get; }

        /// <summary>
        /// Runs a Microsoft.Data.Sqlite call, turning its SqliteException into this one (primary
        /// result code only).
        /// </summary>
        internal static T Wrap<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (Microsoft.Data.Sqlite.SqliteException e)
            {
                throw new SqliteException((SQLiteErrorCode)(e.SqliteErrorCode & 0xff), e.Message);
            }
        }

        internal static void Wrap(Action call)
        {
            Wrap(() => { call(); return 0; });
        }
    }
}
