/*
 * Supplies the caption quick-setting text and preview. Text returns the accessibility-shortcuts
 * label for CaptionOption. Data serializes a ResourcePreview whose title is the caption string and
 * whose subtitle and icon show Off or On, honouring the dim flag.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;


namespace Tizen.Tv.App.CoBA.Components.Setting
{
	public sealed class ResourceCaption
	{
		/// <summary>
		/// TITLE_CAPTION is value 1, which is separate from CaptionOption (0), so Text logs it and
		/// returns an empty string.
		/// </summary>
		public enum TextType {
			CaptionOption,
			// Names the Setting package (006) uses.
			TITLE_CAPTION = 1,
		};
		public enum UIType {
			Off,On
		};

		public static string Text(TextType type)  {
			 switch (type) {
				 case TextType.CaptionOption: return ResourceSettingHelper.Text ("UID_ACCESSIBILITY_SHORTCUTS");
                 default:
					FSLogger.DebugC("Wrong type !!! : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, FSLogger.GetEnumName(type));
					return "";
			 };
		}
		public static string Data (UIType type, bool flagDim)  {

			 ResourcePreview data = new ResourcePreview();

			 data.title = ResourceSettingHelper.Text ("SID_CAPTION");
			 data.extension.dim = flagDim;
			 // Off and On each have their own icon file, used for both focus states. Any other
			 // value cast to UIType returns an empty string.
			 switch (type) {
				 case UIType.Off:
					 data.subtitle = ResourceSettingHelper.Text ("COM_SID_SECURITY_OFF");
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/49_caption_Off.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/49_caption_Off.json");
	                 break;
				 case UIType.On:
					 data.subtitle = ResourceSettingHelper.Text ("COM_SID_SECURITY_ON");
					 data.focused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/48_caption_On.json");
					 data.unfocused_icon = ResourceSettingHelper.GetResourcePath ("Eden QuickSetting/48_caption_On.json");
	                 break;
				 default:
					FSLogger.DebugC("Wrong type !!! : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, FSLogger.GetEnumName(type));
                    return "";
            };
            return JsonConvert.SerializeObject (data);
		}
	}
}
