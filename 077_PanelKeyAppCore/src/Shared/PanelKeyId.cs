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

        FocusUp,
        FocusDown,
        FocusLeft,
        FocusRight,
        FocusSelect,
        Back,
    }
}
