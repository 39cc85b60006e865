/*
 * Keeps idle scrollable items grouped by their view type string, so a scrollable container can
 * reuse them instead of building new ones. PutRecycledView resets an item's view to a neutral,
 * hidden, non-interactive state and appends it to the list for its type. GetRecycledView removes
 * the first entry of that type, shows it again and restores the focusability saved when it was
 * put. Clear passes every pooled item to the owner's DispatchChildDestroyed and empties the pool.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    internal class RecycledViewPool
    {
        readonly ScrollableBase owner;
        /// <summary>
        /// Each list works first-in first-out: Put appends to the end and Get takes from index 0.
        /// </summary>
        readonly Dictionary<string, List<ScrollableItem>> recycledViews = new();

        public RecycledViewPool(ScrollableBase scrollableBase)
        {
            owner = scrollableBase;
        }

        public ScrollableItem GetRecycledView(string viewType)
        {
            ScrollableItem item;
            // An unknown type or an empty list gives null, and the caller has to build a new item.
            if (!recycledViews.ContainsKey(viewType) || recycledViews[viewType].Count == 0)
            {
                return null;
            }
            else
            {
                item = recycledViews[viewType][0];
                recycledViews[viewType].RemoveAt(0);
            }

            // The entry is already out of the list, so a null item or one without a view is
            // dropped, not returned to the pool.
            if (item == null)
            {
                return null;
            }

            if (item.ItemView == null)
            {
                return null;
            }

            FluxLogger.InfoP("Get %s1 type recycled view %d1.  owner: %d2", (long)item.ItemView.ID, owner?.ID ?? 0, 9999999L, 9999999L, 9999999L, viewType);
            item.ItemView.Opacity = 1;
            // Put forced the view's Focusable to false after saving the real value in
            // item.Focusable; this brings it back.
            item.ItemView.Focusable = item.Focusable;
            return item;
        }


        public void PutRecycledView(ScrollableItem item)
        {
            if (item == null)
            {
                FluxLogger.WarnP("[Warning] Try to recycle a null item, please check !!!");
                return;
            }

            if (item.ItemView == null)
            {
                FluxLogger.WarnP("[Warning] Try to recycle a item with null view, please check !!!");
                // An item with no view cannot be reused, so it is destroyed instead of pooled.
                item.Destroy();
                return;
            }


            var itemType = item.ItemViewType;
            if (!recycledViews.ContainsKey(itemType))
            {
                recycledViews[itemType] = new List<ScrollableItem>();
            }

            // Must run before Focusable is cleared below, or the original value is lost.
            item.Focusable = item.ItemView.Focusable;
            item.ItemView.Checked = false;
            item.ItemView.Disabled = false;
            item.ItemView.Selected = false;
            item.ItemView.LongPressed = false;
            item.ItemView.StopPlayingMotion();
            item.ItemView.InputEnabler["Touch"] = false;
            item.ItemView.InputEnabler["Tap"] = false;
            item.ItemView.InputEnabler["TouchLongPress"] = false;
            item.ItemView.Opacity = 0;
            item.ItemView.Focusable = false;
            item.ItemView.PivotPoint = PivotPoint.Center;
            item.ItemView.Scale = new Vector3(1, 1, 1);
            item.ItemView.KillFocus();

            item.Padding.Left = item.Padding.Right = item.Padding.Top = item.Padding.Bottom = 0;
            item.CurrentState = StateUtility.Normal;

            // There is no duplicate check, so putting the same item twice stores it twice.
            recycledViews[itemType].Add(item); 
            FluxLogger.InfoP("Put %s1 type recycled view %d1. owner: %d2 PendingRemove:%d3",
                                (long)item.ItemView.ID, owner?.ID ?? 0, Convert.ToInt32(item.PendingRemove), 9999999L, 9999999L, itemType);
        }


        public void Clear()
        {
            foreach (var itemList in recycledViews.Keys)
            {
                // With a null owner, items are dropped without any destroy notice.
                var count = recycledViews[itemList].Count;
                for (var i = 0; i < count; i++)
                {
                    var item = recycledViews[itemList][i];
                    if (item != null)
                    {
                        owner?.DispatchChildDestroyed(item);
                    }
                }

                recycledViews[itemList].Clear();
            }

            recycledViews.Clear();
        }

        internal int GetRecycledViewsCount(string viewType)
        {
            // An unknown type counts as zero.
            if (recycledViews.TryGetValue(viewType, out var items))
            {
                return  items.Count;
            }

            return 0;
        }

    }
}
