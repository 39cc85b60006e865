/*
 * Offers a delete entry that, once confirmed in a popup naming the app, removes the app from the
 * recent and recommended lists and then uninstalls it as a web app.
 */
using Tizen.TV.Service.CoBA.Common;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;


namespace Tizen.Tv.App.CoBA.Components.Apps
{
	public class UninstallMenuItem : CommonMenuItem
	{
		private string instanceId;

		public UninstallMenuItem(string id) : base()
		{
			this.VoiceType = Tizen.TV.Service.CoBA.BPI.MenuItem.VoiceMenuType.Remove;
			instanceId = id;
		}


		public override void Update()
		{
			this.Title = ResourceApps.Text(ResourceApps.TextType.Delete);
		}

		public override void OnSelected()
		{
			base.OnSelected();

			TextInfo textInfo = new TextInfo(ResourceApps.Text(ResourceApps.TextType.Delete), ResourceApps.Text(ResourceApps.TextType.Delete), ResourceApps.Text(ResourceApps.TextType.DeleteMessage));
			PopupCommon.ShowConfirmMessageBox(OnConfirmButtonSelected, textInfo, instanceId);
		}

		private void OnConfirmButtonSelected()
		{
			FSLogger.DebugC("OnConfirmButtonSelected");

			// Both lists are updated before the uninstall call, so neither holds the app any
			// longer, whatever the outcome of the uninstall.
			Singleton<AppsRecentManager>.GetInstance().RecentRemoveItemByStoreId(instanceId, false);
			Singleton<AppsRecommendManager>.GetInstance().RemoveItem(instanceId);

			FSLogger.DebugC("Uninstall :" + instanceId);

			FSWebApp.Uninstall(instanceId);
		}
	}
}
