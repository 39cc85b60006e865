/*
 * Maps a SourceType to a class ID string by appending a lowercase family name to a fixed prefix,
 * after calling the privilege checker. Numbered inputs of one family share a single ID, so HDMI1
 * through HDMI8 all give the hdmi form. Types the switch does not list, including Undefined, raise
 * an exception instead of returning a default.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;

using Tizen.TV.Service.CoBA.BPI;
namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public static class SourceIDConverter
    {
        public static string SourceClassID(SourceType sourceType)
        {
            // Called on every request before the type is examined.
            FSPrivilegeUtil.PrivilegeChecker();
            string sourceClassID = "s/source.layer.";

            // Example: HDMI3 falls into the hdmi group and returns s/source.layer.hdmi, and AV2
            // returns s/source.layer.av.
            switch (sourceType)
            {
                case SourceType.TV:
                    sourceClassID += "tv";
                    break;
                case SourceType.AV1:
                case SourceType.AV2:
                case SourceType.AV3:
                    sourceClassID += "av";
                    break;
                case SourceType.COMP1:
                case SourceType.COMP2:
                case SourceType.COMP3:
                    sourceClassID += "comp";
                    break;
                case SourceType.HDMI1:
                case SourceType.HDMI2:
                case SourceType.HDMI3:
                case SourceType.HDMI4:
                case SourceType.HDMI5:
                case SourceType.HDMI6:
                case SourceType.HDMI7:
                case SourceType.HDMI8:
                    sourceClassID += "hdmi";
                    break;
                case SourceType.USB:
                    sourceClassID += "usb";
                    break;
                case SourceType.PTP:
                    sourceClassID += "ptp";
                    break;
                case SourceType.DLNA:
                    sourceClassID += "dlna";
                    break;
                case SourceType.RVU:
                    sourceClassID += "rvu";
                    break;
                case SourceType.WIDI:
                    sourceClassID += "widi";
                    break;
                case SourceType.USBCAM:
                    sourceClassID += "usbcam";
                    break;
                case SourceType.DISPLAYPORT:
                    sourceClassID += "displayport";
                    break;
                case SourceType.USB_C:
                    sourceClassID += "usb_c";
                    break;
                case SourceType.SDI1:
                case SourceType.SDI2:
                case SourceType.SDI3:
                case SourceType.SDI4:
                    sourceClassID += "sdi";
                    break;
                case SourceType.DVI1:
                case SourceType.DVI2:
                case SourceType.DVI3:
                    sourceClassID += "dvi";
                    break;
                case SourceType.OPS:
                    sourceClassID += "ops";
                    break;
                default:
                    // Any unlisted value ends here with a general Exception, so adding a new
                    // SourceType needs a new case here or a catch in callers.
                    throw new Exception("Invalid Source Type");
            }
            return sourceClassID;
        }
    }
}
