/*
 * Routes preview and full tune requests by action type. PlayContent sets the preview source, using
 * the TV tuner for tuner requests and the given source otherwise. For set-top-box and HTTP
 * requests it then sends the channel number or fires the HTTP request. SelectContent forces the
 * auto-tune delay to its default, switches the real source through LaunchHelper, and sends the
 * follow-up channel key or request unless auto tuning. PlayContent logs and swallows its errors;
 * SelectContent has no such guard.
 */
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.System.Mbr;

namespace Tizen.Tv.App.CoBA.Components.LiveTV{
    public class PIGTuneManager : Singleton<PIGTuneManager> {
        public void PlayContent(ActionType actionType, SourceType sourceType, string actionData){
            try {
                FSLogger.CheckTime($"[Before] ActionType: {actionType}, SourceType: {sourceType}, ActionData: {actionData}");
                switch (actionType) {
                    case ActionType.TunnerRequest:{
                            SetPreviewSource(Tizen.TV.Broadcast.TVService.Types.Source.TV);
                            break;
                        }
                    case ActionType.MbrRequest:{
                            SetPreviewSource(sourceType);
                            if (!string.IsNullOrEmpty(actionData)) {
                                // actionData is decoded into major and minor numbers before
                                // sending; an empty string skips the send, but the preview source
                                // is still set.
                                LiveTVUtil.DecodeChToMajorMinor(actionData, out int major, out int minor);
                                FSLogger.Info($"SendChannelNumber {sourceType}, {major}-{minor}");
                                Mbr.SendChannelNumber(major, minor);
                            }
                            break;
                        }
                    case ActionType.HttpRequest:{
                            SetPreviewSource(sourceType);
                            if (!string.IsNullOrEmpty(actionData)) {
                                LaunchHelper.DoHttpRequestAsync(actionData);
                            }
                            break;
                        }
                    case ActionType.Unknown:{
                            SetPreviewSource(sourceType);
                            break;
                        }
                }
                FSLogger.CheckTime($"[After] ActionType: {actionType}, SourceType: {sourceType}, ActionData: {actionData}");
            }
            catch (global::System.Exception e){
                FSLogger.Error(e);
            }
        }

        public void SelectContent(ActionType actionType, SourceType sourceType, bool isTVPlus, int mbrIndex, string actionData, bool autoTune){
            FSLogger.Info($"ActionType: {actionType}, Source: {sourceType}/{mbrIndex}, isTVPlus: {isTVPlus}, ActionData: {actionData}, autoTune: {autoTune}");
            // Any explicit selection moves the shared delay to the default, whatever the action
            // type.
            PIGAutoTuneTimeManager.GetInstance().SetToDefaultTime();
            // Channel data goes to ChangeSource only for a tuner request without auto tune; e.g.
            // TunnerRequest with autoTune false passes actionData, with autoTune true passes null,
            // and MBR or HTTP requests pass null and send their data below.
            LaunchHelper.ChangeSource(sourceType, mbrIndex, isTVPlus, actionType == ActionType.TunnerRequest ? autoTune ? null : actionData : null);
            switch (actionType) {
                case ActionType.MbrRequest:{
                        if (!string.IsNullOrEmpty(actionData) && !autoTune) {
                            LiveTVUtil.DecodeChToMajorMinor(actionData, out int major, out int minor);
                            // A negative minor is clamped before sending; e.g. a decoded 7 and -1
                            // are sent as 7 and 0.
                            minor = minor < 0 ? 0 : minor;
                            Singleton<MbrManager>.GetInstance().SendSTBChannelKey(sourceType, major, minor);
                        }
                        break;
                    }
                case ActionType.HttpRequest:{
                        if (!string.IsNullOrEmpty(actionData) && !autoTune) {
                            LaunchHelper.DoHttpRequestAsync(actionData);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns true only when the service call returns 1; Source.None is refused before any
        /// source control is created.
        /// </summary>
        private bool SetPreviewSource(Tizen.TV.Broadcast.TVService.Types.Source source, string actionID = ""){
            if(source == Tizen.TV.Broadcast.TVService.Types.Source.None){
                FSLogger.Error("Invalid source type. Do not SetPreviewSource!");
                return false;
            }
            // The source control is disposed by the inner using block before the result is
            // returned.
            using(new CheckTime($"SetPreviewSource {source},{actionID}")){
                int ret = -1;
                using(ISourceControl sourceControl = Tizen.TV.Broadcast.TVService.TVServiceAPI.Instance().CreateSourceControl(
                        Tizen.TV.Broadcast.TVService.Types.Profile.Zero, 0)) {
                    if (!string.IsNullOrEmpty(actionID)) {
                        // A non-empty actionID must parse as an unsigned 64-bit number under the
                        // invariant culture; a bad value throws, and no source is set.
                        ret = sourceControl.SetPreviewSource(source, ulong.Parse(actionID, global::System.Globalization.NumberStyles.Any, global::System.Globalization.CultureInfo.InvariantCulture), "com.quavilor.tv.csfs");
                    }
                    else {
                        ret = sourceControl.SetPreviewSource(source, "com.quavilor.tv.csfs");
                    }
                    FSLogger.Info($"SetPreviewSource[{source}|{actionID}], ret[{ret}]");
                }
                return ret == 1;
            }
        }
    }
}
