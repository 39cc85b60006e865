/*
 * Keeps the "Media" launcher list in step with SmartHub entries flagged as SS1 apps. CheckSS1
 * starts a worker only when the wizard mode config reads "OFF"; the worker asks MakeNextHome for
 * SmartHub data, which calls back OnComplete. OnComplete picks the flagged entries and gives them
 * one contentId. It also collects launcher web-app components tagged with that contentId whose
 * appId is no longer among them. Both lists go as one event to cbCheckSS1App, which strips and
 * removes the stale components, writes preview data for each flagged app, and moves existing
 * components to their sorted index or inserts missing ones.
 */
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using static Tizen.TV.Service.CoBA.Core.MakeYourSmarthub;

namespace Tizen.TV.Service.CoBA2.Core
{
    public class SS1Manager : Tizen.TV.Service.CoBA.Common.Singleton<SS1Manager>
    {
        /// <summary>
        /// Launcher list key used by every LauncherListManager call here, both when reading the
        /// current list and when moving, inserting or removing components.
        /// </summary>
        internal static string launcherType = "Media";

        /// <summary>
        /// Passes itself as the listener in Start, so the SmartHub request reports back through
        /// OnComplete on this same object.
        /// </summary>
        private class SS1Worker : MakeYourSmarthub.ISmartHubListener
        {
            /// <summary>
            /// Kept as a field because OnComplete reads the cache from the same instance that made
            /// the request in Start.
            /// </summary>
            private MakeNextHome mysh = new MakeNextHome();

            public void Start()
            {
                mysh.RequestMakeYourSmartHub(this);
            }

            /// <summary>
            /// On failure it only logs, and an empty or null cache returns before anything is sent,
            /// so in those cases no launcher component is removed or added.
            /// </summary>
            public void OnComplete(bool success)
            {
                FSLogger.DebugC("");

                if (success)
                {
                    List<Data> data_list_sh = mysh.GetMakeYourSmartHubCache();

                    if (data_list_sh == null || data_list_sh.Count == 0)
                    {
                        FSLogger.ErrorC("list is null or empty");
                        return;
                    }

                    //Change contentId
                    List<Data> data_list_ss1 = new List<Data>();
                    foreach (Data data in data_list_sh)
                    {
                        // Either test qualifies an entry; one with launcherAppType "SS1" but
                        // another contentId is rewritten below, so the preview data stores the
                        // single contentId that the stale check further down looks for.
                        if (string.Equals(data.contentId, "QUAVILOR_SERVICE1") || string.Equals(data.launcherAppType, "SS1"))
                        {
                            FSLogger.DebugC("QUAVILOR_SERVICE1 app is found! appId[%s1] title[%s2]",
                                data.appId, data.title);
                            data.contentId = "QUAVILOR_SERVICE1";
                            data_list_ss1.Add(data);
                        }
                    }

                    PreviewManager preview_manager = new PreviewManager();
                    List<string> removeList = new List<string>();

                    List<string> list = Singleton<LauncherListManager>.GetInstance().GetCurrentList(launcherType);
                    foreach (string launcherComponentId in list)
                    {
                        string instanceId;
                        string apiId;

                        // For a web-app component the instanceId is the appId, which is what the
                        // preview store is keyed by and what is matched against the SmartHub
                        // entries.
                        Component.SeperateComponentID(launcherComponentId, out apiId, out instanceId);

                        if (apiId == "d/webapp")
                        {
                            string contentId = "";
                            // contentId starts empty so the comparison below always has a defined
                            // string to test.
                            preview_manager.Get(instanceId, "contentId", ref contentId);

                            if (string.Equals(contentId, "QUAVILOR_SERVICE1"))
                            {
                                // True when any flagged SmartHub entry has this component's appId;
                                // a component tagged as SS1 but missing from SmartHub goes on the
                                // remove list.
                                bool is_found =
                                    (from item in data_list_ss1
                                     where item.appId == instanceId
                                     select item).FirstOrDefault() != null;

                                //Remove currently added ss1 app if not found in SmartHub
                                if (!is_found)
                                {
                                    FSLogger.DebugC("%s1 SS1 -> Launcher App", instanceId);
                                    removeList.Add(launcherComponentId);
                                }
                            }
                        }
                    }

                    // Nothing is sent when both lists are empty. Sorting by order fixes each app's
                    // target index i, which the callback uses as the launcher position.
                    if (removeList.Count != 0 || data_list_ss1.Count != 0)
                    {
                        if (data_list_ss1.Count != 0)
                            data_list_ss1.Sort((data1, data2) => data1.order.CompareTo(data2.order));

                        // The two lists are packed into an object array in a fixed order, remove
                        // list first, and the callback unpacks them by that position.
                        FSEventManager.Send(cbCheckSS1App, new FSEventManager.Object(null, new object[] { removeList, data_list_ss1 }), FSEventManager.Priority.UPDATE_FIRST);
                    }
                }
                else
                {
                    FSLogger.ErrorC("Failed to get mysh data");
                }
            }

