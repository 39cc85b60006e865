/*
 * Supplies ScrollableItem wrappers for every kind of entry a scrollable list lays out: item views,
 * group titles, group dividers or gaps, group folders and item dividers. A request first looks for
 * an item scrapped at the same position during the current layout. Next it looks for a pooled item
 * of the same view type in the RecycledViewPool. Only then does it create a view through the
 * Bridge or the scrollable's Preset. The result is tagged with its group index, item index and
 * view type. ScrapView, UnscrapView and Clear manage the scrap list, and RecycleView unbinds items
 * into the pool or has them destroyed.
 */
using System.Collections.Generic;
using System;
using View = Tizen.NUI.BaseComponents.View;

namespace Tizen.TV.FLUX.Component
{
    internal class Recycler
    {
        private readonly ScrollableBase scrollableBase;
        /// <summary>
        /// View-type key for the plain spacer used when a group needs spacing but no visible
        /// divider. It keeps spacers apart from real dividers in the pool.
        /// </summary>
        private static readonly string TYPE_GROUP_GAP = "TYPE_GROUP_GAP";
        /// <summary>
        /// Items set aside during a layout pass so the same position can be handed back without
        /// rebinding. The ScrapContainer of each entry points back at this recycler.
        /// </summary>
        private readonly List<ScrollableItem> attachedScraps = new List<ScrollableItem>();
        /// <summary>
        /// Pool keyed by view type. While it is null, every pool lookup misses and every request
        /// creates a new view.
        /// </summary>
        private RecycledViewPool recyclerPool;
        /// <summary>
        /// When false, every item view handed out has IsTextEnlarge switched off on its TextBox
        /// descendants.
        /// </summary>
        internal bool TextEnlargeEnabled { get; set; } = true;
        internal bool AudioFeedbackEnabled { get; set; } = true;

        public Recycler(ScrollableBase recyclerView)
        {
            scrollableBase = recyclerView;
        }

        public void SetViewCacheSize(int viewCount)
        {
        }

