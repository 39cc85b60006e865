/*
 * Picks which component gets input focus when the launcher is shown. SetFocusOnShow tries a fixed
 * chain of strategies and stops at the first one that returns true: an explicit request in the
 * app-control data, a remembered last focus, the source layer when opened by source key, the
 * multiview box, voice-command settings, a component ID set by a voice client, the
 * highest-priority launcher component, and the source layer with no entry-point check.
 * SetDefaultFocus is the last resort. Most strategies read the shared componentSystemLayer and
 * give up while it is null. Most of them focus through SetFocus, which runs the component on the
 * thread pool before handing its node to the BPI layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;

namespace Tizen.TV.Service.CoBA.Core
{
    internal partial class AppListManagerSTBase
    {
        /// <summary>
        /// Key in the app-control JSON whose value is the ID of the component to focus.
        /// </summary>
        private static readonly string COBA_REQUEST_FOCUS_ON = "__COBA_REQUEST_FOCUS_ON__";

        /// <summary>
        /// Order is precedence. For example, when the app-control data names a component and a
        /// last-focused component also wants to keep focus, the app-control request wins because it
        /// is tried first.
        /// </summary>
        public void SetFocusOnShow()
        {
            using (new CheckTime("SetFocusOnShow"))
            {
                if (SetFocusOnComponentViaAppControlData())
                {
                    return;
                }

                if (SetFocusOnLastFocus())
                {
                    return;
                }

                // The search for the next focusable object puts current file source at the top of the condition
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

                // If the application is run regardless of user focus like in the ticker, there may be cases where you do not find an object to focus on.
                // When you can not find an object to focus on, set the focus on Source Layer as a safety measure.
                if (SetFocusOnCurrentSource(false))
                {
                    return;
                }

                // Reached only after all eight attempts above returned false.
                FSLogger.Error("Set Focus Componet does not exist");
                SetDefaultFocus();
            }
        }
        
        /// <summary>
        /// Walks down the system layer: its first child, then that child's layers, then the first
        /// child of the first layer. It stops without focusing at any level that is empty. Each
        /// parent is run on the thread pool before its children are read, as SetFocusOnMultiview
        /// also does.
        /// </summary>
        private void SetDefaultFocus()
        {
            FSLogger.Debug("SetDefaultFocus");

            if (componentSystemLayer == null)
            {
                FSLogger.Debug("SystemLayer is not created yet");
                return;
            }

            List<Component> systemLayerChild = componentSystemLayer.ChildAll();
            if (systemLayerChild == null || systemLayerChild.Count <= 0)
            {
                FSLogger.Debug("systemLayerChild does not exist");
                return;
            }

            Component focusComponent = systemLayerChild[0];
            if (focusComponent == null)
            {
                FSLogger.Debug("focusComponent is null");
                return;
            }

            // The component is run before ChildAll is read on it.
            Singleton<ComponentThreadPool>.GetInstance().RunComponent(focusComponent);

            List<Component> layerList = focusComponent?.ChildAll();
            if (layerList == null || layerList.Count <= 0)
            {
                FSLogger.Debug("layerList does not exist");
                return;
            }

            // Every layer is run, although only the first one is searched for a focus target.
            foreach (var item in layerList)
            {
                Singleton<ComponentThreadPool>.GetInstance().RunComponent(item);
            }

            Component layer = layerList[0];
            List<Component> previewComponentList = layer.ChildAll();
            if (previewComponentList == null || previewComponentList.Count <= 0)
            {
                FSLogger.Debug("previewComponentList does not exist");
                return;
            }

            SetFocus(previewComponentList[0]);
            FSLogger.Debug("SetFocusOnCurrentSource !!!");
        }

        /// <summary>
        /// Needs both a caller app ID and app-control JSON that deserializes to a string map. It
        /// checks two keys in turn and returns false when neither leads to a component.
        /// </summary>
        private bool SetFocusOnComponentViaAppControlData()
        {
            String callerAppID = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);
            
            if (string.IsNullOrEmpty(callerAppID))
            {
                FSLogger.Debug("No callerAppID");
                return false;
            }

            String controlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppControlData);
            if (string.IsNullOrEmpty(controlData))
            {
                return false;
            }

            var dataDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(controlData);
            if (dataDic == null)
            {
                return false;
            }

            List<Component> setFocusForAppControlList = new List<Component>();
            string appControlFocusComponentID;
            // The ID is searched with max 1 across full depth. The single match gets focus through
            // Component.SetFocus directly, not through this class's SetFocus helper.
            if (dataDic.TryGetValue(COBA_REQUEST_FOCUS_ON, out appControlFocusComponentID))
            {
                GetComponents(appControlFocusComponentID, ref setFocusForAppControlList, /*max=*/1, /*depth=*/9999);

                if (setFocusForAppControlList.Count != 0)
                {
                    FSLogger.Error($"Caller:[{callerAppID}] Target:[{appControlFocusComponentID}]");
                    setFocusForAppControlList[0].SetFocus();

                    return true;
                }
            }

            string setFocusForAppControlGroupTag;
            // Reached when the focus-on key is absent or matches nothing. The group tag is turned
            // into a component ID through PreviewManager's "ComponentID" field, and focus goes to
            // that component's first child's first child.
            if (dataDic.TryGetValue("__COBA_REQUEST_FOCUS_GROUPTAG__", out setFocusForAppControlGroupTag))
            {
                var setFocusForAppControlPreviewManager = new PreviewManager();

                string setFocusForAppControlComponentID = "";
                setFocusForAppControlPreviewManager.Get(setFocusForAppControlGroupTag, "ComponentID", ref setFocusForAppControlComponentID);

                setFocusForAppControlList = new List<Component>();
                GetComponents(setFocusForAppControlComponentID, ref setFocusForAppControlList);

                if (setFocusForAppControlList.Count != 0)
                {
                    var component = setFocusForAppControlList[0];
                    List<Component> child = component.ChildAll();
                    if (child?.Count > 0)
                    {
                        List<Component> grandChild = child[0].ChildAll();
                        if (grandChild?.Count > 0)
                        {
                            grandChild[0].SetFocus();

                            return true;
                        }
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// Uses the observer's last-focused component only when that component itself asks to keep
        /// focus. Otherwise the chain continues.
        /// </summary>
        private bool SetFocusOnLastFocus()
        {
            Component lastFocusedComponent = Singleton<ComponentObserver>.GetInstance().LastFocusedComponent();

            FSLogger.Debug("LastFocusedComponent ID: " + lastFocusedComponent?.ID);
            
            // In case of returning from Watch-Tv screen, the last focus position should be maintained.
            if (lastFocusedComponent != null && lastFocusedComponent.WantToMaintainLastFocus())
            {
                FSLogger.Debug("SetFocusOnLastFocus !!!");
                this.SetFocus(lastFocusedComponent);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies only when entry_point is "multiview_key" and a visible d/multiscreen child
        /// exists. Once past those checks it always returns true.
        /// </summary>
        private bool SetFocusOnMultiview()
        {
            String controlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppControlData);
            FSLogger.Debug("AppControlData: " + controlData);

            if (controlData == null || controlData == "")
            {
                return false;
            }
            var dataDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(controlData);
            if (dataDic == null)
            {
                return false;
            }
            if (!dataDic.ContainsKey("entry_point") || dataDic["entry_point"] != "multiview_key")
            {
                return false;
            }

            // In case of Multiview, Source is currently selecting is big box.
            if (componentSystemLayer == null)
            {
                FSLogger.Debug("SystemLayer is not created yet");
                return false;
            }

            Component multiview = componentSystemLayer.Child("d/multiscreen");
            if (multiview == null || multiview.Visible != true)
            {
                FSLogger.Debug("d/multiscreen does not exist");
                return false;
            }

            // Conversion to thread is necessary to access child object of multiview object.
            Singleton<ComponentThreadPool>.GetInstance().RunComponent(multiview);

            // Fallback target: if no child wants focus, the multiview container itself is focused.
            Component component = multiview;
            bool found = false;
            foreach (Component layer in multiview?.ChildAll())
            {
                foreach (Component item in layer?.ChildAll())
                {
                    // Only whether WantToFocus returns true is used here. The priority it writes
                    // is ignored, so the first visible willing item in layer order wins.
                    int priority = 0;
                    if (item != null && item.Visible && item.WantToFocus(ref priority))
                    {
                        component = item;
                        
                        FSLogger.Debug($"found item - {component.ClassID}");

                        found = true;
                        break;
                    }
                }

                // Ends the outer loop too, so later layers are not searched.
                if (found) break;
            }

            this.SetFocus(component);
            FSLogger.Debug($"{component.ClassID} - SetFocusOnMultiview !!!");

            return true;
        }

        /// <summary>
        /// With checkEntryPoint true, it applies only for entry_point "source_key" or
        /// "no_sign_popup". With false, it skips that check, which is how it works as the late
        /// safety net. It focuses the first willing child of the first "s/source.layer" under
        /// "s/source", or else "s/source" itself.
        /// </summary>
        private bool SetFocusOnCurrentSource(bool checkEntryPoint)
        {
            FSLogger.Debug("checkEntryPoint: " + checkEntryPoint);
            if (checkEntryPoint)
            {
                String controlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppControlData);
                FSLogger.Debug("AppControlData: " + controlData);

                if (controlData == null || controlData == "")
                {
                    return false;
                }
                var dataDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(controlData);
                if (dataDic == null)
                {
                    return false;
                }
                if (!dataDic.ContainsKey("entry_point") ||
                   (dataDic["entry_point"] != "source_key" && dataDic["entry_point"] != "no_sign_popup"))
                {
                    return false;
                }
            }

            if (componentSystemLayer == null)
            {
                FSLogger.Debug("SystemLayer is not created yet");
                return false;
            }

            Component sourceLayer = componentSystemLayer.Child("s/source");
            if (sourceLayer == null)
            {
                FSLogger.Debug("s/source does not exist");
                return false;
            }

            Singleton<ComponentThreadPool>.GetInstance().RunComponent(sourceLayer);

            // FirstOrDefault yields null when "s/source" has no "s/source.layer" child, which
            // makes ret null and the method return false.
            List<Component> ret = sourceLayer?.ChildAll().Where(item => item.ClassID == "s/source.layer")?.FirstOrDefault()?.ChildAll();
            if (ret == null)
            {
                return false;
            }

            // Fallback: the source layer itself takes focus when no child wants it.
            Component component = sourceLayer;
            foreach (Component item in ret)
            {
                FSLogger.Debug("item ID: " + item);
                int priority = 0;
                if (item.WantToFocus(ref priority))
                {
                    component = item;
                    break;
                }
            }

            SetFocus(component);

            FSLogger.Debug("SetFocusOnCurrentSource !!!");
            return true;
        }

        /// <summary>
        /// Requires the exact voice-app caller ID and entry_point "settings". It focuses the first
        /// child of "s/setting.layer" under "s/setting".
        /// </summary>
        private bool SetFocusOnVoiceCommand()
        {
            String callerAppID = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);
            
            FSLogger.Debug("CallerAppId: " + callerAppID);
            if (callerAppID != "org.tizen.voice-app")
            {
                return false;
            }
            
            String controlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppControlData);

            FSLogger.Debug("AppControlData: " + controlData);
            if (controlData == null || controlData == "")
            {
                return false;
            }
            var dataDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(controlData);
            if (dataDic == null)
            {
                return false;
            }

            if (!dataDic.ContainsKey("entry_point") || dataDic["entry_point"] != "settings")
            {
                return false;
            }

            // The system layer may not be created yet; it is checked for null here.
            if (componentSystemLayer == null)
            {
                FSLogger.Debug("SystemLayer is not created yet");
                return false;
            }
            Component settingLayer = componentSystemLayer.Child("s/setting");
            if (settingLayer == null)
            {
                FSLogger.Debug("s/setting does not exist");
                return false;
            }

            List<Component> temp = settingLayer?.Child("s/setting.layer")?.ChildAll();
            if (temp == null || temp.Count == 0)
            {
                return false;
            }
            // The setting layer list is not empty here.
            var component = temp[0];

            SetFocus(component);

            FSLogger.Debug("SetFocusOnVoiceCommand !!!");
            return true;
        }

        /// <summary>
        /// Accepts two specific caller IDs. The component ID to focus comes from a separate Vdb key
        /// and is looked up only as a direct child of the system layer.
        /// </summary>
        private bool SetFocusOnBixby()
        {
            String callerAppID = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);

            FSLogger.Debug("CallerAppId: " + callerAppID);
            if (callerAppID != "org.tizen.voice-client" && callerAppID != "org.example.bixby_client_emulator")
            {
                return false;
            }
            
            // This value is one-shot: it is cleared below only after a successful focus. If the
            // lookup fails, the value stays and is tried again on the next show.
            String controlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.BixbySetFocusCompID);
            FSLogger.Debug("SetFocusCompID: " + controlData);

            if (controlData == null || controlData == "")
            {
                return false;
            }

            // Bixby setting required component id for focus
            if (componentSystemLayer == null)
            {
                FSLogger.Debug("SystemLayer is not created yet");
                return false;
            }
            Component observer_settings = componentSystemLayer.Child(controlData);
            if (observer_settings == null)
            {
                FSLogger.Debug(controlData + " does not exist");
                return false;
            }
            SetFocus(observer_settings);

            // Initialize setting value
            Singleton<Vdb>.GetInstance().Set(Vdb.StringKey.BixbySetFocusCompID, "");

            FSLogger.Debug("SetFocusOnBixby !!!");
            return true;
        }

        /// <summary>
        /// Both layers must exist, because FocusComponent(null) scans the children of each.
        /// </summary>
        private bool SetFocusOnLauncher()
        {
            if(componentSystemLayer == null || componentAppLayer == null)
            {
                FSLogger.Error("componentSystemLayer and compoenntAppLayer are null");
                return false;
            }

            bool retValue = false;
            using (new CheckTime("SetFocusOnLauncher"))
            {
                Component component = FocusComponent(null);
                if (component != null)
                {
                    SetFocus(component);
                    FSLogger.Debug("SetFocusOnLauncher !!!");
                    retValue = true;
                }
            }

            return retValue;
        }
        /// <summary>
        /// The component must be non-null, because its Node is read unconditionally. Running it
        /// first lets its node and children be used before the node is passed to BPI.
        /// </summary>
        private void SetFocus(Component component)
        {
            Singleton<ComponentThreadPool>.GetInstance().RunComponent(component);

            FSLogger.Debug("SetFocus : " + component.Node?.ToString() + ", ID:" + component.ID);
            BPIFactory.GetInstance().SetFocus(component.Node);
        }

        /// <summary>
        /// Holds the result of one WantToFocus call made in the constructor. ret is true when the
        /// component wants focus, and priority keeps the value written through ref. A null
        /// component leaves ret false and priority 0.
        /// </summary>
        private class CheckPriority
        {
            public Component component = null;
            public int priority = 0;
            public bool ret = false;

            private void m_CheckFocus()
            {
                FSLogger.Debug(" COMP:" + component.ID);
                if (component.WantToFocus(ref priority))
                {
                    ret = true;
                    FSLogger.Debug(string.Format("Priority:{0} <- {1} ", priority, component.ID));
                }
            }

            public CheckPriority(Component comp)
            {
                component = comp;
                if (comp == null)
                {
                    return;
                }
                FSLogger.Debug("Before Wait : " + component.ID);
                m_CheckFocus();
            }
        }

        /// <summary>
        /// With a null list, it scans the system layer's children and then the app layer's
        /// children. It returns the willing candidate with the strictly greatest priority, or null.
        /// Because min starts at 0, a willing item with priority 0 or less is never chosen, and
        /// ties keep the earlier item, so the system layer wins over the app layer. For example,
        /// priorities 3 (system), 5 (app A) and 5 (app B) select app A.
        /// </summary>
        private Component FocusComponent(List<Component> list)
        {
            int min = 0;
            Component focusCandidate = null;
            List<CheckPriority> childSearch = new List<CheckPriority>();

            if (list != null)
            {
                foreach (Component comp in list)
                {
                    childSearch.Add(new CheckPriority(comp));
                }
            }
            else
            {
                foreach (Component comp in this.componentSystemLayer.ChildAll())
                {
                    childSearch.Add(new CheckPriority(comp));
                }

                foreach (Component comp in this.componentAppLayer.ChildAll())
                {
                    childSearch.Add(new CheckPriority(comp));
                }
            }
            
            foreach (CheckPriority item in childSearch)
            {
                if (item.ret)
                {
                    FSLogger.Debug(string.Format("  min:{0}, item.priority:{1}, ID:{2}", min, item.priority,item.component.ID));
                    // Strict comparison, so a later item with an equal priority does not replace
                    // the current candidate.
                    if (min < item.priority)
                    {
                        focusCandidate = item.component;
                        min = item.priority;
                    }
                }
            }

            return focusCandidate;
        }
    }
}
