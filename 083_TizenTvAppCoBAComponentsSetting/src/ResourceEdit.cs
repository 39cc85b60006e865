/*
 * Builds the preview for the home edit entry as JSON, with a format-dependent icon, a tooltip and
 * no animation.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /**
     * @brief ResourceEdit
     */
    public sealed class ResourceEdit
	{
		/**
		 * @brief Get Data
		 * @return string
		 */
		public static string Data()
		{
			ResourcePreview previewResource = new ResourcePreview();

			// On Tizen Lite this yields "home_i_icon_app_edit.webp", otherwise
			// "home_i_icon_app_edit.svg".
			var iconName = "home_i_icon_app_edit." + (FSSystemProperty.IsTizenLite ? "webp" : "svg");
			previewResource.focused_icon = ResourceUtility.GetResourcePath("com.quavilor.tv.coba.newhome", iconName);
			// The ResourcePreview constructor turns animation off only on Tizen Lite. Here it is
			// off on every platform.
			previewResource.extension.animation_support = false;
			previewResource.extension.tooltip_msg = ResourceSettingHelper.Text("TV_SID_HOME_CBAUG_LIST_EIDT");
			// Replaces the "SettingPreview" type that the ResourcePreview constructor assigns.
			previewResource.type = "SystemEditPreview";

			return JsonConvert.SerializeObject(previewResource);
		}

		/**
         * @brief Constructor
         */
		public ResourceEdit()
		{
		}
	}
}
