using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The LinearBridge class implements a LinearView's data management.<br />
    /// Developers can implement a subclass to control the flow of data for LinearView.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public abstract class LinearBridge
    {
        /// <summary>
        /// Event data when data change in LinearBridge.
        /// </summary>
        /// <since_tizen>3</since_tizen>
        public class DataChangeEventArgs : EventArgs
        {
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
            /// The relative data.
            /// </summary>
            /// <since_tizen>3</since_tizen>
            public object data;
        }

        /// <summary>
        /// The type of item visible change.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public enum ItemVisibleChangeType
        {
            /// <summary>
            /// Event type of Before item show.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            BeforeShow,
            /// <summary>
            /// Event type of After item show.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            AfterShow,
            /// <summary>
            /// Event type of Before item hide.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            BeforeHide,
            /// <summary>
            /// Event type of After item hide.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            AfterHide,
        }

        /// <summary>
        /// Function for concrete class to process item view when item visibility changed.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <param name="view">The item view.</param>
        /// <param name="type">The type of visibility change event.</param>
        /// <since_tizen>3</since_tizen>
        public virtual void ItemVisibleChange(int groupIndex, int itemIndex, View view, ItemVisibleChangeType type)
        {
            // The default only writes each visibility change to the log at error level; overrides
            // need not call it.
            TNLog.E(" groupIndex = " + groupIndex.ToString() + " itemIndex = " + itemIndex.ToString() + " type = " + type.ToString());
        }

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
            /// Event type of one item update in bridge.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Update,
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
            /// <summary>
            /// Event type of data to bridge of InfinityView.
            /// </summary>
            AddToHome,
            /// <summary>
            /// Event type of data to bridge of InfinityView.
            /// </summary>
            InsertToHome,
        };
        /// <summary>
        /// Divider position in group.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public enum GroupDividerPosition
        {
            /// <summary>
            /// Divider at the center of group.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            Center,
            /// <summary>
            /// Divider at the right of group for Infinityview.
            /// </summary>
            Right,
        };
        /// <summary>
        /// Delegate of DataChangeEvent, it will be called when data is changed.
        /// </summary>
        /// <param name="sender">The object which triggers the event.</param>
        /// <param name="e">The event data.</param>
        /// <since_tizen> 3 </since_tizen>
        public delegate void EventHandler<DataChangeEventArgs>(object sender, DataChangeEventArgs e);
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
        ///     param[3] means if remove withAni or remove InfinityView group.
        /// case DataChangeEventType.Insert:
        ///     Equal to containerView.Insert message.
        ///     param[0] means group index which the data is inserted to.
        ///     param[1] means insert index.
        ///     param[2] means if insert InfinityView group or not, -1 when LinearView. 
        /// case DataChangeEventType.Clear:
        ///     Equal to containerView.Clear message.
        /// case DataChangeEventType.Reset:
        ///     Equal to containerView.Reset message.
        /// case DataChangeEventType.Update:
        ///     Just used by update message of owner bridge.
        ///     param[0] means group index.
        ///     param[1] means insert item index..
        ///     param[2] means the number of items need to be deleted and reloaded.
        /// case DataChangeEventType.AddToHome:
        ///     Add data to back of group when InfinityView.
        ///     param[0] means group index.
        ///     param[1] means move or not.
        /// case DataChangeEventType.InsertToHome:
        ///     Insert data to front of group when InfinityView.
        ///     param[0] means group index.
        ///     param[1] means index.
        ///     param[2] means move or not.
        /// @endcode
        /// </summary>
        /// <since_tizen>3</since_tizen>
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
        /// Developers must save bridge data in this.
        /// If only one group, use List object directly, also can use List of List of object.
        /// Have three group type, customize type should less than 1000(int), 
        /// term type is from 1000-2000, group title is from 2000-3000.
        /// FillRange is special customize type, If is true, all rest items will be customize type or customize subtype.
        /// If not set(FillRange is false, default), developers must initialize the term type and group title type,
        /// because bridge cannot deduce the exact type and subtype. The way to add group type is whether use AddFixedType 
        /// to add type to _FixedType(just term type and group title allowed in group type mode) ,
        /// or return specific type value in GetItemType.
        /// The way to add subtype is to return the value of subtype in GetChildType which has overwritten in developer bridge.
        /// @code
        /// class SampleBridge : LinearBridge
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
        public List<List<object>> gridData;
        /// <summary>
        /// Constructor to initialize grideData storage. <br />
        /// This constructor will initialize gridData directly by objects.
        /// </summary>
        /// <param name="objects">Initialize data.</param>
        /// <since_tizen> 3 </since_tizen>
        public LinearBridge(List<List<object>> objects)
        {
            // The caller's list is kept by reference, not copied, so changes made through either
            // reference are seen by both. Null leaves gridData null.
            gridData = objects;
        }

        /// <summary>
        /// Constructor to initialize grideData storage. <br />
        /// This constructor will initialize gridData directly by objects.
        /// </summary>
        /// <param name="objects">Initialize data.</param>
        /// <since_tizen> 3 </since_tizen>
        public LinearBridge(List<object> objects)
        {
            // Unlike BannerViewBridge, a null list gives null storage rather than one null group,
            // so GetGroupCount reports 0.
            if (objects != null)
            {
                gridData = new List<List<object>> { objects };
            }
            else
            {
                gridData = null;
            }
        }

        /// <summary>
        /// Get normal item view. <br />
        /// If bridge return the same ptr in two getters, the unlock method must be called, 
        /// or unexpected result will happen.<br />
        /// This method will be called before item shows. <br />
        /// groupIndex is 0 when single group.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <returns>Normal normal view of item.</returns>
        /// <since_tizen> 3 </since_tizen>
       public abstract View GetItemView(int groupIndex, int itemIndex);
        /// <summary>
        /// Get normal size of item.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <returns>Normal size of item.</returns>
        /// <since_tizen> 3 </since_tizen>
        public abstract Size GetNormalSize(int groupIndex, int itemIndex);
        /// <summary>
        /// Get focused size of item.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <returns>Focused size of item.</returns>
        /// <since_tizen> 3 </since_tizen>
        public abstract Size GetFocusedSize(int groupIndex, int itemIndex);
        /// <summary>
        /// Get selected size of item.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <returns>Selected size of item.</returns>
        /// <since_tizen> 3 </since_tizen>
        public abstract Size GetSelectedSize(int groupIndex, int itemIndex);
        /// <summary>
        /// Update item view without reset.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <param name="view">View to be updated.</param>
        /// <since_tizen> 3 </since_tizen>
        public abstract void UpdateItem(int groupIndex, int itemIndex, View view);
        /// <summary>
        /// Set item's focused and unfocused state.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <param name="view">The view need change focus state.</param>
        /// <param name="FlagFocused">If is true, set item focused state.</param>
        /// <param name="bSelected">Selected state of item.</param>
        /// <since_tizen> 3 </since_tizen>
        public abstract void FocusChange(int groupIndex, int itemIndex, View view, bool FlagFocused, bool bSelected = false);
        /// <summary>
        /// Get scale item view. <br />
        /// If bridge return the same pointer in two getters, the unlock method must be called, 
        /// or unexpected result will happen.
        /// This method will be called before item shows. <br />
        /// groupIndex is 0 when single group.
        /// If container.FocusScale is true, this will be called.
        /// GetScaleView may return the same view for multi itemIndex.
        /// If(NULL == View or NULL == GetScaleView) container.FoucusScale will fail, and just the normal scale will work.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <param name="view">Normal item view(valid when return value is not null).</param>
        /// <returns>Scale view of item.</returns>
        /// <since_tizen> 3 </since_tizen>
        virtual public View GetScaleView(int groupIndex, int itemIndex, View view)
        {
            return null;
        }
        /// <summary>
        /// Get remind view. <br />
        /// This method will be called before item that view belongs to shows. <br />
        /// groupIndex is 0 when single group.
        /// If container.ShowRemindInfo is true, this will be called.
        /// If(NULL == View or NULL == GetRemindView) Remind info will fail, and just the normal scale will work.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <param name="view">Normal item view(valid when return value is not null).</param>
        /// <returns> Remind view of item. </returns>
        /// <since_tizen> 3 </since_tizen>
        virtual public View GetRemindView(int groupIndex, int itemIndex, View view)
        {
            return null;
        }
        /// <summary>
        /// Get group title view.
        /// This method will be called before group entity shows. <br />
        /// Developers need implement this method by own to get title views. 
        /// If this method not overwrited and GroupTitleType not add to _FixedType(by AddFixedType), using default empty title implements.<br />
        /// If UseGroupTitle is true, this method must be overwrited.<br />
        /// Default width height depends on OrientationMode(default width, height, crossWidth ,corssHeight value).<br />
        /// If has group title, developer can implement this method and put the value of groupTitleType into _FixedType by AddFixedType method like this,
        /// @code
        /// AddFixedType(GroupTitleType, 1);
        /// @endcode
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <returns>Title view of group.</returns>
        /// <since_tizen> 3 </since_tizen>
        virtual public View GetGroupTitleView(int groupIndex)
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
        /// <since_tizen> 3 </since_tizen>
        virtual public int GetItemType(int groupIndex, int itemIndex)
        {
            // Every item is type 0 by default, matching the count of 1 from GetItemTypeCount.
            // Update compares these types to choose between an in-place update and the two-step
            // delete and reload.
            return 0;
        }
        /// <summary>
        /// Get item type count used to pre-create view to reduce loading cost is in play,
        /// sub class must overwrite this method and combine GetItemType does
        /// </summary>
        /// <returns>Count of item type.</returns>
        /// <since_tizen> 3 </since_tizen>
        virtual public int GetItemTypeCount()
        {
            return 1;
        }
        /// <summary>
        /// Do not allow item to focus if false
        /// </summary>
        /// <param name="groupIndex">The index of group.</param>
        /// <param name="itemIndex">The index of item.</param>
        /// <since_tizen> 3 </since_tizen>
        virtual public bool IsItemEnabled(int groupIndex, int itemIndex)
        {
            return true;
        }
        /// <summary>
        /// Bridge will call this method when item View of Bridge is unloading.
        /// </summary>
        /// <param name="groupIndex">The index of group.</param>
        /// <param name="itemIndex">The index of item.</param>
        /// <param name="view">The item View(can be Null if not use DynamicInitView).</param>
        /// <since_tizen> 3 </since_tizen>
        public abstract void UnloadItem(int groupIndex, int itemIndex, View view);
        /// <summary>
        /// Bridge will call this method when item View By Cathce of Bridge is unloading when setting SetUseViewCache(false).
        /// </summary>
        /// <param name="viewType">The type of item view.</param>
        /// <param name="view">The item View(can be Null if not use DynamicInitView).</param>
        /// <since_tizen> 3 </since_tizen>
        public abstract void UnloadItemByViewType(int viewType, View view);
        /// <summary>
        /// Get data of index
        /// </summary>
        /// <param name="itemIndex">Index in the group</param>
        /// <param name="groupIndex">Index of group</param>
        /// <returns>Data of index</returns>
        /// <since_tizen> 3 </since_tizen>
        public object GetData(int itemIndex, int groupIndex = 0)
        {
            object rtnObject = null;
            // The argument order is item index first, then group index, which defaults to 0.
            // ElementAtOrDefault gives null for a group index outside the list, negative included.
            // An out-of-range group, a null group, an out-of-range item and a stored null item
            // therefore all return null.
            if (gridData != null && gridData.ElementAtOrDefault(groupIndex) != null
                && itemIndex >= 0 && itemIndex < gridData.ElementAt(groupIndex).Count)
            {
                rtnObject = gridData.ElementAt(groupIndex).ElementAt(itemIndex);
            }
            return rtnObject;
        }
        /// <summary>
        /// Get group count.
        /// </summary>
        /// <returns>group count.</returns>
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
        /// Get item count
        /// </summary>
        /// <param name="groupIndex">Group index</param>
        /// <returns>Item count in group index</returns>
        /// <since_tizen> 3 </since_tizen>
        public int GetItemCount(int groupIndex = 0)
        {
            int count = 0;
            // An out-of-range or null group counts as 0 instead of throwing.
            if (gridData != null && gridData.ElementAtOrDefault(groupIndex) != null)
            {
                count = gridData.ElementAt(groupIndex).Count;
            }
            return count;
        }
        /// <summary>
        /// Get total item count
        /// </summary>
        /// <returns>totol item count</returns>
        /// <since_tizen> 3 </since_tizen>
        public int GetTotalCount()
        {
            int count = 0;
            if (gridData != null)
            {
                foreach (List<object> list in gridData)
                {
                    // Sums across all groups; groups holding 3, 1 and 1 items give 5.
                    count += list.Count;
                }
            }
            return count;
        }

        /// <summary>
        /// Getter for property scale
        /// </summary>
        /// <param name="groupIndex">The index of group.</param>
        /// <param name="itemIndex">The index of item.</param>
        virtual public bool IsNeedScale(int groupIndex, int itemIndex)
        {
            return true;
        }
        /// <summary>
        /// Getter for property group divider, base on whole group.
        /// </summary>
        /// <param name="groupIndex">The index of group.</param>
        /// <since_tizen> 3 </since_tizen>
        virtual public bool IsNeedGroupDivider(int groupIndex)
        {
            return true;
        }
        /// <summary>
        /// Getter for property item divider, base on given group.
        /// </summary>
        /// <param name="groupIndex">The index of group.</param>
        /// <since_tizen> 3 </since_tizen>
        virtual public bool IsNeedItemDivider(int groupIndex)
        {
            return true;
        }
        /// <summary>
        /// Getter for group divider has bounce animtation(only bridge sub class or 
        /// water wave etc need developers implement this method), always called before focus len move or scroll to specific index.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <since_tizen> 3 </since_tizen>
        virtual public bool IsGroupDividerNeedBounce(int groupIndex)
        {
            return true;
        }
        /// <summary>
        /// Getter for group title has bounce animtation (only bridge sub class or water wave etc need developers implement this method), when group title change.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <since_tizen> 3 </since_tizen>
        virtual public bool IsGroupTitleNeedBounce(int groupIndex)
        {
            return true;
        }
        /// <summary>
        /// Getter for item divider has bounce animation.
        /// </summary> 
        /// <param name="groupIndex">Group index</param>
        /// <param name="itemIndex">Item index</param>
        /// <since_tizen> 3 </since_tizen>
        virtual public bool IsItemDividerNeedBounce(int groupIndex, int itemIndex)
        {
            return true;
        }
        /// <summary>
        /// Getter of group divider position.
        /// </summary>
        /// <param name="groupIndex">The index of group.</param>
        /// <since_tizen> 3 </since_tizen>
        virtual public GroupDividerPosition GetGroupDividerPosition(int groupIndex)
        {
            return GroupDividerPosition.Center;
        }
        /// <summary>
        /// Get moving arrow state (show or hide), base on item.
        /// </summary>
        /// <param name="groupIndex">The index of group.</param>
        /// <param name="itemIndex">The index of item.</param>
        /// <param name="bLeftShow">(show or hide) left arrow.</param>
        /// <param name="bRightShow">(show or hide) right arrow.</param>
        /// <since_tizen> 3 </since_tizen>
        virtual public void GetMovingArrowState(int groupIndex, int itemIndex, out bool bLeftShow, out bool bRightShow)
        {
            // Both arrows are shown by default. An override has to assign both out parameters on
            // every path.
            bLeftShow = true;
            bRightShow = true;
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
        /// <since_tizen> 3 </since_tizen>
        public void Add(object data, int groupIndex = 0, bool sendEvent = true)
        {
            // Debug.Assert is compiled out unless DEBUG is defined. In release builds a group
            // index past the end reaches the indexer, which throws ArgumentOutOfRangeException
            // before anything changes or any event is sent.
            Debug.Assert(groupIndex < gridData.Count);
            // Appended before the event, so handlers already find the item at
            // GetItemCount(groupIndex) - 1.
            gridData[groupIndex].Add(data);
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
        /// <param name="fromIndex">Start index of item to be remove.</param>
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
        /// <param name="sendEvent">Send DataChangeEvent or not.  </param>
        /// <since_tizen> 3 </since_tizen>
        public void RemoveItems(int fromIndex, int removeNum, int groupIndex = 0, bool withAni = false, bool sendEvent = true)
        {
            Debug.Assert(groupIndex < gridData.Count);
            // A range running past the group's end returns quietly, with no change and no event.
            // With 5 items, fromIndex 3 and removeNum 2 pass (3 + 2 = 5), while removeNum 3 does
            // not.
            if (fromIndex + removeNum > gridData[groupIndex].Count)
            {
                return;
            }

            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.Remove;
            e.param[0] = groupIndex;
            e.param[1] = fromIndex;
            e.param[2] = removeNum;
            e.param[3] = withAni ? 1 : 0;
            // Unlike Add and Insert, Remove is raised before the items leave storage, so handlers
            // can still read them through GetData.
            OnDataChangeEvent(this, e, sendEvent);

            gridData[groupIndex].RemoveRange(fromIndex, removeNum);
            // Load follows only when more than one item was removed, when no animation was asked
            // for, or when the removed item was the tail of the last group (fromIndex now equals
            // that group's count). Example: last group of 5 items, removing index 4 with animation
            // leaves 4 items, 4 == fromIndex, so Load is sent; removing index 2 with animation
            // sends Remove only.
            if (removeNum > 1 || withAni == false || (groupIndex == GetGroupCount() - 1 && fromIndex == GetItemCount(groupIndex)))
            {
                // This is the same args object the Remove event carried, so a handler that kept e
                // now sees Load with the same params.
                e.ChangeType = DataChangeEventType.Load;
                OnDataChangeEvent(this, e, sendEvent);
            }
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
        /// <since_tizen> 3 </since_tizen>
        public void Remove(int itemIndex, int groupIndex = 0, bool withAni = false, bool sendEvent = true)
        {
            // An out-of-range index logs an error and changes nothing. RemoveItems checks only the
            // upper end of the range.
            if (itemIndex < 0 || itemIndex >= GetItemCount(groupIndex))
            {
                TNLog.E("Error!! item index is invalid");
            }
            else
            {
                RemoveItems(itemIndex, 1, groupIndex, withAni, sendEvent);
            }
        }

        /// <summary>
        /// Remove group data from bridge which match index. <br />
        /// This method will just remove group data from bridge storage. <br />
        /// This method will remove the whole group line from Quick Setting Panel.
        /// @code
        /// sampleBridge.RemoveGroup(1); // remove the second group.
        /// @endcode
        /// </summary>
        /// <param name="index">The index of group</param>
        /// <param name="hasAnimation">if there is animation when remove</param>
        /// <since_tizen>3</since_tizen>
        public void RemoveGroup(int index, bool hasAnimation = false)
        {
            // Only the upper bound is checked. An index at or past the group count returns without
            // a change or an event.
            if (index >= GetGroupCount())
            {
                return;
            }

            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.Remove;
            e.param[0] = index;
            // -1 in param[1] marks removal of the whole group rather than an item range; param[2]
            // stays 0. Both events in this method are always sent, as there is no sendEvent
            // parameter.
            e.param[1] = -1; // Remove whole group
            e.param[3] = hasAnimation ? 1 : 0;
            // Sent while the group is still in storage, so handlers can still read its items; Load
            // follows once it is gone.
            OnDataChangeEvent(this, e, true);

            gridData.Remove(gridData[index]);

            e.ChangeType = DataChangeEventType.Load;
            OnDataChangeEvent(this, e, true);
        }

        /// <summary>
        /// Insert group data to bridge which match index.
        /// This method will just insert group data to bridge storage.
        /// @code
        /// sampleBridge.InsertGroup(1); // insert the second group.
        /// @endcode
        /// </summary>
        /// <param name="index">The index of group</param>
        /// <param name="datas">item data list of the group will be inserted</param>
        /// <param name="hasAnimation">if there is animation when insert</param>
        /// <since_tizen>3</since_tizen>
        public void InsertGroup(int index, List<object> datas, bool hasAnimation = false)
        {
            TNLog.I($"insert group {index} with animation {hasAnimation}");
            // List.Insert accepts 0 to GetGroupCount(), and an index equal to the count appends
            // the group. The group is in storage before the event is raised.
            gridData.Insert(index, datas);
            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.Insert;
            e.data = datas;
            e.param[0] = index;
            // For a group insert param[1] carries the animation flag and param[2] is 1. An item
            // Insert puts the item index in param[1] and leaves param[2] at 0, which is how
            // handlers tell the two apart.
            e.param[1] = hasAnimation ? 1 : 0;
            e.param[2] = 1;
            OnDataChangeEvent(this, e, true);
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
        /// <since_tizen> 3 </since_tizen>
        public void Insert(int index, object data, int groupIndex = 0, bool sendEvent = true)
        {
            Debug.Assert(groupIndex < gridData.Count);
            // List.Insert throws ArgumentOutOfRangeException for an index below 0 or above the
            // group's count, and an index equal to the count appends. The item is stored before
            // the event.
            gridData[groupIndex].Insert(index, data);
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
        /// <since_tizen> 3 </since_tizen>
        public void Clear(bool sendEvent = true)
        {
            if (gridData != null)
            {
                // The Clear event goes out before the storage is emptied, so handlers still see
                // the old items. The storage is let go of rather than emptied in place, so the
                // caller that gave it keeps its groups.
                DataChangeEventArgs e = new DataChangeEventArgs();
                e.ChangeType = DataChangeEventType.Clear;
                OnDataChangeEvent(this, e, sendEvent);
                gridData = new List<List<object>>();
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
        /// <since_tizen> 3 </since_tizen>
        public void Reset(List<List<object>> objects, bool sendEvent = true)
        {
            // Clear always sends its event here; sendEvent governs only the Reset event. Handlers
            // of Clear see the old data and handlers of Reset see the new.
            Clear(true);
            gridData = objects;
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
        /// <since_tizen> 3 </since_tizen>
        public void Reset(List<object> objects, bool sendEvent = true)
        {
            Clear(true);
            // Any list, null included, is wrapped as the single group, so storage is never null
            // after this overload, unlike with the single-group constructor.
            gridData = new List<List<object>> { objects };
            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.Reset;
            OnDataChangeEvent(this, e, sendEvent);
        }

        /// <summary>
        /// Update data at group index and item index. <br />
        /// This method is for user to update a item data.<br />
        /// @code
        /// sampleBridge.Update(0, 0, itemData, true);
        /// @endcode
        /// </summary>
        /// <param name="groupIndex">Group index to be update.</param>
        /// <param name="itemIndex">Item index to be update.</param>
        /// <param name="data">Data to be update.</param>
        /// <param name="sendEvent">Send DataChangeEvent or not. If sendEvent is false, the data changed event will not triggered.  </param>
        /// <since_tizen> 3 </since_tizen>
        public void Update(int groupIndex, int itemIndex, object data, bool sendEvent = true)
        {
            if (gridData == null)
            {
                return;
            }
            // Only upper bounds are checked. An index past the end throws ArgumentException rather
            // than logging like the other mutators, and null storage returns quietly.
            if (groupIndex >= gridData.Count || itemIndex >= gridData.ElementAt(groupIndex).Count)
            {
                throw new ArgumentException("Invalid index, please check groupIndex and itemIndex.");
            }

            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.Update;
            e.param[0] = groupIndex;
            e.param[1] = itemIndex;
            // Compares the type the new data would get with the type of the data already stored;
            // GetDataType with null evaluates the stored data. A null data argument therefore
            // always takes this same-type path.
            if (GetDataType(groupIndex, itemIndex, data) == GetDataType(groupIndex, itemIndex, null))
            {
                // Same type: the slot is replaced in place, and one Update event with param[2] = 0
                // follows.
                gridData[groupIndex][itemIndex] = data;
                e.param[2] = 0;
                OnDataChangeEvent(this, e, sendEvent);
                return;
            }

            // Type changed: handlers get param[2] = 1 while the old data is still in the slot,
            // then param[2] = 2 once the slot holds the new data. Both events follow sendEvent.
            // Both use the same args
            // object.
            e.param[2] = 1; // delete whole group and local group
            OnDataChangeEvent(this, e, sendEvent);
            gridData[groupIndex][itemIndex] = data;

            e.param[2] = 2;
            OnDataChangeEvent(this, e, sendEvent);
        }

        /// <summary>
        /// Add data for home, function for InfinityView, when new data come from apis.<br />
        /// @code
        /// sampleBridge.AddToHome(new ImageView("image.png"), 0, true);
        /// @endcode
        /// </summary>
        /// <param name="data">Data to be Add.</param>
        /// <param name="groupIndex">Group index to be add.</param>
        /// <param name="bMove">update or not.</param>
        /// <since_tizen>3</since_tizen>
        public void AddToHome(object data, int groupIndex = 0, bool bMove = false)
        {
            // Always raises AddToHome. param[1] is 1 when bMove is set and 0 otherwise, and the
            // item is appended before the event.
            Debug.Assert(groupIndex < gridData.Count);
            gridData[groupIndex].Add(data);
            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.AddToHome;
            e.data = data;
            e.param[0] = groupIndex;
            e.param[1] = bMove ? 1 : 0;
            OnDataChangeEvent(this, e, true);
        }

        /// <summary>
        /// Insert data for home, function for InfinityView, when new data come from apis.<br />
        /// @code
        /// sampleBridge.InsertToHome(0, new ImageView("image.png"), 0, true);
        /// @endcode
        /// </summary>
        /// <param name="itemIndex">Index to be inserted.</param>
        /// <param name="data">Data to be inserted.</param>
        /// <param name="groupIndex">Group index to be inserted.</param>
        /// <param name="bMove">update or not.</param>
        /// <since_tizen>3 </since_tizen>
        public void InsertToHome(int itemIndex, object data, int groupIndex = 0, bool bMove = false)
        {
            Debug.Assert(groupIndex < gridData.Count);
            // Always raises InsertToHome, with param[1] holding the item index and param[2]
            // holding the move flag. List.Insert limits itemIndex to 0 through the group's count.
            gridData[groupIndex].Insert(itemIndex, data);

            DataChangeEventArgs e = new DataChangeEventArgs();
            e.ChangeType = DataChangeEventType.InsertToHome;
            e.data = data;
            e.param[0] = groupIndex;
            e.param[1] = itemIndex;
            e.param[2] = bMove ? 1 : 0;
            OnDataChangeEvent(this, e, true);
        }

        /// <summary>
        /// Swaps two items of one group in storage and raises no DataChangeEvent. Out-of-range
        /// indices make ElementAt or the indexer throw before anything is written.
        /// </summary>
        internal void SwapGroupData(int groupIndex, int from, int to)
        {
            List<object> list = gridData.ElementAt(groupIndex);
            object data = list.ElementAt(from);
            list[from] = list[to];
            list[to] = data;
        }

        /// <summary>
        /// sendEvent false suppresses only the notification; the data change itself is not undone
        /// or skipped.
        /// </summary>
        private void OnDataChangeEvent(object sender, DataChangeEventArgs e, bool sendEvent = true)
        {
            if (sendEvent == false)
            {
                return;
            }
            // Handlers run synchronously on the calling thread, and with no subscribers nothing
            // happens. An exception from a handler reaches the caller of the mutating method, at
            // whatever point that method raised the event.
            dataChangeEventHandlers?.Invoke(sender, e);
        }

        private int GetDataType(int groupIndex, int itemIndex, object data = null)
        {
            int rtnIndex = 0;
            // GetDataType places the candidate data in the slot for the length of one GetItemType
            // call, because GetItemType receives only indices and can reach the data only through
            // GetData or gridData. The original is put back before returning. An override of
            // GetItemType therefore has to read the item from storage and must not write to this
            // slot.
            object updatedata = gridData.ElementAt(groupIndex).ElementAt(itemIndex);
            if (data != null)
            {
                gridData[groupIndex][itemIndex] = data;
            }
            rtnIndex = GetItemType(groupIndex, itemIndex);
            // The original item goes back on every path, so a call with data null leaves storage
            // exactly as it was.
            gridData[groupIndex][itemIndex] = updatedata;
            return rtnIndex;
        }

    } // end of LinearBridge class
} // namespace Tizen.TV.NUI
