namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Available File stystem types.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum FsTypeE : uint
    {
        /// <summary>
        /// VFAT.
        /// </summary>
        FS_VFAT,
        /// <summary>
        /// EXFAT.
        /// </summary>
        FS_EXFAT,
        /// <summary>
        /// EXT4.
        /// </summary>
        FS_EXT4,
        /// <summary>
        /// NTFS.
        /// </summary>
        FS_NTFS,
        /// <summary>
        /// Unknown.
        /// </summary>
        FS_UNKNOWN = 0x00000063U
    };
}
