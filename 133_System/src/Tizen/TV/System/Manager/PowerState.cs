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
        SuspendStandby,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        Active = Normal,
        PM_NORMAL = Normal,
        PM_SCREEN_DIM = PictureOff,
        Suspend = SuspendStandby,
        DeepSuspend = Standby,
        SaveSuspendPower = Off,
    }
}
