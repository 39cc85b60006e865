/*
 * Checks BindableBridge, which turns an ItemsSource into group and item counts and raises
 * ItemEvent when the data changes. A source whose elements are collections is read as groups, and
 * any other list is read as one group. Item views come from ItemTemplate through OnCreateItemView
 * and get their data through OnBindItemView by group and item index. Edits inside a current group
 * become Insert events, while changes to the group list itself, or a new source, become Reset.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX.Component;
using Xunit;

namespace Tests.P102
{
    public class BridgeTests
    {
        [Fact]
        public void ABridgeOverGroupedItemsMakesBindsAndReportsTheirChanges()
        {
            var news = new ObservableCollection<string> { "a", "b" };
            var sports = new ObservableCollection<string> { "c" };
            var bridge = new BindableBridge
            {
                ItemTemplate = new DataTemplate(typeof(Component)),
                ItemsSource = new ObservableCollection<ObservableCollection<string>> { news, sports },
            };
            var events = new List<Bridge.ItemEventArgs>();
            bridge.ItemEvent += (s, e) => events.Add(e);

            Assert.Equal(2, bridge.GetGroupCount());
            // Group 1 is sports, with one item. The total of 3 is 2 + 1 across both groups.
            Assert.Equal(1, bridge.GetItemCount(1));
            Assert.Equal(3, bridge.GetTotalCount());

            Component view = bridge.OnCreateItemView(null);
            bridge.OnBindItemView(view, 1, 0);
            Assert.Equal("c", view.BindingContext);
            Assert.True(view.IsBinded);
            // Item 5 is past the end of group 1. Binding it is expected to leave the earlier
            // context "c" in place rather than throw.
            bridge.OnBindItemView(view, 1, 5);
            Assert.Equal("c", view.BindingContext);

            sports.Add("d");
            Assert.Equal(Bridge.ItemEventTypes.Insert, events[0].EventType);
            // The insert reports group 1, index 1 and count 1, followed by 0: "d" lands at index 1
            // of sports.
            Assert.Equal(new[] { 1, 1, 1, 0 }, events[0].param);
        }

        [Fact]
        public void MovedAndReplacedGroupsResetTheListAndOnlyTheCurrentGroupsReportEdits()
        {
            var news = new ObservableCollection<string> { "a" };
            var sports = new ObservableCollection<string> { "b" };
            var groups = new ObservableCollection<ObservableCollection<string>> { news, sports };
            var bridge = new BindableBridge { ItemTemplate = new DataTemplate(typeof(Component)), ItemsSource = groups };
            var events = new List<Bridge.ItemEventArgs>();
            bridge.ItemEvent += (s, e) => events.Add(e);

            // After Move, the list is [sports, news], and the assignment then replaces sports with
            // movies. Both steps raise Reset. Adding to movies raises Insert in group 0, and
            // sports, no longer in the list, raises nothing.
            groups.Move(0, 1);
            var movies = new ObservableCollection<string> { "c" };
            groups[0] = movies;
            movies.Add("d");
            sports.Add("x");

            Assert.Equal(new[] { Bridge.ItemEventTypes.Reset, Bridge.ItemEventTypes.Reset, Bridge.ItemEventTypes.Insert }, events.ConvertAll(e => e.EventType));
            Assert.Equal(0, events[2].param[0]);
        }

        [Fact]
        public void AFlatSourceIsOneGroupAndANewSourceResetsTheList()
        {
            var bridge = new BindableBridge();
            var events = new List<Bridge.ItemEventArgs>();
            bridge.ItemEvent += (s, e) => events.Add(e);
            // With no ItemsSource, the bridge reports no groups.
            Assert.Equal(0, bridge.GetGroupCount());

            bridge.ItemsSource = new List<int> { 1, 2, 3 };

            Assert.Equal(1, bridge.GetGroupCount());
            Assert.Equal(3, bridge.GetItemCount(0));
            // Index 1 is past the only group, and the bridge returns 0 there.
            Assert.Equal(0, bridge.GetItemCount(1));
            Assert.Equal(Bridge.ItemEventTypes.Reset, Assert.Single(events).EventType);
        }

        [Fact]
        public void ItemsAppendedToTheDataAreReportedAsInsertedAtTheGroupsOldEnd()
        {
            var items = new List<string> { "a", "b", "c" };
            var bridge = new BindableBridge { ItemsSource = items };
            var events = new List<Bridge.ItemEventArgs>();
            bridge.ItemEvent += (s, e) => events.Add(e);

            // A plain List raises no change events, so the caller reports the append with
            // NotifyDataAdded(0, 2). The insert is placed at 3, the old end of group 0, with count
            // 2.
            items.AddRange(new[] { "d", "e" });
            bridge.NotifyDataAdded(0, 2);

            Assert.Equal(new[] { 0, 3, 2, 0 }, Assert.Single(events).param);
        }
    }
}
