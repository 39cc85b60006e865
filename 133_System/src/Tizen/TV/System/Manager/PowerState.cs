namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Power state.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum PowerState
    {
        /// <summary>
        /// Normal.
        /// </summary>
        Normal,
        /// <summary>
        /// PictureOff.
        /// </summary>
        PictureOff,
        /// <summary>
        /// Standby.
        /// </summary>
        Standby,
        /// <summary>
        /// Off.
        /// </summary>
        Off,
        /// <summary>
        /// Suspend Standby.
        /// </summary>
        SuspendStandby
    }
}
