/*
 * Describes USB storage attached to the TV by name, mount path, total size and free size. GetUSBs
 * first confirms the source service is ready, then asks the source list for USB entries. It
 * fetches each entry's USB data and reads sizes with DriveInfo on the device path. The public
 * constructor reuses GetUSBs and copies the entry whose mount path matches. IsValidMountPath
 * instead checks the path against the mass-storage device list. Each public entry point first
 * calls the privilege check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tizen.TV.Service.SourceList;
using Tizen.TV.System.Manager;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// USB info
    /// </summary>
    public sealed class USBInfo
    {
        /// <summary>
        /// Name of USB device
        /// </summary>
        public string Name { get; private set; } = null;        
        /// <summary>
        /// Mount path of USB device
        /// </summary>
        public string MountPath { get; private set; } = null;
        /// <summary>
        /// The total size of USB device
        /// </summary>
        public long TotalSize { get; private set; } = 0;
        /// <summary>
        /// The total free size of USB device
        /// </summary>
        public long TotalFreeSize { get; private set; } = 0;

        /// <summary>
        /// Shared by the whole process and caches only a positive readiness result; a false result
        /// is checked again on the next call.
        /// </summary>
        private static bool sourceServiceReady = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mountPath">The mount path of USB</param>
        /// <exception cref="ArgumentException"></exception>
        public USBInfo(string mountPath)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            // Uses an exact, case-sensitive string match; the first matching entry wins.
            foreach (var usb in GetUSBs())
            {
                if (usb.MountPath == mountPath)
                {
                    Name = usb.Name;
                    MountPath = usb.MountPath;
                    TotalSize = usb.TotalSize;
                    TotalFreeSize = usb.TotalFreeSize;
                    break; 
                }
            }

            // Also reached when GetUSBs returns an empty list, as it does before the source
            // service is ready.
            if (Name == null || MountPath == null)
            {
                throw new ArgumentException("cannot find " + mountPath);
            }
        }

        /// <summary>
        /// Used only by GetUSBs, which fills the properties through object initializers.
        /// </summary>
        private USBInfo()
        {

        }

        /// <summary>
        /// Get the USB list currently attached to the device.
        /// </summary>
        /// <returns>List of USBInfo</returns>
        public static List<USBInfo> GetUSBs()
        {
            FSPrivilegeUtil.PrivilegeChecker();

            using (new CheckTime("USBInfo.GetUSBs"))
            {
                List<USBInfo> usbInfoList = new List<USBInfo>();

                try
                {
                    // This throw is caught below, so an unready service yields an empty list
                    // rather than an exception.
                    if (IsSourceServiceReady() == false)
                    {
                        throw new Exception("Source Serivce is not ready yet!!!");
                    }

                    List<SourceItem> sourceList = null;
                    // Runs the call with 5000 as its limit; success is judged by whether
                    // sourceList was filled, not by the returned flag.
                    bool timeout = FSTimeoutCall.Run((o) =>
                    {
                        SourceList.SourceList.GetSourceList(out sourceList);
                    }, null, 5000);
                    
                    if (sourceList == null)
                    {
                        throw new InvalidOperationException("GetSourceList returns NULL");
                    }

                    foreach (SourceItem item in sourceList)
                    {
                        // Only USB sources are considered; other source types are skipped.
                        if (item.sourceType != Convert.ToInt32(SourceType.USB))
                        {
                            continue;
                        }

                        USBData usbData = null;
                        timeout = FSTimeoutCall.Run((o) =>
                        {
                            SourceList.SourceList.GetUsbData(item.uniqueKey, out usbData);
                        }, null, 5000);
                        // Entries without USB data are skipped rather than failing the whole list.
                        if (usbData == null)
                        {
                            continue;
                        }

                        long totalSize = 0;
                        long totalFreeSize = 0;

                        // The device path serves both as MountPath and as the drive queried for
                        // sizes.
                        DriveInfo di = new DriveInfo(usbData.devicePath);
                        totalSize = di.TotalSize;
                        totalFreeSize = di.TotalFreeSpace;

                        usbInfoList.Add(new USBInfo() { Name = item.detectedName, MountPath = usbData.devicePath, TotalSize = totalSize, TotalFreeSize = totalFreeSize });
                    }
                }
                catch (Exception ex)
                {
                    // Any failure ends the scan, and entries added before it are still returned.
                    // For example, if DriveInfo throws on the second USB, a one-item list comes
                    // back.
                    FSLogger.Error(ex);
                }

                return usbInfoList;
            }
        }

        /// <summary>
        /// Check if it's a valid mount path
        /// </summary>
        /// <param name="mountPath">mount path</param>
        /// <returns>true : valid, false : invalid</returns>
        public static bool IsValidMountPath(string mountPath)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            List<UsbDeviceData> usbDeviceDataList = null;
            bool valid = false;
            try
            {
                FSTimeoutCall.Run((o) =>
                {
                    usbDeviceDataList = UsbDevice.GetDeviceList(UsbClassE.Mass);
                    // A null device list makes the ?. chain yield null, so valid stays false.
                    valid = usbDeviceDataList?.Any(usb => usb.GetMountPath() == mountPath) == true;
                }, null, 5000);
            }
            catch (Exception e)
            {
                // On exception, valid keeps whatever value it had, which is false unless it was
                // already set inside the call.
                FSLogger.Error(e);
            }

            FSLogger.InfoC("MountPath: [%s1|%s2]", mountPath, (valid == true ? "T" : "F"));
            return valid;
        }

        private static bool IsSourceServiceReady()
        {
            if (sourceServiceReady == true)
            {
                return true;
            }
            // Checks the ready marker path with 0 as the second argument; the cache is set only on
            // success.
            if (ServiceReadyChecker.WaitServiceReady("/run/user/5001/source_service_ready", 0) == true)
            {
                FSLogger.InfoC("Ready to use SourceList");
                sourceServiceReady = true;
                return true;
            }

            FSLogger.InfoC("SourceList is not ready yet!!!");
            return false;
        }
    }

}
