namespace Quavilor.Tizen.SmartThings.Client
{
    /// <summary>
    /// The numeric values line up with the native client's integer codes, so keep them fixed when
    /// adding members.
    /// </summary>
    public enum ClientState
    {
        NetworkDisabled = 0,
        QuavilorAccountSignOut = 1,
        QuavilorAccountSignIn = 2,
        Connected = 3,
    }

    public enum CloudDeviceState
    {
        Connected = 0,
        Disconnected = 1,
        Inactive = 2,
    }

    public enum ConnectionStatus
    {
        Connected = 0,
        Disconnected = 1,
        Rejected = 2,
    }

    public enum EventType
    {
        Device = 0,
        Group = 1,
        Subgroup = 2,
        Scene = 3,
    }

    /// <summary>
    /// Numbering starts at 1, unlike the other enums here, and 0 has no member.
    /// </summary>
    public enum GroupType
    {
        Group = 1,
        SubGroup = 2,
    }

    public enum NotificationType
    {
        Default = 0,
        Add = 1,
        Update = 2,
        Delete = 3,

        /// <summary>
        /// Device state notice, scene order change and whole scene list, as the client service
        /// also sends them (SESClient tells them apart).
        /// </summary>
        DeviceState = 4,
        SceneOrder = 5,
        SceneAll = 6,
    }
}
