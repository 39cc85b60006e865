/*
 * Builds a flat JSON object with a literal title, the media sidebar icon and the "Layer" type, and
 * stores it in UIJson.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompTopMenuLayerElement : Element
    {
        public CompTopMenuLayerElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            JObject extensionJson = new JObject();
            extensionJson.Add("title", "Test");
            extensionJson.Add("focused_icon", ResourceCSFS.Image(ResourceCSFS.ImageType.SIDEBAR_MEDIA_ICON));
            // This type value is the only thing that differs from the JSON built by
            // CompTopMenuElement.
            extensionJson.Add("type", "Layer");

            UIJson = extensionJson.ToString();
        }
    }
}
