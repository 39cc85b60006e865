/*
 * Keeps a disk cache of images downloaded from HTTP URLs. Each file is recorded in a database
 * table keyed by source URL, with its category folder, path, original and measured sizes, and a
 * use sequence number. RequestDownloadImage buffers a request when DownloadableMax downloads are
 * active; otherwise CheckDownloading merges duplicates of the same URL and DownloadImage reuses a
 * cached file or frees space and picks a numbered name before handing the job to FSFileDownloader.
 * The ResultCallback records the result through Save or SaveSequence, starts the next buffered
 * request and posts CbResult to notify handlers and listeners. Counters, category sizes and
 * buffers are shared under tsLock, and index and list saves are coalesced through FSEventManager
 * into one static WorkerThreadSave thread.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using Tizen.TV.Service.CoBA.Common.FSLogger;
using Tizen.TV.Service.CoBA.Common;
using System.Globalization;


namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// Implements ISave so the worker thread can call back SaveIndexOnWorkerThread and
    /// SaveListOnWorkerThread, and IExceptionLog so the constructor can register the instance with
    /// FSLogger.
    /// </summary>
    internal class FSDownloadManagerDBST : FSLogger.IExceptionLog, ISave
    {
        /// <summary>
        /// Table holding one row per cached image; the Id column stores the source URL, which is
        /// the key every lookup, update and delete below uses.
        /// </summary>
        public static readonly string TableName = "DownloadImage";
        /// <summary>
        /// Shared ControlDB instance obtained from Singleton; every table access in this class goes
        /// through it.
        /// </summary>
        private ControlDB db = Singleton<ControlDB>.GetInstance();

        /// <summary>
        /// Writes 0 into the Seq column of every row at startup, so rows touched afterwards get
        /// positive stamps from AllocSequence and sort after the untouched ones in GetOldImage.
        /// </summary>
        internal void ResetSequence()
        {
            int sequence = 0;
            this.db.UpdateDBAll(TableName, FieldName.Seq, sequence.ToString());
        }

        /// <summary>
        /// Defines six TEXT columns; numbers are written with ToString and parsed back with Int64
        /// or Int32.Parse. Id is declared UNIQUE, which is why Save removes any existing row for a
        /// URL before inserting a new one.
        /// </summary>
        internal void CreateTable()
        {
            Dictionary<string, string> ColumnList = new Dictionary<string, string>();
            ColumnList.Add(FieldName.Id, "TEXT UNIQUE");
            ColumnList.Add(FieldName.Parent, "TEXT");
            ColumnList.Add(FieldName.Path, "TEXT");
            ColumnList.Add(FieldName.OrgSize, "TEXT");
            ColumnList.Add(FieldName.Size, "TEXT");
            ColumnList.Add(FieldName.Seq, "TEXT");
            this.db.CreateDBTable(TableName, ColumnList, FieldName.Id);
        }

        /// <summary>
        /// Inserts one row built from an ImageObject; sizes and sequence are stored as ToString
        /// text that the Get methods parse back with InvariantCulture.
        /// </summary>
        internal void SaveNewImage(ImageObject obj)
        {
            Dictionary<string, string> ColumnList = new Dictionary<string, string>();
            ColumnList.Add(FieldName.Id, obj.Id);
            ColumnList.Add(FieldName.Parent, obj.Parent);
            ColumnList.Add(FieldName.Path, obj.path);
            ColumnList.Add(FieldName.OrgSize, obj.orgSize.ToString());
            ColumnList.Add(FieldName.Size, obj.size.ToString());
            ColumnList.Add(FieldName.Seq, obj.sequence.ToString());
            db.InsertDB(TableName, ColumnList);
        }

        /// <summary>
        /// Marks a URL's row as just used by giving it the next AllocSequence value; GetOldImage
        /// evicts the lowest sequence first, so this moves the image to the back of the eviction
        /// order. Used on cache hits in GetPath and on FSDLResult.Equal.
        /// </summary>
        protected void SaveSequence(string url)
        {
            db.UpdateDB(TableName, url, FieldName.Seq, AllocSequence().ToString());
        }

        private void Update(string id, string key, string value)
        {
            db.UpdateDB(TableName, id, key, value);
        }

        /// <summary>
        /// Deletes only the table row for id; the file on disk and the category's CurrentSize are
        /// left to the caller.
        /// </summary>
        private void RemoveFromDB(string id)
        {
            db.DeleteDB(TableName, id);
        }

        /// <summary>
        /// Returns the Parent column of the URL's row, which holds the category folder path, or
        /// null when the URL has no row.
        /// </summary>
        private string GetCategory(string srcUrl)
        {
            List<Dictionary<string,string>> LoadDB = this.db.GetData(TableName, srcUrl);

            if(LoadDB == null || LoadDB.Count == 0)
            {
                return null;
            }

            // Only the first row is read; Id is UNIQUE, so there is at most one.
            string category = LoadDB[0][FieldNameBase.Parent];
            return category;
        }

        /// <summary>
        /// Has three distinct results: an empty string for a non-HTTP URL or for a row whose file
        /// is gone, null when no row exists, and the stored path on a hit. A hit also refreshes the
        /// row's sequence so the image is evicted later.
        /// </summary>
        public string GetPath(string url, bool requestNotify)
        {
            // The prefix test is case-sensitive and also accepts https URLs, since both begin with
            // http.
            if (!url.StartsWith("http"))
            {
                FSLogger.FSLogger.Debug("This is not HTTP URL : " + url);
                return "";
            }

            FSLogger.FSLogger.Debug("GetPath:: " + url);

            List<Dictionary<string, string>> LoadDB = this.db.GetData(TableName, url);

            if(	LoadDB == null || LoadDB.Count == 0)
            {
                FSLogger.FSLogger.Debug("no download info for " + url);
                return null;
            }

            string path = LoadDB[0][FieldName.Path];

            if (new FileInfo(path).Exists)
            {
                FSLogger.FSLogger.Debug("GetPath Success: " + path + ",   URL:" + url);
                SaveSequence(url);
                return path;
            }
            else
            {
                FSLogger.FSLogger.Debug("GetPath Fail: " + url + ", " + path + " not exists");
                // A row whose file has vanished is deleted, so the next request for this URL goes
                // through a fresh download in DownloadImage.
                RemoveFromDB(url);
                return "";
            }
        }

        /// <summary>
        /// Returns the least recently used image of one category: rows filtered by Parent, ordered
        /// by Seq ascending, limited to one. RemoveOldImage calls it repeatedly, each time after
        /// RemoveImage deleted the previous result, so it walks from oldest towards newest.
        /// </summary>
        private ImageObject GetOldImage(string parent)
        {
            List<Dictionary<string, string>> LoadDB = this.db.GetDataByOrder(TableName, FieldName.Parent, parent,FieldName.Seq, "ASC", "1");

            if (LoadDB == null || LoadDB.Count == 0)
            {
                FSLogger.FSLogger.Debug("no download image in " + parent);
                return null;
            }

            FSLogger.FSLogger.Debug(LoadDB[0][FieldName.Id] + ", " + LoadDB[0][FieldName.Seq]);

            // The constructor takes id, category, path and orgSize; size and sequence are set
            // afterwards. Text that is not numeric makes Parse throw FormatException here.
            ImageObject ret = new ImageObject(LoadDB[0][FieldName.Id], LoadDB[0][FieldName.Parent], LoadDB[0][FieldName.Path], Int64.Parse(LoadDB[0][FieldName.OrgSize], NumberStyles.Any, CultureInfo.InvariantCulture));
            ret.size = Int64.Parse(LoadDB[0][FieldName.Size],NumberStyles.Any, CultureInfo.InvariantCulture);
            ret.sequence = Int32.Parse(LoadDB[0][FieldName.Seq], NumberStyles.Any, CultureInfo.InvariantCulture);
            return ret;
        }

        /// <summary>
        /// Same row-to-object conversion as GetOldImage, but looked up by URL; returns null when
        /// the URL has no row.
        /// </summary>
        private ImageObject GetImageInfo(string url)
        {
            List<Dictionary<string, string>> LoadDB = this.db.GetData(TableName, url);

            if (LoadDB == null || LoadDB.Count == 0)
            {
                FSLogger.FSLogger.Debug("no download info for " + url);
                return null;
            }

            ImageObject ret = new ImageObject(LoadDB[0][FieldName.Id],LoadDB[0][FieldName.Parent], LoadDB[0][FieldName.Path], Int64.Parse(LoadDB[0][FieldName.OrgSize], NumberStyles.Any, CultureInfo.InvariantCulture));
            ret.size = Int64.Parse(LoadDB[0][FieldName.Size], NumberStyles.Any, CultureInfo.InvariantCulture);
            ret.sequence = Int32.Parse(LoadDB[0][FieldName.Seq], NumberStyles.Any, CultureInfo.InvariantCulture);
            return ret;
        }

        /// <summary>
        /// Returns every row of a category as ImageObjects, or null rather than an empty list when
        /// there are none; RemoveUnnecessaryImage treats null as no file in that folder being
        /// known.
        /// </summary>
        private List<ImageObject> GetAllImageinCategory(string parent)
        {
            List<Dictionary<string, string>> LoadDB = this.db.GetAllData(TableName, FieldName.Parent, parent);

            List<ImageObject> result = new List<ImageObject>();

            if (LoadDB == null || LoadDB.Count == 0)
            {
                FSLogger.FSLogger.Debug("no download image in " + parent);
                return null;
            }

            foreach (Dictionary<string,string> row in LoadDB)
            {
                ImageObject io = new ImageObject(row[FieldName.Id], row[FieldName.Parent], row[FieldName.Path], Int64.Parse(row[FieldName.OrgSize], NumberStyles.Any, CultureInfo.InvariantCulture));
                io.size = Int64.Parse(row[FieldName.Size], NumberStyles.Any, CultureInfo.InvariantCulture);
                io.sequence = Int32.Parse(row[FieldName.Seq], NumberStyles.Any, CultureInfo.InvariantCulture);
                result.Add(io);
            }

            return result;
        }

        #region Global handler
        /// <summary>
        /// Handlers told about removals and finished downloads. Subscribing the same handler twice
        /// makes it notified twice, and List.Remove takes out only the first occurrence.
        /// </summary>
        private List<IFSGlobalHandler> listGlobalHandler = new List<IFSGlobalHandler>();
        internal void SubscribeHandler(IFSGlobalHandler handler)
        {
            listGlobalHandler.Add(handler);
        }
        internal void UnsubscribeHandler(IFSGlobalHandler handler)
        {
            listGlobalHandler.Remove(handler);
        }

        /// <summary>
        /// Runs inside the FSEventManager event that RemoveImage posts after the row is deleted;
        /// null entries are skipped.
        /// </summary>
        protected void NotifyRemove(string url)
        {
            foreach (var item in listGlobalHandler)
            {
                if (item == null) continue;
                item.OnRemove(url);
            }
        }

        /// <summary>
        /// Called from CbResult before the requesting listener and the merged listeners, with the
        /// same result value.
        /// </summary>
        protected void NotifyDownloadComplete(FSDownloadManager.FSUrl url, FSDLResult success)
        {
            foreach (var item in listGlobalHandler)
            {
                item.OnDownloadComponet(url, success);
            }
        }
        #endregion

        #region Worker
        /// <summary>
        /// A single background thread that performs index and list saves away from the caller.
        /// Requests go into listEvent under its lock, each added request releases the semaphore
        /// once, at most one pending event per type is kept, and the thread waits a second before
        /// saving, so bursts of requests collapse into one write.
        /// </summary>
        private class WorkerThreadSave
        {
            /// <summary>
            /// SaveIndex and SaveList each map to one ISave callback in m_Main; Terminate does
            /// nothing there.
            /// </summary>
            private enum Type
            {
                Terminate = -1,
                SaveIndex = 1,
                SaveList = 2,
            }

            /// <summary>
            /// Queue entry; type selects the save, and both request methods pass null for obj.
            /// </summary>
            private class Event
            {
                public Type type;
                public object obj;

                public Event(Type type, object obj)
                {
                    this.type = type;
                    this.obj = obj;
                }
            }

            /// <summary>
            /// Set by Stop to end m_Main's loop; the loop checks it only at the top of each pass.
            /// </summary>
            private bool escape = false;
            private Thread task = null;
            /// <summary>
            /// Counts pending wakeups, starting at 0 with a maximum of 50; a Release beyond 50
            /// outstanding counts throws SemaphoreFullException.
            /// </summary>
            private Semaphore sem = null;
            private List<Event> listEvent = null;
            private ISave saveHandler = null;

            /// <summary>
            /// Must run before any Request or Stop, since it creates the list, semaphore and thread
            /// they use. The thread starts at once in m_Main; the lambda ignores the start
            /// parameter.
            /// </summary>
            public void Start(ISave saveHandler)
            {
                this.saveHandler = saveHandler;
                listEvent = new List<Event>();
                sem = new Semaphore(0, 50);
                task = new Thread(new ParameterizedThreadStart((unused) => m_Main()));
                task.Start();
            }

            /// <summary>
            /// Sets escape, releases the semaphore once so a waiting m_Main wakes, then waits for
            /// the thread to end. If a save event is still queued, the thread runs it, after its
            /// one-second pause, before it sees escape, so Join can take over a second.
            /// </summary>
            public void Stop()
            {
                escape = true;
                sem.Release();
                task.Join();
                saveHandler = null;
            }

            /// <summary>
            /// Adds a SaveIndex event unless one is already waiting; the semaphore is released only
            /// when an event was actually added, and outside the lock.
            /// </summary>
            public void RequestSaveIndex()
            {
                Event ev = new Event(Type.SaveIndex, null);

                lock (listEvent)
                {
                    if (listEvent.Find(match => match.type == Type.SaveIndex) != null)
                    {
                        FSLogger.FSLogger.Debug("The same event is in the buffer");
                        return;
                    }
                    listEvent.Add(ev);
                    FSLogger.FSLogger.Debug("SaveIndex event is added.");
                }
                sem.Release();
            }

            /// <summary>
            /// Same dedupe as RequestSaveIndex, for SaveList events, which lead to
            /// SaveListOnWorkerThread and a size-based cleanup.
            /// </summary>
            public void RequestSaveList()
            {
                Event ev = new Event(Type.SaveList, null);

                lock (listEvent)
                {
                    if (listEvent.Find(match => match.type == Type.SaveList) != null)
                    {
                        FSLogger.FSLogger.Debug("The same event is in the buffer");
                        return;
                    }
                    FSLogger.FSLogger.Debug("SaveList event is added.");

                    listEvent.Add(ev);
                }
                sem.Release();
            }

            /// <summary>
            /// Each wakeup takes at most the oldest event. An empty list, as on the wakeup from
            /// Stop, runs nothing and the loop re-checks escape. Saves run outside the lock, so
            /// requests arriving during the pause or the save queue a new event, because the
            /// running one was already removed.
            /// </summary>
            private void m_Main()
            {
                FSThread.SetName("DownMgrEvt");
                while (!this.escape)
                {
                    sem.WaitOne();
                    Event ev = null;

                    lock (listEvent)
                    {
                        if (listEvent.Count > 0)
                        {
                            ev = listEvent[0];
                            listEvent.RemoveAt(0);

                            FSLogger.FSLogger.Debug(string.Format(" Remained Cache Count:{0}, ev type:{1}", listEvent.Count, ev.type));

                            // If another event of the same type is still queued, this one is
                            // dropped and the later one does the work; continue leaves the lock
                            // and restarts the while loop.
                            Event same = listEvent.Find(match => match.type == ev.type);
                            if (same != null)
                            {
                                FSLogger.FSLogger.Debug(string.Format(" There is more {0}", ev.type));
                                continue;
                            }
                        }
                    }

                    if (ev == null) continue;

                    // The one-second pause lets further requests arrive before the save runs; each
                    // of them queues a new event and causes one more save afterwards.
                    if (ev.type != Type.Terminate)
                        Thread.Sleep(1000);

                    switch (ev.type)
                    {
                        case Type.Terminate:
                            break;
                        case Type.SaveIndex:
                            // saveHandler is the instance passed to Start, which is the instance
                            // that created the static worker.
                            this.saveHandler.SaveIndexOnWorkerThread();
                            break;
                        case Type.SaveList:
                            this.saveHandler.SaveListOnWorkerThread();
                            break;
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Default folders. SetInitValue can replace INDEX_PATH and IMAGE_PATH but not
        /// IMAGE_SUB_PATH, and the file-name properties below are rebuilt from INDEX_PATH on each
        /// access, so they follow such a change.
        /// </summary>
        internal static string INDEX_PATH = DB.PATH_DATA + "/fsdm/";
        internal static string IMAGE_PATH = DB.PATH_SHARED_TRUSTED + "/data/image/fsdm/";
        /// <summary>
        /// Init deletes this folder and CreateFolder recreates it, so its contents do not survive
        /// an Init.
        /// </summary>
        internal static string IMAGE_SUB_PATH = "/run/user/5001/" + DB.PACKAGE_NAME + "/data/image/fsdm/";

        /// <summary>
        /// Three-line counter file written by SaveIndexOnWorkerThread and read by LoadIndex;
        /// ClearIndex deletes it.
        /// </summary>
        private static string FILE_INDEX { get { return INDEX_PATH + "downloadmanagerindex.txt"; } }
        private static string FILE_FILES { get { return INDEX_PATH + "downloadmanagerlist.txt"; } }
        private static string NEW_FILE_FILES { get { return INDEX_PATH + "newdownloadmanagerlist.txt"; } }

        /// <summary>
        /// Counter behind generated file names; AllocIndex increments it, and LoadIndex adds 1000
        /// to the saved value.
        /// </summary>
        private int index_index = 0;
        /// <summary>
        /// Counter behind the use sequence stored in the Seq column; saved to the same index file.
        /// </summary>
        private int index_timeindex = 0;
        private bool FilesValidation = true;
        /// <summary>
        /// Static settings shared by every instance. Init reads it, so values given to SetInitValue
        /// apply only to Init calls made afterwards; without them Init creates a default FSInit.
        /// </summary>
        private static FSDownloadManager.FSInit initData = null;
        /// <summary>
        /// Static map from category folder path to its size limit and the bytes currently counted
        /// in it; Init clears and refills it under tsLock.
        /// </summary>
        private static Dictionary<string, CategoryInfo> CategoryInfoList = new Dictionary<string, CategoryInfo>();
        private FSFileDownloader fileDownloader = null;

        private System.Timers.Timer timer = null;

        /// <summary>
        /// One cached image: Id is the source URL, Parent the category folder, path the file,
        /// orgSize the filesize carried by the request, size the measured bytes on disk and
        /// sequence the last-use stamp.
        /// </summary>
        internal class ImageObject : DataBase
        {
            public string path;
            public long orgSize;
            public long size;
            public int sequence;

            public ImageObject(string id, string parent, string _uri, long _orgSize)
            {
                Id = id;
                Parent = parent;
                orgSize = _orgSize;
                path = _uri;
            }

            public override string ToString()
            {
                return string.Format("ImageObject {0} SEQ:{1}",path?.ToString(),sequence);
            }
        }

        /// <summary>
        /// Column names on top of FieldNameBase; the sequence column is stored under the name
        /// Sequence.
        /// </summary>
        internal class FieldName : FieldNameBase
        {
            internal static readonly string Path = @"Path";
            internal static readonly string OrgSize = @"OrgSize";
            internal static readonly string Size = @"Size";
            internal static readonly string Seq = @"Sequence";
        }

        /// <summary>
        /// MaxSize is compared with the long CurrentSize in RemoveOldImage; a MaxSize equal to
        /// FSDownloadManager.UNLIMITED skips eviction for that category.
        /// </summary>
        private class CategoryInfo
        {
            public int MaxSize = 0;
            public long CurrentSize = 0;

            public CategoryInfo(int _MaxSize)
            {
                MaxSize = _MaxSize;
            }
        }

        /// <summary>
        /// A request held back because DownloadableMax downloads were active;
        /// RequestDownloadFromBuffer replays it through CheckDownloading and DownloadImage.
        /// </summary>
        internal class DownloadBuffer
        {
            public FSDownloadManager.FSUrl url;
            public FSListener listener;
            public string autofilename;

            public DownloadBuffer(FSDownloadManager.FSUrl url, FSListener listener, string autofilename)
            {
                this.url = url;
                this.listener = listener;
                this.autofilename = autofilename;
            }
        }

        /// <summary>
        /// Source URLs with a download in flight. A null value means one request owns the download
        /// and no other joined; a list holds the listeners of later duplicate requests, notified in
        /// CbResult after the owner's listener.
        /// </summary>
        private Dictionary<string, List<FSListener>> downloading = new Dictionary<string, List<FSListener>>();

        /// <summary>
        /// Downloads started and not yet finished; DownloadImage increments it, including on its
        /// early-fail path, and RequestDownloadFromBuffer decrements it, both under tsLock.
        /// </summary>
        protected int activityCount = 0;
        /// <summary>
        /// tsLock guards the counters, CategoryInfoList and both buffers; downloadingLock guards
        /// downloading; flagDirtyLock guards flagDirty.
        /// </summary>
        protected readonly object tsLock = new object();
        protected readonly object downloadingLock = new object();
        protected readonly object flagDirtyLock = new object();

        /// <summary>
        /// True while a CbSaveIndex event is posted and has not run, so repeated AllocIndex calls
        /// post only one event.
        /// </summary>
        private bool flagIndexDirty = false;
        /// <summary>
        /// True while a CbSaveList event is posted and has not run, so many Save calls post only
        /// one event.
        /// </summary>
        private bool flagDirty = false;
        /// <summary>
        /// Static, so all instances share one worker created by the first Start event.
        /// </summary>
        private static WorkerThreadSave worker = null;

        /// <summary>
        /// Waiting requests of low and high priority. New entries are inserted at index 0 and taken
        /// from index 0, so each buffer runs newest first: if A then B are buffered, B starts
        /// before A.
        /// </summary>
        public List<DownloadBuffer> listBuffer = new List<DownloadBuffer>();
        public List<DownloadBuffer> listBufferHigh = new List<DownloadBuffer>();

        /// <summary>
        /// Runs Init, then starts a timer of 5 * 60 * 1000 = 300000 ms whose first tick schedules
        /// RemoveUnnecessaryImage and stops the timer, so the sweep for untracked files runs once
        /// per instance.
        /// </summary>
        public FSDownloadManagerDBST()
        {
            using (new CheckTime("FSDownloadManagerDBST:Constructor"))
            {
                this.Init();

                if (this.timer != null)
                {
                    this.timer.Stop();
                    this.timer = null;
                }

                this.timer = new System.Timers.Timer(5 * 60 * 1000);
                this.timer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimer);
                this.timer.Start();

                FSLogger.FSLogger.RegisterException(this);
            }
        }

        /// <summary>
        /// Unregisters from FSLogger, drops the downloading map and stops the timer; the static
        /// worker keeps running until Finish.
        /// </summary>
        ~FSDownloadManagerDBST()
        {
            FSLogger.FSLogger.UnregisterException(this);
            FSLogger.FSLogger.Debug("Destructor");

            lock (downloadingLock)
            {
                downloading = null;
            }

            if (this.timer != null)
            {
                this.timer.Stop();
                this.timer = null;
            }
        }

        /// <summary>
        /// Stores the settings statically and applies non-empty IndexPath and ImagePath over the
        /// defaults. The category map is replaced by a copy, so later changes to the caller's
        /// original dictionary do not reach Init. A null data throws at the first property access.
        /// </summary>
        public static void SetInitValue(FSDownloadManager.FSInit data)
        {
            FSLogger.FSLogger.Debug("");

            initData = null;
            initData = data;

            if (!string.IsNullOrEmpty(data.IndexPath)) INDEX_PATH = data.IndexPath;
            if (!string.IsNullOrEmpty(data.ImagePath)) IMAGE_PATH = data.ImagePath;
            // initData and data are the same object here, so the copy replaces data's own
            // CategoryList.
            if (data.CategoryList != null) initData.CategoryList = new Dictionary<string, int>(data.CategoryList);
        }

        /// <summary>
        /// Builds CategoryInfoList, configures the shared FSFileDownloader, clears IMAGE_SUB_PATH,
        /// creates folders, starts the worker, loads the counters and checks the table. Any
        /// exception stops the remaining steps and is only logged. Unless MaxSize is UNLIMITED, a
        /// parallel task then recomputes category sizes from the files on disk.
        /// </summary>
        public void Init()
        {
            try
            {
                if (initData == null)
                    initData = new FSDownloadManager.FSInit();

                // With no category list, IMAGE_PATH becomes the only category, limited by MaxSize.
                if (initData.CategoryList == null)
                {
                    initData.CategoryList = new Dictionary<string, int>();
                    initData.CategoryList.Add(IMAGE_PATH, initData.MaxSize);
                }

                lock (tsLock)
                {	
                    // Clearing and re-adding gives every category a CurrentSize of 0, which
                    // CalculateTotalSumOfImages later refills from disk.
                    CategoryInfoList.Clear();
                    foreach (var category in initData.CategoryList)
                    {
                        CategoryInfoList.Add(category.Key, new CategoryInfo(category.Value));
                    }

                    // IMAGE_PATH is always a category, even when the configured list omits it.
                    if (!CategoryInfoList.ContainsKey(IMAGE_PATH))
                    {
                        CategoryInfoList.Add(IMAGE_PATH, new CategoryInfo(initData.MaxSize));
                    }
                }
				
                FSLogger.FSLogger.Debug("Init : INDEX_PATH:" + INDEX_PATH + ", IMAGE_PATH:" + IMAGE_PATH);
                FSLogger.FSLogger.Debug(string.Format("Init : DownloadableMax:{0}, MaxSize:{1}, MAX_FILE_SIZE:{2}",
                        initData.DownloadableMax, initData.MaxSize, initData.MaxFileSize));
                FSLogger.FSLogger.Debug(string.Format("Init : UpdateCheck:{0}, CheckValidation:{1}, UseEnhance:{2}",
                        initData.UpdateCheck, initData.CheckValidation, initData.UseEnhance));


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

                try
                {
                    // Recursive delete; a missing folder throws DirectoryNotFoundException, which
                    // is only logged, and CreateFolder recreates the folder next.
                    Directory.Delete(IMAGE_SUB_PATH, true);
                }
                catch (Exception e)
                {
                    FSLogger.FSLogger.Debug("Can't file path: " + e.Message);
                }
                // CreateFolder needs CategoryInfoList filled. Start posts the worker creation
                // before LoadIndex or InitList can post an index save through Reset; CbSaveIndex
                // skips the save while worker is still null.
                CreateFolder();

                Start();
                LoadIndex();
                InitList();

                // With unlimited MaxSize the disk scan is skipped and every CurrentSize stays 0
                // until Save adds to it.
                if (initData.MaxSize == FSDownloadManager.UNLIMITED)
                    return;


                FSParallelThread.Task(new WorkerTask(delegate (object o)
                {
                    using (new CheckTime("FSDownloadManager::CalculateTotalSumOfImages"))
                    {
                        CalculateTotalSumOfImages();
                    }
                    return null;
                }), null, false, 5000);
            }
            catch (Exception e)
            {
                FSLogger.FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Stops and clears the static worker inside an FSEventManager event, the same path Start
        /// uses to create it, so a later Start creates a fresh thread.
        /// </summary>
        public static void Finish()
        {
            FSEventManager.Send(
                delegate (FSEventManager.Object o)
                {
                    FSLogger.FSLogger.Debug("");
                    if (worker != null)
                    {
                        worker.Stop();
                        worker = null;
                    }
                }
            );
        }

        /// <summary>
        /// Creates the worker only when none exists; with several instances, the first one whose
        /// Start event runs becomes the saveHandler for every index and list save.
        /// </summary>
        internal void Start()
        {
            FSEventManager.Send(
                delegate (FSEventManager.Object o)
                {
                    if (worker == null)
                    {
                        FSLogger.FSLogger.Debug("Create worker");
                        worker = new WorkerThreadSave();
                        worker.Start(this);
                    }
                }
            );
        }

        /// <summary>
        /// Returns the next use stamp; stamps start at 1 after a Reset and continue from the loaded
        /// index_timeindex after LoadIndex.
        /// </summary>
        private int AllocSequence()
        {
            lock (tsLock)
            {
                index_timeindex++;
            }
            return index_timeindex;
        }

        /// <summary>
        /// Posts CbSaveIndex only when none is pending; the event clears the flag, so calls in
        /// between collapse. For example, three AllocIndex calls before the event runs produce one
        /// RequestSaveIndex.
        /// </summary>
        private void SaveIndex()
        {
            if (!flagIndexDirty)
            {
                flagIndexDirty = true;
                FSEventManager.Send(CbSaveIndex, new FSEventManager.Object(this));
            }
        }

        /// <summary>
        /// Clearing the flag first lets the next AllocIndex post again; the worker itself still
        /// drops a duplicate SaveIndex event.
        /// </summary>
        private void CbSaveIndex(FSEventManager.Object o)
        {
            flagIndexDirty = false;
            if (worker != null)
                worker.RequestSaveIndex();
        }

        /// <summary>
        /// Writes the three lines LoadIndex expects: format version 1, index_index, then
        /// index_timeindex. IOException is logged as an error, any other exception through
        /// FSLogger.Exception.
        /// </summary>
        public void SaveIndexOnWorkerThread()
        {
            FSLogger.FSLogger.Debug(string.Format("   index:{0} / {1}", index_index, index_timeindex));

            try
            {
                using (FSStreamWriter sw = new FSStreamWriter(FILE_INDEX))
                {
                    sw.WriteLine("1");
                    sw.WriteLine(index_index.ToString());
                    sw.WriteLine(index_timeindex.ToString());
                }
            }
            catch (IOException ex)
            {
                FSLogger.FSLogger.Error(ex);
            }
            catch (Exception e)
            {
                FSLogger.FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Runs RemoveOldImage without a URL, which trims a limited category that has reached its
        /// MaxSize.
        /// </summary>
        public void SaveListOnWorkerThread()
        {
            using (new CheckTime("Calculate Size"))
            {
                RemoveOldImage(null, 0);
            }
        }

        /// <summary>
        /// Records a successful download: removes the old row, adjusts the category size, inserts a
        /// new row with a fresh sequence and posts one CbSaveList. If the new file has the old
        /// row's path, the old size is subtracted first, so re-downloading a 300-byte file as 500
        /// bytes changes CurrentSize by +200, not +500.
        /// </summary>
        protected void Save(FSDownloadManager.FSUrl url)
        {
            FSLogger.FSLogger.Debug(url.category??"");

            ImageObject oldImage = GetImageInfo(url.srcUrl);
            RemoveFromDB(url.srcUrl);
            long filesize = 0;
            lock (tsLock)
            {
                FileInfo fi = new FileInfo(url.fullfilename);
                // A missing file leaves filesize at 0; the row is still inserted, with size 0.
                if (fi.Exists) {
                    filesize = fi.Length;
                    if (oldImage != null && oldImage.path == url.fullfilename)
                    {
                        // url.category must be a key of CategoryInfoList, or the indexer throws
                        // KeyNotFoundException out of Save.
                        CategoryInfoList[url.category].CurrentSize -= oldImage.size;
                    }
                    CategoryInfoList[url.category].CurrentSize += filesize;
                }
            }

            // orgSize comes from url.filesize, while size is the length measured on disk.
            ImageObject imgObject = new ImageObject(url.srcUrl, url.category, url.fullfilename, url.filesize);
            imgObject.size = filesize;
            imgObject.sequence = AllocSequence();
            SaveNewImage(imgObject);

            // Only the first Save since the last CbSaveList posts an event; both sides touch
            // flagDirty under flagDirtyLock.
            lock (flagDirtyLock)
            {
                if (!flagDirty)
                {
                    flagDirty = true;
                    FSEventManager.Send(CbSaveList, new FSEventManager.Object(this));
                }
            }
        }

        /// <summary>
        /// Recovers the instance from userdata, clears its flag so the next Save posts again, and
        /// asks the worker for a SaveList, which the worker dedupes.
        /// </summary>
        private static void CbSaveList(FSEventManager.Object o)
        {
            FSDownloadManagerDBST thiz = (FSDownloadManagerDBST)o.userdata;
            lock (thiz.flagDirtyLock)
            {
                thiz.flagDirty = false;
            }
            if (worker != null)
                worker.RequestSaveList();
        }

        /// <summary>
        /// Replaces each category's CurrentSize with the summed lengths of the files directly in
        /// its folder; subfolders are not counted. The scan runs wholly under tsLock, and a missing
        /// folder throws, leaving later categories with their old sizes.
        /// </summary>
        private void CalculateTotalSumOfImages()
        {
            lock (tsLock)
            {
                try
                {
                    foreach (var category in CategoryInfoList)
                    {
                        long totalsize = 0;
                        string[] files = Directory.GetFiles(category.Key, "*");
                        foreach (string fileName in files)
                        {
                            FileInfo fi = new FileInfo(fileName);
                            if (fi.Exists)
                            {
                                totalsize += fi.Length;
                            }
                        }
                        CategoryInfoList[category.Key].CurrentSize = totalsize;
                    }

                    foreach (var category in CategoryInfoList)
                    {
                        FSLogger.FSLogger.Debug(string.Format("{0}, {1}, {2}", category.Key, category.Value.MaxSize, category.Value.CurrentSize));
                    }
                }
                catch (Exception e)
                {
                    FSLogger.FSLogger.Exception(e);
                }
            }
        }

        /// <summary>
        /// One object per DownloadImage call, carrying the instance and the requesting listener.
        /// OnFSResult updates the table, frees the slot and starts the next buffered download, then
        /// posts CbResult so listeners are notified inside an FSEventManager event.
        /// </summary>
        protected class ResultCallback : FSFileDownloader.FSResult
        {
            private FSDownloadManagerDBST parent = null;
            private FSListener listener = null;

            public ResultCallback(FSDownloadManagerDBST p, FSListener l)
            {
                parent = p;
                listener = l;
            }

            /// <summary>
            /// Notifies in this order: global handlers, the requesting listener, then the listeners
            /// merged for the same srcUrl. Merged listeners are copied and the map entry removed
            /// under downloadingLock and invoked after release, so a listener requesting the same
            /// URL again starts a new download instead of joining the finished one.
            /// </summary>
            public static void CbResult(FSEventManager.Object context)
            {
                ResultCallback thiz = (ResultCallback)context.userdata;
                // The order of param matches the Object(this, ret, url) built in OnFSResult.
                FSDLResult ret = (FSDLResult)context.param[0];
                FSDownloadManager.FSUrl url = (FSDownloadManager.FSUrl)context.param[1];

                using (new CheckTime(string.Format("CbResult : {0}, {1}, ret:{2}",url.srcUrl,url.fullfilename, ret)))
                {
                    try
                    {
                        //notify
                        thiz.parent.NotifyDownloadComplete(url, ret);
                        thiz.listener?.Invoke(ret, url);

                        List<DownloadingNoti> notiList = new List<DownloadingNoti>();
                        lock (thiz.parent.downloadingLock)
                        {
                            // No entry means nothing else is registered for this URL, so only the
                            // handlers and the requesting listener were told.
                            if (!thiz.parent.downloading.ContainsKey(url.srcUrl))
                            {
                                return;
                            }

                            if (thiz.parent.downloading[url.srcUrl] != null)
                            {
                                foreach (FSListener l in thiz.parent.downloading[url.srcUrl])
                                {
                                    if (l != null)
                                        notiList.Add(new DownloadingNoti(l, ret, url));
                                }

                                thiz.parent.downloading[url.srcUrl] = null;
                            }
                            thiz.parent.downloading.Remove(url.srcUrl);
                        }

                        foreach (DownloadingNoti n in notiList)
                        {
                            n.listener.Invoke(n.result, n.url);
                        }
                    }
                    catch(Exception ex)
                    {
                        FSLogger.FSLogger.Exception(ex);
                    }
                }
            }

            /// <summary>
            /// Snapshot of one pending notification, so listeners can be invoked after
            /// downloadingLock is released.
            /// </summary>
            private class DownloadingNoti
            {
                public FSListener listener = null;
                public FSDLResult result;
                public FSDownloadManager.FSUrl url;

                public DownloadingNoti(FSListener listener, FSDLResult result, FSDownloadManager.FSUrl url)
                {
                    this.listener = listener;
                    this.result = result;
                    this.url = url;
                }
            }

            /// <summary>
            /// Frees the finished download's slot, then starts at most one buffered request, high
            /// priority first. Entries whose URL is already downloading are absorbed by
            /// CheckDownloading, which attaches their listener, and the loop moves on.
            /// DownloadImage runs while tsLock is held; Monitor locks are reentrant, so its own
            /// tsLock sections on this thread proceed.
            /// </summary>
            private void RequestDownloadFromBuffer()
            {
                using (new CheckTime("RequestDownloadFromBuffer"))
                {
                    try
                    {
                        lock (parent.tsLock)
                        {
                            // Each finished download frees exactly one slot; with DownloadableMax
                            // 2 and two running, the count drops to 1 and a started buffered
                            // request raises it back to 2.
                            parent.activityCount--;
                            //high priority
                            while (parent.listBufferHigh.Count > 0)
                            {
                                FSLogger.FSLogger.Debug(string.Format("COUNT:{0}", parent.listBufferHigh.Count));

                                DownloadBuffer buf = parent.listBufferHigh[0];
                                parent.listBufferHigh.RemoveAt(0);

                                // CheckDownloading returns false only when it registered the URL,
                                // so DownloadImage owns that new entry.
                                if (!parent.CheckDownloading(buf.url, buf.listener))
                                {
                                    parent.DownloadImage(buf.url, buf.listener, buf.autofilename);
                                    return;
                                }
                            }

                            //low priority
                            while (parent.listBuffer.Count > 0)
                            {
                                FSLogger.FSLogger.Debug(string.Format("COUNT:{0}", parent.listBuffer.Count));

                                DownloadBuffer buf = parent.listBuffer[0];
                                parent.listBuffer.RemoveAt(0);
                                if (!parent.CheckDownloading(buf.url, buf.listener))
                                {
                                    parent.DownloadImage(buf.url, buf.listener, buf.autofilename);
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.FSLogger.Exception(e);
                    }
                }
            }

            /// <summary>
            /// Success saves a new row, Equal only refreshes the existing row's sequence, Fail and
            /// Cancel change nothing, and any other value throws an Exception.
            /// </summary>
            public override void OnFSResult(FSDLResult ret, FSDownloadManager.FSUrl url)
            {
                switch (ret)
                {
                    case FSDLResult.Success:
                        parent.Save(url);
                        break;

                    case FSDLResult.Fail:
                    case FSDLResult.Cancel:
                        //Nothing to do
                        break;

                    case FSDLResult.Equal:
                        parent.SaveSequence(url.srcUrl);
                        break;

                    default:
                        throw new Exception(string.Format("don't know {0} type", ret));
                }

                FSLogger.FSLogger.Debug(string.Format("ResultCallback::OnResult ret:{0} srcurl:{1} desturl{2} orgSize {3}", ret, url.srcUrl, url.fullfilename, url.filesize));

                // The slot is freed and the next buffered download started before any listener
                // hears the result, since CbResult is posted only afterwards.
                RequestDownloadFromBuffer();
                FSEventManager.Send(ResultCallback.CbResult, new FSEventManager.Object(this, ret, url));
            }
        }

        /// <summary>
        /// Always returns true. When DownloadableMax downloads are active the request is buffered
        /// without the duplicate check, which runs when it is replayed; otherwise CheckDownloading
        /// either registers the URL for DownloadImage or attaches the listener to the running
        /// download.
        /// </summary>
        public bool RequestDownloadImage(FSDownloadManager.FSUrl url, FSListener listener, string autofilename = null)
        {
            lock (tsLock)
            {
                // Reaching the limit exactly counts as full: with DownloadableMax 3 and three
                // active, the request is buffered.
                if (activityCount >= initData.DownloadableMax)
                {
                    FSLogger.FSLogger.Debug(url.srcUrl + " Add buffer");
                    if (url.priority == FSDownloadManager.Priority.High)
                    {
                        listBufferHigh.Insert(0, new DownloadBuffer(url, listener, autofilename));
                    }
                    else
                    {
                        listBuffer.Insert(0, new DownloadBuffer(url, listener, autofilename));
                    }
                    return true;
                }
            }

            //download and listener add 
            if (!CheckDownloading(url, listener))
            {
                DownloadImage(url, listener, autofilename);
            }
            return true;
        }

        /// <summary>
        /// If the URL has a row whose file exists, the download targets that path with the stored
        /// orgSize; otherwise url.newUrl is set, space may be freed and a file name chosen. Every
        /// path raises activityCount by one; the out-of-space path then reports Fail through
        /// OnFSResult, which lowers it again.
        /// </summary>
        private bool DownloadImage(FSDownloadManager.FSUrl url, FSListener listener, string autofilename)
        {
            FSLogger.FSLogger.Debug("DownloadImage url : " + url.srcUrl + ", packageName:" + url.packageName);

            bool alreadyExist = false;
            ImageObject imgUrl = GetImageInfo(url.srcUrl);

            //Rechecking image
            if (imgUrl != null)
            {
                FSLogger.FSLogger.Debug("Rechecking image");

                try
                {
                    // FileInfo can throw on an invalid path; that case is treated like a missing
                    // file.
                    if (new FileInfo(imgUrl.path).Exists)
                    {
                        alreadyExist = true;
                    }
                }
                catch (Exception)
                {
                    FSLogger.FSLogger.Debug("file '" + imgUrl.path + "' is not exist.");
                }
            }
            if(!alreadyExist)
            {
                url.newUrl = true;
                long needSize = 0;
                // Space is freed only when PreserveSize is nonzero, and only when GetNeedSize is
                // positive, meaning free space minus the reserve cannot hold one more maximum-size
                // file.
                if (initData.PreserveSize != 0)
                {
                    if ((needSize = GetNeedSize(url)) > 0)
                    {
                        // If all tracked cached bytes cannot cover needSize, evicting everything
                        // would not be enough, so the request fails at once without removing
                        // anything.
                        if (!IsMemoryAvailable(needSize))
                        {
                            lock (tsLock)
                            {
                                activityCount++;
                            }
                            // Going through the normal result path releases the slot, starts the
                            // next buffered request, clears the downloading entry and gives every
                            // listener Fail.
                            new ResultCallback(this, listener).OnFSResult(FSDLResult.Fail, url);
                            return false;
                        }

                        // Evicts oldest images across categories until at least needSize bytes are
                        // removed.
                        RemoveOldImage(url, needSize);
                    }
                }

                if (autofilename == null)
                {
                    // Generated names come from AllocIndex: the number plus .jpg when UseEnhance
                    // is set, else .png; index 1005 gives 1005.png. Only filename is set here, not
                    // fullfilename.
                    int index = AllocIndex();
                    if (initData.UseEnhance)
                    {
                        url.filename = index.ToString() + ".jpg"; // Image file name
                    }
                    else
                    {
                        url.filename = index.ToString() + ".png"; // Image file name
                    }
                }
                else
                {
                    // A caller-given name is used as both filename and fullfilename.
                    url.filename = autofilename;
                    url.fullfilename = autofilename;
                }
            }
            else
            {
                // For an existing file the download targets the cached path and carries the stored
                // orgSize in url.filesize.
                url.fullfilename = imgUrl.path;
                String targetDirectory = GetCategory(url.srcUrl);
                url.filesize = imgUrl.orgSize;
            }

            lock (tsLock)
            {
                activityCount++; // Image download activity count
            }

            FSLogger.FSLogger.Debug("RequestDownloadImage src : " + url.srcUrl + " / " + (imgUrl != null ? imgUrl.path : null));
            // The new ResultCallback binds this listener, which CbResult later invokes with the
            // outcome.
            fileDownloader.DownloadInBackground(url, new ResultCallback(this, listener));
            return true;
        }
		
        /// <summary>
        /// Bytes to free = PreserveSize - free space on the drive of url.category + the URL's
        /// maxFileSize, or initData.MaxFileSize when the URL gives none. Reserve 100 MB, 80 MB free
        /// and a 5 MB maximum give 25 MB; with 200 MB free it is -95 MB and nothing is freed.
        /// </summary>
        private long GetNeedSize(FSDownloadManager.FSUrl url)
        {
            DriveInfo di = new DriveInfo(url.category);
            long needSize = initData.PreserveSize - di.AvailableFreeSpace + (url.maxFileSize > 0 ? url.maxFileSize : initData.MaxFileSize);
            FSLogger.FSLogger.Debug(string.Format("FreeSpace{0}, Preserve{1}, MaxFileSize {2}", di.AvailableFreeSpace, initData.PreserveSize, url.maxFileSize));
            return needSize;
        }

        /// <summary>
        /// Sums CurrentSize over all categories and returns true when that total is at least
        /// needSize; 40 MB cached against a need of 25 MB returns true.
        /// </summary>
        private bool IsMemoryAvailable(long needSize)
        {
            long totalSize = 0;
            lock (tsLock)
            {
                foreach (var item in CategoryInfoList)
                {
                    totalSize += item.Value.CurrentSize;
                }
            }
            FSLogger.FSLogger.Debug(string.Format("NeedSize:{0}, TotalSize{1}", needSize, totalSize));
            return (totalSize >= needSize)? true : false;
        }

        /// <summary>
        /// Reads the file written by SaveIndexOnWorkerThread; the version is parsed but every value
        /// is handled alike. Any read or parse error, including a missing file, calls Reset, which
        /// wipes the table and all cached files.
        /// </summary>
        protected void LoadIndex()
        {
            FSLogger.FSLogger.Debug("LoadIndex");

            try
            {
                lock (tsLock)
                {
                    using (FSStreamReader sr = new FSStreamReader(FILE_INDEX))
                    {
                        System.Int32 nFileVersion = System.Int32.Parse(sr.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);

                        switch (nFileVersion)
                        {
                            case 1:
                                break;
                            default:
                                break;
                        }

                        this.index_index = System.Int32.Parse(sr.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                        this.index_timeindex = System.Int32.Parse(sr.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);

                        FSLogger.FSLogger.Debug(".");
                    }

                    // The next generated name is at least 1000 past the saved value: a saved 42
                    // makes the next name 1043.
                    this.index_index += 1000;
                }

                // Past 2,000,000,000 a Reset restarts the counters at 0, keeping index_index below
                // int.MaxValue, 2,147,483,647.
                if (this.index_index > 2000000000)
                {
                    Reset();
                }
            }
            catch (System.Exception)
            {
                Reset();
            }
        }

        /// <summary>
        /// Increments, requests a save and reads the value inside tsLock, so concurrent callers get
        /// distinct numbers.
        /// </summary>
        private int AllocIndex()
        {
            lock (tsLock)
            {
                this.index_index++;
                SaveIndex();
                return this.index_index;
            }
        }


        public bool CheckFileValidation()
        {
            return this.FilesValidation;
        }

        /// <summary>
        /// An existing table keeps its rows but has every sequence zeroed; a missing table, or any
        /// exception, leads to Reset, which deletes the cached files and the index.
        /// </summary>
        protected void InitList()
        {
            try
            {
                using (new CheckTime("InitList"))
                {
                    if (db.CheckTable(TableName))
                    {
                        ResetSequence();
                    }
                    else
                    {
                        FSLogger.FSLogger.Error("");
                        Reset();
                    }
                }
            }
            catch (System.Exception)
            {
                Reset();
            }
        }

        /// <summary>
        /// Drops the table, removes the index file, deletes and recreates every category folder and
        /// IMAGE_SUB_PATH, zeros both counters, recreates the table and posts an index save, so the
        /// file becomes 1, 0, 0.
        /// </summary>
        private void Reset()
        {
            db.DropTable(TableName);

            ClearIndex();
            ClearFiles();

            this.index_index = 0;
            this.index_timeindex = 0;

            CreateTable();
            SaveIndex();
        }

        /// <summary>
        /// Each of the three groups has its own try, so a failure in one does not stop the others;
        /// inside the category loop, though, the first failure ends the loop.
        /// </summary>
        internal static void CreateFolder()
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(INDEX_PATH);
                if (!di.Exists)
                {
                    di.Create();
                }
            }
            catch (Exception e)
            {
                FSLogger.FSLogger.Exception(e);
            }

            try
            {
                foreach (var dir in CategoryInfoList)
                {
                    DirectoryInfo di = new DirectoryInfo(dir.Key);
                    if (!di.Exists)
                    {
                        di.Create();
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.FSLogger.Exception(e);
            }

            try
            {
                DirectoryInfo dir = new DirectoryInfo(IMAGE_SUB_PATH);
                if (!dir.Exists)
                {
                    dir.Create();
                }
            }
            catch (Exception e)
            {
                FSLogger.FSLogger.Exception(e);
            }
        }

        private static void ClearIndex()
        {
            try
            {
                FSFile.Remove(FILE_INDEX);
            }
            catch (Exception e)
            {
                FSLogger.FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Category folders are deleted recursively, stopping at the first failure, then
        /// IMAGE_SUB_PATH is deleted, and CreateFolder recreates them empty.
        /// </summary>
        private void ClearFiles()
        {
            try
            {
                foreach (var dir in CategoryInfoList)
                {
                    if (Directory.Exists(dir.Key))
                    {
                        Directory.Delete(dir.Key, true);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.FSLogger.Debug("Can't delete file. path: " + e.Message);
            }

            try
            {
                Directory.Delete(IMAGE_SUB_PATH, true);
            }
            catch (Exception e)
            {
                FSLogger.FSLogger.Debug("Can't delete file. path: " + e.Message);
            }

            CreateFolder();
        }

        /// <summary>
        /// Removes a cached image's file, its row and its bytes from the category size, then posts
        /// NotifyRemove. A null category is taken from the row. Returns false when no row exists or
        /// the file step throws, keeping the row; a row whose file is already gone is still removed
        /// and reported with no size change.
        /// </summary>
        public bool RemoveImage(string srcUrl, string category)
        {
            FSLogger.FSLogger.Debug("RemoveImage   srcUrl: " + srcUrl);

            if (category == null)
            {
                category = GetCategory(srcUrl);
                if (category == null)
                {
                    return false;
                }
            }

            ImageObject img = GetImageInfo(srcUrl);
            if (img != null)
            {
                FSLogger.FSLogger.Debug("File remove :"+ img.path);
                try
                {
                    FileInfo fi = new FileInfo(img.path);
                    if (fi.Exists)
                    {
                        // The size comes from the file itself, not the stored size; a category
                        // missing from CategoryInfoList throws here and the method returns false.
                        CategoryInfoList[category].CurrentSize -= fi.Length;
                        fi.Delete();
                    }
                }
                catch (Exception e)
                {
                    FSLogger.FSLogger.Error("MESSAGE:" + e.Message);
                    return false;
                }

                RemoveFromDB(srcUrl);

                FSEventManager.Send(
                    delegate (FSEventManager.Object o)
                    {
                        // Handlers hear of the removal later, from an FSEventManager event, after
                        // the row is already gone.
                        NotifyRemove(srcUrl);
                    }
                    );
            }
            else
            {
                FSLogger.FSLogger.Debug("File not found:" + srcUrl);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Withdraws only requests still waiting in the buffers; a started download is unaffected.
        /// Matches are removed under tsLock and their listeners receive Cancel outside it. Returns
        /// true even when nothing matched.
        /// </summary>
        public bool Cancel(string srcUrl)
        {
            List<DownloadBuffer> tempList = new List<DownloadBuffer>();

            lock (tsLock)
            {
                foreach (DownloadBuffer buf in listBuffer)
                {
                    if (buf.url.srcUrl == srcUrl)
                    {
                        tempList.Add(buf);
                    }
                }
                listBuffer.RemoveAll(item => item.url.srcUrl == srcUrl);

                foreach (DownloadBuffer buf in listBufferHigh)
                {
                    if (buf.url.srcUrl == srcUrl)
                    {
                        tempList.Add(buf);
                    }
                }
                listBufferHigh.RemoveAll(item => item.url.srcUrl == srcUrl);
            }
			
            foreach (DownloadBuffer buf in tempList)
            {
                FSLogger.FSLogger.Debug("Cancel " + buf.url.srcUrl);
                buf.listener?.Invoke(FSDLResult.Cancel, buf.url);
            }

            return true;
        }

        /// <summary>
        /// Removes the index file and all cache folders, recreating the folders empty; table rows
        /// and in-memory counters are left as they are.
        /// </summary>
        public void Clear()
        {
            ClearIndex();
            ClearFiles();
        }

        /// <summary>
        /// Writes file names and sizes for IMAGE_PATH, INDEX_PATH and two fixed folders, a
        /// breadth-first listing under the share folder, then the content of NEW_FILE_FILES. Only
        /// the last two parts are guarded; a missing folder in the first four sections throws to
        /// the caller. Returns null.
        /// </summary>
        public string DebugInfo(ref StreamWriter writer)
        {
            writer.WriteLine("# DownloadManager");

            // 1. share/shared/data/image/fsdm/ + 0.png
            writer.WriteLine("--" + IMAGE_PATH);
            long totalsize = 0;
            string[] files = Directory.GetFiles(IMAGE_PATH, "*");
            foreach (string fileName in files)
            {
                FileInfo fi = new FileInfo(fileName);
                writer.WriteLine(string.Format("{0}:{1}", fi.Name, fi.Length));
                totalsize += fi.Length;
            }
            writer.WriteLine(string.Format("SIZE:{0}", totalsize));

            // 2. share/data/fsdm/downloadmanagerindex.txt
            writer.WriteLine("--" + INDEX_PATH);
            totalsize = 0;
            files = Directory.GetFiles(INDEX_PATH, "*");
            foreach (string fileName in files)
            {
                FileInfo fi = new FileInfo(fileName);
                writer.WriteLine(string.Format("{0}:{1}", fi.Name, fi.Length));
                totalsize += fi.Length;
            }
            writer.WriteLine(string.Format("SIZE:{0}", totalsize));

            writer.WriteLine("--/home/owner/share-----");
            files = Directory.GetFiles("/home/owner/share/", "*");
            totalsize = 0;
            foreach (string fileName in files)
            {
                FileInfo fi = new FileInfo(fileName);
                writer.WriteLine(string.Format("{0}:{1}", fi.Name, fi.Length));
                totalsize += fi.Length;
            }
            writer.WriteLine(string.Format("SIZE:{0}", totalsize));

            writer.WriteLine("--/opt/usr/home/owner/share/voltapps/firstscreen_data/edenRecommendedAssist-----");
            files = Directory.GetFiles("/opt/usr/home/owner/share/voltapps/firstscreen_data/edenRecommendedAssist/", "*");
            totalsize = 0;
            foreach (string fileName in files)
            {
                FileInfo fi = new FileInfo(fileName);
                writer.WriteLine(string.Format("{0}:{1}", fi.Name, fi.Length));
                totalsize += fi.Length;
            }
            writer.WriteLine(string.Format("SIZE:{0}", totalsize));


            try
            {
                writer.WriteLine("--DIR_RECUR------");
                List<string> path = new List<string>();

                string[] dirs = Directory.GetDirectories("/home/owner/share/");

                foreach (string dir in dirs)
                {
                    path.Add(dir);
                }
                totalsize = 0;
                // path works as a queue: the front folder is listed and removed and its subfolders
                // are appended, giving breadth-first order.
                while (path.Count > 0)
                {
                    string currentTarget = path[0];
                    writer.WriteLine(currentTarget + "\n");
                    files = Directory.GetFiles(currentTarget, "*");
                    foreach (string fileName in files)
                    {
                        FileInfo fi = new FileInfo(fileName);
                        writer.WriteLine(string.Format("{0}:{1}", fileName, fi.Length));
                        totalsize += fi.Length;
                    }

                    path.RemoveAt(0);

                    string[] recurDirs = Directory.GetDirectories(currentTarget);

                    if (recurDirs.Length > 0)
                    {
                        foreach (string dir in recurDirs)
                        {
                            path.Add(dir);
                        }
                    }
                }
                writer.WriteLine(string.Format("SIZE:{0}", totalsize));
                writer.WriteLine("-----------------");
            }
            catch (Exception e)
            {
                FSLogger.FSLogger.Debug("ERROR :" + e.Message);
            }

            // 3. share/data/fsdm/newdownloadmanagerlist.txt
            try
            {
                // A missing list file is only logged and the closing separator is still written.
                using (FSStreamReader sr = new FSStreamReader(NEW_FILE_FILES)) writer.WriteLine(sr.ReadToEnd());
            }
            catch (Exception e)
            {
                FSLogger.FSLogger.Debug("ERROR :" + e.Message);
            }
            writer.WriteLine("-----------------");
            return null;
        }

        /// <summary>
        /// Without url it trims the first limited category at or over MaxSize until it drops below
        /// MaxSize. With url it removes from categories in turn, even under their limit, until
        /// needSize bytes in total are gone. Either way it returns as soon as one goal is met, so
        /// later categories are not visited.
        /// </summary>
        private void RemoveOldImage(FSDownloadManager.FSUrl url = null, long needSize = 0)
        {
            long removedSize = 0;
            List<string> catList = new List<string>();

            lock (tsLock)
            {
                foreach (var cat in CategoryInfoList)
                {
                    catList.Add(cat.Key);
                }
            }

            foreach (string cat in catList)
            {
                long currentSize = 0;
                int maxSize = 0;

                currentSize = CategoryInfoList[cat].CurrentSize;
                maxSize = CategoryInfoList[cat].MaxSize;

                FSLogger.FSLogger.Debug(string.Format("{0}, {1} / {2}", cat, currentSize, maxSize));
                if (maxSize == FSDownloadManager.UNLIMITED)
                {
                    continue;
                }

                // Exactly MaxSize counts as full; for example MaxSize 1000 with CurrentSize 1200
                // and oldest images of 150 and 100 bytes ends after two removals, at 950.
                if (currentSize < maxSize && url == null)
                {
                    //All Files can be saved.
                    continue;
                }
                
                while (true)
                {
                    // Each pass takes the lowest sequence again, which is a new row because
                    // RemoveImage deleted the previous one.
                    ImageObject img = GetOldImage(cat);
                    if (img == null)
                    {
                        // An empty category ends the pass for this category. Categories later in
                        // catList are still visited.
                        break;
                    }

                    try
                    {
                        FSLogger.FSLogger.Debug(string.Format("Second Status - {0}, {1} / {2} / {3}/ {4}/ current size :{5} ",
                        cat, img.sequence, img.Id, img.path, img.size, currentSize));
                        if (RemoveImage(img.Id, cat))
                        {
                            currentSize -= img.size;
                            removedSize += img.size;
                        }
                        else
                        {
                            // A failed removal leaves that row in place, so the loop stops rather
                            // than retrying the same image and moves to the next category.
                            break;
                        }

                        if (url != null)
                        {
                            FSLogger.FSLogger.Debug(string.Format("{0} / {1}", removedSize, needSize));
                            if (removedSize >= needSize)
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (currentSize < maxSize)
                            {
                                //require delete files are deleted.
                                return;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.FSLogger.Error(e);
                    }
                }			
            }
        }

        /// <summary>
        /// Hands RemoveUnnecessaryImage to a parallel task and stops the timer, so the sweep runs
        /// once, about five minutes after construction.
        /// </summary>
        private void OnTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            FSParallelThread.Task(new WorkerTask(delegate(object o)
            {
                using (new CheckTime("FSDownloadManager::RemoveUnnecessaryImage"))
                {
                    RemoveUnnecessaryImage();
                }
                return null;
            }), null, false, 5000);

            this.timer.Stop();
        }

        /// <summary>
        /// Deletes files in each category folder that no table row points to; subfolders are not
        /// examined. Errors are logged per category, and the sweep continues with the next.
        /// </summary>
        private void RemoveUnnecessaryImage()
        {
            List<string> dirList = new List<string>();
            lock (tsLock)
            {
                foreach (var dir in CategoryInfoList)
                {
                    dirList.Add(dir.Key);
                }
            }

            foreach (string dir in dirList)
            {
                List<ImageObject> list = GetAllImageinCategory(dir);
				
                try
                {
                    string[] files = Directory.GetFiles(dir, "*");

                    foreach(var filename in files)
                    {
                        // Paths are compared as exact strings between Directory.GetFiles output
                        // and stored paths; a null list, meaning no rows, deletes every file in
                        // the folder.
                        if(list == null || list.Find(item => item.path == filename) == null)
                        {
                            FileInfo fi = new FileInfo(filename);
                            if (fi.Exists)
                            {
                                fi.Delete();
                                FSLogger.FSLogger.Error("Delete Image : " + filename);
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    FSLogger.FSLogger.Error(string.Format("Exception: {0}",e));
                }
            }
        }

        #region implement download manager
        /// <summary>
        /// Returns false after registering the URL with a null list, meaning the caller must start
        /// the download; returns true after appending the listener to a running download, so
        /// CbResult notifies it. The first caller's listener travels in ResultCallback instead, and
        /// a null listener is stored but skipped later.
        /// </summary>
        bool CheckDownloading(FSDownloadManager.FSUrl url, FSListener listener)
        {
            lock (downloadingLock)
            {
                if (downloading.ContainsKey(url.srcUrl))
                {
                    FSLogger.FSLogger.Debug("STEP1");
                    //already downloading or curl is waiting.
                    if (downloading[url.srcUrl] == null)
                    {
                        downloading[url.srcUrl] = new List<FSListener>();
                        downloading[url.srcUrl].Add(listener);
                    }
                    else
                    {
                        downloading[url.srcUrl].Add(listener);
                    }
                    FSLogger.FSLogger.Debug("RequestDownloadImage same image:" + url.srcUrl);
                    return true;	
                }
                else
                {
                    // The null value marks the URL as in flight, so any further request for it is
                    // merged until CbResult removes the entry.
                    downloading.Add(url.srcUrl, null);
                }
            }

            FSLogger.FSLogger.Debug("CheckDownloading return false :" + url.srcUrl);
            return false;
        }
        #endregion
    }
}
