/*
 * Supplies the launcher layer: the control attaches the launcher menu to each component it adds,
 * and the element emits fixed UI JSON for it.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.UIFW;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;

namespace Tizen.Tv.App.FirstScreen
{
    class CompLauncherLayerControl : ComponentControl
    {
        public CompLauncherLayerControl(Component comp, ComponentCache list) : base(comp, list)
        {
        }

        public override void OnAddComponent(Component comp)
        {
            // The base handling runs before the menu is attached, with null as the second
            // argument.
            base.OnAddComponent(comp);

            LauncherCommon.AttachMenu(comp, null);
        }
    }

    class CompLauncherLayerElement : Element
    {
        public CompLauncherLayerElement(Entity parent, string json = null) : base(parent, json)
        {
        }
        /// <summary>
        /// UIJson is rebuilt from scratch on each call and never reads the constructor's json: a
        /// "Launcher" title plus an extension setting both item_width and item_height to 13.
        /// </summary>
        public override void Update()
        {
            JObject jTemp = new JObject();
            jTemp.Add("title", "Launcher");

            JObject jTempExten = new JObject();
            jTempExten.Add("item_width", 13);
            jTempExten.Add("item_height", 13);

            jTemp.Add("extension", jTempExten);

            UIJson = jTemp.ToString();
        }
    }
}
