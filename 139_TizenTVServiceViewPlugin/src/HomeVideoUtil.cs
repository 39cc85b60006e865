/*
 * Static helpers for the TV view plugin that query the broadcast TV service for the current
 * source, source state, AV status, resolution, rating locks and ATSC 3.0 certificate status, and
 * that read config flags and pick auto-play delays. Each service query builds a short-lived
 * control object from TVServiceAPI inside a using block, reads one value through a ref parameter,
 * logs it, and falls back to a default value when the call fails or throws. Two model feature
 * values (the CI count and insecure-channel support) are read lazily from system info and cached
 * in nullable static fields. CheckCIValid and CheckIsATSC3InsecureChannel consult those cached
 * values before making their service queries. The two slowest queries run under FSTimeoutCall.Run
 * with a 5000 limit, and a false result from it is handled as a timeout.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Hybridcast.TVPlus;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI.Channel;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.ViewPlugin;
using static Tizen.TV.Service.CoBA.Common.FSConfigAdapter;
using Tizen.TV.System.Config;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// Util class for TV input.
    /// </summary>
    public static class HomeVideoUtil
    {
        /// <summary>
        /// Config keys read through FSConfigAdapter: the first two feed CheckCIValid, the third
        /// feeds GetNoSignalWithLoadingFlag.
        /// </summary>
        public static readonly string VCONF_CI_STATUS_VALID = "db/commoninterface/ci_status_valid";
        public static readonly string VCONF_NAGSAM_STATUS_VALID = "memory/nagsam_status_valid";
        public static readonly string VCONF_NOSIGNAL_WITH_LOADING = "db/tv-viewer/replace_nosignal_with_loading";

        // Auto turn on STB front-end and player at this time, if user not do anything while viewing other source
        public static readonly uint STB_AUTO_PLAY_DELAY_TIME = 2000;
        // Show NoSignal UI at this time, if source state is SOURCE_STATE_NO_SIGNAL
        public static readonly uint NO_SIGNAL_DISPLAY_DELAY_TIME = 1000;

        /// <summary>
        /// Cache for GetNumberOfCI. It stays null until a system-info read succeeds, so a failed
        /// read is retried on the next access.
        /// </summary>
        private static int? numOfCI = null;

        /// <summary>
        /// Cache for IsInsecureChannelSupport, filled the same way as numOfCI and also left null
        /// after a failed read.
        /// </summary>
        private static bool? isInsecureChannelSupport = null;

        /// <summary>
        /// Get current source
        /// </summary>
        /// <returns></returns>
        public static Source GetCurrentSource(ushort subid = 0)
        {
            // Source.SourceMax serves as the "unknown" result for a failed call, a thrown
            // exception, or a read that leaves the value unchanged.
            try
            {
                Source source  = Source.SourceMax;
                // The call is wrapped in CheckDeadlock under the label "GetCurrentSourceInfo", and
                // subid is passed with Profile.Main to select the source control.
                using (var checkDeadLock = new CheckDeadlock("GetCurrentSourceInfo"))
                using (ISourceControl sourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.Main, subid))
                {
                    int ret = sourceControl.GetCurrentSourceInfo(ref source);
                    FSLogger.ErrorC($"GetCurrentSourceInfo(Profile Main, subID:{subid}) ret: {ret}, curSource: {FSLogger.GetEnumName(source)}");
                    // The value read is returned only on RetValue.Success; any other code drops
                    // through to the SourceMax fallback.
                    if (ret == (int)RetValue.Success)
                    {
                        return source;
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            return Source.SourceMax;
        }

        /// <summary>
        /// Method to check ATSC3 is insecure channel or not.
        /// </summary>
        public static bool CheckIsATSC3InsecureChannel()
        {
            // Feature gate: on models without insecure-channel support the certificate query is
            // never made and the result is false.
            if (!IsInsecureChannelSupport)
            {
                return false;
            }

            if (IsATSC3CertificateInvalid())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method to get ATSC certificate is invalid
        /// </summary>
        public static bool IsATSC3CertificateInvalid()
        {
            try
            {
                using (ServiceData data = new ServiceData())
                {
                    int ret = 0;
                    // The lambda fills data and writes ret through the closure; if the run does
                    // not complete within the 5000 limit, both are left unusable and the method
                    // returns false.
                    bool isTimeout = FSTimeoutCall.Run<object>(o =>
                    {
                        var tv = Profile.Main;
                        using (IServiceNavigation service = TVServiceAPI.Instance().CreateServiceNavigation(tv, 0))
                        {
                            CriteriaHelper criteria = new CriteriaHelper();
                            // Only these two tags are requested, so they are the only values read
                            // back from data below.
                            criteria.Fetch((int)ServiceDataTag.FlagATSC3_0);
                            criteria.Fetch((int)ServiceDataTag.ATSC30CertValid);
                            ret = service.GetCurrentServiceInfo(criteria, data);
                        }
                    }, null, 5000);

                    if (!isTimeout)
                    {
                        FSLogger.ErrorC($"GetCurrentServiceData Timeout");
                        return false;
                    }

                    if (ret != (int)RetValue.Success)
                    {
                        FSLogger.ErrorC($"Failed GetCurrentServiceInfo. ret[{ret}]");
                        return false;
                    }

                    if (data == null)
                    {
                        FSLogger.ErrorC($"GetCurrentServiceInfo ServiceData is null");
                        return false;
                    }
                    object FlagATSC3_0 = data.Get(ServiceDataTag.FlagATSC3_0);
                    object ATSC30CertValid = data.Get(ServiceDataTag.ATSC30CertValid);

                    // If either tag is absent, the service is not treated as insecure.
                    if (FlagATSC3_0 == null || ATSC30CertValid == null)
                    {
                        FSLogger.ErrorC($"Failed to get data");
                        return false;
                    }

                    FSLogger.DebugC($"FlagATSC3_0: {FlagATSC3_0}, ATSC30CertValid: {ATSC30CertValid}");
                    // Both stored values are unboxed as int and compared with the enum values. For
                    // example, an ATSC3 flag with any certificate status other than Valid yields
                    // true.
                    bool isATSC3_0 = (int)FlagATSC3_0 == (int)ATSC3_0Status.ATSC3;
                    bool isCertValid = (int)ATSC30CertValid == (int)ATSC3_ServiceCertStatus.Valid;
                    // True only for an ATSC 3.0 service whose certificate status is not Valid;
                    // every failure path above returns false.
                    return isATSC3_0 && !isCertValid;
                }
            }
            catch (Exception e)
            {
                // An exception also gives false, so callers only see true for a confirmed ATSC 3.0
                // service whose certificate is not valid.
                FSLogger.Exception(e);
            }
            return false;
        }

        /// <summary>
        /// Check the user is watching ATSC3.0 service with invalid certificate
        /// </summary>
        /// <returns></returns>
        public static bool CheckATSC3ServiceCertWatchStatus()
        {
            // The result is inverted: true means the user is not watching an invalid-certificate
            // ATSC 3.0 service, or that the status could not be read.
            bool watchInvalidCert = false;

            using (IAVControl control = TVServiceAPI.Instance().CreateAVControl(Profile.Main, 0))
            {
                // Here a return code below 1 counts as failure, unlike the RetValue.Success checks
                // elsewhere, and failure returns true.
                if (control.GetATSC3ServiceCertWatchStatus(ref watchInvalidCert) < 1)
                {
                    FSLogger.ErrorC($"can't get the status that user watch ATSC 3.0 service with invalid certificates");
                    return true;
                }
                FSLogger.DebugC($"watchInvalidCert: {(watchInvalidCert ? "T" : "F")}");
            }

            return !watchInvalidCert;
        }

        /// <summary>
        /// Check CI card is valid
        /// </summary>
        /// <returns></returns>
        public static bool CheckCIValid()
        {
            // Models reporting no CI slot, including a failed feature read that returns 0, are
            // always treated as valid.
            if (GetNumberOfCI <= 0)
            {
                return true;
            }

            // GetAVStatus has no exception handling, so a service exception propagates out of this
            // method. The GetConfigBool return values are ignored, and only the out values are
            // used.
            AVStatus avStatus = GetAVStatus();
            FSConfigAdapter.GetInstance().GetConfigBool(VCONF_CI_STATUS_VALID, out bool ciValid);
            FSConfigAdapter.GetInstance().GetConfigBool(VCONF_NAGSAM_STATUS_VALID, out bool nagsamValid);
            FSLogger.InfoC($"avStatus: {FSLogger.GetEnumName(avStatus)}, ciValid: {(ciValid ? "T" : "F")}, nagsamValid: {(nagsamValid ? "T" : "F")}");

            // Invalid only when the AV status is scrambled and at least one flag is false. For
            // example, scrambled with ciValid true and nagsamValid false gives false, while any
            // status other than scrambled gives true.
            if (avStatus == AVStatus.AVStatusScrambledState && (!ciValid || !nagsamValid))
            {
                FSLogger.DebugC($"ci status is false and avStatus is scrambled");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check "No Signal w/ Loader" enabled
        /// </summary>
        /// <returns></returns>
        public static bool GetNoSignalWithLoadingFlag()
        {
            // The non-short-circuit & combines the read result with the out value, so the method
            // returns true only when the read succeeded and the stored flag is true.
            return FSConfigAdapter.GetInstance().GetConfigBool(VCONF_NOSIGNAL_WITH_LOADING, out bool value) & value;
        }

        /// <summary>
        /// Get SourceState from system
        /// </summary>
        /// <returns></returns>
        public static SourceState GetSourceState()
        {
            // ret is only logged, so SourceStateMax is returned only when the call leaves the ref
            // value untouched; otherwise whatever it wrote is returned.
            SourceState sourceState = SourceState.SourceStateMax;
            using (var check = new CheckTime("GetSourceState"))
            using (ISourceControl sourceControl = TVServiceAPI.Instance().CreateSourceControl())
            {
                int ret = sourceControl.GetSourceState(ref sourceState);
                FSLogger.DebugC($"sourceState: {FSLogger.GetEnumName(sourceState)}, ret: {ret}");
            }
            return sourceState;
        }

        /// <summary>
        /// Get resolution state from system
        /// </summary>
        /// <returns></returns>
        public static Resolution GetResolutionState()
        {
            // A fresh ResolutionInformation is passed in and then discarded. Only the resolution
            // enum is returned, defaulting to None, and ret is only logged.
            Resolution resolution = Resolution.None;
            using (var check = new CheckTime("GetResolution"))
            using (IAVControl avControl = TVServiceAPI.Instance().CreateAVControl())
            {
                int ret = avControl.GetResolution(ref resolution, new ResolutionInformation());
                FSLogger.DebugC($"resolution: {FSLogger.GetEnumName(resolution)}, ret: {ret}");
            }
            return resolution;
        }

        /// <summary>
        /// Reads the AV status with the default source and AV control; AVStatusUnknownState remains
        /// if the call does not write the value.
        /// </summary>
        public static AVStatus GetAVStatus()
        {
            AVStatus avStatus = AVStatus.AVStatusUnknownState;
            using (var check = new CheckTime("GetAVStatus"))
            using (IAVControl avControl = TVServiceAPI.Instance().CreateAVControl())
            {
                int ret = avControl.GetAVStatus(ref avStatus);
                FSLogger.DebugC($"avStatus: {FSLogger.GetEnumName(avStatus)}, ret: {ret}");
            }
            return avStatus;
        }

        /// <summary>
        /// Get the lock state of Rating locks set on TV
        /// </summary>
        public static bool GetCurrentTVRatingLockedState()
        {
            // false is the default for a failed call or an exception, so any error reports the
            // content as unlocked.
            bool isLocked = false;
            try
            {
                using (var check = new CheckTime("GetRatingLockState"))
                using (IAVControl avControl = TVServiceAPI.Instance().CreateAVControl())
                {
                    int ret = avControl.GetRatingLockState(ref isLocked);

                    FSLogger.InfoC($"GetRatingLockState. ret: {ret}, ratingLocked: {(isLocked ? "T" : "F")}");
                    if (ret != (int)RetValue.Success)
                    {
                        FSLogger.ErrorC($"GetRatingLockState failed. ret: {ret}");
                        // Resets the value, because the ref argument may have been written before
                        // the failure code was returned.
                        isLocked = false; // back to default
                    }
                }
                FSLogger.DebugC($@"Rating Lock: {(isLocked ? "locked" : "unlocked")}");
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            return isLocked;
        }

        /// <summary>
        /// Get the lock state of Rating locks set on TVPlus
        /// </summary>
        public static bool GetCurrentTVPlusRatingLockedState()
        {
            bool isLocked = false;
            try
            {
                using (var check = new CheckTime("CheckTVPlusRatingLock"))
                {
                    // This uses the Hybridcast TVPlus API rather than TVServiceAPI, and a missing
                    // API instance is reported as unlocked.
                    ITVPlus tvPlusAPI = HybridcastAPIFactory.GetTVPlusAPI();
                    if (tvPlusAPI == null)
                    {
                        FSLogger.ErrorC($"Can't get TVPlus API.");
                        return false;
                    }

                    isLocked = tvPlusAPI.CheckTVPlusRatingLock();
                    FSLogger.DebugC($@"Rating Lock: {(isLocked ? "locked" : "unlocked")}");
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            return isLocked;
        }

        /// <summary>
        /// Check current channel is unlocked by PIN, if pin is changed
        /// </summary>
        /// <returns> true if channel is unlocked, false if not on unlocked state </returns>
        public static bool ChannelIsUnlockedByPIN()
        {
            // unlocked is written by the lambda through the closure. Its ret is only logged, so
            // the flag value is returned whatever the code was.
            bool unlocked = false;

            bool isTimeout = FSTimeoutCall.Run<object>(o =>
            {
                using (IRatingUtil ratingUtil = TVServiceAPI.Instance().CreateRatingUtil())
                {
                    int ret = ratingUtil.FlagTempUnblockedValsalinChildLock(ref unlocked);
                    FSLogger.InfoC($"ret: {ret}, unlocked: {(unlocked ? "O" : "X")}");
                }
            }, null, 5000);

            // A run that does not complete within the 5000 limit returns false, meaning the
            // channel is reported as not unlocked.
            if (!isTimeout)
            {
                FSLogger.ErrorC($"Timeout - FlagTempUnblockedValsalinChildLock");
                return false;
            }

            return unlocked;
        }

        /// <summary>
        /// Get the auto-play delay for TV according to the configured auto-play type
        /// </summary>
        public static uint GetAutoPlayTimerForTV()
        {
            // The delay depends on the auto-play type and on whether this is a low or mid
            // performance model. For example, LONG gives 1500 on those models and 1200 otherwise,
            // while NORMAL and any unlisted type give 1200 or 1000.
            switch (CurrentState.AutoPlayTimeForTV)
            {
                case Page.CurrentState.AutoPlayType.FAST:
                    return (VPGUIDef.LOW_PERF_MODEL || VPGUIDef.MID_PERF_MODEL) ? (uint)500 : 300;
                case Page.CurrentState.AutoPlayType.LONG:
                    return (VPGUIDef.LOW_PERF_MODEL || VPGUIDef.MID_PERF_MODEL) ? (uint)1500 : 1200;
                case Page.CurrentState.AutoPlayType.NORMAL:
                default:
                    return (VPGUIDef.LOW_PERF_MODEL || VPGUIDef.MID_PERF_MODEL) ? (uint)1200 : 1000;
            }
        }

        public static bool IsMainThread()
        {
            // True only when the calling thread's managed id equals the id stored in
            // CurrentState.MainThreadId.
            return CurrentState.MainThreadId == global::System.Threading.Thread.CurrentThread.ManagedThreadId;
        }

        public static bool IsChannelLockEnabled()
        {
            // GetInstance comes from the static import of FSConfigAdapter. The read result is
            // ignored and the out value is returned as is.
            GetInstance().GetConfigBool(BoolKey.CH_LOCK_ENABLE, out bool value);
            return value;
        }

        public static bool IsParentalLockEnabled()
        {
            GetInstance().GetConfigBool(BoolKey.RATING_LOCK_ENABLE, out bool value);
            return value;
        }

        /// <summary>
        /// Check current screen state is full screen screen or not
        /// </summary>
        /// <returns></returns>
        public static bool IsCurrentFullScreen()
        {
            GetInstance().GetConfigStr(StrKey.BACKUP_SYNCVIDEO_POSITION, out string videoPosition);
            GetInstance().GetConfigStr(StrKey.FULLSCREEN_SYNCVIDEO_POSITION, out string fsVideoPosition);
            // Full screen is reported when the backup sync-video position is non-empty and exactly
            // equals the full-screen position string. Two empty strings therefore give false.
            return (!string.IsNullOrEmpty(videoPosition) && string.Equals(videoPosition, fsVideoPosition)) ? true : false;
        }

        public static void SendSelectKPI(string bpID, string id, string clickType, string focusTime)
        {
            // The fixed "type" entry marks the event as SelectKPI, and the event is sent through
            // IPCManager to the target named by bpID.
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "type", "SelectKPI" },
                { "compID", id },
                { "clickType", clickType },
                { "focusTime", focusTime },
            };
            FSLogger.DebugC($"compID: {id}");
            FSLogger.DebugC($"clickType: {clickType}");
            FSLogger.DebugC($"focusTime: {focusTime}");
            Singleton<IPCManager>.GetInstance().SendCommonEvent(data, bpID);
        }

        /// <summary>
        /// Method to get number of CI in current model.
        /// </summary>
        public static int GetNumberOfCI
        {
            get
            {
                // The value is read from system info only on first successful use and served from
                // numOfCI afterwards.
                if (numOfCI == null)
                {
                    try
                    {
                        int output = system_info.GetCustomInt("com.quavilor/featureconf/product.num_of_ci");
                        FSLogger.DebugC($"[num_of_ci|{output}]");
                        numOfCI = output;
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC($"Exception:[NumberOfHdmi] - {e.Message}");
                        // Returns 0 without caching it, so CheckCIValid treats the model as having
                        // no CI for this call and the read is retried later.
                        return 0;
                    }
                }
                return numOfCI.Value;
            }
        }

        /// <summary>
        /// Method to check Insecure Channel is supported
        /// </summary>
        public static bool IsInsecureChannelSupport
        {
            get
            {
                // Same lazy pattern as GetNumberOfCI, backed by isInsecureChannelSupport.
                if (isInsecureChannelSupport == null)
                {
                    try
                    {
                        bool output = system_info.GetCustomBoolean("com.quavilor/featureconf/tvviewer.insecure_channel_support");
                        FSLogger.DebugC($"[insecure_channel_support|{(output ? "T" : "F")}]");
                        isInsecureChannelSupport = output;
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC($"Exception:[IsInsecureChannelSupport] - {e.Message}");
                        // Returns true without caching it, so CheckIsATSC3InsecureChannel goes on
                        // to query the certificate status on a failed read.
                        return true;
                    }
                }
                return isInsecureChannelSupport.Value;
            }
        }
    }
}
