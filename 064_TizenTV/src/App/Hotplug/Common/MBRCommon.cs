namespace Tizen.TV.App.Hotplug.Common
{
    /// <summary>
    /// MBR HDMI source type
    /// </summary>
    public enum MBR_SOURCE_HDMI
    {
        /* HDMI-1 */
        MBR_SOURCE_ENUM_HDMI1 = 0,

        /* HDMI-2 */
        MBR_SOURCE_ENUM_HDMI2 = 1,

        /* HDMI-3 */
        MBR_SOURCE_ENUM_HDMI3 = 2,

        /* HDMI-4 */
        MBR_SOURCE_ENUM_HDMI4 = 3,

        /* HDMI-5 */
        MBR_SOURCE_ENUM_HDMI5 = 4,

        /* HDMI-6 */
        MBR_SOURCE_ENUM_HDMI6 = 5,

        /// <summary>
        /// Upper bound equal to the count of HDMI entries, so valid indexes are 0 through 5.
        /// </summary>
        MBR_SOURCE_ENUM_MAX = 6
    };

    /// <summary>
    /// Values carry the HDMI number in the low digits, e.g. 0x80005 ends in 5 for HDMI 5.
    /// </summary>
    public enum MbrAvocInputSourcee
    {
        // HDMI_5
        AvocSourceHDMI5 = 0x80005,
        // HDMI_6
        AvocSourceHDMI6 = 0x80006,
    };

#region MBR
    public enum MBR_AVOC_GAME_MODE
    {
        MBR_AVOC_GAME_MODE_OFF,
        MBR_AVOC_GAME_MODE_ON,
        MBR_AVOC_GAME_MODE_AUTO,
        MBR_AVOC_GAME_MODE_ON_PIPELINE,
    };

    public enum DEVICE_DETECTOR_STATE
    {
        PORT_UNPLUGGED,
        PORT_PLUGGED_POWEROFF,
        PORT_FINDING,
        PORT_FAIL,
        PORT_COMPLETE
    };

    public enum DETECT_RESULT
    {
        DETECT_INIT,
        DETECT_SUCCESS,
        DETECT_FAIL,
        DETECT_ONGOING,
        DETECT_SUCCESS_STB,
        DETECT_SUCCESS_STB_NONEED_ONTV
    };

    public enum AUTO_DETECTION_STATUS
    {
        AUTO_DETECT_INITIALISE,
        // When you start detection, wait for 1 sec to wait until VOD's popup congirmation finishes.
        AUTO_DETECT_PREPARING,
        /// <summary>
        /// The order of these members sets their numeric values, so append new states rather than
        /// insert them.
        /// </summary>
        AUTO_DETECT_STARTED,
        AUTO_DETECT_STOPED,
        AUTO_DETECT_COMPLETED,
        AUTO_DETECT_STARTED_AFTER_STOPED
    };

        /// <summary>
        /// The numeric value follows the order of members; insert new values only at the end.
        /// </summary>
        public enum IDENTIFY_ITEM_STATUS
    {
        IDENTIFY_ITEM_INITIALISE,
        IDENTIFY_ITEM_COMPLETED,
        IDENTIFY_ITEM_COMPLETED_CAN_CONTROL,
        IDENTIFY_ITEM_STARTED,
        IDENTIFY_ITEM_STOPED,
        IDENTIFY_ITEM_FAILED,
        IDENTIFY_ITEM_CODESET_DOWNLOAD_FAILED,
        IDENTIFY_ITEM_NOT_PLUGGED,
        IDENTIFY_ITEM_MBR_SETTING,
        IDENTIFY_ITEM_PLUGGED_POWER_OFF,
        IDENTIFY_ITEM_PLUGGED_RECEIVER_ONLY,
        IDENTIFY_ITEM_PLUGGED_PC_FORCELY,
    };

    /// <summary>
    /// HDMICEC port types.
    /// </summary>
    public enum HDMICEC_PORT_TYPE
    {
        /// <summary>
        /// One-based, so HDMI 1 is 1 here but 0 in the source enum and the detector port index.
        /// </summary>
        HDMICEC_PORT_TYPE_INVALID = 0, /**< This enum type is an invalid parameter */
        HDMICEC_PORT_TYPE_HDMI1 = 1, /**< The value of the Input source has HDMI 1 */
        HDMICEC_PORT_TYPE_HDMI2 = 2, /**< The value of the Input source has HDMI 2 */
        HDMICEC_PORT_TYPE_HDMI3 = 3, /**< The value of the Input source has HDMI 3 */
        HDMICEC_PORT_TYPE_HDMI4 = 4, /**< The value of the Input source has HDMI 4 */
        HDMICEC_PORT_TYPE_HDMI5 = 5, /**< The value of the Input source has HDMI 5 */
        HDMICEC_PORT_TYPE_HDMI6 = 6, /**< The value of the Input source has HDMI 6 */
    }

    /// <summary>
    /// The enumeration of mbr invalid value
    /// </summary>
    public enum MBR_INVALID_VALUE
    {
        /// <summary>
        /// Several names share one value, e.g. CURRENT_DEVICE_INDEX and SELECTED_CODESET_INDEX are
        /// both -1, so a value alone cannot identify which meaning applies.
        /// </summary>
        DEVICE_INDEX_TV = -3,
        CURRENT_DEVICE_INDEX = -1,
        SELECTED_CODESET_INDEX = -1,
        INVALID_DEVICE_NUMBER = -2,
        INVALID_DEVICE_INDEX = -2,
        INVALID_DEVICE_TYPE = -2,
        INVALID_SETUPDEVICE_INFO = -2,
        INVALID_SOURCE_TYPE = -5,
        INVALID_CODESET_INDEX = -2,
        KEY_TV_INVALID = -1,
    }

    /// <summary>
    /// The wizard's source types of the HDMI ports (the values of GetHDMISourceByEnum) and of the
    /// PC on the USB-C input.
    /// </summary>
    public enum SetWizard
    {
        MBR_SOURCE_HDMI1 = 13,
        MBR_SOURCE_HDMI2 = 14,
        MBR_SOURCE_HDMI3 = 15,
        MBR_SOURCE_HDMI4 = 16,
        MBR_SOURCE_HDMI5 = 38,
        MBR_SOURCE_HDMI6 = 39,
        MBR_SOURCE_HDMI_PC = 41,
    }

    /// <summary>
    /// MBR device types a detected device is set up as (the MbrDeviceType numbers).
    /// </summary>
    public enum MBRTypeEnum
    {
        MBR_TYPE_STB = 0,
        MBR_TYPE_SOUNDBAR = 1,
        MBR_TYPE_BD = 2,
        MBR_TYPE_GAMING = 4,
    }

    /// <summary>
    /// The device type and MBR activity index a detected source name is stored with.
    /// </summary>
    public enum SOURCE_DETECTED_DEVICE_TYPE
    {
        COMMON = 0,
    }

    public enum SOURCE_DETECTED_INDEX
    {
        DISABLED = -1,
    }
#endregion MBR
}
