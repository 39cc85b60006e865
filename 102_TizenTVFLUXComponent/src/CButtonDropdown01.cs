/*
 * Dropdown button preset. A stroked RoundRect background with a dropdown color preset sits at
 * "1-1". A left-aligned flex row at "1-2" holds, in index order, an icon, a label, a vertical
 * divider and an arrow indicator. The label is the only item with a weight. The default size is
 * 49x9 units, bounded by 19x8 and 59x9. CreateListOption builds the option list in one of two
 * styles. ApplyVisualSpecAsSize shrinks the arrow for the small radius and keeps the right padding
 * one unit wider than the left.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    public class CButtonDropdown01 : ButtonBasicPreset
    {
        internal FrameImageBox Indicator;
        internal readonly int ListOptionGap = 1;
        public CButtonDropdown01() : base()
        {
            Initialize();
        }

        internal override void SetComponentProperty(Component component)
        {
            base.SetComponentProperty(component);
            component.UnitSizeWidth = 49;
            component.UnitSizeHeight = 9;
            component.MinimumUnitSize = new UnitSize(19, 8);
            component.MaximumUnitSize = new UnitSize(59, 9);
        }

        /// <summary>
        /// The indicator exists only in this subclass, so it is cleared here, and then the base
        /// clears the shared fields.
        /// </summary>
        internal override void Destroy()
        {
            Indicator = null;
            base.Destroy();
        }

        private void Initialize()
        {
            Background = CreateUIPlate("RoundRect", true);
            Background.BackgroundStrokeColorVisible = true;
            Background.NormalStrokeWidth = 2;
            Background.ThemeColor["BackgroundStrokeColor"].ColorChip = "CC_Basic108";
            Background.ThemeBackgroundPlaneColorPreset = null;
            ThemeBackgroundColorPreset = "CP_PlaneDropdown";
            AddToElementTree("1-1", Background, "Background");

            LayoutFlexH = new Layout(LayoutTypes.FlexH);
            // Padding is 2 units on the left and 3 on the right; ApplyVisualSpecAsSize keeps that
            // one-unit difference.
            LayoutFlexH.LayoutParam.Padding = new Padding(2, 3, 1, 1);
            LayoutFlexH.LayoutParam.ItemGap = 2;
            LayoutFlexH.LayoutParam.Align = Aligns.CenterLeft;
            LayoutFlexH.LayoutParam.Rearrange = RearrangeRules.Off;
            LayoutFlexH.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            // The row is registered at "1-2" under the name "1-2" and under "InfoArea".
            AddToElementTree("1-2", LayoutFlexH, "1-2");
            AddToElementTree("1-2", LayoutFlexH, "InfoArea");

            // Unlike the icon-and-text button, the icon is not hidden. Its width may range from 5
            // to 15 units while its height stays 5, and the image is scaled to fit.
            Icon = new ImageBox() { UnitSizeWidth = 5, UnitSizeHeight = 5, MinimumUnitSize = new UnitSize(5, 5), MaximumUnitSize = new UnitSize(15, 5), ScaleType = ImageBox.ScaleTypes.Fit, PressedStateEnabled = true };
            Icon.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            Icon.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            StateUtility.UpdateDisabledOpacityValue(Icon, Constant.OPACITY_DIM);
            AddToElementTree("1-2-1", Icon, "Icon");

            Label = CreateTextBox("C_TextBoxSingleLine_01", "CP_Info1100", Constant.T28, Tizen.NUI.HorizontalAlignment.Begin);
            // Shared width with weight 1 makes the label the only weighted item in the row. Its
            // text is aligned to the beginning, not centered.
            Label.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            Label.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            Label.LayoutParam.Weight = 1;
            Label.OverflowOption = 4;
            Label.State.ChangeStatePropertyValueInternal(StateUtility.Basic, "TextWeight", "QuavilorOneUI_600");
            Label.State.ChangeStatePropertyValueInternal(StateUtility.Focused, "TextWeight", "QuavilorOneUI_700");
            AddToElementTree("1-2-2", Label, "Label");

            // A vertical divider of 2x5 units with fixed width, registered under "Divider" and
            // "DividerArea".
            Divider divider = new Divider("DividerV") { UnitSizeWidth = 2, UnitSizeHeight = 5 };
            divider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            AddToElementTree("1-2-3", divider, "Divider");
            AddToElementTree("1-2-3", divider, "DividerArea");

            // The arrow is a frame image from the common resource folder. It plays one loop
            // starting at frame 0, has a transparent background, and is tinted by an overlay
            // preset. It is rotated 90 degrees about Z, and its 2x2 size may drop to 1x1.
            Indicator = new FrameImageBox()
            {
                UnitSizeWidth = 2,
                UnitSizeHeight = 2,
                MinimumUnitSize = new UnitSize(1, 1),
                MaximumUnitSize = new UnitSize(2, 2),
                BackgroundColor = Tizen.NUI.Color.Transparent,
                FolderPath = ResourceUtility.GetCommonResourcePath("i_img_buttonarrow_01"),
                ThemeOverlayColorPreset = "CP_Info150",
                LoopCount = 1,
                CurrentFrameIndex = 0,
                Orientation = new Tizen.NUI.Rotation(new Tizen.NUI.Radian(new Tizen.NUI.Degree(90.0f)), Tizen.NUI.PositionAxis.Z)
            };
            Indicator.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            Indicator.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            AddToElementTree("1-2-4", Indicator, "Indicator");
        }

        /// <summary>
        /// Type02 selects "P_ListOption_02"; every other type selects "P_ListOption_01". Each list
        /// gets the name "DropDownListOption".
        /// </summary>
        internal ListOption CreateListOption(ButtonDropDown.ListOptionTypes listOptionType)
        {
            return new ListOption(listOptionType == ButtonDropDown.ListOptionTypes.Type02 ? "P_ListOption_02" : "P_ListOption_01") { Name = "DropDownListOption" };
        }

        /// <summary>
        /// Example: radius 1 (smallRadius) gives a 1x1 arrow; any other radius, including 0, gives
        /// 2x2. The arrow is resized before the null check on the row.
        /// </summary>
        internal override void ApplyVisualSpecAsSize(int unitRadius)
        {
            if (Indicator != null)
            {
                if (unitRadius == smallRadius)
                {
                    Indicator.UnitSizeWidth = 1;
                    Indicator.UnitSizeHeight = 1;
                }
                else
                {
                    Indicator.UnitSizeWidth = 2;
                    Indicator.UnitSizeHeight = 2;
                }
            }

            if (LayoutFlexH == null) return;

            // Example: radius 5 gives left padding 5 and right padding 6. A zero radius keeps the
            // default 2 and 3.
            if (unitRadius != 0)
            {
                LayoutFlexH.LayoutParam.Padding.Left = unitRadius;
                LayoutFlexH.LayoutParam.Padding.Right = unitRadius + 1;
            }
            base.ApplyVisualSpecAsSize(unitRadius);
        }
    }
}
