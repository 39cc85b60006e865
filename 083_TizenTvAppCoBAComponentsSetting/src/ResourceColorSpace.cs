/*
 * Supplies the color-space quick-setting text and preview. Text returns the color-space settings
 * label. Data fills a ResourcePreview with the color-space title, the dim flag, and an icon and
 * subtitle for Auto, Native or Custom, then serializes it with Json.NET. Unhandled values are
 * logged and produce an empty string instead of JSON.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;


namespace Tizen.Tv.App.CoBA.Components.Setting
{
	public sealed class ResourceColorSpace
	{
		/// <summary>
		/// COLOR_SPACE_MENU_ITEM_BASIC is value 1 and is not an alias of ColorSpaceSetting, so Text
		/// has no case for it.
		/// </summary>
		public enum TextType {
			ColorSpaceSetting,
			// Names the Setting package (006) uses.
			COLOR_SPACE_MENU_ITEM_BASIC = 1,
		};
		/// <summary>
		/// AUTO, NATIVE and CUSTOM share the values 0, 1 and 2 with the mixed-case members, so Data
		/// treats both spellings alike.
		/// </summary>
		public enum UIType {
			Auto,Native,Custom,
			// Names the Setting package (006) uses.
			AUTO = Auto,
			NATIVE = Native,
			CUSTOM = Custom,
		};
		public static string Text(TextType type)  {
			 switch (type) {
				 case TextType.ColorSpaceSetting: return ResourceSettingHelper.Text ("TV_SID_PICTURE_COLOR_SPACE_SETTINGS");
                 default:
					FSLogger.DebugC("Wrong type !!! : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, FSLogger.GetEnumName(type));
					return "";
			 };
		}
		public static string Data (UIType type, bool flagDim)  {

			 ResourcePreview data = new ResourcePreview();

			 data.title = ResourceSettingHelper.Text ("SID_COLOR_SPACE");
			 data.extension.dim = flagDim;
			 // Each mode pairs one animation file for both icon states with its own localized
			 // subtitle.
			 switch (type) {
				 case UIType.Auto:
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/76_color space_auto.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/76_color space_auto.json");
					 data.subtitle = ResourceSettingHelper.Text ("SID_AUTO_MALEID");
	                 break;
				 case UIType.Native:
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/78_color space_native.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/78_color space_native.json");
					 data.subtitle = ResourceSettingHelper.Text ("SID_NATIVE");
	                 break;
				 case UIType.Custom: 
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/77_color space_custome.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/77_color space_custome.json");
					 data.subtitle = ResourceSettingHelper.Text ("SID_CUSTOM");
	                 break;
				 // Reached only by an integer cast outside 0 to 2; the caller receives an empty
				 // string.
				 default:
					FSLogger.DebugC("Wrong type !!! : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, FSLogger.GetEnumName(type));
					return "";
			 };
			 return JsonConvert.SerializeObject (data);
		}
	}
}
