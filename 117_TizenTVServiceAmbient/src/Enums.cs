/*
 * Numeric codes shared by the ambient service for app events, download state, font style, launch
 * style, messages to the ambient app, TTS events, intensity results and rotation direction. Every
 * member has an explicit value, so the numbers themselves are what other code compares or passes.
 */
namespace Tizen.TV.Service.Ambient
{
    public enum EContentAppEvent
    {
        E_EVENT_BG_MUSIC_START = 0,
        E_EVENT_BG_MUSIC_END = 1,
        E_EVENT_FONT_COLOR_CHANGED = 2,
        E_EVENT_KEY_RECEIVED = 3,
        E_EVENT_INTENSITY_CHANGED = 4,
        E_EVENT_REQUEST_MUSIC_PLAY = 5,
        E_EVENT_REQUEST_MUSIC_STOP = 6
    }

    public enum EDownloadType
    {
        E_MESSAGE_NEED_DOWNLOAD = 0,
        E_MESSAGE_DOWNLOAD_FAIL = 1,
        E_MESSAGE_DOWNLOAD_SUCCESS = 2
    }

    public enum EFontStyle
    {
        E_INVALID_FONT = 0,
        E_BLACK_FONT = 1,
        E_WHITE_FONT = 2
    }

    public enum ELaunchStyle
    {
        E_LAUNCH_NORMAL = 0,
        E_LAUNCH_FIRST_RENDER_PAUSE = 1
    }

    /// <summary>
    /// Starts at -1 for the invalid case. The download names reuse the EDownloadType names but
    /// carry 6 to 8 here instead of 0 to 2, so the two enums cannot be cast to each other by value.
    /// </summary>
    internal enum EMessageToAmbientApp
    {
        E_MESSAGE_INVAILD = -1,
        E_MESSAGE_PREPARED_LAUNCH = 0,
        E_MESSAGE_MUSIC_STATUS_STOP = 1,
        E_MESSAGE_MUSIC_STATUS_PLAY = 2,
        E_MESSAGE_FIRST_RENDERING_FINISH = 3,
        E_MESSAGE_SETTING_FINISH_COMPLETED = 4,
        E_MESSAGE_SETTING_FINISH_UNCOMPLETED = 5,
        E_MESSAGE_NEED_DOWNLOAD = 6,
        E_MESSAGE_DOWNLOAD_FAIL = 7,
        E_MESSAGE_DOWNLOAD_SUCCESS = 8,
        E_MESSAGE_WANT_TO_SHOW_CONTENT = 9,
        E_MESSAGE_SUCCEED_CHANGING_INTENSITY = 10,
        E_MESSAGE_INTENSITY_MAX = 11,
        E_MESSAGE_INTENSITY_MIN = 12,
        E_MESSAGE_CONFIG_CHANGED = 13
    }

    public enum ETTSType
    {
        E_EVENT_ENTERED_TTS = 0,
        E_EVENT_RESUME_TTS = 1
    }

    public enum IntensityResultTypes
    {
        Success = 0,
        FailMax = 1,
        FailMin = 2
    }

    internal enum RotationDirectionTypes
    {
        /// <summary>
        /// -1 marks an invalid direction, leaving 0 and 1 for the two real directions.
        /// </summary>
        Invalid = -1,
        Clockwise = 0,
        Counterclockwise = 1
    }
}
