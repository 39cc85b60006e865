/*
 * Serializes a fixed store demo preview: a select_loading_time of 20, a localized subtitle, and
 * the same JSON resource path for both the focused and the unfocused icon.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
	public sealed class ResourceStoreDemo
	{
		public static string Data()
		{
			ResourcePreview uiData = new ResourcePreview();
			uiData.select_loading_time = 20;
			uiData.subtitle = ResourceSettingHelper.Text("TV_SID_OOBE_RETAIL_MODE");
			uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/61_store demo.json");
			uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/61_store demo.json");
			return JsonConvert.SerializeObject(uiData);
		}

	}
}
