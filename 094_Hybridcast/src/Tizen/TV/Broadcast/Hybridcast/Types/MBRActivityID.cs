namespace Tizen.TV.Broadcast.Hybridcast.Types
{
    /// <summary>
    /// The activity id the service allocates for a source, as the number it sends under
    /// "activityID"; MBR_ACTIVITY_ID_UNKNOWN when none was given.
    /// </summary>
    public enum MBRActivityID
    {
        MBR_ACTIVITY_ID_UNKNOWN = -1,
    }
}
