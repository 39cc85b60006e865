/*
 * Copies the installer logs and a package inventory to a new timestamped folder on the first
 * connected USB mass-storage device. SavePackageManagerLogs drives the flow: GetUsbPath picks the
 * folder, CopyInstallerLogFile copies each log file, and the package list is written last. The
 * outcome is returned as text in msg.
 */
using System;
using System.IO;
using Tizen;
using Tizen.Applications;

namespace AppInfoViewer
{
    public static class LogUtils
    {
        /// <summary>
        /// msg is set on every path: a missing-USB notice, the save folder on success, or the
        /// exception text when any step throws.
        /// </summary>
        public static void SavePackageManagerLogs(out string msg)
        {
            try
            {
                string savePath = GetUsbPath();
                if (string.IsNullOrEmpty(savePath))
                {
                    msg = "USB is not connected";
                    Log.Error(ComDef.LOGTAG, msg);
                    return;
                }

                // Creates the timestamped folder along with any missing parent folders.
                Directory.CreateDirectory(savePath);
                Log.Info(ComDef.LOGTAG, "created: " + savePath);

                CopyInstallerLogFile(savePath);

                string packageList = "";
                foreach (var package in PackageManager.GetPackages())
                {
                    // Writes one line per package in the form id | type | root path | version, for
                    // example "pkg | Tpk | /root | 1.0.0".
                    packageList += package.Id + " | "
                        + package.PackageType.ToString() + " | "
                        + package.RootPath + " | "
                        + package.Version + Environment.NewLine;
                }
                // The write completes before "Saved" is reported.
                File.WriteAllText(savePath + "/package-list.log", packageList);
                Log.Info(ComDef.LOGTAG, "created: package-list.log");

                msg = "Saved: " + savePath;
            }
            catch (Exception e)
            {
                msg = e.ToString();
                Log.Error(ComDef.LOGTAG, msg);
            }
        }

        private static string GetUsbPath()
        {
            string usbPath = "";

            var usbDeviceList = Tizen.TV.System.Manager.UsbDevice.GetDeviceList(Tizen.TV.System.Manager.UsbClassE.Mass);
            if(usbDeviceList == null)
            {
                Log.Info(ComDef.LOGTAG, "null == usbDeviceList");
                return usbPath;
            }

            foreach (var usbDeviceData in usbDeviceList)
            {
                Log.Info(ComDef.LOGTAG, usbDeviceData.GetDeviceName());
                Log.Info(ComDef.LOGTAG, usbDeviceData.GetMountPath());
                Log.Info(ComDef.LOGTAG, DateTime.Now.ToString("yyMMddHHmmss"));
                // The folder name carries a yyMMddHHmmss stamp of local time, so the path is the
                // mount path plus "/app-installers-" followed by twelve digits.
                usbPath = usbDeviceData.GetMountPath() + "/app-installers-" + DateTime.Now.ToString("yyMMddHHmmss");
                Log.Info(ComDef.LOGTAG, usbPath);

                // Only the first device is used; an empty list leaves the path empty.
                break;
            }

            return usbPath;
        }

        private static void CopyInstallerLogFile(string dest)
        {
            string srcDir = "/var/log/appfw/app-installers/";
            if (!Directory.Exists(srcDir))
            {
                Log.Info(ComDef.LOGTAG, srcDir + " does not exist");
                return;
            }

            // Copies only the files directly in the folder; subfolders are not searched.
            string[] fileEntries = Directory.GetFiles(srcDir);
            if (fileEntries == null)
            {
                Log.Info(ComDef.LOGTAG, "fileEntries is null");
                return;
            }

            foreach (string src in fileEntries)
            {
                CopyFile(src, dest + "/" + Path.GetFileName(src));
            }
        }

        private static void CopyFile(string src, string dest)
        {
            string text = File.ReadAllText(src);
            File.WriteAllTextAsync(dest, text);
            Log.Info(ComDef.LOGTAG, "copied: " + src + " to " + dest);
        }
    }
}
