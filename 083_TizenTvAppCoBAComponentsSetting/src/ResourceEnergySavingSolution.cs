/*
 * Builds the energy saving solution preview as JSON. Data sets the title and the dim flag, picks
 * the subtitle and icon for On or Off, and serializes the result.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /**
     * @brief ADE using ResourceEnergySavingSolution
     */
    public sealed class ResourceEnergySavingSolution
	{
		/**
		 * @brief ResourceEnergySavingSolution type
		 */
		public enum UIType
		{
			/**
			 * @brief Off
			 */
			Off,

			/**
			 * @brief On
			 */
			On,
		}

		/**
		 * @brief Get method
		 * @return string
		 * @param type(설정할 type)
		 */
		public static string Data(UIType type, bool flagDim)
		{
			ResourcePreview previewResource = new ResourcePreview();
			previewResource.title = ResourceSettingHelper.Text("COM_SID_OOBE_CCNOV_ENERGY_SAVING_SOLUTION");
			// Set before the switch so that both states carry it.
			previewResource.extension.dim = flagDim;

			switch (type)
			{
				case UIType.Off:
					// Both states use the NEUTRALID subtitle IDs. Each state uses one file for
					// both the focused and the unfocused icon.
					previewResource.subtitle = ResourceSettingHelper.Text("COM_SID_SECURITY_OFF_NEUTRALID");
					previewResource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/177_energy_saving_solution_off.json");
					previewResource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/177_energy_saving_solution_off.json");
					break;

				case UIType.On:
					previewResource.subtitle = ResourceSettingHelper.Text("COM_SID_SECURITY_ON_NEUTRALID");
					previewResource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/176_energy_saving_solution_on.json");
					previewResource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/176_energy_saving_solution_on.json");
					break;

				// Only a cast value other than 0 or 1 lands here. It returns an empty string
				// instead of JSON, and the preview built so far is discarded.
				default:
					FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
					return "";
			}

			return JsonConvert.SerializeObject(previewResource);
		}

		/**
         * @brief Constructor
         */
		public ResourceEnergySavingSolution()
		{
		}
	}
}
