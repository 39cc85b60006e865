/*
 * Maps an action type to a channel-change strategy and also defines those strategies.
 * GetChannelChanger creates a new strategy object on every call. The caller then passes a
 * LiveTVParameter to its TurnToChannel, which forwards selected fields to a launch or deeplink
 * helper and reports the outcome as a bool.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public static class ChannelChangeFactory
    {
        public static IChangeChannelStrategy GetChannelChanger(ActionType actionType)
        {
            // Stays null for any action type without a case, so callers must check for null before
            // calling TurnToChannel.
            IChangeChannelStrategy changeStrategy = null;

            switch (actionType)
            {
                case ActionType.TunnerRequest:
                    changeStrategy = new RequestToTvViewer();
                    break;
                case ActionType.MbrRequest:
                    changeStrategy = new RequestToMBR();
                    break;
                case ActionType.HttpRequest:
                    changeStrategy = new RequestToHttp();
                    break;
                case ActionType.MultiviewRequest:
                    changeStrategy = new RequestToMultiview();
                    break;
                case ActionType.SLive:
                    changeStrategy = new RequestToSLive();
                    break;
                default:
                    FSLogger.Error($"Invalid Action type {actionType}");
                    break;
            }
            return changeStrategy;
        }
    }

    class RequestToHttp : IChangeChannelStrategy
    {
        /// <summary>
        /// Returns true whatever the helper does. Only the multiview strategy passes a helper
        /// result back to the caller.
        /// </summary>
        public bool TurnToChannel(LiveTVParameter livetvData)
        {
            LaunchHelper.LaunchHttpRequest(livetvData.HdmiPort, livetvData.MbrIndex, livetvData.ActionData);
            return true;
        }
    }

    class RequestToMBR : IChangeChannelStrategy
    {
        public bool TurnToChannel(LiveTVParameter livetvData)
        {
            LaunchHelper.LaunchMbrRequest(livetvData.Source, livetvData.HdmiPort, livetvData.MbrIndex, livetvData.ActionData);
            return true;
        }
    }

    class RequestToMultiview : IChangeChannelStrategy
    {
        public bool TurnToChannel(LiveTVParameter livetvData)
        {
            // Unlike the other strategies, the result here comes from the helper, so false can
            // reach the caller.
            return LaunchHelper.LaunchMultiviewRequest(livetvData.Source, livetvData.HdmiPort, livetvData.MbrIndex, livetvData.ActionData);
        }
    }

    class RequestToSLive : IChangeChannelStrategy
    {
        public bool TurnToChannel(LiveTVParameter livetvData)
        {
            FSLogger.Error("TvPlusDeeplink '" + livetvData.ActionData + "'");
            // ActionData is passed unchanged as the deeplink, and the log line above records the
            // same value.
            SLiveUtil.InvokeSetDeeplink(livetvData.ActionData);
            return true;
        }
    }

    class RequestToTvViewer : IChangeChannelStrategy
    {
        public bool TurnToChannel(LiveTVParameter livetvData)
        {
            // Runs the TV-mode check for this source before the source and service change is
            // requested on the next line.
            LiveTVUtil.CheckAndChangeTvModeForLiveTV(livetvData.Source);
            LaunchHelper.ChangeSourceAndServiceID(livetvData.Source, 0, -2, livetvData.ActionData);

            return true;
        }

    }
}
