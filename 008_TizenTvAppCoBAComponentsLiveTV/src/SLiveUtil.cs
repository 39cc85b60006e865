/*
 * Static helpers that drive the TVPlus and Hybridcast live APIs obtained from
 * HybridcastAPIFactory, and start the HbbTV application through an AppControl request. Each TVPlus
 * helper fetches the ITVPlus interface, makes one call and logs its boolean result.
 * TuneToLastTVPlus also chains into LaunchHbbTV after opening the home screen. The MSO queries
 * share GetMSOConfig, which reads the HBBTV live content configuration and dumps it to the debug
 * log before HasMSO or GetMSOSource inspects it. No state is kept between calls, and exceptions
 * from the platform calls are logged rather than passed on.
 */
using Newtonsoft.Json;

using System;


using Tizen.TV.Service.CoBA.Core.Manager;


using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Pvr;
using Tizen.TV.Broadcast.TVService;

using Tizen.TV.Service.CoBA.Common;
using static Tizen.TV.Broadcast.Hybridcast.HybridcastAPIFactory;
using Tizen.TV.Broadcast.Hybridcast.Types;
using Tizen.TV.Broadcast.Hybridcast.Live;
using Tizen.TV.Broadcast.Hybridcast.TVPlus;
using Tizen.Applications;

