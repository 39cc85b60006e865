/*
 * Supplies multi view strings and quick-setting preview data. Text maps a TextType to a localized
 * string. Data builds a fixed ResourcePreview with loading settings, subtitle and icon, then
 * serializes it to JSON.
 */
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceMV
    {
        public enum TextType
        {
            Information,
            MinimapZoomMultiView,
            Continue,
            Cancel,
            // Names the Setting package (006) uses.
            MSGBOX_CONTINUE = 4,
            MSGBOX_CLOSE = 5,
            MSGBOX_TITLE = 6,
            MSGBOX_CONTENTS = 7,
        }

        public static string Text(TextType type)
        {
            switch (type)
            {
                case TextType.Information: return ResourceSettingHelper.Text("COM_SID_INFORMATION_FEMALEID"); // Information
                case TextType.MinimapZoomMultiView: return ResourceSettingHelper.Text("TV_SID_GAMEBAR_CBJUL_MINIMAP_ZOOM_MODE_MULTI_VIEW"); // Multi View
                case TextType.Continue: return ResourceSettingHelper.Text("TV_SID_CONTINUE_YES");
                case TextType.Cancel: return ResourceSettingHelper.Text("COM_SID_CANCEL");
                // Unlike the game-mode lookup, unhandled values here are not logged; the empty
                // string comes back with no other sign.
                default: return "";
            }
        }

        public static string Data()
        {
            ResourcePreview resource = new ResourcePreview();
            // Loading time 20 and mode invisible are fixed for this entry, unlike the
            // menu-dependent value in ResourceMore.
            resource.select_loading_time = 20;
            resource.select_loading_mode = "invisible";

            resource.subtitle = ResourceSettingHelper.Text("TV_SID_MULTI_VIEW_NAME_KR_REMOTE"); // Multi View
            resource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/161_multiview.json");
            resource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/161_multiview.json");

            return JsonConvert.SerializeObject(resource);
        }
    }
}
