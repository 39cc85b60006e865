/*
 * Maps input source enum values to resource paths for their device icons, with HDMI ports resolved
 * by configuration. GetSourceIconPath picks an icon name per source and hands it to ResourceHelper
 * with the "PRINCIPLE" argument. For HDMI sources it first asks SourceTypeConverter whether the
 * port is replaced with micro HDMI, and otherwise consults IsOneHdmiPort. IsOneHdmiPort reads
 * NUMBER_OF_HDMI from FSConfigAdapter once and keeps the answer in a static nullable field, so
 * later icon lookups reuse it.
 */
using System;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Core = Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// This Class defines Source information to the Application TV Coordinator.
    /// </summary>
    public static class SourceResource
    {  
        /// <summary>
        /// Null means the HDMI count has not been read yet; true or false is the cached result of
        /// comparing that count with 1.
        /// </summary>
        private static bool? isOneHdmiPort = null;

        /// <summary>
        /// Get source icon path.
        /// </summary>
        public static string GetSourceIconPath(Source sourceType)
        {
            // The switch overwrites this initial value on every path, including default.
            string buf = "i_icon_device_m_hdmi"; //default source(hdmi) icon

            switch (sourceType)
            {
                // All three AV inputs share one icon, so the port number is not shown.
                case Source.AV1:
                case Source.AV2:
                case Source.AV3:
                    buf = "i_icon_device_m_av";
                    break;

                // Component inputs likewise share one unnumbered icon.
                case Source.Component1:
                case Source.Component2:
                case Source.Component3:
                    buf = "i_icon_device_m_component";
                    break;

                // DVI1 to DVI3 share one icon, separate from the DVI_DTV case below.
                case Source.DVI1:
                case Source.DVI2:
                case Source.DVI3:
                    buf = "i_icon_device_m_dvi";
                    break;

                // The HDMI checks run in a fixed order: micro HDMI replacement wins, then a
                // single-port board gets the unnumbered icon, otherwise the numbered one. For
                // example, with NUMBER_OF_HDMI equal to 1 and no micro replacement, HDMI1 maps to
                // i_icon_device_m_hdmi rather than i_icon_device_m_hdmi1.
                case Source.HDMI1:
                    {
                        // Source.HDMI1 is paired by hand with SourceType.HDMI1 because the
                        // converter takes the SourceType enum, not Source.
                        if (SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI1))
                        {
                            buf = "i_icon_device_m_microhdmi";
                        }
                        else if (IsOneHdmiPort)
                        {
                            buf = "i_icon_device_m_hdmi";
                        }
                        else
                        {
                            buf = "i_icon_device_m_hdmi1";
                        }
                    }
                    break;

                // This is the same three-way choice as HDMI1, differing only in the SourceType
                // passed and the numbered icon name. Each HDMI case must be kept in step when one
                // changes.
                case Source.HDMI2:
                    {
                        if (SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI2))
                        {
                            buf = "i_icon_device_m_microhdmi";
                        }
                        else if (IsOneHdmiPort)
                        {
                            buf = "i_icon_device_m_hdmi";
                        }
                        else
                        {
                            buf = "i_icon_device_m_hdmi2";
                        }
                    }
                    break;

                case Source.HDMI3:
                    {
                        if (SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI3))
                        {
                            buf = "i_icon_device_m_microhdmi";
                        }
                        else if (IsOneHdmiPort)
                        {
                            buf = "i_icon_device_m_hdmi";
                        }
                        else
                        {
                            buf = "i_icon_device_m_hdmi3";
                        }
                    }
                    break;

                case Source.HDMI4:
                    {
                        if (SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI4))
                        {
                            buf = "i_icon_device_m_microhdmi";
                        }
                        else if (IsOneHdmiPort)
                        {
                            buf = "i_icon_device_m_hdmi";
                        }
                        else
                        {
                            buf = "i_icon_device_m_hdmi4";
                        }
                    }
                    break;
                // HDMI5 to HDMI8 repeat the pattern, so the same micro HDMI and single-port rules
                // apply to them.
                case Source.HDMI5:
                    {
                        if (SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI5))
                        {
                            buf = "i_icon_device_m_microhdmi";
                        }
                        else if (IsOneHdmiPort)
                        {
                            buf = "i_icon_device_m_hdmi";
                        }
                        else
                        {
                            buf = "i_icon_device_m_hdmi5";
                        }
                    }
                    break;
                case Source.HDMI6:
                    {
                        if (SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI6))
                        {
                            buf = "i_icon_device_m_microhdmi";
                        }
                        else if (IsOneHdmiPort)
                        {
                            buf = "i_icon_device_m_hdmi";
                        }
                        else
                        {
                            buf = "i_icon_device_m_hdmi6";
                        }
                    }
                    break;
                case Source.HDMI7:
                    {
                        if (SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI7))
                        {
                            buf = "i_icon_device_m_microhdmi";
                        }
                        else if (IsOneHdmiPort)
                        {
                            buf = "i_icon_device_m_hdmi";
                        }
                        else
                        {
                            buf = "i_icon_device_m_hdmi7";
                        }
                    }
                    break;
                case Source.HDMI8:
                    {
                        if (SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI8))
                        {
                            buf = "i_icon_device_m_microhdmi";
                        }
                        else if (IsOneHdmiPort)
                        {
                            buf = "i_icon_device_m_hdmi";
                        }
                        else
                        {
                            buf = "i_icon_device_m_hdmi8";
                        }
                    }
                    break;

                // DVI_DTV gets its own icon name rather than the shared DVI icon.
                case Source.DVI_DTV:
                    buf = "i_icon_device_m_dpport";
                    break;

                case Source.HDBaseT:
                    buf = "i_icon_device_m_hdbt";
                    break;

                case Source.TypeC:
                    buf = "i_icon_device_m_usbc";
                    break;

                // Any Source value not listed above gets the generic HDMI icon, the same name a
                // single-port board uses.
                default:
                    buf = "i_icon_device_m_hdmi";
                    break;
            }

            // Only the bare icon name is chosen above; ResourceHelper turns it into the returned
            // path.
            return ResourceHelper.GetResourcePath(buf, "PRINCIPLE");
        }

        /// <summary>
        /// True only when the configured HDMI count is exactly 1, and read lazily on first access.
        /// </summary>
        public static bool IsOneHdmiPort
        {
            get
            {
                // The config is read only while nothing is cached, so a later change to the
                // setting is not seen by this process.
                if (isOneHdmiPort == null)
                {
                    try
                    {
                        int value = 0;
                        
						FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.NUMBER_OF_HDMI, out value);
                        FSLogger.DebugC("[NumberOfHdmi|%d1]", value);

                        // Any count other than 1 caches false. For example, a count of 2 caches
                        // false, and numbered HDMI icons are then used.
                        isOneHdmiPort = value == 1;
                    }
                    catch (Exception e)
                    {
                        // On exception, false is returned without being cached, so the next access
                        // retries the config read.
                        FSLogger.ErrorC("Exception:[NumberOfHdmi] - %s1", e.Message);
                        return false;
                    }
                }

                // The cast succeeds because the field was assigned above or on an earlier call.
                return (bool)isOneHdmiPort;
            }
        }
    }
}
