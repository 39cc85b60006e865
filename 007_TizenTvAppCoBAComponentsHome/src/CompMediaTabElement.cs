/*
 * Builds the media tab's UI description as JSON: Update assembles the title, icons, layer type and
 * an extension object of colour chip names and image resources, optionally adds a bottom
 * background image, then stores the serialized text in UIJson for the base Element.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Home {
	public class CompMediaTabElement : Element {
		public CompMediaTabElement(Entity parent, string json = null) : base(parent, json) {
			;
		}

		/// <summary>
		/// Update rebuilds the whole object on every call, so each ResourceTab lookup is repeated
		/// rather than cached.
		/// </summary>
		public override void Update() {
			JObject construct = new JObject {
				{ "title", ResourceTab.Text(ResourceTab.TextType.Media) },
				{ "focused_icon", ResourceTab.Image(ResourceTab.ImageType.Media) },
				{ "type", "MultiMediaLayer" },
				{ "extension", new JObject {
					{ "bp_id", "com.quavilor.tv.home.media" },
					{ "selected_icon", ResourceTab.Image(ResourceTab.ImageType.MediaSel) },
					{ "color_table", ResourceTab.Image(ResourceTab.ImageType.MediaColorTable) },
					{ "sidebar_fold_colorchip", "CC_Home_side_1" },
					{ "sidebar_spread_colorchip", "CC_Home_side_2" },
					{ "lighting_url_portrait", ResourceTab.Image(ResourceTab.ImageType.MediaPortraitBg) },
					{ "lighting_url", ResourceTab.Image(ResourceTab.ImageType.MediaLandscapeBg) },
					{ "bg_colorchip", "CC_Home_BG_1" },
					{ "bg_bottom_colorchip", "CC_Home_BG_2" },
					{ "menu_colorchip", "CC_Home_Option" },
					{ "sidebar_system_colorpreset", "CP_Home_Icon_1" },
					{ "sidebar_system_color_normal", "CC_Home_Icon_1100" },
					{ "sidebar_system_color_selected", "CC_Home_Icon_2100" },
					{ "sidebar_system_color_disabled", "CC_Home_Icon_130" },
					{ "loading_icon", ResourceTab.Image(ResourceTab.ImageType.MediaLoadingIcon) },
					{ "preloading", true },
				}}
			};
			// The bg_bottom_resource key exists only when IsDisclaimerAgreeDefault returns false;
			// otherwise the extension lacks it entirely. The cast is needed because the indexer
			// returns a JToken.
			if (Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault() == false) {	
				((JObject)construct["extension"]).Add("bg_bottom_resource", ResourceTab.Image(ResourceTab.ImageType.MediaBgBottom));
			}
			// JObject.ToString produces indented JSON text, which replaces any earlier UIJson
			// value.
			UIJson = construct.ToString();
		}
	}
}
