/*
 * Update sets UIJson to a JSON object whose only field is the title "Ad", and the constructor just
 * passes parent and json to the base.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.UIFW.UIConfig;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompAdLayerElement : Element
    {
        public CompAdLayerElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            JObject comJson = new JObject {
    	        {"title", "Ad"}
    	    };
    	    
    	    // JObject.ToString writes indented JSON that overwrites any earlier UIJson value.
    	    UIJson = comJson.ToString();
	    }

    }
}