        /// <summary>
        /// The itemType decides the path. Titles, dividers and folders go to their own builders;
        /// any other value is treated as a regular item view. Out-of-range group or item indexes,
        /// or a missing bridge, return null.
        /// </summary>
        public ScrollableItem GetViewForPosition(int groupIndex, int itemIndex, int itemType)
        {
            if (itemType == (int)ScrollableItem.Type.TYPE_GROUP_TITLE)
            {
                return GetTitleForGroup(groupIndex);
            }
            else if (itemType == (int)ScrollableItem.Type.TYPE_ITEM_DIVIDER)
            {
                return GetDividerForItem(groupIndex, itemIndex);
            }
            else if (itemType == (int)ScrollableItem.Type.TYPE_GROUP_DIVIDER)
            {
                return GetDividerForGroup(groupIndex);
            }
            else if (itemType == (int)ScrollableItem.Type.TYPE_GROUP_FOLDER)
            {
                return GetFolderForGroup(groupIndex);
            }

            Bridge bridge = scrollableBase?.GetBridge();
            if (bridge == null) return null;
            if (groupIndex < 0 || groupIndex >= bridge.GetGroupCount()) return null;
            if (itemIndex < 0 || itemIndex >= bridge.GetItemCount(groupIndex)) return null;

            string itemViewType = bridge.GetItemViewType(groupIndex, itemIndex);
            // The scrap is matched on LayoutGroupIndex and LayoutItemIndex together with the item
            // type.
            ScrollableItem item = FindFromAttachedScraps(groupIndex, itemIndex, ScrollableItem.Type.TYPE_ITEM_VIEW);

            if (item != null)
            {
                // A clean scrap is returned as is, with no rebind. A dirty scrap of the same view
                // type is rebound in place. A dirty scrap of another type is dropped and
                // destroyed, and the pool or creation path takes over.
                if (!item.IsDirty)
                {
                    return item;
                }
                else if (item.ItemViewType == itemViewType)
                {
                    bridge.OnBindItemView(item.ItemView, groupIndex, itemIndex);
                    item.IsDirty = false;
                    return item;
                }
                UnscrapView(item);
                scrollableBase.GetChildHelper()?.RemoveAndDestroyView(item);
            }
            // The pool is searched by the bridge's view type, so a recycled view always matches
            // the type the bridge expects.
            item = recyclerPool?.GetRecycledView(itemViewType);

            if (item == null)
            {
                FluxLogger.InfoP("OnCreateItemView");
                Component itemView = bridge.OnCreateItemView(itemViewType);
                if (itemView == null)
                {
                    FluxLogger.ErrorP("Item %d1,%d2 view is null !!", groupIndex, itemIndex);
                    return null;
                }
                itemView.PointingBehavior = scrollableBase.PointingBehavior;
                // During a long-press repeat in a direction this layout resolves, fast-scroll
                // items also require LongPressMotionEnabled. Otherwise the scrollable's flag is
                // copied directly.
                if (RepeatKeyManager.Instance.LongPressedForScrollBase
                    && ScrollableUtil.ShouldResolve(scrollableBase.GetLayoutManager(),
                    ScrollableUtil.GetFocusDirection(RepeatKeyManager.Instance.KeyPressedName)))
                {
                    itemView.IsItemForFastScroll = scrollableBase.IsItemForFastScroll && scrollableBase.LongPressMotionEnabled;
                }
                else
                {
                    itemView.IsItemForFastScroll = scrollableBase.IsItemForFastScroll;
                }

                item = new ScrollableItem(itemView, ScrollableItem.Type.TYPE_ITEM_VIEW);
            }

            FluxLogger.InfoP("OnBindItemView");
            // Pooled and newly created views are always bound here. Only the scrap path above can
            // skip binding.
            bridge.OnBindItemView(item.ItemView, groupIndex, itemIndex);
            Component itemViewComponent = item.ItemView;
            if (itemViewComponent != null)
            {
                if (string.IsNullOrEmpty(itemViewComponent.Name))
                {
                    // Example: group 2, item 5 gets "ItemView2-5". A name set by the bridge is
                    // kept.
                    itemViewComponent.Name = "ItemView" + groupIndex + "-" + itemIndex;
                }
                // A nonzero unit size pins the resize policy to Fixed, unless the view asked to
                // match its parent.
                if (itemViewComponent.UnitSizeWidth != 0 && itemViewComponent.LayoutParam.WidthResizePolicy != ResizePolicyTypes.MatchParent)
                {
                    itemViewComponent.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
                }
                if (itemViewComponent.UnitSizeHeight != 0 && itemViewComponent.LayoutParam.HeightResizePolicy != ResizePolicyTypes.MatchParent)
                {
                    itemViewComponent.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
                }
                itemViewComponent.AutoFocusRoundingOffEnabled = true;
                itemViewComponent.AudioFeedbackEnabled = AudioFeedbackEnabled;
                ScrollableInfo info = scrollableBase?.GetScrollableInfo();
                if (info != null)
                {
                    // set longpress
                    itemViewComponent.LongPressMotionType = info.LongPressMotionType;
                    itemViewComponent.LongPressed = info.LongPressMode;
                    // Edit mode turns off touch, tap and touch long-press input on the item.
                    itemViewComponent.InputEnabler["Touch"] = !scrollableBase.EditModeEnabled;
                    itemViewComponent.InputEnabler["Tap"] = !scrollableBase.EditModeEnabled;
                    itemViewComponent.InputEnabler["TouchLongPress"] = !scrollableBase.EditModeEnabled;
                }
                if (!TextEnlargeEnabled)
                {
                    UpdateTextEnlargeSpec(itemViewComponent);
                }
            }

            // Position and type are written last, so a reused item always carries the values of
            // its new position.
            item.GroupIndex = groupIndex;
            item.ItemIndex = itemIndex;
            item.ItemViewType = itemViewType;

            return item;
        }

        /// <summary>
        /// Detaches the holder from the scrap list and clears its old index. Holders pending
        /// removal go no further. When forceRecycle is false and the pool already holds at least
        /// SpanCount views of that type, the holder is destroyed instead. Example: SpanCount 4 with
        /// 4 pooled "card" views destroys a fifth. A null pool or layout manager makes that
        /// comparison false, so the unbind-and-pool branch runs.
        /// </summary>
        public void RecycleView(ScrollableItem holder, bool forceRecycle = true)
        {
            holder.ScrapContainer = null;
            holder.ClearOldItemIndex();
            if (!holder.PendingRemove)
            {
                if (!forceRecycle &&
                    recyclerPool?.GetRecycledViewsCount(holder.ItemViewType) >= scrollableBase?.GetLayoutManager()?.SpanCount)
                {
                    scrollableBase?.DispatchChildDestroyed(holder);
                }
                else
                {
                    Bridge bridge = scrollableBase?.GetBridge();
                    bridge?.OnUnBindItemView(holder.ItemViewType, holder.ItemView);
                    recyclerPool?.PutRecycledView(holder);
                }
            }
        }

