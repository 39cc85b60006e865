/*
 * Identifies menu commands. OneWayMenuViewModel handles only PowerOff through Rotation, and its
 * text, command and repeat lookups throw for the rest.
 */
namespace PanelKeyApp.Core.Shared
{
    public enum MenuItemId
    {
        PowerOff,
        ChannelUp,
        ChannelDown,
        VolumeUp,
        VolumeDown,
        Source,
        Rotation,

        Home,
        Settings,
        Back,
        EyeSaverMode,

        FocusSelect,
        FocusUp,
        FocusDown,
        FocusLeft,
        FocusRight,
        Menu,

        AirplayOnOff,
        Gear360,
    }
}
