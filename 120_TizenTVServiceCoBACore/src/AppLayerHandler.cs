/*
 * Keeps references to the system-layer and app-layer children of a first-screen component and
 * serves app list operations on them. SetAppListComponent must run first to fill both fields;
 * before then, the methods that check for a missing app layer return an empty or neutral result.
 * Adds, inserts, removals, renames, moves and lookups touch the app layer only. The system layer
 * is read only by GetAppListComponent and the visible counts. LauncherReset removes some web,
 * browser and live TV entries, then may insert a fallback live TV entry through InsertComponent.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    class AppLayerHandler : IAppListHandler
    {
        /// <summary>
        /// Both fields stay null until SetAppListComponent looks them up by class ID among the
        /// first screen's children.
        /// </summary>
        internal ComponentSystemLayerBase componentSystemLayer = null;
        internal ComponentAppLayerBase componentAppLayer = null;

        public void SetAppListComponent(Component componentFirstScreen)
        {
            componentSystemLayer = (ComponentSystemLayerBase)componentFirstScreen.Child(ComponentSystemLayerBase.CLASS_ID);
            componentAppLayer = (ComponentAppLayerBase)componentFirstScreen.Child(ComponentAppLayerBase.CLASS_ID);
        }

        /// <summary>
        /// Only App and System map to a field. Any other value, including All, is logged as an
        /// error and yields null.
        /// </summary>
        public Component GetAppListComponent(AppListManager.Type type)
        {
            switch (type)
            {
                case AppListManager.Type.App:
                    return componentAppLayer;
                case AppListManager.Type.System:
                    return componentSystemLayer;
                default:
                    FSLogger.ErrorC("%s1 is not supported component type", FSLogger.GetEnumName(type));
                    return null;
            }
        }

        /// <summary>
        /// The duplicate check runs before the add, so adding an ID the app layer already reports
        /// throws instead of returning false.
        /// </summary>
        public bool AddComponent(string id, bool move, object userdata = null)
        {
            // Component List Policy
            if (componentAppLayer.GetComponents(id))
            {
                throw new Exception("ID(" + id + ") is already existed in AppList");
            }

            return componentAppLayer.AddComponent(id, move, userdata);
        }

        public Component InsertComponent(string previous, string id, bool move, object userdata)
        {
            // Component List Policy
            if (componentAppLayer == null)
            {
                // Unlike AddComponent, a missing app layer returns null here before the duplicate
                // check is reached.
                return null;
            }

            if (componentAppLayer.GetComponents(id))
            {
                throw new Exception("ID(" + id + ") is already existed in AppList");
            }

            return componentAppLayer.InsertComponent(previous, id, move, userdata);
        }

        public void RemoveComponent(string id)
        {
            FSLogger.DebugC("RemoveComponent [%s1]", id);
            componentAppLayer?.RemoveComponent(id);
        }

        public void RenameComponent(string oldname, string newname)
        {
            componentAppLayer?.RenameComponent(oldname, newname);
        }

        public string MoveComponent(int from, int to)
        {
            // The child list is read before the move so the returned ID names the component that
            // sits at position from.
            List<Component> moveRef = componentAppLayer.ChildAll();

            if (moveRef == null)
            {
                throw new Exception("componentAppLayer.Components() should not be null in MoveComponent");
            }

            string id = null;

            // If from is at or past the end, id stays null but the move is still passed on.
            // Example: for children [a, b, c], from 1 and to 0 returns "b".
            if (from < moveRef.Count)
            {
                id = moveRef[from].ID;
            }

            FSLogger.DebugC("MoveComponent from:%d1, to:%d2, id:%s1", from, to, id);
            // The app layer receives the same indexes unchanged, and its own handling decides what
            // an out-of-range value does.
            componentAppLayer.MoveComponent(from, to);
            return id;
        }

        public bool CheckComponent(string id)
        {
            FSLogger.DebugC("CheckComponent : %s1", id);
            if (componentAppLayer == null)
            {
                return false;
            }
            Component component = componentAppLayer.Child(id);
            // A component counts as present only when Child(id) returns it.
            bool ret = component == null ? false : true;
            FSLogger.DebugC("CheckComponent : %s1 ret:%s2", id, ret ? "T" : "F");
            return ret;
        }

        /// <summary>
        /// Builds a new list of child IDs in app-layer order. An unset app layer gives an empty
        /// list, not null.
        /// </summary>
        public List<string> Components()
        {
            List<string> ret = new List<string>();

            if (componentAppLayer != null)
            {
                foreach (Component component in componentAppLayer.ChildAll())
                {
                    ret.Add(component.ID);
                }
            }

            return ret;
        }

        public int VisibleChildCount(AppListManager.Type type)
        {
            // A missing layer counts as zero, so All still works when only one layer is set.
            // Example: app 5 and system 2 give All 7, App 5 and System 2. Any other type returns
            // 0.
            int countAppLayer = componentAppLayer?.VisibleChildCount() ?? 0;
            int countSystemLayer = componentSystemLayer?.VisibleChildCount() ?? 0;
            
            FSLogger.DebugC("VisibleChildCount: [SystemLayer:%d1|AppLayer:%d2]", countSystemLayer, countAppLayer);

            switch (type)
            {
                case AppListManager.Type.All:
                    return countAppLayer + countSystemLayer;

                case AppListManager.Type.App:
                    return countAppLayer;

                case AppListManager.Type.System:
                    return countSystemLayer;
            }

            return 0;
        }

        public void LauncherReset()
        {
            using (new CheckTime("LauncherReset"))
            {
                if (componentAppLayer != null)
                {
                    FSLogger.DebugC("Delete all webapps.");
                    // IDs are gathered first and removed in a second loop, so the children are not
                    // removed while ChildAll's result is being enumerated.
                    List<string> ids = new List<string>();
                    foreach (Component component in componentAppLayer.ChildAll())
                    {
                        // Web apps and the browser are matched by class ID, and one live TV entry
                        // is matched by its exact ID.
                        if (component.ClassID == "d/webapp" || component.ClassID == "org.tizen.browser" || component.ID == "s/livetv@TVPLUS")
                        {
                            ids.Add(component.ID);
                        }
                    }
                    foreach (var id in ids)
                    {
                        FSLogger.DebugC("RemoveComponent [%s1]", id);
                        componentAppLayer.RemoveComponent(id);
                        // Removing the entry whose ID equals the browser string also sets the
                        // stored browser shortcut to an empty string.
                        if(id == "org.tizen.browser")
                        {
                            FSLogger.DebugC("Change for empty value");
                            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.BROWSER_SHORTCUT, "");
                        }
                    }

                    // After the removals, an RF live TV entry is inserted only when no remaining
                    // child's class ID starts with s/livetv and the tuner count is nonzero. A
                    // device with zero tuners gets none.
                    if (componentAppLayer.ChildAll().Find(x => x.ClassID != null && x.ClassID.StartsWith("s/livetv"))==null 
                        && FSSystemProperty.NumberOfTuner != 0) // No LiveTV Launcher ! Insert RF Launcher
                    {
                        string id = "s/livetv@RF";
                        FSLogger.DebugC("[No LiveTV Component] Add %s1 to show Setup TV.", id);
                        // Going through InsertComponent reuses its null-layer and duplicate
                        // checks. previous is null and move is false.
                        InsertComponent(null, id, false, null);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing here, whereas LauncherLayerHandler may refresh launcher vconf.
        /// </summary>
        public void NotifyComponent()
        {
            // None
        }
    }
}
