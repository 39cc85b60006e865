/*
 * Builds a fixed layer with exactly one child, the default top banner tile. The layer's element
 * emits JSON holding only an empty title. The cache lists CompTopBannerDefaultTile's class ID, and
 * the control builds the child from that ID.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompTopBannerDefaultLayerElement : Element
    {
        public CompTopBannerDefaultLayerElement(Entity parent) : base(parent)
        {
        }

        public override void Update()
        {
            // The layer itself carries no visible content, so only an empty title is sent.
            JObject uiData = new JObject();
            uiData.Add("title", "");
            UIJson = uiData.ToString();
        }
    }

    public class CompTopBannerDefaultLayerCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            // Always a single child, so the layer's content never depends on outside state.
            items = new string[] { CompTopBannerDefaultTile.CLASS_ID };
            return true;
        }
    }

    public class CompTopBannerDefaultLayer : Component
    {
        public static readonly string CLASS_ID = "d/topbanner.defaultlayer";
        public CompTopBannerDefaultLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompTopBannerDefaultLayerCache());
            Elements = new Element[] { new CompTopBannerDefaultLayerElement(this) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopBannerDefaultLayer(parent, instanceId);
        }
    }
}
