/*
 * Builds the quick-setting preview for the digital output audio format as a JSON string. Data
 * fills a ResourcePreview with a fixed localized title, the dim flag, and an icon and subtitle
 * chosen by the format, then serializes it with Json.NET. A value with no case gives an empty
 * string instead of JSON.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;


namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceAudioFormat
    {
        /// <summary>
        /// The upper-case members are aliases holding the same values as Pcm, Auto and PassThrough,
        /// so either spelling reaches the same case in Data; for example PASS_THROUGH equals 2 and
        /// selects the pass-through icon and subtitle.
        /// </summary>
        public enum UIType {
            Pcm,
            Auto,
            PassThrough,
            // Names the Setting package (006) uses.
            PCM = Pcm,
            AUTO = Auto,
            PASS_THROUGH = PassThrough,
        };
        public static string Data(UIType type, bool flagDim)  {
            ResourcePreview data = new ResourcePreview ();

            data.title = ResourceSettingHelper.Text ("TV_SID_SOUND_DIGITAL_OUTPUT_AUDIO_FORMAT");
            data.extension.dim = flagDim;
                // Each format uses one animation file for both the focused and unfocused icon;
                // only that path and the subtitle change with the type.
                switch (type) {
                case UIType.Pcm:
                    data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/65_digital output_pcm.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/65_digital output_pcm.json");
                    data.subtitle = ResourceSettingHelper.Text ("SID_PCM");
                    break;
                case UIType.Auto:
                    data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/124_digital output_auto.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/124_digital output_auto.json");
                    data.subtitle = ResourceSettingHelper.Text ("COM_SID_AUTO_MALEID");
                    break;
                case UIType.PassThrough:
                    data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/125_digital output_pass-through.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/125_digital output_pass-through.json");
                    data.subtitle = ResourceSettingHelper.Text ("TV_SID_SOUND_PASS_THROUGH");
                    break;
                // Every named member falls into one of the three cases, so only an integer cast to
                // UIType outside 0 to 2 gets here; it logs the enum name and returns without
                // serializing.
                default:
                FSLogger.DebugC ("Wrong type !!! : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, FSLogger.GetEnumName (type));
                    return "";
                };
            return JsonConvert.SerializeObject (data);
        }
    }
}
