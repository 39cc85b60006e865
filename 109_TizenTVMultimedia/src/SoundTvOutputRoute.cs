/*
 * Sound output routes for the speaker selection; several names are aliases that share one value,
 * and Audio starts on TV_SPEAKER.
 */
namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The TV's sound output routes (the speaker selection), under the names its callers use.
    /// </summary>
    public enum SoundTvOutputRoute
    {
        INVAL = -1,
        OutputUnknown = INVAL,
        /// <summary>
        /// Numbering restarts at 0 here, so DIGITAL_OPTICAL is 1.
        /// </summary>
        TV_SPEAKER = 0,
        Speaker = TV_SPEAKER,
        DIGITAL_OPTICAL,
        ANALOG_1,
        ANALOG_2,
        HOME_THEATRE,
        USB_SPEAKER,
        MONOURAL_SPEAKER,
        STEREO_SPEAKER,
        WIRELESS_SPEAKER,
        USB,
        HDMI_ARC,
        SOUND_TV_OUTPUT_ROUTE_EXTERNAL_ARC = HDMI_ARC,
        /// <summary>
        /// An implicit value counts on from the alias before it, so HDMI is HDMI_ARC + 1 = 11.
        /// Adding a member above shifts every later value.
        /// </summary>
        HDMI,
        Hdmi = HDMI,
        BT_SPEAKER,
        BtSpeaker = BT_SPEAKER,
        TV_OUTPUT_BT,
        Bt = TV_OUTPUT_BT,
        BtQuavilorBuds,
        TV_OUTPUT_MULTIROOM,
        TV_OUTPUT_RECEIVER,
        TV_OUTPUT_WALL_CENTERMODE_RECEIVER,
        TV_OUTPUT_WALL_CENTERMODE_EXT_SPEAKER,
    }
}
