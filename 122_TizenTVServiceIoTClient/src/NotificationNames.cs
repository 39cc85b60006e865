namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Notification kinds a resource names in its JSON (see NotificationType). Each value is its own name.
    /// </summary>
    internal static class NotificationNames
    {
        public const string NONE = "NONE";
    }
}
