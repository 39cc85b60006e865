/*
 * Update stores in UIJson a JSON object whose only top-level key is extension, which carries the
 * layer type and style strings, and then logs that string at debug level.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompLauncherElement : Element
    {
        public CompLauncherElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            JObject comJson = new JObject {
                {
                    "extension", new JObject {
                        {"layer_type", "applist"},
                        {"layer_style", "applist01"},
                    }
                }
                };
            UIJson = comJson.ToString();
            // The log runs after the assignment, so it prints exactly the text UIJson now holds.
            FSLogger.Debug(UIJson);
        }

    }
}
