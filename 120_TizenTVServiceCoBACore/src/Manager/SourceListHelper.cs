/*
 * Converts the platform source list into SourceInfo records, derives condition flags for them and
 * reconciles removed or changed entries between two refreshes. A typical pass fetches items with
 * GetLatestSourceList, converts each with BuildSourceInfo, fills USB fields with UpdateUSBInfo,
 * then adds flags with BuildSourceCondition, BuildMbrChangedCondition (fed by the per-port counts
 * from GetSecondDepthHdmi), UpdateEditedSourceInfo and UpdateSourceNameReplacedCondition.
 * CheckRemovedUSBList and CoordinateList then rewrite the caller's removed list. The only shared
 * state is a static list of mounted USB source IDs; every method that touches it locks on that
 * list. The hash strings are built from the same field text that is logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;

using Tizen_SourceList = Tizen.TV.Service.SourceList;
using static Tizen.TV.Service.CoBA.Common.FSTimeoutCall;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    internal static class SourceListHelper
    {
        /// <summary>
        /// The list is both the data and the lock object, so it has to stay the same instance;
        /// replacing it would let threads lock on different objects.
        /// </summary>
        private static List<string> cachedMountedList = new List<string>();

        /// <summary>
        /// Marker that GetUSBNodeInfo searches for in a USB mount path; the character right after
        /// it selects the node name.
        /// </summary>
        private static readonly string USB_PREFIX = "USBDrive";

        #region === Cached USB Info ===
        /// <summary>
        /// Rebuilds the cache from scratch, keeping only keys whose value is USB and mounted, in
        /// dictionary enumeration order. If anything throws, such as a null dictionary or a null
        /// value, the cache is emptied rather than left half-filled.
        /// </summary>
        public static void BuildCachedMountedList(Dictionary<string, SourceInfo> sourceInfoList)
        {
            lock (cachedMountedList)
            {
                try
                {
                    cachedMountedList.Clear();
                    foreach (KeyValuePair<string, SourceInfo> kvp in sourceInfoList)
                    {
                        if (kvp.Value.SourceType == SourceType.USB && kvp.Value.mounted)
                        {
                            cachedMountedList.Add(kvp.Key);
                            FSLogger.InfoC($"Cached USB List: {kvp.Key}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.ErrorC($"Exception: {ex.Message}");
                    cachedMountedList.Clear();
                }
            }
        }

        /// <summary>
        /// Empties the cache under the same lock as the other cache methods; the log call carries
        /// no message.
        /// </summary>
        public static void ClearCachedMountedList()
        {
            FSLogger.InfoC();
            lock (cachedMountedList)
            {
                cachedMountedList.Clear();
            }
        }

        /// <summary>
        /// The ID is removed only when the supplied info itself says USB and mounted, so an info
        /// that is unmounted or of another type leaves an earlier cached ID in place. Removing an
        /// ID that is not cached does nothing.
        /// </summary>
        public static void RemoveCachedMountedItem(string sourceID, SourceInfo sourceInfo)
        {
            lock (cachedMountedList)
            {
                if (sourceInfo.SourceType == SourceType.USB && sourceInfo.mounted)
                {
                    cachedMountedList.Remove(sourceID);
                    FSLogger.InfoC($"Remove Cached USB: {sourceID}");
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive string match against the cached IDs.
        /// </summary>
        public static bool HasCachedMountedItem(string sourceID)
        {
            lock (cachedMountedList)
            {
                return cachedMountedList.Contains(sourceID);
            }
        }
        #endregion

        #region === Build SourceInfo List ===
        /// <summary>
        /// The incoming value of the ref list is never read; it is always overwritten, with null on
        /// every failure path. Returns true only when a list was actually obtained. If the service
        /// is not ready, the thrown exception is caught here, so the caller sees false instead of
        /// an exception.
        /// </summary>
        public static bool GetLatestSourceList(ref List<Tizen_SourceList.SourceItem> latestSourceList)
        {
            List<Tizen_SourceList.SourceItem> sourceList = null;
            try
            {
                if (!SourceManager.GetInstance().IsSourceServiceReady())
                {
                    throw new Exception("Source Serivce is not ready yet!!! ===> ABNORMAL OPERATION!!!");
                }

                // The platform call runs through Run with a 5000 ms limit and fills the captured
                // local. If it does not finish or produces nothing, sourceList stays null and the
                // method returns false.
                Run<object>((o) =>
                {
                    Tizen_SourceList.SourceList.GetSourceList(out sourceList);
                }, null, 5000, true, "SourceList.GetSourceList");
                // Assigned before the null check so the caller's reference becomes null when the
                // platform returns no list.
                latestSourceList = sourceList;

                if (sourceList == null)
                {
                    FSLogger.ErrorC("SourceList.GetSourceList returns NULL");
                }
                else
                {
                    FSLogger.ErrorC($"SourceList: [{sourceList.Count}]"); 
                }
            }
            catch (Exception ex)
            {
                latestSourceList = null;
                FSLogger.Error(ex);
            }

            return latestSourceList != null;
        }

        /// <summary>
        /// Counts how many items share each HDMI1–HDMI8 type. A count above 1 is treated as a
        /// second-depth device on that port. Example: items HDMI1, HDMI1, HDMI2 give HDMI1=2,
        /// HDMI2=1 and the rest 0, and only HDMI1 is logged. All eight keys are preset to 0 so the
        /// increment never hits a missing key and later lookups find every HDMI type. Every item is
        /// also logged. A null list throws.
        /// </summary>
        public static void GetSecondDepthHdmi(List<Tizen_SourceList.SourceItem> sourceList, out Dictionary<SourceType, int> secondDepthHdmi)
        {
            secondDepthHdmi = new Dictionary<SourceType, int>()
            {
                [SourceType.HDMI1] = 0,
                [SourceType.HDMI2] = 0,
                [SourceType.HDMI3] = 0,
                [SourceType.HDMI4] = 0,
                [SourceType.HDMI5] = 0,
                [SourceType.HDMI6] = 0,
                [SourceType.HDMI7] = 0,
                [SourceType.HDMI8] = 0,
            };

            foreach (Tizen_SourceList.SourceItem item in sourceList)
            {
                string printLog = GetSourceItemPrintLog(item);
                FSLogger.ErrorC($"SLI  [{printLog}]");

                // Non-HDMI types fall through to default and are not counted.
                switch ((SourceType) item.sourceType)
                {
                    case SourceType.HDMI1:
                    case SourceType.HDMI2:
                    case SourceType.HDMI3:
                    case SourceType.HDMI4:
                    case SourceType.HDMI5:
                    case SourceType.HDMI6:
                    case SourceType.HDMI7:
                    case SourceType.HDMI8:
                        secondDepthHdmi[(SourceType) item.sourceType]++;
                        break;

                    default:
                        break;
                }
            }

            foreach (KeyValuePair<SourceType, int> kvp in secondDepthHdmi)
            {
                if (kvp.Value > 1)
                {
                    FSLogger.ErrorC($"{FSLogger.GetEnumName(kvp.Key)} is 2nd depth device");
                }
            }
        }

        /// <summary>
        /// Concatenates the decimal hash of each item's field string in list order with no
        /// separator, so the same items in another order give a different string and an empty list
        /// gives "". Example: hashes 17 and -4 give "17-4". On .NET Core, string.GetHashCode is
        /// randomized per process, so these strings are only comparable within one run.
        /// </summary>
        public static string BuildHashString(List<Tizen_SourceList.SourceItem> sourceList)
        {
            string result = "";
            foreach (Tizen_SourceList.SourceItem item in sourceList)
            {
                string printLog = GetSourceItemPrintLog(item);
                result += printLog.GetHashCode().ToString();
            }
            return result;
        }

        /// <summary>
        /// Eleven labelled fields joined by "|"; null fields format as empty text. Any change to
        /// this format changes every hash built from it.
        /// </summary>
        private static string GetSourceItemPrintLog(Tizen_SourceList.SourceItem item)
        {
            return string.Format("CS:{0}|DN:{1}|EN:{2}|IP:{3}|LIP:{4}|LUIP:{5}|MAI:{6}|SM:{7}|PS:{8}|ST:{9}|UK:{10}", 
                item.connectionState, item.detectedName, item.editName, item.iconPath, item.launcherFocusedIconPath, item.launcherUnfocusedIconPath,
                item.mbrActivityIndex, item.settingMethod, item.powerState, item.sourceType, item.uniqueKey);
        }

        /// <summary>
        /// Null USB fields concatenate as empty text, so a missing name and an empty name look the
        /// same here and in the USB hash.
        /// </summary>
        private static string GetUSBInfoPrintLog(SourceInfo sourceInfo)
        {
            return "DN:" + sourceInfo.UsbDeviceName + "|Ven:" + sourceInfo.UsbVendorName + "|UK:" + sourceInfo.UniqueKey + "|Vol:" + sourceInfo.UsbVolumeName + "|DP:" + sourceInfo.UsbDevicePath;
        }

        /// <summary>
        /// Hash of the USB field string; it shares the per-process randomization of the list hash.
        /// </summary>
        public static string BuildHashStringForUSB(SourceInfo sourceInfo)
        {
            string printLog = GetUSBInfoPrintLog(sourceInfo);
            return printLog.GetHashCode().ToString();
        }

        /// <summary>
        /// Empty strings are turned into null so later checks can test for null alone; numeric
        /// platform fields are cast to local enums. Conditions and all USB fields stay unset here
        /// and are filled by BuildSourceCondition and UpdateUSBInfo.
        /// </summary>
        public static SourceInfo BuildSourceInfo(Tizen_SourceList.SourceItem item)
        {
            return new SourceInfo()
            {
                SourceType                  = (SourceType)item.sourceType,
                EditName                    = (item.editName?.Length > 0) ? item.editName : null,
                DetectedName                = (item.detectedName?.Length > 0) ? item.detectedName : null,
                IconPath                    = (item.iconPath?.Length > 0) ? item.iconPath : null,
                LauncherFocusedIconPath     = (item.launcherFocusedIconPath?.Length > 0) ? item.launcherFocusedIconPath : null,
                LauncherUnfocusedIconPath   = (item.launcherUnfocusedIconPath?.Length > 0) ? item.launcherUnfocusedIconPath : null,
                UniqueKey                   = (item.uniqueKey?.Length > 0) ? item.uniqueKey : null,
                ConnectionState             = item.connectionState,
                PowerState                  = (SourcePowerState)item.powerState,
                MbrActivityIndex            = (SourceMbrActivityIndex)item.mbrActivityIndex,
                SettingMethod               = (SourceSettingMethod)item.settingMethod,
            };
        }
        #endregion

        #region === Update USB Info & Conditions ===
        /// <summary>
        /// Looks up USB details by unique key with a 5000 ms limit. A null result, whether from a
        /// timeout or no data, throws inside the try and is only logged, leaving every field of
        /// sourceInfo, including mounted, as it was.
        /// </summary>
        public static void UpdateUSBInfo(ref SourceInfo sourceInfo, string usbUniqueKey)
        {
            Tizen_SourceList.USBData usbData = null;
            try
            {
                bool callResult = Run<object>((o) =>
                {
                    Tizen_SourceList.SourceList.GetUsbData(usbUniqueKey, out usbData);
                }, null, 5000);

                if (usbData == null)
                {
                    throw new InvalidOperationException($"GetUsbData returns NULL");
                }

                sourceInfo.UsbCalledApp     = (usbData.calledApp?.Length > 0) ? usbData.calledApp : null;
                sourceInfo.UsbDeviceType    = (usbData.deviceType?.Length > 0) ? usbData.deviceType : null;
                sourceInfo.UsbDeviceName    = (usbData.deviceName?.Length > 0) ? usbData.deviceName : null;
                sourceInfo.UsbVendorName    = (usbData.vendorName?.Length > 0) ? usbData.vendorName : null;
                sourceInfo.UsbVolumeName    = (usbData.volumeName?.Length > 0) ? usbData.volumeName : null;
                sourceInfo.UsbDevicePath    = (usbData.devicePath?.Length > 0) ? usbData.devicePath : null;
                // Has to come after UsbDevicePath is set, because the mount state is derived from
                // that path.
                sourceInfo.mounted          = USBInfo.IsValidMountPath(sourceInfo.UsbDevicePath);

                string printLog = GetUSBInfoPrintLog(sourceInfo);
                FSLogger.ErrorC($"SLI    [{printLog}]");
            }
            catch (Exception ex)
            {
                FSLogger.ErrorC($"Error: SourceList.GetUsbData [{ex.Message}]");
            }
        }

        /// <summary>
        /// Flags are only ORed in and never cleared, so flags already present on sourceInfo survive
        /// a repeated call.
        /// </summary>
        public static void BuildSourceCondition(ref SourceInfo sourceInfo)
        {
            // If source is Ultra HD (Order is important: UltraHd -> Mbr -> Edited -> etc)
            if (sourceInfo.DetectedName == Globals.ULTRA_HD_BD_WITH_FUNCTIONS)
            {
                sourceInfo.Conditions |= SourceCondition.UltraHD;
            }

            // If source is MBR Service
            if (sourceInfo.MbrActivityIndex != SourceMbrActivityIndex.Invalid)
            {
                sourceInfo.Conditions |= SourceCondition.Mbr;
            }

            // If source name is EDITED
            if (sourceInfo.EditName?.Length > 0 && sourceInfo.EditName != sourceInfo.DetectedName)
            {
                // Example: an EditName that differs from the DetectedName sets Edited. A matching
                // name, or a null or empty EditName, does not.
                sourceInfo.Conditions |= SourceCondition.Edited;
            }

            // If source has Brand Logo
            if (sourceInfo.DetectedName != null && !String.IsNullOrEmpty(sourceInfo.LauncherFocusedIconPath) && !String.IsNullOrEmpty(sourceInfo.LauncherUnfocusedIconPath))
            {
                sourceInfo.Conditions |= SourceCondition.BrandLogo;
            }

            // For CI+. Currently HDBT is CI+
            int deviceType;
            // The out value is compared with the platform HDBT device type to decide the HDBT
            // flag.
            Tizen_SourceList.SourceList.GetSourceDeviceType(Convert.ToInt32(sourceInfo.SourceType), out deviceType, -2);

            if (deviceType == Convert.ToInt32(Tizen_SourceList.DeviceType.HDBT))
            {
                sourceInfo.Conditions |= SourceCondition.HDBT;
            }
        }

        /// <summary>
        /// Scans previous entries whose ID contains "HDMI" for one that this new source replaces.
        /// It skips entries that another source already claimed and entries still present in the
        /// new list. The second-depth test depends only on sourceInfo, so a source on a shared HDMI
        /// port with no MBR index stops the scan at the first candidate that reaches it and never
        /// gets MbrChanged. The first IsMbrChanged match records the previous ID and claims it so
        /// no later source can take it. IsSameMbr also ends the search. Otherwise the scan moves
        /// on.
        /// </summary>
        public static void BuildMbrChangedCondition(ref SourceInfo sourceInfo, ref List<string> mbrChangedSourceIDs, Dictionary<string, SourceInfo> prevSourceInfoList, Dictionary<string, SourceInfo> newSourceInfoList, Dictionary<SourceType, int> secondDepthHdmi)
        {
            foreach (KeyValuePair<string, SourceInfo> kvp in prevSourceInfoList.Where(kvp => kvp.Key.Contains("HDMI")))
            {
                if (mbrChangedSourceIDs.Contains(kvp.Key))
                {
                    FSLogger.InfoC($"[{kvp.Key}] exists in mbrChangedSourceIDs");
                    continue;
                }

                if (newSourceInfoList.ContainsKey(kvp.Key))
                {
                    FSLogger.InfoC($"[{kvp.Key}] exists in newSourceInfoList");
                    continue;
                }

                if (secondDepthHdmi.ContainsKey(sourceInfo.SourceType) && secondDepthHdmi[sourceInfo.SourceType] > 1 && sourceInfo.MbrActivityIndex == SourceMbrActivityIndex.Invalid)
                {
                    FSLogger.InfoC($"Second Depth Device : [{FSLogger.GetEnumName(sourceInfo.SourceType)}|{FSLogger.GetEnumName(sourceInfo.MbrActivityIndex)}] ==> SKIP");
                    break;
                }

                if (Globals.IsMbrChanged(kvp.Value, sourceInfo))
                {
                    sourceInfo.ExtraPreSourceID = kvp.Key;
                    sourceInfo.Conditions |= SourceCondition.MbrChanged;
                    FSLogger.InfoC($"FOUND - [{FSLogger.GetEnumName(sourceInfo.SourceType)}|{FSLogger.GetEnumName(kvp.Value?.MbrActivityIndex)}|{sourceInfo.EditName}|{sourceInfo.DetectedName}] ==>> [-|{FSLogger.GetEnumName(sourceInfo.MbrActivityIndex)}|-|-]");
                    mbrChangedSourceIDs.Add(kvp.Key);
                    break;
                }
                else if (Globals.IsSameMbr(kvp.Value, sourceInfo))
                {
                    FSLogger.InfoC($"[{kvp.Key}] is same");
                    break;
                }
            }
        }

        /// <summary>
        /// When Edited is set and the ID is cached, the original icon path and the icon for the
        /// current EditName are carried over from the cache, falling back to the current IconPath.
        /// Otherwise the current IconPath becomes the original and the edit map is emptied.
        /// Dictionary.Add throws if sourceInfo's edit map already holds this EditName, so it is
        /// expected to arrive without that key.
        /// </summary>
        public static void UpdateEditedSourceInfo(ref SourceInfo sourceInfo, string sourceID, Dictionary<string, SourceInfo> cachedSourceInfoList)
        {
            bool isCashed = cachedSourceInfoList.ContainsKey(sourceID);
            if ((sourceInfo.Conditions & SourceCondition.Edited) == SourceCondition.Edited && isCashed)
            {
                // EDITED - OrgIconPath
                sourceInfo.OrgIconPath = cachedSourceInfoList[sourceID].OrgIconPath;

                // EDITED - EditIconPath
                if (cachedSourceInfoList[sourceID].EditIconPath.ContainsKey(sourceInfo.EditName))
                {
                    sourceInfo.EditIconPath.Add(sourceInfo.EditName, cachedSourceInfoList[sourceID].EditIconPath[sourceInfo.EditName]);
                }
                else
                {
                    sourceInfo.EditIconPath.Add(sourceInfo.EditName, sourceInfo.IconPath);
                }
            }
            else
            {
                sourceInfo.OrgIconPath = sourceInfo.IconPath;
                sourceInfo.EditIconPath.Clear();
            }

            // For CI+. Currently HDBT is CI+ -> search previous SourceInfo list to update this info
            if (isCashed)
            {
                // Copied from the cache whenever the ID is cached, whether or not the source is
                // edited.
                sourceInfo.EditDeviceType = cachedSourceInfoList[sourceID].EditDeviceType;
            }
        
            // -- for Debug Only ---------------------
            foreach (KeyValuePair<string, string> kvp in sourceInfo.EditIconPath)
            {
                FSLogger.DebugC($"EDT NEW----- [{kvp.Key}|{kvp.Value}]");
            }

            if (isCashed)
            {
                foreach (KeyValuePair<string, string> kvp in cachedSourceInfoList[sourceID].EditIconPath)
                {
                    FSLogger.DebugC($"EDT OLD----- [{kvp.Key}|{kvp.Value}]");
                }
            }
            // ---------------------------------------
        }

        /// <summary>
        /// Carries the name-replaced flag forward from the cached entry; it never clears a flag
        /// sourceInfo already has.
        /// </summary>
        public static void UpdateSourceNameReplacedCondition(ref SourceInfo sourceInfo, string sourceID, Dictionary<string, SourceInfo> cachedSourceInfoList)
        {
            if (cachedSourceInfoList.ContainsKey(sourceID) && (cachedSourceInfoList[sourceID].Conditions & SourceCondition.IsSourceNameReplaced) == SourceCondition.IsSourceNameReplaced)
            {
                sourceInfo.Conditions |= SourceCondition.IsSourceNameReplaced;
            }
        }
        #endregion

        #region === Check Removed List ===
        /// <summary>
        /// Every ID in removedList has to exist in prevSourceInfoList, or the indexer throws. USB
        /// and USBCAM entries are put back into the latest list and dropped from removedList; other
        /// types stay removed. The removals are collected first because changing removedList while
        /// enumerating it would throw.
        /// </summary>
        public static void CheckRemovedUSBList(ref List<string> removedList, ref Dictionary<string, SourceInfo> latestSourceInfoList, Dictionary<string, SourceInfo> prevSourceInfoList)
        {
            List<string> tempRemovedList = new List<string>();

            foreach (var removeItem in removedList)
            {
                if (prevSourceInfoList[removeItem].SourceType == SourceType.USB)
                {
                    // Mount Path : "/tmp/mass_storage/USBDrive1/Partition0"
                    string mountPath = prevSourceInfoList[removeItem].UsbDevicePath;
                    // The node name is only logged; the previous entry is kept whatever it
                    // returns.
                    string nodeInfo = GetUSBNodeInfo(mountPath);
                    FSLogger.ErrorC($"Keep USB Node: [{nodeInfo}|{mountPath}|{removeItem}]");

                    // Add throws if the latest list already holds this ID.
                    latestSourceInfoList.Add(removeItem, prevSourceInfoList[removeItem]);
                    tempRemovedList.Add(removeItem);
                }
                else if (prevSourceInfoList[removeItem].SourceType == SourceType.USBCAM)
                {
                    // KeepUSBCAM Issue
                    //  --> Because of webcam Issue, new USBCAMS has a different UK. We need to remove
                    //       all USBCAMs and then re-add new USBCAM
                    var toRemoveSource = latestSourceInfoList.Where(item => item.Value.SourceType == SourceType.USBCAM).FirstOrDefault();
                    // A default pair means no USBCAM was found in the latest list, so nothing is
                    // removed before the previous entry is re-added.
                    if (toRemoveSource.Equals(default(KeyValuePair<string, SourceInfo>)) == false)
                    {
                        FSLogger.ErrorC($"Keep USBCam: [{removeItem} (Remove:{toRemoveSource.Key})]");
                        latestSourceInfoList.Remove(toRemoveSource.Key);
                    }

                    latestSourceInfoList.Add(removeItem, prevSourceInfoList[removeItem]);
                    tempRemovedList.Add(removeItem);
                }
                else
                {
                    FSLogger.DebugC($"NOT USB or USBCAM : {removeItem}");
                }
            }

            // Only hden devices should be in removedList at this point !!!
            foreach (string item in tempRemovedList)
            {
                removedList.Remove(item);
            }
        }

        /// <summary>
        /// For each mbrChangedList pair whose value appears in both removedList and modifiedList,
        /// the pair is dropped and that value in removedList is replaced by the pair's key.
        /// Example: pairs {"A":"B"}, removed ["B"], modified ["B"] become pairs {}, removed ["A"].
        /// Matches are gathered first because the dictionary cannot change during enumeration.
        /// IndexOf replaces only the first occurrence.
        /// </summary>
        public static void CoordinateList(ref Dictionary<string, string> mbrChangedList, ref List<string> removedList, ref List<string> modifiedList)
        {
            Dictionary<string, string> tempList = new Dictionary<string, string>();

            foreach (var kvp in mbrChangedList)
            {
                if (removedList.Any(item => item == kvp.Value) && modifiedList.Any(item => item == kvp.Value))
                {
                    tempList.Add(kvp.Key, kvp.Value);
                    FSLogger.DebugC($"Found - coordinated source [{kvp.Key}|{kvp.Value}]");
                }
            }

            // Remove Dictionary & List
            foreach (var item in tempList)
            {
                mbrChangedList.Remove(item.Key);
                removedList[removedList.IndexOf(item.Value)] = item.Key;
            }
        }

        /// <summary>
        /// Example: "/tmp/mass_storage/USBDrive1/Partition0" gives "/dev/sd1"; a letter after the
        /// marker would be lower-cased. A null path, or a marker at the very end, throws inside the
        /// try and the method returns null.
        /// </summary>
        private static string GetUSBNodeInfo(string mountPath)
        {
            try
            {
                int index = mountPath.LastIndexOf(USB_PREFIX);
                string nodeInfo = $"/dev/sd{mountPath[index + USB_PREFIX.Length]}".ToLowerInvariant();
                FSLogger.InfoC($"{mountPath} Node Info: [{nodeInfo}]");
                return nodeInfo;
            }
            catch (Exception ex)
            {
                FSLogger.ErrorC($"Exception: {ex.Message}");
            }

            return null;
        }
        #endregion
    }
}
