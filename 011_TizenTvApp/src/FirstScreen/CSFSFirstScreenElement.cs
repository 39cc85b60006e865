/*
 * Update replaces the inherited UIJson with a fixed JSON object of title, type and hide_priority
 * strings, and the constructor only forwards its arguments to Element.
 */
using System;
using Tizen.TV.Service.CoBA.BPI;
using Newtonsoft.Json.Linq;
namespace Tizen.Tv.App.FirstScreen
{
    public class CSFSFirstScreenElement : Element
    {
        public CSFSFirstScreenElement(Entity parent, String json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            // Every call builds identical content, so repeated updates produce the same text.
            JObject comJson = new JObject {
                {"title", "Smart Hub"},
                {"type", "Config"},
                {"hide_priority", "window"}
            };
            UIJson = comJson.ToString();
        }
    }
}
