using System.Net; //http, https, ftp
using System.Text; //http, https
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    ///  IDownloadManagerListener Listener Interface
    /// </summary>
    public interface IDownloadManagerListener
    {
        /// <summary>
        ///  On Download Complete
        /// </summary>
        /// <param name="success">success</param>
        /// <param name="url">Url</param>
        void OnDownloadComplete(bool success, DownloadManager.Url url);
    }
}
