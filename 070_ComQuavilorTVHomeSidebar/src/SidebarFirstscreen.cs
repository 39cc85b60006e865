/*
 * Runs the sidebar's first-screen component: it builds a control with a first-screen cache and one
 * element, and adds a launcher list entry to the media category vconf. Run starts the base
 * component, marks the database ready and subscribes to BPI, disclaimer and category-list events.
 * It then creates the DemoChecker singleton on a parallel task. Category and disclaimer changes
 * restart a 500 ms timer whose handler reloads children. Runtime focus updates refresh the element
 * on the main thread and, the first time, schedule deletion of the socket ready file. OnExit stops
 * the timer, disposes the control and unsubscribes.
 */
using System;
using System.Threading;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Com.Quavilor.TV.Home.Sidebar
{
    public class SidebarFirstscreen : Component, ITimer, CategoryListManager.ICategoryChanged, IDisclaimerChangedListener, OnBPIListener
    {
        public static readonly string CLASS_ID = "s/firstscreen";
        /// <summary>
        /// Each change stops and restarts the timer, so changes 200 ms apart keep postponing the
        /// reload until 500 ms after the last one.
        /// </summary>
        private static readonly uint TIMER_DELAY = 500; // ms
        private CSTimer reloadTimer = null;
        /// <summary>
        /// Set once by NotifyCategoryReady and never cleared here; while false, UpdateRuntimeFocus
        /// updates even if the element rejects the focus.
        /// </summary>
        private bool categoryReady = false;

        public SidebarFirstscreen(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            m_control = new SidebarComponentControl(this, new SidebarCompFirstScreenCache(this));
            Elements = new Element[] { new SidebarFirstScreenElement(this, null) };
            CurrentElement = Elements[0];
            var productLaunchList = new System.Collections.Generic.List<string>{"db/eden/launcher/list"};
            Singleton<LauncherVconfManager>.GetInstance().SetLauncherVconf("d/media.category", productLaunchList);
        }

        public override void Run(int syncCount = 0)
        {
            // With no DB ready file, base.Run gets 1 instead of the caller's count. The file is
            // created just below, so later runs pass syncCount through.
            if (!System.IO.File.Exists(HomeSidebarReady.dbReady))
            {
                base.Run(1);
            }
            else
            {
                base.Run(syncCount);
            }
            HomeSidebarReady.CreateDBReadyFile();
            // Registration follows base.Run and the ready file, so handlers start only once the
            // component is running.
            RegisterEvent();
            // Exceptions are caught and logged so a failure while creating DemoChecker stays
            // inside the task.
            FSParallelThread.Task(o =>
            {
                try
                {
                    using (new CheckTime("AddUsbCB"))
                    {
                        Singleton<DemoChecker>.GetInstance();
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }
                return null;
            }, null, false, 5000);
        }

        public override void OnExit()
        {
            base.OnExit();
            // The timer is dropped after stopping so StartReloadChildTimer would build a new one.
            reloadTimer?.Stop(true);
            reloadTimer = null;

            (m_control as SidebarComponentControl)?.Dispose();
            // Listeners are removed in the reverse order of RegisterEvent.
            UnregisterEvent();
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new SidebarFirstscreen(parent, instanceId);
        }

        public bool OnTimer()
        {
            ReloadChild();
            return false;
        }

        public void OnCategoryChanged()
        {
            StartReloadChildTimer();
        }

        public void OnDisclaimerChanged(object arg)
        {
            FSLogger.DebugC("");
            // A disclaimer change reloads children only when the disclaimer is not in its
            // default-agreed state.
            if (!Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
            {
                StartReloadChildTimer();
            }
        }

        public void UpdateRuntimeFocus(string id, long timestamp)
        {
            // The first call always updates, because categoryReady is false. After that, it
            // updates only when SetRuntimeFocus returns true.
            if (((CurrentElement as SidebarFirstScreenElement)?.SetRuntimeFocus(id, timestamp) == true) || !categoryReady)
            {
                FSLogger.InfoC("update (runtime focus: %s1)", id);
                if (IsMainThread())
                {
                    CurrentElement.Update();
                    UpdateItem();
                    NotifyCategoryReady();
                }
                else
                {
                    // Off the main thread, the same three steps are posted through FSEventManager,
                    // and CurrentElement is read when the posted action runs.
                    FSEventManager.Send(o =>
                    {
                        CurrentElement.Update();
                        UpdateItem();
                        NotifyCategoryReady();
                    }, new FSEventManager.Object(null));
                }
            }
        }

        //BPI Events
        public void OnBPIEvent(BPIEvent e)
        {
            FSLogger.InfoC("%s1", FSLogger.GetEnumName(e));
            switch (e)
            {
                case BPIEvent.RequestSwitchPage:
                    if (Singleton<AddToHomeManager>.GetInstance().HasAddInfo(AddToHomeManager.AddType.Tile))
                    {
                        FSLogger.InfoC("Request to change category to add tile");
                        Singleton<AddToHomeManager>.GetInstance().SwitchPageAndAddComponent(AddToHomeManager.AddType.Tile);
                    }
                    break;
            }
        }
        private void NotifyCategoryReady()
        {
            // The flag is set before the thread starts, so at most one deletion thread is started
            // per instance.
            if (!categoryReady)
            {
                categoryReady = true;
                FSLogger.ErrorC("");
                // A plain background thread waits 10 seconds and then deletes the socket ready
                // file, without blocking the caller.
                var thread = new Thread(new ParameterizedThreadStart(o =>
                {
                    Thread.Sleep(10 * 1000); // in milliseconds
                    HomeSidebarReady.DeleteSocketReadyFile();
                }));
                thread.Start();
            }
        }

        private void RegisterEvent()
        {
            BPIFactory.GetInstance().RegisterEvent(this);
            Singleton<Disclaimer>.GetInstance().RegisterEventHandler(this);
            Singleton<CategoryListManager>.GetInstance().RegisterCategoryChangedListener(this);
        }

        private void UnregisterEvent()
        {
            Singleton<CategoryListManager>.GetInstance().UnregisterCategoryListChangedListener(this);
            Singleton<Disclaimer>.GetInstance().UnregisterEventHandler(this);
            BPIFactory.GetInstance().UnregisterEvent(this);
        }

        private void StartReloadChildTimer()
        {
            try
            {
                // The timer is created and given this handler on first use only; later calls stop
                // the existing timer before restarting it.
                if (reloadTimer == null)
                {
                    // GetTimer can throw; the catch below logs the error, and no reload is
                    // scheduled.
                    reloadTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
                    reloadTimer.SetHandler(this);
                }
                else
                {
                    reloadTimer.Stop(true);
                }
                reloadTimer.Start();
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        private bool IsMainThread()
        {
            // BPI's main thread id is compared with ManagedThreadId; a mismatch is logged with
            // both ids.
            int mainThreadId = BPIFactory.GetInstance().MainThreadID();
            int currentThreadId = Thread.CurrentThread.ManagedThreadId;
            if (mainThreadId != currentThreadId)
            {
                FSLogger.DebugC("ThreadID[%d1]  (Main:[%d2])", currentThreadId, mainThreadId);
                return false;
            }

            return true;
        }
    }
}
