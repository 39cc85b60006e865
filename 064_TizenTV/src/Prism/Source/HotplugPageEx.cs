/*
 * A connected-source notification screen that passes its content layer to the base, together with
 * the Source_Grid_1x3x1_Btm layout and a true flag.
 */
using System.ComponentModel;

using Tizen.NUI;

namespace Tizen.TV.Prism.Source
{
    public class HotplugPageEx : ConnectedSourceNotificationScreen
    {
        public HotplugPageEx(Layer contentlayer) : base(
                     contentlayer,
                     FLUX.Component.LayoutTypes.Source_Grid_1x3x1_Btm,
                     true)
        {
        }
    }
}
