/*
 * Builds the Bluetooth speaker list preview as a JSON string by filling a ResourcePreview with a
 * localized subtitle and icon paths, then serializing it.
 */
using Newtonsoft.Json;
using Tizen.Applications;
using Tizen.TV.System;
using Tizen.TV.UIFW.UIConfig;
using System;
using Tizen.TV.UIFW;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceBTSpeakerList
    {
        public static String Data()
        {
            ResourcePreview d = new ResourcePreview();

            // The speaker list text is used as a format string, and the localized Bluetooth label
            // fills its placeholder.
            d.subtitle = string.Format(ResourceSettingHelper.Text("TV_SID_SPEAKER_MIX_SPEAKER_LIST"), ResourceSettingHelper.Text("COM_SID_BLUETOOTH_KR_BLUE"));
            // The focused and unfocused states point to the same icon file.
            d.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/150_bt_speaker_list.json");
            d.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/150_bt_speaker_list.json");
            return JsonConvert.SerializeObject(d);
        }
    }
}
