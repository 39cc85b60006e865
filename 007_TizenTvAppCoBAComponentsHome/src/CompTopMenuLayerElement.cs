/*
 * Builds the top-menu layer's UI JSON, titled "Top Menu" with the top-menu icon. The type is
 * "Layer", which sets it apart from the "Launcher" entry built by CompTopMenuElement.
 */
namespace Tizen.Tv.App.CoBA.Components.Home
{
    using Newtonsoft.Json.Linq;
    using Tizen.TV.Service.CoBA.BPI;

    public class CompTopMenuLayerElement : Element
    {
        public CompTopMenuLayerElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            JObject obj = new JObject();
            obj.Add("title", "Top Menu");
            obj.Add("focused_icon", ResourceTab.Image(ResourceTab.ImageType.K_Icon_TopMenu));
            obj.Add("type", "Layer");
            UIJson = obj.ToString();
        }
    }
}
