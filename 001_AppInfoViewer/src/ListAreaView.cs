using System;
using System.Collections.Generic;
using Tizen;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.Applications;
using Tizen.TV.DownloadableApplications;

namespace AppInfoViewer
{
	/// <summary>
	/// The list screen: one DotNetAppView row per app of the chosen list (Red: TPK, Green: built-in
	/// downloadable, Yellow: upgrade candidates, Blue: WAS), a page of rows at a time. Up/Down move
	/// the focus, REW/FF page, Record exports the installer logs and XF86AudioPause installs the
	/// focused app.
	/// </summary>
	internal class ListAreaView : View
	{
		private static readonly int ROWS_PER_PAGE = ComData.LISTAREA_H / ComData.LISTITEM_H;

		private List<object> appList = new List<object>();
		private DotnetAppListBridge bridge;
		private readonly List<View> rows = new List<View>();
		private readonly TextLabel messageText;
		private int focusedIndex = 0;
		private int pageTop = 0;
		private IComparer<DotNetApp> comparer = new AppComparerAppIDAscending();

		public string CurrentListKey { get; private set; }

		public int FocusedIndex
		{
			get { return focusedIndex; }
		}

		public DotnetAppListBridge Bridge
		{
			get { return bridge; }
		}

		public ListAreaView()
		{
			Name = "ListArea View";
			BackgroundColor = Color.Transparent;
			Position2D = new Position2D(0, ComData.TITLEAREA_H);
			Size2D = new Size2D(ComData.LISTAREA_W, ComData.LISTAREA_H);
			Focusable = true;

			messageText = new TextLabel
			{
				Name = "ListArea Message",
				PointSize = 20,
				Text = "",
				Position2D = new Position2D(20, ComData.LISTAREA_H - ComData.LISTITEM_H),
				Size2D = new Size2D(ComData.LISTAREA_W - 40, ComData.LISTITEM_H)
			};
			Add(messageText);

			FocusGained += ViewFocusGained;
			KeyEvent += ViewKeyEvent;
			PackageManager.InstallProgressChanged += OnPackageEvent;
			PackageManager.UpdateProgressChanged += OnPackageEvent;
			PackageManager.UninstallProgressChanged += OnPackageEvent;

			CreateNewList(KeyName.XF86Red.ToString());
		}

		/// <summary>
		/// Builds the list the colour key names and shows its first page.
		/// </summary>
		public void CreateNewList(string keyName)
		{
			Log.Info(ComDef.LOG_TAG, "CreateNewList " + keyName);
			CurrentListKey = keyName;
			List<DotNetApp> apps;
			if (keyName == KeyName.XF86Green.ToString())
			{
				apps = GetBuiltinDownloadableApps(false);
			}
			else if (keyName == KeyName.XF86Yellow.ToString())
			{
				apps = GetBuiltinDownloadableApps(true);
			}
			else if (keyName == KeyName.XF86Blue.ToString())
			{
				apps = GetWASApps();
			}
			else
			{
				apps = GetTPKApps();
			}
			apps.Sort(comparer);
			appList = new List<object>(apps);
			bridge = new DotnetAppListBridge(appList);
			focusedIndex = 0;
			pageTop = 0;
			ShowPage();
		}

		/// <summary>
		/// The installed .NET packages (TPK packages whose app type is a dotnet one).
		/// </summary>
		private List<DotNetApp> GetTPKApps()
		{
			var apps = new List<DotNetApp>();
			foreach (Package package in PackageManager.GetPackages())
			{
				if (package.PackageType != PackageType.Tpk || !IsDotnetPackage(package))
				{
					continue;
				}
				var app = new DotNetApp(package);
				app.IsTPKApp = true;
				apps.Add(app);
			}
			return apps;
		}

		private static bool IsDotnetPackage(Package package)
		{
			foreach (ApplicationInfo info in package.GetApplications())
			{
				return info.ApplicationType != null && info.ApplicationType.StartsWith("dotnet");
			}
			return false;
		}