            private void cbCheckSS1App(FSEventManager.Object o)
            {
                List<string> removeList = (List<string>)((object[])o.param)[0];
                List<Data> data_list_ss1 = (List<Data>)((object[])o.param)[1];

                FSLogger.DebugC("removeList: %d1, ss1AppList: %d2", removeList.Count, data_list_ss1.Count);

                PreviewManager preview_manager = new PreviewManager();
                {
                    foreach (string removeItem in removeList)
                    {
                        FSLogger.DebugC("Remove Component: %s1", removeItem);

                        string apiId;
                        string instanceId;

                        Component.SeperateComponentID(removeItem, out apiId, out instanceId);
                        // Clearing contentId means the component will no longer match the SS1
                        // check on a later run, before it is taken out of the launcher list.
                        preview_manager.Set(instanceId, "contentId", "", false);
                        preview_manager.Set(instanceId, "fixed_position", "false", true);
                        Singleton<LauncherListManager>.GetInstance().Remove(launcherType, removeItem);
                    }

                    //Add new list of app, sorted by order
                    for (int i = 0; i < data_list_ss1.Count; i++)
                    {
                        FSLogger.DebugC("SS1 App %s1, %s2, %s3", data_list_ss1[i].appId, data_list_ss1[i].title, data_list_ss1[i].order);

                        string appId = data_list_ss1[i].appId;
                        // Builds the same "d/webapp" component id form that OnComplete splits, so
                        // lookups in the launcher list match it.
                        string launcherComponentId = Component.ComponentID("d/webapp", appId);

                        //Preview
                        preview_manager.Set(appId, "focused_icon", data_list_ss1[i].focusedIcon, false);
                        preview_manager.Set(appId, "unfocused_icon", data_list_ss1[i].normalIcon, false);
                        preview_manager.Set(appId, "title", data_list_ss1[i].title, false);
                        preview_manager.Set(appId, "stored_id", data_list_ss1[i].appId, false);
                        preview_manager.Set(appId, "contentId", data_list_ss1[i].contentId, false);
                        preview_manager.Set(appId, "type", "WebAppLauncher", true);

                        //Exceptional cases
                        preview_manager.Set(appId, "fixed_position", "true", true);

                        //Check the component is already added
                        List<string> list = Singleton<LauncherListManager>.GetInstance().GetCurrentList(launcherType);
                        // This compares the component id built with Component.ComponentID, as the
                        // launcher holds. When that lookup misses, the IsExist check
                        // below decides whether to insert.
                        if (list.Contains(launcherComponentId))
                        {
                            // Example: an app sorted to i = 0 but found at index 3 is moved from 3
                            // to 0. Working through i in ascending order places each app after the
                            // ones already placed.
                            int index = list.IndexOf(launcherComponentId);

                            //Check the order of component
                            if (index != i)
                            {
                                Singleton<LauncherListManager>.GetInstance().Move(launcherType, index, i);
                            }

                            // The preview store is saved here, after any move of an already
                            // present component.
                            preview_manager.Save();
                        }
                        else
                        {
                            // Second guard before inserting, so a component that the list lookup
                            // missed but the manager still knows is not added twice.
                            if (!Singleton<LauncherListManager>.GetInstance().IsExist(launcherType, launcherComponentId))
                            {
                                FSLogger.DebugC("InsertComponent: %s1", launcherComponentId);
                                Singleton<LauncherListManager>.GetInstance().Insert(launcherType, null, launcherComponentId);
                            }
                        }
                    }
                }
            }
        }

        public void CheckSS1()
        {
            string wizardMode;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.WizardMode, out wizardMode);
            FSLogger.DebugC("wizardMode:%s1", wizardMode);
            // Any other value, including an unset one, skips the work; each qualifying call
            // creates a fresh worker and request.
            if (wizardMode == "OFF") //OFF
            {
                FSLogger.DebugC("");
                SS1Worker worker = new SS1Worker();
                worker.Start();
            }
        }
    }
}
