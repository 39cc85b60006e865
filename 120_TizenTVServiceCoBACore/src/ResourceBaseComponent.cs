/*
 * Maps small enums for buttons, menus, message boxes, toasts and removal icons to localized
 * strings or image paths, fetching each string by key through ResourceHelper.Text. Every method is
 * static and keeps no state. An unmapped enum value returns a "Wrong Type" style diagnostic string
 * instead of throwing, and Text and MessageBoxTitle also log it. The two-argument
 * MessageBoxContent builds a main line and a guide line joined by a newline, and the guide names
 * the sources screen with a device-dependent label.
 */
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class ResourceBaseComponent
    {
        /// <summary>
        /// The switch covers all six TextType members, so the logged fallback below runs only for a
        /// value outside the enum, such as an integer cast like (TextType)9.
        /// </summary>
        public static string Text(TextType type)
        {
            switch (type)
            {
                case TextType.BtnOk:
                    return ResourceHelper.Text("COM_SID_OK");
                case TextType.BtnRemove:
                    return ResourceHelper.Text("UID_REMOVE");
                case TextType.BtnCancel:
                    return ResourceHelper.Text("UID_CANCEL");
                case TextType.MenuMove:
                    return ResourceHelper.Text("COM_SID_MOVE");
                case TextType.MenuRemove:
                    return ResourceHelper.Text("IDWS_MOIP_SKYPE_REMOVE_KR_LIST");
                case TextType.BtnDisable:
                    return ResourceHelper.Text("COM_SID_DISABLE");
            }

            FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
            return "Wrong Type:" + FSLogger.GetEnumName(type);
        }

        /// <summary>
        /// Only TooManyItems and RemoveTile have titles here; DisableTile and RestoringTvPlus reach
        /// the fallback and return "ResourceBaseComponents.cs:type:" plus the member name.
        /// </summary>
        public static string MessageBoxTitle(MessageType type)
        {
            switch (type)
            {
                case MessageType.TooManyItems:
                    return ResourceHelper.Text("COM_SID_TOO_MANY_ITEMS");
                case MessageType.RemoveTile:
                    return ResourceHelper.Text("UID_REMOVE");
            }

            FSLogger.ErrorC("Wrong Type %s1", FSLogger.GetEnumName(type));
            return "ResourceBaseComponents.cs:type:" + type.ToString();
        }

        /// <summary>
        /// FSWebApp gets the app icon, while Source and TvPlus share the source icon; WebApp falls
        /// to the default and yields "Wrong Type : WebApp" instead of a path.
        /// </summary>
        public static string ImagePath(AppType appType)
        {
            string path = null;

            switch (appType)
            {
                case AppType.FSWebApp:
                case AppType.Source:
                case AppType.TvPlus:
                    // The extension depends on the Tizen Lite flag, so Source on a non-Lite device
                    // resolves "home_i_icon_remove_popup_source.svg" inside the named package, and
                    // on Lite the same name ends in ".webp".
                    path = ResourceUtility.GetResourcePath(
                        "com.quavilor.tv.csfs",
                        appType == AppType.FSWebApp ?
                            "home_i_icon_remove_popup_app." + ((FSSystemProperty.IsTizenLite == true) ? "webp" : "svg") :
                            "home_i_icon_remove_popup_source." + ((FSSystemProperty.IsTizenLite == true) ? "webp" : "svg")
                    );
                    break;
                default:
                    path = "Wrong Type : " + appType.ToString();
                    break;
            }

            return path;
        }

        /// <summary>
        /// TooManyItems is the one member without a toast text, and it returns "Wrong
        /// Type:TooManyItems" without any log entry.
        /// </summary>
        public static string ToastPopupMessage(MessageType messageType)
        {
            switch (messageType)
            {
                case MessageType.RemoveTile:
                    return ResourceHelper.Text("COM_REMOVED_SUCCESSFULLY_KR_REMOVE");
                case MessageType.DisableTile:
                    return ResourceHelper.Text("COM_TV_SID_DELETED_SUCCESSFULLY");
                case MessageType.RestoringTvPlus:
                    return ResourceHelper.Text("TV_SID_HOME_CCAUG_RESTORING_CH_TRY_AGAIN");
            }

            return "Wrong Type:" + messageType.ToString();
        }

        /// <summary>
        /// Only TooManyItems has a body here; every other message type returns its diagnostic
        /// string.
        /// </summary>
        public static string MessageBoxContent(MessageType messageType)
        {
            string content = null;

            switch (messageType)
            {
                case MessageType.TooManyItems:
                    content = ResourceHelper.Text("TV_SID_EDEN_NOT_ADD_ITEM_HOME_SCREEN_REMOCE_ITEM_AGAIN");
                    break;

                default:
                    content = "Wrong Type:" + messageType.ToString();
                    break;
            }

            return content;
        }

        /// <summary>
        /// Only RemoveTile is handled, and the title is substituted into the localized format
        /// string. Source and TvPlus replace a null title with the localized unknown text, while
        /// FSWebApp passes the title unchanged.
        /// </summary>
        public static string MessageBoxContent(AppType appType, MessageType messageType, string title)
        {
            string main = null;
            string sub = null;

            switch (messageType)
            {
                case MessageType.RemoveTile:
                    switch (appType)
                    {
                        case AppType.FSWebApp:
                            main = string.Format(ResourceHelper.Text("TV_SID_EDEN_MIX_REMOVE_FROM_HOME_SCREEN"), title);
                            sub = ResourceHelper.Text("TV_SID_EDEN_ADD_IT_AGAIN_LATER_APPS");
                            break;
                        case AppType.Source:
                            main = string.Format(ResourceHelper.Text("TV_SID_EDEN_MIX_REMOVE_FROM_HOME_SCREEN"), (title ?? ResourceHelper.Text("SID_UNKNOWN")));
                            sub = GetAddGuideForSourceLayer();
                            break;
                        case AppType.TvPlus:
                            main = string.Format(ResourceHelper.Text("TV_SID_EDEN_MIX_SELECT_DISABLE_DELETE_ALL_CHANNELS"), (title ?? ResourceHelper.Text("SID_UNKNOWN")));
                            sub = GetAddGuideForSourceLayer();
                            break;
                        default:
                            main = "[" + messageType.ToString() + "] Wrong App Type: [" + appType.ToString() + "]";
                            break;
                    }
                    break;
                default:
                    main = "Wrong Message Type: [" + messageType.ToString() + "]";
                    break;
            }

            // sub stays null for WebApp and for unhandled message types, and string concatenation
            // treats null as empty, so TooManyItems gives "Wrong Message Type: [TooManyItems]\n"
            // with a trailing newline.
            return main + "\n" + sub;
        }

        /// <summary>
        /// The guide text takes the sources screen title as its format argument, so its wording
        /// follows the same device check.
        /// </summary>
        private static string GetAddGuideForSourceLayer()
        {
            return string.Format(ResourceHelper.Text("TV_SID_HOME_MIX_CBAUG_ADD_IT_GOING_MENU"), GetSourceLayerTitle());
        }

        private static string GetSourceLayerTitle()
        {
            // If any of the four device flags is set, the alternate sources key is used; otherwise
            // the plain sources key is used.
            return FSSystemProperty.IsTheWall || FSSystemProperty.IsMLED || FSSystemProperty.IsSmartMonitor || FSSystemProperty.IsProjector ?
                ResourceHelper.Text("TV_SID_EDEN_SOURCES_KR_SHORCUT") :
                ResourceHelper.Text("TV_SID_EDEN_SOURCES");
        }

        /// <summary>
        /// Values follow declaration order from 0. WebApp has no case in ImagePath or
        /// MessageBoxContent and always reaches their fallbacks.
        /// </summary>
        public enum AppType
        {
            FSWebApp,
            Source,
            TvPlus,
            WebApp,
        }

        public enum MessageType
        {
            TooManyItems,
            RemoveTile,
            DisableTile,
            RestoringTvPlus,
        }

        public enum TextType
        {
            MenuMove,
            MenuRemove,
            BtnOk,
            BtnRemove,
            BtnCancel,
            BtnDisable,
        }
    }
}
