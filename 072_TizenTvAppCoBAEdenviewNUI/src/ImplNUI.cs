/*
 * Implements the view side of the BPI interface on NUI: the host calls its overrides to build and
 * update the page tree, move focus, show popups and switch visibility, and it reports key presses
 * and lifecycle events back to every registered listener. The expected order is Alloc,
 * RegisterApp, Create, Start and then RunApplication, which blocks until the window manager is
 * ready and then runs the app. Start wires the GUI's event callback, the window key handler and
 * the page models. Most request methods check that they run on the thread recorded by the
 * constructor, and that check only logs. Shared state lives in CurrentState, the Singleton
 * registry and the PageModel instances.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.Loader;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.Applications;
using ResourceManager = Tizen.TV.Service.ViewPlugin.Common.ResourceManager;

using GUILib = Tizen.TV.Service.ViewPlugin;
using ViewPlugin = Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.BPI;
using BPIBase = Tizen.TV.Service.CoBA.BPI.BPIBase;
using BPIBase2 = Tizen.TV.Service.CoBA2.BPI.BPIBase2;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA2.BPI;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public class ImplNUI : BPIBase2
    {
        /// <summary>
        /// Captured once in the constructor, after a Tizen context has been installed if the thread
        /// had none.
        /// </summary>
        private readonly SynchronizationContext uiSynchronizationContext;
        private NUIApp nuiApp;

        /// <summary>
        /// Listeners are held through weak references, so registering does not keep a listener
        /// alive; a collected listener is skipped when events are sent.
        /// </summary>
        public override void RegisterEvent(OnBPIListener listener)
        {
            lock (listEvent)
            {
                listEvent.Add(new WeakReference<OnBPIListener>(listener));
            }
        }

        /// <summary>
        /// Drops every entry matching the listener, and also those Ext.Get reports as null, so
        /// unregistering also prunes dead entries.
        /// </summary>
        public override void UnregisterEvent(OnBPIListener listener)
        {
            lock (listEvent)
            {
                listEvent.RemoveAll(item => (Ext.Get(item) == listener) || (Ext.Get(item) == null));
            }
        }


        private ViewController gui = null;
        /// <summary>
        /// Guarded by locking on the list itself in RegisterEvent, UnregisterEvent and
        /// InvokeBPIEvent.
        /// </summary>
        private List<WeakReference<OnBPIListener>> listEvent = new List<WeakReference<OnBPIListener>>();
        private LibraryImpl library = null;

        /// <summary>
        /// The thread that constructs this object becomes the main thread that CheckMainThread
        /// compares against, so Alloc must be called on the UI thread.
        /// </summary>
        public ImplNUI()
        {
            using (new CheckTime("CT:ImplNUI()"))
            {
                CurrentState.MainThreadId = Thread.CurrentThread.ManagedThreadId;
                FSLogger.Debug($"MainThread ID: {CurrentState.MainThreadId}");
                // A Tizen synchronization context is installed only when none exists, so the
                // captured context is never null after this point.
                if (SynchronizationContext.Current == null)
                {
                    TizenSynchronizationContext.Initialize();
                }
                uiSynchronizationContext = SynchronizationContext.Current;
                nuiApp = new NUIApp();
            }
        }

        public override int MainThreadID()
        {
            return CurrentState.MainThreadId;
        }

        /// <summary>
        /// Blocks the calling thread with no timeout, polling every 100 ms until the marker file
        /// exists.
        /// </summary>
        private void WaitForWmReady()
        {
            while(!File.Exists("/run/.wm_ready"))
            {
                Thread.Sleep(100);
                FSLogger.Debug("Waiting for wm_ready...");
            }
        }

        /// <summary>
        /// The three services must be registered before gui is resolved. Destroy and Start use gui
        /// without a null check, so Create must come first.
        /// </summary>
        public override void Create()
        {
            FSLogger.Debug("ImplNUI.Create");
            Singleton.Register(new ViewController());
            Singleton.Register(new WidgetManager());
            Singleton.Register(new FocusMessageManager());
            gui = Singleton.Resolve<ViewController>();
        }

        public override void Destroy()
        {
            FSLogger.Debug("ImplNUI.Destroy");
            using (new CheckTime("CT:ImplNUI Destroy"))
            {
                gui.Stop();
            }
        }

        /// <summary>
        /// Live listeners are copied under the lock and then called outside it, so a listener that
        /// registers or unregisters during OnBPIEvent does not change the list being enumerated.
        /// For example, with three entries of which one has been collected, two calls are made and
        /// logged as (1/2) and (2/2). Dead entries are skipped here but stay in the list.
        /// </summary>
        private void InvokeBPIEvent(BPIEvent e)
        {
            List<OnBPIListener> list = new List<OnBPIListener>();
            lock (listEvent)
            {
                List<WeakReference<OnBPIListener>> tempList = listEvent;

                foreach(WeakReference<OnBPIListener> r in tempList)
                {
                    r.TryGetTarget(out OnBPIListener listener);
                    if (listener != null)
                    {
                        list.Add(listener);
                    }
                }
            }

            int idx = 0;
            foreach (var listener in list)
            {
                idx++;
                FSLogger.Error($"[{e}] Send -> {listener.GetType().Name} ({idx}/{list.Count})");
                listener.OnBPIEvent(e);
            }
            FSLogger.Error($"[{e}] Send Finished");
        }

        /// <summary>
        /// Runs after Create, because it calls gui.Start.
        /// </summary>
        public override void Start()
        {
            FSLogger.CheckTime("GUI Start - START");

            // Lets the GUI library raise BPI events through the same listener fan-out.
            GUIDef.BpiEvent = InvokeBPIEvent;
            // Each call to Start adds another handler here, so starting twice makes
            // PageLoadingCompleted fire twice per load.
            CurrentState.pageLoadingCompleted += () => InvokeBPIEvent(BPIEvent.PageLoadingCompleted);

            FSLogger.CheckTime("GUI Start - 1");
            ViewPlugin.PageModel.GetInstance().EnableUiUpdate();

            // SyncRange is 1 while the models and the GUI start up and is raised to 5 once startup
            // is done.
            ViewPlugin.PageModel.GetInstance().SyncRange = 1;

            FSLogger.CheckTime("GUI Start - 2");
            // The pages' model (011's half) is read from the home services' databases and hears their updates on
            // DGP_STUB, as the Edenview program's NUIApp starts it; the full view keeps the engine's tree.
            Singleton<IPC_Stub>.GetInstance().Initialize();
            Singleton<PresentationData>.GetInstance().PreInitialize();
            Singleton<PresentationData>.GetInstance().Initialize();
            NewPageModel.GetInstance().EnableUiUpdate();
            // The GUI starts only after the IPC stub and presentation data have been initialized.
            gui.Start();

            FSLogger.CheckTime("GUI Start - 3");
            // Key handling is attached last, so no key events reach listeners before the GUI has
            // started.
            Window.Instance.KeyEvent += CbWindowKeyPress;

            FSLogger.CheckTime("GUI Start - END");
            ViewPlugin.PageModel.GetInstance().SyncRange = 5;
        }

        /// <summary>
        /// Maps remote keys to BPI events and sends them through InvokeBPIEvent; keys not listed
        /// return early, so no event is sent for them.
        /// </summary>
        private void CbWindowKeyPress(object source, Window.KeyEventArgs e)
        {
            if (e.Key.State != Key.StateType.Down)
            {
                // throw away other key events, Up, Pressed, Interrupted
                return;
            }

            FSLogger.Debug("KeyEvent : " + e.Key.KeyPressedName);
            using (new CheckTime("CT:KeyEvent " + e.Key.KeyPressedName))
            {
                // Starts at 0. If MultiView is pressed while nuiApp.Hidden is true, no case
                // assigns it, and 0 is still passed to InvokeBPIEvent.
                BPIEvent ev = 0;
                switch(e.Key.KeyPressedName)
                {
                    case "XF86Back":
                        ev = BPIEvent.EXIT_BUTTON_EVENT;
                        break;
                    case "XF86Exit":
                        ev = BPIEvent.KEY_EVENT;
                        break;
                    case "XF86Home":
                        ev = BPIEvent.HOME_KEY_EVENT;
                        break;
                    case "XF86Display":
                        ev = BPIEvent.SOURCE_KEY_EVENT;
                        // Before the source key event is sent, the system tile, then s/source,
                        // then s/source.layer are synced in turn, each only if the previous one
                        // succeeded. If all three succeed the log reads "Sync Success - All Source
                        // Components"; if the first fails it reads "Sync Fail - " followed by the
                        // system tile id.
                        using (new CheckTime("Sync Source"))
                        {
                            string sync_result = "Sync Fail - " + GUIDef.SYSTEM_TILE_ID;
                            if (ViewPlugin.PageModel.GetInstance().SyncChild(GUIDef.SYSTEM_TILE_ID))
                            {
                                if (ViewPlugin.PageModel.GetInstance().SyncChild("s/source"))
                                {
                                    sync_result = "Sync Fail - s/source.layer";
                                    if (ViewPlugin.PageModel.GetInstance().SyncChild("s/source.layer"))
                                    {
                                        sync_result = "Sync Success - All Source Components";
                                    }
                                }
                            }
                            FSLogger.Info(sync_result);
                        }
                        break;
                    case "XF86MultiView":
                        if(nuiApp.Hidden == false)
                        {
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.MULTIVIEW_MODE, new ViewEventArgs("multiview_key"));
                            ev = BPIEvent.HAMBURGER_BUTTON_EVENT;
                        }
                        break;
                    default:
                        return;
                }
                InvokeBPIEvent(ev);
            }
        }

        /// <summary>
        /// UI updates are disabled before the GUI stops. The null-conditional call allows Stop to
        /// run even when Create never ran.
        /// </summary>
        public override void Stop()
        {
            ViewPlugin.PageModel.GetInstance().DisableUiUpdate();
            gui?.Stop();
        }

        /// <summary>
        /// Only logs an exception when called off the main thread; it never throws, and the caller
        /// carries on.
        /// </summary>
        private void CheckMainThread()
        {
            int tid = Thread.CurrentThread.ManagedThreadId;
            if (CurrentState.MainThreadId != tid)
            {
                FSLogger.Exception(new Exception($"ImplNUI has been called by ThreadID[{tid}]  (Main:[{CurrentState.MainThreadId}])"));
            }
        }

        /// <summary>
        /// Hides through nuiApp only; unlike Hide(VisibleType.UI) it sends no Hide view event and
        /// leaves keepHideState unchanged.
        /// </summary>
        public override void Pause()
        {
            CheckMainThread();
            nuiApp.StartHide();
        }

        public override void SetWindowVisible(bool visible, bool keepVisible)
        {
            CheckMainThread();
            nuiApp.SetWindowVisible(visible, keepVisible);
        }

        /// <summary>
        /// The child list is logged only when it is a List&lt;string&gt;; any other type reaches
        /// PageModel.AddItem as null.
        /// </summary>
        public override void AddItem(Entity parent, Entity entity, object childList, bool force = false)
        {
            FSLogger.Debug("entity=" + entity?.ID + " parent=" + parent?.ID + " ");

            if (childList is List<string> list)
            {
                var i = 0;
                foreach (var s in list)
                {
                    FSLogger.Debug($"ChildList -{i++} :{s}");
                }
            }

            Tile tree = PageModel.GetInstance().AddItem(parent, entity, childList as List<string>, force);
            // When the root entity s/firstscreen is added with no parent, the returned tree
            // becomes the full view's root and its current element's title becomes the app title.
            if (parent == null && entity?.ID == "s/firstscreen" && tree != null)
            {
                Singleton.Resolve<FullViewModel>()?.SetRoot(tree);
                CurrentState.APP_TITLE = tree.CurrentElement?.Title;
            }
        }

        public override void UpdateItem(Entity entity, Entity replace = null)
        {
            FSLogger.Debug("entity=" + entity?.ID + ", replace=" + replace?.ID);
            PageModel.GetInstance().UpdateItem(entity, replace);
        }

        public override void UpdateChild(Entity entity, object childList)
        {
            FSLogger.Debug("entity=" + entity?.ID);
            // A childList that is not a List<string> becomes null here.
            List<string> list = childList as List<string>;
            PageModel.GetInstance().UpdateChild(entity, list);
        }

        /// <summary>
        /// Throws while a bulk operation is active; otherwise returns false when the GUI has not
        /// been created.
        /// </summary>
        public override bool RequestMove(Entity entity, bool timeout = false)
        {
            FSLogger.Debug($"entity={entity?.ID} Timeout:{timeout}");
            CheckMainThread();

            if (BulkOperationTracker.IsActive())
            {
                throw new Exception("Don't support RequestMove during bulk operation");
            }

            return gui?.RequestMove(entity, timeout) ?? false;
        }

        public override bool RequestMenu(Entity entity)
        {
            FSLogger.Debug("entity=" + entity?.ID);
            CheckMainThread();
            return gui?.RequestMenu(entity) ?? false;
        }

        public override void RequestLoadPage(Entity entity)
        {
            FSLogger.Debug("entity=" + entity?.ID);
            CheckMainThread();
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.REQUEST_LOADPAGE, new ViewEventArgs(entity?.ID, true));
        }

        /// <summary>
        /// Returns true even when gui is null or curr is not a Tile, in which case SetFocus
        /// receives null or nothing is called.
        /// </summary>
        public override bool SetFocus(object curr)
        {
            FSLogger.Debug("ImplNUI.SetFocus ID=" + (curr as Tile)?.ID + ((gui == null) ? " null":" not null"));
            CheckMainThread();
            gui?.SetFocus(curr as Tile);
            return true;
        }

        public override bool IsOnScreen(object curr)
        {
            return true;
        }

        public override bool IsVisible(object curr)
        {
            return true;
        }

        public override bool ShowMenu()
        {
            CheckMainThread();
            return false;
        }

        /// <summary>
        /// Returns null while the UI is not shown, even if a focused tile is recorded.
        /// </summary>
        public override Entity FocusedEntity()
        {
            CheckMainThread();

            FSLogger.Debug($"focusedTile = {CurrentState.FocusedTile?.ID}, Shown = {CurrentState.Shown}");
            if (CurrentState.Shown)
                return PageModel.GetInstance().MapEntity(CurrentState.FocusedTile);
            else
                return null;
        }

        public override void SetPriorityHandler(PriorityHandler handler)
        {
            PageModel.GetInstance().SetPriorityHandler(handler);
        }

        public override void SetRequestHandler(RequestHandler handler)
        {
            RequestManager.GetInstance().SetRequestHandler(handler);
        }

        public override void SetGetURLHandler(GetPathHandler handler)
        {
            FSLogger.Debug("ImplNUI.SetGetURLHandler");
            CheckMainThread();
            PageModel.GetInstance().SetGetURLHandler(handler);
        }

        public override void SetCheckShowStatusHandler(CheckShowStatusHandler handler)
        {
            FSLogger.Debug("ImplNUI.SetCheckShowStatusHandler");
            CheckMainThread();
            nuiApp?.SetCheckShowStatusHandler(handler);
        }

        public override void SetUseDoneImageHandler(UseDoneImageHandler handler)
        {
            FSLogger.Debug("");

            PageModel.GetInstance().SetUseDoneHandler(handler);
        }

        /// <summary>
        /// Only logs the directory; nothing is stored.
        /// </summary>
        public override void SetResourceRootDir(string dir)
        {
            FSLogger.Debug(dir ?? "");
        }

        /// <summary>
        /// Starts loading the resource assemblies in the background and constructs the instance
        /// without waiting, so loading may still be in progress when this returns.
        /// </summary>
        public static ImplNUI Alloc()
        {
            FSLogger.Debug("ImplNUI.Alloc");
            LoadResources();
            return new ImplNUI();
        }

        public override void NotifyDownloadDone(string url)
        {
            FSLogger.Debug($"ImplNUI.NotifyDownloadDone " + url);
            CheckMainThread();
            PageModel.GetInstance().NotifyDownloadDone(url);
        }

        public override void RegisterApp(BPIMain app)
        {
            nuiApp.RegisterApp(app);
        }

        /// <summary>
        /// Waits for the window manager marker before handing control to nuiApp.Run, so this call
        /// does not return while the marker is absent.
        /// </summary>
        public override void RunApplication(string[] args)
        {
            WaitForWmReady();
            FSLogger.CheckTime("wm_ready");
            nuiApp.Run(args);
        }

        public override void ShowMessageBox(MessageBox msgBox)
        {
            CheckMainThread();
            Singleton.Resolve<WidgetManager>().ShowMessageBox(msgBox);
        }

        public override void ShowToastPopup(ToastPopup toastPopup)
        {
            CheckMainThread();
            Singleton.Resolve<WidgetManager>().ShowToastPopup(toastPopup);
        }

        public override void ShowToastDebugPopup(ToastPopup toastPopup)
        {
            CheckMainThread();
            Singleton.Resolve<WidgetManager>().ShowToastDebugPopup(toastPopup);
        }

        public override RemoteType RemoteType()
        {
            return CurrentState.LastInputRemoteType;
        }

        /// <summary>
        /// Created on the first call and reused for later calls.
        /// </summary>
        public override Tizen.TV.Service.CoBA.BPI.Library.LibraryBase GetLibrary()
        {
            if(library == null)
            {
                library = new LibraryImpl();
            }
            return library;
        }

        public override Tizen.Applications.DirectoryInfo DirInfo()
        {
            return nuiApp.DirectoryInfo;
        }

        public override ApplicationInfo AppInfo()
        {
            return nuiApp.ApplicationInfo;
        }

        public override bool IsMenuVisible()
        {
            return false;
        }

        public override bool IsMessageBoxVisible()
        {
            return MessageBoxView.Instance.IsVisible();
        }

        public override bool IsMovingMode()
        {
            return CurrentState.MovingState;
        }

        public override bool RegisterViewFactory(object viewFactory)
        {
            FSLogger.Debug("Not support External View.");
            return false;
        }

        public override bool UnregisterViewFactory(object viewFactory)
        {
            FSLogger.Debug("Not support External View.");
            return false;
        }

        /// <summary>
        /// While the returned tracker is active, RequestMove throws.
        /// </summary>
        public override global::System.IDisposable NewBulkOperation()
        {
            CheckMainThread();
            return new BulkOperationTracker(this);
        }

        /// <summary>
        /// Switches PageModel and the registered ViewController together so that both stay in the
        /// same update state; the controller is resolved with a null check.
        /// </summary>
        internal void SetUiUpdateEnabled(bool enabled)
        {
            FSLogger.Debug($"ImplNUI.SetUiUpdateEnabled {enabled}");
            if (enabled)
            {
                PageModel.GetInstance().EnableUiUpdate();
                Singleton.Resolve<ViewController>()?.EnableUiUpdate();
            }
            else
            {
                PageModel.GetInstance().DisableUiUpdate();
                Singleton.Resolve<ViewController>()?.DisableUiUpdate();
            }
            FSLogger.Debug($"ImplNUI.SetUiUpdateEnabled done {enabled}");
        }

        /// <summary>
        /// Runs on the thread pool, and any exception is only logged. The resource logic assembly
        /// is loaded before the text resource assembly, and if the first load throws, the second is
        /// not tried.
        /// </summary>
        private static void LoadResources()
        {
            Task.Run(() =>
            {
                try
                {
                    FSLogger.Debug("LoadResources");

                    // Each file name is appended to this path with no separator, so the path
                    // itself must end with one.
                    string LIB_PATH = Globals.SHARED_LIB_PATH;

                    // load resource_logic
                    FSLogger.Debug("Load dll path : " + LIB_PATH + " / " + Globals.RESOURCE_LOGIC_DLL);
                    AssemblyLoadContext.Default.LoadFromAssemblyPath(LIB_PATH + Globals.RESOURCE_LOGIC_DLL);

                    // load text_resource
                    FSLogger.Debug("Load dll path : " + LIB_PATH + " / " + Globals.TEXT_RESOURCE_DLL);
                    AssemblyLoadContext.Default.LoadFromAssemblyPath(LIB_PATH + Globals.TEXT_RESOURCE_DLL);

                    FSLogger.Debug("resource load done");
                }
                catch (Exception e)
                {
                    FSLogger.Error("Exception: " + e.Message);
                }
            });
        }

        /// <summary>
        /// UI sends a Show view event, starts the show and clears keepHideState. WINDOW_AND_UI
        /// raises the window and sends the same event but does not call StartShow. WINDOW only
        /// raises and leaves keepHideState as it is. Any other value throws.
        /// </summary>
        public override void Show(VisibleType type)
        {
            FSLogger.Debug($"Show VisibleType {type}");
            switch (type)
            {
                case VisibleType.WINDOW:
                    Window.Instance.Raise();
                    break;
                case VisibleType.UI:
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Show, null);
                    nuiApp.StartShow();
                    nuiApp.keepHideState = false;
                    break;
                case VisibleType.WINDOW_AND_UI:
                    Window.Instance.Raise();
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Show, null);
                    nuiApp.keepHideState = false;
                    break;
                default:
                    throw new Exception("Unknown VisibleType : " + type.ToString());
            }
        }

        /// <summary>
        /// Mirrors Show: UI and WINDOW_AND_UI set keepHideState and hide widgets, and only UI calls
        /// StartHide. WINDOW only lowers the window. Any other value throws.
        /// </summary>
        public override void Hide(VisibleType type)
        {
            FSLogger.Debug($"Hide VisibleType {type}");
            switch (type)
            {
                case VisibleType.WINDOW:
                    Window.Instance.Lower();
                    break;
                case VisibleType.UI:
                    nuiApp.StartHide();
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Hide, null);
                    nuiApp.keepHideState = true;
                    Singleton.Resolve<WidgetManager>().HideWidget();
                    break;
                case VisibleType.WINDOW_AND_UI:
                    Window.Instance.Lower();
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Hide, null);
                    nuiApp.keepHideState = true;
                    Singleton.Resolve<WidgetManager>().HideWidget();
                    break;
                default:
                    throw new Exception("Unknown VisibleType : " + type.ToString());
            }
        }

        public override int WindowID()
        {
            return Tizen.TV.FLUX.TVWindow.GetResourceID(Window.Instance);
        }

        public override void RegisterWidget(ExternalWidget widget)
        {
            Singleton.Resolve<WidgetManager>().RegisterWidget(widget);
        }


        public override void UnregisterWidget(ExternalWidget widget)
        {
            Singleton.Resolve<WidgetManager>().UnregisterWidget(widget);
        }

        /// <summary>
        /// Auto-hide is turned off only when both visible and keepVisible are true. For example,
        /// visible true with keepVisible false calls SetAutoHide(true), and visible false turns
        /// auto-hide on whatever keepVisible is.
        /// </summary>
        public override void VisibleChange(bool visible, bool ani = true, DimType type = DimType.TYPE_FULL, bool keepVisible = false)
        {
            GUIDef.SetAutoHide(!(visible & keepVisible));
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.VISIBLECHANGE, new ViewEventArgs(visible, type));
        }
    }
}
