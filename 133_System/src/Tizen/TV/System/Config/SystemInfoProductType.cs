namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Product type.
    /// </summary>
    public enum SystemInfoProductType : uint
    {
        /// <summary>
        /// These are fixed codes from 0 to 8. Hotel TV (8) is its own product type, separate from
        /// the TV type (0).
        /// </summary>
        SystemInfoProductTypeTv = 0, /**< Main TV */
        SystemInfoProductTypeMonitor = 1, /**< TV Monitor */
        SystemInfoProductTypeBd = 2, /**< Blu Ray Disk */
        SystemInfoProductTypeProjector = 3, /**< Projector */
        SystemInfoProductTypeLfd = 4, /**< TV Large Format Display */
        SystemInfoProductTypeSmd = 5, /**< Signage Main Display */
        SystemInfoProductTypeNetworkAudio = 6, /**< Network audio system */
        SystemInfoProductTypeSoundbar = 7, /**< Sound bar */
        SystemInfoProductTypeHtv = 8, /**< Hotel TV */
    }
}