        public int GetScrapCount()
        {
            return attachedScraps.Count;
        }

        public ScrollableItem GetScrapViewAt(int index)
        {
            return attachedScraps[index];
        }

        /// <summary>
        /// Empties the list without resetting the ScrapContainer of the items it held.
        /// </summary>
        public void Clear()
        {
            attachedScraps.Clear();
        }

        /// <summary>
        /// ScrapView and UnscrapView keep the list and each item's ScrapContainer in step.
        /// </summary>
        internal void ScrapView(ScrollableItem holder)
        {
            attachedScraps.Add(holder);
            holder.ScrapContainer = this;
        }

        internal void UnscrapView(ScrollableItem holder)
        {
            attachedScraps.Remove(holder);
            holder.ScrapContainer = null;
        }

        internal void SetRecycledViewPool(RecycledViewPool pool)
        {
            recyclerPool = pool;
        }

        internal RecycledViewPool GetRecycledViewPool()
        {
            return recyclerPool;
        }

        /// <summary>
        /// Linear scan returning the first match; NO_INDEX is passed as the item index for
        /// group-level entries.
        /// </summary>
        private ScrollableItem FindFromAttachedScraps(int groupIndex, int itemIndex, ScrollableItem.Type itemType)
        {
            for (int i = 0; i < attachedScraps.Count; ++i)
            {
                ScrollableItem item = attachedScraps[i];
                if (item != null && item.LayoutGroupIndex == groupIndex && item.LayoutItemIndex == itemIndex
                    && item.ItemType == itemType)
                {
                    return item;
                }
            }

            return null;
        }
        /// <summary>
        /// A scrapped title for the group is returned without rebinding. An empty title type from
        /// the bridge falls back to the enum name, which also keys the pool.
        /// </summary>
        private ScrollableItem GetTitleForGroup(int groupIndex)
        {
            Bridge bridge = scrollableBase?.GetBridge();
            if (bridge == null) return null;
            if (groupIndex < 0 || groupIndex >= bridge.GetGroupCount()) return null;
            string title_type = bridge.GetGroupTitleType(groupIndex);
            if (string.IsNullOrEmpty(title_type))
            {
                title_type = ScrollableItem.Type.TYPE_GROUP_TITLE.ToString();
            }

            ScrollableItem item = FindFromAttachedScraps(groupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_TITLE);
            if (item != null)
                return item;

            Dictionary<string, object> propertyDic = new Dictionary<string, object>();
            string text = null;
            item = recyclerPool?.GetRecycledView(title_type);
            if (item == null)
            {
                // Creation is given the bridge's raw title type, not the enum-name fallback.
                Component groupTitleView = bridge.OnCreateGroupTitle(bridge.GetGroupTitleType(groupIndex));
                groupTitleView?.UpdateLayout();
                // With no bridge-made title, a "ShowOnlyFocused" value of true or an absent text
                // means no title at all. Otherwise the Preset's default title view is used.
                if (groupTitleView == null)
                {
                    bridge.GetTitleTextProperty(groupIndex, propertyDic);

                    if (propertyDic.TryGetValue("ShowOnlyFocused", out object titletextShow))
                    {
                        if ((titletextShow is bool showOnlyFocused ? showOnlyFocused : false))
                        {
                            return null;
                        }
                    }
                    //Text is mandatory property
                    if (!propertyDic.TryGetValue("Text", out object titleText) || titleText == null)
                    {
                        text = bridge.GetTitleText(groupIndex);
                        if (string.IsNullOrEmpty(text))
                        {
                            return null;
                        }
                    }
                    groupTitleView = scrollableBase.Preset?.OnCreateGroupTitle();
                    if (groupTitleView == null)
                    {
                        FluxLogger.ErrorP("Group %d1 title view is null !!", groupIndex);
                        return null;
                    }
                }


                item = new ScrollableItem(groupTitleView, ScrollableItem.Type.TYPE_GROUP_TITLE);
            }

            if (item != null)
            {
                item.ItemView.Name = "GroupTitle" + groupIndex;

                // Binding priority: a non-empty property dictionary is applied if the view is a
                // TextBox. Otherwise a non-empty title text is set. Otherwise the bridge binds the
                // view itself.
                propertyDic.Clear();
                bridge.GetTitleTextProperty(groupIndex, propertyDic);
                if (propertyDic.Count != 0)
                {
                    ((item.ItemView as TextBox))?.SetProperty(propertyDic);
                }
                else if (!string.IsNullOrEmpty((text = bridge.GetTitleText(groupIndex))))
                {
                    TextBox titleTextBox = item.ItemView as TextBox;
                    if (titleTextBox != null)
                    {
                        titleTextBox.Text = text;
                    }
                }
                else
                {
                    bridge.OnBindGroupTitle(item.ItemView, groupIndex);
                }
                item.GroupIndex = groupIndex;
                item.ItemIndex = ScrollableItem.NO_INDEX;
                item.ItemViewType = title_type;
            }

            return item;
        }

