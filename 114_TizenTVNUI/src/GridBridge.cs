using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    ///<summary>
    ///Abstract class which helps Grid class for updating items.
    ///GridBridge provide both get caculated size and create item method to Grid.
    ///Written by inherite this class to implement Grid.
    ///</summary>
    public abstract class GridBridge
    {
        /// <summary>
        /// Possible types of data change.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        [Obsolete("Please do not use! this will be deprecated")]
        public enum DataChangeEventType
        {
            /// <summary>
            /// Add data to end of the data sets.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Add = 0,
            /// <summary>
            /// Remove data from the data sets.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Remove,
            /// <summary>
            /// Insert data from the data sets.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Insert,
            /// <summary>
            /// Clear all data from the data sets.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Clear,
            /// <summary>
            /// Update UI to data sets.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Load,
            /// <summary>
            /// Reset all data to the data sets.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Reset
        }
        /// <summary>
        /// DataChangeEventArgs is args type for ItemSetBridge.EventHandler .
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        [Obsolete("Please do not use! this class will be deprecated")]
        public class DataChangeEventArgs : EventArgs
        {
            private DataChangeEventType m_ChangeType;

            /// <summary>
            /// Possible types of data change.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [Obsolete("Please do not use! this will be deprecated")]
            public DataChangeEventType ChangeType
            {
                get
                {
                    return m_ChangeType;
                }
                set
                {
                    m_ChangeType = value;
                }
            }

            /// <summary>
            /// param
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [Obsolete("Please do not use! this will be deprecated")]
            public int[] param = new int[4];
            /// <summary>
            /// data
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            [Obsolete("Please do not use! this will be deprecated")]
            public object data;
        }

        /// <summary>
        /// Register or Unregister EventHandler raised when the data sets changed.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        [Obsolete("Please do not use! this will be deprecated")]
        public delegate void EventHandler<DataChangeEventArgs>(object sender, DataChangeEventArgs e);
        /// <summary>
        /// Backing delegate for the explicit add and remove accessors of DataChangeEvent.
        /// </summary>
        private EventHandler<DataChangeEventArgs> dataChangeEventHandlers;
        /// <summary>
        /// Register or Unregister EventHandler raised when the data sets changed.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        [Obsolete("Please do not use! this will be deprecated")]
        public event EventHandler<DataChangeEventArgs> DataChangeEvent
        {
            add
            {
                dataChangeEventHandlers += value;
            }
            remove
            {
                dataChangeEventHandlers -= value;
            }
        }

        /// <summary>
        /// A function sets dataset to dataset
        /// </summary>
        /// <param name="objects">A List type data as two-dimensional array that is dataset</param>
        /// <since_tizen> 3 </since_tizen>
        public GridBridge(List<List<Object>> objects)
        {
            // The list is kept by reference, not copied, so the caller and this bridge share it. A
            // null list is accepted, and the getters treat it as having no groups.
            gridData = objects;
        }

        /// <summary>
        /// A function sets dataset to this.itemData
        /// </summary>
        /// <param name="objects">A List type data as one-dimensional array that is dataset</param>
        /// <since_tizen> 3 </since_tizen>
        public GridBridge(List<Object> objects)
        {
            // A flat list becomes the only group, at index 0, so calls that use the default
            // groupIndex reach it.
            gridData = new List<List<Object>> { objects };
        }

        /// <summary>
        /// Dataset
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public List<List<object>> gridData;

        ///<summary> 
        ///Function for getting normal size of view.
        ///@Return Normal size of a grid item.
        ///@Normal size is between 1, 1.5, 2. 1 is normal, 2 is larger, 1.5 is smaller than normal size. 
        ///</summary>
        ///<remark> 
        ///groupIndex, itemIndex is a index integer value for getting normal size of a grid item.
        ///GetNormalSize function doesn't allow a null pointer. Normal size is between 1, 1.5, 2.
        ///1 is default size. 2 is larget than default size, 1.5 is smaller than default size.
        ///This function will be called when each item is loaded first time.
        ///Normal size is not changed while UI program run.
        ///</remark>
        ///<param name="groupIndex">group Index</param>
        /// <param name="itemIndex">item Index</param>
        /// <returns> Normal size of an item</returns>
        /// <since_tizen> 3 </since_tizen>
        public abstract Size GetNormalSize(int groupIndex, int itemIndex);

        ///<summary> 
        ///Function for getting focused size of view.
        ///@Return Focused size of a grid item.
        ///@Focused size is between 1, 1.5, 2. 1 is normal, 2 is larger, 1.5 is smaller than normal size. 
        ///</summary>
        ///<remark> 
        ///groupIndex, itemIndex is index integer value of a grid item for focused size.
        ///Normal size is between 1, 1.5, 2. 1 is default size. 2 is larget than default size, 1.5 is smaller than default size
        ///Each item can be different focused size, but it shouldn't be changed while UI program run.
        ///If normal size is 2 and focused is 1, item is focused will be smaller.
        ///</remark>
        ///<param name="groupIndex">group Index</param>
        /// <param name="itemIndex">item Index</param>
        /// <returns> Focused size of an item</returns>
        /// <since_tizen> 3 </since_tizen>
        public abstract Size GetFocusedSize(int groupIndex, int itemIndex);

        ///<summary> 
        ///Function for getting selected size of view.
        ///@Return Selected size of a grid item.
        ///@Selected size is between 1, 1.5, 2. 1 is normal, 2 is larger, 1.5 is smaller than normal size. 
        ///</summary>
        ///<remark> 
        ///groupIndex, itemIndex is index integer value of a grid item for selected size.
        ///Normal size is between 1, 1.5, 2. 1 is default size. 2 is larget than default size, 1.5 is smaller than default size.
        ///Each item can be different selected size, but it shouldn't be changed while UI program run.
        ///If Normal size is 1 and Selected size is 2, the item when it is selected will be larger.
        ///</remark>
        ///<param name="groupIndex">group Index</param>
        /// <param name="itemIndex">item Index</param>
        /// <returns> Selected size of an item</returns>
        /// <since_tizen> 3 </since_tizen>
        public abstract Size GetSelectedSize(int groupIndex, int itemIndex);

        ///<summary> 
        ///Function for getting View for scale UI..
        ///@Return View of scale UI.
        ///</summary>
        ///<remark> 
        ///groupIndex, itemIndex is index integer value for getting scale UI view.
        ///This function will return scale ui ( if needed when item is selected or focused ).
        ///The scale ui will be focused when the item is focused or selected.
        ///</remark>
        ///<param name="groupIndex">group Index</param>
        /// <param name="itemIndex">item Index</param>
        /// <returns> View for scale UI </returns>
        /// <since_tizen> 3 </since_tizen>
        public virtual View GetScaleView(int groupIndex, int itemIndex, View view)
        {
            // By default no scale view is given for any item.
            return null;
        }

        ///<summary> 
        ///Function for getting View for Remind UI.
        ///@Return View of Remind UI.
        ///</summary>
        ///<remark> 
        ///groupIndex, itemIndex is index integer value for getting remind UI view.
        ///This function will return remind ui ( if needed when item is selected or focused ).
        ///The remind ui will be focused when the item is focused or selected.
        ///</remark>
        ///<param name="groupIndex">group Index</param>
        /// <param name="itemIndex">item Index</param>
        /// <returns> View for Remind UI </returns>
        /// <since_tizen> 3 </since_tizen>
        public virtual View GetRemindView(int groupIndex, int itemIndex, View view)
        {
            // By default no remind view is given for any item.
            return null;
        }

        ///<summary> 
        ///Function for getting GroupTitle for Grid.
        ///@Return GroupTitle View for Grid.
        ///</summary>
        ///<remark> 
        ///groupIndex is index integer value for getting GroupTitle view of a group.
        ///This function will be called when a group of Grid first focused.
        ///</remark>
        ///<param name="groupIndex">group Index</param>
        /// <returns> GroupTitle View for each group </returns>
        /// <since_tizen> 3 </since_tizen>
        public virtual View GetGroupTitleView(int groupIndex)
        {
            // By default groups have no title view.
            return null;
        }

        ///<summary> 
        ///Function for remove GroupTitle for Grid.
        ///</summary>
        ///<remark> 
        ///groupIndex, groupTitle is index integer value for remove GroupTitle view of a group and GroupTitle.
        ///This function will be called when UI changed.
        ///</remark>
        ///<param name="groupIndex">group Index</param>
        ///<param name="groupTitle"> GroupTile </param>
        /// <since_tizen> 3 </since_tizen>
        public virtual void RemoveGroupTitleView(int groupIndex, View groupTitle)
        {
        }

        ///<summary> 
        ///Function for getting View of a grid item.
        ///@Return View in a grid item.
        ///</summary>
        ///<remark> 
        ///groupIndex, itemIndex is index of view, which you want to get view.
        ///This function will called when gird item is loaded once.
        ///</remark>
        ///<param name="groupIndex">group index</param>
        /// <param name="itemIndex">index of item</param>
        /// <returns> View of a item </returns>
        /// <since_tizen> 3 </since_tizen>
        public abstract View GetItemView(int groupIndex, int itemIndex);

        ///<summary> 
        ///Function for update view item by groupIndex, endIndex.
        ///</summary>
        ///<remark> 
        ///groupIndex, endIndex is group and item index.
        ///This function will called when view value or images of item is changed.
        ///</remark>
        ///<param name="groupIndex">group index</param>
        /// <param name="itemIndex">index of item</param>
        /// <param name="view">item view</param>
        /// <since_tizen> 3 </since_tizen>
        public abstract void UpdateItem(int groupIndex, int itemIndex, View view);

        ///<summary> 
        ///Function for Focus change view item by groupIndex, endIndex.
        ///</summary>
        ///<remark> 
        ///groupIndex, endIndex is group and item index.
        ///This function will called when view item is focused or unfocused
        ///</remark>
        ///<param name="groupIndex">group index</param>
        ///<param name="itemIndex">index of item</param>
        ///<param name="view">item view</param>
        ///<param name="FlagFocused">if current focused, set to True or not set to false</param>
        ///<param name="bSelected">if current item is selected, set to True or not set to false</param>
        /// <since_tizen> 3 </since_tizen>
        public abstract void FocusChange(int groupIndex, int itemIndex, View view, bool FlagFocused, bool bSelected = false);

        ///<summary> 
        ///Function for unload view item by groupIndex, endIndex.
        ///</summary>
        ///<remark> 
        ///groupIndex, endIndex is group and item index.
        ///This function will called when view value or images of item is changed.
        ///</remark>
        ///<param name="groupIndex">group index</param>
        ///<param name="itemIndex">index of item</param>
        /// <param name="view">item view</param>
        /// <since_tizen> 3 </since_tizen>
        public abstract void UnloadItem(int groupIndex, int itemIndex, View view);


        ///<summary> 
        ///Function for unload view item by viewType.
        ///</summary>
        ///<remark> 
        ///viewType is item viewtype index.
        ///This function will called when view value or images of item is changed.
        ///</remark>
        ///<param name="viewType">item viewtype index</param>
        /// <param name="view">item view</param>
        /// <since_tizen> 3 </since_tizen>
        public abstract void UnloadItemByViewType(int viewType, View view);

        /// <summary>
        /// Function for get a item data from ItemSetBridge's data.
        /// </summary>
        /// <param name="itemIndex">item Index</param>
        /// <param name="groupIndex">group Index</param>
        /// <returns> A item data from ItemSetBridge's data sets </returns>
        /// <since_tizen> 3 </since_tizen>
        public object GetData(int itemIndex, int groupIndex = 0)
        {
            object outval = null;
            if (gridData != null)
            {
                // ElementAtOrDefault yields null for an index outside the list, so a missing group
                // and a null group entry both lead to a null result.
                if (gridData.ElementAtOrDefault(groupIndex) != null)
                {
                    // An item index outside the group also returns null, which callers cannot tell
                    // apart from a stored null item.
                    if (itemIndex >= 0 && itemIndex < gridData.ElementAt(groupIndex).Count)
                    {
                        outval = gridData.ElementAt(groupIndex).ElementAt(itemIndex);
                    }
                }
            }
            return outval;
        }

        /// <summary>
        /// Get group count
        /// </summary>
        /// <returns> count of group</returns>
        /// <since_tizen> 3 </since_tizen>
        public int GetGroupCount()
        {
            int count = 0;
            if (gridData != null)
            {
                count = gridData.Count;
            }
            return count;
        }

        /// <summary>
        /// Get item count of group random set
        /// </summary>
        /// <param name="groupIndex">group index</param>
        /// <returns>item count</returns>
        /// <since_tizen> 3 </since_tizen>
        public int GetItemCount(int groupIndex = 0)
        {
            int count = 0;
            if (gridData != null)
            {
                // A missing or null group counts as 0 items instead of throwing.
                if (gridData.ElementAtOrDefault(groupIndex) != null)
                {
                    count = gridData.ElementAt(groupIndex).Count;
                }
            }
            return count;
        }

        /// <summary>
        /// Get count of data in data set.
        /// </summary>
        /// <returns> count of data </returns>
        /// <since_tizen> 3 </since_tizen>
        public int GetTotalCount()
        {
            int en_count = 0;
            if (gridData != null)
            {
                // This sums every group's count. For example, groups of 3, 0 and 2 items give 5.
                foreach (List<object> row in gridData)
                {
                    en_count = row.Count + en_count;
                }
            }
            return en_count;
        }

        /// <summary>
        ///  getter of item type
        /// </summary>
        /// <returns>item type count</returns>
        /// <since_tizen> 3 </since_tizen>
        public virtual int GetItemType(int groupIndex, int itemIndex)
        {
            // With the defaults every item reports type 0 against a type count of 1, so all items
            // share a single view type.
            return 0;
        }

        /// <summary>
        /// getter of item type count
        /// </summary>
        /// <returns>item type count</returns>
        /// <since_tizen> 3 </since_tizen>
        public virtual int GetItemTypeCount()
        {
            // Overrides that return more than one type should have GetItemType return values this
            // count covers.
            return 1;
        }

        ///<summary> 
        ///Function for check scale UI is needed or not.
        ///@Return current view is needed scale UI.
        ///</summary>
        ///<remark> 
        ///groupIndex, itemIndex is index integer of item for indicate need to scale or not.
        ///This function will be called when item changed event is happen.
        ///</remark>
        ///<param name="groupIndex">group Index</param>
        ///<param name="itemIndex">index of view, current item</param>
        /// <returns> Need scale return false or not return true </returns>
        /// <since_tizen> 3 </since_tizen>
        public virtual bool IsNeedScale(int groupIndex, int itemIndex)
        {
            // By default every item reports true here.
            return true;
        }

        ///<summary>
        /// if this item focused enabled or not
        /// </summary>
        ///<remark> 
        ///Information for this item, groupIndex and itemIndex.
        ///</remark>
        ///<param name="groupIndex">group Index</param>
        ///<param name="itemIndex">index of view, current item</param>
        /// <returns>if true, this item focused enabled. if false item cannot be focused.</returns>
        public virtual bool IsItemEnabled(int groupIndex, int itemIndex)
        {
            // By default every item can take focus.
            return true;
        }

        ///<summary>
        ///Add an data item to end of groupIndex
        /// </summary>
        ///<remark>
        ///Post a data changed events to all bridge users.
        ///</remark>
        ///<param name="data">item data</param>
        ///<param name="groupIndex">remove group index, if not set, add to first group</param>
        ///<param name="sendEvent">if true, send event, if false don't send event</param>
        public void Add(object data, int groupIndex = 0, bool sendEvent = true)
        {
            // Add never creates groups, so the target group must already exist. A group index at
            // or above the count is logged and dropped without an event.
            if (groupIndex >= gridData.Count)
            {
                TNLog.W(string.Format("Add data to group {0} overflow, valid group index is 0 ~ {1}",
                groupIndex, gridData.Count - 1));
                return;
            }
            // The item is appended before the event, so listeners find it at the group's count
            // minus one. Only param[0] (the group) is set, and param[1] stays 0.
            gridData[groupIndex].Add(data);
            DataChangeEventArgs args = new DataChangeEventArgs();
            args.ChangeType = DataChangeEventType.Add;
            args.param[0] = groupIndex;
            args.data = data;
            OnDataChangeEvent(this, args, sendEvent);
        }

        ///<summary>
        ///Remove an data item from start to removeNum items in groupIndex 
        ///</summary>
        ///<remark> 
        ///Post a data changed events to all bridge users.
        ///</remark>
        ///<param name="fromIndex">item index start to remove</param>
        ///<param name="removeNum">item number to remove from fromIndex</param>
        ///<param name="groupIndex">remove group index, if not set, remove group 0 items</param>
        ///<param name="withAni">if true, remove with animation. default value is false</param>
        ///<param name="sendEvent">if true, send event, if false don't send event</param>
        public void RemoveItems(int fromIndex, int removeNum, int groupIndex = 0, bool withAni = false, bool sendEvent = true)
        {
            // Same group check as Add. On failure nothing is removed and no event is sent.
            if (groupIndex >= gridData.Count)
            {
                TNLog.W(string.Format("Remove data from group {0} overflow, valid group index is 0 ~ {1}",
                groupIndex, gridData.Count - 1));
                return;
            }

            // The range must end at or before the group's item count. For example, with 5 items,
            // fromIndex 3 and removeNum 2 end at 5 and are accepted, but removeNum 3 ends at 6, so
            // it is logged and nothing is removed or sent.
            if (fromIndex < 0 || (fromIndex + removeNum) > GetItemCount(groupIndex))
            {
                TNLog.W(string.Format("Remove {0} items from {1} in group {2} is invalid, total item is {3}",
                removeNum, fromIndex, groupIndex, GetItemCount(groupIndex)));
                return;
            }

            // The Remove event goes out before RemoveRange, so listeners can still read the items
            // that are about to go. param[0] is the group, param[1] the first index, param[2] the
            // count and param[3] the animation flag (1 or 0).
            DataChangeEventArgs args = new DataChangeEventArgs();
            args.ChangeType = DataChangeEventType.Remove;
            args.param[0] = groupIndex;
            args.param[1] = fromIndex;
            args.param[2] = removeNum;
            args.param[3] = withAni ? 1 : 0;
            OnDataChangeEvent(this, args, sendEvent);
            gridData[groupIndex].RemoveRange(fromIndex, removeNum);
            // The same args object is sent again with its type changed to Load, after the data is
            // gone. Listeners get Remove then Load, both with the same params, and neither is sent
            // when sendEvent is false.
            args.ChangeType = DataChangeEventType.Load;
            OnDataChangeEvent(this, args, sendEvent);
        }

        ///<summary>
        ///Remove an data item from gridData( just remove 1 item, not allow to remove range )
        ///</summary>
        ///<remark> 
        ///Post a data changed events to all bridge users.
        ///</remark>
        ///<param name="itemIndex">item index to remove</param>
        ///<param name="groupIndex">remove group index, if not set, remove group 0 item</param>
        ///<param name="withAni">if true, remove with animation. default value is false</param>
        ///<param name="sendEvent">if true, send event, if false don't send event</param>
        public void Remove(int itemIndex, int groupIndex = 0, bool withAni = false, bool sendEvent = true)
        {
            // This is a range of one, so an index outside the group is logged and ignored instead
            // of throwing.
            RemoveItems(itemIndex, 1, groupIndex, withAni, sendEvent);
        }

        ///<summary>
        /// Functon for insert a data item to index of groupIndex.
        /// </summary>
        ///<remark> 
        ///post a data changed events to all bridge users.
        ///</remark>
        ///<param name="index">index for insert</param>
        ///<param name="data">item data</param>
        ///<param name="groupIndex">group index, if not set, insert data to group 0</param>
        ///<param name="sendEvent">if true, send event, if false don't send event</param>
        public void Insert(int index, object data, int groupIndex = 0, bool sendEvent = true)
        {
            if (groupIndex >= gridData.Count)
            {
                TNLog.W(string.Format("Insert data to group {0} overflow, valid group index is 0 ~ {1}",
                groupIndex, gridData.Count - 1));
                return;
            }
            // List.Insert accepts 0 up to the group's count, and an index equal to the count
            // appends. Any other index throws before an event is built. The event is raised after
            // the insert, so listeners see the new item at param[1].
            gridData[groupIndex].Insert(index, data);

            DataChangeEventArgs args = new DataChangeEventArgs();
            args.ChangeType = DataChangeEventType.Insert;
            args.param[0] = groupIndex;
            args.param[1] = index;
            args.data = data;
            OnDataChangeEvent(this, args, sendEvent);
        }

        ///<summary>
        ///Clears all data in gridData
        ///</summary>
        ///<remark> 
        ///Post a data changed events to all bridge users.
        ///Post a data changed events to all bridge users.
        ///</remark>
        ///<param name="sendEvent">if true, send event, if false don't send event</param>
        public void Clear(bool sendEvent = true)
        {
            if (gridData != null)
            {
                // The Clear event is raised before the data is emptied, so listeners can still
                // walk the old items.
                DataChangeEventArgs args = new DataChangeEventArgs();
                args.ChangeType = DataChangeEventType.Clear;
                OnDataChangeEvent(this, args, sendEvent);
                // This lets go of the list held, rather than emptying the caller's, so afterwards
                // the group count is 0. Add, Insert and RemoveItems then log a warning for every
                // group index until data is set again by Reset.
                gridData = new List<List<object>>();
            }
        }

        ///<summary>
        ///Reset all data in gridData.
        ///</summary>
        ///<remark> 
        ///Post a reset event to all item-set-bridge users
        ///</remark>
        ///<param name="objects">new data, using two-dimensional array data set for grid</param>
        ///<param name="sendEvent">if true, send event, if false don't send event</param>
        public void Reset(List<List<object>> objects, bool sendEvent = true)
        {
            // Clear() runs with its default sendEvent, so listeners get a Clear event even when
            // sendEvent is false. Only the Reset event below follows sendEvent.
            Clear();
            // Clear has already let go of the list held before, leaving the list a constructor or
            // earlier Reset was given as it is. The new list is stored by reference, so later
            // changes the caller makes to it show up here.
            gridData = objects;
            DataChangeEventArgs args = new DataChangeEventArgs();
            args.ChangeType = DataChangeEventType.Reset;
            OnDataChangeEvent(this, args, sendEvent);
        }

        ///<summary>
        ///Reset all data in gridData.
        ///</summary>
        ///<remark> 
        ///Post a reset event to all item-set-bridge users
        ///</remark>
        ///<param name="objects">new data, using one-dimensional array data set for grid</param>
        ///<param name="sendEvent">if true, send event, if false don't send event</param>
        public void Reset(List<object> objects, bool sendEvent = true)
        {
            Clear();
            // A flat list is wrapped as group 0, the same as with the one-dimensional constructor.
            gridData = new List<List<object>> { objects };
            DataChangeEventArgs args = new DataChangeEventArgs();
            args.ChangeType = DataChangeEventType.Reset;
            OnDataChangeEvent(this, args, sendEvent);
        }

        ///<summary>
        ///Swap 2 different item of index in data field.
        ///</summary>
        ///<remark> 
        ///Just change data field, not send UI event to item-set-bridge user.
        ///Using add a method with  removeAt, but can improve index change performance. 
        ///</remark>
        ///<param name="groupIndex">group index</param>
        ///<param name="from">The index what you want to change. -1 or greater than item count is invalid value.</param>
        ///<param name="to">Same as the from</param>
        public void SwapGroupData(int groupIndex, int from, int to)
        {
            // ElementAt throws if the group or an index is out of range. No event is raised, so
            // the grid does not redraw from this call alone. A from equal to to leaves the data
            // unchanged.
            List<object> item = gridData.ElementAt(groupIndex);
            object temp = item.ElementAt(from);
            item[from] = item[to];
            item[to] = temp;
        }

        ///<summary>
        /// Post a data changed event to all item-set-bridge users.
        /// </summary>
        ///<remark> 
        ///A bridge user like gird use data changed events to update UI.
        ///</remark>
        ///<param name="sender"> ItemSetBridge instance </param>
        ///<param name="e"> changed data </param>
        /// <param name="sendEvent">if true, send event, if false don't send event</param>
        private void OnDataChangeEvent(object sender, DataChangeEventArgs e, bool sendEvent = true)
        {
            // When this returns early the data has already been changed by the caller. Only the
            // notification is skipped.
            if (sendEvent == false)
                return;

            // The delegate is null while nobody is subscribed.
            if (dataChangeEventHandlers != null)
            {
                dataChangeEventHandlers(sender, e);
            }
        }

    }
}
