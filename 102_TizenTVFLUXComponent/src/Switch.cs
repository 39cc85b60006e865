using Tizen.NUI;
using Tizen.NUI.Components;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A switch selection control.
    /// </summary>
    public class Switch : Selection
    {
        /// <summary>
        /// Creates a switch.
        /// </summary>
        public Switch(string preset = "C_Switch_01")
            : base(preset, "Switch")
        {
        }
    }
}
