/*
 * Writes changes to a parent's child entities, or to a list of entities, into the view database,
 * retrying the whole pass when SQLite reports an error. UpdateViewDB first deletes the given
 * removed UIDs, then branches. With no children it rewrites the parent's child list. With existing
 * rows it merges them. With no rows it creates every child through CreateDBEntityList. Each pass
 * opens its own ControlDBHandler and marks its transaction Done only when the pass finishes
 * without an exception, and the boolean result reflects the last pass only.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.BPI;
using SQLite;

namespace Tizen.Tv.App.CoBA.ViewDB
{
	internal partial class ViewDB
	{
		#region Opearations

		#region Update
		/// <summary>
		/// Returns true when anything changed in the last pass. A UID of -1 is rejected before any
		/// database work, and that exception ends in the generic catch below, which returns false.
		/// </summary>
		public bool UpdateViewDB(ImplEntity parentEntity, List<int> removedEntityList, int retryCount = 5)
		{
			try
			{
				if (parentEntity.UID == -1)
				{
					throw new System.Exception($"Invalid Parent ImplEntity UID: Parent({parentEntity.UID}:{parentEntity.entity.ID})");
				}

				FSLogger.InfoC("[START] Update DB Child Entities of Parent(%d1:%s1-%d2)", parentEntity.UID, (long)(parentEntity.Children?.Count ?? -1), 9999999L, 9999999L, 9999999L, parentEntity.entity.ID);

				bool isUpdated = false;
				bool isRemovedUpdated = false;

				// Each pass resets the flags and repeats the deletes and the merge or create from
				// the start. Whether another pass follows is decided by RetrySleep.
				for (int retryIdx = 0; retryIdx < retryCount; retryIdx++)
				{
					isUpdated = false;
					isRemovedUpdated = false;
					bool needRetry = false;

					try
					{
						// A fresh handler per pass means a failed pass leaves nothing that the
						// next pass reuses.
						using (ControlDBHandler handler = new ControlDBHandler())
						{
							if (removedEntityList?.Count > 0)
							{
								foreach (int uid in removedEntityList)
								{
									// isRemovedUpdated becomes true if at least one UID was
									// actually deleted. It is later passed on so the child-list
									// update knows rows were removed even when no other data
									// changed.
									if (DeleteDBEntities(handler, uid))
									{
										isRemovedUpdated = true;
									}
								}

								FSLogger.InfoC("[Update:%s1] Removed EntityUID List: %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, (isUpdated ? "T" : "F"), GetEntityUIDList(removedEntityList));
							}

							// With no children left, the parent's child list is rewritten with
							// null. This return leaves the whole method immediately, so the END
							// log lines below are not written on this path.
							if (parentEntity.Children == null || parentEntity.Children.Count == 0)
							{
								FSLogger.InfoC("[Remove Flag(%s1)] No Child ImplEntity List of Parent(UID[%d1], ID[%s2])", parentEntity.UID, 9999999L, 9999999L, 9999999L, 9999999L, (isRemovedUpdated ? "T" : "F"), parentEntity.entity.ID);
								if (UpdateDBEntityChildList(handler, parentEntity, null, isRemovedUpdated))
								{
									isUpdated = true;
								}

								handler.UpdateTransactionStatus(SQLite.SQLite3.Result.Done);
								return isUpdated;
							}

							// Update - Exist: Merge Data List
							List<TableEntity> oldEntityList = businessData.GetSiblingEntityListOfParent(handler, parentEntity.UID);
							// Existing rows for this parent are merged against the new children.
							// The create path is used only when the parent has no stored children
							// yet.
							if (oldEntityList?.Count > 0)
							{
								FSLogger.DebugC("Exist DB datas(%d1) of Parent(%d2:%s1-%d3) Child List", oldEntityList.Count, parentEntity.UID, (long)(parentEntity.Children?.Count ?? -1), 9999999L, 9999999L, parentEntity.entity.ID);

								if (UpdateDBEntityList(handler, parentEntity, oldEntityList, isRemovedUpdated))
								{
									isUpdated = true;
								}
							}
							else
							{
								FSLogger.DebugC("No DB datas of Parent(%d1:%s1-%d2) Child List", parentEntity.UID, (long)(parentEntity.Children?.Count ?? -1), 9999999L, 9999999L, 9999999L, parentEntity.entity.ID);

								// Create
								if (CreateDBEntityList(handler, parentEntity))
								{
									isUpdated = true;
								}
							}
							// Reached only when every step above completed. On an exception this
							// call is skipped for the current handler.
							handler.UpdateTransactionStatus(SQLite.SQLite3.Result.Done);
						}
					}
					// SQLite3 error
					catch (SQLiteException e)
					{
						// SQLite errors are the only kind that are retried. Every other exception
						// is logged with the pass number and rethrown to the outer catches.
						RetryDBException(e, retryIdx, retryCount);
						needRetry = true;
					}
					// Operation error
					catch (System.Exception e)
					{
						FSLogger.ErrorC("[Exception][Retry(%d1 / %d2)] %s1", (retryIdx + 1), retryCount, 9999999L, 9999999L, 9999999L, e.Message);
						throw;
					}

					// The loop stops as soon as RetrySleep returns false for this pass's retry
					// state.
					if (!BusinessDBException.RetrySleep(needRetry, retryIdx, retryCount))
					{
						break;
					}
				}

				if (!isUpdated)
				{
					FSLogger.InfoC("[END][Update:%s1] ViewDB NOT Updated - Entity ChildList: Child EntityList(%s2), Parent(%d1:%s3-%d2)", parentEntity.UID, parentEntity.Children.Count, 9999999L, 9999999L, 9999999L, isUpdated ? "T" : "F", GetUpdateUIDList(parentEntity.Children), parentEntity.entity.ID);
				}
				else
				{
					FSLogger.InfoC("[END][Update:%s1] ViewDB Updated - Entity ChildList: Child EntityList(%s2), Parent(%d1:%s3-%d2)", parentEntity.UID, parentEntity.Children.Count, 9999999L, 9999999L, 9999999L, isUpdated ? "T" : "F", GetUpdateUIDList(parentEntity.Children), parentEntity.entity.ID);
				}
				// Both BusinessDBException and any other exception end in false. Only the first
				// kind is handed to HandleDBException.
				return isUpdated;
			}
			catch (BusinessDBException e)
			{
				FSLogger.ErrorC("[Exception] Parent(%d1:%s1-%d2)", (long)(parentEntity != null ? parentEntity.UID : -1), (long)(parentEntity?.Children?.Count ?? -1), 9999999L, 9999999L, 9999999L, parentEntity?.entity?.ID);
				HandleDBException(e);
				return false;
			}
			catch (System.Exception e)
			{
				FSLogger.ErrorC("[Exception] Parent(%d1:%s1-%d2)", (long)(parentEntity != null ? parentEntity.UID : -1), (long)(parentEntity?.Children?.Count ?? -1), 9999999L, 9999999L, 9999999L, parentEntity?.entity?.ID);
				FSLogger.Exception(e);
				return false;
			}
		}

		/// <summary>
		/// Updates each entity in the list against its own stored row in one handler per pass.
		/// Returns true if any single entity update reported a change.
		/// </summary>
		public bool UpdateViewDBList(List<ImplEntity> updateEntityList, int retryCount = 5)
		{
			try
			{
				FSLogger.InfoC("[START] Update DB Entities by UpdateEntityList(%d1)", (long)(updateEntityList?.Count ?? 0));

				// A null or empty list returns false before any handler is opened.
				if (updateEntityList == null || updateEntityList.Count == 0)
				{
					FSLogger.ErrorC("Update Entity List is empty");
					return false;
				}

				bool isUpdated = false;

				for (int retryIdx = 0; retryIdx < retryCount; retryIdx++)
				{
					isUpdated = false;
					// updateIdx counts every entry, including skipped ones, so the logged position
					// matches the list index.
					int updateIdx = 0;
					bool needRetry = false;

					try
					{
						using (ControlDBHandler handler = new ControlDBHandler())
						{
							foreach (ImplEntity ie in updateEntityList)
							{
								// An entity with UID -1, or one whose row cannot be loaded, is
								// logged and skipped. The remaining entities are still processed.
								if (ie.UID == -1)
								{
									FSLogger.Exception(new System.Exception($"[{updateIdx} / {updateEntityList.Count}] Invalid UID: Entity([{ie.UID}], [{ie.entity?.ID}]), Parent([{ie.Parent?.UID}], [{ie.Parent?.entity?.ID}])"));
								}
								else
								{
									TableEntity oldTableEntity = businessData.GetEntity(handler, ie.UID);
									if (oldTableEntity == null)
									{
										FSLogger.Exception(new System.Exception($"[{updateIdx} / {updateEntityList.Count}] Failed to load DB Entity: Entity([{ie.UID}], [{ie.entity?.ID}]), Parent([{ie.Parent?.UID}], [{ie.Parent?.entity?.ID}])"));
									}
									else
									{
										if (UpdateDBEntity(handler, ie, oldTableEntity))
										{
											isUpdated = true;
										}
										// This log prints the cumulative flag, so it can read T
										// for an entity that itself changed nothing.
										FSLogger.DebugC("[%d1 / %d2][Update:%s1] DB Entity is updated", updateIdx, updateEntityList.Count, 9999999L, 9999999L, 9999999L, isUpdated ? "T" : "F");
									}
								}

								updateIdx++;
							}
							handler.UpdateTransactionStatus(SQLite.SQLite3.Result.Done);
						}
					}
					// SQLite3 error
					catch (SQLiteException e)
					{
						RetryDBException(e, retryIdx, retryCount);
						needRetry = true;
					}
					// Operation error
					catch (System.Exception e)
					{
						FSLogger.ErrorC("[Exception][Retry(%d1 / %d2)] %s1", (retryIdx + 1), retryCount, 9999999L, 9999999L, 9999999L, e.Message);
						throw;
					}

					// Same retry decision as in UpdateViewDB: only a caught SQLiteException sets
					// needRetry.
					if (!BusinessDBException.RetrySleep(needRetry, retryIdx, retryCount))
					{
						break;
					}
				}

				if (!isUpdated)
				{
					FSLogger.InfoC("[END][Update:%s1] ViewDB NOT Updated - UpdateEntityList: EntityCount(%d1), DB Entities(%s2)", updateEntityList.Count, 9999999L, 9999999L, 9999999L, 9999999L, (isUpdated ? "T" : "F"), GetUpdateUIDList(updateEntityList));
				}
				else
				{
					FSLogger.InfoC("[END][Update:%s1] ViewDB Updated - UpdateEntityList: EntityCount(%d1), Updated DB Entities(%s2)", updateEntityList.Count, 9999999L, 9999999L, 9999999L, 9999999L, (isUpdated ? "T" : "F"), GetUpdateUIDList(updateEntityList));
				}

				return isUpdated;
			}
			catch (BusinessDBException e)
			{
				FSLogger.ErrorC("[Exception] Failed UpdateViewDBList(%d1)", updateEntityList?.Count ?? -1);
				HandleDBException(e);
				return false;
			}
			catch (System.Exception e)
			{
				FSLogger.ErrorC("[Exception] Failed UpdateViewDBList(%d1)", updateEntityList?.Count ?? -1);
				FSLogger.Exception(e);
				return false;
			}
		}
		#endregion

		#region Common

		/// <summary>
		/// Creates a row for each child of the parent, then stores the created UIDs as the parent's
		/// child list. SQLite errors are rethrown so the caller's retry loop can repeat the pass.
		/// Other errors are logged and return false.
		/// </summary>
		private bool CreateDBEntityList(ControlDBHandler handler, ImplEntity parentImplEntity)
		{
			bool resultCreated = false;

			try
			{
				if (parentImplEntity == null || parentImplEntity.UID == -1)
				{
					throw new System.Exception("Invalid Parent ImplEntity UID");
				}

				FSLogger.InfoC("[START] Parent(UID[%d1], ID[%s1], ChildCount[%d2])", parentImplEntity.UID, (long)(parentImplEntity.Children?.Count ?? 0), 9999999L, 9999999L, 9999999L, parentImplEntity.entity.ID);

				// No children means nothing to create, so false is returned and the parent's child
				// list is left untouched.
				if (parentImplEntity.Children == null || parentImplEntity.Children.Count == 0)
				{
					FSLogger.ErrorC("[Exception] No Child ImplEntity List of Parent(%d1:%s1-%d2)", parentImplEntity.UID, (long)(parentImplEntity.Children?.Count ?? 0), 9999999L, 9999999L, 9999999L, parentImplEntity.entity.ID);
					return resultCreated;
				}

				int createdCount = 0;
				// Starts out null. MakeChildList appends each created UID to it through the ref
				// parameter.
				string createdEntityUIDList = default;

				// Create DB Entity List of Child Entities
				foreach (ImplEntity ie in parentImplEntity.Children)
				{
					// A child that fails to be created is skipped and left out of the UID list.
					// For children 10, 11 and 12 where 11 fails, the list holds 10 and 12 and
					// createdCount is 2.
					if (!CreateDBEntity(handler, ie))
					{
						FSLogger.ErrorC("[Exception] Failed to create DB Entity(%d1 / %d2)", createdCount, parentImplEntity.Children.Count);
						continue;
					}

					MakeChildList(ie.UID, ref createdEntityUIDList);
					createdCount++;
					FSLogger.DebugC("DB Entity is created: Entity(Order[%d1], UID[%d2], List[%s1])", createdCount, ie.UID, 9999999L, 9999999L, 9999999L, createdEntityUIDList);
				}

				// The false argument tells the child-list update that no removals happened here.
				// The result depends only on this call, so it can be true even if no child was
				// created.
				if (UpdateDBEntityChildList(handler, parentImplEntity, createdEntityUIDList, false))
				{
					resultCreated = true;
					FSLogger.InfoC("Child Entity List is updated: ParentUID(%d1), Entity(Count[%d2], List[%s1])", parentImplEntity.UID, createdCount, 9999999L, 9999999L, 9999999L, createdEntityUIDList);
				}

				FSLogger.InfoC("[END] Parent(UID[%d1], ID[%s1], ChildCount[%d2]), Entity(Count[%d3], List[%s2])", parentImplEntity.UID, (long)(parentImplEntity.Children?.Count ?? 0), createdCount, 9999999L, 9999999L, parentImplEntity.entity.ID, createdEntityUIDList);
				return resultCreated;
			}
			// SQLite3 error
			catch (SQLiteException)
			{
				// The log is written and the exception rethrown unchanged, so UpdateViewDB's
				// SQLiteException handler sees it and can retry.
				FSLogger.ErrorC("[SQLite Exception] Parent(UID[%d1], ID[%s1], ChildCount[%d2])", (parentImplEntity != null ? parentImplEntity.UID : -1), (long)(parentImplEntity?.Children?.Count ?? 0), 9999999L, 9999999L, 9999999L, parentImplEntity?.entity?.ID);
				throw;
			}
			// Operation error
			catch (System.Exception e)
			{
				FSLogger.ErrorC("[Exception] Parent(UID[%d1], ID[%s1], ChildCount[%d2])", (parentImplEntity != null ? parentImplEntity.UID : -1), (long)(parentImplEntity?.Children?.Count ?? 0), 9999999L, 9999999L, 9999999L, parentImplEntity?.entity?.ID);
				FSLogger.Exception(e);
				return false;
			}
		}

		#endregion
		#endregion
	}
}
