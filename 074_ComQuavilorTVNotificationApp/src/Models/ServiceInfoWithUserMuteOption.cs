namespace Com.Quavilor.TV.NotificationApp.Models
{
    /// <summary>
    /// The model to deserialize the service information from byte array
    /// </summary>

    public class ServiceInfo
    {
        /// <summary>
        /// This is another name for service_default_option with no storage of its own, so writing
        /// either property changes both.
        /// </summary>
        public bool service_user_mute_option
        {
            get
            {
                return service_default_option;
            }
            set
            {
                service_default_option = value;
            }
        }
        // Service Icon
        public string service_icon { get; set; }
        // Service Id - It should be identical with application certificate id
        public string service_id { get; set; }
        // Service Name 
        public string service_name { get; set; }
        // Notification Option - Identify whether service notification allowed. If it is allowed, notification app will update the option value to false
        public bool service_selected { get; set; }
        public bool service_show_popup { get; set; }

        // OSD name - Chinese name will be regist KM Rule in dedicated.
        public string service_popup_name { get; set; }
        /// <summary>
        /// Default value for Notification Option. 
        /// When Notification Option is allowed and is updated by user, it will have it's default option value till the next service registration.
        /// </summary>

        public bool service_default_option { get; set; } = true;

    }
}
