namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// Holds one stored service; the bool fields are saved as "True"/"False" text.
    /// </summary>
    public class ServiceInfo
    {
        public string service_name = string.Empty;
        public string service_name_sid = string.Empty;
        public string service_id = string.Empty;
        public string service_icon = string.Empty;
        /// <summary>
        /// AddService copies this into service_onoff_option only the first time a service is
        /// stored.
        /// </summary>
        public bool service_default_option = true; // default setting by service, Readonly
        public bool service_onoff_option = true; // custom setting by TV, Rewritable
        public bool service_show_popup = false;
        public string service_popup_name = string.Empty; // string type's ID
    }
}
