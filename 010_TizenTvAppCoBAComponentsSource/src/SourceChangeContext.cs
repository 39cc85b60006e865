/*
 * Chooses how to switch the TV to a source, based on its type, and runs that choice through a
 * SourceChangeStrategy. Tuner, analog and ARC types go through the TV viewer, the USB camera goes
 * through an app control, and content and camera types go through the source list. HDMI, DVI and
 * DisplayPort types also go through the TV viewer unless several conditions hold together, and
 * then they go through a wizard. Those conditions are read by two helpers: IsAdaptiveEDID, which
 * compares the port with a vconf key, and IsAutoDetectSupport, which combines config flags and a
 * production marker file. Any source type not listed throws before a strategy is created.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    static class SourceChangeContext
    {
        /// <summary>
        /// Vconf key holding a bit mask of the HDMI port that uses adaptive EDID, compared in
        /// IsAdaptiveEDID.
        /// </summary>
        private static readonly string HDMI_ADAPTIVE_EDID = "db/cec/hdmi-cable/replace_notification";

        /// <summary>
        /// resourceInfo and prefixTitle are passed unchanged to the chosen strategy; the TV viewer
        /// path throws if resourceInfo is null, so callers for those types must supply it.
        /// </summary>
        public static void ChangeSource(SourceInfo sourceInfo, Tuple<string, string> resourceInfo = null, string prefixTitle = null)
        {
            SourceChangeStrategy strategy = null;

            switch (sourceInfo.SourceType)
            {
                case SourceType.DTV:
                case SourceType.FAV_CHANNEL:
                case SourceType.TVPLUS:
                case SourceType.RF:
                case SourceType.COMPONENT:
                case SourceType.AV:
                case SourceType.SCART:
                case SourceType.VIDEO2:
                case SourceType.VIDEO3:
                case SourceType.VIDEO:
                case SourceType.HDMI_ARC:
                case SourceType.HDMI_ARC1:
                case SourceType.HDMI_ARC2:
                    {
                        strategy = new SourceChangeViaTVViewer();
                        break;
                    }
                case SourceType.DVI:
                case SourceType.DVI1:
                case SourceType.DVI2:
                case SourceType.DVI3:
                case SourceType.HDMI:
                case SourceType.HDMI1:
                case SourceType.HDMI2:
                case SourceType.HDMI3:
                case SourceType.HDMI4:
                case SourceType.DISPLAYPORT:
                case SourceType.DISPLAYPORT1:
                case SourceType.DISPLAYPORT2:
                    {
                        // The wizard is considered only for a port that is not the adaptive EDID
                        // port, on a set that supports MBR, with an HDMI cable connected; if any
                        // of these fails, control falls through to the TV viewer at the end of
                        // this case.
                        if (!IsAdaptiveEDID(sourceInfo.SourceType) &&
                            SourceManager.GetInstance().IsMbrSupported() &&
                            SourceManager.GetInstance().IsHdmiConnected(sourceInfo.SourceType))
                        {
                            String hdmiCableStatus;
                            SourceManager.GetInstance().GetHdmiDetectionState(sourceInfo.SourceType, out hdmiCableStatus);

                            // The wizard is chosen only while the cable's device has not been
                            // identified ("unknown" or "not_detected"), multi-view is off, and
                            // auto-detection is allowed; a detected device goes straight to the
                            // viewer.
                            if ((hdmiCableStatus == "unknown" || hdmiCableStatus == "not_detected") &&
                                !CompSourceMultiviewCommon.IsMultiViewOn &&
                                IsAutoDetectSupport())
                            {
                                strategy = new SourceChangeViaWizard();
                            }
                            else
                            {
                                strategy = new SourceChangeViaTVViewer();
                            }
                            break;
                        }
                        strategy = new SourceChangeViaTVViewer();
                        break;
                    }
                case SourceType.USBCAM:
                    {
                        strategy = new SourceChangeViaAppControl();
                        break;
                    }
                case SourceType.MAGICINFO:
                case SourceType.MYCONTENTS_MAGICINFO:
                case SourceType.MYCONTENTS:
                case SourceType.MYCONTENTS_RECMEDIA:
                case SourceType.CAMERA:
                    {
                        strategy = new SourceChangeViaSourcelist();
                        break;
                    }
                default:
                    {
                        // Because every listed case assigns a strategy and this default throws,
                        // strategy is never null when ChangeSource is called below.
                        throw new Exception("Invalid Source Type");
                    }
            }

            strategy.ChangeSource(sourceInfo, resourceInfo, prefixTitle);
            strategy = null;
            FSLogger.InfoC("ChangeSource - DONE");
        }

        /// <summary>
        /// Returns true only when the vconf value equals this port's bit; a failed vconf read or an
        /// exception from the port lookup is logged and gives false, so the wizard path stays
        /// possible.
        /// </summary>
        private static bool IsAdaptiveEDID(SourceType sourceType)
        {
            bool isAdaptiveEdid = false;
            try
            {
                int portIndex = SourceTypeConverter.GetHdmiPortIndex(sourceType);
                // Subtraction binds tighter than the shift, so this is 1 << (portIndex - 1); for
                // example, portIndex 3 gives 1 << 2 = 4.
                int port = 0x01 << portIndex - 1;

                int vconfAdaptivePort;
                int ret = Vconf.GetInt(HDMI_ADAPTIVE_EDID, out vconfAdaptivePort);
                if (ret == 0)
                {
                    isAdaptiveEdid = (port == vconfAdaptivePort) ? true : false;
                    FSLogger.InfoC("Current|EDID:[%d1|%d2] => Adaptive EDID Port:[%s1]", port, vconfAdaptivePort, s1: isAdaptiveEdid ? "T" : "F");
                }
                else
                {
                    throw new Exception("Cannot get " + HDMI_ADAPTIVE_EDID);
                }
            }
            catch (Exception e)
            {
                FSLogger.InfoC("Exception: %s1", s1: e.Message);
                isAdaptiveEdid = false;
            }
            return isAdaptiveEdid;
        }

        /// <summary>
        /// Decides whether the auto-detect wizard may run, and logs every input it reads.
        /// </summary>
        private static bool IsAutoDetectSupport()
        {
            bool ret = true;
            String cxDetectionMenu;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CX_DETECTION_MENU_STATUS, out cxDetectionMenu);
            // A null menu value keeps ret true; only a value starting with "OFF" disables
            // detection.
            if (cxDetectionMenu?.StartsWith("OFF") ?? false)
            {
                ret = false;
            }
            FSLogger.ErrorC("  HDMI Auto Detection Menu : %s1", s1: ret ? "T" : "F");

            bool isClonCoding = false;
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.SUPPORT_CLONECODING_ONE_REMOTE, out isClonCoding);
            FSLogger.ErrorC("  Quavilor Smart Control : %s1", s1: isClonCoding ? "T" : "F");

            bool irBlasting = true;
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.IR_BLASTING, out irBlasting);
            FSLogger.ErrorC("  IR Blaster : %s1", s1: irBlasting ? "T" : "F");

            bool supportCx = false;
            bool supportIrOneRemote, supportUsedOneRemoteModel;
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.SUPPORT_CX_ONE_REMOTE, out supportIrOneRemote);
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.SUPPORT_USE_ONE_REMOTE_VOICE, out supportUsedOneRemoteModel);
            supportCx = supportIrOneRemote || supportUsedOneRemoteModel;
            FSLogger.ErrorC("  Support Cx Core : [%s1] <= [IrBlasting:%s2|IrOneRemote:%s3]", s1: supportCx ? "T" : "F", s2: supportIrOneRemote ? "T" : "F", s3: supportUsedOneRemoteModel ? "T" : "F");

            bool supportCxAutoDetect = false;
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.SUPPORT_CX_CORE_HOTPLUG_AUTO_DETECTION, out supportCxAutoDetect);
            FSLogger.ErrorC("  Support Hotplug Auto Detect : %s1", s1: supportCxAutoDetect ? "T" : "F");
            int supportAutoDetectWizard = 0;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.HOTPLUG_DETECTION, out supportAutoDetectWizard);
            FSLogger.InfoC("  Auto Detection Wizard Support : %d1", supportAutoDetectWizard);

            bool isProd = false;
            // The mere existence of this file marks production mode; its contents are not read.
            global::System.IO.FileInfo fileInfo = new global::System.IO.FileInfo("/tmp/FACTORY_PRODCUTION");
            isProd = fileInfo.Exists;
            FSLogger.ErrorC("  Production Mode : %s1", s1: isProd ? "T" : "F");

            int tvToMobile = 0;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.HDMI_TO_MOBILE, out tvToMobile);
            FSLogger.ErrorC("  TV to Mobile : %d1", tvToMobile);

            bool answer = false;
            if (ret)
            {
                // All of these must hold: menu not off, hotplug auto-detection supported, wizard
                // config equal to 1, not production, and the HDMI-to-mobile value equal to 0.
                if (supportCxAutoDetect && supportAutoDetectWizard == 1 && !isProd && tvToMobile == 0)
                {
                    answer = true;
                }
            }

            // This step overrides the result above. For example, with clone coding false and
            // neither one-remote flag set, answer becomes false even if the line above set it to
            // true.
            if ((!isClonCoding || !irBlasting) && !supportCx)
            {
                answer = false;
            }

            FSLogger.ErrorC("Result : %s1", s1: answer ? "T" : "F");

            return answer;
        }
    }
}
