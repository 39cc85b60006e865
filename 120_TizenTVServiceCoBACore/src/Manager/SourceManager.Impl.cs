/*
 * Derives per-source facts for SourceManager from the source list, the Mbr service and per-port
 * config values. _SourceCategory asks the source list for a device type and folds it into a
 * SourceCategory. _MbrActivityMode finds the activity in the Mbr activity list whose index matches
 * the source's MbrActivityIndex, and _GetBrandNameForSTB reads brand names from an Mbr activity
 * unit. Both lookups keyed on SourceInfo share the readyForUse gate: below PARTIAL_USE they return
 * the value already stored on the SourceInfo instead of querying. Every source-list and Mbr call
 * runs through FSTimeoutCall.Run with a 5000 ms limit, and timeouts or exceptions end in a
 * fallback value rather than propagating. The HDMI helpers layer on one another: _IsHdmiDetected
 * uses _GetHdmiDetectionState, which uses GetHdmiDetectionStateAndSetter to parse a
 * comma-separated config string.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.SourceList;
using Tizen.TV.System.Mbr;
using SLSourceList = Tizen.TV.Service.SourceList.SourceList;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public sealed partial class SourceManager : IConfigStrListener, FSPowerManager.IListener
    {
        #region ### Source ###
        /// <summary>
        /// Returns CABLE_BOX, GAME_CONSOLE, PC, DISC_PLAYER, HOME_THEATER or OTT for recognised
        /// device types, None for every other type, and Invalid when the device-type query throws.
        /// A null sourceInfo throws NullReferenceException rather than returning a category.
        /// </summary>
        internal SourceCategory _SourceCategory(SourceInfo sourceInfo)
        {
            if(sourceInfo == null) throw new NullReferenceException("sourceInfo is null");
            // Until the manager reaches PARTIAL_USE the source list is not queried, so callers get
            // whatever category was cached on the SourceInfo earlier.
            if(readyForUse < ReadyForUse.PARTIAL_USE)
            {
                FSLogger.ErrorC("%s1 ===> use previous data [%s2]", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(readyForUse), FSLogger.GetEnumName(sourceInfo.SourceCategory));
                return sourceInfo.SourceCategory;
            }

            int sourceDeviceType = 0;
            try
            {
                // A timeout is not treated as an error: the type is reset to 0 and mapping
                // continues below. An exception, by contrast, returns Invalid at once.
                if(false == FSTimeoutCall.Run<object>(delegate { SLSourceList.GetSourceDeviceType(Convert.ToInt32(sourceInfo.SourceType), out sourceDeviceType, Convert.ToInt32(sourceInfo.MbrActivityIndex)); }, null, 5000))
                {
                    FSLogger.ErrorC("Timeout - SourceList.GetSourceDeviceType");
                    sourceDeviceType = 0;
                }
            }
            catch (Exception e) { FSLogger.Exception(e); return SourceCategory.Invalid; }
            FSLogger.InfoC("%s1 - SourceDeviceType : %d1", sourceDeviceType, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceInfo.SourceType));
            // Enum.Parse accepts the numeric string, so an integer with no named DeviceType member
            // still yields a value instead of throwing.
            FSLogger.InfoC("%s1 - SourceDeviceType : %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceInfo.SourceType), FSLogger.GetEnumName((DeviceType)Enum.Parse(typeof(DeviceType), sourceDeviceType.ToString())));
            SourceCategory sourceCategory = SourceCategory.None;
            try
            {
                // For example, a BluRay device maps to DISC_PLAYER and PVRSTB to CABLE_BOX. AVRCV,
                // DVI, DVIDevices, Cam, TV, IPTV and any unlisted value leave the result at None.
                switch ((DeviceType)sourceDeviceType)
                {
                    case DeviceType.CableSTB:
                    case DeviceType.SatiSTB:
                    case DeviceType.PVRSTB:
                    case DeviceType.STB:
                        sourceCategory = SourceCategory.CABLE_BOX;
                        break;
                    case DeviceType.Game:
                        sourceCategory = SourceCategory.GAME_CONSOLE;
                        break;
                    case DeviceType.PC:
                    case DeviceType.DVIPC:
                        sourceCategory = SourceCategory.PC;
                        break;
                    case DeviceType.VCR:
                    case DeviceType.DVD:
                    case DeviceType.BluRay:
                    case DeviceType.HDDVD:
                    case DeviceType.BDDVR:
                        sourceCategory = SourceCategory.DISC_PLAYER;
                        break;
                    case DeviceType.HTS:
                        sourceCategory = SourceCategory.HOME_THEATER;
                        break;
                    case DeviceType.OTT:
                        sourceCategory = SourceCategory.OTT;
                        break;
                    case DeviceType.AVRCV:
                    case DeviceType.DVI:
                    case DeviceType.DVIDevices:
                    case DeviceType.Cam:
                    case DeviceType.TV:
                    case DeviceType.IPTV:
                    default:
                        break;
                }
            }
            catch(Exception e) { FSLogger.Error(e); sourceCategory = SourceCategory.Invalid; }
            return sourceCategory;
        }

        /// <summary>
        /// Reports the MBR support config flag. The success result of GetConfigBool is not checked,
        /// so the answer is whatever the out value holds.
        /// </summary>
        private bool _IsMbrSupported()
        {
            bool ret;
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.FS_CONFIG_BOOL_MBR_SUPPORT, out ret);
            FSLogger.DebugC("MBR Support : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, (ret == true) ? "T" : "F");
            return ret;
        }

        /// <summary>
        /// Returns the activity mode recorded for this source's activity index. It returns None
        /// when the index is Invalid, the query times out, the list is null, no entry matches, or
        /// an exception occurs.
        /// </summary>
        private SourceMbrActivityMode _MbrActivityMode(SourceInfo sourceInfo)
        {
            if(sourceInfo == null) throw new NullReferenceException("sourceInfo is null");
            // Same gate as _SourceCategory: before PARTIAL_USE the cached MbrActivityMode is
            // returned unchanged.
            if(readyForUse < ReadyForUse.PARTIAL_USE)
            {
                FSLogger.ErrorC("[%s1] %s2 ===> use previous data [%s3]", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceInfo.SourceType), FSLogger.GetEnumName(readyForUse), FSLogger.GetEnumName(sourceInfo.MbrActivityMode));
                return sourceInfo.MbrActivityMode;
            }

            if(sourceInfo.MbrActivityIndex == SourceMbrActivityIndex.Invalid)
            {
                FSLogger.ErrorC("[%s1] Invalid Activity Index", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceInfo.SourceType));
                return SourceMbrActivityMode.None;
            }

            try
            {
                ActivityInfo activityInfoList = null;
                if(false == FSTimeoutCall.Run<object>(delegate { Mbr.GetActivityInfo(out activityInfoList); }, null, 5000))
                {
                    FSLogger.ErrorC("[%s1] Timeout - Mbr.GetActivityInfo", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceInfo.SourceType));
                    return SourceMbrActivityMode.None;
                }

                if(activityInfoList == null)
                {
                    FSLogger.ErrorC("[%s1] activityInfoList is null", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceInfo.SourceType));
                    return SourceMbrActivityMode.None;
                }

                // Only the first activityNumber entries are scanned and the first match wins. For
                // example, if the source has index 2 and entry [1] carries index 2 with mode 3,
                // the result is (SourceMbrActivityMode)3.
                for(int i=0; i<activityInfoList.activityNumber; i++)
                {
                    // Both sides are converted to int, so the match is by numeric value whatever
                    // their declared types.
                    if(Convert.ToInt32(activityInfoList.activityInfoUnit[i].activityIndex) == Convert.ToInt32(sourceInfo.MbrActivityIndex))
                    {
                        var mbrActivityMode = (SourceMbrActivityMode)Convert.ToInt32(activityInfoList.activityInfoUnit[i].activityMode);
                        FSLogger.InfoC("[%s1] MbrActivityMode : %s2 %d1", Convert.ToInt32(mbrActivityMode), 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceInfo.SourceType), FSLogger.GetEnumName(mbrActivityMode));
                        return mbrActivityMode;
                    }
                }
            }
            catch (NullReferenceException e)
            {
                FSLogger.ErrorC("[%s1] GetActivityInfo does not exist: %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceInfo.SourceType), e.Message);
            }
            catch (Exception e) { FSLogger.Exception(e); }

            return SourceMbrActivityMode.None;
        }

        /// <summary>
        /// Sets brandName to null when no activity unit is available. Otherwise it gets a
        /// two-element list: slot 0 holds the first device's brand and slot 1 the second's, each
        /// filled only when that device type is TV or RECEIVER.
        /// </summary>
        private void _GetBrandNameForSTB(SourceType sourceType, out List<string> brandName)
        {
            ActivityInfoUnit activityInfoUnit = null;
            try
            {
                // A timeout, a NullReferenceException and any other exception all leave
                // activityInfoUnit null, so every failure ends in the "No Brand Name" branch.
                if(false == FSTimeoutCall.Run<object>(delegate { Mbr.GetActivityInfoBySourceForStb(Convert.ToInt32(sourceType), out activityInfoUnit); }, null, 5000))
                {
                    FSLogger.ErrorC("Timeout - Mbr.GetActivityInfoBySourceForStb");
                    activityInfoUnit = null;
                }
            }
            catch(NullReferenceException e) {
                FSLogger.DebugC("Mbr return null: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Message);
                activityInfoUnit = null;
            }
            catch(Exception e) { FSLogger.Exception(e); activityInfoUnit = null; }

            if(activityInfoUnit == null)
            {
                FSLogger.InfoC("%s1 : No Brand Name", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceType));
                brandName = null;
            }
            else
            {
                // The two slots are created up front so indexes 0 and 1 always exist. A device
                // that is not TV or RECEIVER keeps null in its slot.
                brandName = new List<string>() { null, null };

                if(activityInfoUnit?.firstDeviceType == MbrDeviceType.TV || activityInfoUnit?.firstDeviceType == MbrDeviceType.RECEIVER)
                {
                    brandName[0] = activityInfoUnit.firstBrand.ToString();
                    FSLogger.InfoC("1st Brand: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, brandName[0]);
                }

                if(activityInfoUnit?.secondDeviceType == MbrDeviceType.TV || activityInfoUnit?.secondDeviceType == MbrDeviceType.RECEIVER)
                {
                    brandName[1] = activityInfoUnit.secondBrand.ToString();
                    FSLogger.InfoC("2nd Brand: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, brandName[1]);
                }
            }
        }
        #endregion ### Source ###

        #region ### Smart Connection ###
        /// <summary>
        /// Only HDMI1 to HDMI8 read a config key; other sources return false without touching
        /// config. The port counts as connected only when the stored int is exactly 1, and the
        /// success flag of GetConfigInt is ignored.
        /// </summary>
        private bool _IsHdmiConnected(SourceType sourceType)
        {
            int connected = -1;
            switch(sourceType)
            {
                case SourceType.HDMI1: FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FS_CONFIG_INT_HDMI1_CONNECTED, out connected); break;
                case SourceType.HDMI2: FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FS_CONFIG_INT_HDMI2_CONNECTED, out connected); break;
                case SourceType.HDMI3: FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FS_CONFIG_INT_HDMI3_CONNECTED, out connected); break;
                case SourceType.HDMI4: FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FS_CONFIG_INT_HDMI4_CONNECTED, out connected); break;
                case SourceType.HDMI5: FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FS_CONFIG_INT_HDMI5_CONNECTED, out connected); break;
                case SourceType.HDMI6: FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FS_CONFIG_INT_HDMI6_CONNECTED, out connected); break;
                case SourceType.HDMI7: FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FS_CONFIG_INT_HDMI7_CONNECTED, out connected); break;
                case SourceType.HDMI8: FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FS_CONFIG_INT_HDMI8_CONNECTED, out connected); break;
                default:
                    return false;
            }
            return connected == 1;
        }

        /// <param name="value">[DetectionState, HDCPSetting], DetectionState: {detected, notDetected}, HDCPSetting: {1.1 or 2.2 or off}</param>
        internal bool GetHdmiDetectionStateAndSetter(SourceType sourceType, out Tuple<string, string> value)
        {
            // value stays null on every false path except one. Those paths are an unsupported
            // source, a missing or empty config string, and a string without a comma, where
            // reading element [1] throws before the tuple is built.
            value = null;
            FSConfigAdapter.StrKey strKey;
            switch(sourceType)
            {
                case SourceType.HDMI1: strKey = FSConfigAdapter.StrKey.FS_CONFIG_STR_HDMI1_HDCP_SETTING; break;
                case SourceType.HDMI2: strKey = FSConfigAdapter.StrKey.FS_CONFIG_STR_HDMI2_HDCP_SETTING; break;
                case SourceType.HDMI3: strKey = FSConfigAdapter.StrKey.FS_CONFIG_STR_HDMI3_HDCP_SETTING; break;
                case SourceType.HDMI4: strKey = FSConfigAdapter.StrKey.FS_CONFIG_STR_HDMI4_HDCP_SETTING; break;
                case SourceType.HDMI5: strKey = FSConfigAdapter.StrKey.FS_CONFIG_STR_HDMI5_HDCP_SETTING; break;
                case SourceType.HDMI6: strKey = FSConfigAdapter.StrKey.FS_CONFIG_STR_HDMI6_HDCP_SETTING; break;
                case SourceType.HDMI7: strKey = FSConfigAdapter.StrKey.FS_CONFIG_STR_HDMI7_HDCP_SETTING; break;
                case SourceType.HDMI8: strKey = FSConfigAdapter.StrKey.FS_CONFIG_STR_HDMI8_HDCP_SETTING; break;
                default:
                    return false;
            }

            string hdcpSettings;
            // A failed read and an empty string are handled alike, since neither can be split into
            // a state and a setting.
            if(false == FSConfigAdapter.GetInstance().GetConfigStr(strKey, out hdcpSettings) || string.IsNullOrEmpty(hdcpSettings))
            {
                FSLogger.ErrorC("GetConfigStr error - key: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(strKey));
                return false;
            }

            try
            {
                // For example, "detected,2.2" gives ("detected", "2.2") and extra comma-separated
                // parts are ignored. A bare "detected" has no element [1], so
                // IndexOutOfRangeException is thrown and caught below, and false is returned.
                string[] arrauHdcpSetting = hdcpSettings.Split(',');
                string detectionState = arrauHdcpSetting?[0];
                string setter = arrauHdcpSetting?[1];
                value = new Tuple<string, string>(detectionState, setter);
                FSLogger.DebugC("%s1 Detection State : %s2, %s3", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceType), detectionState, setter);
                return detectionState != null && setter != null && value != null;
            }
            catch (Exception e) { FSLogger.Exception(e); }
            return false;
        }

        /// <summary>
        /// Keeps only the detection-state half of the pair and returns false when the lookup fails
        /// or that half is null.
        /// </summary>
        private bool _GetHdmiDetectionState(SourceType sourceType, out string detectionState)
        {
            detectionState = null;
            try
            {
                Tuple<string, string> value;
                if(true == GetHdmiDetectionStateAndSetter(sourceType, out value))
                {
                    detectionState = value?.Item1;
                    FSLogger.DebugC("%s1 Detection State : %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceType), detectionState);
                    return detectionState != null;
                }
            }
            catch (Exception e) { FSLogger.Exception(e); }
            return false;
        }
        #endregion ### END - Smart Connection ###

        /// <summary>
        /// True only for the exact, case-sensitive text "detected". "notDetected", any other text,
        /// a non-HDMI source or a failed read all give false.
        /// </summary>
        private bool _IsHdmiDetected(SourceType sourceType)
        {
            string hdmiDetectionState;
            if(false == _GetHdmiDetectionState(sourceType, out hdmiDetectionState))
            {
                return false;
            }
            return hdmiDetectionState == "detected";
        }
    }
}
