/*
 * Chooses which component gets focus when the app list is shown. SetFocusOnShow tries a fixed
 * chain of strategies, and each one returns true once it has focused something, so the first match
 * wins and the rest are skipped. SetDefaultFocus runs only when every strategy declines. Most
 * strategies read the caller app ID and the JSON app-control data from the Vdb singleton, then
 * look up children of the system layer through handler. The SetFocus helper passes a component to
 * the ComponentThreadPool before its node is focused through BPIFactory.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal partial class AppListManagerST
    {
        /// <summary>
        /// The order decides which strategy wins. The source check with its entry-point test runs
        /// early, so a source_key or no_sign_popup launch beats the voice, assistant and launcher
        /// strategies. The later call without that test is a fallback that succeeds whenever
        /// s/source and its s/source.layer child exist. Example: with no app-control data, no kept
        /// last focus and no launcher component willing to take focus, that late call still focuses
        /// a willing s/source.layer item, or s/source itself.
        /// </summary>
        public void SetFocusOnShow()
        {
            using (CheckTime ct = new CheckTime("SetFocusOnShow"))
            {
                if (SetFocusOnComponentViaAppControlData())
                {
                    return;
                }
                if (SetFocusOnLastFocus())
                {
                    return;
                }
                if (SetFocusOnCurrentSource(true))
                {
                    return;
                }
                if (SetFocusOnMultiview())
                {
                    return;
                }
                if (SetFocusOnVoiceCommand())
                {
                    return;
                }
                if (SetFocusOnBixby())
                {
                    return;
                }
                if (SetFocusOnLauncher())
                {
                    return;
                }

                if (SetFocusOnCurrentSource(false))
                {
                    return;
                }
                // Reached only when every strategy above returned false, for instance when the
                // system layer or s/source is missing.
                FSLogger.ErrorC("Set Focus Componet does not exist");
                SetDefaultFocus();
            }
        }
        /// <summary>
        /// Walks from the system layer to its first child, then to that child's children, and
        /// focuses the first child of the first of those. A missing or empty level at any step only
        /// logs and returns, leaving focus unchanged.
        /// </summary>
        private void SetDefaultFocus()
        {
            FSLogger.DebugC("SetDefaultFocus");
            if (handler?.GetAppListComponent(AppListManager.Type.System) == null)
            {
                FSLogger.DebugC("SystemLayer is not created yet");
                return;
            }
            var systemLayerChild = handler?.GetAppListComponent(AppListManager.Type.System)?.ChildAll();
            if (systemLayerChild == null || systemLayerChild.Count <= 0)
            {
                FSLogger.DebugC("systemLayerChild does not exist");
                return;
            }
            var focusComponent = systemLayerChild[0];
            if (focusComponent == null)
            {
                FSLogger.DebugC("focusComponent is null");
                return;
            }
            // The first system child and every one of its layers go to the thread pool, not only
            // the layer that supplies the focused preview.
            Singleton<ComponentThreadPool>.GetInstance().RunComponent(focusComponent);
            var layerList = focusComponent?.ChildAll();
            if (layerList == null || layerList.Count <= 0)
            {
                FSLogger.DebugC("layerList does not exist");
                return;
            }
            foreach (var item in layerList)
            {
                Singleton<ComponentThreadPool>.GetInstance().RunComponent(item);
            }
            var firstComponent = layerList[0];
            var previewComponentList = firstComponent.ChildAll();
            if (previewComponentList == null || previewComponentList.Count <= 0)
            {
                FSLogger.DebugC("previewComponentList does not exist");
                return;
            }
            SetFocus(previewComponentList[0]);
            FSLogger.DebugC("SetFocusOnCurrentSource !!!");
        }
        /// <summary>
        /// Honors an explicit focus request inside the app-control JSON, but only when a caller app
        /// ID is present. The JSON must be a flat string-to-string object. The focus-on key names a
        /// component ID to search for. The group-tag key is first mapped to a component ID through
        /// PreviewManager, and then the first child of that component's first child is focused. If
        /// the focus-on key finds nothing, the group tag is still tried.
        /// </summary>
        private bool SetFocusOnComponentViaAppControlData()
        {
            var callerApp = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);
            if (string.IsNullOrEmpty(callerApp))
            {
                FSLogger.DebugC("No callerAppID");
                return false;
            }
            string appControlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppControlData);
            if (string.IsNullOrEmpty(appControlData))
            {
                return false;
            }
            var bundle = JsonConvert.DeserializeObject<Dictionary<string, string>>(appControlData);
            if (bundle == null)
            {
                return false;
            }

            List<Component> components = new List<Component>();
            if (bundle.TryGetValue(COBA_REQUEST_FOCUS_ON, out string target))
            {

                GetComponents(target, ref components, 1, 9999);
                if (components.Count != 0)
                {
                    FSLogger.ErrorC("Caller:[%s1] Target:[%s2]", callerApp, target);
                    // Calls the component's own SetFocus rather than the local helper, so this
                    // path does not pass the component to the thread pool first.
                    components[0].SetFocus();
                    return true;
                }
            }
            if (bundle.TryGetValue("__COBA_REQUEST_FOCUS_GROUPTAG__", out string GroupTag))
            {
                PreviewManager pvmgr = new PreviewManager();
                string strComp = "";
                // If Get leaves strComp unchanged, the search below runs with an empty ID.
                pvmgr.Get(GroupTag, "ComponentID", ref strComp);
                components = new List<Component>();
                GetComponents(strComp, ref components, 9999,9999);
                if (components.Count != 0)
                {
                    var comp = components[0];
                    var firstLayer = comp.ChildAll();
                    if (firstLayer?.Count > 0)
                    {
                        var previewList = firstLayer[0].ChildAll();
                        if (previewList?.Count > 0)
                        {
                            previewList[0].SetFocus();
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        // If you set a focus using a previous history
        private bool SetFocusOnLastFocus()
        {
            // Reuses the last focused component from ComponentObserver only when that component
            // opts in through WantToMaintainLastFocus; otherwise the chain moves on.
            Component comp = Singleton<ComponentObserver>.GetInstance().LastFocusedComponent();
            FSLogger.DebugC("LastFocusedComponent ID: %s1", comp?.ID);
            if (comp != null && comp.WantToMaintainLastFocus() == true)
            {
                FSLogger.DebugC("SetFocusOnLastFocus !!!");
                SetFocus(comp);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies only when entry_point is multiview_key and the system layer has a visible
        /// d/multiscreen child. It runs that child, then scans the children of its children in
        /// order and focuses the first visible one whose WantToFocus returns true. If none is
        /// willing, multiscreen itself is focused, so once these preconditions pass the method
        /// returns true.
        /// </summary>
        private bool SetFocusOnMultiview()
        {
            string appControlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppControlData);
            FSLogger.DebugC("AppControlData: %s1", appControlData);
            if (appControlData == null || appControlData == "")
            {
                return false;
            }
            var json = JsonConvert.DeserializeObject<Dictionary<string, string>>(appControlData);
            if (json == null)
            {
                return false;
            }
            if (json.ContainsKey("entry_point") == false || json["entry_point"] != "multiview_key")
            {
                return false;
            }
            if (handler?.GetAppListComponent(AppListManager.Type.System) == null)
            {
                FSLogger.DebugC("SystemLayer is not created yet");
                return false;
            }
            Component multi = handler?.GetAppListComponent(AppListManager.Type.System)?.Child("d/multiscreen");
            if (multi == null || multi.Visible == false)
            {
                FSLogger.DebugC("d/multiscreen does not exist");
                return false;
            }

            Singleton<ComponentThreadPool>.GetInstance().RunComponent(multi);
            Component selCompoennt = multi;
            bool bFoundFocus = false;
            foreach (var level1 in multi?.ChildAll())
            {
                foreach (Component level2 in level1?.ChildAll())
                {
                    // The ref parameter needs priority, but its value is ignored here: the first
                    // willing item wins, not the highest.
                    int priority = 0;
                    if (level2 != null && level2.Visible == true && level2.WantToFocus(ref priority))
                    {
                        selCompoennt = level2;
                        FSLogger.DebugC("found item - %s1", selCompoennt.ClassID);
                        bFoundFocus = true;
                        break;
                    }
                }

                // Carries the inner break out to the outer loop.
                if (bFoundFocus == true)
                {
                    break;
                }
            }
            SetFocus(selCompoennt);
            FSLogger.DebugC("%s1 - SetFocusOnMultiview !!!", selCompoennt.ClassID);
            return true;
        }
        /// <summary>
        /// With checkEntryPoint true, the method applies only to launches whose entry_point is
        /// source_key or no_sign_popup; with false, that test is skipped. It then needs an s/source
        /// child of the system layer. Among the children of its s/source.layer child, the first
        /// whose WantToFocus returns true is focused, with s/source itself as the fallback.
        /// </summary>
        private bool SetFocusOnCurrentSource(bool checkEntryPoint)
        {
            FSLogger.DebugC("checkEntryPoint: %s1", checkEntryPoint ? "T":"F");
            if (checkEntryPoint == true)
            {
                string appControlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppControlData);
                FSLogger.DebugC("AppControlData: %s1", appControlData);
                if (appControlData == null || appControlData == "")
                {
                    return false;
                }
                var json = JsonConvert.DeserializeObject<Dictionary<string, string>>(appControlData);
                if (json == null)
                {
                    return false;
                }
                if (json.ContainsKey("entry_point") == false || (json["entry_point"] != "source_key" && json["entry_point"] != "no_sign_popup" ))
                {
                    return false;
                }
            }
            if (handler?.GetAppListComponent(AppListManager.Type.System) == null)
            {
                FSLogger.DebugC("SystemLayer is not created yet");
                return false;
            }
            Component source = handler?.GetAppListComponent(AppListManager.Type.System)?.Child("s/source");
            if (source == null)
            {
                FSLogger.DebugC("s/source does not exist");
                return false;
            }
            Singleton<ComponentThreadPool>.GetInstance().RunComponent(source);
            // Only the first child with class s/source.layer is used. If there is none,
            // FirstOrDefault yields null and the method returns false, even though s/source has
            // already been run.
            var topLayList = source?.ChildAll().Where(item => item.ClassID == "s/source.layer").FirstOrDefault()?.ChildAll();
            if (topLayList == null)
            {
                return false;
            }

            Component selCompoennt = source;
            foreach(var item in topLayList)
            {
                FSLogger.DebugC("item ID: %s1", item?.ID);
                int priority = 0;
                if (item.WantToFocus(ref priority))
                {
                    selCompoennt = item;
                    break;
                }
            }
            SetFocus(selCompoennt);
            FSLogger.DebugC("SetFocusOnCurrentSource !!!");
            return true;
        }
        /// <summary>
        /// Handles a settings request: the caller ID must equal the listed voice app ID exactly and
        /// entry_point must be settings. Unlike the other strategies, there is no separate
        /// system-layer check; a null handler or layer makes setting null, and the method returns
        /// false.
        /// </summary>
        private bool SetFocusOnVoiceCommand()
        {
            var callerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);
            FSLogger.DebugC("CallerAppId: %s1", callerAppId);

            if (callerAppId != "org.tizen.voice-app")
            {
                return false;
            }

            string appControlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppControlData);
            FSLogger.DebugC("AppControlData: %s1", appControlData);
            if (appControlData == null || appControlData == "")
            {
                return false;
            }
            var json = JsonConvert.DeserializeObject<Dictionary<string, string>>(appControlData);
            if (json == null)
            {
                return false;
            }
            if (json.ContainsKey("entry_point") == false || json["entry_point"] != "settings")
            {
                return false;
            }
            Component setting = handler?.GetAppListComponent(AppListManager.Type.System)?.Child("s/setting");
            if (setting == null)
            {
                FSLogger.DebugC("s/setting does not exist");
                return false;
            }
            var settingLayList = setting?.Child("s/setting.layer")?.ChildAll();
            if (settingLayList == null || settingLayList.Count <= 0)
            {
                return false;
            }
            // The first setting layer item is taken once the layer is known to be non-empty.
            var selCompoennt = settingLayList[0];

            SetFocus(selCompoennt);
            FSLogger.DebugC("SetFocusOnVoiceCommand !!!");
            return true;
        }

        /// <summary>
        /// Only the two listed caller IDs qualify. The target ID comes from the BixbySetFocusCompID
        /// Vdb key, not from app-control data.
        /// </summary>
        private bool SetFocusOnBixby()
        {
            var callerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);
            FSLogger.DebugC("CallerAppId: %s1", callerAppId);

            if (callerAppId != "org.tizen.voice-client"
                && callerAppId != "org.example.bixby_client_emulator")
            {
                return false;
            }

            var setFocusCompID = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.BixbySetFocusCompID);
            FSLogger.DebugC("SetFocusCompID: %s1", setFocusCompID);

            if (string.IsNullOrEmpty(setFocusCompID))
            {
                return false;
            }

            Component focusCompoennt = handler?.GetAppListComponent(AppListManager.Type.System)?.Child(setFocusCompID);
            if (focusCompoennt == null)
            {
                FSLogger.DebugC("%s1 does not exist", setFocusCompID);
                return false;
            }

            SetFocus(focusCompoennt);
            // The key is cleared only after a successful focus, which makes the request one-shot.
            // When the component is not found, the key stays set.
            Singleton<Vdb>.GetInstance().Set(Vdb.StringKey.BixbySetFocusCompID, "");

            FSLogger.DebugC("SetFocusOnBixby !!!");
            return true;
        }
        /// <summary>
        /// Needs both the system and app layers. FocusComponent(null) then polls every child of
        /// both and returns the one with the highest positive priority; if it returns null, this
        /// method returns false.
        /// </summary>
        private bool SetFocusOnLauncher()
        {
            if (handler?.GetAppListComponent(AppListManager.Type.System) == null
                || handler?.GetAppListComponent(AppListManager.Type.App) == null)
            {
                FSLogger.ErrorC("componentSystemLayer and compoenntAppLayer are null");
                return false;
            }
            var ret = false;
            using (CheckTime ct = new CheckTime("SetFocusOnLauncher"))
            {
                var comp = FocusComponent(null);
                if (comp != null)
                {
                    this.SetFocus(comp);
                    FSLogger.DebugC("SetFocusOnLauncher !!!");
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Runs the component in the thread pool before its node is passed to BPIFactory, so
        /// strategies that call this helper need not run the component themselves.
        /// </summary>
        private void SetFocus(Component component)
        {
            Singleton<ComponentThreadPool>.GetInstance().RunComponent(component);
            FSLogger.DebugC("SetFocus : %s1, ID:%s2", component.Node?.ToString(), component.ID);
            BPIFactory.GetInstance().SetFocus(component.Node);
        }

        /// <summary>
        /// Makes a CheckPriority for each candidate, which calls WantToFocus at once, then keeps
        /// the willing candidate with the strictly largest priority. The running maximum starts at
        /// 0, so only a priority above 0 can be chosen, and on ties the earliest candidate wins.
        /// Example: willing priorities 3, 5, 5 select the second; willing priorities 0 and -1
        /// select nothing, and null is returned. A null list means every child of the system layer,
        /// followed by every child of the app layer.
        /// </summary>
        private Component FocusComponent(List<Component> list)
        {
            int priority = 0;
            Component ret = null;

            List<CheckPriority> checkPriority = new List<CheckPriority>();
            if (list != null)
            {
                foreach (Component item in list)
                {
                    checkPriority.Add(new CheckPriority(item));
                }
            }
            else
            {

                foreach (Component item in handler?.GetAppListComponent(AppListManager.Type.System)?.ChildAll())
                {
                    checkPriority.Add(new CheckPriority(item));
                }

                foreach (Component item in handler?.GetAppListComponent(AppListManager.Type.App)?.ChildAll())
                {
                    checkPriority.Add(new CheckPriority(item));
                }
            }

            foreach (CheckPriority item in checkPriority)
            {
                if (item.ret)
                {
                    FSLogger.DebugC("  min:%d1, item.priority:%d2, ID:%s1", item.component.ID, priority, item.priority);
                    if (priority < item.priority)
                    {
                        ret = item.component;
                        priority = item.priority;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Records one component's focus vote. The constructor evaluates WantToFocus at once, and
        /// ret stays false for a null component or when WantToFocus returns false. priority holds
        /// whatever WantToFocus wrote through its ref parameter, or 0 if it wrote nothing.
        /// </summary>
        private class CheckPriority
        {
            public Component component = null;
            public int priority = 0;
            public bool ret = false;
            public CheckPriority(Component comp)
            {
                component = comp;
                if (comp == null)
                {
                    return;
                }
                FSLogger.DebugC("Before Wait : %s1", component.ID);
                m_CheckFocus();
            }

            private void m_CheckFocus()
            {
                FSLogger.DebugC(" COMP:%s1", component.ID);
                if (component.WantToFocus(ref priority))
                {
                    ret = true;
                    FSLogger.DebugC("Priority:%d1 <- %s1 ", priority, component.ID);
                }
            }
        }
    }
}
