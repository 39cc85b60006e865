namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Privet enum for SystemInfoMicroDimmingTypeE
    /// </summary>
    public enum SystemInfoMicroDimmingType : uint
    {
        /// <summary>
        /// Values 0 to 3 all describe 4112 support levels, while 4 and 5 are separate UHD dimming
        /// modes, 5x5 and 9x9.
        /// </summary>
        SystemInfoMicroDimmingNotSupport = 0, /**< 4112 not support. */
        SystemInfoMicroDimmingNormal = 1, /**< 4112 support. */
        SystemInfoMicroDimmingPro = 2, /**< 4112 support with Pro mode. */
        SystemInfoMicroDimmingUltimate = 3, /**< Japan lab request value. 4112 support with Pro mode. */
        SystemInfoUhdDimming = 4, /**< 5x5 */
        SystemInfoUhdDimmigPro = 5, /**< 9x9 */
    }
}
