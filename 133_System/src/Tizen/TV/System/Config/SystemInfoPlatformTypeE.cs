namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Privet enum for SystemInfoPlatformTypeE
    /// </summary>
    public enum SystemInfoPlatformTypeE : uint
    {
        /// <summary>
        /// Only Full (0) and Entry (1) are defined.
        /// </summary>
        SystemInfoPlatformTypeFull = 0, /**< HighEnd Chip */
        SystemInfoPlatformTypeEntry = 1, /**< Entry Chip */
        Lite = SystemInfoPlatformTypeEntry, /**< the name the apps use for Entry */
        LITE = SystemInfoPlatformTypeEntry,
    }
}
