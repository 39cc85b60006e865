using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The BannerBridge class holds a BannerView's data: the view asks it for each item's view and
    /// size, tells it which item gains or loses focus and hands back views it no longer shows.
    /// Adding, inserting and removing data raise DataChangeEvent so the view follows.
    /// A subclass supplies the views.
    /// </summary>
    public abstract class BannerBridge
    {
        private readonly List<object> dataList;

        /// <summary>
        /// The data of a change: ChangeType, the indices in param and the data added.
        /// </summary>
        public class DataChangeEventArgs : EventArgs
        {
            public DataChangeEventType ChangeType { get; set; }
            public int[] param = new int[4];
            public object data;
        }

        /// <summary>
        /// The type of a data change.
        /// </summary>
        public enum DataChangeEventType
        {
            Add,
            AddAll,
            Insert,
            Remove,
        }

        /// <summary>
        /// Raised after the data changed.
        /// </summary>
        public event EventHandler<DataChangeEventArgs> DataChangeEvent;

        public BannerBridge(List<object> objects)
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
            Send(DataChangeEventType.Add, data, dataList.Count - 1);
        }

        public void AddAll(List<object> objects)
        {
            dataList.AddRange(objects);
            Send(DataChangeEventType.AddAll, objects, dataList.Count - objects.Count);
        }

        public void Insert(int index, object data)
        {
            dataList.Insert(index, data);
            Send(DataChangeEventType.Insert, data, index);
        }

        public void Remove(int index, int count = 1)
        {
            dataList.RemoveRange(index, count);
            Send(DataChangeEventType.Remove, null, index, count);
        }

        private void Send(DataChangeEventType type, object data, int param0, int param1 = 0)
        {
            DataChangeEventArgs e = new DataChangeEventArgs() { ChangeType = type, data = data };
            e.param[0] = param0;
            e.param[1] = param1;
            DataChangeEvent?.Invoke(this, e);
        }

        public abstract View GetItemView(int index);

        public abstract Size GetNormalSize(int index);

        public abstract void UpdateItem(int index, View view);

        public virtual void FocusChange(int index, View view, bool flagFocused)
        {
        }

        public virtual void UnloadItem(int index, View view)
        {
        }
    }
}
