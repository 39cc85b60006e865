/*
 * Builds the quick-setting preview for the input device manager entry: a ResourcePreview with a
 * localized subtitle and one icon path used for both focus states, serialized to JSON. It takes no
 * input and has no branches.
 */
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceInputDevice
    {
        public static string Data()
        {
            ResourcePreview resource = new ResourcePreview();
            resource.subtitle = ResourceSettingHelper.Text("COM_TV_SID_MENU_INPUT_DEVICE_MANAGER"); // Input device manager
            resource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/159_input_device_manager.json");
            resource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/159_input_device_manager.json");

            return JsonConvert.SerializeObject(resource);
        }
    }
}
