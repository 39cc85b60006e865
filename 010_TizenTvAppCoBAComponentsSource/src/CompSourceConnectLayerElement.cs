/*
 * Builds the connect layer's UI JSON. Update loads the source preview layer from ResourceSource
 * and then UpdateDefaultLayer rewrites it with a null title, so Update must run before the JSON is
 * read.
 */
using System;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceConnectLayerElement : Tizen.TV.Service.CoBA.BPI.Element
    {
        public CompSourceConnectLayerElement(Entity parent)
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
        /// When Parent is null, the JSON from Update is left untouched.
        /// </summary>
        private void UpdateDefaultLayer()
        {
            if (Parent != null)
            {
                try
                {
                    JObject json = JObject.Parse(UIJson);

                    // Assigning null through the JObject indexer keeps the key with a JSON null
                    // value, or adds it if it was missing. For example, {"title":"X"} becomes
                    // {"title": null}.
                    json["title"] = null;
                    UIJson = json.ToString();
                }
                catch (Exception e)
                {
                    // On a parse failure only a log is written, and UIJson keeps the unmodified
                    // preview string.
                    FSLogger.ErrorC("parse error - {0}", e.Message);
                }
            }
        }
    }
}
