using System.Collections.Generic;
using System.IO;
using System;
using System.Timers;
using Newtonsoft.Json;


namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    /// <summary>
    /// this class is used to download file from web.
    /// </summary>
    internal class FSDownloadManagerST : FSLogger.IExceptionLog
    {
        /// <summary>
        /// INDEX_PATH and IMAGE_PATH are static and writable, and SetInitValue may replace them.
        /// Any path built from them must therefore be read after that call, which is why the index
        /// and list file names below are computed properties and not stored strings.
        /// </summary>
        internal static string INDEX_PATH = DB.PATH_DATA + "/fsdm/";
        internal static string IMAGE_PATH = DB.PATH_SHARED_TRUSTED + "/data/image/fsdm/";
        /// <summary>
        /// Init and ClearFiles delete this directory recursively, and CreateFolder then recreates
        /// it empty, so nothing kept under it survives an Init or a Clear.
        /// </summary>
        internal static string IMAGE_SUB_PATH = "/run/user/5001/" + DB.PACKAGE_NAME + "/data/image/fsdm/";

        /// <summary>
        /// variable listGlobalHandler.
        /// </summary>
        private List<IFSGlobalHandler> listGlobalHandler = new List<IFSGlobalHandler>();

        /// <summary>
        /// variable fileDownloader.
        /// </summary>
        private FSFileDownloader fileDownloader = null;

        /// <summary>
        /// variable index_index.
        /// </summary>
        private int index_index = 0;

        /// <summary>
        /// variable index_timeindex.
        /// </summary>
        private int index_timeindex = 0;

        /// <summary>
        /// variable FilesValidation.
        /// </summary>
        private bool FilesValidation = true;

        /// <summary>
        /// variable timer.
        /// </summary>
        private Timer timer = null;

        /// <summary>
        /// variable hashImageObject.
        /// </summary>
        private Dictionary<string, Dictionary<string, ImageObject>> hashImageObject = new Dictionary<string, Dictionary<string, ImageObject>>();

        /// <summary>
        /// variable downloading.
        /// </summary>
        private Dictionary<string, List<RequestInfo>> downloading = new Dictionary<string, List<RequestInfo>>();

        /// <summary>
        /// variable activityCount.
        /// </summary>
        protected int activityCount = 0;

        /// <summary>
        /// variable tsLock.
        /// </summary>
        protected readonly object tsLock = new object();

        /// <summary>
        /// variable downloadingLock.
        /// </summary>
        protected readonly object downloadingLock = new object();

        /// <summary>
        /// variable flagDirtyLock.
        /// </summary>
        protected readonly object flagDirtyLock = new object();

        /// <summary>
        /// variable flagIndexDirty.
        /// </summary>
        private bool flagIndexDirty = false;

        /// <summary>
        /// variable objIndex.
        /// </summary>
        private object objIndex = new object();

        /// <summary>
        /// variable eventIndex.
        /// </summary>
        private int eventIndex = 0;

        /// <summary>
        /// variable flagDirty.
        /// </summary>
        private bool flagDirty = false;
        
        /// <summary>
        /// variable objList.
        /// </summary>
        private object objList = new object();

        /// <summary>
        /// variable eventList.
        /// </summary>
        private int eventList = 0;

        /// <summary>
        /// variable initData.
        /// </summary>
        private static FSDownloadManager.FSInit initData = null;

        /// <summary>
        /// variable CategoryInfoList.
        /// </summary>
        private static Dictionary<string, CategoryInfo> CategoryInfoList = new Dictionary<string, CategoryInfo>();

        /// <summary>
        /// variable deleteStarted.
        /// </summary>
        private static bool deleteStarted = false;

        /// <summary>
        /// variable listBuffer.
        /// </summary>
        public List<DownloadBuffer> listBuffer = new List<DownloadBuffer>();

        /// <summary>
        /// variable listBufferHigh.
        /// </summary>
        public List<DownloadBuffer> listBufferHigh = new List<DownloadBuffer>();

        /// <summary>
        /// Index file path.
        /// </summary>
        private static string FILE_INDEX
        {
            get
            {
                // Holds three text lines: a format number, index_index and index_timeindex.
                // CbSaveIndex writes them in that order and LoadIndex reads them back in the same
                // order, so the two must change together.
                return INDEX_PATH + "downloadmanagerindex.txt";
            }
        }

        /// <summary>
        /// Old list file path.
        /// </summary>
        private static string FILE_FILES
        {
            get
            {
                // Older list format: one JSON dictionary from source URL to ImageObject with no
                // category level. It is read only when the new list file is absent, and its
                // entries are placed under IMAGE_PATH.
                return INDEX_PATH + "downloadmanagerlist.txt";
            }
        }

        /// <summary>
        /// New list file path.
        /// </summary>
        private static string NEW_FILE_FILES
        {
            get
            {
                // Current list format: JSON keyed by category path, then source URL, then
                // ImageObject. SaveInStorage rewrites it in full on each save.
                return INDEX_PATH + "newdownloadmanagerlist.txt";
            }
        }

        /// <summary>
        /// Initialize the list that save list of objects = pool
        /// </summary>
        public FSDownloadManagerST()
        {
            // Init runs before the timer is created, so the five-minute sweep only ever sees a map
            // that LoadList has already filled.
            using (new CheckTime("FSDownloadManagerST:Constructor"))
            {
                Init();
                if (timer != null)
                {
                    timer.Stop();
                    timer = null;
                }
                // The timer fires once after five minutes. OnTimer queues the sweep of
                // unreferenced files and then stops the timer, so the sweep runs once for each
                // instance.
                timer = new Timer(5 * 60 * 1000); // Five minites
                timer.Elapsed += new ElapsedEventHandler(OnTimer);
                timer.Start();

                // Registers this instance with FSLogger as an exception log. The finalizer removes
                // it again.
                FSLogger.RegisterException(this);
            }
        }

        ~FSDownloadManagerST()
        {
            // Unregistering first keeps FSLogger from calling into an instance that is being
            // finalized. The maps are then set to null under their own locks, so a thread already
            // inside a locked section finishes with the old reference first.
            FSLogger.UnregisterException(this);
            FSLogger.DebugC("Destructor");

            lock (tsLock)
            {
                hashImageObject = null;
            }

            lock (downloadingLock)
            {
                downloading = null;
            }

            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
        }

        /// <summary>
        /// SubscribeHandler.
        /// </summary>
        /// <param name="handler">handler</param>
        internal void SubscribeHandler(IFSGlobalHandler handler)
        {
            // Handlers are called in subscription order by NotifyRemove and
            // NotifyDownloadComplete. Subscribing the same handler twice makes it receive each
            // notification twice, and Remove drops only one copy.
            listGlobalHandler.Add(handler);
        }

        /// <summary>
        /// UnsubscribeHandler.
        /// </summary>
        /// <param name="handler">handler</param>
        internal void UnsubscribeHandler(IFSGlobalHandler handler)
        {
            listGlobalHandler.Remove(handler);
        }

        /// <summary>
        /// NotifyRemove.
        /// </summary>
        /// <param name="url">url</param>
        protected void NotifyRemove(string url)
        {
            // Null entries are skipped here, so a null handler in the list does not stop the
            // handlers after it.
            foreach (IFSGlobalHandler handler in listGlobalHandler)
            {
                if (handler != null)
                {
                    handler.OnRemove(url);
                }
            }
        }

        /// <summary>
        /// NotifyDownloadComplete.
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="success">success</param>
        protected void NotifyDownloadComplete(FSDownloadManager.FSUrl url, FSDLResult success)
        {
            // Called from CbResult before the requesting listener runs. Global handlers therefore
            // hear about every result code, including Fail and Cancel, before the caller that
            // asked for the download.
            foreach (IFSGlobalHandler handler in listGlobalHandler)
            {
                handler.OnDownloadComponet(url, success);
            }
        }

        /// <summary>
        /// setInitValue.
        /// </summary>
        /// <param name="data">data</param>
        public static void SetInitValue(FSDownloadManager.FSInit data)
        {
            // For its values to count, this must run before the constructor. Init reads initData,
            // INDEX_PATH and IMAGE_PATH, and creates a default FSInit when initData is still null.
            FSLogger.DebugC("");

            initData = null;
            initData = data;
            // A null or empty path keeps the current default, so callers can override one path and
            // leave the other.
            if (!string.IsNullOrEmpty(data.IndexPath))
            {
                INDEX_PATH = data.IndexPath;
            }
            if (!string.IsNullOrEmpty(data.ImagePath))
            {
                IMAGE_PATH = data.ImagePath;
            }
            if (data.CategoryList != null)
            {
                // initData and data are the same object, so this replaces data.CategoryList as
                // well. Later changes to the caller's original dictionary no longer reach the
                // manager.
                initData.CategoryList = new Dictionary<string, int>(data.CategoryList);
            }
        }

        public void Init()
        {
            try
            {
                // A default FSInit is used when SetInitValue was never called. Its limits then
                // come entirely from that type's defaults.
                if (initData == null)
                {
                    initData = new FSDownloadManager.FSInit();
                }

                if (initData.CategoryList == null)
                {
                    // With no category list, the only category is IMAGE_PATH, capped at MaxSize.
                    initData.CategoryList = new Dictionary<string, int> { { IMAGE_PATH, initData.MaxSize } };
                }

                // CategoryInfoList is static and rebuilt from nothing on each Init. Every
                // CurrentSize restarts at 0 until CalculateTotalSumOfImages fills it. A duplicate
                // key cannot occur here, because the source is a dictionary.
                lock (tsLock)
                {
                    CategoryInfoList.Clear();
                    foreach (var category in initData.CategoryList)
                    {
                        CategoryInfoList.Add(category.Key, new CategoryInfo(category.Value));
                    }
                    // IMAGE_PATH must always be a category. GetDownloadedUrl defaults to it,
                    // old-format lists are loaded into it, and Save and RemoveOldImage index
                    // CategoryInfoList by category without a check.
                    if (!CategoryInfoList.ContainsKey(IMAGE_PATH))
                    {
                        CategoryInfoList.Add(IMAGE_PATH, new CategoryInfo(initData.MaxSize));
                    }
                }

                FSLogger.DebugC("Init : INDEX_PATH:%s1, IMAGE_PATH:%s2", INDEX_PATH, IMAGE_PATH);
                FSLogger.DebugC("Init : DownloadableMax:%d1, MaxSize:%d2, MAX_FILE_SIZE:%d3", initData.DownloadableMax, initData.MaxSize, initData.MaxFileSize);
                FSLogger.DebugC("Init : UpdateCheck:%s1, CheckValidation:%s2, UseEnhance:%s3", initData.UpdateCheck ? "T" : "F", initData.CheckValidation ? "T" : "F", initData.UseEnhance ? "T" : "F");
                // A second Init keeps the same downloader and only updates its limits and flags,
                // so downloads already running keep their downloader.
                if (fileDownloader == null)
                {
                    fileDownloader = new FSFileDownloader(initData.MaxFileSize);
                }
                else
                {
                    fileDownloader.MaxFileSize = initData.MaxFileSize;
                }
                fileDownloader.updateCheck = initData.UpdateCheck;
                fileDownloader.checkValidation = initData.CheckValidation;
                fileDownloader.useEnhance = initData.UseEnhance;

                // To clear outdated shortcut path
                try
                {
                    // Failure here, for example when the directory does not exist, is only logged.
                    // CreateFolder recreates the directory right after.
                    Directory.Delete(IMAGE_SUB_PATH, true);
                }
                catch (Exception ex)
                {
                    FSLogger.DebugC("Can't file path: %s1", ex.Message);
                }
                
                // Folders must exist before loading. LoadIndex and LoadList may call ClearFiles,
                // which deletes the category trees and then calls CreateFolder again, so the
                // directories exist whichever path loading takes.
                CreateFolder();
                Start();
                LoadIndex();
                LoadList();

                // Init Image total sum
                if (initData.MaxSize == FSDownloadManager.UNLIMITED)
                {
                    // In unlimited mode sizes are never compared, so the size recount is skipped
                    // and CurrentSize stays 0.
                    return;
                }

                // The recount opens a FileInfo for every cached entry, so it runs as a parallel
                // task instead of blocking the constructor. Until it finishes, eviction sees
                // CurrentSize values of 0.
                FSParallelThread.Task((object o) =>
                {
                    using (new CheckTime("FSDownloadManager::CalculateTotalSumOfImages"))
                    {
                        CalculateTotalSumOfImages();
                    }

                    return null;
                }, null, false, 5000);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        public static void Finish()
        {
            // Currently Nothing
        }

        internal void Start()
        {
            // Currently Nothing
        }

        /// <summary>
        /// saveSequence.
        /// </summary>
        /// <param name="url">url</param>
        protected void SaveSequence(FSDownloadManager.FSUrl url)
        {
            // Only an entry already in the map gets a new sequence; an unknown category or URL is
            // ignored. AllocSequence itself takes no lock, so the sequence is taken while tsLock
            // is held here.
            lock (tsLock)
            {
                if (hashImageObject.ContainsKey(url.category))
                {
                    if (hashImageObject[url.category].ContainsKey(url.srcUrl))
                    {
                        hashImageObject[url.category][url.srcUrl].sequence = AllocSequence();
                    }
                }
            }
        }

        /// <summary>
        /// save.
        /// </summary>
        /// <param name="url">url</param>
        protected void Save(FSDownloadManager.FSUrl url)
        {
            // Records a finished download. The entry is replaced, not updated, so the category
            // total has to drop the old size before the new one is added.
            FSLogger.DebugC(url.category);

            lock (tsLock)
            {
                // remove original
                if (hashImageObject.ContainsKey(url.category) && hashImageObject[url.category].ContainsKey(url.srcUrl))
                {
                    FSLogger.DebugC("Remove url: %s1", url.srcUrl);
                    // size is -1 until measured and 0 for a missing file. The check for a positive
                    // size keeps those values from being taken off the category total.
                    long oldSize = hashImageObject[url.category][url.srcUrl].size;
                    if (oldSize > 0 && CategoryInfoList.ContainsKey(url.category))
                    {
                        CategoryInfoList[url.category].CurrentSize -= oldSize;
                    }
                    hashImageObject[url.category].Remove(url.srcUrl);
                }

                // The stored size is the real file length on disk, not the reported url.filesize,
                // which goes into orgSize. If the file is missing, the entry is still stored with
                // size 0.
                long fileSize = 0;
                FileInfo info = new FileInfo(url.fullfilename);
                if (info.Exists)
                {
                    fileSize = info.Length;
                    // url.category must be a key of CategoryInfoList here, or the indexer throws
                    // while tsLock is held.
                    CategoryInfoList[url.category].CurrentSize += fileSize;
                }

                // Insert hash table new
                if (hashImageObject.ContainsKey(url.category))
                {
                    hashImageObject[url.category].Add(url.srcUrl, new ImageObject(url.fullfilename, url.filesize));
                }
                else
                {
                    hashImageObject.Add(url.category, new Dictionary<string, ImageObject>() { { url.srcUrl, new ImageObject(url.fullfilename, url.filesize) } });
                }
                // Size and sequence are set after insertion for both branches. A newly saved image
                // gets the highest sequence, so RemoveOldImage evicts it last.
                hashImageObject[url.category][url.srcUrl].size = fileSize;
                hashImageObject[url.category][url.srcUrl].sequence = AllocSequence();
            }

            // flagDirty lets only one CbSaveList event be pending at a time. Further Saves before
            // it runs are covered by that one event, because it copies the whole map when it runs.
            lock (flagDirtyLock)
            {
                if (!flagDirty)
                {
                    flagDirty = true;
                    FSEventManager.Send<FSEventManager.Object>(CbSaveList, new FSEventManager.Object(this, new object[] { }), FSEventManager.Priority.Low);
                }
            }
        }

        /// <summary>
        /// allocSequence.
        /// </summary>
        /// <returns>index_timeindex + 1</returns>
        private int AllocSequence()
        {
            // Sequence numbers only grow while the process runs. A higher number means the entry
            // was saved or read more recently, which is the order RemoveOldImage uses for
            // eviction.
            index_timeindex++;

            return index_timeindex;
        }

        /// <summary>
        /// saveIndex.
        /// </summary>
        private void SaveIndex()
        {
            // flagIndexDirty lets only one CbSaveIndex event be pending at a time. CbSaveIndex
            // clears it, and later allocations then schedule a new save.
            if (!flagIndexDirty)
            {
                flagIndexDirty = true;
                FSEventManager.Send<FSEventManager.Object>(CbSaveIndex, new FSEventManager.Object(this, new object[] { }), FSEventManager.Priority.Low);
            }
        }

        /// <summary>
        /// cbSaveIndex.
        /// </summary>
        /// <param name="o">FSEventManager.Object o</param>
        private void CbSaveIndex(FSEventManager.Object o)
        {
            // The flag is cleared before the job is queued. A counter change after this point
            // schedules another event, so the last values are always written by a later job.
            flagIndexDirty = false;
            lock (objIndex)
            {
                eventIndex++;
            }
            // Several queued jobs are merged: each one decrements eventIndex and only the one that
            // brings it to 0 writes. If three saves are queued before the first job runs, the
            // count reaches 3; the first two jobs leave it at 2 and then 1 and return, and the
            // third writes the latest counters.
            FSLazyThread.RegisterJob((oo) =>
            {
                int count = 0;
                lock (objIndex)
                {
                    eventIndex--;
                    count = eventIndex;
                }

                if (count != 0)
                {
                    return;
                }

                FSLogger.DebugC("   index:%d1 / %d2", index_index, index_timeindex);

                try
                {
                    using (FSStreamWriter writer = new FSStreamWriter(FILE_INDEX))
                    {
                        // The format number comes first, because LoadIndex reads one line for it
                        // before the two counters.
                        writer.WriteLine("1");
                        writer.WriteLine(index_index.ToString());
                        writer.WriteLine(index_timeindex.ToString());
                    }
                }
                catch (IOException ex)
                {
                    FSLogger.Error(ex);
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }
            }, "FSDownloadManagerST.CbSaveIndex");
        }

        /// <summary>
        /// allocIndex.
        /// </summary>
        /// <returns>index</returns>
        private int AllocIndex()
        {
            // The file-name counter goes up under tsLock, so two downloads starting together never
            // get the same number. The new value is then scheduled to be written to disk.
            lock (tsLock)
            {
                index_index++;
                SaveIndex();
                return index_index;
            }
        }

        /// <summary>
        /// loadIndex.
        /// </summary>
        protected void LoadIndex()
        {
            FSLogger.DebugC("LoadIndex");

            try
            {
                // Reads the format number and both counters. Then 1000 is added to index_index, so
                // file numbers start well above the saved value: a saved index of 41 becomes 1041,
                // and the next AllocIndex returns 1042.
                lock (tsLock)
                {
                    using (FSStreamReader reader = new FSStreamReader(FILE_INDEX))
                    {
                        // Any format number is accepted; only 1 is named, and its case does
                        // nothing. A missing or non-numeric line throws, and the catch below then
                        // treats the store as lost.
                        switch (int.Parse(reader.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture))
                        {
                            case 1:
                                // Currently Nothing
                                break;
                        }
                        index_index = int.Parse(reader.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                        index_timeindex = int.Parse(reader.ReadLine(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);

                        FSLogger.DebugC(".");
                    }

                    // Trick..
                    index_index += 1000;
                }

                /// overflow
                if (index_index > 2000000000)
                {
                    // Past 2,000,000,000 both counters restart at 0 and all cached files are
                    // deleted. The entries on disk would otherwise keep sequences and file numbers
                    // above the new counters.
                    index_index = 0;
                    index_timeindex = 0;
                    FSLogger.DebugC("index_index overflow");

                    ClearFiles();
                }
            }
            catch (Exception ex)
            {
                // A missing or unreadable index file wipes the cached files and list. SaveIndex
                // then schedules writing the counters, which are still at their starting values,
                // so the next start finds a valid file.
                FSLogger.DebugC("File is not found : %s1", ex.Message);

                ClearFiles();
                SaveIndex();
            }
        }

        /// <summary>
        /// CheckFileValidation.
        /// </summary>
        /// <returns>FilesValidation</returns>
        public bool CheckFileValidation()
        {
            // Reports FilesValidation. LoadList checks the same flag and wipes the store when it
            // is false.
            return FilesValidation;
        }

        /// <summary>
        /// loadList.
        /// </summary>
        protected void LoadList()
        {
            FSLogger.DebugC("LoadList");

            try
            {
                // check json file exist
                if (FSFile.Exists(NEW_FILE_FILES))
                {
                    // The new-format file takes priority. When it exists, the old list file is
                    // never read.
                    using (new CheckTime("LoadList"))
                    {
                        using (FSStreamReader reader = new FSStreamReader(NEW_FILE_FILES))
                        {
                            string tempReadString = reader.ReadToEnd();
                            lock (tsLock)
                            {
                                Dictionary<string, Dictionary<string, ImageObject>> packageObject = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, ImageObject>>>(tempReadString);
                                if (packageObject != null)
                                {
                                    // The loaded map replaces the current one. Entries keep the
                                    // sizes stored in JSON until CalculateTotalSumOfImages
                                    // measures them again.
                                    hashImageObject = packageObject;
                                    foreach (var pSubClass in hashImageObject)
                                    {
                                        foreach (var diractgroup in pSubClass.Value)
                                        {
                                            // Every loaded entry gets sequence 0, so after a
                                            // restart all older images rank below anything saved
                                            // or read in this run and are evicted first.
                                            diractgroup.Value.dirty = false;
                                            diractgroup.Value.sequence = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (FSFile.Exists(FILE_FILES))
                {
                    using (FSStreamReader reader = new FSStreamReader(FILE_FILES))
                    {
                        string tempReadString = reader.ReadToEnd();
                        lock (tsLock)
                        {
                            Dictionary<string, ImageObject> packageObject = JsonConvert.DeserializeObject<Dictionary<string, ImageObject>>(tempReadString);
                            if (packageObject != null)
                            {
                                // Old-format entries had no category, so they all go under
                                // IMAGE_PATH. The next CbSaveList writes them out in the new
                                // format.
                                hashImageObject.Clear();
                                hashImageObject.Add(IMAGE_PATH, packageObject);
                                foreach (var pSubClass in hashImageObject)
                                {
                                    foreach (var diractgroup in pSubClass.Value)
                                    {
                                        diractgroup.Value.dirty = false;
                                        diractgroup.Value.sequence = 0;
                                    }
                                }
                            }
                        }
                    }
                }

                // When validation is off, the whole store is discarded: the index file, the list
                // files, the category folders and the in-memory map, and both counters go back to
                // 0.
                if (!FilesValidation)
                {
                    ClearIndex();
                    ClearFiles();

                    index_index = 0;
                    index_timeindex = 0;
                    lock (tsLock)
                    {
                        hashImageObject.Clear();
                    }
                }
            }
            catch (Exception)
            {
                // A parse or read failure in either list file is handled like a failed validation,
                // so a damaged list never leaves a half-filled map behind.
                FSLogger.ErrorC("");
                ClearIndex();
                ClearFiles();

                index_index = 0;
                index_timeindex = 0;
                lock (tsLock)
                {
                    hashImageObject.Clear();
                }
            }
        }

        /// <summary>
        /// createFolder.
        /// </summary>
        internal static void CreateFolder()
        {
            try
            {
                // Each of the three steps has its own try, so failing to create one directory does
                // not stop the others from being created.
                DirectoryInfo indexFolder = new DirectoryInfo(INDEX_PATH);
                if (!indexFolder.Exists)
                {
                    indexFolder.Create();
                }
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }

            try
            {
                // Category folders come from CategoryInfoList. Before Init fills it, only the
                // index and sub folders are created.
                foreach (var category in CategoryInfoList)
                {
                    DirectoryInfo imageFolder = new DirectoryInfo(category.Key);
                    if (!imageFolder.Exists)
                    {
                        imageFolder.Create();
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }

            try
            {
                DirectoryInfo imageSubFolder = new DirectoryInfo(IMAGE_SUB_PATH);
                if (!imageSubFolder.Exists)
                {
                    imageSubFolder.Create();
                }
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        /// <summary>
        /// cbSaveList.
        /// </summary>
        /// <param name="o">FSEventManager.Object o</param>
        private void CbSaveList(FSEventManager.Object o)
        {
            // The instance is taken from the event's userdata, which Save and RemoveImage set to
            // this, so the dirty flag cleared is the one that blocked further events.
            FSDownloadManagerST t = (FSDownloadManagerST)o.userdata;

            lock (t.flagDirtyLock)
            {
                t.flagDirty = false;
            }
            lock (objList)
            {
                // eventList works like eventIndex in CbSaveIndex: only the last queued job, the
                // one that brings the count to 0, writes the list and runs eviction.
                eventList++;
            }
            FSLazyThread.RegisterJob((oo) =>
            {
                int count = 0;
                lock (objList)
                {
                    eventList--;
                    count = eventList;
                }

                if (count != 0)
                {
                    return;
                }

                // The map is copied under tsLock and written after the lock is released. JSON
                // encoding and file writing therefore never block downloads; the inner
                // dictionaries are new, but the ImageObject instances in them are shared.
                Dictionary<string, Dictionary<string, ImageObject>> temp = new Dictionary<string, Dictionary<string, ImageObject>>();

                using (new CheckTime("SaveFile"))
                {
                    lock (tsLock)
                    {
                        foreach (var pair in hashImageObject)
                        {
                            Dictionary<string, ImageObject> newDictionary = new Dictionary<string, ImageObject>(pair.Value);
                            temp.Add(pair.Key, newDictionary);
                        }
                    }

                    // The whole list is written on every save, not appended, so the file always
                    // matches the map as copied.
                    SaveInStorage(temp);
                }

                // Skip update size if unlimited mode
                if (initData.MaxSize == FSDownloadManager.UNLIMITED)
                {
                    // Unlimited mode skips eviction, because RemoveOldImage would skip every
                    // category whose max is UNLIMITED anyway.
                    return;
                }

                using (new CheckTime("Calculate Size"))
                {
                    // Called with no URL, so RemoveOldImage only trims categories whose
                    // CurrentSize has reached their MaxSize.
                    RemoveOldImage();
                }
            }, "FSDownloadManagerST.CbSaveList");
        }

        /// <summary>
        /// SaveInStorage.
        /// </summary>
        /// <param name="dic">Dictionary<string, Dictionary<string, ImageObject>> dic</param>
        private void SaveInStorage(Dictionary<string, Dictionary<string, ImageObject>> dic)
        {
            try
            {
                // I/O and permission errors are logged with Error and anything else with
                // Exception. A failed write leaves the previous file, and the next save writes the
                // full map again.
                using (FSStreamWriter writer = new FSStreamWriter(NEW_FILE_FILES))
                {
                    string jsonStr = JsonConvert.SerializeObject(dic, Formatting.Indented);
                    writer.WriteLine(jsonStr);
                }
            }
            catch (IOException ex)
            {
                FSLogger.Error(ex);
            }
            catch (UnauthorizedAccessException e)
            {
                FSLogger.Error(e);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        /// <summary>
        /// calculateTotalSumOfImages.
        /// </summary>
        private void CalculateTotalSumOfImages()
        {
            // Runs under tsLock for the whole scan, so no download can be recorded while the
            // totals are rebuilt, and each total matches the map at one moment.
            lock (tsLock)
            {
                try
                {
                    foreach (var outerPair in hashImageObject)
                    {
                        long sum = 0;
                        foreach (var innerPair in outerPair.Value)
                        {
                            // Entries without a uri are skipped and add nothing to the total.
                            if (string.IsNullOrEmpty(innerPair.Value.uri))
                            {
                                continue;
                            }

                            try
                            {
                                FileInfo info = new FileInfo(innerPair.Value.uri);
                                if (info.Exists)
                                {
                                    // Only files that still exist count toward the total and get
                                    // their size updated. A missing file keeps its old size value,
                                    // whether from JSON or -1, but adds 0 to the category total.
                                    sum += info.Length;
                                    innerPair.Value.size = info.Length;
                                }
                            }
                            catch (Exception ex)
                            {
                                FSLogger.ErrorC("%s1, %s2", innerPair.Value.uri, ex.Message);
                            }
                        }

                        // Set total sum
                        if (CategoryInfoList.ContainsKey(outerPair.Key))
                        {
                            // Categories stored in the map but not registered in CategoryInfoList
                            // are counted and then dropped, so their totals are not kept anywhere.
                            CategoryInfoList[outerPair.Key].CurrentSize = sum;
                        }
                    }

                    foreach (var category in CategoryInfoList)
                    {
                        FSLogger.DebugC("%s1, %d1, %d2", category.Key, category.Value.MaxSize, category.Value.CurrentSize);
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }
            }
        }

        /// <summary>
        /// remove_index.
        /// </summary>
        private static void ClearIndex()
        {
            try
            {
                // Deletes only the counter file. The in-memory counters are unchanged, and callers
                // that reset them do so themselves.
                FSFile.Remove(FILE_INDEX);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        /// <summary>
        /// remove_files.
        /// </summary>
        private static void ClearFiles()
        {
            try
            {
                // The IMAGE_PATH tree is deleted here only when an old-format list exists.
                // Otherwise it is deleted below as one of the categories, since Init always
                // registers it.
                if (FSFile.Exists(FILE_FILES))
                {
                    FSFile.Remove(FILE_FILES);
                    Directory.Delete(IMAGE_PATH, true);
                }

                // One try covers the list file and every category, so a failure stops the
                // remaining categories from being deleted. The sub folder below is handled on its
                // own.
                FSFile.Remove(NEW_FILE_FILES);
                foreach (var category in CategoryInfoList)
                {
                    if (Directory.Exists(category.Key))
                    {
                        Directory.Delete(category.Key, true);
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.DebugC("Can't delete file. path: %s1", ex.Message);
            }

            try
            {
                // The sub folder is deleted separately, so its removal does not depend on the
                // category loop above succeeding.
                Directory.Delete(IMAGE_SUB_PATH, true);
            }
            catch (Exception ex)
            {
                FSLogger.DebugC("Can't delete file. path: %s1", ex.Message);
            }

            // Create folder
            CreateFolder();
        }

        /// <summary>
        /// GetCategory.
        /// </summary>
        /// <param name="srcUrl">Source URL</param>
        /// <returns>result</returns>
        private string GetCategory(string srcUrl)
        {
            // Scans categories in the map's enumeration order and returns the first that holds the
            // URL. Returns null when no category does, which callers treat as not cached.
            lock (tsLock)
            {
                foreach (var pair in hashImageObject)
                {
                    if (pair.Value.ContainsKey(srcUrl))
                    {
                        return pair.Key;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// GetPath.
        /// </summary>
        /// <param name="url">Source URL</param>
        /// <returns>Destination Path</returns>
        public string GetPath(string url, bool requestNotify)
        {
            // Check HTTP URL
            if (!url.StartsWith("http"))
            {
                // Any string not starting with "http" returns an empty string; "https" also passes
                // this check. Callers test the result with string.IsNullOrEmpty.
                FSLogger.DebugC("This is not HTTP URL : %s1", url);
                return "";
            }

            FSLogger.DebugC("GetPath:: %s1", url);

            lock (tsLock)
            {
                // Check category
                string category = GetCategory(url);
                // GetCategory locks tsLock again. Locks in C# can be re-entered by the thread that
                // holds them, so this nested call does not block.
                if (category == null)
                {
                    FSLogger.DebugC("GetPath Fail");
                    return "";
                }

                try
                {
                    // Check existance
                    FileInfo info = new FileInfo(hashImageObject[category][url].uri);
                    // A hit counts as use: the entry's sequence is raised, so images that are read
                    // often survive eviction longer than images that were only downloaded.
                    if (info.Exists)
                    {
                        FSLogger.DebugC("GetPath Success: %s1,   URL:%s2", hashImageObject[category][url].uri, url);
                        hashImageObject[category][url].sequence = AllocSequence();
                        return hashImageObject[category][url].uri;
                    }

                    FSLogger.DebugC("GetPath Fail: %s1 not exists", hashImageObject[category][url].uri);
                    // An entry whose file has disappeared is dropped from the map. CurrentSize is
                    // not changed here, and the next CbSaveList or size recount does not see the
                    // entry.
                    hashImageObject[category].Remove(url);
                    return "";
                }
                catch
                {
                    // Any exception while checking the file also drops the entry, so a bad uri
                    // cannot keep failing on every lookup.
                    FSLogger.ErrorC("GetPath Exception: %s1", hashImageObject[category][url].uri);
                    hashImageObject[category].Remove(url);
                    return "";
                }
            }
        }

        /// <summary>
        /// Get downloaded URL list
        /// </summary>
        public List<string> GetDownloadedUrl(string category = null)
        {
            try
            {
                // A null category means IMAGE_PATH, the default category registered by Init.
                if (category == null)
                {
                    category = IMAGE_PATH;
                }

                FSLogger.DebugC("category : %s1", category);
                Dictionary<string, ImageObject> tempDictionary = null;
                lock (tsLock)
                {
                    // Returns null, not an empty list, when the category has no entries. Callers
                    // must test for null.
                    if (!hashImageObject.ContainsKey(category))
                    {
                        FSLogger.DebugC("category is not in cache");
                        return null;
                    }

                    // Create temp object
                    tempDictionary = new Dictionary<string, ImageObject>(hashImageObject[category]);
                }

                // Create download URL array
                return new List<string>(tempDictionary.Keys);
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Downloading caching
        /// </summary>
        public bool RequestDownloadImage(FSDownloadManager.FSUrl url, FSListener listener, string autofilename = null)
        {
            lock (tsLock)
            {
                // Requests over the limit are queued and the method still returns true. The
                // listener hears the result later, when RequestDownloadFromBuffer starts the
                // request, or with Cancel if Cancel removes it first.
                if (activityCount >= initData.DownloadableMax)
                {
                    FSLogger.DebugC("%s1 Add buffer", url.srcUrl);
                    if (url.priority == FSDownloadManager.Priority.High)
                    {
                        // Inserting at index 0 while RequestDownloadFromBuffer takes from index 0
                        // serves each buffer newest-first. Buffering A, B and C gives [C, B, A],
                        // so C starts first.
                        listBufferHigh.Insert(0, new DownloadBuffer(url, listener, autofilename));
                    }
                    else
                    {
                        listBuffer.Insert(0, new DownloadBuffer(url, listener, autofilename));
                    }
                    return true;
                }
            }

            // download
            if (CheckDownloading(url, listener) == false)
            {
                // CheckDownloading returns true for a URL that is already downloading. The
                // listener is then attached to that download and notified by CbResult, and no
                // second download starts.
                DownloadImage(url, listener, autofilename);
            }
            return true;
        }

        /// <summary>
        /// Download.
        /// </summary>
        /// <param name="url">Source URL</param>
        /// <returns>True or false</returns>
        private bool DownloadImage(FSDownloadManager.FSUrl url, FSListener listener, string autofilename)
        {
            // A cached hit is still passed to the downloader, with fullfilename and filesize taken
            // from the cache. A miss gets a new file name and may first trigger eviction to keep
            // PreserveSize free.
            FSLogger.DebugC("DownloadImage url : %s1, packageName:%s2", url.srcUrl, url.packageName);

            // Check existance
            bool exist = false;

            // Check already Image
            string tempUri = GetPath(url.srcUrl, false);
            // GetPath also raises the entry's sequence, so requesting a cached image counts as a
            // use even before the download result comes back.
            if (!string.IsNullOrEmpty(tempUri))
            {
                FSLogger.DebugC("Rechecking image");

                try
                {
                    // Check existance
                    FileInfo info = new FileInfo(tempUri);
                    if (info.Exists)
                    {
                        exist = true;
                    }
                }
                catch (Exception)
                {
                    FSLogger.DebugC("file '%s1' is not exist.", tempUri);
                }
            }

            if (!exist)
            {
                // newUrl marks a request with no cached file, set just before a new file name is
                // allocated for it.
                url.newUrl = true;
                lock (tsLock)
                {
                    // Check preserve memory
                    long needMemory = 0;
                    // A PreserveSize of 0 turns off the free-space check, so eviction happens only
                    // through CbSaveList and the category limits.
                    if (initData.PreserveSize != 0)
                    {
                        // A need of zero or less means the disk already has enough free space, so
                        // nothing is evicted.
                        if ((needMemory = GetNeedSize(url)) > 0)
                        {
                            if (IsMemoryAvailable(needMemory) == false)
                            {
                                // The refusal is counted as an activity, because the immediate
                                // OnFSResult call decrements the count when it drains the buffer.
                                activityCount++;
                                (new ResultCallback(this, listener)).OnFSResult(FSDLResult.Fail, url);
                                return false;
                            }

                            // Evicts least recently used entries, starting with the requested
                            // category, until the freed bytes reach needMemory.
                            RemoveOldImage(url, needMemory);
                        }
                    }
                }

                // Alloc Index
                if (autofilename == null)
                {
                    // AllocIndex gives each new download a unique numbered file name. UseEnhance
                    // chooses the ".jpg" suffix, otherwise ".png".
                    int index = AllocIndex();
                    if (initData.UseEnhance)
                    {
                        url.filename = index.ToString() + ".jpg";
                    }
                    else
                    {
                        url.filename = index.ToString() + ".png";
                    }
                }
                else
                {
                    // An autofilename is used as both the file name and the full path. The caller
                    // picks the location, and no index is allocated.
                    url.filename = autofilename;
                    url.fullfilename = autofilename;
                }
            }
            else
            {
                // Cache hit: the stored path and original size are handed on. The category lookup
                // may find the entry even under a category different from url.category.
                url.fullfilename = tempUri;
                string category = GetCategory(url.srcUrl);
                lock (tsLock)
                {
                    url.filesize = hashImageObject[category][url.srcUrl].orgSize;
                }
            }

            // Add the activity count
            lock (tsLock)
            {
                // Counted just before handing off. Each ResultCallback.OnFSResult calls
                // RequestDownloadFromBuffer, which decrements activityCount once per finished
                // request.
                activityCount++;
            }

            FSLogger.DebugC("RequestDownloadImage src : %s1 / %s2", url.srcUrl, tempUri);
            // The ResultCallback keeps both this manager and the caller's listener, so the result
            // can be recorded here before the listener is called.
            fileDownloader.DownloadInBackground(url, new ResultCallback(this, listener));

            return true;
        }

        /// <summary>
        /// getNeedSize.
        /// </summary>
        /// <param name="url">url</param>
        /// <returns>needSize</returns>
        private long GetNeedSize(FSDownloadManager.FSUrl url)
        {
            // Free space is read from the drive that holds the category path. Need = PreserveSize
            // − free space + the largest expected file: with 100 MB preserved, 80 MB free and a 5
            // MB max file, 25 MB must be freed; with 120 MB free the result is −15 MB, and nothing
            // is freed.
            DriveInfo di = new DriveInfo(url.category);
            // url.maxFileSize overrides the global MaxFileSize only when it is positive.
            long needSize = initData.PreserveSize - di.AvailableFreeSpace + ((url.maxFileSize > 0) ? url.maxFileSize : initData.MaxFileSize);
            FSLogger.DebugC("FreeSpace%d1, Preserve%d2, MaxFileSize %d3", di.AvailableFreeSpace, initData.PreserveSize, url.maxFileSize);
            return needSize;
        }

        /// <summary>
        /// isMemoryAvailable.
        /// </summary>
        /// <param name="needSize">needSize</param>
        /// <returns>result</returns>
        private bool IsMemoryAvailable(long needSize)
        {
            // Sums CurrentSize over every category, not only the requested one. Eviction can draw
            // on all categories, so the whole cache counts as space that could be freed.
            long totalSize = 0;
            lock (tsLock)
            {
                foreach (var category in CategoryInfoList)
                {
                    totalSize += category.Value.CurrentSize;
                }
            }
            FSLogger.DebugC("NeedSize:%d1, TotalSize:%d2", needSize, totalSize);

            // Needing 25 MB with 18 MB cached returns false, and DownloadImage refuses the request
            // at once instead of deleting the whole cache and still coming up short.
            return (totalSize >= needSize);
        }

        public bool RemoveImage(string srcUrl, string category)
        {
            // Returns true only when a file existed and was deleted. RemoveOldImage counts freed
            // bytes only on true.
            FSLogger.DebugC("RemoveImage   srcUrl: %s1", srcUrl);

            // Check category
            if (category == null)
            {
                // With no category given, the first category holding the URL is used. If none
                // holds it, nothing happens and false is returned.
                category = GetCategory(srcUrl);
                if (category == null)
                {
                    return false;
                }
            }

            bool showNotify = false;
            bool ret = false;
            lock (tsLock)
            {
                // Notification and saving are decided from the map, so an entry whose file is
                // already gone is still removed and announced, though the method then returns
                // false.
                showNotify = (hashImageObject.ContainsKey(category) && hashImageObject[category].ContainsKey(srcUrl));

                if (showNotify)
                {
                    ImageObject packageObj = hashImageObject[category][srcUrl];
                    FSLogger.DebugC("File remove :%s1", packageObj.uri);

                    try
                    {
                        FileInfo info = new FileInfo(packageObj.uri);
                        // The category total drops by the real file length, not the stored size,
                        // before the file is deleted.
                        if (info.Exists)
                        {
                            lock (tsLock)
                            {
                                CategoryInfoList[category].CurrentSize -= info.Length;
                            }
                            info.Delete();
                            ret = true;
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("MESSAGE:%s1", e.Message);
                        // A failed delete still removes the entry below but sends no remove
                        // notification, and the list is not saved for that call.
                        showNotify = false;
                    }

                    // The entry is removed whether or not the file could be deleted, so the map
                    // never holds an entry this method has handled.
                    hashImageObject[category][srcUrl] = null;
                    hashImageObject[category].Remove(srcUrl);
                }
                else
                {
                    FSLogger.DebugC("File not found:%s1", srcUrl);
                }
            }

            // The remove notification and the list save are both posted to FSEventManager, so
            // handlers never run while tsLock is held.
            if (showNotify)
            {
                FSEventManager.Send<FSEventManager.Object>(o =>
                {
                    // Send Notify
                    NotifyRemove(srcUrl);
                }, null, FSEventManager.Priority.Low);

                // Saving is merged through flagDirty as in Save. Evicting many images in a row
                // schedules a single CbSaveList.
                lock (flagDirtyLock)
                {
                    if (!flagDirty)
                    {
                        flagDirty = true;
                        FSEventManager.Send<FSEventManager.Object>(CbSaveList, new FSEventManager.Object(this, new object[] { }), FSEventManager.Priority.Low);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Cancel downloading
        /// </summary>
        public bool Cancel(string srcUrl)
        {
            // Only requests still waiting in the buffers can be cancelled. A download already
            // running, or a listener attached to one through CheckDownloading, is left alone.
            List<DownloadBuffer> listTemp = new List<DownloadBuffer>();

            lock (tsLock)
            {
                foreach (DownloadBuffer dt in listBuffer)
                {
                    if (dt.url.srcUrl == srcUrl)
                    {
                        listTemp.Add(dt);
                    }
                }
                // Every buffered request for the URL is removed from both buffers. activityCount
                // is unchanged, because buffered requests were never counted.
                listBuffer.RemoveAll(item => item.url.srcUrl == srcUrl);

                foreach (DownloadBuffer dt in listBufferHigh)
                {
                    if (dt.url.srcUrl == srcUrl)
                    {
                        listTemp.Add(dt);
                    }
                }
                listBufferHigh.RemoveAll(item => item.url.srcUrl == srcUrl);
            }

            // Listeners are called with Cancel after tsLock is released, so a listener that calls
            // back into the manager cannot deadlock.
            foreach (DownloadBuffer dt in listTemp)
            {
                FSLogger.DebugC("Cancel %s1", dt.url.srcUrl);
                dt.listener?.Invoke(FSDLResult.Cancel, dt.url);
            }

            // Always returns true, even when nothing was buffered for the URL.
            return true;
        }

        /// <summary>
        /// clear.
        /// </summary>
        public void Clear()
        {
            // Deletes the index file and every cached file and list, and recreates empty folders.
            // The in-memory map and counters stay as they are.
            ClearIndex();
            ClearFiles();
        }

        /// <summary>
        /// debugInfo.
        /// </summary>
        /// <param name="writer">writer</param>
        /// <returns>result</returns>
        public string DebugInfo(ref StreamWriter writer)
        {
            // Writes folder listings with each file's size and a total per folder, then the stored
            // JSON list, to the given writer. It always returns null.
            writer.WriteLine("# DownloadManager");
            writer.WriteLine("--" + IMAGE_PATH);
            long size = 0;

            // Image file add
            string[] files = Directory.GetFiles(IMAGE_PATH, "*");
            // Directory.GetFiles is outside any try, so a missing IMAGE_PATH or INDEX_PATH throws
            // to the caller.
            foreach (var file in files)
            {
                FileInfo info = new FileInfo(file);
                writer.WriteLine(string.Format("{0}:{1}", info.Name, info.Length));

                size += info.Length;
            }
            writer.WriteLine(string.Format("SIZE:{0}", size));

            // Index
            writer.WriteLine("--" + INDEX_PATH);
            size = 0;

            // Index file add
            files = Directory.GetFiles(INDEX_PATH, "*");
            foreach (var file in files)
            {
                FileInfo info = new FileInfo(file);
                writer.WriteLine(string.Format("{0}:{1}", info.Name, info.Length));

                size += info.Length;
            }
            writer.WriteLine(string.Format("SIZE:{0}", size));

            // Test Target 1
            writer.WriteLine("--/home/owner/share-----");
            files = Directory.GetFiles("/home/owner/share/", "*");
            size = 0;

            foreach (var file in files)
            {
                FileInfo info = new FileInfo(file);
                writer.WriteLine(string.Format("{0}:{1}", info.Name, info.Length));
                size += info.Length;
            }
            writer.WriteLine(string.Format("SIZE:{0}", size));

            // Test Target 2
            writer.WriteLine("--/opt/usr/home/owner/share/voltapps/firstscreen_data/edenRecommendedAssist-----");
            files = Directory.GetFiles("/opt/usr/home/owner/share/voltapps/firstscreen_data/edenRecommendedAssist/", "*");
            size = 0;

            foreach (var file in files)
            {
                FileInfo info = new FileInfo(file);
                writer.WriteLine(string.Format("{0}:{1}", info.Name, info.Length));
                size += info.Length;
            }
            writer.WriteLine(string.Format("SIZE:{0}", size));

            // Test 3
            try
            {
                writer.WriteLine("--DIR_RECUR------");

                // Walks the tree breadth-first: subfolders are appended to the end of the list
                // while the head is processed, and every file found adds to a single total.
                List<string> dirlist = new List<string>();
                string[] dirs = Directory.GetDirectories("/home/owner/share/");
                foreach (var dir in dirs)
                {
                    dirlist.Add(dir);
                }

                size = 0;
                while (dirlist.Count > 0)
                {
                    string top = dirlist[0];
                    writer.WriteLine(top + "\n");
                    files = Directory.GetFiles(top, "*");
                    foreach (var file in files)
                    {
                        FileInfo info = new FileInfo(file);
                        writer.WriteLine(string.Format("{0}:{1}", file, info.Length));
                        size += info.Length;
                    }

                    dirlist.RemoveAt(0);
                    var subs = Directory.GetDirectories(top);
                    if (subs.Length > 0)
                    {
                        foreach (var sub in subs)
                        {
                            dirlist.Add(sub);
                        }
                    }
                }
                writer.WriteLine(string.Format("SIZE:{0}", size));
                writer.WriteLine("-----------------");
            }
            catch (Exception e)
            {
                FSLogger.DebugC("ERROR :%s1", e.Message);
            }

            // New JSON File
            try
            {
                // The JSON list is copied as it is on disk, which can differ from memory until the
                // next CbSaveList job runs.
                using (FSStreamReader reader = new FSStreamReader(NEW_FILE_FILES))
                {
                    writer.WriteLine(reader.ReadToEnd());
                }
            }
            catch (Exception e)
            {
                FSLogger.DebugC("ERROR :%s1", e.Message);
            }

            writer.WriteLine("-----------------");
            return null;
        }

        /// <summary>
        /// removeOldImage.
        /// </summary>
        private void RemoveOldImage(FSDownloadManager.FSUrl url = null, long needSize = 0)
        {
            // Works on a copy of the map, so files can be deleted and RemoveImage can lock tsLock
            // again without the map changing during enumeration.
            Dictionary<string, Dictionary<string, ImageObject>> newData = new Dictionary<string, Dictionary<string, ImageObject>>();
            long removedSize;

            lock (tsLock)
            {
                // The requested category is added to the copy first. Dictionaries add new keys to
                // the end while nothing has been removed, so when evicting for a download, that
                // category is usually enumerated and emptied before any other.
                if (url != null && hashImageObject.ContainsKey(url.category))
                {
                    // A category with no entries yet has nothing to copy here, so it is skipped.
                    newData.Add(url.category, new Dictionary<string, ImageObject>(hashImageObject[url.category]));
                }

                foreach (var pair in hashImageObject)
                {
                    if (!newData.ContainsKey(pair.Key))
                    {
                        newData.Add(pair.Key, new Dictionary<string, ImageObject>(pair.Value));
                    }
                }
            }

            removedSize = 0;
            foreach (var category in newData)
            {
                // The totals are read from CategoryInfoList, not from the copy. A category in the
                // map but not registered there makes the indexer throw outside the try below.
                long categorySize = CategoryInfoList[category.Key].CurrentSize;
                int categoryMax = CategoryInfoList[category.Key].MaxSize;

                FSLogger.DebugC("%s1, %d1 / %d2", category.Key, categorySize, categoryMax);

                // Check unlimited
                if (categoryMax == FSDownloadManager.UNLIMITED)
                {
                    // UNLIMITED categories are never trimmed, in either the size-limit mode or the
                    // free-space mode.
                    continue;
                }

                // Without a URL, only categories at or over their max are trimmed. With a URL,
                // every category is a candidate, because the goal is freed bytes and not a
                // category limit.
                if (categorySize < categoryMax && url == null)
                {
                    continue;
                }

                List<ImageObject> objList = new List<ImageObject>();
                foreach (var file in category.Value)
                {
                    // key is filled in here because the stored ImageObject does not otherwise know
                    // its own URL, and RemoveImage needs it.
                    file.Value.key = file.Key;
                    objList.Add(file.Value);
                }

                // Sorted by ascending sequence, so the least recently saved or read entries come
                // first. Entries loaded from disk have sequence 0 and go before anything used in
                // this run.
                objList.Sort((ImageObject a, ImageObject b) =>
                {
                    if (a.sequence < b.sequence)
                    {
                        return -1;
                    }
                    else if (a.sequence > b.sequence)
                    {
                        return 1;
                    }

                    return 0;
                });

                try
                {
                    foreach (var obj in objList)
                    {
                        FSLogger.DebugC("Second Status - %s1, %d1 / %s2 / %s3/ %d2/ current size :%d3 ", obj.sequence, obj.size, category.Key, obj.key, obj.uri, categorySize);
                        // With max 10 MB, a total of 12 MB and files of 1, 2 and 3 MB in order,
                        // removing 1 MB leaves 11 MB and removing 2 MB leaves 9 MB, which is below
                        // 10, so eviction stops there.
                        if (RemoveImage(obj.key, category.Key))
                        {
                            categorySize -= obj.size;
                            removedSize += obj.size;

                            // deleteStarted is static, so this config value is set at most once
                            // per process. It is set on the first eviction, under IsEdenProfile,
                            // of an IMAGE_PATH entry that was used in this run.
                            if (!deleteStarted && obj.sequence > 0 && FSSystemProperty.IsEdenProfile && category.Key == IMAGE_PATH)
                            {
                                deleteStarted = true;
                                FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.FsdmMemoryFull, 1);
                            }
                        }

                        if (url != null)
                        {
                            FSLogger.DebugC("%d1 / %d2", removedSize, needSize);
                            // When evicting for a download, freed bytes add up across categories.
                            // The method ends as soon as the total reaches needSize, wherever it
                            // is in the loop.
                            if (removedSize >= needSize)
                            {
                                return;
                            }
                        }
                        else if (categorySize < categoryMax)
                        {
                            // The return leaves the whole method. When trimming by limit,
                            // categories after the first one brought under its max wait for the
                            // next CbSaveList.
                            return;
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }

        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OnTimer(object sender, ElapsedEventArgs e)
        {
            #region [FSDM] Run in background thread
            // The sweep runs on a parallel task, so the timer thread does not wait on directory
            // scans or file deletes.
            FSParallelThread.Task((object o) =>
            {
                try
                {
                    using (new CheckTime("FSDownloadManager::RemoveUnnecessaryImage"))
                    {
                        RemoveUnnecessaryImage();
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }

                return null;
            }, null, false, 5000);
            #endregion [FSDM] Run in background thread

            // Stopping the timer right after queueing the task makes this a one-time sweep for
            // each instance.
            timer.Stop();
        }

        private void RemoveUnnecessaryImage()
        {
            Dictionary<string, Dictionary<string, ImageObject>> hashTemp;
            List<string> deletableFiles;
            // The map is copied under tsLock so the scan can run without holding it. A download
            // recorded after the copy may still have its new file deleted in the sweep.
            lock (tsLock)
            {
                hashTemp = new Dictionary<string, Dictionary<string, ImageObject>>();
                foreach (var pair in hashImageObject)
                {
                    Dictionary<string, ImageObject> temp = new Dictionary<string, ImageObject>(pair.Value);
                    hashTemp.Add(pair.Key, temp);
                }
            }

            // deletableFiles holds the paths to keep: every entry's uri. It grows across
            // categories, so a file in one folder listed under another category is also kept.
            deletableFiles = new List<string>();
            foreach (var item in hashTemp)
            {
                foreach (var image in item.Value)
                {
                    deletableFiles.Add(image.Value.uri);
                }

                try
                {
                    // Each category key is a directory path. A missing or unreadable directory is
                    // logged and the sweep moves to the next category.
                    string[] files = Directory.GetFiles(item.Key, "*");
                    foreach (var file in files)
                    {
                        // Paths are compared as exact strings. A file is kept only if
                        // Directory.GetFiles returns a path equal to a stored uri, so a uri stored
                        // in another form causes its file to be deleted.
                        if (!deletableFiles.Contains(file))
                        {
                            FileInfo info = new FileInfo(file);
                            if (info.Exists)
                            {
                                info.Delete();
                                FSLogger.ErrorC("Delete Image : %s1", file);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.Error(ex);
                }
            }
        }

        /// <summary>
        /// checkDownloading.
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="listener">listener</param>
        /// <returns>result</returns>
        private bool CheckDownloading(FSDownloadManager.FSUrl url, FSListener listener)
        {
            // The first request for a URL adds the key with a null waiter list and returns false,
            // so its caller downloads. Later requests are appended to the list and return true,
            // and CbResult notifies them.
            lock (downloadingLock)
            {
                if (downloading.ContainsKey(url.srcUrl))
                {
                    FSLogger.DebugC("STEP1");

                    // Another FSUrl can be wait
                    if (downloading[url.srcUrl] == null)
                    {
                        // The list is created only when a second request arrives, so a URL
                        // requested once never gets a waiter list.
                        downloading[url.srcUrl] = new List<RequestInfo>();
                        downloading[url.srcUrl].Add(new RequestInfo(url, listener));
                    }
                    else
                    {
                        downloading[url.srcUrl].Add(new RequestInfo(url, listener));
                    }
                    FSLogger.DebugC("RequestDownloadImage same image:%s1", url.srcUrl);
                    return true;
                }

                // The key stays until CbResult removes it. Every request that gets false here must
                // lead to a result through ResultCallback, or later requests for the URL will wait
                // with no end.
                downloading.Add(url.srcUrl, null);
            }

            FSLogger.DebugC("CheckDownloading return false :%s1", url.srcUrl);
            return false;
        }

        /// <summary>
        /// RequestInfo.
        /// </summary>
        private class RequestInfo
        {
            /// <summary>
            /// variable fsUrl.
            /// </summary>
            public FSDownloadManager.FSUrl fsUrl = null;

            /// <summary>
            /// variable listener.
            /// </summary>
            public FSListener listener = null;

            /// <summary>
            /// RequestInfo.
            /// </summary>
            /// <param name="fsUrl">fsUrl</param>
            /// <param name="listener">listener</param>
            public RequestInfo(FSDownloadManager.FSUrl fsUrl, FSListener listener)
            {
                // Pairs a waiting request's own FSUrl with its listener. CbResult gives the waiter
                // back its own object, not the one that was downloaded.
                this.fsUrl = fsUrl;
                this.listener = listener;
            }
        }

        /// <summary>
        /// FSResultCallback.
        /// </summary>
        protected class ResultCallback : FSFileDownloader.FSResult
        {
            /// <summary>
            /// variable parent.
            /// </summary>
            private FSDownloadManagerST parent = null;

            /// <summary>
            /// variable listener.
            /// </summary>
            private FSListener listener = null;

            /// <summary>
            /// FSResultCallback.
            /// </summary>
            /// <param name="p">FSDownloadManagerST p</param>
            /// <param name="l">FSListener l</param>
            public ResultCallback(FSDownloadManagerST p, FSListener l)
            {
                // One callback is made for each download started. The listener may be null, and
                // CbResult then skips the direct call but still notifies waiters.
                this.parent = p;
                this.listener = l;
            }

            /// <summary>
            /// Downloading noti class
            /// </summary>
            private class DownloadingNoti
            {
                /// <summary>
                /// variable listener.
                /// </summary>
                public FSListener listener;

                /// <summary>
                /// variable result.
                /// </summary>
                public FSDLResult result;

                /// <summary>
                /// variable url.
                /// </summary>
                public FSDownloadManager.FSUrl url;

                /// <summary>
                /// DownloadingNoti.
                /// </summary>
                /// <param name="listener">listener</param>
                /// <param name="result">result</param>
                /// <param name="url">url</param>
                public DownloadingNoti(FSListener listener, FSDLResult result, FSDownloadManager.FSUrl url)
                {
                    // A snapshot of one waiter's call, collected under downloadingLock so the
                    // listeners can be invoked after the lock is released.
                    this.listener = listener;
                    this.result = result;
                    this.url = url;
                }
            }

            /// <summary>
            /// cbResult.
            /// </summary>
            /// <param name="context">FSEventManager.Object context</param>
            public static void CbResult(FSEventManager.Object context)
            {
                // Runs on the FSEventManager thread. The parameters come from OnFSResult in a
                // fixed order: index 0 is the result and index 1 is the URL.
                ResultCallback cb = (ResultCallback)context.userdata;
                FSDLResult ret = (FSDLResult)context.param[0];
                FSDownloadManager.FSUrl url = (FSDownloadManager.FSUrl)context.param[1];

                using (new CheckTime(string.Format("CbResult : {0}, {1}, ret:{2}", url.srcUrl, url.fullfilename, ret)))
                {
                    try
                    {
                        // Global handlers are notified first, then the requesting listener, then
                        // every waiter, all with the same result code.
                        cb.parent.NotifyDownloadComplete(url, ret);
                        cb.listener?.Invoke(ret, url);

                        List<DownloadingNoti> notiList = new List<DownloadingNoti>();
                        lock (cb.parent.downloadingLock)
                        {
                            // A URL with no key, such as a second callback for the same URL,
                            // notifies no waiters.
                            if (cb.parent.downloading.ContainsKey(url.srcUrl) == false)
                            {
                                return;
                            }

                            // Notify
                            if (cb.parent.downloading[url.srcUrl] != null)
                            {
                                foreach (RequestInfo dt in cb.parent.downloading[url.srcUrl])
                                {
                                    if (dt != null && dt.listener != null)
                                    {
                                        notiList.Add(new DownloadingNoti(dt.listener, ret, dt.fsUrl));
                                    }
                                }
                                // The waiter list and the key are removed together. The next
                                // request for this URL starts a new download, not another wait.
                                cb.parent.downloading[url.srcUrl] = null; // remove list
                            }

                            cb.parent.downloading.Remove(url.srcUrl);
                        }

                        // Waiters are called after downloadingLock is released, so a waiter can
                        // request the same URL again without blocking.
                        foreach (DownloadingNoti noti in notiList)
                        {
                            noti.listener.Invoke(noti.result, noti.url);
                        }
                    }
                    catch (Exception ex)
                    {
                        FSLogger.Exception(ex);
                    }
                }
            }

            /// <summary>
            /// RequestDownloadFromBuffer.
            /// </summary>
            private void RequestDownloadFromBuffer()
            {
                // Called once per finished or refused request. It frees one activity slot and
                // fills it with at most one buffered request.
                using (new CheckTime("RequestDownloadFromBuffer"))
                {
                    try
                    {
                        lock (parent.tsLock)
                        {
                            // The decrement comes before buffer draining, and DownloadImage
                            // increments again, so activityCount stays the same whenever a
                            // buffered request takes over the slot.
                            parent.activityCount--;
                            // High-priority requests always go first. The normal buffer is touched
                            // only once the high buffer is empty or holds only URLs already
                            // downloading.
                            while (parent.listBufferHigh.Count > 0)
                            {
                                FSLogger.DebugC("COUNT:%d1", parent.listBufferHigh.Count);
                                DownloadBuffer item = parent.listBufferHigh[0];
                                parent.listBufferHigh.RemoveAt(0);
                                // A buffered URL that is already downloading is attached to that
                                // download and dropped from the buffer. The loop then tries the
                                // next item, so one slot can clear several duplicates.
                                if (parent.CheckDownloading(item.url, item.listener) == false)
                                {
                                    parent.DownloadImage(item.url, item.listener, item.autofilename);
                                    // The return keeps the count at one new download per freed
                                    // slot. DownloadImage re-enters tsLock on this thread, which
                                    // locks allow.
                                    return;
                                }
                            }

                            while (parent.listBuffer.Count > 0)
                            {
                                FSLogger.DebugC("COUNT:%d1", parent.listBuffer.Count);
                                DownloadBuffer item = parent.listBuffer[0];
                                parent.listBuffer.RemoveAt(0);
                                if (parent.CheckDownloading(item.url, item.listener) == false)
                                {
                                    parent.DownloadImage(item.url, item.listener, item.autofilename);
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        FSLogger.Exception(ex);
                    }
                }
            }


            /// <summary>
            /// onResult.
            /// </summary>
            /// <param name="ret">ret</param>
            /// <param name="url">url</param>
            public override void OnFSResult(FSDLResult ret, FSDownloadManager.FSUrl url)
            {
                // The result is recorded before the buffer is drained and before any listener
                // runs, so a listener calling GetPath already finds the new entry.
                switch (ret)
                {
                    case FSDLResult.Success:
                        /// update sequence
                        parent.SaveSequence(url);
                        /// append url
                        lock (parent.tsLock)
                        {
                            // Save also sets a new sequence, so the SaveSequence just before it
                            // only matters for an entry that exists; Save then replaces that entry
                            // anyway.
                            parent.Save(url);
                        }
                        break;
                    case FSDLResult.Fail:
                    case FSDLResult.Cancel:
                        break;
                    // Equal means the file on disk is kept as is, so only its sequence is raised
                    // to mark it as used.
                    case FSDLResult.Equal:
                        parent.SaveSequence(url);
                        break;
                    default:
                        // An unknown result code throws before the buffer is drained or CbResult
                        // is posted, so activityCount keeps the slot and waiters are not notified.
                        throw new Exception(string.Format("don't know {0} type", ret));
                }

                FSLogger.DebugC("ResultCallback::OnResult ret:%s1 srcurl:%s2 desturl:%s3 orgSize:%d1 ", url.filesize, FSLogger.GetEnumName(ret), url.srcUrl, url.fullfilename);
                // Drained on the downloader's calling thread. Listener calls are posted to
                // FSEventManager right after, so a listener never runs while tsLock is held.
                RequestDownloadFromBuffer();

                // Invoke result callback
                FSEventManager.Send<FSEventManager.Object>(CbResult, new FSEventManager.Object(this, new object[] { ret, url }), FSEventManager.Priority.Low);
            }
        }

        /// <summary>
        /// DownloadBuffer.
        /// </summary>
        internal class DownloadBuffer
        {
            /// <summary>
            /// variable url.
            /// </summary>
            public FSDownloadManager.FSUrl url;

            /// <summary>
            /// variable listener.
            /// </summary>
            public FSListener listener;

            /// <summary>
            /// variable autofilename.
            /// </summary>
            public string autofilename;

            /// <summary>
            /// DownloadBuffer.
            /// </summary>
            /// <param name="url">url</param>
            /// <param name="listener">listener</param>
            /// <param name="autofilename">autofilename</param>
            public DownloadBuffer(FSDownloadManager.FSUrl url, FSListener listener, string autofilename)
            {
                // Holds everything DownloadImage needs to start the request later; the FSUrl
                // object is passed on, not copied.
                this.url = url;
                this.listener = listener;
                this.autofilename = autofilename;
            }
        }

        /// <summary>
        /// ImageObject.
        /// </summary>
        public class ImageObject
        {
            /// <summary>
            /// variable uri.
            /// </summary>
            public string uri;

            /// <summary>
            /// variable orgSize.
            /// </summary>
            public long orgSize;

            /// <summary>
            /// variable sequence.
            /// </summary>
            public int sequence;

            /// <summary>
            /// variable key.
            /// </summary>
            public string key;

            /// <summary>
            /// variable dirty.
            /// </summary>
            public bool dirty = true;

            /// <summary>
            /// variable size.
            /// </summary>
            public long size = -1;

            /// <summary>
            /// ImageObject.
            /// </summary>
            /// <param name="_uri">uri</param>
            public ImageObject(string _uri, long _orgSize)
            {
                // orgSize holds the size reported for the download, while size is the measured
                // file length. size stays at -1, and sequence at 0, until Save or the recount set
                // them.
                uri = _uri;
                orgSize = _orgSize;
            }

            public override string ToString()
            {
                // uri is a string, so the ?. only keeps a null uri from throwing and prints it as
                // empty.
                return string.Format("ImageObject {0} SEQ:{1}", uri?.ToString(), sequence);
            }
        }

        /// <summary>
        /// CategoryInfo.
        /// </summary>
        private class CategoryInfo
        {
            /// <summary>
            /// variable MaxSize.
            /// </summary>
            public int MaxSize = 0;

            /// <summary>
            /// variable CurrentSize.
            /// </summary>
            public long CurrentSize = 0;

            /// <summary>
            /// CategoryInfo.
            /// </summary>
            /// <param name="_MaxSize">_MaxSize</param>
            public CategoryInfo(int _MaxSize)
            {
                // MaxSize is compared with CurrentSize, which sums file lengths in bytes, or
                // matched with FSDownloadManager.UNLIMITED to turn trimming off for the category.
                MaxSize = _MaxSize;
            }
        }
    }
}
