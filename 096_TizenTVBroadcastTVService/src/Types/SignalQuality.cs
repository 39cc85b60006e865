namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Signal Quality
    /// </summary>
    public enum SignalQuality
    {
        /// <summary>
        /// Bad is 0, so an unset SignalQuality reads as Bad.
        /// </summary>
        Bad,
        Good
    }
}
