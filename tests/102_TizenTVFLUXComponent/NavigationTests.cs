/*
 * Checks the FLUX navigation components (Tab, Banner, FullBanner, ButtonBanner, GalleryBanner,
 * ScrollView and Header) by adding them to the window, setting focus and feeding keys through the
 * shared Press and Frames helpers. Shown attaches a view, focuses it or a given child, and lets
 * the entry animations run. Close clears focus before unparenting and disposing, so no disposed
 * view stays focused for the next test. Events raised on focus changes are collected in lists and
 * compared in order.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Xunit;
using static Tests.TestInput;

namespace Tests.P102
{
    [Collection("NUI focus")] // these tests move the one window's focus, so they run one at a time
    public class NavigationTests
    {
        // A key, then the time the banner's move takes (the banners drop keys while it plays): its unfocus, move and focus
        // animations, 1033 ms one after another, and room for a busy machine's loop to start each late.
        private static void PressAndSettle(string key)
        {
            Press(key);
            // 2000 ms covers the 1033 ms of banner animations with a margin. A shorter wait can
            // let the next key arrive mid-move and be dropped, leaving fewer moves than the test
            // expects.
            Frames(2000);
        }

        private static T Shown<T>(T view, View focus) where T : View
        {
            Window.Instance.Add(view);
            // When no child is given, the component itself takes focus.
            FocusManager.Instance.SetCurrentFocusView(focus ?? view);
            Frames(500); // the focus-in and arrow animations
            return view;
        }

        private static void Close(View view)
        {
            // Clearing focus first keeps the focus manager from holding a view that is about to be
            // disposed.
            FocusManager.Instance.ClearFocus();
            view.Unparent();
            view.Dispose();
        }

        [Fact]
        public void TabMovesWithLeftRightStopsAtTheEndsAndReportsMovesAndClicks()
        {
            ComponentEntry.Initialize();
            Tab tab = new Tab("P_TabH_01") { UnitSizeWidth = 200 };
            foreach (string text in new[] { "Home", "Apps", "Music" })
            {
                tab.AddTabItem(new Tab.TabItemData(text));
            }
            var moves = new List<int>();
            var clicks = new List<int>();
            // TabItemClicked events go to clicks, and every other event type goes to moves; both
            // record clickItemIndex.
            tab.TabEvent += (s, e) => (e.EventType == Tab.EventTypes.TabItemClicked ? clicks : moves).Add(e.clickItemIndex);
            Window.Instance.Add(tab);
            tab.UpdateLayout();
            tab.SetFocusTo(0);
            try
            {
                // Left on the first item and the third Right on the last must both stay put. Focus
                // ends on the third item's view, and moves holds 0, 1, 2 in order with no repeated
                // 2.
                Press("Left");
                Press("Right");
                Press("Right");
                Press("Right");
                Assert.Equal("Item0-2", FocusManager.Instance.GetCurrentFocusView().Name);
                Assert.Equal(new[] { 0, 1, 2 }, moves);

                Press("Return");
                // Return may raise more than one click event. The test only needs at least one,
                // and each must name index 2.
                Assert.NotEmpty(clicks);
                Assert.All(clicks, index => Assert.Equal(2, index));
            }
            finally
            {
                Close(tab);
            }
        }

        [Fact]
        public void SelectingATabAfterOneIsAddedBeforeTheSelectedTabLeavesOnlyTheNewChoiceSelected()
        {
            ComponentEntry.Initialize();
            Tab tab = new Tab("P_TabH_01") { UnitSizeWidth = 200 };
            foreach (string text in new[] { "Home", "Apps", "Music" })
            {
                tab.AddTabItem(new Tab.TabItemData(text));
            }
            Window.Instance.Add(tab);
            tab.UpdateLayout();
            try
            {
                tab.SetItemState(1, "Selected", true);
                // Inserting Live at index 0 shifts Apps, selected earlier, from index 1 to 2.
                // After index 0 is selected, it must be the only selected item, so a selection
                // left at either index 1 or 2 fails the check.
                tab.AddTabItem(new Tab.TabItemData("Live"), 0);
                tab.UpdateLayout();
                tab.SetItemState(0, "Selected", true);
                Assert.Equal(new[] { true, false, false, false }, new[] { 0, 1, 2, 3 }.Select(i => tab.GetItemState(i, "Selected")));
            }
            finally
            {
                Close(tab);
            }
        }

        // A banner of three items, shown and focused, reporting each move into moves.
        private static Banner ShownBanner(List<int> moves)
        {
            ComponentEntry.Initialize();
            // 100 by 40 units, with three plain components as items.
            Banner banner = new Banner("P_Banner_01") { UnitSizeWidth = 100, UnitSizeHeight = 40 };
            for (int i = 0; i < 3; i++)
            {
                banner.AddItem(new Component());
            }
            // Each focus change passes the new item index to moves.
            banner.FocusChangedEvent += (s, index) => moves.Add(index);
            banner.UpdateLayout();
            Shown(banner, null);
            return banner;
        }

        [Fact]
        public void BannerLoopsWithLeftRightAndKeepsItsPaginationAndListenersInStep()
        {
            var moves = new List<int>();
            Banner banner = ShownBanner(moves);
            try
            {
                // The banner loops: Left from item 0 goes to the last item, 2, then Right wraps to
                // 0 and moves on to 1. The pagination follows to step 1, and focus stays on the
                // banner itself, not on an item.
                PressAndSettle("Left");
                PressAndSettle("Right");
                PressAndSettle("Right");
                Assert.Equal(new[] { 2, 0, 1 }, moves);
                Assert.Equal(1, ((Pagination)banner.GetElement("Pagination")).CurrentStep);
                Assert.Same(banner, FocusManager.Instance.GetCurrentFocusView());
            }
            finally
            {
                Close(banner);
            }
        }

        [Fact]
        public void BannerWithAutoScrollRollsOnToTheNextItemOnItsTimer()
        {
            var moves = new List<int>();
            Banner banner = ShownBanner(moves);
            try
            {
                // With a 50 ms interval, the loop runs frames for up to 2 seconds until a move
                // arrives. If none arrives, moves[0] throws and the test fails.
                banner.AutoScrollTimerInterval = 50;
                banner.EnableAutoScroll = true;
                var clock = Stopwatch.StartNew();
                while (moves.Count == 0 && clock.ElapsedMilliseconds < 2000)
                {
                    Frames(10);
                }
                // The first automatic move goes from item 0 to item 1, and the pagination steps
                // with it.
                Assert.Equal(1, moves[0]);
                Assert.Equal(1, ((Pagination)banner.GetElement("Pagination")).CurrentStep);
            }
            finally
            {
                // Auto scroll is turned off before Close, so the timer stops before the banner is
                // disposed.
                banner.EnableAutoScroll = false;
                Close(banner);
            }
        }

        [Fact]
        public void FullBannerStopsAtItsEndsAndHidesTheArrowThatLeadsNowhere()
        {
            ComponentEntry.Initialize();
            FullBanner banner = new FullBanner("P_FullBanner_01") { UnitSizeWidth = 100, UnitSizeHeight = 40 };
            for (int i = 0; i < 3; i++)
            {
                banner.AddItem(new Component());
            }
            var moves = new List<int>();
            banner.FocusChangedEvent += (s, index) => moves.Add(index);
            // The arrows are taken before layout. On the first item, the left arrow must be hidden
            // and the right one shown.
            View left = banner.GetElement("ArrowLeft");
            View right = banner.GetElement("ArrowRight");
            banner.UpdateLayout();
            Shown(banner, null);
            try
            {
                Assert.False(left.Visibility);
                Assert.True(right.Visibility);

                // FullBanner does not loop. Left on item 0 does nothing, and Right to 1 shows both
                // arrows. Two more Rights reach 2 and then stop, so moves is just 1, 2 and the
                // right arrow hides.
                PressAndSettle("Left");
                PressAndSettle("Right");
                Assert.True(left.Visibility);
                Assert.True(right.Visibility);
                PressAndSettle("Right");
                PressAndSettle("Right");
                Assert.Equal(new[] { 1, 2 }, moves);
                Assert.Equal(2u, banner.FocusedItemIndex);
                Assert.True(left.Visibility);
                Assert.False(right.Visibility);
            }
            finally
            {
                Close(banner);
            }
        }

        // A banner item as the apps make them (a tile that names its button; these have none).
        private class Slide : Component, IBannerItem
        {
            public ButtonBase GetButton() => null;
        }

        [Fact]
        public void ButtonBannerLoopsWithLeftRightAndItsPaginationFollows()
        {
            ComponentEntry.Initialize();
            ButtonBanner banner = new ButtonBanner("P_ButtonBanner_01") { UnitSizeWidth = 100, UnitSizeHeight = 40 };
            for (int i = 0; i < 3; i++)
            {
                banner.AddItem(new Slide());
            }
            // The pagination element is taken before layout and checked after each settled key.
            Pagination pagination = (Pagination)banner.GetElement("Pagination");
            banner.UpdateLayout();
            Shown(banner, null);
            try
            {
                // Three slides give three steps. Two Rights reach step 2, a third wraps to 0, and
                // Left wraps back to 2, with focus kept on the banner.
                Assert.Equal(3, pagination.TotalStep);
                PressAndSettle("Right");
                PressAndSettle("Right");
                Assert.Equal(2, pagination.CurrentStep);
                PressAndSettle("Right");
                Assert.Equal(0, pagination.CurrentStep);
                PressAndSettle("Left");
                Assert.Equal(2, pagination.CurrentStep);
                Assert.Same(banner, FocusManager.Instance.GetCurrentFocusView());
            }
            finally
            {
                Close(banner);
            }
        }

        // The app's side of a gallery banner: it fills each slot the banner lays out.
        private class Gallery : BannerBridge
        {
            /// <summary>
            /// Each slot is named after its index; the other callbacks do nothing.
            /// </summary>
            public override void BindBannerItem(int index, BannerItem bannerItem) => bannerItem.Name = "Slot" + index;
            public override void UnbindBannerItem(int index, BannerItem bannerItem) { }
            public override void FocusGainedBannerItem(int index, BannerItem bannerItem) { }
            public override void FocusLostBannerItem(int index, BannerItem bannerItem) { }
            /// <summary>
            /// Four items, at indexes 0 to 3.
            /// </summary>
            public override int GetItemCount() => 4;
        }

        [Fact]
        public void GalleryBannerMovesWithLeftRightAndReturnReportsTheFocusedItem()
        {
            ComponentEntry.Initialize();
            GalleryBanner banner = new GalleryBanner(new Gallery(), "P_GalleryBanner_01") { UnitSizeWidth = 100, UnitSizeHeight = 40 };
            var pressed = new List<int>();
            banner.ItemPressedEvent += (s, index) => pressed.Add(index);
            banner.UpdateLayout();
            Shown(banner, null);
            try
            {
                // Two Rights reach index 2, and Left returns to 1. Return then reports index 1
                // once through ItemPressedEvent.
                PressAndSettle("Right");
                PressAndSettle("Right");
                Assert.Equal(2u, banner.FocusedItemIndex);
                PressAndSettle("Left");
                Press("Return");
                Assert.Equal(new[] { 1 }, pressed);
            }
            finally
            {
                Close(banner);
            }
        }

        [Fact]
        public void VerticalScrollViewScrollsTheFocusedChildIntoView()
        {
            ComponentEntry.Initialize();
            ScrollView scrollView = new ScrollView("Vertical") { UnitSizeWidth = 50, UnitSizeHeight = 100 };
            // A vertical flex column as wide as the scroll view and as tall as its rows. Eight
            // rows of 30 units make 240, far over the 100-unit view.
            Layout content = new Layout(LayoutTypes.FlexV);
            content.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            content.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            var rows = new List<Component>();
            for (int i = 0; i < 8; i++)
            {
                rows.Add(new Component() { Name = "Row" + i, Focusable = true, UnitSizeWidth = 50, UnitSizeHeight = 30 });
                content.Add(rows[i]);
            }
            scrollView.Add(content);
            scrollView.UpdateLayout();
            Shown(scrollView, rows[0]);
            // Adds up PositionY along the parent chain until it reaches scrollView. The result is
            // a view's top relative to the scroll view, including the content's offset after
            // scrolling.
            float TopInView(View view)
            {
                float y = 0;
                for (; view != null && view != scrollView; view = view.GetParent() as View)
                {
                    y += view.PositionY;
                }
                return y;
            }
            try
            {
                // 600 ms of frames after each Down let the focus move and the scroll finish before
                // the next key.
                for (int i = 0; i < 4; i++)
                {
                    Press("Down");
                    Frames(600);
                }
                Assert.Same(rows[4], FocusManager.Instance.GetCurrentFocusView());
                float top = TopInView(rows[4]);
                // Row 4 starts 120 units down the content, below the 100-unit view. After
                // scrolling, its top must lie between 0 and the view height minus its own height,
                // and the content must have moved up.
                Assert.InRange(top, 0, scrollView.SizeHeight - rows[4].SizeHeight);
                Assert.True(content.PositionY < 0);

                for (int i = 0; i < 4; i++)
                {
                    Press("Up");
                    Frames(600);
                }
                Assert.Same(rows[0], FocusManager.Instance.GetCurrentFocusView());
                // Back at row 0, the content must return to offset 0.
                Assert.Equal(0, content.PositionY);
            }
            finally
            {
                Close(scrollView);
            }
        }

        [Fact]
        public void HeaderShowsItsTextsAndIconAndSpansItsBackgroundsOverTheUIArea()
        {
            ComponentEntry.Initialize();
            Header header = new Header("C_Header_02") { UnitSizeWidth = 120, Text = "Settings", SubText = "Picture", MainIcon = "icon.png" };
            var function = new Component() { UnitSizeWidth = 10, UnitSizeHeight = 9 };
            // The function area content is a list of components, and each must be parented to
            // FunctionArea.
            header.FunctionAreaContent = new List<ComponentBase> { function };
            Window.Instance.Add(header);
            try
            {
                header.UpdateLayout();
                Assert.Equal("Settings", ((TextBox)header.GetElement("MainText")).Text);
                Assert.Equal("Picture", ((TextBox)header.GetElement("SubText")).Text);
                Assert.True(header.GetElement("MainIcon").Visibility);
                Assert.Same(header.FunctionArea, function.GetParent());
                // By default, both header backgrounds span the UI area width from PolicyManager,
                // not the header's own 120 units.
                Assert.Equal(PolicyManager.Instance.UIAreaUnitSize.Width, ((Component)header.GetElement("MainHeaderBg")).UnitSizeWidth);
                Assert.Equal(PolicyManager.Instance.UIAreaUnitSize.Width, ((Component)header.GetElement("SubHeaderBg")).UnitSizeWidth);

                // An empty icon string must hide the icon. With ExpandBgWidthToUIArea off, the
                // main background shrinks to the header's 120 units.
                header.MainIcon = "";
                header.ExpandBgWidthToUIArea = false;
                header.UpdateLayout();
                Assert.False(header.GetElement("MainIcon").Visibility);
                Assert.Equal(120, ((Component)header.GetElement("MainHeaderBg")).UnitSizeWidth);
            }
            finally
            {
                header.Unparent();
                header.Dispose();
            }
        }

        [Fact]
        public void AButtonBannerWithMoreItemsThanItsViewsHostsEachItemOnceAfterAMove()
        {
            ComponentEntry.Initialize();
            ButtonBanner banner = new ButtonBanner("P_ButtonBanner_01") { UnitSizeWidth = 100, UnitSizeHeight = 40 };
            var slides = new List<Slide>();
            // The banner gets 22 slides. After one move, the test expects exactly 20 of them
            // attached to a parent, with the rest detached.
            for (int i = 0; i < 22; i++)
            {
                slides.Add(new Slide());
                banner.AddItem(slides[i]);
            }
            banner.UpdateLayout();
            Shown(banner, null);
            try
            {
                PressAndSettle("Right");
                Assert.Equal(20, slides.Count(s => s.GetParent() != null));
            }
            finally
            {
                Close(banner);
            }
        }
    }
}
