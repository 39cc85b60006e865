/*
 * Turns a JSON push message into a NotificationInfo, or returns null when the message is
 * malformed, unclassifiable or filtered out. ParseMessage parses the text with LitJson and reads
 * the data block, using its nested "rep" object in its place when there is one. It then picks the
 * IoT or Service path from a lookup table keyed on which fields are present. The IoT path builds a
 * device notification with fixed buttons. The Service path hands off either to the action-message
 * parser (service registration, notification deletion, tune or launch actions) or to the full
 * notification parser (text, images, timeouts, buttons). Every field read goes through
 * GetValueFromJsonData, which treats absent fields and JSON errors alike as "not present".
 */
using System;
using System.IO;
using System.Text;
using LitJson;
using Tizen.Applications;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    class NotificationPayloadParser
    {
        enum NotificationPayloadType { Invalid, Service, IoT }
        
        /// <summary>
        /// Maps presence flags [hasData, hasMessageType, hasCode] to a payload type; each index
        /// must be 0 or 1 because every dimension has length 2.
        /// </summary>
        static readonly NotificationPayloadType[,,]  payloadTypeTable = new NotificationPayloadType[2,2,2];
        /// <summary>
        /// Shared by all threads calling IsAllowedIotMessage, so the code check and the device
        /// check for one message run without interleaving with another message's checks.
        /// </summary>
        static readonly object lockAllowMessage = new object();
        
        /// <summary>
        /// Filled once before first use: any code without a message type is IoT; data plus a
        /// message type is Service even when a code is also present; every other combination is
        /// Invalid.
        /// </summary>
        static NotificationPayloadParser()
        {
            payloadTypeTable[0,0,0] = NotificationPayloadType.Invalid;
            payloadTypeTable[0,0,1] = NotificationPayloadType.IoT;
            payloadTypeTable[0,1,0] = NotificationPayloadType.Invalid;
            payloadTypeTable[0,1,1] = NotificationPayloadType.Invalid;
            payloadTypeTable[1,0,0] = NotificationPayloadType.Invalid;
            payloadTypeTable[1,0,1] = NotificationPayloadType.IoT;
            payloadTypeTable[1,1,0] = NotificationPayloadType.Service;
            payloadTypeTable[1,1,1] = NotificationPayloadType.Service;
        }

        /// <summary>
        /// Builds a ServiceInfo and, depending on serviceType, also registers it in or deletes it
        /// from the service database; "None" only parses. Without "service_id" it returns early
        /// with only defaults set, and no database call is made.
        /// </summary>
        private static ServiceInfo ParseServiceInfo(JsonData jsServiceInfo, string serviceType = "None")
        {
            ServiceInfo serviceInfo = new ServiceInfo();
            JsonData value;

            if (GetValueFromJsonData(jsServiceInfo, "service_id", out value)) {
                serviceInfo.service_id = value.ToString();
                ComUtil.LOGI("ServiceId:" + serviceInfo.service_id);
            } else {
                ComUtil.LOGE("service id is null");
                return serviceInfo;
            }

            if (GetValueFromJsonData(jsServiceInfo, "service_name", out value)) {
                serviceInfo.service_name = value.ToString();
                ComUtil.LOGI("ServiceName:" + serviceInfo.service_name);
            } else {
                // A missing name falls back to a placeholder, unlike the other optional fields,
                // which are left unset.
                serviceInfo.service_name = "Unknown";
            }
            if (GetValueFromJsonData(jsServiceInfo, "service_name_sid", out value)) {
                serviceInfo.service_name_sid = value.ToString();
                ComUtil.LOGI("ServiceNameSID:" + serviceInfo.service_name_sid);
            } 
            if (GetValueFromJsonData(jsServiceInfo, "service_icon", out value)) {
                string serviceIconValue = value.ToString();
                ComUtil.LOGI("ServiceIcon:" + serviceIconValue);
                if (serviceIconValue.Contains("http")) {
                    string imgName = ToFileName(serviceInfo.service_id + ParseImageName(serviceIconValue));
                    serviceInfo.service_icon = DataRequester.DownloadImage(serviceIconValue, imgName);
                } else {
                    serviceInfo.service_icon = serviceIconValue;
                }
            }
            if (GetValueFromJsonData(jsServiceInfo, "service_default_option", out value)) {
                serviceInfo.service_default_option = ServiceManager.StringToBoolean(value.ToString());
                ComUtil.LOGI(string.Format("default option:{0}", serviceInfo.service_default_option));
            } 

            if (GetValueFromJsonData(jsServiceInfo, "service_show_popup", out value)) {
                serviceInfo.service_show_popup = ServiceManager.StringToBoolean(value.ToString());

                ComUtil.LOGI(string.Format("popup option:{0}", serviceInfo.service_show_popup));
            } 

            // The popup needs a target app name, so a missing "service_popup_name" forces
            // service_show_popup to false even if the payload asked for a popup.
            if (GetValueFromJsonData(jsServiceInfo, "service_popup_name", out value)) {
                serviceInfo.service_popup_name = value.ToString();
                ComUtil.LOGI("managed app name:" + serviceInfo.service_popup_name);
            } else {
                serviceInfo.service_show_popup = false;
                ComUtil.LOGI("managed app name is null");
            }


            switch (serviceType) {
            case "service_register":
                ServiceController.AddServiceToDB(serviceInfo);
                break;
            case "service_delete":
                ServiceController.DeleteServiceFromDB(serviceInfo.service_id);
                break;                
            }

            return serviceInfo;
        }

        /// <summary>
        /// Adds antenna tuning extras to an AppControl that ParseActionTune has already pointed at
        /// this app. The JSON key "tune_sourceid" is stored under the extra key "ServiceId".
        /// </summary>
        private static void ParseActionTuneAntenna(JsonData jsAction, AppControl appControl)
        {
            appControl.ExtraData.Add("tune_type", "antenna");
            JsonData value;

            if (GetValueFromJsonData(jsAction, "tune_major", out value)) {
                string major = value.ToString();
                appControl.ExtraData.Add("Major", major);
                ComUtil.LOGI("Major:" + major);
            }

            if (GetValueFromJsonData(jsAction, "tune_minor", out value)) {
                string minor = value.ToString();
                appControl.ExtraData.Add("Minor", minor);
                ComUtil.LOGI("Minor:" + minor);
            }

            if (GetValueFromJsonData(jsAction, "tune_sourceid", out value)) {
                string sourceId = value.ToString();
                appControl.ExtraData.Add("ServiceId", sourceId);
                ComUtil.LOGI("SourceId:" + sourceId);
            }
        }

        /// <summary>
        /// Same as antenna tuning except the third extra is "Source" instead of "ServiceId".
        /// </summary>
        private static void ParseActionTuneMBR(JsonData jsAction, AppControl appControl)
        {
            appControl.ExtraData.Add("tune_type", "mbr");
            JsonData value;

            if (GetValueFromJsonData(jsAction, "tune_major", out value)) {
                string major = value.ToString();
                appControl.ExtraData.Add("Major", major);
                ComUtil.LOGI("Major:" + major);
            }

            if (GetValueFromJsonData(jsAction, "tune_minor", out value)) {
                string minor = value.ToString();
                appControl.ExtraData.Add("Minor", minor);
                ComUtil.LOGI("Minor:" + minor);
            }

            if (GetValueFromJsonData(jsAction, "tune_source", out value)) {
                string source = value.ToString();
                appControl.ExtraData.Add("Source", source);
                ComUtil.LOGI("MBR source:" + source);
            }
        }

        private static void ParseActionTuneRVU(JsonData jsAction, AppControl appControl)
        {
            appControl.ExtraData.Add("tune_type", "rvu");
            JsonData value;
            if (GetValueFromJsonData(jsAction, "tune_chnum", out value)) {
                string chNum = value.ToString();
                appControl.ExtraData.Add("Channel", chNum);
                ComUtil.LOGI("RVU channel num:" + chNum);
            }
        }

        private static void ParseActionTuneMVPD(JsonData jsAction, AppControl appControl)
        {
            appControl.ExtraData.Add("tune_type", "mvpd");
            JsonData value;

            if (GetValueFromJsonData(jsAction, "tune_url", out value)) {
                string url = value.ToString();
                appControl.ExtraData.Add("URL", url);
                ComUtil.LOGI("MVPD URL:" + url);
            }
        }

        /// <summary>
        /// Needs "tune_type" before it touches the AppControl; without it the control keeps no
        /// target app and no extras. An unrecognised tune type still targets this app with the Tune
        /// event key but adds no tuning extras.
        /// </summary>
        private static void ParseActionTune(JsonData jsAction, AppControl appControl)
        {
            JsonData value;

            if (!GetValueFromJsonData(jsAction, "tune_type", out value)) {
                ComUtil.LOGE("tuneType is null");
                return;
            } else {
                appControl.ApplicationId = "com.quavilor.tv.notification-serviceapp";
                appControl.ExtraData.Add(NotificationPayloadData.EventKey, "Tune");
                ComUtil.LOGI("tuneType:" + value.ToString());
                switch(value.ToString()) {                   
                case "antenna":
                    ParseActionTuneAntenna(jsAction, appControl);
                    break;
                case "mbr":
                    ParseActionTuneMBR(jsAction, appControl);
                    break;
                case "rvu":
                    ParseActionTuneRVU(jsAction, appControl);
                    break;
                case "mvpd":
                    ParseActionTuneMVPD(jsAction, appControl);
                    break;
                default:
                    break;
                }
            }

        }

        /// <summary>
        /// Copies each {"key","value"} pair of the array into the AppControl extras; an entry
        /// lacking either field is skipped without error.
        /// </summary>
        private static void ParseActionArgs(JsonData jsArgArr, AppControl appControl)
        {
            foreach (JsonData jsArgInfo in jsArgArr) {
                JsonData key;
                JsonData value;

                if (GetValueFromJsonData(jsArgInfo, "key", out key) && GetValueFromJsonData(jsArgInfo, "value", out value)) {
                    string argKey = key.ToString();
                    string argValue = value.ToString();
                    appControl.ExtraData.Add(argKey, argValue);
                    ComUtil.LOGI("key:" + argKey + ", value:" + argValue);
                }
            }
        }

        /// <summary>
        /// Both "launch_appid" and "launch_params" are required; if either is missing the
        /// AppControl is left without an application id, even though ParseAction has already marked
        /// the action type as Launch. The URI and extra arguments are read from inside
        /// launch_params, not from the launch block itself.
        /// </summary>
        private static void ParseActionLaunch(JsonData jsAction, AppControl appControl)
        {
            JsonData appId;
            if (!GetValueFromJsonData(jsAction, "launch_appid", out appId)) {
                ComUtil.LOGI("appid is null");
                return;
            }
            JsonData launchParams;
            if (!GetValueFromJsonData(jsAction, "launch_params", out launchParams)) {
                ComUtil.LOGI("params is null");
                return;
            }

            appControl.ApplicationId = appId.ToString();
            ComUtil.LOGI("appid:" + appControl.ApplicationId);

            JsonData uri;
            if (GetValueFromJsonData(launchParams, "launch_uri", out uri)) {
                appControl.Uri = uri.ToString();
                ComUtil.LOGI("Uri:" + appControl.Uri);
            }

            JsonData argInfo;
            if (GetValueFromJsonData(launchParams, "launch_args", out argInfo)) {
                ComUtil.LOGI("arg count:" + argInfo.Count.ToString());
                ParseActionArgs(argInfo, appControl);
            }

        }

        /// <summary>
        /// A deep link is sent to this app rather than to the store app directly: the store app id
        /// goes into the extras, and the content id and arguments are read from the launch block
        /// itself.
        /// </summary>
        private static void ParseActionDeepLink(JsonData jsAction, AppControl appControl)
        {
            JsonData appIdInfo;
            if (!GetValueFromJsonData(jsAction, "launch_store_appid", out appIdInfo)) {
                ComUtil.LOGE("appid is null");
                return ;
            }
            appControl.ApplicationId = "com.quavilor.tv.notification-serviceapp";
            appControl.ExtraData.Add(NotificationPayloadData.EventKey, "Deeplink");
            appControl.ExtraData.Add("Appld", appIdInfo.ToString());
            ComUtil.LOGI("appid:" + appIdInfo.ToString());

            JsonData contentIdInfo;
            if (GetValueFromJsonData(jsAction, "launch_contentid", out contentIdInfo)) {
                appControl.ExtraData.Add("ContentId", contentIdInfo.ToString());
                ComUtil.LOGI("content id:" + contentIdInfo.ToString());
            }

            JsonData argInfo;
            if (GetValueFromJsonData(jsAction, "launch_args", out argInfo)) {
                ComUtil.LOGI("arg count:" + argInfo.Count.ToString());
                ParseActionArgs(argInfo, appControl);
            }

        }

        /// <summary>
        /// Reads "action_type" and fills appControl, also recording the kind of action on notiInfo.
        /// "tune" with no "tune_info", or "launch" without a usable "launch_info", leaves
        /// ActionType as it was; only unknown types reset it to None.
        /// </summary>
        private static void ParseAction(JsonData jsAction, NotificationInfo notiInfo, AppControl appControl)
        {
            JsonData actionType;
            if (!GetValueFromJsonData(jsAction, "action_type", out actionType)) {
                ComUtil.LOGE("action type is null");
                return ;
            }

            ComUtil.LOGI("action type:" + actionType.ToString());
            switch (actionType.ToString()) {
            case "tune":
                JsonData tuneInfo;
                if (GetValueFromJsonData(jsAction, "tune_info", out tuneInfo)) {
                    notiInfo.ActionType = NotificationPayloadData.ActionType.Tune;
                    ParseActionTune(tuneInfo, appControl);
                }
                break;

            case "launch":
                JsonData launchInfo;
                if (GetValueFromJsonData(jsAction, "launch_info", out launchInfo)) {
                    // A launch block is checked for "launch_appid" first, so a block carrying both
                    // ids is parsed as a plain launch, never as a deep link.
                    JsonData test;
                    if (GetValueFromJsonData(launchInfo, "launch_appid", out test)) {
                        notiInfo.ActionType = NotificationPayloadData.ActionType.Launch;
                        ParseActionLaunch(launchInfo, appControl);
                    } else if (GetValueFromJsonData(launchInfo, "launch_store_appid", out test)) {
                        notiInfo.ActionType = NotificationPayloadData.ActionType.Deeplink;
                        ParseActionDeepLink(launchInfo, appControl);
                    }
                }
                break;

            default:
                notiInfo.ActionType = NotificationPayloadData.ActionType.None;
                break;
            }
        }

        /// <summary>
        /// Each array element becomes one ButtonInfo added to notiInfo in array order. Every button
        /// action goes through ParseAction on the same notiInfo, so notiInfo.ActionType ends up
        /// reflecting the last button with a recognised action.
        /// </summary>
        public static void ParseButton(JsonData jsButtonArr, NotificationInfo notiInfo)
        {
            foreach (JsonData jsButtonInfo in jsButtonArr) {
                NotificationInfo.ButtonInfo buttonInfo = new NotificationInfo.ButtonInfo();
                JsonData value;

                if (GetValueFromJsonData(jsButtonInfo, "text_sid", out value)) {
                    // The text is looked up as a resource key in the current culture, not shown
                    // verbatim; ResourceManager.GetString returns null for a key it does not know.
                    buttonInfo.name =  NotificationServiceAppTextResources.Resources.ResourceManager.GetString(value.ToString(), NotificationServiceAppTextResources.Resources.Culture);
                    ComUtil.LOGI("button name:" + buttonInfo.name);                    
                } else {
                    buttonInfo.name =  NotificationServiceAppTextResources.Resources.COM_SID_OK;
                    ComUtil.LOGE("button name is null, set default");
                }
                
                if (GetValueFromJsonData(jsButtonInfo, "action", out value)) { // action of the button is optional
                    buttonInfo.appControl = new AppControl();
                    ParseAction(value, notiInfo, buttonInfo.appControl);
                }
                notiInfo.SetButtonInfo(buttonInfo);
            }
        }

        /// <summary>
        /// Removes notifications by message or by service. With "message_id" it deletes the one
        /// notification whose tag is service_id + message_id (or message_id alone when there is no
        /// service id), matching how ParseNotificationPayloadData builds tags; e.g. "svc1" and "42"
        /// delete tag "svc142". Without "message_id" it deletes every notification of the service,
        /// and with neither field it does nothing.
        /// </summary>
        public static void ParsNotiDeleteInfo(JsonData jsDeleteInfo)
        {
            string serviceId = null;
            JsonData value;

            if (GetValueFromJsonData(jsDeleteInfo, "service_id", out value)) {
                serviceId = value.ToString();
                ComUtil.LOGI("service id:" + serviceId);
            } else {
                ComUtil.LOGE("service id is null");
            }

            if (GetValueFromJsonData(jsDeleteInfo, "message_id", out value)) {
                ComUtil.LOGI("remove notificaiton by messageId:" + value.ToString());
                string tag = value.ToString();

                if (!string.IsNullOrEmpty(serviceId)) {
                    tag = serviceId + value.ToString();
                }

                NotificationController.DeleteNotification(tag);
            } else {
                if (!string.IsNullOrEmpty(serviceId)) {
                    ComUtil.LOGI("remove notificaiton by service id");
                    NotificationController.DeleteNotificationByServiceId(serviceId);
                }
            }
        }

        /// <summary>
        /// Handles a Service message whose type is "action". The "tune" and "launch" cases pass the
        /// whole action object on, so "tune_info" or "launch_info" must sit beside "action_type"
        /// rather than inside another object. Unknown action types are ignored and leave notiInfo
        /// as created.
        /// </summary>
        public static void ParseActionMessage(JsonData jsActionMessage, NotificationInfo notiInfo)
        {
            JsonData actionType;
            if (!GetValueFromJsonData(jsActionMessage, "action_type", out actionType)) {
                ComUtil.LOGE("action type is null");
                return ;
            }
            ComUtil.LOGI("action type:" + actionType.ToString());
            switch (actionType.ToString()) {
            case "service_register":
            case "service_delete":
                JsonData jsServiceInfo;
                if (GetValueFromJsonData(jsActionMessage, "service_info", out jsServiceInfo)) {
                    notiInfo.ServiceInfo = ParseServiceInfo(jsServiceInfo, actionType.ToString());
                }
                break;

            case "noti_delete":
                JsonData jsNotiInfo;
                if (GetValueFromJsonData(jsActionMessage, "noti_info", out jsNotiInfo)) {
                    ParsNotiDeleteInfo(jsNotiInfo);
                }
                break;

            case "tune":
            case "launch":
                notiInfo.Action = new AppControl();
                ParseAction(jsActionMessage, notiInfo, notiInfo.Action);
                break;

            default:
                break;
            }
        }

        /// <summary>
        /// Fills notiInfo from the notification block. The order matters: service_info must be
        /// parsed first so the tag can be prefixed with the service id, and the tag must be set
        /// before the images because downloaded image file names are built from it.
        /// </summary>
        public static void ParseNotificationPayloadData(JsonData jsNotiData, NotificationInfo notiInfo)
        {
            JsonData value;

            if (GetValueFromJsonData(jsNotiData, "service_info", out value)) {
                notiInfo.ServiceInfo = ParseServiceInfo(value, "None");
            } 

            if (GetValueFromJsonData(jsNotiData, "message_id", out value)) {
                if (notiInfo.ServiceInfo != null && !string.IsNullOrEmpty(notiInfo.ServiceInfo.service_id)) {
                // The tag joins the service id and message id with no separator, e.g. "svc1" +
                // "42" gives "svc142"; deletions must use the same rule to find it.
                notiInfo.Tag = notiInfo.ServiceInfo.service_id + value.ToString();
            } else {
                    notiInfo.Tag = value.ToString();
                }
                ComUtil.LOGI("message id:" + notiInfo.Tag);
            } 

            if (GetValueFromJsonData(jsNotiData, "type", out value)) {
                notiInfo.NotiType = value.ToString();
                ComUtil.LOGI("noti type:" + notiInfo.NotiType);
            } else {
                notiInfo.NotiType = "user_requested";
                ComUtil.LOGI("noti type is null, set default");
            }

            if (GetValueFromJsonData(jsNotiData, "layout_type", out value)) {
                ComUtil.LOGI("layout type:" + value.ToString());
            } 

            if (GetValueFromJsonData(jsNotiData, "main_image", out value)) {
                string mainImage = value.ToString();
                ComUtil.LOGI("icon:" + mainImage);
                if (mainImage.Contains("http")) {
                    string iconName = ToFileName(notiInfo.Tag + ParseImageName(mainImage));
                    notiInfo.IconPath = DataRequester.DownloadImage(mainImage, iconName);
                    ComUtil.LOGI("icon path:" + notiInfo.IconPath);
                } else {
                    notiInfo.IconPath = mainImage;
                }
            }

            if (GetValueFromJsonData(jsNotiData, "large_image", out value)) {
                string thumbnail = value.ToString();
                ComUtil.LOGI("thumbnail:" + thumbnail);
                if (thumbnail.Contains("http")) {
                    string thumbnailName = ToFileName(notiInfo.Tag + ParseImageName(thumbnail));
                    notiInfo.ThumbnailPath = DataRequester.DownloadImage(thumbnail, thumbnailName);
                    ComUtil.LOGI("thumbnail path:" + notiInfo.ThumbnailPath);
                } else {
                    notiInfo.ThumbnailPath = thumbnail;
                }
            }

            if (GetValueFromJsonData(jsNotiData, "title", out value)) {
                notiInfo.Title = value.ToString();
                ComUtil.LOGI("title:" + notiInfo.Title);
            }

            if (GetValueFromJsonData(jsNotiData, "message", out value)) {              
                // Content text already taken from the top-level message in
                // CreateDefaultNotificationInfo takes precedence, so "message" is used only when
                // none was found there.
                if (!notiInfo.HasContentTextFromIot) {
                    notiInfo.ContentText = value.ToString();
                    ComUtil.LOGI("message:" + notiInfo.ContentText);
                } else {
                    ComUtil.LOGI("ignore tvnoti content text");
                }
            }

            if (GetValueFromJsonData(jsNotiData, "message_sid", out value)) {
                notiInfo.ContentTextSID = value.ToString();
                ComUtil.LOGI("message SID:" + notiInfo.ContentTextSID);
            }

            if (GetValueFromJsonData(jsNotiData, "hide_timeout", out value)) {
                // The timeouts must be integer strings; Convert.ToInt32 throws on anything else,
                // and nothing in this method catches it.
                notiInfo.HideTimeOut = Convert.ToInt32(value.ToString());
                ComUtil.LOGI("hide timeout:" + notiInfo.HideTimeOut.ToString());
            }

            if (GetValueFromJsonData(jsNotiData, "delete_timeout", out value)) {
                notiInfo.DeleteTimeOut = Convert.ToInt32(value.ToString());
                ComUtil.LOGI("delete timeout:" + notiInfo.DeleteTimeOut.ToString());
            }
            if (GetValueFromJsonData(jsNotiData, "buttons", out value)) {
                ComUtil.LOGI("button count:" + value.Count.ToString());
                ParseButton(value, notiInfo);
            }
        }

        /// <summary>
        /// A message with no data, or no skip-filter field, is always allowed; only when the field
        /// is present does the device filter decide, and a rejection makes the caller drop the
        /// whole message.
        /// </summary>
        private static bool IsAllowedDevice(JsonData jsData)
        {
            JsonData value;
            if (jsData == null || !GetValueFromJsonData(jsData, "x.com.quavilor.tv.skip_filter", out value)) {
                ComUtil.LOGI("AllowedDevice");
                return true;
            } else {
                ComUtil.LOGI("Skip Filter:" + value.ToString());
                if (!SmartThingsNotification.IsAllowedDevice(value.ToString())) {
                    ComUtil.LOGI("Skip this message");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The message code is checked first and the device filter only after it passes, both under
        /// the shared lock.
        /// </summary>
        private static bool IsAllowedIotMessage(string msgCode, JsonData jsData)
        {
            lock (lockAllowMessage) {

                ComUtil.LOGI(msgCode + " IsAllowedCode:S");
                if (!SmartThingsNotification.IsAllowedCode(msgCode)) {
                    ComUtil.LOGI(msgCode + " code is not allowed:E");
                    return false;
                }
                ComUtil.LOGI(msgCode + " IsAllowedCode:E");

                return IsAllowedDevice(jsData);
            }
        }

        /// <summary>
        /// Builds an IoT notification. The title comes from the top-level title, then the data's
        /// "dname", then the service name. The icon is looked up from the device type "dt". Exactly
        /// one button is added here, named by resource lookup; ParseMessage may add a snooze button
        /// after it.
        /// </summary>
        private static NotificationInfo ParseIotMessage(JsonData jsMessage, JsonData jsData)
        {
            NotificationInfo notiInfo = CreateDefaultNotificationInfo(jsMessage);

            if (jsData != null) {
                JsonData deviceType;
                if (string.IsNullOrEmpty(notiInfo.Title)) {
                    JsonData dname; 
                    if (GetValueFromJsonData(jsData, "dname", out dname)) {
                        notiInfo.Title = dname.ToString();
                        ComUtil.LOGI("Title:" + notiInfo.Title);
                    } else {
                        notiInfo.Title = SmartThingsNotification.GetServiceName();
                    }
                }

                if (GetValueFromJsonData(jsData, "dt", out deviceType)) {
                    ComUtil.LOGI("Device type:" + deviceType.ToString());
                    notiInfo.IconPath = SmartThingsNotification.GetDeviceIconPath(deviceType.ToString());
                    ComUtil.LOGI("icon path:" + notiInfo.IconPath);
                }
            }

            notiInfo.NotiType = "app";
            NotificationInfo.ButtonInfo buttonInfo = new NotificationInfo.ButtonInfo() {
                name =  NotificationServiceAppTextResources.Resources.ResourceManager.GetString(SmartThingsNotification.GetButtonName(), NotificationServiceAppTextResources.Resources.Culture)
            };            
            notiInfo.SetButtonInfo(buttonInfo);

            ComUtil.LOGI("done.");
            return notiInfo;
        }

        /// <summary>
        /// Returns null for null input, invalid JSON, an Invalid payload type, or a message the
        /// filters reject; otherwise returns a filled NotificationInfo. For a Service message whose
        /// type is neither "action" nor "notification", or whose matching block is missing, the
        /// result carries only the top-level defaults.
        /// </summary>
        public static NotificationInfo ParseMessage(string message)
        {
            if (message == null) {
                ComUtil.LOGE("message is null");
                return null;
            }

            NotificationInfo notiInfo = null;
            JsonData jsMessage = null;
            try {
                jsMessage = JsonMapper.ToObject(message);
            } catch (JsonException e) {
                ComUtil.LOGE(e.Message);
                return null;
            }

            // When the data field is absent, jsData stays null; every later lookup on it then
            // reports "not present" instead of throwing.
            bool hasData = GetValueFromJsonData(jsMessage, "x.com.quavilor.data", out JsonData jsData);
            bool hasCode = GetValueFromJsonData(jsMessage, "x.com.quavilor.code", out JsonData code);
            JsonData rep;

            // A nested "rep" object replaces the data block, so the message type, skip filter and
            // action or notification blocks are all read from inside it; the code still comes from
            // the top level.
            if (GetValueFromJsonData(jsData, "rep", out rep)) {
                ComUtil.LOGI("has a 'rep'");
                jsData = rep;
            }
            
            bool hasMessageType = GetValueFromJsonData(jsData, "x.com.quavilor.tv.message_type", out JsonData messageType);

            switch (GetNotificationPayloadType(hasData, hasMessageType, hasCode)) {
            case NotificationPayloadType.IoT:
                ComUtil.LOGI("IoT notification");
                // The IoT case is selected only when hasCode is true, so code is non-null here.
                string msgCode = code.ToString();
                ComUtil.LOGI("msg code:" + msgCode);
                // you can skip the notification from TV displayed
                if (!IsAllowedIotMessage(msgCode, jsData)) {
                    break;
                }

                notiInfo = ParseIotMessage(jsMessage, jsData);
                notiInfo.ServiceInfo = SmartThingsNotification.RegisterIotService(msgCode);
                // IoT tags join the registered service id and the message code, so a repeat of the
                // same code from the same service gets the same tag.
                notiInfo.Tag = notiInfo.ServiceInfo.service_id + msgCode;
                notiInfo.AutoRemove = !notiInfo.IsIoTThingsNotification;
                if (SmartThingsNotification.IsRemindableIoTMessage(msgCode)) {
                    ComUtil.LOGI(msgCode + " is remindable notification");
                    notiInfo.IsRemindable = true;
                    // The snooze button posts this tag back to this app under
                    // "KEY_NOTIFICATION_REMIND_REQUESTED", which is how the reminder is matched to
                    // the notification.
                    notiInfo.AutoRemove = false; // Do not remove this noti until remind button is clicked.
                    AppControl remindBtnAc = new AppControl() {
                        ApplicationId = "com.quavilor.tv.notification-serviceapp"
                    };
                    remindBtnAc.ExtraData.Add("KEY_NOTIFICATION_REMIND_REQUESTED", notiInfo.Tag);
                    notiInfo.SetButtonInfo(new NotificationInfo.ButtonInfo() {name =  NotificationServiceAppTextResources.Resources.TV_SID_NOTI_CAFEB_TT_MIN_SNOOZE, appControl = remindBtnAc});
                }
                ComUtil.LOGI("service id:" + notiInfo.ServiceInfo.service_id);
                ComUtil.LOGI("tag:" + notiInfo.Tag);
                break;

            case NotificationPayloadType.Service:
                ComUtil.LOGI("service notification");
                // The Service case needs hasMessageType to be true, so messageType is non-null
                // here.
                ComUtil.LOGI("message type is " + messageType.ToString());


                if (!IsAllowedDevice(jsData)) {
                    break;
                }

                notiInfo = CreateDefaultNotificationInfo(jsMessage);

                if (messageType.ToString() == "action") {
                    if (GetValueFromJsonData(jsData, "x.com.quavilor.tv.action", out JsonData actionInfo)) {
                        notiInfo.MessageType = NotificationPayloadData.MessageType.Action;
                        ParseActionMessage(actionInfo, notiInfo);
                    }
                } else if (messageType.ToString() == "notification") {
                    if (GetValueFromJsonData(jsData, "x.com.quavilor.tv.notification", out JsonData notiData)) {
                        notiInfo.MessageType = NotificationPayloadData.MessageType.None;
                        ParseNotificationPayloadData(notiData, notiInfo);
                    }
                }
                break;

            default:
                ComUtil.LOGE("Invaild message");
                break;
            }

            return notiInfo;
        }
        
        /// <summary>
        /// Returns true and the field only when jsData is non-null and holds the key; a
        /// JsonException from the lookup is logged and reported as absent. It logs an error for
        /// every absent field, including optional ones, so those log lines on their own do not mean
        /// the payload is bad.
        /// </summary>
        private static bool GetValueFromJsonData(JsonData jsData, string fieldName, out JsonData value)
        {
            try {
                if (jsData != null) {
                    if (jsData.ContainsKey(fieldName)) {
                        value = jsData.GetValue(fieldName);
                        return true;
                    }
                }
            } catch (JsonException e) {
                ComUtil.LOGE(e.Message);
            }
            ComUtil.LOGE("field name is null: " + fieldName);
            value = null;
            return false;
        }

        private static string ParseImageName(string url)
        {
            int pos = url.LastIndexOf('/') + 1;
            return url.Substring(pos, url.Length - pos);
        }

        /// <summary>
        /// Replaces backslashes and the platform's invalid file-name characters with '_', e.g.
        /// "s/1logo.png" becomes "s_1logo.png". A result of exactly "." or ".." becomes "_" or "__"
        /// so it cannot name the current or parent directory.
        /// </summary>
        private static string ToFileName(string name)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            StringBuilder sb = new StringBuilder(name.Length);
            foreach (char c in name) {
                sb.Append((c == '\\' || Array.IndexOf(invalid, c) >= 0) ? '_' : c);
            }
            string result = sb.ToString();
            return (result == "." || result == "..") ? result.Replace('.', '_') : result;
        }

        /// <summary>
        /// Reads the request id, title and content text from the top level of the message for both
        /// payload types. It sets HasContentTextFromIot so that ParseNotificationPayloadData will
        /// not overwrite this content text.
        /// </summary>
        private static NotificationInfo CreateDefaultNotificationInfo(JsonData jsMessage)
        {
            NotificationInfo notiInfo = new NotificationInfo();
            JsonData value;

            if (GetValueFromJsonData(jsMessage, "x.org.iotivity.ns.providerid", out value)) {
                notiInfo.RequestId = value.ToString();
                ComUtil.LOGI("ID:" + notiInfo.RequestId);
            }

            if (GetValueFromJsonData(jsMessage, "x.org.iotivity.ns.title", out value)) {
                notiInfo.Title = value.ToString();
                ComUtil.LOGI("Title:" + notiInfo.Title);
            }

            if (GetValueFromJsonData(jsMessage, "x.org.iotivity.ns.contenttext", out value)) {
                notiInfo.ContentText = value.ToString();
                notiInfo.HasContentTextFromIot = true;
                ComUtil.LOGI("Content:" + notiInfo.ContentText);
            }

            return notiInfo;
        }

        /// <summary>
        /// Each flag is converted by ComUtil.ToInt into a table index, e.g. data present, no
        /// message type, code present reads payloadTypeTable[1,0,1] and gives IoT.
        /// </summary>
        private static NotificationPayloadType GetNotificationPayloadType(bool hasData, bool hasMessageType, bool hasCode)
        {
            return payloadTypeTable[ComUtil.ToInt(hasData),
                                    ComUtil.ToInt(hasMessageType),
                                    ComUtil.ToInt(hasCode)];
        }
    }
}
