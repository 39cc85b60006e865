/*
 * Keeps an ordered list of launcher item ids and turns add requests into running components on a
 * launcher layer. The list lives in a LauncherLayerCache that exists only when the constructor
 * gets a cache path; without it, list operations do nothing and notifications carry an empty list.
 * Add either places the item at once or, for category pages that must load first, queues it and
 * asks the presentation layer to load the page. OnBPIEvent replays the queued requests when
 * loading completes. Every list change ends in Notify, which queues a vconf update and one
 * callback per live, weakly held listener on FSEventManager.
 */
namespace Tizen.TV.Service.CoBA.Core
{
    using Tizen.TV.Service.CoBA.BPI;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Service.CoBA.Core.Manager;
    using Tizen.TV.Service.CoBA2.BPI;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;

    public abstract class LauncherManagerBase : OnBPIListener
    {
        /// <summary>
        /// Defaults to 40 and can be changed only by this class or subclasses through the protected
        /// setter.
        /// </summary>
        protected internal int NumOfMax { get; protected set; } = 40;

        /// <summary>
        /// Null unless a cache path was given, so every use goes through ?. and falls back to
        /// false, null or no action.
        /// </summary>
        private LauncherLayerCache currentList = null;
        /// <summary>
        /// Refreshed by SetLauncherLayer on each AddToLauncher call, so it always reflects the
        /// latest lookup of launcherLayerID.
        /// </summary>
        private Component launcherLayer = null;
        private string launcherLayerID = null;
        private string categoryID = null;
        /// <summary>
        /// Add requests waiting for PageLoadingCompleted; filled by Add and emptied by OnBPIEvent.
        /// </summary>
        private List<AddInfo> addInfos = new List<AddInfo>();
        /// <summary>
        /// Listeners are held weakly, so registering does not keep them alive; collected ones are
        /// skipped in Notify.
        /// </summary>
        private List<WeakReference<ILauncherChanged>> listListener = new List<WeakReference<ILauncherChanged>>();

        public LauncherManagerBase(string launcherLayerID, string categoryID, string cachePath = null)
        {
            // Runs before anything else, including the cache load.
            FSPrivilegeUtil.PrivilegeChecker();

            if (!String.IsNullOrEmpty(cachePath))
            {
                this.currentList = new LauncherLayerCache(cachePath);
                // Reads the saved ids at once, so IsExist and GetCurrentList work before
                // Initialize.
                this.currentList.LoadApps();
            }

            this.launcherLayerID = launcherLayerID;
            this.categoryID = categoryID;
        }

        ~LauncherManagerBase()
        {
        }

        public abstract void Initialize();

        public virtual bool IsExist(string id)
        {
            return this.currentList?.Components().Contains(id) ?? false;
        }

        public virtual List<string> GetCurrentList()
        {
            return this.currentList?.Components();
        }

