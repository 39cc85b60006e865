/*
 * Lists USB storage known to the source-list service, with name, mount path and capacity. GetUSBs
 * waits until the service's ready marker exists and fetches all sources. It keeps USB-type entries
 * that have USB data and measures each device path with DriveInfo. The public constructor calls
 * GetUSBs and copies the entry whose mount path matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.SourceList;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    // To retrieve USB info, simply call GetUSBs() .
    // If you want to get specific target's info, please call constructor with mount path.
    public sealed class USBInfo
    {
        public string Name { get; private set; } = null;
        public string MountPath { get; private set; } = null;
        public long TotalSize { get; private set; } = 0;
        public long TotalFreeSize { get; private set; } = 0;

        /// <summary>
        /// The match uses exact string equality. If no USB matches, or GetUSBs returns an empty
        /// list after an error, this throws ArgumentException.
        /// </summary>
        public USBInfo( string mountPath )
        {
            foreach (USBInfo usb in GetUSBs())
            {
                if( usb.MountPath == mountPath )
                {
                    Name = usb.Name;
                    MountPath = usb.MountPath;
                    TotalSize = usb.TotalSize;
                    TotalFreeSize = usb.TotalFreeSize;
                    break;
                }
            }

            if( Name == null || MountPath == null )
            {
                throw new ArgumentException("cannot find " + mountPath);
            }
        }

        /// <summary>
        /// Used only by the object initializer in GetUSBs, so instances built there skip the
        /// mount-path lookup.
        /// </summary>
        private USBInfo()
        {
        }

        /// <summary>
        /// Once the service has been seen ready, this stays true for the process, so later calls
        /// skip the file check.
        /// </summary>
        static private bool sourceServiceReady = false;
        public static List<USBInfo> GetUSBs()
        {
            using (new CheckTime("USBInfo.GetUSBs"))
            {
                List<USBInfo> usbInfos = new List<USBInfo>();

                try
                {
                    if (!IsSourceServiceReady())
                    {
                        // Thrown so that the catch below logs it and the method returns an empty
                        // list instead of propagating the exception.
                        throw new Exception("Source Serivce is not ready yet!!!");
                    }

                    List<SourceItem> sourceItemList;
                    using (new CheckDeadlock("SourceList.GetSourceList"))
                    {
                        SourceList.GetSourceList(out sourceItemList);
                        if (sourceItemList == null)
                        {
                            throw new InvalidOperationException("GetSourceList returns NULL");
                        }
                    }

                    foreach (SourceItem item in sourceItemList)
                    {
                        // Non-USB sources are skipped by comparing the item's int type with the
                        // USB enum value converted to int.
                        if (item.sourceType != Convert.ToInt32(SourceType.USB))
                        {
                            continue;
                        }

                        USBData usbData;
                        using (new CheckDeadlock("SourceList.GetUsbData"))
                        {
                            SourceList.GetUsbData(item.uniqueKey, out usbData);
                            // An entry without USB data is skipped and does not end the whole
                            // scan.
                            if (usbData == null)
                            {
                                continue;
                            }
                        }

                        // Name
                        // USB1 ~ 4 or if no name assigned, USB
                        string usbname = item.detectedName;
                        string mountPath = usbData.devicePath;

                        long usbTotal = 0;
                        long usbTotalFree = 0;
                        // DriveInfo reads the sizes from the device path. If it throws, the
                        // exception ends the loop, and entries already added are still returned.
                        DriveInfo dInfo = new DriveInfo(usbData.devicePath);
                        usbTotal = dInfo.TotalSize;
                        usbTotalFree = dInfo.TotalFreeSpace;

                        usbInfos.Add(new USBInfo
                        {
                            Name = usbname,
                            MountPath = mountPath,
                            TotalSize = usbTotal,
                            TotalFreeSize = usbTotalFree,
                        });
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(string.Format("Exception: {0}", e));
                }

                return usbInfos;
            }
        }

        private static bool IsSourceServiceReady()
        {
            if (sourceServiceReady)
            {
                return true;
            }

            // No timeout is passed, so the default of 0 makes this a single check with no waiting.
            // A service that is not ready yet is checked again on the next call.
            if (ServiceReadyChecker.WaitServiceReady("/run/user/5001/source_service_ready"))
            {
                Logger.Debug("Ready to use SourceList");
                sourceServiceReady = true;
                return true;
            }

            Logger.Debug("SourceList is not ready yet!!!");
            return false;
        }
    }
}
