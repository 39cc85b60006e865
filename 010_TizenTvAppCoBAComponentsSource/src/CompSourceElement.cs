/*
 * Builds the UI JSON for the sources system layer. The layer is picked by the DEVICE_LAYER integer
 * config value, and the title is taken from that JSON.
 */
using System;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    internal class CompSourceElement : Tizen.TV.Service.CoBA.BPI.Element
    {
        public String title;
        /// <summary>
        /// Fallback title that is passed to ExtractTitle.
        /// </summary>
        private static readonly string DefaultTile = "Sources";

        public CompSourceElement(Tizen.TV.Service.CoBA.BPI.Entity entity) :
            base(entity, null)
        {
        }

        public override void Update()
        {
            int value;
            // Whatever the config adapter writes to value selects the layer variant requested from
            // ResourceSource.SystemLayer.
            Tizen.TV.Service.CoBA.Common.FSConfigAdapter.GetInstance().GetConfigInt(Tizen.TV.Service.CoBA.Common.FSConfigAdapter.IntKey.DEVICE_LAYER, out value);
            UIJson = ResourceSource.SystemLayer(value);
            // The public title field is refreshed on each Update from the JSON just stored.
            title = CompSourceCommon.ExtractTitle(DefaultTile, UIJson, DefaultTile);
        }
    }
}
