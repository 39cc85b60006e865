namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Supported feedback types.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum FeedbackType
    {
        /// <summary>
        /// None type.
        /// </summary>
        None = 0,
        /// <summary>
        /// Sound type.
        /// </summary>
        Sound = 1,
        /// <summary>
        /// Vibration type.
        /// </summary>
        Vibration = 2,
        /// <summary>
        /// End type.
        /// </summary>
        End = 3,
        /// <summary>
        /// LED type.
        /// </summary>
        LED = End,
    }
}
