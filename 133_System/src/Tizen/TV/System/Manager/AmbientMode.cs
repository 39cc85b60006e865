namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Ambient modes.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum AmbientMode
    {
        /// <summary>
        /// Turn ambient mode off.
        /// </summary>
        Off,
        /// <summary>
        /// Turn ambient mode on in high power mode.
        /// </summary>
        FullPower,
        /// <summary>
        /// Turn ambient mode on in low power mode.
        /// </summary>
        LowPower,
        /// <summary>
        /// Turn ambient mode on in suspend mode.
        /// </summary>
        Suspend,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        On = FullPower,
        Screen = FullPower,
    };

    /// <summary>
    /// Ambient modes types.
    /// </summary>
    /// <since_tizen>6</since_tizen>
    public enum AmbientModeType
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Screen.
        /// </summary>
        Screen = 0x00000001,
        /// <summary>
        /// LPM Default.
        /// </summary>
        LPM_DEFAULT = 0x00000002,
        /// <summary>
        /// TV Frame.
        /// </summary>
        FRAME_TV = 0x00000004,
        /// <summary>
        /// Sero.
        /// </summary>
        SERO = 0x00000008,
        /// <summary>
        /// Ambient On Talking Screenoff.
        /// </summary>
        AOT_NOSCREEN = 0x00000020,
        /// <summary>
        /// Including all modes.
        /// </summary>
        ALL = 0X7fffffff,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        None = Undefined,
        Artmode = FRAME_TV,
    }
}
