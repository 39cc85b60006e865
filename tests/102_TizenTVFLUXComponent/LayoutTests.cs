/*
 * Checks the layout engine in units: flex rows and columns with padding, gaps, alignment and
 * resize policies, and weighted sharing under a maximum. It also covers reserved widths that
 * shrink to a minimum, hidden children, wrap sizing, right-to-left mirroring, and a root layout
 * sized by its layer. Each test sets sizes, calls UpdateLayout on the outer layout and reads back
 * unit positions and sizes.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Xunit;

namespace Tests.P102
{
    public class LayoutTests
    {
        /// <summary>
        /// A frame layout of the given unit size. Both policies default to Fixed, so the size set
        /// here is kept unless a test asks for MatchParent or Wrap.
        /// </summary>
        private static Layout Box(int width, int height, ResizePolicyTypes widthPolicy = ResizePolicyTypes.Fixed, ResizePolicyTypes heightPolicy = ResizePolicyTypes.Fixed)
        {
            Layout box = new Layout(LayoutTypes.Frame) { UnitSizeWidth = width, UnitSizeHeight = height };
            box.LayoutParam.WidthResizePolicy = widthPolicy;
            box.LayoutParam.HeightResizePolicy = heightPolicy;
            return box;
        }

        [Fact]
        public void RowPlacesChildrenApartByTheGapAndCentresTheGroup()
        {
            Layout row = new Layout(LayoutTypes.FlexH) { UnitSizeWidth = 100, UnitSizeHeight = 20 };
            // This keeps 2 units at left and right and 1 at top and bottom, leaving 96 by 18
            // inside.
            row.LayoutParam.Padding = new Padding(2, 2, 1, 1);
            row.LayoutParam.ItemGap = 4;
            row.LayoutParam.Align = Aligns.Center;
            Layout a = Box(20, 10), b = Box(30, 10, heightPolicy: ResizePolicyTypes.MatchParent);
            row.Add(a);
            row.Add(b);

            row.UpdateLayout();

            // The group is 20 + 4 + 30 = 54 wide in the 96-unit padded width: it starts at 2 + 21.
            Assert.Equal(new UnitPosition(23, 5), a.UnitPosition);
            // b starts after a's 20 and the 4-unit gap: 23 + 24 = 47. MatchParent fills the
            // 18-unit inner height from y 1, while a is centred at 1 + (18 - 10) / 2 = 5.
            Assert.Equal(new UnitPosition(47, 1), b.UnitPosition);
            Assert.Equal(new UnitSize(30, 18), b.UnitSize);
            // PositionX is in pixels, converted from units by the display metrics.
            Assert.Equal(DisplayMetrics.Instance.UnitToPixel(47), (int)b.PositionX);
        }

        [Fact]
        public void SharedChildrenSplitTheLeftSpaceByWeightWithinTheirMaximum()
        {
            // The template's own rule: neck and body share the height 3:7, the neck capped at 60.
            BigImage1Preset preset = new BigImage1Preset();
            Layout root = preset.RootLayout;
            root.UnitSizeWidth = 240;
            root.UnitSizeHeight = 100;
            root.UpdateLayout();
            Layout neck = (Layout)preset.GetElement(TemplatePresetBase.NeckName);
            Layout body = (Layout)preset.GetElement(TemplatePresetBase.BodyName);
            // At height 100 the 3:7 split gives 30 and 70, both below the cap, and the body starts
            // where the neck ends.
            Assert.Equal(new UnitSize(240, 30), neck.UnitSize);
            Assert.Equal(new UnitSize(240, 70), body.UnitSize);
            Assert.Equal(30, body.UnitPositionY);

            root.UnitSizeHeight = 300;
            root.UpdateLayout();
            // At 300 the neck's share of 90 is capped at 60, while the body keeps its own 7/10
            // share of 210. The capped-off space is not handed to the body.
            Assert.Equal(60, neck.UnitSizeHeight);
            Assert.Equal(210, body.UnitSizeHeight);
        }

        [Fact]
        public void AReservedChildGivesUpWhatDoesNotFitDownToItsMinimum()
        {
            // The template's own rule: hat fixed at 39 beside top reserving 179, which may shrink to 119.
            Details2Preset preset = new Details2Preset();
            Layout hatTop = (Layout)preset.GetElement(TemplatePresetBase.HatTopAreaName);
            Layout top = (Layout)preset.GetElement(TemplatePresetBase.TopName);
            hatTop.UnitSizeWidth = 200;
            hatTop.UnitSizeHeight = 20;

            hatTop.UpdateLayout();
            // At 200 wide the hat takes 39 and leaves 161, less than the 179 reserve. Top gives up
            // 18 and starts at 39.
            Assert.Equal(161, top.UnitSizeWidth);
            Assert.Equal(39, top.UnitPositionX);

            hatTop.UnitSizeWidth = 100;
            hatTop.UpdateLayout();
            // At 100 only 61 would be left, below the 119 minimum, so top stays at 119 and runs
            // past the edge.
            Assert.Equal(119, top.UnitSizeWidth);

            hatTop.UnitSizeWidth = 240;
            hatTop.UpdateLayout();
            // At 240 there is room for the full 179 reserve, and top does not grow to fill the 201
            // units left.
            Assert.Equal(179, top.UnitSizeWidth);
        }

        [Fact]
        public void HiddenChildrenTakeNoPlaceAndWrapTakesTheChildrensExtent()
        {
            Layout column = new Layout(LayoutTypes.FlexV) { UnitSizeWidth = 50 };
            column.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            column.LayoutParam.ItemGap = 2;
            Layout a = Box(10, 10), hidden = Box(10, 40), b = Box(10, 15);
            column.Add(a);
            column.Add(hidden);
            column.Add(b);
            // The child is hidden before the update, so the column skips it entirely, its gap
            // included.
            hidden.Hide();

            column.UpdateLayout();

            // 10 + 2 + 15 = 27 gives one gap between the two shown children and none for the
            // hidden one. b starts at 10 + 2 = 12.
            Assert.Equal(27, column.UnitSizeHeight);
            Assert.Equal(12, b.UnitPositionY);
        }

        [Fact]
        public void RightToLeftMirrorsARowUnlessTheLayoutOptsOut()
        {
            Layout row = new Layout(LayoutTypes.Linear) { UnitSizeWidth = 100, UnitSizeHeight = 10 };
            Layout first = Box(20, 10);
            row.Add(first);
            row.UIDirection = UIDirection.RTL;

            row.UpdateLayout();
            // Mirrored, the 20-wide child sits at 100 - 20 = 80.
            Assert.Equal(80, first.UnitPositionX);

            // With EnableRTL off, the child is placed left to right even though the direction is
            // still RTL.
            row.LayoutParam.EnableRTL = false;
            row.UpdateLayout();
            Assert.Equal(0, first.UnitPositionX);
        }

        [Fact]
        public void RootLayoutTakesItsLayerLessItsMargins()
        {
            Layer layer = new Layer();
            Window.Instance.AddLayer(layer);
            try
            {
                RootLayout root = new RootLayout(layer, LayoutTypes.FlexV);
                root.LayoutParam.Margin.LeftMargin = 10;
                root.LayoutParam.Margin.BottomMargin = 5;
                Layout child = Box(0, 20, widthPolicy: ResizePolicyTypes.MatchParent);
                root.Add(child);

                root.UpdateLayout();

                Size2D window = Window.Instance.WindowSize;
                // The expected size is the window's size in units less the margins: 10 at the left
                // for the width and 5 at the bottom for the height.
                int width = DisplayMetrics.Instance.PixelToUnit(window.Width) - 10;
                Assert.Same(layer, root.GetParent());
                Assert.Equal(new UnitSize(width, DisplayMetrics.Instance.PixelToUnit(window.Height) - 5), root.UnitSize);
                Assert.Equal(10, root.UnitPositionX);
                // MatchParent gives the child the root's full width, with the margins already
                // taken off.
                Assert.Equal(width, child.UnitSizeWidth);
            }
            finally
            {
                Window.Instance.RemoveLayer(layer);
            }
        }
    }
}
