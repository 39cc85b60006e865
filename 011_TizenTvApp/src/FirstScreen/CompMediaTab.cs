/*
 * Builds the media tab's list of child components and controls how strongly the tab asks for
 * focus. CompMediaTabCache.GetItems always returns the top banner, the launcher and the on-now
 * row. Only when HomeRec is "false" does it also add one row for each webapp in the media launcher
 * list, followed by a bottom entry. CompMediaTab plugs that cache into its ComponentControl and
 * listens to the power manager and the media launcher list. It reloads its children when the
 * launcher list changes other than by a move, and passes add-app and add-source requests to
 * CategoryManager. focusCount is reset on power-on, so the raised focus priority applies only to
 * the first WantToFocus call after construction or power-on.
 */
using System.Collections.Generic;

using Tizen.NUI;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

using Tizen.TV.Service.CoBA2.BPI;
using Tizen.TV.Service.CoBA2.Core;


namespace Tizen.Tv.App.FirstScreen
{
	public class CompMediaTabCache : ComponentCache
	{
		public CompMediaTabCache() : base()
		{}
		public override bool GetItems(out string[] items)
		{
			var list = new List<string>();

			list.Add("d/topbanner");
			list.Add("d/launcher");
			list.Add("s/livetv.row@OnNow");

			// The check is an exact string match with "false". Any other value, including "False"
			// or null, skips both the webapp rows and the bottom entry.
			if (Singleton<CategoryListManager>.GetInstance().HomeRec == "false")
			{
				var appList = Singleton<LauncherListManager>.GetInstance().GetCurrentList(LauncherType.Media);
				foreach (var uri in appList)
				{
					string klassId;
					string instanceId;

					// Splits each launcher URI into a class ID and an instance ID. A webapp entry
					// with instance ID "abc" becomes "d/webapp.row@abc", and entries of every
					// other class are dropped.
					Tizen.TV.Service.CoBA.Core.Component.SeperateComponentID(uri, out klassId, out instanceId);

					if (string.Equals(klassId, "d/webapp"))
					{
						list.Add("d/webapp.row@" + instanceId);
					}
				}
				list.Add("s/terra.bottom");
			}
			foreach (var item in list)
			{
				FSLogger.Debug(item);
			}

			items = list.ToArray();
			return true;
		}
	}

	public class CompMediaTab : Tizen.TV.Service.CoBA.Core.Component, ILauncherChanged, FSPowerManager.IListener
	{
		int focusCount = 0; //It ensure that when power event only once occured;
		FSPowerManager powerManager = null;
		public CompMediaTab(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId)
			: base(parent, CLASS_ID, instanceId)
		{
			LaunchAppOnSelect = false;
			m_control = new ComponentControl(this, new CompMediaTabCache());
			Elements = new Element[]{
                 new CompMediaTabElement(this,null)
            };
			CurrentElement = Elements[0];

			powerManager = new FSPowerManager();
			powerManager.SetListener(this);
			Singleton<LauncherListManager>.GetInstance().RegisterListener(LauncherType.Media, this);
		}

		~CompMediaTab()
		{
			powerManager.RemoveListener(this);
			powerManager = null;
			Singleton<LauncherListManager>.GetInstance().UnregisterListener(LauncherType.Media, this);
		}

		public static Component Alloc(Component parent, string instanceId)
		{
			return new CompMediaTab(parent, instanceId);
		}

		public static readonly string CLASS_ID = "d/media.category";

		public override void OnSelected(Element element)
		{
			base.OnSelected(element);
			FSLogger.Debug(ID + " Selected");
		}

		public override bool WantToFocus(ref int priority)
		{
			priority = 10;

			int val;
			FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.PwrOnActivation, out val);
			// Example: with PwrOnActivation set to 1, the first call gives priority 200. Later
			// calls give 10 until OnPowerChange sees On and sets the count back to zero.
			if (val != 0 && focusCount == 0)
			{
				priority = 200;
			}
			
			focusCount = focusCount + 1;
			FSLogger.Info("priority : " + priority + " / focusCount : " + focusCount);
			return true;
		}

		public override bool WantToAddApp(ref int priority, string storeId)
		{
			return CategoryManager.CheckAddAppPri(ref priority, storeId);
		}

		public override void AddApp(string storeId)
		{
			CategoryManager.AddAppToMedia(storeId);
		}

		public override bool WantToAddSource(ref int priority, string componentId)
		{
			return CategoryManager.CheckAddSourcePri(ref priority, componentId);
		}

		public override void AddSource(string componentId, AddToHomeManager.AddToHomeFrom from)
		{
			CategoryManager.AddSourceToMedia(componentId, from);
		}

		bool IsDuplicatedChild(string childID)
		{
			AppListManager ALM = new AppListManager(null);
			return ALM.CheckComponent(childID);
		}

		// For handling Launcher List Change Notification.
		public void OnLauncherListUpdated(LauncherListChangedEventArgs args)
		{
			// When args.move is true the current children are kept as they are. Any other change
			// rebuilds them through ReloadChild.
			if (!args.move)
				ReloadChild();
		}

		public void OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
		{
			switch (current)
			{
				case FSPowerManager.State.POWER_OFF: break;
				case FSPowerManager.State.On:focusCount = 0;	break;
			}
		}
	}
}
