using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /**
     * @brief ADE using energy saving
     */
    public sealed class ResourceEnergySaving
	{
		/**
		 * @brief Get Data
		 * @return string
		 */
		public static string Data()
		{
			ResourcePreview previewResource = new ResourcePreview();
			// This is the only tile here that sets select_loading_time. All other tiles keep the
			// value inherited from ResourceCommon.
			previewResource.select_loading_time = 20;

			//제목
			previewResource.subtitle = ResourceSettingHelper.Text(
				"TV_SID_SETTINGS_CANOV_POWER_ENERGY_SAVING");

			//포커스 이미지
			previewResource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/148_power_energy_saving.json");
			//언포커스 이미지
			previewResource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/148_power_energy_saving.json");

			return JsonConvert.SerializeObject(previewResource);
		}

		/**
         * @brief Constructor
         */
		public ResourceEnergySaving()
		{
		}
	}
}
