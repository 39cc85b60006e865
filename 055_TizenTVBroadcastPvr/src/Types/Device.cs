using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Tizen.TV.Broadcast.Pvr.Types
{
    /// @brief is enumeration of device type.
    public enum PsDevType : uint
    {
        /// @brief Error base
        None = 0,

        /// @brief Type USB device.
        USB = 1,
        /// @brief Type HDD device.
        HDD = 2,

        /// @brief Type PTP device.
        PTP = 3,
        /// @brief Type DLNA device.
        DLNA = 4,
        /// @brief Type Embedded Flash Storage.
        Flash = 5,
        /// @brief Type MTP device.
        MTP = 6,

        /// @brief ODD disk base.
        ODD = 7,
        /// @brief ODD Audio CD
        ODDCDDA = 8,
        /// @brief ODD VCD CD
        ODDVCD = 9,
        /// @brief ODD DVD Video
        ODDDVDVideo = 10,
        /// @brief ODD BD-ROM
        ODDBDRom = 11,
        /// @brief ODD BD-R/BD-RE
        ODDBDRe = 12,
        /// @brief ODD Data CD/DVD/BD
        ODDData = 13,

        ///@ipod
        Ipod = 14,

        /// <summary>
        /// The value sits between Ipod and Sconnect, and all members below 101 are local or
        /// attached devices; the SNS entries start at 101.
        /// </summary>
        Moip = 15,
        /// @brief SCONNECT
        Sconnect = 16,

        /// @brief SNS(Social Network Service) base.
        SnsPicasa = 101,
        /// @brief SNS Facebook
        SnsFacebook = 102,
        /// @brief SNS Cloud Storage
        SnsCloudsStorage = 103,
        /// @brief SNS N-Drive
        SnsNDrive = 104,
        /// @brief SNS Family Story
        SnsFamilyStory = 105,
        /// @brief SNS Flicker
        SnsFlicker = 106,
        /// @brief SNS Family HUb
        SnsFamilyHub = 107,

        /// @brief Max of device type
        Max = 108
    }

    /// @brief Information of device
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Description("@So : /usr/lib/libpvr-service-api.so@Function : get_size_of_device_info")]
    public struct PsDeviceInfo
    {
        /// @brief Type of device
        public PsDevType deviceType;
        /// @brief Format of device file system
        public PsFsType fileFormat;
        /// @brief Device name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string deviceName;
        /// @brief product name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string productName;
        /// @brief Mount path
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string mntPath;
        /// @brief Size of total disk size(KB)
        public long totalDisk;
        /// @brief Size of available disk size(KB)
        public long availableDisk;
    }
}
