/*
 * Update builds the JSON for an edit entry and stores it in UIJson, taking the focused icon and
 * tooltip text from the statically imported Image and Text lookups.
 */
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.Tv.App.FirstScreen.ResourceCSFS;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompEditElement : Element
    {
        public CompEditElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            JObject comJson = new JObject {
    	        {"title", "Edit" },
                {"focused_icon", Image(ImageType.LAUNCHER_EDIT_ICON) },
                {"type", "HomeEditView" },
                {"fixed_position", true },
                {
                    "extension", new JObject {
                        {"tooltip_msg", Text(TextType.EDIT_TOOLTIP) }
                    }
                }
            };
            UIJson = comJson.ToString();
        }

    }
}
