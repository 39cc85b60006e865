/*
 * Supplies the picture-clarity quick-setting text and preview. Text returns the clarity-settings
 * label for AutoMotionSetting. Data builds a ResourcePreview with the clarity title, the dim flag,
 * and an icon and subtitle for Off, Auto or Custom, then serializes it to JSON. Values with no
 * case are logged and yield an empty string.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;


namespace Tizen.Tv.App.CoBA.Components.Setting
{
	public sealed class ResourceAutoMotion
	{
		/// <summary>
		/// VOICE_RECEIVED has value 1, which is distinct from AutoMotionSetting (0), so Text has no
		/// case for it and returns an empty string.
		/// </summary>
		public enum TextType {
			AutoMotionSetting,
			// Names the Setting package (006) uses.
			VOICE_RECEIVED = 1,
		};
		public enum UIType {
			Off,Auto,Custom
		};

		public static string Text(TextType type)  {
			 switch (type) {
				 case TextType.AutoMotionSetting: return ResourceSettingHelper.Text ("TV_SID_PICTURE_PICTURE_CLARITY_SETTINGS");
                 default:
					FSLogger.DebugC("Wrong type !!! : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, FSLogger.GetEnumName(type));
					return "";
			 };
		}
		public static string Data (UIType type, bool flagDim)  {

			 ResourcePreview data = new ResourcePreview();

			 data.title = ResourceSettingHelper.Text ("TV_SID_PICTURE_PICTUER_CLARITY");
			 data.extension.dim = flagDim;
			 // Each mode uses a single animation file for both the focused and unfocused icon,
			 // with its own localized subtitle.
			 switch (type) {
				 case UIType.Off:
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/68_auto motion plus_off.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/68_auto motion plus_off.json");
					 data.subtitle = ResourceSettingHelper.Text ("COM_SID_SECURITY_OFF_FEMALEID");
	                 break;
				 case UIType.Auto:
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/67_auto motion plus_on(auto).json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/67_auto motion plus_on(auto).json");
					 data.subtitle = ResourceSettingHelper.Text ("SID_AUTO_FEMALEID");
	                 break;
				 case UIType.Custom:
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/69_auto motion plus_custom.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/69_auto motion plus_custom.json");
					 data.subtitle = ResourceSettingHelper.Text ("SID_CUSTOM_FEMALEID");
	                 break;
				 // Only an integer cast to UIType outside 0 to 2 reaches this branch, and no JSON
				 // is produced.
				 default:
					FSLogger.DebugC("Wrong type !!! : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, FSLogger.GetEnumName(type));
					return "";
			 };
			 return JsonConvert.SerializeObject (data);
		}
	}
}
