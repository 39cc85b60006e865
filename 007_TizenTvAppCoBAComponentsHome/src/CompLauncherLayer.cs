/*
 * Runs the home launcher row as a component whose children are the launcher tiles, and keeps that
 * row in step with its data source. A non-virtual instance takes its tiles from
 * LauncherListManager. In Run it starts a timer and registers for launcher list changes and a TV
 * Plus update event. A virtual instance instead listens for changes to a config string and
 * rebuilds its children from it. OnExit undoes what Run registered for the same IsVirtual value.
 * User moves go through OnMove, which forwards the move to LauncherListManager and records an old
 * position; OnLauncherListUpdated sends and clears it when the manager reports the move back.
 */
using System;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA2.Core;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Hybridcast.TVPlus;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    internal class CompLauncherLayer : Component, ITimer, ILauncherChanged, IConfigStrListener, IHybridcastEventListener
    {
        public static readonly string CLASS_ID = "d/launcher.layer";
        /// <summary>
        /// 20 * 1000 = 20000, the delay handed to GetTimer for the timer whose handler is this
        /// component.
        /// </summary>
        private static readonly uint TIMER_DELAY = 20 * 1000;
        private CSTimer timer = null;
        /// <summary>
        /// fromKPI and compKPI carry the old position and the moved tile from OnMove to the
        /// manager's Move notification; -1 and null mean no report is pending.
        /// </summary>
        private int fromKPI = -1;
        private Component compKPI = null;

        public CompLauncherLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // The cache supplies the child IDs, from LauncherListManager or from the config string
            // depending on IsVirtual.
            m_control = new CompLauncherLayerControl(this, new CompLauncherLayerCache(this));

            Elements = new Element[]{
                    new CompLauncherLayerElement(this)
            };
            CurrentElement = Elements[0];
        }

        ~CompLauncherLayer()
        {
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompLauncherLayer(parent, instanceId);
        }

        public override void OnExit()
        {
            // Stopped before the reference is dropped; timer is null when Run never ran or the
            // instance is virtual, hence the null-conditional call.
            timer?.Stop();
            timer = null;

            // Branches on IsVirtual exactly as Run does, so each listener removed here is one that
            // Run registered.
            if (IsVirtual == false)
            {
                Singleton<HybridcastEventSubscriber>.GetInstance().Unsubscribe(HybridcastEvent.TvPlusServiceUpdateComplete, this);
                Singleton<LauncherListManager>.GetInstance().UnregisterListener(LauncherType.Media, this);
            }
            else
            {
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.PP, this);
            }

            base.OnExit();
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            if (IsVirtual == false)
            {
                // The timer, the Media launcher listener and the TV Plus subscription exist only
                // for non-virtual instances; a virtual one only follows the config key.
                timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
                timer.SetHandler(this);
                timer.Start();

                Singleton<LauncherListManager>.GetInstance().RegisterListener(LauncherType.Media, this);
                Singleton<HybridcastEventSubscriber>.GetInstance().Subscribe(HybridcastEvent.TvPlusServiceUpdateComplete, this);
            }
            else
            {
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.PP, this);
            }
        }

        /// <summary>
        /// Only the PP key is registered in Run, and a change to it rebuilds the children with
        /// ReloadChild; any other key throws.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.StrKey.PP:
                    {
                        ReloadChild();
                        break;
                    }
                default:
                    throw new Exception(string.Format("Unknown key:{0}", key));
            }
        }

        public override bool WantToFocus(ref int priority)
        {
            // Priority 5, the same value the element writes into its UI JSON.
            priority = 5;
            return true;
        }

        public override void OnMove(int from, int to)
        {
            try
            {
                FSLogger.DebugC("OnMove from: %d1, to: %d2", from, to);

                int old_kpi_index = 0;
                string old_kpi_listname = "";
                int old_kpi_krnindex = 0;
                // The tile is read before base.OnMove so that the from index refers to the list
                // order as it was before the move.
                Component comp = m_control.listComponent[from];
                comp.SetStatus(Tizen.TV.Service.CoBA.Core.Component.Status.WaitingForUserResponse);
                // PositionIndex fills the old index plus a list name and a second index that are
                // not used here; only the old index is kept, in fromKPI.
                comp.PositionIndex(ref old_kpi_index, ref old_kpi_listname, ref old_kpi_krnindex);
                base.OnMove(from, to);
                comp.UpdateElements();
                comp.UpdateItem();

                // The manager's list is moved as well; its Move notification later reaches
                // OnLauncherListUpdated, which reloads the children and sends the KPI event.
                Singleton<LauncherListManager>.GetInstance().Move(LauncherType.Media, from, to);
                // to - 1 is the slot just before the new position, used as the insert anchor:
                // moving to 3 gives prevIndex 2, while moving to 0 gives -1 and so no anchor.
                CheckAddToHomeSource(comp.ID, to - 1);

                fromKPI = old_kpi_index;
                compKPI = comp;
            }
            catch
            {
                // Any exception, such as a from index outside listComponent, is logged with the
                // child count; fromKPI and compKPI are only set at the end, so no report is left
                // pending.
                FSLogger.ErrorC("OnMove Fail from: %d1, to: %d2, child count: %d3", from, to, m_control.listComponent.Count);
            }
        }

        public override void OnRemove(Entity entity)
        {
            /** do nothing : the add/remove operation in LauncherLayer will be update via ILauncherChanged */
        }

        public int LauncherTileCount()
        {
            return m_control.listComponent.Count;
        }

        public bool OnTimer()
        {
            // The SS1 check runs on a parallel task, timed under the "CheckSS1" label, so OnTimer
            // returns false without waiting for it.
            FSParallelThread.Task((o) =>
            {
                using (new CheckTime("CheckSS1"))
                {
                    Singleton<SS1Manager>.GetInstance().CheckSS1();
                }

                return null;
            });

            return false;
        }

        public override void OnChildEvent(ChildEvent type, Component comp)
        {
            base.OnChildEvent(type, comp);

            FSLogger.DebugC("%s1, %s2", FSLogger.GetEnumName(type), comp.ID);
            switch (type)
            {
                case ChildEvent.Add:
                    // AddedToHomeSourceID holds an ID prefix kept in Vdb. A matching added child
                    // is acted on only when it is the TV Plus tile, which turns TV Plus on and
                    // clears the key. Other matches leave the key in place.
                    var addedidString = Singleton<Vdb>.GetInstance().DataCustomKey("AddedToHomeSourceID")?.ToString();
                    if (string.IsNullOrEmpty(addedidString) == false && comp.ID.StartsWith(addedidString))
                    {
                        if (comp.ID == Globals.LIVETV_TVPLUS_ID)
                        {
                            SetTVPlusOnOff();
                            Singleton<Vdb>.GetInstance().SetCustomKey("AddedToHomeSourceID", "");
                        }
                    }
                    // Every added child, matching or not, gets the menu attached and its elements
                    // and item refreshed.
                    OnAddChild(comp);
                    break;
                case ChildEvent.Show:
                    {
                        if (Parent != null) {
                            // Show events are passed up to the parent; Add events stop here.
                            Parent.OnChildEvent(type, comp);
                        }
                    }
                    break;

            }
        }

        private void OnAddChild(Component comp)
        {
            LauncherCommon.AttachMenu(comp);
            comp.UpdateElements();
            comp.UpdateItem();
        }

        public void OnLauncherListUpdated(LauncherListChangedEventArgs args)
        {
            // Logged at error level for every change. Rename with a known old ID updates that tile
            // in place and returns, while an unknown old ID falls through like the other types.
            // Move always reloads and returns. Any other type reloads only when args.move is
            // false.
            FSLogger.ErrorC(" %s1, %s2, %s3, move(%s4)", FSLogger.GetEnumName(args.type), args.id, args.newID, args.move?"t":"f");
            switch (args.type)
            {
                case ChangeType.Rename:
                    {
                        string oldID = args.id;
                        string newID = args.newID;
                        var component = m_control?.listComponent?.Find(item => item.ID.Equals(oldID));
                        if (component != null)
                        {
                            string classId, instanceId;
                            // SetID gets only the instance part; the class ID parsed from newID is
                            // not used.
                            Component.SeperateComponentID(newID, out classId, out instanceId);
                            component.SetID(instanceId);

                            component.UpdateElements();
                            component.UpdateItem();
                            return;
                        }

                        break;
                    }
                case ChangeType.Move:
                    ReloadChild();
                    // Both values are set only when this Move follows a successful OnMove here; a
                    // move that did not come through OnMove reloads but reports nothing.
                    if (compKPI != null && fromKPI != -1)
                    {
                        KPIManager.SendMoveLauncher(compKPI, fromKPI);
                    }
                    // Cleared after every Move notification, so a later one cannot resend the same
                    // report.
                    compKPI = null;
                    fromKPI = -1;
                    return;
            }
            if (args.move)
                return;

            ReloadChild();
        }

        /// <summary>
        /// Acts only when the moved tile's ID starts with the AddedToHomeSourceID prefix, and then
        /// always clears that key. The TV Plus tile is inserted next to the tile at prevIndex and
        /// switched on only when all three hold: the moved tile is live TV, the TV Plus tile is
        /// absent, and TVServiceManager reports at least one virtual service.
        /// </summary>
        private void CheckAddToHomeSource(string id, int prevIndex)
        {
            var idString = Singleton<Vdb>.GetInstance().DataCustomKey("AddedToHomeSourceID")?.ToString();
            if (string.IsNullOrEmpty(idString) == false && id.StartsWith(idString))
            {
                if (id == Globals.LIVETV_TV_ID)
                {
                    if (AppListManager.GetInstance().CheckComponent(Globals.LIVETV_TVPLUS_ID) == false)
                    {
                        var count = 0;
                        if (Singleton<TVServiceManager>.GetInstance().GetVirtualServiceCount(ref count) && count > 0)
                        {
                            // prevIndex -1 gives a null anchor for InsertComponent; any other
                            // value is used as an index directly, so it must be below
                            // listComponent.Count.
                            string prevID = prevIndex >= 0 ? m_control?.listComponent[prevIndex]?.ID : null;
                            AppListManager.GetInstance().InsertComponent(prevID, Globals.LIVETV_TVPLUS_ID);
                            SetTVPlusOnOff();
                        }
                    }
                }
                Singleton<Vdb>.GetInstance().SetCustomKey("AddedToHomeSourceID", "");
            }
        }

        /// <summary>
        /// Switches TV Plus on only when the config flag is exactly 0 and the virtual service count
        /// is above 0. Example: flag 0 with 3 services calls SetTVPlusOnOff(true), flag 1 returns
        /// at once, and a negative flag is logged and then skipped.
        /// </summary>
        private void SetTVPlusOnOff()
        {
            int tvPlusTerraFirstActivationCheck;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.HYBRIDCAST_TERRA_FIRST_ACTIVATION_CHECK, out tvPlusTerraFirstActivationCheck);
            if (tvPlusTerraFirstActivationCheck > 0) return;

            int serviceCount = 0;
            Singleton<TVServiceManager>.GetInstance().GetVirtualServiceCount(ref serviceCount);
            FSLogger.InfoC("virtual service count [vconf: %d1] [DB: %d2]", tvPlusTerraFirstActivationCheck, serviceCount);
            if (tvPlusTerraFirstActivationCheck == 0 && serviceCount > 0)
            {
                ITVPlus tvplusAPI = HybridcastAPIFactory.GetTVPlusAPI();
                // A missing TV Plus API or a false result is only logged; nothing is retried.
                if (tvplusAPI == null)
                {
                    FSLogger.ErrorC("HybridcastAPIFactory.GetTVPlusAPI() returned NULL");
                    return;
                }

                bool ret = tvplusAPI.SetTVPlusOnOff(true);
                if (false == ret)
                {
                    FSLogger.ErrorC("Failed to SetTVPlusOnOff");
                }
            }
        }

        /// <summary>
        /// A null argument is logged and ignored. On TvPlusServiceUpdateComplete the TVPlusDisabled
        /// custom key is set to "0"; other event names do nothing.
        /// </summary>
        public void OnHybridcastEvent(HybridcastEventArgs args)
        {
            if (args == null)
            {
                FSLogger.ErrorC("HybridcastEventArgs is null");
                return;
            }

            if (args.EventName == HybridcastEvent.TvPlusServiceUpdateComplete)
            {
                FSLogger.InfoC("TvPlusServiceUpdateComplete");
                Singleton<Vdb>.GetInstance().SetCustomKey("TVPlusDisabled", "0");
            }
        }
    }
}
