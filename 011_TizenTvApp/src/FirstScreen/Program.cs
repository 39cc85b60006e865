/*
 * Runs a TV UI application on the CoBA engine, from process start to termination. Main registers
 * UI components, a package blacklist, animation environment variables and download limits. It then
 * passes a CoBAInitData to CoBA.Initialize and CoBA.Start; that data comes from an optional
 * external assembly or from defaults that include a new Program. That Program instance receives
 * the lifecycle callbacks: OnCreate registers voice-action handlers, a service command and config
 * listeners, and hands heavier singletons to a background task and a timer, while OnTerminate
 * undoes those registrations. FirstScreenState, written by OnShow and OnHide, is the shared
 * on-screen flag that action handling, source changes and the deferred contents-browser request
 * all read.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.IO;
using System.Reflection;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Plugin;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Service.CoBA2.BPI;
using Tizen.TV.Service.CoBA2.Core;
using CoBAInitData = Tizen.TV.Service.CoBA2.Core.CoBAInitData;
using Tizen.TV.Service.CoBA.BPI.Library;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer;
using Tizen.Applications;
using Tizen.TV.System;
using ContextAware = Tizen.TV.ContextAware.ContextAwareManager;
using Tizen.TV.Service.ViewPlugin;

namespace Tizen.Tv.App.FirstScreen {
    // 018's engine: the name CoBA also stands for 120's engine class and the namespace Tizen.Tv.App.CoBA
    using CoBA = Tizen.TV.Service.CoBA2.Core.CoBA;
    /// <summary>
    /// Program is both the CoBA main object (initData.bpiMain) and the listener for config,
    /// voice-action, timer, service-command, BPI event and Vdb changes; every registration in this
    /// class passes this, so each callback below arrives on this single instance.
    /// </summary>
    class Program : BPIMain, IConfigIntListener, IConfigStrListener, IBixbyHandler, ITimer, IHandleService, OnBPIListener, IChangeValue {
        private static readonly string LOGTAG = "CSFS";
        private static readonly string SERVICE_CMD_NO_DELETE = "no_delete_on_smarthub_reset";
        /// <summary>
        /// Passed to RegisterCommand as the description of SERVICE_CMD_NO_DELETE; OnCommand matches
        /// it by reading only the Value side of each entry as a file name.
        /// </summary>
        private static readonly string SERVICE_CMD_DOXYGEN = "Key:[index], Value:[name of cache file]";

        private static readonly string FN_SMARTHUB = "/home/owner/share/voltapps/firstscreen_data/FromSmarthubToFS.txt";
        private static readonly string FN_SMARTHUB2 = "/home/owner/share/voltapps/firstscreen_data/makeYourSmartDataAssist.txt";
        /// <summary>
        /// Static list shared by OnCommand, which adds file names without duplicates, and
        /// DeleteAllFiles, which keeps top-level files with a listed name unless forceDeleteAll is
        /// set.
        /// </summary>
        private static List<string> noResetFiles = new List<string>();

        private const string bixbyItemCSFS = "com.quavilor.tv.csfs";
        private const string bixbyItemContents = "ContentsBrowser";
        private const string bixbyItemSettings = "QuickSettings";
        private const string bixbyItemQS = "settings";

        /// <summary>
        /// Read once from config in OnCreate, then replaced by OnSourceChanged whenever a different
        /// source arrives.
        /// </summary>
        private string currentSource;

        private AppListManager alm = null;
        /// <summary>
        /// Stays true unless OnCreate finds OOBE start flagged outside an OS upgrade; it is then
        /// false until RESET_READY changes to "done", and only while it is false does a PnP mode
        /// "OFF" write "done".
        /// </summary>
        private bool oobeDone = true;

        private string bixbyActionIdOpen = "tvLauncher.Open";
        private string bixbyActionIdClose = "tvLauncher.Close";

        public string Title => "CSFS";

        private CSTimer lazyInitTimer = null;

        /// <summary>
        /// Handle returned by RegisterCommand; OnTerminate passes it back to UnregisterCommand.
        /// </summary>
        private object serviceCommand = null;
        /// <summary>
        /// Pending contents-browser request: set when the request arrives while the screen is
        /// hidden, consumed once by OnChange when FirstScreenState becomes 1.
        /// </summary>
        private bool bixbyContentsBrowserOpen = false;

        public Program() {

        }

        public void OnCreate() {
            using (new CheckTime("OnCreate")) {
                if (FSSystemProperty.Resolution == FSSystemProperty.ImageResolution.Image4K) {
                    ResourceUtility.IsHighDimension = true; // for 4K or higher
                }

                serviceCommand = Singleton<ServiceManager>.GetInstance().RegisterCommand(SERVICE_CMD_NO_DELETE,
                    SERVICE_CMD_DOXYGEN, this);

                int oobe;
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.INT_SETUP_OOBE_START, out oobe);
                // Example: an OOBE start value of 1 on a normal boot clears oobeDone, while the
                // same value during an OS upgrade leaves it true, so a later PnP OFF event writes
                // nothing.
                if (oobe != 0 && !Singleton<OSUpgradeUtil>.GetInstance().IsOSUpgrade()) {
                    oobeDone = false; // wait for makeyoursmarthub event
                }

                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CurrentSource, out currentSource);
                FSLogger.Debug("currentSource: " + currentSource);

                // create all manager
                int retryCount = 3;
                // Up to three construction attempts, with a 10 ms sleep after each failure
                // including the last; if all three throw, alm stays null and OnSourceChanged skips
                // its focus step.
                while (retryCount > 0) {
                    retryCount--;
                    try {
                        alm = new AppListManager(null);
                        break;
                    }
                    catch (Exception e) {
                        FSLogger.Error(string.Format("{0} {1}", retryCount, e.Message));
                        Thread.Sleep(10);
                    }
                }

                // Actions are set before handlers are registered for them; each of the four items
                // gets both open and close, and all dispatch to OnBixbyAction. OnTerminate
                // reverses this order.
                Singleton<BixbyManager>.GetInstance().SetAction(bixbyActionIdOpen);
                Singleton<BixbyManager>.GetInstance().SetAction(bixbyActionIdClose);

                Singleton<BixbyManager>.GetInstance().RegisterHandler(bixbyActionIdOpen, bixbyItemCSFS, this);
                Singleton<BixbyManager>.GetInstance().RegisterHandler(bixbyActionIdClose, bixbyItemCSFS, this);
                Singleton<BixbyManager>.GetInstance().RegisterHandler(bixbyActionIdOpen, bixbyItemContents, this);
                Singleton<BixbyManager>.GetInstance().RegisterHandler(bixbyActionIdClose, bixbyItemContents, this);
                Singleton<BixbyManager>.GetInstance().RegisterHandler(bixbyActionIdOpen, bixbyItemSettings, this);
                Singleton<BixbyManager>.GetInstance().RegisterHandler(bixbyActionIdClose, bixbyItemSettings, this);
                Singleton<BixbyManager>.GetInstance().RegisterHandler(bixbyActionIdOpen, bixbyItemQS, this);
                Singleton<BixbyManager>.GetInstance().RegisterHandler(bixbyActionIdClose, bixbyItemQS, this);

                // Registration is queued on FSParallelThread, so the listeners may not be active
                // yet when OnCreate returns.
                RegisterConfigChange();

                Singleton<Vdb>.GetInstance().SetCustomKey("aux_hint", "1");

                // don't do initialization in OnCreate(), it will make timeout
                lazyInitTimer = BPIFactory2.GetInstance().GetLibrary().GetTimer(5000);
                // When the timer fires, OnTimer creates WidgetLoader and ServicePluginManager;
                // this keeps that work out of OnCreate, as the comment above requires.
                lazyInitTimer.SetHandler(this);
                lazyInitTimer.Start();

                // These singletons are created in sequence on a thread-pool task, so OnCreate
                // returns without waiting for the service list cache to be built.
                Task.Run(() => {
                    Singleton<TVServiceManager>.GetInstance().InitializeServiceListCache();
                    FSLogger.Debug("Create TVServiceManager END");

                    SourceManager.GetInstance();
                    SourceAppManager.GetInstance();
                    FSLogger.Debug("Create SourceAppManager END");

                    Singleton<MbrManager>.GetInstance();
                    FSLogger.Debug("Create MbrManager END");

                    Singleton<CsfsShowController>.GetInstance();
                    FSLogger.Debug("Create CsfsShowController END");
                });

                // The result of InitService is only logged; OnTerminate calls FiniService
                // regardless of it.
                FSParallelThread.Task((o) => {
                    using (new CheckTime("ContextAwareManager.InitService")) {
                        var result = ContextAware.InitService();
                        FSLogger.Debug(string.Format("ContextAwareManager.InitService {0}", result));
                    }
                    return null;
                });
            }
        }

        /// <summary>
        /// Reached from OnChange for FirstScreenReset. A value of 0 writes "reset" to RESET_READY,
        /// which OnMakeYourSmartHub ignores because it is not "done", then deletes the data without
        /// forceDeleteAll, so noResetFiles entries survive; nonzero values do nothing.
        /// </summary>
        private void OnFirstScreenReset(FSConfigAdapter.IntKey key, int changedValue) {
            FSLogger.Debug(string.Format("OnFirstScreenReset {0}", changedValue));

            if (changedValue == 0) {
                FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.CORE_STRING_FIRSTSCREEN_RESET_READY, "reset");

                // all file delete
                DeleteAllFiles(DB.PATH_DATA);
            }
        }

        /// <summary>
        /// PnP mode "OFF" matters only while OOBE is pending; it then writes "done" to the same
        /// RESET_READY key that OnMakeYourSmartHub listens on.
        /// </summary>
        private void OnPnpModeChanged(FSConfigAdapter.StrKey key, string changedValue) {
            FSLogger.Debug("changedValue:" + changedValue);

            if (changedValue == "OFF") {
                if (!oobeDone) {
                    FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.CORE_STRING_FIRSTSCREEN_RESET_READY, "done");
                }
            }
        }

        /// <summary>
        /// Bound in OnChange to CORE_STRING_FIRSTSCREEN_RESET_READY; only the exact value "done"
        /// sets oobeDone, and after OnCreate nothing in this class clears it again.
        /// </summary>
        private void OnMakeYourSmartHub(FSConfigAdapter.StrKey key, string changedValue) {
            FSLogger.Debug("OnMakeYourSmartHub : " + changedValue);

            if (changedValue == "done") {
                oobeDone = true;
            }
        }

        public void OnPause() {
            FSLogger.Debug("OnPause");

            // Each pause writes the marker file through CsfsShowController.
            Singleton<CsfsShowController>.GetInstance().CreateFirstscreenFile("/tmp/firstscreen_done");
        }

        const string VDB_CUSTOM_CURRENT_SHOWMODE = "current_showmode";

        public void OnResume() {
            FSLogger.Debug("OnResume");

            // Mirrors OnChangeValue(string, object) for a mode already set on resume; a missing
            // key yields null through ?. and skips TurnOffPIP.
            if (Singleton<Vdb>.GetInstance().DataCustomKey(VDB_CUSTOM_CURRENT_SHOWMODE)?.ToString() == "full") { 
                TurnOffPIP();
            }
        }

        public void OnShow() {
            FSLogger.Error("OnShow");

            // FirstScreenState is also a registered listener key, so this write can reach OnChange
            // and open a pending contents browser.
            FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.FirstScreenState, 1);
        }

        public void OnHide() {
            FSLogger.Error("OnHide");

            FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.FirstScreenState, 0);
        }

        public void OnLowMemory() {
            FSLogger.Error("OnLowMemory");
        }

        /// <summary>
        /// Teardown stops PreviewSyncManager, which Main started, then drops the service command,
        /// listeners and view plugins. It removes voice handlers before unsetting their actions and
        /// finishes ContextAware and CoBA last.
        /// </summary>
        public void OnTerminate() {
            FSLogger.Error("OnTerminate");

            Singleton<PreviewSyncManager>.GetInstance().Stop();
            Singleton<ServiceManager>.GetInstance().UnregisterCommand(serviceCommand);

            UnRegisterConfigChange();
            ViewPlugin.Finish();
            Tizen.TV.Service.ViewPlugin.Page.ViewPluginPage.Finish();

            Singleton<BixbyManager>.GetInstance().UnregisterHandler(bixbyActionIdOpen, bixbyItemCSFS);
            Singleton<BixbyManager>.GetInstance().UnregisterHandler(bixbyActionIdClose, bixbyItemCSFS);
            Singleton<BixbyManager>.GetInstance().UnregisterHandler(bixbyActionIdOpen, bixbyItemContents);
            Singleton<BixbyManager>.GetInstance().UnregisterHandler(bixbyActionIdClose, bixbyItemContents);
            Singleton<BixbyManager>.GetInstance().UnregisterHandler(bixbyActionIdOpen, bixbyItemSettings);
            Singleton<BixbyManager>.GetInstance().UnregisterHandler(bixbyActionIdClose, bixbyItemSettings);
            Singleton<BixbyManager>.GetInstance().UnregisterHandler(bixbyActionIdOpen, bixbyItemQS);
            Singleton<BixbyManager>.GetInstance().UnregisterHandler(bixbyActionIdClose, bixbyItemQS);
            Singleton<BixbyManager>.GetInstance().UnsetAction(bixbyActionIdOpen);
            Singleton<BixbyManager>.GetInstance().UnsetAction(bixbyActionIdClose);
            ContextAware.FiniService();
            CoBA.Finish();
        }

        public void OnAppControlReceived(AppControlEventArgs e) {
            FSLogger.Debug("OnAppControlReceive: " + e.CallerAppId + "," + e);

            Singleton<CsfsShowController>.GetInstance().OnAppControlReceived(e);
        }

        public void OnLocaleChanged(string changedLocale) {
            FSLogger.Debug(string.Format("changedLocale : {0}, / Current Culture {1}", changedLocale, CultureInfo.CurrentCulture));

            Singleton<TVServiceManager>.GetInstance().OnLocaleChanged(changedLocale);
        }

        /// <summary>
        /// Left empty; only the string-keyed custom value is acted on.
        /// </summary>
        public void OnChangeValue(Vdb.StringKey key, string value) {

        }

        public void OnChangeValue(Vdb.IntegerKey key, int value) {

        }

        public void OnChangeValue(string key, object value) {
            if (key == VDB_CUSTOM_CURRENT_SHOWMODE) {
                // The cast throws InvalidCastException for a non-string value; null compares
                // unequal and does nothing.
                if ((string)value == "full") {
                    TurnOffPIP();
                }
            }
        }

        /// <summary>
        /// Writes only when PIP reads as 1; any other value, including 0, leaves the setting alone.
        /// </summary>
        private void TurnOffPIP() {
            int PipOnOff;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.PipOnOff, out PipOnOff);
            FSLogger.Debug(string.Format("PipOnOff {0}", PipOnOff));

            if (PipOnOff == 1) {
                // CTOP-3599 [On-device] A black screen occurs if you execute Apps.
                FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.PipOnOff, 0);
            }
        }

        private void RegisterConfigChange() {
            // Registers exactly the keys handled by the two OnChange overloads, plus the Vdb
            // show-mode key handled by OnChangeValue.
            FSParallelThread.Task((o) => {
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.CurrentSource, this);
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.VCONFKEY_SETUP_PNP_MODE, this);
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.CORE_STRING_FIRSTSCREEN_RESET_READY, this);
                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.FirstScreenReset, this);
                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.FirstScreenState, this);

                Singleton<Vdb>.GetInstance().RegisterListener(VDB_CUSTOM_CURRENT_SHOWMODE, this);

                return null;
            });
        }

        /// <summary>
        /// Runs synchronously, unlike RegisterConfigChange; its key list matches the registered
        /// keys one for one.
        /// </summary>
        private void UnRegisterConfigChange() {
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.CurrentSource, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.VCONFKEY_SETUP_PNP_MODE, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.CORE_STRING_FIRSTSCREEN_RESET_READY, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.FirstScreenReset, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.FirstScreenState, this);

            Singleton<Vdb>.GetInstance().UnregisterListener(VDB_CUSTOM_CURRENT_SHOWMODE, this);
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue) {
            FSLogger.Debug(string.Format("key: {0}, changedValue : {1}, bixbyContentsBrowserOpen : {2}",
                    key, changedValue, bixbyContentsBrowserOpen));

            // Only the two int keys from RegisterConfigChange reach here, and any other key
            // throws. Example for FirstScreenState: with the screen hidden, a ContentsBrowser
            // "open" sets the flag and calls OpenCSFS. When OnShow writes 1, this branch clears
            // the flag before opening, so a later show does not reopen the browser.
            switch (key) {
                case FSConfigAdapter.IntKey.FirstScreenReset:
                    OnFirstScreenReset(key, changedValue);
                    break;
                case FSConfigAdapter.IntKey.FirstScreenState:
                    if (changedValue == 1 && bixbyContentsBrowserOpen) {
                        FSLogger.Error("OpenContentsBrowser");

                        bixbyContentsBrowserOpen = false;
                        OpenContentsBrowser();
                    }
                    break;
                default:
                    throw new Exception(string.Format("Unknown key:{0}", key));
            }
        }

        public void OnBPIEvent(BPIEvent e) {
            switch (e) {
                case BPIEvent.ShowContentBrowser:
                    // Unregistering first makes the registration in OpenContentsBrowser one-shot:
                    // the first ShowContentBrowser event launches the package with
                    // contentbrowser=1. Later events are not received until OpenContentsBrowser
                    // registers again, and other events leave the registration in place.
                    BPIFactory.GetInstance().UnregisterEvent(this);

                    var extraInformation = new Dictionary<string, string>();
                    extraInformation.Add("contentbrowser", "1");

                    Tizen.TV.Service.CoBA.Core.Util.AppLauncher.LaunchApp(DB.PACKAGE_NAME, extraInformation, false);
                    break;
                default:
                    break;
            }
        }

        public void OnChange(FSConfigAdapter.StrKey key, string changedValue) {
            switch (key) {
                case FSConfigAdapter.StrKey.CurrentSource:
                    OnSourceChanged(key, changedValue);
                    break;
                case FSConfigAdapter.StrKey.VCONFKEY_SETUP_PNP_MODE:
                    OnPnpModeChanged(key, changedValue);
                    break;
                case FSConfigAdapter.StrKey.CORE_STRING_FIRSTSCREEN_RESET_READY:
                    OnMakeYourSmartHub(key, changedValue);
                    break;
                default:
                    throw new Exception(string.Format("Unknown key:{0}", key));
            }
        }

        /// <summary>
        /// Runs when the lazy-init timer fires; obtaining both instances is what creates them.
        /// </summary>
        public bool OnTimer() {
            using (new CheckTime("Lazy Init")) {
                var tmp1 = WidgetLoader.GetInstance();
                var tmp2 = ServicePluginManager.GetInstance();

                return false;
            }
        }

        private void OnSourceChanged(FSConfigAdapter.StrKey key, string changedValue) {
            FSLogger.Debug("OnSourceChanged : changedValue: " + changedValue + ", currentSource: " + currentSource);

            try {
                // Any incoming value that contains the stored source as a substring counts as
                // unchanged, and an empty stored source never matches. A null changedValue with a
                // stored source throws inside the try and is only logged.
                if (!string.IsNullOrEmpty(currentSource) && changedValue.Contains(currentSource)) {
                    FSLogger.Debug("same source do notiong");
                    return;
                }

                currentSource = changedValue;

                // currentSource is already updated here; focus is reset only when FirstScreenState
                // is nonzero and Vdb home mode is 0.
                if (alm != null) {
                    int isOnScreen;
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FirstScreenState, out isOnScreen);
                    int isHomeMode = Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.BOOL_HOME_MODE);
                    if (isOnScreen != 0 && isHomeMode == 0) {
                        alm.SetFocusOnShow();
                    }
                }
            }
            catch (Exception e) {
                FSLogger.Exception(e);
            }
        }

        public void OnBixbyAction(BixbyActionRequestEventArgs param) {
            // Both values come from the request parameters; an unknown item or action is only
            // logged.
            string item = param.Parameters.GetItem<string>("item");
            string action = param.Parameters.GetItem<string>("action");

            FSLogger.Debug("item:" + item + " action:" + action);

            switch (item) {
                case bixbyItemCSFS:
                    switch (action) {
                        case "open":
                            OpenCSFS();
                            break;
                        case "close":
                            HideCSFS();
                            break;
                        default:
                            FSLogger.Debug("invalid bixby parameters action:" + action);
                            break;
                    }
                    break;
                case bixbyItemContents:
                    switch (action) {
                        case "open":
                            int isShow;
                            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FirstScreenState, out isShow);
                            // Shown: open the browser now. Hidden: remember the request and show
                            // the screen first; OnChange(FirstScreenState) completes it.
                            if (isShow == 1) {
                                OpenContentsBrowser();
                            } else {
                                bixbyContentsBrowserOpen = true;
                                OpenCSFS();
                            }
                            break;
                        case "close":
                            HideCSFS();
                            break;
                        default:
                            FSLogger.Debug("invalid bixby parameters action:" + action);
                            break;
                    }
                    break;
                case bixbyItemSettings:
                // Both settings items share this branch and both send the bixbyItemQS value. The
                // extra key tells the launched package whether the screen is already on top
                // (FocusToSystemByKey) or is being entered from TV (entry_point).
                case bixbyItemQS:
                    switch (action) {
                        case "open":
                            int isOnScreen;
                            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FirstScreenState, out isOnScreen);

                            var extraInformation = new Dictionary<string, string>();
                            if (isOnScreen == 1) {
                                // CSFS is on top
                                extraInformation.Add("FocusToSystemByKey", bixbyItemQS);
                            } else {
                                // Tv is on top
                                extraInformation.Add("entry_point", bixbyItemQS);
                            }

                            Tizen.TV.Service.CoBA.Core.Util.AppLauncher.LaunchApp(DB.PACKAGE_NAME, extraInformation, false);
                            break;
                        case "close":
                            HideCSFS();
                            break;
                        default:
                            FSLogger.Debug("invalid bixby parameters action:" + action);
                            break;
                    }
                    break;
                default:
                    FSLogger.Debug("invalid bixby parameters item:" + item);
                    break;
            }
        }

        /// csfs
        void OpenCSFS() {
            using (new CheckTime("OpenCSFS")) {
                // The early return keeps repeated open requests from asking for visibility again.
                if (IsCSFSOnScreen()) {
                    FSLogger.Error("CSFS is aleady shown.");
                    return;
                }
                FSLogger.Info("Open CSFS");

                // Visibility is requested only when CheckShowStatus reports Show; any other status
                // leaves the window as it is.
                if(CheckShowStatus()) {
                    // CTOP-2188: In the CSFS scenario, the CSFS window has to be shown when the home button is pressed.
                    // bring up CSFS window only when the CSFS window is invisible
                    BPIFactory2.GetInstance().SetWindowVisible(true, false);
                }
            }
        }

        /// csfs
        private void HideCSFS() {
            using (new CheckTime("HideCSFS")) {
                // FirstScreenState is not written here; OnHide is where it is set to 0.
                if (!IsCSFSOnScreen()) {
                    FSLogger.Error("CSFS is NOT shown.");
                    return;
                }
                FSLogger.Info("Hide CSFS");

                BPIFactory2.GetInstance().Pause();
            }
        }

        /// csfs
        private void OpenContentsBrowser() {
            using (new CheckTime("OpenContentsBrowser")) {
                var retComponents = new List<Component>();
                // The first CompMediaTab component found is used; with none, no event is
                // registered and no page loads.
                AppListManager.GetInstance().GetComponents(CompMediaTab.CLASS_ID, ref retComponents);
                if (retComponents.Count == 0) {
                    FSLogger.Error("No media category");
                    return;
                }

                // Registering before the page request lets OnBPIEvent receive the
                // ShowContentBrowser event that follows.
                BPIFactory.GetInstance().RegisterEvent(this);

                BPIFactory2.GetInstance().RequestLoadPage(retComponents[0]);
            }
        }

        static bool IsCSFSOnScreen() {
            int isOnScreen;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FirstScreenState, out isOnScreen);
            return isOnScreen != 0;
        }

        /// <summary>
        /// Registers each component class by class id with its allocator; Main calls this before
        /// setting the blacklist and before CoBA.Initialize.
        /// </summary>
        static void BuildConfiguration() {
            FSLogger.Debug("BuildConfiguration !!!!");

            var cm = Singleton<ComponentManager>.GetInstance();

            cm.AddComponent(CSFSFirstScren.CLASS_ID, CSFSFirstScren.Alloc, 2);
            cm.AddComponent(CompMediaTab.CLASS_ID, CompMediaTab.Alloc, 1);
            cm.AddComponent(CompMenuCategory.CLASS_ID, CompMenuCategory.Alloc, 1);
            cm.AddComponent(CompTopMenu.CLASS_ID, CompTopMenu.Alloc, 1);
            cm.AddComponent(CompTopMenuLayer.CLASS_ID, CompTopMenuLayer.Alloc, 1);
            cm.AddComponent(CompLauncher.CLASS_ID, CompLauncher.Alloc, 1);
            cm.AddComponent(CompAdLayer.CLASS_ID, CompAdLayer.Alloc, 1);
            cm.AddComponent(CompLauncherLayer.CLASS_ID, CompLauncherLayer.Alloc, 1);
            cm.AddComponent(CompEditLayer.CLASS_ID, CompEditLayer.Alloc, 1);
            cm.AddComponent(CompEdit.CLASS_ID, CompEdit.Alloc, 1);
            cm.AddComponent(CompTopBanner.CLASS_ID, CompTopBanner.Alloc, 1);
            cm.AddComponent(CompTopBannerSetUpLayer.CLASS_ID, CompTopBannerSetUpLayer.Alloc, 1);
            cm.AddComponent(CompTopBannerSetUpTile.CLASS_ID, CompTopBannerSetUpTile.Alloc, 1);
            cm.AddComponent(CompTopBannerDefaultLayer.CLASS_ID, CompTopBannerDefaultLayer.Alloc, 1);
            cm.AddComponent(CompTopBannerDefaultTile.CLASS_ID, CompTopBannerDefaultTile.Alloc, 1);
        }

        static void CheckAnimation() {
            using (new CheckTime("Check Animation")) {
                string fileAnim = "/home/owner/share/animation";
                if (File.Exists(fileAnim)) {
                    string data = File.ReadAllText(fileAnim);
                    // "on" is tested first; text "off" does not contain "on", so it reaches the
                    // second branch and sets both variables to 0. A missing file, or text with
                    // neither word, leaves the environment unchanged. Main calls this before
                    // CoBA.Initialize.
                    if (data.Contains("on")) {
                        Environment.SetEnvironmentVariable("NUI_ANIMATION_ENABLE_MODE", "1");
                        Environment.SetEnvironmentVariable("FLUX_ANIMATION_ENABLE_MODE", "1");
                    }
                    else if (data.Contains("off")) {
                        Environment.SetEnvironmentVariable("NUI_ANIMATION_ENABLE_MODE", "0");
                        Environment.SetEnvironmentVariable("FLUX_ANIMATION_ENABLE_MODE", "0");
                    }
                }
            }
        }

        /// <summary>
        /// Startup order: components, PreviewSyncManager, factory-reset handling, init data,
        /// blacklist and animation settings, then CoBA.Initialize, the deferred download setup, the
        /// show-status handler and view plugins, and finally CoBA.Start.
        /// </summary>
        static void Main(string[] args) {
            FSLogger.SetLogTag(LOGTAG);

            FSLogger.CheckTime(string.Format("1 {0}", FSLogger.CurrentTime()));
            // The start time captured here is handed to CoBA.Initialize.
            long main0 = FSLogger.CurrentTime();

            FSLogger.CheckTime(string.Format("2 {0}", FSLogger.CurrentTime()));

            BuildConfiguration();

            Singleton<PreviewSyncManager>.GetInstance().Start();

            DB.Initialize(bixbyItemCSFS);
            // Factory-reset cleanup runs before the init data is built and before CoBA.Initialize.
            CheckFactoryReset(); //For Factory-Reset

            CoBAInitData initData = new CoBAInitData();
            InitialzeInitData(ref initData);

            // black list will be replaced with rollback(CTOP-42144)
            List<string> blackList = new List<string>();
            blackList.Add("com.quavilor.tv.ambientsetting");
            blackList.Add("com.quavilor.tv.coba.edenview");
            blackList.Add("com.quavilor.tv.coba.ambientcontentart");
            blackList.Add("com.quavilor.tv.coba.ambienttv");
            blackList.Add("com.quavilor.tv.coba.soundmirroring");
            blackList.Add("com.quavilor.tv.coba.mvicon");
            blackList.Add("com.quavilor.tv.coba.ambientcontentabout");
            blackList.Add("com.quavilor.tv.coba.mviotcamera");
            blackList.Add("com.quavilor.tv.coba.mvcontents");
            blackList.Add("org.tizen.ambientapp");
            blackList.Add("com.quavilor.tv.coba.ambientsetting");
            blackList.Add("com.quavilor.tv.coba.mvscreensize");
            blackList.Add("com.quavilor.tv.coba.aodview");
            blackList.Add("com.quavilor.tv.coba.ambientcontentsoundwall");
            blackList.Add("com.quavilor.tv.coba.smartthings");
            blackList.Add("com.quavilor.tv.coba.mvpictureinpicture");
            blackList.Add("com.quavilor.tv.coba.mvsound");
            blackList.Add("com.quavilor.tv.coba.photo");
            blackList.Add("com.quavilor.tv.coba.ambientcontentroutine");
            blackList.Add("com.quavilor.tv.coba.clock");
            blackList.Add("com.quavilor.tv.coba.ambientcontentapp");
            blackList.Add("com.quavilor.tv.coba.qaview");
            blackList.Add("com.quavilor.tv.coba.quickaccess");
            blackList.Add("com.quavilor.tv.coba.specialedition");
            blackList.Add("com.quavilor.tv.coba.decor");
            blackList.Add("com.quavilor.tv.coba.cinemagraph");
            // The poster package is blacklisted unless IsPortland is true.
            if (!FSSystemProperty.IsPortland) {
                blackList.Add("com.quavilor.tv.coba.poster");
            }
            // FillExternalPackageInitData reads the same feature flag. When it is off, the hotel
            // component is blacklisted and hotelfs is not whitelisted; when it is on, neither
            // happens.
            bool siss = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/ep.eden_for_b2btv.support");
            if (!siss) {
                blackList.Add("com.quavilor.ep.coba.hotel");
            }

            Singleton<ComponentManager>.GetInstance().SetBlackList(blackList);
            CheckAnimation();

            FSLogger.CheckTime(string.Format("3 {0}", FSLogger.CurrentTime()));

            CoBA.Initialize(initData, main0);

            FSLogger.CheckTime(string.Format("7 {0}", FSLogger.CurrentTime()));

            string cspName1, cspName2;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CORE_STRING_REGION_CSP1_MODEL_NAME, out cspName1);
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CORE_STRING_REGION_CSP2_MODEL_NAME, out cspName2);
            FSLogger.Error("CoBA.Initialize END : " + cspName1 + " / " + cspName2);

            FSLogger.CheckTime(".1");

            FSLogger.CheckTime(".2");

            FSLazyThread.RegisterJob((o) => {
                var initFS = new FSDownloadManager.FSInit();
                // The per-file and total limits work out as 368640 = 360 × 1024 and 104857600 =
                // 100 × 1024 × 1024; the branches below override them per device.
                initFS.MaxFileSize = 368640;         // 360K
                initFS.MaxSize = 104857600;          // 100MB
                initFS.UpdateCheck = false;          // off by default
                initFS.CheckValidation = true;       // off by default
                initFS.UseEnhance = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/aifw.aie_support");

                FSLogger.Error(string.Format("{0}", initFS.UseEnhance));

                // The lite check comes first, so a lite device keeps 368640 per file and gets
                // 52428800 in total even at 4K. Only a non-lite 4K device gets 1048576 per file
                // and 209715200 in total. The job is queued on FSLazyThread, so Main continues
                // before FSDownloadManager is initialized.
                if (FSSystemProperty.IsTizenLite) {
                    initFS.MaxSize = 52428800;          // 50MB
                } else if (FSSystemProperty.Resolution == FSSystemProperty.ImageResolution.Image4K) {
                    initFS.MaxFileSize = 1048576;       // 1024K
                    initFS.MaxSize = 209715200;         // 200MB
                }
                FSDownloadManager.Initialize(initFS);
            }, null);

            FSLogger.CheckTime(".3");

            // The same static CheckShowStatus also gates OpenCSFS.
            BPIFactory2.GetInstance().SetCheckShowStatusHandler(CheckShowStatus);

            FSLogger.CheckTime(".4");

            List<string> whiteListApp = new List<string>();
            if (!siss) {
                whiteListApp.Add("com.quavilor.ep.hotelfs");
            }
            whiteListApp.Add("com.quavilor.tv.coba.msview");        // Multi-Device View
            whiteListApp.Add("org.tizen.ambientapp");              // Ambient

            // Both plugin layers get the same package name and whitelist; OnTerminate finishes
            // both.
            ViewPlugin.Initialize(bixbyItemCSFS, whiteListApp);
            Tizen.TV.Service.ViewPlugin.Page.ViewPluginPage.Initialize(bixbyItemCSFS, whiteListApp);

            FSLogger.CheckTime(".5");

            // run
            CoBA.Start(args);
        }

        /// <summary>
        /// Association of ExternalMain.dll
        ///
        /// To use the hotelfs please mack a package, named "com.quavilor.ep.hotelfs"
        /// and put the ExternalMain.dll in the "/home/owner/share/tmp/sdk_tools/packages/com.quavilor.ep.hotelfs/shared/res/".
        ///
        /// This function will not be used if external data(DLL or XML files) is exist
        /// </summary>
        /// <param name="initData"></param>
        static void InitialzeInitData(ref CoBAInitData initData) {
            // When the external assembly reports success its data is used as is. Otherwise the
            // defaults below overwrite their fields, including any the external method set before
            // returning false.
            if (FillExternalPackageInitData(ref initData)) {
                return;
            }

            initData.packageName = bixbyItemCSFS;
            initData.presentationPackageName = "com.quavilor.tv.coba.edenview";
            initData.presentationDllName = "ImplNUI.dll";
            initData.logTag = LOGTAG;
            initData.fileLogPath = "/run/user/5001/cslog.txt";
            initData.packageOwnerEmail = "package.owner@mail.example";
            // This new Program is the instance that later receives the lifecycle and listener
            // callbacks.
            initData.bpiMain = new Program();
            initData.launcherType = "Media";

            return;
        }

        private static bool FillExternalPackageInitData(ref CoBAInitData initData) {
            FSLogger.CheckTime(string.Format("5 {0}", FSLogger.CurrentTime()));

            bool stg = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/ep.eden_for_b2btv.support");

            FSLogger.CheckTime(string.Format("4 {0}", FSLogger.CurrentTime()));

            // Without the feature flag, no package lookup or assembly load is attempted.
            if (!stg) {
                return false;
            }

            FSLogger.CheckTime("1");

            string packageID = "com.quavilor.ep.hotelfs";
            // Every failure returns false so the defaults apply: no package, no assembly, no
            // ExternalMain type, no GetCoBAInitData method, or any exception.
            try {
                Package p = PackageManager.GetPackage(packageID);
                if (p == null) {
                    return false;
                }

                string assemblyPath = p.RootPath + "/shared/res/ExternalMain.dll";
                global::System.Reflection.Assembly assembly = global::System.Reflection.Assembly.LoadFile(assemblyPath);
                if (assembly == null) {
                    return false;
                }
                // The type name must match exactly, namespace included.
                Type type = assembly.GetType("Tizen.Tv.App.FirstScreen.ExternalMain");
                if (type == null) {
                    return false;
                }

                var instance = Activator.CreateInstance(type);
                var getCoBAInitData = instance.GetType().GetTypeInfo().GetMethod("GetCoBAInitData");
                if (getCoBAInitData == null) {
                    return false;
                }

                // initData is passed through the argument array, and the result is unboxed to
                // bool; a null or non-bool return throws during the cast and is caught below.
                bool ret = (bool)getCoBAInitData.Invoke(instance, new object[] { initData });
                return ret;
            }
            catch (Exception e) {
                return false;
            }
        }

        static bool CheckShowStatus() {
            // Collapses the controller's status to a bool: only ShowStatus.Show gives true.
            var result = Singleton<CsfsShowController>.GetInstance().CheckShowStatus(null);

            if (result == CsfsShowController.ShowStatus.Show) {
                return true;
            } else {
                return false;
            }
        }

        static void CheckFactoryReset() {
            int firscreen_reset_ready;
            Vconf.GetInt("db/smarthub/reset/firstscreen_reset_ready", out firscreen_reset_ready);

            // A value of 1 resets FirstScreenResetReady to 0, deletes all data with forceDeleteAll
            // so noResetFiles is ignored, and clears the channel-name string.
            if (firscreen_reset_ready == 1) {
                FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.FirstScreenResetReady, 0);

                FSLogger.Info("Delete cache files in " + DB.PATH_DATA + " because of starting OOBE.");
                DeleteAllFiles(DB.PATH_DATA, true);

                // if the cache is reset, the voice recognition UI need to be reset.
                FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.VCONFKEY_TV_CHANNEL_NAME, "");
            }
        }

        /// <summary>
        /// Deletes top-level files in path, then every subdirectory recursively whatever the list
        /// holds, then the two fixed files outside path. One exception stops the rest and is only
        /// logged; for example, a file that cannot be deleted halts the loop before the folders and
        /// the two fixed files are removed.
        /// </summary>
        public static void DeleteAllFiles(string path, bool forceDeleteAll = false) {
            if (Singleton<OSUpgradeUtil>.GetInstance().IsOSUpgrade()) {
                // System is upgraded, so it should not delete all files. Because of the unexpected problem can be happened.
                return;
            }

            try {
                FSLogger.Info(string.Format("DeleteAllFiles {0} {1}", path, forceDeleteAll));

                global::System.IO.DirectoryInfo diTarget = new global::System.IO.DirectoryInfo(path);

                // delete all files
                foreach (FileInfo fi in diTarget.GetFiles()) {
                    // Example: with noResetFiles holding "a.json", a normal call keeps a.json and
                    // deletes b.json, while forceDeleteAll deletes both.
                    if (forceDeleteAll || !noResetFiles.Contains(fi.Name)) {
                        FSLogger.Info("Delete " + fi.FullName);
                        fi.Delete();
                    }
                }

                // delete all folders
                foreach (global::System.IO.DirectoryInfo subDir in diTarget.GetDirectories()) {
                    FSLogger.Info("Delete " + subDir.FullName);
                    subDir.Delete(true);
                }

                //Make your Smart HUB - Firstscreen manager's data
                if (File.Exists(FN_SMARTHUB)) {
                    File.Delete(FN_SMARTHUB);
                }

                if (File.Exists(FN_SMARTHUB2)) {
                    File.Delete(FN_SMARTHUB2);
                }
            }
            catch (Exception e) {
                FSLogger.Info("Can't delete file or directory. " + e.Message);
            }
        }

        public void OnCommand(string command, Dictionary<string, string> values, ServiceManager.ReplyCallback callback) {
            FSLogger.Debug(string.Format("{0} : {1}", command, values.Count));

            // Only SERVICE_CMD_NO_DELETE is handled. Keys are ignored and each value is a file
            // name, so {"0":"x.dat","1":"x.dat"} adds x.dat once and logs the second as skipped.
            if (command == SERVICE_CMD_NO_DELETE) {
                foreach (KeyValuePair<string, string> item in values) {
                    string fileName = item.Value;
                    if (noResetFiles.Contains(fileName)) {
                        FSLogger.Debug("[Skip] " + fileName + " is already added in noResetFiles");
                        continue;
                    }

                    noResetFiles.Add(fileName);
                    FSLogger.Debug("[Add] " + fileName + " is added in noResetFiles");
                }
            }
        }
    }
}
