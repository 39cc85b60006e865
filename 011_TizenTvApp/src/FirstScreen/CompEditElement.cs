using Tizen.TV.Service.CoBA.BPI;
using static ResourceCSFS;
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
            // fixed_position is written as a JSON boolean, not a string, and the tooltip sits
            // inside the nested extension object rather than at the top level.
            JObject comJson = new JObject {
    	        {"title", "Edit" },
                {"focused_icon", Image(ImageType.IC_COMPANION_CONFIG_FOCUSED) },
                {"type", "HomeEditView" },
                {"fixed_position", true },
                {
                    "extension", new JObject {
                        {"tooltip_msg", Text(TextType.IDS_COMPANION_BODY_EDIT_MODE_ABB) }
                    }
                }
            };
            UIJson = comJson.ToString();
        }

    }
}
