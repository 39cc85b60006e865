/*
 * Builds the all-settings quick-setting preview as JSON, taking its selection loading time from
 * whether ResourceCommon reports the menu as on.
 */
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceMore
    {
        public static string Data()
        {
            ResourcePreview resource = new ResourcePreview();

            // With the menu on the loading time is 20, otherwise it is 0; the subtitle and icon do
            // not depend on this check.
            if (ResourceCommon.IsMenuOn())
            {
                resource.select_loading_time = 20;
            }
            else
            {
                resource.select_loading_time = 0;
            }

            resource.subtitle = ResourceSettingHelper.Text("TV_SID_QUICK_ALL_SETTINGS"); // All settings
            resource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/144_all_settings.json");
            resource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/144_all_settings.json");

            return JsonConvert.SerializeObject(resource);
        }
    }
}
