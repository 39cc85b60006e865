/*
 * Finds and loads plug-in widgets from installed applications that carry a widget metadata flag.
 * The singleton's constructor starts a background scan of already installed applications. It then
 * subscribes to package install and update events to load widgets added later. Both paths pass a
 * package id and widget name to LoadWidget. LoadWidget loads each package at most once, skipping
 * denylisted or unprivileged packages. It then creates the widget object from a DLL and calls its
 * Load method.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Core
{
    public class WidgetLoader : Common.Singleton<WidgetLoader>
    {

        private static readonly String FS_WIDGET_METADATA_KEY = "http://developer.quavilor.com/tizen/metadata/support-fs-widget";
        private static readonly String FS_WIDGET_NAME_METADATA_KEY = "http://developer.quavilor.com/tizen/metadata/support-fs-widget-name";

        /// <summary>
        /// Keeps the created widget objects referenced, one entry per Load method that was called.
        /// </summary>
        private List<Object> listObj = new List<Object>();

        private EventHandler<PackageManagerEventArgs> packageEventHandler = null;

        /// <summary>
        /// Package ids loaded without error. A failed load is not recorded, so a later install or
        /// update event can try again.
        /// </summary>
        private List<string> loadedId = new List<string>();

        private readonly object loadLock = new object();

        private WidgetLoader()
        {
            using (new CheckTime("WidgetLoader Start"))
            {
                // Scanning runs on its own thread, so building the singleton does not wait on
                // application queries or widget loading.
                Thread t = new Thread((object unused) => LoadWidgets());
                t.Start();

                FSLogger.DebugC("");

                packageEventHandler = new EventHandler<PackageManagerEventArgs>(OnPackageProgressChanged);
                // The same handler serves both installs and updates. The handler filters on the
                // event state.
                PackageManager.InstallProgressChanged += packageEventHandler;
                PackageManager.UpdateProgressChanged += packageEventHandler;
            }
        }

        private void LoadWidgets()
        {
            FSThread.SetName("FSWgtLoad");
            using (new CheckTime("Loading Widgets"))
            {
                try
                {
                    ApplicationInfoMetadataFilter filter = new ApplicationInfoMetadataFilter();
                    filter.Filter.Add(FS_WIDGET_METADATA_KEY, "true");

                    // Blocks this scan thread until the async query finishes. Any failure goes to
                    // the catch below and ends the whole scan.
                    IEnumerable<ApplicationInfo> applicationInfos = Task.Run(async () => await ApplicationManager.GetInstalledApplicationsAsync(filter)).Result;

                    foreach (var info in applicationInfos)
                    {
                        // The filter already requires the flag to be "true". The widget name must
                        // also be present, or the package is only logged.
                        if (info.Metadata.TryGetValue(FS_WIDGET_NAME_METADATA_KEY, out string value))
                        {
                            LoadWidget(info.PackageId, value);
                        }
                        else
                        {
                            FSLogger.ErrorC("[%s1] No METADATA KEY: %s2", info.PackageId, FS_WIDGET_NAME_METADATA_KEY);
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }

        private void OnPackageProgressChanged(global::System.Object sender, PackageManagerEventArgs e)
        {
            try
            {
                // Only Tpk package events are handled. All others are ignored.
                if (e.PackageType != PackageType.Tpk)
                {
                    return;
                }

                // Only the Completed state leads to loading, so progress events for the same
                // package earlier in the operation are ignored.
                if (e.State == PackageEventState.Completed)
                {
                    FSLogger.DebugC("%s1 installed", e.PackageId);

                    using (ApplicationInfo appInfo = ApplicationManager.GetInstalledApplication(e.PackageId))
                    {
                        if (appInfo == null)
                        {
                            FSLogger.ErrorC("appInfo is null pkgID: [%s1]", e.PackageId);
                            return;
                        }

                        // A missing flag, or any value other than exactly "true", means the
                        // package is not a widget.
                        if (!appInfo.Metadata.TryGetValue(FS_WIDGET_METADATA_KEY, out string value) || value != "true")
                        {
                            FSLogger.DebugC("[%s1] No METADATA KEY: %s2", appInfo.PackageId, FS_WIDGET_METADATA_KEY);
                            return;
                        }

                        if (appInfo.Metadata.TryGetValue(FS_WIDGET_NAME_METADATA_KEY, out string widgetName))
                        {
                            LoadWidget(appInfo.PackageId, widgetName);
                        }
                        else
                        {
                            FSLogger.ErrorC("[%s1] No METADATA KEY: %s2", appInfo.PackageId, FS_WIDGET_NAME_METADATA_KEY);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
            }
        }

        private void LoadWidget(String packageID, String widgetName)
        {
            // The startup scan thread and package events can load at the same time, so the
            // already-loaded check and the load run under one lock.
            lock (loadLock)
            {
                if (loadedId.Contains(packageID))
                    return;

                try
                {
                    // The denylist check is null-safe: when there is no denylist, the comparison
                    // is false and loading continues.
                    if (Singleton<ComponentManager>.GetInstance().GetBlackList()?.Contains(packageID) == true)
                    {
                        FSLogger.ErrorC("[%s1] is in denylist", packageID);
                        return;
                    }

                    bool isExistPrivilege = false;
                    String widgetPath = PackageManagerAgent.GetInstance().Path(packageID, ref isExistPrivilege);

                    if (String.IsNullOrEmpty(widgetPath) || (isExistPrivilege == false))
                    {
                        // Thrown only to reach the catch below, which logs it. The package is not
                        // marked as loaded.
                        throw new Exception("[" + packageID + "] package is null or package.Privileges is null!!!");
                    }

                    // For example, a package path P and widget name W give the file
                    // P/shared/res/W.dll, and the type is also created by the name W.
                    String dllPath = widgetPath + "/shared/res/" + widgetName + ".dll";
                    Object obj = AssemblyLoader.CreateByName(dllPath, widgetName);

                    // Calls every public method named Load with no arguments. The object is added
                    // to listObj once per such method.
                    foreach (MethodInfo method in obj.GetType().GetMethods())
                    {
                        if (method.Name == "Load")
                        {
                            method.Invoke(obj, null);
                            listObj.Add(obj);
                        }
                    }
                    loadedId.Add(packageID);

                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }
    }
}
