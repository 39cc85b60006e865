using Tizen.System;
using Tizen.TV.Service.ContentService;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// Provides useful methods for using FSContentDBUtil class.
    /// </summary>
    public class FSContentDBUtil : Singleton<FSContentDBUtil>
    {
        private object autolock = new object();

        /// <summary>
        /// Gets preview metadata related to package name.
        /// </summary>
        /// <param name="packageName"> App's package name </param>
        /// <returns>Preview Metadata
        /// </returns>
        public string GetPreviewMetadata(string packageName)
        {
            // Calls into the content database are serialized on one lock per instance, so get and
            // set on this singleton never run at the same time.
            lock (autolock)
            {
                return ContentDBAPI.GetPreviewMetadata(packageName);
            }
        }

        /// <summary>
        /// Sets preview metadata related to package name.
        /// </summary>
        /// <param name="jsonStr"> string </param>
        /// <param name="packageName"> App's package name </param>
        /// <returns>
        /// Returns whether success or not.
        /// </returns>
        public bool SetPreviewMetadata(string jsonStr, string packageName)
        {
            // The lock is held for the whole call, so a slow database write blocks readers.
            lock (autolock)
            {
                return ContentDBAPI.SetPreviewMetadata(jsonStr, packageName);
            }
        }
    }
}
