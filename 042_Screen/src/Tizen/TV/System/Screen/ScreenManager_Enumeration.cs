using System.Runtime.InteropServices;

namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// This is enumeration of ambientapp/lifestyleapps' terminate reason
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum ScreenManagerAmbientappTerminateReason : uint
    {
        /// <summary>
        /// Reserved value
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientappTerminateReasonNone            = 0,

        /// <summary>
        /// Paused by lifestyle-service
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientappTerminateReasonPaused          = 0,

        /// <summary>
        /// Home/Power/Smart remocon key press or lifestyle-app's request
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientappTerminateReasonItself          = 1,

        /// <summary>
        /// Media/Multiview Key press
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientappTerminateReasonByMultiviewKey = 2
    };


    /// <summary>
    /// This is enumeration of lifestyle app type
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum ScreenManagerLifestyleAppType : uint
    {
        /// <summary>
        /// Reserved value
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        None      = 0,

        /// <summary>
        /// Ambient app
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Ambient   = 1,

        /// <summary>
        /// Frame app
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Frame     = 2,

        /// <summary>
        /// Sero app
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Sero      = 3,

        /// <summary>
        /// Tlog app
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Tlog      = 4
    };

    /// <summary>
    /// ScreenManagerAmbientOfftimerSettingValue
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum ScreenManagerAmbientOfftimerSettingValue : uint
    {
        /// <summary>
        /// ScreenManagerAmbientOfftimerSettingValueOff
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientOfftimerSettingValueOff = 0,

        /// <summary>
        /// ScreenManagerAmbientOfftimerSettingValue1Hour
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientOfftimerSettingValue1Hour = 1,

        /// <summary>
        /// ScreenManagerAmbientOfftimerSettingValue2Hour
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientOfftimerSettingValue2Hour = 2,

        /// <summary>
        /// ScreenManagerAmbientOfftimerSettingValue3Hour
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientOfftimerSettingValue3Hour = 3,

        /// <summary>
        /// ScreenManagerAmbientOfftimerSettingValue4Hour
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientOfftimerSettingValue4Hour = 4
    };

    /// <summary>
    /// ScreenManagerAmbientPictureSetting
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum ScreenManagerAmbientPictureSetting : uint
    {
        /// <summary>
        /// Ambient screen settings brightness
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientPictureSettingBrightness = 0,

        /// <summary>
        /// Ambient screen settings colortone
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientPictureSettingColortone,

        /// <summary>
        /// Ambient screen settings saturation
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientPictureSettingSaturation,

        /// <summary>
        /// Ambient screen settings Red
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientPictureSettingColorR,

        /// <summary>
        /// Ambient screen settings Green
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientPictureSettingColorG,

        /// <summary>
        /// Ambient screen settings Blue
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientPictureSettingColorB,

        /// <summary>
        /// Ambient screen settings max
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientPictureSettingNum
    };

    /// <summary>
    /// ScreenManagerAmbientRoutineTimerType
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum ScreenManagerAmbientRoutineTimerType : uint
    {
        /// <summary>
        /// ScreenManagerAmbientRoutineOnTimer
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientRoutineOnTimer = 0,

        /// <summary>
        /// ScreenManagerAmbientRoutineOffTimer
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientRoutineOffTimer = 1
    };

    /// <summary>
    /// ScreenManagerAmbientScreenPictureMode
    /// Ambient screen picture mode
    /// </summary>
    ///  <since_tizen> 9 </since_tizen>
    public enum ScreenManagerAmbientScreenPictureMode : uint
    {
        /// <summary>
        /// Picture mode off
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientScreenPictureModeOff = 0,

        /// <summary>
        /// Picture mode full
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientScreenPictureModeFull = 1,

        /// <summary>
        /// Picture mode browser
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientScreenPictureModeBrowser = 2
    };

    /// <summary>
    /// ScreenManagerAmbientScreenState
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum ScreenManagerAmbientScreenState : uint
    {
        /// <summary>
        /// ScreenManagerAmbientScreenStateNone
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientScreenStateNone = 0,

        /// <summary>
        /// ScreenManagerAmbientScreenStateBrowser
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientScreenStateBrowser,

        /// <summary>
        /// ScreenManagerAmbientScreenStateFullPower
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientScreenStateFullPower,

        /// <summary>
        /// ScreenManagerAmbientScreenStateLowPower
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientScreenStateLowPower,

        /// <summary>
        /// ScreenManagerAmbientScreenStateSuspend
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientScreenStateSuspend,

        /// <summary>
        /// ScreenManagerAmbientScreenStateMax
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerAmbientScreenStateMax
    };

    /// <summary>
    /// ScreenManagerMotionSensorSettingValue
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum ScreenManagerMotionSensorSettingValue : uint
    {
        /// <summary>
        /// Motion sensor setting off
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Off = 0,

        /// <summary>
        /// 5 Minutes
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Value5Mins = 1,

        /// <summary>
        /// 15 Minutes
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Value15Mins = 2,

        /// <summary>
        /// 30 Minutes
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Value30Mins = 3,

        /// <summary>
        /// 60 Minutes
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Value60Mins = 4,

        /// <summary>
        /// 120 Minutes
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Value120Mins = 5,

        /// <summary>
        /// 240 Minutes
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Value240Mins = 6,

        /// <summary>
        /// Motion sensor setting max value
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Max = 7
    };

    /// <summary>
    /// ScreenManagerSensorType
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum ScreenManagerSensorType : int
    {
        /// <summary>
        /// None
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        None = -1,

        /// <summary>
        /// Brightness
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Brightness,

        /// <summary>
        /// BLE
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        BLE,

        /// <summary>
        /// Protection timer
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ProtectionTimer,

        /// <summary>
        /// Motion
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Motion,

        /// <summary>
        /// In tlog mode
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Tlog,

        /// <summary>
        /// Max value
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Max
    };

    /// <summary>
    /// ScreenManagerVideoPlaneOrder
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum ScreenManagerVideoPlaneOrder : uint
    {
        /// <summary>
        /// ScreenManagerVideoPlaneOrderSubMainBackground
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerVideoPlaneOrderSubMainBackground = 0,

        /// <summary>
        /// ScreenManagerVideoPlaneOrderMainSubBackground
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerVideoPlaneOrderMainSubBackground = 2
    };

    /// <summary>
    /// ScreenManager Error
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum ScreenManagerError : int
    {
        /// <summary>
        /// ScreenManagerErrorNone
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerErrorNone = 0,

        /// <summary>
        /// ScreenManagerErrorNotInitialize
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerErrorNotInitialize = -1,

        /// <summary>
        /// ScreenManagerErrorInvalidParameter
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerErrorInvalidParameter = -2,

        /// <summary>
        /// ScreenManagerErrorDbus
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerErrorDbus = -3,

        /// <summary>
        /// ScreenManagerErrorUnknown
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        ScreenManagerErrorUnknown = -4
    }
}
