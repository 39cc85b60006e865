/*
 * Reconciles the stored view tables with the in-memory entity tree by creating, refreshing or
 * re-linking database rows. UpdateDBEntityList drives the work: it matches each child of a parent
 * ImplEntity to a stored TableEntity by component ID. A child with no stored row goes to
 * CreateDBEntity; a matched child goes to UpdateDBEntity, which also reconciles its elements and
 * the EntityCache. The collected child UIDs are then passed to UpdateDBEntityChildList, which
 * decides whether the parent's stored child list must be rewritten. SQLite exceptions are rethrown
 * so the caller sees database failures, while any other exception is logged and turned into a
 * failure return value.
 */
using SQLite;
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    internal partial class ViewDB
    {
        /// <summary>
        /// Creates a stored menu item under an element and returns the UID produced by
        /// businessData.CreateMenuItem, or INVALID_UID on any non-SQLite failure. The element must
        /// already carry both its owning entity UID and its own UID, because the new row is keyed
        /// by both.
        /// </summary>
        private int CreateDBMenuItem(ControlDBHandler handler
            , MenuItem menuItem, TableElement dbElement)
        {
            try
            {
                // Both UIDs are checked together: if either one is the invalid sentinel, the
                // thrown exception lands in the generic catch below. The method then returns
                // INVALID_UID instead of writing an orphan row.
                if (dbElement.entityUID == FixedConstants.INVALID_ENTITY_UID
                    || dbElement.UID == FixedConstants.INVALID_UID)
                {
                    throw new Exception(String.Format("Invalid UID: EntityUID({0}), Element(UID[{1}], ID[{2}])"
                        , dbElement.entityUID, dbElement.UID, dbElement.elementID));
                }

                return this.businessData.CreateMenuItem(handler, dbElement.entityUID, dbElement.UID, menuItem);
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] EntityUID(%d1), Element(UID[%d2], ID[%s1]), MenuItemID(%s2)"
                    , dbElement?.entityUID ?? FixedConstants.INVALID_ENTITY_UID
                    , dbElement?.UID ?? FixedConstants.INVALID_UID
                    , 9999999L, 9999999L, 9999999L
                    , dbElement?.elementID, menuItem?.ID);
                // The SQLite error is rethrown unchanged so the caller can react to a database
                // failure rather than receiving a sentinel value.
                throw;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] EntityUID(%d1), Element(UID[%d2], ID[%s1]), MenuItemID(%s2)"
                    , dbElement?.entityUID ?? FixedConstants.INVALID_ENTITY_UID
                    , dbElement?.UID ?? FixedConstants.INVALID_UID
                    , 9999999L, 9999999L, 9999999L
                    , dbElement?.elementID, menuItem?.ID);
                FSLogger.Exception(e);
                // INVALID_UID doubles as the failure signal, so callers must compare against it
                // before using the result as a key.
                return FixedConstants.INVALID_UID;
            }
        }

        /// <summary>
        /// Returns true if any child row, element list or the parent's child list was written. When
        /// removeEntities is true, the parent's child list is rewritten whenever it differs, even
        /// if the stored list merely begins with the new one. Stored rows that no current child
        /// matches get no per-row handling here.
        /// </summary>
        private bool UpdateDBEntityList(ControlDBHandler handler, ImplEntity parentEntity
            , List<TableEntity> dbEntityList, bool removeEntities = false)
        {
            bool isUpdated = false;
            // Built up by MakeChildList from each child's UID in iteration order. It stays null if
            // the loop never runs, and that null can reach the child-list comparison.
            string childEntityList = null;

            try
            {
                FSLogger.InfoC("[START] Parent(%d1:%s1-%d2), DB Data Count(%d3)"
                    , parentEntity.UID, parentEntity.Children?.Count ?? 0
                    , dbEntityList?.Count ?? 0, 9999999L, 9999999L
                    , parentEntity.entity.ID);

                int i = 0;

                // With no stored rows the method returns false at once. This skips both the child
                // loop and the END log, so even children that exist in memory are not created
                // here.
                if (dbEntityList == null || dbEntityList.Count == 0)
                {
                    FSLogger.ErrorC("[Exception] DB Entity List is empty");
                    return isUpdated;
                }

                // A parent with no in-memory children jumps past the loop and the child-list
                // update, so the stored child list is left as it is and the result is false.
                if (parentEntity.Children == null || parentEntity.Children.Count == 0)
                {
                    FSLogger.ErrorC("[Exception] No Child Impl Entities: Parent(%d1:%s1), DB Data Count(%d2)"
                        , parentEntity.UID, dbEntityList.Count, 9999999L, 9999999L, 9999999L
                        , parentEntity.entity.ID);
                    goto END_OF_PROCESS;
                }
                
                int findIndex = -1;
                foreach (var implEntity in parentEntity.Children)
                {
                    // FindIndex returns the first row whose componentID equals the child's entity
                    // ID. If two stored rows share an ID, only the earliest in the list is ever
                    // reused.
                    findIndex = dbEntityList.FindIndex(o => o.componentID == implEntity.entity.ID);

                    if (findIndex == -1)
                    {
                        FSLogger.DebugC("[%d1/%d2/%d3] No DB Entity Data: Create New EntityID(%s1)"
                            , i, dbEntityList.Count, parentEntity.Children.Count, 9999999L, 9999999L
                            , implEntity.entity.ID);
                        // A child without a stored row is created fresh. A false return only means
                        // nothing counts as updated; the loop still records the child's UID in the
                        // child list.
                        if (this.CreateDBEntity(handler, implEntity) == true)
                        {
                            isUpdated = true;
                        }

                        FSLogger.DebugC("[%d1/%d2/%d3] UID(%d4) is updated: ComponentID(%s1)"
                           , i, dbEntityList.Count, parentEntity.Children.Count
                           , implEntity.UID, 9999999L, implEntity.entity.ID);
                    }
                    else
                    {
                        FSLogger.DebugC("[%d1/%d2/%d3] Same ComponentID(%s1): Reuse Index(%d4)"
                                   , i, dbEntityList.Count, parentEntity.Children.Count
                                   , findIndex, 9999999L, dbEntityList[findIndex].componentID);
                        // A child that has not yet been assigned a UID adopts the stored row's
                        // UID. This satisfies the UID-equality check in UpdateDBEntity; a child
                        // that already holds a different UID makes that check fail and returns
                        // false.
                        if (implEntity.UID == FixedConstants.INVALID_UID)
                        {
                            implEntity.UID = dbEntityList[findIndex].UID;
                        }

                        if (this.UpdateDBEntity(handler, implEntity, dbEntityList[findIndex]) == true)
                        {
                            isUpdated = true;
                        }

                        FSLogger.DebugC("[%d1/%d2/%d3] UID(%d4) is updated: ComponentID(%s1)"
                           , i, dbEntityList.Count, parentEntity.Children.Count
                           , implEntity.UID, 9999999L, dbEntityList[findIndex].componentID);
                    }
                    // Runs for both created and reused children, so the child list covers every
                    // in-memory child in order. It uses whatever UID the child holds at this
                    // point.
                    this.MakeChildList(implEntity.UID, ref childEntityList);

                    i++;
                }

                // The parent's child list is reconciled only after every child has its final UID,
                // since the list is derived from those UIDs.
                if (this.UpdateDBEntityChildList(handler, parentEntity, childEntityList, removeEntities) == true)
                {
                    isUpdated = true;
                }

                // Label target for the no-children case, so the END log and the return value are
                // produced on that path as well.
                END_OF_PROCESS: ;
                if (isUpdated == false)
                {
                    FSLogger.InfoC("[END][Update:%s1] ViewDB NOT Updated - EntityList: Parent(%d1:%s2-%d2), DB Data Count(%d3), ChildEntityList(%s3)"
                        , parentEntity.UID, parentEntity.Children?.Count ?? 0
                        , dbEntityList?.Count ?? 0, 9999999L, 9999999L
                        , isUpdated ? "T" : "F", parentEntity.entity.ID, childEntityList);
                }
                else
                {
                    FSLogger.InfoC("[END][Update:%s1] ViewDB Updated - EntityList: Parent(%d1:%s2-%d2), DB Data Count(%d3), ChildEntityList(%s3)"
                        , parentEntity.UID, parentEntity.Children?.Count ?? 0
                        , dbEntityList?.Count ?? 0, 9999999L, 9999999L
                        , isUpdated ? "T" : "F", parentEntity.entity.ID, childEntityList);
                }

                return isUpdated;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] Parent(%d1:%s1-%d2), DB Data Count(%d3)"
                    , parentEntity?.UID ?? FixedConstants.INVALID_UID, parentEntity?.Children?.Count ?? 0
                    , dbEntityList?.Count ?? 0, 9999999L, 9999999L
                    , parentEntity?.entity?.ID);
                // Rethrown so a database failure is not confused with "nothing changed".
                throw;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Parent(%d1:%s1-%d2), DB Data Count(%d3)"
                  , parentEntity?.UID ?? FixedConstants.INVALID_UID, parentEntity?.Children?.Count ?? 0
                  , dbEntityList?.Count ?? 0, 9999999L, 9999999L
                  , parentEntity?.entity?.ID);
                FSLogger.Exception(e);
                // Non-SQLite failures, including null references inside the loop, are reported as
                // "not updated" even if some child rows were already written before the failure.
                return false;
            }
        }

        /// <summary>
        /// Refreshes one stored entity row from its in-memory counterpart, then reconciles its
        /// element list and the shared EntityCache. Returns true if the row or its elements were
        /// written.
        /// </summary>
        private bool UpdateDBEntity(ControlDBHandler handler, ImplEntity implEntity
             , TableEntity updateDBEntity)
        {
            bool isUpdated = false;

            try
            {
                // The in-memory UID must already be set and equal to the stored row's UID. Both
                // checks throw into the generic catch, so a mismatch returns false without writing
                // anything.
                if (implEntity.UID == FixedConstants.INVALID_UID)
                {
                    throw new Exception("Invalid ImplEntity UID");
                }

                if (implEntity.UID != updateDBEntity.UID)
                {
                    throw new Exception(String.Format("UID(ImplEntity{0} != DB Entity{1})", implEntity.UID, updateDBEntity.UID));
                }

                FSLogger.InfoC("[START] Entity(UID[%d1], ID[%s1]), Parent(%d2:%s2-%d3)"
                    , implEntity.UID, implEntity.Parent?.UID ?? 0, implEntity.Parent?.Children?.Count ?? -1
                    , 9999999L, 9999999L
                    , implEntity.entity.ID, implEntity.Parent?.entity?.ID);

                isUpdated = false;

                // The row is rewritten only when CompareEntity reports a difference. In that case
                // componentID, visibility and the current element index are copied over before a
                // single UpdateEntity call.
                if (businessData.CompareEntity(implEntity.entity, updateDBEntity) == false)
                {
                    updateDBEntity.componentID = implEntity.entity.ID;
                    updateDBEntity.visible = implEntity.entity.Visible;
                    updateDBEntity.elementIndex = businessData.GetCurrentElementIndex(implEntity.entity);

                    businessData.UpdateEntity(handler, updateDBEntity);

                    isUpdated = true;
                }

                // Elements are reconciled even when the entity row itself is unchanged, so
                // element-level changes still set isUpdated.
                if (this.UpdateDBElementList(handler, implEntity, updateDBEntity) == true)
                {
                    isUpdated = true;
                }

                // The cache is refreshed whether or not the database changed: a missing entry is
                // added, and an existing one gets the current in-memory entity.
                if (Singleton<EntityCache>.GetInstance().GetEntity(implEntity.UID) == null)
                {
                    FSLogger.InfoC("[UpdateFlag:%s1] EntityCache is empty of Entity: Add Entity(UID[%d1], ID[%s2])"
                        , implEntity.UID, 9999999L, 9999999L, 9999999L, 9999999L
                        , isUpdated ? "T" : "F", implEntity.entity.ID);
                    Singleton<EntityCache>.GetInstance().AddEntity(implEntity.UID, implEntity.entity);
                }
                else
                {
                    Singleton<EntityCache>.GetInstance().UpdateEntity(implEntity.UID, implEntity.entity);
                }

                if (isUpdated == false)
                {
                    FSLogger.InfoC("[END][Update:%s1] ViewDB NOT Updated - Entity: Entity(UID[%d1], ID[%s2]), Parent(%d2:%s3-%d3)"
                    , implEntity.UID, implEntity.Parent?.UID ?? 0, implEntity.Parent?.Children?.Count ?? -1
                    , 9999999L, 9999999L
                    , isUpdated ? "T" : "F", implEntity.entity.ID, implEntity.Parent?.entity?.ID);
                }
                else
                {
                    FSLogger.InfoC("[END][Update:%s1] ViewDB Updated - Entity: Entity(UID[%d1], ID[%s2]), Parent(%d2:%s3-%d3)"
                        , implEntity.UID, implEntity.Parent?.UID ?? 0, implEntity.Parent?.Children?.Count ?? -1
                        , 9999999L, 9999999L
                        , isUpdated ? "T" : "F", implEntity.entity.ID, implEntity.Parent?.entity?.ID);
                }

                return isUpdated;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] Entity(UID[%d1], ID[%s1]), Parent(%d2:%s2-%d3)"
                    , implEntity?.UID ?? FixedConstants.INVALID_UID
                    , implEntity?.Parent?.UID ?? 0, implEntity?.Parent?.Children?.Count ?? -1
                    , 9999999L, 9999999L
                    , implEntity?.entity?.ID, implEntity?.Parent?.entity?.ID);
                throw;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Entity(UID[%d1], ID[%s1]), Parent(%d2:%s2-%d3)"
                    , implEntity?.UID ?? FixedConstants.INVALID_UID
                    , implEntity?.Parent?.UID ?? 0, implEntity?.Parent?.Children?.Count ?? -1
                    , 9999999L, 9999999L
                    , implEntity?.entity?.ID, implEntity?.Parent?.entity?.ID);
                FSLogger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Re-reads the parent row from the database and rewrites its childEntityList only when the
        /// new list differs and one of the update rules applies. Returns true exactly when that
        /// write happens.
        /// </summary>
        private bool UpdateDBEntityChildList(ControlDBHandler handler, ImplEntity parentImplEntity
            , string childEntityList, bool removeEntities = false)
        {
            bool isUpdated = false;
            TableEntity newEntity;

            try
            {
                isUpdated = false;

                // The parent row is fetched fresh rather than taken from the caller, so the
                // comparison runs against what is stored now. A missing parent throws into the
                // generic catch and returns false.
                newEntity = businessData.GetEntity(handler, parentImplEntity.UID);
                if (newEntity == null)
                {
                    throw new Exception("DB Parent Entity is null");
                }

                FSLogger.InfoC("Parent(UID[%d1], ChildCount[%d2]) ChildList: %s1 <=> %s2"
                    , newEntity.UID, parentImplEntity.Children?.Count ?? 0, 9999999L, 9999999L, 9999999L
                    , newEntity.childEntityList, childEntityList);
                // String equality here also treats two null lists as equal, so an unchanged empty
                // list causes no write.
                if (newEntity.childEntityList == childEntityList)
                {
                    FSLogger.InfoC("The child entity list is the same of Parent(UID[%d1], ChildCount[%d2]), Child EntityList(%s1)"
                            , newEntity.UID, parentImplEntity.Children?.Count ?? 0, 9999999L, 9999999L, 9999999L
                            , childEntityList);
                }
                else
                {
                    // The checks run in order and the first match decides. removeEntities forces a
                    // write whenever the lists differ. A null new list clears the stored one. If
                    // the stored list begins with the new one, nothing is written. Any other
                    // difference is written.
                    if (removeEntities == true)
                    {
                        isUpdated = true;

                        FSLogger.InfoC("Removed Entities: Parent(UID[%d1], ChildCount[%d2]), Child EntityList(%s1)"
                            , newEntity.UID, parentImplEntity.Children?.Count ?? 0, 9999999L, 9999999L, 9999999L
                            , childEntityList);
                    }
                    else if (childEntityList == null)
                    {
                        FSLogger.InfoC("Reset Child Entity List: (%s1) => (%s2), Parent(UID[%d1], ChildCount[%d2])"
                        , newEntity.UID, parentImplEntity.Children?.Count ?? 0, 9999999L, 9999999L, 9999999L
                        , newEntity.childEntityList, childEntityList);
                        isUpdated = true;
                    }
                    else if (newEntity.childEntityList?.StartsWith(childEntityList) ?? false)
                    {
                        FSLogger.InfoC("Child List is included. Not update: Parent(UID[%d1], ChildCount[%d2]), Child EntityList(%s1)"
                            , newEntity.UID, parentImplEntity.Children?.Count ?? 0, 9999999L, 9999999L, 9999999L
                            , childEntityList);
                    }
                    else
                    {
                        FSLogger.InfoC("Update Child Entity List: (%s1) => (%s2), Parent(UID[%d1], ChildCount[%d2])"
                            , newEntity.UID, parentImplEntity.Children?.Count ?? 0, 9999999L, 9999999L, 9999999L
                            , newEntity.childEntityList, childEntityList);
                        isUpdated = true;
                    }
                }

                if (isUpdated == true)
                {
                    // The new list, which may be null, replaces the stored one on the fetched row,
                    // and the whole row is written back through UpdateEntity.
                    newEntity.childEntityList = childEntityList;
                    businessData.UpdateEntity(handler, newEntity);
                }

                return isUpdated;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] Parent(UID[%d1], ChildCount[%d2]), Child EntityList(%s1)"
                    , parentImplEntity?.UID ?? FixedConstants.INVALID_UID, parentImplEntity?.Children?.Count ?? 0
                    , 9999999L, 9999999L, 9999999L
                    , childEntityList);
                throw;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Parent(UID[%d1], ChildCount[%d2]), Child EntityList(%s1)"
                    , parentImplEntity?.UID ?? FixedConstants.INVALID_UID, parentImplEntity?.Children?.Count ?? 0
                    , 9999999L, 9999999L, 9999999L
                    , childEntityList);
                FSLogger.Exception(e);
                // Any non-SQLite failure, such as a missing parent row, is reported as false. The
                // caller then sees the child list as not updated.
                return false;
            }
        }
    }
}
