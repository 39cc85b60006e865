namespace PanelKeyApp.Core.Shared
{
    /// <summary>
    /// Keys the app sends to the system; MenuItemId values map onto them one by one.
    /// </summary>
    public enum PanelKeyId
    {
        PanelKeyEnter,
        PanelKeyUp,
        PanelKeyDown,
        PanelKeyMinus,
        PanelKeyPlus,
        PanelKeyExit,

        Power,
        ChannelUp,
        ChannelDown,
        VolumeUp,
        VolumeDown,
        Rotate,

        FocusSelect,
        Back,

        // The TizenTV side names a panel button and the focus key it sends alike, so each pair is
        // one value; Source (the one-way menu's move) and the centre's long press are Exit.
        FocusUp = PanelKeyUp,
        FocusDown = PanelKeyDown,
        FocusLeft = PanelKeyMinus,
        FocusRight = PanelKeyPlus,
        Up = PanelKeyUp,
        Down = PanelKeyDown,
        Left = PanelKeyMinus,
        Right = PanelKeyPlus,
        Enter = PanelKeyEnter,
        Exit = PanelKeyExit,
        Ok = FocusSelect,
        Return = Back,
        Source = PanelKeyExit,
        ChannelPlus = ChannelUp,
        ChannelMinus = ChannelDown,
        VolumePlus = VolumeUp,
        VolumeMinus = VolumeDown,
        GAMEPAD_UP = PanelKeyUp,
        GAMEPAD_DOWN = PanelKeyDown,
        GAMEPAD_LEFT = PanelKeyMinus,
        GAMEPAD_RIGHT = PanelKeyPlus,
        GAMEPAD_CENTER = PanelKeyEnter,
        GAMEPAD_CENTER_LONG_RELEASED = PanelKeyExit,
    }
}
