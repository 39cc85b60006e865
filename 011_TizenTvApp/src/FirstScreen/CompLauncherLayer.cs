/*
 * Lays out the media launcher tiles as a reorderable layer. Its child IDs come from
 * CompLauncherLayerCache, which reads the media list from LauncherListManager. The layer also
 * listens to that manager, so list changes that are not moves rebuild the children. A user move is
 * applied to the component list and then copied back into the manager. Non-virtual instances start
 * a 20-second timer whose callback runs the SS1 check on a background task. OnExit stops that
 * timer.
 */
using static Tizen.Tv.App.FirstScreen.ResourceCSFS;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA2.BPI;
using Tizen.TV.Service.CoBA2.Core;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.FirstScreen
{
    internal class CompLauncherLayer : Component, ITimer, ILauncherChanged
    {
        public static readonly string CLASS_ID = "d/launcher.layer";
        private CSTimer timer = null;
        private static readonly uint TIMER_DELAY = 20000; //20000ms = 20s

        public CompLauncherLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new CompLauncherLayerControl(this, new CompLauncherLayerCache());
            Elements = new Element[] { new CompLauncherLayerElement(this) };
            CurrentElement = Elements[0];

            // Only non-virtual instances get a timer, so timer stays null otherwise and OnExit has
            // to handle that case.
            if (!IsVirtual)
            {
                timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
                timer.SetHandler(this);
                timer.Start();
            }

            // This registration is undone only in the finalizer, so the manager keeps calling
            // OnLauncherListUpdated until this object is finalized.
            Singleton<LauncherListManager>.GetInstance().RegisterListener(LauncherType.Media, this);
        }

        ~CompLauncherLayer()
        {
            Singleton<LauncherListManager>.GetInstance().UnregisterListener(LauncherType.Media, this);
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompLauncherLayer(parent, instanceId);
        }

        public override void OnExit()
        {
            base.OnExit();
            // The null-conditional covers virtual instances that never created a timer. Clearing
            // the field drops the stopped timer.
            timer?.Stop(true);
            timer = null;
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
        }

        public override bool WantToFocus(ref int priority)
        {
            // This layer always accepts focus and reports priority 5 to the caller through the ref
            // parameter.
            priority = 5;
            return true;
        }

        public override void OnMove(int from, int to)
        {
            FSLogger.Debug("OnMove from:" + from + " , to:" + to);
            int rank = 0;
            string identifier = "";
            int count = 0;
            // The tile at index from is read, and its rank filled in by PositionIndex, before
            // base.OnMove runs, so the KPI report gets the rank the tile had before the move.
            Component comp = m_control.listComponent[from];
            comp.SetStatus(Component.Status.Normal);
            comp.PositionIndex(ref rank, ref identifier, ref count);

            base.OnMove(from, to);
            // This keeps the manager's media list in the same order as the component list. If the
            // manager reports the change with move set, OnLauncherListUpdated skips the reload.
            Singleton<LauncherListManager>.GetInstance().Move(LauncherType.Media, from, to);

            //kpi
            KPIManager.SendMoveLauncher(comp, rank);
        }

        public override void OnRemove(Entity entity)
        {
            // Remove requests on this layer are deliberately ignored and not passed to the base
            // class.
            return; // Do nothing
        }

        public int LauncherTileCount()
        {
            return m_control.listComponent.Count;
        }

        private void OnOkButtonSelected()
        {
            KPIManager.SendMaxPopup();
        }

        public bool OnTimer()
        {
            // The SS1 check runs through FSParallelThread rather than inline in the timer
            // callback, and CheckTime wraps it under the label CheckSS1.
            FSParallelThread.Task(o =>
            {
                using (new CheckTime("CheckSS1"))
                {
                    Singleton<SS1Manager>.GetInstance().CheckSS1();
                }
                return null;
            }, null, false, 5000);

            return false;
        }

        public override void OnChildEvent(ChildEvent type, Component comp)
        {
            base.OnChildEvent(type, comp);

            FSLogger.Debug(string.Format("{0}, {1}", type, comp.ID));
            switch (type)
            {
                case ChildEvent.Add:
                    // Added children are set up here. Removals are only passed up to Parent.
                    OnAddChild(comp);
                    break;
                case ChildEvent.Remove:
                    Parent?.OnChildEvent(type, comp);
                    break;
            }
        }

        private void OnAddChild(Component comp)
        {
            // Each new child gets the launcher menu attached, then refreshes its elements so the
            // menu shows up.
            LauncherCommon.AttachMenu(comp, null);
            comp.UpdateElements();
        }

        public void OnLauncherListUpdated(LauncherListChangedEventArgs args)
        {
            FSLogger.Error(string.Format("{0}, {1}, {2}", args.type, args.id, args.move));
            // Moves are skipped because OnMove has already reordered the components. Any other
            // change rebuilds the children from the manager's current list.
            if (!args.move)
            {
                ReloadChild();
            }
        }
    }
}
