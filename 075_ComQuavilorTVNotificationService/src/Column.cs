namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// Column names of the service database, in the order of the service table. They are also the
    /// keys the data control providers answer to.
    /// </summary>
    internal static class Column
    {
        public const string ServiceId = "service_id";
        public const string ServiceName = "service_name";
        public const string ServiceNameSid = "service_name_sid";
        public const string ServiceIcon = "service_icon";
        public const string DefaultOnoffOption = "service_default_option";
        public const string OnoffOption = "service_onoff_option";
        public const string ShowPopup = "service_show_popup";
        public const string PopupName = "service_popup_name";
    }
}
