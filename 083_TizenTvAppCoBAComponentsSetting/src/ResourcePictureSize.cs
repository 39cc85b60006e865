/*
 * Supplies localized text and per-ratio preview tile JSON for the picture size setting. Data
 * always sets the title and dim flag first, then picks the subtitle and icon for the ratio. For
 * the custom ratio, the subtitle's string id depends on the current menu language through
 * GetCustomSID.
 */
using System;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourcePictureSize
    {
        /// <summary>
        /// TITLE has the value 1 and no case in Text, so it yields an empty string.
        /// </summary>
        public enum TextType 
        {
            GotoPictureSetup,
            // Names the Setting package (006) uses.
            TITLE = 1,
        }
        /// <summary>
        /// CUSTOM shares its value with Custom and is handled by Data. Ratio16x9, Ratio4x3,
        /// Ratio21x9 and Ratio32x9 have their own values 5 to 8, which have no case in Data and
        /// fall to its default. For example, Ratio16x9 does not match Ratio16to9.
        /// </summary>
        public enum UIType
        {
            Ratio4to3,
            Ratio16to9,
            Custom,
            Ratio21to9,
            Ratio32to9,
            // Names the Setting package (006) uses.
            Ratio16x9 = 5,
            CUSTOM = Custom,
            Ratio4x3 = 6,
            Ratio21x9 = 7,
            Ratio32x9 = 8,
        }

        /// <summary>
        /// Only GotoPictureSetup is localized. Any other value is logged and returns an empty
        /// string.
        /// </summary>
        public static string Text(TextType type)
        {
            switch(type)
            {
                case TextType.GotoPictureSetup:
                    return ResourceSettingHelper.Text("TV_SID_GO_TO_PICTURE_SETUP");
            }
            FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
            return "";
        }
        
        /// <summary>
        /// Returns serialized JSON for handled ratios and an empty string for the rest. The caller
        /// must tell the two apart before parsing.
        /// </summary>
        public static string Data(ResourcePictureSize.UIType type, bool flagDim)
        {
            var data = new ResourcePreview();
            data.title = ResourceSettingHelper.Text("COM_SID_PICTURE_SIZE");
            data.extension.dim = flagDim;
            switch(type)
            {
                case ResourcePictureSize.UIType.Ratio4to3:
                    data.subtitle = ResourceSettingHelper.Text("SID_4_COLON_3");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/70_picture size_4;3.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/70_picture size_4;3.json");
                break;
                case ResourcePictureSize.UIType.Ratio16to9:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_16_9_STANDARD");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/71_picture size_16;9.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/71_picture size_16;9.json");
                break;
                case ResourcePictureSize.UIType.Custom:
                    // The subtitle id is not fixed here; GetCustomSID chooses it from the menu
                    // language.
                    data.subtitle = ResourceSettingHelper.Text(GetCustomSID());
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/74_picture size_custome.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/74_picture size_custome.json");
                break;
                case ResourcePictureSize.UIType.Ratio21to9:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_21_9_STANDARD");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/72_picture size_21;9.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/72_picture size_21;9.json");
                break;
                case ResourcePictureSize.UIType.Ratio32to9:
                    data.subtitle = ResourceSettingHelper.Text("COM_MTR_SID_CAFEB_TT_COLON_N");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/73_picture size_32;9.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/73_picture size_32;9.json");
                break;
                // Unhandled values log and return an empty string, and the title and dim flag
                // already set are discarded.
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
                    return "";
            }
                return JsonConvert.SerializeObject(data);
        }
        
        /// <summary>
        /// Picks the string id for the custom ratio. Any menu language string that contains "sk_SK"
        /// gets SID_CUSTOM_FEMALEID, and every other language gets COM_SID_CUSTOM_KR_D.
        /// </summary>
        private static string GetCustomSID()
        {
            var menuLanguage = Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage();
            // This is a substring test, so a longer locale string that includes "sk_SK" also
            // matches.
            if(menuLanguage.Contains("sk_SK"))
            {
                return "SID_CUSTOM_FEMALEID";
            }
            return "COM_SID_CUSTOM_KR_D";
        }
    }        
}
