/*
 * Supplies the top-menu layer's two children, account and then notification, in that fixed order,
 * and always reports success.
 */
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.FirstScreen
{
	public class CompTopMenuLayerCache : ComponentCache
	{
		public CompTopMenuLayerCache() : base()
		{}
		public override bool GetItems(out string[] items)
		{
			var list = new List<string>();

			list.Add("s/home.layer.account");
			list.Add("s/home.layer.notification");

			items = list.ToArray();
			return true;
		}
	}
}
