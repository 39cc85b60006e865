namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Rectangle position
    /// </summary>
    public enum Position
    {
        /// <summary>
        /// Values are implicit from TopLeft = 0, which makes Custom 5 and Default 6.
        /// </summary>
        TopLeft, ///< TV Display Menu: Top Left
        TopRight, ///< TV Display Menu: Top Right
        BottomRight, ///< TV Display Menu: Bottom Right
        BottomLeft, ///< TV Display Menu: Bottom Left
        MiddleLeft, ///< TV Display Menu: Middle Left
        Custom, ///< TV Display Menu: Custom
        Default, ///< Update Position directly and rest to default
    }
}
