/*
 * Wraps native device-detector calls so that an exception thrown by any of them is logged and
 * swallowed instead of reaching the caller. The void methods give the caller no sign of failure.
 * The int methods pass the detector's return code through, or return -1 when the call throws. The
 * methods are static and share no state.
 */
using System;
using System.Text;
using static Interop;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.Wizard.Activity
{
    internal class APIWrapper
    {
        #region Detector API
        /// <summary>
        /// An exception here is only logged, so the caller cannot tell whether the scan actually
        /// started.
        /// </summary>
        internal static void DeviceDetectorOOBEScanStart()
        {
            try
            {
                DetectorAPI.device_detector_oobe_scan_start();
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        internal static void DeviceDetectorOOBEScanStop()
        {
            try
            {
                DetectorAPI.device_detector_oobe_scan_stop();
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        internal static void DeviceDetectorSetMBRDownloadFinished()
        {
            try
            {
                DetectorAPI.device_detector_set_MBR_download_finished();
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// The ref flag and the StringBuilder go straight to DetectorAPI, so any values they carry
        /// back come from that call. The wrapper adds only exception handling.
        /// </summary>
        internal static int DeviceDetectorGetCodesetInfo(DetectorAPI.device_detector_hdmi_port_index port_index, ref bool codeset_info_exist, StringBuilder codeset_str)
        {
            try
            {
                return DetectorAPI.device_detector_get_codeset_info(port_index, ref codeset_info_exist, codeset_str);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
                // A throw is turned into -1, so callers must check the return code rather than
                // catch exceptions.
                return -1;
            }
        }

        /// <summary>
        /// Same pattern as the codeset query. device_type and both buffers are filled only by the
        /// detector call, and the result is -1 if it throws.
        /// </summary>
        internal static int DeviceDetectorGetDeviceInfo(DetectorAPI.device_detector_hdmi_port_index port_index, ref DetectorAPI.device_detector_device_type device_type,
            StringBuilder device_info_str1, StringBuilder device_info_str2)
        {
            try
            {
                return DetectorAPI.device_detector_get_device_info(port_index, ref device_type, device_info_str1, device_info_str2);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
                return -1;
            }
        }
        #endregion
    }
}
