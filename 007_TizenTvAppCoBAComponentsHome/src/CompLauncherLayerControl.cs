/*
 * Binds a component to its cache with no behaviour beyond ComponentControl.
 */
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    internal class CompLauncherLayerControl : ComponentControl
    {
        public CompLauncherLayerControl(Component comp, ComponentCache list) : base(comp, list)
        {

        }
    }
}
