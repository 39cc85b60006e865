/*
 * Checks ListOption and ListH against key presses, selection and data changes. Menu builds the
 * list the same way for every test. Keys go through the shared Press helper, and the focused row
 * is read back from the inner ListV element. Tests that set focus clear it in finally, so the next
 * test starts with no focused view.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Xunit;
using static Tests.TestInput;

namespace Tests.P102
{
    [Collection("NUI focus")] // these tests move the one window's focus, so they run one at a time
    public class ListTests
    {
        // A ListOption as the apps build their menus: from its preset, showing at most 3 rows of
        // height 10, one row per text.
        private static ListOption Menu(params string[] texts)
        {
            ComponentEntry.Initialize();
            // Width 60 and rows 10 high. With five texts, two rows lie below the three that
            // MaxWrapItemNum lets show.
            ListOption list = new ListOption("P_ListOption_01") { UnitSizeWidth = 60, ItemHeight = 10, MaxWrapItemNum = 3 };
            var datas = new List<ListOption.ItemData>();
            foreach (string text in texts)
            {
                datas.Add(new ListOption.ItemData() { MainText = text });
            }
            list.AddData(datas);
            // Laying out the list loads the row views that the tests then focus and look up.
            list.UpdateLayout();
            return list;
        }

        private static int FocusedItem(ListOption list)
        {
            ((ListV)list.GetElement("ListV")).GetFocusedItemIndex(out int group, out int item);
            return item;
        }

        [Fact]
        public void AListOptionMovesFocusWithTheKeysAndClicksTheFocusedRowOnReturn()
        {
            ListOption list = Menu("Red", "Green", "Blue");
            var clicks = new List<string>();
            list.ItemClickEvent += (s, e) => clicks.Add(e.Type + " " + e.ItemIndex + " " + ((TextTileSingleLine)e.ItemView).MainText);
            try
            {
                // From row 0, two Downs reach row 2 and an Up returns to row 1. The NUI focus must
                // then be the loaded view of group 0, row 1.
                list.SetFocusTo(0);
                Press("Down");
                Press("Down");
                Assert.Equal(2, FocusedItem(list));
                Press("Up");
                Assert.Equal(1, FocusedItem(list));
                Assert.Same(((ListV)list.GetElement("ListV")).GetLoadedItemView(0, 1), FocusManager.Instance.GetCurrentFocusView());

                // One Return must give exactly one Click event for row 1, carrying that row's
                // text, Green.
                Press("Return");
                Assert.Equal(new[] { "Click 1 Green" }, clicks); // Execute comes from pointer input only
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void FocusScrollsPastTheShownRowsAndStopsAtBothEnds()
        {
            ListOption list = Menu("Red", "Green", "Blue", "Cyan", "Pink");
            ListV listV = (ListV)list.GetElement("ListV");
            try
            {
                list.SetFocusTo(0);
                // Up on the first row keeps focus at 0. Six Downs over five rows stop at index 4,
                // whose view must be loaded and focused even though it starts past the three shown
                // rows.
                Press("Up");
                Assert.Equal(0, FocusedItem(list));
                for (int i = 0; i < 6; i++)
                {
                    Press("Down");
                }
                Assert.Equal(4, FocusedItem(list));
                Assert.Same(listV.GetLoadedItemView(0, 4), FocusManager.Instance.GetCurrentFocusView());
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void SelectingAnotherRowMovesTheCheckMarkAndAnOutOfRangeIndexKeepsIt()
        {
            ListOption list = Menu("Red", "Green", "Blue");
            ListV listV = (ListV)list.GetElement("ListV");
            // Each row's check mark is its ComponentArea element, and the mark is shown through
            // its Visibility.
            View Check(int row) => ((Component)listV.GetLoadedItemView(0, row)).GetElement("ComponentArea");

            list.SelectItemIndex = 0;
            // Selecting row 2 after row 0 must hide row 0's mark and show row 2's.
            list.SelectItemIndex = 2;
            Assert.False(Check(0).Visibility);
            Assert.True(Check(2).Visibility);

            // Index 3 is past the last of three rows, so the mark stays on row 2.
            list.SelectItemIndex = 3;
            Assert.True(Check(2).Visibility);
        }

        [Fact]
        public void RemovingARowAboveTheSelectedOneKeepsThatRowSelected()
        {
            ListOption list = Menu("Red", "Green", "Blue");
            list.SelectItemIndex = 2;
            // Removing row 0 moves Blue from index 2 to 1, and the selection must follow it.
            list.RemoveData(0);
            Assert.Equal(1, list.SelectItemIndex);
        }

        [Fact]
        public void AnAppearDuringTheDisappearFadeLeavesTheListShown()
        {
            ComponentEntry.Initialize();
            ListH list = new ListH { UnitSizeWidth = 60, UnitSizeHeight = 10, ItemTemplate = new Tizen.NUI.Binding.DataTemplate(typeof(Component)), ItemsSource = new List<string> { "a", "b" } };
            list.UpdateLayout();
            // Appear_A starts while Disappear is still running. Opacity read right after must
            // already be 1.
            list.PlayMotion("Disappear");
            list.PlayMotion("Appear_A");
            Assert.Equal(1f, list.Opacity);
        }
    }
}
