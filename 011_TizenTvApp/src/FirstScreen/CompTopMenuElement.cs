/*
 * Builds a flat JSON object with a literal title, the media sidebar icon and the "Launcher" type,
 * and stores it in UIJson.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompTopMenuElement : Element
    {
        public CompTopMenuElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            JObject extensionJson = new JObject();
            // The title is a fixed literal, not a ResourceCSFS text. All keys sit at the top
            // level, with no nested "extension" object.
            extensionJson.Add("title", "Test");
            extensionJson.Add("focused_icon", ResourceCSFS.Image(ResourceCSFS.ImageType.SIDEBAR_MEDIA_ICON));
            extensionJson.Add("type", "Launcher");

            UIJson = extensionJson.ToString();
        }
    }
}
