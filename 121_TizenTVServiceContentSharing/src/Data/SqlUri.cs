using System;
using System.Collections.Generic;
using System.Linq;

namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>
    /// The address of contents: the host is the content provider's ID ("localhost": the session's
    /// own), the query lists what is asked for ("?a&amp;b").
    /// </summary>
    public class SqlUri : Uri
    {
        public SqlUri(string uri) : base(uri)
        {
        }

        /// <summary>
        /// The query's parts, unescaped; null when the URI has no query.
        /// </summary>
        public void QueryToList(out List<string> queryList)
        {
            string query = Query.TrimStart('?');
            queryList = query.Length == 0 ? null : query.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToList();
        }
    }
}
