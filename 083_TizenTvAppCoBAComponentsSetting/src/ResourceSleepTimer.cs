using System;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// The ResourceSleepTimer class is to check resource for quicksetting Sleep Timer.
    /// </summary>
    public sealed class ResourceSleepTimer
    {
        /// <summary>
        /// An enumeration for setting sleep timer quicksetting text types.
        /// </summary>
        public enum TextType
        {
            /// <summary>
            /// Setup sleep timer
            /// </summary>
            SetupSleepTimer,
            // Names the Setting package (006) uses.
            Title = 1,
        }

        /// <summary>
        /// The Text function is to return string value from resource for qucicsetting.
        /// </summary>
        /// <param name="type">The TextType type information</param>
        /// <returns>String value of each TextType, it returns "" and debug error message if wrong type</returns>
        public static string Text(TextType type)
        {
            // Only SetupSleepTimer has a string; any other value, such as an integer cast to
            // TextType, is logged and yields "".
            switch (type)
            {
                case TextType.SetupSleepTimer: return ResourceSettingHelper.Text("TV_SID_EDEN_SETUP_OFF_TIMER");
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", s1: FSLogger.GetEnumName(type));
                    return "";
            }
        }

        /// <summary>
        /// An enumeration for setting sleep timer quicksetting ui types.
        /// </summary>
        public enum UIType
        {
            /// <summary>
            /// Sleep time 30 mins
            /// </summary>
            Timer30,
            /// <summary>
            /// Sleep time 60 mins
            /// </summary>
            Timer60,
            /// <summary>
            /// Sleep time 120 mins
            /// </summary>
            Timer120,
            /// <summary>
            /// Sleep time 180 mins
            /// </summary>
            Timer180,
            /// <summary>
            /// 	Sleep time Off
            /// </summary>
            TimerOff,
            // Names the Setting package (006) uses.
            Timer30Min = Timer30,
            Timer60Min = Timer60,
            Timer120Min = Timer120,
            Timer180Min = Timer180,
        }

        /// <summary>
        /// The Data function is to return json data for setting sleep timer quicksetting.
        /// </summary>
        /// <param name="type">The ui type</param>
        /// <param name="flagDim">The dimm flag</param>
        /// <returns>A json string, it returns "" and debug error message if wrong type</returns>
        public static string Data(UIType type, Boolean flagDim)
        {
            // dim, title and the focused animation indices are set before the switch as defaults,
            // so a case that sets them again (TimerOff) must do so after this block.
            ResourcePreview data = new ResourcePreview();
            data.extension.dim = flagDim;
            data.title = ResourceSettingHelper.Text("SID_SLEEP_TIMER");
            data.extension.focused_icon_animation_end_index = 59;
            data.extension.focused_icon_animation_start_index = 60;
            data.extension.focused_icon_animation_end_index = 119;

            // Every timer case uses frame (minutes % 60) as the unfocused frame and minutes + 1 as
            // the animation count, matching Data(int, bool) at the same time. For example, 30
            // gives frame 30 and count 31, and 120 gives frame 0 and count 121.
            switch (type)
            {
                case UIType.Timer30:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_30_MIN");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/54_sleeptimer_On.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/54_sleeptimer_On.json");
                    data.extension.unfocused_icon_index = 30;
                    data.extension.focused_icon_animation_count = 31;
                    break;
                case UIType.Timer60:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_60_MIN");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/54_sleeptimer_On.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/54_sleeptimer_On.json");
                    data.extension.unfocused_icon_index = 0;
                    data.extension.focused_icon_animation_count = 61;
                    break;
                case UIType.Timer120:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_120_MIN");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/54_sleeptimer_On.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/54_sleeptimer_On.json");
                    data.extension.unfocused_icon_index = 0;
                    data.extension.focused_icon_animation_count = 121;
                    break;
                case UIType.Timer180:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_180_MIN");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/54_sleeptimer_On.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/54_sleeptimer_On.json");
                    data.extension.unfocused_icon_index = 0;
                    data.extension.focused_icon_animation_count = 181;
                    break;
                // Off uses a separate icon file, so it replaces the default 60..119 range with
                // 1..60 and counts 60 frames instead of minutes + 1.
                case UIType.TimerOff:
                    data.subtitle = ResourceSettingHelper.Text("COM_SID_SECURITY_OFF");
                    data.extension.unfocused_icon_index = 0;
                    data.extension.focused_icon_animation_start_index = 1;
                    data.extension.focused_icon_animation_end_index = 60;
                    data.extension.focused_icon_animation_count = 60;
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/55_sleeptimer_Off.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/55_sleeptimer_Off.json");
                    break;
                // Unknown values return "" instead of JSON, so callers get an empty payload rather
                // than a serialized preview.
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", s1: FSLogger.GetEnumName(type));
                    return "";
            }

            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// The Data function is to return json data for setting sleep timer quicksetting.
        /// </summary>
        /// <param name="remainTime">The remain time (min)</param>
        /// <param name="flagDim">The dimm flag</param>
        /// <returns>A json string</returns>
        public static string Data(int remainTime, Boolean flagDim)
        {
            // Preview for a running timer. The frame and count follow the remaining minutes
            // instead of a fixed preset.
            ResourcePreview data = new ResourcePreview();
            data.extension.dim = flagDim;
            data.title = ResourceSettingHelper.Text("SID_SLEEP_TIMER");
            // The remaining minutes are passed as plain text into the localized format string. It
            // must therefore contain a {0} placeholder, or string.Format ignores the value or
            // throws on a higher index.
            data.subtitle = string.Format(ResourceSettingHelper.Text("TV_SID_MIX_MIN_REMANING"), remainTime.ToString());
            // The unfocused frame cycles every 60 minutes. For example, 90 remaining gives frame
            // 30, and 60 gives frame 0. In C#, a negative remainTime would give a negative
            // remainder here.
            int val = remainTime % 60;
            data.extension.unfocused_icon_index = val;
            data.extension.focused_icon_animation_start_index = 60;
            data.extension.focused_icon_animation_end_index = 119;
            data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/54_sleeptimer_On.json");
            data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/54_sleeptimer_On.json");
            // One more frame than minutes, so 90 remaining gives 91. This is the same rule the
            // preset cases use, such as Timer60 giving 61.
            data.extension.focused_icon_animation_count = remainTime + 1;
            return JsonConvert.SerializeObject(data);
        }
    }
}
