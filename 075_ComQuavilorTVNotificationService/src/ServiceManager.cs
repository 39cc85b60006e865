using System;
using System.Collections.Generic;
using Tizen.Applications;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// Service manager.
    /// </summary>
    class ServiceManager
    {
        /// <summary>
        /// Keys of the data control providers: the service table and its columns.
        /// </summary>
        public const string SERVICE_INFO = Table.Service;
        public const string SERVICE_ID = Column.ServiceId;
        public const string SERVICE_NAME = Column.ServiceName;
        public const string SERVICE_NAME_SID = Column.ServiceNameSid;
        public const string SERVICE_ICON = Column.ServiceIcon;
        public const string SERVICE_DEFAULT_OPTION = Column.DefaultOnoffOption;
        public const string SERVICE_ONOFF_OPTION = Column.OnoffOption;
        public const string SERVICE_SHOW_POPUP = Column.ShowPopup;
        public const string SERVICE_POPUP_NAME = Column.PopupName;

        /// <summary>
        /// Register and save the service id
        /// </summary>
        /// <param name="serviceId">Service identifier</param>
        /// <returns>true - successfully the service id added / false -  the service id is already added</returns>
        public static bool AddServiceId(string serviceId)
        {
            // Returns false for a known id, so callers can tell a first registration from a
            // repeat.
            if (!ServiceDB.Instance.IsExistServiceId(serviceId))
            {
                // only save the service id
                ServiceDB.Instance.InsertServiceId(serviceId);
                ComUtil.LOGI("add " + serviceId);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Register the service
        /// </summary>
        /// <param name="service">Service.</param>
        public static void AddService(ServiceInfo service)
        {
            // The id table and the service table are checked separately so a row missing from
            // either one is restored.
            if (!ServiceDB.Instance.IsExistServiceId(service.service_id))
            {
                // save service id
                ServiceDB.Instance.InsertServiceId(service.service_id);
                ComUtil.LOGI("add " + service.service_id);
            }
            else
            {
                ComUtil.LOGI(service.service_id + " already exists");
            }

			// A new service starts with its default on/off setting, and a known one keeps the
			// user's stored choice.
			if (!ServiceDB.Instance.IsExistService(service.service_id))
			{
                // the case of fresh booting or disclaimer agree
                service.service_onoff_option = service.service_default_option;
                ServiceDB.Instance.InsertService(service);
                ComUtil.LOGI("add " + service.service_id);
			}
			else
			{
                // the case of re-register (replace onoff_option with past value) 
    			service.service_onoff_option = GetOnOffOption(service.service_id);
    			UpdateService(service);
    			ComUtil.LOGI(service.service_id + " already exists. service has been updated");
            }
        }

        /// <summary>
        /// Deletes the service.
        /// </summary>
        /// <param name="serviceId">Service identifier.</param>
        public static void DeleteService(string serviceId)
        {
            // The id row is removed only when a service row exists, so an id saved by AddServiceId
            // alone is kept.
            if (ServiceDB.Instance.IsExistService(serviceId))
            {
                ComUtil.LOGI("delete service id:" + serviceId);
                ServiceDB.Instance.DeleteService(serviceId);
                ServiceDB.Instance.DeleteServiceId(serviceId);
            }
        }

        /// <summary>
        /// Updates the service.
        /// </summary>
        /// <param name="service">Service.</param>
        public static void UpdateService(ServiceInfo service)
        {
            ServiceDB.Instance.UpdateService(service);
            ComUtil.LOGI("update " + service.service_id);
        }

        /// <summary>
        /// Updates the item.
        /// </summary>
        /// <param name="serviceId">Service identifier.</param>
        /// <param name="key">Key.</param>
        /// <param name="newValue">New value.</param>
        public static void UpdateItem(string serviceId, string key, string newValue)
        {
            ServiceDB.Instance.UpdateItem(serviceId, key, newValue);
            ComUtil.LOGI("update " + serviceId);
        }

        /// <summary>
        /// Gets if a service is enabled or not.
        /// </summary>
        /// <param name="serviceId">Service identifier.</param>
        public static bool GetOnOffOption(string serviceId)
        {
            string option = ServiceDB.Instance.GetItem(serviceId, Column.OnoffOption);
            // An empty string or null, whether from a failed read or an empty stored value, counts
            // as off.
            if (string.IsNullOrEmpty(option))
                return false;

            ComUtil.LOGI("option:" + option);
            return StringToBoolean(option);
        }

        /// <summary>
        /// Gets the service identified by serviceId
        /// </summary>
        /// <returns>The service information</returns>
        /// <param name="serviceId">Service identifier.</param>
        public static ServiceInfo GetService(string serviceId)
        {
            ComUtil.LOGI (serviceId ?? "");
            ServiceInfo service = ServiceDB.Instance.GetService(serviceId);
            if(service == null)
            {
                ComUtil.LOGE("not found");
            }
            return service;
        }

        /// <summary>
        /// Gets the service.
        /// </summary>
        /// <returns>The service.</returns>
        public static List<ServiceInfo> GetServicesList()
        {
            return ServiceDB.Instance.GetServices();
        }

        /// <summary>
        /// Determines whether exist the specified service.
        /// </summary>
        /// <returns><c>true</c> if exist the specified service; otherwise, <c>false</c>.</returns>
        /// <param name="serviceId">Service identifier.</param>
        public static bool IsExistService(string serviceId)
        {
            return ServiceDB.Instance.IsExistService(serviceId);
        }

        /// <summary>
        /// Translate a string expression to a boolean
        /// </summary>
        /// <param name="option">expression option</param>
        public static bool StringToBoolean(string option)
        {
            return option != null && (option.StartsWith("Tr") || option.StartsWith("tr"));
        }

        public static string BooleanToString(bool option)
        {
            // Gives lowercase text, unlike bool.ToString, which gives "True"/"False".
            return option ? "true" : "false";
        }

        /// <summary>
        /// String to lowercase since boolean string need to be lowercase string to JSON
        /// </summary>
        /// <param name="value">Service String option value.</param>
        public static string StringToStringBoolean(string value)
        {
            // Only exact "True"/"true" or "False"/"false" are changed; any other value is returned
            // as is. A null value throws here.
            if (value.Equals("True") || value.Equals("true"))
            {
                return "true";
            }
            else if (value.Equals("False") || value.Equals("false"))
            {
                return "false";
            }
            return value;
        }

        /// <summary>
        /// Gets the service item.
        /// </summary>
        /// <returns>The service item.</returns>
        /// <param name="serviceId">Service identifier.</param>
        /// <param name="key">Key.</param>
        public static string GetItem(string serviceId, string key)
        {
            string value = ServiceDB.Instance.GetItem(serviceId, key);
            ComUtil.LOGI("get " + serviceId + ". key:" + key + ", value:" + value);
            return value;
        }
    }
}
