/*
 * Marks a SQL statement as a refresh by handing SqlType.Refresh to SqlBase.
 */
namespace Tizen.TV.Service.ContentSharing
{
    public class SqlRefresh : SqlBase
    {
        public SqlRefresh() : base(SqlType.Refresh)
        {
        }
    }
}
