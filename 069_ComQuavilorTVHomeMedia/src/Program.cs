/*
 * Runs the TV home media launcher process. Main prepares configuration, the on-disk database and
 * the media launcher manager, then hands control to CoBA.Start, after which lifecycle methods run
 * on the Program instance stored in initData. OnCreate builds service singletons on a background
 * task and only then subscribes to the reset setting that OnChange handles. OnAppControlReceived
 * walks each request's key/value pairs, acting on some at once and collecting add-to-home and TV
 * key pairs to process after the loop. Empty marker files in the temporary directory are created
 * before CoBA.Start and at the end of each handled request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.Applications;
using Tizen.System;
using Tizen.TV.System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Application;
using Tizen.TV.Service.CoBA2.Core;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Diagnostics;

namespace Com.Quavilor.TV.Home.Media
{
    /// <summary>
    /// Serves as both the entry point and the lifecycle handler; implementing
    /// IAdditionalConfigIntListener lets it receive OnChange for integer configuration keys it
    /// registers for.
    /// </summary>
    class Program : BPIMain, IAdditionalConfigIntListener
    {
        private static readonly string LOGTAG = "HOME_MEDIA";
        private static readonly string HomeMediaPackageName = "com.quavilor.tv.home.media";
        /// <summary>
        /// Ready marker that is deleted together with the database, or alone if checking fails,
        /// whenever CheckDBFile rejects the file.
        /// </summary>
        static readonly string dbReady = "/home/owner/apps_rw/com.quavilor.tv.home.media/shared/trusted/db_ready";
        /// <summary>
        /// Database file whose header is checked at startup; it is deleted on a bad header or on a
        /// DBError request.
        /// </summary>
        static readonly string dbFile = "/home/owner/apps_rw/com.quavilor.tv.home.media/shared/trusted/sqlite.db";
        /// <summary>
        /// Category id compared with the current category on a soft low-memory warning; the process
        /// stays alive only while this category is current.
        /// </summary>
        static readonly string MyCategory = "d/media.category";
        /// <summary>
        /// Static fields initialize in declaration order, so LOGTAG and HomeMediaPackageName must
        /// stay above this initializer or they would still be null here. The Program created for
        /// bpiMain is the only Program instance this code creates, so instance state such as
        /// initDone lives on it.
        /// </summary>
        static CoBAInitData initData =
            new CoBAInitData()
            {
                packageName = HomeMediaPackageName,
                packageOwnerEmail = "developer@mail.example",
                presentationDllName = "ImplViewDB.dll",
                presentationPackageName = "com.quavilor.tv.coba.viewdb",
                resourcePackageName = HomeMediaPackageName,
                logTag = LOGTAG,
                fileLogPath = "/run/user/5001/home-media.txt",
                launcherType = "Media",
                bpiMain = new Program()
            };

        /// <summary>
        /// Set in Main after CoBA.Initialize and before CoBA.Start; the appId branch of
        /// OnAppControlReceived uses it without a null check, so it must exist before requests
        /// arrive.
        /// </summary>
        static MediaLauncherManager mlm = null;

        /// <summary>
        /// Returns a fixed string and does not read LOGTAG.
        /// </summary>
        public string Title
        {
            get
            {
                return "HOME_MEDIA";
            }
        }

        /// <summary>
        /// Limits process-group setup to the first app control request; it is set before the
        /// attempt, so a failed attempt is never retried.
        /// </summary>
        private bool initDone = false;
        public Program() : base()
        {
        }

        public void OnCreate()
        {
            FSLogger.Error("%s1", "OnCreate");
            // The singletons are built on a thread pool task, so OnCreate returns before they
            // exist; the config listener is registered last, so OnChange cannot fire before the
            // preceding singletons have been created.
            System.Threading.Tasks.Task.Run(() =>
            {
                Singleton<TVServiceManager>.GetInstance().InitializeServiceListCache();
                FSLogger.Debug("%s1", "Create TVServiceManager END");
                SourceManager.GetInstance();
                FSLogger.Debug("%s1", "Create SourceManager END");
                Singleton<MbrManager>.GetInstance();
                FSLogger.Debug("%s1", "Create MbrManager END");
                Singleton<TVKeyManager>.GetInstance();
                FSLogger.Debug("%s1", "Create TVKeyManager END");
                Singleton<LauncherAddToHomeHandler>.GetInstance();
                FSLogger.Debug("%s1", "Create LauncherAddToHomeHandler END");
                Singleton<KPILogger>.GetInstance();
                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(ResetManager.SmartHubReset, this);
            });
            FSLogger.Debug("ResourceRegisterCpuInheritanceDestination: %s1", DB.PACKAGE_NAME);
            // The CPU inheritance destination is registered with a zeroed pid, thread pointer and
            // count; OnTerminate undoes it.
            Tizen.System.ResourcePidInfo par;
            par.Pid = 0;
            par.Tid = IntPtr.Zero;
            par.TidCount = 0;
            Resource.ResourceRegisterCpuInheritanceDestination(DB.PACKAGE_NAME, par);
        }

        public void OnAppControlReceived(AppControlEventArgs e)
        {
            FSLogger.Error(string.Format("OnAppControlReceive: {0}", e));
            FSLogger.Error("OnAppControlReceive: %s1", e.CallerAppId);

            if (initDone == false)
            {
                initDone = true;

                try
                {
                    using (Process thisProcess = Process.GetCurrentProcess())
                    {
                        int childPid = thisProcess.Id;
                        // Looks up the pid that last launched this process and puts both pids into
                        // one process group; any failure is only logged and the request continues.
                        int ownerPid = AppManagerExtension.GetLastCallerPid(childPid);
                        FSLogger.Error("SetProcessGroup: OwnerPID [%d1], ChildPID [%d2]", ownerPid, childPid);
                        AppManagerExtension.SetProcessGroup(ownerPid, childPid);
                    }
                }
                catch (System.Exception ex)
                {
                    FSLogger.Error(ex.Message);
                }
            }

            // These collect pairs during the loop for handling after it; AddToHome always exists,
            // while TVKey stays null until a TV key pair appears, which later gates the TV key
            // block.
            Dictionary<string, string> AddToHome = new Dictionary<string, string>();
            Dictionary<string, string> TVKey = null;
            if (e.control != null)
            {
                // Keys are tested in this order, and the first three branches use substring
                // matching, so any key containing appId is handled as a store app id before the
                // exact-match branches are tried.
                foreach (KeyValuePair<string, string> _control in e.control)
                {
                    FSLogger.Debug("OnAppControlReceived   {0} = {1}", _control.Key, _control.Value);
                    if (_control.Key.Contains("appId"))
                    {
                        // The value serves twice: as a store id for the web app helper, and
                        // wrapped with the web app class id into the component id added to the
                        // media launcher.
                        string webAppId = Component.ComponentID(CompWebApp.CLASS_ID, _control.Value);
                        Singleton<WebAppCommon>.GetInstance().AddToHomeByStoreId(_control.Value);
                        mlm.Add(webAppId, true);
                    }
                    else if (_control.Key.Contains("smarthub_reset"))
                    {
                        Singleton<ResetManager>.GetInstance().DoReset(true);
                    }
                    else if (_control.Key.Contains("DBError"))
                    {
                        FSLogger.Error("DBError");
                        // With the database deleted, the next start's CheckDBFile finds no file
                        // and also removes the ready marker.
                        File.Delete(dbFile);
                        Application.Current?.Exit();
                    }
                    else if (_control.Key == "addToHomeType" || _control.Key == "addToHomeId" || _control.Key == "addToHomeFrom")
                    {
                        FSLogger.Debug("{0}: {1}", _control.Key, _control.Value);
                        AddToHome.Add(_control.Key, _control.Value);
                    }
                    else if (_control.Key == "__COBA_REQUEST_FOCUS_GROUPTAG__")
                    {
                        FSLogger.Debug("{0}: {1}", _control.Key, _control.Value);
                        string groupTag = _control.Value;
                        if (!string.IsNullOrEmpty(groupTag))
                        {
                            PreviewManager previewManager = new PreviewManager();
                            string value = "";
                            // Resolves the group tag to a component id through PreviewManager; an
                            // empty result means nothing is sent.
                            previewManager.Get(groupTag, "ComponentID", ref value);
                            FSLogger.Debug("GroupTag: {0}, ComponentID: {1}", groupTag, value);
                            if (!string.IsNullOrEmpty(value))
                            {
                                // The launch happens inside the event manager callback rather than
                                // here, carrying the resolved component id under the same key the
                                // group tag arrived with.
                                FSEventManager.Send<FSEventManager.Object>((FSEventManager.Object obj) =>
                                {
                                    Dictionary<string, string> extraInformation = new Dictionary<string, string>();
                                    extraInformation.Add("__COBA_REQUEST_FOCUS_GROUPTAG__", value);
                                    AppLauncher.LaunchApp("com.quavilor.tv.csfs", extraInformation);
                                });
                            }
                        }
                    }
                    else if (_control.Key == "tvkey" || _control.Key == "tvkey_uuid" || _control.Key == "tvkey_position")
                    {
                        // All three TV key pairs share one lazily created dictionary; only tvkey
                        // and tvkey_uuid are read after the loop.
                        if (TVKey == null)
                        {
                            TVKey = new Dictionary<string, string>();
                        }
                        TVKey.Add(_control.Key, _control.Value);
                        FSLogger.Debug("TVKey  (" + _control.Key + ": " + _control.Value + ")");
                    }
                    else if (_control.Key == "livetv_enable")
                    {
                        Singleton<TVKeyManager>.GetInstance().SetTVKeyOption(_control.Key, _control.Value);
                        // A copy of the whole request is passed so its other pairs, such as
                        // __NO_RAISE_WINDOW, reach LaunchHomeByTVKey.
                        LaunchHomeByTVKey(new Dictionary<string, string>(e.control));
                    }
                    else if (_control.Key == "vconfReg")
                    {
                        // The value must be a JSON object of string lists; for example
                        // {"k":["a","b"]} calls SetLauncherVconf once with k and the two-item
                        // list. This loop has no catch, so malformed JSON throws out of the method
                        // before the later steps and the done marker.
                        Dictionary<string, List<string>> vconfKeyListDic = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(_control.Value);
                        foreach (KeyValuePair<string, List<string>> p in vconfKeyListDic)
                        {
                            Singleton<LauncherVconfManager>.GetInstance().SetLauncherVconf(p.Key, p.Value);
                        }
                    }
                    else if (_control.Key == "EOS")
                    {
                        // The value must be a JSON array of package names, passed as a whole to
                        // CategoryServiceEnd.
                        List<string> eosPkgList = JsonConvert.DeserializeObject<List<string>>(_control.Value);
                        Singleton<LauncherVconfManager>.GetInstance().CategoryServiceEnd(eosPkgList);
                    }
                }
            }

            if (AddToHome.Count > 0)
            {
                try
                {
                    string type;
                    AddToHome.TryGetValue("addToHomeType", out type);
                    string id;
                    AddToHome.TryGetValue("addToHomeId", out id);
                    // Both type and id are required; any other type, or a source type without
                    // addToHomeFrom, does nothing.
                    if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(type))
                    {
                        string from;
                        if ((type == "source" || type == "sourceBG") && AddToHome.TryGetValue("addToHomeFrom", out from))
                        {
                            // The from value must be an AddToHomeFrom member name; otherwise
                            // Enum.Parse throws, the catch below logs it and nothing is added.
                            AddToHomeManager.AddToHomeFrom enumval = (AddToHomeManager.AddToHomeFrom)Enum.Parse(typeof(AddToHomeManager.AddToHomeFrom), from);
                            if (enumval == AddToHomeManager.AddToHomeFrom.INTERNAL)
                            {
                                // For example, type sourceBG, id X and from INTERNAL stores X
                                // under this custom key, then adds X with the background flag true
                                // because the type is sourceBG.
                                Singleton<Vdb>.GetInstance().SetCustomKey("AddedToHomeSourceID", id);
                            }
                            FSLogger.Debug("AddSourceToMediaLauncher: {0}, {1}, {2}", id, FSLogger.GetEnumName(enumval), type);
                            Singleton<KPILogger>.GetInstance().SetExtraReference("source");
                            CategoryManager.AddSourceToMediaLauncher(id, enumval, type == "sourceBG");
                        }
                        else if (type == "app")
                        {
                            FSLogger.Debug("AddAppToMediaLauncher: {0}", id);
                            Singleton<KPILogger>.GetInstance().SetExtraReference("apps");
                            CategoryManager.AddAppToMediaLauncher(id);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    FSLogger.Error("Can not add to launcher: {0}", ex.Message);
                    FSLogger.Error(ex);
                }
            }

            // Runs only when both tvkey and tvkey_uuid were received; the uuid selects the profile
            // and forms the component id.
            if (TVKey != null
                && TVKey.TryGetValue("tvkey", out string tvkey)
                && TVKey.TryGetValue("tvkey_uuid", out string uuid))
            {
                try
                {
                    if (tvkey == "add")
                    {
                        // A missing profile skips the add, but home is still launched below.
                        if (!Singleton<TVKeyManager>.GetInstance().GetTVKeyProfileData(uuid, out TVKeyManager.TVKeyProfileInfo profileInfo) || profileInfo == null)
                        {
                            FSLogger.Error("There is no data for {0}", uuid);
                        }
                        else
                        {

                            string componentId = Component.ComponentID("s/livetv", "TVKEY/" + uuid);
                            FSLogger.Error("[{0}] id: {1}, compID: {2}", tvkey, uuid, componentId);
                            if (AppListManager.GetInstance().CheckComponent(componentId) == false)
                            {
                                // A launcherPosition of -1 adds the key as coming from apps; any
                                // other position adds it as a source.
                                CategoryManager.AddSourceToMediaLauncher(componentId, profileInfo.launcherPosition == -1 ? AddToHomeManager.AddToHomeFrom.APPS : AddToHomeManager.AddToHomeFrom.SOURCE, false);
                            }
                            else
                            {
                                FSLogger.Error("{0} is already exist", componentId);
                            }
                        }
                        LaunchHomeByTVKey(new Dictionary<string, string>(e.control));
                    }
                    else if (tvkey == "remove")
                    {
                        string componentId = Component.ComponentID("s/livetv", "TVKEY/" + uuid);
                        FSLogger.Error("[{0}] id: {1}, compID: {2}", tvkey, uuid, componentId);

                        // Removal is skipped when the component is absent, and home is launched
                        // either way.
                        if (AppListManager.GetInstance().CheckComponent(componentId))
                        {
                            AppListManager.GetInstance().RemoveComponent(componentId);
                        }
                        LaunchHomeByTVKey(new Dictionary<string, string>(e.control));
                    }
                    else
                    {
                        FSLogger.Info("{0} is not handled command", tvkey);
                    }
                }
                catch (System.Exception tvkeyex)
                {
                    FSLogger.Error(tvkeyex);
                }
            }

            // Attempted after every request, but CreateFile returns early once the file exists, so
            // only the first request that gets this far writes it.
            CreateFile("/tmp/home_media_done");
        }

        public void OnPause()
        {
            FSLogger.Error("%s1", "OnPause");
        }

        public void OnResume()
        {
            FSLogger.Error("%s1", "OnResume");
        }

        public void OnShow()
        {
            FSLogger.Error("%s1", "OnShow");
        }

        public void OnHide()
        {
            FSLogger.Error("%s1", "OnHide");
        }


        /// <summary>
        /// Declared async void and not awaited, so Main continues at once while the reads run on a
        /// thread pool thread; every value read is discarded.
        /// </summary>
        static async void VconfPreloading()
        {
            await Task.Run(() => {
                // factory
                Vconf.GetInt("db/factory/factory_reset_count", out int num);
                Vconf.GetInt("db/factory/service_reset_count", out num);

                // menu
                Vconf.GetString("db/menu_widget/regionformat");
                Vconf.GetInt("memory/volt/firstscreen_state", out num);
                Vconf.GetBool("db/menu/security/parental-lock", out bool devNull);
                Vconf.GetBool("db/menu/broadcasting/channel_lock", out devNull);

                // multi assistant
                Vconf.GetString("db/multi-assistant/default_assistant_appid");

                Vconf.GetInt("memory/tvs-ht-service/is_ready", out num);

                // DnET
                Vconf.GetInt("memory/dnet/status", out num);

                // Moniker
                Vconf.GetString("db/adagent/ad-moniker");

                // InfoLink
                Vconf.GetString("db/comss/infolinkversion");

                // Adult Content
                Vconf.GetBool("db/menu/system/adult_content_lock", out devNull);

                Vconf.GetString("memory/multiscreen/info");

                Vconf.GetString("memory/mledmultiview/makemyown_status");

                Vconf.GetString("db/ontv/support_setting");

                // display rotation
                Vconf.GetInt("memory/display_rotator/status", out num);
                Vconf.GetInt("db/sysman/rotation_state", out num);

                Vconf.GetInt("db/menu/support/use_mode", out num);
                Vconf.GetInt("db/comss/cisblock", out num);

                // AppDRM
                Vconf.GetInt("db/drm/appdrm_installer", out num);
            });
        }

        static void Main(string[] args)
        {
            // It takes time to read vconf value, so get them early.
            VconfPreloading();

            FSLogger.Error("%s1", "Main");
            BuildConfiguration();
            SetCompList();
            Singleton<PreviewSyncManager>.GetInstance().Start();
            DB.Initialize(HomeMediaPackageName);
            // Runs before CoBA.Initialize, so a rejected database and its ready marker are already
            // removed by then.
            CheckDBFile();
            FSSystemProperty.IsEdenProfile = true;
            // A pending reset is applied here with false, while app control and OnChange requests
            // call DoReset with true.
            if (Singleton<ResetManager>.GetInstance().IsReset())
            {
                Singleton<ResetManager>.GetInstance().DoReset(false);
            }
            string serviceMode;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.SERVICE_MODE, out serviceMode);
            // The no-recent flag is created only in PNP_SETUP service mode.
            if (serviceMode == "PNP_SETUP")
            {
                Singleton<ResetManager>.GetInstance().CreateNoRecentFlag();
            }
            List<string> reservedLoad = new List<string>() { "com.quavilor.tv.ContentsBrowser", "com.quavilor.tv.coba.newhome", "com.quavilor.tv.coba.dhcategory", "com.quavilor.tv.coba.adagent", "com.quavilor.tv.coba.apps" };
            // Fixes which packages ComponentManager loads first; it is set before CoBA.Initialize.
            Singleton<ComponentManager>.GetInstance().SetLoadingOrder(reservedLoad);
            CoBA.Initialize(initData);
            // Created after CoBA.Initialize and registered under Media before the first-screen
            // marker and CoBA.Start.
            mlm = new MediaLauncherManager("d/launcher.layer", "d/media.category", MediaLauncherManager.MEDIA_CACHE);
            Singleton<LauncherListManager>.GetInstance().RegisterManager("Media", new LauncherObject(mlm));
            // CreateFile leaves an existing file untouched, so a marker left by an earlier run is
            // kept as is.
            CreateFile("/tmp/firstscreen_ready");
            CoBA.Start(args);
            FSLogger.Error("%s1", "Main END");
        }

        /// <summary>
        /// Registers the three media component classes with their allocators, each with 4 as the
        /// last argument.
        /// </summary>
        private static void BuildConfiguration()
        {
            FSLogger.Error("%s1", "BuildConfiguration !!!!");

            ComponentManager componentManager = Singleton<ComponentManager>.GetInstance();

            componentManager.AddComponent(MediaFirstscreen.CLASS_ID, MediaFirstscreen.Alloc, 4);
            componentManager.AddComponent(MediaSystemLayer.CLASS_ID, MediaSystemLayer.Alloc, 4);
            componentManager.AddComponent(MediaAppLayer.CLASS_ID, MediaAppLayer.Alloc, 4);

            FSLogger.Error("%s1", "BuildConfiguration END!!!!");
        }

        /// <summary>
        /// Writes an empty file, returning early when it already exists so FileMode.Create never
        /// truncates it; any IO error is logged, not thrown.
        /// </summary>
        public static void CreateFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                    return;
                FSLogger.CheckTime("%s1", filename);
                using (BinaryWriter bw = new BinaryWriter(File.Open(filename, FileMode.Create)))
                {
                }
                FSLogger.Info("{0} is generated", filename);
            }
            catch (System.Exception e)
            {
                FSLogger.Error(e);
            }
        }

        private static void SetCompList()
        {
        }

        /// <summary>
        /// Keeps the database only when it exists and its header passes; otherwise both the ready
        /// marker and the database are deleted. If checking or deleting throws, only the ready
        /// marker is deleted, and a failure there is ignored.
        /// </summary>
        private static void CheckDBFile()
        {
            bool existDB = true;

            try
            {
                if (File.Exists(dbFile))
                {
                    existDB = CheckDBHeader();
                }
                else
                {
                    existDB = false;
                }

                if (!existDB)
                {
                    File.Delete(dbReady);
                    File.Delete(dbFile);
                }
            }
            catch (System.Exception)
            {
                try
                {
                    File.Delete(dbReady);
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// Files shorter than 16 bytes are rejected without reading; otherwise the first 16 bytes
        /// go into a 24-byte buffer, of which IsDBHeader inspects only indexes 0 to 12.
        /// </summary>
        private static bool CheckDBHeader()
        {
            byte[] header = new byte[24];
            using (FileStream fs = File.OpenRead(dbFile))
            {
                long fsLength = fs.Length;
                if (fsLength < 16)
                {
                    return false;
                }
                fs.Read(header, 0, 16);
                if (IsDBHeader(header))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares bytes 0 to 5 and 7 to 12 with fixed values; byte 6 is not checked, so any value
        /// there passes.
        /// </summary>
        private static bool IsDBHeader(byte[] buf)
        {
            if (buf[0] != 0x53 || buf[1] != 0x51 || buf[2] != 0x4c || buf[3] != 0x69 || buf[4] != 0x74 ||
               buf[5] != 0x65 || buf[7] != 0x66 || buf[8] != 0x6F || buf[9] != 0x72 || buf[10] != 0x6D ||
               buf[11] != 0x61 || buf[12] != 0x74)
                return false;

            return true;
        }

        /// <summary>
        /// Returns without launching when __NO_RAISE_WINDOW is enable; any other value, or no such
        /// key, launches home with the payload.
        /// </summary>
        private void LaunchHomeByTVKey(Dictionary<string, string> payload)
        {
            if (payload.TryGetValue("__NO_RAISE_WINDOW", out string raiseMode) && raiseMode == "enable")
            {
                FSLogger.Debug("__NO_RAISE_WINDOW is enable. Do not launch csfs");
                return;
            }

            LaunchHome(payload);
        }

        /// <summary>
        /// Launches the app whose id comes from the RELATED_APP_ID config string, forwarding the
        /// payload when one is given; a null payload launches it without extra data.
        /// </summary>
        private void LaunchHome(Dictionary<string, string> payload = null)
        {
            FSLogger.Debug("");

            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.RELATED_APP_ID, out string relatedAppId);
            if (payload == null)
            {
                AppLauncher.LaunchApp(relatedAppId);
            }
            else
            {
                AppLauncher.LaunchApp(relatedAppId, payload);
            }
            return;
        }

        public void OnLocaleChanged(string changedLocale)
        {
            FSLogger.Error("changedLocale : %s1", changedLocale);
        }

        /// <summary>
        /// Only the two warning levels act; other levels just log. A soft warning exits unless the
        /// current category is MyCategory, and a hard warning exits only when the activate status
        /// read from vconf is 0.
        /// </summary>
        public void OnLowMemory()
        {
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.MEMORY_LEVEL, out int memory);
            FSLogger.Error("OnLowMemory : %d1", memory);

            switch (memory)
            {
                case (int)FSConfigAdapter.IntValue.MEMORY_LOW_SOFT_WARNING:
                    string category;
                    FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CURRENT_CATEGORY_ID, out category);
                    FSLogger.Info("Current Category : %s1", category);
                    if (category != MyCategory)
                    {
                        FSLogger.Error("Exit on Low Memory : Soft Warning");
                        Application.Current?.Exit();
                    }
                    break;
                case (int)FSConfigAdapter.IntValue.MEMORY_LOW_HARD_WARNING:
                    Vconf.GetInt("memory/eden/activate_status", out int activate_status);
                    FSLogger.Info("Home is Active : %d1", activate_status);
                    if (activate_status == 0)
                    {
                        FSLogger.Error("Exit on Low Memory : Hard Warning");
                        Application.Current?.Exit();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Finishes CoBA first, then undoes the CPU inheritance registration made in OnCreate.
        /// </summary>
        public void OnTerminate()
        {
            FSLogger.Error("%s1", "OnTerminate");
            CoBA.Finish();
            FSLogger.Debug("ResourceUnregisterCpuInheritanceDestination: %s1", DB.PACKAGE_NAME);
            Resource.ResourceUnregisterCpuInheritanceDestination(DB.PACKAGE_NAME);
        }

        /// <summary>
        /// Reached through the registration at the end of OnCreate's background task. Acts only
        /// when the SmartHubReset key becomes 0: it resets with true, sets the key back to 1 and
        /// exits; other keys and values are ignored.
        /// </summary>
        public void OnChange(string key, int changedValue)
        {
            if (key.Equals(ResetManager.SmartHubReset) && changedValue == 0)
            {
                Singleton<ResetManager>.GetInstance().DoReset(true);
                Vconf.SetInt(ResetManager.SmartHubReset, 1);
                Application.Current?.Exit();
            }
        }
    }
}
