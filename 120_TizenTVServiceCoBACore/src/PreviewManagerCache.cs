using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using Tizen.TV.ContextAware;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer; // System.Threading has an ITimer too


namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// This class is responsible for the memory cache for previewmanager
    /// We want to keep the memory as small as possible, but very quick to read
    /// </summary>
    ///
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Manager preview cache. </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    internal class PreviewManagerCache : ITimer
    {
        ///////////////////////////////////////////////////////////////////////////////////////////
        // STATIC members
        ///////////////////////////////////////////////////////////////////////////////////////////

        private static readonly string FILENAME = ".previewCache2";
        /// <summary>
        /// The delay in milliseconds before queued image downloads are first sent after the cache
        /// has loaded.
        /// </summary>
        private static readonly uint TIMER_UPDATE = 10000;
        private static readonly uint TIMER_GAP = 500;
        /// <summary>
        /// The delay before the first forced save, in milliseconds. Until then, Save calls without
        /// force do nothing.
        /// </summary>
        private static readonly uint SAVE_TIMER = 60000; // save 1mins later

        public readonly object autolock = new object();
        private CheckDownloadFile checkDownload = null;
        private RequestImageHandler handlerRequestImage = null;
        private int cntRequestDownload = 0;
        private FSDownloadManager downloadManager = null;
        protected Entry dummy = new Entry();
        protected Dictionary<string, Entry> listItem = null;
        private List<DownloadImage> listDownloadImage = new List<DownloadImage>();
        private CSTimer timer = null;
        /// <summary>
        /// If the id already exists with the same json, the call does nothing. If the json differs,
        /// the entry is replaced with a new Entry, and its old child list and that child's parent
        /// link are not carried over.
        /// </summary>
        public void AddEntry(string parent, string id, string json, bool save)
        {
            FSLogger.Debug("parent:" + parent + ", id:" + id + ", json:" + json);
            lock (autolock)
            {
                if (listItem.ContainsKey(id))
                {
                    FSLogger.Debug("This id already exist in listItem!!!");
                    if (string.Compare(listItem[id].json, json) == 0)
                    {
                        FSLogger.Debug("CompareTo is zero");
                        return;
                    }
                    listItem.Remove(id);
                    if (parent != null && listItem.ContainsKey(parent))
                    {
                        listItem[parent].childs.Remove(id);
                    }
                }


                Entry e = new Entry();
                e.json = json;
                listItem.Add(id, e);

                if (save)
                {
                    Save();
                }

                // The child is linked to its parent after the save request. Since the save thread
                // waits on the semaphore, the link is normally in place before the write happens.
                if (parent != null && listItem.ContainsKey(parent))
                {
                    listItem[parent].childs.Add(id);
                    AddParent(id, parent);
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>   Call back to be called when other parent object is downloaded. </summary>
        ///
        /// <param name="result">   The result. </param>
        /// <param name="url">  URL of the. </param>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public void OnDownloadComplete(FSDLResult result, FSDownloadManager.FSUrl url)
        {
            // The counter is only changed under the lock, but it is read after the lock is
            // released, so a request made at the same time can change the value that is seen.
            lock (autolock)
            {
                checkDownload.FinishDownload(url);
                cntRequestDownload--;
            }
            FSLogger.Debug("OnDownloadComplete success: " + result.ToString() + " CNT(" + cntRequestDownload.ToString() + "), URI:" + url.fullfilename);

            // When the count reaches zero, an empty string is passed to the handler to say that
            // all outstanding downloads have finished. It differs from the per-parent package name
            // that FinishDownload passes.
            if (cntRequestDownload == 0)
            {
                if (handlerRequestImage != null)
                    handlerRequestImage("");
            }
        }
        private static void OnLoadDone(FSEventManager.Object obj)
        {
            PreviewManagerCache c = (PreviewManagerCache)obj.userdata;
            c.timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_UPDATE);
            c.timer.SetHandler(c);
            c.timer.Start();
        }
        /// <summary>
        /// Returning false appears to make this a single-shot timer. Images queued after it fires
        /// are only sent if something calls OnTimer again.
        /// </summary>
        public bool OnTimer()
        {
            FSLogger.Debug("OnTimer : " + listDownloadImage.Count.ToString());
            FSParallelThread.Task((object o) =>
            {
                // Items are taken from the front and removed only after the request returns, so an
                // exception would leave the failed item at the head of the list.
                while (listDownloadImage.Count > 0)
                {
                    DownloadImage d = listDownloadImage[0];
                    RequestImageDownload(d.packageName, d.key, d.url);
                    listDownloadImage.RemoveAt(0);
                }
                return null;
            });
            return false;
        }
        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>   Check image download. </summary>
        ///
        /// <param name="key">  The key. </param>
        /// <param name="values">    The Dictionary&lt;string,string&gt; to process. </param>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        private void CheckImagedownload(string key, Dictionary<string, string> values)
        {
            lock (autolock)
            {
                // These tile types are skipped and never queue an image download.
                if (values.ContainsKey("type"))
                {
                    if (values["type"].Equals("ContentPreview") || values["type"].Equals("DefaultContent") || values["type"].Equals("BookmarkContent"))
                    {
                        return;
                    }
                }


                string image_key = null;
                // If both keys are present, "image" is used and "focused_icon" is ignored.
                if (values.ContainsKey("image"))
                {
                    image_key = "image";

                }
                else if (values.ContainsKey("focused_icon"))
                {
                    image_key = "focused_icon";
                }
                if (image_key != null)
                {
                    string url = values[image_key];

                    // The download is grouped under the top-most ancestor, so completion is
                    // counted per root tile, not per child.
                    listDownloadImage.Add(new DownloadImage(Parent(key), key, url));
                }
                else
                {
                    FSLogger.Info("Image : not found");
                }
            }
        }
        protected void RemoveParent(string child)
        {
            if (m_parent.ContainsKey(child))
            {
                m_parent.Remove(child);
            }
        }

        protected void AddParent(string child, string parent)
        {
            if (!m_parent.ContainsKey(child))
            {
                m_parent.Add(child, parent);
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>   Call this function go to the parent . </summary>
        ///
        /// <param name="key">  The key. </param>
        ///
        /// <returns>   Top-most ID of the owner. </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public string Parent(string key)
        {
            lock (autolock)
            {
                string t_key = key;
                // This walks child-to-parent links up to a key that has no parent. A loop in
                // m_parent would never end.
                while (m_parent.ContainsKey(t_key))
                {
                    t_key = m_parent[t_key];
                }
                return t_key;
            }
        }
        private void m_RequestImageDownload(string key, string json)
        {
            try
            {
                JObject job = JObject.Parse(json);
                Dictionary<string, string> values = new Dictionary<string, string>();
                foreach (KeyValuePair<string, JToken> item in job)
                {
                    // Only string-valued top-level fields are kept, so nested image URLs are not
                    // seen.
                    if (item.Value.Type == JTokenType.String)
                    {
                        values.Add(item.Key, item.Value.Value<string>());
                    }
                }
                if (values != null)
                {
                    CheckImagedownload(key, values);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

        }

        private void m_Create()
        {
            FSThread.SetName("PreviewManagerCachecThread");

            Dictionary<string, Entry> downReqList = null;
            using (CheckTime ti = new CheckTime("m_Create"))
            {
                lock (autolock)
                {
                    try
                    {
                        checkDownload = new CheckDownloadFile(this);

                        if (!FSFile.Exists(DB.PATH_DATA + FILENAME))
                        {
                            using (FSStreamWriter wr = new FSStreamWriter(DB.PATH_DATA + FILENAME))
                            {
                                wr.WriteLine("0");
                            }
                        }

                        using (FSStreamReader reader = new FSStreamReader(DB.PATH_DATA + FILENAME))
                        {
                            // The cache file holds a count line, then for each entry its key, its
                            // JSON on one line, a child count and one line per child. SaveLater
                            // writes this same layout, so the two must change together.
                            int count = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                            FSLogger.Debug("PreviewManagerCache count:" + count.ToString());
                            // The count comes from the file; a negative value would not stop at
                            // zero and would run until ReadLine fails, which then lands in the
                            // catch below.
                            while (count-- != 0)
                            {
                                Entry e = new Entry();
                                string key = reader.ReadLine();

                                e.json = reader.ReadLine();
                                int count2 = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                                for (int i = 0; i < count2; i++)
                                {
                                    string child = reader.ReadLine();
                                    e.childs.Add(child);
                                    AddParent(child, key);
                                }

                                listItem[key] = e;
                            }
                            // The copy lets image requests run on another thread without holding
                            // the lock while later calls change listItem.
                            downReqList = new Dictionary<string, Entry>(listItem);  // request all item to download image
                        }

                    }
                    catch (Exception)
                    {
                        // Any read or parse failure drops everything loaded so far, including
                        // parent links, and deletes the file so the next start begins from an
                        // empty cache instead of failing again.
                        m_parent = new Dictionary<string, string>();
                        listItem = new Dictionary<string, Entry>();
                        downReqList = new Dictionary<string, Entry>();
                        FSLogger.Error("Invalid cache file");


                        FSFile.Remove(DB.PATH_DATA + FILENAME);
                    }
                }
            }
            // With CoBA_2, no images are requested at load and no update timer is started.
            if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_2)
            {
                //pass the download image portion
                //request from App side by updating the preview
            }
            else
            {
                //  Start request download image
                //
                FSParallelThread.Task((object o) =>
                {
                    try
                    {
                        foreach (var item in downReqList)
                        {
                            m_RequestImageDownload(item.Key, item.Value.json);
                        }
                    }
                    catch (Exception ex)
                    {
                        FSLogger.Error(ex);
                    }
                    return null;
                });
                // This goes through the event manager so the update timer is created on that loop,
                // after loading has finished.
                FSEventManager.Send<FSEventManager.Object>(OnLoadDone, new FSEventManager.Object(this), FSEventManager.Priority.High);
            }
        }
        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>   Constructor. </summary>
        ///
        /// <param name="handler">  Called when requested images have been downloaded. </param>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public PreviewManagerCache(RequestImageHandler handler)
        {
            using (CheckTime ti = new CheckTime("PreviewManagerCache:Constructor"))
            {
                handlerRequestImage = handler;
                listItem = new Dictionary<string, Entry>();
                // The semaphore starts at zero so the save thread blocks until the first Save
                // call. Its maximum of 10 bounds the number of pending releases.
                sem = new Semaphore(0, 10);
                // The save thread and save timer are set up on the event loop, while m_Create runs
                // on a separate thread. The two can run in either order.
                FSEventManager.Send<FSEventManager.Object>(o =>
                {
                    FSLogger.Debug("");
                    saveTask = new Thread(unused => SaveLater());
                    saveTask.Start();
                    FSLogger.Debug("");

                    // Start a save timer
                    saveTimerHandler = new SaveTimerHandler(this);
                    // If the timer already exists, restarting it pushes the first forced save back
                    // by another full SAVE_TIMER period.
                    if (saveTimer == null)
                    {
                        saveTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(SAVE_TIMER);
                        saveTimer.SetHandler(saveTimerHandler);
                        saveTimer.Start();
                    }
                    else
                    {
                        saveTimer.Stop(true);
                        saveTimer.Start();
                    }
                }, null, FSEventManager.Priority.High);
                Thread task = new Thread(unused => m_Create());
                task.Start();
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Requests the download of an image that belongs to a preview item.
        /// </summary>
        ///
        /// <param name="url">  URL of the document. </param>
        ///
        /// <returns>   False if it fails, true if it succeeds. </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public bool RequestImageDownload(string packageName, string key, string url)
        {
            if (url == null)
                return false;
            // A local file path needs no download. It returns false just like a failed request.
            if (File.Exists(url))
            {
                FSLogger.Debug("This is file. URL:" + url);
                return false;
            }

            if (downloadManager == null)
            {
                downloadManager = new FSDownloadManager();
            }

            lock (autolock)
            {
                // The count goes up before the request and is rolled back if the request is
                // refused. This way, a completion callback that fires early never drives the count
                // below zero.
                cntRequestDownload++;
                FSDownloadManager.FSUrl data = new FSDownloadManager.FSUrl(packageName, key, url);
                if (!downloadManager.RequestDownloadImage(data, new FSListener(OnDownloadComplete)))
                {
                    cntRequestDownload--;
                    return false;
                }

                checkDownload.RequestDownload(packageName, key, url);
            }
            return true;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Destructor of the PreviewManager class. This will release some "heap" resources that was used to implement the PreviewManager class.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        ~PreviewManagerCache()
        {
            // Setting escape and releasing the semaphore lets the save thread leave its wait and
            // exit its loop, so that Join can return.
            escape = true;

            lock (autolock)
            {
                listItem = null;
            }
            sem.Release();
            if (saveTask != null)
            {
                saveTask.Join();
                saveTask = null;
            }
            if (saveTimer != null)
            {
                saveTimer.Stop(true);
                saveTimer = null;
            }
            saveTimerHandler = null;
        }

        ///////////////////////////////////////////////////////////////////////////////////////////
        // STATIC functions
        ///////////////////////////////////////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>   Clears this PreviewManagerCache object. </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public static void Clear()
        {
            try
            {
                FSFile.Remove(DB.PATH_DATA + FILENAME);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }
        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the full definition of an Entry class object for a given "Preview ID" from the table maintaind by this class.
        /// </summary>
        ///
        /// <param name="id">   Specifies the Preview ID of the entry that should be obtained.//It contains an ID value that can be used to extract an entry from the list of items maintained by this class.//Please specify a string value that represents an ID.</param>
        ///
        /// <returns>
        /// a reference to a full definition of an Entry class object that represents the Preview item registered in the table maintained by this class.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        protected Entry Item(string id)
        {
            // Missing or null entries return the shared dummy Entry and never return null. Callers
            // that change what they get back would change dummy for every later miss.
            if (id == null)
            {
                FSLogger.Debug("id is null");
                return dummy;
            }

            lock (autolock)
            {
                if (!listItem.ContainsKey(id))
                {
                    FSLogger.Debug("Can't find the item : " + id);
                    return dummy;
                }

                Entry e = listItem[id];
                if (e == null)
                {
                    FSLogger.Debug("Can't find the key entry class ");
                    return dummy;
                }


                return e;
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Sets the set of data values belonging to the ID. This method then saves the updated Preview-related static metadata to a JSON-formatted file.
        /// </summary>
        ///
        /// <param name="id">       Identifies the target application.</param>
        /// <param name="values">   data that contains a JSON-formated string that represents a Preview tile item.</param>
        /// <param name="save">     false if this method will not store any updated Preview-related static metadata to a JSON-formatted file.</param>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public void Set(string id, string values, bool save)
        {
            Entry e = null;
            lock (autolock)
            {
                if (!listItem.ContainsKey(id))
                {
                    e = new Entry();
                    listItem.Add(id, e);
                    FSLogger.Debug("Set New:" + id);
                }
                else
                {
                    e = listItem[id];
                }

                e.json = values;
                FSLogger.Debug("old entry.json : " + (e.json == null ? " NULL" : " NOT NULL = " + e.json));
                if (save)
                    Save();
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the set of data values corresponding to a given "Preview ID" and "key name".
        ///This method first obtains the data for the Preview ID. If this succeeds, it obtains the value for a given key name from that data.
        ///The obtained value is returned to the caller.
        /// </summary>
        ///
        /// <param name="id">       Specifies a Preview ID for which a value is to be obtained.
        ///</param>
        /// <param name="key">      Specifies a key name for which a value is to be obtained.
        ///</param>
        /// <param name="value">    The value of the.
        ///</param>
        ///
        /// <returns>
        /// True if it succeeds, false if it fails.</returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////
        public bool Get(string id, string key, ref string value)
        {
            FSLogger.Debug("GET id:" + id + ", key:" + key);
            lock (autolock)
            {
                if (!listItem.ContainsKey(id))
                {
                    return false;
                }

                Entry e = listItem[id];
                // A missing or empty json counts as an empty object, so the lookup fails instead
                // of throwing. Invalid JSON still throws.
                JObject job = string.IsNullOrEmpty(e.json) ? new JObject() : JObject.Parse(e.json);

                string[] all = new string[] { key };

                foreach (string k in all)
                {
                    string data = job.Value<string>(k);
                    FSLogger.Debug("PARSING: " + k + "  by id:" + id + ", key:" + key + ", data:" + data);
                    // An empty string is treated like a missing key, and the caller's value is
                    // left unchanged.
                    if (data != null && data != "")
                    {
                        value = data;
                        return true;
                    }
                }
                return false;
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///Sets the set of data values belonging to the ID. This method then saves the updated Preview-related static metadata to a JSON-formatted file.
        /// </summary>
        ///
        /// <param name="id">       Identifies the application.
        ///</param>
        /// <param name="key">      Contains various fields that describe the Preview (where to show, text which will be shown on the Preview).
        ///</param>
        /// <param name="value">    Contains a JSON-formatted string that represents a Preview tile item.
        ///</param>
        /// <param name="save">     true if this method will store any updated Preview-related static metadata to a JSON-formatted file.
        ///</param>
        ////////////////////////////////////////////////////////////////////////////////////////////////////
        public void Set(string id, string key, string value, bool save)
        {
            FSLogger.Debug("API Set  ID:" + id + ", KEY:" + key + ", VALUE:" + value);
            Entry e = null;
            lock (autolock)
            {
                if (!listItem.ContainsKey(id))
                {
                    e = new Entry();
                    listItem.Add(id, e);
                    FSLogger.Debug("Set New:" + id);
                }
                else
                {
                    e = listItem[id];
                }

                FSLogger.Debug("old entry.json : " + (e.json == null ? " NULL" : " NOT NULL = " + e.json));
                JObject job = string.IsNullOrEmpty(e.json) ? new JObject() : JObject.Parse(e.json);
                if (job != null)
                {
                    // The JSON is only rewritten when the value actually changes. A save is still
                    // requested either way.
                    if (job[key] == null || job[key].ToString() != value)
                    {
                        job[key] = value;
                        e.json = job.ToString(Formatting.None);
                    }
                }
                FSLogger.Debug("new entry.json : " + (e.json == null ? " NULL" : " NOT NULL = " + e.json));
                if (save)
                    Save();
            }
        }

        public bool Check(string id)
        {
            lock (autolock)
            {
                return listItem.ContainsKey(id);
            }
        }
        public string Data(string id)
        {
            lock (autolock)
            {
                Entry e = Item(id);
                return e.json;
            }
        }

        public List<string> Childs(string id)
        {
            lock (autolock)
            {
                Entry e = Item(id);
                // This returns the live list and not a copy, so callers share it with the save
                // thread.
                return e.childs;
            }
        }
        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>   Removes an item described by id from List and cache file. </summary>
        ///
        /// <param name="id">   Securies a Preview ID that should get removed.</param>
        /// <param name="save"> false if this method will not store any updated Preview-related static metadata to a JSON-formatted file.</param>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        private void RemoveItem(string id, bool save)
        {
            FSLogger.Debug("API RemoveItem id:" + id);

            lock (autolock)
            {
                if (!listItem.ContainsKey(id))
                {
                    return;
                }
                Entry e = listItem[id];

                List<string> childs = e.childs;
                // Children are removed depth-first, and each child asks for its own save. Because
                // of needToSave, these collapse into one write.
                foreach (string s in childs)
                {
                    RemoveItem(s, save);
                }
                // The entry is taken out of listItem here, so a snapshot taken before this point
                // can hold an Entry whose childs is null. SaveLater writes "0" in that case.
                e.childs.Clear();
                e.childs = null;
                listItem[id] = null;

                listItem.Remove(id);
                RemoveParent(id);
                if (save)
                    Save();
            }
        }

        /// <summary>
        /// Unlike RemoveItem, this does not remove the id's own link to its parent.
        /// </summary>
        public void Remove(string id, bool save)
        {
            FSLogger.Debug("API Remove ID:" + id);
            lock (autolock)
            {
                if (!listItem.ContainsKey(id))
                {
                    return;
                }

                Entry e = listItem[id];
                List<string> childs = e.childs;
                foreach (string s in childs)
                {
                    RemoveItem(s, save);
                }
                e.childs.Clear();
                e.childs = null;
                listItem[id] = null;

                listItem.Remove(id);
                if (save)
                    Save();
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>   Save this object. </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public void Save(bool force=false)
        {
            // Until the save timer fires once and sets idle, calls without force are ignored.
            // Changes made during startup reach the file through that first forced save, not one
            // write per call.
            if (!idle && !force)
                return;

            lock (autolock)
            {
                if (!needToSave)
                {
                    needToSave = true;
                    sem.Release();
                }
            }

        }
        private void SaveLater()
        {
            FSThread.SetName("PMSave");
            while (!escape)
            {
                // Save only releases the semaphore while needToSave is false, so bursts of Save
                // calls collapse into a single write. The flag is cleared under the lock when the
                // snapshot is taken, so changes made during the write cause one more pass.
                sem.WaitOne();
                Dictionary<string, Entry> all = null;
                lock (autolock)
                {
                    // The write works from a copy of the dictionary so the file can be written
                    // outside the lock. The Entry objects are shared, so their json and childs can
                    // still change while being written.
                    all = new Dictionary<string, Entry>(listItem);
                    needToSave = false;
                }

                try
                {
                    using (FSStreamWriter writer = new FSStreamWriter(DB.PATH_DATA + FILENAME))
                    {
                        FSLogger.Debug("API Save  COUNT:" + all.Count.ToString());
                        writer.WriteLine(all.Count.ToString()); // save count 

                        foreach (var item in all)
                        {
                            writer.WriteLine(item.Key);
                            // A null json is written as an empty line, so after reload it comes
                            // back as an empty string, not null. Get and Set treat both the same
                            // way.
                            writer.WriteLine(item.Value.json == null ? "" : item.Value.json);
                            if (item.Value.childs == null)
                            {
                                writer.WriteLine("0");
                            }
                            else
                            {
                                List<string> childs = item.Value.childs;
                                writer.WriteLine(childs.Count.ToString());
                                foreach (string child in childs)
                                {
                                    writer.WriteLine(child);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
                // The short pause limits how often the file is rewritten when saves keep coming
                // in.
                Thread.Sleep(100);

            }


        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>   Saves the childs of the particular "Preview ID", to the JSON-formatted file. </summary>
        ///
        /// <param name="id">       Specifies a preview ID.  </param>
        /// <param name="childs">   It is a list containing the child preview IDs.   </param>
        /// <param name="save">     false if this method will not store any updated Preview-related static metadata to a JSON-formatted file.  </param>
        ///
        /// <returns>   True if it succeeds, false if it fails. </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public bool SetChilds(string id, List<string> childs, bool save)
        {
            FSLogger.Debug("API SetChilds id:" + id);
            Entry e = null;
            lock (autolock)
            {
                if (!listItem.ContainsKey(id))
                {
                    e = new Entry();
                    listItem.Add(id, e);
                }
                else
                {
                    e = listItem[id];
                }

                // The caller's list is stored as it is, not copied. Children that were dropped
                // from an earlier list keep their old parent links.
                e.childs = childs;
                foreach (string child in childs)
                {
                    AddParent(child, id);
                }
                if (save)
                    Save();
            }
            return true;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>   Sets the data. </summary>
        ///
        /// <param name="id">   Specifies a preview ID.  </param>
        /// <param name="data"> It contains a JSON-formatted string that represents a preview tile item.  </param>
        /// <param name="save"> false if this method will not store any updated Preview-related static metadata to a JSON-formatted file.    </param>
        ///
        /// <returns>   True if it succeeds, false if it fails. </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public bool SetData(string id, string data, bool save)
        {
            FSLogger.Debug("API SetData ID:" + id + ", DATA:" + data);
            Entry e = null;
            lock (autolock)
            {
                if (!listItem.ContainsKey(id))
                {
                    FSLogger.Debug("  Can't find " + id);
                    e = new Entry();
                    listItem.Add(id, e);
                }
                else
                {
                    e = listItem[id];
                }

                e.json = data;

                if (save)
                    Save();
            }
            return true;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>   Gets all keys, the ID value entered in the data item registered in the table maintained by this class. </summary>
        ///
        /// <returns>
        /// a value obtained by calling this method returns a reference to a list in which identification values ​​including IDs are stored.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public List<string> Keys()
        {
            List<string> l = new List<string>();
            lock (autolock)
            {
                foreach (var item in listItem)
                {
                    // Only root ids are returned, meaning ids that are no one's child.
                    if (Parent(item.Key) == item.Key)
                    {
                        l.Add(item.Key);
                    }
                }

            }
            return l;
        }

        public string DebugInfo(ref StreamWriter writer)
        {
            Dictionary<string, Entry> all = null;
            string log = "# PreviewManagerCache BEGIN \n";
            lock (autolock)
            {
                all = new Dictionary<string, Entry>(listItem);
            }


            foreach (var item in all)
            {
                log += " " + item.Key + " : " + item.Value.json + "\n";
                bool first = false;
                // Entries removed during the copy can have null childs, which would throw here.
                foreach (string child in item.Value.childs)
                {
                    if (!first)
                    {
                        log += "     ";
                        first = true;
                    }
                    log += child + ",";
                }
                if (first)
                    log += "\n";
            }

            string[] files = Directory.GetFiles(DB.PATH_DATA + "previewdb", "*");
            foreach (var file in files)
            {
                FileInfo i = new FileInfo(file);
                log += string.Format("{0}:{1}\n", file, i.Length);
            }
            log += "-----------------\n";

            log += "# PreviewManagerCache END\n";
            return log;
        }

        public delegate void RequestImageHandler(string url);
        public class CheckDownloadFile
        {
            PreviewManagerCache parent = null;
            Dictionary<string, List<string>> whoIsParent = new Dictionary<string, List<string>>();
            Dictionary<string, int> cntChild = new Dictionary<string, int>();
            public CheckDownloadFile(PreviewManagerCache p)
            {
                parent = p;
            }
            public void RequestDownload(string packageName, string id, string httpImage)
            {
                string PARENT_ID = packageName;
                FSLogger.Debug("RequestDownload whoParent  url:" + httpImage + ",  PARENT_ID:" + PARENT_ID + ", ME:" + id);
                if (PARENT_ID == null || httpImage == null)
                {
                    return;
                }

                // The same URL can be requested by several roots. Each one is added to the list so
                // all of them are counted down when the download finishes.
                if (whoIsParent.ContainsKey(httpImage))
                {
                    whoIsParent[httpImage].Add(PARENT_ID);
                    FSLogger.Debug("       whoIsParent 2 : " + PARENT_ID);
                }
                else
                {
                    whoIsParent[httpImage] = new List<string>();
                    whoIsParent[httpImage].Add(PARENT_ID);
                    FSLogger.Debug("       whoIsParent 1 : " + PARENT_ID);
                }

                // Counts pending downloads for each root. Each request adds one, and each finished
                // URL takes one away for every root recorded for it.
                if (!cntChild.ContainsKey(PARENT_ID))
                {
                    cntChild[PARENT_ID] = 0;
                    cntChild[PARENT_ID] = 1;
                    FSLogger.Debug("Parent id:" + PARENT_ID + "(" + cntChild[PARENT_ID].ToString() + ")");
                }
                else
                {
                    cntChild[PARENT_ID] += 1;
                }
            }

            public void FinishDownload(FSDownloadManager.FSUrl url)
            {
                FSLogger.Debug("FinishDownload URL: " + url.srcUrl + " / " + url.fullfilename);
                string httpImage = url.srcUrl;
                if (!whoIsParent.ContainsKey(httpImage))
                {
                    FSLogger.Debug("");
                    return;
                }

                foreach (string PARENT_ID in whoIsParent[httpImage])
                {
                    if (PARENT_ID == null || !cntChild.ContainsKey(PARENT_ID))
                    {
                        FSLogger.Debug("");
                        continue;
                    }
                    cntChild[PARENT_ID] -= 1;
                    FSLogger.Debug("FinishDownload ParentID:" + PARENT_ID + " (" + cntChild[PARENT_ID].ToString() + ")");
                    // When a root's count reaches zero, the handler gets that root's id, meaning
                    // the whole group's images are ready.
                    if (cntChild[PARENT_ID] == 0)
                    {
                        {
                            FSLogger.Debug("FinishDownload Complete");
                            parent.handlerRequestImage(PARENT_ID);
                        }
                    }

                }
                // The URL is removed once it has been handled, so a second completion for the same
                // URL changes nothing.
                whoIsParent.Remove(httpImage);
            }

        }
        public class Entry
        {
            public string json = null;
            public List<string> childs = new List<string>();
            public Entry()
            {
            }
        };
        private class DownloadImage
        {
            public string packageName;
            public string key;
            public string url;
            public DownloadImage(string _packageName, string _key, string _url)
            {
                packageName = _packageName;
                key = _key;
                url = _url;
            }
        };

        private Thread saveTask = null;
        private bool escape = false;
        private Semaphore sem = null;
        private CSTimer saveTimer = null;
        private SaveTimerHandler saveTimerHandler = null;
        private bool idle = false;
        private bool needToSave = false;

        

        private class SaveTimerHandler : ITimer
        {
            private PreviewManagerCache cache = null;
            public SaveTimerHandler(PreviewManagerCache cache)
            {
                this.cache = cache;
            }
            public bool OnTimer()
            {
                // The first timer tick switches on normal saving and forces a write of everything
                // that was loaded or changed so far.
                cache.idle = true;
                cache.Save(true);
                return false;
            }
        }
        private Dictionary<string, string> m_parent = new Dictionary<string, string>();
    };

}
