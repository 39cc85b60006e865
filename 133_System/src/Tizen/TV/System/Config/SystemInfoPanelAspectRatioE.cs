namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Privet enum for SystemInfoPanelAspectRatioE
    /// </summary>
    public enum SystemInfoPanelAspectRatioE : uint
    {
        /// <summary>
        /// The values are indices, not ratios; for example 21x9 is stored as 2.
        /// </summary>
        SystemInfoPanelAspectRatio16x9 = 0, /**< 16x9 */
        SystemInfoPanelAspectRatio16x10 = 1, /**< 16x10 */
        SystemInfoPanelAspectRatio21x9 = 2, /**< 21x9 */
    }
}
