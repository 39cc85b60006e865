/*
 * Icon-and-text button preset. A stroked RoundRect background sits at "1-1". A centered horizontal
 * flex row at "1-2" holds a 5x5 icon at "1-2-1" and a label at "1-2-2". The row has 3-unit side
 * padding, 1-unit top and bottom padding, and a 2-unit gap. The default size matches the text-only
 * button: 39x9 within 19x8 to 59x9. A capsule radius replaces only the row's left and right
 * padding.
 */
using Tizen.NUI;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    public class CButtonBasicText02 : ButtonBasicPreset
    {
        public CButtonBasicText02() : base()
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
            Background.ThemeBackgroundPlaneColorPreset = null;
            ThemeBackgroundColorPreset = "CP_Plane230";
            AddToElementTree("1-1", Background, "Background");

            LayoutFlexH = new Layout(LayoutTypes.FlexH);
            LayoutFlexH.LayoutParam.Padding = new Padding(3, 3, 1, 1);
            LayoutFlexH.LayoutParam.ItemGap = 2;
            LayoutFlexH.LayoutParam.Align = Aligns.Center;
            LayoutFlexH.LayoutParam.Rearrange = RearrangeRules.Off;
            LayoutFlexH.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            // The row is registered under two names at the same index "1-2".
            AddToElementTree("1-2", LayoutFlexH, "Layout");
            AddToElementTree("1-2", LayoutFlexH, "InfoArea");

            // The icon starts hidden, so by default only the label shows.
            Icon = new ImageBox() { UnitSizeWidth = 5, UnitSizeHeight = 5, PressedStateEnabled = true };
            Icon.Hide();
            // Sets how transparent the icon becomes in the disabled state, using the dimmed
            // opacity constant.
            StateUtility.UpdateDisabledOpacityValue(Icon, Constant.OPACITY_DIM);

            AddToElementTree("1-2-1", Icon, "Icon");


            Label = CreateTextBox("C_TextBoxSingleLine_01", "CP_Info1100", Constant.T28, Tizen.NUI.HorizontalAlignment.Center);
            Label.OverflowOption = 4;
            Label.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            Label.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            Label.State.ChangeStatePropertyValueInternal(StateUtility.Basic, "TextWeight", "QuavilorOneUI_600");
            Label.State.ChangeStatePropertyValueInternal(StateUtility.Focused, "TextWeight", "QuavilorOneUI_700");

            // The label is registered under both "Label" and "ButtonLabel" at "1-2-2".
            AddToElementTree("1-2-2", Label, "Label");
            AddToElementTree("1-2-2", Label, "ButtonLabel");
        }

        /// <summary>
        /// Changes the existing Padding object in place. Example: radius 4 gives left and right
        /// padding of 4, while top and bottom stay 1. A null row returns early, so
        /// Background.UnitRadius is not set either.
        /// </summary>
        internal override void ApplyVisualSpecAsSize(int unitRadius)
        {
            if (LayoutFlexH == null) return;

            if (unitRadius != 0)
            {
                LayoutFlexH.LayoutParam.Padding.Left = unitRadius;
                LayoutFlexH.LayoutParam.Padding.Right = unitRadius;
            }
            base.ApplyVisualSpecAsSize(unitRadius);
        }
    }
}
