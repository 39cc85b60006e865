namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Off type.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum PowerOffType
    {
        /// <summary>
        /// No power off.
        /// </summary>
        NoPowerOff,
        /// <summary>
        /// Power off.
        /// </summary>
        PowerOff,
        /// <summary>
        /// Restart.
        /// </summary>
        ReStart
    }
}
