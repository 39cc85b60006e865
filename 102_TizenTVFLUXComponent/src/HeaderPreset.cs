/*
 * Builds the main header row shared by the C_Header presets and declares the fields those presets
 * fill. The constructor makes a vertical root at "1" with no gap, then a 16-unit-high main header
 * frame at "1-1" with two branches. One is a background at "1-1-1" carrying a double-line divider;
 * the other is a horizontal row at "1-1-2" with the icon, main text and additional area, left to
 * right. Subclasses such as CHeader02 add a sub-header under "1-2" and set SubHeaderBg, SubText
 * and FunctionArea; those stay null otherwise. Destroy runs the base cleanup first, then clears
 * every field.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This HeaderPreset represents the base preset for the C_Header presets.
    /// </summary>
    public class HeaderPreset : PresetBase
    {
        /// <summary>
        /// This specifies the MainHeaderBg.
        /// </summary>
        internal Component MainHeaderBg;
        /// <summary>
        /// This specifies the Icon.
        /// </summary>
        internal ImageBox Icon;
        /// <summary>
        /// This specifies the MainText.
        /// </summary>
        internal TextBox MainText;
        /// <summary>
        /// This specifies the AdditionalArea.
        /// </summary>
        internal Layout AdditionalArea;
        /// <summary>
        /// This specifies the SubHeaderBackground.
        /// </summary>
        internal Component SubHeaderBg;
        /// <summary>
        /// This specifies the SubText.
        /// </summary>
        internal TextBox SubText;
        /// <summary>
        /// This specifies the FunctionArea.
        /// </summary>
        internal Layout FunctionArea;

        /// <summary>
        /// Initializes a new instance of the HeaderPreset class.
        /// </summary>
        public HeaderPreset()
        {
            // No gap between items, so a sub-header added at "1-2" sits directly beneath the main
            // header.
            Layout mainLayout = new Layout(LayoutTypes.FlexV);
            mainLayout.LayoutParam.ItemGap = 0;
            AddToElementTree("1", mainLayout, "RootLayout");

            // 16 units high, matching the 16-unit total that CHeader01 sets and the main-header
            // share of CHeader02's 26.
            Layout mainHeaderLayout = new Layout(LayoutTypes.Frame)
            {
                UnitSizeHeight = 16,
            };
            mainHeaderLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-1", mainHeaderLayout, "MainHeaderLayout");

            // Main-Header Background start
            ComponentBase mainHeaderBGDummyRoot = new ComponentBase();
            // An empty component between the main header frame and its background, which is keyed
            // under it at "1-1-1-1".
            AddToElementTree("1-1-1", mainHeaderBGDummyRoot, "MainHeaderBGDummyRoot");

            // Fills its parent's height and is centred; its width is not set here, and its colour
            // comes from the CC_BG7100 chip.
            MainHeaderBg = new Component
            {
                HeightResizePolicy = ResizePolicyType.FillToParent,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                PositionUsesPivotPoint = true,
            };

            MainHeaderBg.ThemeColor["PlaneColorInternal"].ColorChip = "CC_BG7100";
            AddToElementTree("1-1-1-1", MainHeaderBg, "MainHeaderBg");
            // Main-Header Background end

            // Divider start
            Divider headerDivider = new Divider("I_DividerH_DoubleLine")
            {
                WidthResizePolicy = ResizePolicyType.FillToParent,
                UnitSizeHeight = 1,
                ParentOrigin = ParentOrigin.BottomCenter,
                PivotPoint = ParentOrigin.BottomCenter,
                PositionUsesPivotPoint = true,
            };

            // Main and sub colours are set separately for the two lines of the double-line
            // divider.
            headerDivider.ThemeColor["MainColor"].ColorChip = "CC_BG120";
            headerDivider.ThemeColor["SubColor"].ColorChip = "CC_BG230";
            // Keyed under the background, the divider spans the full width, is 1 unit high and is
            // anchored to the bottom centre, so it runs along the bottom edge of its parent.
            AddToElementTree("1-1-1-1-1", headerDivider, "HeaderDivider");
            // Divider end

            Layout mainHeader = new Layout(LayoutTypes.FlexH);
            // Items keep their added order with a gap of 4, centred vertically from the left:
            // icon, then main text, then additional area.
            mainHeader.LayoutParam.Rearrange = RearrangeRules.Off;
            mainHeader.LayoutParam.ItemGap = 4;
            mainHeader.LayoutParam.Align = Aligns.CenterLeft;
            AddToElementTree("1-1-2", mainHeader, "MainHeader");

            Icon = new ImageBox()
            {
                ScaleType = ImageBox.ScaleTypes.Fit,
                UnitSizeWidth = 11,
                UnitSizeHeight = 11,
                MinimumUnitSize = new UnitSize(5, 5),
            };
            // Starts hidden with a Reserved width policy; it is 11 by 11 units, scaled to fit and
            // never smaller than 5 by 5.
            Icon.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            Icon.Hide();
            AddToElementTree("1-1-2-1", Icon, "Icon"); // Deprecated element name. Apply backward compatibility in AddToElementTree().
            AddToElementTree("1-1-2-1", Icon, "MainIcon");

            MainText = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic1100", Constant.T56, HorizontalAlignment.Begin);
            MainText.TextWeight = "QuavilorOneUI_700";
            // 11 units high, the same as the icon, inside the 16-unit main header.
            MainText.UnitSizeHeight = 11;
            MainText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            MainText.OverflowOption = 2;
            AddToElementTree("1-1-2-2", MainText, "MainText");

            AdditionalArea = new Layout(LayoutTypes.FlexH)
            {
                UnitSizeHeight = 13,
            };
            // 13 units high; its width wraps its content and it aligns to the right end of the
            // row.
            AdditionalArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Wrap;
            AdditionalArea.LayoutParam.Align = Aligns.CenterRight;
            AddToElementTree("1-1-2-3", AdditionalArea, "AdditionalArea");
        }
        
        internal override void Destroy()
        {
            // Base cleanup runs while the fields still hold their elements; they are cleared
            // afterwards.
            base.Destroy();

            MainHeaderBg = null;
            Icon = null;
            MainText = null;
            AdditionalArea = null;
            SubHeaderBg = null;
            SubText = null;
            FunctionArea = null;
        }
    }
}
