using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// Resource by type
    /// </summary>
    public sealed class ResourceSubtitle
    {
        /// <summary>
        /// InputData
        /// </summary>
        public class InputData
        {
            /// <summary>
            /// Used as the status line as given, so the caller supplies the display text for the
            /// language.
            /// </summary>
            public string subtitleName { get; set; }
            /// <summary>
            /// When true, the status line gets the hearing-impaired label in parentheses and the
            /// hearing-impaired icon replaces the caption-on icon.
            /// </summary>
            public bool subtitleHohMode { get; set; }
        }
        /// <summary>
        /// TextType
        /// </summary>
        public enum TextType
        {
            SubtitleSetup,
            // Names the Setting package (006) uses.
            Subtitle = 1,
        }
        /// <summary>
        /// UIType
        /// </summary>
        public enum UIType
        {
            Off,
            MultiLanguage
        }

        /// <summary>
        /// Text for UI type
        /// </summary>
        /// <param name="type">TextType</param>
        /// <returns>Text</returns>
        public static string Text(TextType type)
        {
            // Any value other than SubtitleSetup is only logged and falls through to an empty
            // string.
            switch (type)
            {
                case TextType.SubtitleSetup: return ResourceSettingHelper.Text("UID_ACCESSIBILITY_SHORTCUTS");
                default: FSLogger.DebugC(() => $"Wrong type !!! : {type.GetEnumName()}"); break;
            }
            return "";
        }
        /// <summary>
        /// Return data for UI type
        /// </summary>
        /// <param name="type">UIType</param>
        /// <returns>JSON string data for UI type</returns>
        public static string Data(UIType type, bool flagDim)
        {
            // The title and dim flag are set before the type check, but an unhandled type still
            // returns an empty string rather than a tile.
            var preview = new ResourcePreview();
            preview.title = ResourceSettingHelper.Text("COM_SID_SUBTITLE");
            preview.extension.dim = flagDim;
            // Only Off is handled here; MultiLanguage must go through the overload that takes
            // InputData, otherwise the result is empty.
            switch (type)
            {
                case UIType.Off:
                    preview.subtitle = ResourceSettingHelper.Text("TV_SID_EDEN_STATUS_OFF");
                    preview.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/49_caption_Off.json");
                    preview.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/49_caption_Off.json");
                    break;
                default: FSLogger.DebugC(() => $"Wrong type !!! : {type.GetEnumName()}"); return "";
            }
            return JsonConvert.SerializeObject(preview);
        }
        /// <summary>
        /// Return data for UI type
        /// </summary>
        /// <param name="type">UIType</param>
        /// <param name="inputData">Additional data for this function</param>
        /// <returns>JSON string data for UI type</returns>
        public static string Data(UIType type, InputData inputData, bool flagDim)
        {
            // Only MultiLanguage is handled here; Off must use the overload without InputData.
            switch (type)
            {
                case UIType.MultiLanguage: return MultiLanguageData(inputData, flagDim);
                default: FSLogger.DebugC(() => $"Wrong type !!! : {type.GetEnumName()}"); return "";
            }
        }
        /// <summary>
        /// Return data for UI type in MultiLanguage case
        /// </summary>
        /// <param name="inputData">Additional data for this function</param>
        /// <param name="flagDim">Dim flag</param>
        /// <returns>JSON string data</returns>
        private static string MultiLanguageData(InputData inputData, bool flagDim)
        {
            var preview = new ResourcePreview();
            preview.title = ResourceSettingHelper.Text("COM_SID_SUBTITLE");
            // Copied as is, so a null name leaves the status empty; in hearing-impaired mode it
            // becomes just the parenthesised label.
            preview.subtitle = inputData.subtitleName;
            preview.extension.dim = flagDim;
            if (inputData.subtitleHohMode)
            {
                preview.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/01_subtitle_Hearing Impaired.json");
                preview.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/01_subtitle_Hearing Impaired.json");
                // No space is inserted, so a language name and the label give a status such as
                // "English(Hearing Impaired)", with the label text localised.
                preview.subtitle = preview.subtitle + "(" + ResourceSettingHelper.Text("COM_SID_HEARING_IMPAIRED") + ")";
            }
            else
            {
                preview.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/48_caption_On.json");
                preview.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/48_caption_On.json");
            }

            return JsonConvert.SerializeObject(preview);
        }
    }
}
