/*
 * Builds the system source element's UI JSON from a layer chosen by a config integer, then
 * overrides its title, icon and type.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.Source
{
   public class CompSystemSourceElement : Element
    {
        public CompSystemSourceElement(Entity parent, string json=null) : base (parent, json)
        {

        }

        public override void Update()
        {
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FS_GENERAL_SYSTEM,out var category);
            UIJson = ResourceSource.SystemLayer(category);

            // Indexer assignments below replace any same-named keys from the layer, but Add throws
            // if the layer already has keep_view.
            var obj = JObject.Parse(UIJson);
            obj["title"] = "Connect";
            obj["focused_icon"] = ResourceSource.BasePath() + "home_i_icon_system_connect.svg";
            obj["type"] = "SysSingleLayer";
            obj.Add("keep_view", true);
            UIJson = obj.ToString();
        }
    }
}
