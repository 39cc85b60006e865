/*
 * Maps game-mode text types and UI states to localized strings and to quick-setting preview data.
 * Text turns a TextType into a string through ResourceSettingHelper.Text. Data fills a
 * ResourcePreview with title, subtitle, dim flag and icon paths, then serializes it to JSON with
 * Newtonsoft. Both methods are static and keep no state, and both log and return an empty string
 * for values they have no case for.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceGameMode
    {
        /// <summary>
        /// GameMode through GameModePerformance take the implicit values 0 to 11, so the explicitly
        /// numbered names start right after them at 12 and do not share a value with any earlier
        /// member.
        /// </summary>
        public enum TextType
        {
            GameMode,
            NotAvailable,
            FunctionIsNotReady,
            GotoGameModeSetting,
            GotoInputDeviceManager,
            Ok,
            Skip,
            Information,
            On,
            Auto,
            EnergyRegulation,
            GameModePerformance,
            // Names the Setting package (006) uses.
            PopupOptionOn = 12,
            PopupOptionAuto = 13,
            OkLowerSelectBtn = 14,
            CancelLowerSelectBtn = 15,
            PopupTitle = 16,
            PopupContent = 17,
            INFO_MESSAGE_DEDICATED_CONTAINER = 18,
            INFO_MESSAGE_CLOUD_GAME = 19,
            BUTTON_CLOSE = 20,
            INFO_TITLE_DEDICATED_CONTAINER = 21,
            MENUITEM_GAME_MODE_SETTING = 22,
        }

        /// <summary>
        /// Off, On and Auto take the implicit values 0 to 2, and SETTING and INFO continue at 3 and
        /// 4.
        /// </summary>
        public enum UIType
        {
            Off,
            On,
            Auto,
            // Names the Setting package (006) uses.
            SETTING = 3,
            INFO = 4,
        }

        /// <summary>
        /// Returns the localized string for one text type; for example, TextType.Ok (value 6) looks
        /// up the key shown for OK.
        /// </summary>
        public static string Text(TextType type)
        {
            switch (type)
            {
                case TextType.GameMode: return ResourceSettingHelper.Text("COM_SID_GAME_MODE_KR_MONITOR_ABBR_10");
                case TextType.NotAvailable: return ResourceSettingHelper.Text("TV_SID_QUICK_SETTINGS_GAME_MODE_AVAIL_CURRRENT_SOUCE_EXTERNAL");
                case TextType.FunctionIsNotReady: return ResourceSettingHelper.Text("COM_TV_SID_THIS_FUNCTION_ISNT_AVAILABLE");
                case TextType.GotoGameModeSetting: return ResourceSettingHelper.Text("TV_SID_QUICKSETTINGS_GO_TO_GAMEMODE_SETTINGS");
                case TextType.GotoInputDeviceManager: return ResourceSettingHelper.Text("TV_SID_QUICKSETTINGS_GO_INPUT_DEVICE_MANAGER");
                case TextType.Ok: return ResourceSettingHelper.Text("COM_SID_OK"); // OK
                case TextType.Skip: return ResourceSettingHelper.Text("COM_SID_SKIP"); // Skip
                case TextType.Information: return ResourceSettingHelper.Text("COM_SID_INFORMATION_FEMALEID"); // Information
                case TextType.On: return ResourceSettingHelper.Text("COM_SID_SECURITY_ON");
                case TextType.Auto: return ResourceSettingHelper.Text("COM_SID_AUTO_MALEID");
                case TextType.EnergyRegulation: return ResourceSettingHelper.Text("TV_SID_QUICKSETTINGS_MIX_CAJUL_CHANGE_THIS_MAY_INCREASE_PWR_OK");
                case TextType.GameModePerformance: return ResourceSettingHelper.Text("TV_SID_CONNECTION_CBAUG_DURING_GAME_MODE_PERFORMANCE");
                // Reached for members 12 to 22 and for any cast integer without a case; the caller
                // gets an empty string, not null.
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(type));
                    return "";
            }
        }

        /// <summary>
        /// flagDim is copied into extension.dim for every handled state. boostOn is read only when
        /// type is On, where it picks the game boost icon over the plain On icon. For example,
        /// Data(UIType.On, false, true) gives JSON with the On subtitle, dim false and the boost
        /// icon path for both the focused and unfocused icons.
        /// </summary>
        public static string Data(UIType type, bool flagDim, bool boostOn = false)
        {
            ResourcePreview resource = new ResourcePreview();
            // The title is set before the switch, so it is the same game-mode label whatever the
            // state.
            resource.title = ResourceSettingHelper.Text("COM_SID_GAME_MODE_KR_MONITOR_ABBR_10");
            resource.extension.dim = flagDim;

            switch (type)
            {
                case UIType.Off:
                    resource.subtitle = ResourceSettingHelper.Text("COM_SID_SECURITY_OFF"); // Off
                    // Focused and unfocused icons share one path here and in every other branch.
                    resource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/57_gamemode_Off.json");
                    resource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/57_gamemode_Off.json");
                    break;
                case UIType.On:
                    resource.subtitle = ResourceSettingHelper.Text("COM_SID_SECURITY_ON"); // On
                    if (boostOn)
                    {
                        resource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/59_gamemode_game boost.json");
                        resource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/59_gamemode_game boost.json");
                    }
                    else
                    {
                        resource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/56_gamemode_On.json");
                        resource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/56_gamemode_On.json");
                    }
                    break;
                case UIType.Auto:
                    resource.subtitle = ResourceSettingHelper.Text("COM_SID_AUTO_MALEID"); // Auto
                    resource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/58_gamemode_Auto.json");
                    resource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/58_gamemode_Auto.json");
                    break;
                // The title and dim flag already set are dropped, and an empty string is returned
                // instead of serialized JSON.
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(type));
                    return "";
            }

            // Reached only for Off, On and Auto, each of which has set subtitle and both icons.
            return JsonConvert.SerializeObject(resource);
        }
    }
}
