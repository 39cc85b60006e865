/*
 * Sends usage event logs for the notification UI. SendKPILog filters and rewrites a key/value
 * dictionary, maps the category to an event name and code through ParseCategoryType, and joins the
 * pairs into a "{key=value;...}" string with BuildDescription. It then hands that string to the
 * Tizen TV logger. The nested Util class supplies helpers for this path and its callers: masking
 * delimiter characters, reading the viewing agreement, the full-screen app id, the time, elapsed
 * seconds, joined service names and the notification count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Tizen.TV.Logger;

namespace Com.Quavilor.TV.NotificationApp
{
    public static class KPILogger
    {
        public const string SERVICE_NAME = "22_notiservice";
        public const string TIME_FORMAT = "yyyy-MM-ddTHH:mm:ssK";
        private const string PROHIBITED_CHARACTERS = "=&^;";
        /// <summary>
        /// Only values under these keys go through ConvertProhibitedCharacters; values under other
        /// keys are appended to the description as they are.
        /// </summary>
        private static readonly string[] keysMayContainProhibitedChars = new[]
        {
            "title",
            "msg",
        };

        /// <summary>
        /// The caller's dictionary is edited in place before the category is checked. Even a call
        /// that ends early leaves it with title removed or masked and account reduced to Y or N.
        /// </summary>
        public static void SendKPILog(CategoryType categoryType, Dictionary<string, string> collections)
        {
            if (collections == null)
            {
                NotiLogger.Error("param is null");
                return;
            }

            bool vaPage = false;
            // The title is sent only when the viewing agreement reads as accepted, and a kept
            // title switches the event to its VW variant below.
            if (collections.ContainsKey("title"))
            {
                if (!Util.GetViewingAgreement())
                {
                    NotiLogger.Info("ViewingAgreement is false. Don't send \"title\"");
                    collections.Remove("title");
                }
                else
                {
                    vaPage = true;
                }
            }

            foreach (string key in keysMayContainProhibitedChars)
            {
                if (collections.ContainsKey(key))
                {
                    collections[key] = Util.ConvertProhibitedCharacters(collections[key]);
                }
            }

            // The account value itself is never sent: null or empty becomes "N" and anything else
            // "Y", so the key always stays in the description.
            if (collections.ContainsKey("account"))
            {
                collections["account"] = string.IsNullOrEmpty(collections["account"]) ? "N" : "Y";
            }

            if (!ParseCategoryType(categoryType, out var eventName, out var category))
            {
                return ;
            }

            // Example: NOTI_SHOW with an agreed title becomes event "VW_NOTI_SHOW" with category
            // "EV100_VW".
            if (vaPage)
            {
                eventName = "VW_" + eventName;
                category += "_VW";
            }

            // Empty comes back when the dictionary is empty or every value is null or empty, and
            // then nothing is logged.
            string description = BuildDescription(collections);
            if (description == string.Empty)
            {
                return;
            }
           
            NotiLogger.Info($"Category : {category} EventName : {eventName} Desc : {description}");
            // A failure raised by the call is logged with the full payload and not rethrown.
            try
            {
                Tizen.TV.Logger.Logger.AddEventLogAsync(SERVICE_NAME, eventName, category, description);
            }
            catch (Exception e)
            {
                NotiLogger.Error(
                    $"Failed to send kpi log. eventName : {eventName} category : {category} desc : {description} exception : {e.Message}");
            }
        }


        /// <summary>
        /// Values 1 to 3 get PG codes and 100 to 107 get EV codes. Any other value, such as an
        /// integer cast to the enum, gets null outputs and false, which makes SendKPILog drop the
        /// event.
        /// </summary>
        private static bool ParseCategoryType(CategoryType type, out string eventName, out string category)
        {
            switch (type)
            {
                case CategoryType.NOTI_SHOW:
                    eventName = "NOTI_SHOW";
                    category = "EV100";
                    break;
                case CategoryType.BTN_SEL:
                    eventName = "BTN_SEL";
                    category = "EV101";
                    break;
                case CategoryType.VIEW_ALL_SEL:
                    eventName = "VIEW_ALL_SEL";
                    category = "EV102";
                    break;
                case CategoryType.DELETE_SEL:
                    eventName = "DELETE_SEL";
                    category = "EV103";
                    break;
                case CategoryType.SETTING_SEL:
                    eventName = "SETTING_SEL";
                    category = "EV104";
                    break;
                case CategoryType.SELECT_ALL:
                    eventName = "SELECT_ALL";
                    category = "EV105";
                    break;
                case CategoryType.ALLOW_SOUND:
                    eventName = "ALLOW_SOUND";
                    category = "EV106";
                    break;
                case CategoryType.ON_OFF_SETTING:
                    eventName = "ON_OFF_SETTING";
                    category = "EV107";
                    break;
                case CategoryType.NOTI_BANNER:
                    eventName = "NOTI_BANNER";
                    category = "PG001";
                    break;
                case CategoryType.NOTI_CENTER:
                    eventName = "NOTI_CENTER";
                    category = "PG002";
                    break;
                case CategoryType.NOTI_SETTING:
                    eventName = "NOTI_SETTING";
                    category = "PG003";
                    break;
                default:
                    NotiLogger.Error("Failed to identify the category");
                    eventName = null;
                    category = null;
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Builds "{k1=v1;k2=v2}" in the dictionary's enumeration order, skipping null or empty
        /// values. Example: title="", msg="hi", account="Y" gives "{msg=hi;account=Y}".
        /// </summary>
        private static string BuildDescription(Dictionary<string, string> collections)
        {
            if (collections.Count == 0)
            {
                NotiLogger.Error("collection is empty");
                return string.Empty;
            }

            StringBuilder result = new StringBuilder("{");

            foreach (var param in collections)
            {
                if (string.IsNullOrEmpty(param.Value))
                {
                    continue;
                }

                result.Append(param.Key)
                    .Append("=")
                    .Append(param.Value)
                    .Append(";");
            }

            // Length 1 means only the opening brace was written because every value was skipped.
            if (result.Length <= 1)
            {
                return string.Empty;
            }

            // The search covers only the last character, so just the trailing separator becomes
            // '}' and any ';' inside earlier values is untouched.
            return result.Replace(";", "}", result.Length - 1, 1)
                .ToString();
        }

        public enum CategoryType
        {
            NOTI_BANNER = 1,
            NOTI_CENTER = 2,
            NOTI_SETTING = 3,

            NOTI_SHOW = 100,
            BTN_SEL = 101,
            VIEW_ALL_SEL = 102,
            DELETE_SEL = 103,
            SETTING_SEL = 104,
            SELECT_ALL = 105,
            ALLOW_SOUND = 106,
            ON_OFF_SETTING = 107,
        }

        public enum CloseType
        {
            ClickButton = 0,
            Timeout = 1,
            Return = 2,
            Exit = 3,
            Etc = 4
        }

        public static class Util
        {
            /// <summary>
            /// Each of the four listed characters becomes '?', so "a=b;c" turns into "a?b?c" and
            /// values cannot add their own '=' or ';' separators to the description.
            /// </summary>
            public static string ConvertProhibitedCharacters(string input)
            {
                StringBuilder builder = new StringBuilder(input);
                for (int i = 0; i < PROHIBITED_CHARACTERS.Length; i++)
                {
                    builder = builder.Replace(PROHIBITED_CHARACTERS[i], '?');
                }

                return builder.ToString();
            }

            /// <summary>
            /// True only when the terms service reports exactly 1 for the "viewing" item. A null
            /// instance or an exception leaves isAgreed at 0 and gives false.
            /// </summary>
            public static bool GetViewingAgreement()
            {
                int isAgreed = 0;
                try
                {
                    Tizen.TV.Device.Terms.Terms.GetInstance()
                        ?.GetDisclaimerItemAgreement("viewing", ref isAgreed);
                }
                catch (Exception e)
                {
                    NotiLogger.Error($"Failed to GetViewingAgreement{e.Message}");
                }

                return isAgreed == 1;
            }

            /// <summary>
            /// Reads the current full-screen app id from vconf; errors are logged and turn into an
            /// empty string.
            /// </summary>
            public static string GetBackgroundSource()
            {
                try
                {
                    return Tizen.TV.System.Vconf.GetString("memory/appfw/current_fullscreen_appid");
                }
                catch (Exception e)
                {
                    NotiLogger.Error($"Failed to GetBackgroundSource.{e.Message}");
                    return string.Empty;
                }
            }

            public static string GetCurrentTime(string format = TIME_FORMAT)
            {
                return DateTime.Now.ToString(format);
            }

            /// <summary>
            /// creationTime must be a local tick count like DateTime.Now.Ticks. There are
            /// 10,000,000 ticks per second and the cast truncates, so 25,000,000 elapsed ticks
            /// gives 2.
            /// </summary>
            public static int GetDurationSec(long creationTime)
            {
                var duration = DateTime.Now.Ticks - creationTime;
                return (int)(duration / 10000000.0f);
            }

            /// <summary>
            /// Two services a and b give "a,b" once the trailing comma is removed. Null or empty
            /// lists return early, which keeps the Length-1 index below valid.
            /// </summary>
            internal static string GetDelimitedStringFromList(List<Models.ServiceInfo> serviceList)
            {
                if (serviceList == null)
                {
                    return string.Empty;
                }

                if (serviceList.Count == 0)
                {
                    return string.Empty;
                }

                StringBuilder value = new StringBuilder();
                foreach (var info in serviceList)
                {
                    value.Append(info.service_name).Append(",");
                }

                return value.Replace(",", "", value.Length - 1, 1).ToString();
            }

            /// <summary>
            /// Gives "-1" while the notification list is not yet loaded, so callers always get a
            /// string.
            /// </summary>
            internal static string TryGetNotificationCount()
            {
                if (NotificationDataProvider.ListState != NotificationDataProvider.NotificationListLoadState.Loaded)
                {
                    return "-1";
                }

                return NotificationDataProvider.GetNotificationCount().ToString();
            }
        }

    }

}
