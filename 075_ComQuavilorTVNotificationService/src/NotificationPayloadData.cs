/*
 * Collects the string keys and fixed values used to read notification and action payloads, plus
 * the enums that classify messages, actions and their info fields. The keys fall into groups:
 * fields of a message from the device broker, the notification object, action types with their
 * delete, tune, launch and deeplink info, service registration info, and buttons. Several
 * constants share the same text, such as keyData and msgData, or keyServiceInfo and
 * keyNotiServiceInfo, so either name reads the same field.
 */
namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// Temporary JSON Data For NMS Migration
    /// </summary>
    internal static class NotificationPayloadData
    {
        // 1. Data A : Message Data From iotMSgBroker
        public const string msgId = "x.org.iotivity.ns.messageid";
        public const string msgProviderId = "x.org.iotivity.ns.providerid";
        /// <summary>
        /// msgCode and msgData sit beside the namespaced message fields, and msgData has the same
        /// text as keyData below.
        /// </summary>
        public const string msgCode = "x.com.quavilor.code";
        public const string msgTitle = "x.org.iotivity.ns.title";
        public const string msgContentText = "x.org.iotivity.ns.contenttext";
        public const string msgData = "x.com.quavilor.data"; //Data
        public const string msgRep = "rep";
        /// <summary>
        /// Short keys for the sending device's name and type within a message.
        /// </summary>
        public const string IotDeviceName = "dname";
        public const string IotDeviceType = "dt";
        public const string IotSkipFilter = "x.com.quavilor.tv.skip_filter";

        // 2. New JSON Data Format 1
        public const string keyData = "x.com.quavilor.data";                                 //Data  
        public const string keyNotiData = "x.com.quavilor.tv.notification";              //Notification

        /// <summary>
        /// The message_type value is compared with valueMessageTypeNotification or
        /// valueMessageTypeAction to tell a notification payload from an action payload.
        /// </summary>
        public const string keyMessageType = "x.com.quavilor.tv.message_type";

        public const string valueMessageTypeNotification = "notification";
        public const string valueMessageTypeAction = "action";

        public const string keyAction = "x.com.quavilor.tv.action";                      //Action

        /// <summary>
        /// Values of action_type follow. Tune, launch and deeplink match the Tune, Launch and
        /// Deeplink members of ActionType below.
        /// </summary>
        public const string keyActionType = "action_type";                              //Action.ActionInfo
        public const string valueActionTypeServiceRegister = "service_register";        //Action.ActionInfo.valueActionTypeRegister
        public const string valueActionTypeServiceUnRegister = "service_delete";        //Action.ActionInfo.valueActionTypeUnRegister
        public const string valueActionTypeTune = "tune";                               //Action.ActionInfo.valueActionTypeTune
        public const string valueActionTypeLaunch = "launch";                           //Action.ActionInfo.valueActionTypeLaunch
        public const string valueActionTypeDeeplink = "deeplink";                       //Action.ActionInfo.valueActionTypeDeeplink
        public const string valueActionTypeReminder = "reminder";                       //Action.ActionInfo.valueActionTypeReminder
        public const string valueActionTypeDelete = "noti_delete";                      //Action.ActionInfo.valueActionTypeDelete

        public const string keyNotiDeleteInfo = "noti_info";                            //Action.DeleteNoti
        public const string keyNotiDeleteInfoMessageId = "message_id";                  //Action.DeleteNoti.keyNotiDeleteInfoMessageId
        /// <summary>
        /// This key has the same text, service_id, as the key NotificationController stores in a
        /// notification's vd_details bundle and matches against when deleting by service id.
        /// </summary>
        public const string keyNotiDeleteInfoServiceId = "service_id";                   //Action.DeleteNoti.keyNotiDeleteInfoServiceId

        /// <summary>
        /// keyServiceInfo and keyNotiServiceInfo are both "service_info", one used at the action
        /// level and the other at the notification level.
        /// </summary>
        public const string keyServiceInfo = "service_info";                            //Service Data
        public const string keyServiceInfoName = "service_name";                         //Service.AppName
        public const string keyServiceInfoNameSID = "service_name_sid";                  //Service.AppNameSID
        public const string keyServiceInfoID = "service_id";                            //Service.Id
        public const string keyServiceInfoIcon = "service_icon";                         //Service.IconPath
        public const string keyServiceInfoOption = "service_default_option";            //Service.DefaultOption
        public const string keyServiceInfoPopupOption = "service_show_popup";           //Service.ShowPopup
        public const string keyServiceInfoManagedApp = "service_popup_name";            //Service.ManagedApp
        // Null or Empty -> "whole" (When show popup required)
        public const string keyServiceInfoAccountOption = "service_account_option";     //Service.AccountOption

        public const string keyNotiServiceInfo = "service_info";                        //Noti.ServiceInfo
        public const string keyNotiMessageId = "message_id";
        public const string keyNotiLayoutType = "layout_type";
        public const string valueNotiLayoutTypeBasic = "basic";
        public const string valueNotiLayoutTypeRich = "rich";

        /// <summary>
        /// valueNotiTypeUserRequested is NotificationInfo's default NotiType, so it is what
        /// GetExtraData writes as noti_type unless a request sets another type.
        /// </summary>
        public const string keyNotiType = "type";                                       //Noti.Type
        public const string valueNotiTypeSystem = "system";
        public const string valueNotiTypeUserRequested = "user_requested";
        public const string valueNotiTypeApp = "app";                    //Noti, Action.LaunchInfo, Action.DeeplinkInfo
        public const string keyMainImage = "main_image";
        public const string keyLargeImage = "large_image";
        public const string keyTitle = "title";
        public const string keyMessage = "message";
        public const string keyMessageSID = "message_sid";
        public const string keyMessageParams = "message_params";
        /// <summary>
        /// Hide and delete timeouts. NotificationInfo defaults both to 10, and the controller
        /// passes them to ActiveStyle.SetRemoveTime.
        /// </summary>
        public const string keyHideTimeout = "hide_timeout";
        public const string keyDeleteTimeout = "delete_timeout";

        public const string keyButtonArr = "buttons";
        public const string keyButtonTextSID = "text_sid";
        public const string keyButtonAction = "action"; // keyActionType (action_type)
                                                        // New keys= only with the combination of ['action_type'].
        public const string keyTuneInfo = "tune_info";
        public const string keyTuneInfoType = "tune_type";
        public const string keyTuneMajor = "tune_major";
        public const string keyTuneMinor = "tune_minor";
        public const string keyTuneServiceId = "tune_serviceid";
        public const string keyTuneSource = "tune_source";

        public const string keyTuneSourceId = "tune_sourceid"; // Old Key (Deprecated)
        public const string keyTuneChnum = "tune_chnum";
        public const string keyTuneURL = "tune_url";
        public const string keyTuneIsTuneable = "is_tuneable";

        /// <summary>
        /// Values of tune_type follow; each has a matching Tune enum below.
        /// </summary>
        public const string valueTuneInfoTypeAntenna = "antenna";

        public const string valueTuneInfoTypeMBR = "mbr";               //Legacy Key (Deprecated)
        public const string valueTuneInfoTypeRVU = "rvu";
        public const string valueTuneInfoTypeMVPD = "mvpd";            //OTT (Deprecated)

        public const string keyLaunchInfo = "launch_info";
        public const string keyLaunchAppId = "launch_appid";
        public const string keyLaunchParams = "launch_params";
        public const string keyLaunchURI = "launch_uri";
        /// <summary>
        /// launch_args is an array of objects, each read through the key and value fields named
        /// next.
        /// </summary>
        public const string keyLaunchArgsArr = "launch_args";
        public const string keyLaunchArgsKey = "key";
        public const string keyLaunchArgsValue = "value";
        public const string keyLaunchStoreAppid = "launch_store_appid";

        public const string keyLaunchPayload = "launch_payload";
        public const string keyLaunchContentId = "launch_contentid";

        /// <summary>
        /// EventKey is a static field rather than a const, so unlike the keys above it can be
        /// reassigned at run time.
        /// </summary>
        public static string EventKey = "NotiEvent";

        /// <summary>
        /// Action is 0 and None is 1; None is NotificationInfo's default.
        /// </summary>
        public enum MessageType
        {
            Action = 0,
            None,
        }

        /// <summary>
        /// ActionType has members only for tune, launch and deeplink, plus None as
        /// NotificationInfo's default. Other action_type values have no member here.
        /// </summary>
        public enum ActionType
        {
            Tune = 0,
            Launch,
            Deeplink,
            None,
        };

        /// <summary>
        /// This enum and the Tune enums after it number the fields of each info block from 0. For
        /// example, TuneAntenna runs Major 0, Minor 1, ServiceId 2.
        /// </summary>
        public enum DeepLink
        {
            Appld = 0,
            ContentId,
        }

        public enum TuneAntenna
        {
            Major = 0,
            Minor,
            ServiceId,
        }

        public enum TuneMBR
        {
            Major = 0,
            Minor,
            Source,
        }

        public enum TuneRVU
        {
            Channel = 0,
        }

        public enum TuneMVPD
        {
            URL = 0,
        }
    }
}
