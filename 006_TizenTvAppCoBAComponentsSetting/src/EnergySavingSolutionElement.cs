/*
 * A single option row of the energy saving setting: it keeps which option it shows and whether it
 * is dimmed, and rebuilds its UI JSON from those two on each Update.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// Element Class of EnergySavingSolution
    /// </summary>
    internal sealed class EnergySavingSolutionElement : SettingAcceleratorElementBase
    {
        private ResourceEnergySavingSolution.UIType uiType;
        private bool flagDim = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">The parent of Component.</param>
        public EnergySavingSolutionElement(Component parent, ResourceEnergySavingSolution.UIType type, bool enable) : base(parent)
        {
            FSLogger.DebugC("UIType: %s1, enable: %s2", type.GetEnumName(), enable ? "T" : "F");
            uiType = type;
            flagDim = !enable;
        }

        public override void Update()
        {
            UIJson = ResourceEnergySavingSolution.Data(uiType, flagDim);
            FSLogger.DebugC("UIJson: %s1", UIJson);
            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            UpdateMenu(enable);
            // flagDim is set after UpdateMenu, so the new dim state reaches UIJson only on the
            // next Update call.
            flagDim = !enable;
        }
    }
}
