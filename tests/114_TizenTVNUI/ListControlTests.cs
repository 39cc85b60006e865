/*
 * Drives the TV NUI list controls (list, dropdown, linear, banner and grid views) and a progress
 * bar as a screen uses them. Each control is put on the window and fed items by a small bridge
 * subclass that makes item views, gives sizes and logs focus callbacks. Focus is then set through
 * the focus manager and moved with remote keys from TestInput.Press or with direct MoveFocus
 * calls. The tests check indices, raised events and the order of the bridge callbacks. Each test
 * clears focus and disposes its control in finally, even when an assertion fails.
 */
using System.Collections.Generic;
using System.Threading;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.NUI;
using Xunit;
using static Tests.TestInput;

namespace Tests.P114
{
    /// <summary>
    /// The list controls as a screen joins them: filled from their bridges, focused through the
    /// focus manager and driven with the remote's keys.
    /// </summary>
    public class ListControlTests
    {
        /// <summary>
        /// Makes each row a new TextLabel 80 high, fills its text from the data at that index, and
        /// logs every focus change as (index, focused) in call order.
        /// </summary>
        private class RowBridge : ListBridge
        {
            public readonly List<(int, bool)> FocusChanges = new List<(int, bool)>();

            public RowBridge(List<object> rows) : base(rows)
            {
            }

            public override View GetItemView(int index) => new TextLabel();

            public override int GetItemHeight(int index) => 80;

            /// <summary>
            /// The cast holds because GetItemView only makes TextLabels; a data item that is not a
            /// string gives null text through as.
            /// </summary>
            public override void UpdateItem(int index, View view) => ((TextLabel)view).Text = GetData(index) as string;

            public override void FocusChange(int index, View view, bool flagFocused) => FocusChanges.Add((index, flagFocused));
        }

        [Fact]
        public void ListMovesFocusWithKeysSelectsWithReturnAndReportsLeavingItsEnd()
        {
            // The style lookup returns general attributes, so as yields null instead of throwing
            // if the named style is of another kind.
            var attrs = ListViewStyle.Instance.GetAttr("C_ListBasic_White", new Size(600, 200), false, EnlargeType.TextOnly, false) as ListView.Attributes;
            var list = new ListView(attrs) { Size = new Size(600, 200) };
            var bridge = new RowBridge(new List<object> { "A", "B", "C" });
            var events = new List<(ListView.ListEventType, int)>();
            list.ListEvent += (s, e) => events.Add((e.EventType, e.param[0]));
            Window.Instance.Add(list);
            list.SetBridge(bridge);
            try
            {
                // Focusing the list itself puts its focus on the first row, index 0, before any
                // key is pressed.
                FocusManager.Instance.SetCurrentFocusView(list);
                Assert.Equal(0, list.FocusItemIndex);
                Press("Down");
                Press("Down");
                Assert.Equal(2, list.FocusItemIndex);
                // The first entry is row 0 taking the initial focus; after that each Down reports
                // the old row losing focus before the new row gains it. Only the first five are
                // compared, so any later callbacks don't affect the check.
                Assert.Equal(new[] { (0, true), (0, false), (1, true), (1, false), (2, true) }, bridge.FocusChanges.GetRange(0, 5));

                events.Clear();
                // Row 2 is the last of three, so Down cannot move: the list raises FocusMoveOut
                // with the direction as param[0], and the next Return selects row 2.
                Press("Down");
                Press("Return");
                Assert.Equal(2, list.FocusItemIndex);
                Assert.Equal(new[] { (ListView.ListEventType.FocusMoveOut, (int)Direction.Down), (ListView.ListEventType.ItemSelected, 2) }, events);
            }
            finally
            {
                // Focus is cleared first, so the focus manager no longer holds the view that is
                // disposed next.
                FocusManager.Instance.ClearFocus();
                list.Dispose();
            }
        }

        [Fact]
        public void DropdownOpensItsListAndTakesTheOptionChosenWithKeys()
        {
            var attrs = DropdownStyle.Instance.GetAttr("C_Dropdown_WhiteDown", new Size(400, 84), false, EnlargeType.TextOnly, false) as Dropdown.Attributes;
            var dropdown = new Dropdown(attrs);
            int selected = -1;
            dropdown.ItemSelectedEvent += (s, e) => selected = e.SelectedItemIndex;
            Window.Instance.Add(dropdown);
            dropdown.ResetListData(new List<string> { "Off", "Low", "High" });
            try
            {
                FocusManager.Instance.SetCurrentFocusView(dropdown);
                // Return opens the dropdown's list. The pause and MainLoop.RunPending let pending
                // main-loop work from the opening run before the list takes keys.
                Press("Return");
                Thread.Sleep(1200);
                MainLoop.RunPending();
                // From Off (index 0) two Downs reach High (index 2). Return then chooses it, so
                // the event, SelectedListItemIndex and the button text all agree.
                Press("Down");
                Press("Down");
                Press("Return");

                Assert.Equal(2, selected);
                Assert.Equal(2, dropdown.SelectedListItemIndex);
                Assert.Equal("High", dropdown.ButtonText);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                dropdown.Dispose();
            }
        }

