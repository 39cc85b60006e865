namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Access control of a service; NoLimit is a service that is neither locked nor blocked.
    /// </summary>
    public enum ServiceAccessCtrl
    {
        NoLimit = 0,
    }
}
