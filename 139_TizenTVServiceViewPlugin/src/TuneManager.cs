/*
 * Switches the TV's video source for a home-screen entry and then optionally tunes a channel or
 * fires an HTTP GET. PlayContent only sets a preview source and, depending on the action type,
 * forwards a decoded channel number or starts a background request. SelectContent aborts unless
 * the home screen still owns full screen while the auto-tune time is at its default, then resets
 * that time. It may switch TV mode for a live-TV entry, changes source by launching the viewer
 * app, and only then sends a channel key or HTTP request. It skips that last step when content is
 * already playing or the call is an auto-tune.
 */
using System;
using System.Globalization;
using System.Net.Http;
using Tizen.Applications;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVWindowControl;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System;
using Tizen.TV.System.Mbr;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// Manages tuning operations for home video content across different sources.
    /// </summary>
    class TuneManager : Singleton<TuneManager>
    {
        /// <summary>
        /// Timeout given to each HttpClient built in DoHttpRequestAsync; a request still unanswered
        /// after 10000 ms is cancelled, and the exception is logged there.
        /// </summary>
        private readonly int HTTP_REQUEST_TIMEOUT_MS = 10000; // 10 seconds

        /// <summary>
        /// Play the selected home video content with given action.
        /// </summary>
        /// <param name="actionType">Action type</param>
        /// <param name="sourceType">Source type</param>
        /// <param name="actionData">Action data</param>
        public void PlayContent(ActionType actionType, Source sourceType, string actionData)
        {
            try
            {
                FSLogger.CheckTimeC("[Before] ActionType: %s1, SourceType: %s2, ActionData: %s3",
                    actionType.GetEnumName(), sourceType.GetEnumName(), actionData);

                // TunnerRequest ignores sourceType and always previews Antenna with actionData as
                // a numeric action ID; the other listed types preview the given source with no ID.
                // There is no default case, so any other action type sets no preview source at
                // all.
                switch (actionType)
                {
                    case ActionType.TunnerRequest:
                        // SetPreviewSource parses actionData as a ulong, so a non-numeric string
                        // throws, lands in the catch below and skips the "[After]" log.
                        SetPreviewSource(Source.Antenna, actionData);
                        break;

                    case ActionType.MbrRequest:
                        // The preview is set before the channel number is sent, and the number
                        // goes out with the source type cast to int through the call that does not
                        // change source again.
                        SetPreviewSource(sourceType);

                        if (!string.IsNullOrEmpty(actionData))
                        {
                            // Example: "7-2" gives major 7, minor 2; "12" gives 12 and 0.
                            DecodeChToMajorMinor(actionData, out int major, out int minor);
                            FSLogger.InfoC("SendChannelNumberWithSourceTypeNoChangeSource %s1, %d1-%d2",
                                sourceType.GetEnumName(), major, minor);
                            Tizen.TV.System.Mbr.Mbr.SendChannelNumberWithSourceTypeNoChangeSource(major, minor, (int)sourceType);
                        }
                        break;

                    case ActionType.HttpRequest:
                        SetPreviewSource(sourceType);

                        if (!string.IsNullOrEmpty(actionData))
                        {
                            // Started without awaiting: PlayContent returns before the response
                            // arrives, and HTTP errors never reach this try block.
                            DoHttpRequestAsync(actionData);
                        }
                        break;

                    case ActionType.Unknown:
                        SetPreviewSource(sourceType);
                        break;
                }

                FSLogger.CheckTimeC("[After] ActionType: %s1, SourceType: %s2, ActionData: %s3",
                     actionType.GetEnumName(), sourceType.GetEnumName(), actionData);
            }
            catch (Exception e)
            {
                // Failures are only logged; PlayContent returns nothing, so callers cannot tell
                // whether the preview was set.
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Select and play the specified home video content.
        /// </summary>
        /// <param name="data">Home video source data</param>
        /// <param name="isPlayed">Whether content is already playing</param>
        /// <param name="autoTune">Whether this is auto-tune operation</param>
        public bool SelectContent(HomeVideoSourceData data, bool isPlayed, bool autoTune = false)
        {
            FSLogger.InfoC("ActionType: %s1, Source: %s2/%s3, isTVPlus: %s4",
                data.action_type.GetEnumName(), data.source.GetEnumName(), data.mbrIndex.GetEnumName(), (data.isTVPlus ? "T" : "F"));

            FSLogger.InfoC("ActionData: %s1, autoTune: %s2, isPlayed: %s3",
                data.action_play_url, (autoTune ? "T" : "F"), (isPlayed ? "T" : "F"));

            // Double-check to fail-safe when home content is not top of the layout
            if (Singleton<AutoTuneTimeManager>.GetInstance().IsDefaultAutoTuneTime() && !HomeVideoUtil.IsCurrentFullScreen())
            {
                FSLogger.ErrorC("SKip to select [%s1|%s2]. current full screen app is not Home",
                    data.source.GetEnumName(), data.action_play_url);
                return false;
            }
            // After this reset, IsDefaultAutoTuneTime is true for later calls, so they go through
            // the full-screen check above until the time is moved off its default.
            Singleton<AutoTuneTimeManager>.GetInstance().SetToDefaultTime();

            // NOTE, TVPlus control - handle special logic for Live TV (TVPlus service)
            if (data.isTVPlus && data.HasValidActionPlayUrl() == true)
            {
                TVServiceManager tvServiceMgr = Singleton<TVServiceManager>.GetInstance();

                // Check if TVPlus service exists and tvmode change is required
                ServiceData svcCollection = tvServiceMgr.GetServiceData(data.action_play_url);
                // A null lookup means the URL's service is absent in the current TV mode, so the
                // mode required for live TV is requested first. That call's result is ignored and
                // the source change goes ahead either way.
                if (svcCollection == null)
                {
                    FSLogger.InfoC("%s1 is not exist in current tvmode. Need to change tvMode", data.action_play_url);
                    CheckAndChangeTvModeForLiveTV(true);
                }
            }

            // NOTE, Change Video Source
            if (!ChangeSource(data, isPlayed, autoTune))
            {
                // ChangeSource receives autoTune as its retry flag, so auto-tune launches block
                // and retry while manual selections fire once. It fails only for an undefined
                // source outside the first cold-boot entry.
                FSLogger.ErrorC("Failed to change source [%s1|%s2]", data.source.GetEnumName(), data.action_play_url);
                return false;
            }

            // NOTE, Case - dirty-underlay(isPlayed = true)
            if (isPlayed)
            {
                FSLogger.ErrorC("Do NOT Send Channel KEY1. ActionType: %s1, Source: %s2/%s3, isTVPlus: %s4",
                   data.action_type.GetEnumName(), data.source.GetEnumName(), data.mbrIndex.GetEnumName(), (data.isTVPlus ? "T" : "F"));

                FSLogger.ErrorC("Do NOT Send Channel KEY2. ActionData: %s1, autoTune: %s2, isPlayed: %s3",
                    data.action_play_url, (autoTune ? "T" : "F"), (isPlayed ? "T" : "F"));
                // Content already on screen keeps its channel: the source is changed but no
                // channel key or HTTP request is sent, and the call still counts as success.
                return true;
            }

            // Auto-tune also suppresses tuning. Only MbrRequest and HttpRequest act here;
            // TunnerRequest and Unknown send nothing after the source change.
            if (data.HasValidActionPlayUrl() == true && autoTune == false)
            {
                switch (data.action_type)
                {
                    // Tune Action - MBR Request
                    case ActionType.MbrRequest:
                        DecodeChToMajorMinor(data.action_play_url, out int major, out int minor);
                        // A negative minor is clamped to 0. Example: "7--1" splits at the first
                        // hyphen, parses "-1" as -1, and sends 7-0.
                        minor = (minor < 0) ? 0 : minor;
                        // Source is converted to SourceType by its numeric value.
                        Singleton<MbrManager>.GetInstance().SendSTBChannelKey((SourceType)data.source, major, minor);
                        break;

                    // Tune Action - HTTP Request
                    case ActionType.HttpRequest:
                        DoHttpRequestAsync(data.action_play_url);
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Set the preview source.
        /// </summary>
        /// <param name="source">Source type</param>
        /// <param name="actionID">Action ID (optional)</param>
        /// <returns>True if successful</returns>
        private bool SetPreviewSource(Source source, string actionID = "")
        {
            // Negative values, including the -1 used for an undefined source, are rejected before
            // any TV service object is created.
            if ((int)source <= -1)
            {
                FSLogger.ErrorC("Invalid source type. Do not SetPreviewSource! [%s1]", source.GetEnumName());
                return false;
            }

            using (new CheckTime(string.Format("SetPreviewSource {0},{1}", source, actionID)))
            {
                int nResult = -1;
                // The source control for the video profile at index 0 is disposed as soon as the
                // call returns.
                using (ISourceControl icp = TVServiceAPI.Instance().CreateSourceControl(Profile.Video, 0))
                {
                    if (!string.IsNullOrEmpty(actionID))
                    {
                        // A non-numeric actionID throws from ulong.Parse and propagates to the
                        // caller instead of returning false.
                        nResult = icp.SetPreviewSource(source, ulong.Parse(actionID, NumberStyles.Any, CultureInfo.InvariantCulture), "com.quavilor.tv.csfs");
                    }
                    else
                    {
                        nResult = icp.SetPreviewSource(source, "com.quavilor.tv.csfs");
                    }
                    FSLogger.InfoC("SetPreviewSource[%s1|%s2], ret[%d1]", source.GetEnumName(), actionID, nResult);
                }
                // Only a service return code of 1 counts as success; every other code yields
                // false.
                return (nResult == 1);
            }
        }

        /// <summary>
        /// Decode channel number to major and minor components.
        /// </summary>
        /// <param name="chNumber">Channel number string</param>
        /// <param name="major">Major channel number</param>
        /// <param name="minor">Minor channel number</param>
        private void DecodeChToMajorMinor(string chNumber, out int major, out int minor)
        {
            try
            {
                // A hyphen takes precedence over a dot. Example: "11.3" gives 11 and 3, and "5-1"
                // gives 5 and 1.
                int nHyphenPoint = chNumber.IndexOf("-", StringComparison.InvariantCulture);
                int nSplitPoint = chNumber.IndexOf(".", StringComparison.InvariantCulture);

                // The "> 0" test ignores a separator at index 0, so "-5" falls to the last branch
                // and parses whole with its sign: major -5, minor 0.
                if (nHyphenPoint > 0)
                {
                    major = int.Parse(chNumber.Substring(0, nHyphenPoint), NumberStyles.Any, CultureInfo.InvariantCulture);
                    minor = int.Parse(chNumber.Substring(nHyphenPoint + 1), NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                else if (nSplitPoint > 0)
                {
                    major = int.Parse(chNumber.Substring(0, nSplitPoint), NumberStyles.Any, CultureInfo.InvariantCulture);
                    minor = int.Parse(chNumber.Substring(nSplitPoint + 1), NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                else
                {
                    major = int.Parse(chNumber, NumberStyles.Any, CultureInfo.InvariantCulture);
                    minor = 0;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                // Any parse failure, or a null chNumber failing in IndexOf, resolves to 0/0, so
                // callers always get assigned outputs.
                major = 0;
                minor = 0;
            }
            FSLogger.DebugC("chNumber[%s1] --> major[%d1], minor[%d2]", chNumber, major, minor);
        }

        /// <summary>
        /// Perform HTTP GET request asynchronously.
        /// </summary>
        /// <param name="url">Request URL</param>
        private async void DoHttpRequestAsync(string url)
        {
            FSLogger.ErrorC("[HTTP RequestAsync] %s1", url);
            try
            {
                // A fresh client per request carries the timeout; client and request are disposed
                // once the response is received.
                using (HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromMilliseconds(HTTP_REQUEST_TIMEOUT_MS) })
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    // Only the status code is logged; the body is never read, and as an async void
                    // method the outcome cannot be observed by callers.
                    HttpResponseMessage response = await httpClient.SendAsync(request);

                    FSLogger.ErrorC("[HTTP RESPONSE] StatusCode: %s1", response.StatusCode.GetEnumName());
                }
            }
            catch (Exception e)
            {
                // Timeouts, malformed URLs and network errors end here, because an exception
                // escaping async void would not reach the caller.
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Check current TV mode and change it for Live TV if needed.
        /// </summary>
        /// <param name="isTVPlus">Whether Live TV</param>
        /// <returns>True if the mode change was requested and succeeded</returns>
        private bool CheckAndChangeTvModeForLiveTV(bool isTVPlus)
        {
            // Without the current mode there is nothing to compare, so no change is attempted.
            if (TVServiceManager.GetInstance().GetCurrentTvMode(out TvMode currentMode) == false)
            {
                FSLogger.ErrorC("Failed to get current tvmode");
                return false;
            }

            // The only caller passes true, so LiveTV is the type resolved here.
            TVSourceType lType = (isTVPlus) ? TVSourceType.LiveTV : TVSourceType.Video;
            if (TVServiceManager.GetInstance().GetTvModeForSourceChange(lType, out TvMode lRequiredMode))
            {
                // SetTvMode runs only when the required mode differs. False is returned both when
                // the mode already matches and when no required mode is found, so false does not
                // by itself mean failure.
                if (currentMode != lRequiredMode)
                {
                    FSLogger.InfoC("TvMode for %s1: %s2/%s3",
                        lType.GetEnumName(), lRequiredMode.antennaMode.GetEnumName(), lRequiredMode.serviceMode.GetEnumName());

                    return TVServiceManager.GetInstance().SetTvMode(lRequiredMode);
                }
            }
            return false;
        }

        /// <summary>
        /// Change the video source and launch appropriate application.
        /// </summary>
        /// <param name="data">Home video source data</param>
        /// <param name="retry">Whether this is a retry attempt</param>
        /// <returns>True if successful</returns>
        private bool ChangeSource(HomeVideoSourceData data, bool isPlayed, bool retry = false)
        {
            // The undefined source (-1) is rejected only after the first entry following a cold
            // boot; on that first entry the viewer is launched even with an undefined source.
            if (AutoTuneTimeManager.GetInstance().IsFirstEntryByColdboot() == false)
            {
                if (data.source == (Source)(-1))
                {
                    FSLogger.ErrorC("SourceType is Undefined !!!");
                    return false;
                }
            }

            FSLogger.ErrorC("Changing Source >>>>> %s1/%s2 (isTVPlus:%s3, action_play_url: %s4)",
               data.source.GetEnumName(), data.mbrIndex.GetEnumName(), (data.isTVPlus ? "T" : "F"), data.action_play_url);

            // The forced-boost flag is added to the launch data from the source entry.
            var options = data.GetLaunchData();
            options.Add("__K_EX_FORCE_BOOST", "enable");

            if (retry)
            {
                // Retry path: at most two blocking launch attempts. It stops early once the home
                // screen loses full screen, and the method still returns true if both attempts are
                // rejected.
                int retryCount = 2;
                while (retryCount > 0)
                {
                    if (AppLauncher.LaunchAppWithResult("org.tizen.tv-viewer", options) == true)
                    {
                        if (data.isTVPlus)
                        {
                            LaunchHbbTV();
                        }
                        break;
                    }

                    if (!HomeVideoUtil.IsCurrentFullScreen())
                    {
                        FSLogger.ErrorC("Current full screen is not home!");
                        break;
                    }
                    FSLogger.ErrorC("[%d1] Launch Reject!!!", retryCount);
                    retryCount--;
                }
            }
            else
            {
                // Non-retry path: the launch result is not waited for, and HbbTV starts right
                // after it for TVPlus entries.
                AppLauncher.LaunchApp("org.tizen.tv-viewer", options, false);
                if (data.isTVPlus)
                {
                    LaunchHbbTV();
                }
                else
                {
                    FSParallelThread.Task(o => {
                        // The background task acts only for an undefined source: it reads the last
                        // boot service from vconf and launches HbbTV when that value matches.
                        if (data.source == (Source)(-1))
                        {
                            string lastSvc = Vconf.GetString("db/boot/last_service");
                            if (lastSvc.Equals("vc-service"))
                            {
                                LaunchHbbTV();
                            }
                        }
                        return null;
                    }, null, false, 5000);
                }
            }
            // Reaching here always means success, whether or not a launch was accepted.
            return true;
        }

        /// <summary>
        /// Launch HbbTV application.
        /// </summary>
        private static void LaunchHbbTV()
        {
            try
            {
                // HbbTV is asked to launch directly through an extra-data flag; the request is
                // sent without awaiting its result, and failures are logged by message only.
                var control = new AppControl();
                control.ApplicationId = "org.tizen.hbbtv";
                control.ExtraData.Add("TVPLUS_APP_DIRECT_LAUNCH", "enable");
                AppControl.SendLaunchRequestAsync(control);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Exception: %s1", e.Message);
            }
        }
    }
}
