namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Picture and Captain Position
    /// </summary>
    public enum PCPosition
    {
        /// <summary>
        /// Values are implicit from MoveUp = 0, one per step direction.
        /// </summary>
        MoveUp,
        MoveDown,
        MoveLeft,
        MoveRight,
    }
}
