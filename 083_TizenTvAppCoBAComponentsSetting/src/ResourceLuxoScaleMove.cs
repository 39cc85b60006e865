/*
 * Builds the preview JSON for the scale and move tile, showing the caller's current value as a
 * percentage in the subtitle.
 */
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceLuxoScaleMove
    {
        public static string Data(int currentValue)
        {
            var data = new ResourcePreview();
            data.select_loading_time = 20;

            data.title = ResourceSettingHelper.Text("PJT_SID_CBMAY_SCAME_MOVE_SCREEN");
            // The localized text is used as a format string with currentValue as argument 0. If
            // that text were "{0}%", a value of 80 would give the subtitle "80%".
            data.subtitle = string.Format(ResourceSettingHelper.Text("COM_TV_SID_MIX_PERCENT_SYMBOL"), currentValue);
            data.focused_icon = ResourceSettingHelper.GetResourcePath("luxo_quicksetting/05_scale_move.json");
            data.unfocused_icon = ResourceSettingHelper.GetResourcePath("luxo_quicksetting/05_scale_move.json");

            return JsonConvert.SerializeObject(data);
        }
    }
}
