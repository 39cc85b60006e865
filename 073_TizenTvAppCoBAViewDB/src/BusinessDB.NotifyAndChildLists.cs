/*
 * Gathers database change events into batched notifications and keeps the '_'-joined child UID
 * lists stored on entities in step with the database. RequestDBChangeNotify holds the pending
 * batch in shared fields: previous type and parent, a logging list, an update-UID list and a child
 * count. While events keep arriving for the same parent it only grows that batch; when the parent
 * changes it flushes the old batch through NotifyDBChanged and starts a new one. NotifyDBChanged
 * turns a batch into an AddItem or UpdateItem notice and sends it through IPCProxy, and the
 * child-list updaters persist an entity only when its list changed.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Timers;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.ViewDB {
	partial class BusinessDB : Singleton<BusinessDB> {
		/// <summary>
		/// Stops notifyChangeDBTimer before touching the batch fields and starts it again on exit,
		/// so every accepted event restarts the timer's interval. The timer is left stopped when
		/// the state ends idle (type None, parent 0).
		/// </summary>
		void RequestDBChangeNotify(ControlDBHandler handler, DBBPIType currentBPIType, int parentEntityUID, int currentEntityUID) {
			try {
				FSLogger.InfoC("[START] Previous(%s1:%d1-%s2) => Current(%s3:%d2-%d3)",
					prevParentUID, parentEntityUID, currentEntityUID, 9999999L, 9999999L,
					FSLogger.GetEnumName(prevBPIType), updateEntityList, FSLogger.GetEnumName(currentBPIType));
				
				// A missing timer is only logged; the null-conditional Stop and Start calls then
				// do nothing and processing continues.
				if (notifyChangeDBTimer == null) {
					FSLogger.Exception(new Exception(string.Format("[Exception] Timer is NULL: Previous({0}:{1}-{2}) By Current({3}:{4}-{5}) / EntityList({6})",
						prevBPIType, prevParentUID, updateEntityList, currentBPIType, parentEntityUID, currentEntityUID, notifyEntityList)));
				}
				notifyChangeDBTimer?.Stop();
				
				// A parent of -1 is accepted only between two MediaContent events, which join the
				// current batch. Any other -1 event is logged and dropped, and this path returns
				// before the final timer check.
				if (parentEntityUID == -1) {
					if (prevBPIType == DBBPIType.MediaContent && currentBPIType == DBBPIType.MediaContent) {
						FSLogger.InfoC("RemoveItem Parent -1: Previous(%s1:%d1-%s2) By Current(%s3:%d2-%d3) / EntityList(%s4)",
							prevParentUID, parentEntityUID, currentEntityUID, 9999999L, 9999999L,
							FSLogger.GetEnumName(prevBPIType), updateEntityList, FSLogger.GetEnumName(currentBPIType), notifyEntityList);
						MakeChildList(currentEntityUID, ref notifyEntityList);
						notifyUpdateChildCount++;
					} else {
						FSLogger.Exception(new Exception(string.Format("Invalid Parent Entity: Previous({0}:{1}-{2}) By Current({3}:{4}-{5}) / EntityList({6})",
							prevBPIType, prevParentUID, updateEntityList, currentBPIType, parentEntityUID, currentEntityUID, notifyEntityList)));
					}
					notifyChangeDBTimer?.Start();
					return;
				}

				// Same parent as the pending batch: the event is folded in and nothing is sent
				// yet.
				if (prevParentUID == parentEntityUID) {
					FSLogger.InfoC("Same Parent: Previous(%s1:%d1-%s2) By Current(%s3:%d2-%d3) / EntityList(%s4)",
						prevParentUID, parentEntityUID, currentEntityUID, 9999999L, 9999999L,
						FSLogger.GetEnumName(prevBPIType), updateEntityList, FSLogger.GetEnumName(currentBPIType), notifyEntityList);

					if (prevBPIType == currentBPIType) {
						if (currentBPIType != DBBPIType.None) {
							// Same type as before, so only the UID is appended, e.g.
							// "[ParentUID(7)] AddItem_12" becomes "[ParentUID(7)] AddItem_12_15".
							MakeChildList(currentEntityUID, ref notifyEntityList);
						} else {
							// None with the same parent is expected only while idle at parent 0;
							// any other parent is logged as invalid.
							if (parentEntityUID != 0) {
								FSLogger.Exception(new Exception(string.Format("Invalid ParentUID({0}) of DBBPIType(None)", parentEntityUID)));
							}
						}
					} else {
						if (currentBPIType != DBBPIType.None) {
							// A type change inserts the type name as a marker before the UID, e.g.
							// "..._12" then UpdateItem 15 gives "..._12_UpdateItem_15".
							// prevBPIType then follows the newest type.
							notifyEntityList += "_" + currentBPIType.ToString();
							MakeChildList(currentEntityUID, ref notifyEntityList);
						}
						prevBPIType = currentBPIType;
					}
					if (currentBPIType == DBBPIType.UpdateItem) {
						// updateEntityList holds each updated UID once, so a repeated update of
						// the same entity does not grow it.
						if (!businessData.IsUIDExist(updateEntityList, currentEntityUID)) {
							MakeChildList(currentEntityUID, ref updateEntityList);
						}
					}
					if (currentBPIType != DBBPIType.None) {
						// The count only rises for real events; NotifyDBChanged treats an
						// UpdateItem batch with a count above 1 as AddItem.
						notifyUpdateChildCount++;
					}
				} else {
					// The idle state is prevBPIType None with prevParentUID 0, i.e. no batch is
					// pending.
					if (prevBPIType == DBBPIType.None && prevParentUID == 0) {
						FSLogger.InfoC("Idle event: Previous(%s1:%d1-%s2) By Current(%s3:%d2-%d3) / EntityList(%s4)",
							prevParentUID, parentEntityUID, currentEntityUID, 9999999L, 9999999L,
							FSLogger.GetEnumName(prevBPIType), updateEntityList, FSLogger.GetEnumName(currentBPIType), notifyEntityList);
						if (currentBPIType == DBBPIType.UpdateItem) {
							// An UpdateItem arriving while idle is sent at once for its single UID
							// instead of opening a batch.
							NotifyDBChanged(handler, currentBPIType, parentEntityUID, currentEntityUID.ToString(), notifyUpdateChildCount);
							FSLogger.InfoC("Idle UpdateItem Notify => Current(%s1:%d1-%d2)", parentEntityUID, currentEntityUID, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(currentBPIType));
							// Resetting the locals to the idle values makes the code below store
							// the idle state again, and the final check leaves the timer stopped.
							parentEntityUID = prevParentUID;
							currentBPIType = prevBPIType;
							currentEntityUID = 0;
						}
					} else {
						// A different parent ends the pending batch, which is sent with the
						// previous type, parent, update list and count.
						NotifyDBChanged(handler, prevBPIType, prevParentUID, updateEntityList, notifyUpdateChildCount);
						FSLogger.InfoC("Notify => Previous(%s1:%d1-%s2) By Current(%s3:%d2-%d3) / EntityList(%s4)",
							prevParentUID, parentEntityUID, currentEntityUID, 9999999L, 9999999L,
							FSLogger.GetEnumName(prevBPIType), updateEntityList, FSLogger.GetEnumName(currentBPIType), notifyEntityList);
					}
					prevBPIType = currentBPIType;
					prevParentUID = parentEntityUID;
					// Starts a fresh batch for the new parent, seeded with the current event.
					notifyEntityList = string.Format("[ParentUID({0})] {1}_{2}", parentEntityUID, currentBPIType.ToString(), currentEntityUID.ToString());
					if (currentBPIType == DBBPIType.UpdateItem) {
						updateEntityList = currentEntityUID.ToString();
					} else {
						updateEntityList = string.Empty;
					}
					// The count restarts at 1 because the current event is the batch's first
					// member.
					notifyUpdateChildCount = 1;
				}
				FSLogger.InfoC("[END] [%s1:%d1(%d2)-%d3] UpdateList: %s2 / NotifyList: %s3",
					parentEntityUID, notifyUpdateChildCount, currentEntityUID, 9999999L, 9999999L,
					FSLogger.GetEnumName(currentBPIType), updateEntityList, notifyEntityList);
			} catch (Exception e) {
				FSLogger.ErrorC("[Exception] Previous(%s1:%d1-%s2) By Current(%s3:%d2-%d3) / EntityList(%s4)",
					prevParentUID, parentEntityUID, currentEntityUID, 9999999L, 9999999L,
					FSLogger.GetEnumName(prevBPIType), updateEntityList, FSLogger.GetEnumName(currentBPIType), notifyEntityList);
				FSLogger.Exception(e);
			}
			// Also reached after a caught exception, so the timer decision still depends on the
			// current locals.
			if ((currentBPIType == DBBPIType.None) && (parentEntityUID == 0)) {
				FSLogger.InfoC("Notify Timer does not start");
			} else {
				notifyChangeDBTimer?.Start();
			}
		}

		/// <summary>
		/// Sends one batch. An UpdateItem batch for a single entity (count 0 or 1) stays
		/// UpdateItem; every other type, and an UpdateItem batch with count 3, becomes AddItem with
		/// an empty update list. Any exception, including the None type, is logged and nothing is
		/// sent.
		/// </summary>
		public void NotifyDBChanged(ControlDBHandler handler, DBBPIType dbBpiType, int parentUID, string updateEntityList, int notifyChildCount) {
			try {
				FSLogger.InfoC("[START] EventType(%s1), ParentUID(%d1), ChildCount(%d2), UpdateList(%s2)", parentUID, notifyChildCount, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(dbBpiType), updateEntityList);
				if (dbBpiType == DBBPIType.None) {
					throw new Exception("Invalid Notify Type");
				}

				DBBPIType notifyType;
				if (dbBpiType == DBBPIType.UpdateItem) {
					if (notifyChildCount > 1) {
						notifyType = DBBPIType.AddItem;
						updateEntityList = string.Empty;
					} else {
						notifyType = DBBPIType.UpdateItem;
						// A single-entity update has to name at least one UID to reload.
						if (updateEntityList == null || updateEntityList.Length == 0) {
							throw new Exception("No Update Entity List of UpdateItem Event");
						}
					}
				} else {
					notifyType = DBBPIType.AddItem;
					updateEntityList = string.Empty;
				}
				// An AddItem for parent 0 is dropped without sending.
				if (notifyType == DBBPIType.AddItem && parentUID == 0) {
					FSLogger.InfoC("Skip Notify: EventType(%s1), ParentUID(%d1), ChildCount(%d2), UpdateList(%s2)", parentUID, notifyChildCount, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(notifyType), updateEntityList);
					return;
				}

				List<EntityData> notifyEntityDataList = null;
				if (notifyType == DBBPIType.AddItem) {
					// AddItem carries the parent's loaded entity list instead of individual UIDs.
					notifyEntityDataList = LoadEntityDataList(handler, parentUID);
				} else if (notifyType == DBBPIType.UpdateItem) {
					// "12_15" splits into "12" and "15", and each is loaded separately.
					var updateEntityUIDList = updateEntityList.Split('_');
					if (updateEntityUIDList == null || updateEntityUIDList.Length == 0) {
						throw new Exception("No Split Update List of UpdateItem Event");
					}
					notifyEntityDataList = new List<EntityData>();

					foreach (var updateUID in updateEntityUIDList) {
						FSLogger.DebugC("Update Entity List(%s1 / %d1): EntityUID(%s2)", updateEntityList.Length, 9999999L, 9999999L, 9999999L, 9999999L, updateEntityList, updateUID);
						// A part that is not a number makes Convert.ToInt32 throw, which the catch
						// below logs, and the whole notice is not sent. A UID that loads as null
						// is skipped and the rest are still sent.
						var updateEntityData = LoadEntityData(handler, Convert.ToInt32(updateUID));
						if (updateEntityData == null) {
							FSLogger.Exception(new Exception("Failed to load EntityData: EntityUID(" + updateUID + ")"));
							continue;
						}
						notifyEntityDataList.Add(updateEntityData);
					}
				} else {
					throw new Exception("Invalid BPI Type");
				}

				IPCProxy.GetInstance().NotifyDBChanged(notifyType, parentUID, updateEntityList, notifyEntityDataList);
				FSLogger.InfoC("[END] EventType(%s1), ParentUID(%d1), ChildCount(%d2), UpdateList(%s2)", parentUID, notifyChildCount, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(notifyType), updateEntityList);
			} catch (Exception e) {
				FSLogger.ErrorC("[Exception] Invalid Notify Type: NotifyDBChanged(%s1), ParentUID(%d1), ChildCount(%d2), UpdateList(%s2)", parentUID, notifyChildCount, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(dbBpiType), updateEntityList);
				FSLogger.Exception(e);
			}
		}

		/// <summary>
		/// Returns the list position found for the UID plus the length of its text, or -1 when
		/// GetIndex finds nothing. For UID 17 found at index 2 the result is 2 + 2 = 4.
		/// </summary>
		public int GetNextPositionIndex(string list, int uid) {
			var targetUID = uid.ToString();
			var index = businessData.GetIndex(list, targetUID);
			if (index == -1) {
				FSLogger.Exception(new Exception("Can not find position index of EntityUID(" + targetUID + ") from List (" + list + ")"));
				return index;
			}
			return index + targetUID.Length;
		}

		/// <summary>
		/// Appends a UID with a '_' separator, except when the list is null or empty, where the UID
		/// becomes the whole list: null, then 5, then 9 gives "5", then "5_9".
		/// </summary>
		public void MakeChildList(int UID, ref string childList) {
			if (childList == null || childList.Length == 0) {
				childList += UID.ToString();
			} else {
				childList += "_" + UID.ToString();
			}
		}

		/// <summary>
		/// Rebuilds the parent's child entity list from the sorted sibling entities and returns
		/// true only when a changed list was written. A missing parent or any exception returns
		/// false.
		/// </summary>
		public bool UpdateEntityChildList(ControlDBHandler handler, int parentUID) {
			bool isUpdated = false;
			try {
				var parent = businessData.GetEntity(handler, parentUID);
				if (parent == null) {
					FSLogger.Exception(new Exception(string.Format("There is no parent: ParentUID({0})", parentUID)));
					return isUpdated;
				}

				string newChildList = null;
				var sortedChildEntityList = businessData.GetSortedSiblingEntityList(handler, parentUID);
				// With no children newChildList stays null, so a stored list is replaced by null.
				if (sortedChildEntityList?.Count > 0) {
					foreach (var item in sortedChildEntityList) {
						MakeChildList(item.UID, ref newChildList);
					}
				}

				// Plain string equality, so a stored empty string and a rebuilt null count as
				// different and are written.
				if (parent.childEntityList == newChildList) {
					FSLogger.InfoC("The child entity list is the same of ParentUID(%d1) / Child Entity List (%s1)", parentUID, 9999999L, 9999999L, 9999999L, 9999999L, newChildList);
				} else {
					FSLogger.InfoC("ParentUID(%d1) / ChildList before (%s1), after (%s2)", parentUID, 9999999L, 9999999L, 9999999L, 9999999L, parent.childEntityList, newChildList);
					parent.childEntityList = newChildList;
					businessData.UpdateEntity(handler, parent);
					isUpdated = true;
				}
				return isUpdated;
			} catch (Exception e) {
				FSLogger.ErrorC("[Exception] ParentUID(%d1)", parentUID);
				FSLogger.Exception(e);
				return isUpdated;
			}
		}

		/// <summary>
		/// Same as the overload above, but the caller supplies the finished list instead of having
		/// it rebuilt from the database.
		/// </summary>
		public bool UpdateEntityChildList(ControlDBHandler handler, int parentUID, string childEntityList) {
			bool isUpdated = false;
			try {
				var parent = businessData.GetEntity(handler, parentUID);
				if (parent == null) {
					FSLogger.Exception(new Exception(string.Format("There is no parent: ParentUID({0}) / Child Entity List ({1})", parentUID, childEntityList)));
					return isUpdated;
				}

				if (parent.childEntityList == childEntityList) {
					FSLogger.InfoC("The child entity list is the same of ParentUID(%d1) / Child Entity List (%s1)", parentUID, 9999999L, 9999999L, 9999999L, 9999999L, childEntityList);
				} else {
					FSLogger.InfoC("ParentUID(%d1) / ChildList (Before: %s1, After: %s2)", parentUID, 9999999L, 9999999L, 9999999L, 9999999L, parent.childEntityList, childEntityList);
					parent.childEntityList = childEntityList;
					businessData.UpdateEntity(handler, parent);
					isUpdated = true;
				}
				return isUpdated;
			} catch (Exception e) {
				FSLogger.ErrorC("[Exception] ParentUID(%d1) / Child Entity List (%s1)", parentUID, 9999999L, 9999999L, 9999999L, 9999999L, childEntityList);
				FSLogger.Exception(e);
				return isUpdated;
			}
		}

		/// <summary>
		/// Rebuilds an entity's child element list from its sorted elements and persists it only on
		/// change. The result is true only after a write; a missing entity or any exception gives
		/// false.
		/// </summary>
		public bool UpdateElementChildList(ControlDBHandler handler, int currentEntityUID) {
			bool isUpdated = false;
			try {
				var current = businessData.GetEntity(handler, currentEntityUID);
				if (current == null) {
					FSLogger.Exception(new Exception(string.Format("There is no EntityUID({0})", currentEntityUID)));
					return isUpdated;
				}

				string newChildList = null;
				var sortedChildElementList = businessData.GetSortedChildElementList(handler, currentEntityUID);
				if (sortedChildElementList?.Count > 0) {
					foreach (var item in sortedChildElementList) {
						MakeChildList(item.UID, ref newChildList);
					}
				}

				if (current.childElementList == newChildList) {
					FSLogger.InfoC("The child element list is the same of EntityUID(%d1) / Element List (%s1)", currentEntityUID, 9999999L, 9999999L, 9999999L, 9999999L, newChildList);
				} else {
					FSLogger.InfoC("EntityUID(%d1) / ChildList (Before: %s1, After: %s2)", currentEntityUID, 9999999L, 9999999L, 9999999L, 9999999L, current.childElementList, newChildList);
					current.childElementList = newChildList;
					businessData.UpdateEntity(handler, current);
					isUpdated = true;
				}
				return isUpdated;
			} catch (Exception e) {
				FSLogger.ErrorC("[Exception] EntityUID(%d1)", currentEntityUID);
				FSLogger.Exception(e);
				return isUpdated;
			}
		}
	}
}
