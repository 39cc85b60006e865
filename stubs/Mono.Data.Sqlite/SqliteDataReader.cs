// Stand-in for Mono's SQLite data reader (Mono.Data.Sqlite.SqliteDataReader): reads the rows of a
// Microsoft.Data.Sqlite reader.
using System;

namespace Mono.Data.Sqlite
{
    public class SqliteDataReader : IDisposable
    {
        private readonly Microsoft.Data.Sqlite.SqliteDataReader _inner;

        internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader inner)
        {
            _inner = inner;
        }

        public object this[string name] => SqliteException.Wrap(() => _inner[name]);

        public bool Read()
        {
            return SqliteException.Wrap(() => _inner.Read());
        }

        public string GetString(int ordinal)
        {
            return SqliteException.Wrap(() => _inner.GetString(ordinal));
        }

        public int GetInt32(int ordinal)
        {
            return SqliteException.Wrap(() => _inner.GetInt32(ordinal));
        }

        public void Dispose()
        {
            _inner.Dispose();
        }
    }
}
