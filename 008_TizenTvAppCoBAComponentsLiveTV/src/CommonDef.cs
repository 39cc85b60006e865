/*
 * Shared constants, enums, listener interfaces and delegates for the LiveTV components: item
 * limits and a request timeout, preview key strings, action, source, channel-type and PIG codes,
 * and callback signatures for context-aware, KPI, channel-change and SLive events. None of these
 * types hold state or run logic; they only fix names and numeric values that other classes agree
 * on.
 */
using System.Collections.Generic;
using Tizen.TV.ContextAware;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public static class Property
    {
        public const int MAX_DEFAULT_CH_ITEMS = 13;
        public const int MAX_DEFAULT_CH_ITEMS_FOR_DUMB_TV = 10;
        public const int MAX_DEFAULT_CH_ITEMS_FOR_PARTIAL_DEFAULT = 3;
        public const int HTTP_REQUEST_TIMEOUT_MS = 10000; // 10 seconds timeout
        public const int ONE_PART_CHANNEL_MINOR = 65534;
    }

    public static class PDBKey
    {
        public const string PREVIEW_DB_KEY_PREFIX = "livetv_";
        public const string PREVIEW_DB_KEY_STB_PREFIX = "livetv_mbr_";
        public const string PREVIEW_DB_KEY_RF = "livetv_antenna";
        public const string PREVIEW_DB_KEY_TVKEY = "livetv_tvkey";
        public const string PREVIEW_DB_KEY_MVPD_DIRECTV = "livetv_directv";
        public const string PREVIEW_DB_KEY_MVPD_DISH = "livetv_dish";
        public const string PREVIEW_DB_KEY_MVPD_TWC = "livetv_twc";
        public const string PREVIEW_DB_KEY_RVU = "livetv_rvu";
        public const string PREVIEW_DB_KEY_TVPLUS = "tvplus";
    }

    public static class VDBKey
    {
        public const string RECENT_SOURCE_INFO = "RecentSourceInfo";
    }

    /// <summary>
    /// Members take 0, 1 and 2 in order, then TvKeyRequest is set to 4, so no member has the value
    /// 3 and casting 3 to ActionType gives an unnamed value.
    /// </summary>
    public enum ActionType
    {
        TunnerRequest,
        MbrRequest,
        HttpRequest,
        TvKeyRequest = 4,
        // A tile with no action of its own beyond its source: the tuner's channel, tuned with the source change.
        None = TunnerRequest,
        /// <summary>
        /// Unknown sits at 99, apart from the request codes, so it cannot be mistaken for one of
        /// them.
        /// </summary>
        Unknown = 99
    }

    public enum ParamSource
    {
        RF,
        TVPlus,
        HDMI,
        RVU,
        AV,
        COMP,
        TVKey,
        // Named by LiveTVParameter's MBR check; ParseSource gives neither.
        HDMI2,
        HDMI3,
        /// <summary>
        /// RF through HDMI3 take 0 to 8 in declaration order, and Unknown stays at 99 outside that
        /// run.
        /// </summary>
        Unknown = 99,
    }

    public enum ParamDefChType
    {
        Default,
        MostWatched,
        Recent,
        Unknown = 99,
    }

    public enum SLiveChannel
    {
        Invalid = -1,
    }
    public interface IContextAwareEventListener
    {
        void OnContextAwareEvent(ContextAwareEventType eventType, SourceType source);
    }

    /// <summary>
    /// Receives the source whose context-aware cache changed and the list that now makes up that
    /// cache.
    /// </summary>
    public delegate void OnContextAwareCacheUpdated(SourceType source, List<ContextAwareChannel> newCache);

    public static class IPControlType
    {
        /// <summary>
        /// The control types are compared as strings, so "0" here is text and not a number.
        /// </summary>
        public const string NO_PROVIDER = "0";
        public const string RF_CONTROL = "RF";
        public const string MBR_CONTROL = "MBR";
        public const string IP_CONTROL = "IP";
    }

    /// <summary>
    /// The values are explicit, so None is -1 and the three real kinds keep 0, 1 and 2 if the
    /// members are reordered.
    /// </summary>
    public enum PIGType
    {
        None = -1,
        Recent = 0,
        Recommended = 1,
        Default = 2
    }

    public enum RecentAppPolicy
    {
        AutoPlayAllow,
        AutoPlayDeny,
        NoRecentApp,
        // A recent app plays when its own home recent policy allows it.
        SystemPolicy
    }

    public delegate void OnNowKPIEventReceived(OnNowKPIEventArgs args);

    public delegate void CurrentChannelChanged(string serviceID);

    public interface ISLiveEventListener
    {
        void OnSLiveEvent(SLiveEventArgs args);
    }

    public enum PIGDataType
    {
        None,
        Source,
        App
    }

    public static class TVPlusThumbnailIndex
    {
        public const int ON_NOW_4K = 44;
        public const int ON_NOW_2K = 46;
    }
}
