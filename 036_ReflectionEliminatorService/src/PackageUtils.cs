/*
 * Finds installed apps by a metadata key, added to the filter with a null value, and blocks the
 * calling thread on the async query.
 */
using System.Collections.Generic;
using Tizen.Applications;

namespace ReflectionEliminatorService
{
    public class PackageUtils
    {
        public static IEnumerable<ApplicationInfo> GetAppInfoFromMetadataKey(string metadataKey)
        {
            ApplicationInfoMetadataFilter filter = new ApplicationInfoMetadataFilter();
            filter.Filter.Add(metadataKey, null);
            var t = ApplicationManager.GetInstalledApplicationsAsync(filter);

            // Task.Result wraps a failure in AggregateException, which InitializeCommand's outer
            // catch logs.
            return t.Result;
        }
    }
}
