namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Information structure for poweroff result.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public struct PowerOffInfo
    {
        /// <summary>
        /// Reason.
        /// </summary>
        /// <since_tizen>3</since_tizen>
        public int reason;
        /// <summary>
        /// Type.
        /// </summary>
        /// <since_tizen>3</since_tizen>
        public int offType;
        /// <summary>
        /// In inactive mode.
        /// </summary>
        /// <since_tizen>3</since_tizen>
        public bool inactiveMode;
    }
}
