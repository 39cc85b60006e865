/*
 * Builds a "Launcher"-type UI JSON entry titled "Top Menu" with the top-menu icon.
 * CompTopMenuLayerElement produces the same fields except that its type is "Layer".
 */
namespace Tizen.Tv.App.CoBA.Components.Home
{
    using Newtonsoft.Json.Linq;
    using Tizen.TV.Service.CoBA.BPI;

    public class CompTopMenuElement : Element
    {
        public CompTopMenuElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            JObject obj = new JObject();
            obj.Add("title", "Top Menu");
            obj.Add("focused_icon", ResourceTab.Image(ResourceTab.ImageType.K_Icon_TopMenu));
            obj.Add("type", "Launcher");
            UIJson = obj.ToString();
        }
    }
}
