/*
 * Fills UIJson on each Update with the LAUNCHER UI data from ResourceApps, then round-trips that
 * text through a JObject.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    internal class AppsLauncherElement : Element
    {
            public AppsLauncherElement(Entity parent) : base(parent)
            {
            }

            public override void Update()
            {
                UIJson = UIData();
                // Parsing throws if the data is not a JSON object; ToString then stores it back in
                // Newtonsoft's default indented form.
                JObject jObject = JObject.Parse(UIJson);
                UIJson = jObject.ToString();
            }

            private string UIData()
            {
                return ResourceApps.Data(ResourceApps.UIType.LAUNCHER);
            }
    }
}
