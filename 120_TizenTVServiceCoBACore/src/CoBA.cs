using System;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Implementation of CoBA initialization data.
    /// </summary>
    public sealed class CoBAInitData
    {
        /// <summary>
        /// Package name of CoBA
        /// </summary>
        public string packageName;
        /// <summary>
        /// Package Owner's email address of CoBA
        /// </summary>
        public string packageOwnerEmail;
        /// <summary>
        /// Log tag string
        /// </summary>
        public string logTag;
        /// <summary>
        /// Path for writing log in file
        /// </summary>
        public string fileLogPath;
        /// <summary>
        /// File name of BPI implementation dll
        /// </summary>
        public string presentationDllName;
        /// <summary>
        /// Presentation package name
        /// </summary>
        public string presentationPackageName = null;
        /// <summary>
        /// Resource package name
        /// </summary>
        public string resourcePackageName = null;
        /// <summary>
        /// Main instance of BPI module
        /// </summary>
        public BPIMain bpiMain;
        /// <summary>
        /// This parameter is used to define the component on which the focus is located at the first time when the CoBA is launched.
        /// </summary>
        public string initialFocusID;
        /// <summary>
        /// If you want to CoBA play audio feedback, you set true this parameter.
        /// </summary>
        public bool audioFeedback = true;
        /// <summary>
        /// Number of worker thread to create
        /// </summary>
        public int numParallelThread = 4;
        /// <summary>
        /// Cache Loading Depth for Fast Speed
        /// </summary>
        public int loadDepth = -1;
        /// <summary>
        /// Launcher Persistent Service type
        /// </summary>
        public string launcherType = "";
    }

    /// <summary>
    /// Main class of CoBA
    /// </summary>
    public sealed partial class CoBA
    {
        /// <summary>
        /// Initialize CoBA
        /// </summary>
        /// <param name="initData">CoBA initialization data</param>
        public static void Initialize(CoBAInitData initData, long time = 0)
        {
            // When the caller passes a start time, the total measured in t covers work done before
            // Initialize; zero means timing starts here.
            long t = (time == 0 ? FSLogger.CurrentTime() : time);
            FSLogger.CheckTimeC("1");
            AppListManager.LauncherType = initData.launcherType;

            // The event manager is set up before the logger and storage, so it must not depend on
            // either of them.
            FSEventManager.Initialize();
            long t1 = FSLogger.CurrentTime();

            // The presentation package name is stored here, before the logger is initialized, and
            // it is later passed again to AllocInstance.
            BPIFactory.SetPackageName(initData.presentationPackageName);
            FSLogger.Initialize(
                initData.packageName,
                initData.logTag,
                initData.fileLogPath,
                initData.packageOwnerEmail
            );
            long t2 = FSLogger.CurrentTime();

            // Storage is keyed by the package name, and its data path is used below by
            // FSHttpRequest, so it must come first.
            DB.Initialize(initData.packageName);
            long t3 = FSLogger.CurrentTime();

            // Worker threads must exist before the lazy-thread job runs, because m_LTMain queues
            // its work on FSParallelThread.
            FSParallelThread.Initialize(initData.numParallelThread);

            FSLazyThread.Initialize();
            long t4 = FSLogger.CurrentTime();

            ComponentManager.GetInstance().PreStart();
            long t5 = FSLogger.CurrentTime();

            CheckCallstack callstack = new CheckCallstack();
            // From here on, t holds the elapsed duration, not a timestamp; the end log subtracts
            // it from the current time as it stands.
            t = FSLogger.CurrentTime() - t;

            FSLogger.CheckTimeC("Initialize Start : t: %d1 t1: %d2, t2: %d3", t, t1, t2);
            FSLogger.CheckTimeC("Initialize Start : t3: %d1, t4: %d2, t5: %d3", t3, t4, t5);

            FSDebug.Initialize();

            int step = 0;

            // step is post-incremented inside each label, so the logged step numbers follow the
            // order the blocks actually run.
            using (new CheckTime(1, $"Initialize : Step {step++} ComponentManager.GetInstance().Start()"))
            {
                ComponentManager.GetInstance().Start();
            }

            FSHttpRequest.Initialize(DB.PATH_DATA);

            Task task = null;

            // Resource paths are set on a separate task only when a resource package is named, so
            // that work overlaps with loading the presentation module.
            if (!string.IsNullOrEmpty(initData.resourcePackageName))
            {
                using (new CheckTime(1, $"Initialize : Step {step++} SetPath"))
                {
                    task = new Task(() =>
                    {
                        ResourceManager.GetInstance().SetPath(initData.resourcePackageName);
                    });
                    task.Start();
                }
            }

            BPIBase bpiBase = null;

            using (new CheckTime(1, $"Initialize : Step {step++} AllocInstance"))
            {
                bpiBase = BPIFactory.AllocInstance(initData.presentationDllName, initData.presentationPackageName);
                // A null result means the presentation module could not be created, and
                // initialization stops with an exception before any app is registered.
                if (bpiBase == null)
                {
                    throw new Exception("Check the bpi type !!!");
                }
            }

            using (new CheckTime(1, $"Initialize : Step {step++} DelegateJob"))
            {
                // Warm-up work is handed to the lazy thread so Initialize does not wait for it.
                FSLazyThread.RegisterJob(new DelegateJob(m_LTMain), "CoBA.Initialize");
            }

            using (new CheckTime(1, $"Initialize : Step {step++} RegisterApp"))
            {
                bpiBase.RegisterApp(initData.bpiMain);
            }

            using (new CheckTime(1, $"Initialize : Step {step++} RegisterApp CoBA"))
            {
                // The framework's own main app is registered after the caller's app and carries
                // the initial focus, audio feedback and cache depth settings.
                bpiBase.RegisterApp(new CoBAMain(initData.initialFocusID, initData.audioFeedback, initData.loadDepth));
            }

            ComponentManager.GetInstance().Sync();
            FSLogger.CheckTimeC("Initialize END : %d1", FSLogger.CurrentTime() - t);

            // Initialize does not return until the resource-path task has finished; an exception
            // thrown inside it surfaces here as an AggregateException.
            task?.Wait();

            PrintVersion();

            FSLogger.DebugC(".");
        }

        /// <summary>
        /// Start CoBA with Application layer
        /// </summary>
        /// <param name="args">input arguments from Main method of CoBA.exe.</param>
        public static void Start(string[] args)
        {
            FSLogger.DebugC("Register NotFoundEntityHandler");
            // Both handlers are attached before RunApplication, which receives the command-line
            // arguments; the extended handler is skipped when there is no extended instance.
            BPIFactory.GetInstance().SetUseDoneImageHandler(OnNotFoundEntity);
            BPIFactory.GetExtInstance()?.SetMenuSelectedHandler(OnMenuSelected);

            FSLogger.DebugC("Start");
            BPIFactory.GetInstance().RunApplication(args);
        }

        /// <summary>
        /// Unload all modules and terminates CoBA.
        /// </summary>
        public static void Finish()
        {
            // Shutdown goes roughly from higher-level services down to threads and privileges.
            FSDownloadManager.Finish();

            FSLogger.DebugC("Finish");

            VoiceManager.GetInstance().Finish();
            AudioFeedback.GetInstance().Finish();
            // TV service and source managers are finished only if they were used or created, so
            // that finishing does not create them.
            if (TVServiceManager.IsUsed == true)
            {
                TVServiceManager.GetInstance().Finish();
            }

            if (SourceManager.IsCreated)
            {
                SourceManager.GetInstance().Finish();
            }

            Common.HttpRequest.HttpRequest.Finish();

            // pm is assigned by the lazy-thread job of this class's Initialize; it is null when that job has not
            // run (018's engine, which hands its Finish on here, initializes its own).
            pm?.Finish();
            PackageManagerAgent.GetInstance().Finish();
            ComponentFileManager.GetInstance().Finish();
            ComponentManager.GetInstance().Finish();
            ComponentThreadPool.GetInstance().Finish();

            FSDebug.Finish();

            FSParallelThread.Finish();
            FSPrivilegeUtil.Finish();

            FSLogger.DebugC("Finish");
        }

        /// <summary>
        /// Creates the event manager and the presentation factory instance ahead of a later
        /// Initialize call.
        /// </summary>
        public static void Preload()
        {
            FSEventManager.Initialize();
            BPIFactory.GetInstance();
        }
    }
}
