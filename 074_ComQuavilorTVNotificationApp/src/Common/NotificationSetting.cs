using System;
using LitJson;
using Tizen.TV.System;

namespace Com.Quavilor.TV.NotificationApp.Common
{
    /// <summary>
    /// It provides methods and properties to manage the notification option and service list.
    /// It manage the two options (whether allowing sound and display all notifications) and service list that has A register id, name, icon path and If sound is allowed
    /// </summary>
    internal static class NotificationSetting
    {
        /// <summary>
        /// This handler calls when display all notifications option is changed
        /// </summary>
        public static event EventHandler AllowAllChanged;
        /// <summary>
        /// This handler calls when option about allowing or not about sound option is changed
        /// </summary>
        public static event EventHandler AllowSoundChanged;

        private const string dbSoundAllowed = "db/notification_service/allow_sound";
        private const string dbAllowAll = "db/notification_service/allow_all_notification";

        private static bool alllowSound = false;
        private static bool allowAll = false;

        /// <summary>
        /// Get a value whether system notification has sound
        /// </summary>
        /// true : available
        /// false : not available
        public static bool AllowSound
        {
            get
            {
                // With sound unsupported this reports false whatever the stored value, so turning
                // sound off in system settings is never what makes it false here.
                if (!NotificationApp.Instance.SupportNotificationSound)
                {
                    return false;
                }
                return alllowSound;
            }
            set
            {
                // The key is written before the field, so a failing write leaves the cached value
                // unchanged. The change callback registered in Init may also fire and re-read the
                // same value.
                Vconf.SetBool(dbSoundAllowed, value);
                alllowSound = value;
            }
        }

        /// <summary>
        /// Get a value to decide whether every notifications should be allowed
        /// </summary>
        /// true : Allow all notifications
        /// false : use service muting option
        public static bool AllowAllNotifications
        {
            get => allowAll;
            set
            {
                // The key is written first, so the field keeps its old value if the write throws.
                // Registration in RegisterService(string) copies this value into
                // service_default_option.
                Vconf.SetBool(dbAllowAll, value);
                allowAll = value;
            }
        }

        /// <summary>
        /// Initialize notification setting. It reads vconf from vconf key and updates settings. It must be called once before using NotificationSetting
        /// </summary>
        public static void Init()
        {
            // The fields start false, so a read that fails leaves both options off.
            Vconf.GetBool(dbSoundAllowed, out alllowSound);
            Vconf.GetBool(dbAllowAll, out allowAll);
            // Without these subscriptions, changes made outside this process would never reach the
            // cached fields or the events. Calling Init twice subscribes twice and raises each
            // event twice per change.
            Vconf.NotifyKeyChanged(dbAllowAll, OnAllowAllNotiChanged, IntPtr.Zero);
            Vconf.NotifyKeyChanged(dbSoundAllowed, OnAllowSoundChanged, IntPtr.Zero);
        }

        /// <summary>
        /// Update Service option value of given id.
        /// Each service option represents whether the notifications from corresponding service id should be allowed.
        /// </summary>
        /// <param name="serviceId">Service id</param>
        /// <param name="isAllowed">Indicates whether the notifications from corresponding service should be allowed : true -> allow notifications, false -> ignore notifications</param>
        public static void UpdateServiceInfo(string serviceId, bool isAllowed)
        {
            NotiLogger.Info($"serviceid : {serviceId} , value {isAllowed}");
            // The option is stored as the text of bool.ToString(), either "True" or "False", not
            // as a bool.
            ServiceManager.UpdateItem(serviceId, "service_onoff_option", isAllowed.ToString());
        }

        /// <summary>
        /// Update Service option value of given Id.
        /// Each of service option represents whether the notification from corresponding service id should be allowed.
        /// </summary>
        public static void UpdateServiceInfo(Models.ServiceInfo info)
        {
            ServiceManager.UpdateService(info);
        }

