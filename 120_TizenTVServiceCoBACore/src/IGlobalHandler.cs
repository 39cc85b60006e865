/*
 * Callbacks for a finished component download, successful or not, and for a removed URL.
 */
namespace Tizen.TV.Service.CoBA.Core
{
    interface IGlobalHandler
    {
        void OnDownloadComponet(DownloadManager.Url url, bool success);
        void OnRemove(string url);
    }
}
