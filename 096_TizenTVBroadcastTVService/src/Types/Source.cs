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
        // Named by the ViewPlugin TV-service controller (127).
        INVALID_SOURCE = Undefined,
        // Named by the panel key app's source manager (078): its names of the sources above, then
        // sources of its own after the last number, and MAX for "none yet".
        DTV1 = TV,
        COMPONENT1 = COMP1,
        COMPONENT2 = COMP2,
        COMPONENT3 = COMP3,
        PC_RGB = PC1,
        PC_BNC = PC2,
        PC_DVI = PC3,
        HDMI1_DVI = DVI1,
        HDMI2_DVI = DVI2,
        HDMI3_DVI = DVI3,
        DP = DisplayPort,
        SVIDEO4 = Analog + 1,
        EX,
        EX1,
        HDMI1_PC,
        HDMI2_PC,
        HDMI3_PC,
        DVI_480P,
        DVI_480I,
        MAX = SOURCE_TYPE_NUM_MAX,
        // Named by the older panel key app (076).
        None = Undefined,
        Satellite = TV,
        Composite_AV1 = AV1,
        Composite_AV2 = AV2,
        Composite_AV3 = AV3,
        Component1 = COMP1,
        Component2 = COMP2,
        Component3 = COMP3,
        S_video1 = SVIDEO1,
        S_video2 = SVIDEO2,
        S_video3 = SVIDEO3,
        ARC1 = SCART1,
        ARC2 = SCART2,
        ARC3 = SCART3,
        InputMode_DO_NOT_USE = DVI_480I + 1,
        Anynet_Plus,
        // Named by the Setting package (006).
        SOURCE_MAX = SOURCE_TYPE_NUM_MAX,
        Tv = TV,
        HdmiOne = HDMI1,
        HdmiTwo = HDMI2,
        HdmiThree = HDMI3,
        HdmiFour = HDMI4,
        HdmiFive = HDMI5,
        HdmiSix = HDMI6,
        NotReady = DVI_480I + 1,
        DtvHdmiFive,
        DtvHdmiSix,
        // Names the Live TV component (008) uses: none yet, the HDBaseT and USB-C inputs, and a DVI input of the DTV
        // that has no number of its own here.
        NONE = Undefined, HDBaseT = HDBT, TypeC = USB_C,
        DVI_DTV = DtvHdmiSix + 1,
        // Named by the ViewPlugin Home tiles (139).
        Atv = TV,
        DTV = TV,
        Antenna = TV,
        Max = SOURCE_TYPE_NUM_MAX,
        SourceMax = SOURCE_TYPE_NUM_MAX,
    }
}
