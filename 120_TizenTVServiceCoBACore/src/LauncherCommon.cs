/*
 * Shared launcher helpers: a capacity check before a tile is added, building the Move and Remove
 * menu for a component's elements, and deciding whether an app should be preloaded. CheckMax and
 * AttachMenu pick between the CoBA 1 app list and a per-mode LauncherListManager list, with the
 * mode defaulting to "Media". WantToPreload stores its answers in a static cache keyed by app id
 * and uses GetPrelaunchSupport for web-server apps. Each public method calls
 * FSPrivilegeUtil.PrivilegeChecker first.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Applications;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.TV.Service.CoBA.Core
{
	public class LauncherCommon
	{
		public LauncherCommon()
		{
		}

		/// <summary>
		/// Returns true when the list is already full and the "too many items" popup was shown;
		/// false means the caller may add. Web apps whose preview contentId is QUAVILOR_SERVICE1
		/// and live TV ids are always allowed and never counted.
		/// </summary>
		public static bool CheckMax(string id, string launcherType = null)
		{
			FSPrivilegeUtil.PrivilegeChecker();
			PreviewManager previewManager = new PreviewManager();

			// The incoming id is matched with Contains on the whole id, while the counting loop
			// below compares the separated instance id exactly.
			if (id.Contains(CompWebApp.CLASS_ID))
			{
				string instanceID;
				string name;
				Component.SeperateComponentID(id, out instanceID, out name);
				string contentID = "";
				previewManager.Get(name, "contentId", ref contentID);
				if (contentID == "QUAVILOR_SERVICE1")
				{
					FSLogger.DebugC("%s1 is ss1. Force Add", id, null, null, null, null, null, null, null, null);
					return false;
				}
			}
			else if (id.Contains("s/livetv"))
			{
				return false; // no check limit
			}

			// Step.1 Get number of components in launcher list
			int numOfComps = 0;
			int max = 0;
			List<string> currentAppList = null;

			if(CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_1)
			{
				currentAppList = AppListManager.GetInstance().Components();
				max = AppListManager.MAX_TILE;
			}
			else
			{
				string mode = "Media";
				if(!string.IsNullOrEmpty(launcherType))
				{
					mode = launcherType;
				}
				currentAppList = Singleton<LauncherListManager>.GetInstance().GetCurrentList(mode);
				max = Singleton<LauncherListManager>.GetInstance().GetMax(mode);
			}		

			// Example: a list of a web app with the special contentId, a live TV id, two sources
			// and another web app counts 3; with max 3 the popup shows and true is returned.
			foreach (string curr in currentAppList)
			{
				string instanceID;
				string name;
				Component.SeperateComponentID(curr, out instanceID, out name);
				if (instanceID == CompWebApp.CLASS_ID)
				{
					string contentID = "";
					previewManager.Get(name, "contentId", ref contentID);
					if (contentID == "QUAVILOR_SERVICE1")
						continue;
					++numOfComps;
					continue;
				}
				else if (instanceID == "s/livetv")
				{
					continue; // no check limit
				}

				++numOfComps;
			}

			FSLogger.DebugC("%d1, %d2", numOfComps, max);
			// Step.2 
			if (numOfComps >= max)
			{
				List<MessageBox.Button> buttons = new List<MessageBox.Button>();
				buttons.Add(new MessageBox.Button(ResourceBaseComponent.Text(ResourceBaseComponent.TextType.BtnOk),
						  new MessageBox.Button.ButtonSelectHandler(OnOkButtonSelected)));
				MessageBox messageBoxAdd = new MessageBox(ResourceBaseComponent.MessageBoxTitle(ResourceBaseComponent.MessageType.TooManyItems),
						  ResourceBaseComponent.MessageBoxContent(ResourceBaseComponent.MessageType.TooManyItems),
						  buttons);
				messageBoxAdd.Show();
				return true;
			}
			return false;
		}

		private static void OnOkButtonSelected()
		{
			KPIManager.SendMaxPopup();
		}

		public static bool AttachMenu(Component comp, string launcherType = null)
		{
			FSPrivilegeUtil.PrivilegeChecker();

			if (comp == null)
			{
				return false;
			}

			FSLogger.DebugC("%s1, %s2", comp.InstanceID, FSLogger.GetEnumName(comp.MenuOption), null, null, null, null);

			// Without elements there is nothing to attach the menu to, so the method returns
			// false.
			Element[] elements = comp.Elements;
			if (elements == null)
			{
				return false;
			}

			List<MenuItem> menu = new List<MenuItem>();
			PreviewManager pm = new PreviewManager();
			string contentId = "";
			pm.Get(comp.InstanceID, "contentId", ref contentId);
			// Tiles with contentId QUAVILOR_SERVICE1 get an empty menu, so they can be neither
			// moved nor removed.
			if (contentId != "QUAVILOR_SERVICE1")
			{
				string mode = "Media";
				if(!string.IsNullOrEmpty(launcherType))
				{
					mode = launcherType;
				}

				// MenuOption decides which items are built; Remove items carry the mode so that
				// CoBA 2 removal targets the right list.
				switch (comp.MenuOption)
				{
				case Component.SubMenu.Move:
					menu.Add(new LauncherMenuMove(comp));
					break;
				case Component.SubMenu.Remove:
					menu.Add(new LauncherMenuRemove(comp, mode));
					break;
				case Component.SubMenu.MoveAndRemove:
					menu.Add(new LauncherMenuMove(comp));
					menu.Add(new LauncherMenuRemove(comp, mode));
					break;
				case Component.SubMenu.None:
					// do nothing
					break;
				}
			}

			// On The Wall the items are still attached but hidden.
			if (FSSystemProperty.IsTheWall)
			{
				foreach (MenuItem item in menu)
				{
					item.Visible = false;
				}
			}

			// Every element gets the same list instance.
			foreach (Element element in elements)
			{
				element.Menu = menu;
			}

			return true;
		}

		/// <summary>
		/// Per-id cache of answers; an Unknown entry is never served from it, so that id is worked
		/// out again on the next call.
		/// </summary>
		static Dictionary<string, Preloading> cachePreloading = new Dictionary<string, Preloading>();

		public enum Preloading
		{
			Unknown,
			No,
			Always,
			Selected
		}

		public static Preloading WantToPreload(string id)
		{
			FSPrivilegeUtil.PrivilegeChecker();

			using (new CheckTime("WantToPreload:" + id))
			{
				if (cachePreloading.ContainsKey(id) && cachePreloading[id] != Preloading.Unknown)
				{
					return cachePreloading[id];
				}

				int preloadingFlag = 0;
				// The flag is read on every uncached call and matters for one web id only.
				FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.PRELOADING_FLAG, out preloadingFlag);

				DownloadableApp.AppsType type = DownloadableApp.AppsType.Max;
				DownloadableApp down = null;
				try
				{
					AppDB db = new AppDB();
					down = db.GetDownloadableApp(id);
					// If GetDownloadableApp returns null, reading AppType throws, and the catch
					// caches Unknown.
					type = down.AppType;
					FSLogger.DebugC("%s1 => %s2", id, FSLogger.GetEnumName(down.AppType), null, null, null, null);

					// Two runtitles are treated as Web whatever type is stored for them.
					switch (down.Runtitle)
					{
					case "Netflix":
					case "YouTube":
						type = DownloadableApp.AppsType.Web;
						break;
					default:
						// do nothing
						break;
					}
				}
				catch (Exception e)
				{
					FSLogger.Error(e);
					cachePreloading[id] = Preloading.Unknown;
					return cachePreloading[id];
				}

				string prestart_support = "";
				switch (type)
				{
				// Max is only the starting value and is replaced on success, so this case is
				// reached when the stored type itself is Max.
				case DownloadableApp.AppsType.Max: // Uninstalled Apps
					cachePreloading[id] = Preloading.No;
					return cachePreloading[id];
				case DownloadableApp.AppsType.VideoBro: // VideoBro doesn't support
					cachePreloading[id] = Preloading.No;
					return cachePreloading[id];
				case DownloadableApp.AppsType.Web: // Preloading by Runtiltle
					// Among Web apps only two store ids preload: one always, the other only when
					// the flag is above 0; otherwise it gets Unknown, so a later call reads the
					// flag again.
					switch (id)
					{
					case "3201907018807": // Chatango
						cachePreloading[id] = Preloading.Always;
						break;
					case "111299001912": // Facebook
						if (preloadingFlag > 0)
						{
							cachePreloading[id] = Preloading.Always;
						}
						else
						{
							cachePreloading[id] = Preloading.Unknown;
						}
						break;
					default:
						cachePreloading[id] = Preloading.No;
						break;
					}
					break;
				case DownloadableApp.AppsType.WebServer: // Preloading depends on service
					// Web-server apps: when the metadata is missing or the lookup fails the result
					// is Selected, when the value is exactly "false" it is No, and any other value
					// gives Selected.
					if (!GetPrelaunchSupport(id, ref prestart_support))
					{
						cachePreloading[id] = Preloading.Selected;
					}
					else
					{
						if (prestart_support == "false")
						{
							cachePreloading[id] = Preloading.No;
						}
						else
						{
							cachePreloading[id] = Preloading.Selected;
						}
					}
					break;
				default:
					cachePreloading[id] = Preloading.No;
					break;
				}

				return cachePreloading[id];
			}
		}

		/// <summary>
		/// Returns true and sets value only when the app is found and has the prelaunch-support
		/// metadata key; in every other case value is left as passed in.
		/// </summary>
		private static bool GetPrelaunchSupport(string id, ref string value)
		{
			ApplicationInfo appInfo = null;
			try
			{
				appInfo = Singleton<WebAppCommon>.GetInstance().GetInstalledApplicationByStoreId(id);
			}
			catch (InvalidOperationException e)
			{
				// An InvalidOperationException returns false at once; any other exception is only
				// logged and leaves appInfo null, which also ends in false.
				FSLogger.ErrorC("InstanceID:%s1, ERROR:%s2", id, e.Message, null, null, null, null);
				return false;
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}

			string resultValue = "";
			if (appInfo != null)
			{
				foreach (KeyValuePair<string, string> kv in appInfo.Metadata)
				{
					FSLogger.DebugC("%s1 KEY:%s2, Value:%s3", id, kv.Key, kv.Value, null, null, null);
				}
				FSLogger.DebugC("Info:%s1", appInfo.GetType()?.ToString(), null, null, null, null, null);
				if (appInfo.Metadata.ContainsKey("http://quavilor.com/tv/metadata/prelaunch.support"))
				{
					resultValue = appInfo.Metadata["http://quavilor.com/tv/metadata/prelaunch.support"];
					value = resultValue;
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}
	}
}
