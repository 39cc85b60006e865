/*
 * Maps HDMI source numbers to detector port indices and queries the native device detector for the
 * connected device's type, name, provider and codeset. It then turns that result into an identify
 * status. It also passes detection results to the MBR service, registers a source as a PC in the
 * source list, and maps source numbers to per-port vconf keys. In every mapping dictionary, HDMI1
 * to HDMI6 are the source numbers 13, 14, 15, 16, 38 and 39. SourceBrandLogo loads a tab-separated
 * table from device name to logo file the first time it is used, and GetIconImagePath resolves
 * names through it.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using Tizen.TV.System.Mbr;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using static Interop;
using Tizen.TV.App.Hotplug.Common;
using TextResource = Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource;
using Tizen.TV.Service.Wizard.Activity;
using Tizen.TV.Service.SourceList;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.App.Hotplug.Util
{
    internal class MBRDetectionUtil
    {
        /// <summary>
        /// Per-port detection state keys for HDMI1 to HDMI6, returned by
        /// ConvertSourceTypeToDetectionVconf.
        /// </summary>
        public const string DETECTION_STATE_HDMI1 = "db/source-service/detection_state_HDMI1";
        public const string DETECTION_STATE_HDMI2 = "db/source-service/detection_state_HDMI2";
        public const string DETECTION_STATE_HDMI3 = "db/source-service/detection_state_HDMI3";
        public const string DETECTION_STATE_HDMI4 = "db/source-service/detection_state_HDMI4";
        public const string DETECTION_STATE_HDMI5 = "db/source-service/detection_state_HDMI5";
        public const string DETECTION_STATE_HDMI6 = "db/source-service/detection_state_HDMI6";

        // Optical Audio
        public const string DETECTION_STATE_OPTICAL = "db/device-detector-service/detection_state_Optical";

        /// <summary>
        /// Returns true when imagePath contains one of the icon directories and what remains after
        /// removing that directory is not a generic category icon. Example:
        /// '/usr/share/canalysis/Icon/Source/source_icon_bd.png' gives false, while any other file
        /// name in that directory gives true. Replace removes every occurrence of the directory
        /// string, not only a leading one.
        /// </summary>
        private static bool CheckIsCanalysisSourceIcon(string imagePath)
        {
            return (Resource.CanalysisSourceIconPaths.Where(path => imagePath.Contains(path) && !Resource.CanalysisSourceOnlyIcons.Contains(imagePath.Replace(path, ""))).Count() > 0);
        }

        /// <summary>
        /// A null, empty or 'Unknown' name falls back to a bare generic HDMI icon file name. Any
        /// other name returns whatever the brand-logo table gives, which is a full path on a hit
        /// and null when there is no entry. nSourceType is only logged, and nDetectorDeviceType is
        /// never read.
        /// </summary>
        public static string GetIconImagePath(string pDeviceName, int nSourceType, DetectorAPI.device_detector_device_type nDetectorDeviceType)
        {
            FSLogger.Info(string.Format("pDeviceName[{0}], nSourceType[{1}]", pDeviceName, nSourceType));
            if (null == pDeviceName || pDeviceName.Equals("Unknown") || pDeviceName.Equals(""))
            {
                return "i_icon_device_m_hdmi.png";
            }

            // The first access to Instance builds the table by reading the logo list from disk.
            string logoPath = SourceBrandLogo.Instance.GetBrandLogo(pDeviceName);
            FSLogger.Info("logoPath : " + logoPath);

            return logoPath;
        }

        /// <summary>
        /// Fills the ref parameters with the type, device name and provider name for the port
        /// behind nSourceType. All three are overwritten. If the native call writes nothing, the
        /// type stays DEVICE_TYPE_NONE and both names become empty strings.
        /// </summary>
        public static void GetDetectedDeviceInfo(int nSourceType,
            ref DetectorAPI.device_detector_device_type nDetectorDeviceType,
            ref string pDeviceName,
            ref string pProviderName)
        {
            DetectorAPI.device_detector_hdmi_port_index nIndex = ConvertSourceTypeToPortIndex(nSourceType);
            FSLogger.Info(string.Format("port index = {0}", nIndex));

            DetectorAPI.device_detector_device_type nTempDetectorDeviceType = DetectorAPI.device_detector_device_type.DEVICE_TYPE_NONE;
            // Capacity-sized buffers that the native call fills in place; ToString then copies out
            // whatever text was written.
            StringBuilder pTempDeviceName = new StringBuilder(DeviceDetectorAPIEx.DEVICE_DETECTOR_MAX_NAME_LEN);
            StringBuilder pTempProviderName = new StringBuilder(DeviceDetectorAPIEx.DEVICE_DETECTOR_MAX_NAME_LEN);

            APIWrapper.DeviceDetectorGetDeviceInfo(nIndex, ref nTempDetectorDeviceType, pTempDeviceName, pTempProviderName);

            pDeviceName = pTempDeviceName.ToString();
            pProviderName = pTempProviderName.ToString();
            nDetectorDeviceType = nTempDetectorDeviceType;

            FSLogger.Info(string.Format("device type = {0}, device name = {1}, provider name = {2}", nDetectorDeviceType, pDeviceName, pProviderName));
        }

        /// <summary>
        /// Performs the same lookup as GetDetectedDeviceInfo, then maps the result to a status. No
        /// device gives IDENTIFY_ITEM_FAILED. A device with no codeset gives
        /// IDENTIFY_ITEM_COMPLETED. The 'CECCD' codeset gives IDENTIFY_ITEM_COMPLETED_CAN_CONTROL.
        /// Any other codeset gives IDENTIFY_ITEM_MBR_SETTING.
        /// </summary>
        public static IDENTIFY_ITEM_STATUS GetDetectedDeviceInfoByPort(int nSourceType,
            ref DetectorAPI.device_detector_device_type nDetectorDeviceType,
            ref string pDeviceName,
            ref string pCodesetName,
            ref string pProviderName)
        {
            DetectorAPI.device_detector_hdmi_port_index nIndex = ConvertSourceTypeToPortIndex(nSourceType);
            FSLogger.Info(string.Format("port index = [{0}]", nIndex));

            DetectorAPI.device_detector_device_type nTempDetectorDeviceType = DetectorAPI.device_detector_device_type.DEVICE_TYPE_NONE;
            StringBuilder pTempDeviceName = new StringBuilder(DeviceDetectorAPIEx.DEVICE_DETECTOR_MAX_NAME_LEN);
            StringBuilder pTempProviderName = new StringBuilder(DeviceDetectorAPIEx.DEVICE_DETECTOR_MAX_NAME_LEN);

            APIWrapper.DeviceDetectorGetDeviceInfo(nIndex, ref nTempDetectorDeviceType, pTempDeviceName, pTempProviderName);
            pDeviceName = pTempDeviceName.ToString();
            pProviderName = pTempProviderName.ToString();
            nDetectorDeviceType = nTempDetectorDeviceType;
            FSLogger.Info(string.Format("device type = [{0}], device name = [{1}], provider name = [{2}]", nDetectorDeviceType, pDeviceName, pProviderName));
            // not connected
            if (DetectorAPI.device_detector_device_type.DEVICE_TYPE_NONE == nDetectorDeviceType)
            {
                FSLogger.Info("DEVICE_TYPE_NONE");
                return IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_FAILED;
            }
            // DEVICE_TYPE_OTHER finishes without a codeset query, so on this path and the one
            // above pCodesetName keeps its incoming value.
            if (DetectorAPI.device_detector_device_type.DEVICE_TYPE_OTHER == nDetectorDeviceType)
            {
                FSLogger.Info("DEVICE_TYPE_OTHER");
                return IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED;
            }

            bool bExist = false;
            // The codeset buffer uses the shorter DEVICE_DETECTOR_MAX_CODESET_LEN capacity.
            StringBuilder sTempCodesetName = new StringBuilder(DeviceDetectorAPIEx.DEVICE_DETECTOR_MAX_CODESET_LEN);

            // bExist reports whether the detector holds a codeset for the port; the codeset name
            // is copied out even when it is false.
            APIWrapper.DeviceDetectorGetCodesetInfo(nIndex, ref bExist, sTempCodesetName);
            pCodesetName = sTempCodesetName.ToString();

            FSLogger.Info(string.Format("exist codeset=[{0}], codeset name=[{1}]", bExist, pCodesetName));
            if (false == bExist)
            {
                FSLogger.Error("Can't find codeset of this device");
                // Device is connected but can't control device except CEC.
                return IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED;
            }

            // CECCD -- CEC control device
            if (pCodesetName.Equals("CECCD"))
            {
                FSLogger.Error("CEC controllable device");
                return IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED_CAN_CONTROL;
            }

            FSLogger.Info("IDENTIFY_ITEM_MBR_SETTING");
            return IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_MBR_SETTING;
        }

        /// <summary>
        /// Converts the detector type to an MBR type, which is -1 for unmapped types, and reads the
        /// port's OOBE scan state. It then hands everything to Mbr.SetActivity, with bOnline set
        /// only when the scan finished with an online codeset. Returns true whenever execution gets
        /// past these calls.
        /// </summary>
        public static bool SetMBRByDetectionThroughService(int nSourceType,
            DetectorAPI.device_detector_device_type nDetectorDeviceType,
            string pDeviceName,
            string pCodesetName,
            MBRSettingType  nDetectionType)
        {
            int nDeviceType = ConvertDeviceTypeToMBRType(nDetectorDeviceType);
            FSLogger.Info(string.Format("nDeviceType = {0}", nDeviceType));

            DetectorAPI.device_detector_hdmi_port_index nIndex = ConvertSourceTypeToPortIndex(nSourceType);
            DetectorAPI.device_detector_port_scan_state nScanState = DetectorAPI.device_detector_port_scan_state.DEVICE_DETECTOR_NO_DEVICE;

            // nScanState starts as DEVICE_DETECTOR_NO_DEVICE, so bOnline stays false unless this
            // call reports the online-codeset state.
            DetectorAPI.device_detector_get_oobe_scan_state(nIndex, ref nScanState);
            FSLogger.Info(string.Format("scan state: {0}", nScanState));

            bool bOnline = false;
            if (DetectorAPI.device_detector_port_scan_state.DEVICE_DETECTOR_COMPLETE_WITH_ONLINE_CODESET == nScanState)
            {
                FSLogger.Error(string.Format("bOnline: {0}", bOnline));
                bOnline = true;
            }

            Mbr.SetActivity(nSourceType, nDeviceType, pDeviceName, pCodesetName, bOnline, nDetectionType);

            return true;
        }

        /// <summary>
        /// Maps the six wizard HDMI source values to detector port indices. Any other value,
        /// including a non-HDMI source, falls back to HDMI port 1, so callers always get a port.
        /// </summary>
        public static DetectorAPI.device_detector_hdmi_port_index ConvertSourceTypeToPortIndex(int nSourceType)
        {
            switch (nSourceType)
            {
                case (int)SetWizard.MBR_SOURCE_HDMI1:
                    return DetectorAPI.device_detector_hdmi_port_index.SOURCE_TYPE_HDMI_1;
                case (int)SetWizard.MBR_SOURCE_HDMI2:
                    return DetectorAPI.device_detector_hdmi_port_index.SOURCE_TYPE_HDMI_2;
                case (int)SetWizard.MBR_SOURCE_HDMI3:
                    return DetectorAPI.device_detector_hdmi_port_index.SOURCE_TYPE_HDMI_3;
                case (int)SetWizard.MBR_SOURCE_HDMI4:
                    return DetectorAPI.device_detector_hdmi_port_index.SOURCE_TYPE_HDMI_4;
                case (int)SetWizard.MBR_SOURCE_HDMI5:
                    return DetectorAPI.device_detector_hdmi_port_index.SOURCE_TYPE_HDMI_5;
                case (int)SetWizard.MBR_SOURCE_HDMI6:
                    return DetectorAPI.device_detector_hdmi_port_index.SOURCE_TYPE_HDMI_6;
                default:
                    return DetectorAPI.device_detector_hdmi_port_index.SOURCE_TYPE_HDMI_1;
            }
        }

        /// <summary>
        /// STB and BD map directly, OTT and game consoles both map to the gaming type, and home
        /// theater maps to soundbar. Everything else, including NONE and OTHER, returns -1, which
        /// SetMBRByDetectionThroughService passes on unchanged.
        /// </summary>
        public static int ConvertDeviceTypeToMBRType(DetectorAPI.device_detector_device_type nDeviceType)
        {
            switch (nDeviceType)
            {
                case DetectorAPI.device_detector_device_type.DEVICE_TYPE_STB:
                    return (int)MBRTypeEnum.MBR_TYPE_STB;
                case DetectorAPI.device_detector_device_type.DEVICE_TYPE_BD:
                    return (int)MBRTypeEnum.MBR_TYPE_BD;
                case DetectorAPI.device_detector_device_type.DEVICE_TYPE_OTT:
                case DetectorAPI.device_detector_device_type.DEVICE_TYPE_GAME:
                    return (int)MBRTypeEnum.MBR_TYPE_GAMING;
                case DetectorAPI.device_detector_device_type.DEVICE_TYPE_HTS:
                    return (int)MBRTypeEnum.MBR_TYPE_SOUNDBAR;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Looks up the detection state key for a source number: 13 to 16 are HDMI1 to HDMI4, and
        /// 38 and 39 are HDMI5 and HDMI6. Any other number throws KeyNotFoundException. The
        /// dictionary is rebuilt on every call.
        /// </summary>
        public static string ConvertSourceTypeToDetectionVconf(int nSourceType)
        {
            FSLogger.Info(string.Format("nSourceType[{0}]", nSourceType));

            Dictionary<int, string> nTypeDictionary = new Dictionary<int, string>
            {
                {13, DETECTION_STATE_HDMI1},
                {14, DETECTION_STATE_HDMI2},
                {15, DETECTION_STATE_HDMI3},
                {16, DETECTION_STATE_HDMI4},
                {38, DETECTION_STATE_HDMI5},
                {39, DETECTION_STATE_HDMI6}
            };

            return nTypeDictionary[nSourceType];
        }

        /// <summary>
        /// Turns an HDMI enum member into its source number; for example, MBR_SOURCE_ENUM_HDMI5
        /// gives 38. A member outside the six listed throws KeyNotFoundException.
        /// </summary>
        public static int GetHDMISourceByEnum(MBR_SOURCE_HDMI nIndex)
        {
            FSLogger.Info(string.Format("nIndex {0}", nIndex));

            Dictionary<MBR_SOURCE_HDMI, int> nTypeDictionary = new Dictionary<MBR_SOURCE_HDMI, int>
            {
                {MBR_SOURCE_HDMI.MBR_SOURCE_ENUM_HDMI1, 13},
                {MBR_SOURCE_HDMI.MBR_SOURCE_ENUM_HDMI2, 14},
                {MBR_SOURCE_HDMI.MBR_SOURCE_ENUM_HDMI3, 15},
                {MBR_SOURCE_HDMI.MBR_SOURCE_ENUM_HDMI4, 16},
                {MBR_SOURCE_HDMI.MBR_SOURCE_ENUM_HDMI5, 38},
                {MBR_SOURCE_HDMI.MBR_SOURCE_ENUM_HDMI6, 39}
            };

            return nTypeDictionary[nIndex];
        }

        /// <summary>
        /// Seven statuses end detection: completed, failed, codeset download failed, not plugged,
        /// completed with control, receiver only, and forced PC. Any other status, such as
        /// IDENTIFY_ITEM_MBR_SETTING, counts as still in progress.
        /// </summary>
        public static bool IsDetectionFinished(IDENTIFY_ITEM_STATUS nDetectionStatus)
        {
            bool bFinished = false;

            if (IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED == nDetectionStatus
                || IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_FAILED == nDetectionStatus
                || IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_CODESET_DOWNLOAD_FAILED == nDetectionStatus
                || IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_NOT_PLUGGED == nDetectionStatus
                || IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_COMPLETED_CAN_CONTROL == nDetectionStatus
                || IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_PLUGGED_RECEIVER_ONLY == nDetectionStatus
                || IDENTIFY_ITEM_STATUS.IDENTIFY_ITEM_PLUGGED_PC_FORCELY == nDetectionStatus)
            {
                bFinished = true;
            }

            FSLogger.Info(string.Format("bFinished : {0}", bFinished));

            return bFinished;
        }

        /// <summary>
        /// Registers the source in the source list under the localized PC name, with the common
        /// device type and a disabled index. A source on the USB Type-C HDMI port is recorded under
        /// the dedicated HDMI PC source value instead of its own number.
        /// </summary>
        public static void SetDetectedSourceAsPC(int nSourceType)
        {
            int nSourceTypePC = nSourceType;
            if (IsUSBCSource(nSourceType))
            {
                nSourceTypePC = (int)SetWizard.MBR_SOURCE_HDMI_PC;
            }

            FSLogger.Info(string.Format("nSourceTypePC[{0}]",nSourceTypePC));

            string nTypeString = TextResource.Resources.COM_SID_PC;

            SourceList.SetSourceDetectedNameAndDeviceType((int)nSourceTypePC, nTypeString, (int)SOURCE_DETECTED_DEVICE_TYPE.COMMON, (int)SOURCE_DETECTED_INDEX.DISABLED);
        }

        /// <summary>
        /// Returns true only when the product reports at least one USB Type-C port and the HDMI
        /// index configured for it converts to this source number. Example: a configured index of 2
        /// converts to 14, so only source 14 matches.
        /// </summary>
        public static bool IsUSBCSource(int nSourceType)
        {
            FSLogger.Info(string.Format("nSourceType [{0}]", nSourceType));
            int nNumOfUSBC = system_info.GetCustomInt("com.quavilor/featureconf/product.num_of_usb_type_c");
            FSLogger.Info(string.Format("nNumOfUSBC [{0}]",nNumOfUSBC));
            if (nNumOfUSBC >= 1)
            {
                int nHDMIIdx = system_info.GetCustomInt("com.quavilor/featureconf/product.smart_monitor_hdmi_port_for_usb_type_c");
                FSLogger.Info(string.Format("nNumOfUSBC [{0}]",nHDMIIdx));
                // ConvertHdmiIndexToSourceType throws KeyNotFoundException if the configured index
                // is outside 1 to 6.
                if (nSourceType == ConvertHdmiIndexToSourceType(nHDMIIdx))
                {
                    FSLogger.Info(string.Format("nSourceType[{0}] is USB Type C source",nSourceType));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts a 1-based HDMI port number to its source number, for example 4 to 16 and 5 to
        /// 38. Other inputs throw KeyNotFoundException.
        /// </summary>
        public static int ConvertHdmiIndexToSourceType(int nHdmiIdx)
        {
            FSLogger.Info(string.Format("nHdmiIdx[{0}]",nHdmiIdx));

            Dictionary<int, int> nTypeDictionary = new Dictionary<int, int>
            {
                {1, 13},
                {2, 14},
                {3, 15},
                {4, 16},
                {5, 38},
                {6, 39}
            };

            return nTypeDictionary[nHdmiIdx];
        }
    }

    /// <summary>
    /// A process-wide table from device name to logo file name, loaded once from the logo list in
    /// whichever icon directory holds it.
    /// </summary>
    public class SourceBrandLogo
    {
        /// <summary>
        /// Set by the constructor and prefixed to each table value by GetBrandLogo.
        /// </summary>
        private static string ResourcePath { get; set; } = null;
        private static string ListPath { get; set; } = null;
        private static SourceBrandLogo instance = null;
        private static object sync = new object();

        private Dictionary<string, string> LogoList = new Dictionary<string, string>();

        /// <summary>
        /// Uses the server directory when its logo list exists and the local one otherwise, then
        /// loads the table. Errors are logged rather than thrown and leave the table empty or
        /// partly filled.
        /// </summary>
        private SourceBrandLogo()
        {
            try
            {
                string serverListPath = Resource.ServerLogoSourcePath + Resource.LogoListFile;
                ResourcePath = File.Exists(serverListPath) ? Resource.ServerLogoSourcePath : Resource.LocalLogoSourcePath;
                ListPath = ResourcePath + Resource.LogoListFile;
                InitLogoList();
            }
            catch (Exception e)
            {
                FSLogger.Error(e.Message);
            }
        }

        /// <summary>
        /// Builds the instance on first access; later calls return the stored one.
        /// </summary>
        public static SourceBrandLogo Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (sync)
                    {
                        instance = new SourceBrandLogo();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Each line must split on tabs into exactly two fields, name then logo file, for example
        /// 'BrandA&lt;tab&gt;brand_a.png'; lines with any other field count are skipped.
        /// Dictionary.Add throws on a repeated name, and the catch then stops loading, so every
        /// line after the first duplicate is ignored.
        /// </summary>
        private void InitLogoList()
        {
            try
            {
                FileInfo logoList = new FileInfo(ListPath);
                FSLogger.Error("Logo list: " + ListPath);
                using (FileStream fs = logoList.OpenRead())
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            string[] tSource = line.Split('\t');
                            if (tSource.Length != 2)
                                continue;
                            LogoList.Add(tSource[0], tSource[1]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e.Message);
            }
        }

        /// <summary>
        /// Returns ResourcePath joined with the table value, or null when the key is absent or the
        /// value is empty. A null key makes ContainsKey throw ArgumentNullException;
        /// GetIconImagePath screens out null before calling.
        /// </summary>
        public string GetBrandLogo(string key)
        {
            if (!LogoList.ContainsKey(key))
            {
                FSLogger.Error("key:" + key + " is not cotained !!");
                return null;
            }

            string name = LogoList[key];
            if (string.IsNullOrEmpty(name))
                return null;

            FSLogger.Error("name:" + name + " found!!");
            return ResourcePath + name;
        }
    }

}
