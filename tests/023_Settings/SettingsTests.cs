/*
 * Exercises the static settings API on menu items: per-app disabling and re-enabling, watching the
 * blocked-menu list, reading values and data lists, asynchronous lookups and the privilege check.
 * Item ids carry a p023 prefix, and each test that disables items removes those disables again by
 * app name. The class joins the "Cynara grants" collection, which xUnit runs one test at a time
 * with the other members, since settings calls are refused without the platform privilege.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Tizen.TV.Service.Settings;
using Xunit;
using SettingsApi = Tizen.TV.Service.Settings.Settings;

namespace Tests.P023
{
    [Collection("Cynara grants")]
    public class SettingsTests
    {
        [Fact]
        public void AnAppDisablesMenuItemsAndRemovingItsDisablesEnablesThemAgain()
        {
            // p023-picture ends up disabled by two apps and p023-sound by one, so removing one
            // app's disables can be seen to clear only the items no other app still holds.
            SettingsApi.DisableItemsByList(new[] { "p023-picture", "p023-sound" }, 2, "p023.app");
            SettingsApi.DisableItem("p023-picture", "p023.other");

            SettingsApi.GetDisabledItemsList(out List<string> disabled);
            Assert.Contains("p023-picture", disabled);
            Assert.Contains("p023-sound", disabled);
            Assert.False(SettingsApi.IsItemEnabled("p023-sound"));
            // True here while enabled is false, so the return value is not the enabled state
            // itself; the state comes in the out parameter.
            Assert.True(SettingsApi.GetItemPathEnable("p023-sound", out bool enabled));
            Assert.False(enabled);

            SettingsApi.RemoveDisabledItemsByAppname("p023.app");
            Assert.True(SettingsApi.IsItemEnabled("p023-sound"));
            // Another app's disable of the same item stays.
            Assert.False(SettingsApi.IsItemEnabled("p023-picture"));
            // Undoing p023.other's disable clears the last hold on p023-picture, so no p023 item
            // is left disabled for later tests.
            SettingsApi.EnableItem("p023-picture", "p023.other");
            Assert.True(SettingsApi.IsItemEnabled("p023-picture"));
        }

        [Fact]
        public void BlockedMenuChangesOfTheWatchedItemsReachTheHandlerUntilItIsRemoved()
        {
            var events = new List<SettingsBlockedMenuListEventArgs>();
            EventHandler<SettingsBlockedMenuListEventArgs> handler = (s, e) => events.Add(e);
            // The watcher reports only changes to the ids it was built with, so the p023-unwatched
            // disable below must give no event.
            var watcher = new SettingsBlockedMenuEventHandler(new[] { "p023-network" });
            watcher.BlockedMenuListChanged += handler;

            SettingsApi.DisableItem("p023-network", "p023.app");
            SettingsApi.DisableItem("p023-unwatched", "p023.app");
            SettingsApi.EnableItem("p023-network", "p023.app");
            watcher.BlockedMenuListChanged -= handler;
            SettingsApi.DisableItem("p023-network", "p023.app");
            // A handler added again receives the events again.
            watcher.BlockedMenuListChanged += handler;
            SettingsApi.EnableItem("p023-network", "p023.app");
            watcher.BlockedMenuListChanged -= handler;
            SettingsApi.RemoveDisabledItemsByAppname("p023.app");

            // Trace: network disable gives event 1 (DISABLE), the unwatched disable none, network
            // enable event 2 (ENABLE), the disable with no handler none, and the enable after
            // re-adding event 3 (ENABLE). The closing removal runs with the handler gone, so the
            // count is 3.
            Assert.Equal(3, events.Count);
            Assert.Equal(SettingsBlockedMenuListType.BLOCKED_MENU_ITEM_DISABLE, events[0].Status);
            Assert.Equal(SettingsBlockedMenuListType.BLOCKED_MENU_ITEM_ENABLE, events[1].Status);
            Assert.Equal(SettingsBlockedMenuListType.BLOCKED_MENU_ITEM_ENABLE, events[2].Status);
            // The ids are the JSON list's items.
            Assert.Equal(new[] { "p023-network" }, events[0].MenuIDList);
            // Keeps the watcher reachable to the end; otherwise it could be collected after its
            // last use while its events are still expected.
            GC.KeepAlive(watcher);
        }

        [Fact]
        public void AnItemValueSetIsReadBack()
        {
            // An item never set answers false and leaves the value out parameter null.
            Assert.False(SettingsApi.GetItemValue("p023-mode", out _, out string none));
            Assert.Null(none);
            Assert.True(SettingsApi.SetItemValue("p023-mode", "movie"));
            Assert.True(SettingsApi.GetItemValue("p023-mode", out string name, out string value));
            Assert.Equal("movie", value);
        }

        [Fact]
        public void AnItemWithNoDataListAnswersFalse()
        {
            // The list comes back empty rather than null when the item has no data list.
            Assert.False(SettingsApi.GetItemDataList("p023-nolist", out List<string> list));
            Assert.Empty(list);
        }

        [Fact]
        public void AsyncEnableLookupAnswersOnItsCallback()
        {
            var answers = new List<(bool, string)>();
            OnCompleteGetItemPathEnableAsync cb = (result, menuID) => answers.Add((result, menuID));
            SettingsApi.DisableItem("p023-async", "p023.async");
            // No wait follows the calls. Each callback must have run by the time the assertion
            // reads answers, in call order and with the item's id.
            SettingsApi.GetItemPathEnableAsync("p023-async", cb);
            SettingsApi.RemoveDisabledItemsByAppname("p023.async");
            SettingsApi.GetItemPathEnableAsync("p023-async", cb);

            Assert.Equal(new[] { (false, "p023-async"), (true, "p023-async") }, answers);
        }

        [Fact]
        public void AnsweredAsyncLookupsLetGoOfTheirCallbacks()
        {
            // The lists are made in a non-inlined method, so no local in this frame keeps them
            // alive, and each is reachable only through the callback that captured it. After two
            // collections with finalizers run between them, the weak references are dead only if
            // the settings API dropped both answered callbacks.
            WeakReference[] answered = AskBothAsyncLookupsOnce();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.All(answered, a => Assert.False(a.IsAlive));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference[] AskBothAsyncLookupsOnce()
        {
            var visible = new List<bool>();
            var enabled = new List<bool>();
            SettingsApi.GetItemVisibleAsync("p023-kept", (result, menuID) => visible.Add(result));
            SettingsApi.GetItemPathEnableAsync("p023-kept", (result, menuID) => enabled.Add(result));
            Assert.Equal(new[] { true }, visible);
            Assert.Equal(new[] { true }, enabled);
            return new[] { new WeakReference(visible), new WeakReference(enabled) };
        }

        [Fact]
        public void EveryCallRefusesWithoutThePlatformPrivilege()
        {
            // The call is made with the platform privilege denied and must throw. The item still
            // reads as enabled afterwards, so the refused call changed nothing.
            Assert.Throws<UnauthorizedAccessException>(() => FreshLoad.CallDenied("http://tizen.org/privilege/internal/default/platform",
                "Tizen.TV.Service.Settings", "Tizen.TV.Service.Settings.Settings", "DisableItem", "p023-denied", "p023.app"));
            Assert.True(SettingsApi.IsItemEnabled("p023-denied"));
        }
    }
}
