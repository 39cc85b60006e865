/*
 * Represents one recently used downloaded app as a selectable component with a single element that
 * renders its preview and context menu. The component launches the app when selected and reports
 * accelerator text built from the recent-apps data. The element takes a snapshot of that data at
 * construction, listens for lock and USB changes by store ID, and rebuilds its menu on every
 * Update. Menu items appear only when the component sits directly under CompAppsRecentLayer.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
	public class CompAppsRecent : Component
	{
		public static readonly string CLASS_ID = "s/apps.layer.recent";

		public CompAppsRecent(Component parent, string instanceId): base(parent, CLASS_ID, instanceId)
		{
			FSLogger.DebugC("CompAppsRecent Alloc Start");
			this.Elements = new Element[] { new CompAppsRecentElement(this) };
			this.CurrentElement = Elements[0];
			FSLogger.DebugC("CompAppsRecent Alloc End");
		}

		public static Component Alloc(Component parent, string instanceId)
		{
			return new CompAppsRecent(parent, instanceId);
		}

		/// <summary>
		/// Claims focus with priority 100 while the package named here is in the foreground;
		/// otherwise the base rule decides.
		/// </summary>
		public override bool WantToFocus(ref int priority)
		{
			if (CommonApp.IsForeground("com.quavilor.tv.store") == true)
			{
				FSLogger.DebugC("WantToFocus !!");
				priority = 100;

				return true;
			}
			return base.WantToFocus(ref priority);
		}

		public override void OnSelected(Element element)
		{
			base.OnSelected(element);

			// When Valsalin.ShowPopup returns true, the launch is skipped.
			if (Valsalin.ShowPopup() == true)
			{
				return;
			}

			try
			{
				FSLogger.DebugC("InstanceID:" + this.InstanceID);
                //is used to check that the InstanceID is avaliable or not.
                if (!string.IsNullOrEmpty(this.InstanceID))
                {
					AppLauncher.LaunchDownloadApps(this.InstanceID);
				}
			}
			catch (Exception ex)
			{
				FSLogger.Exception(ex);
			}
		}

		/// <summary>
		/// Returns the title and store ID joined by a comma, e.g. "News,1234", or an empty string
		/// when the recent list has no entry for this instance.
		/// </summary>
		public override string AcceleratorInfo()
		{
			AppsData data = Singleton<AppsRecentManager>.GetInstance().AppsDataById(this.InstanceID);
			if (data == null)
			{
				return "";
			}

			string title = data.title;

			string storeId = data.storeId;
			FSLogger.DebugC("title:" + title + ", storeID:" + storeId + ", InstanceID:" + this.InstanceID);
			return title + "," + storeId;
		}

		public override string AcceleratorType()
		{
			return "app";
		}

		public override string AcceleratorSectionInfo()
		{
			return "RECENT";
		}

		public override string ContentType()
		{
			return "apps";
		}

		public override string ContentInfo()
		{
			return "com.quavilor.tv.store";
		}

		/// <summary>
		/// Returns true only when the parent is a CompAppsRecentLayer; UpdateMenuItems builds no
		/// menu otherwise.
		/// </summary>
		public bool IsOriginalComponent()
		{
			return this.Parent is CompAppsRecentLayer;
		}
	}

	internal class CompAppsRecentElement : Element, IChangedWebAppListener
	{
		private CompAppsRecent parent;
		private AppsData appsRecentData = new AppsData();

		/// <summary>
		/// Throws unless the entity is a CompAppsRecent. The app data is looked up only once here,
		/// so this element does not see later changes in the recent manager. The InstanceID also
		/// serves as the store ID for listener registration.
		/// </summary>
		public CompAppsRecentElement(Entity entity)
			: base(entity)
		{
			parent = entity as CompAppsRecent;
			if (parent == null)
			{
				throw new Exception("CompAppsRecent should not be null.");
			}
			FSLogger.DebugC("instanceId:" + parent.InstanceID + " / ID:" + parent.ID);

			appsRecentData = Singleton<AppsRecentManager>.GetInstance().AppsDataById(parent.InstanceID);
			Singleton<WebAppCommon>.GetInstance().RegisterListenerByStoreId(parent.InstanceID, this);
		}

		/// <summary>
		/// Each call replaces the old menu with a new list, in the order uninstall, clear all,
		/// remove, add to home. Uninstall is added only when the download-apps config is 1 and the
		/// app is not paid. Add to home gets the full component ID, which it splits itself, while
		/// the others get the instance ID.
		/// </summary>
		private void UpdateMenuItems()
		{
			if (parent.IsOriginalComponent() == true)
			{
				FSLogger.DebugC("UpdateMenuItems " + parent.InstanceID);
				this.Menu = new List<MenuItem>();
				AddToHomeMenuItem addToHome = new AddToHomeMenuItem(parent.ID);
				string instanceId = parent.InstanceID;
				RemoveMenuItem removeRecent = new RemoveMenuItem(instanceId);
				ClearAllMenuItem clearAll = new ClearAllMenuItem(instanceId);

				int showUninstall;
				FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DOWNLOAD_APPLICATIONS_SUPPORT, out showUninstall);

				if (showUninstall == 1)
				{
					AppsData appData;
					bool isPaidApp;
					Singleton<AppsCommon>.GetInstance().GetDownloadAppInfoByStoreId(parent.InstanceID, out appData, out isPaidApp);
					if (!isPaidApp)
					{
						UninstallMenuItem uninstall = new UninstallMenuItem(instanceId);
						this.Menu.Add(uninstall);
					}
				}
				this.Menu.Add(clearAll);
				this.Menu.Add(removeRecent);
				this.Menu.Add(addToHome);

				// When IsTheWall is set, the items stay in the menu but are all hidden.
				if (FSSystemProperty.IsTheWall == true)
				{
					foreach (MenuItem menu in this.Menu)
					{
						menu.Visible = false;
					}
				}
			}
		}

		/// <summary>
		/// Unregisters the listener added in the constructor, using the same instance ID.
		/// </summary>
		~CompAppsRecentElement()
		{
			Singleton<WebAppCommon>.GetInstance().UnregisterListenerByStoreId(parent.InstanceID, this);
		}

		public override void Update()
		{
			FSLogger.DebugC("Update()");

			try
			{
				UpdateMenuItems();

				// With no app data the element shows nothing; an exception keeps whatever UIJson
				// was set before.
				if (appsRecentData == null)
				{
					this.UIJson = null;
					return;
				}

				this.UIJson = AcceleratorUIData(appsRecentData);
			}
			catch (Exception ex)
			{
				FSLogger.Exception(ex);
			}
			FSLogger.DebugC(this.UIJson);
		}

		private string AcceleratorUIData(AppsData appsRecentData)
		{
			ResourcePreview res = new ResourcePreview();

			res.extension.is_lock = Singleton<WebAppCommon>.GetInstance().LockStatus(appsRecentData.storeId);
			res.title = appsRecentData.title;
			res.focused_icon = appsRecentData.acceleratorIcon;
			res.type = "ImagePreview";

			string uiJson = ResourceApps.Data(ResourceApps.UIType.PREVIEW, res);

			return uiJson;
		}

		public string CompAppsRecentTitle()
		{
			return appsRecentData?.title;
		}

		public string CompAppsRecentStoreId()
		{
			return appsRecentData?.storeId;
		}

		public void OnChangedLockApp(string storeId, bool islocked)
		{
			FSLogger.DebugC("storeId:" + storeId + ", islocked:" + (islocked == true ? "TRUE" : "FALSE"));

			parent.UpdateAll();
		}

		/// <summary>
		/// Visibility follows whether the app is present, then the whole component is refreshed.
		/// The storeId argument is not checked because the element registers only for its own ID.
		/// </summary>
		public void OnChangedUSBApp(string storeId, bool isExist)
		{
			if (false == isExist)
			{
				parent.Visible = false;
			}
			else
			{
				parent.Visible = true;
			}
			parent.UpdateAll();
		}

		public void OnChangedSetupPreview(string storeId)
		{

		}

		public void OnWASIconUpdated()
		{

		}
	}
}
