// Stand-in for Mono's SQLite command parameters (Mono.Data.Sqlite.SqliteParameterCollection): a null
// value is bound as NULL, as in Mono.
using System;

namespace Mono.Data.Sqlite
{
    public class SqliteParameterCollection
    {
        private readonly Microsoft.Data.Sqlite.SqliteParameterCollection _inner;

        internal SqliteParameterCollection(Microsoft.Data.Sqlite.SqliteParameterCollection inner)
        {
            _inner = inner;
        }

        public void AddWithValue(string parameterName, object value)
        {
            _inner.AddWithValue(parameterName, value ?? DBNull.Value);
        }
    }
}
