/*
 * Holds one contrast enhancer accelerator element, storing its UI type and whether it is dimmed;
 * Update renders UIJson from both.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    internal sealed class ContrastEnhancerElement : SettingAcceleratorElementBase
    {
        ResourceContrastEnhancer.UIType uiType;
        bool flagDim = false;

        public ContrastEnhancerElement(Component parent, ResourceContrastEnhancer.UIType type, bool enable) : base(parent)
        {
            FSLogger.DebugC("UIType: %s1, enable: %s2", s1: FSLogger.GetEnumName(type), s2: enable? "T":"F");
            uiType = type;
            flagDim = !enable;
        }

        public override void Update()
        {
            UIJson = ResourceContrastEnhancer.Data(uiType, flagDim);
            FSLogger.DebugC("UIJson: %s1", s1: UIJson);
            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            // Only the flag is recorded here; the new dim state appears on the next Update.
            flagDim = !enable;
        }
    }
}
