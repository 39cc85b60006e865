/*
 * Supplies a fixed, ordered list of six child component IDs for the menu category, starting with
 * the top menu, and always reports success.
 */
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.FirstScreen
{
	public class CompMenuCategoryCache : ComponentCache
	{
		public CompMenuCategoryCache() : base()
		{}
		public override bool GetItems(out string[] items)
		{
			var list = new List<string>();
			list.Add("d/topmenu");
			list.Add("s/setting");
			list.Add("s/source");
			list.Add("d/multiscreen");
			list.Add("d/chattogether");
			list.Add("d/watchtogether");
			items = list.ToArray();
			return true;
		}
	}
}