        public static void RegisterService(string json)
        {
            // IsNullOrWhiteSpace also covers null and empty, so this one test is enough to reject
            // blank input.
            if (string.IsNullOrEmpty(json) || string.IsNullOrWhiteSpace(json))
            {
                NotiLogger.Error("Service Registration Failed : Param is null");
                return;
            }
            try
            {
                // The text is parsed twice. The untyped jsonData is used only to see whether
                // service_default_option was present at all, because the typed model would fill a
                // missing field with its default of true.
                var jsonData = JsonMapper.ToObject(json);
                var serviceInfo = JsonMapper.ToObject<Models.ServiceInfo>(json);
                // A service that asks for a popup must name it. This rule is checked before the
                // required fields.
                if (serviceInfo.service_show_popup && string.IsNullOrEmpty(serviceInfo.service_popup_name))
                {
                    NotiLogger.Error($"Service Registration Failed : The field 'service_popup_name' is empty");
                    return;
                }
                if (string.IsNullOrWhiteSpace(serviceInfo.service_name) ||
                    string.IsNullOrWhiteSpace(serviceInfo.service_icon) ||
                    string.IsNullOrWhiteSpace(serviceInfo.service_id))
                {
                    NotiLogger.Error($"Service Registration Failed : Param is invalid");
                    return;
                }
                // When the field is missing, the model keeps its default of true and
                // AllowAllNotifications is not applied. Only jsonData is changed here, and it is
                // not passed on to registration.
                if ((jsonData != null) && !jsonData.ContainsKey("service_default_option"))
                {
                    NotiLogger.Info("isallowed is null");
                    jsonData["service_default_option"] = true;
                }
                else if (jsonData != null && serviceInfo.service_default_option != AllowAllNotifications)
                {
                    NotiLogger.Info($"{serviceInfo.service_id} : service_default_option is changed to {!serviceInfo.service_default_option} since AllowAllNotifications is {AllowAllNotifications}");
                    serviceInfo.service_default_option = AllowAllNotifications;
                    jsonData["service_default_option"] = serviceInfo.service_default_option;
                }
                RegisterService(serviceInfo);
            }
            catch (JsonException e)
            {
                NotiLogger.Error($"Service Registration Failed : Invalid Format ->" + e.Message);
            }
        }

        /// <summary>
        /// Register the new notification service.
        /// The notifications from a service that isn't registered will not be displayed
        /// Each of service option represents whether the notification from corresponding service id should be allowed.
        /// </summary>
        /// <param name="id">Service id : The one which is identical to tizen service id from tizen application</param>
        /// <param name="name">Service name : The one which will be displayed in user setting if the serivec has no display but should be displayed in Top_Right banner through user's settings</param>
        /// <param name="icon">Icon file path : The icons to use in notification banner </param>
        /// <param name="isAllowed">Service Option : Indicates whether the notifications from corresponding service should be allowed : true -> allow notifications, false -> ignore notifications</param>
        public static void RegisterService(string id, string name, string icon, bool isAllowed = true)
        {
            // The names of the missing fields are collected so that one error lists all of them.
            // For example, a blank name and icon give " name icon".
            string log = string.Empty;
            if (string.IsNullOrWhiteSpace(id))
            {
                log += " id";
            }
            if (string.IsNullOrWhiteSpace(name))
            {
                log += " name";
            }
            if (string.IsNullOrWhiteSpace(icon))
            {
                log += " icon";
            }
            if (!string.IsNullOrEmpty(log))
            {
                NotiLogger.Error($"Service Registration failed - the argument is null or blank ({string.Join(',', log)}) ");
                return;
            }

            Models.ServiceInfo info = new Models.ServiceInfo()
            {
                service_name = name,
                service_id = id,
                service_icon = icon,
                service_default_option = isAllowed
            };

            RegisterService(info);
        }

        /// <summary>
        /// Unregiser the notification service.
        /// It can be re-registered later.
        /// </summary>
        public static void UnregisterService(string id)
        {
            // Unlike registration, an id made only of spaces gets through this test and is passed
            // to DeleteService.
            if (string.IsNullOrEmpty(id))
            {
                NotiLogger.Error($"Service Unregistration failed - the argument is null or blank ({nameof(id)})");
                return;
            }

            ServiceManager.DeleteService(id);
        }

        private static void RegisterService(Models.ServiceInfo service)
        {
            ServiceManager.AddService(service);
        }

        private static void OnAllowSoundChanged(IntPtr node, IntPtr userData)
        {
            // Vconf calls this when the key changes. The value is re-read because the callback
            // carries no typed value, and the event is raised with a null sender and null args.
            Vconf.GetBool(dbSoundAllowed, out alllowSound);
            NotiLogger.Info("the AllowSound value has been changed : " + AllowSound);
            AllowSoundChanged?.Invoke(null, null);
        }

        private static void OnAllowAllNotiChanged(IntPtr node, IntPtr userData)
        {
            // The field is refreshed before the event, so handlers that read AllowAllNotifications
            // see the new value.
            Vconf.GetBool(dbAllowAll, out allowAll);
            NotiLogger.Info("the AllowAllNotifications value has been changed : " + AllowAllNotifications);
            AllowAllChanged?.Invoke(null, null);
        }
    }
}
