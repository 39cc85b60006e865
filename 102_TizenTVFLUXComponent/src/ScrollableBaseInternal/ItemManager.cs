using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component.ScrollableBaseInternal
{
    /// <summary>
    /// This class takes care of children(ScrollableItem) of ScrollableList.
    /// </summary>
    /// uix-scrollable_internal
    internal class ItemManager : System.IDisposable
    {
        /// <summary>
        /// The item element of the view.
        /// </summary>
        private readonly Recycler recycler;

        /// <summary>
        /// The item element for caching of the recyled item.
        /// </summary>
        private readonly RecycledViewPool recyclerPool;

        /// <summary>
        /// The item element obtained from Bridge.OnBindViewHolder while moving the focus.
        /// </summary>
        private ScrollableItem focusedItem = null;

        /// <summary>
        /// Is it in the delete mode?
        /// </summary>
        private bool editModeEnabled = false;

        /// <summary>
        /// The child elements of the list.
        /// </summary>
        private readonly ChildHelper childHelper;

        /// <summary>
        /// ItemManager class constructor.
        /// </summary>
        /// <param name="childHelper">This is the child element of the list.</param>
        /// <param name="recycler">This is the element for managing Recycle.</param>
        /// <param name="recyclerPool">This is the element for pool of the Recycle.</param>
        internal ItemManager(ChildHelper childHelper, Recycler recycler, RecycledViewPool recyclerPool)
        {
            this.childHelper = childHelper;
            this.recycler = recycler;
            this.recyclerPool = recyclerPool;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            focusedItem = null;
        }

        /// <summary>
        /// Gets or sets whether to edit mode.
        /// </summary>
        internal bool EditModeEnabled
        {
            get
            {
                return editModeEnabled;
            }

            set
            {
                editModeEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the child of the list.
        /// </summary>
        internal ScrollableItem FocusedItem
        {
            get
            {
                return focusedItem;
            }

            set
            {
                focusedItem = value;
            }
        }

        /// <summary>
        /// This method is called if the Item range was inserted.
        /// </summary>
        /// <param name="list">This is the inserted item in the list.</param>
        /// <param name="layout">This is the LayoutManager of the insert item. </param>
        /// <param name="groupStart"> This is the group index of the insertion element. </param>
        /// <param name="itemStart"> This is the insert element of the insertion point.</param>
        /// <param name="itemCount">This is the number of elements to be inserted.</param>
        /// <param name="motionEnabled">This is the information that motion is insertion.</param>
        /// <returns>This returns whether to insert successes in the list.</returns>
        internal bool OnItemRangeInserted(ScrollableBase list, ScrollableLayoutManager layout, int groupStart, int itemStart, int itemCount, bool motionEnabled)
        {
            FluxLogger.InfoP("[%d1] groupStart:%d2 itemStart:%d3 itemCount:%d4 motionEnabled: %d5", list?.ID ?? default(uint), groupStart, itemStart, itemCount, System.Convert.ToInt32(motionEnabled));
            if (itemCount < 1)
            {
                return false;
            }

            layout.StopMotion("All");
            // The single-item insert motion needs the same conditions as delete: real focus, no
            // loop and animation support. If InsertItem returns false, the normal re-layout path
            // below runs instead.
            if (motionEnabled && itemCount == 1 && focusedItem?.ItemView?.HasFocus() == true && list?.LoopEnabled == false && Tizen.TV.FLUX.FeatureManager.IsSupportFluxAnimation)
            {
                if (true == layout.InsertItem(groupStart, itemStart, recycler))
                {
                    return true;
                }
                else
                {
                    // Go to normal operation
                }
            }

            // Update item index
            OffsetPositionForInsert(groupStart, itemStart, itemCount);

            // update focused index
            if (focusedItem != null)
            {
                ScrollableInfo info = list?.GetScrollableInfo();
                FluxLogger.InfoP("Update focus info from: %d1, %d2 to %d3, %d4", info?.FocusGroupIndex ?? -1, info?.FocusItemIndex ?? -1, focusedItem.GroupIndex, focusedItem.ItemIndex);
                info?.SetFocusedIndex(focusedItem.GroupIndex, focusedItem.ItemIndex);
            }

            // Old indexes are cleared only after both the shift and the focus update, so the
            // layout pass sees only the new positions.
            ClearOldPositions();

            // Do layout all the children it take care of reusing, and try to avoid, a separate layout animation.
            layout.OnLayoutChildren(recycler);

            // Cleanup out the leak recycled views.
            childHelper.RemoveAndRecycleScraps(recycler, false);

            FluxLogger.InfoP("[%d1] Send ItemInserted event. ", list?.ID ?? default(uint));
            // The ItemInserted event is sent only when motion was asked for. ItemDeleted, by
            // contrast, is always sent.
            if (motionEnabled)
            {
                ScrollableBase.ListEventArgs evt = new ScrollableBase.ListEventArgs();
                evt.EventType = ScrollableBase.ListEventType.ItemInserted;
                evt.param = new int[] { groupStart, itemStart, itemCount, -1 };
                list?.NotifyListEvent(evt);
            }

            FluxLogger.InfoP("[%d1] --------------- End ---------------  ", list?.ID ?? default(uint));
            return true;
        }

        /// <summary>
        /// This method is called if the Item range was removed.
        /// </summary>
        /// <param name="list">This is the removed item in the list.</param>
        /// <param name="layout">This is the LayoutManager of the deletion item. </param>
        /// <param name="info">The ScrollableInfo of the scrollable.</param>
        /// <param name="groupStart"> This is the group index of the deletion element. </param>
        /// <param name="itemStart"> This is the deletion element of the insertion point.</param>
        /// <param name="itemCount">This is the number of elements to be deletion.</param>
        /// <param name="motionEnabled">This is the information that motion is deletion.</param>
        /// <returns>This returns whether to delete the element successes in the list.</returns>
        internal bool OnItemRangeRemoved(ScrollableBase list, ScrollableLayoutManager layout, ScrollableInfo info, int groupStart, int itemStart, int itemCount, bool motionEnabled)
        {
            FluxLogger.InfoP("[%d1] groupStart:%d2 itemStart:%d3 itemCount:%d4", list?.ID ?? default(uint), groupStart, itemStart, itemCount);
            if (itemCount < 1)
            {
                return false;
            }

            layout.StopMotion(ScrollableLayoutManager.MOTION_ALL);

            ScrollableItem deleteItem = null;
            int deleteItemIndex = -1;
            int childCount = childHelper.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem child = childHelper.GetChildAt(i);
                if (child != null)
                {
                    if (child.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW && child.GroupIndex == groupStart && child.ItemIndex == itemStart)
                    {
                        deleteItem = child;
                        deleteItemIndex = i;
                        break;
                    }
                }
            }

            // When no loaded view matches the first deleted index, only the data is gone. The
            // indexes are shifted and also applied to the pre-layout, and no layout or event
            // follows; this case returns false.
            if (deleteItem == null)
            {
                // Delete items that are not loaded.
                FluxLogger.InfoP("[%d1] Delete unload datas", list?.ID ?? default(uint));
                OffsetPositionForRemove(groupStart, itemStart, itemCount, true);
                return false;
            }

            // The delete motion is used only for a single visible item in a non-looping list with
            // animation support. When layout.DeleteItem succeeds, it does all the rest of the
            // work, so none of the index, focus or event steps below run. It is called last, so
            // the call only happens when every other condition holds.
            if (itemCount == 1 && list != null && !list.LoopEnabled && FeatureManager.IsSupportFluxAnimation && motionEnabled && layout.IsItemVisible(deleteItem, true) && true == layout.DeleteItem(deleteItem, recycler))
            {
                FluxLogger.InfoP("[%d1] Do deletion motion, motionEnabled:%d2, FeatureManager.IsSupportFluxAnimation:%d3", list?.ID ?? default(uint), System.Convert.ToInt32(motionEnabled), System.Convert.ToInt32(FeatureManager.IsSupportFluxAnimation));
                return true;
            }
            else
            {
                FluxLogger.InfoP("[%d1] Skip deletion motion, motionEnabled:%d2, FeatureManager.IsSupportFluxAnimation:%d3", list?.ID ?? default(uint), System.Convert.ToInt32(motionEnabled), System.Convert.ToInt32(FeatureManager.IsSupportFluxAnimation));
            }

            bool needRestoreFocus = (focusedItem?.ItemView != null) ? focusedItem.ItemView.HasFocus() : false;
            ScrollableItem nextFocus = null;
            // The focused item is looked up again only if it had real keyboard focus and its index
            // falls inside the removed range [itemStart, itemStart + itemCount) of the same group;
            // focus on any other item keeps its item, and that item's index is shifted below.
            if (needRestoreFocus && groupStart == focusedItem.GroupIndex && focusedItem.ItemIndex >= itemStart && focusedItem.ItemIndex < itemStart + itemCount)
            {
                // This must run before OffsetPositionForRemove, because the scan compares children
                // against the indexes they had before removal. It also clears focusedItem, so the
                // else branch below does not report a stale focus.
                nextFocus = FindFocusItemAfterRemove(groupStart, itemStart, itemCount, deleteItemIndex, childCount);
                FluxLogger.InfoP("[%d1] nextFocus:%d2, %d3", list?.ID ?? default(uint), nextFocus?.GroupIndex ?? -1, nextFocus?.ItemIndex ?? -1);
            }

            // Update item index
            OffsetPositionForRemove(groupStart, itemStart, itemCount, false);

            // update focused index
            if (nextFocus != null)
            {
                // A replacement focus is stored as pending instead of focused, because its view
                // only becomes valid after the layout pass below.
                info?.SetPendingFocusIndex(nextFocus.GroupIndex, nextFocus.ItemIndex);
            }
            else if (focusedItem != null)
            {
                FluxLogger.InfoP("Update focus info from: %d1, %d2 to %d3, %d4", info?.FocusGroupIndex ?? -1, info?.FocusItemIndex ?? -1, focusedItem.GroupIndex, focusedItem.ItemIndex);
                info?.SetFocusedIndex(focusedItem.GroupIndex, focusedItem.ItemIndex);
            }

            ClearOldPositions();

            // Do layout all the children it take care of reusing, and try to avoid, a separate layout animation.
            layout.OnLayoutChildren(recycler);

            // Cleanup out the leak recycled views.
            childHelper.RemoveAndDestroyScraps(recycler);

            // Stop to animate after OnItemRemoveAnimationFinished().
            layout.StopMotion(ScrollableLayoutManager.MOTION_ALL);

            if (nextFocus != null)
            {
                if (nextFocus.ItemView == null)
                {
                    FluxLogger.ErrorP("[%d1] Here is issue", list?.ID ?? default(uint));
                }
                else
                {
                    FluxLogger.ErrorP("[%d1] Set focus to %d2", list?.ID ?? default(uint), nextFocus.ItemView.ID);
                    Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(nextFocus.ItemView);
                }
            }
            else if (needRestoreFocus)
            {
                FluxLogger.ErrorP("[%d1] Focused item is deleted, but find next focus item failed!!!", list?.ID ?? default(uint));
            }

            FluxLogger.InfoP("[%d1] Send ItemDeleted event. ", list?.ID ?? default(uint));
            ScrollableBase.ListEventArgs evt = new ScrollableBase.ListEventArgs()
            {
                EventType = ScrollableBase.ListEventType.ItemDeleted,
                param = new int[] { groupStart, itemStart, itemCount, -1},
            };

            list?.NotifyListEvent(evt);

            FluxLogger.InfoP("[%d1]  --------------- End ---------------  ", list?.ID ?? default(uint));
            return true;
        }

        /// <summary>
        /// Find next item, which can focus.
        /// </summary>
        /// <param name="groupStart">The start group index of deleting items.</param>
        /// <param name="itemStart">The item index of the deletion element.</param>
        /// <param name="itemCount">The number of items to be deleted.</param>
        /// <param name="deleteItemIndex">The element index of the ChilderHelper.</param>
        /// <param name="childCount">The number of children of childHelper.</param>
        /// <returns>The next focusable item, or null if there is none.</returns>
        private ScrollableItem FindFocusItemAfterRemove(int groupStart, int itemStart, int itemCount, int deleteItemIndex, int childCount)
        {
            ScrollableItem nextFicus = null;
            focusedItem = null;

            // Find next item after delete items.
            for (int i = deleteItemIndex + itemCount; i < childCount; i++)
            {
                var child = childHelper.GetChildAt(i);
                // A child of a later group, or one at or past itemStart + itemCount in this group,
                // is outside the deleted range. For example, deleting 3 items from index 5 accepts
                // index 8 and above.
                if (child.ItemView.Focusable && (child.GroupIndex > groupStart || child.ItemIndex >= itemStart + itemCount))
                {
                    nextFicus = child;
                    FluxLogger.ErrorP("Positive index :%d1, childCount:%d2, nextFocus.ItemView:%s1 Name : %s2, item.PendingRemove:%d3", i, childCount, System.Convert.ToInt32(child.PendingRemove), 9999999L, 9999999L, nextFicus.ItemView?.GetTypeName(), nextFicus.ItemView?.Name);
                    break;
                }
            }

            // Find previous item before delete items.
            if (nextFicus == null)
            {
                // If nothing focusable follows, the scan walks backwards from the child just
                // before the deleted one, so focus falls to the previous item.
                for (int i = deleteItemIndex - 1; i >= 0; i--)
                {
                    var child = childHelper.GetChildAt(i);
                    if (child.ItemView.Focusable)
                    {
                        nextFicus = child;
                        FluxLogger.ErrorP("Negative index:%d1, childCount:%d2, nextFocus.ItemView:%s1 Name : %s2, item.PendingRemove:%d3", i, childCount, System.Convert.ToInt32(child.PendingRemove), 9999999L, 9999999L, nextFicus.ItemView?.GetTypeName(), nextFicus.ItemView?.Name);
                        break;
                    }
                }
            }

            if (nextFicus != null)
            {
                // The state is marked focused now so that the layout pass renders the item as
                // focused before real focus is given to it.
                nextFicus.CurrentState = StateUtility.Focused;
            }

            return nextFicus;
        }

        /// <summary>
        /// This method is called if the Item range was changed.
        /// </summary>
        /// <param name="list">This is the changed item in the list.</param>
        /// <param name="groupStart"> This is the group index of the changed element. </param>
        /// <param name="itemStart"> This is the change element of the insertion point.</param>
        /// <param name="itemCount">This is the number of elements to be changed.</param>
        /// <returns>This returns whether to change the element successes in the list.</returns>
        internal bool OnItemRangeChanged(ScrollableBase list, int groupStart, int itemStart, int itemCount)
        {
            FluxLogger.FatalP("[%d1] groupStart:%d2 itemStart:%d3 itemCount:%d4", list?.ID ?? default(uint), groupStart, itemStart, itemCount);
            FluxLogger.FatalP("focusedItem: %d1 , %d2", focusedItem?.GroupIndex ?? -1, focusedItem?.ItemIndex ?? -1);
            if (itemCount < 1)
            {
                return false;
            }

            int focusedGroupIndex = -1;
            int focusedItemIndex = -1;
            // The position is captured only if the view really holds focus, because UpdateLayout
            // may rebind or replace the focused view. Focus is then restored by index.
            if (focusedItem?.ItemView?.HasFocus() == true)
            {
                focusedGroupIndex = focusedItem.GroupIndex;
                focusedItemIndex = focusedItem.ItemIndex;
            }

            bool needUpdate = false;
            int childCount = childHelper.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem child = childHelper.GetChildAt(i);
                // Group titles and dividers are skipped; only item views in the changed range are
                // marked dirty.
                if (child.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW)
                {
                    continue;
                }

                if (child.GroupIndex == groupStart && child.ItemIndex >= itemStart && child.ItemIndex < itemStart + itemCount)
                {
                    child.IsDirty = true;
                    needUpdate = true;
                }
            }

            FluxLogger.InfoP("[%d1] needUpdate:%d2, focused Index:%d3, %d4", list?.ID ?? default(uint), System.Convert.ToInt32(needUpdate), focusedGroupIndex, focusedItemIndex);
            // If none of the changed items is loaded, no layout is run, but the method still
            // returns true.
            if (needUpdate)
            {
                list?.UpdateLayout();
                if (focusedGroupIndex != -1 && focusedItemIndex != -1)
                {
                    list?.SetFocusTo(focusedGroupIndex, focusedItemIndex);
                }
            }

            return true;
        }

        /// <summary>
        /// This method is Called when the list needs a full redraw(for example, we called datachanged() on the adapter).
        /// </summary>
        /// <param name="list">This is the inserted item in the list.</param>
        /// <param name="layout">This is the LayoutManager of the reset item.</param>
        /// <param name="groupIndex">The index of the group. -1 if it will be ignored.</param>
        /// <param name="itemIndex">The index of the item. -1 if it will be ignored.</param>
        /// <param name="dividerIndex">This is the divider of the reset element.</param>
        /// <param name="offset">The offset of the item.</param>
        /// <param name="bRecycle">Value to determine wethere to reset recycler and others.</param>
        /// <returns>This returns whether to insert successes in the list.</returns>
        internal bool OnItemReset(ScrollableBase list, ScrollableLayoutManager layout, int groupIndex, int itemIndex, int dividerIndex, int offset, bool bRecycle)
        {
            FluxLogger.FatalP("[%d1] groupIndex:%d2 itemIndex:%d3 offset:%d4 bRecycle:%d5 ", list?.ID ?? default(uint), groupIndex, itemIndex, offset, System.Convert.ToInt32(bRecycle));
            bool hasFocus;
            if (layout == null)
            {
                return false;
            }

            layout.StopMotion("All");
            layout.GroupTitleHeightList.Clear();

            hasFocus = false;
            // Focus is cleared before the views are recycled or destroyed, so FocusManager never
            // holds a view that was removed. It is restored by index after the scroll.
            if (focusedItem?.ItemView?.HasFocus() == true)
            {
                hasFocus = true;
                Tizen.NUI.FocusManager.Instance.ClearFocus();
            }

            focusedItem = null;

            // With bRecycle, the children go back to the recycler for reuse. Without it, the
            // recycler, the children and the shared pool are all emptied, so every view is created
            // again.
            if (bRecycle)
            {
                if (childHelper != null)
                {
                    childHelper.RemoveAndRecycleItems(recycler);
                }
            }
            else
            {
                if (recycler != null)
                {
                    recycler.Clear();
                }

                if (childHelper != null)
                {
                    childHelper.Clear();
                }

                if (recyclerPool != null)
                {
                    recyclerPool.Clear();
                }
            }

            if (list != null)
            {
                if (list.AttachedTitle != null)
                {
                    list.AttachedTitle.Reset();
                }
            }

            layout.ScrollToPositionWithOffset(groupIndex, itemIndex, offset);

            FluxLogger.FatalP("[%d1] hasFocus:%d2", list?.ID ?? default(uint), System.Convert.ToInt32(hasFocus));
            if (hasFocus)
            {
                // Here itemIndex -1 selects the group title, and an itemIndex equal to
                // dividerIndex selects the divider (see GetLoadedItemView).
                var currFocusView = GetLoadedItemView(groupIndex, itemIndex, dividerIndex);
                FluxLogger.FatalP("[%d1] view:[%d2] %s1", list?.ID ?? default(uint), currFocusView?.ID ?? default(uint), 9999999L, 9999999L, 9999999L, currFocusView?.Name);
                if (currFocusView != null)
                {
                    Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(currFocusView);
                }
            }

            return true;
        }

        /// <summary>
        /// It is called when group was added.
        /// </summary>
        /// <param name="list">This is the inserted item in the list.</param>
        /// <param name="count">This is the number of elements to be added in the list.</param>
        /// <returns>This returns whether to add the element successes.</returns>
        internal bool OnGroupAdded(ScrollableBase list, int count)
        {
            ScrollableLayoutManager layout = list?.GetLayoutManager();
            if (layout == null || count < 0)
            {
                FluxLogger.WarnP("!!!!! Add group for %s1 count:%d1", count, 9999999L, 9999999L, 9999999L, 9999999L, ((Tizen.NUI.BaseHandle)list)?.GetTypeName());
                return false;
            }

            FluxLogger.InfoP("[%d1] count:%d2", list.ID, count);
            // Layout runs only when the last loaded child is visible, or when there are no
            // children, because only then can the new groups appear on screen.
            ScrollableItem lastItem = layout.GetChildAt(layout.GetChildCount() - 1);
            if (lastItem == null || layout.IsItemVisible(lastItem, false))
            {
                // Do layout all the children it take care of reusing, and try to avoid, a separate layout animation.
                layout.OnLayoutChildren(recycler);

                // Cleanup out the leak recycled views.
                childHelper.RemoveAndDestroyScraps(recycler);
            }

            return true;
        }

        /// <summary>
        /// It is called when group was removed.
        /// </summary>
        /// <param name="list">This is the inserted item in the list.</param>
        /// <param name="layout">This is the LayoutManager of the removed item.</param>
        /// <param name="groupIndex">Index of the group.</param>
        /// <param name="count">This is the number of elements to be removed in the list.</param>
        /// <returns>This returns whether to remove the element successes.</returns>
        internal bool OnGroupRemoved(ScrollableBase list, ScrollableLayoutManager layout, int groupIndex, int count)
        {
            if (layout == null)
            {
                return false;
            }

            // check for in display range
            ScrollableItem firstVisible = layout.FindFirstVisibleItem();
            // A removed group outside the range of visible groups needs no re-layout, and the
            // method returns false.
            if (firstVisible == null || groupIndex < firstVisible.GroupIndex)
            {
                return false;
            }

            ScrollableItem lastVisible = layout.FindLastVisibleItem();
            if (lastVisible == null || groupIndex > lastVisible.GroupIndex)
            {
                return false;
            }

            layout.StopMotion(ScrollableLayoutManager.MOTION_ALL);

            bool hasFocus = false;
            if (focusedItem?.ItemView?.HasFocus() == true)
            {
                hasFocus = true;
            }

            // remove all
            if (childHelper != null)
            {
                childHelper.RemoveAndRecycleItems(recycler);
            }

            // relocate focus
            int itemOffset = 0;
            // When the removed group was the last visible one, the offset is one full viewport
            // along the scroll axis.
            if (groupIndex >= lastVisible.GroupIndex)
            {
                itemOffset = (int)(layout.CanScrollHorizontally() ? layout.SizeWidth : layout.SizeHeight);
            }

            int focusItemIndex = 0;
            // If the removed group was at the end, the target becomes the last item of the new
            // last group. Otherwise item 0 of the group that now holds this index is used.
            if (groupIndex >= layout.GetGroupCount())
            {
                groupIndex = layout.GetGroupCount() - 1;
                focusItemIndex = layout.GetItemCount(groupIndex) - 1;
            }

            layout.ScrollToPositionWithOffset(groupIndex, focusItemIndex, itemOffset);

            FluxLogger.FatalP("[%d1] hasFocus:%d2", list?.ID ?? default(uint), System.Convert.ToInt32(hasFocus));
            if (hasFocus)
            {
                // Passing the item count as the third argument means a focusItemIndex equal to it
                // would resolve to the divider. Here it is always count - 1 or 0.
                var currFocusView = GetLoadedItemView(groupIndex, focusItemIndex, layout.GetItemCount(groupIndex));
                FluxLogger.FatalP("[%d1] view:[%d2] %s1", list?.ID ?? default(uint), currFocusView?.ID ?? default(uint), 9999999L, 9999999L, 9999999L, currFocusView?.Name);
                if (currFocusView != null)
                {
                    Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(currFocusView);
                }
            }

            layout.StopMotion(ScrollableLayoutManager.MOTION_ALL);
            return true;
        }

        /// <summary>
        /// It is called when title is changed.
        /// </summary>
        /// <param name="list">This is the inserted item in the list.</param>
        /// <param name="groupIndex">Index of the group.</param>
        /// <returns>This returns whether to change the element successes.</returns>
        internal bool OnTitleChanged(ScrollableBase list, int groupIndex)
        {
            Bridge mBridge = list?.GetBridge();
            if (mBridge == null)
            {
                return false;
            }

            if (list.AttachedTitle != null)
            {
                if (groupIndex == list.AttachedTitle.GroupIndex)
                {
                    list.AttachedTitle.UpdateTitleText(groupIndex, mBridge);
                }
            }

            // Get the title property in the layout.
            var titleProperty = new Dictionary<string, object>();
            mBridge.GetTitleTextProperty(groupIndex, titleProperty);

            // Update the title height.
            object unitHeight;
            // Only a boxed int is accepted; other numeric types leave the title height as it was.
            if (titleProperty.TryGetValue("UnitSizeHeight", out unitHeight))
            {
                int height;
                if (unitHeight is int)
                {
                    height = (int)unitHeight;

                    int titleHeight = DisplayMetrics.Instance.UnitToPixel(height);
                    list.GetLayoutManager()?.UpdateGroupTitleHeight(groupIndex, titleHeight);
                }
            }

            // Get the title view holder.
            ScrollableItem viewHolder = GetItem(groupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE);
            // A title that is not loaded has nothing to rebind, but the height above has already
            // been updated.
            if (viewHolder == null)
            {
                return true;
            }

            // Update the title view holder in the layout.
            object propertyText;
            // Text properties from the bridge take priority; a plain title string comes next, and
            // binding by user code is the last fallback.
            if (titleProperty.TryGetValue("Text", out propertyText))
            {
                (viewHolder?.ItemView as TextBox)?.SetProperty(titleProperty);
                return true;
            }

            // If the title string exists in the layout, show that string instead.
            string titleString = mBridge.GetTitleText(groupIndex);
            if (!string.IsNullOrEmpty(titleString))
            {
                // Update the title view holder using the string.
                TextBox titleBox = viewHolder?.ItemView as TextBox;
                if (titleBox != null)
                {
                    titleBox.Text = titleString;
                }

                return true;
            }

            // Update the title view holder from user code.
            if (viewHolder != null)
            {
                list.GetBridge().OnBindGroupTitle(viewHolder.ItemView, groupIndex);
            }
            return true;
        }

        /// <summary>
        /// Gets current loaded Item View.
        /// </summary>
        /// <param name="groupIndex">The value of the group index to obtain.</param>
        /// <param name="itemIndex">The value of the item index to obtain.</param>
        /// <param name="itemCount">The number of items in the list.</param>
        /// <returns>The element of the loaded list, or null if no matching view is loaded.</returns>
        internal Component GetLoadedItemView(int groupIndex, int itemIndex, int itemCount)
        {
            ScrollableItem viewHolder = null;
            // An itemIndex of -1 stands for the group title, and an itemIndex equal to itemCount
            // stands for the divider after the group's last item.
            if (itemIndex == -1)
            {
                viewHolder = GetItem(groupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE);
            }
            else if (itemIndex == itemCount)
            {
                viewHolder = GetItem(groupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_DIVIDER);
            }
            else
            {
                viewHolder = GetItem(groupIndex, itemIndex, ScrollableItem.Type.TYPE_ITEM_VIEW);
            }

            if (viewHolder?.ItemView != null)
            {
                return viewHolder.ItemView;
            }

            FluxLogger.ErrorP("Failed!! Get item groupIndex:%d1, itemIndex:%d2 returns %s1, itemCount: %d3", groupIndex, itemIndex, itemCount, 9999999L, 9999999L, viewHolder?.ItemViewType);
            return null;
        }

        /// <summary>
        /// Gets loaded view holder.
        /// </summary>
        /// <param name="groupIndex">The value of the group index to obtain.</param>
        /// <param name="itemIndex">The value of the item index to obtain.</param>
        /// <param name="itemType">The type of the item.</param>
        /// <returns>The viewHolder of the matching the group and item index..</returns>
        internal ScrollableItem GetItem(int groupIndex, int itemIndex, ScrollableItem.Type itemType)
        {
            return childHelper?.GetItem(groupIndex, itemIndex, itemType);
        }

        /// <summary>
        /// Gets the offset of the item from the top of the list.
        /// </summary>
        /// <param name="groupIndex">The value of the group index to obtain.</param>
        /// <param name="itemIndex">The value of the item index to obtain.</param>
        /// <param name="horizontal">List is horizontal scroll.</param>
        /// <param name="uiDirection">The direction of the UI element layout.</param>
        /// <param name="width">The width value of parent.</param>
        /// <returns>The offset value of item.</returns>
        internal int GetItemOffset(int groupIndex, int itemIndex, bool horizontal, UIDirection uiDirection, int width)
        {
            int offset = 0;

            ScrollableItem viewHolder = GetItem(groupIndex, itemIndex, ScrollableItem.Type.TYPE_ITEM_VIEW);
            if (viewHolder == null)
            {
                return offset;
            }

            if (horizontal)
            {
                // In right-to-left layout the offset is measured from the right edge of the
                // parent. For example, width 1920, X 100 and Width 300 give 1520.
                if (uiDirection == UIDirection.Rtl)
                {
                    offset = (int)(width - viewHolder.Rect.X - viewHolder.Rect.Width);
                }
                else
                {
                    offset = (int)viewHolder.Rect.X;
                }
            }
            else
            {
                offset = (int)viewHolder.Rect.Y;
            }

            return offset;
        }

        /// <summary>
        /// Reset old positions of all items.
        /// </summary>
        internal void ClearOldPositions()
        {
            int childCount = childHelper.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem child = childHelper.GetChildAt(i);
                // Each child forgets its previous index, so a later change does not compare
                // against stale positions.
                child.ClearOldItemIndex();
            }
        }

        /// <summary>
        /// Offset item positions of childHelper for inserting items.
        /// </summary>
        /// <param name="groupStart">The group index of insert items.</param>
        /// <param name="itemStart">The item index of insert items.</param>
        /// <param name="itemCount">The item count of insert items.</param>
        private void OffsetPositionForInsert(int groupStart, int itemStart, int itemCount)
        {
            int childCount = childHelper.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem child = childHelper.GetChildAt(i);
                if (child == null)
                {
                    continue;
                }

                if (child.GroupIndex != groupStart)
                {
                    continue;
                }

                // Items at the insert point or after it move up by itemCount. For example,
                // inserting 2 at index 4 turns index 4 into 6.
                if (child.ItemIndex < itemStart)
                {
                    continue;
                }

                child.OffsetItemIndex(itemCount, false);
            }
        }

        /// <summary>
        /// Offset item positions of childHelper for removing items.
        /// </summary>
        /// <param name="groupStart">The group index of removed items.</param>
        /// <param name="itemStart">The item index of removed items.</param>
        /// <param name="itemCount">The item count of removed items.</param>
        /// <param name="applyToPreLayout">Value to determine wethere apply to preLayout.</param>
        private void OffsetPositionForRemove(int groupStart, int itemStart, int itemCount, bool applyToPreLayout)
        {
            int positionEnd = itemStart + itemCount;

            int childCount = childHelper.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                ScrollableItem child = childHelper.GetChildAt(i);
                if (child == null)
                {
                    continue;
                }

                if (child.GroupIndex != groupStart)
                {
                    continue;
                }

                if (child.ItemIndex >= positionEnd)
                {
                    child.OffsetItemIndex(-itemCount, applyToPreLayout);
                    continue;
                }

                if (child.ItemIndex >= itemStart)
                {
                    // Each item in the removed range is marked removed and also offset by
                    // -itemCount. It is made dirty so that it is rebound if it is ever shown.
                    child.MarkRemovedAndOffsetItemIndex(itemStart - 1, -itemCount, applyToPreLayout);
                    child.IsDirty = true;
                    continue;
                }
            }
        }
    }
}
