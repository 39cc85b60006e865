namespace Tizen.TV.Broadcast.Hybridcast.Types
{
    /// <summary>
    /// The live-content activity slot the service keys a request by, as the number the service
    /// sends under "activityID"; SlotUnknown when no slot was found.
    /// </summary>
    public enum LiveContentActivity
    {
        SlotUnknown = -1,
        // The slots the Live TV component (008) asks for: the channel being watched and the HbbTV app.
        CURRENT_CHANNEL_WATCHING,
        HBBTV,
        // The DVB slot the older overlay program (141) asks for.
        Dvb,
        // Names VRView (142) uses: the default slot (the channel being watched) and none.
        DEFAULT = CURRENT_CHANNEL_WATCHING, DeviceUnsupported = SlotUnknown,
    }
}
