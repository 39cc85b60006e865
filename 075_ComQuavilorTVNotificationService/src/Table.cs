namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// Table names of the service database (shared with the notification app, which reads the same
    /// file).
    /// </summary>
    internal static class Table
    {
        /// <summary>
        /// One row per service with its names, icon and options.
        /// </summary>
        public const string Service = "service_info";

        /// <summary>
        /// The known service ids.
        /// </summary>
        public const string ServiceId = "service_list";
    }
}
