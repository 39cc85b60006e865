/*
 * Adapts a plain or nested IList of data objects to the Bridge callbacks that create, bind, unbind
 * and destroy item and group-title views. The ItemsSource setter decides whether the data is
 * grouped: a list of lists means one group per inner list, and any other list is a single group.
 * It then subscribes to change notifications so that edits become Notify calls on the base Bridge.
 * Group count, item count and the binding methods all read the same itemsSource and isGroupedData
 * pair, so both must be updated together. Divider property maps are copied into caller
 * dictionaries only while the matching divider flag is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    public class BindableBridge : Bridge
    {
        /// <summary>
        /// Either a flat list of data objects or a list of inner lists; isGroupedData says which
        /// shape it holds.
        /// </summary>
        private IList itemsSource;
        private DataTemplate itemTemplate;
        private IList titlesSource;
        private DataTemplate titleTemplate;

        /// <summary>
        /// Gets and sets the size of the default Item view.
        /// </summary>
        internal UnitSize ItemSize { get; set; } = null;

        internal DataTemplate ItemTemplate
        {
            get => itemTemplate;
            set => itemTemplate = value;
        }

        /// <summary>
        /// Assigning null is ignored, so the previous source and its subscriptions stay in place.
        /// </summary>
        internal IList ItemsSource
        {
            get { return itemsSource; }
            set
            {
                if (value != null)
                {
                    // Old handlers are removed before the field changes, because isGroupedData
                    // still describes the old source. This removes group and inner-list handlers
                    // from a grouped source, or the single item handler from a flat one.
                    if (isGroupedData)
                    {
                        RemoveCollectionChangeEvent(itemsSource, OnGroupCollectionChanged);
                        for (int i = 0; i < itemsSource.Count; i++)
                        {
                            RemoveCollectionChangeEvent(itemsSource[i], OnItemCollectionChanged);
                        }
                    }
                    else
                    {
                        RemoveCollectionChangeEvent(itemsSource, OnItemCollectionChanged);
                    }

                    itemsSource = value;

                    // Grouping is detected from the first generic argument of the runtime type.
                    // For List<List<Item>>, the argument is List<Item>, which implements IList, so
                    // the data is grouped. For List<Item>, or for a non-generic list where type is
                    // null, IsAssignableFrom returns false and the data is flat.
                    Type type = value.GetType().GetGenericArguments().FirstOrDefault();
                    bool typeCheck = typeof(IList).IsAssignableFrom(type);
                    isGroupedData = typeCheck;

                    // In the grouped case, the outer list reports added and removed groups, and
                    // each inner list reports its own item edits.
                    if (isGroupedData)
                    {
                        AddCollectionChangeEvent(itemsSource, OnGroupCollectionChanged);
                        for (int i = 0; i < itemsSource.Count; i++)
                        {
                            AddCollectionChangeEvent(itemsSource[i], OnItemCollectionChanged);
                        }
                    }
                    else
                    {
                        AddCollectionChangeEvent(itemsSource, OnItemCollectionChanged);
                    }

                    // Every view is rebuilt from the new data after each non-null assignment.
                    NotifyDataReset();
                }
            }
        }

        internal DataTemplate TitleTemplate
        {
            get => titleTemplate;
            set => titleTemplate = value;
        }

        internal IList TitlesSource
        {
            get => titlesSource;
            set => titlesSource = value;
        }

        internal Dictionary<string, object> GroupDividerPropertyMap { get; set; } = null;
        internal Dictionary<string, object> ItemDividerPropertyMap { get; set; } = null;

        /// <summary>
        /// Set only by the ItemsSource setter; it tells every lookup whether itemsSource[i] is a
        /// group or an item.
        /// </summary>
        private bool isGroupedData = false;

        /// <summary>
        /// Every item gets the same size, whatever its position or state; this may be null if
        /// ItemSize was never set.
        /// </summary>
        public override UnitSize GetItemSize(int groupIndex, int itemIndex, string state)
        {
            return ItemSize;
        }

        /// <summary>
        /// A null or empty source has 0 groups. A grouped source of 3 inner lists has 3, and a
        /// non-empty flat source counts as exactly 1 group.
        /// </summary>
        public override int GetGroupCount()
        {
            if (itemsSource == null || itemsSource.Count == 0)
            {
                return 0;
            }
            else if (isGroupedData)
            {
                return itemsSource.Count;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// An out-of-range group reports 0 items, and IsValidItemIndex relies on this to reject any
        /// item index in such a group.
        /// </summary>
        public override int GetItemCount(int groupIndex)
        {
            if (!IsValidGroupIndex(groupIndex))
            {
                return 0;
            }
            else if (isGroupedData)
            {
                return ((IList)itemsSource[groupIndex]).Count;
            }
            else
            {
                return itemsSource.Count;
            }
        }

        /// <summary>
        /// With a DataTemplateSelector, the template is chosen by viewType with no container. A
        /// plain template ignores viewType, and content that is not a Component comes back as null
        /// through the as cast.
        /// </summary>
        public override Component OnCreateItemView(string viewType)
        {
            DataTemplateSelector dataTemplateSelector = itemTemplate as DataTemplateSelector;
            if (dataTemplateSelector != null)
            {
                DataTemplate itemTemplate = dataTemplateSelector.SelectTemplate(viewType, null);
                if (itemTemplate == null)
                    throw new InvalidOperationException("DataTemplateSelector.SelectTemplate must not return null");

                return itemTemplate.CreateContent() as Component;
            }
            else
            {
                return itemTemplate.CreateContent() as Component;
            }
        }

        public override void OnDestroyItemView(Component itemView)
        {
            if (itemView != null)
            {
                // The binding context is cleared before disposal so the view drops its reference
                // to the data object first.
                itemView.BindingContext = null;
                itemView.Dispose();
            }
        }

        /// <summary>
        /// Out-of-range indices leave the view untouched and not marked as bound.
        /// </summary>
        public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
        {
            if (itemView == null || !IsValidItemIndex(groupIndex, itemIndex))
            {
                return;
            }
            itemView.IsBinded = true;

            if (isGroupedData)
            {
                IList groupItemsSource = (IList)itemsSource[groupIndex];
                itemView.BindingContext = groupItemsSource[itemIndex];
            }
            else
            {
                itemView.BindingContext = itemsSource[itemIndex];
            }
        }

        /// <summary>
        /// Reverses OnBindItemView by clearing both the data context and the bound flag.
        /// </summary>
        public override void OnUnBindItemView(string itemViewType, Component itemView)
        {
            itemView.BindingContext = null;
            itemView.IsBinded = false;
        }

        /// <summary>
        /// Without a title template, no title view is created and null is returned.
        /// </summary>
        public override Component OnCreateGroupTitle(string titleType)
        {
            if (titleTemplate != null)
            {
                return titleTemplate.CreateContent() as Component;
            }

            return null;
        }

        public override void OnBindGroupTitle(Component titleView, int groupIndex)
        {
            // A group with no matching entry in titlesSource keeps whatever binding context its
            // title view already had.
            if (titlesSource == null || groupIndex < 0 || groupIndex >= titlesSource.Count)
            {
                return;
            }

            titleView.BindingContext = titlesSource[groupIndex];
        }

        /// <summary>
        /// Entries are added with Dictionary.Add, so a key already present in propertyMap throws an
        /// ArgumentException. The same entries are copied for every group index.
        /// </summary>
        public override void GetGroupDividerProperty(int groupIndex, Dictionary<string, object> propertyMap)
        {
            if (GroupDividerEnabled == true)
            {
                if (GroupDividerPropertyMap != null)
                {
                    foreach (KeyValuePair<string, object> property in GroupDividerPropertyMap)
                    {
                        propertyMap.Add(property.Key, property.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Works like the group divider: every item gets the same entries, and nothing is copied
        /// while the flag is off or the map is null.
        /// </summary>
        public override void GetItemDividerProperty(int groupIndex, int itemIndex, Dictionary<string, object> propertyMap)
        {
            if (ItemDividerEnabled == true)
            {
                if (ItemDividerPropertyMap != null)
                {
                    foreach (KeyValuePair<string, object> property in ItemDividerPropertyMap)
                    {
                        propertyMap.Add(property.Key, property.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same lookup as OnBindItemView, but returns null instead of binding when the
        /// indices are out of range.
        /// </summary>
        protected object GetItemSourceAt(int groupIndex, int itemIndex)
        {
            if (!IsValidItemIndex(groupIndex, itemIndex))
            {
                return null;
            }

            if (isGroupedData)
            {
                IList groupItemsSource = (IList)itemsSource[groupIndex];
                return groupItemsSource[itemIndex];
            }
            else
            {
                return itemsSource[itemIndex];
            }
        }

        private bool IsValidGroupIndex(int groupIndex)
        {
            if (groupIndex >= 0 && groupIndex < GetGroupCount())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The group is validated as well, through GetItemCount, which returns 0 for a bad group
        /// index.
        /// </summary>
        private bool IsValidItemIndex(int groupIndex, int itemIndex)
        {
            if (itemIndex >= 0 && itemIndex < GetItemCount(groupIndex))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Collections that do not raise change notifications, such as a plain array, are silently
        /// skipped.
        /// </summary>
        private void AddCollectionChangeEvent(object collection, NotifyCollectionChangedEventHandler eventHandler)
        {
            INotifyCollectionChanged notifyCollection = collection as INotifyCollectionChanged;
            if (notifyCollection != null)
            {
                notifyCollection.CollectionChanged += eventHandler;
            }
        }

        private void RemoveCollectionChangeEvent(object collection, NotifyCollectionChangedEventHandler eventHandler)
        {
            INotifyCollectionChanged notifyCollection = collection as INotifyCollectionChanged;
            if (notifyCollection != null)
            {
                notifyCollection.CollectionChanged -= eventHandler;
            }
        }

        /// <summary>
        /// Handles structural changes to the outer list of groups; only grouped sources subscribe
        /// this handler.
        /// </summary>
        private void OnGroupCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            FluxLogger.InfoP("Action: %s1 OldStartingIndex: %d1 e.OldItems.Count:%d2 NewStartingIndex: %d3 e.NewItems.Count:%d4", e.OldStartingIndex, e.OldItems?.Count ?? 0, e.NewStartingIndex, e.NewItems?.Count ?? 0, 9999999L, FluxLogger.EnumToString(e.Action));

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null)
                    {
                        // New inner lists are watched before the view is notified, so that edits
                        // made to them later are not missed.
                        for (int i = 0; i < e.NewItems.Count; i++)
                        {
                            AddCollectionChangeEvent(e.NewItems[i], OnItemCollectionChanged);
                        }

                        NotifyGroupAdded(e.NewItems.Count);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (e.OldItems != null)
                    {
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            RemoveCollectionChangeEvent(e.OldItems[i], OnItemCollectionChanged);
                        }

                        NotifyGroupRemoved(e.OldStartingIndex, e.OldItems.Count);
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    // Moving, replacing or clearing groups rebuilds everything. Replaced inner
                    // lists stop being watched and every current inner list is watched once.
                    if (e.OldItems != null)
                    {
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            RemoveCollectionChangeEvent(e.OldItems[i], OnItemCollectionChanged);
                        }
                    }
                    // Removing and then adding the handler for each current inner list leaves
                    // exactly one subscription, whether or not the list was already hooked.
                    for (int i = 0; i < itemsSource.Count; i++)
                    {
                        RemoveCollectionChangeEvent(itemsSource[i], OnItemCollectionChanged);
                        AddCollectionChangeEvent(itemsSource[i], OnItemCollectionChanged);
                    }
                    NotifyDataReset();
                    break;
            }
        }

        /// <summary>
        /// Translates an item edit into a Notify call for one group. The group index is the
        /// sender's position in the outer list, or 0 for flat data.
        /// </summary>
        private void OnItemCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int groupIndex;

            if (isGroupedData)
            {
                groupIndex = itemsSource.IndexOf(sender);
                if (groupIndex < 0)
                {
                    // A list no longer in the outer list stops being watched.
                    RemoveCollectionChangeEvent(sender, OnItemCollectionChanged);
                    return;
                }
            }
            else
            {
                groupIndex = 0;
            }

            FluxLogger.InfoP("groupIndex: %d1 Action: %s1  OldStartingIndex: %d2 e.OldItems.Count:%d3 NewStartingIndex: %d4 e.NewItems.Count:%d5", groupIndex, e.OldStartingIndex, e.OldItems?.Count ?? 0, e.NewStartingIndex, e.NewItems?.Count ?? 0, FluxLogger.EnumToString(e.Action));
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    NotifyDataInserted(groupIndex, e.NewStartingIndex, e.NewItems?.Count ?? 0);
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Only the start positions are passed on; the number of moved items is not.
                    NotifyDataMoved(groupIndex, e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    NotifyDataRemoved(groupIndex, e.OldStartingIndex, e.OldItems?.Count ?? 0);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // A replace is reported as a change of NewItems.Count items starting at
                    // NewStartingIndex.
                    NotifyDataChanged(groupIndex, e.NewStartingIndex, e.NewItems?.Count ?? 0);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    NotifyDataReset();
                    break;
            }
        }
    }
}
