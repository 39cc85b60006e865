/*
 * Watches USB mount and unmount events for a demo package file at the root of the drive, then
 * installs or uninstalls that package. The USB handler reads the mount path and starts a worker
 * thread that only checks whether the file exists. The worker posts the result through
 * FSEventManager to CbCheckDemo. CbCheckDemo installs the package when the file is present and the
 * package is not installed yet, and uninstalls it when the file is absent. When the install
 * completes, PackageInstallEvent removes the package again unless it is platform-signed; with
 * AddDirect set, it also inserts the demo tile into the app list.
 */
using System;
using System.IO;
using System.Threading;
using Tizen.Applications;
using Tizen.TV.System.Manager;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    public class DemoChecker : Singleton<DemoChecker>
    {
        /// <summary>
        /// When true, a completed platform-signed install also adds the demo component to the app
        /// list.
        /// </summary>
        public bool AddDirect { get; set; } = false;

        /// <summary>
        /// Install-progress handler, kept in a field so that it is attached to PackageManager only
        /// once.
        /// </summary>
        EventHandler<PackageManagerEventArgs> eventHandler = null;

        private DemoChecker()
        {
            // The subscription is made in the constructor, so USB events are handled from the
            // moment the instance is constructed.
            UsbDevice.UsbConnected += CheckDemoFromUSB;

        }

        private void CheckDemoFromUSB(Object sender, UsbDeviceActionEventArgs arg)
        {
            // Only mount and unmount actions go on; any other USB action is ignored.
            if (string.Equals(arg.Action, "mounted") || string.Equals(arg.Action, "unmounted"))
            {
                FSLogger.Debug(arg.Action);
                String mountPath = "";

                // try call GetMountPath
                try
                {
                    mountPath = arg.UsbDevice.GetMountPath();
                }
                catch (Exception e)
                {
                    FSLogger.Error(e.Message);
                    // If the mount path can't be read, no check is made, so nothing is installed
                    // or removed.
                    return;
                }

                // The file check runs on its own thread, and the USB event handler returns at
                // once.
                Thread t = new Thread(() => m_CheckUSBForDemo(mountPath));
                t.Start();
            }
        }

        private const string demoPath = "com.quavilor.tv.coba.demo";
        private void m_CheckUSBForDemo(String mountPath)
        {
            FSThread.SetName("CheckUSB4Demo");
            FSLogger.Debug("->%s", demoPath + ComponentInstaller.packageExtName);

            // existFile stays false when mountPath is blank, and CbCheckDemo still receives it,
            // which leads to the uninstall branch.
            bool existFile = false;
            FSLogger.Debug("USB MountPath : %s", mountPath);
            
            // Check the existance of the file
            if (!String.IsNullOrWhiteSpace(mountPath))
            {
                try
                {
                    // The expected file is the package id plus the installer's package extension,
                    // directly under the mount path.
                    FileInfo fileInfo = new FileInfo(mountPath + "/" + demoPath + ComponentInstaller.packageExtName);
                    existFile = fileInfo.Exists;
                }
                catch (Exception e)
                {
                    FSLogger.Debug(e.Message);
                    // On an exception no event is sent, so neither an install nor an uninstall
                    // follows.
                    return;
                }
            }
            // Check the installation 

            FSEventManager.Send(CbCheckDemo, new FSEventManager.Object(null, mountPath, existFile, demoPath), FSEventManager.Priority.Normal);
            FSLogger.Debug("DemoThread Terminated");
        }

        private void CbCheckDemo(FSEventManager.Object o)
        {
            // The param array arrives as mount path, file-exists flag, package name (indexes 0, 1,
            // 2), which matches the argument order given to FSEventManager.Object in
            // m_CheckUSBForDemo.
            string mountPath = ((object[])o.param)[0] as string;
            string packageName = ((object[])o.param)[2].ToString();
            bool existFile = (bool)((object[])o.param)[1];

            var applist = new AppListManager(null);
            FSLogger.Debug("FileCheck:%s", (existFile ? "T" : "F"));

            if (existFile)
            {
                // Check existence component on launcher
                bool exist = ComponentInstaller.ExistComponentByPackageId(packageName);
                FSLogger.Debug("packageName:%s : %s", packageName, exist ? "T" : "F");
                // An installed package is not installed again, and no progress handler is
                // attached.
                if (exist)
                {
                    return; // pass
                }

                string target = mountPath + "/" + packageName + ComponentInstaller.packageExtName;
                // The toast shows only when InstallTpkComponent reports success; the outcome of
                // the install is handled later through progress events.
                bool result = ComponentInstaller.InstallTpkComponent(packageName, target);
                if (result)
                {
                    ToastPopup toast = new ToastPopup("Start installing demo package");
                    toast.Show();
                }
                // The handler is attached on the first install attempt only, and it keeps the
                // packageName captured then.
                if (eventHandler == null)
                {
                    eventHandler = (sender, e) => PackageInstallEvent(sender, e, packageName);
                    PackageManager.InstallProgressChanged += eventHandler;
                }
            }
            else
            {
                // Without the file, an installed demo package is uninstalled.
                bool exist = ComponentInstaller.ExistComponentByPackageId(packageName);
                if (exist)
                {
                    ComponentInstaller.UninstallTpkComponent(packageName);
                }
            }
        }

        private void PackageInstallEvent(object sender, PackageManagerEventArgs e, string packageName)
        {
            // The id joins "d" and "demo" with the CoBA delimiter; it is used to check for the
            // demo component and to insert it.
            const string demoID = "d" + CoBAType.delimeterID + "demo";
            try
            {
                FSLogger.Debug("e.PackageId:%s, e.State:%s, e.Progress:%d", 
                    e.PackageId, FSLogger.GetEnumName(e.State), e.Progress);

                // Only the Completed event for this package does anything; progress events and
                // other packages are just logged.
                if (e.PackageId == packageName
                    && e.State == PackageEventState.Completed)
                {
                    bool isPlatform = false;
                    string path = PackageManagerAgent.GetInstance().Path(e.PackageId, ref isPlatform);
                    path = path + "/shared/res/";

                    ToastPopup toast = null;
                    FSLogger.Debug("privilege : %s", isPlatform ? "T" : "F");
                    // A package that is not platform-level is uninstalled again straight away, and
                    // the user is told.
                    if (!isPlatform)
                    {
                        // experiment uninstall tpk
                        ComponentInstaller.UninstallTpkComponent(packageName);
                        toast = new ToastPopup("[" + e.PackageId + "] is not signed as Platform Level!!!");
                        toast.Show();
                        return;
                    }
                    toast = new ToastPopup("Demo package is installed");
                    toast.Show();

                    if (AddDirect)
                    {
                        // The insert is posted through FSEventManager and skipped when the
                        // component is already in the list, so repeated installs add no duplicate
                        // tile.
                        FSEventManager.Send<FSEventManager.Object>(o =>
                        {
                            var applist = new AppListManager(null);
                            if (!applist.CheckComponent(demoID))
                            {
                                applist.InsertComponent(null, demoID, false);
                            }
                        });
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception is logged here and does not leave the package manager callback.
                FSLogger.Error(ex);
            }
        }
    }
}
