using System;
using System.Linq;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA2.BPI;

namespace Tizen.TV.Service.CoBA2.Core
{
    /// <summary>
    /// A class define CoBA Main Interface
    /// </summary>
    public sealed partial class CoBA
    {
        /// <summary>
        /// These are assigned from parallel tasks that Initialize registers, so they stay null
        /// until those tasks have run.
        /// </summary>
        static PreviewManager pm;
        static FSDownloadManager dm;

        /// <summary>
        /// This is CoBA Initialzation method, It must be called on main thread
        /// </summary>
        /// <param name="initData">initialized coba data from application<see cref="CoBAInitData"/></param>
        public static void Initialize(CoBAInitData initData, long time = 0)
        {
            // A nonzero time lets the caller pass an earlier start timestamp, so the elapsed time
            // covers work done before this call.
            long st1 = time == 0 ? FSLogger.CurrentTime() : time;
            FSLogger.CheckTimeC("1");

            CoBAVersionManager.CoBAVersion = CoBAVersionManager.Version.CoBA_2;

            FSEventManager.Initialize();

            long st2 = FSLogger.CurrentTime();
            BPIFactory.SetPackageName(initData.presentationPackageName);
            FSLogger.Initialize(initData.packageName, initData.logTag, initData.fileLogPath, initData.packageOwnerEmail);
            long st3 = FSLogger.CurrentTime();
            FSParallelThread.Initialize(initData.numParallelThread);
            FSLazyThread.Initialize();
            long st4 = FSLogger.CurrentTime();
            DB.Initialize(initData.packageName);// Should be called very first!!
            long st5 = FSLogger.CurrentTime();
            Singleton<ComponentManager>.GetInstance().PreStart();  // Should be Called Behind DB initializ
            long st6 = FSLogger.CurrentTime();
            st1 = FSLogger.CurrentTime() - st1;
            FSLogger.CheckTimeC("Initialize Start : %d1", st1);
            FSLogger.CheckTimeC("Initialize Start : %d1, %d2, %d3, %d4, %d5", st2, st3, st4, st5, st6);

            FSDebug.Initialize();

            // Each CheckTime label takes step++, so steps are numbered in execution order. When
            // SetPath is skipped, every later step number shifts down by one.
            int step = 0;
            // initialize preview manager
            FSLazyThread.RegisterJob(o => {
                // The preview and download managers are created on separate parallel workers, so
                // either may finish first.
                FSParallelThread.Task(oo =>
                {
                    FSLogger.DebugC("new PM");
                    pm = new PreviewManager();
                    return null;
                });

                FSParallelThread.Task(ooo =>
                {
                    FSLogger.DebugC("new DM");
                    dm = new FSDownloadManager();
                    return null;
                });

                FSLogger.DebugC("IsEdenProfile : %s1 / ChipSet : %s2", s1: FSSystemProperty.IsEdenProfile ? "T" : "F", s2: FSSystemProperty.Chipset);
            }, "CoBA.Initialize");

            using (new CheckTime(1, $"Initialize : Step {step++} ComponentManager.GetInstance().Start()"))
            {
                Singleton<ComponentManager>.GetInstance().Start(); // Should be Called after initialze various module
            }

            // SetPath runs alongside the remaining steps and is waited on near the end, so
            // Initialize does not return before it completes. An exception thrown inside it
            // surfaces at Wait as an AggregateException.
            global::System.Threading.Tasks.Task thread_for_resource = null;
            if (!string.IsNullOrEmpty(initData.resourcePackageName))
            {
                using (new CheckTime(1, $"Initialize : Step {step++} SetPath"))
                {
                    thread_for_resource = new global::System.Threading.Tasks.Task(() => Singleton<ResourceManager>.GetInstance().SetPath(initData.resourcePackageName));
                    thread_for_resource.Start();
                }
            }


            BPIBase bpi = null;
            using (new CheckTime(1, $"Initialize : Step {step++} AllocInstance"))
            {
                bpi = BPIFactory.AllocInstance(initData.presentationDllName, initData.presentationPackageName);
                // A null instance aborts Initialize here. None of the later steps, including the
                // lazy main job and app registration, run.
                if (bpi == null)
                {
                    throw new Exception("Check the bpi type !!!");
                }
            }

            using (new CheckTime(1, $"Initialize : Step {step++} DelegateJob"))
            {
                // Queued as a lazy job, so m_LTMain runs after Initialize has moved on, not
                // inline.
                FSLazyThread.RegisterJob(m_LTMain, "CoBA.Initialize");
            }

            // Registering application from various presentation apps(Normal presentaion, Extended presentation, Overlay,..etc) should be called after all modules are initiailzed
            using (new CheckTime(1, $"Initialize : Step {step++} RegisterApp"))
            {
                bpi.RegisterApp(initData.bpiMain);
            }

            using (new CheckTime(1, $"Initialize : Step {step++} RegisterApp CoBA"))
            {
                // CoBA's own main is registered after the presentation app's main.
                bpi.RegisterApp(new CoBAMain(initData.initialFocusID, initData.audioFeedback));
            }

            Singleton<ComponentManager>.GetInstance().Sync(); // Should be Called after initializing all modules, this clear resource.

            FSLogger.CheckTimeC("Initialize END : %d1", FSLogger.CurrentTime() - st1);

            // Initialize blocks here until the SetPath task ends. This is a no-op when no resource
            // package was given.
            thread_for_resource?.Wait();

            // A null or empty launcherType leaves AppListManager.LauncherType as it was. The
            // field's default is the empty string.
            if (!string.IsNullOrEmpty(initData.launcherType))
            {
                AppListManager.LauncherType = initData.launcherType;
            }

            PrintVersion();

            FSLogger.DebugC(".");  // For showing of squence diagram of logview.
        }

        public static void Start(string[] args)
        {
            FSLogger.DebugC("Start");
            BPIFactory2.GetInstance().RunApplication(args);
        }


        /// <summary>
        /// This is CoBA Finish method, It must be called on main thread
        /// </summary>
        public static void Finish()
        {
            // Shutdown is delegated entirely to the CoBA.Core implementation.
            global::Tizen.TV.Service.CoBA.Core.CoBA.Finish();
        }

        /// <summary>
        /// This is for lazy initializing
        /// </summary>
        public static void Preload()
        {
            // Initialize calls FSEventManager.Initialize again, so Preload before Initialize leads
            // to two calls.
            FSEventManager.Initialize();
            BPIFactory2.GetInstance();
        }
    }

    /// <summary>
    /// A class has CoBA Initailize data
    /// </summary>
    public sealed class CoBAInitData
    {
        public string packageName;
        public string packageOwnerEmail;
        public string logTag;
        public string fileLogPath;
        public string presentationDllName;
        public string presentationPackageName; // being called when loading resource
        /// <summary>
        /// When null or empty, the SetPath step is skipped entirely.
        /// </summary>
        public string resourcePackageName; // if resource file location is different from presentationPackageName
        public BPIMain bpiMain;
        public string launcherType = "";
        public string initialFocusID = null;
        /// <summary>
        /// Passed straight to FSParallelThread.Initialize.
        /// </summary>
        public int numParallelThread = 4;
        public bool audioFeedback = true;
    }
}
