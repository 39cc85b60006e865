/*
 * Runs the home-screen TV application on NUI and turns platform lifecycle callbacks, power
 * changes, app-control requests and IPC messages into show and hide decisions for the home UI.
 * Main builds NUIApp, whose constructor starts a background settings preload and initializes
 * services, presentation data and fonts, then waits for the window-manager marker file and runs
 * the app. OnCreate wires the window hider, key registration, power listener, IPC stub and show
 * controller, and either resumes at once on a cold boot or lowers the window. OnResume, OnPause,
 * SetWindowVisible and OnPowerChange share the flags needResume, onResumeFromCreate, need_OnPause,
 * hideBySelf, isStandByMode, isSmartHubKey and powerOnByChannelKey. Each callback reads flags that
 * an earlier one set, so the order of these calls decides which resume and pause work actually
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Text;
using System.Threading;
using System.Diagnostics;

using Tizen.Applications;
using Tizen.Applications.CoreBackend;
using Tizen.NUI.Accessibility;
using Tizen.TV.FLUX.Component;
using Tizen.NUI.BaseComponents;

using Tizen.NUI;
using Tizen.NUI.Binding;

using Tizen.TV.FLUX;
using Tizen.TV.UIFW.UIConfig;

using Tizen.TV.Service.Settings;
using Vconf = Tizen.TV.System.Vconf;

using Tizen.TV.Application;
using Tizen.TV.Application.Window;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.BPI;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.ViewPlugin;
using TVSystem = Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// Application class that also receives power-state changes as an FSPowerManager listener and
    /// IPC calls through IReceived; both listeners are registered in OnCreate and removed in
    /// OnTerminate.
    /// </summary>
    public class NUIApp : FluxApplication, FSPowerManager.IListener, IReceived
    {
        /// <summary>
        /// Starts true. Show sets it false and Hide sets it true; _OnPause and SetWindowVisible
        /// read it to choose between calling Hide and only writing the Invisible state, and the
        /// show-finished timer checks it before doing any work.
        /// </summary>
        public bool Hidden { get; private set; } = true;

        /// <summary>
        /// Created in OnCreate and then used without null checks in OnAppControlReceived,
        /// OnPowerChange, _OnPause and OnTerminate, so those paths expect OnCreate to have run
        /// first.
        /// </summary>
        private CsfsShowController showController = null;

        private WindowHider windowHider;
        /// <summary>
        /// Guards OnPostResume so the window resource id is read, stored and handed to WindManager
        /// only on the first resume of the process.
        /// </summary>
        private bool writeWindowId = false;
        /// <summary>
        /// Built on a parallel thread in OnCreate, so it can still be null while the first resume
        /// runs; every reader checks for null, and Show logs "pm not ready" in that case.
        /// </summary>
        private FSPowerManager pm = null;
        /// <summary>
        /// Created lazily by the first Show and then reused; each later Show restarts it.
        /// </summary>
        private Tizen.NUI.Timer showFinishedTimer = null;

        #region VconfPreloader
        /// <summary>
        /// Reads a fixed set of vconf keys and system-info flags on a thread-pool task and discards
        /// every value. The constructor calls it without waiting, so it overlaps the rest of
        /// construction. Its only lasting effects are the single SetInt below and one log line.
        /// </summary>
        private static async void VconfPreloading()
        {
            await Task.Run(()=>
            {
                int ret;
                bool boolRet;

                Vconf.GetBool("db/setting/auto_rotate_screen", out boolRet);
                Vconf.GetString("db/appfw/overlay_home_appid");
                Vconf.GetString("db/menu_widget/regionformat");
                Vconf.GetInt("db/setting/accessibility/font_size", out ret);
                Vconf.GetString("db/comss/countrycode");
                Vconf.GetInt("memory/menu/system/accessibility/graphiczoom", out ret);
                Vconf.GetInt("db/menu/system/accessibility/highcontrast", out ret);
                Vconf.GetInt("db/menu/system/accessibility/focuszoom", out ret);
                Vconf.GetBool("db/menu/system/accessibility/slow_key_repeat", out boolRet);
                Vconf.GetString("db/theme/theme-type");
                Vconf.GetString("db/theme/theme-path");
                Vconf.GetString("memory/appfw/current_fullscreen_appid");
                Vconf.GetString("memory/appfw/previous_fullscreen_appid");
                Vconf.GetInt("db/was/factory_reset", out ret);
                Vconf.GetInt("db/menu/picture/pip/onoff", out ret);
                Vconf.GetInt("db/menu/system/general/sound_feedback", out ret);
                Vconf.GetString("memory/multiscreen/info");
                Vconf.GetString("memory/boot/dyboost/eden_onfocus");
                Vconf.GetString("memory/eden/recent_app_id");
                Vconf.GetString("memory/volt/last_service");
                Vconf.GetString("db/homedatacontrol/disclaimeragrees");
                Vconf.GetInt("db/homedatacontrol/disclaimer_revised", out ret);
                Vconf.GetBool("db/setting/accessibility", out boolRet);
                Vconf.GetBool("db/menu/security/parental-lock", out boolRet);
                Vconf.GetInt("db/system/country", out ret);
                Vconf.GetInt("db/menu/support/use_mode", out ret);
                Vconf.GetBool("db/setting/accessibility/tts", out boolRet);
                Vconf.GetInt("memory/eden/first_focus_after_coldboot", out ret);
                Vconf.GetInt("memory/eden/activate_status", out ret);
                Vconf.GetInt("db/menu/smart_hub/ontvsetting/auto_start", out ret);
                Vconf.GetInt("memory/eden/display_current_source", out ret);
                // The one write in the preloader: the reset state is set to 1 on every process
                // start.
                Vconf.SetInt("memory/volt/smarthub_reset_state", 1);

                FSLogger.Info($"IsB2BSupport={(FSSystemProperty.IsB2BSupport ? "T" : "F")}, IsAppDownloadable={(FSSystemProperty.IsAppDownloadable ? "T" : "F")}");

                // Read and discarded, like the vconf values above.
                TVSystem.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/the_wall_support");
                TVSystem.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/frame_portrait_mode_support");
                TVSystem.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/display_rotator_supported");
                TVSystem.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.rotation_accessory_support");
                TVSystem.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/sensor.rotation_support");
                TVSystem.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/uifw.support_animation");
            });
        }

        #endregion VconfPreloader

        /// <summary>
        /// Moves through four stages across the lifecycle: PreInitialize and Initialize in the
        /// constructor, Start in OnCreate and Stop in OnTerminate.
        /// </summary>
        private ServiceManager serviceManager = null;

        //-------------------------------------------------
        // Constructor
        //-------------------------------------------------
        public NUIApp() : base(WindowMode.Transparent)
        {
            // preload vconf & system_info for performance & Init logic checking
            VconfPreloading();

            // The two pre-initializations are interleaved in this order: service pre-init, then
            // view-plugin load and presentation pre-init, then service init.
            serviceManager = new ServiceManager();
            serviceManager.PreInitialize();

            Singleton<PresentationData>.GetInstance().LoadViewPlugin();
            Singleton<PresentationData>.GetInstance().PreInitialize();

            serviceManager.Initialize();

            FSLogger.Error("FontPreInitialize Start");
            FontPreInitialize();
            FSLogger.Error("FontPreInitialize END");
        }

        //-------------------------------------------------
        // App's life cycle method
        //-------------------------------------------------

        protected override void OnCreate()
        {
            FSLogger.Error("NUIApp.OnCreate");

            FSLogger.CheckTime("NUIApp.OnCreate - START");
            // OnCreate is split into timed blocks. Service start and preset registration happen
            // before base.OnCreate, and everything that touches Window.Instance comes after it.
            using (var ct = new CheckTime("CT:PreCreate"))
            {
                serviceManager.Start();

                PresetController.RegisterPresets();

                VirtualScreenLinker.Instance().EnableAutoRemoveByRestack();
            }

            base.OnCreate();

            using (var ct = new CheckTime("CT:PostCreate"))
            {
                windowHider = new WindowHider(Window.Instance, this);
                // These global delegates send auto-hide and self-hide requests to the window
                // hider. OnPowerChange and Received use SelfHide(true) to force the home UI away.
                GUIDef.AutoHide = windowHider.SetAutoHideEnabled;
                GUIDef.SelfHide = windowHider.Hide;

                // Keys are registered here, but key events stay ignored until _OnResume calls
                // TVWindow.ReceiveKeyEvent.
                KeyRegistrant.GetInstance().Start(Window.Instance);
                TVWindow.IgnoreKeyEvent(Window.Instance);

                // The power manager and its listener are created on another thread, so
                // OnPowerChange can only start arriving after this task has run.
                FSParallelThread.Task((object o) =>
                {
                    pm = new FSPowerManager();
                    pm.SetListener(this);
                    return null;
                }, null);
                Singleton<IPC_Stub>.GetInstance().Initialize();

                showController = new CsfsShowController();
                // The show controller drives raw window visibility through SetWindowVisible;
                // OnTerminate removes this handler.
                showController.WindowVisible += SetWindowVisible;
                // Called only to create the audio-feedback singleton early; OnResume later plays
                // through it and OnTerminate finishes it.
                Singleton<AudioFeedback>.GetInstance();

                // coldboot
                if (!System.IO.File.Exists("/tmp/firstscreen_done"))
                {
                    // _OnPause writes this marker through CreateFirstscreenFile. The launch is
                    // treated as a cold boot only while the file is missing, which means before
                    // the first pause has written it.
                    FSLogger.Debug("File not created!");
                    CurrentState.IsColdBoot = true;
                    CurrentState.ColdbootMode = true;
                }

                // Registered here and resolved later with Singleton.Resolve; ViewController has to
                // be registered before the Start call in the GUI block below.
                Singleton.Register(new FocusMessageManager());
                Singleton.Register(new WidgetManager());
                Singleton.Register(new ViewController());
            }

            using (var x = new CheckTime("GUI Start"))
            {
                NewPageModel.GetInstance().EnableUiUpdate();

                x.Check("GUI Start - 1");
                Singleton.Resolve<ViewController>().Start();

                x.Check("GUI Start - 2");
                NewPageModel.GetInstance().SyncRange = 2;
                Singleton<PresentationData>.GetInstance().Initialize();
            }
            FSLogger.CheckTime("NUIApp.OnCreate - END");

            // The IPC listener is attached only after the GUI has started; Received reacts to a
            // "Pause" request.
            Singleton<IPC_Stub>.GetInstance().RegisterListener(this);

            // On a cold boot that the show controller wants shown, the resume runs straight from
            // create. onResumeFromCreate makes Show send FocusTo, and needResume=false makes the
            // next OnResume skip _OnResume once. Otherwise the window is lowered and the app waits
            // for a real OnResume.
            if (CurrentState.IsColdBoot && (showController.CheckShowStatus() == CsfsShowController.ShowStatus.Show))
            {
                onResumeFromCreate = true;
                _OnResume();
                needResume = false;
            }
            else
            {
                needResume = true;
                onResumeFromCreate = false;
                Window.Instance.Lower();
            }
        }

        protected override void OnTerminate()
        {
            // Teardown runs inside a deadlock check and mostly reverses OnCreate: keys, IPC
            // listener, view controller, power listener, the show-controller handler, services and
            // audio feedback, with base.OnTerminate last.
            using (new CheckDeadlock("NUIApp.OnTerminate"))
            {
                FSLogger.Error("NUIApp.OnTerminate");

                KeyRegistrant.GetInstance().UnregisterKey();

                Singleton<IPC_Stub>.GetInstance().UnregisterListener(this);
                Singleton.Resolve<ViewController>().Stop();
                pm?.RemoveListener(this);
                pm = null;
                showController.WindowVisible -= SetWindowVisible;
                serviceManager.Stop();

                Singleton<AudioFeedback>.GetInstance().Finish();
                base.OnTerminate();
            }
        }

        /// <summary>
        /// Does the real resume work. OnResume calls it when needResume is true, OnCreate calls it
        /// on a cold-boot show, and SetWindowVisible calls it when kept visible in standby. It
        /// settles recent-app and show-mode state first and then reaches Show through OnPostResume.
        /// </summary>
        private void _OnResume()
        {
            FSLogger.CheckTime("NUIApp.OnResume - START");
            FSLogger.Error("NUIApp.OnResume");

            // Must run before the mode checks below, because it may recompute
            // CurrentState.ShownWithRecentApp, which they read.
            CheckStandByMode();

            base.OnResume();

            if (CurrentState.GetShowModeState(CurrentState.CurrentMode) != ShowModeState.Mini_Home)
            {
                FSLogger.Debug($"CurrentState.CurrentMode -> {FSLogger.GetEnumName(CurrentState.CurrentMode)} ShownWithRecentApp -> {FSLogger.GetEnumName(CurrentState.ShownWithRecentApp)}");
                // The result is "partial" only when ANDROID_TV_FLAG is off, the recent app is
                // Required, the app was not paused while shown, and the media app is running;
                // otherwise it is "full". Example: Required, PausedWithShow=false, media running,
                // flag off gives "partial".
                CurrentState.CurrentShowState = (!GUIDef.ANDROID_TV_FLAG && (CurrentState.ShownWithRecentApp == RecentAppSupportType.Required) && !CurrentState.PausedWithShow && CommonApp.IsRunning("com.quavilor.tv.home.media")) ? "partial" : "full";
                CurrentState.CurrentMode = ShowMode.Full_Home;
            }
            else if (GUIDef.ArgsAppControl?.control?.ContainsKey("entry_point") == true && GUIDef.ArgsAppControl.control["entry_point"] == "smarthub_key")
            {
                // A mini-home resume entered through smarthub_key is promoted to Full_Home like
                // the first branch, but here ANDROID_TV_FLAG is not checked.
                FSLogger.Debug($"CurrentState.CurrentMode -> {FSLogger.GetEnumName(CurrentState.CurrentMode)} ShownWithRecentApp -> {FSLogger.GetEnumName(CurrentState.ShownWithRecentApp)}");
                CurrentState.CurrentShowState = (CurrentState.ShownWithRecentApp == RecentAppSupportType.Required && !CurrentState.PausedWithShow && CommonApp.IsRunning("com.quavilor.tv.home.media")) ? "partial" : "full";
                CurrentState.CurrentMode = ShowMode.Full_Home;

            }
            if (CurrentState.CurrentMode == ShowMode.Full_Home)
            {
                // Full home takes an exclusive AV session and disables settings items; _OnPause
                // releases the session and re-enables the items.
                Singleton<TVServiceController>.GetInstance().TvsExclusiveAVSession(true);
                ManageSettings.DisableItems();
            }
            if (!GUIDef.ANDROID_TV_FLAG)
            {
                if ((CurrentState.CurrentMode == ShowMode.Full_Home) && (CurrentStateManager.SelectedPageTile?.ID == GUIDef.MEDIA_TILE_ID) && (CurrentState.PausedWithShow == false) && (CurrentState.ShownWithRecentApp == RecentAppSupportType.Unsupported))
                {
                    // Set only for full home on the media tile, not paused while shown, with
                    // recent app Unsupported; _OnPause resets it to "0".
                    CurrentState.WindowHintTvsState = "1";
                }
            }

            using (new CheckDeadlock("NUIApp.ReceiveKeyEvent"))
            {
                // Undoes the TVWindow.IgnoreKeyEvent applied in OnCreate, so keys reach the window
                // only from the first resume onward.
                TVWindow.ReceiveKeyEvent(Window.Instance);
            }

            using (new CheckTime("NUIApp.OnResume"))
            {
                // PreResume runs first: view-controller pre-resume and PIP off. PostResume then
                // calls Show and writes the window id once.
                OnPreResume();
                OnPostResume();
            }

            FSLogger.CheckTime("NUIApp.OnResume - END 1");
        }

        /// <summary>
        /// True only for the resume launched directly from OnCreate. Show uses it to send FocusTo
        /// instead of restoring focus, and to ignore the entry point. Hide and _OnPause clear it.
        /// </summary>
        bool onResumeFromCreate = true;
        /// <summary>
        /// Set when power goes from ON to STANDBY. CheckStandByMode consumes it on the next resume,
        /// and IsRecentAppAllowed reads it to decide whether a missing app control counts as return
        /// or exit.
        /// </summary>
        bool isStandByMode = false;
        /// <summary>
        /// Set by PreCheckCategoryPriority from the entry point, then read and cleared by the next
        /// Show.
        /// </summary>
        private bool isSmartHubKey = false;

        /// <summary>
        /// Set at the end of OnPause and cleared by OnResume. The pause callback runs _OnPause only
        /// if the flag is still set, so a resume arriving before that callback runs cancels the
        /// pause work.
        /// </summary>
        private bool need_OnPause = false;
        protected override void OnResume()
        {
            FSLogger.CheckTime("NUIApp.OnResume - START");

            // OnPowerChange sets this flag when it launches the viewer after a channel-key
            // wake-up. The next resume is then skipped entirely, once; an app control received in
            // between clears the flag first.
            if (powerOnByChannelKey)
            {
                powerOnByChannelKey = false;
                FSLogger.Info("NUIApp.OnResume - Skip by channel key boot");
                return;
            }

            need_OnPause = false;

            Vconf.SetInt("memory/eden/activate_status", 1);
            CurrentState.DisableAutoUpdateVideoGeometry = false;
            CurrentState.AutoPlayTimeForTV = CurrentState.AutoPlayType.foreEnd;
            KeyRegistrant.GetInstance().TryRegisterHomeKey();
            Singleton<AudioFeedback>.GetInstance().Play(AudioFeedback.Pattern.BGM_Show);


            // needResume=false means _OnResume has already run from OnCreate or SetWindowVisible.
            // This resume only re-arms the flag instead of running the same work twice.
            if (needResume == false)
            {
                needResume = true;
            }
            else
            {
                _OnResume();
            }
            // Cleared on every resume; Hide sets it again, and _OnPause reads it to decide whether
            // the pause counts as paused-while-shown.
            hideBySelf = false;

            // Normal resumes set both hints to "1"; the standby keep-visible path in
            // SetWindowVisible sets them to "0" instead.
            windowHider.SetBufferFlushHint("1");
            windowHider.SetDeiconifyUpdateHint("1");

            // Runs once per boot when ANDROID_TV_FLAG is set, because IsColdBoot is cleared here.
            if (GUIDef.ANDROID_TV_FLAG && CurrentState.IsColdBoot)
            {
                CurrentState.IsColdBoot = false;

                // The relocation is queued on the event manager. If the viewer window does not
                // exist yet, InvalidOperationException is caught and a WindowAppeared handler is
                // attached to retry when it appears.
                FSEventManager.Send(delegate (FSEventManager.Object o)
                {
                    try
                    {
                        AppManagerExtension.RelocateBelow("com.quavilor.tv.csfs", "org.tizen.tv-viewer");
                        FSLogger.Info("RelocateBelow Succeeded.");
                    }
                    catch (InvalidOperationException ex) // Android TV App is not created yet. Try After it started.
                    {
                        AppWindowExtension.WindowAppeared += ApplicationWindowAppeared;
                        FSLogger.Info("RelocateBelow Failed.");
                    }
                });
            }
            // Only acts when the stored entry point is smarthub_key.
            SetDeviceTracker();

            // Mute registration is skipped during instant-on. A cold boot registers with false;
            // other resumes pass the result of TrySetPanelMuteOnResume. The second argument is
            // false here and true on the standby path in SetWindowVisible.
            if (!CurrentState.IsInstantOn && CurrentState.CurrentMode == ShowMode.Full_Home)
            {
                if (CurrentState.IsColdBoot)
                {
                    Singleton<FSAVMuteControl>.GetInstance().ResigterEventForAvoc(false, false);
                }
                else
                {
                    bool ret = Singleton<TVServiceController>.GetInstance().TrySetPanelMuteOnResume();
                    Singleton<FSAVMuteControl>.GetInstance().ResigterEventForAvoc(ret, false);
                }
            }

            AppControlConverter.SetInReference("resume");

            FSLogger.CheckTime("NUIApp.OnResume - END 2");
        }

        /// <summary>
        /// Retry handler for the viewer relocation. It ignores windows of other applications and
        /// detaches itself after one attempt, whether that attempt succeeds or fails, so there is
        /// at most one retry.
        /// </summary>
        private void ApplicationWindowAppeared(object sender, AppWindowEventArgs args)
        {
            if (args.ApplicationId != "org.tizen.tv-viewer")
                return;
            try
            {
                AppManagerExtension.RelocateBelow("com.quavilor.tv.csfs", "org.tizen.tv-viewer");
                FSLogger.Info("RelocateBelow Succeeded.");
            }
            catch (InvalidOperationException ex) // Android TV App is not created.
            {
                FSLogger.Error("RelocateBelow Failed.");
            }
            AppWindowExtension.WindowAppeared -= ApplicationWindowAppeared;
        }

        /// <summary>
        /// Decides whether the standby flag still holds on this resume. The flag is cleared when
        /// auto-run-last-app is on while another app is fullscreen, or when smart-hub auto start is
        /// off. A cleared flag, or hotel home, recomputes the recent-app type. Otherwise the value
        /// computed in OnPowerChange is kept and the flag is consumed.
        /// </summary>
        private void CheckStandByMode()
        {
            FSLogger.Info($"StandByMode: {(isStandByMode ? "T" : "F")}, HotelTV: {(GUIDef.HOTEL_TV_FLAG ? "T" : "F")}");

            if (isStandByMode)
            {
                if (RecentAppManager.GetInstance().IsAutoRunLastAppOn() && AppContextExtension.GetFullscreenApplicationId() != "com.quavilor.tv.csfs")
                {
                    isStandByMode = false;
                }

                if (!RecentAppManager.GetInstance().IsSmartHubAutoStart())
                {
                    // SmartHub key power on but smart hub auto off
                    isStandByMode = false;
                }
            }

            if (!isStandByMode || RecentAppManager.GetInstance().IsHotelHome())  // In standby mode, recentapp info has not updated yet.
            {
                CurrentState.ShownWithRecentApp = IsRecentAppAllowed();
            }
            else
            {
                isStandByMode = false;
            }
        }

        /// <summary>
        /// Reports the smart-hub display operation for a smarthub_key entry. A non-zero return and
        /// any exception are only logged, so resume always continues past this call.
        /// </summary>
        void SetDeviceTracker()
        {
            try
            {
                if (GUIDef.ArgsAppControl?.control?.ContainsKey("entry_point") == true && GUIDef.ArgsAppControl.control["entry_point"] == "smarthub_key")
                {
                    int ret = TVSystem.DeviceTracker.STApi.OperationCall("DISPLAY_SMART_HUB");
                    if (0 != ret)
                    {
                        FSLogger.Error($"SmartHub operation ret:[{ret}]");
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.Error($"SmartHub operation. error:[{ex.Message}]");
            }
        }

        private void OnPreResume()
        {
            FSLogger.CheckTime("NUIApp.OnResume - PreResume");

            Singleton.Resolve<ViewController>()?.OnPreResume();

            FSVconfSetting.TurnOffPIP();
        }

        private void OnPostResume()
        {
            FSLogger.CheckTime("NUIApp.OnResume - PostResume");

            using (new CheckDeadlock("NUIApp.OnPostResume"))
            {
                FSLogger.Debug("NUIApp.OnPostResume");

                Show();

                // get & write window id
                if (!writeWindowId)
                {
                    // The id is read on the first resume, not in OnCreate, then stored in config
                    // under MyWinID and passed to WindManager.CreateWind.
                    int ret = -1;
                    using (new CheckTime("GetResourceID"))
                    {
                        ret = TVWindow.GetResourceID(Window.Instance);
                    }
                    FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.MyWinID, ret);

                    WindManager.CreateWind(ret);
                    writeWindowId = true;
                }
            }
        }

        /// <summary>
        /// Does the immediate part of a pause: leaving full-home mute control, saving focus and
        /// hiding the menu. The heavy part is queued as _OnPause. need_OnPause becomes true only
        /// after Send returns, so that work runs only if the callback executes later and no
        /// OnResume has cleared the flag by then.
        /// </summary>
        protected override void OnPause()
        {
            FSLogger.CheckTime("NUIApp.OnPause - START");

            if (CurrentState.GetShowModeState(CurrentState.CurrentMode) == ShowModeState.Full_Home)
            {
                Singleton<FSAVMuteControl>.GetInstance().ExitFullHome(true);
            }

            // Saved here so that FocusPosition.SetFocusOnShow can restore it in the next Show,
            // which then clears it.
            FocusPosition.LastFocusComponent = CurrentState.FocusedTile;
            Singleton.Resolve<ViewController>()?.HideMenu();

            FSEventManager.Send(delegate (FSEventManager.Object o)
            {
                if (need_OnPause)
                {
                    need_OnPause = false;
                    _OnPause();
                }
                else
                {
                    FSLogger.Info("Already resumed.");
                }
            });

            CurrentState.Shown = false;
            need_OnPause = true;

            FSLogger.CheckTime("NUIApp.OnPause - END");
        }

        /// <summary>
        /// The deferred pause work. In this class it is called only from the callback queued by
        /// OnPause, after checking need_OnPause.
        /// </summary>
        public void _OnPause()
        {
            using (new CheckTime("_OnPause"))
            {
                FSLogger.Error("NUIApp._OnPause");
                // Mirrors the value 1 written in OnResume and OnAppControlReceived.
                Vconf.SetInt("memory/eden/activate_status", 0);

                // Dropping the stored app control means the next resume sees no entry point;
                // IsRecentAppAllowed then treats a resume outside standby as a return or exit.
                if (GUIDef.ArgsAppControl != null)
                {
                    GUIDef.ArgsAppControl.control?.Clear();
                    GUIDef.ArgsAppControl = null;
                }
                // A pause while power is ON and not caused by a self-hide marks the app as paused
                // while shown. Show then takes the focus-restore branch instead of the
                // fresh-launch branch.
                if (!hideBySelf && pm != null && pm.PowerState() == FSPowerManager.State.ON)
                {
                    CurrentState.PausedWithShow = true;
                }
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.OnPause);

                if (CurrentState.GetShowModeState(CurrentState.CurrentMode) != ShowModeState.Mini_Home)
                {
                    CurrentState.CurrentShowState = "full";
                }

                // Hide would also write Invisible; when already hidden, only the state is written.
                if (!Hidden)
                {
                    Hide(false);
                }
                else
                {
                    FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.NewHomeState, (int)FSConfigAdapter.State.Invisible);
                }

                using (new CheckTime("ClearFocus"))
                {
                    FocusManager.Instance.ClearFocus();
                }

                CurrentState.FocusedTile = null;

                // Written on every pause. Its existence is what stops later launches in OnCreate
                // from being treated as a cold boot.
                showController.CreateFirstscreenFile("/tmp/firstscreen_done");

                base.OnPause();

                Singleton<Vdb>.GetInstance().SetCustomKey("vs_hide", true);
                Singleton<FSAVMuteControl>.GetInstance().CurrentSource = null;

                CurrentState.WindowHintTvsState = "0";
                CurrentState.IsResumeByReturnOrExit = false;

                ManageSettings.EnableItems();
                Singleton<TVServiceController>.GetInstance().TvsExclusiveAVSession(false);

                onResumeFromCreate = false;

                Singleton<FSAVMuteControl>.GetInstance().ReapplyResolution();
                CurrentState.DisableAutoUpdateVideoGeometry = false;

                FSLogger.Error("NUIApp._OnPause - END");
            }
        }

        private bool hideBySelf = false;

        //------------------------------------------------
        // Open / Close
        //------------------------------------------------
        bool needResume = true;

        /// <summary>
        /// Marks the UI visible, decides whether dummy focus is needed and where focus goes,
        /// publishes the Visible state, sends the show BPI event, and arms a one-second timer for
        /// the show-finished work.
        /// </summary>
        public void Show()
        {
            Hidden = false;
            GUIDef.DUMMY_FOCUS = false;

            Singleton.Resolve<ViewController>()?.OnShow();

            GUIDef.SetAutoHide(true);
            FSLogger.Info($"CurrentState.PausedWithShow[{(CurrentState.PausedWithShow ? "T" : "F")}]");

            string entry_point = "";
            // On the resume from create, the entry point is left empty, so the entry-point checks
            // below never match.
            if (!onResumeFromCreate)
            {
                if (GUIDef.ArgsAppControl?.control?.ContainsKey("entry_point") == true)
                {
                    entry_point = GUIDef.ArgsAppControl.control["entry_point"];
                }
            }

            FSLogger.Info($"wf:{(CurrentState.WindowFocused ? "T" : "F")} fv:{FSLogger.GetEnumName(CurrentState.FocusedViewType())} ke:{entry_point} ps:{(pm != null ? FSLogger.GetEnumName(pm.PowerState()) : "pm not ready")}");
            // Paused-while-shown chooses the branch. Not paused, with the window unfocused: dummy
            // focus is used when no page is focused and power is not STANDBY, or when a page is
            // focused and the entry point is one of the listed keys. Example: page focused, window
            // unfocused, "source_key" gives DUMMY_FOCUS=true.
            if (CurrentState.PausedWithShow == false)
            {
                if (!CurrentState.WindowFocused)
                {
                    if (!CurrentState.IsFocused(FocusType.Page))
                    {
                        if (pm == null || pm.PowerState() != FSPowerManager.State.STANDBY)
                        {
                            // Launching by appcontrol
                            GUIDef.DUMMY_FOCUS = true;
                        }
                    }
                    else
                    {
                        if (entry_point == "source_key" || entry_point == "no_sign_popup"
                            || entry_point == "androidmenu_key" || entry_point == "quicksetting_key" || entry_point == "multiview_key")
                        {
                            GUIDef.DUMMY_FOCUS = true;
                        }
                    }
                }

                if (onResumeFromCreate)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusTo, true);
                }
                else
                {
                    // After a standby wake-up the page state is reset before focus is restored.
                    // SetCallByResume brackets the restore, and LastFocusComponent is cleared so
                    // the saved focus is used only once.
                    if (pm != null && pm.PowerState() == FSPowerManager.State.STANDBY)
                    {
                        Singleton.Resolve<ViewController>()?.PageInitState();
                    }
                    Singleton.Resolve<ViewController>()?.SetCallByResume(true);
                    FocusPosition.SetFocusOnShow();
                    FocusPosition.LastFocusComponent = null;
                    Singleton.Resolve<ViewController>()?.SetCallByResume(false);
                }
            }
            else
            {
                // Paused while shown: a smart-hub key always focuses the page, with dummy focus if
                // the window lacks focus. Otherwise focus is re-applied to the current view only
                // when the window already has focus; if not, nothing is focused.
                if (isSmartHubKey) // bezel key)
                {
                    if (!CurrentState.WindowFocused)
                    {
                        GUIDef.DUMMY_FOCUS = true;
                    }
                    FSLogger.Info("isSmartHubKey. focus to page");
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusTo, true);
                }
                else if (CurrentState.WindowFocused)
                {
                    FSLogger.Info($"FocusTo -> {FSLogger.GetEnumName(CurrentState.FocusedViewType())}");
                    Singleton.Resolve<ViewController>()?.FocusTo(CurrentState.FocusedViewType());
                }
            }

            // The smart-hub flag applies to a single Show only.
            isSmartHubKey = false;

            FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.NewHomeState, (int)FSConfigAdapter.State.Visible);

            Singleton.Resolve<WidgetManager>().CheckDelayedMessageBox();

            using (new CheckTime("BPIEvent.Show"))
            {
                GUIDef.SendBpiEvent(BPIEvent.HomeAppShow);

                // The 1000 ms timer is created once. Stop followed by Start restarts it on every
                // Show, so repeated shows push the show-finished work back. The tick returns
                // false, so it fires once per start and does nothing if Hide ran in the meantime.
                if (showFinishedTimer == null)
                {
                    showFinishedTimer = new Tizen.NUI.Timer(1000);
                    showFinishedTimer.Tick += (object source, Tizen.NUI.Timer.TickEventArgs e) => {
                        FSLogger.Debug("");
                        if (!Hidden)
                        {
                            Singleton.Resolve<WidgetManager>().InitWidgetLoader();
                            GUIDef.SendBpiEvent(BPIEvent.ShowFinished);
                            showController.ShowFinished();
                        }
                        return false;
                    };
                }
                showFinishedTimer.Stop();
                showFinishedTimer.Start();
            }

            FSLogger.Info($"CurrentState.CurrentShowState {CurrentState.CurrentShowState}");

        }

        /// <summary>
        /// Publishes Invisible, then runs the view-controller hide and the window hider in the
        /// required order. needResume is reset so the next OnResume runs _OnResume again. bySelf is
        /// remembered for _OnPause; byRequest is true when the show controller asks for the window
        /// to be hidden.
        /// </summary>
        public void Hide(bool bySelf = false, bool byRequest = false)
        {
            Hidden = true;
            FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.NewHomeState, (int)FSConfigAdapter.State.Invisible);

            using (new CheckTime("Hide"))
            {
                // 1. viewController hide
                Singleton.Resolve<ViewController>()?.Hide();
                // 2. refresh and reset window hide
                // must exec exactly after that previous process
                // but if window show event occurs in processing previous process, blank occurs
                windowHider.OnHideFinished(byRequest);
            }

            onResumeFromCreate = false;
            needResume = true;
            hideBySelf = bySelf;
        }

        protected override void OnLowMemory(LowMemoryEventArgs e)
        {
            FSLogger.Error("NUIApp.OnLowMemory");
            // Only records the flag for other code to read; the base handler still runs.
            CurrentState.LowMemory = true;
            base.OnLowMemory(e);
        }

        protected override void OnLocaleChanged(LocaleChangedEventArgs e)
        {
            FSLogger.Error("NUIApp.OnLocaleChanged");
            // The base handler runs first, then the menu language is refreshed.
            base.OnLocaleChanged(e);
            Singleton<MenuLanguageUtil>.GetInstance().UpdateMenuLanguage();

        }

        bool powerOnByChannelKey = false;

        /// <summary>
        /// Converts the request and drops it if conversion returns null or the category pre-check
        /// fails. It then lets the view and show controllers react, applies the post-check, and
        /// stores the request as GUIDef.ArgsAppControl, which stays there until _OnPause clears it.
        /// It replies Succeeded when the converter asks for a reply.
        /// </summary>
        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            FSLogger.Error("NUIApp.OnAppControlReceived");

            // Any app control cancels the pending skip set by a channel-key wake-up, so the next
            // OnResume does its normal work.
            powerOnByChannelKey = false;

            base.OnAppControlReceived(e);

            bool needReply;
            AppControlEventArgs control = AppControlConverter.OnAppControlReceived(e, out needReply);

            if (control == null)
            {
                return;
            }

            // A rejected request is cleared and discarded without changing the stored app control
            // and without sending a reply, even if one was requested.
            if (!PreCheckCategoryPriority(control))
            {
                FSLogger.Error("home-sidebar not ready -> ignore");
                control.control?.Clear();
                control = null;
                return;
            }

            Singleton.Resolve<ViewController>()?.OnAppControlReceived();

            // activate_status is set to 1 only when the show controller reports that it handled
            // the request.
            if (showController.OnAppControlReceived(control))
            {
                Vconf.SetInt("memory/eden/activate_status", 1);
            }

            PostCheckCategoryPriority(control);

            GUIDef.ArgsAppControl = control;
            if (needReply)
            {
                FSLogger.Info("ReplyToLaunchRequest");
                AppControl ac = new AppControl();

                e.ReceivedAppControl?.ReplyToLaunchRequest(ac, AppControlReplyResult.Succeeded);
            }
        }

        /// <summary>
        /// Records whether the entry point is smarthub_key. For smarthub_key, return_key_artapp or
        /// power in STANDBY, it rebuilds the root and stores the focus-priority child's id, or
        /// returns false when there is none. Any other entry point, including a missing one
        /// (GetOrDefault gives null), passes.
        /// </summary>
        private bool PreCheckCategoryPriority(Tizen.TV.Service.CoBA.BPI.AppControlEventArgs arg)
        {
            string entry_point = arg.control.GetOrDefault("entry_point", null);

            this.isSmartHubKey = (entry_point == "smarthub_key");
            if (isSmartHubKey || entry_point == "return_key_artapp" || (pm != null && pm.PowerState() == FSPowerManager.State.STANDBY))
            {
                Singleton<PresentationData>.GetInstance().UpdateRoot();
                var priorityChild = NewPageModel.GetInstance().FindFocusPriorityChild(null);
                if (priorityChild != null)
                {
                    FSLogger.Info($"PreCheckCategoryPriority {priorityChild.ID}");
                    FocusPosition.CategoryIdByPriority = priorityChild.ID;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Re-applies show focus in the two cases where the resume has already run before this
        /// request was stored: a create-time resume with return_key_artapp, or needResume=false
        /// with source_key.
        /// </summary>
        private void PostCheckCategoryPriority(Tizen.TV.Service.CoBA.BPI.AppControlEventArgs arg)
        {
            string entry_point = arg.control.GetOrDefault("entry_point", null);

            if ((onResumeFromCreate && entry_point == "return_key_artapp")
                || (!needResume && entry_point == "source_key"))
            {
                FSLogger.Info($"onResumeFromCreate={(onResumeFromCreate ? "T" : "F")}, needResume={(needResume ? "T" : "F")}");
                FocusPosition.SetFocusOnShow();
                FocusPosition.LastFocusComponent = null;
            }
        }

        /// <summary>
        /// Handler for the show controller's WindowVisible event. Showing raises the window and
        /// turns auto-hide off when keepVisible is set. Hiding goes through Hide with
        /// byRequest=true, or only writes Invisible if already hidden, and clears any focused tile.
        /// </summary>
        public void SetWindowVisible(bool visible, bool keepVisible)
        {
            FSLogger.Info($"visible={(visible ? "T" : "F")}, keepVisible={(keepVisible ? "T" : "F")}");
            if (visible)
            {
                Window.Instance.Show();
                Window.Instance.Raise();
            }
            else
            {
                Window.Instance.Hide();
            }
            if (visible)
            {
                GUIDef.SetAutoHide(!keepVisible);

                // Kept visible during standby, the resume path runs directly with both hints at
                // "0". needResume=false makes the later OnResume skip a second _OnResume.
                if (keepVisible && pm != null && pm.PowerState() == FSPowerManager.State.STANDBY)
                {
                    CurrentState.PausedWithShow = false;
                    windowHider.SetBufferFlushHint("0");
                    windowHider.SetDeiconifyUpdateHint("0");

                    _OnResume();
                    needResume = false;

                    if (CurrentState.CurrentMode == ShowMode.Full_Home)
                    {
                        bool ret = Singleton<TVServiceController>.GetInstance().TrySetPanelMuteOnResume();
                        Singleton<FSAVMuteControl>.GetInstance().ResigterEventForAvoc(ret, true);
                    }

                    // A full collection is forced after the standby-to-home resume, just before
                    // the StbyToHome BPI event.
                    System.GC.Collect();
                    GUIDef.SendBpiEvent(BPIEvent.StbyToHome);
                }
            }
            else
            {
                if (!Hidden)
                {
                    Hide(false, true);
                }
                else
                {
                    FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.NewHomeState, (int)FSConfigAdapter.State.Invisible);
                }

                if (CurrentState.FocusedTile != null)
                {
                    using (new CheckDeadlock("NUIApp.OnPause: ClearFocus"))
                    {
                        FocusManager.Instance.ClearFocus();
                    }
                    CurrentState.FocusedTile = null;
                }
            }
        }


        /// <summary>
        /// For STANDBY to ON it handles instant-on and channel-key wake-ups; for ON to STANDBY it
        /// arms the standby flag. Every transition, including those two, is then passed to the show
        /// controller.
        /// </summary>
        public void OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
        {
            if (current == FSPowerManager.State.ON && previous == FSPowerManager.State.STANDBY)
            {
                int autoStart = 0;
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.HomeAutoStart, out autoStart);
                var wakeupReason = Tizen.TV.System.Manager.Deviced.DevicePowerGetWakeupReason();
                FSLogger.Debug($"[{FSLogger.GetEnumName(previous)} -> {FSLogger.GetEnumName(current)}] wakeupReason: {FSLogger.GetEnumName(wakeupReason)}, autoStart: {autoStart}");
                // HomeAutoStart must be exactly 1. Instant-on is set at once, then cleared on
                // another thread if ambient mode is on.
                if (autoStart == 1)
                {
                    CurrentState.IsInstantOn = true;
                    FSParallelThread.Task((object o) =>
                    {
                        if (TVSystem.Manager.Deviced.GetAmbientMode() == TVSystem.Manager.AmbientMode.On)
                        {
                            CurrentState.IsInstantOn = false;
                        }
                        return null;
                    }, null);
                }

                // A channel-key wake-up with auto start clears the recent app and marks the next
                // resume to be skipped, then launches the viewer.
                if (IsPowerOnByChannelKey(wakeupReason) && autoStart == 1)
                {
                    FSLogger.Error("Clear Recent App ID (Power On By Channel Key)");
                    RecentAppManager.GetInstance().SetRecentAppID("");
                    CurrentState.ShownWithRecentApp = RecentAppSupportType.Unsupported;

                    CurrentState.WakeupByChannelKeyInvoke();
                    powerOnByChannelKey = true;
                    // Only LaunchRejectedException or TimeoutException counts as a failed attempt
                    // and retries. Any other exception is logged and ends the loop as if the
                    // launch worked. Example: two rejections make tryCnt equal 2, and home hides
                    // itself.
                    int tryCnt = 0;
                    const int maxTryCnt = 2;
                    while (tryCnt < maxTryCnt)
                    {
                        bool exceptionOccured = false;
                        try
                        {
                            FSLogger.Error($"Launch tv-viewer (Power On By Channel Key, Try: {tryCnt})");
                            AppControl ac = new AppControl();
                            ac.ApplicationId = "org.tizen.tv-viewer";
                            AppControl.SendLaunchRequest(ac);
                        }
                        catch (Exception e)
                        {
                            // In case of Android G2, tv-viewer option is 'multiple instance' 
                            FSLogger.Error($"Exception: {e.Message}");
                            if (e is Tizen.Applications.Exceptions.LaunchRejectedException || e is System.TimeoutException)
                            {
                                FSLogger.Error($"[{tryCnt}] Launch Reject. {e.Message}");
                                exceptionOccured = true;
                                tryCnt++;
                            }
                        }

                        if (!exceptionOccured)
                        {
                            break;
                        }
                    }

                    if (tryCnt == maxTryCnt)
                    {
                        FSLogger.Error("Failed to launch tv-viewer. Force Pause Home");
                        GUIDef.SelfHide?.Invoke(true);
                    }
                }
            }
            else if (current == FSPowerManager.State.STANDBY && previous == FSPowerManager.State.ON)
            {
                isStandByMode = true;
                string fullScreenAppId = AppContextExtension.GetFullscreenApplicationId();
                // When the home app itself is fullscreen, the recent-app type is left unchanged
                // here.
                if (fullScreenAppId != "com.quavilor.tv.csfs") // not Home App
                {
                    CurrentState.ShownWithRecentApp = IsRecentAppAllowed();
                }
            }

            showController.OnPowerChange(current, previous);
        }

        /// <summary>
        /// Only the listed wake-up reasons count as a channel-key power-on; every other reason
        /// returns false.
        /// </summary>
        private bool IsPowerOnByChannelKey(TVSystem.Manager.PowerWakeupReason wakeupReason)
        {
            switch (wakeupReason)
            {
                case TVSystem.Manager.PowerWakeupReason.AIR_BTN:
                case TVSystem.Manager.PowerWakeupReason.AIR_BTN_PS:
                case TVSystem.Manager.PowerWakeupReason.DONGLE_BTN_PS:
                case TVSystem.Manager.PowerWakeupReason.REMOTE_BTN:
                case TVSystem.Manager.PowerWakeupReason.REMOTE_BTN_HOT:
                case TVSystem.Manager.PowerWakeupReason.REMOTE_BTN_LONG:
                case TVSystem.Manager.PowerWakeupReason.REMOTE_BTN_OTG:
                case TVSystem.Manager.PowerWakeupReason.REMOTE_BTN_PS:
                case TVSystem.Manager.PowerWakeupReason.OTP_BTN:
                case TVSystem.Manager.PowerWakeupReason.OTP_BTN_OTG:
                case TVSystem.Manager.PowerWakeupReason.POWER_CEC:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Works out the recent-app support type for the app behind home. If home or the pillarbox
        /// app is fullscreen, it uses the previous fullscreen app, or the stored recent app id when
        /// the previous one was also home. Example: home fullscreen, previous app "A" gives "A";
        /// previous app home with recent id "B" gives "B".
        /// </summary>
        private RecentAppSupportType IsRecentAppAllowed()
        {
            string bootFrom = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.boot_from);
            bool entryHome = false, entryReturnArtApp = false;
            string fullScreenAppId = AppContextExtension.GetFullscreenApplicationId();
            if (fullScreenAppId == "com.quavilor.tv.csfs" || fullScreenAppId == "com.quavilor.tv.pillarbox")
            {
                string previousFullScreenApp = Vconf.GetString("memory/appfw/previous_fullscreen_appid");
                string lastContentAppId = Vconf.GetString("memory/eden/recent_app_id") ?? "";
                fullScreenAppId = (previousFullScreenApp == "com.quavilor.tv.csfs") ? lastContentAppId : previousFullScreenApp;
            }

            // EdenView: hbbtv has appId "org.tizen.hbbtv" but can't appControl to "org.tizen.hbbtv"
            //           And "db/hbbtv/last_app_tizen_id" appId is not itself. It is deeplink id or content id.
            //           Or hbbtv has side effect of "Favorite" app list. Don't use in app control.
            //           So, edenview will predefined id which return this info.
            if (fullScreenAppId == "org.tizen.hbbtv")
            {
                fullScreenAppId = Vconf.GetString("db/hbbtv/last_app_tizen_id");
                FSLogger.Info($"currentFullScreenAppID is org.tizen.hbbtv. Replace with deeplink id ({fullScreenAppId})");
            }

            // The resolved id is published to the TV service controller before any early return.
            Singleton<TVServiceController>.GetInstance().PreviousFullScreenApp = fullScreenAppId;

            // An empty or blocked app also clears the stored recent app id.
            if (string.IsNullOrEmpty(fullScreenAppId) ||
                RecentAppManager.GetInstance().IsBlockedApp(fullScreenAppId))
            {
                RecentAppManager.GetInstance().SetRecentAppID("");
                return RecentAppSupportType.Unsupported;
            }

            bool appIsRunning = CommonApp.IsRunning(fullScreenAppId);
            FSLogger.Info($"GetFullscreenApplicationId: {fullScreenAppId} isRunning: {(appIsRunning? "T": "F")}");

            // The entry-point flags are only ever set to true here. With no stored app control
            // outside standby, the resume counts as return or exit; _OnPause resets that flag.
            Dictionary<string, string> entryPointMap = GUIDef.ArgsAppControl?.control;
            if (entryPointMap != null)
            {
                if (entryPointMap.ContainsKey("entry_point"))
                {
                    if (entryPointMap["entry_point"] == "smarthub_key")
                    {
                        entryHome = true;
                    }
                    else if (entryPointMap["entry_point"] == "return_key_artapp")
                    {
                        entryReturnArtApp = true;
                    }
                    else if (entryPointMap["entry_point"] == "exit_key")
                    {
                        CurrentState.IsResumeByReturnOrExit = true;
                    }
                }
            }
            else
            {
                if (!isStandByMode)
                {
                    CurrentState.IsResumeByReturnOrExit = true;
                }
            }

            FSLogger.Info($"SelectedPage: {CurrentStateManager.SelectedPageTile?.ID}, CategoryIdByPriority: {FocusPosition.CategoryIdByPriority}");
            FSLogger.Info($"Entry - Home: {(entryHome ? "T" : "F")}, ReturnArtApp: {(entryReturnArtApp ? "T" : "F")}, ReturnOrExit: {(CurrentState.IsResumeByReturnOrExit ? "T" : "F")}");

            RecentAppManager.Policy policy = RecentAppManager.GetInstance().GetPolicy();
            // Under a limited policy, Na always gives Unsupported. Any other policy stores the id
            // and asks for info without the return/exit flag.
            if (policy != RecentAppManager.Policy.All)
            {
                FSLogger.Info($"Not supported model. Policy: {FSLogger.GetEnumName(policy)}");

                if (policy == RecentAppManager.Policy.Na)
                {
                    RecentAppManager.GetInstance().SetRecentAppID("");
                    return RecentAppSupportType.Unsupported;
                }

                RecentAppManager.GetInstance().SetRecentAppID(fullScreenAppId);
                return RecentAppManager.GetInstance().GetRecentAppInfo(fullScreenAppId, false);
            }

            // bixby voice: "go to poster mode"
            // bixby voice: "go to portal"
            // We don't have a information that this app is launched by bixby voice.
            // make exception by case for entry_point and CategoryIdByPriority 
            if(entryReturnArtApp 
                || (!string.IsNullOrEmpty(CurrentStateManager.SelectedPageTile?.ID) && CurrentStateManager.SelectedPageTile.ID != GUIDef.MEDIA_TILE_ID))
            {
                // Reached for an art-app return or a selected non-media page. A smart-hub entry
                // keeps the current value only when the priority category is non-media, and
                // otherwise falls through to the lookup below. Any other entry gives Unsupported.
                if (entryHome)
                {
                    if (!string.IsNullOrEmpty(FocusPosition.CategoryIdByPriority) && FocusPosition.CategoryIdByPriority != GUIDef.MEDIA_TILE_ID)
                    {
                        return CurrentState.ShownWithRecentApp;
                    }
                }
                else
                {
                    //if not launching by home only)
                    return RecentAppSupportType.Unsupported;
                }
            }

            // Example: info Required with the app not running becomes RequiredWithoutRecentApp;
            // any other value, or a running app, is returned unchanged.
            var recentAppSupport = RecentAppManager.GetInstance().GetRecentAppInfo(fullScreenAppId, CurrentState.IsResumeByReturnOrExit);
            if(appIsRunning)
            {
                return recentAppSupport;
            }
            else
            {
                return recentAppSupport == RecentAppSupportType.Required? RecentAppSupportType.RequiredWithoutRecentApp : recentAppSupport;
            }
        }

        /// <summary>
        /// prevent getting wm_ready & get sync failed from native side
        /// </summary>
        private static void WaitForWmReady()
        {
            // Polls every 100 ms with no timeout, so Main blocks here until the marker file
            // exists.
            while (!File.Exists("/run/.wm_ready"))
            {
                Thread.Sleep(100);
                FSLogger.Debug("Waiting for wm_ready...");
            }
            FSLogger.CheckTime("wm_ready");
        }

        /// <summary>
        /// Construction runs first (preload, services, fonts). The Eden profile flag is set after
        /// that, then Main waits for the window manager before Run; the using block disposes the
        /// app after Run returns.
        /// </summary>
        static void Main(string[] args)
        {
            using(var app = new NUIApp())
            {
                FSSystemProperty.IsEdenProfile = true;

                WaitForWmReady();

                app.Run(args);
            }
        }

        /// <summary>
        /// IPC entry point. Only funcName "Pause" acts, forcing a self-hide; process and data are
        /// not used and other names are ignored.
        /// </summary>
        public void Received(string process, string funcName, Bundle data)
        {
            switch (funcName)
            {
                case "Pause":
                    FSLogger.Info($"{funcName}");
                    GUIDef.SelfHide?.Invoke(true);
                    break;
                default:
                    break;
            }
        }
    }
}
