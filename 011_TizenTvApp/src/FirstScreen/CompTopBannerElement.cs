/*
 * Builds the top banner's UI JSON: an empty title, plus an extension that names the topbanner
 * layer and picks its style from the parent banner's type.
 */
using Tizen.TV.Service.CoBA.BPI;
using Newtonsoft.Json.Linq;
using Tizen.TV.UIFW;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompTopBannerElement : Element
    {
        public CompTopBannerElement(Entity parent, string json = null) : base(parent, json)
        {
        }
        public override void Update()
        {
            JObject jTemp = new JObject();
            jTemp.Add("title", "");

            string tbType = "topbanner01";
            // If Parent is not a CompTopBanner, the cast gives null and the comparison is false,
            // so the style stays topbanner01; only Setup selects topbanner02.
            CompTopBanner parentMB = Parent as CompTopBanner;
            if (parentMB?.TopBannerType == TopBannerType.Setup)
            {
                tbType = "topbanner02";
            }

            JObject jTempExten = new JObject();
            jTempExten.Add("layer_type", "topbanner");
            jTempExten.Add("layer_style", tbType);

            jTemp.Add("extension", jTempExten);

            UIJson = jTemp.ToString();
        }
    }
}
