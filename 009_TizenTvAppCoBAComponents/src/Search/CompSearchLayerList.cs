/*
 * Supplies the search layer's child list: one CompSearchRecent component id for each SearchData
 * entry, in the order SearchManager returns them.
 */
using ResourceSearch;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Search
{
    public sealed class CompSearchLayerList : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            // With a null or empty data list, items stays null, yet the method still returns true.
            // Callers therefore receive success with no array.
            items = null;

            List<SearchData> searchDataList = SearchManager.GetInstance().SearchDataList();
            if (searchDataList != null && searchDataList.Count > 0)
            {
                FSLogger.DebugC("CompSearchLayerList searchDataList.Count: %d1", d1: searchDataList.Count);
                items = new string[searchDataList.Count];
                for (int i = 0; i < searchDataList.Count; i++)
                {
                    // Each id combines the CompSearchRecent class id with the entry's instanceId,
                    // which is the key SearchManager.SearchDataById accepts.
                    items[i] = Component.ComponentID(CompSearchRecent.CLASS_ID, searchDataList[i].instanceId);
                    FSLogger.DebugC("Index: %d1 /instanceId: %s1", d1: i, s1: searchDataList[i].instanceId);
                    FSLogger.DebugC("URL: %s1", s1: searchDataList[i].poster);
                }
                
            }
            return true;
        }
    };
}
