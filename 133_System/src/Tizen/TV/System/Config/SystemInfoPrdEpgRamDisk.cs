namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Privet enum for SystemInfoPrdEpgRamDiskE
    /// </summary>
    public enum SystemInfoPrdEpgRamDisk : uint
    {
        /// <summary>
        /// End (2) is a bound for checking input, not a size; valid values are 0 and 1.
        /// </summary>
        SystemInfoEpgRamSize5mb = 0, /**< Size value for Epg. It could be changed. */
        SystemInfoEpgRamSize20mb = 1, /**< inuse */
        SystemInfoEpgRamSizeEnd = 2, /**< checking value */
    }
}
