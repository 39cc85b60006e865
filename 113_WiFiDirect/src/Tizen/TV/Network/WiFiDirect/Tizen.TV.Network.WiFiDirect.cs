using System;
using Tizen.Network.WiFiDirect;

namespace Tizen.TV.Network.WiFiDirect
{
    /// <summary>
    /// Enumeration for WiFi Direct Device Type.
    /// </summary>
    public enum WiFiDirectQuavilorDeviceType
    {
        /// <summary>
        /// Invalid device type.
        /// </summary>
        DeviceTypeNone = 0,
        /// <summary>
        /// Phone device type.
        /// </summary>
        DeviceTypePhone,
        /// <summary>
        /// Tablet device type.
        /// </summary>
        DeviceTypeTablet,
        /// <summary>
        /// Wearable device type.
        /// </summary>
        DeviceTypeWearable,
        /// <summary>
        /// PC device type.
        /// </summary>
        DeviceTypePC,
        /// <summary>
        /// Accessory device type.
        /// </summary>
        DeviceTypeAccessory,
        /// <summary>
        /// TV device type.
        /// </summary>
        DeviceTypeTV,
        /// <summary>
        /// AV device type.
        /// </summary>
        DeviceTypeAV,
        /// <summary>
        /// Signage device type.
        /// </summary>
        DeviceTypeSignage,
        /// <summary>
        /// Refrigerator device type.
        /// </summary>
        DeviceTypeRefrigerator,
        /// <summary>
        /// Washer device type.
        /// </summary>
        DeviceTypeWasher,
        /// <summary>
        /// Dryer device type.
        /// </summary>
        DeviceTypeDryer,
        /// <summary>
        /// Floor AC device type.
        /// </summary>
        DeviceTypeFloorAC,
        /// <summary>
        /// Room AC device type.
        /// </summary>
        DeviceTypeRoomAC,
        /// <summary>
        /// System AC device type.
        /// </summary>
        DeviceTypeSystemAC,
        /// <summary>
        /// Air purifier device type.
        /// </summary>
        DeviceTypeAirFurifier,
        /// <summary>
        /// Oven device type.
        /// </summary>
        DeviceTypeOven,
        /// <summary>
        /// Range device type.
        /// </summary>
        DeviceTypeRange,
        /// <summary>
        /// Robot vacuum device type.
        /// </summary>
        DeviceTypeRobotVacuum,
        /// <summary>
        /// Smarthome device type.
        /// </summary>
        DeviceTypeSmarthome,
        /// <summary>
        /// Printer device type.
        /// </summary>
        DeviceTypePrinter,
        /// <summary>
        /// Headphone device type.
        /// </summary>
        DeviceTypeHeadphone,
        /// <summary>
        /// Speaker device type.
        /// </summary>
        DeviceTypeSpeaker,
        /// <summary>
        /// Monitor device type.
        /// </summary>
        DeviceTypeMonitor,
        /// <summary>
        /// EBoard device type.
        /// </summary>
        DeviceTypeEBoard,
        /// <summary>
        /// Internet of Things device type.
        /// </summary>
        DeviceTypeIoT,
        /// <summary>
        /// Camera device type.
        /// </summary>
        DeviceTypeCamera,
        /// <summary>
        /// Camcorder device type.
        /// </summary>
        DeviceTypeCamcorder,
    }