using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// This class defines methods related with launching TVPlus and HbbTV
    /// How to use: call methods of SLiveUtil;
    /// </summary>
    public static class SLiveUtil
    {
        /// <summary>
        /// Set My TVPlus.
        /// </summary>
        public static void InvokeMyTVPlus()
        {
            try
            {

                FSLogger.ErrorC();

                // When the factory returns null, the method logs and returns without calling
                // SetMyTvplus.
                ITVPlus tvplusAPI = GetTVPlusAPI();
                if (tvplusAPI == null)
                {
                    FSLogger.ErrorC("Can't get TVPlus API.");
                    return;
                }
                // The argument is always true, and the result is only logged, not returned, so
                // callers cannot tell whether the setting took effect.
                bool result = tvplusAPI.SetMyTvplus(true);

                FSLogger.ErrorC("SetMyTvplus return: %s1", result ? "T" : "F");

            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Set the TVPlus deep link.
        /// </summary>
        public static void InvokeSetDeeplink(string deeplink)
        {
            try
            {


                FSLogger.ErrorC("InvokeSetDeeplink '%s1'", deeplink);

                ITVPlus tvplusAPI = GetTVPlusAPI();
                if (tvplusAPI == null)
                {
                    FSLogger.ErrorC("Can't get TVPlus API.");
                    return;
                }

                // The deeplink string is passed through unchanged, and success or failure shows up
                // only in the log.
                bool result = tvplusAPI.SetDeepLink(deeplink);

                FSLogger.ErrorC("SetDeepLink return: %s1", result ? "T" : "F");
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Launch the TVPlus home screen and HbbTV.
        /// </summary>
        public static void TuneToLastTVPlus()
        {
            try
            {
                FSLogger.ErrorC();

                ITVPlus tvplusAPI = GetTVPlusAPI();
                if (tvplusAPI == null)
                {
                    FSLogger.ErrorC("Can't get TVPlus API.");
                    return;
                }
                // HbbTV is launched next even when LaunchTVPlusHomeScreen returns false, because
                // that result is only logged.
                bool result = tvplusAPI.LaunchTVPlusHomeScreen();
                FSLogger.ErrorC("LaunchTVPlusHomeScreen return: %s1", result ? "T" : "F");

                LaunchHbbTV();
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Sends a launch request for the app id org.tizen.hbbtv with the TVPLUS_APP_DIRECT_LAUNCH
        /// extra set to enable.
        /// </summary>
        static private void LaunchHbbTV()
        {
            try
            {
                AppControl app = new AppControl();
                app.ApplicationId = "org.tizen.hbbtv";
                app.ExtraData.Add("TVPLUS_APP_DIRECT_LAUNCH", "enable");
                // A null reply callback and an un-awaited task make this fire-and-forget, so only
                // exceptions raised before the request is handed off reach the catch below.
                AppControl.SendLaunchRequestAsync(app, null);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Exception: %s1", e.Message);
            }
        }

        /// <summary>
        /// Returns true only when an MSO config was read and its AdditionalInfoWithJsonFormat is
        /// non-null.
        /// </summary>
        public static bool HasMSO()
        {
            LiveMSOConfigAttribute msoAttr = GetMSOConfig();
            if (msoAttr != null)
            {
                if (msoAttr.AdditionalInfoWithJsonFormat != null)
                {
                    FSLogger.DebugC("MSO is SET in this target.");
                    return true;
                }
            }

            FSLogger.DebugC("MSO is NOT SET in this target.");
            return false;
        }

        /// <summary>
        /// Unlike HasMSO, any non-null config counts as set here, whether or not its JSON info is
        /// present; the raw SourceType value is cast to the SourceType enum.
        /// </summary>
        public static SourceType GetMSOSource()
        {
            LiveMSOConfigAttribute msoAttr = GetMSOConfig();
            if (msoAttr != null)
            {
                FSLogger.DebugC("MSO IS SET to %s1.", FSLogger.GetEnumName(msoAttr.SourceType));
                return (SourceType)msoAttr.SourceType;
            }

            FSLogger.DebugC("MSO is NOT SET in this target.");
            // -1 is the result for a missing config, so callers compare against (SourceType)(-1)
            // to detect it.
            return (SourceType)(-1);
        }

        /// <summary>
        /// Looks up the HbbTV live program for the given program source ID at the current time
        /// stamp from LiveTVUtil.
        /// </summary>
        public static bool GetLiveProgramByProgramSourceID(string programSourceID, out LiveProgramAttribute program)
        {
            // The out parameter must be assigned before any return, so it starts null and stays
            // null when the API is missing or throws.
            program = null;
            try
            {
                Tizen.TV.Broadcast.Hybridcast.Live.ILive liveAPI = Tizen.TV.Broadcast.Hybridcast.HybridcastAPIFactory.GetLiveAPI();

                if (liveAPI == null)
                {
                    FSLogger.ErrorC("Can't get ILive API");
                    return false;
                }

                long timeStamp = LiveTVUtil.GetCurrentTimeStamp();

                // True is returned only when the API reports success; a false result and a caught
                // exception both fall through to the failure log below.
                if (liveAPI.GetLiveProgramByProgramSourceID(Tizen.TV.Broadcast.Hybridcast.Types.LiveContentActivity.HBBTV, programSourceID, (ulong)timeStamp, out program))
                {
                    FSLogger.ErrorC("GetLiveProgramByProgramSourceID %s1", programSourceID);
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            FSLogger.ErrorC("Failed GetLiveProgramByProgramSourceID %s1", programSourceID);
            return false;
        }

        /// <summary>
        /// Returns null when the live API is missing or the call throws.
        /// </summary>
        static private LiveMSOConfigAttribute GetMSOConfig()
        {
            LiveMSOConfigAttribute msoAttr = null;
            try
            {
                ILive liveAPI = GetLiveAPI();
                if (liveAPI != null)
                {
                    liveAPI.GetLiveContentConfig(LiveContentActivity.HBBTV,
                        out msoAttr);

                    // If msoAttr came back null, the member access in the dump throws, the catch
                    // below logs it, and null is still returned.
                    DumpMSOInfo(msoAttr);
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return msoAttr;
        }

        /// <summary>
        /// Logs each MSO field at debug level between BEGIN and END markers.
        /// </summary>
        static private void DumpMSOInfo(LiveMSOConfigAttribute msoAttr)
        {
            FSLogger.DebugC("------------------ MSO Info --------------------- BEGIN");
            FSLogger.DebugC("[AntennaMode] %s1", FSLogger.GetEnumName(msoAttr.AntennaMode));
            FSLogger.DebugC("[DeviceType] %s1", msoAttr.DeviceType);
            FSLogger.DebugC("[SourceType] %s1", FSLogger.GetEnumName(msoAttr.SourceType));
            FSLogger.DebugC("[ServiceMode] %s1", FSLogger.GetEnumName(msoAttr.ServiceMode));
            FSLogger.DebugC("[Headend] %s1", msoAttr.Headend);
            FSLogger.DebugC("[ZipCode] %s1", msoAttr.ZipCode);
            FSLogger.DebugC("[AdditionalInfoWithJsonFormat] BEGIN");
            if (msoAttr.AdditionalInfoWithJsonFormat != null)
            {
                // Turns literal backslash-n sequences in the JSON text into real line breaks so
                // the content logs as multiple lines.
                String str = msoAttr.AdditionalInfoWithJsonFormat.Replace("\\n", "\n");
                FSLogger.DebugC(str);
            }
            FSLogger.DebugC("[AdditionalInfoWithJsonFormat] END");
            FSLogger.DebugC("------------------ MSO Info --------------------- END");
        }
    }
}
