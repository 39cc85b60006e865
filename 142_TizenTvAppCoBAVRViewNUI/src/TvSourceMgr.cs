/*
 * Works out which input the TV is on and keeps the outcome in static fields that other classes
 * read, such as TVPlusRecommendList's mode checks. CheckTVSrouce is the entry point: a test
 * setting can force STB, then a focused multi-view sub-view is handled, and otherwise the current
 * source is read from the TV service. For DTV, service navigation tells whether the current
 * channel is TV Plus (TVPlus) or not (RF). For HDMI1-4, an MBR active mode of STB gives STB. Any
 * other case leaves Others, and the values last until the next call.
 */
using System;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.System.Mbr;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class TvSourceMgr
    {
        public enum TvMode { TVPlus, RF, STB, Others }

        /// <summary>
        /// -1 means unknown; CheckTVPlus resets it to -1 before each query and sets it from the
        /// current service.
        /// </summary>
        public static ChannelType channelType = (ChannelType)(-1);
        public static TvMode CurrentTVMode { get; set; } = TvMode.Others;
        /// <summary>
        /// Starts at -1, meaning no source has been read yet.
        /// </summary>
        public static Source CurrentSource { get; set; } = unchecked((Source)(-1));

        /// <summary>
        /// Returns true only for DTV when the current service reports channel type TVPLUS;
        /// exceptions from the TV service are logged and give false.
        /// </summary>
        private static bool CheckTVPlus(Source source)
        {
            if (source != Source.DTV)
            {
                CommLogger.Error("Not Tv mode!!");
                return false;
            }
            try
            {
                using (IServiceNavigation service =
                    TVServiceAPI.Instance().CreateServiceNavigation(Profile.DEFAULT, 0))
                {
                    if (service == null)
                    {
                        CommLogger.Error("Service Navigation Return Error!!");
                        return false;
                    }
                    CriteriaHelper helper = new CriteriaHelper();
                    helper.Fetch(1);


                    // Reset first, so that if the query below throws, channelType holds -1 rather
                    // than the previous channel's type.
                    channelType = unchecked((ChannelType)(-1));
                    using (ServiceData serviceData = new ServiceData())
                    {
                        int result = service.GetCurrentServiceInfo(helper, serviceData);
                        // A result other than 1 is only logged; the channel type is still read
                        // from serviceData below.
                        if (result != 1)
                        {
                            CommLogger.Error($"TV service : {result} is Error!!");
                        }
                        channelType = serviceData.GetChannelType();
                        CommLogger.Error($"Channel Type : {channelType}");
                        if (channelType == ChannelType.TVPLUS)
                        {
                            CommLogger.Error("Current is Tv Plus mode!!");
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CommLogger.Error($"Can't determine current source is TVPlus / RF. {e.Message}");
            }
            return false;
        }

        /// <summary>
        /// Only the sub-view focus with id org.tizen.tv-viewer-sub1 is handled. An unknown source
        /// string keeps the previous CurrentSource. CurrentTVMode is reset to Others as in the
        /// normal check, then set to STB under STB activity. Returning true skips that check.
        /// </summary>
        private static bool CheckMutiViewSource()
        {
            // Outside multi-view, or with a different sub-view focused, returns false so
            // CheckTVSrouce runs its normal detection.
            if (MutiView.IsMutiView)
            {
                if (MutiView.FocusId == "org.tizen.tv-viewer-sub1")
                {
                    string source = SourceCheck.GetSourceType();
                    if (source == "SOURCE_TYPE_HDMI1")
                    {
                        CurrentSource = Source.HDMI1;
                    }
                    else if (source == "SOURCE_TYPE_HDMI2")
                    {
                        CurrentSource = Source.HDMI2;
                    }
                    else if(source == "SOURCE_TYPE_HDMI3")
                    {
                        CurrentSource = Source.HDMI3;
                    }
                    else if (source == "SOURCE_TYPE_HDMI4")
                    {
                        CurrentSource = Source.HDMI4;
                    }
                    CurrentTVMode = TvMode.Others;
                    // The same MBR test as the HDMI branch of CheckTVSrouce; without MBR support
                    // the mode stays Others.
                    if (Tizen.TV.System.Mbr.Mbr.IsSupported())
                    {
                        MbrActivityMode mode = MbrCheck.GetMbrActiveMode();
                        CommLogger.Error($"Current Active mode: {mode}");

                        if (mode == MbrActivityMode.STB)
                        {
                            CurrentTVMode = TvMode.STB;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The order matters: the test override returns first without touching CurrentSource, then
        /// multi-view handling can end the check before the TV service is asked at all.
        /// </summary>
        public static void CheckTVSrouce()
        {
            if (ResourceDef.TestMbr && ResourceDef.TestMbrActive == MbrActivityMode.STB)
            {
                CurrentTVMode = TvMode.STB;
                return;
            }

            if (CheckMutiViewSource())
                return;

            CurrentSource = GetSoruce();
            // Reset before branching so that any source other than DTV or HDMI1-4, and HDMI
            // without an MBR STB mode, ends as Others.
            CurrentTVMode = TvMode.Others;
            if (CurrentSource == Source.DTV)
            {
                // Besides choosing TVPlus or RF, this call also refreshes channelType as a side
                // effect.
                if (CheckTVPlus(CurrentSource))
                {
                    CurrentTVMode = TvMode.TVPlus;
                }
                else
                {
                    CurrentTVMode = TvMode.RF;
                }
            }
            else if (CurrentSource == Source.HDMI1 ||
                CurrentSource == Source.HDMI2 ||
                CurrentSource == Source.HDMI3 ||
                CurrentSource == Source.HDMI4)
            {
                CommLogger.Error($"Current Mbr Mode: {Tizen.TV.System.Mbr.Mbr.IsSupported()}");
                // Only the STB activity mode changes the result; any other MBR mode leaves Others.
                if (Tizen.TV.System.Mbr.Mbr.IsSupported())
                {
                    MbrActivityMode mode = MbrCheck.GetMbrActiveMode();
                    CommLogger.Error($"Current Active mode: {mode}");

                    if (mode == MbrActivityMode.STB)
                    {
                        CurrentTVMode = TvMode.STB;
                    }
                }
            }

            CommLogger.Error($"Current Tv mode is: {CurrentTVMode}, Source is: {CurrentSource}");

        }

        /// <summary>
        /// The source control is disposed after one query, and no exception from the TV service is
        /// caught here, so it reaches the caller of CheckTVSrouce.
        /// </summary>
        private static Source GetSoruce()
        {
            Source current_src = unchecked((Source)(-1));

            using (ISourceControl source = TVServiceAPI.Instance().CreateSourceControl(Profile.DEFAULT, 0))
            {
                int result = source.GetCurrentSourceInfo(ref current_src);
                // A result other than 1 is only logged, and whatever value current_src holds is
                // still returned.
                if (result != 1)
                {
                    CommLogger.Error($"Cannot get current source type from GetCurrentSourceInfo!!! result : {result}");
                }
            }

            CommLogger.Error($"current source: {current_src}");

            return current_src;
        }
    }
}
