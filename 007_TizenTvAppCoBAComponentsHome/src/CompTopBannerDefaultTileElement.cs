/*
 * Builds the default banner tile's UI JSON. It produces a "TopBannerImageView" object with a
 * focused background image, a title, a subtitle and a nested "extension" object holding a wide
 * background image. Every value is chosen by FSSystemProperty.IsBizTV. On BizTV, both images are
 * the BizTV banner background and both texts are empty. Otherwise, the tile uses the home
 * background, the wide-off home background and two home message texts. The resulting JSON is
 * logged on every Update.
 */
namespace Tizen.Tv.App.CoBA.Components.Home
{
    using Newtonsoft.Json.Linq;
    using Tizen.TV.Service.CoBA.BPI;
    using Tizen.TV.Service.CoBA.Common;

    public class CompTopBannerDefaultTileElement : Element
    {
        public CompTopBannerDefaultTileElement(Entity parent) : base(parent)
        {
        }

        public override void Update()
        {
            JObject obj = new JObject();
            obj.Add("type", "TopBannerImageView");
            obj.Add("focused_bg_icon", GetBackgroundImagePath());
            obj.Add("title", GetTitle());
            obj.Add("subtitle", GetSubtitle());

            JObject extension = new JObject();
            // The wide background goes inside "extension" rather than at the top level, next to
            // "focused_bg_icon".
            extension.Add("wide_bg_icon", GetWideBackgroundImagePath());
            obj.Add("extension", extension);

            UIJson = obj.ToString();

            FSLogger.DebugC(UIJson);
        }

        /// <summary>
        /// On BizTV this returns the same image as GetWideBackgroundImagePath, so both fields
        /// match. On other sets the two fields use different images.
        /// </summary>
        private string GetBackgroundImagePath()
        {
            if (FSSystemProperty.IsBizTV)
            {
                return ResourceTopBanner.Image(ResourceTopBanner.ImageType.KN_content_banner_bg_biztv);
            }
            else
            {
                return ResourceTopBanner.Image(ResourceTopBanner.ImageType.KP_content_banner_home_bg);
            }
        }

        /// <summary>
        /// GetTitle and GetSubtitle both return empty strings on BizTV, so the tile shows only
        /// imagery there.
        /// </summary>
        private string GetTitle()
        {
            if (FSSystemProperty.IsBizTV)
            {
                return "";
            }
            else
            {
                return ResourceTopBanner.Text(ResourceTopBanner.TextType.KP_MessageText_Home_CONT);
            }
        }

        private string GetSubtitle()
        {
            if (FSSystemProperty.IsBizTV)
            {
                return "";
            }
            else
            {
                return ResourceTopBanner.Text(ResourceTopBanner.TextType.KP_MessageText_Home_CONT_1);
            }
        }

        private string GetWideBackgroundImagePath()
        {
            if (FSSystemProperty.IsBizTV)
            {
                return ResourceTopBanner.Image(ResourceTopBanner.ImageType.KN_content_banner_bg_biztv);
            }
            else
            {
                return ResourceTopBanner.Image(ResourceTopBanner.ImageType.KP_content_banner_home_bg_wide_off);
            }
        }
    }
}
