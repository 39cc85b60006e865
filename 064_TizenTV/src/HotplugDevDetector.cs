/*
 * Binds the native device-detector library for the hotplug wizard: Libraries holds the absolute
 * shared-object paths that DllImport loads, and Interop.DetectorAPI declares the enums and entry
 * points passed across that boundary. The entry points start and stop an out-of-box scan, mark the
 * MBR download as finished, and read back, for one HDMI port at a time, its scan state, its device
 * type and details, and its codeset.
 */
using System.Runtime.InteropServices;
using System.Text;
using Tizen.TV.App.Hotplug.Common;
using Tizen.TV.FLUX;

internal static class Libraries
{
    public const string DetectorAPI = "/usr/lib/libdevice-detector-api.so.0";
    public const string SourceAPI = "/usr/lib/libsource-api.so";
}

internal static class Interop
{
    internal static class DetectorAPI
    {
        /// <summary>
        /// Port indices are zero-based, so HDMI-1 is 0 and HDMI-6 is 5, the same numbering as
        /// MBR_SOURCE_HDMI; the optical input sits apart at 99.
        /// </summary>
        public enum device_detector_hdmi_port_index
        {
            SOURCE_TYPE_HDMI_1 = 0,
            SOURCE_TYPE_HDMI_2,
            SOURCE_TYPE_HDMI_3,
            SOURCE_TYPE_HDMI_4,
            SOURCE_TYPE_HDMI_5,
            SOURCE_TYPE_HDMI_6,
            SOURCE_TYPE_OPTICAL = 99,
        }
        public enum device_detector_device_type
        {
            DEVICE_TYPE_NONE = 0x00,
            DEVICE_TYPE_STB = 0x01,
            DEVICE_TYPE_BD_DVR = 0x02,
            DEVICE_TYPE_BD = 0x03,
            DEVICE_TYPE_HTS = 0x04,
            DEVICE_TYPE_OTT = 0x05,
            DEVICE_TYPE_GAME = 0x06,
            DEVICE_TYPE_OTHER = 0x07,
            DEVICE_TYPE_NOT_SUPPORT = 0x08,
            DEVICE_TYPE_PC = 0x09,
        }

        /// <summary>
        /// Values count up from 0 without gaps, so a state read back as 7 is
        /// COMPLETE_WITH_ONLINE_CODESET; the order must stay in step with the native library's
        /// numbering.
        /// </summary>
        public enum device_detector_port_scan_state
        {
            DEVICE_DETECTOR_NO_DEVICE = 0,
            DEVICE_DETECTOR_IDENTIFYING,
            DEVICE_DETECTOR_COMPLETE_WITHOUT_CODESET,
            DEVICE_DETECTOR_COMPLETE_WITH_CODESET,
            DEVICE_DETECTOR_COMPLETE_WITH_CODESET_AND_MULTIPLE_PROVIDER,
            DEVICE_DETECTOR_FAIL_AS_TIMEOUT,
            DEVICE_DETECTOR_COMPLETE_AS_UNKNOWN,
            DEVICE_DETECTOR_COMPLETE_WITH_ONLINE_CODESET,
        }
        [DllImport(Libraries.DetectorAPI)]
        internal static extern void device_detector_oobe_scan_start();

        [DllImport(Libraries.DetectorAPI)]
        internal static extern void device_detector_oobe_scan_stop();

        [DllImport(Libraries.DetectorAPI)]
        internal static extern void device_detector_set_MBR_download_finished();

        /// <summary>
        /// device_type is passed by ref so the native side writes the detected type back; the two
        /// StringBuilders are output buffers the caller must create with enough capacity, since the
        /// marshaller passes their capacity as the buffer size.
        /// </summary>
        [DllImport(Libraries.DetectorAPI)]
        internal static extern int device_detector_get_device_info(device_detector_hdmi_port_index port_index, ref device_detector_device_type device_type, StringBuilder device_info_str1, StringBuilder device_info_str2);

        [DllImport(Libraries.DetectorAPI)]
        internal static extern int device_detector_get_codeset_info(device_detector_hdmi_port_index port_index, ref bool codeset_info_exist, StringBuilder codeset_str);

        /// <summary>
        /// Writes the port's current scan progress into scan_state through the ref parameter.
        /// </summary>
        [DllImport(Libraries.DetectorAPI)]
        internal static extern int device_detector_get_oobe_scan_state(
            device_detector_hdmi_port_index port_index,
            ref device_detector_port_scan_state scan_state);
    }
}
