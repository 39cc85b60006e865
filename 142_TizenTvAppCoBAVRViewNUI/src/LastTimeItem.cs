using System;
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{

    /// <summary>
    /// Links a button to its entity and its group and item positions; indexes default to 0.
    /// </summary>
    internal class ItemInfo
    {
        public TileButton button;
        public string entityId = "";
        public int gropuIndex = 0;
        public int itemIndex = 0;
    }

    /// <summary>
    /// some property may have multiple instance and some property only have one instance
    /// multiple instance UiElements like CH_CHANNEL LIST_ADD_REMOVE OSD_DEVICES OSD_SCREEN
    /// </summary>
    public class LastTimeItemInfo
    {
        public string entityId = "";
        public string UiJson = "";
        // Visible for the button, and it's status
        public bool Visible = false;
        // contents number
        public int ElementsCount = 0;
        // initial status
        public bool isAdd = false;
    }

    /// <summary>
    /// Cache of the last known state of each entity, keyed by entityId.
    /// </summary>
    internal class LastTimeItem
    {
        /// <summary>
        /// store all property last status by getconfig and getvalue
        ///  control the initial status
        /// key: entityId: Value: LastTimeItemInfo
        /// </summary>
        private Dictionary<String, LastTimeItemInfo> LastItemDictionary = null;

        static LastTimeItem instance;
        public static LastTimeItem Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LastTimeItem();
                    // The dictionary is created together with the singleton, so Instance always
                    // returns one with a dictionary.
                    instance.LastItemDictionary = new Dictionary<string, LastTimeItemInfo>();
                }
                return instance;
            }
        }

        /// <summary>
        /// last time item info
        /// </summary>
        /// <param name="entityId"></param>
        /// <param name="uiJson"></param>
        /// <param name="visible"></param>
        /// <param name="isAdd">if the item info is only for add event</param>
        public void OnSet(string entityId, string uiJson, bool visible, int elementsCount, bool isAdd = false)
        {
            // An empty or null uiJson is ignored unless isAdd is true. So entries made for add
            // events may hold an empty UiJson.
            if (!isAdd && string.IsNullOrEmpty(uiJson))
            {
                CommLogger.Error("[VISIBLE]: UIJson is null, Don't set LastItem Info!");
                return;
            }

            LastTimeItemInfo itemInfo = null;
            // A null entityId makes Dictionary throw ArgumentNullException.
            if (!LastItemDictionary.ContainsKey(entityId))
            {
                itemInfo = new LastTimeItemInfo();
                LastItemDictionary.Add(entityId, itemInfo);
                CommLogger.Debug("[VISIBLE]: Last Item: " + entityId);
            }
            else
            {
                // An existing entry is updated in place, so objects already returned by OnGet see
                // the new values.
                itemInfo = LastItemDictionary[entityId];
            }

            if (itemInfo != null)
            {
                itemInfo.entityId = entityId;
                itemInfo.UiJson = uiJson;
                itemInfo.Visible = visible;
                itemInfo.ElementsCount = elementsCount;
                itemInfo.isAdd = isAdd;
                CommLogger.Debug($"[VISIBLE]: Last Item: {itemInfo.entityId} ,{itemInfo.Visible} , {itemInfo.ElementsCount}, {itemInfo.isAdd}");
            }
        }

        /// <summary>
        /// get the last time item info of the entity, or null if none is stored
        /// </summary>
        /// <param name="entityId"></param>
        /// <returns></returns>
        public LastTimeItemInfo OnGet(string entityId)
        {
            // Returns the stored object itself, not a copy, or null when the id is absent or
            // nothing is stored.
            if (LastItemDictionary != null && LastItemDictionary.Count > 0 &&
                LastItemDictionary.ContainsKey(entityId))
            {
                return LastItemDictionary[entityId];
            }
            return null;
        }
    }
}
