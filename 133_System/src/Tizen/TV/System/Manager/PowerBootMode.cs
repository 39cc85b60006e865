namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Boot mode.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum PowerBootMode
    {
        /// <summary>
        /// Undefind.
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// DTV mode.
        /// </summary>
        Mode_Dtv,
        /// <summary>
        /// APP mode.
        /// </summary>
        Mode_App
    }
}
