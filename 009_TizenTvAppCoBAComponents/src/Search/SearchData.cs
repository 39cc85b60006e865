/*
 * A recent-search entry that SearchCache stores as JSON through its public fields; equality
 * depends on instanceId alone, which is what the cache uses to reject duplicates.
 */
using System;

namespace Tizen.Tv.App.CoBA.Components.Search
{
    public sealed class SearchData : IEquatable<SearchData>
    {
        public string bundleEncode;
        public string type;
        public string poster;
        public string name;
        public string url;
        public string title;

        public string keyword;
        public string content;
        public string adultFlag;
        public string appname;

        public string from;
        public string post_body;

        public string instanceId;

        public string contentRating;
        public string orgContentRating;

        /// <summary>
        /// Two entries with null instanceId compare equal; no other field takes part.
        /// </summary>
        public bool Equals(SearchData other)
        {
            return instanceId == other.instanceId;
        }
    }
}
