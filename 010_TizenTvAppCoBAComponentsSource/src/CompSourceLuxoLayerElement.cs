/*
 * Produces the LUXO layer's UI JSON. Update loads the source preview layer and then sets its
 * "title" to JSON null.
 */
using System;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceLuxoLayerElement : Tizen.TV.Service.CoBA.BPI.Element
    {
        public CompSourceLuxoLayerElement(Entity parent)
             : base(parent, null)
        {
            // do Nothing
        }

        public override void Update()
        {
            UIJson = ResourceSource.SourcePreviewLayer();
            UpdateDefaultLayer();
        }

        /// <summary>
        /// Does nothing when there is no parent. Otherwise it parses the JSON just set by Update.
        /// </summary>
        private void UpdateDefaultLayer()
        {
            if (Parent != null)
            {
                try
                {
                    JObject json = JObject.Parse(UIJson);

                    // The key stays with a null value, or is added as null if the preview JSON had
                    // no title.
                    json["title"] = null;
                    UIJson = json.ToString();
                }
                catch (Exception e)
                {
                    // Parse errors are only logged. UIJson then remains the raw preview string.
                    FSLogger.ErrorC("parse error - {0}", e.Message);
                }
            }
        }
    }
}
