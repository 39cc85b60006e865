/*
 * Exercises the pieces behind the NList extension: the CCQueue ring buffer, NListBridge
 * notifications and touch wiring, per-type Recycler pools, ClippingArea clip expansion,
 * FrameRenderCallbackRT scroll baselines, and main-loop scheduling through EventManager and
 * RenderingBehaviorManager. TestBridge is a minimal NListBridge whose group sizes can be edited.
 * It records every view passed to its destroy callbacks, so tests can see what the recyclers and
 * notifications do. The main-loop tests clear the SynchronizationContext around
 * EventManager.Initialize. They share a non-parallel collection with NListTests, because both pump
 * the same process-wide main loop.
 */
using System.Collections.Generic;
using System.Threading;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX.Component.Extension;
using Tizen.TV.FLUX.Component.Extension.Internal;
using Xunit;
using Recycler = Tizen.TV.FLUX.Component.Extension.Recycler; // 102 has a Recycler of its own

namespace Tests.P103
{
    /// <summary>
    /// Groups holds one item count per group and starts as a single group of three items; tests may
    /// change it before sending notifications.
    /// </summary>
    internal class TestBridge : NListBridge
    {
        public readonly List<int> Groups = new List<int> { 3 };
        public readonly List<Component> DestroyedItems = new List<Component>();
        public readonly List<Component> DestroyedTitles = new List<Component>();