		/// <summary>
		/// The installed .NET packages the store server lists as built-in downloadable; with
		/// candidatesOnly, those whose server version differs from the installed one.
		/// </summary>
		private List<DotNetApp> GetBuiltinDownloadableApps(bool candidatesOnly)
		{
			var apps = new List<DotNetApp>();
			foreach (DotNetApp app in GetTPKApps())
			{
				ServerData serverApp = ServerAdapter.Instance.AppInfoList.Find(x => x.PackageId == app.AppID);
				if (serverApp == null)
				{
					continue;
				}
				app.IsUpdateCandidate = serverApp.Version != app.AppVersion;
				if (!candidatesOnly || app.IsUpdateCandidate)
				{
					apps.Add(app);
				}
			}
			return apps;
		}

		/// <summary>
		/// The web apps the WAS database lists; none when it can't be read.
		/// </summary>
		private List<DotNetApp> GetWASApps()
		{
			var apps = new List<DotNetApp>();
			try
			{
				foreach (DownloadableApp was in new AppDB().GetAllAppList())
				{
					var app = new DotNetApp { AppID = was.AppId, Title = was.Title, AppVersion = was.Version, RunTitle = was.Runtitle, StoreID = was.StoreId, ApiVersion = "-", InfoLinkVersion = "-", Description = "-", InstallArea = "", AppType = "webapp", AOTType = AOTTypes.None, InstallState = InstallStates.Installed };
					app.SetWASApp();
					apps.Add(app);
				}
			}
			catch (Exception e)
			{
				Log.Info(ComDef.LOG_TAG, "GetAllAppList failed: " + e.Message);
			}
			return apps;
		}

		public void SortList(IComparer<DotNetApp> newComparer)
		{
			comparer = newComparer;
			var apps = appList.ConvertAll(x => (DotNetApp)x);
			apps.Sort(comparer);
			appList.Clear();
			appList.AddRange(apps);
			bridge.NotifyDataChanged();
			ShowPage();
		}

		/// <summary>
		/// Puts the server version and update mode on every row after the store check.
		/// </summary>
		public void SetServerInfo()
		{
			foreach (DotNetApp app in appList)
			{
				if (!app.IsWASApp)
				{
					app.UpdateServerVersion();
					app.UpdateBgUpdateMode();
				}
			}
			ShowPage();
		}

		public DotNetApp GetFocusedApp()
		{
			return bridge.GetApp(focusedIndex);
		}

		/// <summary>
		/// Installs the focused app even where the model or country would not offer it.
		/// </summary>
		public void InstallAppRegardlessModelAndCountry()
		{
			DotNetApp app = GetFocusedApp();
			if (app == null)
			{
				return;
			}
			Log.Info(ComDef.LOG_TAG, "install regardless of model and country: " + app.AppID);
			try
			{
				var installControl = new InstallControl(app.AppID) { IsForced = true };
				new AppManager().Install(installControl, OnInstallEvent);
				SetMessage("Install requested: " + app.AppID);
			}
			catch (Exception e)
			{
				SetMessage("Install failed: " + app.AppID + " (" + e.Message + ")");
			}
		}

		private void OnInstallEvent(string storeId, AppManager.CallBackEventType type, int progress, AppManager.ErrorCodeEnum errorcode, IntPtr userData)
		{
			Log.Info(ComDef.LOG_TAG, "install event " + storeId + " " + type + " " + progress);
		}

		private void OnPackageEvent(object sender, PackageManagerEventArgs e)
		{
			InstallStates state = e.State == PackageEventState.Completed ? InstallStates.Completed : e.State == PackageEventState.Failed ? InstallStates.Unknown : InstallStates.Installing;
			(GetParent() as PanelView)?.InfoArea?.UpdatePackageInfo(e.PackageId, state);
			foreach (DotNetApp app in appList)
			{
				if (app.AppID == e.PackageId && !app.IsWASApp)
				{
					app.UpdateAppInfo(PackageManager.GetPackage(e.PackageId), state == InstallStates.Completed ? InstallStates.Installed : state);
				}
			}
			ShowPage();
		}

