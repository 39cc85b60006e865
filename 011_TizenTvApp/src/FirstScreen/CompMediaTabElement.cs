/*
 * Builds the UI description for a media tab as JSON and stores it in UIJson each time Update runs.
 * The top level holds a localized title, a focused icon and the "MultiMediaLayer" type. A nested
 * "extension" object holds image resource paths, colour chip and preset names, and a preloading
 * flag. Nothing is cached between calls: every Update builds a new object and overwrites the
 * earlier string.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompMediaTabElement : Element
    {
        public CompMediaTabElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        /// <summary>
        /// Rebuilds both JSON objects from scratch, so resource lookups and text are re-read on
        /// every call. Newtonsoft's JObject.Add throws on a duplicate property name, so each key
        /// here must stay unique.
        /// </summary>
        public override void Update()
        {
            JObject json = new JObject();

            JObject extensionJson = new JObject();
            json.Add("title", ResourceCSFS.Text(ResourceCSFS.TextType.MEDIA));
            json.Add("focused_icon", ResourceCSFS.Image(ResourceCSFS.ImageType.SIDEBAR_MEDIA_ICON));
            json.Add("type", "MultiMediaLayer");

            // Extension keys are filled in before the object is attached under "extension" on the
            // top-level object.
            extensionJson.Add("selected_icon", ResourceCSFS.Image(ResourceCSFS.ImageType.SIDEBAR_MEDIA_SELECTED_ICON));
            extensionJson.Add("color_table", ResourceCSFS.Image(ResourceCSFS.ImageType.MEDIA_COLOR_TABLE));
            // Colour chip and preset values are passed as plain name strings, unlike the image
            // entries, which go through ResourceCSFS.
            extensionJson.Add("sidebar_fold_colorchip", "CC_Home_side_1");
            extensionJson.Add("sidebar_spread_colorchip", "CC_Home_side_2");
            extensionJson.Add("lighting_url_portrait", ResourceCSFS.Image(ResourceCSFS.ImageType.MEDIA_LIGHTING_PORTRAIT));
            extensionJson.Add("lighting_url", ResourceCSFS.Image(ResourceCSFS.ImageType.MEDIA_LIGHTING));
            extensionJson.Add("bg_colorchip", "CC_Home_BG_1");
            extensionJson.Add("bg_bottom_colorchip", "CC_Home_BG_2");
            extensionJson.Add("menu_colorchip", "CC_Home_Option");
            extensionJson.Add("sidebar_system_colorpreset", "CP_Home_Icon_1");
            extensionJson.Add("sidebar_system_color_normal", "CC_Home_Icon_1100");
            extensionJson.Add("sidebar_system_color_selected", "CC_Home_Icon_2100");
            extensionJson.Add("sidebar_system_color_disabled", "CC_Home_Icon_130");
            extensionJson.Add("loading_icon", ResourceCSFS.Image(ResourceCSFS.ImageType.LOADING_ICON));
            extensionJson.Add("preloading", true);
            json.Add("extension", extensionJson);

            // JToken.ToString() serializes with indented formatting, and that text is what the
            // element exposes.
            UIJson = json.ToString();
        }
    }
}
