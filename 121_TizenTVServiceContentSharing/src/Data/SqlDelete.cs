/*
 * Marks a SQL statement as a delete by handing SqlType.Delete to SqlBase.
 */
namespace Tizen.TV.Service.ContentSharing
{
    public class SqlDelete : SqlBase
    {
        public SqlDelete() : base(SqlType.Delete)
        {
        }
    }
}
