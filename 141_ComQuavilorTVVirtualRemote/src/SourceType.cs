/*
 * Numeric codes for input sources, with Undefined at -1. The values are not contiguous, so casting
 * an integer gives a named member only for the listed codes; for example, 4 matches no member.
 */
namespace Com.Quavilor.TV.VirtualRemote
{
    public enum SourceType : int
    {
        Undefined = -1,
        TV = 0,
        AV1 = 1,
        AV2 = 2,
        AV3 = 3,
        COMP1 = 7,
        COMP2 = 8,
        COMP3 = 9,
        HDMI1 = 13,
        HDMI2 = 14,
        HDMI3 = 15,
        HDMI4 = 16,
        PLAYBACK = 29,
        DISPLAYPORT = 33,
        HDMI5 = 38,
        HDMI6 = 39,
        HDMIPBP = 40,
        USB_C = 41,
        USB = 53,
        PTP = 55,
        DLNA = 56,
        RVU = 57,
        WIDI = 59,
        USBCAM = 67,
        REMOTEWORKSPACE = 100000,
    }
}
