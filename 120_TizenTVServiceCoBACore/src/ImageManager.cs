namespace Tizen.TV.Service.CoBA.Core
{
    using global::System.Collections.Generic;
    using Tizen.TV.Service.CoBA.Common;

    /// <summary>
    /// Class object for downloading responsive image
    /// </summary>
    public sealed class ImageManager
    {
        private string packageName;
        private string key;
        private FSDownloadManager dm = new FSDownloadManager();

        /// <summary>
        /// Every URL passed to AddImage or listed by SetJson is kept here, duplicates included;
        /// only SetJson entries are also queued for download.
        /// </summary>
        private List<string> lists = new List<string>();

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="key"></param>
        public ImageManager(string packageName, string key)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            FSLogger.DebugC("  PackageName:%s1, key:%s2", packageName, key);

            this.packageName = packageName;
            this.key = key;
        }

        /// <summary>
        /// Add Image URL to download
        /// </summary>
        /// <param name="url">image url</param>
        public void AddImage(string url)
        {
            this.lists.Add(url);
        }

        /// <summary>
        /// Save Image download url attributes as json format
        /// </summary>
        /// <param name="str">Image download urls as json format</param>
        public void SetJson(string str)
        {
            string[] outParams;
            FSLogger.DebugC("JSON: %s1", str);
            // Nothing is queued and nothing is added to the list when parsing fails, so a bad JSON
            // string leaves earlier state untouched.
            if (!ImageParser.GetImage(str, out outParams))
            {
                FSLogger.DebugC("SetJson failed...");
                return;
            }
            // All images from one JSON are requested under the same package name and key given to
            // the constructor.
            string packageKey = this.key;

            foreach (string item in outParams)
            {
                FSLogger.DebugC("    ITEM: %s1", item);
                // The download is requested before the URL is recorded, so a throw from the
                // request skips adding that URL.
                this.dm.RequestDownloadImage(new FSDownloadManager.FSUrl(this.packageName, packageKey, item), (FSListener)null);
                this.lists.Add(item);
            }
        }

        /// <summary>
        /// Used when instance destoried
        /// </summary>
        ~ImageManager()
        {
            FSLogger.DebugC("CompImageManager Destructor");

            // After this runs the list is null, so no other member may be used once finalization
            // has started.
            this.lists.Clear();
            this.lists = null;
        }
    }
}
