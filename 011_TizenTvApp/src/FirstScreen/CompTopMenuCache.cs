/*
 * Supplies a single child, the top-menu layer, so the top menu always gets exactly one child and
 * success.
 */
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.FirstScreen
{
	public class CompTopMenuCache : ComponentCache
	{
		public CompTopMenuCache() : base()
		{}
		public override bool GetItems(out string[] items)
		{
			var list = new List<string>();

			list.Add("d/topmenu.layer");

			items = list.ToArray();
			return true;
		}
	}
}