        /// <summary>
        /// The category check decides the path. When the configured prefix differs from categoryID,
        /// or the load config is "partial", the request waits for the category page to load.
        /// Otherwise it is added now. For example, prefix equal to categoryID with a load config
        /// other than "partial" goes straight to AddToLauncher.
        /// </summary>
        public virtual void Add(string id, bool move = true, object userdata = null)
        {
            FSLogger.DebugC(id);

            AddInfo info = new AddInfo(id, move, userdata);
            string prefixID, categoryLoad;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CATEGORY_PREFIX, out prefixID);
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CategoryLoadConfig, out categoryLoad);
            FSLogger.DebugC("%s1, %s2", prefixID, categoryLoad);
            if (!prefixID.Equals(categoryID) || categoryLoad.Equals("partial"))
            {
                List<Component> results = new List<Component>();
                // Only the first matching category component is used; its presence is the proof
                // that the category exists.
                AppListManager.GetInstance().GetComponents(categoryID, ref results, 1, 1);
                if (results.Count == 0)
                {
                    FSLogger.Exception(new Exception(categoryID + " category has not created yet!!"));
                    // The request is dropped, not queued, so nothing retries it later.
                    return;
                }
                else
                {
                    Component component = results.FirstOrDefault();
                    FSLogger.DebugC("RequestLoad %s1", component.ID);
                    // Registration comes before queuing and the load request, so a completion
                    // event fired by the request finds both the listener and the queued info.
                    BPIFactory.GetInstance().RegisterEvent(this);
                    addInfos.Add(info);
                    // A CoBA 1 presentation takes the request on its extension, as LauncherCommon's move does.
                    if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_1)
                    {
                        BPIFactory.GetExtInstance()?.RequestLoadPage(component.Node);
                    }
                    else
                    {
                        BPIFactory2.GetInstance().RequestLoadPage(component);
                    }
                }
            }
            else
            {
                AddToLauncher(info);
            }
        }

        /// <summary>
        /// Builds the component in a fixed order. It sets status and user data, runs it, records it
        /// on the layer, requests the move, registers voice, flags Vdb, then updates the list and
        /// notifies. Any exception is logged and not rethrown.
        /// </summary>
        private void AddToLauncher(AddInfo info)
        {
            // When CheckMax reports true for the id, nothing is created or recorded.
            if (LauncherCommon.CheckMax(info.id))
            {
                return;
            }

            FSLogger.DebugC("%s1, %s2, %s3", info.id, info.move?"T":"F", info.userdata?.ToString());
            SetLauncherLayer();
            if (this.launcherLayer == null)
            {
                FSLogger.ErrorC("launcher layer is null!!!!");
                return;
            }

            try
            {
                Component component = ComponentManager.GetInstance().Instance(info.id, this.launcherLayer);
                if (component == null)
                {
                    FSLogger.ErrorC("Fail to create %s1", info.id);
                    return;
                }

                if (info.move)
                {
                    // The waiting status is set before Run so the component starts in that state
                    // when a move will follow.
                    component.SetStatus(Component.Status.WaitingForUserResponse);
                }

                if (info.userdata != null)
                {
                    component.SetUserData(info.userdata);
                }

                component.Run();
                this.launcherLayer.m_control.listComponent.Add(component);

                if (info.move)
                {
                    // Pins only when the user data equals HOTPLUG_POSTFIX; any other user data,
                    // including null, gives false.
                    bool isPin = !Globals.HOTPLUG_POSTFIX.Equals(info.userdata) ? false : true;
                    BPIFactory.GetInstance().RequestMove(component.Node, isPin);
                }

                Singleton<VoiceManager>.GetInstance().RegisterVoiceCommand(component.VoiceName(), VCAction.CompSelect, component, true);

                if (info.move)
                {
                    // Set only for moved items, after the move request has been sent.
                    Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.ChangeAppLayer, 1);
                }

                this.currentList?.Add(info.id);
                // The move flag is passed on so listeners can tell a moved add from a plain one.
                this.Notify(ChangeType.Add, info.id, info.move);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Only records and announces the id; no component is created, since it comes from another
        /// launcher.
        /// </summary>
        protected void AddFromOtherLauncher(string id)
        {
            FSLogger.DebugC(id);

            try
            {
                this.currentList?.Add(id);
                this.Notify(ChangeType.Add, id);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Places id right after previous, or at the front when previous is null or empty. For
        /// example, with list [a, b, c] and previous "b", FindIndex gives 1, index becomes 2, and
        /// id lands before c.
        /// </summary>
        public virtual void Insert(string previous, string id)
        {
            int index = 0;

            if (!String.IsNullOrEmpty(previous))
            {
                index = (int)this.currentList?.Components().FindIndex(p => p == previous);

                if (index == -1)
                {
                    // An unknown previous id is an error for the caller rather than a silent
                    // append.
                    throw new Exception("previousIndex should not -1");
                }

                index++;
            }

            this.currentList?.Insert(index, id);
            this.Notify(ChangeType.Insert, id);
        }

        public virtual void Insert(int index, string id)
        {
            this.currentList?.Insert(index, id);
            this.Notify(ChangeType.Insert, id);
        }

        public virtual void Remove(string id)
        {
            bool result = false;

            // Notification happens only when the cache reports that something was removed.
            result = (bool)this.currentList?.Remove(id);

            if (result)
            {
                this.Notify(ChangeType.Remove, id);
            }
        }

        /// <summary>
        /// Removes without notifying listeners, unlike Remove.
        /// </summary>
        protected bool RemoveDuplicate(string id)
        {
            FSLogger.ErrorC("RemoveDuplicate: %s1", id);
            return (bool)this.currentList?.Remove(id);
        }

        public virtual void Rename(string oldname, string newname)
        {
            this.currentList?.Rename(oldname, newname);
            // Listeners get the old name as id and the new name as newID.
            this.Notify(ChangeType.Rename, oldname, false, newname);
        }

        public virtual string Move(int from, int to)
        {
            // The returned id comes from the cache, and is null when there is no cache; Notify is
            // sent in either case.
            string id = this.currentList?.Move(from, to);
            this.Notify(ChangeType.Move, id);
            return id;
        }

        /// <summary>
        /// Clears without notifying, so listeners keep their last list until the next change.
        /// </summary>
        public virtual void ClearLauncherList()
        {
            this.currentList?.Clear();
        }

        internal void RegisterListener(ILauncherChanged listener)
        {
            lock (listListener)
            {
                listListener.Add(new WeakReference<ILauncherChanged>(listener));
            }
        }

        internal void UnregisterListener(ILauncherChanged listener)
        {
            lock (listListener)
            {
                // Removal is attempted only when a live entry for this listener is found.
                if (listListener.Exists(item => item.TryGetTarget(out ILauncherChanged l) && l == listener))
                {
                    listListener.RemoveAll(item => item.TryGetTarget(out ILauncherChanged l) && l == listener);
                    listListener.RemoveAll(item => item.TryGetTarget(out ILauncherChanged l) && l == null);
                }
            }
        }

        protected internal void Notify(ChangeType type, string id = null, bool move = false)
        {
            Notify(type, id, move, null);
        }

        /// <summary>
        /// args.CurrentList is a copy taken now, so every callback queued by this call sees the
        /// same list even if it changes before the callback runs.
        /// </summary>
        protected internal void Notify(ChangeType type, string id, bool move, string newID)
        {
            FSLogger.DebugC("%s1", FSLogger.GetEnumName(type));
            LauncherListChangedEventArgs args = new LauncherListChangedEventArgs();
            args.CurrentList = new List<string>(this.currentList?.Components() ?? new List<string>());
            args.move = move;
            args.type = type;
            args.id = id;
            args.newID = newID;
            // The vconf update is queued at normal priority on every change, independent of
            // whether any listener exists.
            FSEventManager.Send<FSEventManager.Object>(o =>
                    {
                        Singleton<LauncherVconfManager>.GetInstance().UpdateLauncherVconf();
                    }, priority: FSEventManager.Priority.NORMAL);
            lock (listListener)
            {
                foreach (var l in listListener)
                {
                    l.TryGetTarget(out ILauncherChanged listener);
                    if (listener != null)
                    {
                        // Init callbacks are queued at the highest priority and all other change
                        // types at low, so a full reload reaches listeners ahead of pending edits.
                        FSEventManager.Priority priority = (type == ChangeType.Init) ? FSEventManager.Priority.HIGHEST : FSEventManager.Priority.LOW;
                        // The callback is queued, not called, while the lock is held; listeners
                        // run later from the event queue.
                        FSEventManager.Send<FSEventManager.Object>(o =>
                                {
                                    listener.OnLauncherListUpdated(args);
                                }, priority: priority);
                    }
                }
            }
        }

        protected void Load()
        {
            this.currentList?.LoadApps();
        }

        protected void Save()
        {
            this.currentList?.Save();
        }

        /// <summary>
        /// Setting the application list loaded from app manager
        /// Notify if there is any difference
        /// </summary>
        /// <param name="apps">application list shown on current launcher</param>
        protected void SetAppList(string[] apps)
        {
            if (this.currentList == null)
            {
                return;
            }

            // Each id that is in the current list but missing from apps gets its own Remove notice
            // before the list is replaced. Newly added ids get no individual notice.
            foreach (string item in this.currentList.Components())
            {
                if (!apps.Contains(item))
                {
                    this.Notify(ChangeType.Remove, item);
                }
            }

            // Replaces the cached list with apps, in the order given.
            this.currentList.SetAppList(apps);
        }

        internal void SetLauncherList(string[] apps)
        {
            SetAppList(apps);
            foreach (string s in apps)
            {
                FSLogger.DebugC("comp: %s1", s);
            }

            // A single Init notice follows the replacement, so listeners receive the full new list
            // after any Remove notices.
            this.Notify(ChangeType.Init);
        }

        /// <summary>
        /// Only PageLoadingCompleted is handled. It unregisters first, so a later page load does
        /// not replay again until Add registers once more.
        /// </summary>
        public void OnBPIEvent(BPIEvent e)
        {
            FSLogger.DebugC("%s1", FSLogger.GetEnumName(e));

            switch(e)
            {
                case BPIEvent.PageLoadingCompleted:
                    BPIFactory.GetInstance().UnregisterEvent(this);
                    if (addInfos.Count == 0)
                    {
                        FSLogger.ErrorC("No registered add info");
                        return;
                    }

                    FSLogger.DebugC("%d1", (int)addInfos.Count);
                    // Requests queued by several Add calls are applied together in arrival order,
                    // then the queue is emptied.
                    foreach (AddInfo info in addInfos)
                    {
                        AddToLauncher(info);
                    }

                    addInfos.Clear();
                    break;
            }
        }

        /// <summary>
        /// Uses the first component found for launcherLayerID. A missing layer leaves launcherLayer
        /// null, and AddToLauncher then stops.
        /// </summary>
        private void SetLauncherLayer()
        {
            List<Component> results = new List<Component>();
            AppListManager.GetInstance().GetComponents(this.launcherLayerID, ref results, 1, 9999);
            if (results.Count == 0)
            {
                this.launcherLayer = null;
            }
            else
            {
                this.launcherLayer = results[0];
            }
        }

        /*
        * @brief : class used by BPIEventListener to prevent premature add
        * when PageLoading has not finished yet.
        */
        private class AddInfo
        {
            public string id = "";
            public bool move = false;
            public object userdata = null;

            public AddInfo(string id, bool move, object userdata)
            {
                this.id = id;
                this.move = move;
                this.userdata = userdata;
            }
        }
    }
}
