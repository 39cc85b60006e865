/*
 * Open view preset with Scroll_05 motion, scroll bars kept always visible, and the touch variants
 * of the vertical and horizontal scroll bar presets.
 */
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    internal class COpenView02 : OpenViewPresetBase
    {
        internal override MotionTypes       MotionType { get; set; } = MotionTypes.Scroll_05;
        internal override bool IsScrollBarAlwaysDisplayed { get; } = true;

        public COpenView02()
        {
            CreateScrollBarV("C_ScrollBarTouchV_01");
            CreateScrollBarH("C_ScrollBarTouchH_01");
        }
    }
}
