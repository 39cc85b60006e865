namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Privet enum for SystemInfoMicroDimmingBlkSizeE
    /// </summary>
    public enum SystemInfoMicroDimmingBlkSize : uint
    {
        /// <summary>
        /// Start (0) and End (6) are range sentinels: valid block sizes are 1 to 5, with Start
        /// excluded and End exclusive.
        /// </summary>
        SystemInfoMicroDimmingBlockSizeStart = 0, /**< start value. set 1 on STB2.0 */
        SystemInfoMicroDimming2412 = 1, /**< 2412 */
        SystemInfoMicroDimming2424 = 2, /**< 2424 */
        SystemInfoMicroDimming2430 = 3, /**< 2430 */
        SystemInfoMicroDimming2436 = 4, /**< 2436 */
        SystemInfoMicroDimming2448 = 5, /**< 2448 */
        SystemInfoMicroDimmingBlockSizeEnd = 6, /**< end value for checking input range */
    }
}
