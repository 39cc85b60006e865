/*
 * Handler with callbacks that take a download Url with a success flag, and a removed URL string.
 */
using Tizen.Tv.App.FirstScreen.Common.Manager;

namespace Tizen.Tv.App.FirstScreen.Common.Manager
{
    public interface IGlobalHandler
    {
        void OnDownloadComponet(DownloadManager.Url url, bool success);
        void OnRemove(string url);
    }
}