        /// <summary>
        /// Has a flat-list and a grouped constructor. Its items grow from 200x120 to 240x144 on
        /// focus. Focus changes are logged as (itemIndex, focused), dropping the group index.
        /// </summary>
        private class CardBridge : LinearBridge
        {
            public readonly List<(int, bool)> FocusChanges = new List<(int, bool)>();

            public CardBridge(List<object> cards) : base(cards)
            {
            }

            public CardBridge(List<List<object>> groups) : base(groups)
            {
            }

            public override View GetItemView(int groupIndex, int itemIndex) => new View();
            public override Size GetNormalSize(int groupIndex, int itemIndex) => new Size(200, 120);
            public override Size GetFocusedSize(int groupIndex, int itemIndex) => new Size(240, 144);
            public override Size GetSelectedSize(int groupIndex, int itemIndex) => new Size(200, 120);
            public override void UpdateItem(int groupIndex, int itemIndex, View view) { }
            public override void FocusChange(int groupIndex, int itemIndex, View view, bool FlagFocused, bool bSelected = false) => FocusChanges.Add((itemIndex, FlagFocused));
            public override void UnloadItem(int groupIndex, int itemIndex, View view) { }
            public override void UnloadItemByViewType(int viewType, View view) { }
        }

        [Fact]
        public void LinearViewMovesFocusAlongItsItemsAndStopsAtTheLast()
        {
            var attrs = LinearStyle.Instance.GetAttr("C_LinearView_Default", new Size(1920, 300), false, EnlargeType.TextOnly, false) as LinearView.Attributes;
            var bridge = new CardBridge(new List<object> { "A", "B", "C" });
            var linear = new LinearView(attrs, bridge) { Size = new Size(1920, 300) };
            Window.Instance.Add(linear);
            try
            {
                FocusManager.Instance.SetCurrentFocusView(linear);
                // Drops the callbacks from the initial focus, so the log holds only the three
                // moves.
                bridge.FocusChanges.Clear();
                // With three items, two Rights reach item 2 and the third has nothing further, so
                // focus stays there.
                linear.MoveFocus("Right");
                linear.MoveFocus("Right");
                linear.MoveFocus("Right");
                linear.GetFocusItemIndex(out int groupIndex, out int itemIndex);

                Assert.Equal((0, 2), (groupIndex, itemIndex));
                // Unlike the list view, the new item gains focus before the old one loses it, and
                // the blocked third move adds no entries.
                Assert.Equal(new[] { (1, true), (0, false), (2, true), (1, false) }, bridge.FocusChanges);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                linear.Dispose();
            }
        }

        /// <summary>
        /// A flat banner bridge with fixed 600x400 items that leaves focus callbacks to the base
        /// class.
        /// </summary>
        private class PosterBridge : BannerBridge
        {
            public PosterBridge(List<object> posters) : base(posters)
            {
            }

            public override View GetItemView(int index) => new View();
            public override Size GetNormalSize(int index) => new Size(600, 400);
            public override void UpdateItem(int index, View view) { }
        }

        [Fact]
        public void BannerMovesFocusAlongItsItemsAndWrapsAroundItsEnds()
        {
            var banner = new BannerView(new BannerView.Attributes()) { Size = new Size(1920, 400) };
            Window.Instance.Add(banner);
            banner.SetBridge(new PosterBridge(new List<object> { "A", "B", "C" }));
            try
            {
                FocusManager.Instance.SetCurrentFocusView(banner);
                banner.MoveFocus(Direction.Right);
                banner.MoveFocus(Direction.Right);
                Assert.Equal(2, banner.FocusItemIndex);
                // Right from the last item, 2, wraps to 0, and Left from 0 wraps back to 2.
                banner.MoveFocus(Direction.Right);
                Assert.Equal(0, banner.FocusItemIndex);
                banner.MoveFocus(Direction.Left);
                Assert.Equal(2, banner.FocusItemIndex);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                banner.Dispose();
            }
        }

        [Fact]
        public void BannerKeepsFocusOnItsItemWhenOneIsInsertedBeforeIt()
        {
            var banner = new BannerView(new BannerView.Attributes()) { Size = new Size(1920, 400) };
            var bridge = new PosterBridge(new List<object> { "A", "B", "C" });
            Window.Instance.Add(banner);
            banner.SetBridge(bridge);
            try
            {
                FocusManager.Instance.SetCurrentFocusView(banner);
                banner.MoveFocus(Direction.Right);
                // Inserting Z at 0 moves B from index 1 to 2. The banner follows it, so the same
                // item stays focused.
                bridge.Insert(0, "Z");
                Assert.Equal(2, banner.FocusItemIndex);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                banner.Dispose();
            }
        }

        /// <summary>
        /// A grouped banner bridge whose item callbacks do nothing. It is used here only to count
        /// items after Reset.
        /// </summary>
        private class SlideBridge : BannerViewBridge
        {
            public SlideBridge(List<List<object>> groups) : base(groups)
            {
            }

