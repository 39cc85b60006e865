/*
 * Keeps a JSON file that maps tracked app ids to their run titles, and holds the last written text
 * in memory. The app list is seeded by UpdateRuntitle and then kept current by app add and remove
 * callbacks and by config changes for installed apps. Every change restarts one shared timer, so a
 * burst of changes leads to a single rebuild. When the timer fires, a background thread rebuilds
 * the map and rewrites the file only if the JSON text has changed. GetRunTitles serves readers
 * from the cached text, falling back to the file. The autolock object guards both applist and
 * oldRuntitles.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer; // System.Threading has an ITimer too
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.Core.Util;

using Newtonsoft.Json;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// A singleton that also acts as the timer handler, the app change listener and the config
    /// listener, so every callback lands on this one instance.
    /// </summary>
    internal class RunTitleCache : Singleton<RunTitleCache>, ITimer, IChangeApp, IConfigStrListener
    {
        /// <summary>
        /// The file lives in the data directory and holds the indented JSON object written by
        /// m_SaveRunTitleToFile.
        /// </summary>
        readonly string runTitleCacheFile = DB.PATH_DATA + "/.runTitleCache";

        /// <summary>
        /// Stays null until UpdateRuntitle runs, and the callbacks below read it through autolock.
        /// </summary>
        List<string> applist = null;
        object autolock = new object();

        CSTimer timer = null;
        /// <summary>
        /// A null value means the file has not been read yet. After a read attempt it holds the
        /// file text, or an empty string if the read failed, so the file is read at most once.
        /// </summary>
        string oldRuntitles = null;

        /// <summary>
        /// Created on the first UpdateRuntitle call and then reused for the life of the instance.
        /// </summary>
        AppListManager alm = null;

        /// <summary>
        /// Subscribes to the Apps config string key, whose changes reach OnAppInstallChange through
        /// OnChange.
        /// </summary>
        private RunTitleCache()
        {
            FSLogger.DebugC("Constructor RuntitleCache");

            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.Apps, this);
        }

        /// <summary>
        /// Undoes the constructor's subscription and stops any pending timer so that it cannot call
        /// back into this instance.
        /// </summary>
        ~RunTitleCache()
        {
            FSLogger.DebugC("Destructor RuntitleCache");
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.Apps, this);

            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
            alm = null;
        }

        #region IConfigStrListner
        /// <summary>
        /// Only the Apps key is acted on, and any other key is ignored.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.StrKey.Apps:
                    OnAppInstallChange(key, changedValue);
                    break;
            }
        }
        #endregion
        /// <summary>
        /// Replaces the tracked list with a copy of the argument, so later changes to the caller's
        /// list do not affect this cache. It then schedules a rebuild.
        /// </summary>
        public void UpdateRuntitle(List<string> list)
        {
            FSLogger.DebugC("");
            lock (autolock)
            {
                if (applist != null)
                {
                    applist.Clear();
                    applist = null;
                }
                applist = new List<string>(list);
            }

            if (alm == null)
            {
                alm = new AppListManager(null);
                alm.SetAppChangeListener(this);
            }
            StartTimer();
        }

        /// <summary>
        /// Duplicate ids are skipped so that the list keeps each id only once.
        /// </summary>
        public void OnAddApp(string id)
        {
            FSLogger.DebugC(id);
            lock (autolock)
            {
                if (!applist.Contains(id))
                {
                    applist.Add(id);
                }
            }
            StartTimer();
        }

        public void OnMoveApp(string id)
        {
        }

        /// <summary>
        /// Removing an id that is not in the list changes nothing, but the timer is still
        /// restarted.
        /// </summary>
        public void OnRemoveApp(string id)
        {
            FSLogger.DebugC(id);
            lock (autolock)
            {
                applist.Remove(id);
            }
            StartTimer();
        }

        /// <summary>
        /// Reacts only after app sync has finished, and only to store ids already in the tracked
        /// list, because the title of an untracked app is never written.
        /// </summary>
        void OnAppInstallChange(FSConfigAdapter.StrKey key, string storeId)
        {
            bool isAppSyncDone = AppSyncManager.CheckAppsSyncState();
            FSLogger.DebugC("isAppSyncDone:%s1", (isAppSyncDone ? "T" : "F") );

            if (!isAppSyncDone) return;                  
            // Builds the same "d/webapp" component id form that m_SaveRunTitleToFile later splits
            // apart again to get the store id.
            string id = Component.ComponentID("d/webapp", storeId);
            
            lock (autolock)
            {
                if (!applist.Contains(id))
                    return;
            }

            StartTimer();
        }

        void LoadRunTitles()
        {
            // This is set before the read so that a missing or unreadable file leaves an empty
            // string rather than null.
            oldRuntitles = "";
            try
            {
                string readFile = "";
                using (FSStreamReader reader = new FSStreamReader(runTitleCacheFile))
                {
                    readFile = reader.ReadToEnd();
                }
                
                // WriteLine appends a newline after the JSON, and stripping it here lets the text
                // match freshly serialized JSON, so an unchanged map is not written again.
                oldRuntitles = readFile.Trim('\n');
            }
            catch (Exception e)
            {
                FSLogger.DebugC("MESSAGE:%s1", e.Message);
            }
        }

        /// <summary>
        /// Deserializes the in-memory text when one is present, and otherwise loads it from the
        /// file first. Any exception is logged and results in null.
        /// </summary>
        internal Dictionary<string, string> GetRunTitles()
        {
            Dictionary<string, string> Runtitles = null;
            lock (autolock)
            {
                try
                {
                    if (oldRuntitles != null)
                    {
                        Runtitles = JsonConvert.DeserializeObject<Dictionary<string, string>>(oldRuntitles);
                        return Runtitles; 
                    }

                    LoadRunTitles();
                    Runtitles = JsonConvert.DeserializeObject<Dictionary<string, string>>(oldRuntitles);
                    FSLogger.DebugC(oldRuntitles);

                    return Runtitles;
                }
                catch (Exception ep)
                {
                    FSLogger.DebugC("MESSAGE:%s1", ep.Message);
                }

                return null;
            }
        }

       /// <summary>
       /// Stopping and then starting again resets the countdown on each call. For example, three
       /// changes spaced closely apart lead to a single OnTimer call, 60000 units after the last
       /// change.
       /// </summary>
       void StartTimer()
       {
            if (timer == null)
            {
                timer = BPIFactory.GetInstance().GetLibrary().GetTimer(60000);
                timer.SetHandler(this);
            }
            timer.Stop();
            timer.Start();
        }

        /// <summary>
        /// Nothing is saved unless the disclaimer-agree-default check passes. While app sync is
        /// still pending, the method returns true, and in every other case it returns false.
        /// </summary>
        public bool OnTimer()
        {
            bool isAgreeDefault = Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
            if (isAgreeDefault == false)
                return false;
            bool isAppSyncDone = AppSyncManager.CheckAppsSyncState();

            if (isAppSyncDone)
            {
                // The rebuild reads the app database and writes a file, so it runs on its own
                // thread instead of inside the timer callback.
                Thread saveRunTitleToFile = new Thread(() => m_SaveRunTitleToFile());
                saveRunTitleToFile.Start();
            }
            else
            {
                FSLogger.DebugC("AppSync is not done");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the map from a snapshot of applist, then compares the result with the cached
        /// text and writes the file when they differ.
        /// </summary>
        void m_SaveRunTitleToFile()
        {
            FSThread.SetName("SaveRunTitle");
            FSLogger.DebugC("");

            // make Runtitles
            Dictionary<string, string> Runtitles = new Dictionary<string, string>();
            List<string> alist = null;
            // Copying the list under the lock lets the slow per-app lookups run without holding
            // autolock.
            lock (autolock)
            {
                alist = new List<string>(applist);
            }
            foreach (var id in alist)
            {
                var runTitle = "";

                string compTypeID = "";
                string uniqueID = "";

                Component.SeperateComponentID(id, out compTypeID, out uniqueID);

                // The browser gets a fixed title. Other ids are looked up only when their type is
                // "d/webapp", and ids of any other type are left out of the map.
                if (id.Equals("org.tizen.browser"))
                {
                    runTitle = "WebBrowser";
                    Runtitles.Add(id, runTitle);
                    continue;
                }
                else if (compTypeID.Equals("d/webapp"))
                {
                    try
                    {
                        AppDB testDB = new AppDB();
                        DownloadableApp app = testDB.GetDownloadableApp(uniqueID);

                        runTitle = app.Runtitle;
                        FSLogger.DebugC("storeId : %s1, title: %s2", id, runTitle);
                        // Empty titles are left out of the map.
                        if (!string.IsNullOrEmpty(runTitle) && !Runtitles.ContainsKey(id))
                        {
                            Runtitles.Add(id, runTitle);
                        }
                    }
                    catch (DownLoadableAppException e)
                    {
                        FSLogger.DebugC("MESSAGE:%s1", e.Message);
                        //it could be a db synchronization issue.
                        continue;
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                    }
                }
            }

            // get Runtitles

            try
            {
                string json = JsonConvert.SerializeObject(Runtitles, Formatting.Indented);

                lock (autolock)
                {
                    // Loading the file here ensures that the first save after start-up compares
                    // against what is already on disk.
                    if (oldRuntitles == null)
                    {
                        LoadRunTitles();
                    }

                    FSLogger.DebugC("%s1, %s2", oldRuntitles, json);
                    if (oldRuntitles != json)
                    {
                        using (FSStreamWriter writer = new FSStreamWriter(runTitleCacheFile))
                        {
                            writer.WriteLine(json);
                        }
                        // Updating the cache only after a successful write means a failed write is
                        // tried again on the next timer run.
                        oldRuntitles = json;
                    }
                }
            }
            catch (Exception ep)
            {
                FSLogger.Error(ep);
                
            }
        }
    }
}
