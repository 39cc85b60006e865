using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component.Extension
{
    /// <summary>
    /// Adapter between app data and the list: subclasses supply counts, views and sizes, and call
    /// the Notify methods after changing data so subscribed lists can update.
    /// </summary>
    public abstract class NListBridge
    {
        public class ListInfomation
        {
            public int MoveDurationTime = 1000;
            public bool FixedFocus = true;
            public int InitGroupIndex = 0;
            public int InitItemIndex = 0;
            public bool PushBackEnabled = false;
            public bool UseLocalRecycler = true;
            public int LocalRecyclerCacheSize = 5;
        }
        public ListInfomation ListInfo { get; } = new ListInfomation();
        internal bool GroupDividerEnabled { get; set; } = true;
        internal bool ItemDividerEnabled { get; set; } = false;

        public Action<Component> SizeChanged = null;

        internal class ItemEventArgs : EventArgs
        {
            public ItemEventTypes EventType { get; set; }
            /// <summary>
            /// Fixed four-slot payload whose meaning depends on EventType; unused slots stay 0.
            /// </summary>
            public int[] param = new int[4];
            internal bool MotionEnabled { get; set; } = false;
        }

        internal enum ItemEventTypes
        {
            Insert,
            Remove,
            Move,
            Change,
            Reset,
            TitleChange,
            InsertGroup,
            RemoveGroup
        };

        private EventHandler<ItemEventArgs> itemEventHandlers;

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
        /// Counts live title views for logging only; create and destroy calls are expected to come
        /// in pairs so the count returns to zero.
        /// </summary>
        internal Component OnCreateGroupTitleComponent(string titleType)
        {
            createTitleCount++;
            FluxExLogger.DebugP("[%d1]  type:%s1, count%d2", ID, titleType, createTitleCount);
            return OnCreateGroupTitle(titleType);
        }
        internal void OnDestroyGroupTitleComponent(Component titleView)
        {
            createTitleCount--;
            FluxExLogger.DebugP("[%d1] type:%s1, count%d2", ID, titleView?.GetType()?.Name, createTitleCount);
            OnDestroyGroupTitle(titleView);
        }

        internal Component OnCreateItemComponent(string viewType)
        {
            createItemCount++;

            FluxExLogger.DebugP("[%d1]  type:%s1, count%d2", ID, viewType, createItemCount);

            return OnCreateItemView(viewType);
        }
        internal void OnDestroyItemComponent(Component itemView)
        {
            createItemCount--;
            FluxExLogger.DebugP("[%d1] type:%s1, count%d2", ID, itemView?.GetType()?.Name, createItemCount);
            OnDestroyItemView(itemView);
        }
        /// <summary>
        /// The gesture detector is attached after the app binds the view, and detached in
        /// OnUnBindComponent, so a recycled view never carries two attachments.
        /// </summary>
        internal void OnBindItemComponent(Component itemView, int groupIndex, int itemIndex)
        {
            OnBindItemView(itemView, groupIndex, itemIndex);
            nListTouchGestureDetector.Attach(itemView);
        }
        internal void OnUnBindComponent(string itemViewType, Component itemView)
        {
            OnUnBindItemView(itemViewType, itemView);
            nListTouchGestureDetector.Detach(itemView);
        }
        public virtual void TC_API(string type,int[] param)
        {
        }

        public abstract Component OnCreateItemView(string viewType);
        public abstract void OnBindItemView(Component itemView, int groupIndex, int itemIndex);
        public abstract void OnDestroyItemView(Component itemView);

        public abstract int GetGroupCount();
        public abstract int GetItemCount(int groupIndex);

        [Obsolete("@Deprecated GetExpectedWidth is deprecated. Please use ExpectedItemUnitSize.")]
        [EditorBrowsable(EditorBrowsableState.Never)]public abstract int GetExpectedWidth(int groupIndex, int itemIndex);

        public virtual bool OnUpdateItemView(Component itemView, int groupIndex, int itemIndex)
        {
            return false;
        }
        public virtual void OnUnBindItemView(string itemViewType, Component itemView)
        {
        }

        /// <summary>
        /// Returning null leaves the list without a size hint for the item.
        /// </summary>
        public virtual UnitSize ExpectedItemUnitSize(int groupIndex, int itemIndex)
        {
            return null;
        }

        public virtual string GetItemViewType(int groupIndex, int itemIndex)
        {
            return "Undefined";
        }

        public virtual void OnItemMoved(int groupIndex, int fromIndex, int toIndex)
        {
        }
        public void NotifyDataMoved(int groupIndex, int fromIndex, int toIndex)
        {
            ItemEventArgs eventArgs = new ItemEventArgs();

            eventArgs.EventType = ItemEventTypes.Move;
            eventArgs.param[0] = groupIndex;
            eventArgs.param[1] = fromIndex;
            eventArgs.param[2] = toIndex;
            OnItemEvent(this, eventArgs);
        }

        public virtual string GetGroupTitleType(int groupIndex)
        {
            return string.Empty;
        }

        public virtual Component OnCreateGroupTitle(string titleType)
        {
            return null;
        }
        public virtual void OnDestroyGroupTitle(Component titleView)
        {
        }
        public virtual void OnBindGroupTitle(Component titleView, int groupIndex)
        {
        }

        public virtual void GetGroupDividerProperty(int groupIndex, Dictionary<string, object> propertyMap)
        {
        }

        /// <summary>
        /// Sums GetItemCount over every group on each call, so the cost grows with the group count;
        /// an empty list gives 0.
        /// </summary>
        public int GetTotalCount()
        {
            int count = 0;
            int groupCount = GetGroupCount();
            for (int index = 0; index < groupCount; ++index)
            {
                count += GetItemCount(index);
            }
            return count;
        }

        /// <summary>
        /// This function is called from the logic layer when the item has been added to group.
        /// </summary>
        /// <param name="groupIndex">GroupIndex where the item has been inserted</param>
        /// <param name="count">number of data</param>
        public void NotifyDataAdded(int groupIndex, int count = 1)
        {
            // The item index passed is the first of the added items after the data grew, so callers
            // must update their data before calling; with count 3 on a group now holding 10 items,
            // the insert is reported at index 7.
            NotifyDataInserted(groupIndex, GetItemCount(groupIndex) - count, count);
        }
        /// <summary>
        /// This function is called from the logic layer when the item has been inserted in the group.
        /// </summary>
        /// <param name="groupIndex">GroupIndex where the item has been inserted</param>
        /// <param name="itemIndex">ItemIndex where the item has been inserted</param>
        /// <param name="count">number of data</param>
        /// <param name="isPrecreation">pre-creation</param>
        public void NotifyDataInserted(int groupIndex, int itemIndex, int count = 1, bool isPrecreation = false, bool motionEnabled = false)
        {
            ItemEventArgs eventArgs = new ItemEventArgs();
            eventArgs.EventType = ItemEventTypes.Insert;
            eventArgs.MotionEnabled = motionEnabled;
            eventArgs.param[0] = groupIndex;
            eventArgs.param[1] = itemIndex;
            eventArgs.param[2] = count;
            // The pre-creation flag travels as 1 or 0 in the fourth slot, since the event carries
            // only integers.
            eventArgs.param[3] = Convert.ToInt32(isPrecreation);
            OnItemEvent(this, eventArgs);
        }
        /// <summary>
        /// This function is called from the logic layer when removing items in the group.
        /// </summary>
        /// <param name="groupIndex">GroupIndex of the group where the item you want to remove in the group</param>
        /// <param name="itemIndex">ItemIndex of the removed item</param>
        /// <param name="count">number of data</param>
        public void NotifyDataRemoved(int groupIndex, int itemIndex, int count, bool motionEnabled)
        {
            ItemEventArgs eventArgs = new ItemEventArgs();
            eventArgs.EventType = ItemEventTypes.Remove;
            eventArgs.MotionEnabled = motionEnabled;
            eventArgs.param[0] = groupIndex;
            eventArgs.param[1] = itemIndex;
            eventArgs.param[2] = count;
            // Removals repeat the motion flag as 1 or 0 in the fourth slot, besides setting
            // MotionEnabled.
            eventArgs.param[3] = Convert.ToInt32(motionEnabled);
            OnItemEvent(this, eventArgs);
        }
        /// <summary>
        /// This function is called from the logic layer when the contents of the item has been changed in the group.
        /// </summary>
        /// <param name="groupIndex">GroupIndex of the group where the item has been changed</param>
        /// <param name="itemIndex">ItemIndex of the item where the item has been changed</param>
        /// <param name="count">number of data</param>
        public void NotifyDataChanged(int groupIndex, int itemIndex, int count=1)
        {
            ItemEventArgs eventArgs = new ItemEventArgs();
            eventArgs.EventType = ItemEventTypes.Change;
            eventArgs.param[0] = groupIndex;
            eventArgs.param[1] = itemIndex;
            eventArgs.param[2] = count;
            OnItemEvent(this, eventArgs);
        }
        /// <summary>
        /// This function is called from the logic layer when the reset has been occured in the list.
        /// </summary>
        public void NotifyDataReset()
        {
            ItemEventArgs eventArgs = new ItemEventArgs();
            eventArgs.EventType = ItemEventTypes.Reset;
            // Slot 0 holds the recycle flag as 1 or 0; this overload always sends 0, so a plain
            // reset never asks for recycling.
            eventArgs.param[0] = Convert.ToInt32(false);
            OnItemEvent(this, eventArgs);
        }

        /// <summary>
        /// Notify recyclable scene when the reset has been occured in the list.
        /// </summary>
        /// <param name="recycleEnabled">recyclable flag</param>
        public void NotifyDataReset(bool recycleEnabled)
        {
            ItemEventArgs eventArgs = new ItemEventArgs();
            eventArgs.EventType = ItemEventTypes.Reset;
            eventArgs.param[0] = Convert.ToInt32(recycleEnabled);
            OnItemEvent(this, eventArgs);
        }

        /// <summary>
        /// This function is called from the logic layer when the title view of the group has been changed.
        /// </summary>
        /// <param name="groupIndex">GroupIndex of the group where the title has been changed</param>
        public void NotifyTitleChanged(int groupIndex)
        {
            ItemEventArgs eventArgs = new ItemEventArgs();
            eventArgs.EventType = ItemEventTypes.TitleChange;
            eventArgs.param[0] = groupIndex;
            OnItemEvent(this, eventArgs);
        }
        /// <summary>
        /// Only the number of groups added is sent, not where they were added.
        /// </summary>
        public void NotifyGroupAdded(int count=1)
        {
            ItemEventArgs eventArgs = new ItemEventArgs();
            eventArgs.EventType = ItemEventTypes.InsertGroup;
            eventArgs.param[0] = count;
            OnItemEvent(this, eventArgs);
        }
        /// <summary>
        /// Raised synchronously on the caller's thread; with no subscribers the notification is
        /// dropped.
        /// </summary>
        private void OnItemEvent(object sender, ItemEventArgs e)
        {
            itemEventHandlers?.Invoke(sender, e);
        }

        #region Members
        internal uint ID = 0;
        private int createTitleCount = 0;
        private int createItemCount = 0;
        internal NListTouchGestureDetector nListTouchGestureDetector = new NListTouchGestureDetector();
        #endregion

    }
}
