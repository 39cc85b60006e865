using System;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The ListBridge class holds a list's data: the list asks it for each row's view and height,
    /// tells it which row gains or loses focus and hands back views it no longer shows. A subclass
    /// supplies the views.
    /// </summary>
    public abstract class ListBridge
    {
        private readonly List<object> dataList;

        /// <summary>
        /// Raised after the data changed (added, inserted, removed or reset), so the list can reload.
        /// </summary>
        public event EventHandler DataChanged;

        public ListBridge(List<object> objects)
        {
            dataList = objects ?? new List<object>();
        }

        public int GetCount()
        {
            return dataList.Count;
        }

        /// <summary>
        /// The data at this index, or null outside the list.
        /// </summary>
        public object GetData(int index)
        {
            return (index < 0 || index >= dataList.Count) ? null : dataList[index];
        }

        public void Add(object data)
        {
            dataList.Add(data);
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Insert(int index, object data)
        {
            dataList.Insert(index, data);
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Remove(int index, int count)
        {
            dataList.RemoveRange(index, count);
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Tells the list that the data changed in place (e.g. after sorting).
        /// </summary>
        public void NotifyDataChanged()
        {
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        public abstract View GetItemView(int index);

        public abstract int GetItemHeight(int index);

        public abstract void UpdateItem(int index, View view);

        public virtual void FocusChange(int index, View view, bool flagFocused)
        {
        }

        public virtual void UnloadItem(int index, View view)
        {
        }

        public virtual void UnloadItemByViewType(int viewType, View view)
        {
        }
    }
}
