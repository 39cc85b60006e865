/*
 * Mirrors a list of strings in a text file at DB.PATH_DATA plus filename, one entry per line.
 * LoadApps fills the list from the file, and SetAppList replaces both list and file at once. Save
 * writes the current list through queued FSEventManager events, so repeated calls coalesce.
 */
namespace Tizen.TV.Service.CoBA.Core
{
    using global::System.Collections.Generic;
    using Tizen.TV.Service.CoBA.Common;

    internal class LayerCache : Cache
    {
        /// <summary>
        /// Fixed at 1, so Save always takes the queued path.
        /// </summary>
        static readonly int CONFIG_IMPROVE_SAVE_PERFORMANCE = 1;
        protected string filename = null;
        protected List<string> applist = new List<string>();
        /// <summary>
        /// True between a queued save and the SaveLater run that clears it; while set, further Save
        /// calls queue nothing.
        /// </summary>
        bool dirty = false;

        public LayerCache()
        {
        }

        ~LayerCache()
        {
            this.applist = null;
        }

        public void LoadApps()
        {
            FSLogger.DebugC("LoadApps");
            // Cleared first, so a missing or unreadable file leaves an empty list rather than
            // stale entries.
            this.applist.Clear();

            try
            {
                using (FSStreamReader sw = new FSStreamReader(DB.PATH_DATA + this.filename))
                {
                    while (!sw.EndOfStream())
                    {
                        string line = sw.ReadLine();
                        this.applist.Add(line);
                    }
                }
            }
            catch (global::System.Exception e)
            {
                FSLogger.ErrorC(e.Message);
            }

            FSLogger.DebugC("COUNT: %d1", this.applist.Count);
        }

        public List<string> Components()
        {
            // Returns a copy; changing it does not affect the cache.
            return new List<string>(this.applist);
        }

        public void SetAppList(string[] apps)
        {
            FSLogger.DebugC("SetAppList");
            List<string> list = new List<string>();

            // Unlike LoadApps and SaveLater, write errors here are not caught and reach the
            // caller.
            using (FSStreamWriter sw = new FSStreamWriter(DB.PATH_DATA + this.filename))
            {
                this.applist.Clear();

                foreach (string app in apps)
                {
                    sw.WriteLine(app);
                    list.Add(app);
                }
            }

            // The list is swapped only after the writer is disposed.
            this.applist = list;
            FSLogger.DebugC("SetAppList Size:%d1", (int)this.applist.Count);
        }

        private static void OnSaveOnMainThread(FSEventManager.Object obj)
        {
            LayerCache layerCache = (LayerCache)obj.userdata;
            layerCache.SaveLater();
        }

        public void Save()
        {
            if (CONFIG_IMPROVE_SAVE_PERFORMANCE == 1)
            {
                FSLogger.DebugC("Dirty flag:%s1", dirty?"T":"F");
                if (!dirty)
                {
                    dirty = true;
                    // Two events are queued, one at highest and one at normal priority. The first
                    // write clears dirty and the second writes the list again as it stands when it
                    // runs.
                    FSEventManager.Send(OnSaveOnMainThread, new FSEventManager.Object(this), FSEventManager.Priority.HIGHEST);
                    FSEventManager.Send(OnSaveOnMainThread, new FSEventManager.Object(this), FSEventManager.Priority.NORMAL);
                }
            }
            else
            {
                SaveLater();
            }
        }

        /*
         * @brief : This method should not be called outside of Save method
         * now only called in OnSaveOnMainThread, which registered in FSEventManager in Save method.
         */
        private void SaveLater()
        {
            // Cleared before writing, so a Save during or after this write queues a new one.
            dirty = false;
            FSLogger.DebugC("Save");
            try
            {
                // Rewrites the whole file from the in-memory list; failures are logged only.
                using (FSStreamWriter sw = new FSStreamWriter(DB.PATH_DATA + this.filename))
                {
                    FSLogger.DebugC("UpdateAppList --- BEGIN");
                    foreach (string app in this.applist)
                    {
                        FSLogger.DebugC("APP       : %s1", app);
                        sw.WriteLine(app);
                    }

                    FSLogger.DebugC("UpdateAppList --- END");
                } //use dispose
            }
            catch (global::System.Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }
}
