/*
 * Keeps the media launcher's ordered list of component IDs and the preview data that goes with it
 * (title, icons, content ID). Init runs on a background task in a fixed order. It seeds the list
 * when the cache file is absent, rebuilds it from Smart Hub data unless an OS upgrade is detected,
 * applies a one-time first-screen reset, arranges the cache-preservation service call, and
 * restores missing preview entries. The config string KEY_MAKE_YOUR_SMARTHUB is the shared state
 * that drives rebuilds: "reset" or "done" lets LoadSmartHub run, LoadSmartHub writes "finish" or
 * "NotAgree", and a successful Smart Hub request writes "done", which OnChange turns into a forced
 * reload. Insert keeps entries whose content ID is QUAVILOR_SERVICE1 at the head of the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Tizen.TV.DownloadableApplications;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;

using Newtonsoft.Json;

using static Tizen.TV.Service.CoBA.Common.FSFileDownloader;
using static Tizen.TV.Service.CoBA.Common.FSWebApp;

namespace Tizen.TV.Service.CoBA2.Core
{
	internal class MediaLauncherManager : LauncherManagerBase, IConfigStrListener, IDisclaimerChangedListener, IServiceReady
	{
        /// <summary>
        /// Only KEY_MAKE_YOUR_SMARTHUB is handled. "done" is written by MYSHManager.OnComplete
        /// after a successful Smart Hub request, so this forces the list to be rebuilt from the new
        /// data. Any other key throws, so this listener must be registered for this key alone.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB:
                    if (changedValue == "done")
                    {
                        ReloadSmartHub(true);
                    }
                    break;
                default:
                    throw new Exception(string.Format("Unknown key:{0}", key));
            }
        }

        /// <summary>
        /// True while ResetAppLayerCacheToDefault is 0. ClearLauncherList sets it to 1, so the
        /// reset in Init happens once.
        /// </summary>
        private bool IsFirstScreenReset()
        {
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.ResetAppLayerCacheToDefault, out int value);
			return value == 0;
		}

		public override void ClearLauncherList()
		{
			// The flag is set before the list is rebuilt, so a later Init does not clear the list
			// again.
			FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.ResetAppLayerCacheToDefault, 1);
			FSLogger.Debug("Delete all webapps.");

			// Iterates a copy of the current list while the replacement is built separately.
			List<string> current = new List<string>(GetCurrentList());
			List<string> list = new List<string>();
			foreach (var st in current)
			{
				Component.SeperateComponentID(st, out string cid, out string sid);
				// Every entry is kept except web-app components and the exact TV Plus live TV ID.
				// For example, a TV Plus entry, two web apps and the browser reduce to just the
				// browser.
				if (cid != "d/webapp" && st != "s/livetv@TVPLUS")
				{
					list.Add(st);
				}
				// The browser entry stays in the list, but the stored reset app ID is emptied.
				if (st == "org.tizen.browser")
				{
					FSLogger.Debug("Change for empty value");
					FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.ResetAppId, "");
				}
			}

			// If no live TV entry is left, a tuner exists and the user has not removed the RF
			// source, "s/livetv@RF" goes first. With the example above, the list becomes the RF
			// entry followed by the browser.
			if (list.Find(x => x.StartsWith("s/livetv")) == null
			&& FSSystemProperty.NumberOfTuner != 0
			&& !Singleton<RemovedByUserCache>.GetInstance().CheckRemovedByUser("s/livetv@RF"))
			{
				string addInfo = "s/livetv@RF";
				FSLogger.Debug($"[No LiveTV Component] Add {addInfo} to show Setup TV.");
				list.Insert(0, addInfo);
			}

			SetAppList(list.ToArray());
			// Init notification tells listeners that the whole list has been replaced rather than
			// edited.
			Notify(ChangeType.Init);
		}

		/// <summary>
		/// Handle from RegisterServiceReady. It is non-null only when the service was not ready
		/// during Init, and the finalizer uses it to unregister.
		/// </summary>
		private object registerServiceReady = null;
		public MediaLauncherManager(string launcherLayerID, string categoryID, string cachePath = null)
			: base(launcherLayerID, categoryID, cachePath)
		{
		}

		~MediaLauncherManager()
		{
			if (registerServiceReady != null)
			{
				Singleton<ServiceManager>.GetInstance().UnregisterServiceReady("no_delete_on_smarthub_reset", registerServiceReady);
			}
		}

		public override void Initialize()
		{
			// Init runs on a parallel task so Initialize returns at once. The task's result is
			// unused and is returned as null.
			FSParallelThread.Task(o => {
				Init();
				return null;
			}, null, false);
		}

		// @brief This is initialize process
		private void Init()
		{
			// Seeds the list first when the cache file is missing, so every later step works on a
			// list.
			CheckFile();
			bool isOSUpgrade = Singleton<OSUpgradeUtil>.GetInstance().IsOSUpgrade();
			// During an OS upgrade, the Smart Hub load and the first-screen reset below are both
			// skipped, so the existing list survives.
			if (!isOSUpgrade)
			{
				LoadSmartHub();
			}

			if (IsFirstScreenReset() && !isOSUpgrade)
			{
				ClearLauncherList();
			}

			// The service receives the two cache file names, MEDIA_CACHE plus ".1" and ".2". If it
			// is not ready yet, registration defers the same call to OnServiceReady.
			if (Singleton<ServiceManager>.GetInstance().IsServiceReady("no_delete_on_smarthub_reset"))
			{
				Singleton<ServiceManager>.GetInstance().InvokeService("no_delete_on_smarthub_reset", new Dictionary<string, string>() { { "0", MEDIA_CACHE + ".1" }, { "1", MEDIA_CACHE + ".2" } }, null);
			}
			else
			{
				registerServiceReady = Singleton<ServiceManager>.GetInstance().RegisterServiceReady("no_delete_on_smarthub_reset", this);
			}
			// Runs after the list is final, so the preview restore sees the reset or reloaded
			// entries.
			RestorePreviewDB();

			// Listeners are registered only for this package name, the same check ReloadSmartHub
			// makes.
			if (DB.PACKAGE_NAME == "com.quavilor.tv.csfs")
			{
				FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB, this);

				Singleton<Disclaimer>.GetInstance().RegisterEventHandler(this);
			}
			Notify(ChangeType.Init);
		}

		public override void Insert(string previous, string id)
		{
			// When CheckMax reports true, the insert is dropped without notification.
			if (LauncherCommon.CheckMax(id))
			{
				return;
			}
			FSLogger.Debug($"InsertComponent : {previous} / {id}");

			List<string> currentList = GetCurrentList();
			if (currentList.Contains(id))
			{
				throw new Exception($"ID({id}) is already existed in AppList");
			}

			// The pivot is 0 without a previous ID, and otherwise the index just after it. An
			// unknown previous ID throws.
			int pivot = 0;
			if (!string.IsNullOrEmpty(previous))
			{
				pivot = GetCurrentList().FindIndex(p => p == previous);
				if (pivot == -1)
				{
					throw new Exception("previousIndex should not -1");
				}
				pivot += 1;
			}

			int lastQuavilorService1Index = 0;
			PreviewManager pManager = new PreviewManager();
			// Counts the leading run of QUAVILOR_SERVICE1 entries and stops at the first entry
			// with another content ID. That run is never split by an insert.
			foreach (var item in currentList)
			{
				var contentId = "";
				Component.SeperateComponentID(item, out string tempCid, out string instanceId);
				// The instance part of the component ID is the key for preview data, the same key
				// LoadSmartHub writes under.
				pManager.Get(instanceId, "contentId", ref contentId);

				FSLogger.Debug($" ID:{item} / instanceID:{instanceId} / contentId:{contentId}");

				// This app has no content id, it seems oldest wepapp.
				if (string.IsNullOrEmpty(contentId))
				{
					// Without a stored content ID, the downloadable app info supplies one. If that
					// lookup fails, the entry counts as not service1 and ends the run.
					DownloadableApp dwApp = FSWebApp.GetAppInfoByStoreIdOrAppId(instanceId);
					if (dwApp != null)
					{
						contentId = dwApp.ContentID;
					}
					else
					{
						FSLogger.Error("downloadableApp info is null. " + instanceId);
					}
				}

				if (contentId == "QUAVILOR_SERVICE1")
				{
					lastQuavilorService1Index++;
				}
				else
				{
					break;
				}
			}
			FSLogger.Debug($"previousIndex:{pivot}, lastQuavilorService1Index:{lastQuavilorService1Index}");
			// Example: list [A, B, C] with A and B service1 and no previous ID gives pivot 0 and
			// run 2, so the ID goes to index 2. With previous C, the pivot is 3 and stays 3.
			if (lastQuavilorService1Index > pivot)
			{
				pivot = lastQuavilorService1Index;
			}

			base.Insert(pivot, id);
			Notify(ChangeType.Inserted, id);
		}

		public void OnDisclaimerChanged(object arg)
		{
			// Acts only when the disclaimer reports default agreement and LoadSmartHub earlier
			// recorded "NotAgree". A forced reload then retries the Smart Hub load that was
			// skipped.
			bool isNeedHandling = Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
			if (!isNeedHandling)
			{
				return;
			}
			using (CheckTime time = new CheckTime($"DefaultDisclaimerAgree: { isNeedHandling }"))
			{
				FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB, out string currentState);
				if (currentState == "NotAgree")
				{
					ReloadSmartHub(true);
				}
			}
		}

		/// <summary>
		/// Service manager가 서비스가 준비되었다고 전달하는 이벤트이다.
		/// </summary>
		/// <param name="command"></param>
		public void OnServiceReady(string command)
		{
			FSLogger.Debug(command);
			// Repeats the invocation Init makes when the service is already ready, with the same
			// two cache file names.
			if (command == "no_delete_on_smarthub_reset")
			{
				Singleton<ServiceManager>.GetInstance().InvokeService("no_delete_on_smarthub_reset", new Dictionary<string, string>() { { "0", MEDIA_CACHE + ".1" }, { "1", MEDIA_CACHE + ".2" } }, null);
			}
		}

		internal void ReloadSmartHub(bool force = false)
		{
			// Other packages ignore reloads entirely, including those from OnChange and
			// OnDisclaimerChanged.
			if (DB.PACKAGE_NAME != "com.quavilor.tv.csfs")
			{
				FSLogger.Debug("It is not Eden profile, ignore it");
				return;
			}
			// Force bypasses the config-value check in LoadSmartHub.
			LoadSmartHub(force);
			Notify(ChangeType.Init);
		}

		#region MakeYourSmartHub

		/// <summary>
		/// The raw data file is read only when this file yields an empty string, whether because it
		/// is missing, its directory is missing, or it is empty.
		/// </summary>
		private static readonly string MYSH_RESULT_FILE = "/home/owner/share/voltapps/firstscreen_data/FromSmarthubToFS.txt";
		private static readonly string MYSH_RAW_DATA_FILE = "/home/owner/share/voltapps/firstscreen_data/makeYourSmartDataAssist.txt";
		//MYSH_RESULT_FILE 에서 읽고 없으면 MYSH_RAW_DATA_FILE 를 읽는다.

		/// <summary>
		/// SmartHub 항목 하나에 대한 정보를 래핑한 클래스이다.
		/// </summary>
		private class SmartHub
		{
			/// <summary>
			/// Newtonsoft fills these fields by JSON property name. "order" stays a string and is
			/// not used for sorting here.
			/// </summary>
			public string appId;
			public string appType;
			public string focusedIcon;
			public string icon;
			public string icon_r;
			public string launcherApp;
			public string contentId;
			public string normalIcon;
			public string order;
			public string title;
			public string titleLang;
			public string url;
		}


		/// <summary>
		/// Cache file name. CheckFile appends it to DB.PATH_DATA, and the service call adds ".1"
		/// and ".2".
		/// </summary>
		public static readonly string MEDIA_CACHE = ".appLayerCache";

        /// <summary>
        /// SmartHub 아이템 및 프리뷰의 graphic 외부리소스를 저장하기 위한 클래스이며 FSResult를 상속받는다.
        /// </summary>
        private class IconResult : FSResult
		{
			/// <summary>
			/// Counts download callbacks. The component update fires on exactly the second one,
			/// after both icon slots have reported.
			/// </summary>
			private int resultCount = 0;
			private string storeId = "";
			private string focused = "";
			private string unfocused = "";
			public IconResult(string storeId)
			{
				this.storeId = storeId;
			}

			public override void OnFSResult(FSDLResult result, FSDownloadManager.FSUrl url)
			{
				resultCount++;
				FSLogger.Debug($"OnFSResult {url.srcUrl}, {url.fullfilename}, {result}, {resultCount}");

				// A file name containing 104X104.png or 208X208.png is taken as the unfocused
				// icon, and any other name as the focused one.
				if (url.fullfilename.Contains("104X104.png") || url.fullfilename.Contains("208X208.png"))
				{
					unfocused = url.fullfilename;
				}
				else
				{
					focused = url.fullfilename;
				}

				if (resultCount == 2)
				{
					// Posted through the event manager. Each component for the web-app ID gets
					// both icon paths in preview data, is made visible and is refreshed.
					FSEventManager.Send<FSEventManager.Object>(obj =>
					{
						AppListManager manager = new AppListManager(null);
						string key = Component.ComponentID("d/webapp", storeId);
						var compList = new List<Component>();
						manager.GetComponents(key, ref compList);
						FSLogger.Debug("Update " + key);
						foreach (var comp in compList)
						{
							FSLogger.Debug(comp.ID ?? "");
							PreviewManager pmanager = new PreviewManager();
							pmanager.Set(storeId, "focused_icon", focused);
							pmanager.Set(storeId, "unfocused_icon", unfocused);

							comp.Visible = true;
							comp.UpdateAll();

						}
					}, null);
				}
				base.OnFSResult(result, url);
			}
		}

		/// <summary>
		/// 스마트 허브 로딩 과정이나 에러 상황에 대한 처리 결과 콜백 핸들러를 정의한다.
		/// </summary>
		private class MYSHManager : MakeYourSmarthub.ISmartHubListener
		{
			/// <summary>
			/// A single request object is reused for the first request and every retry.
			/// </summary>
			MakeNextHome syncMYSH = new MakeNextHome();
			public void Start()
			{
				syncMYSH.RequestMakeYourSmartHub(this);
			}

			public void OnComplete(bool success)
			{
				FSLogger.Error($"OnComplete:{success}");
				// Writing "done" triggers OnChange, which reloads the list when the listener was
				// registered in Init.
				if (success)
				{
					FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB, "done");
				}
				else
				{
					FSLogger.Error($"ChangeAppLayer:{Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.ChangeAppLayer)}");
					// Retries happen only while ChangeAppLayer is 0. Each failure under that
					// condition schedules another attempt.
					if (Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.ChangeAppLayer) == 0)
					{
						FSEventManager.Send(CbRetryMakeYourSmartHub, new FSEventManager.Object(this, null));
					}
				}
			}

			public void CbRetryMakeYourSmartHub(FSEventManager.Object obj)
			{
				RetryMakeYourSmartHub();
			}

			/// <summary>
			/// Waits one second without blocking the event thread and then requests again. As async
			/// void, its failures are not observed by any caller.
			/// </summary>
			public async void RetryMakeYourSmartHub()
			{
				await Task.Delay(1000);
				syncMYSH.RequestMakeYourSmartHub(this);
			}
		}

		/// <summary>
		/// Event callback that LoadSmartHub posts when no Smart Hub text was found. It starts a
		/// fresh request whose completion can set "done".
		/// </summary>
		private void CheckMakeYourSmartHub(FSEventManager.Object obj)
		{
			MYSHManager mysh = new MYSHManager();
			mysh.Start();
		}

		private void LoadSmartHub(bool force = false)
		{
			using (CheckTime time = new CheckTime())
			{
				bool ret = FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB, out string val);
				FSLogger.Debug("RET: " + ret + " KEY_MAKE_YOUR_SMARTHUB:" + val.Length + "->" + val);
				FSLogger.Debug("force:  " + force);

				PreviewManager manager = new PreviewManager();

				// value가 변화가 없는 case에는 Smart hub파일 T-Preference 변경 하지 않음
				if (!(val == "reset" || val == "done" || force == true))
				{
					return;
				}

				// liveTvList starts empty and receives the ordinary web apps. livtTvList2 collects
				// the service1 entries that end up in front of them.
				List<string> liveTvList = new List<string>();
				List<string> livtTvList2 = new List<string>();
				FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.NOT_SET, out int isAgree);
				FSLogger.Debug($"isAgree:{isAgree}");
				// Only 1 leads to a rebuild from Smart Hub data. Any other value records
				// "NotAgree".
				if (isAgree == 1)
				{
					List<string> jsonAppList = new List<string>();
					// Set to "finish" before reading, so a later non-forced LoadSmartHub returns
					// early until the value changes again.
					FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB, "finish");

					FSLogger.Debug("LoadSmartHub START");
					// Get a json from Smarthub, not from CF.
					string text = Load(MYSH_RESULT_FILE);

					if (text == "")
					{
						text = Load(MYSH_RAW_DATA_FILE);
					}

					FSLogger.Debug("DEBUG");
					if (text != null && text != "")
					{
						FSLogger.Debug("DEBUG prev JsonConvert.DeserializeObject<List<SmartHub>>(text);");
						try
						{
							FSLogger.Debug("TEXT:" + text);
							// A deserialization error, or an error inside the loop, is caught
							// below. The lists keep whatever entries were added before it.
							var response = JsonConvert.DeserializeObject<List<SmartHub>>(text);
							FSLogger.Debug("DEBUG next JsonConvert.DeserializeObject<List<SmartHub>>(text);");
							int i = 0;
							if (response != null)
							{
								foreach (var item in response)
								{
									i++;
									FSLogger.Debug("----------------- " + i);
									FSLogger.Debug("appId           : " + item.appId);
									FSLogger.Debug("appType         : " + item.appType);
									FSLogger.Debug("focusedIcon     : " + item.focusedIcon);
									FSLogger.Debug("icon_r          : " + item.icon_r);
									FSLogger.Debug("icon            : " + item.icon);
									FSLogger.Debug("launcherApp     : " + item.launcherApp);
									FSLogger.Debug("contentId       : " + item.contentId);
									FSLogger.Debug("normalIcon      : " + item.normalIcon);
									FSLogger.Debug("order           : " + item.order);
									FSLogger.Debug("title           : " + item.title);
									FSLogger.Debug("titleLang       : " + item.titleLang);
									FSLogger.Debug("url             : " + item.url);

									// Entries whose launcherApp contains "false", or whose appId
									// contains "TV_PLUS", are left out.
									if (item.launcherApp.Contains("false"))
									{
										continue;
									}
									else if (item.appId.Contains("TV_PLUS"))
									{
										continue;
									}

									string appID = item.appId;
									string instanceID = Component.ComponentID("d/webapp", appID);
	
									// "SS1" is stored as QUAVILOR_SERVICE1, which is the value
									// Insert later checks.
									if (item.contentId == "SS1")
									{
										item.contentId = "QUAVILOR_SERVICE1";
									}

									if (item.contentId == "QUAVILOR_SERVICE1")
									{
										// Duplicate IDs are dropped, and the first occurrence
										// keeps its position.
										if (!livtTvList2.Contains(instanceID))
										{
											livtTvList2.Add(instanceID);
										}
									}
									else
									{
										if (!jsonAppList.Contains(instanceID))
										{
											jsonAppList.Add(instanceID);
										}
									}

									// Valid icon URLs are stored directly. Otherwise a download is
									// requested with one IconResult for both the focused and the
									// unfocused slot, so its two callbacks fill them.
									if (ImageChecker.CheckImageValidation(item.focusedIcon) && ImageChecker.CheckImageValidation(item.normalIcon))
									{
										manager.Set(appID, "focused_icon", item.focusedIcon);
										manager.Set(appID, "unfocused_icon", item.normalIcon);
									}
									else
									{
										IconResult iconRet = new IconResult(appID);

										Icons requesticons = new Icons(new Icons.Icon(iconRet), new Icons.Icon(iconRet), new Icons.Icon(null));
										FSWebApp.RequestIcon(item.appId, item.icon, ref requesticons);
									}

									// Preview data is keyed by appId, the instance part of the
									// component ID built above.
									manager.Set(appID, "title", item.title);
									manager.Set(appID, "stored_id", item.appId);
									manager.Set(appID, "contentId", item.contentId);
									manager.Set(appID, "type", "WebAppLauncher");
									manager.Set(appID, "default_focus", "true", true);
								}
							}
							FSLogger.Debug("AppLayerCache STEP3");
						}
						catch (Exception e)
						{
							FSLogger.Exception(e);
						}
					}
					else
					{
						// With no Smart Hub text, a Smart Hub request is started, and its success
						// later sets "done".
						FSEventManager.Send(CheckMakeYourSmartHub, new FSEventManager.Object(this, null));
					}

					// Concatenating onto the empty list yields the web apps alone. Reset listeners
					// may then change the list by reference.
					liveTvList = liveTvList.Concat(jsonAppList).ToList();
					HandlerManager.GetInstance().InvokeResetListener(ref liveTvList);

					//LiveTV must be at top of all order
					liveTvList.InsertRange(0, livtTvList2);


					foreach (var item in liveTvList)
					{
						FSLogger.Debug("name:" + item);
					}

					// The list is replaced first, and then the preview data set above is saved in
					// one call.
					SetAppList(liveTvList.ToArray());
					manager.Save();
				}
				else
				{
					FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB, "NotAgree");

					// A list is applied only when the reset flag is already nonzero. Reset
					// listeners then fill a list that starts empty.
					if (!IsFirstScreenReset())
					{
						HandlerManager.GetInstance().InvokeResetListener(ref liveTvList);
						foreach (var item in liveTvList)
						{
							FSLogger.Debug("name:" + item);
						}
						SetAppList(liveTvList.ToArray());
					}
				}
				// Reached on both branches after the config-value check passes.
				Load();
			}
		}

		#endregion
		private bool RestoreWebAppData(List<string> lists)
		{
			using (CheckTime time = new CheckTime($"RestoreWebAppData:count:{lists.Count}"))
			{
				PreviewManager manager = new PreviewManager();
				foreach (var item in lists)
				{
                    // IDs for which AddToHome fails are skipped. The method returns true
                    // regardless, after a single save.
                    if (FSWebApp.AddToHome(item, out string title, out string focus, out string unfocus, out _))
					{
						FSLogger.Debug("id:" + item + " title:" + title + ", focus:" + focus + ", unfocus:" + unfocus);

						//Preferance key hit 횟수 줄이기 위해 animation 값만 추가함
						manager.Set(item, "focused_icon", focus);
						manager.Set(item, "unfocused_icon", unfocus);
						manager.Set(item, "title", title);
						manager.Set(item, "stored_id", item);
						manager.Set(item, "type", "WebAppLauncher");
						manager.Set(item, "default_focus", "true", true);

					}
				}

				manager.Save();

				return true;
			}
		}

		private void RestorePreviewDB()
		{
			// The snapshot is taken on the calling thread, so the background pass works on a
			// stable copy.
			List<string> snap1 = new List<string>(GetCurrentList());

			FSParallelThread.Task(o => {
				using (CheckTime time = new CheckTime())
				{
					List<string> parameterList = new List<string>();

					PreviewManager manager = new PreviewManager();

					foreach (var item in snap1)
					{
						FSLogger.Debug("APPKEY:" + item);

						Component.SeperateComponentID(item, out string comName, out string altKey);


						// browser 는 인스턴스 이름과 appid이 동일해서 예외 처리함.
						if ((item == "org.tizen.browser"))
						{
							altKey = item;
						}
						else
						{
							if (string.IsNullOrEmpty(altKey))
								continue;

							if (comName == "s/livetv")
								continue;
						}

						string value = "";

						// An existing focused_icon marks the entry as having preview data, so only
						// entries without one are restored.
						if (manager.Get(altKey, "focused_icon", ref value))
						{
							continue;
						}
						else
						{
							parameterList.Add(altKey);
							FSLogger.Debug("Restored ID: <" + altKey + ">");
						}

					}
					// Restore and save happen only when at least one entry lacked preview data.
					if (parameterList.Count > 0)
					{
						RestoreWebAppData(parameterList);
						Save();
					}
				}
				return null;
			}, null, false);
		}

		private bool CheckFile()
		{
			// When the cache file is absent, the list becomes the RF live TV entry if a tuner
			// exists and the user has not removed it, and is empty otherwise. Returns true when
			// this seeding happened.
			if (FSFile.Exists(DB.PATH_DATA + MEDIA_CACHE) == false)
			{
				List<string> tmplist = new List<string>();
				if (FSSystemProperty.NumberOfTuner != 0
				&& !Singleton<RemovedByUserCache>.GetInstance().CheckRemovedByUser("s/livetv@RF"))
				{
					tmplist.Add("s/livetv@RF");
				}

				SetAppList(tmplist.ToArray());
				return true;
			}
			else
				return false;
		}
		private string Load(string filename)
		{
			FSLogger.Debug("Load:" + filename);
			string tempString = null;
			try
			{
				FileInfo fileinfo = new FileInfo(filename);

				// ReadWrite sharing lets the file be opened while another process holds it for
				// writing.
				using (FileStream stream = fileinfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				using (StreamReader reader = new StreamReader(stream))
				{
					tempString = reader.ReadToEnd();
				}
			}
			catch (DirectoryNotFoundException e)
			{
				FSLogger.Debug("> " + e.Message);
				// A missing directory or file gives "", which LoadSmartHub treats as "no data".
				// Other exceptions are logged and rethrown.
				return "";
			}
			catch (FileNotFoundException e)
			{
				FSLogger.Debug("> " + e.Message);
				return "";
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
				throw e;
			}
			return tempString;
		}



	}

}
