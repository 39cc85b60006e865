/*
 * Hosts the work home service on the Tizen TV CoBA framework. Main reads a set of Vconf keys in
 * the background, registers four components, and validates the on-disk database. It then runs any
 * pending reset and hands control to CoBA, whose init data carries a new Program as bpiMain. CoBA
 * calls the BPIMain lifecycle methods on that instance. OnAppControlReceived joins the process
 * group once, exits on reset or database-error keys, and passes add-to-home requests to the first
 * work-category component. OnLowMemory decides from the configured memory status whether to exit,
 * and OnTerminate undoes the CPU inheritance registration made in OnCreate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.IO;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

using Tizen.System;
using Tizen.Applications;
using Tizen.TV.System;
using Tizen.TV.Application;


using Component = Tizen.TV.Service.CoBA.Core.Component;

namespace Com.Quavilor.TV.Home.Work
{
    class Program : BPIMain
    {
        public string Title { get { return "HOME_WORK"; } }
        /// <summary>
        /// Guards the one-time process group setup in OnAppControlReceived. It is set before the
        /// attempt, so a failed attempt is never retried.
        /// </summary>
        private bool initDone = false;

        public Program()
        {
        }

        #region BPIMain Overrides
        public void OnCreate()
        {
            FSLogger.ErrorC("OnCreate");
            FSLogger.DebugC("ResourceRegisterCpuInheritanceDestination: %s1", DB.PACKAGE_NAME);
            // Registers this package as a CPU inheritance destination with an empty PID info: pid
            // 0, no thread ids and a count of 0. OnTerminate unregisters the same package name.
            ResourcePidInfo info = new ResourcePidInfo();
            info.Pid = 0;
            info.Tid = IntPtr.Zero;
            info.TidCount = 0;
            Tizen.System.Resource.ResourceRegisterCpuInheritanceDestination(DB.PACKAGE_NAME, info);
        }


        #region AppControl Functions
        public void OnAppControlReceived(AppControlEventArgs e)
        {
            FSLogger.ErrorC(string.Format("OnAppControlReceive: {0}", e));
            FSLogger.ErrorC("OnAppControlReceive: %s1", e.CallerAppId);
            // Only the first app control received sets the process group; later ones go straight
            // to reading the extra data.
            if (initDone == false)
            {
                initDone = true;
                try
                {
                    using (Process process = Process.GetCurrentProcess())
                    {
                        int childNativePID = process.Id;
                        // The owner is the last caller of this process, looked up by this
                        // process's own PID, and the two PIDs are then joined into one process
                        // group.
                        int ownerNativePid = AppManagerExtension.GetLastCallerPid(childNativePID);
                        FSLogger.ErrorC("SetProcessGroup: OwnerPID [%d1], ChildPID [%d2]", ownerNativePid, childNativePID);
                        AppManagerExtension.SetProcessGroup(ownerNativePid, childNativePID);
                    }
                }
                catch (Exception error)
                {
                    FSLogger.ErrorC(error.Message);
                }
            }

            // Holds only the three add-to-home keys. Every other key is logged and checked for the
            // reset and database-error triggers but not stored.
            var data = new Dictionary<string, string>();
            if (e.control != null)
            {
                foreach (var item in e.control)
                {
                    FSLogger.DebugC("OnAppControlReceived   %s1 = %s2", item.Key, item.Value);
                    if (item.Key == "addToHomeType" || item.Key == "addToHomeId" || item.Key == "addToHomeFrom")
                    {
                        FSLogger.Debug(item.Key + ": " + item.Value);
                        data.Add(item.Key, item.Value);
                    }
                    // Matched by substring, so any key containing this text triggers a reset with
                    // true, sets the reset work flag in Vconf to 1 and asks the application to
                    // exit.
                    if (item.Key.Contains("smarthub_reset"))
                    {
                        Singleton<ResetManager>.GetInstance().DoReset(true);
                        Vconf.SetInt("memory/eden/smarthub_reset_work", 1);
                        Application.Current.Exit();
                    }
                    else if (item.Key.Contains("DBError"))
                    {
                        // Deleting only the database file means CheckDBFile on the next start
                        // finds no file and also removes the ready marker.
                        FSLogger.ErrorC("DBError");
                        File.Delete(dbFile);
                        Application.Current?.Exit();
                    }
                }
            }

            // When no add-to-home key arrived, no component lookup is made.
            if (data.Count > 0)
            {
                var components = new List<Component>();
                // Fills components with those registered under the work category; a null or empty
                // result ends handling with a logged exception.
                AppListManager.GetInstance().GetComponents(MyCategory, ref components);
                try
                {
                    string type, id, from;
                    data.TryGetValue("addToHomeType", out type);
                    data.TryGetValue("addToHomeId", out id);

                    if (components == null || components.Count == 0)
                    {
                        FSLogger.Exception(new Exception("Fail to find game category"));
                        return;
                    }
                    else if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(type))
                    {
                        // A source needs all three keys, and from must name a member of
                        // AddToHomeManager.AddToHomeFrom, otherwise Enum.Parse throws and the
                        // catch below logs it. An app needs only type and id, and any other type
                        // value is ignored.
                        if (type == "source" && data.TryGetValue("addToHomeFrom", out from))
                        {
                            AddToHomeManager.AddToHomeFrom fromType = (AddToHomeManager.AddToHomeFrom)Enum.Parse(typeof(AddToHomeManager.AddToHomeFrom), from);
                            FSLogger.Debug(string.Format("AddSourceToMediaLauncher: {0}, {1}", id, fromType));
                            // Only the first component of the category receives the addition.
                            components[0].AddSource(id, fromType);
                        }
                        else if (type == "app")
                        {
                            FSLogger.Debug("AddAppToMediaLauncher: " + id);
                            components[0].AddApp(id);
                        }
                    }
                }
                catch (Exception error)
                {
                    FSLogger.Error("Can not add to launcher: " + error.Message);
                    FSLogger.Error(error);
                }
            }
        }
        #endregion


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
            int mem;
            // The configured value is compared against Vconf low-memory statuses, so it is read as
            // a status code, not an amount of memory.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.WORK_AVAIL_MEM, out mem);
            FSLogger.ErrorC("OnLowMemory : %d1", mem);

            switch (mem)
            {
                case (int)Vconf.LowMemoryStatus.VCONFKEY_SYSMAN_LOW_MEMORY_SOFT_WARNING:
                    {
                        string cateId;
                        FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.FAVORITE_ID, out cateId);

                        FSLogger.InfoC("Current Category : %s1", cateId);
                        // On a soft warning the service exits only when the favorite category
                        // differs from its own; while the work category is current it stays
                        // running.
                        if (cateId != MyCategory)
                        {
                            FSLogger.ErrorC("Exit on Low Memory : Soft Warning");
                            Application.Current?.Exit();
                        }
                    }
                    break;
                case (int)Vconf.LowMemoryStatus.VCONFKEY_SYSMAN_LOW_MEMORY_HARD_WARNING:
                    {
                        int active;
                        Vconf.GetInt("memory/eden/activate_status", out active);
                        FSLogger.InfoC("Home is Active : %d1", active);

                        // On a hard warning the service exits only when the activate status key
                        // reads 0; any other value keeps it running.
                        if (active == 0)
                        {
                            FSLogger.ErrorC("Exit on Low Memory : Hard Warning");
                            Application.Current?.Exit();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        public void OnLocaleChanged(string changedLocale)
        {
            FSLogger.ErrorC("changedLocale : %s1", changedLocale);
        }

        public void OnTerminate()
        {
            FSLogger.ErrorC("OnTerminate");
            // CoBA is finished before the CPU inheritance registration made in OnCreate is
            // removed.
            CoBA.Finish();
            FSLogger.DebugC("ResourceUnregisterCpuInheritanceDestination: %s1", DB.PACKAGE_NAME);
            Tizen.System.Resource.ResourceUnregisterCpuInheritanceDestination(DB.PACKAGE_NAME);
        }
        #endregion

        #region Main
        private static readonly string LOGTAG = "HOME_WORK";
        private static readonly string HomeWorkPackageName = "com.quavilor.tv.home.work";

        /// <summary>
        /// Marker file that is deleted along with the database whenever the database is missing or
        /// fails the header check.
        /// </summary>
        private static readonly string dbReady = "/home/owner/apps_rw/com.quavilor.tv.home.work/shared/trusted/db_ready";
        private static readonly string dbFile = "/home/owner/apps_rw/com.quavilor.tv.home.work/shared/trusted/sqlite.db";

        private static readonly string MyCategory = "d/work.category";

        /// <summary>
        /// Passed to CoBA.Initialize in Main; the Program created here is the instance whose
        /// BPIMain methods CoBA calls.
        /// </summary>
        static CoBAInitData initData = new CoBAInitData
        {
            packageName = HomeWorkPackageName,
            packageOwnerEmail = "owner@example.com",
            presentationDllName = "ImplViewDB.dll",
            presentationPackageName = "com.quavilor.tv.coba.viewdb",
            resourcePackageName = HomeWorkPackageName,
            logTag = LOGTAG,
            fileLogPath = "/run/user/5001/home-work.txt",
            bpiMain = new Program(),
        };

        /// <summary>
        /// Reads a fixed list of Vconf keys on a thread-pool task and discards the values. Main
        /// calls it without awaiting, so startup goes on while the reads run.
        /// </summary>
        static async void VconfPreloading()
        {
            await Task.Run(() =>
            {
                int val;
                Vconf.GetInt("db/factory/factory_reset_count", out val);
                Vconf.GetInt("db/factory/service_reset_count", out val);
                Vconf.GetString("db/menu_widget/regionformat");
                Vconf.GetString("db/pconscreen/sourcelist");
                Vconf.GetString("db/workspace/launcher/list");
                Vconf.GetInt("db/sso/login_status", out val);
                Vconf.GetString("db/multi-assistant/default_assistant_appid");
                Vconf.GetInt("memory/tvs-ht-service/is_ready", out val);
                Vconf.GetInt("db/bluetooth/status", out val);
                Vconf.GetInt("memory/wifi/frequency", out val);
            });
        }

        static void Main(string[] args)
        {
            VconfPreloading();
            FSLogger.ErrorC("Main");
            BuildConfiguration();
            SetCompList();
            Singleton<PreviewSyncManager>.GetInstance().Start();
            DB.Initialize(HomeWorkPackageName);

            // The database file is checked after DB.Initialize and before any pending reset or the
            // CoBA start, so an invalid file is removed before those steps.
            CheckDBFile();

            FSSystemProperty.IsEdenProfile = true;

            // A reset flagged from an earlier run is carried out with false, while the app-control
            // trigger passes true.
            if (Singleton<ResetManager>.GetInstance().IsReset())
            {
                Singleton<ResetManager>.GetInstance().DoReset(false);
            }

            List<string> compList = new List<string>();
            compList.Add("com.quavilor.tv.coba.pconscreen");
            // Sets a loading order with a single entry before CoBA is initialized.
            Singleton<ComponentManager>.GetInstance().SetLoadingOrder(compList);

            // Initialize must run before Start, which receives the command-line arguments.
            CoBA.Initialize(initData);
            CoBA.Start(args);

            FSLogger.ErrorC("Main END");
        }

        static private void BuildConfiguration()
        {
            FSLogger.ErrorC("BuildConfiguration !!!!");

            ComponentManager serviceCoBA = Singleton<ComponentManager>.GetInstance();
            // Each component class is registered with its allocator and the value 1 before CoBA
            // starts.
            serviceCoBA.AddComponent(CompFirstScreen.CLASS_ID, CompFirstScreen.Alloc, 1);
            serviceCoBA.AddComponent(CompWorkCategory.CLASS_ID, CompWorkCategory.Alloc, 1);
            serviceCoBA.AddComponent(CompSystemLayer.CLASS_ID, CompSystemLayer.Alloc, 1);
            serviceCoBA.AddComponent(CompAppLayer.CLASS_ID, CompAppLayer.Alloc, 1);
            FSLogger.ErrorC("BuildConfiguration END!!!!");
        }

        /// <summary>
        /// Creates an empty file only when none exists; an existing file is left untouched.
        /// Disposing the writer closes the stream and leaves a zero-length file, and any error is
        /// only logged.
        /// </summary>
        public void CreateFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    return;
                }

                FSLogger.CheckTimeC(filename);
                var stream = File.Open(filename, FileMode.Create);
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                }
                FSLogger.InfoC("%s1 is generated", filename);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        static private void SetCompList()
        {
        }

        /// <summary>
        /// A file that passes the header check is kept. A missing file, or one that fails the
        /// check, has both the ready marker and the database removed. If the check throws, for
        /// example because the file cannot be opened, only the ready marker is removed, and any
        /// failure there is ignored.
        /// </summary>
        private static void CheckDBFile()
        {
            bool dbExist = true;
            try
            {
                if (File.Exists(dbFile))
                {
                    dbExist = CheckDBHeader();
                }
                else
                {
                    dbExist = false;
                }

                if (!dbExist)
                {
                    File.Delete(dbReady);
                    File.Delete(dbFile);
                }
            }
            catch (Exception)
            {
                try
                {
                    File.Delete(dbReady);
                }
                catch (Exception)
                {
                }
            }
        }

        private static bool CheckDBHeader()
        {
            // A file shorter than 16 bytes is rejected. Otherwise its first 16 bytes are read into
            // this 24-byte buffer and tested.
            byte[] buf = new byte[24];

            using (FileStream fs = File.OpenRead(dbFile))
            {
                long len = fs.Length;
                if (len < 16)
                {
                    return false;
                }
                {
                    fs.Read(buf, 0, 16);
                    if (IsDBHeader(buf))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static bool IsDBHeader(byte[] buf)
        {
            // Compares fixed byte values at offsets 0 to 5 and 7 to 12. Offset 6 and offsets 13 to
            // 15 are not checked, and the buffer must hold at least 13 bytes.
            if (buf[0] == 0x53 && buf[1] == 0x51 && buf[2] == 0x4C &&
                buf[3] == 0x69 && buf[4] == 0x74 && buf[5] == 0x65 &&
                buf[7] == 0x66 && buf[8] == 0x6F && buf[9] == 0x72 &&
                buf[10] == 0x6D && buf[11] == 0x61 && buf[12] == 0x74)
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
