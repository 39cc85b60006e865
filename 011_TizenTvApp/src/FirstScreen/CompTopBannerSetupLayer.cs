/*
 * Builds the setup layer that CompTopBannerCache chooses when the banner type is Setup. It holds
 * exactly one child, the setup tile, which its cache lists by class ID. Its element emits JSON
 * with only an empty title, so the layer shows nothing of its own.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompTopBannerSetUpLayerElement : Element
    {
        public CompTopBannerSetUpLayerElement(Entity parent) : base(parent)
        {
        }

        public override void Update()
        {
            JObject uiData = new JObject();
            uiData.Add("title", "");
            UIJson = uiData.ToString();
        }
    }

    public class CompTopBannerSetUpLayerCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            // Always a single child, CompTopBannerSetUpTile.
            items = new string[] { CompTopBannerSetUpTile.CLASS_ID };
            return true;
        }
    }

    public class CompTopBannerSetUpLayer : Component
    {
        public static readonly string CLASS_ID = "d/topbanner.setuplayer";
        public CompTopBannerSetUpLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompTopBannerSetUpLayerCache());
            Elements = new Element[] { new CompTopBannerSetUpLayerElement(this) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopBannerSetUpLayer(parent, instanceId);
        }
    }
}
