namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Available Disk types.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum DiskTypeE : uint
    {
        /// <summary>
        /// Local disk.
        /// </summary>
        DISKTYPE_ATA,
        /// <summary>
        /// USB device.
        /// </summary>
        DISKTYPE_USB,
        /// <summary>
        /// Unknown.
        /// </summary>
        DISKTYPE_UNKNOWN = 0x00000063U
    };
}
