/*
 * Supplies localized strings for the picture-in-picture flow and builds its on/off preview tile
 * JSON. Text and Data each return an empty string for values they do not handle, after logging the
 * value.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourcePip
    {
        /// <summary>
        /// Values 4 to 7 have no case in Text, so they log and return an empty string.
        /// </summary>
        public enum TextType 
        {
            PipSetup,
            Pip  ,
            PipIsNotAvaliable,
            Ok,
            // Names the Setting package (006) uses.
            POPUP_BUTTON = 4,
            POPUP_DESCRIPTION = 5,
            POPUP_INFORMATION = 6,
            TITLE = 7,
        }
        /// <summary>
        /// OFF and ON share values with Off and On, so Data handles them exactly like Off and On.
        /// </summary>
        public enum UIType
        {
            Off,
            On,
            // Names the Setting package (006) uses.
            OFF = Off,
            ON = On,
        }

        /// <summary>
        /// Handled values are localized through ResourceSettingHelper.Text, which throws when the
        /// key resolves to nothing.
        /// </summary>
        public static string Text(TextType type)
        {
            switch(type)
            {
                case TextType.PipSetup:
                    return ResourceSettingHelper.Text("TV_SID_PIP_SETUP");
                case TextType.Pip:
                    return ResourceSettingHelper.Text("COM_SID_PIP");
                case TextType.PipIsNotAvaliable:
                    return ResourceSettingHelper.Text("TV_SID_PIP_IS_NOT_AVAILABLE");
                case TextType.Ok:
                    return ResourceSettingHelper.Text("COM_SID_OK");
            }
            FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
            return "";
        }

        
        /// <summary>
        /// The title and dim flag are set before the switch, so they appear in both the off and on
        /// tiles. Off and on differ only in subtitle and icon.
        /// </summary>
        public static string Data(ResourcePip.UIType type, bool flagDim)
        {
            var data = new ResourcePreview();
            data.title = ResourceSettingHelper.Text("COM_SID_PIP");
            data.extension.dim = flagDim;
            switch(type)
            {
                case ResourcePip.UIType.Off:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_EDEN_STATUS_OFF");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/51_pip_Off.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/51_pip_Off.json");
                    break;
                case ResourcePip.UIType.On:
                    data.subtitle = ResourceSettingHelper.Text("COM_SID_SECURITY_ON_NEUTRALID");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/50_pip_On.json");    
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/50_pip_On.json");    
                    break;
                // Only a value cast from an integer other than 0 or 1 gets here. It logs the value
                // and returns an empty string instead of JSON.
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
                    return "";
            }
            return JsonConvert.SerializeObject(data);
        }
    }
}
