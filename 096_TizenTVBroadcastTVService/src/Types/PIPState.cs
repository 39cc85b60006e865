namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// PIP State
    /// </summary>
    public enum PIPState
    {
        /// <summary>
        /// PipOff is 0, so a default PIPState means picture-in-picture is off.
        /// </summary>
        PipOff,
        PipOn
    }
}
