/*
 * Supplies the launcher layer's child IDs. A virtual owner parses them from a JSON config string,
 * and any other owner copies LauncherListManager's current Media list. Every ID is logged.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.Home
{
	internal class CompLauncherLayerCache : ComponentCache
	{
		public CompLauncherLayerCache(Component component) : base(component)
		{
		}

		public override bool GetItems(out string[] items)
		{
			if (m_component.IsVirtual)
			{
				items = UpdateLauncherList().ToArray();
			}
			else
			{
				items = Singleton<LauncherListManager>.GetInstance().GetCurrentList(LauncherType.Media).ToArray();
			}
			foreach(string id in items)
			{
				FSLogger.DebugC("Child list - %s1", id);
			}

			return true;
		}

		/// <summary>
		/// Expects {"app_layer":{"list":[{"component_id":"a"},{"component_id":"b"}]}}, which gives
		/// ["a","b"]. An empty config string, or one with no app_layer or no list, gives an empty
		/// list. Malformed JSON makes JObject.Parse throw.
		/// </summary>
		private List<string> UpdateLauncherList()
		{
			List<string> list = new List<string>();

			string jsonList;
			FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.PP, out jsonList);
			if (string.IsNullOrEmpty(jsonList)) return list;

			JObject json = JObject.Parse(jsonList);
			if (json["app_layer"] != null && json["app_layer"]["list"] != null)
			{
				JArray jArray = JArray.Parse(json["app_layer"]["list"].ToString());
				foreach (var item in jArray)
				{
					list.Add(item["component_id"].ToString());
				}
			}
			return list;
		}
	}
}
