/*
 * Builds the quick-setting preview for the contrast enhancer and returns it as a JSON string. Data
 * fills a ResourcePreview with the title, the dim flag, and the icons and subtitle for the
 * requested level. It then serializes the object with Json.NET.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /**
     * @brief ADE using ResourceContrastEnhancer
     */
    public sealed class ResourceContrastEnhancer
	{
		/**
		 * @brief ResourceContrastEnhancer type
		 */
		public enum UIType
		{
			/**
			 * @brief Off
			 */
			Off,

			/**
			 * @brief Low
			 */
			Low,

			/**
			 * @brief High 
			 */
			High,
		}

		/**
		 * @brief Get method
		 * @return string
		 * @param type(설정할 type)
		 */
		public static string Data(UIType type, bool flagDim)
		{
			ResourcePreview previewResource = new ResourcePreview();
			previewResource.title = ResourceSettingHelper.Text("TV_SID_CONTRAST_ENHANCER");
			// Dim is set before the switch, so it appears in the output for every valid level.
			previewResource.extension.dim = flagDim;

			switch (type)
			{
				case UIType.Off:
					// Each level uses one animation file for both the focused and the unfocused
					// icon.
					previewResource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/79_contrast enhancer_off.json");
					previewResource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/79_contrast enhancer_off.json");
					// The Off subtitle depends on the current menu language. Only the exact string
					// "sk_SK.utf8" selects TV_SID_EDEN_STATUS_OFF. Any other value, including
					// other spellings of the same locale, gets COM_SID_SECURITY_OFF.
					var language = Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage();
					if (language == "sk_SK.utf8")
					{
						previewResource.subtitle = ResourceSettingHelper.Text("TV_SID_EDEN_STATUS_OFF");
					}
					else
					{
						previewResource.subtitle = ResourceSettingHelper.Text("COM_SID_SECURITY_OFF");
					}
					break;

				case UIType.Low:
					previewResource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/80_contrast enhancer_low.json");
					previewResource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/80_contrast enhancer_low.json");
					previewResource.subtitle = ResourceSettingHelper.Text("SID_LOW");
					break;

				case UIType.High:
					previewResource.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/81_contrast enhancer_high.json");
					previewResource.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/81_contrast enhancer_high.json");

					previewResource.subtitle = ResourceSettingHelper.Text("SID_HIGH");
					break;

				// Reached only by a value outside Off, Low and High, such as (UIType)3. The partly
				// filled preview is dropped and the caller gets an empty string instead of JSON.
				default:
					FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
					return "";
			}

			return JsonConvert.SerializeObject(previewResource);
		}

		/**
         * @brief Constructor
         */
		public ResourceContrastEnhancer()
		{
		}
	}
}
