/*
 * Builds the JSON that describes the menu category tab and stores it in UIJson. The top level
 * holds a localized title, an icon, the "SysMultiLayer" type and keep_view. The "extension" object
 * adds an arrow image, a colour table and colour chip, preloading, and a full_mode flag taken from
 * FSSystemProperty.IsEdenProfile.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompMenuCategoryElement : Element
    {
        public CompMenuCategoryElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            JObject json = new JObject();

            JObject extensionJson = new JObject();
            json.Add("title", ResourceCSFS.Text(ResourceCSFS.TextType.MENU));
            json.Add("focused_icon", ResourceCSFS.Image(ResourceCSFS.ImageType.SIDEBAR_MENU_ICON));
            json.Add("type", "SysMultiLayer");
            // keep_view is always true for this element.
            json.Add("keep_view", true);

            extensionJson.Add("arrow_url", ResourceCSFS.Image(ResourceCSFS.ImageType.BG_ARROW_ICON));
            extensionJson.Add("color_table", ResourceCSFS.Image(ResourceCSFS.ImageType.MEDIA_COLOR_TABLE));
            // The profile property is read on each Update, so full_mode follows its value at build
            // time.
            extensionJson.Add("full_mode", FSSystemProperty.IsEdenProfile);
            extensionJson.Add("menu_colorchip", "CC_Home_Option");
            extensionJson.Add("preloading", true);
            json.Add("extension", extensionJson);

            UIJson = json.ToString();
        }
    }
}
