/*
 * Runs a background service that keeps one UpdatePreviewHandler per package, for apps forced by
 * metadata and for web apps pinned in the launcher. OnCreate may exit early on DDR sizes listed in
 * smallDdrSizeFilter. Otherwise it loads the blacklist, creates the Timer, subscribes to
 * launcher-list config changes and package events, and builds the first set of handlers. Later
 * launcher changes are diffed against appsInLauncher and turned into add or remove callbacks, and
 * completed TPK installs add handlers. handlers is the shared registry, and a handler with an
 * interval is also registered with timer under its package ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tizen.Tv.App.FirstScreen.Common;
using Tizen.Tv.App.FirstScreen.Common.Wrapper.Config;
using System.Threading.Tasks;
using Tizen.TV.DownloadableApplications;
using Tizen.Applications;
using Newtonsoft.Json.Linq;

using Tizen.TV.System.Config;

namespace PreviewUpdater
{
	public class Program : ServiceApplication, IConfigStrListener
	{
		const string PACKAGENAME  = "com.quavilor.tv.preview-updater";
		const string NORMALSTARTFLAG  = "/tmp/preview-updater-normal";
		/// <summary>
		/// Created in OnCreate before any handler is added; m_AddHandler and m_RemoveHandler both
		/// use it.
		/// </summary>
		private Timer timer = null;
		private Dictionary<string, UpdatePreviewHandler> handlers = new Dictionary<string, UpdatePreviewHandler>();

		/// <summary>
		/// Store IDs from the last launcher list seen; m_UpdateHandlers diffs each new list against
		/// this one.
		/// </summary>
		private List<string> appsInLauncher;
		/// <summary>
		/// Package IDs loaded by metadata; their handlers are kept when they leave the launcher.
		/// </summary>
		private List<string> appsForceLoad;
		AppDB appdb = new AppDB();

		//service-pack referred. (exclude 2.5GB DDR unavailable DDR Size)
		private static readonly List<SystemInfoDdrE> smallDdrSizeFilter = new List<SystemInfoDdrE>
		{
			SystemInfoDdrE.DDR_5G,
			SystemInfoDdrE.DDR_1G,
			SystemInfoDdrE.DDR_2G,
			SystemInfoDdrE.DDR_NONE
		};
 
		private List<string> AppListToLoadForce()
		{
			using (new CheckTime("AppListToLoadForce"))
			{
				List<string> pkgListToLoadForce = new List<string>();

				ApplicationInfoMetadataFilter filter = new ApplicationInfoMetadataFilter();
				filter.Filter.Add(Def.PREVIEW_UPDATER_FORCE_METADATA_KEY, "true");

				// Task.Run(...).Result blocks until the async query finishes, so the caller gets
				// the complete list synchronously.
				IEnumerable<ApplicationInfo> appListForceLoad = Task.Run(() => ApplicationManager.GetInstalledApplicationsAsync(filter)).Result;
				foreach(var appinfo in appListForceLoad)
				{
					Logger.Debug("Force load app pkgid : " + appinfo.PackageId);
					pkgListToLoadForce.Add(appinfo.PackageId);
				}
				return pkgListToLoadForce;
			}
		}
		/*
		 * Extract store IDs from web apps which are in launcher.
		 */
		private List<string> StoreIDListFromLauncherList(string launcherList)
		{
			List<string> storeIDList = new List<string>();
			Logger.Debug("launcherList:" + launcherList);
			try
			{
				JObject parsedList = JObject.Parse(launcherList);
				if(parsedList == null)
				{
					Logger.Error("Failed to parse launcherList (null returned)");
					return storeIDList;
				}

				// Expects JSON shaped like {"app_layer":{"list":[{"id":..,"component_id":..}]}}. A
				// missing app_layer key throws here, is caught below, and an empty list is
				// returned.
				JArray launcherAppList = (JArray)parsedList["app_layer"]["list"];
				if(launcherAppList == null)
				{
					Logger.Error("app_layer - list is null");
					return storeIDList;
				}

				foreach(JToken app in launcherAppList)
				{
					string id = app["id"]?.ToString();
					string componentId = app["component_id"]?.ToString();
					Logger.Debug("Store ID :[" + id + "] / Component ID : [" + componentId + "]");
					// Only entries whose component_id starts with d/webapp@ are kept; an entry
					// with no component_id is skipped.
					if(componentId == null || !componentId.StartsWith("d/webapp@"))
					{
						Logger.Debug("Not WebApp:[" + id + "]");
						continue;
					}
					storeIDList.Add(id);
				}
			} catch (Exception e)
			{
				Logger.Error(e.ToString());
			}
			return storeIDList;
		}

		private void m_AddHandler(string pkgId)
		{
			using(new CheckTime("m_AddHandler " + pkgId))
			{
				// Duplicates are ignored, so a package that is both forced and in the launcher, or
				// is reinstalled, keeps its first handler.
				if (handlers.ContainsKey(pkgId))
				{
					Logger.Debug(pkgId + " already have handler");
					return;
				}

				var handler = new UpdatePreviewHandler(pkgId);
				// The handler is registered even without UpdatePreview, so later adds for the same
				// package return early.
				handlers.Add(pkgId, handler);
				if (handler.HasUpatePreview)
				{
					handler.Load();
					if (handler.UpdateInterval > 0)
					{
						Logger.Debug(string.Format("UpdateInterval : {0}", handler.UpdateInterval));
						// The interval is scaled by one million before it reaches the timer, so 60
						// becomes 60000000. The L suffixes keep the product in long arithmetic.
						timer.AddTimer(pkgId, handler.UpdateInterval * 1000L * 1000L, handler);
					}
				}
			}
		}

		private void m_RemoveHandler(string pkgId)
		{
			using(new CheckTime("m_RemoveHandler " + pkgId))
			{
				if (!handlers.ContainsKey(pkgId))
				{
					Logger.Debug("handler not exist for " + pkgId);
					return;
				}
				var handler = handlers[pkgId];

				if (handler.HasUpatePreview)
				{
					handler.Unload();
					timer.RemoveTimer(pkgId);
				}

				handlers.Remove(pkgId);
				handler.Dispose();
				handler = null;
				Logger.Debug("GC.GetTotalMemory(true)");
				// Passing true makes the runtime run a collection before returning the size, so
				// the disposed handler can be reclaimed now.
				GC.GetTotalMemory(true);
			}
		}

		private string PkgIdFromStoreID(string storeId)
		{
			// Returns an empty string when the lookup throws; callers that add handlers skip empty
			// IDs.
			string pkgId = "";
			try
			{
				string appId = appdb.GetAppId(storeId);
				pkgId = Tizen.Applications.PackageManager.GetPackageIdByApplicationId(appId);
			}
			catch (DownLoadableAppException e)
			{
				Logger.Error(e.ToString());
			}
			catch (Exception e)
			{
				Logger.Error(e.ToString());
			}
			return pkgId;
		}

		private void m_InitHandlers()
		{
			using(new CheckTime("m_InitHandlers"))
			{
				appsForceLoad = AppListToLoadForce();

				foreach(var pkgId in appsForceLoad)
				{
					Logger.Debug("Force Package ID: " + pkgId);
					m_AddHandler(pkgId);
				}

				var launcherList = "";
				ConfigAdapter.GetInstance().GetConfigStr(ConfigAdapter.EStrKey.PREFRONT_LAUNCH_LIST, out launcherList);
				Logger.Debug("launcherList : " + launcherList);
				appsInLauncher = StoreIDListFromLauncherList(launcherList);
				Logger.Debug(string.Format("appsInLauncher Count : {0}",appsInLauncher.Count));

				foreach(var storeId in appsInLauncher)
				{
					Logger.Debug("Launcher Store ID: " + storeId);
					string pkgId = PkgIdFromStoreID(storeId);
					if (!string.IsNullOrEmpty(pkgId))
					{
						m_AddHandler(pkgId);
					}
				}
			}
		}

		private void m_UpdateHandlers(string launcherList)
		{
			using(new CheckTime("m_UpdateHandlers"))
			{
				var launcherCurrent = StoreIDListFromLauncherList(launcherList);

				// Except works as a set difference: a previous list [A,B] and a current list [B,C]
				// give C to add here and A to remove below.
				var stListAdd = launcherCurrent.Except(appsInLauncher).ToList();
				foreach (var item in stListAdd)
				{
					Logger.Debug(item + " added");
					// The work is passed to EventManager.Send as a callback instead of running
					// inline; each lambda captures its own item.
					EventManager.Send<object>((o) =>
					{
						Logger.Debug("Launcher Store ID: " + item);
						string pkgId = PkgIdFromStoreID(item);
						if (!string.IsNullOrEmpty(pkgId))
						{
							m_AddHandler(pkgId);
						}
					});
				}

				var stListRemove = appsInLauncher.Except(launcherCurrent).ToList();
				foreach (var item in stListRemove)
				{
					Logger.Debug(item + " removed");
					EventManager.Send<object>((o) =>
					{
						Logger.Debug("Launcher Store ID: " + item);
						string pkgId = PkgIdFromStoreID(item);
						// Forced packages keep their handler even after they leave the launcher.
						if (!appsForceLoad.Contains(pkgId))
						{
							m_RemoveHandler(pkgId);
						}
					});
				}
				// Replaced here regardless of when the callbacks run, so the next diff compares
				// against this list.
				appsInLauncher = launcherCurrent;
			}
		}

		protected override void OnCreate()
		{
			Logger.Debug("OnCreate");

			// The DDR check is skipped when this file exists. Otherwise, models whose DDR size is
			// in smallDdrSizeFilter exit without starting anything.
			if(File.Exists("/home/owner/share/preview-updater") == false)
			{
				int sysinfoDdrKeyValue = 0;
				ConfigAdapter.GetInstance().GetConfigInt(ConfigAdapter.EIntKey.SYSTEM_INFO_DDR_SIZE, out sysinfoDdrKeyValue);
				SystemInfoDdrE ddrSizeFromSysinfo = (SystemInfoDdrE)sysinfoDdrKeyValue;
				Logger.Debug(string.Format("DDR Memory Size : {0}", ddrSizeFromSysinfo));

				if(smallDdrSizeFilter.Any(smallDdrSize => smallDdrSize == ddrSizeFromSysinfo))
				{
					Logger.Debug("preview-updater not running on this model (DDR is less than 2.5G)");
					// Exit is requested through EventManager instead of being called directly
					// inside OnCreate.
					ExitAsync();
					return;
				}
			}

			File.WriteAllText(NORMALSTARTFLAG, "1");

			BlacklistManager.Instance.Initialize();

			// The timer must exist before m_InitHandlers runs, since m_AddHandler registers
			// intervals on it.
			timer = new Timer();
			ConfigAdapter.GetInstance().RegisterConfigStrChanged(ConfigAdapter.EStrKey.PREFRONT_LAUNCH_LIST, this);

			m_InitHandlers();
			// The same delegate instance is kept in a field so OnTerminate can unsubscribe it from
			// both events.
			packageEventHandler = new EventHandler<PackageManagerEventArgs>(PackageUpdateEvent);
			PackageManager.UpdateProgressChanged += packageEventHandler;
			PackageManager.InstallProgressChanged += packageEventHandler;

			base.OnCreate();
		}

		private void ExitAsync()
		{
			Logger.Debug("ExitAsync");
			EventManager.Send<object>((o) =>
			{
				Logger.Debug("ExitAsync in MT");
				Exit();
			});
		}

		public void OnChange(ConfigAdapter.EStrKey key, string changedValue)
		{
			Logger.Debug("OnChange");
			m_UpdateHandlers(changedValue);
		}

		private void PackageUpdateEvent(object sender, PackageManagerEventArgs e)
		{
			try{
				if (e.PackageType != PackageType.Tpk)
				{
					return;
				}
				if (e.State == PackageEventState.Completed)
				{
					Logger.Error(e.PackageId + " install completed");
					// m_AddHandler ignores packages that already have a handler, so updating a
					// loaded package does not reload it.
					if (!string.IsNullOrEmpty(e.PackageId))
					{
						m_AddHandler(e.PackageId);
					}

				}
			} catch (Exception ucError){
				Logger.Error(string.Format("Exception: {0}",ucError));
			}
		}

		protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
		{
			Logger.Debug("OnAppControlReceived");
			base.OnAppControlReceived(e);
		}

		protected override void OnTerminate()
		{
			Logger.Debug("OnTerminate");

			ConfigAdapter.GetInstance().UnregisterConfigStrChanged(ConfigAdapter.EStrKey.PREFRONT_LAUNCH_LIST, this);

			PackageManager.UpdateProgressChanged -= packageEventHandler;
			PackageManager.InstallProgressChanged -= packageEventHandler;
			packageEventHandler = null;
			base.OnTerminate();
		}

		protected override void OnLowMemory(LowMemoryEventArgs e)
		{
			base.OnLowMemory(e);
		}

		protected override void OnLocaleChanged(LocaleChangedEventArgs e)
		{
			base.OnLocaleChanged(e);
		}

		static void Main(string[] args)
		{
			// [start] system application init
			try
			{
				// Failures here are only logged, and startup continues.
				LazyThread.Initialize();
				Debug.ForDevelop();
			}
			catch (Exception e)
			{
				Logger.Exception(e);
			}
			EventManager.Initialize();
			Logger.SetPackageName(PACKAGENAME);
			Logger.SetLogTag("PU");

			DB.Initialize(PACKAGENAME); // set dbpath default
			// [end] system application init

			// Set log destination file if it exist.
			var idLogFile = new FileInfo("/home/owner/share/filelog");
			Logger.Debug("PATH:" + idLogFile.DirectoryName);
			// File logging is turned on only when the marker file exists.
			if(idLogFile.Exists)
			{
				Logger.SetLogFile("/run/user/5001/PreviewUpdater.log");
			}

			Logger.Debug("");

			try
			{
				Program app = new Program();
				// Run blocks until the service exits, and the app is disposed after that.
				app.Run(args);
				app.Dispose();

				Debug.Finish();
			} catch (Exception e)
			{
				Logger.Error("Fail to Run : " + e.Message);
			}
		}

		private EventHandler<PackageManagerEventArgs> packageEventHandler = null;

	}
}
