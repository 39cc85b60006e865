namespace Tizen.TV.Application.Window
{
    /// <summary>
    /// The action a <see cref="VirtualKey"/> sends with a key code.
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// The key goes down.
        /// </summary>
        KeyDown = 0,
        /// <summary>
        /// Same as KeyDown.
        /// </summary>
        Press = KeyDown,
        /// <summary>
        /// Same as KeyDown.
        /// </summary>
        ActionPress = KeyDown,
        /// <summary>
        /// The key comes up.
        /// </summary>
        KeyUp = 1,
        /// <summary>
        /// Same as KeyUp.
        /// </summary>
        Release = KeyUp,
        /// <summary>
        /// Same as KeyUp.
        /// </summary>
        KeyRelease = KeyUp,
        /// <summary>
        /// One complete press: the key goes down and comes up.
        /// </summary>
        KeyPress = 2,
    }
}
