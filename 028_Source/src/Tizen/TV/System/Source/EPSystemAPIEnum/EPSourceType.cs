/*
 * Lists the source codes that the native source calls exchange as plain integers. External inputs
 * run from 0 to 41 and application sources from 100 to 111, with ALL and INVALID outside both
 * ranges.
 */
namespace Tizen.TV.System.Source.EPSystemAPIEnum
{
    public enum EPSourceType
    {
        //External Sources
        TV = 0,
        PC = 1,
        HDMI1 = 2,
        HDMI2 = 3,
        DP = 4,
        DVI = 5,
        MAGICINFO = 6,
        OPS = 7,
        HDBT = 8,
        AV = 9,
        COMP = 10,
        HDMI3 = 11,
        HDMI4 = 12,
        DVI2 = 13,
        AV2 = 14,
        AV3 = 15,
        COMP2 = 16,
        COMP3 = 17,
        S_VIDEO1 = 18,
        S_VIDEO2 = 19,
        S_VIDEO3 = 20,
        PC2 = 21,
        PC3 = 22,
        SCART1 = 23,
        SCART2 = 24,
        SCART3 = 25,
        DVI3 = 26,
        DUAL_VIEW_DTV = 27,
        DUAL_VIEW_HDMI = 28,
        DUAL_VIEW_AV = 29,
        DUAL_VIEW_SCART = 30,
        DUAL_VIEW_COMP = 31,
        DUAL_VIEW_PC = 32,
        PLAYBACK = 33,
        ANALYSIS = 34,
        HYBRID_TV = 35,
        PLAYBACK_AV = 36,
        MULTISCREEN = 37,
        SDI1 = 38,
        SDI2 = 39,
        SDI3 = 40,
        SDI4 = 41,
        /// <summary>
        /// This shares 41 with SDI4, so it marks the top of the external range rather than a
        /// separate source, and formatting 41 may give either name.
        /// </summary>
        EP_LAST_EXTERNAL_SOURCE = 41,

        //APP Sources
        MAGICINFOS = 100,
        INTERNAL_USB = 101,
        URL_LAUNCHER = 102,
        SCREEN_MIRRORING = 103,
        WEB_BROWSER = 104,
        IWB = 105,
        BT_MUSICPLAYER = 106,
        PTP = 107,
        URL_LAUNCHER_HTV = 108,
        REMOTE_ACCESS = 109,
        MULTIVIEW = 110,
        SMARTVIEW_PLUS = 111,
        /// <summary>
        /// This shares 111 with SMARTVIEW_PLUS and marks the end of the app range in the same way.
        /// </summary>
        EP_LAST_APP = 111,
        ALL = 200,
        INVALID = 201,
    }
}
