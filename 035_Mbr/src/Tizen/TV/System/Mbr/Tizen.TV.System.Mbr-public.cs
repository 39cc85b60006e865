using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.System.Mbr
{
    /// <summary>
    /// Defines the ParamTypeMax.
    /// </summary>
    public enum ParamTypeMax
    {
        /// <summary>
        /// the MaxParamTypeLongMax
        /// </summary>
        MaxParamTypeLongMax = 10,
        /// <summary>
        /// the MaxParamTypeStringMax
        /// </summary>
        MaxParamTypeStringMax = 100,
        /// <summary>
        /// the MaxParamTypePointerMax
        /// </summary>
        MaxParamTypePointerMax = 4
    };

    /// <summary>
    /// Defines the ReceiveType.
    /// </summary>
    public enum ReceiveType
    {
        /// <summary>
        /// for application
        /// </summary>
        AppRegisterMBREvent = 1,

        /// <summary>
        /// for service
        /// </summary>
        ServiceRegisterMBREvent = 2,
        // Names the CoBA engine's MBR manager (120) uses.
        NumAll = AppRegisterMBREvent | ServiceRegisterMBREvent,
        // Names the wizard's hotplug activity (064) uses.
        WIZARD_MBR_EVENT_RECEIVED = AppRegisterMBREvent,
    };

    /// <summary>
    /// Defines the MBREventCallBack.
    /// </summary>
    /// <param name="userData">the userData<see cref="IntPtr"/></param>
    /// <param name="eventData">the eventData<see cref="string"/></param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void MBREventCallBack(IntPtr userData, string eventData);

    /// <summary>
    /// Defines the MbrEventMessage.
    /// </summary>
    public enum MbrEventMessage
    {
        /// <summary>
        /// the EventMessageMin
        /// </summary>
        EventMessageMin = 4096,
        /// <summary>
        /// the MessageActivityModified
        /// </summary>
        MessageActivityModified,
        /// <summary>
        /// the MessageSendChannelInfo
        /// </summary>
        MessageSendChannelInfo,
        /// <summary>
        /// the MessageActivityCreateStatus
        /// </summary>
        MessageActivityCreateStatus,
        /// <summary>
        /// the MessageOnTVActivityDeleted
        /// </summary>
        MessageOnTVActivityDeleted,
        /// <summary>
        /// the MessageInfoChangeDone
        /// </summary>
        MessageInfoChangeDone,
        /// <summary>
        /// the MessageServicePrepared
        /// </summary>
        MessageServicePrepared,
        /// <summary>
        /// the MessageServiceTerminated
        /// </summary>
        MessageServiceTerminated,
        /// <summary>
        /// the MessageServiceModeChanged
        /// </summary>
        MessageServiceModeChanged,
        /// <summary>
        /// the MessageServiceReady
        /// </summary>
        MessageServiceReady,
        // Names the CoBA engine's MBR manager (120) uses.
        MBR_NFY_SRC_MAP_LIST_UPDATE = MessageActivityModified,
        MBR_NFY_SRC_INFO_MODIFY = MessageInfoChangeDone,
        MBR_NFY_SET_SVC = MessageSendChannelInfo,
        MBR_NFY_USER_POWERSYNC = 4200,
        MBR_NFY_POWERSYNC_TO_ALL_AUDIO_DEVICES = 4201,
        // Names the wizard's hotplug activity (064) uses.
        WIZARD_MBR_EVENT_MBR_ACTIVITY_DATABASE = MessageActivityModified,
    };

    /// <summary>
    /// Defines the MBRSettingType.
    /// </summary>
    public enum MBRSettingType
    {
        /// <summary>
        /// the ManualOBE
        /// </summary>
        ManualOBE,
        /// <summary>
        /// the MBRIndependenceSetting
        /// </summary>
        MBRIndependenceSetting,
        /// <summary>
        /// the AutoOBE
        /// </summary>
        AutoOBE,
        /// <summary>
        /// the Hotplug
        /// </summary>
        Hotplug,
        // Names the wizard's hotplug activity (064) uses.
        SETTING_TYPE_INTERNAL = Hotplug,
    };
}
