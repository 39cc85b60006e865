using System;
using IFDL = Tizen.TV.Service.CoBA.Common.FSFileDownloader;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Class for File downloader.
    /// </summary>
    /// <since_tizen> 3 </since_tizen> 
    /// <remarks>
    /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.FSFileDownloader instead.
    /// </remarks>
    [Obsolete("FileDownloader is deprecated, please use FSFileDownloader(Tizen.TV.Service.CoBA.Common) instead.")]
    public sealed class FileDownloader
    {
        /// <summary>
        /// The limit passed to FSFileDownloader at construction; setting it afterwards does not
        /// reach the downloader already created.
        /// </summary>
        public int MaxFileSize { get; set; }
        private Service.CoBA.Common.FSFileDownloader downloader = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileDownloader"/> class.
        /// </summary> 
        /// <param name="max">max file size you can download for integrity, default max file size is about 368640 Byte. </param>
        /// <privilege>http://tizen.org/privilege/download</privilege>
        public FileDownloader(int max = 368640)
        {
            // The privilege check runs before the downloader is created, so its outcome comes
            // before any setup.
            Common.FSPrivilegeUtil.PrivilegeChecker();

            Service.CoBA.Common.FSLogger.DebugC("Max file size : %d1", max);
            this.MaxFileSize = max;
            this.downloader = new Service.CoBA.Common.FSFileDownloader(MaxFileSize);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileDownloader"/> class.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/download</privilege>
        public FileDownloader()
        {
            Common.FSPrivilegeUtil.PrivilegeChecker();
            // Same default as the optional parameter above, 368640 bytes, which is 360 * 1024.
            this.MaxFileSize = 368640;
            this.downloader = new Service.CoBA.Common.FSFileDownloader(MaxFileSize);
        }

        /// <summary>
        /// Download files in background.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <remarks>
        /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.FSFileDownloader instead.
        /// </remarks>
        /// <param name="url">Url info for downloading</param>
        /// <param name="handler">Result handler. This will be called after finish to download.</param>
        public void DownloadInBackground(DownloadManager.Url url, Result handler)
        {
            // The handler is passed straight through, because Result derives from
            // FSFileDownloader.FSResult.
            downloader.DownloadInBackground(DownloadManager.ConvertToFSUrl(url), handler);
        }

        /// <summary>
        /// Class for return information when download a file.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <remarks>
        /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.FSFileDownloader instead.
        /// </remarks>
        public class Result : IFDL.FSResult
        {
            /// <summary>
            /// Enumerates types of download result.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            /// <remarks>
            /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.FSFileDownloader instead.
            /// </remarks>
            public enum Ret
            {
                /// <summary>
                /// Value 0 is the default for an uninitialized Ret, so it marks no known outcome.
                /// </summary>
                Unkonwn = 0,
                /// <summary>
                /// If file download is succeed, it will returns.
                /// </summary>
                DownloadComplete = 1,
                /// <summary>
                /// If file download is fail, it will returns.
                /// </summary>
                DownloadFail = 2,
                /// <summary>
                /// If a file that want to get is equal downloaded file, it will returns.
                /// </summary>
                EqualFile = 3
            }

            /// <summary>
            /// When finish to downloading, this function is called. Execute outside of main thread.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            /// <remarks>
            /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.FSFileDownloader instead.
            /// </remarks>
            /// <param name="result">Return type about file downloading.</param>
            /// <param name="url">The url info. incoming from FileDownloader</param>
            public virtual void OnResult(Ret result, DownloadManager.Url url)
            {

            }

            public override void OnFSResult(Service.CoBA.Common.FSDLResult result, Service.CoBA.Common.FSDownloadManager.FSUrl url)
            {
                OnResult((Ret)result, DownloadManager.ConvertToUrl(url));
            }
        }
    }
}
