/*
 * Listener that is told whether the download of a DownloadManager.Url succeeded.
 */
namespace Tizen.Tv.App.FirstScreen.Common.Manager
{
    public interface IDownloadManagerListener
    {
        void OnDownloadComplete(bool success, DownloadManager.Url url);
    }
}
