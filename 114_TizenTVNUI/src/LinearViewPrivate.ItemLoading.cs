/*
 * Decides which list items have live views by comparing the visible scroll window with item
 * rectangles, then attaches or detaches those views. Load sizes itemGroup from the last item and
 * clamps its X inside scrollArea. UpdateLoadedItems then turns that offset into a visible
 * rectangle in itemGroup coordinates. GetNextLoadedRange and GetItemsInRange turn the rectangle
 * into a set of items, and the set is diffed against loadedItemSet. LoadItem takes a view from the
 * recycle bin or itemBridge and registers it in viewItemMap, which tap handling uses to find the
 * item. UnloadItem either recycles the view or hands it back to the bridge. When hasFixArea is
 * set, group 0 is parented to the LinearView itself and is never unloaded by scrolling.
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
        /// Builds a group's divider only once, while group.divider is still null, and only if
        /// groupDividerURL is set and itemBridge wants a divider for that group. The divider sits
        /// just past the group's right edge, so a group with rect X=100 and W=400 gets its divider
        /// at X=500.
        /// </summary>
        private void AddGroupDivider(LinearView.Group group)
        {
            if (null != groupDividerURL && true == itemBridge.IsNeedGroupDivider(group.index))
            {
                if (null == group.divider)
                {
                    group.divider = new View()
                    {
                        Size = new Size(((hasFixArea == true) && (group.index == 0) && (true == IsGroupDividerRight(0))) ? groupSpace / 2 : groupSpace, group.rect.H, 0.0f),
                        Position = new Position(group.rect.X + group.rect.W, group.rect.Y, 0.0f),
                        ParentOrigin = IsRTL ? ParentOrigin.TopRight : ParentOrigin.TopLeft,
                    };
                    group.dividerContent = new ImageView()
                    {
                        PositionUsesPivotPoint = true,
                        PositionY = groupDividerPosY,
                        Size = groupDividerSize,
                    };
                    // The high-contrast image is used only when high contrast is on and its URL is
                    // set; otherwise the normal URL is used.
                    group.dividerContent.SetImage((IsHighContrast == true && highContrastGroupDividerURL != null) ? highContrastGroupDividerURL : groupDividerURL);
                    // For a right-aligned divider, the image's left edge is pinned to the
                    // divider's right edge. In RTL the divider is also turned 180 degrees about
                    // the Y axis so the image mirrors.
                    if (true == IsGroupDividerRight(group.index))
                    {
                        group.dividerContent.ParentOrigin = ParentOrigin.TopRight;
                        group.dividerContent.PivotPoint = PivotPoint.TopLeft;
                        group.dividerContent.PositionX = 0.0f;
                        if (IsRTL)
                        {
                            group.divider.Orientation = new Rotation(new Radian(new Degree(180)), new Vector3(0, 1, 0));
                        }
                    }
                    else
                    {
                        // Any other divider keeps its image centred horizontally in the gap.
                        group.dividerContent.ParentOrigin = ParentOrigin.TopCenter;
                        group.dividerContent.PivotPoint = PivotPoint.TopCenter;
                    }
                    group.divider.Add(group.dividerContent);

                    // The fix-area group's divider goes on the LinearView rather than itemGroup,
                    // so it does not scroll with the items.
                    if ((hasFixArea == true) && (group.index == 0))
                    {
                        Add(group.divider);
                    }
                    else
                    {
                        itemGroup.Add(group.divider);
                    }
                    // The X animation is created together with the divider, so it exists only for
                    // groups whose divider was built here.
                    group.dividerPosXAni = new Animation(LinearView.BASIC_DURATION);
                    group.dividerPosXAni.DefaultAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);
                }
            }
        }

        // Loading
        private void Load()
        {
            // Order matters: SetItemGroupSize sets itemGroupRect.W and scrollArea's size, and
            // AdjustItemGroupPosition reads both to clamp X. UpdateLoadedItems then reads the
            // clamped itemGroupRect.X.
            SetItemGroupSize();
            AdjustItemGroupPosition();

            // A null position makes the visible area come from itemGroupRect. Passing false for
            // bLoad allows items that leave the view to be unloaded, and false for bDelete sends
            // their views to the recycle bin.
            UpdateLoadedItems(null, false, false);
        }

        private void InitLoad()
        {
            Load();
            // Offset the focused item causes; it is applied to the dividers and titles that lie
            // after the focus.
            float offset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
            foreach (Group group in groupList)
            {
                if (null != group)
                {
                    if (null != group.divider)
                    {
                        // Dividers of groups before the focused group stay put, while the focused
                        // group's own divider moves. Titles use <=, so the focused group's title
                        // stays put.
                        group.ResetDividerPosition(group.index < curFocusGroupIndex ? 0.0f : offset, false, IsRTL, false);
                    }
                    if (null != group.Title)
                    {
                        group.ResetTitlePosition(group.index <= curFocusGroupIndex ? 0.0f : offset, false, IsRTL);
                    }
                }
            }
        }

        /// <summary>
        /// groupList must not be empty, because Last() throws on an empty sequence. If the last
        /// group has no items (negative LastItemIndex), nothing is resized.
        /// </summary>
        private void SetItemGroupSize()
        {
            // Set size of itemGroup by calculating
            Group lastGroup = groupList.Last();
            int lastItemIndex = lastGroup.LastItemIndex;
            if (lastItemIndex < 0)
            {
                return;
            }

            Item lastItem = lastGroup.GetItem(lastItemIndex);
            // Content width is the last item's right edge plus right padding. For example, X=1800,
            // W=200 and padding 60 give 2060.
            float endOfTotalGroup = lastItem.rect.X + lastItem.rect.W + listRightPadding;

            float newHeight = Size.Height;
            itemGroupRect.W = endOfTotalGroup;
            itemGroupRect.H = newHeight;
            itemGroup.SizeWidth = itemGroupRect.W;
            itemGroup.SizeHeight = itemGroupRect.H;
            TNLog.I($"[Name : {Name}] X = {itemGroupRect.X} , Y = {itemGroupRect.Y}, W = {itemGroupRect.W}, H = {itemGroupRect.H}");

            foreach (Group group in groupList)
            {
                // Every group is stretched to the full view height.
                group.rect.H = newHeight;
            }

            // With a fix area, scrollArea starts after group 0's end plus its divider gap. For
            // example, width 1920, EndPos 300 and a right divider with groupSpace 40 give width
            // 1920-300-20=1600 at X=320. Height is padded by clipOffset above and below.
            scrollArea.Size = (hasFixArea == true) ? new Size(this.Size.Width - GetGroup(0).EndPos - (IsGroupDividerRight(0) ? (groupSpace / 2) : groupSpace), this.Size.Height + (2 * clipOffset), 0.0f) : new Size(this.Size.Width, this.Size.Height + (2 * clipOffset), 0.0f);
            scrollArea.Position = (hasFixArea == true) ? new Position(GetViewPositionX(scrollArea, GetGroup(0).EndPos + (IsGroupDividerRight(0) ? (groupSpace / 2) : groupSpace)), 0.0f, 0.0f) : new Position(GetViewPositionX(scrollArea, 0.0f), 0.0f, 0.0f);

            // Focus range is scrollArea inset by FocusRangeWidth on each side. For example, width
            // 1600 and FocusRangeWidth 100 give X=100 and W=1400.
            scrollRange = new Rect(FocusRangeWidth, 0.0f, scrollArea.Size.Width - (FocusRangeWidth * 2.0f), scrollArea.Size.Height);

            // The scroll bar is set up only after scrollArea has its final size.
            InitScrollBar();

            // Cached count is refreshed after each resize.
            itemCount = GetCount();
        }

        private void AdjustItemGroupPosition()
        {
            // A positive X (beyond EPSINON) would leave a gap before the first item, so it snaps
            // back to 0.
            if (itemGroupRect.X > EPSINON)
            {
                itemGroupRect.X = 0.0f;
            }
            else if (itemGroupRect.X + itemGroupRect.W < scrollArea.Size.Width)
            {
                // When the right edge falls inside the viewport, wider content is aligned to the
                // right edge, but only in the Normal state. For example, viewport 1600, W 2060 and
                // X -600 give a right edge of 1460, so X becomes -460. Narrower content is aligned
                // left.
                if (itemGroupRect.W >= scrollArea.Size.Width)
                {
                    if (CurrentState == States.Normal)
                    {
                        //move last item of Group backward into right of viewarea
                        itemGroupRect.X = scrollArea.Size.Width - itemGroupRect.W;
                    }
                }
                else
                {
                    //move first item of Group backward into left of viewarea
                    itemGroupRect.X = 0.0f;
                }
            }
            // The logical X passes through GetViewPositionX before it is applied to the view.
            itemGroup.PositionX = GetViewPositionX(itemGroup, itemGroupRect.X);

            TNLog.I($"[Name : {Name}] itemGroupRect.X = {itemGroupRect.X}");
        }

        /// <summary>
        /// bLoad=true only adds items and skips unloading. bDelete is passed on to UnloadItem to
        /// choose between disposing and recycling.
        /// </summary>
        private void UpdateLoadedItems(Position itemGroupPos = null, bool bLoad = false, bool bDelete = false)
        {
            TNLog.I($"[Name : {Name}] itemGroupPos.X = {itemGroupPos?.X}");
            Rect curVisibleArea = null;
            if (null == itemGroupPos)
            {
                // itemGroup offset X means the visible part in itemGroup coordinates starts at -X.
                // For example, X=-460 with width 1600 shows 460..2060.
                curVisibleArea = new Rect(-itemGroupRect.X, -itemGroupRect.Y, scrollArea.Size.Width, scrollArea.Size.Height);
            }
            else
            {
                curVisibleArea = new Rect(-itemGroupPos.X, -itemGroupPos.Y, scrollArea.Size.Width, scrollArea.Size.Height);
                // A supplied position also becomes the stored itemGroup offset, so later calls
                // without a position use it.
                itemGroupRect.X = itemGroupPos.X;
            }
            TNLog.I($"[Name : {Name}] X = {curVisibleArea.X} , Y = {curVisibleArea.Y}, W = {curVisibleArea.W}, H = {curVisibleArea.H}");

            // Get item to load
            List<Item> loadItem = new List<Item>();
            List<Item> unloadItem = new List<Item>();
            GetChangedItems(curVisibleArea, out loadItem, out unloadItem);

            if (false == bLoad)
            {
                // Unload old items
                foreach (Item item in unloadItem)
                {
                    // Fix-area items stay loaded even when the diff lists them.
                    if (hasFixArea == false || item.groupIndex != 0) // Not hold fix area items
                    {
                        UnloadItem(item, bDelete);
                    }
                }
            }

            // Load new items
            foreach (Item item in loadItem)
            {
                LoadItem(item);
            }
            TNLog.I($"[Name : {Name}] UpdateLoadedItems finished.");
        }

        /// <summary>
        /// Sets both out lists. With zero visible width and no fix area, both are empty and
        /// loadedItemsRange is not updated. loadedItemSet itself is changed later, by LoadItem and
        /// UnloadItem.
        /// </summary>
        private void GetChangedItems(Rect curVisibleArea, out List<Item> loadItem, out List<Item> unloadItem)
        {
            if (false == hasFixArea && curVisibleArea.W <= EPSINON)
            {
                TNLog.I($"[Name : {Name}] Visible area is null");
                loadItem = new List<Item>();
                unloadItem = new List<Item>();
                return;
            }

            // Get next loaded range
            HashSet<Item> newLoadedItemSet = new HashSet<Item>();
            // The computed range is kept in the loadedItemsRange field as well as used here.
            loadedItemsRange = GetNextLoadedRange(curVisibleArea);
            GetItemsInRange(loadedItemsRange, out newLoadedItemSet);

            // Check changed item
            loadItem = newLoadedItemSet.Except(loadedItemSet).ToList();
            unloadItem = loadedItemSet.Except(newLoadedItemSet).ToList();
        }

        /// @if MOBILE
        /// @brief Get range of items to be loaded.
        /// @param[in] visibleAreaOfItemGroup The visible area in the coordinates of itemGroup
        /// @param[in] bInArea True to get the range without pre loaded items. False, otherwise.
        /// @return The range of items to be loaded.
        /// @else
        /// @brief Get range of items to be loaded.
        /// @param[in] visibleAreaOfItemGroup The visible area in the coordinates of itemGroup
        /// @param[in] bInArea True to get the range without pre loaded items. False, otherwise.
        /// @return The range of items to be loaded.
        /// @endif

        private Range GetNextLoadedRange(Rect visibleAreaOfItemGroup, bool bInArea = false)
        {
            TNLog.I($"[Name : {Name}] X = {visibleAreaOfItemGroup.X} , Y = {visibleAreaOfItemGroup.Y}, W = {visibleAreaOfItemGroup.W}, H = {visibleAreaOfItemGroup.H}");

            // The range runs from the item that straddles or precedes the left edge to the first
            // item that passes the right edge. Preload margins are then added unless bInArea is
            // true.
            float startPos = visibleAreaOfItemGroup.X;
            float endPos = visibleAreaOfItemGroup.X + visibleAreaOfItemGroup.W;
            bool bSet = false;
            Range range = new Range();

            foreach (Group group in groupList)
            {
                if (hasFixArea == true && group.index == 0) // Not hold fix area items
                {
                    continue;
                }

                // Each group containing startPos is scanned from its last item back to the first
                // with X < startPos. For example, items at X=0, 200, 400 and startPos 250 give
                // item 1. A later matching group overwrites an earlier one.
                if (true == group.IsPosXCrossGroup(startPos))
                {
                    for (int i = group.LastItemIndex; i >= 0; i--)
                    {
                        if (group.GetItem(i).rect.X < startPos)
                        {
                            range.startGroupIndex = group.index;
                            range.startItemIndex = i;
                            bSet = true;
                            break;
                        }
                    }
                }
            }

            // If no group contains the left edge, the range starts at the very first item.
            if (false == bSet)
            {
                range.startGroupIndex = 0;
                range.startItemIndex = 0;
            }

            bSet = false;
            foreach (Group group in groupList)
            {
                if (hasFixArea == true && group.index == 0) // Not hold fix area items
                {
                    continue;
                }

                // The first item whose right edge passes endPos ends the range. For example, W=180
                // items at 0, 200, 400 and endPos 500 give item 2 (right edge 580).
                if (true == group.IsPosXCrossGroup(endPos))
                {
                    for (int i = 0; i < group.ItemCount; i++)
                    {
                        Item item = group.GetItem(i);
                        if (item.rect.X + item.rect.W > endPos)
                        {
                            range.endGroupIndex = group.index;
                            range.endItemIndex = i;
                            bSet = true;
                            break;
                        }
                    }
                }
            }

            // If no group contains the right edge, the range runs to the last item of the last
            // group.
            if (false == bSet)
            {
                range.endGroupIndex = GetGroupCount() - 1;
                range.endItemIndex = GetGroup(range.endGroupIndex).LastItemIndex;
            }

            if (false == bInArea)
            {
                // Add preloaded items
                int frontPreloadCount = PreloadFrontItemSize;
                // Each step moves back one item, crossing into the previous group's last item at a
                // group start. For example, two steps from (1,0) reach (0,last-1). The loop stops
                // at (0,0).
                while (frontPreloadCount > 0)
                {
                    if (range.startItemIndex > 0)
                    {
                        range.startItemIndex--;
                    }
                    else if (range.startGroupIndex > 0)
                    {
                        range.startGroupIndex--;
                        range.startItemIndex = GetGroup(range.startGroupIndex).LastItemIndex;
                    }
                    else
                    {
                        break;
                    }
                    frontPreloadCount--;
                }

                int backPreloadCount = PreloadBackItemSize;
                // Each step moves forward one item, crossing to item 0 of the next group at a
                // group end. The loop stops at the last item of the last group.
                while (backPreloadCount > 0)
                {
                    if (range.endItemIndex < GetGroup(range.endGroupIndex).LastItemIndex)
                    {
                        range.endItemIndex++;
                    }
                    else
                    {
                        if (range.endGroupIndex < groupList.Count - 1)
                        {
                            range.endGroupIndex++;
                            range.endItemIndex = 0;
                        }
                        else
                        {
                            break;
                        }
                    }
                    backPreloadCount--;
                }
            }

            return range;
        }

        /// @if MOBILE
        /// @brief Get items in range.
        /// @param[in] range The range
        /// @param[out] itemSet The output items that are within range
        /// @else
        /// @brief Get items in range.
        /// @param[in] range The range
        /// @param[out] itemSet The output items that are within range
        /// @endif
        private void GetItemsInRange(Range range, out HashSet<Item> itemSet)
        {
            TNLog.I($"[Name : {Name}] curFocusGroup : {curFocusGroupIndex} curFocusItem : {curFocusItemIndex}");

            itemSet = new HashSet<Item>();
            // With a fix area, every item of group 0 is always included. The HashSet absorbs any
            // overlap with the range.
            if (hasFixArea == true)
            {
                Group curGroup = GetGroup(0);
                foreach (Item item in curGroup.itemList)
                {
                    itemSet.Add(item);
                }
            }

            for (int groupIndex = range.startGroupIndex; groupIndex <= range.endGroupIndex; groupIndex++)
            {
                Group curGroup = GetGroup(groupIndex);
                // The first group starts at the range's start item and the last group stops at its
                // end item. Groups in between are taken whole.
                int startItemIndex = (groupIndex == range.startGroupIndex) ? range.startItemIndex : 0;
                int endItemIndex = (groupIndex == range.endGroupIndex) ? range.endItemIndex : curGroup.LastItemIndex;

                // Empty groups are skipped before the item loop runs.
                if (curGroup.ItemCount == 0)
                {
                    TNLog.I($"[Name : {Name}] there is no item in group : {groupIndex}");
                    continue;
                }

                for (int itemIndex = startItemIndex; itemIndex <= endItemIndex; itemIndex++)
                {
                    itemSet.Add(curGroup.GetItem(itemIndex));
                }
            }
        }

        /// @if MOBILE
        /// @brief Unload an item.
        /// @param[in] item The item to unload
        /// @param[in] isDelete True if item is removed. False, otherwise.
        /// @else
        /// @brief Unload an item.
        /// @param[in] item The item to unload
        /// @param[in] isDelete True if item is removed. False, otherwise.
        /// @endif
        private void UnloadItem(Item item, bool isDelete = false, bool bDeleteAni = false)
        {
            // Null input is logged and ignored. Otherwise the item's animations are stopped first
            // and its view's tap lookup entry is dropped.
            if (null == item)
            {
                TNLog.E($"[Name : {Name}] item is null");
                return;
            }

            TNLog.I($"[Name : {Name}] group = {item.groupIndex}  item = {item.index} isDelete = {isDelete} bDeleteAni : {bDeleteAni}");
            DeleteItemAnimation(item);

            item.StopAllAni(Animation.EndActions.Cancel);

            if (null != item.itemView)
            {
                viewItemMap.Remove(item.itemView);
            }
            // The delete path releases views for good. The view is detached from its parent (the
            // LinearView for fix-area items, otherwise itemGroup) and returned to itemBridge. The
            // divider and its image are disposed.
            if (true == isDelete)
            {
                StopBounceAni();
                StopAppearAni();
                Group group = GetGroup(item.groupIndex);

                if (null != item.itemView)
                {
                    if (viewItemMap.ContainsKey(item.itemView))
                    {
                        viewItemMap.Remove(item.itemView);
                    }

                    // With bDeleteAni the view is not detached. It and its item type are kept in
                    // deleteAniView and deleteViewType for the delete animation.
                    if (bDeleteAni == false)
                    {
                        if (hasFixArea == true && item.groupIndex == 0) // Not hold fix area items
                        {
                            Remove(item.itemView);
                        }
                        else
                        {
                            itemGroup.Remove(item.itemView);
                        }
                        itemBridge.UnloadItem(item.groupIndex, item.index, item.itemView);
                    }
                    else
                    {
                        deleteViewType = itemBridge.GetItemType(item.groupIndex, item.index);
                        deleteAniView = item.itemView;
                    }
                }
                if (null != item.divider)
                {
                    if (null != item.dividerContent)
                    {
                        item.divider.Remove(item.dividerContent);
                        item.dividerContent.Dispose();
                        item.dividerContent = null;
                    }

                    if (hasFixArea == true && item.groupIndex == 0) // Not hold fix area items
                    {
                        Remove(item.divider);
                    }
                    else
                    {
                        itemGroup.Remove(item.divider);
                    }
                    item.divider.Dispose();
                    item.divider = null;
                }
            }
            else
            {
                // Hold view for next load
                AddRecycleView(item.groupIndex, item.index, item.itemView);
                AddRecycleDivider(item.divider);
                // The view is detached from whatever parent holds it, so this works for both the
                // LinearView and itemGroup.
                if (null != item.itemView && null != item.itemView.GetParent())
                {
                    item.itemView.GetParent().Remove(item.itemView);
                }
            }

            // Fields are cleared on every path and the item leaves loadedItemSet, so a later
            // LoadItem starts fresh.
            item.itemView = null;

            // Remove view or divider because it can be reused or removed all
            item.divider = null;
            item.dividerContent = null;
            item.IsScaled = false;
            loadedItemSet.Remove(item);
        }

        /// <summary>
        /// Tears down everything: animation handlers, running animations, group dividers and
        /// titles, groups, loaded item views, dividers, the recycle bin and both maps.
        /// </summary>
        private void UnloadAllItem()
        {
            // Stop animation before unload items.
            foreach (Group group in groupList)
            {
                // Finished handlers on each item's scale and position animations are detached and
                // cleared before any animation below is stopped.
                foreach (Item item in group.itemList)
                {
                    if (null != item.scaleUpAni)
                    {
                        item.scaleUpAni.Finished -= item.scaleUpHandler;
                        item.scaleUpHandler = null;
                    }
                    if (null != item.scaleDnAni)
                    {
                        item.scaleDnAni.Finished -= item.scaleDnHandler;
                        item.scaleDnHandler = null;
                    }
                    if (null != item.itemPosXAni)
                    {
                        item.itemPosXAni.Finished -= item.itemPosXHandler;
                        item.itemPosXHandler = null;
                    }
                }
            }
            StopBounceAni();
            StopAppearAni();
            StopDeleteAni();
            StopAnimation(257, Animation.EndActions.Cancel);

            //remove inner views
            foreach (Group group in groupList)
            {
                if (null != group)
                {
                    if ((null != group.divider))
                    {
                        if (hasFixArea == true && group.index == 0) // Not hold fix area items
                        {
                            Remove(group.divider);
                        }
                        else
                        {
                            itemGroup.Remove(group.divider);
                        }
                    }
                    if (null != group.Title)
                    {
                        if (hasFixArea == true && group.index == 0) // Not hold fix area items
                        {
                            Remove(group.title);
                        }
                        else
                        {
                            itemGroup.Remove(group.title);
                        }
                    }
                    // Each group is disposed after its divider and title are detached from their
                    // parent.
                    group.Dispose();
                }
            }
            // groupList is cleared before the loaded-item pass; that pass uses item.groupIndex and
            // does not look up groups.
            groupList.Clear();

            foreach (Item item in loadedItemSet)
            {
                if (null != item)
                {
                    if (null != item.itemView)
                    {
                    
                    if (viewItemMap.ContainsKey(item.itemView))
                    {
                        viewItemMap.Remove(item.itemView);
                    }
                        if (hasFixArea == true && item.groupIndex == 0) // Not hold fix area items
                        {
                            Remove(item.itemView);
                        }
                        else
                        {
                            itemGroup.Remove(item.itemView);
                        }
                        // Loaded views are handed back to itemBridge, not recycled.
                        itemBridge.UnloadItem(item.groupIndex, item.index, item.itemView);
                        item.itemView = null;
                    }
                    if (null != item.divider)
                    {
                        if (hasFixArea == true && item.groupIndex == 0) // Not hold fix area items
                        {
                            Remove(item.divider);
                        }
                        else
                        {
                            itemGroup.Remove(item.divider);
                        }
                        item.divider.Dispose();
                        item.divider = null;
                    }
                }
            }

            // Views held for reuse are released too, so nothing survives into the next load.
            ClearRecycleBin();

            loadedItemSet.Clear();
            viewItemMap.Clear();
        }

        /// <summary>
        /// Ignores null. Otherwise the item joins loadedItemSet and gets its animation even when
        /// its view already exists; in that case it returns early without re-parenting.
        /// </summary>
        private void LoadItem(Item item)
        {
            if (null == item)
            {
                return;
            }
            TNLog.I($"[Name : {Name}] groupIndex : {item.groupIndex} itemIndex : {item.index}");

            loadedItemSet.Add(item);
            Group group = GetGroup(item.groupIndex);

            CreateItemAnimation(item);

            if (null != item.itemView)
            {
                TNLog.I($"[Name : {Name}] LoadItem item view is not null");
                return;
            }

            // Get view from recycle bin
            View view = GetRecycleView(item.groupIndex, item.index);
            // If there is no in recycle bin, get new one
            if (null != view)
            {
                // A recycled view is refilled by itemBridge with the new indices; its tap detector
                // is already attached.
                itemBridge.UpdateItem(item.groupIndex, item.index, view);

                item.itemView = view;
            }
            else
            {
                // A new view from itemBridge gets the tap detector exactly once, here. If the
                // bridge returns null, the item stays in loadedItemSet without a view.
                item.itemView = itemBridge.GetItemView(item.groupIndex, item.index);
                if (null == item.itemView)
                {
                    TNLog.I($"[Name : {Name}] Item view is null");
                    return;
                }

                // Tap gesture attach
                itemTapDetector.Attach(item.itemView);
                viewItemMap.Add(item.itemView, item);

            }
            
            // The view is mapped to the current item either way, so a recycled view now answers
            // taps for its new item.
            if(viewItemMap.ContainsKey(item.itemView))
            {
                viewItemMap[item.itemView] = item;
            }
            else
            {
                viewItemMap.Add(item.itemView, item);
            }
            
            if (null == item.itemView)
            {
                TNLog.I($"[Name : {Name}] Item view is null");
                return;
            }

            // The voice index of a Control view records the group as X and the item as Y.
            if (item.itemView is Control control)
            {
                control.VoiceIndex.TargetControl = this;
                control.VoiceIndex.IndexOfXAxis = item.groupIndex;
                control.VoiceIndex.IndexOfYAxis = item.index;
            }
            else
            {
                TNLog.I($"[Name : {Name}] Item view is not Control class");
            }

            // Position
            item.itemView.PivotPoint = PivotPoint.Center;
            // The offset is computed before parenting and is applied when RelayoutItemView places
            // the view.
            float moveOffset = GetItemPositionOffset(item);
            if (hasFixArea == true && item.groupIndex == 0)
            {
                Add(item.itemView);
            }
            else
            {
                itemGroup.Add(item.itemView);
            }

            // Set initial relayout position (without position anim)
            item.itemView.LowerToBottom();

            // Show or hide item divider
            if (true == itemBridge.IsNeedItemDivider(item.groupIndex))
            {
                AddItemDivider(item);
            }

            // To relayout all items position of group
            item.RelayoutItemView(moveOffset, IsRTL);

            //scale and jump to focus
            if (CurrentState != States.Normal && item.groupIndex == curFocusGroupIndex && item.index == curFocusItemIndex && jumpToItem == null)
            {
                ScaleItem(curFocusGroupIndex, curFocusItemIndex, true, false, false);
                moveOffset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
                MoveRightItems(curFocusGroupIndex, curFocusItemIndex, moveOffset, false, false);
            }
            TNLog.I($"[Name : {Name}] LoadItem item end.");
        }
        // Item Tap is registered at item creation.

        private void OnItemTapGestureDetected(object source, TapGestureDetector.DetectedEventArgs e)
        {
            // Null arguments are logged and the tap is ignored.
            if (null == e || null == e.View)
            {
                TNLog.E($"[Name : {Name}] param is null.");
                return;
            }

            // Taps on views missing from viewItemMap, such as unloaded ones, are ignored.
            if (viewItemMap != null && viewItemMap.ContainsKey(e.View))
            {
                
                Item item = viewItemMap[e.View];
                if (item != null)
                {
                    // Focus is set before ItemClicked is sent, with the group and item indices and
                    // zeros for the last two arguments.
                    TouchFocusManager.Instance.SetFocus(this, item.groupIndex, item.index);
                    SendListEvent(ListEventType.ItemClicked, item.groupIndex, item.index, 0, 0);
                }
            }
        }

        #region Item Divider
        /// @if MOBILE
        /// @brief Whether an item of group needs divider.
        /// @param[in] groupIndex The group index
        /// @param[in] itemIndex The item index
        /// @return True if item needs divider. False, otherwise.
        /// @else
        /// @brief Whether an item of group needs divider.
        /// @param[in] groupIndex The group index
        /// @param[in] itemIndex The item index
        /// @return True if item needs divider. False, otherwise.
        /// @endif

        private bool IsNeedItemDivider(int groupIndex, int itemIndex)
        {
            // No divider when itemSpace is 0, even though fix-area dividers are sized from
            // fixAreaItemSpace, or when the group is missing.
            if (0 == itemSpace)
            {
                return false;
            }

            Group group = GetGroup(groupIndex);
            if (null == group)
            {
                return false;
            }

            // A group's last item gets a divider only if isLastItemdividerEnable is set and it is
            // in the last group. For example, the last item of group 1 out of 3 gets none.
            if (itemIndex == group.LastItemIndex)
            {
                if (false == isLastItemdividerEnable)
                {
                    return false;
                }

                Group lastGroup = groupList.Last();
                if (lastGroup != group)
                {
                    return false;
                }
            }

            return true;
        }

        /// @if MOBILE
        /// @brief Add an item divider.
        /// @param[in] item The item
        /// @else
        /// @brief Add an item divider.
        /// @param[in] item The item
        /// @endif
        private void AddItemDivider(Item item)
        {
            // Without itemDividerURL no divider is attached.
            if (null == itemDividerURL)
            {
                return;
            }

            // Get divider from recycle bin
            item.divider = GetRecycleDivider();

            float moveOffset = GetItemPositionOffset(item);

            // A new divider is as wide as the item gap (fixAreaItemSpace for fix-area items) and
            // as tall as the item, with its image centred at the top.
            if (null == item.divider)
            {
                item.divider = new View()
                {
                    Size = new Size((hasFixArea == true && item.groupIndex == 0) ? fixAreaItemSpace : itemSpace, item.rect.H, 0.0f),
                };
                item.dividerContent = new ImageView()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.TopCenter,
                    PivotPoint = PivotPoint.TopCenter,
                    Position = new Position(0.0f, itemDividerPosY, 0.0f),
                    Size = new Size(itemDividerSize.Width, itemDividerSize.Height, 0.0f),
                };
                item.dividerContent.SetImage((IsHighContrast == true && highContrastItemDividerURL != null) ? highContrastItemDividerURL : itemDividerURL);
                item.divider.Add(item.dividerContent);
            }
            else
            {
                // A recycled divider's first child is taken as its image and refreshed with the
                // current URL.
                if (0 != item.divider.GetChildCount())
                {
                    item.dividerContent = item.divider.GetChildAt(0) as ImageView;
                }
                if (null != item.dividerContent)
                {
                    item.dividerContent.SetImage((IsHighContrast == true && highContrastItemDividerURL != null) ? highContrastItemDividerURL : itemDividerURL);
                }
            }

            item.divider.ParentOrigin = IsRTL ? ParentOrigin.TopRight : ParentOrigin.TopLeft;
            // The divider sits at the item's right edge plus the relayout offset. For example,
            // X=200, W=180 and offset 30 give 410.
            item.divider.Position = new Position(GetElementPositionX(item.divider, item.rect.X + item.rect.W + moveOffset), item.rect.Y, 0.0f);

            // The parent is chosen with the same fix-area rule as the item view.
            if (hasFixArea == true && item.groupIndex == 0) // Not hold fix area items
            {
                Add(item.divider);
            }
            else
            {
                itemGroup.Add(item.divider);
            }

            // A fresh X animation is created on every attach, including for recycled dividers.
            item.dividerPosXAni = new Animation(LinearView.BASIC_DURATION);
            item.dividerPosXAni.DefaultAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);

            // The divider stays attached either way; only its visibility follows
            // IsNeedItemDivider.
            if (true == IsNeedItemDivider(item.groupIndex, item.index))
            {
                item.ShowDivider();
            }
            else
            {
                item.HideDivider();
            }
            TNLog.I($"[Name : {Name}] item.rect.X = {item.rect.X} item.rect.W = {item.rect.W}");
        }
        #endregion Item Divider
    }
}