		public void SetMessage(string msg)
		{
			messageText.Text = msg;
		}

		/// <summary>
		/// Replaces the shown rows with the page that starts at pageTop.
		/// </summary>
		private void ShowPage()
		{
			bool hadFocus = false;
			for (int i = 0; i < rows.Count; i++)
			{
				hadFocus |= rows[i].HasFocus();
				bridge?.UnloadItem(pageTop + i, rows[i]);
			}
			rows.Clear();
			int count = bridge.GetCount();
			for (int index = pageTop; index < count && index < pageTop + ROWS_PER_PAGE; index++)
			{
				View row = bridge.GetItemView(index);
				row.Position2D = new Position2D(20, (index - pageTop) * bridge.GetItemHeight(index));
				Add(row);
				rows.Add(row);
			}
			if (hadFocus)
			{
				FocusRow();
			}
		}

		/// <summary>
		/// Focuses the row at focusedIndex; an empty list keeps the focus itself, so that the keys
		/// still reach the screen.
		/// </summary>
		private void FocusRow()
		{
			if (rows.Count == 0)
			{
				FocusManager.Instance.SetCurrentFocusView(this);
				return;
			}
			if (focusedIndex - pageTop < 0 || focusedIndex - pageTop >= rows.Count)
			{
				return;
			}
			bridge.FocusChange(focusedIndex, rows[focusedIndex - pageTop], true);
		}

		private void MoveFocus(int index)
		{
			int count = bridge.GetCount();
			if (count == 0)
			{
				return;
			}
			index = Math.Max(0, Math.Min(count - 1, index));
			if (focusedIndex - pageTop >= 0 && focusedIndex - pageTop < rows.Count)
			{
				bridge.FocusChange(focusedIndex, rows[focusedIndex - pageTop], false);
			}
			focusedIndex = index;
			if (focusedIndex < pageTop || focusedIndex >= pageTop + ROWS_PER_PAGE)
			{
				pageTop = focusedIndex / ROWS_PER_PAGE * ROWS_PER_PAGE;
				ShowPage();
			}
			FocusRow();
		}

		private void ViewFocusGained(object sender, EventArgs e)
		{
			if (rows.Count == 0)
			{
				return;
			}
			FocusRow();
		}

		private bool ViewKeyEvent(object source, View.KeyEventArgs e)
		{
			if (e.Key.State != Key.StateType.Down)
			{
				return false;
			}
			switch (e.Key.KeyPressedName)
			{
				case "Up":
					if (focusedIndex == 0)
					{
						FocusManager.Instance.SetCurrentFocusView(UpFocusableView);
					}
					else
					{
						MoveFocus(focusedIndex - 1);
					}
					return true;
				case "Down":
					if (focusedIndex >= bridge.GetCount() - 1)
					{
						FocusManager.Instance.SetCurrentFocusView(DownFocusableView);
					}
					else
					{
						MoveFocus(focusedIndex + 1);
					}
					return true;
				case "Left":
					FocusManager.Instance.SetCurrentFocusView(LeftFocusableView);
					return true;
				case "Right":
					FocusManager.Instance.SetCurrentFocusView(RightFocusableView);
					return true;
				case "XF86AudioRewind":
					MoveFocus(focusedIndex - ROWS_PER_PAGE);
					return true;
				case "XF86AudioFastForward":
					MoveFocus(focusedIndex + ROWS_PER_PAGE);
					return true;
				case "XF86AudioRecord":
					LogUtils.SavePackageManagerLogs(out string msg);
					SetMessage(msg);
					return true;
			}
			return false;
		}
	}
}
