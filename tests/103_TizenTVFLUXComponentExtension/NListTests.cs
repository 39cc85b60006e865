/*
 * Drives a horizontal NList with real key input and checks its focus movement, item events and
 * item layout. RowBridge serves one group of eight 20x20-unit items. It names each bound view
 * "group:item" and keeps every bound view, so tests can find items by index. ShowList clears the
 * synchronization context, adds the list to the main window, focuses it and calls Frames(300)
 * before any check. Each test removes the list and restores the saved context in finally, inside
 * the non-parallel main-loop collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX.Component.Extension;
using Xunit;
using static Tests.TestInput;

namespace Tests.P103
{
    [Collection("P103 main loop")]
    public class NListTests
    {
        private class RowBridge : NListBridge
        {
            public readonly List<Component> Bound = new List<Component>();
            public override Component OnCreateItemView(string viewType) => new Component();
            /// <summary>
            /// Bound keeps every view in bind order, including repeat binds of recycled views;
            /// lookups match on Name.
            /// </summary>
            public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex) { itemView.Name = $"{groupIndex}:{itemIndex}"; Bound.Add(itemView); }
            public override void OnDestroyItemView(Component itemView) { }
            public override int GetGroupCount() => 1;
            public override int GetItemCount(int groupIndex) => 8;
            [System.Obsolete]
            public override int GetExpectedWidth(int groupIndex, int itemIndex) => 20;
            public override UnitSize ExpectedItemUnitSize(int groupIndex, int itemIndex) => new UnitSize(20, 20);
        }

        /// <summary>
        /// Captured when the test class is constructed and restored at each test's end, after
        /// ShowList has cleared the context.
        /// </summary>
        private readonly SynchronizationContext saved = SynchronizationContext.Current;

        private static NList ShowList(RowBridge bridge)
        {
            SynchronizationContext.SetSynchronizationContext(null);
            // At 100 units wide, the list shows only part of its eight 20-unit items.
            var list = new NList("P_NListH_01", bridge) { UnitSizeWidth = 100, UnitSizeHeight = 30 };
            Window.Instance.Add(list);
            list.UpdateLayout();
            FocusManager.Instance.SetCurrentFocusView(list);
            Frames(300);
            return list;
        }

        [Fact]
        public void TheListMovesFocusWithTheArrowKeysAndRaisesItsItemEvents()
        {
            var bridge = new RowBridge();
            NList list = ShowList(bridge);
            var clicks = new List<NList.ItemClickEventArgs>();
            var changes = new List<int[]>();
            list.ItemClickEvent += (s, e) => clicks.Add(e);
            list.ListEvent += (s, e) => { if (e.EventType == NList.ListEventType.FocusChange) changes.Add(e.param); };
            try
            {
                // Right moves focus from item 0 to item 1, and the last FocusChange param reads
                // {0, 0, 0, 1}.
                Window.Instance.FeedKey(new Key("Right", Key.StateType.Down));
                Frames(100);
                list.GetFocusedItemIndex(out int group, out int item);
                Assert.Equal((0, 1), (group, item));
                Assert.Equal(new[] { 0, 0, 0, 1 }, changes.Last());

                Window.Instance.FeedKey(new Key("Left", Key.StateType.Down));
                // The second Left has no item to move to, so focus stays on item 0.
                Window.Instance.FeedKey(new Key("Left", Key.StateType.Down));
                Frames(100);
                list.GetFocusedItemIndex(out group, out item);
                Assert.Equal((0, 0), (group, item));

                // Return clicks the focused item once: on the press, not again as an Execute on the release.
                Window.Instance.FeedKey(new Key("Return", Key.StateType.Down));
                Window.Instance.FeedKey(new Key("Return", Key.StateType.Up));
                // Single() requires exactly one click, raised on the press, with the release
                // adding nothing.
                Assert.Equal("Click", clicks.Single().Type);
                Assert.Equal(0, clicks.Single().ItemIndex);
            }
            finally
            {
                Window.Instance.Remove(list);
                SynchronizationContext.SetSynchronizationContext(saved);
            }
        }

        [Fact]
        public void ItsLayoutPlacesTheVisibleItemsInARowAndGrowsTheFocusedOne()
        {
            var bridge = new RowBridge();
            NList list = ShowList(bridge);
            try
            {
                // Finds the views bound to items 0 to 3 by name; Single fails if a name was bound
                // more than once.
                Component[] items = Enumerable.Range(0, 4).Select(i => bridge.Bound.Single(c => c.Name == $"0:{i}")).ToArray();
                float width = DisplayMetrics.Instance.UnitToPixel(20);
                // The step between neighbours must be at least one item's width, so items never
                // overlap, and each following item sits the same step further on.
                float step = items[1].PositionX - items[0].PositionX;
                Assert.True(step >= width);
                for (int i = 1; i < items.Length; i++)
                {
                    Assert.Equal(step * i, items[i].PositionX - items[0].PositionX);
                    Assert.Equal(width, items[i].SizeWidth);
                }
                // Only the focused item 0 is scaled above 1; its unfocused neighbour stays at 1.
                Assert.True(items[0].Scale.X > 1);
                Assert.Equal(1, items[1].Scale.X);
            }
            finally
            {
                Window.Instance.Remove(list);
                SynchronizationContext.SetSynchronizationContext(saved);
            }
        }
    }
}
