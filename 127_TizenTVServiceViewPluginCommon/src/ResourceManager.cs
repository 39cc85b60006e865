using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    /// <summary>
    /// Turns the image addresses of a tile's UI JSON into local files: a web address is served from
    /// the download cache (and asked for when it is not there yet, giving ""); any other address is
    /// a local path already and is given back as it is.
    /// </summary>
    public class ResourceManager : Singleton<ResourceManager>
    {
        private ImageDownloadManager downloads;
        private GetPathHandler pathHandler;
        private ImageUpdateManager imageUpdateManager;

        public UseDoneImageHandler UseDoneHandler { get; set; }

        public void SetPathHandler(GetPathHandler handler)
        {
            pathHandler = handler;
        }

        public void SetImageUpdateManager(ImageUpdateManager manager)
        {
            imageUpdateManager = manager;
        }

        public void GetLocalPath(Entity entity, string focusedUrl, string unfocusedUrl, out string focusedPath, out string unfocusedPath)
        {
            GetLocalPath(entity, focusedUrl, out focusedPath);
            GetLocalPath(entity, unfocusedUrl, out unfocusedPath);
        }

        public void GetLocalPath(Entity entity, string url, out string localPath)
        {
            if (string.IsNullOrEmpty(url) || !url.StartsWith("http"))
            {
                localPath = url ?? "";
                return;
            }
            if (pathHandler != null)
            {
                localPath = pathHandler(url, true) ?? "";
                if (localPath == "")
                    imageUpdateManager?.RegisterUrls(entity, new global::System.Collections.Generic.List<string> { url });
                return;
            }
            lock (this)
            {
                if (downloads == null)
                {
                    downloads = new ImageDownloadManager();
                    downloads.Create(null);
                }
                localPath = downloads.GetPath(url, true);
            }
        }
    }
}
