/*
 * Keeps the list of tiles shown on a source layer as a dictionary from component ID to a tuple of
 * an ordering key and a connection state. On construction and on every GetItems call, it reloads
 * the dictionary from SourceData's source cache and adds the default multiview item. It then
 * reconciles the dictionary with SourceManager's current, removed, added and modified source lists
 * and applies the TV, TV Plus and multiview-layer rules. Finally it sorts the dictionary and, for
 * ordinary layers, writes it back to the cache. GetItems then filters the keys into the array that
 * is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
	internal class CompSourceLayerCache : ComponentCache
	{
		/// <summary>
		/// Feature key read in RemoveItemForMSLayer; its integer value is compared with the LEFT
		/// constant there.
		/// </summary>
		private readonly string FMS_MULTIVIEW_APPS_SUPPOT_POSITION = "com.quavilor/featureconf/multiview.apps_support_position";
		/// <summary>
		/// Static because the static NumOfViews property reads it.
		/// </summary>
		private static readonly string FMS_MULTIVIEW_NUM_OF_VIEWS = "com.quavilor/featureconf/multiview.num_of_views";
		/// <summary>
		/// Config key that GetItems sets to 1 under the sidebar or signage conditions.
		/// </summary>
		private readonly string VCONF_DISPLAY_CURRENT_SOURCE = "memory/eden/display_current_source";

		/// <summary>
		/// Key is the component ID. Item1 is either that same ID or the class reference for the
		/// source type, chosen per type. Item2 is the connection state. The field is reassigned as
		/// a whole in several places, so hold no long-lived reference to it.
		/// </summary>
		private Dictionary<string, Tuple<string, bool>> itemList = new Dictionary<string, Tuple<string, bool>>();
		/// <summary>
		/// Receives the filtered keys built by GetItems.
		/// </summary>
		private List<string> tempListForItemList = new List<string>();

		private bool isNotSupportAppTileForExternalLayer = false;
		private bool isSupportTVPlusTileForExternalLayer = false;
		private bool isSupportMSLayer = false;
		private bool isMultiviewSourceLayer = false;

		/// <summary>
		/// Static, so the flag is shared by every instance. Once any instance's config write in
		/// sidebar mode succeeds, later instances skip that write; the signage condition bypasses
		/// it.
		/// </summary>
		private static bool init = false;

		private string layerID = null;

		/// <summary>
		/// Null means the feature value has not been read yet. A successful read is cached for the
		/// process, while the exception path returns 2 without caching, so the next access tries
		/// again.
		/// </summary>
		private static int? numOfViews = null;
		public static int NumOfViews
		{
			get
			{
				if (numOfViews == null)
				{
					try
					{
						// A read of 0 is treated as 2, so 0 becomes 2 and 4 stays 4.
						numOfViews = Tizen.TV.System.Config.system_info.GetCustomInt(FMS_MULTIVIEW_NUM_OF_VIEWS);
						if (numOfViews == 0)
						{
							numOfViews = 2;
						}
						// Logged at error level even when the read succeeds.
						FSLogger.ErrorC("[MVP] {0} is {1}", FMS_MULTIVIEW_NUM_OF_VIEWS, (int)numOfViews);
					}
					catch (Exception e)
					{
						FSLogger.ErrorC("[MVP] Fail to get '{0}'. error {1}", FMS_MULTIVIEW_NUM_OF_VIEWS, e.Message);
						return 2;
					}
				}
				return (int)numOfViews;
			}
		}

		/// <summary>
		/// The three feature flags come from the component's instance ID. The layer counts as a
		/// multiview source layer only when it supports the multiscreen layer and the running
		/// package is not the multiscreen app.
		/// </summary>
		public CompSourceLayerCache(Component component) : base(component)
		{
			using (var checkTime = new CheckTime("CompSourceLayerCache:Constructor"))
			{
				// Available APP Tile check for external layer
				isNotSupportAppTileForExternalLayer = CompSourceMultiviewCommon.HasSupportFeature(component.InstanceID, Globals.SUPPORT_FEATURE_NOAPP);
				isSupportTVPlusTileForExternalLayer = CompSourceMultiviewCommon.HasSupportFeature(component.InstanceID, Globals.SUPPORT_FEATURE_TVPLUS);
				isSupportMSLayer = CompSourceMultiviewCommon.HasSupportFeature(component.InstanceID, Globals.SUPPORT_FEATURE_MULTISCREEN_LAYER);

				layerID = component.ID;
				if (isSupportMSLayer && DB.PACKAGE_NAME != Globals.APP_ID_MULTISCREEN)
				{
					isMultiviewSourceLayer = true;
				}

				itemList.Clear();
				itemList = SourceData.GetInstance().GetSourceCache();
				checkTime.Check();
				SetDefaultItems();
			}
		}

		/// <summary>
		/// Suppressed entirely when the no-app feature is set. Otherwise the MLED multiview class
		/// is added with state true only if the class is available and not yet present, so repeated
		/// calls never add a duplicate key.
		/// </summary>
		private void SetDefaultItems()
		{
			if (isNotSupportAppTileForExternalLayer)
			{
				FSLogger.ErrorC("Doesn't support APP Tile --- [{0}]", m_component.InstanceID);
			}
			else if (CompSourceMultiviewCommon.IsSupport4HdmiMultiView && Singleton<ComponentManager>.GetInstance().AvailableClassID(Globals.CLASS_ID_EXTERNAL_MLED_MULTIVIEW)
				&& !itemList.ContainsKey(Globals.CLASS_ID_EXTERNAL_MLED_MULTIVIEW))
			{
				itemList.Add(Globals.CLASS_ID_EXTERNAL_MLED_MULTIVIEW, new Tuple<string, bool>(Globals.CLASS_ID_EXTERNAL_MLED_MULTIVIEW, true));
			}
		}

		/// <summary>
		/// Always returns true. When filtering fails, items falls back to the default items only.
		/// </summary>
		public override bool GetItems(out string[] items)
		{
			using (new CheckTime(string.Format("GetItems (Virtual: {0})", m_component?.IsVirtual)))
			{
				FSLogger.InfoC("[CSL] layer ID : {0}", layerID);
				// Reloaded on every call, so reconciliation starts from the cached list rather
				// than from the dictionary left by the previous call.
				itemList = SourceData.GetInstance().GetSourceCache();
				SetDefaultItems();

				// Update _itemList with SourceManager_updated List
				UpdateItemList();

				tempListForItemList.Clear();
				try
				{
					// Each key is split into class and instance parts. It is dropped if it is an
					// app class while app tiles are unsupported, if its class is a featured
					// source, or if it is the WIDI class on a model without screen mirroring. Any
					// remaining key must pass IsValidComponentID.
					tempListForItemList = itemList.Keys.Where(item =>
					{
						Component.SeperateComponentID(item, out var sId, out var iId);
						if (isNotSupportAppTileForExternalLayer && Globals.appClassIDRefTable.Contains(sId))
						{
							FSLogger.DebugC("{0} is APP Source!!!", item);

							return false;
						}
						else if (Globals.featuredSourceList.Contains(sId))
						{
							FSLogger.DebugC("{0} is not support in source layer", sId);

							return false;
						}
						else if (CompSourceCommon.IsScreenMirroringSupported == false && sId == CompSourceWIDI.CLASS_ID)
						{
							FSLogger.DebugC("{0} is not support in this model", sId);

							return false;
						}
						return CompSourceCommon.IsValidComponentID(item);
					}).ToList();
				}
				catch (Exception e)
				{
					FSLogger.ErrorC("Cannot build itemList. EX : {0}", e.Message);
					// On failure the dictionary is rebuilt from the default items alone, so a
					// broken entry cannot leave the layer with a partial filter result.
					itemList.Clear();
					SetDefaultItems();
					tempListForItemList = itemList.Keys.ToList();
				}
			}

			items = tempListForItemList.ToArray();
			foreach (var item in items)
			{
				FSLogger.InfoC("  [CSL]: {0}", item);
			}
			// Signage writes the config on every call. Sidebar mode writes it only for a
			// non-virtual component and only until a write has succeeded.
			if ((CompSourceCommon.IsSidebarMode && m_component?.IsVirtual == false && init == false) || FSSystemProperty.IsSignage)
			{
				init = FSConfigAdapter.GetInstance().SetConfigInt(VCONF_DISPLAY_CURRENT_SOURCE, 1);
			}
			return true;
		}

		/// <summary>
		/// The order matters. Stale and removed sources go first, then added and still-missing
		/// sources are inserted, so the TV and TV Plus rules see the reconciled set. Multiview
		/// pruning runs after all additions so they cannot undo it. Sorting comes last. A multiview
		/// source layer skips SetSourceCache so its pruned list is not written to the cache.
		/// </summary>
		private void UpdateItemList()
		{
			RemoveNonExistItems();

			UpdateRemovedItems();

			UpdateAddedItems();

			CheckAndUpdateNotInItemList();

			CheckTVForExternalLayer();

			CheckAndAddTVPlus();

			RemoveItemForMSLayer();

			UpdateModifiedItems();

			using (new CheckTime("CP-B-SortItemList, SetSourceCache"))
			{
				SourceData.GetInstance().SortSourceItemList(ref itemList);
				if (!isMultiviewSourceLayer)
				{
					SourceData.GetInstance().SetSourceCache(itemList);
				}
			}
		}

		/// <summary>
		/// Acts only when TV Plus tiles are supported on the external layer. It removes the TV item
		/// when the TV tile is unavailable, or inserts it as the first entry of a new dictionary
		/// when the tile is available but missing.
		/// </summary>
		private void CheckTVForExternalLayer()
		{
			if (!isSupportTVPlusTileForExternalLayer)
			{
				return;
			}

			var tvComponentId = Component.ComponentID(Globals.CLASS_ID_TV, Globals.TV_TV);
			var tvTileAvailable = CompSourceCommon.IsTVTileAvailableForExternalLayer();

			if (itemList.ContainsKey(tvComponentId))
			{
				if (!tvTileAvailable)
				{
					itemList.Remove(tvComponentId);
				}
			}
			else
			{
				if (tvTileAvailable)
				{
					itemList = new Dictionary<string, Tuple<string, bool>>() { { tvComponentId, new Tuple<string, bool>(Globals.classIDRefTable[SourceType.TV], true) } }.Concat(itemList).ToDictionary(k => k.Key, v => v.Value);
				}
			}
		}

		/// <summary>
		/// TV Plus is added once, as the first entry of a rebuilt dictionary. It is added either
		/// when the external layer supports it and a TV Plus tile is available, or when only the
		/// virtual service is supported.
		/// </summary>
		private void CheckAndAddTVPlus()
		{
			var tvplusComponentId = Component.ComponentID(Globals.CLASS_ID_TV, Globals.TV_TVPLUS);

			if (itemList.ContainsKey(tvplusComponentId) == false)
			{
				if (isSupportTVPlusTileForExternalLayer)
				{
					if (CompSourceCommon.IsTVPlusTileAvailableForExternalLayer())
					{
						itemList = new Dictionary<string, Tuple<string, bool>>() { { tvplusComponentId, new Tuple<string, bool>(tvplusComponentId, true) } }.Concat(itemList).ToDictionary(k => k.Key, v => v.Value);
					}
					else
					{
						FSLogger.ErrorC("TVPlus count is 0. Do not add TVPlus tile");
					}
				}
				else if (CompSourceCommon.IsOnlySupportVirtualService)
				{
					itemList = new Dictionary<string, Tuple<string, bool>>() { { tvplusComponentId, new Tuple<string, bool>(tvplusComponentId, true) } }.Concat(itemList).ToDictionary(k => k.Key, v => v.Value);
				}
			}
		}

#region Common
		private void UpdateAddedItems()
		{
			List<string> list;

			// Additions reported by SourceManager. Entries with no info, an undefined type or no
			// generatable component ID are skipped, and keys already present are only logged.
			SourceManager.GetInstance().GetAddedList(out list);

			try
			{
				foreach (string sourceID in list)
				{
					SourceInfo sourceInfo;
					SourceManager.GetInstance().GetSourceInfo(sourceID, out sourceInfo);
					if (sourceInfo == null)
					{
						FSLogger.ErrorC("sourceInfo is null! - sourceID : {0}", sourceID);
						continue;
					}

					if (sourceInfo.SourceType == SourceType.Undefined)
					{
						FSLogger.ErrorC("Undefined sourceType! - sourceID : {0}", sourceID);
						continue;
					}

					var componentID = CompSourceCommon.GenerateComponentID(sourceInfo.SourceType, sourceID);
					if (string.IsNullOrEmpty(componentID))
					{
						FSLogger.ErrorC("could not generate componentID : [{0}]", sourceID);
						continue;
					}

					if (itemList.ContainsKey(componentID))
					{
						FSLogger.InfoC("Already Exists : {0}", componentID);
					}
					else
					{
						// The class reference is used as Item1 unless the source class is in
						// checkOrderByIDRefTable, in which case the component ID itself is used.
						itemList.Add(componentID, new Tuple<string, bool>(Globals.checkOrderByIDRefTable.Contains(SourceIDConverter.SourceClassID(sourceInfo.SourceType)) ? componentID : Globals.classIDRefTable[sourceInfo.SourceType], sourceInfo.ConnectionState));
						FSLogger.InfoC("Add Item : {0} ({1})", componentID, sourceID);
					}
				}
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
		}

		/// <summary>
		/// For each removed source ID, only the first key whose instance part matches is removed.
		/// </summary>
		private void UpdateRemovedItems()
		{

			List<string> list;

			SourceManager.GetInstance().GetRemovedList(out list);

			try
			{
				foreach (string sourceID in list)
				{
					FSLogger.InfoC("Removed Item : {0}", sourceID);

					var targetKey = itemList.Keys.Where(key =>
					{
						Component.SeperateComponentID(key, out var _, out var instanceId);
						return sourceID == instanceId;
					}).FirstOrDefault();

					if (targetKey != null)
					{
						itemList.Remove(targetKey);
						FSLogger.InfoC("Remove Item : {0} ({1})", targetKey, sourceID);
					}
					else
					{
						FSLogger.InfoC("Cannot Find Item : {0}", sourceID);
					}
				}
			}
			catch (Exception e)
			{
				FSLogger.InfoC("Exception: {0}", e.Message);
			}
		}

		/// <summary>
		/// Drops cached items whose source SourceManager no longer lists. Example: cache instances
		/// {A, B, TVPLUS} against current {A} give a difference of {B, TVPLUS}. TVPLUS is then kept
		/// when the virtual-only service or an available external TV Plus tile applies.
		/// </summary>
		private void RemoveNonExistItems()
		{
			try
			{
				List<string> list;

				// 현재 SourceManager 에서 관리하는 Source 목록 확인.
				SourceManager.GetInstance().GetCurrentList(out list);
				FSLogger.InfoC("ORG from SourceManager : {0}", list.Count);
				foreach (var sourceId in list)
				{
					FSLogger.InfoC("  SourceID : {0}", sourceId);
				}

				// itemList 에 등록되어 있는 Component Item 들에서 SourceID 를 확인하여, Cache List 생성
				var instanceIDs = itemList.Keys.Select(kvp => CompSourceCommon.InstanceID(kvp)).Where(kvp => kvp != null && kvp.Length > 0).ToList();
				FSLogger.InfoC("CacheList : {0}", instanceIDs.Count);
				foreach (var sourceId in instanceIDs)
				{
					FSLogger.InfoC("  SourceID : {0}", sourceId);
				}

				// Last :: 현재 생성되어 있는 Component 중 현재 SourceManager 가 관리하지 않는 저장된 Source Item 을 찾는다.
				// (SourceManager 가 갖고 있는 Source 목록과 Component 들이 갖고 있는 Source 목록의 Difference 를 구한다.)
				var diff = instanceIDs.Except(list).ToList();

				if (diff.Count > 0)
				{
					if (diff.Contains(Globals.TV_TVPLUS) == true)
					{
						if (CompSourceCommon.IsOnlySupportVirtualService ||
							(isSupportTVPlusTileForExternalLayer && CompSourceCommon.IsTVPlusTileAvailableForExternalLayer()))
						{
							FSLogger.InfoC("Do not remove TVPLUS component!");
							diff.Remove(Globals.TV_TVPLUS);
						}
					}

					FSLogger.InfoC("To be Removed : {0}", diff.Count);
					var MbrChangedList = SourceData.GetInstance().MbrChangedList; // MBR 에 의해 변경된 Source ID : <key: 변경 전 SourceID, value: 변경 후 SourceID>
					foreach (var sourceId in diff)
					{
						var removeItem = itemList.Keys.Where(key =>
						{
							Component.SeperateComponentID(key, out var _, out var instanceId);
							return sourceId == instanceId;
						}).FirstOrDefault();

						// A source recorded as MBR-changed is kept while its component still
						// exists as a child, so the old tile is not removed before its replacement
						// arrives.
						if (MbrChangedList.ContainsKey(sourceId) && Exist(removeItem))
						{
							FSLogger.InfoC("Mbr Changed ... SKIP!!! Old:[{0}] ---> New:[{1}]", sourceId, MbrChangedList[sourceId]);
						}
						else
						{
							if (removeItem != null)
							{
								FSLogger.InfoC("  SourceID : {0} ---> convert to Component ID", sourceId);
								FSLogger.InfoC("  remove Component ID : {0}", removeItem);
								itemList.Remove(removeItem);
							}
							else
							{
								FSLogger.ErrorC("removeItem is null");
							}
						}
					}

					// Recomputed only for the log that follows.
					instanceIDs = itemList.Keys.Select(kvp => CompSourceCommon.InstanceID(kvp)).Where(kvp => kvp != null && kvp.Length > 0).ToList();
					FSLogger.InfoC("after removing - CacheList : {0}", instanceIDs.Count);
					foreach (var sourceId in instanceIDs)
					{
						FSLogger.InfoC("  - SourceID : {0}", sourceId);
					}
				}
			}
			catch (Exception e)
			{
				FSLogger.InfoC("Exception: {0}", e.Message);
			}
		}

		/// <summary>
		/// Adds current SourceManager sources that have no key yet, after updating SourceData's
		/// current list.
		/// </summary>
		private void CheckAndUpdateNotInItemList()
		{
			try
			{
				List<string> curUSBList;
				SourceManager.GetInstance().GetCurrentList(out curUSBList);
				var list = itemList.Keys.Select(kvp => CompSourceCommon.InstanceID(kvp)).Where(kvp => kvp != null && kvp.Length > 0).ToList();

				foreach (var sourceId in curUSBList)
				{
					FSLogger.InfoC("--------Cur: [{0}]", sourceId);
				}

				SourceData.GetInstance().UpdateCurrentUSBList(curUSBList);
				var mbrChangedList = SourceData.GetInstance().MbrChangedList;
				foreach (var pair in mbrChangedList)
				{
					FSLogger.InfoC("--------MbrChanged: [{0}|{1}]", pair.Key, pair.Value);
					// If any MBR mapping's new ID is not in the current list, the method returns
					// before adding any sources at all.
					if (!curUSBList.Contains(pair.Value))
					{
						FSLogger.InfoC("--------MbrChanged : Old Event ---> SKIP!");
						return;
					}
				}

				var realNotInItemList = curUSBList.Except(list).ToList();
				foreach (var sourceId in realNotInItemList)
				{
					FSLogger.InfoC("--------ToBeAdded: [{0}]", sourceId);
				}

				foreach (var sourceId in realNotInItemList)
				{
					SourceInfo sourceInfo;
					SourceManager.GetInstance().GetSourceInfo(sourceId, out sourceInfo);
					if (sourceInfo == null)
					{
						FSLogger.ErrorC("sourceInfo is null! - sourceID : {0}", sourceId);
						continue;
					}

					var sourceType = sourceInfo.SourceType;
					if (sourceType == SourceType.Undefined)
					{
						FSLogger.ErrorC("Undefined sourceType! - sourceID : {0}", sourceId);
						continue;
					}

					// FirstOrDefault yields the default pair (null key and value) when no mapping
					// targets this source, and that routes it to the ordinary add path.
					var mbrPair = mbrChangedList.Where(kvp => kvp.Value == sourceId).FirstOrDefault();
					if (!mbrPair.Equals(default(KeyValuePair<string, string>)))
					{
						var oldComponentId = CompSourceCommon.GenerateComponentID(sourceType, mbrPair.Key);
						var newComponentId = CompSourceCommon.GenerateComponentID(sourceType, mbrPair.Value);
						// The new ID is added only when neither the old nor the new key is present
						// and the old component no longer exists as a child. Otherwise the change
						// is skipped to avoid duplicate tiles.
						if (!Exist(oldComponentId) && !itemList.ContainsKey(oldComponentId) && !itemList.ContainsKey(newComponentId))
						{
							FSLogger.InfoC("Mbr Changed ... but need to add Component!  Old:[{0}] ---> New:[{1}]", mbrPair.Key, mbrPair.Value);
							itemList.Add(newComponentId, new Tuple<string, bool>(Globals.checkOrderByIDRefTable.Contains(SourceIDConverter.SourceClassID(sourceInfo.SourceType)) ? newComponentId : Globals.classIDRefTable[sourceType], sourceInfo.ConnectionState));
							FSLogger.InfoC("Add Item : {0} ({1})", newComponentId, sourceId);
						}
						else
						{
							FSLogger.InfoC("Mbr Changed ... SKIP!!! Old:[{0}] ---> New:[{1}]", mbrPair.Key, mbrPair.Value);
						}
					}
					else
					{
						FSLogger.InfoC("  To be Added : [{0}]", sourceId);
						var componentID = CompSourceCommon.GenerateComponentID(sourceType, sourceId);
						if (string.IsNullOrEmpty(componentID))
						{
							FSLogger.ErrorC("could not generate componentID : [{0}]", sourceId);
							continue;
						}

						// Append
						itemList.Add(componentID, new Tuple<string, bool>(Globals.checkOrderByIDRefTable.Contains(SourceIDConverter.SourceClassID(sourceType)) ? componentID : Globals.classIDRefTable[sourceType], sourceInfo.ConnectionState));
						FSLogger.InfoC("Add Item : {0}, ({1})", componentID, sourceId);
					}
				}
			}
			catch (Exception e)
			{
				FSLogger.InfoC("Exception: {0}", e.Message);
			}
		}

		private void RemoveItemForMSLayer()
		{
			FSLogger.InfoC("RemoveItemForMSLayer");

			if (isMultiviewSourceLayer)
			{
				// The copy means removals below change only this new dictionary object, not the
				// object that was assigned earlier.
				itemList = itemList.ToDictionary(k => k.Key, v => v.Value);
				try
				{
					const int LEFT = 2;

					// A value equal to LEFT keeps only USB camera keys; every other key is
					// removed.
					bool appsSupportLeft = Tizen.TV.System.Config.system_info.GetCustomInt(FMS_MULTIVIEW_APPS_SUPPOT_POSITION).Equals(LEFT);
					if (appsSupportLeft)
					{
						FSLogger.InfoC("[MVP] {0}: AppsSupportPosition.LEFT. Remove All tiles except {1}.", FMS_MULTIVIEW_APPS_SUPPOT_POSITION, CompSourceUsbCam.CLASS_ID);
						// Iterates over a snapshot list because the dictionary is modified inside
						// the loop.
						foreach (var item in itemList.ToList())
						{
							if (item.Key.StartsWith(CompSourceUsbCam.CLASS_ID) == false)
							{
								itemList.Remove(item.Key);
							}
						}
					}

					// With two views, every key that starts with the TV class ID is removed.
					if (NumOfViews == 2)
					{
						foreach (var item in itemList.ToList())
						{
							if (item.Key.StartsWith(CompSourceTV.CLASS_ID))
							{
								FSLogger.InfoC("[MVP] Remove {0}. (NumOfViews is 2)", item.Key);
								itemList.Remove(item.Key);
							}
						}
					}
				}
				catch(Exception e)
				{
					FSLogger.InfoC("Exception: {0}", e.Message);
				}
			}
		}

		/// <summary>
		/// True when the owning component currently has a child with this component ID.
		/// </summary>
		bool Exist(string componentID) { return m_component.Child(componentID) != null; }

		/// <summary>
		/// Runs only when unplugged sources are displayed. For a key already present, it replaces
		/// only the connection state and keeps Item1, so the ordering key is unchanged. Sources
		/// without a key are only logged.
		/// </summary>
		private void UpdateModifiedItems()
		{
			if (!FSSystemProperty.IsUnpluggedSourceDisplayed)
			{
				return;
			}

			List<string> list;

			SourceManager.GetInstance().GetModifiedList(out list);

			try
			{
				foreach (string sourceID in list)
				{
					SourceInfo sourceInfo;
					SourceManager.GetInstance().GetSourceInfo(sourceID, out sourceInfo);
					if (sourceInfo == null)
					{
						FSLogger.ErrorC("sourceInfo is null! - sourceID : {0}", sourceID);
						continue;
					}

					var componentID = CompSourceCommon.GenerateComponentID(sourceInfo.SourceType, sourceID);
					if (string.IsNullOrEmpty(componentID))
					{
						FSLogger.ErrorC("could not generate componentID : [{0}]", sourceID);
						continue;
					}

					if (!itemList.ContainsKey(componentID))
					{
						FSLogger.InfoC("No Exists : {0}", componentID);
					}
					else
					{
						var prev = itemList[componentID].Item2;
						if (prev != sourceInfo.ConnectionState)
						{
							itemList[componentID] = new Tuple<string, bool>(itemList[componentID].Item1, sourceInfo.ConnectionState);
							FSLogger.InfoC("Modify Item : {0} ({1} -> {2})", componentID, prev ? "T" : "F", itemList[componentID].Item2 ? "T" : "F");
						}
					}
				}
			}
			catch (Exception e)
			{
				FSLogger.Exception(e);
			}
		}
#endregion
	}
}
