using System.Collections.Generic;

namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>
    /// A query: the content info keys (ContentInfoKey names) each found content answers with.
    /// </summary>
    public class SqlQuery : SqlBase
    {
        public SqlQuery() : base(SqlType.Query)
        {
        }

        public List<string> ContentInfoKeyList { get; set; }
    }
}
