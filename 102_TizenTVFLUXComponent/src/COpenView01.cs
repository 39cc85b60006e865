/*
 * Open view preset with Scroll_04 motion, scroll bars that are not kept visible, and the standard
 * vertical and horizontal scroll bar presets.
 */
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    internal class COpenView01 : OpenViewPresetBase
    {
        internal override MotionTypes       MotionType { get; set; } = MotionTypes.Scroll_04;
        internal override bool IsScrollBarAlwaysDisplayed { get; } = false;

        public COpenView01()
        {
            CreateScrollBarV("C_ScrollBarV_01");
            CreateScrollBarH("C_ScrollBarH_01");
        }
    }
}
