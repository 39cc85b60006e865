/*
 * Marks a SQL statement as an update by handing SqlType.Update to SqlBase.
 */
namespace Tizen.TV.Service.ContentSharing
{
    public class SqlUpdate : SqlBase
    {
        public SqlUpdate() : base(SqlType.Update)
        {
        }
    }
}
