namespace Tizen.TV.Broadcast.TVService.API.Exception
{
    /// <summary>
    /// What a TV-service call returns: 0 when it succeeded, -1 when the call could not run.
    /// </summary>
    public enum Result
    {
        INTERNAL_ERROR = -1,
        OK = 0,
    }
}
