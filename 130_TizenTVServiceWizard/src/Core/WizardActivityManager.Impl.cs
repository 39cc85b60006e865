/*
 * Finds installed packages whose metadata marks them as wizard-activity providers, loads their
 * wizard DLLs by reflection, and merges the activities each DLL registers into the shared version
 * manager used for lookups. Init runs one full scan at startup and then subscribes a single
 * handler to package install and update progress, so packages that finish installing later are
 * loaded one at a time. Each package must pass a platform-privilege check before its shared/res
 * folder is scanned. After the startup scan the version cache is filled or compared against the
 * loaded set, and after a later install it is overwritten. The finalizer removes the handler
 * instance that Init added.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Applications;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

namespace Tizen.TV.Service.Wizard.Core
{
    sealed partial class WizardActivityManager : Singleton<WizardActivityManager>
    {
        /// <summary>
        /// An application must carry this metadata key with the value "true" to be scanned; the key
        /// is used both in the startup query and in the install callback.
        /// </summary>
        private static readonly string EXTENSION_METADATA_KEY = "http://developer.quavilor.com/tizen/metadata/support-wizard-activity";
        /// <summary>
        /// A package must hold this privilege before its DLLs are loaded; LoadExtWizardActivityDlls
        /// rejects packages without it.
        /// </summary>
        private static readonly string PLATFORM_PRIVILEGE_NAME = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
		/// Unsubscribes from the package install and update events.
        /// </summary>
        ~WizardActivityManager()
        {
            PackageManager.InstallProgressChanged -= packageEventHandler;
            PackageManager.UpdateProgressChanged -= packageEventHandler;
            packageEventHandler = null;
        }

        /// <summary>
        ///  Wizard activity dll을 로딩하고 패키지 설치/업데이트 이벤트를 등록한다.
        /// </summary> 
        internal void Init()
        {
            // Load the beginning library.
            LoadWizardActivityDlls();

            // The handler is stored in a field so the finalizer can detach the same instance. One
            // handler serves both install and update events, so an updated package is reloaded
            // just like a new one.
            packageEventHandler = new EventHandler<PackageManagerEventArgs>(CbProgessChanged);
            PackageManager.InstallProgressChanged += packageEventHandler;
            PackageManager.UpdateProgressChanged += packageEventHandler;
        }

        /// <summary>
        /// C#FS가 dll을 읽어 오기 위해..wizard Activity를 로딩한다.
        /// </summary>
        internal void LoadWizardActivityDlls()
        {
            // The whole scan and the cache update run under the manager's own lock, so two calls
            // of this method do not interleave.
            lock (this)
            {
                // Load the version info cache.
                try
                {
                    // A failure to load the cache is only logged; the scan continues, and IsEmpty
                    // and CheckVersion then see the cache in whatever state Load left it.
                    waCache.Load();
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }

                try
                {
                    using (new CheckTime("Loading External WizardActivity DLLs", "LoadWizardActivityDlls"))
                    {
                        try
                        {
                            ApplicationInfoMetadataFilter matadataFilter = new ApplicationInfoMetadataFilter();
                            matadataFilter.Filter.Add(EXTENSION_METADATA_KEY, "true");
                            // The async query runs on a pool thread and is blocked on through
                            // Result. If it fails, the exception lands in the catch below and no
                            // package is loaded, but the cache step after this block still runs.
                            var installApps = Task.Run(() => ApplicationManager.GetInstalledApplicationsAsync(matadataFilter)).Result;
                            foreach (var applicationInfo in installApps)
                            {
                                FSLogger.Info("AppID = " + applicationInfo.PackageId);

                                // Errors for one package are caught inside
                                // LoadExtWizardActivityDlls, so the loop goes on with the next
                                // application.
                                LoadExtWizardActivityDlls(applicationInfo.PackageId);
                            }
                        }
                        catch (Exception e)
                        {
                            FSLogger.Error($"Exception: {e}");
                        }
                    }

                    // Save new version info cache or check new version info cache.
                    if (waCache.IsEmpty())
                    {
                        // On the first run the cache simply records the activities just loaded.
                        waCache.Set(wvm);
                    }
                    else
                    {
                        // On a version mismatch the cache is rewritten and a restart message is
                        // logged; the activities already merged into wvm stay loaded.
                        if (!waCache.CheckVersion(wvm))
                        {
                            // Update the version info cache.
                            waCache.Set(wvm);

                            FSLogger.Info("Extension version mismatch !!! Please restart C#FS");
                        }
                    }

                    FSLogger.Info("------- END");
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }
            }
        }//LoadWizardActivityDlls()

        /// <summary>
		/// 	 C#FS가 dll을 읽어 오기 위해..wizard Activity를 로딩한다.
        /// </summary>
		/// <param name="packageId">Pakcge id.</param>
		internal void LoadExtWizardActivityDlls(string packageId)
		{
			using (new CheckTime("LoadExtViewPluginDlls - " + packageId, "LoadExtWizardActivityDlls"))
			{
				try
				{
					var package = PackageManager.GetPackage(packageId);
					// A missing package or privilege list is turned into an exception, so it goes
					// through the same log-and-skip path as the privilege check below, and nothing
					// is loaded for that package.
					if (null == package || null == package.Privileges)
					{
						throw new Exception("[" + packageId + "] package is null or package.Privileges is null!!!");
					}

					if (!package.Privileges.Contains(PLATFORM_PRIVILEGE_NAME))
					{
						// The privileges the package does hold are logged before it is rejected.
						foreach (string privilege in package.Privileges)
						{
							FSLogger.Info("  [" + privilege + "]");
						}
						throw new Exception("[" + packageId + "] is not signed as Platform Level!!!");
					}

					// Only DLLs in the package's shared/res folder are considered. The trailing
					// slash matters because LoadDll cuts the folder prefix off each file name by
					// its length.
					string targetPath = package.RootPath + "/shared/res/";
					LoadDll(packageId, targetPath);
				}
				catch (Exception e)
				{
					FSLogger.Error($"Exception: {e}");
				}
			}
		}

        /// <summary>
        /// Add the static activity. (int type)
        /// </summary>
        /// <param name="wvm">WizardActivityVersionManager.</param>
        /// <param name="activityID">activity id.</param>
        /// <param name="doxygen">description.</param>
        /// <param name="version">API version.</param>
        /// <param name="function">create function.</param>
        private void AddViewPlugin(ref WizardActivityVersionManager wvm, string activityID, string doxygen, int version, DelegateFork function)
        {
            // When wvm.Add returns false the failure is only logged; no exception is raised.
            if (!wvm.Add(activityID, new WizardActivityAgent(function, version), doxygen))
                FSLogger.Error("Add " + activityID + " failed");
        }

        /// <summary>
        /// Loads the wizard activity dlls in the given path.
        /// </summary>
        /// <param name="packageId">Package id.</param>
        /// <param name="path">Path.</param>
        internal void LoadDll(string packageId, string path)
        {
            FSLogger.Info("LoadDll START");
            FSLogger.Info("DIRECTORY:" + Directory.GetCurrentDirectory() + "        " + path);
            // The pattern also matches companion .Text.dll files; these are handled together with
            // their main DLL further down, not as entries of their own.
            string[] filelist = Directory.GetFiles(path, "Com.Quavilor.TV.Wizard.*.dll");

            foreach (string filename in filelist)
            {
                FSLogger.Error("filename:" + filename);
                // Files ending in ni.dll or Text.dll are never treated as primary assemblies.
                if (filename.EndsWith("ni.dll") || filename.EndsWith("Text.dll"))
                {
                    continue;
                }
                Assembly assembly = null;
                List<LibData> libDataList = WizardDataParser.GetInstance().GetLibDataList();
                // Strips the folder and the ".dll" suffix, e.g.
                // "/a/res/Com.Quavilor.TV.Wizard.X.dll" with path "/a/res/" gives
                // "Com.Quavilor.TV.Wizard.X".
                string libname = filename.Substring(path.Length, filename.Length - path.Length - 4);

                FSLogger.Info("libname:" + libname);
                // Only libraries listed by exact name in the parser's LibData are loaded; any
                // other matching file is ignored. The list is fetched again for every file.
                LibData data = libDataList.Find(libData => libData.name == libname);
                if (null == data)
                {
                    continue;
                }

                FSLogger.Info("filename : " + filename);
                try
                {
                    AssemblyName aname = AssemblyName.GetAssemblyName(filename);
                    FSLogger.Info("fullname : " + aname.FullName);

                    // Loading by full name is tried first, and the path is loaded directly if that
                    // throws. An exception from LoadFile propagates to LoadExtWizardActivityDlls,
                    // which logs it, and the package's remaining files are then not processed.
                    assembly = Assembly.Load(aname.FullName);
                }
                catch (Exception e)
                {
                    FSLogger.Error("Assembly.Load failed : " + e.Message);
                    FSLogger.Info("Assembly.LoadFile: " + filename);
                    assembly = Assembly.LoadFile(filename);
                }

                if (assembly == null)
                {
                    FSLogger.Error("ERR LoadFile : " + filename);
                }
                else
                {
                    // Each DLL must expose this exact type name, and CreateInstance needs a
                    // parameterless constructor on it. Without the type, the file is skipped.
                    Type type = assembly.GetType("Tizen.TV.Service.Wizard.Activity.Factory");
                    if (type == null)
                    {
                        FSLogger.Error("Tizen.TV.Service.Wizard.Activity.Factory class does not exist");
                        continue;
                    }

                    object objF = global::System.Activator.CreateInstance(type);
                    MethodInfo mi = objF.GetType().GetTypeInfo().GetMethod("GetWizardActivity");
                    if (mi == null)
                    {
                        FSLogger.Error("GetWizardActivity method does not exist");
                        continue;
                    }

                    // The factory registers into a fresh manager, so a factory that throws adds
                    // nothing to the shared wvm; any partial registrations are dropped along with
                    // localWvm.
                    WizardActivityVersionManager localWvm = new WizardActivityVersionManager();
                    try
                    {
                        mi.Invoke(objF, new object[] { localWvm });
                    }
                    catch (Exception ex)
                    {
                        FSLogger.Error(ex);
                        continue;
                    }

                    lock (localWvm.hashs)
                    {
                        FSLogger.Info($"localWvm.hashs count : {localWvm.hashs.Count}");
                        foreach (var a in localWvm.hashs)
                        {
                            // Each entry is stamped with the owning package ID and then copied
                            // into the shared wvm under the same key.
                            a.Value.packageId = packageId;
                            wvm.Add(a.Key, a.Value);
                        }
                    }

                    // Cuts the four-character ".dll" suffix, so "/a/res/X.dll" becomes "/a/res/X"
                    // and the companion searched for is "/a/res/X.Text.dll". The companion is
                    // loaded into the default load context only if the same directory listing
                    // contains it.
                    string filenameWithoutDot = filename.Substring(0, filename.Length - 4);
                    FSLogger.Info("Text.dll : " + filenameWithoutDot + ".Text.dll");
                    if (filelist.Contains(filenameWithoutDot + ".Text.dll"))
                    {
                        AssemblyLoadContext.Default.LoadFromAssemblyPath(filenameWithoutDot + ".Text.dll");
                        FSLogger.Error("Text.dll LoadFromAssemblyPath done : " + filenameWithoutDot + ".Text.dll");
                    }
                }
            }
        }

        private void CbProgessChanged(object sender, PackageManagerEventArgs e)
        {
            try
            {
                // Only TPK packages are considered; other package types are logged and ignored.
                if (PackageType.Tpk != e.PackageType)
                {
                    FSLogger.Error($"Non-TPK package : [{e.PackageType}|{e.PackageId}|{e.Progress}]");
                    return;
                }

                FSLogger.Info($"package : [{e.PackageType}|{e.PackageId}|{e.Progress}|{e.State}]");

                // Progress events in earlier states do nothing; work starts only once the install
                // or update reports Completed.
                if (PackageEventState.Completed == e.State)
                {
                    FSLogger.Info(e.PackageId + " installed");
                    // The package ID doubles as the application ID for this lookup, and the
                    // ApplicationInfo is disposed when the block ends.
                    using (ApplicationInfo appInfo = ApplicationManager.GetInstalledApplication(e.PackageId))
                    {
                        if (null == appInfo)
                        {
                            FSLogger.Error("appInfo is null pkgID: [" + e.PackageId + "]");
                            return;
                        }

                        // Applications whose executable lies under /usr/apps are rejected here, so
                        // only applications installed elsewhere are picked up at runtime.
                        if (appInfo.ExecutablePath.StartsWith("/usr/apps"))
                        {
                            FSLogger.Info("Invalid install path : [" + appInfo.ExecutablePath + "]");
                            return;
                        }

                        string comboProcessSupportMetadataValue = "";
                        // If Metadata is null the call is skipped and the value stays empty. If
                        // the key is missing, TryGetValue sets the value to null, which the
                        // null-conditional below handles. Any casing of "true" is accepted.
                        appInfo.Metadata?.TryGetValue(EXTENSION_METADATA_KEY, out comboProcessSupportMetadataValue);

                        if (comboProcessSupportMetadataValue?.ToLowerInvariant() == "true")
                        {
                            FSLogger.Info("A New External Wizard Activity has been installed : " + e.PackageId);

                            LoadExtWizardActivityDlls(e.PackageId);

                            FSLogger.Info("WizardActivity Cache set");
                            // Unlike the startup scan, this overwrites the cache with no version
                            // comparison.
                            waCache.Set(wvm);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.Error($"Exception: {ex}");
            }
        }
    }
}
