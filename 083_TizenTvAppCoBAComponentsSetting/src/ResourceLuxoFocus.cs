/*
 * Builds the preview JSON for the projector focus tile, with a localized title and a loading time
 * of 20. The subtitle and icon depend on whether focus is automatic.
 */
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceLuxoFocus
    {
        public static string Data(bool flagAuto)
        {
            var data = new ResourcePreview();
            data.select_loading_time = 20;

            data.title = ResourceSettingHelper.Text("PJT_SID_CAMAR_FOCUS");

            // True selects the auto subtitle and icon, and false selects the manual ones. In both
            // states the focused and unfocused icons are the same file.
            if (flagAuto)
            {
                data.subtitle = ResourceSettingHelper.Text("COM_SID_AUTO_KR_WEB");
                data.focused_icon = ResourceSettingHelper.GetResourcePath("luxo_quicksetting/03_focus_auto.json");
                data.unfocused_icon = ResourceSettingHelper.GetResourcePath("luxo_quicksetting/03_focus_auto.json");
            }
            else
            {
                data.subtitle = ResourceSettingHelper.Text("COM_SID_MANUAL_MALEID");
                data.focused_icon = ResourceSettingHelper.GetResourcePath("luxo_quicksetting/04_focus_manual.json");
                data.unfocused_icon = ResourceSettingHelper.GetResourcePath("luxo_quicksetting/04_focus_manual.json");
            }

            return JsonConvert.SerializeObject(data);
        }
    }
}
