/*
 * Builds the default top banner tile, a leaf component whose element emits a TopBannerImageView
 * JSON payload. The background image, title and subtitle come from ResourceCSFS lookups. The
 * payload is logged each time it is built.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using static Tizen.Tv.App.FirstScreen.ResourceCSFS;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompTopBannerDefaultTileElement : Element
    {
        public CompTopBannerDefaultTileElement(Entity parent) : base(parent)
        {
        }

        public override void Update()
        {
            JObject uiData = new JObject();

            // The type value tells the UI side which view to build from this JSON.
            uiData.Add("type", "TopBannerImageView");
            uiData.Add("focused_icon", Image(ImageType.TOPBANNER_DEFAULT_BG));
            uiData.Add("title", Text(TextType.TOPBANNER_DEFAULT_TITLE));
            uiData.Add("subtitle", Text(TextType.TOPBANNER_DEFAULT_SUBTITLE));

            UIJson = uiData.ToString();
            FSLogger.Debug(UIJson);
        }
    }

    public class CompTopBannerDefaultTile : Component
    {
        public static readonly string CLASS_ID = "d/topbanner.default";

        public CompTopBannerDefaultTile(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // No m_control is set, unlike the layers, so this tile has no cache and no children.
            Elements = new Element[]{ new CompTopBannerDefaultTileElement(this)};
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopBannerDefaultTile(parent, instanceId);
        }
    }
}