        /// <summary>
        /// The last group gets a divider only when looping is on and there is more than one group,
        /// so that a divider separates it from the first. Example: with 3 groups, group 2 gets none
        /// when looping is off.
        /// </summary>
        private ScrollableItem GetDividerForGroup(int groupIndex)
        {
            Bridge bridge = scrollableBase?.GetBridge();
            if (bridge == null) return null;
            if (groupIndex < 0 ||
                groupIndex >= bridge.GetGroupCount() ||
                (groupIndex == bridge.GetGroupCount() - 1 && (!scrollableBase.LoopEnabled || bridge.GetGroupCount() == 1)))
                return null;

            // A group gets nothing when it needs no divider and GroupDividerSpace is 0. With a
            // nonzero space, an empty Component acts as a gap.
            if (!bridge.IsNeedGroupDivider(groupIndex) && scrollableBase.GroupDividerSpace == 0)
                return null;

            string display_type;
            if (bridge.IsNeedGroupDivider(groupIndex))
            {
                display_type = ScrollableItem.Type.TYPE_GROUP_DIVIDER.ToString();
            }
            else
            {
                display_type = TYPE_GROUP_GAP;
            }

            // Gaps and real dividers share the item type, so a scrap is reused only if its view
            // type matches the one chosen now.
            ScrollableItem item = FindFromAttachedScraps(groupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_DIVIDER);
            if (item != null && item.ItemViewType == display_type)
                return item;

            item = recyclerPool?.GetRecycledView(display_type);
            if (item == null)
            {
                Component groupDivider = null;
                if (bridge.IsNeedGroupDivider(groupIndex))
                {
                    groupDivider = scrollableBase.Preset?.OnCreateGroupDivider(groupIndex);
                    if (groupDivider == null)
                    {
                        FluxLogger.ErrorP("Group %d1 divider view is null !!", groupIndex);
                        return null;
                    }
                }
                else
                {
                    groupDivider = new Component();
                }
                item = new ScrollableItem(groupDivider, ScrollableItem.Type.TYPE_GROUP_DIVIDER);
            }

            item.ItemView.Name = "GroupDivider" + groupIndex;

            Dictionary<string, object> propertyDic = new Dictionary<string, object>();
            bridge.GetGroupDividerProperty(groupIndex, propertyDic);
            // Supplied properties decide the sizing: a given unit size becomes Fixed and a missing
            // one becomes MatchParent. With no properties, the existing policies stay as they are.
            if (propertyDic.Count != 0)
            {
                item.ItemView.SetProperty(propertyDic);
                if (propertyDic.TryGetValue("UnitSizeHeight", out _))
                {
                    item.ItemView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
                }
                else
                {
                    item.ItemView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
                }

                if (propertyDic.TryGetValue("UnitSizeWidth", out _))
                {
                    item.ItemView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
                }
                else
                {
                    item.ItemView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                }
            }

            item.GroupIndex = groupIndex;
            item.ItemIndex = ScrollableItem.NO_INDEX;
            item.ItemViewType = display_type;

            return item;
        }

