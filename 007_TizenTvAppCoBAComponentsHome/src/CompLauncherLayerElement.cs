/*
 * Builds the launcher row's UI JSON on each Update: a fixed "Launcher" title, priority 5 and a 13
 * by 13 item size under extension, stored in UIJson.
 */
using Tizen.TV.Service.CoBA.BPI;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.Home
{
	internal class CompLauncherLayerElement : Element
	{
		public CompLauncherLayerElement(Entity parent, string json = null) : base(parent, json)
		{
		}

		public override void Update()
		{
			JObject json = new JObject()
			{
				{ "title", "Launcher" },
				{ "priority", 5 },
				{ "extension",
					new JObject()
					{
						{ "item_width", 13 },
						{ "item_height", 13 }
					}
				}
			};
			UIJson = json.ToString();
		}
	}
}
