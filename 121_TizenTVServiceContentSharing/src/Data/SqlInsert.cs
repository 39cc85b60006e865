/*
 * Marks a SQL statement as an insert by handing SqlType.Insert to SqlBase.
 */
namespace Tizen.TV.Service.ContentSharing
{
    public class SqlInsert : SqlBase
    {
        public SqlInsert() : base(SqlType.Insert)
        {
        }
    }
}
