/*
 * Inserts and updates entities in a tree of ImplEntity nodes that mirrors rows kept in a control
 * database. InsertItem places a new child under a parent, either after a given previous sibling or
 * first when there is none. It reuses a stored row whose componentID equals the entity ID, or
 * creates one, and then rebuilds the parent's ordered list of child UIDs. It records the position
 * in BPIStateManager, writes the child list and entity data, and caches the entity by UID.
 * UpdateItem finds an existing row by UID and rewrites its data. Both methods share
 * BPIStateManager's sorted sibling list and reload it from the database only when it reports a
 * parent change.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BusinessData;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    internal partial class BusinessDB : Singleton<BusinessDB>
    {
        /// <summary>
        /// Returns the new ImplEntity, already appended to the parent's Children, or null on any
        /// failure. A null previous asks for the first position; otherwise previous must be a
        /// sibling whose UID is in the parent's sorted list.
        /// </summary>
        public object InsertItem(object parent, object previous, Tizen.TV.Service.CoBA.BPI.Entity entity)
        {
            // previous is not checked here because null is a valid request. A previous that is not
            // an ImplEntity gets UID -1 below but is still non-null, so it matches no sibling and
            // the insert fails later.
            if ((null == parent || null == entity) || !(parent is BusinessDB.ImplEntity))
            {
                FSLogger.Exception(new Exception(string.Format("Failed to InsertItem: EntityID({0}) => ParentUID({1}) / ParentEntityID({2}) / PreviousUID({3}) / PreviousEntityID({4})",
                    entity?.ID, (parent as ImplEntity)?.UID, (parent as ImplEntity)?.entity?.ID, (previous as ImplEntity)?.UID, (previous as ImplEntity)?.entity?.ID)));
                return null;
            }

            int _parentUID = (parent as ImplEntity).UID;
            // -1 is what logs and the sibling UID comparison see when there is no previous item.
            int _prevUID = (previous as ImplEntity)?.UID ?? -1;
            ImplEntity newEntity = null;
            try
            {
                // This must come before the IsParentChange query below, whose answer decides
                // whether the cached sorted sibling list can be used for this parent.
                Singleton<BPIStateManager>.GetInstance().UpdateState(parent);
                FSLogger.InfoC("[START] EntityID(%s1) => ParentUID(%d1) / ParentEntityID(%s2) / PreviousUID(%d2) / PreviousEntityID(%s3)",
                     _parentUID, _prevUID, 9999999L, 9999999L, 9999999L, entity?.ID, (parent as ImplEntity).entity?.ID, (previous as ImplEntity)?.entity?.ID);

                ImplEntity parentEntity = (parent as ImplEntity);
                newEntity = new ImplEntity() { Parent = parentEntity, entity = entity };

                // A rejected duplicate returns before newEntity joins the parent's Children, so
                // this path needs no cleanup.
                if (false == CheckDuplicateEntity(parentEntity, entity))
                {
                    return null;
                }

                // The node joins the in-memory tree before any database work. Each later failure
                // return and the catch remove it again, so the tree does not keep a node without a
                // placed row.
                parentEntity.Children.Add(newEntity);

                string _entityIDList = null;
                using (ControlDBHandler ctrlDBHandler = new ControlDBHandler())
                {
                    // 1. Get Child Entity List.(IF Parent is chanaged, new child entity list is created. Otherwise pre-created.)
                    List<TableEntity> entityList = null;
                    // On a parent change, the siblings are read from the database and stored as
                    // the new shared list. Otherwise the list left by the previous call for this
                    // parent is used as it stands.
                    if (true == Singleton<BPIStateManager>.GetInstance().IsParentChange())
                    {
                        entityList = businessData.GetSortedSiblingEntityList(ctrlDBHandler, newEntity.Parent.UID);
                        Singleton<BPIStateManager>.GetInstance().SetSortedEntityList(entityList);
                    }
                    else
                    {
                        // Already done a GetSortedSiblingEntityList or CreateEntity
                        entityList = Singleton<BPIStateManager>.GetInstance().GetSortedEntityList();
                    }

                    TableEntity findEntity = null;
                    int nOrderIndex = 0;
                    bool bFindInSortedList = false;
                    // With no stored siblings, nothing remains to search or reorder: the entity
                    // becomes the only child.
                    if ((null == entityList) || (0 == entityList.Count))    // No Child List
                    {
                        // An empty parent has no sibling that previous could refer to, so a
                        // non-null previous is treated as an error and the node is removed again.
                        if (null != previous)
                        {
                            FSLogger.Exception(new Exception(string.Format("No Child Entities & Previous Not Null: EntityID({0}) => ParentUID({1}) / PreviousUID({2})",
                                entity?.ID, _parentUID, _prevUID)));
                            parentEntity.Children.Remove(newEntity);
                            return null;
                        }

                        FSLogger.InfoC("ParentUID(%d1) No Child Entities: EntityID(%s1) => PreviousUID(%d2)", _parentUID, _prevUID, 9999999L, 9999999L, 9999999L, entity?.ID);

                        // A new row is always created here. nOrderIndex stays 0 and
                        // bFindInSortedList stays false, so step 2 calls AddEntity at position 0,
                        // and the child list holds only this UID.
                        findEntity = businessData.CreateEntityData(ctrlDBHandler, _parentUID, entity);
                        newEntity.UID = findEntity.UID;
                        MakeChildList(newEntity.UID, ref _entityIDList);

                        FSLogger.InfoC("1st Postion Inserted: New Entity UID (%d1) / EntityID(%s1) => PrevisouUID(%d2) / ParentUID(%d3)",
                            newEntity.UID, _prevUID, _parentUID, 9999999L, 9999999L, entity?.ID);
                    }
                    else
                    {
                        // Main Logic: Find correct index
                        foreach (var item in entityList)
                        {
                            // Find Same entity
                            if (item.componentID == entity.ID)
                            {
                                // A second row with the same componentID stops the search. The
                                // first match is kept and used for the rest of the insert.
                                if (null != findEntity)
                                {
                                    FSLogger.Exception(new Exception(string.Format("Same Entities are exist in DB: EntityID({0}) => EntityUID({1}) / EntityID({2}) / ParentUID({3}) / PreviousUID({4})",
                                        entity?.ID, item.UID, item.componentID, _parentUID, _prevUID)));
                                    break;
                                }

                                findEntity = item;
                                bFindInSortedList = true;
                                FSLogger.InfoC("Found Entity - REUSE: EntityUID(%d1) / EntityID(%s1) / PreviousUID(%d2) / ParentUID(%d3)",
                                    item.UID, _prevUID, _parentUID, 9999999L, 9999999L, item.componentID);
                            }

                            FSLogger.DebugC("[ListCount(%d1)] EntityUID(%d2) / EntityID(%s1) => ParentUID(%d3) / PreviousUID(%d4)",
                                entityList.Count, item.UID, _parentUID, _prevUID, 9999999L, entity?.ID);
                        }

                        // Update prev idx from child sibling node
                        bool bInsert = false;
                        // idx tracks the position while walking the sorted list. It starts at 1
                        // when previous is null, because slot 0 is already taken by the entity
                        // placed first.
                        int idx = 0;
                        if (null == previous)
                        {
                            nOrderIndex = 0;
                            // Reuse means newEntity takes the UID of the existing row and no new
                            // row is created.
                            if (null != findEntity)
                            {
                                // Insert at 1st position(Reused)
                                // Change prev
                                newEntity.UID = findEntity.UID;
                                FSLogger.DebugC("[Previous Null][Order(%d1)] REUSE: EntityUID(%d2) / EntityID(%s1) => PreviousUID(%d3) / ParentUID(%d4)",
                                    nOrderIndex, findEntity.UID, _prevUID, _parentUID, 9999999L, entity?.ID);
                            }
                            else
                            {
                                // Insert at 1st position(new Entity)
                                // Add Child
                                findEntity = businessData.CreateEntityData(ctrlDBHandler, _parentUID, entity);
                                newEntity.UID = findEntity.UID;
                                FSLogger.DebugC("[Previous Null][Order(%d1)] New EntityUID(%d2) / EntityID(%s1) => PreviousUID(%d3) / ParentUID(%d4)",
                                    nOrderIndex, newEntity.UID, _prevUID, _parentUID, 9999999L, entity?.ID);
                            }
                            // Starting the child list with this UID puts the entity ahead of every
                            // sibling that the loop below appends.
                            MakeChildList(newEntity.UID, ref _entityIDList);
                            FSLogger.DebugC("[Previous Null] Child EntityList (%s1) / PreviousUID(%d1) / ParentUID(%d2)",
                                _prevUID, _parentUID, 9999999L, 9999999L, 9999999L, _entityIDList);

                            bInsert = true;
                            ++idx;
                        }

                        foreach (var item in entityList)
                        {
                            // The reused row is skipped so its UID is not added a second time,
                            // since it is placed separately. idx still advances because the row
                            // occupies a slot in the sorted list.
                            if ((null != findEntity) && (findEntity.componentID == item.componentID))
                            {
                                /* ==> Reused Entity */
                                FSLogger.DebugC("Found REUSE Entity: Skip this component (%s1): Entity ChildList (%s2). PreviousUID(%d1) / ParentUID(%d2)",
                                    _prevUID, _parentUID, 9999999L, 9999999L, 9999999L, findEntity.componentID, _entityIDList);
                                ++idx;
                                continue;
                            }

                            // Every other sibling is appended in sorted order, which keeps their
                            // relative order in the rebuilt child list.
                            MakeChildList(item.UID, ref _entityIDList);

                            // Example: siblings with UIDs 10, 20 and 30, a new entity, and
                            // previous UID 20. Item 10 is appended and idx becomes 1. Item 20 is
                            // appended, nOrderIndex becomes 2, a new row N is created and
                            // appended, and idx becomes 3. Item 30 follows. The resulting child
                            // list is 10, 20, N, 30.
                            if (_prevUID == item.UID)       
                            {
                                /* ==> Insert new entity between item and previous item. */
                                if (true == bInsert)
                                {
                                    // Exception case: Duplicated Prev UID. Invalid index
                                    bInsert = false;
                                    FSLogger.Exception(new Exception(string.Format("Invalid insert operation. Failed to insert entity: ParentUID({0}) / EntityID({1}) / PreviousUID({2})",
                                        _parentUID, entity?.ID, _prevUID)));
                                    break;
                                }

                                // The new slot is right after previous, so it is idx + 1. The
                                // post-increment here plus the one at the loop end advance idx by
                                // 2, which counts both previous and the inserted entity.
                                nOrderIndex = idx++ + 1;

                                // A reused row keeps its stored UID; otherwise the row is created
                                // only now, once the position is known.
                                if (null != findEntity)
                                {
                                    newEntity.UID = findEntity.UID;
                                    /* REUSE Entity case */
                                    FSLogger.InfoC("[Previous Not Null][Order(%d1)] RUSED EntityUID(%d2) / EntityID(%s1) => PreviousUID(%d3) / ParentUID(%d4)",
                                        nOrderIndex, findEntity.UID, _prevUID, _parentUID, 9999999L, entity?.ID);
                                }
                                else
                                {
                                    /* First time Insertion case */
                                    findEntity = businessData.CreateEntityData(ctrlDBHandler, _parentUID, entity);
                                    newEntity.UID = findEntity.UID;
                                    FSLogger.InfoC("[Previous Not Null][Order(%d1)] New EntityUID(%d2) / EntityID(%s1) => PreviousUID(%d3) / ParentUID(%d4)",
                                        nOrderIndex, newEntity.UID, _prevUID, _parentUID, 9999999L, entity?.ID);
                                }
                                MakeChildList(newEntity.UID, ref _entityIDList);

                                bInsert = true;
                            }
                            ++idx;
                        }

                        // If Insert failed (Exception case)
                        if (false == bInsert)
                        {
                            // Exception case: Prev UID not match all entity_child_list
                            FSLogger.Exception(new Exception(string.Format("Failed to insert entity: ParentUID({0}) / EntityID({1}) / PreviousUID({2})",
                                _parentUID, entity?.ID, _prevUID)));
                            parentEntity.Children.Remove(newEntity);
                            return null;
                        }
                    }

                    // 2. Insert or Add Entity in local entity list
                    if (true == bFindInSortedList)
                    {
                        // A row found in the sorted list goes through InsertEntity, while a newly
                        // created row goes through AddEntity, both at nOrderIndex.
                        Singleton<BPIStateManager>.GetInstance().InsertEntity(nOrderIndex, findEntity);
                    }
                    else
                    {
                        Singleton<BPIStateManager>.GetInstance().AddEntity(nOrderIndex, findEntity);
                    }

                    // 3. update entity_child_list (USED when GetItems only)
                    if (false == UpdateEntityChildList(ctrlDBHandler, _parentUID, _entityIDList))
                    {
                        // Log Only - 
                        FSLogger.InfoC("[ParentUID(%d1)] child entity list is not updated in DB: EntityID(%s1) / PreviousUID(%d2)",
                            _parentUID, _prevUID, 9999999L, 9999999L, 9999999L, entity?.ID);
                    }

                    // 4. udpate entity to last version (if updated by previous request)
                    UpdateEntity(ctrlDBHandler, DBBPIType.Insert, parentEntity, findEntity, entity);

                    // The cache key is the UID newEntity ended with, whether it was reused or
                    // newly created.
                    Singleton<EntityCache>.GetInstance().AddEntity(newEntity.UID, entity);
                }

                FSLogger.InfoC("[END] New EntityUID(%d1) is inserted of ParentUID(%d2) / PreviousUID(%d3) / EntityID(%s1)",
                        newEntity.UID, _parentUID, _prevUID, 9999999L, 9999999L, entity?.ID);
                return newEntity;
            }
            catch (Exception e)
            {
                // The catch removes newEntity from the parent's Children to undo the add made
                // before the database work, then falls through to return null.
                FSLogger.ErrorC("[Exception] ParentUID(%d1) / PreviousUID(%d2) / EntityID(%s1)", _parentUID, _prevUID, 9999999L, 9999999L, 9999999L, entity?.ID);
                FSLogger.Exception(e);
                (parent as ImplEntity).Children?.Remove(newEntity);
            }
            return null;
        }

        /// <summary>
        /// Returns true once the stored row and the cache hold the new entity data. Every failure,
        /// including this method's own validation, is thrown inside the try and turned into a
        /// logged false.
        /// </summary>
        public bool UpdateItem(object curr, Tizen.TV.Service.CoBA.BPI.Entity entity)
        {
            try
            {
                FSLogger.InfoC("[START] Update EntityID(%s1) => EntityUID(%d1), EntityID(%s2) / ParentUID(%d2), ParentEntityID(%s3)",
                        (curr as ImplEntity) != null ? (curr as ImplEntity).UID : -1,
                        (curr as ImplEntity)?.Parent?.UID ?? -1, 9999999L, 9999999L, 9999999L,
                        entity?.ID, (curr as ImplEntity)?.entity?.ID, (curr as ImplEntity)?.Parent?.entity?.ID);

                ImplEntity updateTarget = (curr as ImplEntity);
                // Both a non-ImplEntity curr and a null entity end here, so the catch below
                // handles them like database failures.
                if ((null == updateTarget) || (null == entity))
                {
                    throw new Exception(string.Format("Failed to UpdateItem - Invalid Object: Update EntityID({0}) => EntityUID({1}), EntityID({2}) / ParentUID({3}), ParentEntityID({4})",
                        entity?.ID, updateTarget?.UID, updateTarget?.entity?.ID, updateTarget?.Parent?.UID, updateTarget?.Parent?.entity?.ID));
                }

                ImplEntity parent = updateTarget.Parent;

                // An update cannot change an item's entity ID: the incoming ID must equal the one
                // already held by the node.
                if (updateTarget.entity.ID != entity.ID)
                {
                    throw new Exception(string.Format("Invalid ID - EntityID is different: Update EntityID({0}) => EntityUID({1}), EntityID({2}) / ParentUID({3}), ParentEntityID({4})",
                        entity.ID, updateTarget.UID, updateTarget?.entity.ID, parent?.UID, parent?.entity?.ID));
                }

                int updateUID = updateTarget.UID;
                // A top-level node has no parent, so -1 is used for it in the end log.
                int nParentUID = parent?.UID ?? -1;
                using (ControlDBHandler ctrlDBHandler = new ControlDBHandler())
                {
                    // parent may be null for a top-level node. The IsParentChange answer still
                    // decides whether the shared list is reloaded.
                    Singleton<BPIStateManager>.GetInstance().UpdateState(parent);
                    if (true == Singleton<BPIStateManager>.GetInstance().IsParentChange())
                    {
                        List<TableEntity> entityList;
                        // Without a parent there are no siblings to read, so the list holds only
                        // the target row read by its UID.
                        if (null == parent)
                        {
                            // entities table query WHERE nUid.
                            entityList = new List<TableEntity>();
                            entityList.Add(businessData.GetEntity(ctrlDBHandler, updateUID));
                        }
                        else
                        {
                            entityList = businessData.GetSortedSiblingEntityList(ctrlDBHandler, nParentUID);
                        }
                        Singleton<BPIStateManager>.GetInstance().SetSortedEntityList(entityList);
                    }

                    // When no reload happened, this list was stored by an earlier call for the
                    // same parent, and the target must already be in it.
                    var curEntityList = Singleton<BPIStateManager>.GetInstance().GetSortedEntityList();
                    if (null == curEntityList || (0 == curEntityList.Count))
                    {
                        throw new Exception(string.Format("Failed to read entity(DB): Update EntityID({0}) => EntityUID({1}), EntityID({2}) / ParentUID({3}), ParentEntityID({4})",
                            entity.ID, updateTarget.UID, updateTarget.entity.ID, parent?.UID, parent?.entity?.ID));
                    }

                    int uid = updateUID;
                    // Only the UID is matched. If the UID is missing from the current list, the
                    // method throws and returns false without writing anything.
                    TableEntity findEntity = curEntityList.Find(x => x.UID == uid);
                    if (null == findEntity)
                    {
                        throw new Exception(string.Format("Failed to read entity(DB): Update EntityID({0}) => EntityUID({1}), EntityID({2}) / ParentUID({3}), ParentEntityID({4})",
                            entity.ID, updateTarget.UID, updateTarget.entity.ID, parent?.UID, parent?.entity?.ID));
                    }

                    // The Modify type is passed with the possibly null parent and the stored row
                    // that was found.
                    UpdateEntity(ctrlDBHandler, DBBPIType.Modify, parent, findEntity, entity);

                    // The cache is updated under the same UID, so lookups by UID see the new data.
                    Singleton<EntityCache>.GetInstance().UpdateEntity(updateUID, entity);
                }
                FSLogger.InfoC("[END] Entity is updated: EntityUID(%d1), EntityID(%s1) / ParentUID(%d2), ParentEntityID(%s2)",
                        updateUID, nParentUID, 9999999L, 9999999L, 9999999L, updateTarget.entity.ID, parent?.entity?.ID);
                return true;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Update EntityID(%s1) => EntityUID(%d1), EntityID(%s2) / ParentUID(%d2), ParentEntityID(%s3)",
                        (curr as ImplEntity)?.UID ?? -1,
                        (curr as ImplEntity)?.Parent?.UID ?? -1, 9999999L, 9999999L, 9999999L,
                        entity?.ID, (curr as ImplEntity)?.entity?.ID, (curr as ImplEntity)?.Parent?.entity?.ID);
                FSLogger.Exception(e);
            }
            return false;
        }
    }
}
