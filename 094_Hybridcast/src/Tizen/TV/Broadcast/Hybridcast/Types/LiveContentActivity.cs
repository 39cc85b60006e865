namespace Tizen.TV.Broadcast.Hybridcast.Types
{
    /// <summary>
    /// The live-content activity slot the service keys a request by, as the number the service
    /// sends under "activityID"; SlotUnknown when no slot was found.
    /// </summary>
    public enum LiveContentActivity
    {
        SlotUnknown = -1,
    }
}
