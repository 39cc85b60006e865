/*
 * Reports which tiles of one or two horizontal lists appear or disappear as they scroll, gain or
 * lose focus, or change data. Every trigger only arms a 300 ms one-shot timer, so a burst of
 * triggers collapses into one check. Each check rebuilds the visible tile set from the first to
 * the last visible item of each list and compares it with the previous set. Tiles that are new
 * fire ItemVisibilityChanged with true, and tiles that are gone fire it with false. While
 * listVisible is false the rebuilt set is empty, so hiding reports every previously visible tile
 * as gone.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// The lists passed in stay subscribed until Dispose, which must run to release the handlers
    /// this object adds to them.
    /// </summary>
    public class FluxListVisibilityTracker : global::System.IDisposable
    {
        private readonly Timer updateTimer;
        private readonly ListH list1;
        private readonly ListH list2;
        public event Action<Tile,int, int, bool> ItemVisibilityChanged;
        /// <summary>
        /// Starts false, so no tile is reported visible until SetListVisibility or
        /// SetListVisibilityWithoutTimer turns it on.
        /// </summary>
        private bool listVisible;
        public class EntirelyVisibleTiles
        {
            public Tile VisibleTiles { get; set; } = null;
            public int Groupindex { get; set; } = -1;
            public int Itemindex { get; set; } = -1;
        }

        /// <summary>
        /// Replaced, not edited, by each check; the previous instance is cleared once the diff
        /// finishes.
        /// </summary>
        private List<EntirelyVisibleTiles> visibleTiles = new List<EntirelyVisibleTiles>();
        /// <summary>
        /// Guards every use of list2, so a tracker built with one list never touches the null
        /// field.
        /// </summary>
        private bool existList2 = false;
        public FluxListVisibilityTracker(ListH list1, ListH list2 = null)
        {
            this.list1 = list1;
            if (list2 != null)
            {
                this.list2 = list2;
                existList2 = true;
            }

            list1.FocusGained += OnList1FocusChanged;
            list1.FocusLost += OnList1FocusChanged;
            list1.ListEvent += OnList1Event;

            if (existList2)
            {
                list2.FocusGained += OnList2FocusChanged;
                list2.FocusLost += OnList2FocusChanged;
                list2.ListEvent += OnList2Event;
            }

            // 300 ms is the delay between the first trigger and the check, not a repeating period,
            // because the tick handler ends the timer.
            updateTimer = new Timer(300);
            updateTimer.Tick += UpdateTimerOnTick;
        }

        public void Dispose()
        {
            // Stopping before removing the handler means no tick can run a check against lists
            // that are being unsubscribed.
            updateTimer.Stop();
            updateTimer.Tick -= UpdateTimerOnTick;
            updateTimer.Dispose();
            visibleTiles.Clear();
            list1.FocusGained -= OnList1FocusChanged;
            list1.FocusLost -= OnList1FocusChanged;
            list1.ListEvent -= OnList1Event;

            if (existList2)
            {
                list2.FocusGained -= OnList2FocusChanged;
                list2.FocusLost -= OnList2FocusChanged;
                list2.ListEvent -= OnList2Event;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy; after the next check this instance is emptied and a
        /// new one takes its place.
        /// </summary>
        public List<EntirelyVisibleTiles> GetVisibleTiles()
        {
            return visibleTiles;
        }

        public void NotifyDataChanged()
        {
            CheckVisibilityChangeDelayed();
        }

        /// <summary>
        /// Returning false ends the timer after this tick, so CheckVisibilityChangeDelayed can
        /// start it again for the next batch of triggers.
        /// </summary>
        private bool UpdateTimerOnTick(object source, Timer.TickEventArgs tickEventArgs)
        {
            CheckVisibilityChange();
            return false;
        }

        private void OnList1Event(object sender, ListBase.ListEventArgs listEventArgs)
        {
            // Only visibility events lead to a check; other list events are ignored here.
            switch (listEventArgs.EventType)
            {
                case ListBase.ListEventType.VisibilityChanged:
                case ListBase.ListEventType.MasterVisibilityChanged:
                {
                    CheckVisibilityChangeDelayed();
                }
                    break;
            }
        }

        private void OnList1FocusChanged(object sender, EventArgs eventArgs)
        {
            CheckVisibilityChangeDelayed();
        }

        private void OnList2Event(object sender, ListBase.ListEventArgs listEventArgs)
        {
            switch (listEventArgs.EventType)
            {
                case ListBase.ListEventType.VisibilityChanged:
                case ListBase.ListEventType.MasterVisibilityChanged:
                {
                    CheckVisibilityChangeDelayed();
                }
                    break;
            }
        }

        private void OnList2FocusChanged(object sender, EventArgs eventArgs)
        {
            CheckVisibilityChangeDelayed();
        }

        /// <summary>
        /// A check is scheduled only when the flag actually flips, so repeated calls with the same
        /// value do nothing.
        /// </summary>
        public void SetListVisibility(bool newVisible)
        {
            bool oldVisible = listVisible;
            listVisible = newVisible;
            if (oldVisible != newVisible)
            {
                CheckVisibilityChangeDelayed();
            }
        }
        
        /// <summary>
        /// Drops any pending delayed check and runs one at once, so the events for the flip have
        /// fired before this method returns.
        /// </summary>
        public void SetListVisibilityWithoutTimer(bool newVisible)
        {
            bool oldVisible = listVisible;
            listVisible = newVisible;
            if (oldVisible != newVisible)
            {
                if (updateTimer.IsRunning())
                {
                    updateTimer.Stop();
                }
                CheckVisibilityChange();
            }
        }

        private void CheckVisibilityChangeDelayed()
        {
            // A running timer is left alone rather than restarted: triggers at 0, 100 and 250 ms
            // all end in one check at 300 ms after the first.
            if (!updateTimer.IsRunning())
            {
                updateTimer.Start();
            }
        }

        private void CheckVisibilityChange()
        {
            // Keeps the old list so that visibleTiles can point to the rebuilt one while the two
            // are compared.
            List<EntirelyVisibleTiles> oldTiles = visibleTiles;
            using (new CheckTime("CheckVisibilityChange " + list1.Name + ", " + list2?.Name))
            {
                visibleTiles = listVisible ? GetGenerateVisibleTiles() : new List<EntirelyVisibleTiles>();
            }

            // Entered tiles fire first, then left ones. Matching is by Tile with ==, so a tile
            // whose group or item index changed but is still shown fires nothing. Example: old {A,
            // B}, new {B, C} gives C true, then A false, and B no event.
            bool find = false;
            foreach (EntirelyVisibleTiles newTile in visibleTiles)
            {
                find = false;
                foreach (EntirelyVisibleTiles oldTile in oldTiles)
                {                  
                    if (newTile.VisibleTiles == oldTile.VisibleTiles)
                    {
                        find = true;
                        break;
                    }
                }
                if (!find)
                {
                    ItemVisibilityChanged?.Invoke(newTile.VisibleTiles, newTile.Groupindex, newTile.Itemindex, true);
                }
            }

            foreach (EntirelyVisibleTiles oldTile in oldTiles)
            {
                find = false;
                foreach (EntirelyVisibleTiles newTile in visibleTiles)
                {
                    if (newTile.VisibleTiles == oldTile.VisibleTiles)
                    {
                        find = true;
                        break;
                    }
                }
                if (!find)
                {
                    ItemVisibilityChanged?.Invoke(oldTile.VisibleTiles, oldTile.Groupindex, oldTile.Itemindex, false);
                }
            }
            // The old list is emptied, so a list a caller got earlier from GetVisibleTiles ends up
            // empty.
            oldTiles.Clear();
        }

        private void AddTiles(List<EntirelyVisibleTiles>  visibleList, ListH list, int groupIndex, int itemIndex)
        {
            // A null result anywhere in this chain (no bridge of that type, no item, not a
            // TileViewModel) adds nothing for this position.
            var vm = (list.GetBridge() as FluxTileViewBridge)?.GetDataItem(groupIndex, itemIndex) as TileViewModel;

            List<Tile> tiles = null;
            if (vm != null)
            {
                tiles = vm.GetTiles();
            }

            if (tiles != null)
            {
                // One item can hold several tiles; each gets its own entry with the same group and
                // item indices.
                foreach (var tile in tiles)
                {
                    var visibleTile = new EntirelyVisibleTiles
                    {
                        VisibleTiles = tile, Groupindex = groupIndex, Itemindex = itemIndex
                    };
                    visibleList.Add(visibleTile);
                }
            }
        }

        private void GenerateVisibleTileList(List<EntirelyVisibleTiles> visibleList, ListH list)
        {
            var bridge = list.GetBridge() as FluxTileViewBridge;
            if (bridge == null)
            {
                return;
            }

            list.GetFirstVisibleItem(out int firstVisibleGroup, out int firstVisibleItemInGroup, out Component _);
            list.GetLastVisibleItem(out int lastVisibleGroup, out int lastVisibleItemInGroup, out Component _);
            
            // Any unknown bound makes this list contribute nothing, so its previously visible
            // tiles are reported as gone in the diff.
            if (firstVisibleGroup == -1 || firstVisibleItemInGroup == -1 || lastVisibleGroup == -1 || lastVisibleItemInGroup == -1)
            {
                FSLogger.Error($"fG:{firstVisibleGroup},fI:{firstVisibleItemInGroup},lG:{lastVisibleGroup},lI:{lastVisibleItemInGroup}");
                return;
            }

            // Only the first and last visible groups are cut at their visible bounds; groups in
            // between are taken whole. Example: first (1,3), last (2,1), group 1 with 5 items
            // gives group 1 items 3 to 4 and group 2 items 0 to 1.
            for (int gi = firstVisibleGroup; gi <= lastVisibleGroup; gi++)
            {
                int visibleStart = gi == firstVisibleGroup ? firstVisibleItemInGroup : 0;
                int visibleEnd =
                    gi == lastVisibleGroup ? lastVisibleItemInGroup : bridge.GetItemCount(gi) - 1;

                for (int ii = visibleStart; ii <= visibleEnd; ii++)
                {
                    AddTiles(visibleList, list, gi, ii);
                }
            }
        }

        /// <summary>
        /// list1 entries come before list2 entries; this order decides the order in which entered
        /// events fire.
        /// </summary>
        private List<EntirelyVisibleTiles> GetGenerateVisibleTiles()
        {
            List<EntirelyVisibleTiles> visibleList = new List<EntirelyVisibleTiles>();
            GenerateVisibleTileList(visibleList, list1);
            
            if (existList2)
            {
                GenerateVisibleTileList(visibleList, list2);
            }
            return visibleList;
        }
    }
}
