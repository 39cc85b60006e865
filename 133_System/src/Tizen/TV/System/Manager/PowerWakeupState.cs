namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Wake up state.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum PowerWakeupState
    {
        /// <summary>
        /// Normal.
        /// </summary>
        Normal,
        /// <summary>
        /// Picture off.
        /// </summary>
        PictureOFF,
        /// <summary>
        /// Background standby.
        /// </summary>
        BackgroundStandby
    }
}
