using System;
using IDM = Tizen.TV.Service.CoBA.Common.FSDownloadManager;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Listener for download image list.
    /// </summary>
    /// <since_tizen> 3 </since_tizen>
    /// <remarks>
    /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.IFSDownloadManagerListener instead.
    /// </remarks>
    internal class DMListener : Service.CoBA.Common.IFSDownloadManagerListener
    {
        /// <summary>
        /// May be null; OnDownloadComplete then drops the notification.
        /// </summary>
        internal IDownloadManagerListener listenerDownloadComplete = null;
        public delegate void OnFSDownloadComplete(Service.CoBA.Common.FSDLResult result, DownloadManager.Url url);

        internal DMListener(IDownloadManagerListener listener)
        {
            listenerDownloadComplete = listener;
        }

        /// <summary>
        /// Adapts the newer callback to the older listener by turning the FSUrl back into a Url
        /// before forwarding it.
        /// </summary>
        public void OnDownloadComplete(bool success, Service.CoBA.Common.FSDownloadManager.FSUrl fsUrl)
        {
            if (listenerDownloadComplete != null)
            {
                listenerDownloadComplete.OnDownloadComplete(success, DownloadManager.ConvertToUrl(fsUrl));
            }
        }
    }

    /// <summary>
    /// Interface for download image list.
    /// </summary>
    /// <since_tizen> 3 </since_tizen>
    /// <remarks>
    /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.FSDownloadManager instead.
    /// </remarks>
    [Obsolete("DownloadManager is deprecated, please use FSDownloadManager(Tizen.TV.Service.CoBA.Common) instead.")]
    public sealed class DownloadManager
    {
        /// <summary>
        /// Static, so each new DownloadManager replaces the instance that every DownloadManager
        /// object shares.
        /// </summary>
        private static Service.CoBA.Common.FSDownloadManager dm = null;
        private static object autolock = new object();

        /// <summary>
        /// Constructor for DownloadManager.
        /// </summary>
        /// <since_tizen> 3 </since_tizen> 
        /// <remarks>
        /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.FSDownloadManager instead.
        /// </remarks>
        public DownloadManager()
        {
            dm = new Service.CoBA.Common.FSDownloadManager();
        }

        /// <summary>
        /// Destructor for DownloadManager.
        /// </summary>
        /// <since_tizen> 3 </since_tizen> 
        /// <remarks>
        /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.FSDownloadManager instead.
        /// </remarks>
        ~DownloadManager()
        {
        }

        /// <summary>
        /// Initialize DownloadManager, SHOULD be call with the first one of created from DownloadManager class. This create download directories.
        /// </summary>
        /// <since_tizen> 3 </since_tizen> 
        /// <remarks>
        /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.FSDownloadManager instead.
        /// </remarks>
        /// <param name="indexPath">Write the name of Object Metadata Index path.</param>
        /// <param name="downloadPath">Write name of the directories where a download image resides.</param>
        /// <param name="downloadableMax">Maximum cache size (Byte) of download image file.</param>
        /// <param name="maxSize">Maximum image file size(Byte), its default value is 30 MB.</param>
        public static void Initialize(string indexPath, string downloadPath, int downloadableMax = 50, int maxSize = 30 * 1024 * 1024, int maxFileSize = 360 * 1024)
        {
            // Forwards all limits unchanged to FSDownloadManager.Initialize. maxSize defaults to
            // 30 * 1024 * 1024 = 31457280 bytes and maxFileSize to 360 * 1024 = 368640 bytes.
            Service.CoBA.Common.FSDownloadManager.Initialize(indexPath, downloadPath, downloadableMax, maxSize, maxFileSize);
        }

        /// <summary>
        ///  Get downloaded image's path
        /// <para> If the corresponding image is not existed, it will request to download then returns directly. </para>
        /// </summary>
        /// <since_tizen> 3 </since_tizen> 
        /// <remarks>
        /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.FSDownloadManager instead.
        /// </remarks>
        /// <param name="file">Write the name of file.</param>
        /// <param name="requestNotify">If it's required to notify, Set to true. It will be created shortcut file.</param>
        /// <returns>The downloaded image's path.</returns>
        public string GetPath(string file, bool requestNotify)
        {
            // Uses the shared static instance, so a DownloadManager must have been constructed
            // before the first call.
            return dm.GetPath(file, requestNotify);
        }

        /// <summary>
        /// Request to download.
        /// </summary>
        /// <since_tizen> 3 </since_tizen> 
        /// <remarks>
        /// \deprecated In CSAPI 3.0, this class has been deprecated. Please use Tizen.TV.Service.CoBA.Common.FSDownloadManager instead.
        /// </remarks>
        /// <param name="url">Write all information that is necessary from download manager, for example, original url, file name, magic key.</param>
        /// <param name="listener">IDownloadManagerListener which is a null value but it might be used for backward compatibility. If it's a null value we does not use it.</param>
        /// <param name="autofilename">Autofilename url for file download.</param>
        /// <returns>If successfully download, it returns true.</returns>
        public bool RequestDownloadImage(Url url, IDownloadManagerListener listener, string autofilename = null)
        {
            // Always wraps the listener, even a null one; DMListener then skips the notification.
            return dm.RequestDownloadImage(ConvertToFSUrl(url), new DMListener(listener), autofilename);
        }

        /// <summary>
        /// Increases reference count to prevent cache file is deleted..
        /// </summary>
        /// <since_tizen> 3 </since_tizen> 
        /// <remarks>
        /// \deprecated In CSAPI 3.0, this class has been deprecated.
        /// </remarks>
        /// <param name="srcUrl">Image URL</param>
        /// <returns>If the API is run normally, it returns ture.</returns>
        public bool IncReferenceCount(string srcUrl)
        {
            //not supported in download manager
            return true;
        }

        /// <summary>
        /// Decreases reference count to prevent cache file is deleted..
        /// </summary>
        /// <since_tizen> 3 </since_tizen> 
        /// <remarks>
        /// \deprecated In CSAPI 3.0, this class has been deprecated.
        /// </remarks>
        /// <param name="srcUrl">Image URL</param>
        /// <param name="cache">If image's reference count is 0, the image will be removed when System device's capacity is full. </param>
        /// <returns>If the API is run normally, it returns ture.</returns>
        public bool DecReferenceCount(string srcUrl, bool cache = false)
        {
            //not supported in download manager
            return true;
        }

        /// <summary>
        /// Maps Url.maxSize to FSUrl.maxFileSize. magicKey, filepath and checksize are not copied,
        /// so the downloader never sees them.
        /// </summary>
        internal static IDM.FSUrl ConvertToFSUrl(Url url)
        {
            IDM.FSUrl fsUrl = new IDM.FSUrl(url.packageName, url.key, url.srcUrl);
            fsUrl.filename = url.filename;
            fsUrl.fullfilename = url.fullfilename;
            fsUrl.filesize = url.filesize;
            fsUrl.maxFileSize = url.maxSize;
            if (url.callback != null)
            {
                // Wraps the older progress delegate in the newer delegate type; with no callback,
                // the FSUrl keeps its own default.
                fsUrl.callback = new IDM.FSProgressCallback(url.callback);
            }
            return fsUrl;
        }

        /// <summary>
        /// The reverse mapping gives a Url with no callback and the default filepath. Only the
        /// name, size and limit fields are carried back.
        /// </summary>
        internal static Url ConvertToUrl(IDM.FSUrl fsUrl)
        {
            Url url = new Url(fsUrl.packageName, fsUrl.key, fsUrl.srcUrl, null, null);
            url.filename = fsUrl.filename;
            url.fullfilename = fsUrl.fullfilename;
            url.filesize = fsUrl.filesize;
            url.maxSize = fsUrl.maxFileSize;
            return url;
        }

        /// <summary>
        /// It describes starus of download for file.
        /// </summary>
        /// <since_tizen> 3 </since_tizen> 
        /// <remarks>
        /// \deprecated In CSAPI 3.0, this class has been deprecated.
        /// </remarks> 
        public class Url
        {
            /// <summary>
            /// It's a not real order, will be removed or modidied soon.
            /// </summary>
            public string magicKey = "";
            /// <summary>
            /// Write application package name.
            /// </summary>
            public string packageName;
            /// <summary>
            /// Unique identifier of the download image to be download in Object Metadata Index (OMI). There must exist the pair between key and source URL.
            /// </summary>
            public string key;
            /// <summary>
            /// Write source download URL(http Only. i.e. This is not working https://~).
            /// </summary>
            public string srcUrl;
            /// <summary>
            /// Write directory name of path, default is FSDownloadManagerST.IMAGE_PATH.
            /// </summary>
            public string filepath = Service.CoBA.Common.FSDownloadManagerST.IMAGE_PATH;
            /// <summary>
            /// Write name of file. This is a output value.
            /// </summary>
            public string filename = null;
            /// <summary>
            /// Write full name of file. This is a output value.
            /// </summary>
            public string fullfilename = "";
            /// <summary>
            /// This is output value. Set to actual file size when downloading ends.
            /// </summary>
            public long filesize = 0;
            /// <summary>
            /// Using this class, everytime to download progress percentile you need to set this property to true, if not it just returns file size info.
            /// </summary>
            public bool checksize = true;
            /// <summary>
            /// Pointer function for getting downloading progress value.
            /// </summary>
            public ProgressCallback callback = null;
            /// <summary>
            /// Write the maximum size of downloading file set. If the file size is larger than .   
            /// </summary>
            public int maxSize = 0;

            /// <summary>
            /// Constructor of Url class.
            /// If filepath or filename is set to default, this downloads the files to default path.
            /// In this case, Url object can be generated simply.
            /// <para>
            /// Basic Usage Example) 
            ///  DownloadManager.Url url = new DownloadManager.Url(package, key, imageUrl, null, null);
            /// </para>
            /// </summary>
            /// <since_tizen> 3 </since_tizen> 
            /// <remarks>
            /// \deprecated In CSAPI 3.0, this class has been deprecated.
            /// </remarks>
            /// <param name="packageName">Write application package name.</param>
            /// <param name="key">Unique identifier of the download image to be download in Object Metadata Index (OMI). There must exist the pair between key and source URL.</param>
            /// <param name="url">Write source download URL.</param>
            /// <param name="filename">Write file name to be saved when download.</param>
            /// <param name="filepath">Write path name to be saved when download.</param>
            /// 
            public Url(string packageName, string key, string url, string filename = null, string filepath = null)
            {
                this.packageName = packageName;
                this.key = key;
                this.srcUrl = url;
                // A null argument keeps the field default: filepath stays
                // FSDownloadManagerST.IMAGE_PATH and filename stays null.
                if (filepath != null)
                    this.filepath = filepath;
                if (filename != null)
                    this.filename = filename;
            }

            /// <summary>
            /// Constructor of Url class.
            /// <para>
            /// Basic Usage Example)  
            ///  DownloadManager.Url url = new DownloadManager.Url(package, key, imageUrl, percent, null, null);
            /// </para>
            /// </summary>
            /// <since_tizen> 3 </since_tizen> 
            /// <remarks>
            /// \deprecated In CSAPI 3.0, this class has been deprecated.
            /// </remarks>
            /// <param name="packageName">Write application package name.</param>
            /// <param name="key">Unique identifier of the download image to be download in Object Metadata Index (OMI). There must exist the pair between key and source URL.</param>
            /// <param name="url">Write source download URL.</param>
            /// <param name="callback">Call back function for checking downloding progress.</param>
            /// <param name="filename">Write file name to be saved when download.</param>
            /// <param name="filepath">Write path name to be saved when download.</param>
            public Url(string packageName, string key, string url, ProgressCallback callback, string filename = null, string filepath = null)
            {
                this.packageName = packageName;
                this.key = key;
                this.srcUrl = url;
                if (filepath != null)
                    this.filepath = filepath;
                if (filename != null)
                    this.filename = filename;
                // A null callback leaves the field null, so no progress wrapper is made in
                // ConvertToFSUrl.
                if (callback != null)
                    this.callback = callback;
            }


            /// <summary>
            /// Constructor of Url class.
            /// <para>
            /// Basic Usage Example)  
            ///  DownloadManager.Url url = new DownloadManager.Url(package, key, imageUrl, maxSize, percent, null, null);
            ///  This function just check previledge of a caller.
            ///  If you want to use Download API, you should declare auymax value to download a file safely.
            /// </para>
            /// </summary>
            /// <since_tizen> 8 </since_tizen> 
            /// <remarks>
            /// \deprecated In CSAPI 8.0, this class has been deprecated.
            /// </remarks>
            /// <param name="packageName">Write application package name.</param>
            /// <param name="key">Unique identifier of the download image to be download in Object Metadata Index (OMI). There must exist the pair between key and source URL.</param>
            /// <param name="url">Write source download URL.</param>
            /// <param name="maxSize"> Set max file size to be saved.</param>
            /// <param name="callback">Call back function for checking downloding progress.</param>
            /// <param name="filename">Write file name to be saved when download.</param>
            /// <param name="filepath">Write path name to be saved when download.</param>
            public Url(string packageName, string key, string url, int maxSize, ProgressCallback callback = null, string filename = null, string filepath = null)
            {
                this.packageName = packageName;
                this.key = key;
                this.srcUrl = url;
                // Sets maxSize from the argument; with the other constructors it stays 0. It
                // reaches the downloader as FSUrl.maxFileSize.
                this.maxSize = maxSize;
                if (filepath != null)
                    this.filepath = filepath;
                if (filename != null)
                    this.filename = filename;
                if (callback != null)
                    this.callback = callback;
            }
        }

        /// <summary>
        /// Pointer function for notifiy downloading progress information.
        /// </summary> 
        /// <since_tizen> 3 </since_tizen> 
        /// <remarks>
        /// \deprecated In CSAPI 3.0, this class has been deprecated. 
        /// </remarks>
        public delegate void ProgressCallback(long totalSize, long currentSize);
    }
}
