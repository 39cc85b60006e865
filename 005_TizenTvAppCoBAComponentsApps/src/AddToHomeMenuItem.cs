/*
 * Adds a recent or recommended app to the home list as a web-app component when its menu entry is
 * chosen. The menu item keeps the full component ID it was built with. OnSelected splits that ID
 * into class and instance parts and looks up the app's data from the matching manager. It then
 * writes preview fields keyed by the instance ID and registers the component.
 */
using System;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

using Tizen.TV.Service.CoBA.Core;



using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace Tizen.Tv.App.CoBA.Components.Apps
{
	public class AddToHomeMenuItem : CommonMenuItem
	{
		private string childId;

		public AddToHomeMenuItem(string id) : base()
		{
			this.VoiceType = Tizen.TV.Service.CoBA.BPI.MenuItem.VoiceMenuType.AddToHome;
			childId = id;
		}

		public override void Update()
		{
			this.Title = ResourceApps.Text(ResourceApps.TextType.AddToHome);
		}

		public override void OnSelected()
		{
			base.OnSelected();
			AppsAddToHome(childId);
		}

		public void AppsAddToHome(string childID)
		{
			try
			{
				FSLogger.DebugC("childID:" + childID);

				string classId;
				string instanceId;
				// The class part picks which manager to ask; any class other than the recent or
				// recommended one leaves data null, and nothing is added.
				Component.SeperateComponentID(childID, out classId, out instanceId);

				AppsData data = null;
				if (classId == CompAppsRecent.CLASS_ID)
				{
					data = Singleton<AppsRecentManager>.GetInstance().AppsDataById(instanceId);
				}
				else if (classId == CompAppsRecommend.CLASS_ID)
				{
					data = Singleton<AppsRecommendManager>.GetInstance().AppsDataById(instanceId);
				}
				if (data != null)
				{
					AppListManager alManager = new AppListManager(null);
					string componentID = Component.ComponentID("d/webapp", instanceId);
					FSLogger.DebugC("instanceId:" + instanceId + " /title:" + data.title + " / componentID:" + componentID);
					// An already present component is not added again; the exception object is
					// only logged, never thrown.
					if (!alManager.CheckComponent(componentID))
					{
						PreviewManager childPreviewManager = new Tizen.TV.Service.CoBA.Core.PreviewManager();
						childPreviewManager.Set(instanceId, "focused_icon", data.focusedIcon, false);
						childPreviewManager.Set(instanceId, "unfocused_icon", data.normalIcon, false);
						childPreviewManager.Set(instanceId, "stored_id", data.storeId, false);

						bool addResult = false;

						childPreviewManager.Set(instanceId, "title", data.title, true);

						// A launcher type of SS1 is stored as a fixed content ID; every other type
						// is stored as it is.
						if (String.Equals(data.launcherAppType, "SS1"))
						{
							childPreviewManager.Set(instanceId, "contentId", "QUAVILOR_SERVICE1", true);
						}
						else
						{
							childPreviewManager.Set(instanceId, "contentId", data.launcherAppType, true);
						}
						addResult = alManager.AddComponent(componentID, true, null);

						FSLogger.DebugC("addResult:" + (addResult == true ? "TRUE" : "FALSE"));
					}
					else
					{
						Exception ex = new Exception("This componentID is exist!!:" + componentID);
						FSLogger.Exception(ex);
					}
				}
			}
			catch (Exception ex)
			{
				FSLogger.Exception(ex);
			}
		}
	}
}
