/*
 * Switches sources by launching the TV viewer app with a payload that describes the target source.
 * A null resourceInfo throws at once; after that, every exception is logged instead of being
 * raised. For DTV it first checks whether the current channel is TV Plus and, if so, records a
 * default source app id in config. It then sets the MBR activity index under a 5000 ms timeout,
 * and on the Eden profile it may call SetSource directly and may turn off the switch banner. It
 * launches the viewer last.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.System;
using Tizen.TV.System.Mbr;
using Tizen.TV.Broadcast.TVService;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    class SourceChangeViaTVViewer : SourceChangeStrategy
    {
        override public void ChangeSource(SourceInfo sourceInfo, Tuple<string, string> resourceInfo, string prefixtitle)
        {
            FSLogger.InfoC("ChangeSource - SourceChangeViaTVViewer");
            if (resourceInfo == null)
            {
                throw new Exception("resourceInfo is null!!!");
            }

            if (sourceInfo.SourceType == SourceType.DTV)
            {
                try
                {
                    // If the current service data cannot be read, the exception is logged and the
                    // switch continues; it is not aborted.
                    using (Tizen.TV.Broadcast.TVService.Types.ServiceData data = Singleton<TVServiceManager>.GetInstance().GetCurrentServiceData(Tizen.TV.Broadcast.TVService.Types.Profile.EDEN_FVP))
                    {
                        // Null service data maps to ChannelType.None, so the config is left
                        // unchanged.
                        Tizen.TV.Broadcast.TVService.Types.ChannelType channelType = data?.GetChannelType() ?? Tizen.TV.Broadcast.TVService.Types.ChannelType.None;
                        FSLogger.InfoC("Channel Type : %s1", s1: FSLogger.GetEnumName(channelType));

                        if (channelType == Tizen.TV.Broadcast.TVService.Types.ChannelType.TVPlus)
                        {
                            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.DEFAULT_SRC_APP_ID, "eden_source_button");
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Can't determine current source is TVPlus / RF. %s1", s1: e.Message);
                }
            }

            try
            {
                // The name falls back in order: prefixtitle, then EditName, then DetectedName,
                // then resourceInfo.Item1; the icon uses IconPath and then Item2, and resourceInfo
                // is known to be non-null here.
                var payload = new Dictionary<string, string>
                {
                    { "change_source",      Convert.ToInt32(sourceInfo.SourceType).ToString() },
                    { "sourceType",         Convert.ToInt32(sourceInfo.SourceType).ToString() },
                    { "sourceName",         prefixtitle ?? sourceInfo.EditName ?? sourceInfo.DetectedName ?? resourceInfo?.Item1 },
                    { "sourceIcon",         sourceInfo.IconPath ?? resourceInfo.Item2 },
                    { "mbrIndex",           Convert.ToInt32(sourceInfo.MbrActivityIndex).ToString() },
                    { "__K_RELOCATE_BELOW", DB.PACKAGE_NAME }
                };
                var isNotTimeout = FSTimeoutCall.Run<object>(delegate (Object o)
                {
                    Mbr.SetActivityIndex((MbrActivityIndex)sourceInfo.MbrActivityIndex);
                }, null, 5000);

                // A timeout is only logged; the launch still goes ahead with the payload's
                // mbrIndex.
                if (!isNotTimeout)
                {
                    FSLogger.ErrorC("Timeout - Mbr.SetActivityIndex");
                }

                if (FSSystemProperty.IsEdenProfile)
                {
                    // SetSource is called directly outside sidebar mode; in sidebar mode it is
                    // called only on the "OSCARS" chipset, and only when the full-screen app is
                    // not the TV viewer.
                    bool callSetSource = false;

                    // setSource when eden mode without sidebar mode
                    if (!CompSourceCommon.IsSidebarMode) {
                        callSetSource = true;
                    } else {
                        // when eden mode with sidebar mode, setSource only on OSCARS
                        if (FSSystemProperty.Chipset == "OSCARS")
                        {
                            String fullscreenId;
                            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.FULLSCREEN_ID, out fullscreenId);

                            FSLogger.InfoC("fullscreenId[%s1]", s1: fullscreenId);
                            // Call setSource when the eden app on full screen is not source app
                            if (!fullscreenId.Equals("org.tizen.tv-viewer"))
                            {
                                callSetSource = true;
                            }
                        }
                    }

                    if (callSetSource)
                    {
                        using (new CheckTime(string.Format("SetSource {0}", sourceInfo.SourceType)))
                        {
                            using (var sourceControl = TVServiceAPI.Instance().CreateSourceControl(Tizen.TV.Broadcast.TVService.Types.Profile.EDEN_FVP, 0))
                            {
                                String currentAppId;
                                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CURRENT_APP_ID, out currentAppId);
                                // The cast carries the SourceType's numeric value into the
                                // TVService Source enum, and the current app id from config is
                                // passed along with it.
                                int ret = sourceControl.SetSource((Tizen.TV.Broadcast.TVService.Types.Source)sourceInfo.SourceType, currentAppId);
                                FSLogger.InfoC("SetSource[%s1], ret[%d1], appId[%s2]", ret, s1: FSLogger.GetEnumName(sourceInfo.SourceType), s2: currentAppId);
                            }
                        }
                    }

                    // For TV Plus and STB categories the viewer is told to disable its
                    // source-switch banner; this key is added only on the Eden profile.
                    if (sourceInfo.SourceCategory == SourceCategory.TVPLUS || sourceInfo.SourceCategory == SourceCategory.STB)
                    {
                        payload.Add("sourceswitch_banner", "disable");
                    }
                }
                // The payload is built before the Eden branch so that the banner flag can be added
                // to it before launch.
                CompSourceCommon.LaunchApp("org.tizen.tv-viewer", payload, false);

            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }
    }
}
