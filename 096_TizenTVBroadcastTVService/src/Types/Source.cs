namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Source values the broadcasting receiver device can refer to.\n
    /// </summary>
    public enum Source
    {
        /// <summary>
        /// Undefined is -1, so 0 already means TV. A zero-initialised Source is TV, not Undefined.
        /// </summary>
        Undefined = -1, /**< Undefined Source. Neither broadcast nor audio/video input.*/
        TV = 0, /**< TV Source */
        AV1, /**< AV Input */
        AV2,
        AV3,
        SVIDEO1,
        SVIDEO2,
        SVIDEO3,
        COMP1,
        COMP2,
        COMP3,
        PC1,
        PC2,
        PC3,
        /// <summary>
        /// Values are implicit, so HDMI1 is 13 and HDMI4 is 16. HDMI5, HDMI6, HDMI7 and HDMI8 sit
        /// much later, so HDMI inputs can't be found by a contiguous range check.
        /// </summary>
        HDMI1,
        HDMI2,
        HDMI3,
        HDMI4,
        SCART1,
        SCART2,
        SCART3,
        DVI1,
        DVI2,
        DVI3,
        SourceDualViewDTV, /**< Dual view source */
        SourceDualViewHDMI,
        SourceDualViewAV,
        SourceDualViewSCART,
        SourceDualViewCOMP,
        SourceDualViewPC,
        Playback, /**< Playback source */
        Analysis, /**< Analysis source, used only for Analysis */
        HybridTV, /**< Connection source */
        MagicInfo, /**< Device Magic Info */
        DisplayPort, /**< DisplayPort */
        OPS, /**< Device OPS */
        HDBT, /**< Device HDBT */
        PlaybackAV, /**< It's set only to DSP, it's not a real source, just a source used for playback video on the composite path. It shouldn't appear in MW code */
        Multiscreen, /**< External multiscreen post processing device */
        /// <summary>
        /// HDMI5 is 38. New sources must be added just before SOURCE_TYPE_NUM_MAX so that existing
        /// values don't move.
        /// </summary>
        HDMI5,
        HDMI6,
        HDMIPBP, /**< HDMI source for PBP */
        USB_C, /**< USB C source */
        SDI1, /**< SDI source */
        SDI2, /**< SDI source */
        SDI3, /**< SDI source */
        SDI4, /**< SDI source */
        HDMI7,
        HDMI8,
        /// <summary>
        /// Equals the number of real sources, 48, because TV starts at 0. It is a count for sizing
        /// and bounds checks, not a selectable source.
        /// </summary>
        SOURCE_TYPE_NUM_MAX,
        // Named by the CoBA engine's source and TV-service managers (120); they stand after the
        // last member so that no value above changes.
        Dvi4 = 100,
        Spdif,
        Digital,
        Analog,
    }
}
