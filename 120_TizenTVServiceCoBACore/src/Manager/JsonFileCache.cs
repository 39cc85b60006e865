/*
 * Keeps one in-memory DataType value backed by a JSON file under DB.PATH_DATA. The constructor
 * loads the file. UpdateCacheAsync rebuilds the value on a background thread through the build
 * callback, writes it to the file and passes it to the notify callback. Requests made while a
 * rebuild runs are merged into a single follow-up rebuild, using autoLock, cacheUpdateThread and
 * retryUpdateCache. Load or build failures are logged and keep the previous value.
 */
using System;
using System.Threading;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    internal class JsonFileCache<DataType> where DataType : new()
    {
        public delegate DataType BuildFunc();
        public delegate void NotifyFunc(DataType data);

        private string path = null;
        /// <summary>
        /// Stays default (null for reference types) until a load or build yields a non-null value.
        /// </summary>
        private DataType data = default(DataType);
        private BuildFunc fn_Build = null;
        private NotifyFunc fn_Notify = null;

        private object autoLock = new object();
        private Thread cacheUpdateThread = null;
        private bool retryUpdateCache = false;

        public JsonFileCache(string fileName, BuildFunc build, NotifyFunc notify)
        {
            this.path = DB.PATH_DATA + fileName;
            fn_Build = build;
            fn_Notify = notify;

            // Runs synchronously, so notify can fire before the constructor returns.
            Load();
        }

        private void Load()
        {
            using (new CheckTime("Load [" + path + "]"))
            {
                try
                {
                    string jsonStr = null;
                    using (FSStreamReader sr = new FSStreamReader(path))
                    {
                        jsonStr = sr.ReadToEnd();
                    }

                    DataType load = JsonConvert.DeserializeObject<DataType>(jsonStr);
                    // A null result, such as a file holding JSON null, is skipped and earlier data
                    // is kept.
                    if (load != null)
                    {
                        data = load;
                        fn_Notify?.Invoke(data);
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Can't load CacheFile. %s1", e.Message);
                }
            }
        }

        private void Save()
        {
            using (new CheckTime("Save [" + path + "]"))
            {
                try
                {
                    using (FSStreamWriter sw = new FSStreamWriter(path))
                    {
                        string jsonStr = JsonConvert.SerializeObject(data);
                        sw.WriteLine(jsonStr);
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Can't save CacheFile. %s1", e.Message);
                }
            }
        }

        private void Sync()
        {
            using (new CheckTime("Sync [" + path + "]"))
            {
                try
                {
                    if (fn_Build == null)
                        return;

                    // Runs on the background thread; a null result or exception skips save and
                    // notify.
                    DataType sync = fn_Build();
                    if (sync != null)
                    {
                        // Assigned before Save so the new value is what gets serialized, and
                        // notify runs after the write attempt.
                        data = sync;
                        Save();
                        fn_Notify?.Invoke(data);
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Can't save CacheFile. %s1", e.Message);
                }
            }
        }

        private void UpdateCacheFunc()
        {
            FSThread.SetName("FSJsonCache");

            Sync();

            // Shares the lock with UpdateCacheAsync, so a request made during Sync either sets the
            // flag before this block and causes a rerun here, or finds the thread null and starts
            // its own. Three calls during one Sync cause one rerun.
            lock (autoLock)
            {
                cacheUpdateThread = null;

                if (retryUpdateCache)
                {
                    FSLogger.InfoC("Restart UpdateCacheThread [%s1]", path);
                    retryUpdateCache = false;
                    cacheUpdateThread = new Thread(UpdateCacheFunc);
                    cacheUpdateThread.IsBackground = true;
                    cacheUpdateThread.Start();
                }
            }
        }

        /// <summary>
        /// Allows at most one update thread at a time.
        /// </summary>
        public void UpdateCacheAsync()
        {
            lock (autoLock)
            {
                if (cacheUpdateThread == null)
                {
                    FSLogger.InfoC("Start UpdateCacheThread [%s1]", path);
                    retryUpdateCache = false;
                    cacheUpdateThread = new Thread(UpdateCacheFunc);
                    cacheUpdateThread.IsBackground = true;
                    cacheUpdateThread.Start();
                }
                else
                {
                    FSLogger.InfoC("UpdateCacheThread is currently running.");
                    retryUpdateCache = true;
                }
            }
        }

        /// <summary>
        /// Not locked; a caller may get the old or the new reference during a Sync.
        /// </summary>
        public DataType Data()
        {
            return data;
        }
    }
}
