/*
 * Supplies the recommend layer's item ids. It first gives AppsRecommendManager the store ids to
 * treat as already shown, then reads the recommendation ids back from it.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
	public class CompAppsRecommendLayerList : ComponentCache
	{
		 public override bool GetItems(out string[] items)
		{
			FSLogger.DebugC("GetAppsRecommendID Start");
			// The list holds the launcher apps' store ids, followed by the store ids of visible
			// recent apps. Duplicates are kept.
			List<string> launcherRecentDataList = GetOthersDataList();
            Singleton<AppsRecommendManager>.GetInstance().UpdateCurrentItemList(launcherRecentDataList);
            // Must follow UpdateCurrentItemList, because the returned ids depend on the list just
            // passed in.
            items = Singleton<AppsRecommendManager>.GetInstance().GetAppsRecommendID();
			//After Update Appslist Check StoreMode
            Singleton<AppsRecommendManager>.GetInstance().CheckStoreMode();

			return true;
		}

		private List<string> GetOthersDataList()
		{
			List<string> list = null;
			AppsCommon.LauncherAppListByStoreId(out list);

			List<AppsData> recentList = Singleton<AppsRecentManager>.GetInstance().GetItems();
			
			foreach (AppsData data in recentList)
			{
				FSLogger.DebugC("aa title:%s1 / visiable:%s2",data.title, data.visible?"TRUE":"FALSE");
				if(data.visible)
				{
					// Only visible recent items are appended. For example, three recent apps with
					// one hidden add two ids to the launcher list.
					list.Add(data.storeId);
				}
			}
			recentList = null;

			foreach(string id in list)
			{
				FSLogger.DebugC("launcher_recent data :%s1", id);
			}
			
			return list;
		}
	}
}
