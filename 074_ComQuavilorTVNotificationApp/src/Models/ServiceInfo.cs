/*
 * Holds the settings of one notification service: name, id, icon, popup options and an on/off
 * option. Changing the on/off option logs the old and new values. For the service named by the
 * SmartThings constant, the change is also mirrored into a Tizen vconf integer.
 */
namespace Com.Quavilor.TV.NotificationApp.Models
{
    public class ServiceInfo
    {
        public string service_name = string.Empty;
        public string service_name_sid = string.Empty;
        public string service_id = string.Empty;
        public string service_icon = string.Empty;
        public bool service_default_option = true;
        public bool service_show_popup = false;
        public string service_popup_name = string.Empty;
        private bool onoff_option = true;
        private readonly string SmartThings = "SmartThings";

        public bool service_onoff_option
        {
            get => this.onoff_option;
            set
            {
                // Assigning the same value again does nothing: no log and no vconf write.
                if (onoff_option != value)
                {
                    NotiLogger.Info(string.Format(
                        "service_name:{0}, service_id:{1}, service_onoff:{2}->{3}",
                        this.service_name, this.service_id, this.onoff_option, value));
                    this.onoff_option = value;
                    NotifySmartThingsServiceOptionChanged();
                }
            }
        }

        private void NotifySmartThingsServiceOptionChanged()
        {
            // The name is matched ordinally and case-sensitively; the key is set to 1 when the
            // option is on and 0 when it is off.
            if (this.service_name.Equals(SmartThings))
            {
                if (onoff_option)
                {
                    Tizen.TV.System.Vconf.SetInt("memory/digitalbutler/noticenter/st_status", 1);
                }
                else
                {
                    Tizen.TV.System.Vconf.SetInt("memory/digitalbutler/noticenter/st_status", 0);
                }
                NotiLogger.Info($"{SmartThings} update onoff_option to {onoff_option}");
            }
        }
    }
}
