using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Bridge is an abstract class. The Bridge is used like that
    /// 1. Developer inheirts it, and make own Bridge class.
    /// 2. Developer implements the virtual methods.
    /// 3. Developer set the Bridge object to ScrollableView object by calling SetItemTemplate().
    /// </summary>
    public abstract class Bridge
    {
        /// <summary>
        /// Each event type packs its arguments into ItemEventArgs.param. Insert and Remove use
        /// group, item, count and motion flag. Change uses group, item and count. Move uses group,
        /// from and to. Reset uses the recycle flag. ResetTo uses group, item and offset.
        /// TitleChange uses group. AddNewGroup uses count. RemoveGroup uses group and count.
        /// </summary>
        internal enum ItemEventTypes
        {
            Insert,
            Remove,
            Move,
            Change,
            Reset,
            ResetTo,
            TitleChange,
            AddNewGroup,
            RemoveGroup
        }

        internal class ItemEventArgs:EventArgs
        {
            public ItemEventTypes EventType{ get; set;}
            /// <summary>
            /// Every event gets its own four-slot array. Slots a type does not use stay 0, and bool
            /// flags are stored as 1 or 0.
            /// </summary>
            public int[] param = new int[4];
        }

        /// <summary>
        /// Group dividers are on by default and item dividers are off. These are the values the
        /// default IsNeedGroupDivider and IsNeedItemDivider return.
        /// </summary>
        internal bool GroupDividerEnabled { get; set;} = true;
        internal bool ItemDividerEnabled { get; set; } = false;

        /// <summary>
        /// The ScrollableView subscribes here. With no subscriber, the Notify methods build their
        /// args and nothing else happens.
        /// </summary>
        private EventHandler<ItemEventArgs> itemEventHandlers;

        /// <summary>
        /// An event that is raised when scrollable item is changed.
        /// The ScrollableView refreshes the conteiner's item when the event are raised.
        /// The EventArgs has how item is changed.
        /// </summary>
        internal event EventHandler<ItemEventArgs> ItemEvent
        {
            add
            {
                itemEventHandlers += value;
            }
            remove
            {
                itemEventHandlers -= value;
            }
        }


        /// <summary>
        /// A method to get new view for scrollable item.
        /// Similar to Android's Adapter class' Create_ViewHolder method.
        /// </summary>
        /// <param name="viewType">The item view type that is defined by GetItemViewType()</param>
        /// <returns>An UIComponet that be used by a content of ScrollableItem.</returns>
        public abstract Component OnCreateItemView(string viewType);

        /// <summary>
        /// A method to bind data to a item view that is created by OnCreateItemVew()
        /// Similar to Android's Adapter class' Bind_ViewHolder method.
        /// </summary>
        /// <param name="itemView">An view that will be updated for data</param>
        /// <param name="groupIndex">An item's group index</param>
        /// <param name="itemIndex">An item's index</param>
        /// <remarks>
        /// This method is called whenever an item is visible.
        /// In the other word, the item was not in the View Port while the ScrollableView was scrolled,
        /// the item view will be updated by this method.
        /// </remarks>
        public abstract void OnBindItemView(Component itemView, int groupIndex, int itemIndex);

        /// <summary>
        /// A method to destory the item view that is created by OnCreateItemVew()
        /// </summary>
        /// <param name="itemView">An item view that will be destory</param>
        /// <remarks>
        /// This method is called whenever an item is not visible.
        /// In the other word, the item was out of the View Port while the ScrollableView was scrolled,
        /// the item view that is created by OnCreateItemVew() will be destory by this method.
        /// To prevent memory leak, the view must be destroy in this method.
        /// </remarks>
        public abstract void OnDestroyItemView(Component itemView);

        /// <summary>
        /// A method to get the item view type.
        /// Similar to Android's Adapter class' GetItemViewType method.
        /// </summary>
        /// <param name="groupIndex">An item's group index</param>
        /// <param name="itemIndex">An item's index</param>
        /// <returns>The item view type</returns>
        /// <remarks>
        /// The item view type is reuired item size. because Each item view can have different size.
        /// if implement GetItemSize method, can return diffrent string type according to group and item index.
        /// Return same string type in same case.
        /// </remarks>
        public virtual string GetItemViewType(int groupIndex, int itemIndex)
        {
            return "Undefined";
        }

        /// <summary>
        /// A method to Unbind item view.
        /// </summary>
        /// <param name="itemViewType">view type as return of GetItemViewType().</param>
        /// <param name="itemView">The item view to be unbind. created by OnCreateItemView method</param>
        /// <remarks>
        /// The item view to be unbind and remove from Scrollable Item.
        /// And the item view can be reused by OnBindItemView method after rebind.
        /// If Scrollable View set item view cache size as non-zero, the item view is added to cache instead of be destoryed by OnDestroyItemView().
        /// Use the indentifier to distiguish each different item view in OnUnBindItemView method.
        /// Reset the item view's attributes like attach, state, position of items. Those attributes are set in OnBindItemView method and may not changed after bind specific item to SplitView.
        /// </remarks>
        public virtual void OnUnBindItemView(string itemViewType, Component itemView)
        {
        }

        /// <summary>
        /// A method to get specific item view's scale factor. The item rect size is item view rect size * scale factor of each state.
        /// The specific item is a group index - item index pair. Return UnitSize class. null - method is ignored and use each item view's size and item scale factor by state.
        /// </summary>
        /// <param name="groupIndex">the specific item's group index.</param>
        /// <param name="itemIndex">the specific item's item index.</param>
        /// <param name="state">state to get scale factor as string. It's one of State.Normal, State.Selected(_Pressed), State.Focusd(_Pressed)</param>        
        /// <returns>scale factor as each item's state.</returns>
        public virtual UnitSize GetItemSize(int groupIndex, int itemIndex, string state)
        {
            return null;
        }

        /// <summary>
        /// A method to get the reminder view of a specific item.
        /// </summary>
        /// <param name="groupIndex"> the specific item's group index.</param>
        /// <param name="itemIndex"> the specific item's item index.</param>
        /// <param name="itemView"> the item view of the specific item.</param>
        /// <returns>The reminder view. By default the given item view.</returns>
        public virtual Component GetReminderView(int groupIndex, int itemIndex,Component itemView)
        {
            return itemView;
        }

        /// <summary>
        /// A method will be called when an item is moved.
        /// </summary>
        /// <param name="groupIndex">The group index of the moved item</param>
        /// <param name="fromIndex">An index to move from</param>
        /// <param name="toIndex">An index to move to</param>
        public virtual void OnItemMoved(int groupIndex, int fromIndex, int toIndex)
        {
        }

        /// <summary>
        /// A method will be called when item view is attached to window.
        /// </summary>
        /// <param name="itemView">An item view that attached to window.</param>
        /// <remarks>
        /// The Bridge inharit class can override this method to define specific action when item view attached to window.
        /// </remarks>
        public virtual void OnViewAttachedToWindow(Component itemView)
        {
        }

        /// <summary>
        /// A method will be called when item view is detached from window.
        /// </summary>
        /// <param name="itemView">An item view that detached from window.</param>
        /// <remarks>
        /// The Bridge inharit class can override this method to define specific action when item view detached from window.
        /// </remarks>
        public virtual void OnViewDetachedFromWindow(Component itemView)
        {
        }

        /// <summary>
        /// Same as OnCreateItemView(), this method is called when user need to create a group title view.
        /// </summary>
        /// <param name="titleType">The group type to identify the group title view type</param>
        /// <returns>The created group title view</returns>
        public virtual Component OnCreateGroupTitle(string titleType)
        {
            return null;
        }

        /// <summary>
        /// Same as OnBindItemView(), this method is called when user need to bind a group title view.
        /// </summary>
        /// <param name="titleView">The title view to bind</param>
        /// <param name="groupIndex">The group index which the title view is to be bind.</param>
        public virtual void OnBindGroupTitle(Component titleView, int groupIndex)
        {
        }

        /// <summary>
        /// Same as GetItemViewType(), this method is called when user need to get the group title view type.
        /// </summary>
        /// <param name="groupIndex">The group index of the title view</param>
        /// <returns>The group ttile view type to craete</returns>
        public virtual string GetGroupTitleType(int groupIndex)
        {
            return null;
        }

        /// <summary>
        /// Fills propertyMap with TextBox property names and values for a group title. The "Text"
        /// key decides whether the map is applied to the attached title. A bool "ShowOnlyFocused"
        /// key makes the title follow the focused group.
        /// </summary>
        public virtual void GetTitleTextProperty(int groupIndex, Dictionary<string, object> propertyMap)
        {
        }

        /// <summary>
        /// Still read as a fallback when GetTitleTextProperty supplies no "Text" key.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("GetTitleText is deprecated, please use GetTitleTextProperty for that.")]
        public virtual string GetTitleText(int groupIndex)
        {
            return null;
        }

        /// <summary>
        /// A method called to group is need divider
        /// </summary>
        /// <param name="groupIndex">The group index of the divider view</param>
        /// <returns>True if need</returns>
        /// <remarks>
        /// Same as GroupTitle, this method may need only when groupFolder is not Enable.
        /// </remarks>
        public virtual bool IsNeedGroupDivider(int groupIndex)
        {
            return GroupDividerEnabled;
        }

        /// <summary>
        /// A method called to get group divider property.
        /// </summary>
        /// <param name="groupIndex"> The group index of the divider view</param>
        /// <param name="propertyMap">A map of string,object </param>
        /// <remarks>
        /// If user implmeneted this method, SplitView load divider view using textbox with given property.
        /// otherwise, SplitView load divider view using given divider style of scrollable view.
        /// The key string is about property name of TextBox, and the object is the property value.
        /// Those will be set when TextBox is bind for divider.
        /// The text will be shown at front of group titile when ShowOnlyFocused property is false.
        /// The front of the title means the left on horizontal direction and top on vertical direction.
        /// And if it use more then one item per page, the divider is increase width as larger divider's width.
        /// </remarks>
        public virtual void GetGroupDividerProperty(int groupIndex, Dictionary<string,object> propertyMap)
        {
        }

        /// <summary>
        /// A method to check item is need divider.
        /// </summary>
        /// <param name="groupIndex">The group index of the item</param>
        /// <param name="itemIndex">The itme index of the item</param>
        /// <returns>True if need divider on item</returns>
        /// <remarks>
        /// The method is available when ”ItemDividerEnabled“ property is true
        /// </remarks>
        public virtual bool IsNeedItemDivider(int groupIndex, int itemIndex)
        {
            return ItemDividerEnabled;
        }

        /// <summary>
        /// A method to get the property of item divider.
        /// </summary>
        /// <param name="groupIndex">The group index of the item</param>
        /// <param name="itemIndex">The itme index of the item</param>
        /// <param name="propertyMap">A property map to get divider</param>
        public virtual void GetItemDividerProperty(int groupIndex, int itemIndex, Dictionary<string, object> propertyMap)
        {
        }

        /// <summary>
        /// Diffirently by each Bridge object, the Group folder is can not enable due to user's intention.
        /// This method can return the enable state as Android's hasStableIds equivalent value
        /// </summary>
        /// <param name="groupIndex">Index of the group</param>
        /// <returns>True if the view of the group need to divide</returns>
        internal virtual bool IsGroupFoldable(int groupIndex)
        {
            return false;
        }

        /// <summary>
        /// Called only when userGroupFolder is Enable.
        /// Same as OnCreateItemView(), this method is called when user need to create a group folder view.
        /// </summary>
        /// <param name="groupIndex">The group index of the group folder view</param>
        /// <returns>The created group folder view</returns>
        internal virtual Component OnCreateGroupFolder(int groupIndex)
        {
            return null;
        }

        /// <summary>
        /// Called only when the useGroupFolder is Enable.
        /// Same as OnCreateItemView(), this method is called when user need to bind a group folder view.
        /// </summary>
        /// <param name="groupFolder">The folder view to bind</param>
        /// <param name="groupIndex">The group index which the title view is to be bind.</param>
        internal virtual void OnBindGroupFolder(Component groupFolder, int groupIndex)
        {
        }

        /// <summary>
        /// A method to get the group count.
        /// </summary>
        /// <returns>A number of group</returns>
        public abstract int GetGroupCount();

        /// <summary>
        /// A method to get item count of a group.
        /// </summary>
        /// <param name="groupIndex">An index of the group</param>
        /// <returns>The count of item</returns>
        public abstract int GetItemCount(int groupIndex);

        /// <summary>
        /// An method to get total count of items.
        /// </summary>
        /// <returns>The total count of items in all groups</returns>
        public int GetTotalCount()
        {
            // Sums every group's count, calling GetItemCount once per group. For example, groups
            // of 3, 0 and 5 give 8.
            int total = 0;

            int groupcount = GetGroupCount();
            for (int i = 0; i < groupcount; i++)
            {
                total = total + GetItemCount(i);
            }
            return total;
        }

        /// <summary>
        /// A method to notify the ScrollableView the item is added to end of the group
        /// </summary>
        /// <param name="groupIndex">An specific group to add item </param>
        /// <param name="count">A number of adding the item.</param>
        public void NotifyDataAdded(int groupIndex, int count = 1)
        {
            // The items are already in the data, so they start at the group's count less the count
            // added. For example, a group of 5 gains 2: the data reports 7 and the index is 5.
            NotifyDataInserted(groupIndex, GetItemCount(groupIndex) - count, count);
        }

        /// <summary>
        /// A method to notify the ScrollableView the item id added to specific place.
        /// </summary>
        /// <param name="groupIndex">An specific group to insert item </param>
        /// <param name="itemIndex">An index to insert item</param>
        /// <param name="count">A number of inserting item</param>
        public void NotifyDataInserted(int groupIndex, int itemIndex, int count = 1)
        {
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.Insert
            };
            args.param[0] = groupIndex;
            args.param[1] = itemIndex;
            args.param[2] = count;
            // This overload never asks for the insert motion.
            args.param[3] = Convert.ToInt32(false);

            OnItemEvent(this, args);
        }

        /// <summary>
        /// A method to notify the ScrollableView the item id added to specific place.
        /// </summary>
        /// <param name="groupIndex">An specific group to insert item </param>
        /// <param name="itemIndex">An index to insert item</param>
        /// <param name="motionEnabled">Whether a flag to do predefined motion on inserting or not</param>
        public void NotifyDataInserted(int groupIndex, int itemIndex, bool motionEnabled)
        {
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.Insert
            };
            args.param[0] = groupIndex;
            args.param[1] = itemIndex;
            // The motion overload always reports exactly one item.
            args.param[2] = 1;
            args.param[3] = Convert.ToInt32(motionEnabled);

            OnItemEvent(this, args);
        }

        /// <summary>
        /// A method to notify the ScrollableView the item id removed.
        /// </summary>
        /// <param name="groupIndex">An specific group is removed item</param>
        /// <param name="itemIndex">An index to be removed</param>
        /// <param name="count">A number of removing item</param>
        public void NotifyDataRemoved(int groupIndex, int itemIndex, int count = 1)
        {
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.Remove
            };
            args.param[0] = groupIndex;
            args.param[1] = itemIndex;
            args.param[2] = count;
            // Unlike insertion, removal without an explicit flag asks for the motion.
            args.param[3] = Convert.ToInt32(true);

            OnItemEvent(this, args);
        }

        /// <summary>
        /// A method to notify the ScrollableView the item id removed.
        /// </summary>
        /// <param name="groupIndex">An specific group is removed item</param>
        /// <param name="itemIndex">An index to be removed</param>
        /// <param name="count">A number of removing item</param>
        /// <param name="motionEnabled">Whether a flag to do predefined motion on removing or not</param>
        public void NotifyDataRemoved(int groupIndex, int itemIndex, int count, bool motionEnabled)
        {
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.Remove
            };
            args.param[0] = groupIndex;
            args.param[1] = itemIndex;
            args.param[2] = count;
            args.param[3] = Convert.ToInt32(motionEnabled);

            OnItemEvent(this, args);
        }
        /// <summary>
        /// A method to notify the ScrollableView the item id changed.
        /// </summary>
        /// <param name="groupIndex">An specific group is changed item</param>
        /// <param name="itemIndex">An index to be changed</param>
        /// <param name="count">A number of changing item</param>
        public void NotifyDataChanged(int groupIndex, int itemIndex, int count = 1)
        {
            // Change leaves param[3] at 0, because it has no motion flag.
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.Change
            };
            args.param[0] = groupIndex;
            args.param[1] = itemIndex;
            args.param[2] = count;

            OnItemEvent(this, args);
        }

        /// <summary>
        /// A method to notify the ScrollableView the item id moved.
        /// </summary>
        /// <param name="groupIndex">An specific group is moved item</param>
        /// <param name="fromIndex">An index to move from</param>
        /// <param name="toIndex">An index to move to</param>
        public void NotifyDataMoved(int groupIndex, int fromIndex, int toIndex)
        {
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.Move
            };
            // For Move, param[1] and param[2] are item indexes within the same group, not a count.
            args.param[0] = groupIndex;
            args.param[1] = fromIndex;
            args.param[2] = toIndex;

            OnItemEvent(this, args);
        }

        /// <summary>
        /// A method to notify the ScrollableView the item id reseted.
        /// </summary>
        /// <remarks>
        /// The method is for refreshing the ScrollableView.
        /// The ScrollableView will not recycle the item each bind. re-create and bind item view.
        /// </remarks>
        public void NotifyDataReset()
        {
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.Reset
            };
            // The parameterless reset never recycles, so every item view is created and bound
            // again.
            args.param[0] = Convert.ToInt32(false);

            OnItemEvent(this, args);
        }

        /// <summary>
        /// A method to notify the ScrollableView the item id reseted.
        /// </summary>
        /// <param name="recycleEnabled">A flag to recycle item.</param>
        public void NotifyDataReset(bool recycleEnabled)
        {
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.Reset
            };
            args.param[0] = Convert.ToInt32(recycleEnabled);

            OnItemEvent(this, args);
        }

        /// <summary>
        /// A method to notify the ScrollableView the item id reseted to specific item.
        /// </summary>
        /// <param name="groupIndex">A group index</param>
        /// <param name="itemIndex">Item index</param>
        /// <param name="offset">Focus offset</param>
        public void NotifyDataReset(int groupIndex, int itemIndex, int offset)
        {
            // Uses its own event type, ResetTo, so the view can tell it apart from a plain reset.
            // The third slot carries the focus offset.
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.ResetTo
            };
            args.param[0] = groupIndex;
            args.param[1] = itemIndex;
            args.param[2] = offset;

            OnItemEvent(this, args);
        }

        /// <summary>
        /// A method to notify the ScrollableView the title is changed.
        /// </summary>
        /// <param name="groupIndex">Group index</param>
        public void NotifyTitleChanged(int groupIndex)
        {
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.TitleChange
            };
            args.param[0] = groupIndex;
            OnItemEvent(this, args);
        }
        /// <summary>
        /// A method to notify the ScrollableView the new group is added to the end of the view
        /// </summary>
        /// <param name="count">a number of adding the new group</param>
        public void NotifyGroupAdded(int count = 1)
        {
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.AddNewGroup
            };
            args.param[0] = count;
            OnItemEvent(this, args);
        }

        /// <summary>
        /// Not public. Only code inside the library can announce removed groups.
        /// </summary>
        internal void NotifyGroupRemoved(int groupIndex, int count = 1)
        {
            ItemEventArgs args = new ItemEventArgs
            {
                EventType = ItemEventTypes.RemoveGroup
            };
            args.param[0] = groupIndex;
            args.param[1] = count;
            OnItemEvent(this, args);
        }

        /// <summary>
        /// Asks the bridge for a fresh title property map on every call. Only a bool stored under
        /// "ShowOnlyFocused" counts. A missing key or any other type means false.
        /// </summary>
        internal bool IsGroupTitleShowOnlyFocused(int groupIndex)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            GetTitleTextProperty(groupIndex, dic);
            if (dic.TryGetValue("ShowOnlyFocused", out object value))
            {
                if (value is bool valueOfBool)
                {
                    return valueOfBool;
                }
            }

            return false;
        }

        private void OnItemEvent(object sender, ItemEventArgs e)
        {
            // Handlers run synchronously on the caller's thread, in subscription order.
            itemEventHandlers?.Invoke(sender, e);
        }
    }
}
