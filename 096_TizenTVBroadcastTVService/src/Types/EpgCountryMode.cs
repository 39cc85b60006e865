namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// The EPG country mode the TV is set to; USA and Mexico use the ATSC guide. A mode never set
    /// reads Unknown.
    /// </summary>
    public enum EpgCountryMode
    {
        Unknown = 0,
        USA = 1,
        Mexico = 2,
    }
}
