/*
 * Preset holding a single nested ButtonBasicIcon, styled "C_ButtonBasicIcon_01", at "1-1" under
 * the root. Its default size is 9x9 units with a 4x4 minimum. It sets none of the base Label, Icon
 * or Background fields.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    public class CButtonToggleIcon01 : ButtonBasicPreset
    {
        public CButtonToggleIcon01() : base()
        {
            Initialize();
        }

        private void CreateButtonBasicIcon(string name)
        {
        }

        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);
            component.UnitSizeWidth = 9;
            component.UnitSizeHeight = 9;
            component.MinimumUnitSize = new UnitSize(4, 4);
            component.MaximumUnitSize = new UnitSize(0, 0);
        }

        private void Initialize()
        {
            ButtonBasicIcon buttonBasic = new ButtonBasicIcon("C_ButtonBasicIcon_01", null);
            AddToElementTree("1-1", buttonBasic, "ButtonBasicIcon");
        }
    }
}
