/*
 * Passes every app list operation to the shared LauncherListManager, keyed by launcherType, and
 * keeps no component list of its own. On the Eden profile it registers itself as a launcher change
 * listener when built and unregisters in its finalizer. OnLauncherListUpdated relays each change,
 * calling NotifyComponent first and then InvokeListener. AddComponent always returns true and
 * InsertComponent always returns null, whatever the manager does.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class AppListManagerSTCoBA2 : AppListManagerSTBase, ILauncherChanged
    {
        /// <summary>
        /// Picks which launcher list in LauncherListManager this instance reads and changes. The
        /// constructor always overwrites it.
        /// </summary>
        internal string launcherType = "Media"; // Default is "Media".
        public AppListManagerSTCoBA2(string launcherType)
        {
            this.launcherType = launcherType;
            FSLogger.Debug("");
            if (FSSystemProperty.IsEdenProfile)
            {
                // The listener is registered only on the Eden profile, so other profiles receive
                // no OnLauncherListUpdated calls.
                Singleton<LauncherListManager>.GetInstance().RegisterListener(launcherType, this);
            }
        }

        ~AppListManagerSTCoBA2()
        {
            if (FSSystemProperty.IsEdenProfile)
            {
                Singleton<LauncherListManager>.GetInstance().UnregisterListener(launcherType, this);
            }
        }

        public override bool AddComponent(string id, bool move, object userdata = null)
        {
            // Returns true without checking the outcome. No listener call is made here, because
            // events arrive through OnLauncherListUpdated.
            Singleton<LauncherListManager>.GetInstance().Add(launcherType, id, move, userdata);
            return true;
        }

        public override Component InsertComponent(string previous, string id, bool move, object userdata)
        {
            // Only previous and id are forwarded. The move and userdata arguments are not passed
            // on.
            Singleton<LauncherListManager>.GetInstance().Insert(launcherType, previous, id);
            return null;
        }

        public override void RemoveComponent(string id)
        {
            Singleton<LauncherListManager>.GetInstance().Remove(launcherType, id);
        }

        public override void RenameComponent(string oldname, string newname)
        {
            Singleton<LauncherListManager>.GetInstance().Rename(launcherType, oldname, newname);
        }

        public override void MoveComponent(int from, int to)
        {
            string id = Singleton<LauncherListManager>.GetInstance().Move(launcherType, from, to);
            // The Vdb ChangeAppLayer key is set to 1 after every move.
            Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.ChangeAppLayer, 1);
        }

        public override bool CheckComponent(string id)
        {
            return Singleton<LauncherListManager>.GetInstance().IsExist(launcherType, id);
        }

        public override List<string> Components()
        {
            return Singleton<LauncherListManager>.GetInstance().GetCurrentList(launcherType);
        }

        public override int VisibleChildCount(AppListManager.Type type)
        {
            // On profiles other than Eden, this logs an error and reports 0.
            if(FSSystemProperty.IsEdenProfile == false)
            {
                FSLogger.Error("Do Not Use for other profile");
                return 0;
            }
            int countApp = Singleton<LauncherListManager>.GetInstance().GetCurrentList(launcherType).Count;
            int countAdLayer = 0;
            switch (type)
            {
                case AppListManager.Type.All:
                    List<Component> adLayers = new List<Component>();
                    // For All, the visible children of the first ad layer component found are
                    // added. For example, 8 apps and an ad layer showing 2 give 10.
                    AppListManager.GetInstance().GetComponents("d/launcher.ad.layer", ref adLayers);
                    if(adLayers.Count != 0)
                        countAdLayer = adLayers[0].VisibleChildCount();
                    FSLogger.Debug($"VisibleChildCount: [AdLayer:{countAdLayer}|AppLayer:{countApp}]");
                    return countApp + countAdLayer;
                case AppListManager.Type.App:
                    return countApp;
            }
            // System and any other type fall through to 0.
            return 0;
        }

        internal override void LauncherReset()
        {
            if (Singleton<OSUpgradeUtil>.GetInstance().IsOSUpgrade())
            {
                FSLogger.Debug("OSU, return");
                return;
            }
            if (FSSystemProperty.IsEdenProfile)
            {
                // The launcher list is cleared only on the Eden profile, and never during an OS
                // upgrade.
                Singleton<LauncherListManager>.GetInstance().ClearLauncherList(launcherType);
            }
        }

        internal override void SetRootComponent(Component comp)
        {
            // The given component is stored as the first-screen component.
            componentFirstScreen = comp;
        }

        public void OnLauncherListUpdated(LauncherListChangedEventArgs args)
        {
            NotifyComponent();
            InvokeListener(args.type, args.id);
        }
    }
}
