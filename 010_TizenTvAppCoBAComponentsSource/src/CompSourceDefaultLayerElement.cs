/*
 * Produces the default layer's UI JSON. Update fetches the source preview layer JSON and then
 * replaces its "title" value with JSON null.
 */
using System;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceDefaultLayerElement : Tizen.TV.Service.CoBA.BPI.Element
    {

        public CompSourceDefaultLayerElement(Entity parent) :
             base(parent, null)
        {
            /// do Nothing
        }

        public override void Update()
        {
            UIJson = ResourceSource.SourcePreviewLayer();
            UpdateDefaultLayer();
        }

        /// <summary>
        /// Runs only after Update has set UIJson, and only when the element has a parent.
        /// </summary>
        private void UpdateDefaultLayer()
        {
            if (Parent != null)
            {
                try{
                    var json = JObject.Parse(UIJson);

                    // The key stays present with a null value. If "title" is absent, it is added
                    // as null.
                    json["title"] = null;
                    UIJson = json.ToString();
                }
                catch(Exception e){
                    // A malformed preview string is logged, and UIJson keeps the raw text.
                    FSLogger.ErrorC("parse error - {0}", e.Message);
                }
            }
        }
    }
}
