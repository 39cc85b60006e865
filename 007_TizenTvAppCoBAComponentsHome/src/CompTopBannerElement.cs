/*
 * Builds the top banner's own UI JSON. It has an empty title and an "extension" object that tags
 * the layer type as "topbanner" and picks a layer style from the parent's banner type.
 */
namespace Tizen.Tv.App.CoBA.Components.Home
{
    using Newtonsoft.Json.Linq;
    using Tizen.TV.Service.CoBA.BPI;

    public class CompTopBannerElement : Element
    {
        public CompTopBannerElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            JObject obj = new JObject();
            obj.Add("title", "");

            string layer_style = "topbanner01";
            // Only Setup switches the style to "topbanner02". If the parent is not a
            // CompTopBanner, the null-conditional yields null, the comparison is false, and the
            // style stays "topbanner01".
            if ((Parent as CompTopBanner)?.TopBannerType == TopBannerType.Setup)
            {
                layer_style = "topbanner02";
            }

            JObject extension = new JObject();
            extension.Add("layer_type", "topbanner");
            extension.Add("layer_style", layer_style);

            obj.Add("extension", extension);

            UIJson = obj.ToString();
        }
    }
}
