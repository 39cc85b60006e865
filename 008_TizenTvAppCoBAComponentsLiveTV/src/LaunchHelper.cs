using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// What a Live TV tile does when chosen: the TV viewer is launched to switch to the tile's source
    /// (and tune the tile's channel), or the tile's HTTP action is sent.
    /// </summary>
    public static class LaunchHelper
    {
        private const string TV_VIEWER = "org.tizen.tv-viewer";

        /// <summary>
        /// Switches to the source of a launcher tile (RF, TV key, HDMI/MBR, AV, ...): the TV mode is
        /// changed first where the source needs one, and a TV key tunes its latest channel.
        /// </summary>
        public static void ChangeSource(ParamSource source, int hdmiPort, int mbrIndex, string tvKeyID)
        {
            LiveTVUtil.CheckAndChangeTvModeForLiveTV(source, tvKeyID);
            string serviceID = (source == ParamSource.TVKey) ? LiveTVUtil.GetLatestServiceID(source, tvKeyID) : null;
            ChangeSource(LiveTVUtil.GetSourceType(source, hdmiPort), mbrIndex, source == ParamSource.TVPlus, serviceID);
        }

        /// <summary>
        /// Launches the TV viewer with the source to change to and, for a TV channel, the service to tune.
        /// </summary>
        public static void ChangeSource(SourceType sourceType, int mbrIndex, bool isTVPlus, string serviceID)
        {
            FSLogger.InfoC("Changing Source >>>>> %s1/%d1 (isTVPlus:%s2, serviceID:%s3)", mbrIndex, s1: FSLogger.GetEnumName(sourceType), s2: isTVPlus ? "T" : "F", s3: serviceID);
            // DTV names the tuner as a kind, with no number of the platform's: the viewer is sent the tuner's source, TV.
            SourceType source = sourceType == SourceType.DTV ? SourceType.TV : sourceType;
            var options = new Dictionary<string, string>
            {
                { "change_source", ((int)source).ToString() },
                { "mbrIndex", mbrIndex.ToString() },
            };
            if (source == SourceType.TV && !string.IsNullOrEmpty(serviceID))
            {
                options.Add("change_source_with_svcid", serviceID);
            }
            options.Add("__K_EX_FORCE_BOOST", "enable");
            options.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
            AppLauncher.LaunchApp(TV_VIEWER, options, false);
        }

        /// <summary>
        /// Sends a tile's HTTP action (a GET of its URL) without waiting for the answer.
        /// </summary>
        public static void DoHttpRequestAsync(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    string answer = await new FSHttpRequest().GetHttpWebRequestData(url);
                    FSLogger.InfoC("HTTP action %s1 : %s2", s1: url, s2: answer);
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("HTTP action %s1 failed: %s2", s1: url, s2: e.Message);
                }
            });
        }
    }
}
