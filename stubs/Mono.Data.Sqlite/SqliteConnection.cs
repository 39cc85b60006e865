// Stand-in for Mono's SQLite connection (Mono.Data.Sqlite.SqliteConnection): reads Mono's
// connection string ("URI=file:PATH" or "Data Source=PATH") and opens the file through
// Microsoft.Data.Sqlite, without pooling (a closed connection releases the file, as in Mono).
using System;
using System.Data;

namespace Mono.Data.Sqlite
{
    public class SqliteConnection : IDisposable
    {
        internal readonly Microsoft.Data.Sqlite.SqliteConnection Inner;

        // Mono's provider binds the platform's sqlite3 library, the one 119's CCDB sets for the process: a connection
        // opened on the bundled library broke once CCDB switched the process to the platform's.
        static SqliteConnection()
        {
            SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_sqlite3());
            SQLitePCL.raw.FreezeProvider(true);
        }

        public SqliteConnection(string connectionString)
        {
            var builder = new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder { Pooling = false };
            foreach (string part in (connectionString ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                string key = (eq < 0 ? part : part.Substring(0, eq)).Trim();
                string value = eq < 0 ? "" : part.Substring(eq + 1).Trim();
                if (key.Equals("URI", StringComparison.OrdinalIgnoreCase))
                {
                    builder.DataSource = value.StartsWith("file:", StringComparison.Ordinal) ? value.Substring(5) : value;
                }
                else if (key.Equals("Data Source", StringComparison.OrdinalIgnoreCase) || key.Equals("DataSource", StringComparison.OrdinalIgnoreCase))
                {
                    builder.DataSource = value;
                }
            }
            Inner = new Microsoft.Data.Sqlite.SqliteConnection(builder.ToString());
        }

        public ConnectionState State => Inner.State;

        public void Open()
        {
            SqliteException.Wrap(() => Inner.Open());
        }

        /// <summary>
        /// The open transaction, which the commands of this connection join.
        /// </summary>
        internal SqliteTransaction Transaction { get; set; }

        public SqliteTransaction BeginTransaction()
        {
            Transaction = new SqliteTransaction(this);
            return Transaction;
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }
}
