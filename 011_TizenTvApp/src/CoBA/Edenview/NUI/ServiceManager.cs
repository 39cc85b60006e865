/*
 * Boots and tears down a TV view application. PreInitialize brings up event, logging, debug,
 * database and parallel-thread services. Initialize applies animation and reset settings, queues a
 * lazy job that sizes the image download cache, and on Android TV builds waits for Waydroid and
 * the session bus. Start records the main thread, makes sure a synchronization context exists, and
 * initializes the UI components and the plugin factory before warming up voice interaction on a
 * worker. Stop shuts the view plugin, pages and components down. A small static holder resolves
 * the package install path and the resource assembly names.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.CoBA.BPI;
using SurroundingFSDatum = Tizen.TV.Service.CoBA.Common.SurroundingFSData;
using DBF = Tizen.TV.Service.CoBA.Common.DB.Database.Field;
using Tizen.TV.Service.CoBA.Common.Log;
using SCA = Tizen.TV.Service.CoBA.Common.SurroundingCommonAttribute;
using SFCA = Tizen.TV.Service.CoBA.Common.SurroundingFSCommonAttribute;
using TPIPageManager = Tizen.TV.System.TPIPageManager;
using ALD = Tizen.TV.Service.ViewPlugin.AutoLaunchData;
using LPP = Tizen.TV.Service.ViewPlugin.LaunchPageParameter;
using Tizen.TV.FLUX;
using Window = Tizen.NUI.Window;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CNMedia;
using Config = Tizen.TV.System.Config;
using Tizen.TV.Application.Window;
using Tizen.NUI;
using Log = Tizen.TV.Service.CoBA.Common.Log;
using Tizen.TV.System.SysEvent;
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public class ServiceManager
    {
        private const string LOG_TAG = "CSFS";

        private const string LOG_FILEPATH = "/run/user/5001/csfs.log";

        private const string PACKAGE_ID = "com.quavilor.tv.csfs";

        /// <summary>
        /// Holds the context captured in Start, which is null until Start has run.
        /// </summary>
        SynchronizationContext uiSynchronizationContext;


        /// <summary>
        /// Sets up the logging, database and parallel-thread services that Initialize and Start
        /// call into, so it has to run before them.
        /// </summary>
        public void PreInitialize()
        {

            FSEventManager.Initialize();
            FSLogger.Initialize(PACKAGE_ID, LOG_TAG, LOG_FILEPATH);
            FSDebug.Initialize();
            DB.Initialize(PACKAGE_ID);
            FSParallelThread.Initialize(4);
        }

        /// <summary>
        /// Any exception from these steps is logged and swallowed, so startup goes on with whatever
        /// steps finished before it.
        /// </summary>
        public void Initialize()
        {
            try
            {
                CheckAnimation();

                // On a reset, stored files are deleted before the download manager job is queued,
                // so that job begins from an empty state.
                if (Singleton<ResetManager>.GetInstance().IsReset())
                {
                    Singleton<ResetManager>.GetInstance().DeleteAllFiles();
                }

                // The download manager is configured on the lazy thread, so Initialize returns
                // before the cache limits are in place.
                FSLazyThread.RegisterJob(new DelegateJob(o =>
                {
                    FSDownloadManager.FSInit init = new FSDownloadManager.FSInit();
                    /// Public Category
                    init.MaxFileSize = 360 * 1024;
                    // Defaults are 360 KB per file (368640 bytes) and a 50 MB total, with 20 MB
                    // for the lifestyle category.
                    init.MaxSize = 50 * 1024 * 1024;
                    init.UpdateCheck = false;
                    init.CheckValidation = true;

                    init.UseEnhance = (Config.system_info.GetCustomBoolean("com.quavilor/featureconf/aifw.aie_support"));
                    FSLogger.ErrorC("UseEnhancE: %s1", init.UseEnhance ? "T" : "F");
                    /// Private Category
                    int valueLi = 20 * 1024 * 1024;
                    // UHD raises the limits to 1 MB per file, a 100 MB total and 70 MB for
                    // lifestyle.
                    if (FSSystemProperty.Resolution == FSSystemProperty.ImageResolution.UHD)
                    {
                        init.MaxFileSize = 1024 * 1024;
                        init.MaxSize = 1024 * 1024 * 100;
                        valueLi = 70 * 1024 * 1024;
                    }
                    // This runs after the UHD check, so on Android TV its 800 KB per-file and 300
                    // MB totals win, while the UHD lifestyle value of 70 MB stays.
                    if (GUIDef.ANDROID_TV_FLAG == true)
                    {
                        init.MaxFileSize = 800 * 1024;
                        init.MaxSize = 300 * 1024 * 1024;
                    }
                    // The first category gets init.MaxSize after both overrides. On a UHD Android
                    // TV that is 314572800 bytes, and lifestyle gets 73400320.
                    init.CategoryList = new Dictionary<string, int>
                    {
                        {DB.PATH_SHARED_TRUSTED + "/data/image/fsdm/", init.MaxSize},
                        {DB.PATH_SHARED_TRUSTED + "/data/image/Lifestyle/", valueLi}
                    };

                    FSDownloadManager.Initialize(init);
                }));

                // Waydroid readiness is awaited before the bus wait, and both calls only block on
                // Android TV builds.
                CheckWaydroidReady();

                WaitForDBusReady();
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        public void Start()
        {

            // Start is meant to run on the UI thread, so the id recorded here marks that thread as
            // the main one.
            CurrentState.MainThreadId = Thread.CurrentThread.ManagedThreadId;
            FSLogger.DebugC("MainThread ID: %d1", CurrentState.MainThreadId);

            // A Tizen context is installed only when none exists, so Current is not null when it
            // is read below.
            if (SynchronizationContext.Current == null)
            {
                TizenSynchronizationContext.Initialize();
            }

            uiSynchronizationContext = SynchronizationContext.Current;

            FSLogger.ErrorC("ComponentEntry.Initialize Start");
            ComponentEntry.Initialize();
            FSLogger.ErrorC("ComponentEntry.Initialize END");

            FSLogger.ErrorC("BlurCapture.Initialize Start");
            BlurCapture.Instance.Initialize();
            FSLogger.ErrorC("BlurCapture.Initialize END");

            RepeatKeyManager.Instance.Delay = 500;       // add for PuttingBack's Repeating Focus issue in ViewPlugin.Common's RepeatKeyManager

            PopupDefaultValues.NormalPortraitScale = 0.75f;

            VirtualScreenLinker.Instance().EnableAutoRemoveByRestack();

            FSLogger.ErrorC("Set DALI Texture Thread. Local : 10, Web : 2");
            // These set the texture loader thread counts that the log line above reports, 10 local
            // and 2 remote.
            EnvironmentVariable.SetEnvironmentVariable("DALI_TEXTURE_LOCAL_THREADS", "10");
            EnvironmentVariable.SetEnvironmentVariable("DALI_TEXTURE_REMOTE_THREADS", "2");

            // The NUI implementation is registered with the factory before any later code asks the
            // factory for an instance.
            BPIFactory.SetInstance(new ImplNUI());
            SourceManager sourceManager = SourceManager.GetInstance();

            // Voice interaction is created on a parallel worker so that Start does not block on
            // it.
            FSParallelThread.Task(new WorkerTask(o =>
            {
                FSVoiceInteraction.Instance();
                return null;
            }), null, false, 5000);
        }

        public void Stop()
        {
            // Shuts down the plugin first, then the page layer, then the components that Start
            // initialized.
            Tizen.TV.Service.ViewPlugin.ViewPlugin.Finish();
            ViewPluginPage.Finish();
            ComponentEntry.CleanUp();
        }
        /// <summary>
        /// Reads an optional mode file and passes its setting to both the NUI and the FLUX
        /// animation settings.
        /// </summary>
        private void CheckAnimation()
        {
            // For FDT.
            using (new CheckTime("Check Animation"))
            {
                string animationFile = "/home/owner/share/animation";

                if (File.Exists(animationFile))
                {
                    string animationMode = File.ReadAllText(animationFile);
                    // The check for "on" comes first, so text that holds both words enables
                    // animation. If the file holds neither word, the variables are left unchanged.
                    if (animationMode.Contains("on"))
                    {
                        Environment.SetEnvironmentVariable("NUI_ANIMATION_ENABLE_MODE", "1");
                        Environment.SetEnvironmentVariable("FLUX_ANIMATION_ENABLE_MODE", "1");
                    }
                    else if (animationMode.Contains("off"))
                    {
                        Environment.SetEnvironmentVariable("NUI_ANIMATION_ENABLE_MODE", "0");
                        Environment.SetEnvironmentVariable("FLUX_ANIMATION_ENABLE_MODE", "0");
                    }
                }
            }
        }

        private static void CheckWaydroidReady()
        {
            if (GUIDef.ANDROID_TV_FLAG == true)
            {
                using (new CheckTime("Check Waydroid Ready"))
                {
                    // The count comes from the chipset: 10*48 = 480, 10*60 = 600, or 720 for any
                    // other chipset. It is then passed to the Waydroid wait.
                    int count = FSSystemProperty.Chipset == "OSCARP" ? 10 * 48 : FSSystemProperty.Chipset == "PONTUSM" ? 10 * 60 : 10 * 72;
                    FSLogger.ErrorC("Chipset == %s1, count = %d1", FSSystemProperty.Chipset, count);

                    CNMediaAPI.Instance().WaitingWaydroidReady(count);
                }
            }
        }

        /// <summary>
        /// A timeout or an exception is only logged, so startup goes on even if the session bus
        /// never becomes ready.
        /// </summary>
        private static void WaitForDBusReady()
        {
            if (GUIDef.ANDROID_TV_FLAG == true)
            {
                using (new CheckTime("CT:Wait SESSION_BUS ready"))
                {
                    try
                    {
                        var ret = SysEvent.WaitDbusReady(SysEvent.BusType.SESSION_BUS, 10000);    // wait 10 seconds
                        // A zero result is logged as not ready, and the line after it is logged in
                        // every case.
                        if (ret == 0)
                        {
                            FSLogger.ErrorC("dbus is not ready");
                        }
                        FSLogger.ErrorC("dbus...");

                    }
                    catch (Exception e)
                    {
                        FSLogger.Error(e);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the two resource assemblies on a thread-pool task and logs any failure there
        /// instead of passing it to the caller.
        /// </summary>
        private static void LoadResources()
        {

            Task.Run(() =>
            {
                try
                {
                    FSLogger.DebugC("LoadResources");

                    var basePath = CsfsGlobals.SHARED_LIB_PATH;

                    FSLogger.DebugC("Load dll path : %s1 / %s2", basePath, CsfsGlobals.RESOURCE_LOGIC_DLL);
                    // The load path is the shared resource folder joined directly to the file
                    // name, so SHARED_LIB_PATH must end in a slash, as it does.
                    AssemblyLoadContext.Default.LoadFromAssemblyPath(basePath + CsfsGlobals.RESOURCE_LOGIC_DLL);

                    FSLogger.DebugC("Load dll path : %s1 / %s2", basePath, CsfsGlobals.TEXT_RESOURCE_DLL);
                    AssemblyLoadContext.Default.LoadFromAssemblyPath(basePath + CsfsGlobals.TEXT_RESOURCE_DLL);

                    FSLogger.DebugC("resource load done");
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            });
        }
    }

    /// <summary>
    /// Gives the package id, the resource assembly names and the install-relative paths that
    /// LoadResources uses.
    /// </summary>
    static class CsfsGlobals
    {
        public static readonly String PACKAGE_ID = "com.quavilor.tv.csfs";

        /// <summary>
        /// Computed once when the type is initialized, through the BASE_PATH getter, which asks the
        /// package manager for the install path.
        /// </summary>
        public static readonly String SHARED_LIB_PATH = BASE_PATH + "/shared/res/";

        public static readonly String RESOURCE_LOGIC_DLL = "ResourceCSFS.dll";

        public static readonly String TEXT_RESOURCE_DLL = "TextResourceCSFS.dll";

        /// <summary>
        /// Queries the package manager only when basePath is null, then stores the result and logs
        /// it.
        /// </summary>
        public static String BASE_PATH { get { if (null == basePath) { basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID); FSLogger.DebugC("[%s1] Base Path : [%s2]", PACKAGE_ID, basePath);  } return basePath; } }

        private static string basePath = null;
    }
}
