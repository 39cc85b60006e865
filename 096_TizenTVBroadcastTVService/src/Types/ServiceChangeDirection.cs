namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Service Change Direction
    /// </summary>
    public enum ServiceChangeDirection
    {
        /// <summary>
        /// None is 0, so a default value means no change direction.
        /// </summary>
        None,
        Direct,
        Up,
        Down
    }
}
