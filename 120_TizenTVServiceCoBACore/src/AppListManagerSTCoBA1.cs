/*
 * Keeps the launcher app list in the in-memory app layer component held by the base class. Each
 * change is made on componentAppLayer and is then reported in two steps: InvokeListener with the
 * change type and ID, then NotifyComponent. Adding or inserting with move set, and every move,
 * also sets the Vdb ChangeAppLayer key to 1. The constructor needs ComponentManager to have been
 * allocated already. LauncherReset prunes web, browser and TV Plus entries, and re-adds an RF live
 * TV entry when no live TV entry is left and a tuner exists.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class AppListManagerSTCoBA1 : AppListManagerSTBase
    {
        public AppListManagerSTCoBA1()
        {
            // The CheckTime scope times construction, and Check marks the point after the
            // first-screen lookup.
            using (CheckTime checkTime = new CheckTime("AppListManagerSTCoBA1:Constructor"))
            {
                try
                {
                    // Gets the shared first-screen component by its class ID and stores it in the
                    // inherited componentFirstScreen field.
                    componentFirstScreen = Singleton<ComponentManager>.GetInstance().Instance(ComponentFirstScreen.CLASS_ID);
                    FSLogger.Debug("ComponentFirstScreen:" + (componentFirstScreen == null ? "null" : "not null"));
                }
                catch (Exception ex)
                {
                    FSLogger.Debug("ComponentManager::AllocInstance function shall be invoked.");
                    FSLogger.Exception(ex);
                    // Any failure of the lookup is logged, then rethrown as a plain Exception that
                    // does not carry the original as its inner exception.
                    throw new Exception("Should invoke ComponentManager::AllocInstance");
                }
                checkTime.Check();
                // Fetches the thread pool singleton and discards the result, so the pool instance
                // exists once construction ends.
                Singleton<ComponentThreadPool>.GetInstance();
            }
        }

        ~AppListManagerSTCoBA1()
        {
        }

        public override bool AddComponent(string id, bool move, object userdata = null)
        {
            // A duplicate ID throws before anything changes, so no listener or notify call is made
            // for it.
            if (componentAppLayer.GetComponents(id) == true)
            {
                throw new Exception("ID(" + id + ") is already existed in AppList");
            }
            bool ret = componentAppLayer.AddComponent(id, move, userdata);
            // Listeners hear of the add only when it succeeded, but NotifyComponent runs either
            // way.
            if (ret == true) InvokeListener(ChangeType.Add, id);
            NotifyComponent();
            if (move == true)
            {
                Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.ChangeAppLayer, 1);
            }
            return ret;
        }

        public override Component InsertComponent(string previous, string id, bool move, object userdata)
        {
            // Unlike AddComponent, a missing app layer returns null here instead of failing on the
            // lookup.
            if (componentAppLayer == null) return null;
            if (componentAppLayer.GetComponents(id) == true)
            {
                throw new Exception("ID(" + id + ") is already existed in AppList");
            }
            Component ret = componentAppLayer.InsertComponent(previous, id, move, userdata);
            // A null result from the layer means nothing was inserted, so no Add event is raised.
            if (ret != null) InvokeListener(ChangeType.Add, id);
            NotifyComponent();
            if (move == true)
            {
                Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.ChangeAppLayer, 1);
            }
            return ret;
        }

        public override void RemoveComponent(string id)
        {
            FSLogger.Debug("RemoveComponent:" + id);
            componentAppLayer.RemoveComponent(id);
            // The Remove event and the notify run whether or not the ID was present in the layer.
            InvokeListener(ChangeType.Remove, id);
            NotifyComponent();
        }

        public override void RenameComponent(string oldname, string newname)
        {
            componentAppLayer.RenameComponent(oldname, newname);
            NotifyComponent();
        }

        public override void MoveComponent(int from, int to)
        {
            // The ID is read before the move because, after it, index from holds a different
            // component.
            List<Component> componentList = componentAppLayer.ChildAll();
            if (componentList == null)
            {
                throw new Exception("componentAppLayer.Components() should not be null in MoveComponent");
            }
            string id = null;
            // When from is past the end, the ID stays null and the Move event still fires with a
            // null ID.
            if (from < componentList.Count)
            {
                id = componentList[from].ID;
            }
            FSLogger.Debug($"MoveComponent from:{from}, to:{to}, id:{id}");
            componentAppLayer.MoveComponent(from, to);
            InvokeListener(ChangeType.Move, id);
            NotifyComponent();
            Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.ChangeAppLayer, 1);
        }

        public override bool CheckComponent(string id)
        {
            FSLogger.Debug("CheckComponent : " + id);
            if (componentAppLayer == null) return false;
            Component component = componentAppLayer.Child(id);
            bool ret = component != null ? true : false;
            FSLogger.Debug("CheckComponent : " + id + " ret:" + (ret ? "true" : "false"));
            return ret;
        }

        public override List<string> Components()
        {
            List<string> items = new List<string>();
            if (componentAppLayer != null)
            {
                foreach (var ii in componentAppLayer.ChildAll())
                {
                    items.Add(ii.ID);
                }
            }
            return items;
        }

        public override int VisibleChildCount(AppListManager.Type type)
        {
            // A missing layer counts as 0. For example, 5 visible apps and 2 system entries give 7
            // for All.
            int countApp = componentAppLayer?.VisibleChildCount() ?? 0;
            int countSystem = componentSystemLayer?.VisibleChildCount() ?? 0;
            FSLogger.Debug($"VisibleChildCount: [SystemLayer:{countSystem}|AppLayer:{countApp}]");
            switch (type)
            {
                case AppListManager.Type.All:
                    return countApp + countSystem;
                case AppListManager.Type.App:
                    return countApp;
                case AppListManager.Type.System:
                    return countSystem;
            }
            // Any type other than All, App or System counts as 0.
            return 0;
        }

        internal override void LauncherReset()
        {
            // Resetting is skipped while an OS upgrade is in progress.
            if (Singleton<OSUpgradeUtil>.GetInstance().IsOSUpgrade())
            {
                FSLogger.Debug("OSU, return");
                return;
            }
            using (new CheckTime("LauncherReset"))
            {
                if (componentAppLayer != null)
                {
                    FSLogger.Debug("Delete all webapps.");

                    List<string> removeList = new List<string>();
                    // IDs are gathered first and removed in a second pass, so no removal happens
                    // while ChildAll is being enumerated.
                    foreach (Component component in componentAppLayer.ChildAll())
                    {
                        if (component.ClassID == "d/webapp" || component.ClassID == "org.tizen.browser"
                            || component.ID == "s/livetv@TVPLUS")
                        {
                            removeList.Add(component.ID);
                        }
                    }
                    foreach (string componentId in removeList)
                    {
                        FSLogger.Debug($"RemoveComponent [{componentId}]");
                        // Going through this class's RemoveComponent raises a Remove event and a
                        // notify for each entry.
                        RemoveComponent(componentId);
                        // The HbbTV canvas URI setting is cleared only when the removed entry's
                        // ID, not its class ID, matches the browser.
                        if (componentId == "org.tizen.browser")
                        {
                            FSLogger.Debug("Change for empty value");
                            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.CANVAS_HBBTV_URI,
                                "");
                        }
                    }

                    // Live TV presence is judged by class ID prefix. With zero tuners, no entry is
                    // added.
                    if (componentAppLayer.ChildAll().Find(x => x.ClassID?.StartsWith("s/livetv") == true) == null
                        && FSSystemProperty.NumberOfTuner != 0)
                    {
                        string id = "s/livetv@RF";
                        FSLogger.Debug($"[No LiveTV Component] Add {id} to show Setup TV.");
                        // A null previous with move false is passed, so the Vdb flag is not set
                        // for this insert.
                        InsertComponent(null, id, false, null);
                    }
                }
            }
        }

        internal override void SetRootComponent(Component comp)
        {
            // Root components are not supported here, so the call only logs.
            FSLogger.Debug("Not available for CoBA_1");
        }

        private class Comp
        {
            public string id;
            public Comp(string id)
            {
                this.id = id;
            }
        }
    }
}
