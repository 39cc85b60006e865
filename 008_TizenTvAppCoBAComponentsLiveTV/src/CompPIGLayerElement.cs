/*
 * Builds the UI JSON for a preview layer: a fixed "Layer" entry, the layer's title when GetTitle
 * returns one, and for titled Recommended or Default layers an extension with sync_range 3.
 */
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompPIGLayerElement : Element
    {
        public CompPIGLayerElement(Entity parent)
            : base(parent)
        {
        }

        public override void Update()
        {
            CompPIGLayer comp = Parent as CompPIGLayer;
            if (comp==null)
            {
                FSLogger.Error("comp is null");
                return;
            }
            PIGType type = comp.Type;
            var template = new Newtonsoft.Json.Linq.JObject
            {
                {"Layer", "Layer" }
            };
            string title = comp.GetTitle();
            // An untitled layer gets only {"Layer":"Layer"}, so the extension is also left out for
            // it.
            if (!string.IsNullOrEmpty(title))
            {
                template.Add("title", title);
                if (type == PIGType.Recommended || type==PIGType.Default)
                {
                    var extension = new Newtonsoft.Json.Linq.JObject
                    {
                        {"sync_range", 3}
                    };
                    template.Add("extension", extension);
                }
            }
            UIJson = template.ToString();
        }
    }
}
