/*
 * Holds the app list manager's core state and public API. That state is the first-screen root with
 * its cached system and app layers, the initial focus ID, and a list of weakly referenced change
 * listeners. Subclasses supply the add, insert, remove, move and reset operations. This part
 * handles component lookup, refreshing, and listener notification. It also builds a preloading
 * description of the launcher list, stores it in configuration, and backs the web apps up to the
 * cloud app list. A TriggerSmartHubReset value of 1, or a disclaimer that is no longer agreed,
 * calls the subclass's LauncherReset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.TV.Service.CoBA.Core
{
    internal abstract partial class AppListManagerSTBase : FSLogger.IExceptionLog, IChangeValue, IDisclaimerChangedListener
    {
        /// <summary>
        /// Root of the component tree. The two layer fields below are children of it, cached again
        /// by LoadApp.
        /// </summary>
        internal Component componentFirstScreen = null;
        internal ComponentSystemLayerBase componentSystemLayer = null;
        internal ComponentAppLayerBase componentAppLayer = null;
        /// <summary>
        /// Read by DetermineFocus during LoadApp. It is not cleared after use.
        /// </summary>
        internal string initialFocusID = null;
        /// <summary>
        /// Guards listHandler, which is changed by AddAppChangeListener and purged in
        /// InvokeListener.
        /// </summary>
        internal object listHandlerLock = new object();
        internal List<ObjChangeApp> listHandler = new List<ObjChangeApp>();

        /// <summary>
        /// Registration with Disclaimer and Vdb runs on a parallel task, so it may finish after the
        /// constructor returns. The finalizer undoes all three registrations.
        /// </summary>
        public AppListManagerSTBase()
        {
            using (CheckTime time = new CheckTime("AppListManagerST:Constructor"))
            {
                time.Check();
                FSLogger.RegisterException(this);
                FSParallelThread.Task((object o) =>
                {
                    Singleton<Disclaimer>.GetInstance().RegisterEventHandler(this);
                    Singleton<Vdb>.GetInstance().RegisterListener(Vdb.IntegerKey.TriggerSmartHubReset, this);
                    return null;
                });
            }
        }

        ~AppListManagerSTBase()
        {
            FSLogger.UnregisterException(this);
            Singleton<Disclaimer>.GetInstance().UnregisterEventHandler(this);
            Singleton<Vdb>.GetInstance().UnregisterListener(Vdb.IntegerKey.TriggerSmartHubReset, this);
        }

        public void SetInitialFocusID(string CompID)
        {
            initialFocusID = CompID;
        }

        public abstract bool AddComponent(string id, bool move = true, object userdata = null);
        public abstract Component InsertComponent(string previous, string id, bool move = true, object userdata = null);
        public abstract void RemoveComponent(string id);
        public abstract void RenameComponent(string oldname, string newname);
        public abstract void MoveComponent(int from, int to);
        public abstract bool CheckComponent(string id);
        public abstract List<string> Components();
        public abstract int VisibleChildCount(AppListManager.Type type);

        /// <summary>
        /// Clears the caller's list first, so it holds only this search's results. With no root it
        /// returns false and leaves the list empty. The focus code passes max 1 to stop at the
        /// first match.
        /// </summary>
        public bool GetComponents(string id, ref List<Component> list, int max = 9999, int depth = 9999)
        {
            using (new CheckTime("GetComponents:" + id))
            {
                list.Clear();
                if (componentFirstScreen == null)
                    return false;
                var ret = componentFirstScreen.GetComponents(id, list, max, depth);
                FSLogger.Debug("Count: " + list.Count);
                return ret;
            }
        }

        /// <summary>
        /// Assumes the root is set. The root and each direct layer are updated synchronously, while
        /// every component one level below the layers is updated later through a posted CbUpdate
        /// event each.
        /// </summary>
        public void UpdateAll()
        {
            using (new CheckTime("UpdateAll"))
            {
                componentFirstScreen.UpdateElements();
                componentFirstScreen.UpdateItem();
                List<Component> layerList = componentFirstScreen.ChildAll();

                List<Component> childList = new List<Component>();
                foreach (var comp in layerList)
                {
                    comp.UpdateElements();
                    comp.UpdateItem();

                    List<Component> tmpList = comp.ChildAll();
                    if (tmpList != null)
                    {
                        foreach (var item in tmpList)
                        {
                            childList.Add(item);
                        }
                    }
                }
                foreach (var comp in childList)
                {
                    FSEventManager.Send(CbUpdate, new FSEventManager.Object(comp), FSEventManager.Priority.Normal);
                }
            }
        }

        public void Finish()
        {
            FSLogger.Debug("Finish");
            FSLogger.Debug("Finish");
        }

        /// <summary>
        /// Only a weak reference is kept, so registering does not keep the listener alive. The
        /// returned handle is what RemoveAppChangeListener expects.
        /// </summary>
        public ObjChangeApp AddAppChangeListener(IChangeApp listener)
        {
            FSLogger.Debug("AddAppChangeListener");

            ObjChangeApp change = new ObjChangeApp(new WeakReference<IChangeApp>(listener));

            lock (listHandlerLock)
            {
                listHandler.Add(change);
            }

            return change;
        }

        /// <summary>
        /// Only marks the handle. It is taken out of the list at the next InvokeListener purge.
        /// </summary>
        public void RemoveAppChangeListener(ObjChangeApp obj)
        {
            FSLogger.Debug("RemoveAppChangeList");
            obj.delete = true;
        }

        public void AddResetListener(IReset listener)
        {
            HandlerManager.GetInstance().AddResetListener(listener);
        }

        public void RemoveResetListener(IReset listener)
        {
            HandlerManager.GetInstance().RemoveResetListener(listener);
        }

        /// <summary>
        /// Ignores event data that is not a Component.
        /// </summary>
        private static void CbUpdate(FSEventManager.Object obj)
        {
            using (new CheckTime("CbUpdate"))
            {
                if (obj.userdata is Component comp)
                {
                    FSLogger.Debug("ID:" + comp.ID);
                    comp.UpdateAll();
                }
            }
        }

        public void Preloading(string id)
        {
            Singleton<ComponentThreadPool>.GetInstance().PriorityUp(id);
        }

        public void UpdateEdenList()
        {
            using (new CheckTime("UpdateEdenList"))
            {
                NotifyComponent();
            }
        }

        public void OnChangeValue(string key, object value)
        {
        }

        public void OnChangeValue(Vdb.StringKey key, string value)
        {
        }

        /// <summary>
        /// Only TriggerSmartHubReset is handled. Other integer keys are ignored.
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

        private void OnTriggerSmartHubReset(Vdb.IntegerKey key, int value)
        {
            if (value == 1)
            {
                using (new CheckTime(string.Format("OnTriggerSmartHubReset value: {0}", value)))
                {
                    LauncherReset();
                }
            }
        }

        /// <summary>
        /// Any disclaimer change that leaves the default agreement off resets the launcher. Changes
        /// that leave it on do nothing.
        /// </summary>
        public void OnDisclaimerChanged(object arg)
        {
            var agree = Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
            using (new CheckTime(string.Format("DefaultDisclaimerAgree: {0}", agree)))
            {
                if (!agree)
                {
                    LauncherReset();
                }
            }
        }

        /// <summary>
        /// Takes a snapshot of live targets under the lock and calls the handlers after releasing
        /// it, so a slow handler does not block other threads registering listeners. Add and Insert
        /// both map to OnAddApp. Handlers whose target was collected are skipped but stay in the
        /// list. The second purge drops handles flagged while the callbacks ran.
        /// </summary>
        internal void InvokeListener(ChangeType type, string id)
        {
            List<IChangeApp> handlerList = new List<IChangeApp>();
            lock (listHandlerLock)
            {
                // Remove the Listener.
                listHandler.RemoveAll(it => it?.delete == true);
                foreach (var it in listHandler)
                {
                    it.handler.TryGetTarget(out var target);
                    if (target != null)
                    {
                        handlerList.Add(target);
                    }
                }
            }

            foreach (var h in handlerList)
            {
                switch (type)
                {
                    case ChangeType.Add:
                    case ChangeType.Insert:
                        h.OnAddApp(id);
                        break;
                    case ChangeType.Move:
                        h.OnMoveApp(id);
                        break;
                    case ChangeType.Remove:
                        h.OnRemoveApp(id);
                        break;
                    default:
                        break;
                }
            }
            lock (listHandlerLock)
            {
                listHandler.RemoveAll(it => it?.delete == true);
            }
            return;
        }

        internal abstract void LauncherReset();
        internal abstract void SetRootComponent(Component comp);

        /// <summary>
        /// Runs only on the Eden profile. It starts the preview string with a fixed store entry and
        /// the PreloadingCount, MAX and BEGIN fields, adds "|id;true" or "|id;false" for each list
        /// item, and closes with "|END;total". On platform version 5.0 or later the string is
        /// replaced by an equivalent JSON document. Any exception is logged and swallowed.
        /// </summary>
        internal void NotifyComponent()
        {
            try
            {
                // Below codes should be execute dedicated for eden platform.
                if (!Tizen.TV.Service.CoBA.Common.FSSystemProperty.IsEdenProfile)
                {
                    FSLogger.Debug("It is not Eden profile, ignore it");
                    return;
                }

                using (var NotifyComponentTime = new CheckTime("NotifyComponent"))
                {

                    // Take preloading info from the configuration
                    bool jsonEnable = Common.FSSystemProperty.TizenVersion >= 5.0;
                    string previewValue = "com.quavilor.tv.store;true";
                    int preloadingCount = 0;
                    JArray jArray = null;

                    // This budget limits how many "Selected" web apps are marked for preloading.
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.e_coba_preloading_count, out preloadingCount);

                    FSLogger.Debug("PreloadingCount: " + preloadingCount);
                    previewValue += string.Format("|PreloadingCount;{0}|MAX;{1}|BEGIN;",
                        preloadingCount, AppListManager.MAX_TILE);

                    if (jsonEnable)
                    {
                        jArray = new JArray();
                    }
                    int totalCnt = 0;

                    List<Component> comps = new List<Component>();
                    List<string> list = Components();
                    PreviewManager previewManager = new PreviewManager();

                    if (list != null)
                    {
                        foreach (string item in list)
                        {
                            string classID;
                            string instanceID;

                            Component.SeperateComponentID(item, out classID, out instanceID);
                            NotifyComponentTime.Check();

                            comps.Clear();

                            string contentID = instanceID;
                            FSLogger.Debug("  launcher/list : " + item + ", instanceID:" + instanceID);

                            bool isPreloading = false;
                            // Only d/webapp entries with an instance ID consult WantToPreload and
                            // use the instance ID as the content ID. Every other entry is listed
                            // by its full component ID as not preloaded.
                            if (!string.IsNullOrEmpty(contentID) && classID == "d/webapp")
                            {
                                LauncherCommon.Preloading ret = LauncherCommon.WantToPreload(contentID);
                                switch (ret)
                                {
                                    case LauncherCommon.Preloading.Always:
                                        previewValue = previewValue + "|" + contentID + ";true";
                                        isPreloading = true;
                                        break;
                                    case LauncherCommon.Preloading.Selected:
                                        // The budget is used up in list order. With a count of 1
                                        // and two Selected web apps, the first gets true, the
                                        // count drops to 0, and the second gets false.
                                        if (preloadingCount > 0)
                                        {
                                            previewValue = previewValue + "|" + contentID + ";true";
                                            preloadingCount--;
                                            isPreloading = true;
                                        }
                                        else
                                        {
                                            previewValue = previewValue + "|" + contentID + ";false";
                                        }
                                        break;
                                    case LauncherCommon.Preloading.No:
                                    default:
                                        previewValue = previewValue + "|" + contentID + ";false";
                                        break;
                                }
                                FSLogger.Debug(string.Format("   {0} -> {1}", instanceID, ret));
                            }
                            else
                            {
                                previewValue = previewValue + "|" + item + ";false";
                                contentID = item;
                            }
                            FSLogger.Debug("   Result:" + previewValue);

                            String tmp = "";

                            previewManager.Get(contentID, "contentId", ref tmp);


                            // The count leaves out entries whose preview contentId equals this
                            // specific value, and any s/livetv entry. Those entries are still
                            // listed.
                            if (!string.Equals(tmp, "QUAVILOR_SERVICE1") && !item.Contains("s/livetv"))
                            {
                                totalCnt++;
                            }

                            if (jsonEnable)
                            {
                                try
                                {
                                    jArray.Add(new JObject {
                                    { "id", contentID},
                                    {"preloading", isPreloading},
                                    {"component_id", item}
                                });
                                }
                                catch (Exception e)
                                {
                                    // A failure adding one JSON item is logged and the loop goes
                                    // on with the next item.
                                    FSLogger.Error(string.Format("Exception: {0}", e));
                                }
                            }
                        }
                    }
                    previewValue += string.Format("|END;{0}", totalCnt);

                    // The JSON document replaces the string form completely. If building it fails,
                    // the configuration receives the exception message instead.
                    if (jsonEnable)
                    {
                        JObject jsonObject = new JObject();
                        try
                        {
                            jsonObject.Add("version", "1.0.0");

                            JArray systemLayer = new JArray();
                            JObject obj = new JObject {
                                {"id", "com.quavilor.tv.store" },
                                {"preloading", true },
                                {"component_id", "s/apps"}
                            };
                            systemLayer.Add(obj);
                            jsonObject.Add("system_layer", new JObject { { "list", systemLayer } });

                            jsonObject.Add("app_layer",
                                new JObject { {"max_tile", AppListManager.MAX_TILE},
                                              { "list", jArray },
                                {"count", totalCnt} });
                            FSLogger.Debug("JSON => [" + jsonObject + "]");
                            previewValue = JsonConvert.SerializeObject(jsonObject);

                        }
                        catch (Exception e)
                        {
                            FSLogger.Error(string.Format("Exception: {0}", e));
                            previewValue = e.Message;
                        }
                    }

                    // Update data to core engine.
                    FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.e_app_preloading_count, previewValue);

                    // Update cloud app_list to Launcher's webapp list
                    FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.e_app_cloud_list, out string cloudAppList);
                    // Cloud entries of type "webapp" are added to the list after the configuration
                    // value is written, so they only reach CloudBackup. Malformed cloud JSON
                    // throws into the outer catch, which skips CloudBackup.
                    if (!string.IsNullOrEmpty(cloudAppList))
                    {
                        JObject cloudAppObject = JObject.Parse(cloudAppList);
                        if (cloudAppObject["app_layer"] != null &&
                            cloudAppObject["app_layer"]["list"] != null)
                        {
                            // The list token is turned back into text and parsed again as its own
                            // JArray.
                            JArray apps = JArray.Parse(cloudAppObject["app_layer"]["list"].ToString());
                            foreach (JToken cloudApp in apps)
                            {
                                if (cloudApp["id"] != null && cloudApp["type"] != null)
                                {
                                    FSLogger.Debug($"{cloudApp["id"]}, {cloudApp["type"]}");
                                    if (string.Equals(cloudApp["type"].ToString(), "webapp"))
                                    {
                                        string target = Component.ComponentID("d/webapp", cloudApp["id"].ToString());
                                        list?.Add(target);
                                        FSLogger.Error(target);
                                    }
                                }
                            }
                        }
                    }

                    CloudBackup(list);
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// On a parallel task it resets the cloud app list, adds the instance ID of each d/webapp
        /// or CompWebAppRow entry, and then backs the list up.
        /// </summary>
        private void CloudBackup(List<string> appList)
        {
            FSParallelThread.Task((object o) =>
            {
                //init
                Singleton<CloudAppList>.GetInstance().Init();
                //Add app_list
                if (appList != null)
                {
                    foreach (string item in appList)
                    {
                        string classID;
                        string instanceID;

                        Component.SeperateComponentID(item, out classID, out instanceID);

                        if (classID == "d/webapp" || classID == CompWebAppRow.CLASS_ID)
                        {
                            Singleton<CloudAppList>.GetInstance().AddApp(instanceID);
                        }
                    }
                }
                //backup
                Singleton<CloudAppList>.GetInstance().Backup();
                return null;
            });
        }

        public string MakeComponentInfo(int depth, Component cs)
        {
            string retStr = "";

            retStr += cs.DebugInfo(depth);

            return retStr;
        }

        /// <summary>
        /// Requires both layers to be set. For each direct child it writes the ID followed by the
        /// child's depth-1 debug info. The writer argument is not used.
        /// </summary>
        public string DebugInfo(ref StreamWriter writer)
        {
            string retStr = "";

            retStr += "# BEGIN----------\n";
            retStr += "# SystemLayer\n";

            List<Component> systemLayerChild = componentSystemLayer.ChildAll();

            foreach (Component comp in systemLayerChild)
            {
                retStr += comp.ID + "\n";
                retStr += MakeComponentInfo(1, comp);
            }

            retStr += "# AppLayer\n";

            List<Component> appLyaerChild = componentAppLayer.ChildAll();

            foreach (Component comp in appLyaerChild)
            {
                retStr += comp.ID + "\n";
                retStr += MakeComponentInfo(1, comp);
            }

            retStr += "# END  ----------\n";

            return retStr;
        }

        /// <summary>
        /// Handle returned to listeners. The delete flag marks it for removal at the next
        /// InvokeListener purge.
        /// </summary>
        public class ObjChangeApp
        {
            public WeakReference<IChangeApp> handler;
            public bool delete = false;

            public ObjChangeApp(WeakReference<IChangeApp> handler)
            {
                this.handler = handler;
            }
        }
    }
}
