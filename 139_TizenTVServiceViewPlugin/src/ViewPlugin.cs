namespace Tizen.TV.Service.ViewPlugin
{
    internal enum ActionType
    {
        TunnerRequest,
        MbrRequest,
        HttpRequest,
        /// <summary>
        /// Unknown is pinned to 99 so the three request kinds keep 0 to 2 and any kind added later
        /// stays below the fallback.
        /// </summary>
        Unknown = 99
    }
    //Video control types
    internal enum MediaControlType
    {
        setMedia,
        clearMedia
    }

    //It control the state of the video player
    internal enum HomeVideoSourceState
    {
        /// <summary>
        /// Update is -1, outside the 0 to 6 range used by the real source states.
        /// </summary>
        Update = -1,
        None = 0,
        SignalOk = 1,
        NoSignal = 2,
        AudioChannel = 3,
        NotSupport = 4,
        Setting = 5,
        NoSignalWithLoading = 6
    }

    //It defines the callback delegate for media states
    internal delegate void VideoControlCallback(MediaControlType mediaControl, bool audioOnly);

    //It defines the callback delegate for HomeVideoSourceStateChanged state change events.
    internal delegate void HomeVideoSourceStateChanged(HomeVideoSourceState sourceState);
}
