/*
 * Builds a stacked progress display: a vertical root holds a one-unit-high progress bar above two
 * horizontal rows. Each row pairs a left-aligned current value with a right-aligned total value.
 * Everything is created once in the constructor and registered through AddToElementTree. Each
 * key's dash-separated form mirrors the nesting, so "1-2-1" sits inside "1-2", which sits inside
 * "1". Both rows and all four text boxes start hidden, and only the root and progress bar are left
 * visible here. Callers must show a row and its text boxes before any value appears.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;


namespace Tizen.TV.FLUX.Component
{
    public class CProgressBarStack01 : PresetBase
    {
        /// <summary>
        /// Typed handles to the elements built in Initialize, so callers reach them without a
        /// lookup. Destroy sets all six back to null.
        /// </summary>
        internal Layout RootLayout = null;
        internal ProgressBar ProgressBar = null;
        internal TextBox CurrentValue1 = null;
        internal TextBox TotalValue1 = null;
        internal TextBox CurrentValue2 = null;
        internal TextBox TotalValue2 = null;
        
        public CProgressBarStack01()
        {
            Initialize();
        }

        private void Initialize()
        {
            // Vertical root with a one-unit gap: the progress bar and the two rows stack top to
            // bottom, aligned centre-left.
            RootLayout = new Layout(LayoutTypes.FlexV)
            {
                LayoutParam =
                {
                    ItemGap = 1,
                    Align = Aligns.CenterLeft,
                }
            };
            AddToElementTree("1", RootLayout, "RootLayout");

            ProgressBar = new ProgressBar();
            // The bar is one unit high, and its width uses the same Shared policy as the text
            // boxes below.
            ProgressBar.UnitSizeHeight = 1;
            ProgressBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            AddToElementTree("1-1", ProgressBar, "ProgressBar");

            // First row: it spans the parent's width (MatchParent) and shares height with its
            // siblings. Rearranging and RTL handling are turned off, and the text boxes set their
            // own left and right alignment below.
            var stack1 = new Layout(LayoutTypes.FlexH)
            {
                LayoutParam =
                {
                    ItemGap = 1,
                    Rearrange = RearrangeRules.Off,
                    Align = Aligns.CenterLeft,
                    WidthResizePolicy = ResizePolicyTypes.MatchParent,
                    HeightResizePolicy = ResizePolicyTypes.Shared,
                    EnableRTL = false
                }
            };
            // The row starts hidden. Showing it alone reveals nothing, because each text box
            // inside is hidden as well.
            stack1.Hide();
            AddToElementTree("1-2", stack1, "1-2");

            // The same layout and key are passed again with the name "Stack1", so this row is
            // registered under both "1-2" and "Stack1".
            AddToElementTree("1-2", stack1, "Stack1");
            // Current value of row 1: single-line text, vertically centred, size T20, weight 600.
            CurrentValue1 = new TextBox("C_TextBoxSingleLine_01")
            {
                VerticalAlign = VerticalAlignment.Center,
                PointSize = Constant.T20,
                TextWeight = "QuavilorOneUI_600"
            };
            
            // Dims to OPACITY_DIM when disabled and always aligns left. It shares row width with
            // TotalValue1 and fills the row's height.
            CurrentValue1.UpdateDisabledOpacityValue(Constant.OPACITY_DIM);
            CurrentValue1.SetTextAlwaysAlignLeft();
            CurrentValue1.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            CurrentValue1.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            // Row 1 text uses the chip CC_Basic180 and row 2 uses CC_Basic150; colour is the only
            // styling difference between the rows.
            CurrentValue1.ThemeColor["TextColor"].ColorChip = "CC_Basic180";
            CurrentValue1.Hide();
            AddToElementTree("1-2-1", CurrentValue1, "CurrentValue1");

            TotalValue1 = new TextBox("C_TextBoxSingleLine_01")
            {
                VerticalAlign = VerticalAlignment.Center,
                PointSize = Constant.T20,
                TextWeight = "QuavilorOneUI_600"
            };
            TotalValue1.UpdateDisabledOpacityValue(Constant.OPACITY_DIM);
            // Mirrors CurrentValue1 except for right alignment, so within a row the current value
            // sits at the left edge and the total at the right.
            TotalValue1.SetTextAlwaysAlignRight();
            TotalValue1.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            TotalValue1.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            TotalValue1.ThemeColor["TextColor"].ColorChip = "CC_Basic180";
            TotalValue1.Hide();
            AddToElementTree("1-2-2", TotalValue1, "TotalValue1");

            // Second row, configured identically to the first and registered under "1-3" as both
            // "1-3" and "Stack2".
            var stack2 = new Layout(LayoutTypes.FlexH)
            {
                LayoutParam =
                {
                    ItemGap = 1,
                    Rearrange = RearrangeRules.Off,
                    Align = Aligns.CenterLeft,
                    WidthResizePolicy = ResizePolicyTypes.MatchParent,
                    HeightResizePolicy = ResizePolicyTypes.Shared,
                    EnableRTL = false
                }
            };
            stack2.Hide();
            AddToElementTree("1-3", stack2, "1-3");
            AddToElementTree("1-3", stack2, "Stack2");
            
            CurrentValue2 = new TextBox("C_TextBoxSingleLine_01")
            {
                Name = "CurrentValue2",
                VerticalAlign = VerticalAlignment.Center,
                PointSize = Constant.T20,
                TextWeight = "QuavilorOneUI_600"
            };
            CurrentValue2.UpdateDisabledOpacityValue(Constant.OPACITY_DIM);
            CurrentValue2.SetTextAlwaysAlignLeft();
            CurrentValue2.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            CurrentValue2.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            CurrentValue2.ThemeColor["TextColor"].ColorChip = "CC_Basic150";
            CurrentValue2.Hide();
            AddToElementTree("1-3-1", CurrentValue2, "CurrentValue2");

            TotalValue2 = new TextBox("C_TextBoxSingleLine_01")
            {
                VerticalAlign = VerticalAlignment.Center,
                PointSize = Constant.T20,
                TextWeight = "QuavilorOneUI_600"
            };
            TotalValue2.UpdateDisabledOpacityValue(Constant.OPACITY_DIM);
            TotalValue2.SetTextAlwaysAlignRight();
            TotalValue2.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            TotalValue2.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            TotalValue2.ThemeColor["TextColor"].ColorChip = "CC_Basic150";
            TotalValue2.Hide();
            AddToElementTree("1-3-2", TotalValue2, "TotalValue2");
        }

        /// <summary>
        /// Clears the six references so this object no longer holds the elements, then lets
        /// base.Destroy finish teardown. stack1 and stack2 were only locals, so there is nothing of
        /// theirs to clear here.
        /// </summary>
        internal override void Destroy()
        {
            RootLayout = null;
            ProgressBar = null;
            CurrentValue1 = null;
            TotalValue1 = null;
            CurrentValue2 = null;
            TotalValue2 = null;
            base.Destroy();
        }
    }
}
