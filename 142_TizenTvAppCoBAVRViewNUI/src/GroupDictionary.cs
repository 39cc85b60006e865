/*
 * Keeps one shared table, keyed by entity id, holding each entity's group index, item index and
 * tile button. Callers reach it through the lazily created Instance, register an id with OnCreate,
 * then set or read its fields through the other methods. Setters on an unknown id do nothing, and
 * getters return 0 or null for one.
 */
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// This is the keep the entity id item info of the group directionary
    /// </summary>
    internal class GroupDictionary
    {
        private static GroupDictionary instance;
        private Dictionary<string, ItemInfo> GroupDirectionary = new Dictionary<string, ItemInfo>();
        /// <summary>
        /// Adds only ids not yet present, so OnCreate("a", 2) followed by OnCreate("a", 5) keeps
        /// group index 2; OnSetGroupIndex is the way to change it.
        /// </summary>
        public void OnCreate(string entityId, int groupIndex)
        {
            if (GroupDirectionary != null && !GroupDirectionary.ContainsKey(entityId))
            {
                ItemInfo itemInfo = new ItemInfo();
                itemInfo.entityId = entityId;
                itemInfo.gropuIndex = groupIndex;
                GroupDirectionary.Add(entityId, itemInfo);
            }
        }
        /// <summary>
        /// A key that is not present is ignored.
        /// </summary>
        public void OnRemove(string key)
        {
            if (GroupDirectionary.ContainsKey(key))
            {
                GroupDirectionary.Remove(key);
            }
        }
        public bool Contains(string key)
        {
            if (GroupDirectionary.ContainsKey(key))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The entity must already be registered through OnCreate, or the value is dropped
        /// silently; the stored object itself is changed, so the new value persists.
        /// </summary>
        public void OnSetGroupIndex(string entityId, int gropuIndex)
        {
            ItemInfo itemInfo = OnGetItemInfo(entityId);
            if (itemInfo != null)
            {
                itemInfo.gropuIndex = gropuIndex;
            }
        }
        public void OnSetItemIndex(string entityId, int itemIndex)
        {
            ItemInfo itemInfo = OnGetItemInfo(entityId);
            if (itemInfo != null)
            {
                itemInfo.itemIndex = itemIndex;
            }
        }
        public void OnSetTileButton(string entityId, TileButton button)
        {
            ItemInfo itemInfo = OnGetItemInfo(entityId);
            if (itemInfo != null)
            {
                itemInfo.button = button;
            }
        }
        /// <summary>
        /// Returns the stored object rather than a copy, or null when the id is unknown.
        /// </summary>
        public ItemInfo OnGetItemInfo(string entityId)
        {
            if (GroupDirectionary.Count > 0 && GroupDirectionary.ContainsKey(entityId))
            {
                return GroupDirectionary[entityId];
            }
            return null;
        }
        /// <summary>
        /// An unknown id yields 0, which looks the same as a stored group index of 0.
        /// </summary>
        public int OnGetGroupIndex(string entityId)
        {
            ItemInfo itemInfo = OnGetItemInfo(entityId);
            if (itemInfo != null)
            {
                return itemInfo.gropuIndex;
            }
            return 0;
        }
        public int OnGetItemIndex(string entityId)
        {
            ItemInfo itemInfo = OnGetItemInfo(entityId);
            if (itemInfo != null)
            {
                return itemInfo.itemIndex;
            }
            return 0;
        }
        public TileButton OnGetTileButton(string entityId)
        {
            ItemInfo itemInfo = OnGetItemInfo(entityId);
            if (itemInfo != null)
            {
                return itemInfo.button;
            }
            return null;
        }

        /// <summary>
        /// The single instance is built on the first read by a plain null check.
        /// </summary>
        public static GroupDictionary Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GroupDictionary();
                }
                return instance;
            }
        }
    }
}
