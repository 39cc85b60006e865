/*
 * Starts the home sidebar process and then serves it at runtime. Main runs once: it registers the
 * sidebar component, resets the local database if it fails the header check, sets the component
 * blacklist and loading order, initializes the framework with a Program instance and starts it.
 * That instance then handles lifecycle callbacks, voice actions, power changes and app-control
 * requests. Requests to show the home screen go out as launches of the configured launcher
 * package. Voice requests that arrive while the power is not on are kept in two fields and
 * replayed by OnPowerChange once the power state becomes ON.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Tizen.Applications;
using Tizen.System;
using Tizen.TV.Application;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.CoBA2.Core;
using Tizen.TV.System;

namespace Com.Quavilor.TV.Home.Sidebar
{
    class Program : BPIMain, IBixbyHandler, FSPowerManager.IListener
    {
        public String Title { get {return "HOME_SIDEBAR"; }}

        /// <summary>
        /// Passed to FSLogger.SetLogTag in Main and copied into the init data as the log tag.
        /// </summary>
        private static readonly string LOGTAG = "HOME_SIDEBAR";

        private static readonly string HomeSidbarPackageName = "com.quavilor.tv.home.sidebar";

        /// <summary>
        /// Marker file that sits next to the database; CheckDBFile deletes it whenever the database
        /// is removed or cannot be checked.
        /// </summary>
        private static readonly string dbReady = @"/home/owner/apps_rw/com.quavilor.tv.home.sidebar/shared/trusted/db_ready";
        /// <summary>
        /// Database file that CheckDBFile and the DBError app-control key may delete.
        /// </summary>
        private static readonly string dbFile = @"/home/owner/apps_rw/com.quavilor.tv.home.sidebar/shared/trusted/sqlite.db";

        /// <summary>
        /// Action ids passed to BixbyManager.SetAction in OnCreate; the Open and Close ids are also
        /// the keys for every handler registered and unregistered.
        /// </summary>
        private string bixbyActionIdOpen = "tvLauncher.Open";
        private string bixbyActionIdClose = "tvLauncher.Close";

        private string bixbyActionIdOpenCategory = "tvLauncher.OpenHomeCategory";
        private string bixbyActionIdCloseCategory = "tvLauncher.CloseHomeCategory";

        /// <summary>
        /// Item ids matched by OnBixbyAction; each one is registered for both the open and the
        /// close action id.
        /// </summary>
        private const string bixbyItemCSFS = "com.quavilor.tv.csfs";
        private const string bixbyItemContents = "ContentsBrowser";
        private const string bixbyItemSettings = "QuickSettings";
        private const string bixbyItemQS = "settings";

        /// <summary>
        /// Set by the first OnAppControlReceived call so that the process group setup runs only
        /// once per process.
        /// </summary>
        private bool initDone = false;


        // Bixby
        FSPowerManager pm = null;
        /// <summary>
        /// Category page to switch to once the power state is ON; OnPowerChange clears it on every
        /// power change.
        /// </summary>
        private string bixbyCategoryId = null;
        /// <summary>
        /// True while an open request is waiting for the power to be ON; a close action clears it,
        /// so the waiting open is dropped.
        /// </summary>
        private bool bixbyOpenCSFS = false;

        public Program()
        {
        }


        /// <summary>
        /// Reads a fixed list of configuration keys on a thread-pool thread and discards every
        /// value. Because the method is async void and Main does not await it, these reads run
        /// alongside the rest of startup.
        /// </summary>
        private static async void VconfPreloading()
        {
            await Task.Run(() => {

                int vint;
                bool vbool;
                Vconf.GetInt("db/factory/factory_reset_count", out vint);
                Vconf.GetInt("db/factory/service_reset_count", out vint);
                Vconf.GetString("db/menu_widget/regionformat");
                Vconf.GetString("db/eden/launcher/list");
                Vconf.GetInt("db/menu/system/accessibility/highcontrast", out vint);
                Vconf.GetString("db/gamehome/launcher/list");
                Vconf.GetInt("db/smarthub/reset/games", out vint);
                Vconf.GetInt("memory/volt/firstscreen_state", out vint);
                Vconf.GetString("db/quicksetting/list");
                Vconf.GetString("memory/mledmultiview/status");
                Vconf.GetString("memory/multiscreen/info");
                Vconf.GetInt("memory/ssc/is_3dcollobation_supported", out vint);
                Vconf.GetString("memory/volume-setting/receiver-device");
                Vconf.GetString("db/btapp/last_btspk_list");
                Vconf.GetInt("file/private/sound/feature/SpeakerSelection", out vint);
                Vconf.GetInt("db/bluetooth/status", out vint);
                Vconf.GetString("memory/org.tizen.bt-settings-external-controller/ext_bt_spk_name");
                Vconf.GetInt("memory/menu/system/time/sleeptimer/savetime", out vint);
                Vconf.GetString("db/menu/system/time/sleeptimer/time_t");
                Vconf.GetInt("db/aisound-app/ava_onoff_flag", out vint);
                Vconf.GetInt("memory/externalspeaker/handshaking", out vint);
                Vconf.GetBool("db/aitech/enable", out vbool);
                Vconf.GetInt("memory/factoryapp/factory_mode", out vint);
                Vconf.GetInt("db/last/enable/ai_volume", out vint);
                Vconf.GetInt("db/menu/ai/volume_setting", out vint);
                Vconf.GetInt("db/aisound-app/space_fit_sound", out vint);
                Vconf.GetString("db/menu/network/network_type");
                Vconf.GetInt("db/wifi/enabled", out vint);
                Vconf.GetInt("memory/dnet/status", out vint);
                Vconf.GetInt("db/menu/support/use_mode", out vint);
                Vconf.GetInt("db/login_nudge/state", out vint);
                Vconf.GetInt("db/sso/account_count", out vint);
                Vconf.GetString("db/multi-assistant/default_assistant_appid");
                Vconf.GetInt("memory/tvs-ht-service/is_ready", out vint);
                Vconf.GetInt("db/sso/login_status", out vint);
                Vconf.GetString("db/first_screen/type");
                Vconf.GetInt("memory/display_rotator/status", out vint);
                Vconf.GetInt("db/sysman/rotation_state", out vint);
            });
        }

        /// <summary>
        /// The order matters: the component is registered, the database path is set and the file is
        /// checked, and any pending reset is done, all before CoBA.Initialize. The blacklist and
        /// loading order are also set before that call. CoBA.Start comes last, after the watchdog
        /// singleton has been created.
        /// </summary>
        static void Main(string[] args)
        {
            VconfPreloading();
            FSLogger.SetLogTag(LOGTAG);

            FSLogger.CheckTimeC("1 %d1", FSLogger.CurrentTime());
            // Startup timestamp that CoBA.Initialize receives, so its timing is measured from this
            // point.
            long start = FSLogger.CurrentTime();

            BuildConfiguration();
            FSLogger.CheckTimeC("2 %d1", FSLogger.CurrentTime());

            // We need to call Database Initialize again. Because Static FSDB.Access class needs updated Database Path.
            DB.Initialize(HomeSidbarPackageName);

            CheckDBFile();

            // Set before the reset check and before initialization, so everything after this line
            // sees the profile flag already set.
            FSSystemProperty.IsEdenProfile = true;

            if (ResetManager.GetInstance().IsReset()) {
                ResetManager.GetInstance().DoReset();
            }

            // Component packages passed to SetBlackList.
            List<string> blacklists = new List<string>{"com.quavilor.tv.coba.edenview",
                                                       "com.quavilor.tv.coba.healthview",
                                                       "com.quavilor.tv.coba.dhcategory",
                                                       "com.quavilor.tv.coba.apps"};

            ComponentManager.GetInstance().SetBlackList(blacklists);

            // Packages passed to SetLoadingOrder, in the order listed.
            List<string> preloadingdlls = new List<string>{"com.quavilor.tv.coba.privacy_app",
                                                           "com.quavilor.tv.coba.search",
                                                           "com.quavilor.tv.coba.art",
                                                           "com.quavilor.tv.ContentsBrowser",
                                                           "com.quavilor.tv.coba.newhome",
                                                           "com.quavilor.tv.coba.source",
                                                           "com.quavilor.tv.coba.setting",
                                                           "com.quavilor.tv.coba.multiscreen"};
            ComponentManager.GetInstance().SetLoadingOrder(preloadingdlls);

            CoBAInitData initData = new CoBAInitData();
            InitialzeInitData(ref initData);
            CoBA.Initialize(initData, start);

            FSLogger.CheckTimeC("3 %d1", FSLogger.CurrentTime());

            string packageName, loadPath;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CoBAPackageName, out packageName);
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CoBALogLoadPath, out loadPath);

            FSLogger.ErrorC("Home Sidebar CoBA.Initialize END : %s1 / %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, packageName, loadPath);

            // Initialize Watch Dog
            WatchDog.GetInstance();

            CoBA.Start(args);
        }

        /// <summary>
        /// FillExternalPackageInitData returns false, so this method always fills the sidebar
        /// defaults, including a new Program as bpiMain. That Program instance later receives the
        /// lifecycle callbacks.
        /// </summary>
        static void InitialzeInitData(ref CoBAInitData initData)
        {

            if (FillExternalPackageInitData(ref initData))
            {
            }
            else
            {
                initData.packageName = HomeSidbarPackageName;
                initData.presentationPackageName = "com.quavilor.tv.coba.viewdb";
                initData.presentationDllName = "ImplViewDB.dll";
                initData.logTag = LOGTAG;
                initData.fileLogPath = "/run/user/5001/home-sidebar.txt";
                initData.packageOwnerEmail = "package.owner@example.com";
                initData.loadDepth = 1;
                initData.bpiMain = new Program();
            }
        }

        /// <summary>
        /// Registers the sidebar first-screen component with its allocator delegate and the value
        /// 1, using the ComponentManager singleton.
        /// </summary>
        static void BuildConfiguration()
        {
            FSLogger.DebugC("BuildConfiguration !!!!");

            ComponentManager componentManager = Singleton<ComponentManager>.GetInstance();

            componentManager.AddComponent(SidebarFirstscreen.CLASS_ID, new DelegateFork(SidebarFirstscreen.Alloc), 1); // Sidebar
        }

        /// <summary>
        /// Deletes both the ready marker and the database when the file is missing or its header
        /// check fails. For example, a 10-byte file fails the length check in CheckDBHeader, so
        /// both files are removed. If anything throws, only the marker is removed, and a second
        /// failure is swallowed so startup continues.
        /// </summary>
        static void CheckDBFile()
        {
            bool ret = true;

            try {
                if (File.Exists(dbFile)) {
                    ret = CheckDBHeader();
                } else {
                    ret = false;
                }

                if (ret == false) {
                    File.Delete(dbReady);
                    File.Delete(dbFile);
                }
            } catch (Exception) {
                try {
                    File.Delete(dbReady);
                } catch (Exception) { // NOSONAR
                }
            }
        }

        /// <summary>
        /// Returns false for an empty file or one shorter than 16 bytes. Otherwise it reads the
        /// first 16 bytes into the buffer and returns the result of IsDBHeader.
        /// </summary>
        static bool CheckDBHeader()
        {
            byte[] buf = new byte[24];
            FileInfo fileInfo = new FileInfo(dbFile);
            if (fileInfo.Length > 0) {
                using(Stream database = File.OpenRead(dbFile))
                {
                    long length = database.Length;
                    if (length < 16) {
                        return false;
                    }
                    database.Read(buf, 0, 16);
                    if (IsDBHeader(buf))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares buffer bytes 0 to 5 and 7 to 12 against fixed values. Bytes 6, 13, 14 and 15
        /// are read but not compared.
        /// </summary>
        static bool IsDBHeader(byte[] buf)
        {
            return (
            buf[0] == 0x53
            && buf[1] == 0x51
            && buf[2] == 0x4c
            && buf[3] == 0x69
            && buf[4] == 0x74
            && buf[5] == 0x65
            && buf[7] == 0x66
            && buf[8] == 0x6F
            && buf[9] == 0x72
            && buf[10] == 0x6D
            && buf[11] == 0x61
            && buf[12] == 0x74 );
        }

        /// <summary>
        /// Creates an empty file if none exists. Disposing the BinaryWriter also closes the stream
        /// opened above it. Any exception is logged and not rethrown.
        /// </summary>
        public static void CreateFile(string filename)
        {
            try {
                if (File.Exists(filename)) {
                    return;
                }
                FSLogger.CheckTimeC("%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, filename);
                Stream stream = File.Open(filename, FileMode.Create);
                using(BinaryWriter writer = new BinaryWriter(stream))
                {
                }
                FSLogger.InfoC("%s1 is generated", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, filename);
            } catch (Exception ex) {
                FSLogger.Error(ex);
            }
        }

        static bool FillExternalPackageInitData(ref CoBAInitData initData)
        {
            return false;
        }
        // Bixby
        public void OnBixbyAction(BixbyActionRequestEventArgs param)
        {
            // An item that is null or not known falls through to the default case, which only
            // logs, so no result code is sent back for that request.
            string item = param.Parameters.GetItem<string>("item");
            string action = param.Parameters.GetItem<string>("action");
            FSLogger.InfoC("item:%s1 action:%s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, item, action);
            switch(item)
            {
                case bixbyItemCSFS:
                {
                    switch (action)
                    {
                        case "open":
                            // For open actions the result code is sent before the screen is
                            // launched. A request with an unknown action gets no reply.
                            SendBixbyResultCode(param.ActionHandlerKey, "SUCCESS");
                            OpenCSFS();
                            break;
                        case "close":
                            // A close for this item is answered as UNSUPPORTED, and it also
                            // cancels an open that is still waiting for power on.
                            bixbyOpenCSFS = false;  // HOME-36418, the request to launch CSFS will be ignored.
                            SendBixbyResultCode(param.ActionHandlerKey, "UNSUPPORTED");
                            break;
                        default:
                            FSLogger.Debug("invalid bixby parameters action:" + action);
                            break;
                    }
                    break;
                }
                case bixbyItemContents:
                {
                    switch (action)
                    {
                        case "open":
                            SendBixbyResultCode(param.ActionHandlerKey, "SUCCESS");
                            OpenContentsBrowser();
                            break;
                        case "close":
                            SendBixbyResultCode(param.ActionHandlerKey, "UNSUPPORTED");
                            break;
                        default:
                            FSLogger.Debug("invalid bixby parameters action:" + action);
                            break;
                    }
                    break;
                }
                // Both item ids share one handling block; close hides the current screen and then
                // reports SUCCESS.
                case bixbyItemSettings:
                case bixbyItemQS:
                {
                    switch (action)
                    {
                        case "open":
                            SendBixbyResultCode(param.ActionHandlerKey, "SUCCESS");
                            OpenQuickSetting();
                            break;
                        case "close":
                            HideCSFS();
                            SendBixbyResultCode(param.ActionHandlerKey, "SUCCESS");
                            break;
                        default:
                            FSLogger.Debug("invalid bixby parameters action:" + action);
                            break;
                    }
                    break;
                }
                default:
                {
                    FSLogger.Debug("invalid bixby parameters item:" + item);
                    break;
                }
            }
        }

        /// <summary>
        /// When the power state is ON, the launcher is started only if the screen is hidden. When
        /// the power state is anything else, the request is stored in bixbyOpenCSFS and
        /// OnPowerChange runs it later.
        /// </summary>
        void OpenCSFS()
        {
            using(new CheckTime("OpenCSFS"))
            {
                if (pm.PowerState() == FSPowerManager.State.ON)
                {
                    if (IsCSFSOnScreen()) {
                        FSLogger.Error("CSFS is aleady shown.");
                        return;
                    }
                    LaunchHome();
                }
                else
                {
                    FSLogger.Error("current power state is not On.");
                    bixbyOpenCSFS = true;
                }
            }
        }

        /// <summary>
        /// Pauses the framework only when IsCSFSOnScreen reports the screen as shown; otherwise it
        /// only logs and returns.
        /// </summary>
        void HideCSFS()
        {
            using(new CheckTime("HideCSFS"))
            {
                if (IsCSFSOnScreen() == false)
                {
                    FSLogger.Error("CSFS is NOT shown.");
                    return;
                }

                FSLogger.Info("Hide CSFS");
                BPIFactory.GetInstance().Pause();
            }
        }

        /// <summary>
        /// Reads CSFS_SHOW: a value of 1 sends the item id under FocusToSystemByKey, and any other
        /// value sends it under entry_point. Either way the launcher is started with that one-entry
        /// payload.
        /// </summary>
        void OpenQuickSetting()
        {
            int csfsDefaultPage;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CSFS_SHOW, out csfsDefaultPage);
            var payload = new Dictionary<string, string> ();

            if (csfsDefaultPage == 1) { // CategoryBrowser
                payload.Add("FocusToSystemByKey", bixbyItemQS);
            } else { // Sidebar
                payload.Add("entry_point", bixbyItemQS);
            }
            LaunchHome(payload);
        }

        /// <summary>
        /// Wraps the code in a JSON object with a single result_code field and completes the
        /// request identified by the handler key. For example, "SUCCESS" becomes {"result_code":
        /// "SUCCESS"}.
        /// </summary>
        void SendBixbyResultCode(int ActionHandlerKey, string code)
        {
            JObject content = new JObject();
            content["result_code"] = code;
            Singleton<BixbyManager>.GetInstance().CompleteExecutionRequestHandler(ActionHandlerKey, content.ToString());
        }

        /// <summary>
        /// Uses the media category page. When the power is not on, the id is kept in
        /// bixbyCategoryId so that OnPowerChange can switch to it later.
        /// </summary>
        void OpenContentsBrowser()
        {
            using(new CheckTime("OpenContentsBrowser"))
            {
                string media_category_id = "d/media.category";
                if (pm.PowerState() == FSPowerManager.State.ON)
                {
                    LaunchHomeWithSwitchPage (media_category_id);
                }
                else
                {
                    bixbyCategoryId = media_category_id;
                }
            }
        }

        /// <summary>
        /// The screen counts as shown for any CSFS_SHOW value other than the Hidden menu type.
        /// </summary>
        private static bool IsCSFSOnScreen()
        {
            int csfsType;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CSFS_SHOW, out csfsType);

            return (csfsType != (int)FSSidebarConst.EMenuType.Hidden);
        }

        /// <summary>
        /// When the power becomes ON, any stored category switch and any waiting open are replayed.
        /// The flag is cleared before OpenCSFS so that the request runs only once. The category id
        /// is cleared after every power change, so a stored category is dropped if the next change
        /// is not to ON.
        /// </summary>
        public void OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
        {
            if (current == FSPowerManager.State.ON)
            {
                if (string.IsNullOrEmpty(bixbyCategoryId) == false)
                {
                    LaunchHomeWithSwitchPage(bixbyCategoryId);
                }

                if (bixbyOpenCSFS)
                {
                    FSLogger.Info("Request to launch csfs");
                    bixbyOpenCSFS = false;
                    OpenCSFS();
                }
            }
            bixbyCategoryId = null;
        }

        /// <summary>
        /// Work that runs on a thread-pool task overlaps with the handler registration below. The
        /// ready flag and the ready file may appear before or after the handlers are registered.
        /// Only the Open and Close ids get handlers, two per item id and eight in total. The
        /// category ids are only set.
        /// </summary>
        public void OnCreate()
        {
            using(new CheckTime("OnCreate"))
            {
                Task.Run(()=> {
                    Vconf.SetInt ("memory/eden/home_sidebar_ready", 1);     // CSFS shall have to access ready-made HomeSidebar (HOME-17590)

                    HomeSidebarReady.CreateSocketReadyFile();
                    SourceManager.GetInstance();
                    FSLogger.DebugC ("Create SourceManager END");

                    SourceAppManager.GetInstance();
                    FSLogger.DebugC ("Create SourceAppManager END");

                    KPILogger.GetInstance();
                });

                BixbyManager.GetInstance().SetAction(bixbyActionIdOpen);
                BixbyManager.GetInstance().SetAction(bixbyActionIdClose);
                BixbyManager.GetInstance().SetAction(bixbyActionIdOpenCategory);
                BixbyManager.GetInstance().SetAction(bixbyActionIdCloseCategory);
                BixbyManager.GetInstance().RegisterHandler(bixbyActionIdOpen, bixbyItemCSFS, this);
                BixbyManager.GetInstance().RegisterHandler(bixbyActionIdClose, bixbyItemCSFS, this);
                BixbyManager.GetInstance().RegisterHandler(bixbyActionIdOpen, bixbyItemContents, this);
                BixbyManager.GetInstance().RegisterHandler(bixbyActionIdClose, bixbyItemContents, this);
                BixbyManager.GetInstance().RegisterHandler(bixbyActionIdOpen, bixbyItemSettings, this);
                BixbyManager.GetInstance().RegisterHandler(bixbyActionIdClose, bixbyItemSettings, this);
                BixbyManager.GetInstance().RegisterHandler(bixbyActionIdOpen, bixbyItemQS, this);
                BixbyManager.GetInstance().RegisterHandler(bixbyActionIdClose, bixbyItemQS, this);
                // The power manager and its listener are created here, so OnTerminate's
                // RemoveListener needs OnCreate to have run.
                pm = new FSPowerManager();
                pm.SetListener(this);

                FSLogger.DebugC ("ResourceRegisterCpuInheritanceDestination: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, DB.PACKAGE_NAME);
                // Registers the package as a CPU inheritance destination with a zeroed pid info;
                // OnTerminate unregisters it.
                ResourcePidInfo pidInfo = new ResourcePidInfo();
                pidInfo.Pid = 0;
                pidInfo.Tid = IntPtr.Zero;
                pidInfo.TidCount = 0;
                Resource.ResourceRegisterCpuInheritanceDestination(DB.PACKAGE_NAME, pidInfo);
            }
        }

        public void OnPause()
        {
            FSLogger.ErrorC("OnPause");
        }

        public void OnResume()
        {
            FSLogger.ErrorC("OnResume");
        }

        public void OnShow()
        {
            FSLogger.ErrorC("OnShow");
        }

        public void OnHide()
        {
            FSLogger.ErrorC("OnHide");
        }

        public void OnLowMemory()
        {
            FSLogger.ErrorC("OnLowMemory");
        }

        /// <summary>
        /// Unregisters the same eight item and action pairs that OnCreate registered, removes the
        /// power listener, and finishes the framework. After that it unregisters the CPU
        /// inheritance destination.
        /// </summary>
        public void OnTerminate()
        {
            FSLogger.ErrorC("OnTerminate");
            BixbyManager.GetInstance().UnregisterHandler(bixbyActionIdOpen, bixbyItemCSFS);
            BixbyManager.GetInstance().UnregisterHandler(bixbyActionIdClose, bixbyItemCSFS);
            BixbyManager.GetInstance().UnregisterHandler(bixbyActionIdOpen, bixbyItemContents);
            BixbyManager.GetInstance().UnregisterHandler(bixbyActionIdClose, bixbyItemContents);
            BixbyManager.GetInstance().UnregisterHandler(bixbyActionIdOpen, bixbyItemSettings);
            BixbyManager.GetInstance().UnregisterHandler(bixbyActionIdClose, bixbyItemSettings);
            BixbyManager.GetInstance().UnregisterHandler(bixbyActionIdOpen, bixbyItemQS);
            BixbyManager.GetInstance().UnregisterHandler(bixbyActionIdClose, bixbyItemQS);
            pm.RemoveListener(this);
            CoBA.Finish();

            FSLogger.DebugC ("ResourceUnregisterCpuInheritanceDestination: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, DB.PACKAGE_NAME);
            Resource.ResourceUnregisterCpuInheritanceDestination(DB.PACKAGE_NAME);
        }

        public void OnAppControlReceived(AppControlEventArgs e)
        {
            FSLogger.ErrorC("OnAppControlReceive: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.CallerAppId);
            // Only the first request sets the process group, pairing the last caller's pid with
            // this process. A failure is logged, and initDone stays true, so the setup is not
            // tried again.
            if (!initDone)
            {
                initDone = true;
                /* Vd resourced has risk to crash caused by custom Opus plugin.
                 * So VD assigns the priority to HomeSidebar proccess group.
                 */
                try
                {
                    using (var myproc = Process.GetCurrentProcess())
                    {
                        int childPID = myproc.Id;
                        // get a parent pid using Tizen API
                        int getPID = AppManagerExtension.GetLastCallerPid(childPID);

                        FSLogger.ErrorC("SetProcessGroup: OwnerPID [%d1], ChildPID [%d2]", getPID, childPID);
                        AppManagerExtension.SetProcessGroup(getPID, childPID);
                    }
                }
                catch (Exception error)
                {
                    FSLogger.ErrorC(error.Message);
                }
            }

            // AddToHome
            bool addToHome = false;
            string appId = "";
            if (e.control != null)
            {
                // Keys are matched by substring and in this order: a key such as "x_appId" counts
                // as appId, and smarthub_reset wins over any later test. The LiveTV keys must
                // match exactly, and each one passes a copy of the whole control set to
                // LaunchMedia.
                foreach (KeyValuePair<string, string> entry in e.control)
                {
                    FSLogger.DebugC ("OnAppControlReceived   %s1 = %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, entry.Key, entry.Value);
                    if (entry.Key.Contains ("smarthub_reset"))
                    {
                        // Resets with true, sets the reset flag for the sidebar and exits the
                        // application.
                        ResetManager.GetInstance ().DoReset (true);

                        Vconf.SetInt ("memory/eden/smarthub_reset_sidebar", 1);

                        Application.Current.Exit ();
                    }
                    else if (entry.Key.Contains ("DBError"))
                    {
                        // Deletes only the database file and then exits if an application object
                        // is present.
                        FSLogger.ErrorC ("DBError");
                        File.Delete (dbFile);
                        Application.Current?.Exit();
                    }
                    else if (entry.Key.Contains ("appId"))
                    {
                        appId = entry.Value;
                        addToHome = true;
                    }
                    else if (entry.Key.Contains ("addToHome"))
                    {
                        addToHome = true;
                    }
                    else if (entry.Key == "tvkey" || entry.Key == "tvkey_uuid" || entry.Key == "tvkey_position" || entry.Key == "livetv_enable") // LiveTv
                    {
                        LaunchMedia (new Dictionary<string, string> (e.control));
                    }
                }
            }

            if (addToHome)
            {
                // If the app is not added yet, the home screen is switched to the media category
                // and the app is added there. If it is already added, nothing happens.
                if (!string.IsNullOrEmpty (appId))
                {
                    if (!AddToHomeManager.GetInstance ().CheckAddApp (appId))
                    {
                        FSLogger.ErrorC ("[Force Add] Add %s1 to Media Category", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, appId);
                        LaunchHomeForAddToHome ("d/media.category");
                        CategoryManager.AddAppToMedia (appId);
                    }
                }
                else
                {
                    // Without an app id, stored add info is used when present. Otherwise
                    // LaunchHomeForAddToHome starts the launcher, but only if the screen is
                    // hidden.
                    if (AddToHomeManager.GetInstance ().HasAddInfo (AddToHomeManager.AddType.ADD_TO_HOME))
                    {
                        AddToHomeManager.GetInstance ().SwitchPageAndAddComponent (AddToHomeManager.AddType.ADD_TO_HOME);
                    }
                    else
                    {
                        FSLogger.ErrorC ("addToHome is requested but there is no add info yet");
                        LaunchHomeForAddToHome ();
                    }
                }
            }

            // Send Home Sidebar Done E
            CreateFile("/tmp/home_sidebar_done");
        }

        /// <summary>
        /// Starts the launcher only when CSFS_SHOW is 0; any other value does nothing. A page id
        /// adds a switch_page entry, and with no page id the launch carries no payload.
        /// </summary>
        void LaunchHomeForAddToHome(string switchPage = null)
        {
            int csfsType;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CSFS_SHOW, out csfsType);
            FSLogger.DebugC("RequestLoad: %s1, FirstScreenState(show: 1, hide: 0): %d1", csfsType, 9999999L, 9999999L, 9999999L, 9999999L, switchPage);

            if (csfsType == 0)
            {
                Dictionary<string, string> addDictionary = null;
                if (string.IsNullOrEmpty(switchPage) == false)
                {
                    addDictionary = new Dictionary<string, string>();
                    addDictionary.Add("switch_page", switchPage);
                }

                LaunchHome(addDictionary);
            }
        }

        /// <summary>
        /// The launcher package name is read from configuration on every call. A null payload
        /// launches the package with no extra data.
        /// </summary>
        void LaunchHome (Dictionary<string, string> payload = null)
        {
            FSLogger.DebugC ("");

            string packageName;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CoBALauncherPackageName, out packageName);

            if (payload == null) {
                AppLauncher.LaunchApp (packageName);
            } else {
                AppLauncher.LaunchApp (packageName, payload);
            }
        }

        /// <summary>
        /// Makes two launches: the first carries only switch_page with the given id. The same
        /// dictionary is then cleared and refilled, so the second launch carries only
        /// contentbrowser set to 1.
        /// </summary>
        void LaunchHomeWithSwitchPage(string id)
        {
            // category.[home/media] : switch to MediaCategory / tile.app.player : switch to Player
            var payload = new Dictionary<string, string>();
            payload.Add("switch_page", id);
            LaunchHome(payload);
            // launch CSFS
            payload.Clear();
            payload.Add("contentbrowser", "1");
            LaunchHome(payload);
        }

        /// <summary>
        /// Passes the given payload to a fixed media package.
        /// </summary>
        void LaunchMedia(Dictionary<string, string> payload)
        {
            FSLogger.DebugC ("");

            AppLauncher.LaunchApp("com.quavilor.tv.home.media", payload);
        }

        public void OnLocaleChanged(string changedLocale)
        {
            FSLogger.ErrorC("OnLocaleChanged : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, changedLocale);
        }
    }
}
