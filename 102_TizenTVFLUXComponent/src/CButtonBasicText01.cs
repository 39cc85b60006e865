/*
 * Text-only button preset. A stroked RoundRect background sits at "1-1", and a single-line
 * centered label at "1-2" fills the root with 3-unit side and 1-unit top and bottom padding. The
 * default size is 39x9 units, bounded by 19x8 and 59x9. A capsule type replaces the side padding
 * with its radius.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    public class CButtonBasicText01 : ButtonBasicPreset
    {
        public CButtonBasicText01() : base()
        {
            Initialize();
        }

        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);
            component.UnitSizeWidth = 39;
            component.UnitSizeHeight = 9;
            component.MinimumUnitSize = new UnitSize(19, 8);
            component.MaximumUnitSize = new UnitSize(59, 9);
        }

        private void Initialize()
        {
            Background = CreateUIPlate("RoundRect", true);
            Background.BackgroundStrokeColorVisible = true;
            Background.NormalStrokeWidth = 2;
            Background.ThemeColor["BackgroundStrokeColor"].ColorChip = "CC_Basic108";
            // The plate's own plane color preset is cleared, and a background color preset is set
            // on the preset itself instead.
            Background.ThemeBackgroundPlaneColorPreset = null;
            ThemeBackgroundColorPreset = "CP_Plane230";
            AddToElementTree("1-1", Background, "Background");

            Label = CreateTextBox("C_TextBoxSingleLine_01", "CP_Info1100", Constant.T28, Tizen.NUI.HorizontalAlignment.Center);
            Label.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            Label.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            Label.OverflowOption = 4;
            Label.UnitPadding = new Tizen.NUI.Extents(3, 3, 1, 1);
            // The label uses one text weight in the Basic state and a different one in the Focused
            // state.
            Label.State.ChangeStatePropertyValueInternal(StateUtility.Basic, "TextWeight", "QuavilorOneUI_600");
            Label.State.ChangeStatePropertyValueInternal(StateUtility.Focused, "TextWeight", "QuavilorOneUI_700");
            // The same label is registered twice at "1-2", so it can be found by either name.
            AddToElementTree("1-2", Label, "Label");
            AddToElementTree("1-2", Label, "ButtonLabel");
        }

        /// <summary>
        /// Example: Capsule1 gives radius 5, so the padding becomes (5,5,1,1), while radius 0 keeps
        /// (3,3,1,1). Returning early on a null Label also skips setting Background.UnitRadius.
        /// </summary>
        internal override void ApplyVisualSpecAsSize(int unitRadius)
        {
            if (Label == null) return;

            if (unitRadius != 0)
            {
                Label.UnitPadding = new Tizen.NUI.Extents((ushort)unitRadius, (ushort)unitRadius, 1, 1);
            }
            base.ApplyVisualSpecAsSize(unitRadius);
        }
    }
}
