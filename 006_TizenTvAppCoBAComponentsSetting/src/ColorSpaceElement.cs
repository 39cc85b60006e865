/*
 * Builds a settings element holding one color space menu item, and renders its UI JSON from the
 * stored UI type and a dim flag. The dim flag is the inverse of the enable state given at
 * construction or through UpdateEnable.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;

using static Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    internal sealed class ColorSpaceElement : SettingAcceleratorElementBase
    {
        private ResourceColorSpace.UIType uiType;
        private bool flagDim;

        public ColorSpaceElement(Tizen.TV.Service.CoBA.Core.Component parent, ResourceColorSpace.UIType type, bool enable) : base(parent)
        {
            flagDim = false;
            DebugC("UIType: %s1, enable: %s2", type.GetEnumName(), enable ? "T" : "F");
            this.Menu = new List<MenuItem>() { new ColorSpaceMenuItem(this, enable) };

            uiType = type;
            // A disabled element is drawn dimmed.
            flagDim = !enable;
        }

        public override void Update()
        {
            UIJson = ResourceColorSpace.Data(uiType, flagDim);
            DebugC("UIJson: %s1", UIJson);
            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            UpdateMenu(enable);
            // This only sets the flag. The dimmed look reaches UIJson on the next Update call.
            flagDim = !enable;
        }
    }
}
