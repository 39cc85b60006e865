/*
 * Keeps the ordered list of items attached to a ScrollableBase and moves them between that owner
 * and a Recycler. Adding an item either unscraps it or adds its view to the owner, dispatches
 * attach and hooks focus, key, execute and long-press events. Removal unhooks those events and
 * dispatches detach or destroy. A table keyed by view ID, filled only for view-or-folder items,
 * lets the event handlers and FindContainingItem map a view back to its item. ScrapViews moves
 * every child to the recycler's scrap list, and one of the scrap methods later empties that list.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.FLUX.Component
{
    internal class ChildHelper
    {
        /// <summary>
        /// Receives the added views and every dispatch call; it is set to null by Destroy, so no
        /// method may run after that.
        /// </summary>
        private ScrollableBase scrollableBase;
        /// <summary>
        /// Holds attached and unscrapped items in the order given by AddView; scrapped items are
        /// not in it.
        /// </summary>
        private List<ScrollableItem> childList = new List<ScrollableItem>();
        /// <summary>
        /// Only view-or-folder items get an entry, and an entry exists exactly while that item's
        /// event handlers are subscribed.
        /// </summary>
        private Dictionary<uint, ScrollableItem> itemViewTable = new Dictionary<uint, ScrollableItem>();

        public ChildHelper(ScrollableBase owner)
        {
            scrollableBase = owner;
        }

        /// <summary>
        /// Treats every child as destroyed, not detached, and leaves the recycler alone.
        /// </summary>
        public void Clear()
        {
            foreach (ScrollableItem item in childList)
            {
                RemoveEventHandlers(item);
                scrollableBase.DispatchChildDestroyed(item);
            }
            childList.Clear();
        }

        public void Destroy()
        {
            // Clear must run before the fields are nulled because it reads all three.
            Clear();
            childList = null;
            itemViewTable = null;
            scrollableBase = null;
        }

        public void ScrapViews(Recycler recycler)
        {
            // Clearing first makes the scrap list hold exactly the current children. Handlers stay
            // subscribed and views stay in the owner, so a later AddView only has to unscrap them.
            recycler.Clear();

            foreach (ScrollableItem item in childList)
            {
                recycler.ScrapView(item);
            }
            childList.Clear();
        }

        internal void RemoveAndRecycleScraps(Recycler recycler, bool forceRecycle = false)
        {
            // The count is read once, so the loop covers the scraps present at entry.
            var count = recycler.GetScrapCount();
            FluxLogger.InfoP("%d1 items will put into recycler pool.", count);
            for (int i = 0; i < count; ++i)
            {
                ScrollableItem item = recycler.GetScrapViewAt(i);
                // After ScrapViews the item is no longer in childList, so Remove returns false,
                // but the unhooking and the detach dispatch still happen.
                RemoveView(item);
                recycler.RecycleView(item, forceRecycle);
            }
            // Emptying the scrap list afterwards keeps these items from being processed a second
            // time.
            recycler.Clear();
        }

        /// <summary>
        /// Like RemoveAndRecycleScraps, but each scrap is dispatched as destroyed and is not given
        /// back to the recycler.
        /// </summary>
        internal void RemoveAndDestroyScraps(Recycler recycler)
        {
            FluxLogger.InfoP("%d1 items will destroy.", recycler.GetScrapCount());
            for (int i = 0, count = recycler.GetScrapCount(); i < count; ++i)
            {
                ScrollableItem item = recycler.GetScrapViewAt(i);
                RemoveAndDestroyView(item);
            }
            recycler.Clear();
        }

        public void AddView(ScrollableItem item, int index)
        {
            if (item == null || item.ItemView == null)
            {
                FluxLogger.FatalP("Try to add null item");
                return;
            }
            // A scrapped item is still in the owner with its handlers hooked, so adding it again
            // would duplicate the view and its subscriptions.
            if (item.IsScrap())
            {
                item.Unscrap();
            }
            else
            {
                scrollableBase.Add(item.ItemView);
                scrollableBase.DispatchChildAttached(item);
                AddEventHandlers(item);
            }
            // An index of -1 appends; with three children it becomes 3. Any other index outside
            // 0..Count makes List.Insert throw.
            if (index == -1)
            {
                index = childList.Count;
            }
            childList.Insert(index, item);
        }

        /// <summary>
        /// Destroy is dispatched even when the item is not in childList. The return value only
        /// tells whether it was removed from the list.
        /// </summary>
        public bool RemoveAndDestroyView(ScrollableItem item)
        {
            if (item == null)
            {
                FluxLogger.FatalP("Try to destroy null item");
                return false;
            }
            RemoveEventHandlers(item);
            scrollableBase.DispatchChildDestroyed(item);
            return childList.Remove(item);
        }

        /// <summary>
        /// Same steps as RemoveAndDestroyView, but the owner is told the item was detached.
        /// </summary>
        public bool RemoveView(ScrollableItem item)
        {
            if (item == null)
            {
                FluxLogger.FatalP("Try to remove null item");
                return false;
            }
            RemoveEventHandlers(item);
            scrollableBase.DispatchChildDetached(item);
            return childList.Remove(item);
        }

        /// <summary>
        /// Recycling is forced for every child; a null recycler leaves the list and handlers
        /// untouched.
        /// </summary>
        internal void RemoveAndRecycleItems(Recycler recycler)
        {
            if (recycler == null)
            {
                return;
            }
            foreach (ScrollableItem item in childList)
            {
                RemoveEventHandlers(item);
                scrollableBase.DispatchChildDetached(item);
                recycler.RecycleView(item, true);
            }
            childList.Clear();
        }

        public int GetChildCount()
        {
            return childList.Count;
        }

        public ScrollableItem GetChildAt(int index)
        {
            // Both -1 and Count give null rather than an exception.
            if (index < 0 || index >= childList.Count)
            {
                return null;
            }
            return childList[index];
        }

        /// <summary>
        /// Walks up the parents until the next parent is the owner and returns that direct child of
        /// the owner. For text in a tile in the owner, the first step gives child text and parent
        /// tile, the second gives child tile and parent owner, so the tile is returned. A chain
        /// that never reaches the owner gives null.
        /// </summary>
        public Component FindContainingItemView(Component view)
        {
            if (view == null)
            {
                return null;
            }

            FluxView child = view;
            FluxView parent = child.GetParent() as FluxView;

            while (parent != null && parent != scrollableBase)
            {
                child = parent;
                parent = child.GetParent() as FluxView;
            }

            return (parent == scrollableBase ? child as Component : null);
        }

        /// <summary>
        /// Returns null when no direct child of the owner contains the view, or when that child has
        /// no table entry, such as an item that is not a view or folder.
        /// </summary>
        public ScrollableItem FindContainingItem(Component view)
        {
            var itemView = FindContainingItemView(view);
            ScrollableItem item;
            if (itemView != null && itemViewTable.TryGetValue(itemView.ID, out item))
            {
                return item;
            }
            return null;
        }

        /// <summary>
        /// Scans every child in order. A match marked PendingRemove is logged and skipped, and the
        /// search goes on to later children; no usable match logs an error and returns null.
        /// </summary>
        internal ScrollableItem GetItem(int groupIndex, int itemIndex, ScrollableItem.Type itemType)
        {
            int childCount = GetChildCount();
            for (int childIndex = 0; childIndex < childCount; childIndex++)
            {
                ScrollableItem tmpItem = GetChildAt(childIndex);
                if (tmpItem != null)
                {
                    if ((tmpItem.GroupIndex == groupIndex) && (tmpItem.ItemIndex == itemIndex) && (tmpItem.ItemType == itemType))
                    {
                        if (tmpItem.PendingRemove)
                        {
                            FluxLogger.InfoP("tem groupIndex:%d1, itemIndex:%d2 itemType: %s1 is PendingRemove. childIndex :%d3 childCount: %d4", groupIndex, itemIndex, childIndex, childCount, 9999999L, FluxLogger.EnumToString(itemType));
                        }
                        else
                        {
                            return tmpItem;
                        }
                    }
                }
            }

            FluxLogger.ErrorP("Failed!! Item groupIndex:%d1, itemIndex:%d2 itemType: %s1 doesn't loaded !!! childCount: %d3", groupIndex, itemIndex, childCount, 9999999L, 9999999L, FluxLogger.EnumToString(itemType));
            return null;
        }

        private void AddEventHandlers(ScrollableItem item)
        {
            if (item == null || item.ItemView == null)
            {
                return;
            }

            if (item.IsViewOrFolder)
            {
                try
                {
                    // Dictionary.Add throws on a duplicate ID. Returning from the catch skips the
                    // subscriptions, so one view is never hooked twice.
                    itemViewTable.Add(item.ItemView.ID, item);
                }
                catch (Exception e)
                {
                    FluxLogger.ErrorP("%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Message);
                    return;
                }
                item.ItemView.FocusLost += new EventHandler(OnTileFocusLost);
                item.ItemView.FocusGained += new EventHandler(OnTileFocusGained);
                item.ItemView.KeyEvent += new EventHandlerWithReturnType<object, View.KeyEventArgs, bool>(OnTileKeyEvent);
                item.ItemView.Execute += new EventHandler<Component.ExecuteEventArgs>(OnTileExecute);
                item.ItemView.LongPressExecute += new EventHandler<Component.LongPressExecuteEventArgs>(OnTileLongPressExecute);
            }
            return;
        }

        private void RemoveEventHandlers(ScrollableItem item)
        {
            if (item == null || item.ItemView == null)
            {
                return;
            }
            if (item.IsViewOrFolder)
            {
                // Unsubscribes only when an entry was removed, mirroring AddEventHandlers. New
                // delegate instances still unsubscribe because delegates compare equal by target
                // and method.
                if (itemViewTable.Remove(item.ItemView.ID) == true)
                {
                    item.ItemView.FocusLost -= new EventHandler(OnTileFocusLost);
                    item.ItemView.FocusGained -= new EventHandler(OnTileFocusGained);
                    item.ItemView.KeyEvent -= new EventHandlerWithReturnType<object, View.KeyEventArgs, bool>(OnTileKeyEvent);
                    item.ItemView.Execute -= new EventHandler<Component.ExecuteEventArgs>(OnTileExecute);
                    item.ItemView.LongPressExecute -= new EventHandler<Component.LongPressExecuteEventArgs>(OnTileLongPressExecute);
                }
            }
            return;
        }

        /// <summary>
        /// Senders with no table entry are ignored, as in every tile handler below.
        /// </summary>
        private void OnTileFocusLost(object sender, EventArgs e)
        {
            var child = sender as Component;
            if (child != null)
            {
                ScrollableItem item;
                if (itemViewTable.TryGetValue(child.ID, out item))
                {
                    scrollableBase.OnChildFocusLost(item);
                }
            }
        }

        private void OnTileFocusGained(object sender, EventArgs e)
        {
            var child = sender as Component;
            if (child != null)
            {
                ScrollableItem item;
                if (itemViewTable.TryGetValue(child.ID, out item))
                {
                    scrollableBase.OnChildFocusGained(item);
                }
            }
        }

        private bool OnTileKeyEvent(object sender, View.KeyEventArgs e)
        {
            // Only a key-down of Return counts as a click; the select sound plays even if the
            // sender has no table entry.
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "Return")
                {
                    AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
                    var child = sender as Component;
                    if (child != null)
                    {
                        ScrollableItem item;
                        if (itemViewTable.TryGetValue(child.ID, out item))
                        {
                            scrollableBase.DispatchItemClicked("Click", item);
                        }
                    }
                }
            }
            // Returning false leaves the key event unconsumed, so other handlers still receive it.
            return false;
        }

        /// <summary>
        /// Plays the select sound and reports the item to the owner with the "Execute" label.
        /// </summary>
        private void OnTileExecute(object sender, Component.ExecuteEventArgs e)
        {
            AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
            var child = sender as Component;
            if (child != null)
            {
                ScrollableItem item;
                if (itemViewTable.TryGetValue(child.ID, out item))
                {
                    scrollableBase.DispatchItemClicked("Execute", item);
                }
            }
        }

        /// <summary>
        /// Unlike the other click paths, a long press plays no sound.
        /// </summary>
        private void OnTileLongPressExecute(object sender, Component.LongPressExecuteEventArgs e)
        {
            var child = sender as Component;
            if (child != null)
            {
                ScrollableItem item;
                if (itemViewTable.TryGetValue(child.ID, out item))
                {
                    scrollableBase.DispatchItemClicked("LongPressExecute", item);
                }
            }
        }

    }
}
