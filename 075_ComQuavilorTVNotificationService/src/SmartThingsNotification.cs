/*
 * Supplies the identity, display name, icon and filtering rules for IoT notifications shown by the
 * notification service. The service name and icon switch to their Chinese variants when the TV's
 * first language is "CHI_DTV", and RegisterIotService writes a ServiceInfo built from them to the
 * database. Message codes are checked against a whitelist that is loaded lazily from JSON on the
 * first IsAllowedCode call. That load picks between a server file and a default file by version,
 * and also fills the remindable code set that IsRemindableIoTMessage reads, which within this file
 * is set nowhere else. Device icons come from a lazily built map keyed by device type, falling
 * back to the service icon.
 */
namespace Com.Quavilor.TV.NotificationServiceApp
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using LitJson;
    using Tizen.TV.UIFW.UIConfig;
    using TizenSystemSettings = Tizen.TV.System.Config;

    /// <summary>
    /// Static-only helper; all state lives in the three static properties, which are filled on
    /// first use rather than at startup.
    /// </summary>
    internal class SmartThingsNotification
    {
        /// <summary>
        /// Used both as the value returned by GetServiceId and as service_id of the registered
        /// ServiceInfo, so the two stay in step.
        /// </summary>
        private const string IotServiceId = "com.quavilor.notification.iot";
        private const string IotServiceName = "SmartThings";
        private const string IotServiceNameCN = "Quavilor Connect";
        /// <summary>
        /// Returned unchanged by GetButtonName; this class never resolves it further.
        /// </summary>
        private const string IotServiceButtonName = "COM_SID_CLOSE";
        /// <summary>
        /// Compared case-insensitively against each comma-separated entry in IsAllowedDevice.
        /// </summary>
        private const string IotDeviceFilter = "tv";

        /// <summary>
        /// Null means not loaded yet; IsAllowedCode then calls LoadIoTWhiteList. It also stays null
        /// after a load if the JSON lacks "allowed_code_list", so the load is retried on the next
        /// check.
        /// </summary>
        public static HashSet<string> IoTWhiteList { get; internal set; }
        /// <summary>
        /// Filled by the same load as IoTWhiteList from "remindable_code_list"; null or empty makes
        /// every message non-remindable.
        /// </summary>
        public static HashSet<string> IoTRemindableCodes { get; internal set; }
        /// <summary>
        /// Device type to icon path map, built by LoadDeviceIconList the first time
        /// GetDeviceIconPath finds it null.
        /// </summary>
        public static Dictionary<string, string> DeviceIconList { get; internal set; }

        public static string GetServiceId()
        {
            return IotServiceId;
        }

        public static string GetButtonName()
        {
            return IotServiceButtonName;
        }

        /// <summary>
        /// Reads the first system language on every call, so a language change is seen without a
        /// restart; an ArgumentException from the lookup is logged and the default name is kept.
        /// </summary>
        public static string GetServiceName()
        {
            string retServiceName = IotServiceName;
            try
            {
                string sysLanguage = TizenSystemSettings.system_info.GetString(TizenSystemSettings.SystemInfoKeye.TW_1st_language);
                if (!string.IsNullOrEmpty(sysLanguage) && sysLanguage.Equals("CHI_DTV"))
                {
                    retServiceName = IotServiceNameCN;
                }
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE(e.Message);
            }

            return retServiceName;
        }

        /// <summary>
        /// Same language rule as GetServiceName, so the name and icon always switch together; the
        /// default icon path is computed first and kept if the lookup throws ArgumentException.
        /// </summary>
        public static string GetIconFile()
        {
            string retIconPath = ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_smartthings_acc.png");
            try
            {
                string sysLanguage = TizenSystemSettings.system_info.GetString(TizenSystemSettings.SystemInfoKeye.TW_1st_language);
                if (!string.IsNullOrEmpty(sysLanguage) && sysLanguage.Equals("CHI_DTV"))
                {
                    retIconPath = ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_smartthings_acc_china.png");
                }
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE(e.Message);
            }

            return retIconPath;
        }

        /// <summary>
        /// Name and icon are resolved at call time, so each registration reflects the current
        /// language. The returned object is the same instance handed to AddServiceToDB, with the
        /// default option and the popup both switched on.
        /// </summary>
        public static ServiceInfo RegisterIotService(string msgCode)
        {
            string serviceName = GetServiceName();
            string serviceIcon = GetIconFile();

            ComUtil.LOGI("service name:" + serviceName);
            ComUtil.LOGI("iot icon:" + serviceIcon);

            ServiceInfo iotServiceItem = new ServiceInfo()
            {
                service_id = IotServiceId,
                service_icon = serviceIcon,
                service_name = serviceName,
                service_default_option = true,
                service_show_popup = true,
                service_popup_name = serviceName
            };

            // Overwrite service
            ServiceController.AddServiceToDB(iotServiceItem);

            return iotServiceItem;
        }

        /// <summary>
        /// Loads the whitelist lazily on the first call. A failed load returns false and leaves
        /// IoTWhiteList null, so the next call tries again.
        /// </summary>
        public static bool IsAllowedCode(string code)
        {
            if (IoTWhiteList == null)
            {
                if (!LoadIoTWhiteList())
                {
                    ComUtil.LOGE("failed to get whitelist");
                    return false;
                }
            }

            // The null-conditional covers a load that returned true but set no list, for example a
            // null document or a missing "allowed_code_list"; such codes are rejected.
            return IoTWhiteList?.Contains(code) == true;
        }

        /// <summary>
        /// Chooses between the server whitelist at Resource.Path.IoTWhiteList and the bundled
        /// default at Resource.Path.DefaultWhiteList, then fills both code sets. Any I/O, access,
        /// argument or JSON error is logged and yields false with the existing sets untouched.
        /// </summary>
        private static bool LoadIoTWhiteList()
        {
            string resourcePath = Resource.Path.IoTWhiteList;
            string defaultResourcePath = Resource.Path.DefaultWhiteList;
            JsonData retWhiteList;

            try
            {
                // With no server file, the default is used as is, with no version comparison.
                if (!File.Exists(resourcePath))
                {
                    ComUtil.LOGI("Whitelist file does not exist: " + resourcePath);
                    retWhiteList = JsonMapper.ToObject(File.ReadAllText(defaultResourcePath));
                }
                else
                {
                    retWhiteList = JsonMapper.ToObject(File.ReadAllText(resourcePath));
                    // The default file is read even when the server file exists. An error reading
                    // or parsing it fails the whole load, even if the server file is fine.
                    JsonData defaultWhiteList = JsonMapper.ToObject(File.ReadAllText(defaultResourcePath));

                    // both whitelist exist
                    if (retWhiteList != null && retWhiteList.ContainsKey("version")
                        && defaultWhiteList != null && defaultWhiteList.ContainsKey("version"))
                    {
                        // Server whitelist version
                        ComUtil.LOGI(string.Format("server version:{0}", retWhiteList["version"]));

                        // Local default whitelist version
                        ComUtil.LOGI(string.Format("local version:{0}", defaultWhiteList["version"]));

                        // A missing or non-numeric version fails TryParse and leaves 0, so such a
                        // file loses to any positive version in the other.
                        int nServerVersion;
                        int.TryParse(retWhiteList["version"]?.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out nServerVersion);

                        int nLocalVersion;
                        int.TryParse(defaultWhiteList["version"]?.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out nLocalVersion);

                        // The default wins only when strictly newer. Example: server "12" and
                        // local "15" picks local; "15" and "15" keeps the server file; server
                        // "abc" (0) against local "3" picks local.
                        if (nLocalVersion > nServerVersion)
                        {
                            retWhiteList = defaultWhiteList;
                            ComUtil.LOGI("use local white list " + defaultResourcePath);
                        }
                        else
                        {
                            ComUtil.LOGI("use server white list " + resourcePath);
                        }
                    }
                    else
                    {
                        // If either file is null or lacks "version", the default is taken without
                        // comparison; the check below then rejects it if it too has no version.
                        retWhiteList = defaultWhiteList;
                        ComUtil.LOGI("use local white list " + defaultResourcePath);
                    }

                    defaultWhiteList = null;
                }

                // A null document gives null here, not false, so it passes this check. The load
                // then returns true without touching either set.
                if (retWhiteList?.ContainsKey("version") == false)
                {
                    ComUtil.LOGE("whitelist have no version");
                    return false;
                }
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE(e.Message);
                return false;
            }
            catch (IOException e)
            {
                ComUtil.LOGE(e.Message);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                ComUtil.LOGE(e.Message);
                return false;
            }
            catch (NotSupportedException e)
            {
                ComUtil.LOGE(e.Message);
                return false;
            }
            catch (System.Security.SecurityException e)
            {
                ComUtil.LOGE(e.Message);
                return false;
            }
            catch (JsonException e)
            {
                ComUtil.LOGE(e.Message);
                return false;
            }

            if (retWhiteList != null)
            {
                // Check version
                ComUtil.LOGI(string.Format("version:{0}", retWhiteList["version"]));
                // Both sets are replaced together from the chosen document. A missing field gives
                // null for that set rather than an empty set.
                IoTWhiteList = ParseWhiteList(retWhiteList, "allowed_code_list");
                IoTRemindableCodes = ParseWhiteList(retWhiteList, "remindable_code_list");
            }

            return true;
        }

        /// <summary>
        /// Returns false when any comma-separated entry equals "tv" ignoring case, and true
        /// otherwise, including for null or empty input. Example: "Light,TV" gives false,
        /// "light,fan" gives true. Entries are not trimmed, so "light, tv" does not match.
        /// </summary>
        public static bool IsAllowedDevice(string code)
        {
            if (!string.IsNullOrEmpty(code))
            {
                string[] codeList = code.Split(",");
                foreach (string oneCode in codeList)
                {
                    // Logs every entry it inspects, not just the ones that cause a rejection.
                    ComUtil.LOGI("skip device: " + oneCode);
                    if (oneCode.ToLower(CultureInfo.InvariantCulture) == IotDeviceFilter)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Starts from the current service icon, so unknown types still get the SmartThings icon in
        /// the right language variant.
        /// </summary>
        public static string GetDeviceIconPath(string deviceType)
        {
            string deviceIcon = GetIconFile();

            if (DeviceIconList == null)
            {
                LoadDeviceIconList();
            }

            try
            {
                // A null deviceType makes ContainsKey throw ArgumentNullException, an
                // ArgumentException, which is caught, so the default icon is returned.
                if (DeviceIconList.ContainsKey(deviceType))
                {
                    deviceIcon = DeviceIconList[deviceType];
                }
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE(e.Message);
            }

            return deviceIcon;
        }

        /// <summary>
        /// Reads only the set filled by LoadIoTWhiteList and never triggers a load, so it returns
        /// false until a whitelist load has succeeded.
        /// </summary>
        public static bool IsRemindableIoTMessage(string msgCode)
        {
            if (IoTRemindableCodes == null || IoTRemindableCodes.Count == 0)
            {
                ComUtil.LOGI("remindable code not found");
                return false;
            }

            return IoTRemindableCodes.Contains(msgCode);
        }

        /// <summary>
        /// Turns the named JSON field into a set of strings by taking each element's string form;
        /// repeated codes collapse into one entry. Returns null, and logs, when the document is
        /// null or lacks the field.
        /// </summary>
        private static HashSet<string> ParseWhiteList(JsonData whiteList, string fieldName)
        {
            if (whiteList == null || !whiteList.ContainsKey(fieldName))
            {
                ComUtil.LOGE("Failed to parse WhiteList with (" + fieldName + ")");
                return null;
            }

            ComUtil.LOGI("- " + fieldName);

            HashSet<string> listSet = new HashSet<string>();
            foreach (var code in whiteList[fieldName])
            {
                listSet.Add(code.ToString());
            }

            return listSet;
        }

        /// <summary>
        /// Rebuilds the whole map on each call, replacing any earlier instance. Several device
        /// types share one icon file, for example both microwave types and both PC types.
        /// </summary>
        internal static void LoadDeviceIconList()
        {
            DeviceIconList = new Dictionary<string, string>
            {
                { SmartThingsDeviceType.DEVICE_TYPE_ACTIVE_SPEAKER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_speaker.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_AIR_CONDITIONER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_floor_ac.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_AIR_PURIFIER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_purifier.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_AIR_QUALITY_MONITOR, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_air_quality_sensor.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_BD_PLAYER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_bd.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_CAMERA, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_camera.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_COMPUTER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_pc.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_CONTACT_SENSOR, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_open_close_sensor.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_DESKTOP_PC, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_pc.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_DISHWASHER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_dishwasher.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_DRYER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_dryer.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_GAME_CONSOLE, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_game_control.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_GARAGE_DOOR, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_garage_doors.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_LIGHT, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_light_bulbs.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_MICRO_OVEN, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_microwave_oven.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_MICROWAVE_OVEN, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_microwave_oven.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_NETWORK_SPEAKER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_soundbar.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_OVEN, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_oven.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_PRINTER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_printer.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_RANGE, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_range.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_REFRIGERATOR, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_refrigerator.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ROBOT_CLEANER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_robot_vaccum.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_SMART_LOCK, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_lock.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_SMARTPLUG, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_outlets.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_SMOKE_DETECTOR, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_smoke_detector_alarm.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_STEAM_CLOSET, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_steam_closet.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_SWITCH, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_dimmer_and_switchs.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_THERMOSTAT, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_thermostat.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_TV, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_tv.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_WASHER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_washer.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_WIRELESS_ROUTER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_wifi_hub.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_AIR_QUALITY_MONITOR, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_air_quality_sensor.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_BLU_RAY_PLAYER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_bd.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_CONTACT_SENSOR, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_open_close_sensor.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_DOORBELL, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_door_bell.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_GAS_VALVE, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_valves.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_HEALTH_TRACKER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_health_tracker.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_IRRIGATION, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_irrigation.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_MOBILE_PRESENCE, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_phone.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_MOISTURE_SENSOR, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_moisture_sensor.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_MOTION_SENSOR, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_motion_sensor.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_MULTIFUNCTION_SENSOR, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_multipurpose_sensor.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_NETWORK_AUDIO, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_speaker.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_REMOTE_CONTROLLER, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_remote_and_buttons.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_SENSOR_PRESENCE, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_presence_sensor.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_SENSOR_SMOKE, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_smoke_detector_alarm.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_SMARTTHING_HUB, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_hub.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_STEAM_CLOSET, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_steam_closet.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_VENT, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_vent.svg") },
                { SmartThingsDeviceType.DEVICE_TYPE_ST_VOICE_ASSISTANCE, ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_ic_device_voice_assistance.svg") }
            };
        }
    }
}
