using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The BannerViewBridge class implements a BannerView's data management.<br />
    /// Developers can implement a subclass to control the flow of BannerView data.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public abstract class BannerViewBridge
    {
        /// <summary>
        /// Event data when data change in BannerViewBridge.
        /// </summary>
        /// <since_tizen>3</since_tizen>
        public class DataChangeEventArgs : EventArgs
        {
            /// <summary>
            /// ChangeType can be reassigned on an args object that was already raised, as
            /// RemoveItems does between Remove and Load.
            /// </summary>
            private DataChangeEventType m_ChangeType;
            /// <summary>
            ///  DataChangeEventType.
            /// </summary>
            /// <since_tizen>3</since_tizen>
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
            /// The extra parameter. The meaning of value is depending on DataChangeEventType.
            /// </summary>
            /// <since_tizen>3</since_tizen>
            public int[] param = new int[4];
            /// <summary>
            ///  The relative data.
            /// </summary>
            /// <since_tizen>3</since_tizen>
            public object data;
        }
        /// <summary>
        /// Delegate for DataChangeEvent, it will be called when data change happens.
        /// </summary>
        /// <param name="sender">The object which triggers the event.</param>
        /// <param name="e">The event data.</param>
        /// <since_tizen> 3 </since_tizen>
        public delegate void EventHandler<DataChangeEventArgs>(object sender, DataChangeEventArgs e);
        /// <summary>
        /// The type of a list data change event.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public enum DataChangeEventType
        {
            /// <summary>
            /// Event type of add data to bridge.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Add,
            /// <summary>
            /// Event type of remove data from bridge.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Remove,
            /// <summary>
            /// Event type of insert data to bridge.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Insert,
            /// <summary>
            /// Event type of clear all items in bridge.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Clear,
            /// <summary>
            /// Event type of reload items when reset or remove.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Load,
            /// <summary>
            /// Event type of reset data storage in bridge.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Reset,
        };
        /// <summary>
        /// Inside this class EventHandler&lt;...&gt; names the nested delegate above, not
        /// System.EventHandler&lt;T&gt;. Its type parameter is itself called DataChangeEventArgs
        /// and is bound here to the nested args class.
        /// </summary>
        private EventHandler<DataChangeEventArgs> dataChangeEventHandlers;

        /// <summary>
        /// Data change event will send when data change happens. <br />
        /// All events will be triggered after the data in bridge are changed.
        /// @code
        /// case DataChangeEventType.Add:
        ///     Equal to containerView.Add message.
        ///     param[0] means group index which the data is added to.
        /// case DataChangeEventType.Remove:
        ///     Equal to containerView.Remove message.
        ///     param[0] means group index which the removed data is belong to.
        ///     param[1] means removed start index.
        ///     param[2] means the number of removed items.
        ///     param[3] means if remove withAni.
        /// case DataChangeEventType.Insert:
        ///     Equal to containerView.Insert message.
        ///     param[0] means group index which the data is inserted to.
        ///     param[1] means insert index.
        /// case DataChangeEventType.Clear:
        ///     Equal to containerView.Clear message.
        /// case DataChangeEventType.Load:
        ///     isn't equal to containerView.Load message.
        /// case DataChangeEventType.Reset:
        ///     Equal to containerView.Reset message.
        /// @endcode
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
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
        /// This structure is used to save bridge data. <br />
        /// Developer must save bridge data in this.
        /// If only one group, use List of object directly, also can use List of List of object.
        /// Have three group type, customize type should less than 1000(int), 
        /// term type is from 1000-2000, group title is from 2000-3000.
        /// FillRange is special customize type, If is true, all rest items will be customize type or customize subtype.
        /// If not set(FillRange is false, default), developers must initialize the term type and group title type,
        /// because bridge cannot deduce the exact type and subtype. The way to add group type is whether use AddFixedType 
        /// to add type to _FixedType(just term type and group title allowed in group type mode) ,
        /// or return specific type value in GetItemType.
        /// The way to add subtype is to return the value of subtype in GetChildType which has overwritten in developer bridge.
        /// @code
        /// class SampleBridge : BannerViewBridge
        /// {
        ///     SampleBridge(){
        ///         AddFixedType(GroupTitleType, 1);
        ///     }
        ///     int GetItemType(int groupIndex, int itemIndex)
        ///     {
        ///         return group title type;
        ///     }
        /// }
        /// @endcode
        /// </summary>
        /// <since_tizen>3</since_tizen>
        public List<List<object>> bannerData;
        /// <summary>
        /// The constructor of BannerViewBridge for multi sections.
        /// </summary>
        /// <param name="objects">List To store data, it is empty when pass in null.</param>
        /// <since_tizen>3</since_tizen>
        public BannerViewBridge(List<List<object>> objects)
        {
            // The caller's list is kept by reference, not copied, so changes made through either
            // reference are seen by both. A null argument is replaced by a new empty list, so the
            // getters below then report nothing.
            bannerData = objects ?? new List<List<object>>();
        }
        /// <summary>
        /// The constructor of BannerViewBridge for single sections.
        /// </summary>
        /// <param name="objects">List To store data, it is empty when pass in null.</param>
        /// <since_tizen>3</since_tizen>
        public BannerViewBridge(List<object> objects)
        {
            // A null argument becomes one empty group rather than null storage. GetGroupCount then
            // reports 1 while GetItemCount(0) reports 0 and GetData returns null.
            bannerData = new List<List<object>> { objects ?? new List<object>() };
        }

        /// <summary>
        /// View Getter.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <returns>return view according to relative data.</returns>
        /// <since_tizen>3</since_tizen>
        public abstract View GetItemView(int groupIndex, int itemIndex);
        /// <summary>
        /// View normal size getter.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <returns>return normal size of item.</returns>
        /// <since_tizen>3</since_tizen>
        public abstract Size GetNormalSize(int groupIndex, int itemIndex);
        /// <summary>
        /// The normal size shared by every slot of a Banner: the first item's.
        /// </summary>
        virtual public Size GetNormalSize()
        {
            return GetNormalSize(0, 0);
        }
        /// <summary>
        /// This method only update item view and not reset.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <param name="view">View to be updated.</param>
        /// <since_tizen>3</since_tizen>
        public abstract void UpdateItem(int groupIndex, int itemIndex, View view);
        /// <summary>
        /// This method will set item's foucs and unfocused state.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <param name="view">The view need change focus state.</param>
        /// <param name="flagFocused">If is true, set item focused state.</param>
        /// <param name="bSelected">else recover.</param>
        /// <since_tizen>3</since_tizen>
        public abstract void FocusChange(int groupIndex, int itemIndex, View view, bool flagFocused, bool bSelected = false);
        /// <summary>
        /// For developers change text(ex, multiline or scroll text).
        /// </summary>
        /// <since_tizen>3</since_tizen>
        virtual public string GetTextString(int groupIndex, int itemIndex)
        {
            return null;
        }
        /// <summary>
        /// Getter for customize item type, developers must overwrite this method and not need call base class method if specific item type exist, 
        /// or follow default type assignment rule which bridge has defined if current group have not special item type.
        /// </summary>
        /// <param name="groupIndex">The index of group.</param>
        /// <param name="itemIndex">The index of item.</param>
        /// <returns>Item type.</returns>
        virtual public int GetItemType(int groupIndex, int itemIndex)
        {
            // Every item is type 0 by default, matching the count of 1 from GetItemTypeCount, so
            // an override of one should keep the other in step.
            return 0;
        }
        /// <summary>
        /// Get item type count used to pre-create view to reduce loading cost,
        /// sub class must overwrite this method and combine GetItemType().
        /// </summary>
        /// <returns>Count of item type.</returns>
        /// <since_tizen>3</since_tizen>
        virtual public int GetItemTypeCount()
        {
            return 1;
        }
        /// <summary>
        /// View Unloader, this method will be called when itemView control by itemViewCache which is LRU cache, and the counts of itemview will be 
        /// preset to 2.5 screen and not change any more, itemViewCache will choose least recently used itemview to recreate. all view will be 
        /// unloaded after limit data load large than preset counts.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <param name="view">View to be unload.</param>
        /// <since_tizen>3</since_tizen>
        public abstract void UnloadItem(int groupIndex, int itemIndex, View view);
        /// <summary>
        /// Get data of index
        /// </summary>
        /// <param name="itemIndex">Index in the group</param>
        /// <param name="groupIndex">Index of group</param>
        /// <returns>Data of index</returns>
        /// <since_tizen>3</since_tizen>
        public object GetData(int itemIndex, int groupIndex = 0)
        {
            // The argument order is item index first, then group index, which defaults to 0.
            // ElementAtOrDefault gives null for a group index outside the list, negative included.
            // An out-of-range group, a null group, an out-of-range item and a stored null item
            // therefore all return null.
            object rtnObject = null;
            if (bannerData != null && bannerData.ElementAtOrDefault(groupIndex) != null
                && itemIndex >= 0 && itemIndex < bannerData.ElementAt(groupIndex).Count)
            {
                rtnObject = bannerData.ElementAt(groupIndex).ElementAt(itemIndex);
            }
            return rtnObject;
        }
        /// <summary>
        /// Get group count.
        /// </summary>
        /// <returns>group count.</returns>
        /// <since_tizen>3</since_tizen>
        public int GetGroupCount()
        {
            int count = 0;
            if (bannerData != null)
            {
                count = bannerData.Count;
            }
            return count;
        }
        /// <summary>
        /// Get item count in a group
        /// </summary>
        /// <param name="groupIndex">Group index</param>
        /// <returns>Item count in group index</returns>
        /// <since_tizen>3</since_tizen>
        public int GetItemCount(int groupIndex = 0)
        {
            int count = 0;
            // An out-of-range or null group counts as 0 instead of throwing.
            if (bannerData != null && bannerData.ElementAtOrDefault(groupIndex) != null)
            {
                count = bannerData.ElementAt(groupIndex).Count;
            }
            return count;
        }

        /// <summary>
        /// Get total item count
        /// </summary>
        /// <returns>Total item count</returns>
        /// <since_tizen>3</since_tizen>
        public int GetTotalCount()
        {
            int count = 0;
            if (bannerData != null)
            {
                foreach (List<object> list in bannerData)
                {
                    // Sums across all groups; groups holding 3, 1 and 1 items give 5.
                    count += list.Count;
                }
            }
            return count;
        }

        /// <summary>
        /// Add item to end of group. <br />
        /// This method will just add to bridge storage. <br />
        /// So container should call containerView.Add(add to view) after add to bridge.
        /// @code
        /// sampleBridge.Add(new ImageView("image.png"), 0, false);
        /// containerView.Add(0);
        /// @endcode
        /// </summary>
        /// <param name="data">Data to be add.</param>
        /// <param name="groupIndex">Which group data add to.</param>
        /// <param name="sendEvent">Send DataChangeEvent or not. <br />
        /// if sendEvent is false, the DataChangeEvent will not be sent when data changed.
        /// @code
        /// sampleBridge.Add(new ImageView("image.png"), 0, false); // DataChangeEvent will not be sent.
        /// containerView.Add(0); // The containerView needs to Add to UpdateView.
        /// @endcode
        /// </param>
        /// <since_tizen>3</since_tizen>
        public void Add(object data, int groupIndex = 0, bool sendEvent = true)
        {
            // Only the upper bound is checked. An index past the last group logs a warning and
            // returns with no change and no event.
            if (groupIndex >= bannerData.Count)
            {
                TNLog.W(string.Format("Add data to group {0} overflow, valid group index is 0 ~ {1}", groupIndex, bannerData.Count - 1));
                return;
            }
            // Appended before the event is raised, so handlers already find the new item at
            // GetItemCount(groupIndex) - 1. Slots 1 to 3 of param stay 0 for Add.
            bannerData[groupIndex].Add(data);
            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.Add;
            e.param[0] = groupIndex;
            e.data = data;
            OnDataChangeEvent(this, e, sendEvent);
        }
        /// <summary>
        /// Remove data from bridge. <br />
        /// This method will just remove from bridge storage. <br />
        /// So container should call containerView.Remove(remove from view) after remove from bridge.
        /// @code
        /// sampleBridge.RemoveItems(0, 3, 1, true, false);
        /// containerView.Remove(0, 3, true);
        /// @endcode
        /// </summary>
        /// <param name="removeNum">Numbers of item to be remove, default is 1.</param>
        /// <param name="groupIndex">Which group data to be removed.</param>
        /// <param name="withAni">Remove data with or without animation.
        /// @code
        /// Remove animation is default false in BaseScrollableContainerView class.
        /// CustomContainerView.Animation and TimePeriod can be used by IAnimatableCreator. 
        /// The Animation from family ContainerAnimationFamily is true by default in derived ContainerView that implement IAnimatableCreator
        /// The elements in ContainerAnimationFamily is 
        /// The timeperiod for typical animation.
        /// const ContainerAnimationFamily[]={
        ///     {
        ///         FromCurrentVisibleCount, 
        ///         { ApplyCountAtOnce, true }, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FromCurrentVisibleCount, 
        ///         { ApplyCountAtOnce, 0 }, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FromCount{3}, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         VisibleCount{NormalView}, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FullCount, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 500} 
        ///     }
        /// }; 
        /// Change ContainerAnimationFamily of maximum count to long TimePeriod value can optimize the big count number animation performance in 4k product.
        /// const ContainerAnimationFamily[]={
        ///     {
        ///         FromCurrentVisibleCount, 
        ///         { ApplyCountAtOnce, true }, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FromCurrentVisibleCount, 
        ///         { ApplyCountAtOnce, 0 }, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FromCount{3}, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         VisibleCount{NormalView}, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FullCount, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 2500} 
        ///     }
        /// };
        /// @endcode
        /// </param>
        /// <param name="sendEvent">Send DataChangeEvent or not. </param>
        /// <since_tizen>3</since_tizen>
        public void RemoveItems(int fromIndex, int removeNum, int groupIndex = 0, bool withAni = false, bool sendEvent = true)
        {
            if (groupIndex >= bannerData.Count)
            {
                TNLog.W(string.Format("Remove data from group {0} overflow, valid group index is 0 ~ {1}", groupIndex, bannerData.Count - 1));
                return;
            }
            // With 5 items, fromIndex 3 and removeNum 2 pass the check (3 + 2 = 5), while
            // removeNum 3 does not. A failed check logs a warning and returns without a change or
            // an event.
            if (fromIndex < 0 || fromIndex + removeNum > GetItemCount(groupIndex))
            {
                TNLog.W(string.Format("Remove {0} items from {1} in group {2} is invalid, total item is {3}", removeNum, fromIndex, groupIndex, GetItemCount(groupIndex)));
                return;
            }
            bannerData[groupIndex].RemoveRange(fromIndex, removeNum);
            // An emptied group is dropped from storage unless it is the only group, so the last
            // remaining group stays even when empty. When a group is dropped, later groups shift
            // down by one, and param[0] in the events below then names the index the following
            // group now holds.
            if (bannerData[groupIndex].Count == 0 && bannerData.Count > 1)
            {
                bannerData.RemoveRange(groupIndex, 1);
            }
            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.Remove;
            e.param[0] = groupIndex;
            e.param[1] = fromIndex;
            e.param[2] = removeNum;
            e.param[3] = withAni ? 1 : 0;
            // Both events go out after the removal and share one args object. Remove is followed
            // by Load with identical params and only ChangeType changed, so a handler that keeps e
            // sees Load afterwards.
            OnDataChangeEvent(this, e, sendEvent);
            e.ChangeType = DataChangeEventType.Load;
            OnDataChangeEvent(this, e, sendEvent);
        }

        /// <summary>
        /// Remove data from bridge. <br />
        /// This method will just remove from bridge storage. <br />
        /// So container should call containerView.Remove(remove from view) after remove from bridge.
        /// @code
        /// sampleBridge.Remove(0, 1, false);
        /// containerView.Remove(0, 3, true);
        /// @endcode
        /// </summary>
        /// <param name="itemIndex">The index of item to be remove.</param>
        /// <param name="groupIndex">Which group data to be removed.</param>
        /// <param name="withAni">withAni Remove data with or without animation.
        /// @code
        /// Remove animation is default false in BaseScrollableContainerView class.
        /// CustomContainerView.Animation and TimePeriod can be used by IAnimatableCreator. 
        /// The Animation from family ContainerAnimationFamily is true by default in derived ContainerView that implement IAnimatableCreator
        /// The elements in ContainerAnimationFamily is 
        /// The timeperiod for typical animation.
        /// const ContainerAnimationFamily[]={
        ///     {
        ///         FromCurrentVisibleCount, 
        ///         { ApplyCountAtOnce, true }, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FromCurrentVisibleCount, 
        ///         { ApplyCountAtOnce, 0 }, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FromCount{3}, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         VisibleCount{NormalView}, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FullCount, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 500} 
        ///     }
        /// }; 
        /// Change ContainerAnimationFamily of maximum count to long TimePeriod value can optimize the big count number animation performance in 4k product.
        /// const ContainerAnimationFamily[]={
        ///     {
        ///         FromCurrentVisibleCount, 
        ///         { ApplyCountAtOnce, true }, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FromCurrentVisibleCount, 
        ///         { ApplyCountAtOnce, 0 }, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FromCount{3}, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         VisibleCount{NormalView}, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 250} 
        ///     },
        ///     {
        ///         FullCount, 
        ///         ApplyCountAtOnce, 
        ///         TimePeriod{0, 2500} 
        ///     }
        /// };
        /// @endcode
        /// </param>
        /// <param name="sendEvent">Send DataChangeEvent or not.  </param>
        /// <since_tizen>3</since_tizen>
        public void Remove(int itemIndex, int groupIndex = 0, bool withAni = false, bool sendEvent = true)
        {
            // Range checks are left to RemoveItems, which rejects a negative index and one at or
            // past the group's count.
            RemoveItems(itemIndex, 1, groupIndex, withAni, sendEvent);
        }
        /// <summary>
        /// Insert item to specific index of group. <br />
        /// This method will just insert to bridge storage. <br />
        /// So container should call containerView.Insert(insert to view) after insert to bridge.
        /// @code
        /// sampleBridge.Insert(0, new ImageView("image.png"), 0, false);
        /// containerView.Insert(0, 1, 1);
        /// @endcode
        /// </summary>
        /// <param name="index">Index to be insert.</param>
        /// <param name="data">Data to be insert.</param>
        /// <param name="groupIndex">Which group data to be inserted.</param>
        /// <param name="sendEvent">Send DataChangeEvent or not.  </param>
        /// <since_tizen>3</since_tizen>
        public void Insert(int index, object data, int groupIndex = 0, bool sendEvent = true)
        {
            if (groupIndex >= bannerData.Count)
            {
                TNLog.W(string.Format("Insert data to group {0} overflow, valid group index is 0 ~ {1}", groupIndex, bannerData.Count - 1));
                return;
            }
            // Only the group index is checked here. List.Insert throws ArgumentOutOfRangeException
            // for an index below 0 or above the group's count, and an index equal to the count
            // appends.
            bannerData[groupIndex].Insert(index, data);
            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.Insert;
            e.param[0] = groupIndex;
            e.param[1] = index;
            e.data = data;
            OnDataChangeEvent(this, e, sendEvent);
        }

        /// <summary>
        /// Clear all data in storage.
        /// This method will just clear bridge storage.
        /// So container should call containerView.Clear after Clear in bridge.
        /// @code
        /// sampleBridge.Clear(bSendEvent:false);
        /// @endcode
        /// </summary>
        /// <param name="sendEvent">Send DataChangeEvent or not.  </param>
        /// <since_tizen>3</since_tizen>
        public void Clear(bool sendEvent = true)
        {
            if (bannerData != null)
            {
                // The Clear event goes out before the storage is emptied, so handlers still see
                // the old items. The storage is let go of rather than emptied in place, so the
                // caller that gave it to the constructor keeps its groups.
                DataChangeEventArgs e = new DataChangeEventArgs();
                e.ChangeType = DataChangeEventType.Clear;
                OnDataChangeEvent(this, e, sendEvent);
                bannerData = new List<List<object>>();
            }
        }
        /// <summary>
        /// Reset bridge storage use new data.
        /// This method will free bridge storage and set new storage.<br />
        /// @code
        /// List<object> data1 = new List<object>{ new ImageView("image.png"), new TextLabel("abc"), new Button()};
        /// List<object> data2 = new List<object> { new Button() };
        /// List<object> data3 = new List<object> { new TextLabel() };
        /// List<List<object>> test = new List<List<object>> { data1, data2, data3 };
        /// sampleBridge.Reset(test);
        /// @endcode
        /// </summary>
        /// <param name="objects">List To store data.</param>
        /// <param name="sendEvent">Send DataChangeEvent or not. </param>
        /// <since_tizen>3</since_tizen>
        public void Reset(List<List<object>> objects, bool sendEvent = true)
        {
            // Clear always sends its event here; sendEvent governs only the Reset event. Handlers
            // of Clear see the old data and handlers of Reset see the new.
            Clear(true);
            bannerData = objects;
            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.Reset;
            OnDataChangeEvent(this, e, sendEvent);
        }

        /// <summary>
        /// Reset bridge storage use new data.
        /// This method will free bridge storage and set new storage.<br />
        /// @code
        /// List<object> data1 = new List<object>{ new ImageView("image.png"), new TextLabel("abc"), new Button()};
        /// sampleBridge.Reset(test);
        /// @endcode
        /// </summary>
        /// <param name="objects">List To store data.</param>
        /// <param name="sendEvent">Send DataChangeEvent or not.  </param>
        /// <since_tizen>3</since_tizen>
        public void Reset(List<object> objects, bool sendEvent = true)
        {
            Clear(true);
            // A null argument becomes a single empty group, as in the single-group constructor.
            bannerData = new List<List<object>> { objects ?? new List<object>() };
            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.Reset;
            OnDataChangeEvent(this, e, sendEvent);
        }

        private void OnDataChangeEvent(object sender, DataChangeEventArgs e, bool sendEvent = true)
        {
            // sendEvent false suppresses only the notification; the data change itself is not
            // undone or skipped.
            if (sendEvent == false)
            {
                return;
            }
            // Handlers run synchronously on the calling thread, and with no subscribers nothing
            // happens. An exception from a handler reaches the caller after Add, RemoveItems or
            // Insert have already changed storage, and in Clear it stops the storage from being
            // emptied.
            dataChangeEventHandlers?.Invoke(sender, e);
        }
    }  // end of BannerViewBridge class

} // namespace Tizen.TV.NUI