        public override Component OnCreateItemView(string viewType) => new Component();
        /// <summary>
        /// Names a bound view "group:item", so tests can tell which index it was bound to.
        /// </summary>
        public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex) => itemView.Name = $"{groupIndex}:{itemIndex}";
        /// <summary>
        /// Collects item views in the order the bridge is asked to destroy them.
        /// </summary>
        public override void OnDestroyItemView(Component itemView) => DestroyedItems.Add(itemView);
        /// <summary>
        /// Group titles are destroyed through their own callback and collected separately from
        /// items.
        /// </summary>
        public override void OnDestroyGroupTitle(Component titleView) => DestroyedTitles.Add(titleView);
        public override int GetGroupCount() => Groups.Count;
        public override int GetItemCount(int groupIndex) => Groups[groupIndex];
        [System.Obsolete]
        public override int GetExpectedWidth(int groupIndex, int itemIndex) => 10;
    }

    public class CCQueueTests
    {
        [Fact]
        public void TheRingHoldsAtMost1023ItemsInOrderAndCountsAcrossTheWrap()
        {
            // With the argument false, a full queue refuses a put instead of overwriting.
            var queue = new CCQueue<int>(false);
            // Exactly 1023 puts succeed: the ring holds at most 1023 items.
            for (int i = 0; i < 1023; i++)
            {
                Assert.True(queue.Put(i));
            }
            // The 1024th put is refused and the count stays at 1023.
            Assert.False(queue.Put(1023));
            Assert.Equal(1023, queue.Count());

            int item = -1;
            // 1000 gets come out in put order and leave 23 items, freeing room at the front of the
            // buffer.
            for (int i = 0; i < 1000; i++)
            {
                Assert.True(queue.Get(ref item));
                Assert.Equal(i, item);
            }
            // These 500 puts carry the write position around the end of the buffer; Count must
            // still give 23 + 500 = 523.
            for (int i = 0; i < 500; i++)
            {
                Assert.True(queue.Put(2000 + i));
            }
            Assert.Equal(523, queue.Count());
            queue.Get(ref item);
            // The oldest remaining item is 1000, so order survives the wrap.
            Assert.Equal(1000, item);
        }
    }

    public class NListBridgeTests
    {
        [Fact]
        public void NotificationsCarryTheirFourSlotsAndAddedDataIsReportedAtTheFirstNewIndex()
        {
            var bridge = new TestBridge();
            var events = new List<NListBridge.ItemEventArgs>();
            bridge.ItemEvent += (s, e) => events.Add(e);

            // Group 0 grows from 3 to 5 items before the notice, so the two added items start at
            // index 3.
            bridge.Groups[0] = 5;
            // Worked example: for group 0 with 2 added, the Insert event's param is {0, 5 - 2 = 3,
            // 2, 0}, giving the first new index rather than the count passed in.
            bridge.NotifyDataAdded(0, 2);
            // Remove passes its arguments through unchanged: group 0, from index 1, 2 items, with
            // the motion flag true sent as 1 in the fourth slot and also in MotionEnabled.
            bridge.NotifyDataRemoved(0, 1, 2, true);

            Assert.Equal(NListBridge.ItemEventTypes.Insert, events[0].EventType);
            Assert.Equal(new[] { 0, 3, 2, 0 }, events[0].param);
            Assert.Equal(NListBridge.ItemEventTypes.Remove, events[1].EventType);
            Assert.Equal(new[] { 0, 1, 2, 1 }, events[1].param);
            Assert.True(events[1].MotionEnabled);
        }

        [Fact]
        public void ABoundItemsTouchReachesTheListUntilItIsUnbound()
        {
            var bridge = new TestBridge();
            var touched = new List<Component>();
            // The handler returns true, and FeedTouch returns that value as the touch's handled
            // result.
            bridge.nListTouchGestureDetector.TouchDetected += (c, e) => { touched.Add(c); return true; };
            // Creation goes through the bridge, which builds the view through OnCreateItemView.
            Component item = bridge.OnCreateItemComponent("tile");

            // Binding names the view through OnBindItemView and connects its touch to the list's
            // gesture detector.
            bridge.OnBindItemComponent(item, 0, 2);
            Assert.Equal("0:2", item.Name);
            Assert.True(item.FeedTouch(new Touch(PointStateType.Down, new Vector2(1, 1))));
            Assert.Equal(new[] { item }, touched);

            // Unbinding disconnects the touch, so the same touch is no longer handled and no
            // longer counted.
            bridge.OnUnBindComponent("tile", item);
            Assert.False(item.FeedTouch(new Touch(PointStateType.Down, new Vector2(1, 1))));
            Assert.Single(touched);
        }
    }

    public class RecyclerTests
    {
        [Fact]
        public void ALocalPoolTakesViewsUpToItsCacheSizePerTypeAndHandsThemBackByType()
        {
            // A cache size of 1 limits each view type to one pooled view.
            var recycler = new Recycler(Recycler.RecyclerType.ItemView) { LocalRecyclerCacheSize = 1 };
            Component a = new Component(), b = new Component(), c = new Component();

            Assert.True(recycler.LocalPush("tile", a));
            // A second view of the same type is refused because that type is full.
            Assert.False(recycler.LocalPush("tile", b));
            // The limit applies per type, so a different type still accepts a view.
            Assert.True(recycler.LocalPush("wide", c));

            Component popped = null;
            // Popping a type that holds no views fails.
            Assert.False(recycler.LocalPop("other", ref popped));
            Assert.True(recycler.LocalPop("tile", ref popped));
            Assert.Same(a, popped);
            // The pop hands back the pooled view itself and empties that type.
            Assert.Equal(0, recycler.Count("tile"));
        }

        [Fact]
        public void ClearingAPoolDestroysItsViewsThroughTheBridgeAsItemsOrAsTitles()
        {
            var bridge = new TestBridge();
            var items = new Recycler(Recycler.RecyclerType.ItemView);
            var titles = new Recycler(Recycler.RecyclerType.GroupTitle);
            Component item = new Component(), title = new Component();
            items.LocalPush("tile", item);
            // The title goes in through Push, not LocalPush, and LocalBridgeClear below still
            // destroys it.
            titles.Push("title", title);

            // The recycler's type picks the bridge callback: ItemView pools go to
            // OnDestroyItemView, and GroupTitle pools go to OnDestroyGroupTitle.
            items.LocalBridgeClear(bridge);
            titles.LocalBridgeClear(bridge);

            Assert.Equal(new[] { item }, bridge.DestroyedItems);
            Assert.Equal(new[] { title }, bridge.DestroyedTitles);
            // Both pools are empty after clearing.
            Assert.Equal(0, items.Count("tile") + titles.Count("title"));
        }
    }

    public class ClippingAreaTests
    {
        [Fact]
        public void AFixedAreaGrowsTheClipAroundTheListFromItsLeadingSideAndKeepsTheContentInPlace()
        {
            // One layout unit in pixels; the expected values below are multiples of it.
            int px = DisplayMetrics.Instance.UnitToPixel(1);
            // Extents take start, end, top and bottom: 2, 3, 1 and 0 units.
            var area = new ClippingArea { ExpandingType = "Fixed", ClippingUnitArea = new Extents(2, 3, 1, 0) };
            var root = new ComponentBase { SizeWidth = 100, SizeHeight = 50 };
            var clipRoot = new ComponentBase();
            var viewArea = new ComponentBase();

            // Worked example: the clip root moves left by start (2 units) and up by top (1 unit),
            // grows by start + end (5 units) in width and by top + bottom (1 unit) in height, and
            // the view area shifts right by 2 units so the content stays where the root is.
            area.UpdateClippingArea(root, clipRoot, viewArea);
            Assert.Equal(-2 * px, clipRoot.PositionX);
            Assert.Equal(-1 * px, clipRoot.PositionY);
            Assert.Equal(100 + 5 * px, clipRoot.SizeWidth);
            Assert.Equal(50 + 1 * px, clipRoot.SizeHeight);
            Assert.Equal(2 * px, viewArea.PositionX);
            Assert.Equal(ClippingModeType.ClipChildren, clipRoot.ClippingMode);

            // In RTL the leading side is on the right, so the x offset uses end (3 units) instead
            // of start.
            root.UIDirection = UIDirection.RTL;
            area.UpdateClippingArea(root, clipRoot, viewArea);
            Assert.Equal(-3 * px, clipRoot.PositionX);

            // Without an expanding type, clipping is turned off.
            area.ExpandingType = null;
            area.UpdateClippingArea(root, clipRoot, viewArea);
            Assert.Equal(ClippingModeType.Disabled, clipRoot.ClippingMode);
        }
    }

    public class FrameRenderCallbackRTTests
    {
        [Fact]
        public void ANewBaselineKeepsTheScrollOffsetAndAFinishedMoveIsBakedIntoTheContainer()
        {
            var window = new Window();
            var container = new View();
            window.Add(container);
            // ContainerID names the view that the callback moves.
            var render = new FrameRenderCallbackRT { ContainerID = container.ID };
            window.AddFrameUpdateCallback(render);
            try
            {
                // Worked example: a current position of 150 with a baseline of 100 gives
                // scrollPosition.curr 250, so setting the baseline adds to the offset rather than
                // replacing it.
                render.SetCurrent(150);
                render.PositionBaseline = 100;
                Assert.Equal(250, render.scrollPosition.curr);

                // Moves from 250 to 400 with a duration of 30.
                render.UpdateDestination(250, 400, 30);
                render.OnUpdate(0);
                Thread.Sleep(60);
                // This second OnUpdate comes after a 60 ms pause, longer than the move's 30, and
                // by then the destination 400 has been written to the container's PositionX.
                render.OnUpdate(0);
                Assert.Equal(400, container.PositionX);
            }
            finally
            {
                window.RemoveFrameUpdateCallback(render);
            }
        }
    }

    /// <summary>
    /// Tests in this collection never run at the same time, because they pump the shared main loop
    /// or change the thread's synchronization context.
    /// </summary>
    [CollectionDefinition("P103 main loop", DisableParallelization = true)]
    public class MainLoopCollection
    {
    }

    [Collection("P103 main loop")]
    public class MainLoopTests
    {
        /// <summary>
        /// Runs body with no SynchronizationContext and an initialized EventManager, then restores
        /// the runner's context even if body throws.
        /// </summary>
        private static void OnTizenContext(System.Action body)
        {
            SynchronizationContext saved = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                EventManager.Initialize();
                body();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(saved);
            }
        }

        [Fact]
        public void DelayedEventsRunMidBeforeLowAndClearedIdleEventsDoNotRun()
        {
            OnTizenContext(() =>
            {
                var order = new List<string>();
                // Low is sent before Mid but must run after it.
                EventManager.Send<string>(s => order.Add(s), "low", EventManager.Priority.Low);
                EventManager.Send<string>(s => order.Add(s), "mid", EventManager.Priority.Mid);
                EventManager.SendIdleEvent(7, () => order.Add("idle dropped"));
                // Clearing id 7 drops its idle action before it ever runs; id 8's action is queued
                // afterwards and is not affected.
                EventManager.ClearIdleEvents(7);
                EventManager.SendIdleEvent(8, () => order.Add("idle"));

                // Pumps the loop several times, so each priority level and the idle work get a
                // turn.
                for (int i = 0; i < 5; i++)
                {
                    MainLoop.RunPending();
                }

                Assert.Equal(new[] { "mid", "low", "idle" }, order);
            });
        }

        [Fact]
        public void AnIdleActionMayQueueAnotherIdleAction()
        {
            OnTizenContext(() =>
            {
                var order = new List<string>();
                EventManager.SendIdleEvent(9, () =>
                {
                    order.Add("first");
                    // An action queued under the same id from inside a running idle action must
                    // still run afterwards.
                    EventManager.SendIdleEvent(9, () => order.Add("second"));
                });

                for (int i = 0; i < 5; i++)
                {
                    MainLoop.RunPending();
                }

                Assert.Equal(new[] { "first", "second" }, order);
            });
        }

        [Fact]
        public void AWindowRendersContinuouslyForTheAskedTimeThenOnlyWhenRequired()
        {
            var window = new Window();
            // The window switches to continuous rendering at once and, once the requested time has
            // passed, falls back to IfRequired.
            RenderingBehaviorManager.Instance.UpdateRendering(window, 103, 20);
            Assert.Equal(RenderingBehaviorType.Continuously, window.RenderingBehavior);

            // Polls at most 100 times, 5 ms apart, pumping the loop so the manager's scheduled
            // switch can run; the loop stops as soon as the behavior changes.
            for (int i = 0; i < 100 && window.RenderingBehavior == RenderingBehaviorType.Continuously; i++)
            {
                Thread.Sleep(5);
                MainLoop.RunPending();
            }
            Assert.Equal(RenderingBehaviorType.IfRequired, window.RenderingBehavior);
        }
    }
}
