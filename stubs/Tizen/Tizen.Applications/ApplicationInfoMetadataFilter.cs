// Stand-in for the Tizen platform's metadata filter of installed applications
// (Tizen.Applications.ApplicationInfoMetadataFilter): the key/value pairs that
// ApplicationManager.GetInstalledApplicationsAsync(filter) looks for in the apps' metadata.
using System.Collections.Generic;

namespace Tizen.Applications
{
    public class ApplicationInfoMetadataFilter
    {
        public IDictionary<string, string> Filter { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Whether the metadata holds one of the filter's pairs (the platform joins them with OR;
        /// an empty value asks for the key alone). An empty filter lets every app through.
        /// </summary>
        internal bool Matches(IDictionary<string, string> metadata)
        {
            if (Filter.Count == 0)
            {
                return true;
            }
            foreach (KeyValuePair<string, string> pair in Filter)
            {
                if (metadata.TryGetValue(pair.Key, out string value) && (string.IsNullOrEmpty(pair.Value) || value == pair.Value))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