            public override View GetItemView(int groupIndex, int itemIndex) => new View();
            public override Size GetNormalSize(int groupIndex, int itemIndex) => new Size(600, 400);
            public override void UpdateItem(int groupIndex, int itemIndex, View view) { }
            public override void FocusChange(int groupIndex, int itemIndex, View view, bool flagFocused, bool bSelected = false) { }
            public override void UnloadItem(int groupIndex, int itemIndex, View view) { }
        }

        [Fact]
        public void ABridgeResetWithTheListItWasGivenAndTheCallerEditedTakesTheEditedItems()
        {
            var slides = new List<List<object>> { new List<object> { "A" } };
            var cards = new List<List<object>> { new List<object> { "A" } };
            var tiles = new List<List<object>> { new List<object> { 1 } };
            var slideBridge = new SlideBridge(slides);
            var cardBridge = new CardBridge(cards);
            var tileBridge = new TileBridge(tiles);
            // Each caller list gets a second group after its bridge was built from it, and then
            // the same list object is passed to Reset.
            slides.Add(new List<object> { "B", "C" });
            cards.Add(new List<object> { "B", "C" });
            tiles.Add(new List<object> { 2, 3 });

            slideBridge.Reset(slides);
            cardBridge.Reset(cards);
            tileBridge.Reset(tiles);

            // Two groups hold 1 + 2 = 3 items, so a total of 3 shows that Reset counted the added
            // group even though it was given the list it already held.
            Assert.Equal((2, 3), (slides.Count, slideBridge.GetTotalCount()));
            Assert.Equal((2, 3), (cards.Count, cardBridge.GetTotalCount()));
            Assert.Equal((2, 3), (tiles.Count, tileBridge.GetTotalCount()));
        }

        /// <summary>
        /// A grid bridge of 100x100 tiles that grow to 120x120 on focus; its focus and unload
        /// callbacks do nothing.
        /// </summary>
        private class TileBridge : GridBridge
        {
            public TileBridge(List<List<object>> rows) : base(rows)
            {
            }

            public override Size GetNormalSize(int groupIndex, int itemIndex) => new Size(100, 100);
            public override Size GetFocusedSize(int groupIndex, int itemIndex) => new Size(120, 120);
            public override Size GetSelectedSize(int groupIndex, int itemIndex) => new Size(100, 100);
            public override View GetItemView(int groupIndex, int itemIndex) => new View();
            public override void UpdateItem(int groupIndex, int itemIndex, View view) { }
            public override void FocusChange(int groupIndex, int itemIndex, View view, bool FlagFocused, bool bSelected = false) { }
            public override void UnloadItem(int groupIndex, int itemIndex, View view) { }
            public override void UnloadItemByViewType(int viewType, View view) { }
        }

        [Fact]
        public void GridMovesFocusAlongRowsAndToTheNearestItemOfTheNextRow()
        {
            // Unlike the other styles here, the grid's attributes are fetched with a null size.
            var grid = new GridView(GridViewStyle.Instance.GetAttr("C_Grid", null, false, EnlargeType.TextOnly, false) as GridView.Attributes);
            Window.Instance.Add(grid);
            grid.SetBridge(new TileBridge(new List<List<object>> { new List<object> { 1, 2, 3 }, new List<object> { 4 } }));
            try
            {
                FocusManager.Instance.SetCurrentFocusView(grid);
                // Row 0 has three tiles: two Rights reach index 2, and the third finds no tile
                // beyond it, so focus stays.
                Press("Right");
                Press("Right");
                Press("Right");
                Assert.Equal((0, 2), (grid.FocusGroupIndex, grid.FocusItemIndex));
                // Row 1 holds only tile 0, so Down from column 2 lands on it as the nearest item.
                Press("Down");
                Assert.Equal((1, 0), (grid.FocusGroupIndex, grid.FocusItemIndex));
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                grid.Dispose();
            }
        }

        [Fact]
        public void ProgressBarKeepsItsValueInsideItsRangeAndDrawsItsShare()
        {
            var bar = new ProgressBar(ProgressBarStyle.Instance.GetAttr("C_ProgressBar_White", null, false, EnlargeType.TextOnly, false) as ProgressBar.Attributes)
            {
                Size = new Size(400, 10),
            };
            Window.Instance.Add(bar);
            try
            {
                bar.MaxValue = 200;
                bar.CurrentValue = 50;
                // The child at index 2 is taken as the filled part, so this check depends on the
                // order in which the bar creates its children.
                var progress = bar.GetChildAt(2);
                // 50 of 200 is a quarter, and a quarter of the 400 width is 100.
                Assert.Equal(100, progress.SizeWidth);

                // 300 is above MaxValue, so the value is clamped to 200 and the fill spans the
                // full 400.
                bar.CurrentValue = 300;
                Assert.Equal(200u, bar.CurrentValue);
                Assert.Equal(400, progress.SizeWidth);
            }
            finally
            {
                // The bar is never focused, so only disposal is needed.
                bar.Dispose();
            }
        }
    }
}
