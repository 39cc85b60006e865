/*
 * Builds the Support quick-setting tile as a JSON string by filling one preview with a localized
 * subtitle and an icon path, then serializing it with Json.NET.
 */
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// Resource for Support feature
    /// </summary>
    public sealed class ResourceSupport
    {
        /// <summary>
        /// Return data for UI
        /// </summary>
        /// <returns>JSON string data</returns>
        public static string Data()
        {
            var preview = new ResourcePreview();
            preview.select_loading_time = 20;
            preview.subtitle = ResourceSettingHelper.Text("COM_SID_SUPPORT_ABBR_15");
            // The focused and unfocused icons use the same resource, so focus does not change the
            // icon.
            preview.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/149_support.json");
            preview.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/149_support.json");
            return JsonConvert.SerializeObject(preview);
        }
    }
}
