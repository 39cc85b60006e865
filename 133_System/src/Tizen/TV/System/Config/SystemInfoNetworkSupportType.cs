namespace Tizen.TV.System.Config
{

    using global::System;

    /// <summary>
    /// Network support type info.
    /// </summary>
    [Flags]
    public enum SystemInfoNetworkSupportType : uint
    {
        /// <summary>
        /// These are bit flags, so several network types can be reported at once; for example Wired
        /// | WifiInternal is 0x5.
        /// </summary>
        SystemInfoNetworkSupportNone = 0x00000000,  /**< Network Not Support */
        SystemInfoNetworkSupportWired = 0x00000001,  /**< Wired LAN Support */
        SystemInfoNetworkSupportWifiExternal = 0x00000002,  /**< External Wi-Fi Support */
        SystemInfoNetworkSupportWifiInternal = 0x00000004,  /**< Internal Wi-Fi Support */
        SystemInfoNetworkSupportCellular = 0x00000008,  /**< Cellular Network Supported*/
    }
}
