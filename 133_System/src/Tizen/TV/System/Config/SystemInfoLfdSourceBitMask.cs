namespace Tizen.TV.System.Config
{

    using global::System;

    /// <summary>
    /// Source supported by the product.
    /// </summary>
    [Flags]
    public enum SystemInfoLfdSourceBitMask : uint
    {
        /// <summary>
        /// These are bit flags, so a source set is a combination of bits; for example Hdmi1 | Hdmi2
        /// is 0x18.
        /// </summary>
        SystemInfoLfdSourceNone = 0x00000000, /**< Even Hidden Item is not supported */
        SystemInfoLfdSourceVga = 0x00000001, /**< VGA */
        SystemInfoLfdSourceRf = 0x00000002, /**< RF */
        SystemInfoLfdSourceDvi = 0x00000004, /**< DVI */
        SystemInfoLfdSourceHdmi1 = 0x00000008, /**< HDMI1 */
        SystemInfoLfdSourceHdmi2 = 0x00000010, /**< HDMI2 */
        SystemInfoLfdSourceDp = 0x00000020, /**< DP */
        SystemInfoLfdSourceOps = 0x00000040, /**< OPS */
        SystemInfoLfdSourceMagicInfo = 0x00000080, /**< MagicInfo */
        SystemInfoLfdSourceUniplayer = 0x00000100, /**< Uniplayer */
        /// <summary>
        /// All sets bits 0 to 15, which covers the nine named bits and seven unnamed bits as well.
        /// A mask compared with All must have every one of those bits set.
        /// </summary>
        SystemInfoLfdSourceAll = 0x0000FFFF, /**< Show All Item */
    }
}
