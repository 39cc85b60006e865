/*
 * Builds the preview JSON for the keystone tile, with a localized title and a loading time of 20.
 * The subtitle and icon depend on whether keystone is automatic.
 */
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceLuxoKeystone
    {
        public static string Data(bool flagAuto)
        {
            var data = new ResourcePreview();
            data.select_loading_time = 20;

            data.title = ResourceSettingHelper.Text("TV_SID_KEYSTONE");

            // True gives the auto subtitle and icon, and false gives the manual pair. Each branch
            // uses one file for both the focused and unfocused icon.
            if (flagAuto)
            {
                data.subtitle = ResourceSettingHelper.Text("COM_SID_AUTO_KR_WEB");
                data.focused_icon = ResourceSettingHelper.GetResourcePath("luxo_quicksetting/01_keystone_auto.json");
                data.unfocused_icon = ResourceSettingHelper.GetResourcePath("luxo_quicksetting/01_keystone_auto.json");
            }
            else
            {
                data.subtitle = ResourceSettingHelper.Text("COM_SID_MANUAL_MALEID");
                data.focused_icon = ResourceSettingHelper.GetResourcePath("luxo_quicksetting/02_keystone_manual.json");
                data.unfocused_icon = ResourceSettingHelper.GetResourcePath("luxo_quicksetting/02_keystone_manual.json");
            }

            return JsonConvert.SerializeObject(data);
        }
    }
}
