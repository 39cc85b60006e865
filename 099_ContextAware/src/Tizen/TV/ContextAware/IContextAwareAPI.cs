/*
 * Defines the public contract of the context-aware service, together with its two callback
 * delegate types and the enums for input source, extended source type and channel-list model. The
 * generic Read, Write, Request, Subscribe and Unsubscribe members take a subject string. The named
 * members fix their own topic and keep only the remaining arguments. Every member returns bool:
 * Read hands data back through an out string, while Request and Subscribe take a delegate plus an
 * IntPtr of caller data. The enums give many values several names, one set per caller group, all
 * resolving to the same underlying ints.
 */
using System;

namespace Tizen.TV.ContextAware
{
    public interface IContextAwareAPI
    {
        bool InitializeService();

        bool IntializeService();

        bool FinalizeService();

        /// <summary>
        /// Unsubscribe takes the same subject, delegate and pointer as Subscribe. Passing the same
        /// delegate instance yields the same native function pointer, whereas a freshly created
        /// delegate for the same method does not.
        /// </summary>
        bool Subscribe(string szSubject, SubscribeCallbackObject objCallback, IntPtr pUserData);

        bool Unsubscribe(string szSubject, SubscribeCallbackObject objCallback, IntPtr pUserData);

        bool Read(string szSubject, out string data);

        bool Read(string szSubject, string inputJson, out string data);

        bool Write(string szSubject, string data);

        bool Request(string szSubject, RequestCallbackObject objCallback, IntPtr pUserData);

        bool Request(string szSubject, string inputJson, RequestCallbackObject objCallback, IntPtr pUserData);

        /// <summary>
        /// Most named topics offer Read and Request with inputJson, plus Subscribe and Unsubscribe
        /// with only a callback and pointer. Some offer a subset: the service provider list has
        /// only Read and Request, while the LKFS value and the streaming event have only Subscribe
        /// and Unsubscribe.
        /// </summary>
        bool ReadPrefChannelList(string inputJson, out string data);

