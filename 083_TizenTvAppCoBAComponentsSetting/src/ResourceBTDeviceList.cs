/*
 * Builds the Bluetooth device list quick-setting preview as JSON, with a fixed subtitle and icon
 * and without setting a title or dim flag.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceBTDeviceList
    {
        public static string Data ()  {

            ResourcePreview data = new ResourcePreview();
            // The loading time is 20 only when ResourceCommon.IsMenuOn reports the menu available;
            // otherwise it is 0.
            if (ResourceCommon.IsMenuOn())
            {
                data.select_loading_time = 20;
            }
            else
            {
                data.select_loading_time = 0;
            }


            data.subtitle = data.subtitle = ResourceSettingHelper.Text ("TV_SID_MENU_BLUETOOTH_DEVICE_LIST");
			data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/160_bt_connection.json");
			data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/160_bt_connection.json");
			return JsonConvert.SerializeObject (data);
		}
	}
}
