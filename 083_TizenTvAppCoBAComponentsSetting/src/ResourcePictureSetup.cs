/*
 * Supplies localized strings for the picture setup flow and builds its preview tile JSON. The
 * caller decides whether the tile is dimmed.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourcePictureSetup
    {
        /// <summary>
        /// Values 3 to 5 are extra names with no case in Text, so passing any of them logs and
        /// returns an empty string.
        /// </summary>
        public enum TextType 
        {
            PictureSetup,
            FunctionNotAvailable,
            Ok,
            // Names the Setting package (006) uses.
            HomeSettingMenuSettingPictureMsgOk = 3,
            HomeSettingMenuSettingPictureMsgTitle = 4,
            HomeSettingMenuSettingPictureMsgText = 5,
        }

        /// <summary>
        /// Each handled value is localized through ResourceSettingHelper.Text, which throws if the
        /// key resolves to nothing.
        /// </summary>
        public static string Text(TextType type)
        {
            switch(type)
            {
                case TextType.PictureSetup:
                    return ResourceSettingHelper.Text("TV_SID_PICTURE_SETUP");
                case TextType.FunctionNotAvailable:
                    return ResourceSettingHelper.Text("COM_TV_SID_THIS_FUNCTION_ISNT_AVAILABLE");
                case TextType.Ok:
                    return ResourceSettingHelper.Text("COM_SID_OK");
            }
            // Reached for every value without a case, including the aliases 3 to 5. It returns an
            // empty string instead of throwing.
            FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
            return "";
        }
        
        public static string Data(bool flagDim)
        {
            var data = new ResourcePreview();
            // This writes through extension, so it relies on ResourcePreview having created that
            // object. Unlike the projector tiles, no select_loading_time is set.
            data.extension.dim = flagDim;
            data.subtitle = ResourceSettingHelper.Text("TV_SID_PICTURE_SETUP");
            data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/151_picture_settings.json");
            data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/151_picture_settings.json");
            return JsonConvert.SerializeObject(data);
                
        }
    }
}
