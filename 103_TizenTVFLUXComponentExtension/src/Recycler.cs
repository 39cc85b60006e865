using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component.Extension
{
    /// <summary>
    /// Pool of unbound list views, kept per view type so a view is only reused for its own type.
    /// A list keeps a local one for its items and one for its group titles (LocalPush takes a view
    /// only while the type holds fewer than LocalRecyclerCacheSize; Push always takes it); Instance
    /// is the pool shared by all lists. LocalBridgeClear hands every pooled view back to the bridge
    /// to be destroyed, as an item or as a group title after the pool's kind.
    /// </summary>
    internal class Recycler
    {
        internal enum RecyclerType
        {
            ItemView,
            GroupTitle,
        }

        private static Recycler instance;
        private readonly RecyclerType recyclerType;
        private readonly Dictionary<string, Queue<Component>> pool = new Dictionary<string, Queue<Component>>();

        internal Recycler(RecyclerType type)
        {
            recyclerType = type;
        }

        internal static Recycler Instance => instance ?? (instance = new Recycler(RecyclerType.ItemView));

        internal int LocalRecyclerCacheSize { get; set; } = 5;

        internal int Count(string type) => type != null && pool.TryGetValue(type, out var views) ? views.Count : 0;

        internal void Push(string type, Component comp)
        {
            if (type == null || comp == null)
            {
                return;
            }
            if (!pool.TryGetValue(type, out var views))
            {
                pool[type] = views = new Queue<Component>();
            }
            views.Enqueue(comp);
        }

        internal bool Pop(string type, ref Component comp)
        {
            if (type == null || !pool.TryGetValue(type, out var views) || views.Count == 0)
            {
                return false;
            }
            comp = views.Dequeue();
            return true;
        }

        internal bool LocalPush(string type, Component comp)
        {
            if (type == null || comp == null || Count(type) >= LocalRecyclerCacheSize)
            {
                return false;
            }
            Push(type, comp);
            return true;
        }

        internal bool LocalPop(string type, ref Component comp) => Pop(type, ref comp);

        /// <summary>Drops every pooled view (the ViewPlugin page empties the shared pool when its page goes).</summary>
        internal void ClearAll() => pool.Clear();

        internal void LocalBridgeClear(NListBridge bridge)
        {
            foreach (var views in pool.Values)
            {
                foreach (var comp in views)
                {
                    if (recyclerType == RecyclerType.GroupTitle)
                    {
                        bridge?.OnDestroyGroupTitleComponent(comp);
                    }
                    else
                    {
                        bridge?.OnDestroyItemComponent(comp);
                    }
                }
            }
            pool.Clear();
        }
    }
}
