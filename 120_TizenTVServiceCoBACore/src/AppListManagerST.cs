/*
 * Core of the app-list manager. It holds the root component, the layer handler that edits the
 * system and app layers, and the registered change listeners. Add, insert, remove, move and rename
 * go to the handler and then to handler.NotifyComponent; all except rename also notify the
 * listeners. Moves, and adds or inserts with move set, raise the ChangeAppLayer Vdb flag. Setting
 * the TriggerSmartHubReset key to 1, or a false default disclaimer answer, leads to a launcher
 * reset unless an OS upgrade is running.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.TV.Service.CoBA.Core
{
    internal partial class AppListManagerST : FSLogger.IExceptionLog, IChangeValue, IDisclaimerChangedListener, ILauncherChanged
    {
        /// <summary>
        /// Listener registration token. It holds the listener weakly, so being registered does not
        /// keep the listener alive. delete marks the token for removal on the next InvokeListener
        /// pass instead of removing it at once.
        /// </summary>
        public class ObjChangeApp
        {
            public ObjChangeApp(global::System.WeakReference<IChangeApp> handler)
            {
                this.handler = handler;
            }
            public global::System.WeakReference<IChangeApp> handler;
            public bool delete = false;
        }
        internal IAppListHandler handler = null;
        internal Component componentFirstScreen = null;
        /// <summary>
        /// Component ID preferred by DetermineFocus during LoadApp; null or empty means no
        /// preference.
        /// </summary>
        internal string initialFocusID = null;
        /// <summary>
        /// Also selects the handler type; an empty value gives the app-layer handler.
        /// </summary>
        private string launcherType = "Media";
        /// <summary>
        /// Guards listHandler. InvokeListener holds it only while copying and purging, never while
        /// calling listeners.
        /// </summary>
        internal object listHandlerLock = new object();
        internal List<ObjChangeApp> listHandler = new List<ObjChangeApp>();

        /// <summary>
        /// The handler is created before anything else. For CoBA_1, the root comes from
        /// ComponentManager, and any failure there is rethrown as a new exception asking for the
        /// instance to be allocated first. Disclaimer and Vdb listeners are registered on a
        /// parallel task, so events can begin after the constructor returns, and failures in that
        /// task are only logged.
        /// </summary>
        public AppListManagerST(string launcherType)
        {
            using (CheckTime ct = new CheckTime("AppListManagerST:Constructor (launcherType: " + launcherType + ")")) {
                SetLauncherType(launcherType);
                SetAppListHandler();

                ct.Check("Construct done");

                if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_1)
                {
                    try
                    {
                        SetRootComponent(Singleton<ComponentManager>.GetInstance().Instance(ComponentFirstScreen.CLASS_ID));
                        FSLogger.DebugC("ComponentFirstScreen:%s1", componentFirstScreen == null ? "null" : "not null");
                    }
                    catch (global::System.Exception e)
                    {
                        FSLogger.DebugC("ComponentManager::AllocInstance function shall be invoked.");
                        FSLogger.Exception(e);
                        throw new global::System.Exception("Should invoke ComponentManager::AllocInstance");
                    }
                    ct.Check("Got Instance");

                    ComponentThreadPool ctp = Singleton<ComponentThreadPool>.GetInstance();
                }


                FSLogger.RegisterException(this);

                FSParallelThread.Task(o => {
                    try
                    {
                        Singleton<Disclaimer>.GetInstance().RegisterEventHandler(this);
                        Singleton<Vdb>.GetInstance().RegisterListener(Vdb.IntegerKey.TriggerSmartHubReset, this);
                    }
                    catch (global::System.Exception ee)
                    {
                        FSLogger.Exception(ee);
                    }
                    return null;
                    });

            }
        }

        /// <summary>
        /// Undoes the constructor's registrations, including the launcher listener under the same
        /// Eden-profile and launcherType condition used by SetAppListHandler.
        /// </summary>
        ~AppListManagerST()
        {
            FSLogger.UnregisterException(this);
            Singleton<Disclaimer>.GetInstance().UnregisterEventHandler(this);
            Singleton<Vdb>.GetInstance().UnregisterListener(Vdb.IntegerKey.TriggerSmartHubReset, this);
            if (FSSystemProperty.IsEdenProfile && !string.IsNullOrEmpty(launcherType))
            {
                Singleton<LauncherListManager>.GetInstance().UnregisterListener(launcherType, this);
            }
        }

        public void Finish()
        {
            FSLogger.DebugC("Finish");
            FSLogger.DebugC("Finish");
        }
        private void SetLauncherType(string launcherType)
        {
            this.launcherType = launcherType;
            FSLogger.DebugC("LauncherType: %s1", launcherType);
        }
        /// <summary>
        /// A null or empty launcherType gives an AppLayerHandler. Any other value gives a
        /// LauncherLayerHandler for that type, which on the Eden profile also subscribes this
        /// object to launcher list changes.
        /// </summary>
        private void SetAppListHandler()
        {
            if (string.IsNullOrEmpty(launcherType))
            {
                handler = new AppLayerHandler();
            }
            else
            {
                handler = new LauncherLayerHandler(launcherType);
                if (FSSystemProperty.IsEdenProfile)
                {
                    Singleton<LauncherListManager>.GetInstance().RegisterListener(launcherType, this);
                }

            }
        }



        /// <summary>
        /// Get a component that matches the id from the application list.
        /// </summary>
        /// <param name="id">ID.</param>
        /// <param name="list">List.</param>
        /// <param name="max">Max.</param>
        /// <param name="depth">Depth.</param>
        /// <returns>Whether a matching component was found.</returns>
        public bool GetComponents(string id, ref List<Component> list, int max = 9999, int depth = 9999)
        {
            // The list is cleared first, so callers get only this search's matches. With no root,
            // the list stays empty and false is returned.
            using (CheckTime ct = new CheckTime("GetComponents:" + id))
            {
                list.Clear();
                if (componentFirstScreen == null)
                {
                    return false;
                }
                var ret = componentFirstScreen.GetComponents(id, list, max, depth);
                FSLogger.DebugC("Count: %d1", list.Count);

                return ret;
            }
        }

        /// <summary>
        /// Update all states of the component.
        /// </summary>
        public void UpdateAll()
        {
            // Updates the root and each of its children synchronously. It then posts one CbUpdate
            // event per grandchild, so their full updates run later through FSEventManager rather
            // than inside this call.
            using (CheckTime ct = new CheckTime("UpdateAll"))
            {
                componentFirstScreen.UpdateElements();
                componentFirstScreen.UpdateItem();
                List<Component> systemLayerChild = componentFirstScreen.ChildAll();
                List<Component> layerList = new List<Component>();
                foreach (Component item in systemLayerChild)
                {
                    item.UpdateElements();
                    item.UpdateItem();
                    List<Component> settingLayerChild = item.ChildAll();
                    if (settingLayerChild != null)
                    {
                        foreach (Component item1 in settingLayerChild)
                        {
                            layerList.Add(item1);
                        }
                    }
                }

                foreach(Component comp in layerList)
                {
                    FSEventManager.Send((FSEventManager.Object o) =>
                    {
                        CbUpdate(o);
                    }, new FSEventManager.Object(comp));
                }
            }

        }

        /// <summary>
        /// Preloading the preview.
        /// </summary>
        /// <param name="id"> The ID of the preview.</param>
        public void Preloading(string id)
        {
            Singleton<ComponentThreadPool>.GetInstance().PriorityUp(id);
        }

        /// <summary>
        /// Add additional components.
        /// </summary>
        /// <param name="id">ID of the add component.</param>
        /// <param name="move">Whether to move to the front of the list automatically.</param>
        /// <param name="userdata">Add additional information.</param>
        /// <returns>Whether the component was added.</returns>
        public bool AddComponent(string id, bool move, object userdata = null)
        {
            // Listeners hear of the add only if the handler reports success, but the handler is
            // notified either way.
            var obj = handler.AddComponent(id, move, userdata);
            if(obj == true)
            {
                InvokeListener(ChangeType.Add, id);
            }
            NotifyComponent();
            // ChangeAppLayer is set to 1 whenever move is requested, even if the add failed.
            if(move == true )
            {
                Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.ChangeAppLayer, 1);
            }
            return obj;
        }

        public Component InsertComponent(string previous, string id, bool move, object userdata)
        {
            // A null result means nothing was inserted, and listeners are skipped. A successful
            // insert is reported to listeners as an Add.
            var obj = handler.InsertComponent(previous, id, move, userdata);
            if (obj != null)
            {
                InvokeListener(ChangeType.Add, id);
            }
            NotifyComponent();
            if (move == true)
            {
                Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.ChangeAppLayer, 1);
            }
            return obj;
        }

        /// <summary>
        /// Remove the component in the application list.
        /// </summary>
        /// <param name="id">ID.</param>
        public void RemoveComponent(string id)
        {
            FSLogger.DebugC("RemoveComponent:%s1", id);
            // Listeners are told of the removal whether or not the ID existed.
            handler.RemoveComponent(id);
            InvokeListener(ChangeType.Remove, id);
            NotifyComponent();
        }

        /// <summary>
        /// Rename the component in the application list.
        /// </summary>
        /// <param name="oldname">Old name.</param>
        /// <param name="newname">New name.</param>
        public void RenameComponent(string oldname, string newname)
        {
            // Unlike the other edits, a rename notifies only the handler, not the change
            // listeners.
            handler.RenameComponent(oldname, newname);
            NotifyComponent();
        }

        /// <summary>
        /// Move an element of the list to the desired location.
        /// </summary>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        public void MoveComponent(int from, int to)
        {
            // Listeners receive the ID the handler returns for the moved element. Every move also
            // sets ChangeAppLayer.
            string id = handler.MoveComponent(from, to);
            InvokeListener(ChangeType.Move, id);

            NotifyComponent();
            Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.ChangeAppLayer, 1);
        }

        /// <summary>
        /// Whether component is in the list.
        /// </summary>
        /// <param name="id">ID.</param>
        /// <returns>
        /// true - It exists.
        /// false - Not exists.
        /// </returns>
        public bool CheckComponent(string id)
        {
            return handler.CheckComponent(id);
        }

        /// <summary>
        /// Get All nodes.
        /// </summary>
        /// <returns>Node ID array.</returns>
        public List<string> Components()
        {
            return handler.Components();
        }

        /// <summary>
        /// The Number of nodes.
        /// </summary>
        /// <returns>Number of nodes.</returns>
        public int VisibleChildCount(AppListManager.Type type)
        {
            return handler.VisibleChildCount(type);
        }

        /// <summary>
        /// Set the component id for the InitialFocus.
        /// Subsequent Focus functions use this information.
        /// </summary>
        /// <param name="CompID">ID.</param>
        public void SetInitialFocusID(string CompID)
        {
            // Used on the next LoadApp, where DetermineFocus resolves it.
            initialFocusID = CompID;
        }

        /// <summary>
        /// Does nothing while an OS upgrade is in progress.
        /// </summary>
        internal void LauncherReset()
        {
            if(Singleton<OSUpgradeUtil>.GetInstance().IsOSUpgrade())
            {
                FSLogger.DebugC("OSU, return");
                return;
            }
            handler.LauncherReset();
        }
        internal void SetRootComponent(Component comp)
        {
            componentFirstScreen = comp;
        }

        internal void NotifyComponent()
        {
            handler.NotifyComponent();
        }

        /// <summary>
        /// Event callback posted by UpdateAll; userdata that is not a Component is ignored.
        /// </summary>
        private static void CbUpdate(FSEventManager.Object obj)
        {
            using (CheckTime ct = new CheckTime("CbUpdate"))
            {
                Component comp = obj.userdata as Component;
                if (comp != null)
                {
                    FSLogger.DebugC("ID:%s1", comp.ID);
                    comp.UpdateAll();
                }
            }
        }

        public void OnLauncherListUpdated(LauncherListChangedEventArgs args)
        {
            // Forwards launcher list changes to the same listeners that local edits notify.
            InvokeListener(args.type, args.id);
        }

        public void OnChangeValue(string key, object value)
        {

        }

        public void OnChangeValue(Vdb.StringKey key, string value)
        {

        }

        /// <summary>
        /// Only TriggerSmartHubReset is handled; other integer keys are ignored.
        /// </summary>
        public void OnChangeValue(Vdb.IntegerKey key, int value)
        {
            switch (key)
            {
                case Vdb.IntegerKey.TriggerSmartHubReset:
                    OnTriggerSmartHubReset(key, value);
                    break;
            }
        }

        /// <summary>
        /// A false default disclaimer agreement triggers a launcher reset; true does nothing.
        /// </summary>
        public void OnDisclaimerChanged(object arg)
        {
            var result = Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();

            using (CheckTime ct = new CheckTime(string.Format("DefaultDisclaimerAgree: {0}", result)))
            {
                if (result == false)
                {
                    LauncherReset();
                }
            }

        }

        /// <summary>
        /// Only the value 1 triggers a reset.
        /// </summary>
        private void OnTriggerSmartHubReset(Vdb.IntegerKey key, int value)
        {
            if (value == 1)
            {
                using (CheckTime ct = new CheckTime(string.Format("OnTriggerSmartHubReset value: {0}", value)))
                {
                    LauncherReset();
                }
            }
        }
        /// <summary>
        /// The returned token is what RemoveAppChangeListener expects.
        /// </summary>
        public ObjChangeApp AddAppChangeListener(IChangeApp listener)
        {
            FSLogger.DebugC("AddAppChangeListener");
            ObjChangeApp obj = new ObjChangeApp(new global::System.WeakReference<IChangeApp>(listener));
            lock (listHandlerLock)
            {
                listHandler.Add(obj);
            }
            return obj;
        }

        /// <summary>
        /// Only flags the token. The entry leaves listHandler on the next InvokeListener, and an
        /// InvokeListener call already past its copy step may still notify this listener.
        /// </summary>
        public void RemoveAppChangeListener(ObjChangeApp obj)
        {
            FSLogger.DebugC("RemoveAppChangeList");
            obj.delete = true;
        }

        /// <summary>
        /// Copies the live listeners under the lock, then calls them outside it, so a listener can
        /// add or remove registrations during the callback. Deleted tokens are purged before and
        /// after the calls, and listeners already collected are skipped silently. Add and Insert
        /// both map to OnAddApp; any other change type notifies nobody.
        /// </summary>
        internal void InvokeListener(ChangeType type, string id)
        {
            List<IChangeApp> listener = new List<IChangeApp>();
            lock (listHandlerLock)
            {
                listHandler.RemoveAll(it => { return it != null ? it.delete : false; });
                foreach (var handler in listHandler)
                {
                    // handler here is the ObjChangeApp loop variable, which shadows the class
                    // field.
                    handler.handler.TryGetTarget(out IChangeApp outValue);
                    if (outValue != null)
                    {
                        listener.Add(outValue);
                    }
                }
            }

            foreach (var item in listener)
            {
                switch (type)
                {
                    case ChangeType.Add:
                    case ChangeType.Insert:
                        item.OnAddApp(id);
                        break;
                    case ChangeType.Move:
                        item.OnMoveApp(id);
                        break;
                    case ChangeType.Remove:
                        item.OnRemoveApp(id);
                        break;
                }
            }
            lock (listHandlerLock)
            {
                listHandler.RemoveAll(it => { return it != null ? it.delete : false; });
            }
        }
        public string MakeComponentInfo(int depth, Component cs)
        {
            string str = "";
            str += cs.DebugInfo(depth);
            return str;
        }
        /// <summary>
        /// Builds a text dump of each system-layer child and then each app-layer child. Each entry
        /// is the child's ID followed by its DebugInfo at depth 1.
        /// </summary>
        public string DebugInfo(ref global::System.IO.StreamWriter writer)
        {
            string str = "";
            str += "# BEGIN----------\n";
            str += "# SystemLayer\n";
            foreach (Component node in handler?.GetAppListComponent(AppListManager.Type.System)?.ChildAll())
            {
                str += node.ID + "\n";
                str += MakeComponentInfo(1, node);
            }
            str += "# AppLayer\n";
            foreach (Component node in handler?.GetAppListComponent(AppListManager.Type.App)?.ChildAll())
            {
                str += node.ID + "\n";
                str += MakeComponentInfo(1, node);
            }
            str += "# END  ----------\n";
            return str;
        }
    }
}