    /// <summary>
    /// Enumeration for WiFi Direct Device icon.
    /// </summary>
    public enum WiFiDirectQuavilorDeviceIcon
    {
        /// <summary>
        /// Default phone device icon.
        /// </summary>
        DeviceIconPhoneDefault = 0,
        /// <summary>
        /// Galaxy S6 phone device icon.
        /// </summary>
        DeviceIconPhoneGalaxyS6 = 1,
        /// <summary>
        /// Default tablet device icon.
        /// </summary>
        DeviceIconTabletDefault = 0,
        /// <summary>
        /// Tab S2 tablet device icon.
        /// </summary>
        DeviceIconTabletTabS2 = 1,
        /// <summary>
        /// Default wearable device icon.
        /// </summary>
        DeviceIconWearableDefault = 0,
        /// <summary>
        /// Gear S3 wearable device icon.
        /// </summary>
        DeviceIconWearableGearS3 = 1,
        /// <summary>
        /// Default PC device icon.
        /// </summary>
        DeviceIconPCDefault = 0,
        /// <summary>
        /// Desktop 7 PC device icon.
        /// </summary>
        DeviceIconPCDesktop7 = 1,
        /// <summary>
        /// Notebook 9 lite PC device icon.
        /// </summary>
        DeviceIconPCNotebook9Lite = 2,
        /// <summary>
        /// Default Accessory device icon.
        /// </summary>
        DeviceIconAccessoryDefault = 0,
        /// <summary>
        /// SActionMouse accessory device icon.
        /// </summary>
        DeviceIconAccessorySActionMouse = 1,
        /// <summary>
        /// Gamepad accessory device icon.
        /// </summary>
        DeviceIconAccessoryGamepad = 2,
        /// <summary>
        /// BTKeyboard accessory device icon.
        /// </summary>
        DeviceIconAccessoryBTKeyboard = 3,
        /// <summary>
        /// Default TV device icon.
        /// </summary>
        DeviceIconTVDefault = 0,
        /// <summary>
        /// Series 9 TV device icon.
        /// </summary>
        DeviceIconTVSeries9 = 1,
        /// <summary>
        /// Default AV device icon.
        /// </summary>
        DeviceIconAVDefault = 0,
        /// <summary>
        /// H750 Soundbar AV device icon.
        /// </summary>
        DeviceIconAVSoundbarH750 = 1,
        /// <summary>
        /// 360 R7 AV device icon.
        /// </summary>
        DeviceIconAV360R7 = 2,
        /// <summary>
        /// M7 AV device icon.
        /// </summary>
        DeviceIconAVM7 = 3,
        /// <summary>
        /// UHD Blueray K8500 AV device icon.
        /// </summary>
        DeviceIconAVUHDBluerayK8500 = 4,
        /// <summary>
        /// Default Signage device icon.
        /// </summary>
        DeviceIconSignageDefault = 0,
        /// <summary>
        /// QMD Series Signage device icon
        /// </summary>
        DeviceIconSignageQMDSeries = 1,
        /// <summary>
        /// Default Refrigerator device icon.
        /// </summary>
        DeviceIconRefrigeratorDefault = 0,
        /// <summary>
        /// Quavilor Refrigerator device icon.
        /// </summary>
        DeviceIconRefrigeratorQuavilor = 1,
        /// <summary>
        /// Default Washer device icon.
        /// </summary>
        DeviceIconWasherDefault = 0,
        /// <summary>
        /// Quavilor Washer device icon.
        /// </summary>
        DeviceIconWasherQuavilor = 1,
        /// <summary>
        /// Default Dryer device icon.
        /// </summary>
        DeviceIconDryerDefault = 0,
        /// <summary>
        /// Quavilor Dryer device icon.
        /// </summary>
        DeviceIconDryerQuavilor = 1,
        /// <summary>
        /// Default FloorAC device icon.
        /// </summary>
        DeviceIconFloorACDefault = 0,
        /// <summary>
        /// Quavilor FloorAC device icon.
        /// </summary>
        DeviceIconFloorACQuavilor = 1,
        /// <summary>
        /// Default RoomAC device icon.
        /// </summary>
        DeviceIconRoomACDefault = 0,
        /// <summary>
        /// Quavilor RoomAC device icon.
        /// </summary>
        DeviceIconRoomACQuavilor = 1,
        /// <summary>
        /// Default System AC device icon.
        /// </summary>
        DeviceIconSystemACDefault = 0,
        /// <summary>
        /// Quavilor System AC device icon.
        /// </summary>
        DeviceIconSystemACQuavilor = 1,
        /// <summary>
        /// Air purifier default device icon.
        /// </summary>
        DeviceIconAirPurifierDefault = 0,
        /// <summary>
        /// Air purifier quavilor device icon.
        /// </summary>
        DeviceIconAirPurifierQuavilor = 1,
        /// <summary>
        /// Default Oven device icon.
        /// </summary>
        DeviceIconOvenDefault = 0,
        /// <summary>
        /// Quavilor Oven device icon.
        /// </summary>
        DeviceIconOvenQuavilor = 1,
        /// <summary>
        /// Default Range device icon.
        /// </summary>
        DeviceIconRangeDefault = 0,
        /// <summary>
        /// Quavilor Range device icon.
        /// </summary>
        DeviceIconRangeQuavilor = 1,
        /// <summary>
        /// Default Robot vacuum device icon.
        /// </summary>
        DeviceIconRobotVacuumDefault = 0,
        /// <summary>
        /// Quavilor Robot vacuum device icon.
        /// </summary>
        DeviceIconRobotVacuumQuavilor = 1,
        /// <summary>
        /// Default Smarthome device icon.
        /// </summary>
        DeviceIconSmartHomeDefault = 0,
        /// <summary>
        /// SmartHome SleepSence device icon.
        /// </summary>
        DeviceIconSmartHomeSleepSence = 1,
        /// <summary>
        /// Default Printer device icon.
        /// </summary>
        DeviceIconPrintDefault = 0,
        /// <summary>
        /// Printer Quavilor M457x device icon.
        /// </summary>
        DeviceIconPrinterQuavilorM457x = 1,
        /// <summary>
        /// Default headphone device icon.
        /// </summary>
        DeviceIconHeadphoneDefault = 0,
        /// <summary>
        /// Headphone LevelU device icon.
        /// </summary>
        DeviceIconHeadphoneLevelU = 1,
        /// <summary>
        /// Headphone Mono device icon.
        /// </summary>
        DeviceIconHeadphoneMono = 2,
        /// <summary>
        /// Default Speaker device icon.
        /// </summary>
        DeviceIconSpeakerDefault = 0,
        /// <summary>
        /// Speaker LevelBox device icon.
        /// </summary>
        DeviceIconSpeakerLevelBox = 1,
        /// <summary>
        /// Default Monitor device icon.
        /// </summary>
        DeviceIconMonitorDefault = 0,
        /// <summary>
        /// Monitor Quavilor65 device icon.
        /// </summary>
        DeviceIconMonitorQuavilor65 = 1,
        /// <summary>
        /// Default Eboard device icon.
        /// </summary>
        DeviceIconEboardDefault = 0,
        /// <summary>
        /// Eboard Quavilor65 device icon.
        /// </summary>
        DeviceIconEboardQuavilor65 = 1,
        /// <summary>
        /// Default IoT device icon.
        /// </summary>
        DeviceIconIoTDefault = 0,
        /// <summary>
        /// IoT Quavilor Connect device icon.
        /// </summary>
        DeviceIconIoTQuavilorConnect = 1,
        /// <summary>
        /// Default camera device icon.
        /// </summary>
        DeviceIconCameraDefault = 0,
        /// <summary>
        /// Default camcorder device icon.
        /// </summary>
        DeviceIconCamcorderDefault = 0,
    }
}
