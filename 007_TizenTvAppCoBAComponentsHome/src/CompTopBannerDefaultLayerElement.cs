/*
 * Builds the default layer's UI JSON, which is an object with one key, "title", set to an empty
 * string.
 */
namespace Tizen.Tv.App.CoBA.Components.Home
{
    using Newtonsoft.Json.Linq;
    using Tizen.TV.Service.CoBA.BPI;

    public class CompTopBannerDefaultLayerElement : Element
    {
        public CompTopBannerDefaultLayerElement(Entity parent) : base(parent)
        {
        }

        public override void Update()
        {
            JObject obj = new JObject();
            obj.Add("title", "");
            UIJson = obj.ToString();
        }
    }
}
