/*
 * Serves app list operations by passing each one to the shared LauncherListManager under the
 * launcher type given at construction. It holds no components, so SetAppListComponent is empty and
 * GetAppListComponent always logs an error and returns null. Some calls add side effects: a move
 * sets a Vdb flag, and reset and visible counts act only on the Eden profile. NotifyComponent
 * refreshes launcher vconf only when a Media launcher exists.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    class LauncherLayerHandler : IAppListHandler
    {
        /// <summary>
        /// Key passed on every manager call and set once by the constructor.
        /// </summary>
        string launcherType = "";

        public LauncherLayerHandler(string launcherType)
        {
            this.launcherType = launcherType;

            FSLogger.ErrorC("launcherType: %s1", launcherType);
        }

        public bool AddComponent(string id, bool move, object userdata = null)
        {
            // Always returns true. Any duplicate or failure handling is left to the manager.
            Singleton<LauncherListManager>.GetInstance().Add(launcherType, id, move, userdata);
            return true;
        }

        public bool CheckComponent(string id)
        {
            return Singleton<LauncherListManager>.GetInstance().IsExist(launcherType, id);
        }

        public List<string> Components()
        {
            return Singleton<LauncherListManager>.GetInstance().GetCurrentList(launcherType);
        }

        public Component GetAppListComponent(AppListManager.Type type)
        {
            FSLogger.ErrorC("%s1 is not supported component type", FSLogger.GetEnumName(type));
            return null;
        }

        public Component InsertComponent(string previous, string id, bool move, object userdata)
        {
            // Only previous and id reach the manager. move and userdata are dropped, and the
            // result is always null.
            Singleton<LauncherListManager>.GetInstance().Insert(launcherType, previous, id);
            return null; /* Do not use Ret value */
        }

        public void LauncherReset()
        {
            if (FSSystemProperty.IsEdenProfile)
            {
                Singleton<LauncherListManager>.GetInstance().ClearLauncherList(launcherType);
            }
        }

        public string MoveComponent(int from, int to)
        {
            // After the manager moves the entry, ChangeAppLayer in Vdb is set to 1. The manager's
            // return value is passed back unchanged.
            var ret = Singleton<LauncherListManager>.GetInstance().Move(launcherType, from, to);
            Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.ChangeAppLayer, 1);
            return ret;
        }

        public void RemoveComponent(string id)
        {
            Singleton<LauncherListManager>.GetInstance().Remove(launcherType, id);
        }

        public void RenameComponent(string oldname, string newname)
        {
            Singleton<LauncherListManager>.GetInstance().Rename(launcherType, oldname, newname);
        }

        public void SetAppListComponent(Component componentFirstScreen)
        {
            // LauncherLayerHandler does not need Component
        }

        public int VisibleChildCount(AppListManager.Type type)
        {
            // Outside the Eden profile every type returns 0 after an error log.
            if (!FSSystemProperty.IsEdenProfile)
            {
                FSLogger.ErrorC("Do Not Use for other profile");
                return 0;
            }

            // App returns the size of the manager's list. All adds the visible count of the first
            // component found for d/launcher.ad.layer, or 0 if none is found. Example: 6 launchers
            // and 2 visible ads give All 8. System and any other type return 0.
            int countAppLayer = Singleton<LauncherListManager>.GetInstance().GetCurrentList(launcherType).Count;
            int countAdLayer = 0;

            switch (type)
            {
                case AppListManager.Type.All:
                    {
                        List<Component> refList = new List<Component>();
                        AppListManager.GetInstance().GetComponents("d/launcher.ad.layer", ref refList);
                        if (refList.Count > 0)
                        {
                            countAdLayer = refList[0].VisibleChildCount();
                        }
                        FSLogger.DebugC("VisibleChildCount: [AdLayer:%d1|AppLayer:%d2]", countAdLayer, countAppLayer);
                        return countAppLayer + countAdLayer;
                    }
                case AppListManager.Type.App:
                    return countAppLayer;
            }

            return 0;
        }

        public void NotifyComponent()
        {
            // vconf is refreshed only when a launcher named Media exists. Otherwise the method
            // only writes a debug log.
            if (Singleton<LauncherListManager>.GetInstance().IsLauncherExist("Media"))
            {
                Singleton<LauncherVconfManager>.GetInstance().UpdateLauncherVconf();
            }
            else
            {
                FSLogger.DebugC("Media Launcher is not exist. No need to update launcher vconf");
            }
        }
    }
}
