/*
 * Keeps pools of reusable item and divider views for the partial LinearView and applies the
 * data-change events its bridge raises. Item views are pooled per view type: AddRecycleView hides
 * a view, telling the bridge before and after, and pushes it onto the list for that type, while
 * GetRecycleView pops the most recently pooled one and shows it. Dividers share a single pool of
 * their own. OnDataChange reads the event's change type and parameter slots and dispatches to add,
 * insert, delete, update, reload and reset routines. Those routines shift item and group
 * rectangles along X, keep the focus and original indices on the same logical item, and then place
 * the loaded views through Load and AdjustElementsPosition. SetViewTypeCount must run before any
 * recycling, because it allocates the per-type lists that the recycle methods index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    public partial class LinearView : Control
    {
        /// <summary>
        /// Builds one empty recycle list per view type and replaces any earlier lists. A count
        /// below 1 is only logged, so the previous count and lists stay as they were. For example,
        /// typeCount 3 gives recycledViews[0], [1] and [2].
        /// </summary>
        private void SetViewTypeCount(int typeCount)
        {
            TNLog.I($"[Name : {Name}] typeCount = {typeCount}");

            if (typeCount < 1)
            {
                TNLog.I($"[Name : {Name}] SetViewTypeCount type count less than 1.");
                return;
            }

            viewTypeCount = typeCount;

            recycledViews = new List<View>[viewTypeCount];
            for (int i = 0; i < viewTypeCount; i++)
            {
                recycledViews[i] = new List<View>();
            }
        }

        /// <summary>
        /// Hides a removed item's view and pools it under the view type the bridge reports for that
        /// group and item position, so the position must still be known to the bridge when this is
        /// called. A type at or above viewTypeCount, a missing bridge or a null view leaves the
        /// view out of the pool.
        /// </summary>
        private void AddRecycleView(int groupIndex, int itemIndex, View view)
        {
            TNLog.I("[Name : " + Name + "] delete item and add it to recycle bin");

            if (itemBridge == null)
            {
                TNLog.E($"[Name : {Name}] itemBridge is null.");
                return;
            }

            int viewType = itemBridge.GetItemType(groupIndex, itemIndex);
            if (viewType >= viewTypeCount)
            {
                TNLog.I($"[Name : {Name}] AddRecycleView viewType larger than viewTypeCount");
                return;
            }

            if (view != null)
            {
                // BeforeHide and AfterHide bracket the Hide call, so the bridge sees the view both
                // still visible and already hidden.
                itemBridge.ItemVisibleChange(groupIndex, itemIndex, view, LinearBridge.ItemVisibleChangeType.BeforeHide);
                view.Hide();
                itemBridge.ItemVisibleChange(groupIndex, itemIndex, view, LinearBridge.ItemVisibleChangeType.AfterHide);
                // Resets scale to unity so a view reused later starts at normal size, whatever
                // scale it had when it was pooled.
                view.Scale = new Vector3(1.0f,1.0f,1.0f);
                recycledViews[viewType].Add(view);
            }
        }

        /// <summary>
        /// Pops a pooled view of the item's type, LIFO, and shows it with BeforeShow and AfterShow
        /// notifications around Show. It returns null when the bridge is missing, the type is out
        /// of range or that type's pool is empty. For example, a pool holding [A, B] returns B and
        /// keeps [A].
        /// </summary>
        private View GetRecycleView(int groupIndex, int itemIndex)
        {
            if (itemBridge == null)
            {
                TNLog.E($"[Name : {Name}] itemBridge is null");
                return null;
            }

            int viewType = itemBridge.GetItemType(groupIndex, itemIndex);
            if (viewType >= viewTypeCount)
            {
                TNLog.I($"[Name : {Name}] AddRecycleView viewType larger than viewTypeCount");
                return null;
            }

            View view = null;
            int count = recycledViews[viewType].Count;
            if (count != 0)
            {
                view = recycledViews[viewType][count - 1];
                recycledViews[viewType].Remove(view);
            }

            if (view != null)
            {
                itemBridge.ItemVisibleChange(groupIndex, itemIndex, view, LinearBridge.ItemVisibleChangeType.BeforeShow);
                view.Show();
                itemBridge.ItemVisibleChange(groupIndex, itemIndex, view, LinearBridge.ItemVisibleChangeType.AfterShow);
            }

            return view;
        }

        /// <summary>
        /// Empties every pool. Each pooled item view goes back to the bridge through
        /// UnloadItemByViewType together with its type index, while pooled dividers are disposed
        /// here directly. Both kinds of list are cleared afterwards, so the bin holds no references
        /// to released views.
        /// </summary>
        private void ClearRecycleBin()
        {
            for (int i = 0; i < viewTypeCount; i++)
            {
                for (int j = 0; j < recycledViews[i].Count; j++)
                {
                    UnloadRecycledView(i, recycledViews[i][j] );
                }

                recycledViews[i].Clear();
            }

            foreach (View view in recycledDividers)
            {
                if (view != null)
                {
                    view.Dispose();
                }
            }
           recycledDividers.Clear();
        }

        /// <summary>
        /// Unlike the other recycle methods, this one does no null check on itemBridge, so callers
        /// need a bridge in place.
        /// </summary>
        private void UnloadRecycledView(int viewType,View view)
        {
            itemBridge.UnloadItemByViewType(viewType, view);
        }

        /// <summary>
        /// Ignores a null divider. The divider is hidden before pooling, so it stays invisible
        /// until GetRecycleDivider shows it again. If the pool list is null, the divider is neither
        /// hidden nor stored.
        /// </summary>
        private void AddRecycleDivider(View divider)
        {
            if (divider == null)
            {
                return;
            }

            if (recycledDividers != null)
            {
                divider.Hide();
               recycledDividers.Add(divider);
            }
        }

        /// <summary>
        /// Takes the last pooled divider, shows it and removes it from the pool. It returns null
        /// when the pool is missing or empty.
        /// </summary>
        private View GetRecycleDivider()
        {
            View divider = null;
            if (recycledDividers != null && recycledDividers.Count != 0)
            {
                divider = recycledDividers.ElementAt(recycledDividers.Count - 1);
                divider.Show();
                recycledDividers.Remove(divider);
            }
            return divider;
        }

        /// <summary>
        /// Adds or removes the divider after the last item of the last group. Both directions are
        /// idempotent: asking to show an existing divider, or to remove a missing one, only logs
        /// and returns.
        /// </summary>
        private void ToggleLastItemDivider(bool isShow)
        {
            var lastGroup = groupList.LastOrDefault();
            if (lastGroup == null || groupList.Count <= 0)
            {
                TNLog.I($"[Name : {Name}] Error! Last group is null.");
                return;
            }

            var lastItem = lastGroup.LastItem;
            if (lastItem == null || lastGroup.ItemCount <= 0)
            {
                TNLog.I($"[Name : {Name}] Error! Last item is null.");
                return;
            }

            if (isShow)
            {
                if (lastItem.divider != null)
                {
                    TNLog.I($"[Name : {Name} There is already divider in item.");
                    return;
                }

                AddItemDivider(lastItem);
            }
            else
            {
                if (lastItem.divider == null)
                {
                    TNLog.I($"[Name : {Name}] There is no divider in item.");
                    return;
                }

                // The divider is detached from itemGroup and its reference cleared; it is not
                // returned to the divider pool here.
                itemGroup.Remove(lastItem.divider);
                lastItem.divider = null;
            }
        }

        /// <summary>
        /// Only hides the divider of the group's current last item and does nothing for a null
        /// group or an empty group. DeleteItem calls it after removals, so an item that becomes
        /// last shows no trailing divider.
        /// </summary>
        private void HideLastItemDivider(Group targetGroup)
        {
            if (targetGroup?.LastItem == null)
            {
                return;
            }
            targetGroup.LastItem.HideDivider();
        }

        /// <summary>
        /// Recomputes the scroll range inset by FocusRangeWidth on each side. For example, width
        /// 1920 with FocusRangeWidth 100 gives X 100 and width 1720. Group rectangles and group
        /// dividers take the full view height, with divider widths kept.
        /// </summary>
        private void OnListRelayout(object source, EventArgs e)
        {
            TNLog.I($"[Name : {Name}] View OnRelayout EVENT callback....");
            scrollRange = new Rect(FocusRangeWidth, 0, SizeWidth - FocusRangeWidth * 2, SizeHeight);
            foreach (Group group in groupList)
            {
                group.rect.H = SizeHeight;
                if (group.divider)
                {
                    group.divider.Size = new Size(group.divider.SizeWidth, SizeHeight);
                }
            }

            TNLog.I($"[Name : {Name}] width = {SizeWidth} height = {SizeHeight}");

            // Reloads only when the bridge has groups. A view that already has focus gets
            // OnFocusGained again, so the focused item is placed for the new size.
            if (itemBridge != null && itemBridge.GetGroupCount() != 0)
            {
                InitLoad();

                if (HasFocus())
                {
                    OnFocusGained(this, null);
                }
            }
        }

        /// <summary>
        /// Dispatches one bridge change event, reading its meaning from the param slots. The delete
        /// animation is stopped first, so no delete animation is still running while positions are
        /// rewritten.
        /// </summary>
        private void OnDataChange(object o, LinearBridge.DataChangeEventArgs e)
        {
            // Reads param[0] through param[3], so every event must carry at least four parameters.
            TNLog.I($"[Name : {Name}] OnDataChange - {e.ChangeType.ToString()} para[0] : {e.param[0]} para[1] : {e.param[1]} para[2] : {e.param[2]} para[3] : {e.param[3]}");
            StopDeleteAni();
            switch (e.ChangeType)
            {
                // Add: param[0] is the group that gets one more item at its end.
                case LinearBridge.DataChangeEventType.Add:
                    AddItem(e.param[0]);
                    break;

                case LinearBridge.DataChangeEventType.Remove:
                    // Remove: param[1] of -1 deletes the whole group param[0], animated when
                    // param[3] is 1. Otherwise param[0] to param[3] are group, first item, item
                    // count and the animation flag.
                    if (e.param[1] != -1)
                    {
                        DeleteItem(e.param[0], e.param[1], e.param[2], e.param[3]);
                    }
                    else
                    {
                        DeleteGroup(e.param[0], e.param[3] == 1 ? true : false);
                    }
                    break;

                case LinearBridge.DataChangeEventType.Insert:
                    // Insert: param[2] of 0 inserts an item at group param[0], index param[1].
                    // Otherwise a group is inserted before param[0], animated when param[1] is 1.
                    if (e.param[2] == 0)
                    {
                        InsertItem(e.param[0], e.param[1]);
                    }
                    else
                    {
                        InsertGroup(e.param[0], e.param[1] == 1 ? true : false);
                    }
                    break;

                case LinearBridge.DataChangeEventType.Clear:
                    ResetLinearView();
                    break;

                case LinearBridge.DataChangeEventType.Load:
                    // With no items in the bridge, the event returns without loading and without
                    // refreshing focus.
                    if (itemBridge.GetTotalCount() == 0)
                    {
                        return;
                    }
                    Load();
                    // A nonzero param[3] asks AdjustElementsPosition to reset item views.
                    bool resetItemView = e.param[3] == 0 ? false : true;
                    AdjustElementsPosition(resetItemView);

                    //If need update one group's all item, don't need to update the first item requested.
                    if (e.param[1] != -1)
                    {
                        Group group = GetGroup(e.param[0]);
                        // Refreshes items of group param[0] from index param[1] up to the smaller
                        // of the bridge count and the group's current count. For example, param[1]
                        // 2, with 6 items in the bridge and 4 in the group, updates items 2 and 3.
                        // Items without a loaded view are skipped.
                        for (int i = e.param[1]; i < itemBridge.GetItemCount(e.param[0]); i++)
                        {
                            if (i >= group.ItemCount)
                            {
                                break;
                            }
                            Item item = group.GetItem(i);
                            if (item != null && item.itemView != null)
                            {
                                itemBridge.UpdateItem(e.param[0], i, item.itemView);
                            }
                        }
                    }

                    // Resetting to Normal before OnFocusGained lets the focus handling run again
                    // as if focus were new, so the focused item is re-placed after the reload.
                    if (CurrentState == States.Focused)
                    {
                        CurrentState = States.Normal;
                        OnFocusGained(this, null);
                    }

                    break;
                // Reset re-reads the type count, which replaces the recycle pools, then reloads
                // from scratch. Unlike Load, it also leaves Moving state and refocuses.
                case LinearBridge.DataChangeEventType.Reset:
                    RequestLayout();

                    SetViewTypeCount(itemBridge.GetItemTypeCount());

                    InitLoad();

                    if (CurrentState == States.Focused || CurrentState == States.Moving)
                    {
                        CurrentState = States.Normal;

                        OnFocusGained(this, null);
                    }

                    break;
                // Update: param[2] picks the action on item param[1] of group param[0]: 0
                // refreshes it, 1 unloads it, and 2 applies a new width.
                case LinearBridge.DataChangeEventType.Update:
                    int groupIndex = e.param[0];
                    int itemIndex = e.param[1];
                    switch (e.param[2])
                    {
                        case 0:
                            //update
                            UpdateItem(groupIndex, itemIndex);
                            break;

                        case 1:
                            //unload
                            Item item = GetItem(groupIndex, itemIndex);
                            UnloadItem(item, true);
                            break;

                        case 2:
                            //update width
                            Item changItem = GetItem(groupIndex, itemIndex);
                            Size size = itemBridge.GetNormalSize(groupIndex, itemIndex);
                            // deltaX is the old width minus the new one. When the item isn't
                            // found, the old width counts as 0. For example, a width change from
                            // 300 to 400 gives deltaX -100, so later items in the group, all later
                            // groups and their items move right by 100, and the group,
                            // itemGroupRect and itemGroup grow by 100.
                            float deltaX = -size.Width;
                            if (changItem != null)
                            {
                                deltaX = changItem.rect.W - size.Width;
                                changItem.rect.W = size.Width;
                            }
                            //update the item next to it
                            Group group = GetGroup(groupIndex);
                            for (int i = itemIndex + 1; i < group.ItemCount; i++)
                            {
                                Item actItem = group.GetItem(i);
                                actItem.rect.X -= deltaX;
                            }
                            group.rect.W -= deltaX;
                            //update the groups next to it
                            for (int i = groupIndex + 1; i < groupList.Count; i++)
                            {
                                Group groupItem = GetGroup(i);
                                groupItem.rect.X -= deltaX;
                                foreach (Item actItem in groupItem.ItemList)
                                {
                                    actItem.rect.X -= deltaX;
                                }
                            }
                            itemGroupRect.W -= deltaX;
                            itemGroup.SizeWidth -= deltaX;
                            LoadItem(changItem);

                            // In right-to-left layout the on-screen X depends on the changed
                            // width, so PositionX is recomputed from itemGroupRect.X.
                            if (IsRTL)
                            {
                                itemGroup.PositionX = GetViewPositionX(itemGroup, itemGroupRect.X);
                            }
                            AdjustElementsPosition(false);
                            break;
                        default:
                            break;
                    }
                    break;

                case LinearBridge.DataChangeEventType.AddToHome:
                    // AddToHome: param[1] of 1 appends to group param[0] and starts moving mode.
                    // Otherwise it is a plain append like Add.
                    if (e.param[1] == 1)
                    {
                        AddToHome(e.param[0]);
                    }
                    else
                    {
                        AddItem(e.param[0]);
                    }
                    break;

                case LinearBridge.DataChangeEventType.InsertToHome:
                    // InsertToHome: param[2] of 1 inserts at group param[0], index param[1] in
                    // moving mode. Otherwise it is an animated ordinary insert.
                    if (e.param[2] == 1)
                    {
                        InsertToHome(e.param[0], e.param[1]);
                    }
                    else
                    {
                        InsertItem(e.param[0], e.param[1], true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Appends at most one item per call, the first one the view lacks. For example, with 5
        /// items in the bridge and 3 in the view, only index 3 is added.
        /// </summary>
        private void AddItem(int groupIndex = 0)
        {
            int itemCount = itemBridge.GetItemCount(groupIndex);
            int curItemCount = GetItemCount(groupIndex);
            if (itemCount > curItemCount)
            {
                Size size = itemBridge.GetNormalSize(groupIndex, curItemCount);
                AddItemToLast(size.Width, size.Height, groupIndex, false);
            }

            // The item that was last, index curItemCount - 1, is no longer last, so its divider is
            // shown if its view is loaded.
            if (curItemCount > 0)
            {
                Group group = GetGroup(groupIndex);
                Item lastItem = group?.GetItem(curItemCount - 1);
                if (lastItem?.itemView != null)
                {
                    lastItem.ShowDivider();
                }
            }

            Load();
            AdjustElementsPosition(true);
            // For group 0 in a fixed-area layout, the scroll needed to keep the current focus in
            // range is evaluated again and applied directly to itemGroupRect and itemGroup.
            if (hasFixArea && groupIndex == 0)
            {
                Position outPos = new Position();
                if(IsNeedScroll(false, curFocusGroupIndex, curFocusItemIndex, out outPos, true))
                {
                    itemGroupRect.X = outPos.X;
                    itemGroup.PositionX = GetViewPositionX(itemGroup, itemGroupRect.X);
                }
            }
        }

        /// <summary>
        /// Moves the focus index after items [deleteItemIndex, toItemIndex) have been removed, so
        /// LastItemIndex and ItemCount already reflect the shorter group.
        /// </summary>
        private void AdjustFocusItemIndex(int groupIndex, int deleteItemIndex, int deleteItemNum, int toItemIndex)
        {
            // Focus inside the deleted range goes, in order of preference, to the item that now
            // sits at deleteItemIndex, the first item of the next group, the item just before the
            // range in the last group, or the last item of the previous group.
            if (curFocusItemIndex >= deleteItemIndex && curFocusItemIndex < toItemIndex)
            {
                if (GetGroup(groupIndex).LastItemIndex >= deleteItemIndex)
                {
                    curFocusItemIndex = deleteItemIndex;
                }
                else if (groupIndex != groupList.Count - 1)
                {
                    curFocusGroupIndex++;
                    curFocusItemIndex = 0;
                }
                else if (GetGroup(groupIndex).ItemCount > 0)
                {
                    curFocusItemIndex = deleteItemIndex - 1;
                }
                else if (groupIndex != 0)
                {
                    curFocusGroupIndex--;
                    curFocusItemIndex = GetGroup(curFocusGroupIndex).LastItemIndex;
                }
            }
            else if (curFocusItemIndex >= toItemIndex)
            {
                curFocusItemIndex -= deleteItemNum;
            }
        }

        /// <summary>
        /// Removes deleteItemNum items starting at deleteItemIndex. It then closes the gap by
        /// shifting later items and groups left and scrolls itemGroupRect so the focused item keeps
        /// its screen position. It returns without any change if the start index is invalid or the
        /// range runs past the group's item count.
        /// </summary>
        private void DeleteItem(int groupIndex, int deleteItemIndex, int deleteItemNum, int withAni)
        {
            TNLog.I($"[Name : {Name}] groupIndex = {groupIndex} fromItemIndex = {deleteItemIndex} deleteItemNum = {deleteItemNum}");
            if (IsItemIndexValid(groupIndex, deleteItemIndex) == false)
            {
                return;
            }

            Group group = GetGroup(groupIndex);
            Item item = null;
            int toItemIndex = deleteItemIndex + deleteItemNum;
            if (toItemIndex > group.ItemCount)
            {
                TNLog.I($"[Name : {Name}] Error!!! Delete Index is Bigger than item count in list.");
                return;
            }
            float oldFocusX = 0;
            Item oldFocusedItem = GetItem(curFocusGroupIndex, curFocusItemIndex);
            if (oldFocusedItem != null)
            {
                oldFocusX = oldFocusedItem.rect.X;
            }

            bool isNeedAni = false;
            float deltaX = 0;
            //unload and remove
            int spaceWidth = hasFixArea && groupIndex == 0 ? fixAreaItemSpace : itemSpace;
            for (int i = deleteItemIndex; i < toItemIndex; ++i)
            {
                TNLog.I($"[Name : {Name}] DeleteItem delete item = {i}");
                // Each removed slot adds its bridge width plus the spacing. For example, removing
                // 3 items from index 2 gives deltaX = w2 + w3 + w4 + 3 × space.
                deltaX += itemBridge.GetNormalSize(groupIndex, i).Width + spaceWidth;
                // Always reads the item at deleteItemIndex, because each RemoveItem moves the next
                // item into that slot.
                item = group.GetItem(deleteItemIndex);
                if (loadedItemSet.Contains(item))
                {
                    // Animates only a single deletion that isn't the last item. It records which
                    // position follows for PlayDeleteAnimation, or -1 and -1 when nothing follows.
                    if (withAni == 1 && deleteItemNum == 1 && IsLast(groupIndex, deleteItemIndex) == false)
                    {
                        UnloadItem(item, true, true);//delete animation mode
                        isNeedAni = true;
                        if (GetGroup(groupIndex).LastItemIndex >= deleteItemIndex)
                        {
                            deleteNextGroupIndex = groupIndex;
                            deleteNextItemIndex = deleteItemIndex;
                        }
                        else if (groupIndex != groupList.Count - 1)
                        {
                            //delete the last item in one group and the it is not the last group
                            deleteNextGroupIndex++;
                            deleteNextItemIndex = 0;
                        }
                        else
                        {
                            deleteNextGroupIndex = -1;
                            deleteNextItemIndex = -1;
                        }
                    }
                    else
                    {
                        UnloadItem(item, true);
                    }
                }

                group.RemoveItem(item);
                
                // When originalItemIndex gets deleted, the allowed range for auto scrolling is changed.
                if (groupIndex == originalGroupIndex && i <= originalItemIndex)
                {
                    originalItemIndex--;
                }
            }

            HideLastItemDivider(group);

            //update next items
            for (int i = deleteItemIndex; i < group.ItemCount; ++i)
            {
                item = group.GetItem(i);
                item.index -= deleteItemNum;
                item.rect.X -= deltaX;
                if (item.itemView != null && item.itemView is Control control)
                {
                    control.VoiceIndex.IndexOfYAxis -= deleteItemNum;
                }
            }

            if (curFocusGroupIndex == groupIndex)
            {
                AdjustFocusItemIndex(groupIndex, deleteItemIndex, deleteItemNum, toItemIndex);
            }
            // The tag focus indices copy the adjusted focus, after AdjustFocusItemIndex has run.
            tagFocusGroupIndex = curFocusGroupIndex;
            tagFocusItemIndex = curFocusItemIndex;
            //update next groups
            group.rect.W -= deltaX;
            ShiftRightGroups(groupIndex, -deltaX);

            //change the item group
            float newFocusX = 0;
            Item newFocusItem = GetItem(curFocusGroupIndex, curFocusItemIndex);
            if (newFocusItem != null)
            {
                newFocusX = newFocusItem.rect.X;
            }
            // Moving the item group by the focused item's X change keeps the focused item in
            // place. For example, focus X 800 becoming 580 after a 200-wide item and 20 of spacing
            // are removed gives delta -220, so itemGroupRect.X grows by 220. Changes smaller than
            // EPSINON are ignored.
            float delta = newFocusX - oldFocusX;
            if (Math.Abs(delta) >= EPSINON)
            {
                itemGroupRect.X = itemGroupRect.X - delta;
            }

            if (isNeedAni)
            {
                PlayDeleteAnimation();
            }
        }

        /// <summary>
        /// Inserting at the current item count is an append and goes through AddItem. That check
        /// runs before IsItemIndexValid, so an index one past the end is accepted.
        /// </summary>
        private void InsertItem(int groupIndex, int itemIndex, bool bAni = false)
        {
            TNLog.I($"[Name : {Name}] groupIndex = {groupIndex} itemIndex = {itemIndex}");

            if (itemIndex == GetItemCount(groupIndex))
            {
                AddItem(groupIndex);
                return;
            }

            if (IsItemIndexValid(groupIndex, itemIndex) == false)
            {
                return;
            }

            int originalFocusItemIndex = curFocusItemIndex;
            // The new item's width is read before CommonInsert, because the left shift further
            // down uses it.
            Size size = itemBridge.GetNormalSize(groupIndex, itemIndex);

            CommonInsert(groupIndex, itemIndex);
            //have not focus, load
            Load();

            //change the item group
            if(!(groupIndex >= curFocusGroupIndex && originalFocusItemIndex == curFocusItemIndex))
            {
                AdjustElementsPosition(false);
            }
            else
            {
                AdjustElementsPosition(bAni);
            }
            
            //insert the item in fix area
            if(hasFixArea && groupIndex == 0)
            {
                Position outPos = new Position();
                if (IsNeedScroll(false, curFocusGroupIndex, curFocusItemIndex, out outPos, true))
                {
                    itemGroupRect.X = outPos.X;
                    itemGroup.PositionX = GetViewPositionX(itemGroup, itemGroupRect.X);
                }
            }
            else
            {
                // When the insert moved the focus index, or came in an earlier group, and content
                // runs past the scroll area, the group shifts left by the new width plus itemSpace
                // so the focused item stays put.
                if (!(groupIndex >= curFocusGroupIndex && originalFocusItemIndex == curFocusItemIndex) &&
                        itemGroupRect.X + itemGroupRect.W > scrollArea.SizeWidth)
                {
                    itemGroupRect.X = itemGroupRect.X - size.Width - itemSpace;
                    itemGroup.PositionX = GetViewPositionX(itemGroup, itemGroupRect.X);
                }
            }

            // When originalItemIndex gets inserted, the allowed range for auto scrolling is changed.
            if (groupIndex == originalGroupIndex && itemIndex <= originalItemIndex)
            {
                originalItemIndex++;
            }
        }

        //insert one group before the groupIndex
        private void InsertGroup(int groupIndex, bool bWithAni)
        {
            TNLog.I($"[Name : {Name}] {groupIndex} {bWithAni}");

            int groupCount = GetGroupCount();
            if (groupIndex >= groupCount)
            {
                AddItemListGroup(groupCount);
                InitLoad();
                return;
            }

            AddItemListGroup(groupIndex);
            float space = groupSpace;
            // The group count grew by one, so the loop runs to groupCount. Every later group and
            // item gets its new index and moves right by groupSpace.
            for (int i = groupIndex + 1; i < groupCount + 1; i++)
            {
                Group group = GetGroup(i);
                group.index = i;
                group.rect.X += space;
                for (int j = 0; j <= group.LastItemIndex; ++j)
                {
                    Item item = group.GetItem(j);
                    item.groupIndex = i;
                    item.rect.X += space;
                }
            }

            //change the item group
            SetItemGroupSize();
            AdjustItemGroupPosition();

            //AddItemListGroup has inserted a new group, so GetGroup(groupIndex) is the inserted group
            Group firstGroup = GetGroup(groupIndex);
            // Scroll and focus corrections apply only while the view has focus. An insert at or
            // before the focused group bumps curFocusGroupIndex and originalGroupIndex.
            if (HasFocused())
            {
                bool isOutRender = groupIndex <= curFocusGroupIndex && itemGroupRect.X + itemGroupRect.W > scrollArea.SizeWidth;
                if( isOutRender )
                {
                    itemGroupRect.X = itemGroupRect.X - firstGroup.rect.W - groupSpace;
                    itemGroup.PositionX = GetViewPositionX(itemGroup, itemGroupRect.X);
                }

                if (groupIndex <= curFocusGroupIndex)
                {
                    curFocusGroupIndex++;
                    originalGroupIndex++;
                }
            }

            UpdateLoadedItems(null, false, false);
            // One AnimationPlayer is created on first use and reused. It is stopped and cleared
            // first, so an earlier fade doesn't run into this one. Items and dividers are set to
            // zero opacity, and item views to zero scale, before being animated back.
            if (bWithAni)
            {
                // Fade in animation
                if (addItemAnimation == null)
                {
                    addItemAnimation = new AnimationPlayer(600, AnimatorType.PhysicsAnimator);
                }

                if (addItemAnimation.State == AnimationPlayer.States.Playing)
                {
                    addItemAnimation.Stop(AnimationPlayer.EndActions.StopFinal);
                }

                addItemAnimation.Clear();

                foreach (Item item in firstGroup.itemList)
                {
                    if (item.itemView != null)
                    {
                        item.itemView.Scale = new Vector3(0, 0, 1);
                        item.itemView.Opacity = 0;
                        addItemAnimation.AnimateTo(item.itemView, "Scale", new Vector3(1, 1, 1), 153, 600, AnimationCurve.AppearS);
                        addItemAnimation.AnimateTo(item.itemView, "Opacity", 1, 153, 300, AnimationCurve.Basic);
                    }

                    if (item.divider != null)
                    {
                        item.divider.Opacity = 0;
                        addItemAnimation.AnimateTo(item.divider, "Opacity", 1, 153, 300, AnimationCurve.Basic);
                    }
                }

                //new group header and divider should fade-in animation as well
                if (firstGroup.divider != null)
                {
                    firstGroup.divider.Opacity = 0;
                    addItemAnimation.AnimateTo(firstGroup.divider, "Opacity", 1, 153, 300, AnimationCurve.Basic);
                }
                if (firstGroup.title != null)
                {
                    firstGroup.title.Opacity = 0;
                    addItemAnimation.AnimateTo(firstGroup.title, "Opacity", 1, 153, 300, AnimationCurve.Basic);
                }
                addItemAnimation.Play();
            }
            //change items in load itemlist
            AdjustElementsPosition(bWithAni);
        }

        /// <summary>
        /// Shifts all later groups left by the deleted group's width plus groupSpace and renumbers
        /// them and their items. It then unloads the group's items, detaches its divider and title
        /// and disposes of the group.
        /// </summary>
        private void DeleteGroup(int groupIndex, bool bWithAni)
        {
            int groupCount = GetGroupCount();
            Group deleteGroup = GetGroup(groupIndex);
            ShiftRightGroups(groupIndex, -deleteGroup.rect.W - groupSpace);

            for (int i = groupIndex + 1; i < groupCount; ++i)
            {
                Group group = GetGroup(i);
                group.index -= 1;//move left
                foreach (Item item in group.itemList)
                {
                    item.groupIndex = group.index;
                }
            }

            foreach (Item item in deleteGroup.itemList)
            {
                UnloadItem(item, true);
            }

            //remove group dividers
            if (deleteGroup.divider != null)
            {
                // In a fixed-area layout, group 0's divider and title sit on the LinearView itself
                // rather than on itemGroup, so they are removed from there.
                if (hasFixArea && deleteGroup.index == 0)
                {
                    this.Remove(deleteGroup.divider);
                }
                else
                {
                    itemGroup.Remove(deleteGroup.divider);
                }
            }

            // remove group title
            if (deleteGroup.Title != null)
            {
                if (hasFixArea && deleteGroup.index == 0)
                {
                    this.Remove(deleteGroup.title);
                }
                else
                {
                    itemGroup.Remove(deleteGroup.title);
                }
            }
            deleteGroup.Dispose();
            groupList.Remove(deleteGroup);

            // Deleting the focused group sends focus and the original position to the first group.
            // Deleting an earlier group decrements both group indices and resets the item index to
            // 0 when it no longer fits.
            if (curFocusGroupIndex == groupIndex)
            {
                //move th the first group
                curFocusGroupIndex = 0;
                curFocusItemIndex = 0;

                // Move to the first group set the focus && move the scrollable position to the first also
                originalGroupIndex = 0;
                originalItemIndex = 0;
            }
            else if (curFocusGroupIndex > groupIndex)
            {
                curFocusGroupIndex--;
                originalGroupIndex--;
                if (GetItemCount(curFocusGroupIndex) <= curFocusItemIndex)
                {
                    curFocusItemIndex = 0;
                }
            }
        }

        /// <summary>
        /// Appends one item, as AddItem does, and puts the new item into moving mode. Invalid group
        /// indices and an active Moving state are refused, and a running bounce animation is
        /// stopped first.
        /// </summary>
        private void AddToHome(int groupIndex)
        {
            TNLog.I($"[Name : {Name}] Add item to linearView and start moving mode.");
            if (!IsGroupIndexValid(groupIndex))
            {
                TNLog.E($"[Name : {Name}] Invalid group index.");
                return;
            }

            if (CurrentState == States.Moving)
            {
                TNLog.E($"[Name : {Name}] Don't support Insert to home operation in state {CurrentState}");
                return;
            }

            //The addToHome opertion move will mask the bounce current.
            StopBounceAni();
            int itemCount = itemBridge.GetItemCount(groupIndex);
            int curItemCount = GetItemCount(groupIndex);
            if (itemCount > curItemCount)
            {
                Size size = itemBridge.GetNormalSize(groupIndex, curItemCount);
                AddItemToLast(size.Width, size.Height, groupIndex, false);
            }

            if (curItemCount > 0)
            {
                Group group = GetGroup(groupIndex);
                Item lastItem = group?.GetItem(curItemCount - 1);
                if (lastItem?.itemView != null)
                {
                    lastItem.ShowDivider();
                }
            }


            // From Select or Focused state, selection is disabled and the focused item goes
            // through ScaleItem before moving mode starts.
            if (CurrentState == States.Select || CurrentState == States.Focused)
            {
                StateSelectEnable = false;
                ScaleItem(curFocusGroupIndex, curFocusItemIndex, false, true, false);
            }

            //change the item group
            SetItemGroupSize();
            AdjustItemGroupPosition();
            // curItemCount is the index of the item just appended. For example, a group that had 4
            // items starts moving item 4.
            EnableToHomeMoving(groupIndex, curItemCount);
        }
    }
}
