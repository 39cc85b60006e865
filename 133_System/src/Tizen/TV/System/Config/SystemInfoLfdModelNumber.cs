namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Privet enum for SystemInfoLfdModelNumberE
    /// </summary>
    public enum SystemInfoLfdModelNumber : uint
    {
        /// <summary>
        /// The numbers are not in order: Tizen is 105 and Outdoor is 102, and no other numbers are
        /// named.
        /// </summary>
        SystemInfoLfdModelNumTizen = 105, /**< LFD TIZEN 2017 Model */
        SystemInfoLfdModelNumTizenOutdoor = 102, /**< LFD TIZEN 2017 Outdoor Model */
    }
}
