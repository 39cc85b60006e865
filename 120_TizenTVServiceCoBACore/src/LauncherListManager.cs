/*
 * Routes launcher list operations to per-type managers held in one singleton table. Callers
 * register a LauncherObject for each type string, and each call then forwards to that object's
 * Manager. Calls for an unknown type throw NotSupportedException, except IsExist, which logs and
 * returns false, and IsLauncherExist, which only reports whether the type is registered. The
 * instance also listens for the CLEAR_APPSLOT config string. When it changes and
 * CheckUninstallState allows it, the matching web app component is removed from every registered
 * launcher.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.TV.Service.CoBA.Core
{
	public class LauncherListManager : Singleton<LauncherListManager>, IConfigStrListener
	{
		/// <summary>
		/// Maps each launcher type string to its LauncherObject, with at most one object per type.
		/// </summary>
		Dictionary<string, LauncherObject> managerList = new Dictionary<string, LauncherObject>();


		private LauncherListManager()
		{
			// Registering here makes the config adapter call OnChange whenever CLEAR_APPSLOT
			// changes.
			FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.CLEAR_APPSLOT, this);
		}

		public void RegisterManager(string type, LauncherObject obj)
		{
			FSLogger.DebugC(type);

			// A second registration for the same type replaces the earlier object, and Initialize
			// runs on every registration, including replacements.
			if (!managerList.ContainsKey(type))
			{
				managerList.Add(type, obj);
			}
			else
			{
				managerList[type] = obj;
			}
			obj.Manager.Initialize();
		}

		public void RegisterListener(string type, ILauncherChanged listener)
		{
			if (!managerList.ContainsKey(type))
			{
				throw new NotSupportedException(type + "launcher is not registered");
			}
			managerList[type].Manager.RegisterListener(listener);
		}

		public void UnregisterListener(string type, ILauncherChanged listener)
		{
			if (!managerList.ContainsKey(type))
			{
				throw new NotSupportedException(type + "launcher is not registered");
			}
			managerList[type].Manager.UnregisterListener(listener);
		}

		public List<string> GetCurrentList(string type)
		{
			if (!managerList.ContainsKey(type))
			{
				throw new NotSupportedException(type + "launcher is not registered");
			}
			return managerList[type].Manager.GetCurrentList();
		}

		public bool IsExist(string type, string id)
		{
			if (!managerList.ContainsKey(type))
			{
				FSLogger.ErrorC("%s1launcher is not registered", type);
				return false;
			}

			return managerList[type].Manager.IsExist(id);
		}

		public void Add(string type, string id, bool move, Object userdata = null)
		{
			if (!managerList.ContainsKey(type))
			{
				throw new NotSupportedException(type + "launcher is not registered");
			}
			managerList[type].Manager.Add(id, move, userdata);
		}

		public void Insert(string type, string previous, string id)
		{
			if (!managerList.ContainsKey(type))
			{
				throw new NotSupportedException(type + "launcher is not registered");
			}
			managerList[type].Manager.Insert(previous, id);
		}

		public void Remove(string type, string id)
		{
			if (!managerList.ContainsKey(type))
			{
				throw new NotSupportedException(type + "launcher is not registered");
			}
			managerList[type].Manager.Remove(id);
		}

		public void Rename(string type, string oldname, string newname)
		{
			if (!managerList.ContainsKey(type))
			{
				throw new NotSupportedException(type + "launcher is not registered");
			}
			managerList[type].Manager.Rename(oldname, newname);
		}

		public String Move(string type, int from, int to)
		{
			if (!managerList.ContainsKey(type))
			{
				throw new NotSupportedException(type + "launcher is not registered");
			}
			return managerList[type].Manager.Move(from, to);
		}

		public void ClearLauncherList(string type)
		{
			if (!managerList.ContainsKey(type))
			{
				throw new NotSupportedException(type + "launcher is not registered");
			}
			managerList[type].Manager.ClearLauncherList();
		}

		public int GetMax(string type)
		{
			if (!managerList.ContainsKey(type))
			{
				throw new NotSupportedException(type + "launcher is not registered");
			}
			return managerList[type].Manager.NumOfMax;
		}

		/// <summary>
		/// Only CLEAR_APPSLOT is expected, because it is the only key registered in the
		/// constructor; any other key throws.
		/// </summary>
		public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
		{
			switch (key)
			{
			case FSConfigAdapter.StrKey.CLEAR_APPSLOT:
				OnAppUnInstallChange(key, changedValue);
				break;
			default:
				throw new Exception(string.Format("Unknown key:{0}", key));
			}
		}

		public void SetLauncherList(string type, string[] ids)
		{
			if (!managerList.ContainsKey(type))
			{
				throw new NotSupportedException(type + "launcher is not registered");
			}
			managerList[type].Manager.SetLauncherList(ids);
		}

		internal bool IsLauncherExist(string type)
		{
			return managerList.ContainsKey(type);
		}

		private void OnAppUnInstallChange(FSConfigAdapter.StrKey key, string storeId)
		{
			FSLogger.DebugC("changedValue:%s1", storeId);
			// A null or empty store id means nothing to remove, so the uninstall is skipped.
			if (string.IsNullOrEmpty(storeId))
			{
				return;
			}

			bool isDisc = CheckUninstallState();

			if (isDisc)
			{
				// The same component id, built from "d/webapp" and the store id, is passed to
				// Remove on every registered manager, whatever its type.
				foreach (var comp in managerList)
				{
					comp.Value.Manager.Remove(Component.ComponentID("d/webapp", storeId));
				}
			}
		}

		private bool CheckUninstallState()
		{
			// Before the disclaimer is agreed by default, removals are always refused.
			if (!Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
			{
				FSLogger.DebugC("This is setup page, return!");
				return false;
			}

			bool appsSyncState = AppSyncManager.CheckAppsSyncState();
			bool isEmul = FSSystemProperty.IsSdkEmulator;

			bool isForCP = false;
			FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.JUST_GET_CONTENTS, out isForCP);
			FSLogger.DebugC("appsSyncState:%s1 / isEmul:%s2 / isForCP:%s3",
			       (appsSyncState ? "T" : "F"),
			       (isEmul ? "T" : "F"),
			       (isForCP ? "T" : "F"));
			// If apps sync is done, removal is allowed. If it is not done, removal is refused on a
			// real device, and on the emulator it is allowed only when JUST_GET_CONTENTS is true.
			// For example, with sync false, an emulator and JUST_GET_CONTENTS true, the method
			// returns true.
			if (!appsSyncState)
			{
				if (!isEmul)
				{
					FSLogger.DebugC("AppsSync ~ing, uninstall return!");
					return false;
				}
				if (!isForCP)
				{
					FSLogger.DebugC("Emulator, uninstall return");
					return false;
				}
			}
			return true;
		}
	}
}
