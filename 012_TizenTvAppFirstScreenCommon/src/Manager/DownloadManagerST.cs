/*
 * Keeps a disk cache of downloaded images keyed by source URL. hashs maps each URL to an
 * ImageObject with its local file, magic key, recency sequence and reference count, and is
 * persisted as JSON alongside two counters. RequestDownloadImage reuses known files, re-keys
 * entries by magic key, merges concurrent requests for one URL and queues work beyond
 * MAX_DOWNLOADABLE before starting a background download. Its ResultCallback records the entry and
 * posts CbResult through EventManager to start queued work and notify listeners. Saves are
 * coalesced through dirty flags, and SaveFile evicts unreferenced entries, least recently touched
 * first, once disk use passes the budget.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Tv.App.FirstScreen.Common.Util;

namespace Tizen.Tv.App.FirstScreen.Common.Manager
{
    public partial class DownloadManagerST : IExceptionLog
    {
        /// <summary>
        /// Cap on activityCount. A request arriving at the cap is parked in listBuffer and replayed
        /// from CbResult.
        /// </summary>
        internal static int MAX_DOWNLOADABLE     = 16;
        /// <summary>
        /// Byte budget for cached files: 52428800 = 50 × 1024 × 1024. SaveFile lowers it by the
        /// bytes measured under listFolders, and also stops that measurement once it exceeds this
        /// value.
        /// </summary>
        internal static int MAX_SIZE        = 52428800;
        internal static string INDEX_PATH   = DB.PATH_DATA;
        /// <summary>
        /// Ends in a slash, so file names are appended directly. RequestDownloadImage builds paths
        /// such as this prefix plus "7.png".
        /// </summary>
        internal static string IMAGE_PATH   = "/opt/usr/home/owner/share/"+DB.PACKAGE_NAME+"/data/image/";
        private List<IGlobalHandler> listGlobalHandler = new List<IGlobalHandler>();
        /// <summary>
        /// Static, so every instance uses it. Null or empty means SaveFile deducts no shared usage
        /// from MAX_SIZE.
        /// </summary>
        private static List<string> listFolders = null;

        private FileDownloader fileDownloader = new FileDownloader();

        public void SubscribeHandler(IGlobalHandler handler)
        {
            listGlobalHandler.Add(handler);
        }

        public void UnsubscribeHandler(IGlobalHandler handler)
        {
            listGlobalHandler.Remove(handler);
        }

        /// <summary>
        /// Tells global handlers that an entry was dropped; null entries in the list are skipped.
        /// </summary>
        protected void NotifyRemove(string url)
        {
            foreach (IGlobalHandler handler in listGlobalHandler)
            {
                if (handler == null)
                {
                    continue;
                }
                handler.OnRemove(url);
            }
        }

        /// <summary>
        /// Called from CbResult before the listener of the request itself, so global handlers hear
        /// of each finished download first.
        /// </summary>
        protected void NotifyDownloadComplete(DownloadManager.Url url, bool success)
        {
            foreach (IGlobalHandler handler in listGlobalHandler)
            {
                handler.OnDownloadComponet(url, success);
            }
        }


        /// <summary>
        /// JSON shape of FILE_INDEX: index feeds file names and timeIndex feeds recency sequences.
        /// </summary>
        private class Index
        {
            public int index = 0;
            public int timeIndex = 0;

            public void Clear()
            {
                index = 0;
                timeIndex = 0;
            }
        }

        /// <summary>
        /// Value stored in hashs and serialized into FILE_FILES. uri is the local file and sequence
        /// is the last-touch stamp that sets eviction order. key is filled only by SaveFile for its
        /// eviction pass, and size stays -1 until SaveFile measures the file.
        /// </summary>
        public class ImageObject
        {
            public string uri;
            public string magicKey;
            public int sequence;

            public string key;
            public bool dirty = true;
            /// <summary>
            /// Counts live users of the image. LoadList resets it to 0, so references never survive
            /// a reload.
            /// </summary>
            public int referenceCount = 0;
            public long size = -1;

            public ImageObject(string _uri, string _magicKey, int refCnt = 0)
            {
                uri = _uri;
                magicKey = _magicKey;
                referenceCount = refCnt;
            }
        }

        /// <summary>
        /// A request parked at the download cap, holding exactly the arguments RequestDownloadImage
        /// is replayed with.
        /// </summary>
        public class DownloadBuffer
        {
            public DownloadManager.Url url;
            public IDownloadManagerListener listener;
            public string autofilename;

            public DownloadBuffer(DownloadManager.Url url, IDownloadManagerListener listener, string autofilename)
            {
                this.url = url;
                this.listener = listener;
                this.autofilename = autofilename;
            }
        }

        /// <summary>
        /// One instance per download, binding the manager to the requesting listener. OnResult
        /// records the outcome, and CbResult finishes the work from the EventManager callback.
        /// </summary>
        protected class ResultCallback : FileDownloader.Result
        {
            /// <summary>
            /// Snapshot of a waiting listener, so listeners run after the downloading lock is
            /// released.
            /// </summary>
            private class DownloadingNoti
            {
                public IDownloadManagerListener  listener;
                public bool  success;
                public DownloadManager.Url  url;

                public DownloadingNoti(IDownloadManagerListener listener, bool success, DownloadManager.Url url)
                {
                    this.listener = listener;
                    this.success = success;
                    this.url = url;
                }
            }

            private DownloadManagerST  parent   = null;
            private IDownloadManagerListener  listener = null;

            public ResultCallback(DownloadManagerST p, IDownloadManagerListener l)
            {
                this.parent = p;
                this.listener = l;
            }

            public static void CbResult(EventManager.Object context)
            {
                // The ResultCallback itself travels as userdata. param holds the Ret and the Url
                // in the order OnResult passed them.
                ResultCallback obj = (ResultCallback)context.userdata;
                Ret ret = (Ret)context.param[0];
                DownloadManager.Url url = (DownloadManager.Url)context.param[1];

                using (CheckTime ct = new CheckTime("CbResult:"+url.srcUrl))
                {
                    Logger.Debug(string.Format("ResultCallback::CbResult : {0}, {1}, ret:{2}", url.srcUrl, url.fullfilename, ret));
                    try
                    {
                        // Frees one slot and starts the next parked request while still holding
                        // tsLock; Monitor locks are reentrant, so the nested lock in
                        // RequestDownloadImage does not block. listBuffer is filled at index 0 and
                        // drained from index 0, so the newest parked request runs first: park A,
                        // then B, and B starts first.
                        lock (obj.parent.tsLock)
                        {
                            obj.parent.activityCount--;
                            if (obj.parent.listBuffer.Count > 0)
                            {
                                Logger.Debug(string.Format("COUNT:{0}",obj.parent.listBuffer.Count));
                                DownloadBuffer  buffer = obj.parent.listBuffer[0];
                                obj.parent.listBuffer.RemoveAt(0);
                                obj.parent.RequestDownloadImage(buffer.url, buffer.listener, buffer.autofilename);
                            }
                        }

                        // Only DownloadComplete and EqualFile count as success; every other Ret is
                        // reported as failure.
                        bool flagSuccess = false;
                        switch (ret)
                        {
                            case Ret.DownloadComplete:
                            case Ret.EqualFile:
                                flagSuccess = true;
                                break;
                            default:
                                flagSuccess = false;
                                break;
                        }
                        // Handler exceptions are caught here so the merged listeners below are
                        // still told.
                        try
                        {
                            obj.parent.NotifyDownloadComplete(url, flagSuccess);     // for global handler

                            obj.listener?.OnDownloadComplete(flagSuccess, url);
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex);
                        }

                        // Listeners that asked for the same URL while it was in flight are
                        // collected under the lock and called after it is released. Removing the
                        // key lets a later request for this URL start a new download.
                        List<DownloadingNoti> downlist = new List<DownloadingNoti>();
                        lock (obj.parent.downloading)
                        {
                            if (obj.parent.downloading.ContainsKey(url.srcUrl))
                            {
                                if (obj.parent.downloading[url.srcUrl] != null)
                                {
                                    foreach (IDownloadManagerListener l in obj.parent.downloading[url.srcUrl])
                                    {
                                        if (l != null)
                                        {
                                            downlist.Add(new DownloadingNoti(l, flagSuccess, url));
                                        }
                                    }
                                    obj.parent.downloading[url.srcUrl] = null;
                                }
                                obj.parent.downloading.Remove(url.srcUrl);
                            }
                        }
                        foreach (DownloadingNoti noti in downlist)
                        {
                            noti.listener.OnDownloadComplete(noti.success, noti.url);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Exception(e);
                    }
                }
            }

            /// <summary>
            /// Runs before CbResult. DownloadComplete refreshes the sequence, then Save replaces
            /// the entry with the new path. EqualFile only refreshes the sequence, and DownloadFail
            /// records nothing. Any other Ret throws, and then no CbResult is posted for this
            /// download.
            /// </summary>
            public override void OnResult(Ret ret, DownloadManager.Url url)
            {
                switch (ret)
                {
                    case Ret.DownloadComplete:
                        parent.SaveSequence(url);
                        lock (parent.tsLock)
                        {
                            parent.Save(url);
                        }
                        break;

                    case Ret.DownloadFail:
                        break;
                    case Ret.EqualFile:
                        parent.SaveSequence(url);
                        break;

                    default:
                        throw new Exception(string.Format("don't know {0} type",ret));
                }
                Logger.Debug(string.Format("ResultCallback::OnResult ret:{0} srcurl:{1} desturl{2}",ret,url.srcUrl,url.fullfilename));
                // Finishing work is handed to EventManager instead of being called directly.
                // activityCount only drops when this CbResult runs.
                EventManager.Send(new EventManager.FunctionCallback<EventManager.Object>(CbResult), new EventManager.Object(this, ret, url));
            }
        }
        
        /// <summary>
        /// index_index numbers image files and index_timeindex stamps recency; CbSaveIndex writes
        /// both to FILE_INDEX.
        /// </summary>
        private int index_index = 0;
        private int index_timeindex = 0;

        /// <summary>
        /// Each call returns a value one higher than the last, and every caller here holds tsLock.
        /// It does not call SaveIndex, so the counter reaches disk only with the next save
        /// triggered by AllocIndex.
        /// </summary>
        private int AllocSequence()
        {
            index_timeindex++;
            return index_timeindex;
        }

        private static string FILE_INDEX
        {
            get
            {
                return INDEX_PATH + "downloadmanagerindex.txt";
            }
        }
        private static string FILE_FILES { get { return INDEX_PATH + "downloadmanagerlist.txt"; } }
        /// <summary>
        /// Cleared by RemoveUnnecessaryImage; if it is false when LoadList runs, the whole cache is
        /// wiped. CheckFileValidation exposes it.
        /// </summary>
        private bool FilesValidation = true;

        /// <summary>
        /// Maps each source URL to its cached entry; read and written only under tsLock.
        /// </summary>
        private Dictionary<string, ImageObject>  hashs = new Dictionary<string, ImageObject>();

        /// <summary>
        /// In-flight downloads by source URL, guarded by locking the dictionary itself rather than
        /// tsLock. The value is null while only the first requester waits, and becomes a list once
        /// a second request for the URL arrives.
        /// </summary>
        private Dictionary<string, List<IDownloadManagerListener>> downloading = new Dictionary<string, List<IDownloadManagerListener>>();
        /// <summary>
        /// DecReferenceCount deletes a file at once only while this reports PowerManager.State.On.
        /// </summary>
        private PowerManager pm = new PowerManager();

        /// <summary>
        /// Downloads started and not yet finished: RequestDownloadImage increments it and CbResult
        /// decrements it.
        /// </summary>
        protected int activityCount = 0;

        protected readonly object tsLock = new object();
        /// <summary>
        /// While set, SaveIndex posts no further CbSaveIndex, so a burst of allocations is written
        /// once.
        /// </summary>
        private bool flagIndexDirty = false;
        /// <summary>
        /// While set, Save and RemoveImage post no further CbSaveFile; SaveFile clears it after
        /// writing.
        /// </summary>
        private bool flagDirty      = false;

        /// <summary>
        /// Ensures IMAGE_PATH exists, then restores the counters and the list. LoadIndex must come
        /// first: if it fails it wipes FILE_FILES and the images, and LoadList then starts from an
        /// empty cache.
        /// </summary>
        public DownloadManagerST()
        {
            using (CheckTime ct = new CheckTime("DownloadManagerST:Constructor"))
            {
                DirectoryInfo  dir = new DirectoryInfo(IMAGE_PATH);
                if (!dir.Exists)
                {
                    dir.Create();
                }
                LoadIndex();
                LoadList();

                Logger.RegisterException(this);
            }
        }

        /// <summary>
        /// Unregisters from the logger, then drops the references to the maps and the power
        /// manager.
        /// </summary>
        ~DownloadManagerST()
        {
            Logger.UnregisterException(this);

            Logger.Debug("Destructor");
            hashs = null;

            pm = null;

            downloading = null;
        }

        /// <summary>
        /// Posts at most one pending CbSaveIndex. Later calls made while it is pending only change
        /// the counters it will write.
        /// </summary>
        private void SaveIndex()
        {
            if (!flagIndexDirty)
            {
                flagIndexDirty = true;
                EventManager.Send(new EventManager.FunctionCallback<EventManager.Object>(CbSaveIndex), new EventManager.Object(this));
            }
        }

        /// <summary>
        /// Clears the flag before writing, so an allocation during the write posts a fresh save. It
        /// writes the counters as they stand at that moment, e.g. index 7 and timeIndex 42.
        /// </summary>
        private void CbSaveIndex(EventManager.Object o)
        {
            flagIndexDirty = false;
            using (CSStreamWriter writer = new CSStreamWriter(FILE_INDEX))
            {
                Index  index = new Index();
                index.index  = index_index;
                index.timeIndex = index_timeindex;
                string json = JsonConvert.SerializeObject(index, Formatting.Indented);
                writer.WriteLine(json);
            }
        }
        /// <summary>
        /// Pre-increments, so with a stored counter of 6 the next file is numbered 7. The counter
        /// save is requested before the number is returned.
        /// </summary>
        private int AllocIndex()
        {
            index_index++;
            SaveIndex();
            return index_index;
        }

        /// <summary>
        /// Any failure is treated as a lost index: a missing file, bad JSON, or a JSON null that
        /// leaves index null. ClearFiles then wipes the list file and the images so no file is
        /// reused under a recycled number, and the counters stay 0.
        /// </summary>
        protected void LoadIndex()
        {
            Logger.Debug("LoadIndex");
            try
            {
                lock (tsLock)
                {
                    using (CSStreamReader reader = new CSStreamReader(FILE_INDEX))
                    {
                        string json = reader.ReadToEnd();
                        Index index = JsonConvert.DeserializeObject<Index>(json);
                        index_index = index.index;
                        index_timeindex = index.timeIndex;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Debug("File is not found : " + e.Message);
                ClearFiles();
            }
        }

        /// <summary>
        /// Sets the roots whose subdirectories SaveFile measures; static, so it applies to every
        /// instance.
        /// </summary>
        public static void SetEssentialStorageSpace(List<string> list)
        {
            listFolders = list;
        }

        public bool CheckFileValidation()
        {
            return FilesValidation;
        }

        /// <summary>
        /// Replaces hashs with the saved map, marking entries clean and zeroing reference counts. A
        /// JSON null leaves the current map in place. Any exception, or FilesValidation being
        /// false, wipes both files, the images and the counters.
        /// </summary>
        protected void LoadList()
        {
            Logger.Debug("LoadList");
            try
            {
                if (CSFile.Exists(FILE_FILES))
                {
                    using (new CheckTime("LoadList"))
                    {
                        Dictionary<string, string> existUriMapping = new Dictionary<string, string>();
                        using (CSStreamReader reader = new CSStreamReader(FILE_FILES))
                        {
                            string json = reader.ReadToEnd();
                            lock (tsLock)
                            {
                                Dictionary<string, ImageObject> tmp = JsonConvert.DeserializeObject<Dictionary<string, ImageObject>>(json);
                                if (tmp != null)
                                {
                                    hashs = tmp;
                                    foreach (KeyValuePair<string, ImageObject> pair in hashs)
                                    {
                                        pair.Value.dirty = false;
                                        pair.Value.referenceCount = 0;
                                        if (!existUriMapping.ContainsKey(pair.Value.uri))
                                        {
                                            existUriMapping.Add(pair.Value.uri, "");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (!FilesValidation)
                {
                    ClearIndex();
                    ClearFiles();

                    index_index = 0;
                    index_timeindex = 0;
                    hashs.Clear();
                }
            }
            catch (Exception)
            {
                ClearIndex();
                ClearFiles();

                index_index = 0;
                index_timeindex = 0;
                hashs.Clear();
            }
        }

        /// <summary>
        /// Refreshes the recency stamp of a known URL; an unknown URL is ignored.
        /// </summary>
        protected void SaveSequence(DownloadManager.Url url)
        {
            lock (tsLock)
            {
                if (hashs.ContainsKey(url.srcUrl))
                {
                    hashs[url.srcUrl].sequence = AllocSequence();
                }
            }
        }

        /// <summary>
        /// Replaces any entry for the URL with a fresh ImageObject built from the download result,
        /// carrying over only referenceCount, so an IncReferenceCount placeholder keeps its count.
        /// It then stamps a new sequence and posts one CbSaveFile if none is pending.
        /// </summary>
        protected void Save(DownloadManager.Url url)
        {
            lock (tsLock)
            {
                int refCount = 0;
                if (hashs.ContainsKey(url.srcUrl))
                {
                    Logger.Debug("Remove url: " + url.srcUrl);
                    refCount = hashs[url.srcUrl].referenceCount;
                    hashs.Remove(url.srcUrl);
                }
                hashs.Add(url.srcUrl, new ImageObject(url.fullfilename, url.magicKey, refCount));
                hashs[url.srcUrl].sequence = AllocSequence();
                if (!flagDirty)
                {
                    EventManager.Send(new EventManager.FunctionCallback<EventManager.Object>(CbSaveFile), new EventManager.Object(this));
                    flagDirty = true;
                }
            }
        }

        /// <summary>
        /// Static callback; the manager arrives as userdata.
        /// </summary>
        private static void CbSaveFile(EventManager.Object o)
        {
            DownloadManagerST obj = (DownloadManagerST)o.userdata;
            obj.SaveFile();
        }

        /// <summary>
        /// Writes hashs to FILE_FILES, measures each cached file, measures shared storage, then
        /// evicts if needed. The lock is taken per phase rather than across the whole method.
        /// </summary>
        private void SaveFile()
        {
            using (new CheckTime("SaveFile"))
            {
                lock (tsLock)
                {
                    using (CSStreamWriter writer = new CSStreamWriter(FILE_FILES))
                    {
                        string json = JsonConvert.SerializeObject(hashs, Formatting.Indented);
                        writer.WriteLine(json);
                    }
                    flagDirty = false;
                }
            }
            using (new CheckTime("Calculate Size"))
            {
                long total = 0;
                lock (tsLock)
                {
                    foreach (KeyValuePair<string, ImageObject> o in hashs)
                    {
                        try
                        {
                            // Placeholders from IncReferenceCount have an empty uri and are
                            // skipped; a file that no longer exists adds nothing.
                            if (string.IsNullOrEmpty(o.Value.uri))
                            {
                                continue;
                            }
                            FileInfo  finfo = new FileInfo(o.Value.uri);
                            if (finfo.Exists)
                            {
                                total += finfo.Length;
                                o.Value.size = finfo.Length;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex);
                        }
                    }
                }

                long    cliSharedSize = 0;
                try
                {
                    // Breadth-first walk that counts only files inside subdirectories of each
                    // root, not files lying directly in the root. The loop for a root ends once
                    // the count passes MAX_SIZE or 10000 of Logger.CurrentTime's units have
                    // elapsed, so the figure may be partial.
                    if (listFolders != null && listFolders.Count > 0)
                    {
                        string[] files;
                        long    start = Logger.CurrentTime();
                        List<string>  folders = new List<string>();
                        foreach (string rootFolder in listFolders)
                        {
                            string[] dirs = Directory.GetDirectories(rootFolder);
                            foreach (string s in dirs)
                            {
                                folders.Add(s);
                            }
                            while (folders.Count > 0)
                            {
                                string  folder = folders[0];
                                files = Directory.GetFiles(folder, "*");
                                foreach (string f in files)
                                {
                                    FileInfo  fileinfo = new FileInfo(f);
                                    cliSharedSize += fileinfo.Length;
                                }
                                folders.RemoveAt(0);
                                string[] dirs2 = Directory.GetDirectories(folder);
                                if (dirs2.Length > 0)
                                {
                                    foreach (string dd in dirs2)
                                    {
                                        folders.Add(dd);
                                    }
                                }
                                if (cliSharedSize > MAX_SIZE || Logger.CurrentTime() - start > 10000)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }

                Logger.Debug(string.Format("TotalSize : {0} / {1}, {2}", total, MAX_SIZE, cliSharedSize));
                // The budget is MAX_SIZE minus shared usage. Example: 20971520 shared leaves
                // 31457280, so a cache total of 33554432 triggers eviction until the total drops
                // below 31457280.
                if (total > MAX_SIZE - cliSharedSize)
                {
                    List<ImageObject> list = new List<ImageObject>();
                    lock (tsLock)
                    {
                        foreach (KeyValuePair<string, ImageObject> o in hashs)
                        {
                            // Copies the map key into the object so the sorted list can remove the
                            // entry later.
                            o.Value.key = o.Key;
                            list.Add(o.Value);
                        }
                    }
                    // Sorted by ascending sequence, so the least recently touched entry is tried
                    // first.
                    list.Sort((ImageObject a, ImageObject b) =>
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
                    foreach (ImageObject o in list)
                    {
                        Logger.Debug(string.Format(" sequence {0} / {1} / {2}", o.sequence, o.uri, o.referenceCount));
                        // Referenced entries are never evicted, even if the total stays over
                        // budget.
                        if (o.referenceCount > 0)
                        {
                            Logger.Debug("  sequence " + o.key);
                        }
                        else
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(o.uri))
                                {
                                    FileInfo  finfo = new FileInfo(o.uri);
                                    finfo.Delete();
                                }

                                Logger.Debug(string.Format(" Remove file:{0} {1} -> {2} {3}", o.uri, total, total - o.size, o.key));
                                // The entry is removed and its size subtracted only after the
                                // delete succeeds. If Delete throws, the catch below leaves both
                                // in place.
                                lock (tsLock)
                                {
                                    hashs.Remove(o.key);
                                }
                                total -= o.size;

                                // Strict less-than: eviction continues while the total is still at
                                // or above the budget.
                                if (total < MAX_SIZE - cliSharedSize)
                                {
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("MESSAGE:" + ex.Message + " / " +o.uri);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the counter file; a failure is only logged.
        /// </summary>
        private static void ClearIndex()
        {
            try
            {
                CSFile.Remove(FILE_INDEX);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }
        /// <summary>
        /// Deletes the list file and the whole image directory, then recreates the directory empty.
        /// If the first step throws, the directory may survive, yet the second block still makes
        /// sure it exists.
        /// </summary>
        private static void ClearFiles()
        {
            try
            {
                CSFile.Remove(FILE_FILES);
                Directory.Delete(IMAGE_PATH, true);
            }
            catch (Exception e)
            {
                Logger.Debug("Can't file path: " + e.Message);
            }
            try
            {
                DirectoryInfo dir = new DirectoryInfo(IMAGE_PATH);
                if (!dir.Exists)
                {
                    dir.Create();
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        /// <summary>
        /// Wipes only the on-disk cache; the in-memory hashs of an existing instance is untouched.
        /// </summary>
        public static void Clear()
        {
            try
            {
                ClearIndex();
                ClearFiles();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        /// <summary>
        /// Returns "" for a URL not starting with "http" (both http and https pass) or for an
        /// unknown one. A hit refreshes the sequence and returns the local path. A miss with a
        /// non-empty magic key moves the matching entry under the new URL.
        /// </summary>
        public string GetPath(WebFile file, bool requestNotify)
        {
            if (!file.url.StartsWith("http"))
            {
                Logger.Debug("This is not HTTP URL : " + file.url);
                return "";
            }

            lock (tsLock)
            {
                if (!hashs.ContainsKey(file.url))
                {
                    foreach (KeyValuePair<string, ImageObject> kv in hashs)
                    {
                        if (file.magickey != "" && kv.Value.magicKey == file.magickey)
                        {
                            // Returns right after changing hashs, so the enumeration is never
                            // resumed, which Dictionary would reject.
                            hashs.Remove(kv.Key);
                            hashs[file.url] = kv.Value;
                            hashs[file.url].sequence = AllocSequence();
                            return hashs[file.url].uri;
                        }
                    }
                    Logger.Debug("GetPath    " + file.url + " Managed Image Count:" + hashs.Count.ToString());
                    return "";
                }
                else
                {
                    Logger.Debug("GetPath    ," + hashs[file.url].uri + ",   URL:" + file.url);
                    hashs[file.url].sequence = AllocSequence();
                    return hashs[file.url].uri;
                }
            }

        }

        /// <summary>
        /// Parked requests, filled at the front by RequestDownloadImage and drained from the front
        /// by CbResult.
        /// </summary>
        public List<DownloadBuffer> listBuffer = new List<DownloadBuffer>();

        public bool RequestDownloadImage(DownloadManager.Url url, IDownloadManagerListener listener, string autofilename = null)
        {

            Logger.Debug("   RequestDownloadImage " + url.srcUrl+" /"+url.magicKey);

            try
            {
                // Refuses when the available share of the drive is under 5%: 0.3 GB free of 8 GB
                // gives 0.0375, so false is returned. Any error reading the drive also returns
                // false.
                DriveInfo   di = new DriveInfo(IMAGE_PATH);
                {
                    double per = (double)di.AvailableFreeSpace / (double)di.TotalSize;
                    Logger.Debug(string.Format("Total:{0}, Free:{1}, availableFree:{2} / per:{3}", di.TotalSize, di.TotalFreeSpace, di.AvailableFreeSpace, per));
                    if (per < 0.05)
                    {
                        Logger.Error(string.Format("The storage capacity is not enough. Total:{0}, Free:{1}, availableFree:{2}", di.TotalSize, di.TotalFreeSpace, di.AvailableFreeSpace));
                        return false;
                    }
                }
            }
            catch(Exception e)
            {
                Logger.Error(e);
                return false;
            }

            lock (tsLock)
            {
                // At the cap the request is parked and reported as accepted. It is replayed later
                // with all checks run again.
                if (activityCount >= MAX_DOWNLOADABLE)
                {
                    listBuffer.Insert(0, new DownloadBuffer(url, listener, autofilename));
                    return true;
                }
            }

            Logger.Debug("RequestDownloadImage srcUrl:" + url.srcUrl + ", packageName:" + url.packageName);

            bool flagExist = false;
            string  fileName = null;

            lock (tsLock)
            {
                // A known URL reuses its old path. flagExist is set only if that file is still on
                // disk; otherwise a new name is allocated below.
                if (hashs.ContainsKey(url.srcUrl))
                {
                    Logger.Debug("Rechecking image");

                    fileName = hashs[url.srcUrl].uri;
                    try
                    {
                        FileInfo fi = new FileInfo(fileName);
                        if (fi.Exists)
                        {
                            flagExist = true;
                        }
                    }
                    catch (Exception)
                    {
                        Logger.Debug("file '" + fileName + "' is not exist.");
                    }
                }
                else if (url.magicKey != "")
                {
                    // An unknown URL with a magic key takes over the matching entry, keeping its
                    // path and reference count, without checking that the file exists. The break
                    // follows the change so the enumeration does not resume.
                    foreach (KeyValuePair<string, ImageObject> kv in hashs)
                    {
                        if (kv.Value.magicKey == url.magicKey)
                        {
                            Logger.Debug("magic key is equal. Therefore will be removed.");
                            hashs.Remove(kv.Key);
                            hashs[url.srcUrl] = kv.Value;
                            fileName = hashs[url.srcUrl].uri;
                            flagExist = true;
                            break;
                        }
                    }
                }
            }
 
            lock (downloading)
            {
                // A download for this URL is already in flight. This listener joins the waiters
                // that CbResult will notify, and no new download starts.
                if (downloading.ContainsKey(url.srcUrl))
                {
                    Logger.Debug("STEP1");
                    if (downloading[url.srcUrl] == null)
                    {
                        downloading[url.srcUrl] = new List<IDownloadManagerListener>();
                        downloading[url.srcUrl].Add(listener);

                        Logger.Debug("RequestDownloadImage same image");

                    }
                    else
                    {
                        downloading[url.srcUrl].Add(listener);
                    }
                    return true;
                }
                // Null marks the first request; that request's own listener travels in the
                // ResultCallback instead.
                downloading.Add(url.srcUrl, null);
            }

            if (!flagExist)
            {
                // Without autofilename a numbered name is allocated, e.g. counter 6 gives
                // IMAGE_PATH plus "7.png"; a given autofilename is used verbatim.
                if (autofilename == null)
                {
                    int index = AllocIndex();
                    fileName = IMAGE_PATH + index + ".png";
                }
                else
                {
                    fileName = autofilename;
                }
            }
            lock (tsLock)
            {
                activityCount++;
            }

            Logger.Debug("RequestDownloadImage srcUrl : " + url.srcUrl + " / " + fileName);
            // The downloader writes to this path, and Save later records it as the entry's uri.
            url.fullfilename = fileName;
            fileDownloader.DownloadInBackground(url, new ResultCallback(this,listener));

            return true;
        }

        /// <summary>
        /// Deletes the file and the entry under tsLock; a failed delete is logged but the entry is
        /// still dropped. Handlers are notified and a save is posted after the lock, and only if
        /// the URL was known.
        /// </summary>
        public void RemoveImage(string srcUrl)
        {
            Logger.Debug("RemoveImage   srcUrl: " + srcUrl);
            bool exist = false;
            lock (tsLock)
            {
                exist = hashs.ContainsKey(srcUrl);
                if (exist)
                {
                    ImageObject obj = hashs[srcUrl];
                    Logger.Debug("File remove :" + obj.uri);
                    try
                    {
                        FileInfo  fileInfo = new FileInfo(obj.uri);
                        if (fileInfo.Exists)
                        {
                            fileInfo.Delete();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("MESSAGE:" + ex.Message);
                    }

                    hashs.Remove(srcUrl);
                }
                else
                {
                    Logger.Debug("File not found:" + srcUrl);
                }
            }

            if (exist)
            {
                NotifyRemove(srcUrl);       // for global handler

                if (!flagDirty)
                {
                    EventManager.Send(new EventManager.FunctionCallback<EventManager.Object>(CbSaveFile), new EventManager.Object(this));
                    flagDirty = true;
                }
            }
        }

        /// <summary>
        /// An unknown URL gets a placeholder with an empty path and magic key, so a count taken
        /// before the download finishes is kept when Save replaces it. Refreshes the sequence and
        /// always returns true.
        /// </summary>
        public bool IncReferenceCount(string srcUrl)
        {
            lock (tsLock)
            {
                if (!hashs.ContainsKey(srcUrl))
                {
                    hashs.Add(srcUrl, new ImageObject("", "", 0));
                    Logger.Error("There is no image in DownloadManager:" + srcUrl);
                }
                ImageObject o = hashs[srcUrl];
                o.sequence = AllocSequence();
                o.referenceCount++;
                Logger.Debug(string.Format("REFERENCE++ {0} => {1}  --> EXP",srcUrl, o.referenceCount));
            }
            return true;
        }

        /**
         * cache == true ==> don't remove
         */
        public bool DecReferenceCount(string srcUrl, bool cache)
        {
            // Returns false for an empty or unknown URL, and true otherwise, even when nothing was
            // deleted.
            if (string.IsNullOrEmpty(srcUrl))
            {
                Logger.Error("srcUrl is null");
                return false;
            }

            lock (tsLock)
            {
                if (!hashs.ContainsKey(srcUrl))
                {
                    Logger.Error("Can't find " + srcUrl);
                    return false;
                }
                ImageObject obj = hashs[srcUrl];
                obj.referenceCount--;

                Logger.Debug(string.Format("----> EXP {0}  {1}", obj.referenceCount, srcUrl));
                // The count can fall below zero; that is only logged, not clamped.
                if (obj.referenceCount < 0)
                {
                    Logger.Debug("----> EXP !!! " + srcUrl);
                }

                Logger.Debug("REFERENCE-- " + srcUrl + " => " + obj.referenceCount.ToString());
                // With no references and cache false, the file and entry are dropped only while
                // power is On; otherwise the entry stays in hashs. Global handlers are notified in
                // both cases, here while tsLock is held.
                if (obj.referenceCount <= 0 && !cache)
                {
                    if (pm.PowerState() == PowerManager.State.On)
                    {
                        // remove now
                        Logger.Debug("obj.uri:" + obj.uri);
                        // Only ArgumentException is caught; if the delete throws it, the entry
                        // stays in hashs, and other exceptions reach the caller.
                        try
                        {
                            FileInfo fileInfo = new FileInfo(obj.uri);
                            if (fileInfo.Exists)
                            {
                                fileInfo.Delete();
                            }
                            hashs.Remove(srcUrl);
                        }
                        catch (ArgumentException e)
                        {
                            Logger.Error("MESSAGE:" + e.Message);
                        }
                    }

                    NotifyRemove(srcUrl);       // for global handler
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a text report: each entry with its dimensions from SizeManager, file listings of
        /// IMAGE_PATH, INDEX_PATH and /home/owner/share/, a full walk of that share's
        /// subdirectories, then the raw FILE_FILES. Errors in the walk and the final read are
        /// swallowed, while errors in the earlier listings propagate.
        /// </summary>
        public string DebugInfo()
        {
            string msg = "# DownloadManager\n";
            SizeManager sizeManager = SizeManager.GetInstance();
            lock (tsLock)
            {
                foreach (KeyValuePair<string, ImageObject> o in hashs)
                {
                    sizeManager.GetSize(o.Value.uri, out int w, out int h);
                    msg += string.Format("DM {0}:{1}:{2}X{3} REFCNT:{4}\n", o.Key, o.Value.uri, w, h, o.Value.referenceCount);
                }
            }

            msg += "--" + IMAGE_PATH + "\n";
            long totalSize = 0;
            string[] files = Directory.GetFiles(IMAGE_PATH, "*");
            foreach (string s in files)
            {
                FileInfo fi = new FileInfo(s);
                msg += string.Format("{0}:{1}\n", s, fi.Length);
                totalSize += fi.Length;
            }
            msg += string.Format("SIZE:{0}\n", totalSize);

            msg += "--" + INDEX_PATH + "\n";
            totalSize = 0;
            files = Directory.GetFiles(INDEX_PATH, "*");
            foreach (string s in files)
            {
                FileInfo fi = new FileInfo(s);
                msg += string.Format("{0}:{1}\n", s, fi.Length);
                totalSize += fi.Length;
            }
            msg += string.Format("SIZE:{0}\n", totalSize);


            msg += "--/home/owner/share-----\n";
            files = Directory.GetFiles("/home/owner/share/", "*");
            totalSize = 0;
            foreach (string s in files)
            {
                FileInfo fi = new FileInfo(s);
                msg += string.Format("{0}:{1}\n", s, fi.Length);
                totalSize += fi.Length;
            }
            msg += string.Format("SIZE:{0}\n", totalSize);

            try
            {
                msg += "--DIR_RECUR------\n";
                List<string>  folders = new List<string>();
                string[] dirs = Directory.GetDirectories("/home/owner/share/");
                foreach (string s in dirs)
                {
                    folders.Add(s);
                }
                totalSize = 0;
                // Unlike the walk in SaveFile, this one has no size or time limit.
                while (folders.Count > 0)
                {
                    string  folder = folders[0];
                    msg += folder + "\n";
                    files = Directory.GetFiles(folder, "*");
                    foreach (string s in files)
                    {
                        FileInfo fi = new FileInfo(s);
                        msg += string.Format("{0}:{1}\n", s, fi.Length);
                        totalSize += fi.Length;
                    }
                    folders.RemoveAt(0);
                    string[] dirs2 = Directory.GetDirectories(folder);
                    if (dirs2.Length > 0)
                    {
                        foreach (string dd in dirs2)
                        {
                            folders.Add(dd);
                        }
                    }
                }
                msg += string.Format("SIZE:{0}\n", totalSize);

                msg += "-----------------\n";
            }
            catch (Exception)
            {
            }

            try
            {

                using (CSStreamReader reader = new CSStreamReader(FILE_FILES))
                {
                    string json = reader.ReadToEnd();
                    msg += json;
                }
            }
            catch (Exception)
            {
            }

            msg += "-----------------\n";
            return msg;
        }
    }
}
