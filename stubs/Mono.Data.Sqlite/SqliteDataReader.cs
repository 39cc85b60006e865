// Stand-in for Mono's SQLite data reader (Mono.Data.Sqlite.SqliteDataReader): reads the rows of a
// Microsoft.Data.Sqlite reader.
using System;
using System.Data;

namespace Mono.Data.Sqlite
{
    public class SqliteDataReader : IDataReader
    {
        private readonly Microsoft.Data.Sqlite.SqliteDataReader _inner;

        internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader inner)
        {
            _inner = inner;
        }

        public object this[string name] => SqliteException.Wrap(() => _inner[name]);

        public object this[int ordinal] => SqliteException.Wrap(() => _inner[ordinal]);

        public bool HasRows => _inner.HasRows;

        public int FieldCount => _inner.FieldCount;

        public string GetName(int ordinal) => _inner.GetName(ordinal);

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

        int IDataReader.Depth => _inner.Depth;

        bool IDataReader.IsClosed => _inner.IsClosed;

        int IDataReader.RecordsAffected => _inner.RecordsAffected;

        void IDataReader.Close() => _inner.Close();

        DataTable IDataReader.GetSchemaTable() => _inner.GetSchemaTable();

        bool IDataReader.NextResult() => SqliteException.Wrap(() => _inner.NextResult());

        /// <summary>
        /// From here down, the getters can be reached only through IDataRecord in this stub,
        /// whereas Mono's reader has them as public methods. Code that calls reader.GetInt64 or
        /// reader.GetBoolean directly on the class therefore does not compile against this stub.
        /// </summary>
        bool IDataRecord.GetBoolean(int i) => _inner.GetBoolean(i);

        byte IDataRecord.GetByte(int i) => _inner.GetByte(i);

        long IDataRecord.GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) => _inner.GetBytes(i, fieldOffset, buffer, bufferoffset, length);

        char IDataRecord.GetChar(int i) => _inner.GetChar(i);

        long IDataRecord.GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) => _inner.GetChars(i, fieldoffset, buffer, bufferoffset, length);

        IDataReader IDataRecord.GetData(int i) => ((IDataRecord)_inner).GetData(i);

        string IDataRecord.GetDataTypeName(int i) => _inner.GetDataTypeName(i);

        DateTime IDataRecord.GetDateTime(int i) => _inner.GetDateTime(i);

        decimal IDataRecord.GetDecimal(int i) => _inner.GetDecimal(i);

        double IDataRecord.GetDouble(int i) => _inner.GetDouble(i);

        Type IDataRecord.GetFieldType(int i) => _inner.GetFieldType(i);

        float IDataRecord.GetFloat(int i) => _inner.GetFloat(i);

        Guid IDataRecord.GetGuid(int i) => _inner.GetGuid(i);

        short IDataRecord.GetInt16(int i) => _inner.GetInt16(i);

        long IDataRecord.GetInt64(int i) => _inner.GetInt64(i);

        int IDataRecord.GetOrdinal(string name) => _inner.GetOrdinal(name);

        object IDataRecord.GetValue(int i) => _inner.GetValue(i);

        int IDataRecord.GetValues(object[] values) => _inner.GetValues(values);

        bool IDataRecord.IsDBNull(int i) => _inner.IsDBNull(i);

        public void Dispose()
        {
            _inner.Dispose();
        }
    }
}
