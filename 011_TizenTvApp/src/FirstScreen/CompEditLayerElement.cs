/*
 * Update replaces UIJson with a JSON object holding only the title "Edit", and the constructor
 * forwards its arguments unchanged to Element.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.UIFW.UIConfig;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompEditLayerElement : Element
    {
        public CompEditLayerElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            JObject comJson = new JObject {
    	        {"title", "Edit" }
    	    };
    	    
    	    // Each call rebuilds and reassigns the string.
    	    UIJson = comJson.ToString();
    	}
    }
}