        bool RequestPrefChannelList(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool SubscribePrefChannelList(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribePrefChannelList(SubscribeCallbackObject objCallback, IntPtr pData);

        bool ReadPrefChannelListByCurrentSource(string inputJson, out string data);

        bool RequestPrefChannelListByCurrentSource(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool ReadPrefChannelListByCurrentSourceMRU(string inputJson, out string data);

        bool RequestPrefChannelListByCurrentSourceMRU(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool ReadPrefChannelListWeekTimeTable(string inputJson, out string data);

        bool RequestPrefChannelListWeekTimeTable(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool SubscribePrefChannelListWeekTimeTable(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribePrefChannelListWeekTimeTable(SubscribeCallbackObject objCallback, IntPtr pData);

        bool ReadPrefChannelListByServiceProvider(string inputJson, out string data);

        bool RequestPrefChannelListByServiceProvider(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool ReadCurrentBroadcastProgram(string inputJson, out string data);

        bool RequestCurrentBroadcastProgram(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool SubscribeBroadcastProgram(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribeBroadcastProgram(SubscribeCallbackObject objCallback, IntPtr pData);

        bool ReadCurrentBroadcastStatus(string inputJson, out string data);

        bool RequestCurrentBroadcastStatus(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool SubscribeBroadcastStatus(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribeBroadcastStatus(SubscribeCallbackObject objCallback, IntPtr pData);

        bool ReadCurrentSourceInfo(string inputJson, out string data);

        bool RequestCurrentSourceInfo(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool SubscribeSourceInfo(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribeSourceInfo(SubscribeCallbackObject objCallback, IntPtr pData);

        bool ReadCurrentAppInfo(string inputJson, out string data);

        bool RequestCurrentAppInfo(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool SubscribeAppInfo(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribeAppInfo(SubscribeCallbackObject objCallback, IntPtr pData);

        bool ReadCurrentVolumeLevel(string inputJson, out string data);

        bool RequestCurrentVolumeLevel(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool SubscribeVolumeLevel(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribeVolumeLevel(SubscribeCallbackObject objCallback, IntPtr pData);

        bool SubscribeLKFSValue(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribeLKFSValue(SubscribeCallbackObject objCallback, IntPtr pData);

        bool ReadCurrentSoundOutputStatus(string inputJson, out string data);

        bool RequestCurrentSoundOutputStatus(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool SubscribeSoundOutputStatus(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribeSoundOutputStatus(SubscribeCallbackObject objCallback, IntPtr pData);

        bool ReadCurrentSoundOutputMode(string inputJson, out string data);

        bool RequestCurrentSoundOutputMode(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool SubscribeSoundOutputMode(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribeSoundOutputMode(SubscribeCallbackObject objCallback, IntPtr pData);

        bool ReadCurrentSourceStatus(string inputJson, out string data);

        bool RequestCurrentSourceStatus(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool SubscribeSourceStatus(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribeSourceStatus(SubscribeCallbackObject objCallback, IntPtr pData);

        bool SubscribeStreamingEvent(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribeStreamingEvent(SubscribeCallbackObject objCallback, IntPtr pData);

        bool ReadCurrentBrightnessLevel(string inputJson, out string data);

        bool RequestCurrentBrightnessLevel(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        bool SubscribeBrightnessLevel(SubscribeCallbackObject objCallback, IntPtr pData);

        bool UnsubscribeBrightnessLevel(SubscribeCallbackObject objCallback, IntPtr pData);

        /// <summary>
        /// Statistic data has only a Request form, so it is reached only through a callback.
        /// </summary>
        bool RequestStatisticApp(string inputJson, RequestCallbackObject objCallback, IntPtr pData);

        /// <summary>
        /// This is the one named write: it takes only the JSON and gives no data back beyond its
        /// bool.
        /// </summary>
        bool WriteRawStreamingEvent(string inputJson);
    }

    /// <summary>
    /// The two callback delegates have the same signature but are distinct types. A method group
    /// converts to either, but an instance of one cannot be passed where the other is expected.
    /// </summary>
    public delegate void RequestCallbackObject(string szSubject, string szEventData, IntPtr pUserData);

    public delegate void SubscribeCallbackObject(string szSubject, string szEventData, IntPtr pUserData);

    /// <summary>
    /// Many names share each value. With duplicate values, ToString and Enum.GetName may return any
    /// of the names for a value, and a switch cannot list two aliases of one value as separate
    /// cases.
    /// </summary>
    public enum ContextAwareSrcExtType
    {
        /// <summary>
        /// Values 0 to 2 are the broadcast paths and 3 to 8 are HDMI inputs one to six. The HDMI
        /// number equals the value minus 2, so SrcExtTypeHdmi3 is 5.
        /// </summary>
        SrcExtTypeAir = 0,
        SrcExtTypeCable = 1,
        SrcExtTypeSatellite = 2,
        SrcExtTypeHdmi1 = 3,
        SrcExtTypeHdmi2 = 4,
        SrcExtTypeHdmi3 = 5,
        SrcExtTypeHdmi4 = 6,
        SrcExtTypeHdmi5 = 7,
        SrcExtTypeHdmi6 = 8,
        // The names the Live TV component (008) uses.
        TV_AIR = SrcExtTypeAir, TV_CABLE = SrcExtTypeCable, TV_SATELLITE = SrcExtTypeSatellite,
        PHYSICAL_HDMI1 = SrcExtTypeHdmi1, PHYSICAL_HDMI2 = SrcExtTypeHdmi2, PHYSICAL_HDMI3 = SrcExtTypeHdmi3,
        PHYSICAL_HDMI4 = SrcExtTypeHdmi4, PHYSICAL_HDMI5 = SrcExtTypeHdmi5, PHYSICAL_HDMI6 = SrcExtTypeHdmi6,
        // The names the VRView presentation (142) uses.
        CA_SRC_EXTTYPE_AIR = SrcExtTypeAir, CA_SRC_EXTTYPE_CABLE = SrcExtTypeCable, CA_SRC_EXTTYPE_SATELLITE = SrcExtTypeSatellite,
        CA_SRC_EXTTYPE_HDMI1 = SrcExtTypeHdmi1, CA_SRC_EXTTYPE_HDMI2 = SrcExtTypeHdmi2, CA_SRC_EXTTYPE_HDMI3 = SrcExtTypeHdmi3,
        CA_SRC_EXTTYPE_HDMI4 = SrcExtTypeHdmi4,
        // The names the older overlay program (141) uses.
        AIR = SrcExtTypeAir, CABLE = SrcExtTypeCable, SATELLITE = SrcExtTypeSatellite,
        /// <summary>
        /// As in the CA_SRC_EXTTYPE set, HDMI stops at four here, so values 7 and 8 have only their
        /// SrcExtType and PHYSICAL names.
        /// </summary>
        HDMI1 = SrcExtTypeHdmi1, HDMI2 = SrcExtTypeHdmi2, HDMI3 = SrcExtTypeHdmi3, HDMI4 = SrcExtTypeHdmi4
    };

    /// <summary>
    /// Casting any int to this enum succeeds even when no name has that value, so a value read back
    /// through CS_GetSourceAndModel need not match a name. The value 1 has four names, SrcTypeSTB,
    /// PHYSICAL, CA_SRC_TYPE_EXT and CA_SRC_TYPE_COMP, so converting it back to text gives any one
    /// of them.
    /// </summary>
    public enum ContextAwareSrcType
    {
        SrcTypeRF = 0,
        SrcTypeSTB = 1,
        SrcTypeAll = 2,
        // The names the Live TV component (008) uses: the tuner, an external (physical) input, and any other input
        // (an app), which the native side has no number for.
        TV = SrcTypeRF, PHYSICAL = SrcTypeSTB, APP = 3,
        // The names the VRView presentation (142) uses for the tuner and an external input.
        CA_SRC_TYPE_TV = SrcTypeRF, CA_SRC_TYPE_EXT = SrcTypeSTB,
        // Any other external input (component, AV).
        CA_SRC_TYPE_COMP = SrcTypeSTB,
    };

    /// <summary>
    /// NONE is -1, below ModelMru, and DIRECT_VIEW is 3, above ModelSmart. CONCIERGE,
    /// CA_MODEL_TYPE_AGREEMENT and ModelSmart all equal 2, so they compare equal.
    /// </summary>
    public enum ContextAwareModelType
    {
        ModelMru = 0,
        ModelMfu = 1,
        ModelSmart = 2,
        // The name the Live TV component (008) uses for the smart (recommending) model.
        CONCIERGE = ModelSmart,
        // The names the older overlay program (141) uses: the direct-view model and none.
        DIRECT_VIEW = 3, NONE = -1,
        // The names VRView (142) uses: without the viewing-data agreement the plain recent list, with it the smart model.
        CA_MODEL_TYPE_NO_AGREEMENT = ModelMru, CA_MODEL_TYPE_AGREEMENT = ModelSmart,
    };
}
