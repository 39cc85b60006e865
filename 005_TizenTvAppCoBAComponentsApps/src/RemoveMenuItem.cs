/*
 * Offers a menu entry that, once confirmed in a popup naming the app, drops one app from the
 * recent list and shows it again among recommended apps.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

using Tizen.TV.Service.CoBA.Core;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace Tizen.Tv.App.CoBA.Components.Apps
{
	public class RemoveMenuItem : CommonMenuItem
	{
		private string instanceId;

		public RemoveMenuItem(string id) : base()
		{
			this.VoiceType = Tizen.TV.Service.CoBA.BPI.MenuItem.VoiceMenuType.Remove;
			instanceId = id;
		}

		public override void Update()
		{
			this.Title = ResourceApps.Text(ResourceApps.TextType.Remove);
		}

		public override void OnSelected()
		{
			base.OnSelected();
			// The title and confirm button both use the PopupRemove text, while the menu entry itself
			// reads Remove.
			TextInfo textInfo = new TextInfo(ResourceApps.Text(ResourceApps.TextType.PopupRemove), ResourceApps.Text(ResourceApps.TextType.PopupRemove), ResourceApps.Text(ResourceApps.TextType.RemoveMessage));
			// Passing instanceId makes the popup body carry the app's title, which is read before
			// the confirm handler removes the entry.
			PopupCommon.ShowConfirmMessageBox(OnConfirmButtonSelected, textInfo, instanceId);
		}

		private void OnConfirmButtonSelected()
		{
			// Recent removal runs before the recommend update, and both are keyed by the same
			// store ID.
			Singleton<AppsRecentManager>.GetInstance().RecentRemoveItemByStoreId(instanceId, false);
			Singleton<AppsRecommendManager>.GetInstance().ShowItem(instanceId);

			try
			{
				string comID = Component.ComponentID(CompAppsRecent.CLASS_ID, instanceId);

				List<Component> compList = new List<Component>();
				AppListManager.GetInstance().GetComponents(comID, ref compList);
			}
			catch (Exception e)
			{
				FSLogger.DebugC(e.Message);
			}
		}
	}
}
