/*
 * Extends the header built by HeaderPreset with a sub-header row stacked beneath the main header.
 * The constructor registers each piece with AddToElementTree under a dashed key that extends its
 * parent's key. The sub-header frame is at "1-2", a background branch at "1-2-1", and a horizontal
 * content row at "1-2-2" holding SubText on the left and FunctionArea on the right. It fills the
 * SubHeaderBg, SubText and FunctionArea fields that HeaderPreset declares and clears in Destroy.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CHeader02 represents the HeaderPreset for C_Header_02.
    /// </summary>
    public class CHeader02 : HeaderPreset
    {
        /// <summary>
        /// Initializes a new instance of the CHeader02 class.
        /// </summary>
        public CHeader02()
        {
            // The total height of 26 units is the base main-header row (16) plus the sub-header
            // row (10) added below it.
            UnitSize = new UnitSize(0, 26);

            // Create Sub-Header
            Layout subHeaderLayout = new Layout(LayoutTypes.Frame)
            {
                UnitSizeHeight = 10
            };
            subHeaderLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            subHeaderLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            AddToElementTree("1-2", subHeaderLayout, "SubHeaderLayout");

            // SubHeader Background Begin
            ComponentBase subHeaderBGDummyRoot = new ComponentBase();
            // An empty component between the sub-header frame and its background, which is keyed
            // under it at "1-2-1-1".
            AddToElementTree("1-2-1", subHeaderBGDummyRoot, "SubHeaderBGDummyRoot");

            // Fills its parent's height and is centred in it; its colour comes from the CC_BG210
            // chip set below.
            SubHeaderBg = new Component
            {
                HeightResizePolicy = ResizePolicyType.FillToParent,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                PositionUsesPivotPoint = true,
            };

            SubHeaderBg.ThemeColor["PlaneColorInternal"].ColorChip = "CC_BG210";
            AddToElementTree("1-2-1-1", SubHeaderBg, "SubHeaderBg");
            
            // Create SubHeader Contents
            Layout subHeader = new Layout(LayoutTypes.FlexH);
            // Uses the same row rules as the main header in HeaderPreset: no rearranging, a gap of
            // 4 between items, and contents centred vertically from the left.
            subHeader.LayoutParam.Rearrange = RearrangeRules.Off;
            subHeader.LayoutParam.ItemGap = 4;
            subHeader.LayoutParam.Align = Aligns.CenterLeft;
            AddToElementTree("1-2-2", subHeader, "SubHeader");

            SubText = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic180", Constant.T28, HorizontalAlignment.Begin);
            SubText.TextWeight = "QuavilorOneUI_600";
            SubText.UnitSizeHeight = 6;
            SubText.MinimumUnitSize = new UnitSize(1, 6);
            // Width may range from 1 to 240 units; the fixed height of 6 lies within the 6 to 135
            // range.
            SubText.MaximumUnitSize = new UnitSize(240, 135);
            SubText.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            AddToElementTree("1-2-2-1", SubText, "SubText"); // Deprecated element name. Apply backward compatibility in AddToElementTree().
            AddToElementTree("1-2-2-1", SubText, "SubInformationArea");
            
            // Placed after SubText in the row, so it sits on the right. Its width wraps its
            // content and it aligns to the right end.
            FunctionArea = new Layout(LayoutTypes.FlexH)
            {
                UnitSizeHeight = 9
            };
            FunctionArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Wrap;
            FunctionArea.LayoutParam.Align = Aligns.CenterRight;
            AddToElementTree("1-2-2-2", FunctionArea, "FunctionArea");
        }
    }
}
