/*
 * Registers the notification services that installed applications declare, and keeps the stored
 * service ids in step with what is installed. RegisterServiceByWas handles one application id and
 * RegisterServiceByDisclaimerAgree walks every installed application. Both go through
 * RegisterService, which reads a metadata entry naming a JSON file, resolves that path against the
 * application's shared resource path, parses the file in ParseServiceInfo and passes the result to
 * ServiceManager. VerifyService works the other way: it checks each stored id against the
 * installed applications and deletes the ones that cannot be looked up.
 */
using LitJson;
using System;
using System.Threading.Tasks;
using Tizen.Applications;
using Tizen.TV.Application;
using Tizen.TV.System.Information;
using System.Collections.Generic;
using System.IO;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    class ServiceController
    {
        /// <summary>
        /// Metadata key looked up in each application's metadata; its value is read as a file path
        /// to the JSON service description, absolute or relative to the shared resource path.
        /// </summary>
        private static readonly string REGISTER_NOTI_SERVICE = "http://quavilor.com/tv/metadata/register_noti_service";

        public static void AddServiceToDB(ServiceInfo service)
        {
            ServiceManager.AddService(service);
        }

        public static void DeleteServiceFromDB(string serviceId)
        {
            ServiceManager.DeleteService(serviceId);
            // The id is removed from ServiceDB's id list only when IsExistService reports false
            // after ServiceManager.DeleteService has run, so this order matters: checking first
            // would see the service still present.
            if (!ServiceDB.Instance.IsExistService(serviceId))
            {
                ServiceDB.Instance.DeleteServiceId(serviceId);
                ComUtil.LOGI("delete service id:"+ serviceId);
            }
        }

        public static void VerifyService()
        {
            IList<string> serviceList = ServiceDB.Instance.GetServiceIdList();
            if(serviceList == null || serviceList.Count == 0)
            {
                return;
            }

            foreach (string id in serviceList)
            {
                bool need_delete = false;
                ComUtil.LOGI("service id: " +id);
                try
                {
                    // A null lookup result or any exception from the lookup marks the id for
                    // deletion.
                    using (ApplicationInfo finfo = ApplicationManager.GetInstalledApplication(id))
                    {
                        if(finfo== null)
                        {
                            need_delete = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    ComUtil.LOGE(e.Message);
                    // The SmartThings service id is handled like any other id here and is still
                    // deleted; it only gets an extra error log.
                    if( id == SmartThingsNotification.GetServiceId())
                    {
                        ComUtil.LOGE("the service " + id + " will not be registered!!");
                    }

                    need_delete = true;
                }

                if (need_delete)
                {
                    DeleteServiceFromDB(id);
                }
            }

            serviceList.Clear();
            serviceList = null;
        }

        private static void RegisterService(ApplicationInfo appInfo)
        {
            try
            {
                string value;

                // Applications without this key, or not reported installed by AppManagerExtension,
                // are skipped without any log.
                if (appInfo.Metadata != null
                            && appInfo.Metadata.TryGetValue(REGISTER_NOTI_SERVICE, out value))
                {
                    if (!AppManagerExtension.IsApplicationInstalled(appInfo.ApplicationId))
                    {
                        return;
                    }

                    ComUtil.LOGI("appid: " + appInfo.PackageId + ", out value:" + value);

                    // Example: with SharedResourcePath "/apps/x/shared/" and value "noti.json",
                    // the file read is "/apps/x/shared/noti.json". A value that already contains
                    // the shared path anywhere in it is used unchanged.
                    if (!value.Contains(appInfo.SharedResourcePath))
                    {
                        value = appInfo.SharedResourcePath + value;
                        ComUtil.LOGI("modified value: " + value);
                    }

                    var service = ParseServiceInfo(value);
                    // ParseServiceInfo returns null when the file is missing, unreadable or empty;
                    // nothing is added then.
                    if (service != null)
                    {
                        AddServiceToDB(service);
                    }
                }
                
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (JsonException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (InvalidOperationException e)
            {
                ComUtil.LOGE(e.Message);
            }
        }

        public static void RegisterServiceByWas(string appid)
        {
            // The ApplicationInfo is disposed once registration returns.
            using (ApplicationInfo finfo = new ApplicationInfo(appid))
            {
                ComUtil.LOGI("appid:" + appid);
                RegisterService(finfo);
            }
        }

        public static void RegisterServiceByDisclaimerAgree()
        {
            int val;
            int ret = SystemSettings.GetValueInt(SystemSettingsKey.DefaultDisclaimerAgree, out val);
            // Registration is skipped only when the setting was read successfully (ret 0) and its
            // value is 0. A failed read falls through and still registers every application.
            if(ret == 0 && val==0 )
            {
                ComUtil.LOGE("DefaultDisclaimerAgree 0");
                return;
            }

            // Blocks the calling thread until the installed-application list is ready. A failure
            // here surfaces to the caller wrapped in an AggregateException.
            var list = Task<IEnumerable<ApplicationInfo>>.Run(() => ApplicationManager.GetInstalledApplicationsAsync()).Result;
            foreach (ApplicationInfo finfo in list)
            {
                RegisterService(finfo);
            }

            ComUtil.LOGI("done");
        }

        /// <summary>
        /// Returns a ServiceInfo that sets only the fields present in the JSON; absent keys keep
        /// ServiceInfo's defaults, and a missing service_id does not reject the result.
        /// </summary>
        private static ServiceInfo ParseServiceInfo(string path)
        {
            if (!File.Exists(path))
            {
                ComUtil.LOGE(path+ " not exist");
                return null;
            }

            string jsonString = string.Empty;
            try
            {
                // Each read failure below is logged and turned into a null result rather than
                // thrown.
                jsonString = File.ReadAllText(path);
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE(e.Message);
                return null;
            }
            catch ( IOException e)
            {
                ComUtil.LOGE(e.Message);
                return null;
            }
            catch ( System.UnauthorizedAccessException e)
            {
                ComUtil.LOGE(e.Message);
                return null;
            }
            catch ( NotSupportedException e)
            {
                ComUtil.LOGE(e.Message);
                return null;
            }
            catch ( System.Security.SecurityException e)
            {
                ComUtil.LOGE(e.Message);
                return null;
            }

            if (string.IsNullOrEmpty(jsonString))
            {
                ComUtil.LOGE("service info is null");
                return null;
            }

            // Parse errors from JsonMapper are not caught here; they reach RegisterService's
            // JsonException handler.
            var jsData = JsonMapper.ToObject(jsonString);
            if (jsData == null)
            {
                ComUtil.LOGE("jsData is null");
                return null;
            }

            JsonData value;
            ServiceInfo service = new ServiceInfo();
            if (GetValueFromJsonData(jsData, "service_id", out value))
            {
                service.service_id = value.ToString();
                ComUtil.LOGI("service_id:" + value.ToString());
            }
            if (GetValueFromJsonData(jsData, "service_name", out value))
            {
                service.service_name = value.ToString();
                ComUtil.LOGI("service_name:" + value.ToString());
            }

            if (GetValueFromJsonData(jsData, "service_name_sid", out value))
            {
                service.service_name_sid = value.ToString();
                ComUtil.LOGI("service_name_sid:" + value.ToString());
            }

            if (GetValueFromJsonData(jsData, "service_icon", out value))
            {
                service.service_icon = value.ToString();
                ComUtil.LOGI("service_icon:" + value.ToString());
            }

            if (GetValueFromJsonData(jsData, "service_default_option", out value))
            {
                // The JSON value is converted through its string form, so JSON true and the string
                // "true" both pass the same text to StringToBoolean.
                service.service_default_option = ServiceManager.StringToBoolean(value.ToString());
                ComUtil.LOGI(string.Format("service_default_option:{0}", service.service_default_option));
            }

            if (GetValueFromJsonData(jsData, "service_show_popup", out value))
            {
                service.service_show_popup = ServiceManager.StringToBoolean(value.ToString());
                ComUtil.LOGI(string.Format("service_show_popup:{0}", service.service_show_popup));
            }

            if (GetValueFromJsonData(jsData, "service_popup_name", out value))
            {
                service.service_popup_name = value.ToString();
                ComUtil.LOGI("service_popup_name:" + value.ToString());
            }

            return service;
        }

        /// <summary>
        /// Returns true with the field's value when the key exists. Otherwise, or when a
        /// JsonException is thrown, it logs, sets value to null and returns false.
        /// </summary>
        private static bool GetValueFromJsonData(JsonData jsData, string fieldName, out JsonData value)
        {
            try
            {
                if (jsData.ContainsKey(fieldName))
                {
                    value = jsData.GetValue(fieldName);
                    return true;
                }
                ComUtil.LOGE("field name is null:" + fieldName);
            }
            catch(JsonException e)
            {
                ComUtil.LOGE(e.Message);
            }

            value = null;
            return false;
        }
    }
}
