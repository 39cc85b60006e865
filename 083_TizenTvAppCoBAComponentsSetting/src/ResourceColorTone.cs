/*
 * Builds the color-tone quick-setting preview as JSON. Data sets the localized color-tone title
 * and the dim flag, then chooses an icon and subtitle for one of six tones before serializing the
 * ResourcePreview with Json.NET. A value outside the six tones is logged and returns an empty
 * string, so callers must handle either JSON or an empty result.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;


namespace Tizen.Tv.App.CoBA.Components.Setting
{
	public sealed class ResourceColorTone
	{
		/// <summary>
		/// The upper-case members hold the same values (0 to 5) as the mixed-case ones, so, for
		/// example, WARM_2 equals Warm2 (4) and lands in the Warm2 case.
		/// </summary>
		public enum UIType {
			Off,Cool,Standard,Warm1,Warm2,Natural,
			// Names the Setting package (006) uses.
			OFF = Off,
			COOL = Cool,
			STANDARD = Standard,
			WARM_1 = Warm1,
			WARM_2 = Warm2,
			NATURAL = Natural,
		};
		public static string Data (UIType type, bool flagDim)  {

			 ResourcePreview data = new ResourcePreview();

			 data.title = ResourceSettingHelper.Text ("SID_COLOR_TONE_KR_KR");
			 data.extension.dim = flagDim;
			 // Focused and unfocused icons always point at the same file; only the choice of file
			 // and subtitle varies.
			 switch (type) {
				 case UIType.Off:
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/94_color tone_off.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/94_color tone_off.json");
					 data.subtitle = ResourceSettingHelper.Text ("COM_SID_SECURITY_OFF");
	                 break;
				 case UIType.Cool:
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/62_color tone_cool.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/62_color tone_cool.json");
					 data.subtitle = ResourceSettingHelper.Text ("SID_COOL");
	                 break;
				 case UIType.Standard:
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/63_color tone_standard.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/63_color tone_standard.json");
					 data.subtitle = ResourceSettingHelper.Text ("SID_STANDARD_MALEID");
	                 break;
				 // Warm1 and Warm2 share the same warm icon file, so the two are told apart only
				 // by their subtitles.
				 case UIType.Warm1:
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/64_color tone_warm.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/64_color tone_warm.json");
					 data.subtitle = ResourceSettingHelper.Text ("SID_WARM1");
	                 break;
				 case UIType.Warm2:  
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/64_color tone_warm.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/64_color tone_warm.json");
					 data.subtitle = ResourceSettingHelper.Text ("SID_WARM2");
	                 break;
				 // Natural uses the picture-mode Natural icon rather than a color-tone icon.
				 case UIType.Natural:  
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/10_picturemode_Natural.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/10_picturemode_Natural.json");
					 data.subtitle = ResourceSettingHelper.Text ("COM_SID_PLAYER_SRG_NATURAL");
	                 break;
				 // Only an integer cast to UIType outside 0 to 5 reaches this branch.
				 default:
					FSLogger.DebugC("Wrong type !!! : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, FSLogger.GetEnumName(type));
					return "";
			 };
			 return JsonConvert.SerializeObject (data);
		}
	}
}