        /// <summary>
        /// Only foldable groups get a folder. The folder is bound on every call that does not hit
        /// the scrap, and its name is set only when it is created.
        /// </summary>
        private ScrollableItem GetFolderForGroup(int groupIndex)
        {
            Bridge bridge = scrollableBase?.GetBridge();
            if (bridge == null) return null;
            if (groupIndex < 0 || groupIndex >= bridge.GetGroupCount()) return null;
            if (!bridge.IsGroupFoldable(groupIndex)) return null;

            string fold_type = ScrollableItem.Type.TYPE_GROUP_FOLDER.ToString();

            ScrollableItem item = FindFromAttachedScraps(groupIndex, ScrollableItem.NO_INDEX, ScrollableItem.Type.TYPE_GROUP_FOLDER);
            if (item != null)
                return item;
            item = recyclerPool?.GetRecycledView(fold_type);
            if (item == null)
            {
                Component foldView = bridge.OnCreateGroupFolder(groupIndex);
                if (foldView == null)
                {
                    FluxLogger.ErrorP("Folder %d1 view is null !!", groupIndex);
                    return null;
                }
                foldView.Name = "GroupFolder" + groupIndex;

                item = new ScrollableItem(foldView, ScrollableItem.Type.TYPE_GROUP_FOLDER);
            }

            bridge.OnBindGroupFolder(item.ItemView, groupIndex);
            item.GroupIndex = groupIndex;
            item.ItemIndex = ScrollableItem.NO_INDEX;
            item.ItemViewType = fold_type;

            return item;
        }

        /// <summary>
        /// The last item of a group gets a divider only when looping is on and there is a single
        /// group. Example: with 5 items, item 4 gets one only in a looping one-group list.
        /// </summary>
        private ScrollableItem GetDividerForItem(int groupIndex, int itemIndex)
        {
            Bridge bridge = scrollableBase?.GetBridge();
            if (bridge == null) return null;
            if (groupIndex < 0 || groupIndex >= bridge.GetGroupCount()) return null;
            if (itemIndex < 0 ||
                itemIndex >= bridge.GetItemCount(groupIndex) ||
                (itemIndex == bridge.GetItemCount(groupIndex) - 1 && (!scrollableBase.LoopEnabled || bridge.GetGroupCount() > 1))) return null;

            if (!bridge.IsNeedItemDivider(groupIndex, itemIndex)) return null;

            string display_type = ScrollableItem.Type.TYPE_ITEM_DIVIDER.ToString();

            ScrollableItem item = FindFromAttachedScraps(groupIndex, itemIndex, ScrollableItem.Type.TYPE_ITEM_DIVIDER);
            if (item != null)
                return item;
            item = recyclerPool?.GetRecycledView(display_type);
            if (item == null)
            {
                // The Preset creates item dividers per group, so the item index does not influence
                // which view is made.
                Divider itemDivider = scrollableBase.Preset?.OnCreateItemDivider(groupIndex);
                if (itemDivider == null)
                {
                    FluxLogger.ErrorP("Item %d1-%d2 divider view is null !!", groupIndex, itemIndex);
                    return null;
                }

                item = new ScrollableItem(itemDivider, ScrollableItem.Type.TYPE_ITEM_DIVIDER);
            }

            item.ItemView.Name = "ItemDivider" + groupIndex + "-" + itemIndex;

            Dictionary<string, object> propertyDic = new Dictionary<string, object>();
            bridge.GetItemDividerProperty(groupIndex, itemIndex, propertyDic);
            // Same sizing rule as group dividers: a given unit size becomes Fixed, a missing one
            // becomes MatchParent, and an empty dictionary leaves sizing untouched.
            if (propertyDic.Count != 0)
            {
                item.ItemView.SetProperty(propertyDic);
                if (propertyDic.TryGetValue("UnitSizeHeight", out _))
                {
                    item.ItemView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
                }
                else
                {
                    item.ItemView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
                }

                if (propertyDic.TryGetValue("UnitSizeWidth", out _))
                {
                    item.ItemView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
                }
                else
                {
                    item.ItemView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                }
            }

            item.GroupIndex = groupIndex;
            item.ItemIndex = itemIndex;
            item.ItemViewType = display_type;

            return item;
        }

        /// <summary>
        /// Walks the whole subtree depth first and switches off enlargement on every TextBox.
        /// Children that are not ComponentBase become null, and the recursion ends there.
        /// </summary>
        internal void UpdateTextEnlargeSpec(FluxView parent)
        {
            if (parent != null)
            {
                foreach (View child in parent.Children)
                {
                    TextBox textNode = child as TextBox;
                    if (textNode != null)
                    {
                        textNode.IsTextEnlarge = false;
                        FluxLogger.InfoP("%s1:%s2,%s3, text.IsTextEnlarge:%d1", Convert.ToInt32(textNode.IsTextEnlarge), 9999999L, 9999999L, 9999999L, 9999999L, textNode.GetType()?.Name, textNode.Name, textNode.Text);
                    }
                    UpdateTextEnlargeSpec(child as ComponentBase);  //Recursively update
                }
            }
        }
    }
}
