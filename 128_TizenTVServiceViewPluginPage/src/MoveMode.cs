namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Defines move modes of the app window.
    /// </summary>
    public enum MoveMode
    {
        /// <summary>
        /// Defines a mode to move the app window in the screen.
        /// </summary>
        Move,
        /// <summary>
        /// Defines a mode to finish an app position move.
        /// </summary>
        Finish,
        /// <summary>
        /// Defines a mode to cancel an app position move.
        /// </summary>
        Cancel,
        // Names the ViewPlugin page (140) uses.
        Start, Done = Finish,
    }
}
