namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Keys of a device's JSON profile. Each value is its own name.
    /// </summary>
    internal static class DeviceNames
    {
        public const string Color = "Color";
        public const string DeviceType = "DeviceType";
        public const string Id = "Id";
        public const string Index = "Index";
        public const string Name = "Name";
        public const string Nickname = "Nickname";
        public const string Score = "Score";
        public const string State = "State";
    }
}
