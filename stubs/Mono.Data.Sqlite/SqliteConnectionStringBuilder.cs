// Stand-in for Mono's SQLite connection string builder (Mono.Data.Sqlite.SqliteConnectionStringBuilder):
// makes the "Data Source=PATH" string that SqliteConnection reads.
namespace Mono.Data.Sqlite
{
    public class SqliteConnectionStringBuilder
    {
        public string DataSource { get; set; }

        public string ConnectionString => "Data Source=" + DataSource;
    }
}
