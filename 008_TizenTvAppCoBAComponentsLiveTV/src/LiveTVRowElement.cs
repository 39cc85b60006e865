/*
 * Builds the live TV row's UI description: Update serializes the localized On Now title, priority
 * 10 and a list-layer extension into the UIJson string.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class LiveTVRowElement : Element
    {
        public LiveTVRowElement(Entity parent) : base(parent)
        {

        }

        public override void Update()
        {
            // Layer type and style are nested under one "extension" key rather than at the top
            // level.
            JObject extension = new JObject {
                { "layer_type", "list" },
                { "layer_style", "onnow01" }
            };
            UIJson = new JObject {
                { "title", ResourcePIGLayer.Text(ResourcePIGLayer.TextType.OnNow) },
                { "priority", 10 },
                { "extension", extension }
            }.ToString();
        }
    }
}
