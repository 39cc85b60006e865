/*
 * VRView implements BPIBase on top of an NUIApp. Entity add and update calls are filtered to IDs
 * containing either setting-layer substring and passed on to EntityMgr, while many other members
 * only log and return a fixed value. Listeners are held as weak references in a list guarded by
 * locking that list. Start ties EventMgr's UI events and the NUIApp's BpiEvent to InvokeBPIEvent,
 * which copies the live listeners and then calls each one. The constructing thread's ID is kept so
 * CheckMainThread can log calls made from other threads, and RunApplication starts background
 * vconf reads before running the app.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Tizen.Applications;
using Tizen.TV.Application;
using Tizen.TV.Device;
using Tizen.TV.Service.ContentService;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    public class VRView : BPIBase
    {
        private readonly NUIApp nuiApp;
        /// <summary>
        /// Set once in the constructor from the thread that builds the view, and compared against
        /// the current thread in CheckMainThread. The check only means something if the constructor
        /// runs on the thread that drives the UI.
        /// </summary>
        private readonly int mainThreadID = 0;
        /// <summary>
        /// Weak references let a registered listener still be collected. Entries whose target is
        /// gone are skipped in InvokeBPIEvent and dropped by UnregisterEvent. Every add, remove and
        /// iteration locks this list object.
        /// </summary>
        private readonly List<WeakReference<OnBPIListener>> listEvent = new List<WeakReference<OnBPIListener>>();
        /// <summary>
        /// Filled in lazily from the WidgetLoader singleton on the first resume-show event.
        /// </summary>
        private WidgetLoader instanceLoader = null;
        /// <summary>
        /// Created on the first GetLibrary call, and the same instance is returned after that.
        /// </summary>
        private LibraryImpl library = null;

        public VRView()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] VRView START");
            // Read before the NUIApp is created, so the stored ID is that of the caller of the
            // constructor.
            mainThreadID = Thread.CurrentThread.ManagedThreadId;
            CommLogger.InfoC($"MainThread ID: {mainThreadID}");
            nuiApp = new NUIApp();
            nuiApp.SetNUIAppHander(ref nuiApp);
            CommLogger.InfoC("[PERFORMANCE_TEST] VRView END");
        }

        /// <summary>
        /// Each call builds a new view, and so a new NUIApp too.
        /// </summary>
        public static VRView Alloc()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] Alloc");
            return new VRView();
        }

        public object AddItem(object parent, Entity entity)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] AddItem START");
            // A null entity fails both tests because the whole null-conditional chain yields null,
            // and null == true is false. Both substrings are needed: "s/hotel.setting.layer.x"
            // does not contain "s/setting.layer.", since "setting" there follows "hotel." and not
            // "s/".
            if (entity?.ID.Contains("s/setting.layer.") == true || //QAView layer
                entity?.ID.Contains("s/hotel.setting.layer.") == true)
            {
                CommLogger.InfoC($"-----------Add Item: {entity?.ID}, {entity?.Visible}, {entity?.Elements?.Length}------------");
                PrintElmLog(entity);
                CheckMainThread();
                EntityMgr.Instance.OnStart(entity);
                CommLogger.InfoC($"{ViewTypes.viewType}, {TVProductCheck.IsFreestyle()}, {TVProductCheck.IsSmartMonitor()}");
                // The exit timer starts only when the current view type is the setting view, using
                // ResourceDef.ExitSeconds and a normal exit.
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SETTING)
                {
                    CommLogger.InfoC("Start timer!!");
                    ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                }
            }
            // Called for every entity, matched or not, and even when entity is null. The entity
            // itself is returned as the item handle, so later calls receive Entity objects as
            // their parent, previous and curr arguments.
            EntityMgr.Instance.OnCreateDictionary(entity, parent);
            CommLogger.InfoC("[PERFORMANCE_TEST] AddItem END");
            return entity;
        }

        public Tizen.Applications.ApplicationInfo AppInfo()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] AppInfo");
            return nuiApp.ApplicationInfo;
        }

        public void Create()
        {
            CommLogger.Error("[PERFORMANCE_TEST] Create");
        }

        public void Destroy()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] Destroy");
        }

        public DirectoryInfo DirInfo()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] DirInfo");
            return nuiApp.DirectoryInfo;
        }

        /// <summary>
        /// Returns EntityMgr's focused entity directly; the off-thread check only logs and never
        /// blocks the call.
        /// </summary>
        public Entity FocusedEntity()
        {
            CommLogger.InfoC($"[PERFORMANCE_TEST] FocusedEntity {EntityMgr.Instance.FocusedEntityId}");
            CheckMainThread();
            return EntityMgr.Instance.FocusedEntityId;
        }

        public Tizen.TV.Service.CoBA.BPI.Library.LibraryBase GetLibrary()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] GetLibrary START");
            if (library == null)
            {
                library = new LibraryImpl();
            }
            CommLogger.InfoC("[PERFORMANCE_TEST] GetLibrary END");
            return library;
        }

        public void Hide(VisibleType type)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] Hide");
        }

        public object InsertItem(object parent, object previous, Entity entity)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] InsertItem");
            CheckMainThread();
            return null;
        }

        /// <summary>
        /// These queries ignore their arguments and return constants: menu visible, moving mode, on
        /// screen and visible give true, and message box visible gives false.
        /// </summary>
        public bool IsMenuVisible()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] IsMenuVisible");
            return true;
        }

        public bool IsMessageBoxVisible()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] IsMessageBoxVisible");
            return false;
        }

        public bool IsMovingMode()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] IsMovingMode");
            return true;
        }

        public bool IsOnScreen(object curr)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] IsOnScreen");
            return true;
        }

        public bool IsVisible(object curr)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] IsVisible");
            return true;
        }

        public int MainThreadID() => mainThreadID;

        /// <summary>
        /// The casts expect the Entity handles returned by AddItem; any other object type throws
        /// InvalidCastException. A null previous is logged as a move to the first position.
        /// EntityMgr is called only when both parent and current are non-null, and the method
        /// returns true in every case.
        /// </summary>
        public bool MoveItem(object parent, object previous, object curr)
        {
            var pre = (Entity)previous;
            var cur = (Entity)curr;
            var par = (Entity)parent;
            CommLogger.InfoC("[PERFORMANCE_TEST] MoveItem " + par?.ID + " , " + pre?.ID + ", " + cur?.ID + ".");
            if (previous == null)
                CommLogger.InfoC("Move to first !!");
            if (parent != null && cur != null)
                EntityMgr.Instance.OnMoveItem(par, cur, pre);
            return true;
        }

        public IDisposable NewBulkOperation()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] NewBulkOperation");
            CheckMainThread();
            return null;
        }

        public void NotifyDownloadDone(string url)
        {
            CommLogger.InfoC($"[PERFORMANCE_TEST] NotifyDownloadDone " + url);
            CheckMainThread();
        }

        public void Pause()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] Pause");
            CheckMainThread();
        }

        public void RegisterApp(BPIMain app)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] RegisterApp START");
            nuiApp.RegisterApp(app);
            CommLogger.InfoC("[PERFORMANCE_TEST] RegisterApp END");
        }

        /// <summary>
        /// Nothing checks for duplicates, so a listener registered twice holds two entries and
        /// receives each event twice until UnregisterEvent removes both.
        /// </summary>
        public void RegisterEvent(OnBPIListener listener)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] RegisterEvent START");
            lock (listEvent)
            {
                listEvent.Add(new WeakReference<OnBPIListener>(listener));
            }
            CommLogger.InfoC("[PERFORMANCE_TEST] RegisterEvent END");
        }

        public bool RegisterViewFactory(object viewFactory)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] RegisterViewFactory");
            return false;
        }

        /// <summary>
        /// Stored in the static CobaExten.ExWidget, which VisibleChange uses when the view is
        /// hidden.
        /// </summary>
        public void RegisterWidget(ExternalWidget widget)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] RegisterWidget");
            CobaExten.ExWidget = widget;
        }

        public RemoteType RemoteType()
        {
            CommLogger.InfoC($"[PERFORMANCE_TEST] RemoteType {CobaExten.remoteType}");
            return CobaExten.remoteType;
        }

        public bool RemoveItem(object curr)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] RemoveItem");
            CheckMainThread();
            return true;
        }

        public bool RequestMove(object obj, bool timeout = false)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] RequestMove");
            CheckMainThread();
            return true;
        }

        /// <summary>
        /// VconfPreloading is async void and is not awaited. It returns at its first await, so
        /// nuiApp.Run starts while the reads continue on a thread-pool task.
        /// </summary>
        public void RunApplication(string[] args)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] RunApplication START");
            VconfPreloading();
            nuiApp.Run(args);
            CommLogger.InfoC("[PERFORMANCE_TEST] RunApplication END");
        }

        public void SetCheckShowStatusHandler(CheckShowStatusHandler handler)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] SetCheckShowStatusHandler");
            CheckMainThread();
            nuiApp?.SetCheckShowStatusHandler(handler);
        }

        public bool SetFocus(object curr)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] SetFocus");
            CheckMainThread();
            return true;
        }

        public void SetGetURLHandler(GetPathHandler handler)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] SetGetURLHandler");
        }

        public void SetResourceRootDir(string dir)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] SetResourceRootDir: " + dir);
        }

        public void SetUseDoneImageHandler(UseDoneImageHandler handler)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] SetUseDoneImageHandler");
        }

        public void SetWindowVisible(bool visible, bool keepVisible)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] SetWindowVisible");
            CheckMainThread();
        }

        public void Show(VisibleType type)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] Show");
        }

        public bool ShowMenu()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] ShowMenu");
            CheckMainThread();
            return true;
        }

        public void ShowMessageBox(MessageBox msgBox)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] ShowMessageBox " + msgBox.Contents() + ", " + msgBox.Title());
            CheckMainThread();
            CbMessageBox.Instance.Show(msgBox);
        }

        public void ShowToastDebugPopup(ToastPopup toastPopup)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] ShowToastDebugPopup");
        }

        public void ShowToastPopup(ToastPopup toastPopup)
        {
            CommLogger.InfoC($"[PERFORMANCE_TEST] ShowToastPopup START: {toastPopup.ImageUrl()},{toastPopup.Message()}, {toastPopup.ToastType()}");
            CheckMainThread();
            // A toast with no image URL uses the text popup; any non-null URL routes it to the
            // image popup view.
            if (toastPopup.ImageUrl() == null)
            {
                ToastPopupView.Instance.Show(toastPopup);
            }
            else
            {
                ToastImagePopupView.Instance.Show(toastPopup);
            }
            CommLogger.InfoC($"[PERFORMANCE_TEST] ShowToastPopup END");
        }

        public void Start()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] Start START");
            // Each Start call adds another subscription, so calling it twice would deliver every
            // UI event and BPI event twice to the listeners.
            EventMgr.Instance.UIShowEvent += OnUIShowEvent;
            EventMgr.Instance.UIHideEvent += OnUIHideEvent;
            EventMgr.Instance.UIResumShowEvent += OnUIResumShowEvent;
            // Events raised by the NUIApp go straight to InvokeBPIEvent, with no mapping step.
            nuiApp.BpiEvent += InvokeBPIEvent;
            CommLogger.InfoC("[PERFORMANCE_TEST] Start END");
        }

        public void Stop()
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] Stop");
        }

        public void UnregisterEvent(OnBPIListener listener)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] UnregisterEvent START");
            lock (listEvent)
            {
                // Removes every entry for this listener, along with any entry for which Ext.Get
                // returns null, so stale weak references are also cleaned out here.
                listEvent.RemoveAll(item => Ext.Get(item) == listener || Ext.Get(item) == null);
            }
            CommLogger.InfoC("[PERFORMANCE_TEST] UnregisterEvent END");
        }

        public bool UnregisterViewFactory(object viewFactory)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] UnregisterViewFactory");
            return false;
        }

        /// <summary>
        /// Clears the stored widget whatever argument is passed.
        /// </summary>
        public void UnregisterWidget(ExternalWidget widget)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] UnregisterWidget");
            CobaExten.ExWidget = null;
        }

        public bool UpdateItem(object curr, Entity entity)
        {
            // A null entity counts as success with no work done. Only entities that pass the same
            // ID filter as AddItem reach EntityMgr.OnUpdate, and the result is true in every case.
            if (entity == null)
            {
                return true;
            }

            if (entity?.ID.Contains("s/setting.layer.") == true || //QAView layer
                entity?.ID.Contains("s/hotel.setting.layer.") == true)
            {
                CommLogger.InfoC($"-----------Update Item: {entity?.ID}, {entity?.Visible}, {entity?.Elements?.Length}------------");
                PrintElmLog(entity);
                CheckMainThread();
                CommLogger.InfoC("UpdateItem entity=" + entity?.ID + ", " + entity?.ClassID + ", " + entity?.InstanceID);
                EntityMgr.Instance.OnUpdate(entity);
            }
            return true;
        }

        /// <summary>
        /// Only the hide path acts; ani, type and keepVisible are ignored. On hide, the registered
        /// widget gets OnHide, then EventMgr receives a setting focus-in with the value 0.
        /// </summary>
        public void VisibleChange(bool visible, bool ani = true, DimType type = DimType.QAVIEW, bool keepVisible = false)
        {
            CommLogger.InfoC("[PERFORMANCE_TEST] VisibleChange");
            // call onHide for hiding login webview when the Qaview is closing
            if (!visible)
            {
                CobaExten.ExWidget?.OnHide();
                EventMgr.Instance.OnSettingFocusInEventHandler(0);
            }
        }

        public int WindowID()
        {
            CommLogger.InfoC($"[PERFORMANCE_TEST] WindowID");
            return nuiApp.WindowID();
        }

        /// <summary>
        /// Each key is read and the result discarded; the out locals are never used. Because the
        /// reads run inside Task.Run, they don't block the thread that called RunApplication.
        /// </summary>
        private static async void VconfPreloading()
        {
            await Task.Run(() =>
            {
                Vconf.GetString("db/function-osd/virtualremote_states");
                Vconf.GetString("memory/appfw/current_partial_appid");
                Vconf.GetString("memory/appfw/current_fullscreen_appid");
                Vconf.GetString("db/menu_widget/language");
                Vconf.GetString("db/dotnet/tizen_api_path");
                Vconf.GetString("db/dotnet-tv/tizen_api_path");
                Vconf.GetInt("db/sdk/emulator", out int emulator);
                Vconf.GetInt("db/system/country", out int country);
                Vconf.GetString("db/mw/mso_config");
                Vconf.GetString("db/mvpd_list/is_ipcontrol");
                Vconf.GetString("db/mvpd_list/selected_mvpd");
                Vconf.GetString("db/appfw/overlay_home_appid");
                Vconf.GetString("db/menu_widget/regionformat");
                Vconf.GetInt("db/setting/accessibility/font_size", out int font_size);
                Vconf.GetString("db/homedatacontrol/disclaimeragrees");
                Vconf.GetString("db/comss/countrycode");
                Vconf.GetInt("db/menu/system/accessibility/highcontrast", out int highcontrast);
                Vconf.GetInt("db/menu/system/accessibility/focuszoom", out int focuszoom);
                Vconf.GetInt("memory/menu/network/screenmirroring/tv_access_status", out int screenmirroring);
                Vconf.GetBool("db/menu/system/accessibility/slow_key_repeat", out bool accessibility);
                Vconf.GetInt("db/sysman/rotation_state", out int sysman);
                Vconf.GetString("memory/multiscreen/info");
                Vconf.GetInt("memory/function-osd/number_pad_show", out int number_pad_show);
                Vconf.GetInt("memory/function-osd/virtual_remote_show", out int virtual_remote_show);
                Vconf.GetString("memory/eden/source/current_source");
                Vconf.GetInt("db/mbr/activityindex", out int mbr);
                Vconf.GetString("memory/wrt/most_recent_foreground");
                Vconf.GetString("memory/volt/last_service");
                Vconf.GetInt("memory/epg/guide_show", out int guide_show);                
                Vconf.GetBool("db/multi-assistant/aov_normal_off", out bool aov_normal_off);
                Vconf.GetString("memory/wizard/wizard_mode");
                Vconf.GetBool("memory/org.tizen.ug-mheg/numeric-key-active", out bool numeric_key_active);
                Vconf.GetBool("memory/hbbtv/numerical-keys-registered", out bool numerical_keys_registered);
                Vconf.GetInt("db/menu/support/use_mode", out int use_mode);
                Vconf.GetString("db/theme/theme-type");
                Vconf.GetString("db/theme/theme-path");
                Vconf.GetBool("db/setting/accessibility/tts", out bool vconf_tts);
                Vconf.GetString("db/multi-assistant/default_assistant_appid");
                Vconf.GetInt("memory/volt/firstscreen_state", out int firstscreen_state);
                Vconf.GetString("db/quicksetting/list");
                Vconf.GetString("memory/mledmultiview/status");
                Vconf.GetInt("db/bluetooth/status", out int bluetooth_status);
                Vconf.GetInt("file/private/sound/feature/SpeakerSelection", out int system_speaker_selection);
                Vconf.GetString("db/menu/network/network_type");
                Vconf.GetInt("memory/dnet/status", out int dnet_status);
                Vconf.GetInt("memory/tvs-ht-service/is_ready", out int arc_status);
            });
        }

        private void PrintElmLog(Entity entity)
        {
            // Returns early when the entity or its element array is null, so the loop below can
            // index Elements.
            if (entity == null || entity?.Elements == null)
            {
                CommLogger.InfoC("Null data!");
                return;
            }
            CommLogger.InfoC("Current: " + entity?.CurrentElement?.UIJson);
            for (int i = 0; i < entity?.Elements?.Length; i++)
                CommLogger.InfoC($"[${i}]: {entity?.Elements[i]?.UIJson}");
            CommLogger.InfoC("-----------------------------------------------------------------------");
        }

        /// <summary>
        /// Only logs. An off-thread call is neither rejected nor moved to the main thread, so the
        /// caller goes on as normal.
        /// </summary>
        private void CheckMainThread()
        {
            int id = Thread.CurrentThread.ManagedThreadId;
            if (mainThreadID != id)
            {
                CommLogger.InfoC($"QAView has been called by ThreadID[{id}]  (Main:[{mainThreadID}])");
            }
        }

        /// <summary>
        /// EventMgr's UI show event is reported to listeners as BPIEvent.ShowFinished.
        /// </summary>
        private void OnUIShowEvent()
        {
            CommLogger.InfoC("[BPIEVENT]: Receive BPI Show event");
            InvokeBPIEvent(BPIEvent.ShowFinished);
        }

        /// <summary>
        /// EventMgr's UI hide event is reported to listeners as BPIEvent.Hide.
        /// </summary>
        private void OnUIHideEvent()
        {
            CommLogger.InfoC("[BPIEVENT]: Receive BPI Hide event");
            InvokeBPIEvent(BPIEvent.Hide);
        }

        /// <summary>
        /// The resume-show event loads the WidgetLoader instance once, then reports BPIEvent.Show.
        /// </summary>
        private void OnUIResumShowEvent()
        {
            CommLogger.InfoC("[BPIEVENT]: Receive BPI Show Finished event");

            if (instanceLoader == null)
            {
                instanceLoader = Singleton<WidgetLoader>.GetInstance();
            }
            InvokeBPIEvent(BPIEvent.Show);
        }

        /// <summary>
        /// Live listeners are copied while the lock is held, and then called after it is released.
        /// This means a callback that registers or unregisters does not change the list being
        /// enumerated, and no listener code runs while the lock is held.
        /// </summary>
        private void InvokeBPIEvent(BPIEvent e)
        {
            CommLogger.InfoC($"[PERFORMANCE_TEST] InvokeBPIEvent START {e}");
            using (var log = new CheckDeadlock($"InvokeBPIEvent:{e}"))
            {
                List<OnBPIListener> iterators = new List<OnBPIListener>();

                lock (listEvent)
                {
                    foreach (var l in listEvent)
                    {
                        // A listener whose target was collected is skipped here but stays in the
                        // list until UnregisterEvent runs.
                        l.TryGetTarget(out OnBPIListener listener);
                        if (listener != null)
                        {
                            iterators.Add(listener);
                        }
                    }
                }

                int cnt = 0;

                foreach (var listener in iterators)
                {
                    cnt++;
                    // Logs each listener's type name and its position, for example " :SomeListener
                    // (2/3)" for the second of three.
                    CommLogger.InfoC($" :{listener.GetType().Name} ({cnt}/{iterators.Count})");
                    listener.OnBPIEvent(e);
                }
            }
            CommLogger.InfoC("[PERFORMANCE_TEST] InvokeBPIEvent END");
        }
    }
}
