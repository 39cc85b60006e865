/*
 * Placeholder element: each Update hides its parent entity and publishes UI JSON carrying only a
 * Dummy type.
 */
using Tizen.TV.Service.CoBA.BPI;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    class CompPIGDummyElement : Element
    {
        public CompPIGDummyElement(Entity parent, string json = null)
        : base(parent, json)
        {
        }

        public override void Update()
        {
            Parent.Visible = false;
            var uiData = new JObject();
            uiData.Add("type", "Dummy");
            // JObject.ToString yields indented JSON whose single type property is Dummy.
            UIJson = uiData.ToString();
        }
    }
}
