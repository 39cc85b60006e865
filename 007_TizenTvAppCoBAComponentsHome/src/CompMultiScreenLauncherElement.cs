/*
 * Publishes a fixed UI description through UIJson: a system single layer titled
 * MultiScreenLauncher with keep_view set.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Home {
	public class CompMultiScreenLauncherElement : Element {
		public CompMultiScreenLauncherElement(Entity parent, string json = null) : base(parent, json) {
			;
		}

		/// <summary>
		/// No input varies, so every call yields identical text.
		/// </summary>
		public override void Update() {
			JObject construct = new JObject {
				{ "title", "MultiScreenLauncher" },
				{ "type", "SysSingleLayer" },
				{ "keep_view", true }
			};
			UIJson = construct.ToString();
		}
	}
}
