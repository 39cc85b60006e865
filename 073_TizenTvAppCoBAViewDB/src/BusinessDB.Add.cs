/*
 * Builds the in-memory ImplEntity tree for BusinessDB while storing each node as a TableEntity row
 * through businessData and a ControlDBHandler. AddItem opens one handler per call. It sends an
 * entity with no parent to AddRootEntity and any other entity to AddChildEntity, and it turns any
 * thrown exception into a null result. Both paths try to reuse an existing row before creating a
 * new one, then call UpdateEntity and register the entity in EntityCache under its row UID. Child
 * insertion relies on BPIStateManager to hold the parent's sorted rows across calls, so rows are
 * reused only when children arrive in the same order as the stored rows.
 */
namespace Tizen.Tv.App.CoBA.ViewDB
{
    using System;
    using System.Collections.Generic;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Service.CoBA.BusinessData;
    using Tizen.TV.Service.CoBA.BPI;



    /// <summary>
    /// Business DB의 기본 구조를 관리하고 Business DB의 View Data적인 정보에 대한 Class이면서
    /// BusinessData interface를 DB handler와 함께 이용하기에 DB handler 관리 Interface에 대한 구현이기도 함.
    /// </summary>
    internal partial class BusinessDB : Singleton<BusinessDB>
    {
        /// <summary>
        /// DB에 기 저장된 Enitty를 재저장하는 과정에서 부모와 다른 자식 Entity가
        /// 저장되지 않도록 부득이 ImplViewDB내부에서 검증하는 체크 함수
        /// </summary>
        private bool CheckDuplicateEntity(ImplEntity parentImplEntity, Entity entity)
        {
            int childIdx;
            int? parentChildCnt;

            if (entity == null)
            {
                var errorMsg = string.Format("Invalid New Entity: ParentUID({0}) / ParentEntityID({1})",
                    parentImplEntity?.UID,
                    parentImplEntity?.entity?.ID);

                FSLogger.Exception(new Exception(errorMsg));

                return false;
            }

            // A null parent, or a parent with no Children list, yields -1 here and is rejected
            // below. An empty list gives 0 and is accepted without a search.
            parentChildCnt = parentImplEntity?.Children?.Count;
            childIdx = parentChildCnt ?? -1;

            if (childIdx == -1)
            {
                var errorMsg = string.Format("Invalid Parent Entity: New EntityID({0}) <=> ParentEntityID({1}) / ParentUID({2})",
                    entity.ID,
                    parentImplEntity?.entity?.ID,
                    parentImplEntity?.UID);

                FSLogger.Exception(new Exception(errorMsg));

                return false;
            }

            if (childIdx == 0)
            {
                FSLogger.InfoC("No Child Entity: New EntityID(%s1) <=> ParentEntityID(%s2) / ParentUID(%d1)",
                    parentImplEntity.UID, 9999999, 9999999, 9999999, 9999999,
                    entity.ID,
                    parentImplEntity.entity?.ID);
            }
            else
            {
                // Matching is by entity ID, so a second child with the same ID under one parent is
                // refused. For example, existing children A,B and a new B give index 1 and a false
                // result.
                int duplicateIdx = parentImplEntity.Children.FindIndex(o => o.entity?.ID == entity?.ID);

                if (duplicateIdx >= 0)
                {
                    FSLogger.ErrorC("Same ComponentID[Idx:%d1] New EntityID(%s1)",
                        duplicateIdx, 9999999, 9999999, 9999999, 9999999,
                        entity.ID);

                    FSLogger.ErrorC("Same ComponentID[Idx:%d1] ParentEntityID(%s1) / ParentUID(%d2) / Child Count(%d3)",
                        duplicateIdx,
                        parentImplEntity.UID,
                        parentImplEntity.Children?.Count ?? -1, 9999999, 9999999,
                        parentImplEntity.entity?.ID);

                    FSLogger.Exception(new Exception(string.Format("Same ComponentID[Idx:{0}]: New EntityID({1}) <=> ParentEntityID({2})" +
                            " / ParentUID({3}) / Child Count({4})",
                        duplicateIdx,
                        entity.ID,
                        parentImplEntity.entity?.ID,
                        parentImplEntity.UID,
                        parentImplEntity.Children?.Count)));

                    return false;
                }
            }

            // True means the entity is not null, the parent has a Children list, and no existing
            // child carries the same ID.
            return true;
        }

        /// <summary>
        /// Root Entity를 immplEntity 구조로 생성함. AddItem()에서 Entity가 null이면 호출됨
        /// </summary>
        public object AddRootEntity(ControlDBHandler handler, Entity entity)
        {
            // The field is replaced before the try, so it points at the new root even if the DB
            // steps below throw.
            rootImplEntity = new ImplEntity()
            {
                Parent = null,
                entity = entity
            };

            try
            {
                // Stored rows are looked up by the new root's ID to decide between reusing a row
                // and creating one.
                List<TableEntity> rootEntityList = businessData.GetEntityList(handler, entity.ID);

                if (rootEntityList == null)
                {
                    FSLogger.ErrorC("Invalid Root EntityList: EntityID(%s1)",
                        9999999, 9999999, 9999999, 9999999, 9999999, entity.ID);
                    rootEntityList = new List<TableEntity>();
                }
                else
                {
                    // More than one stored root with this ID is treated as invalid. Every such row
                    // is deleted and the list is emptied, so a fresh row is created below.
                    if (rootEntityList.Count > 1)
                    {
                        FSLogger.ErrorC("Invalid Root Entity: ListCount(%d1) > 1 / New Root EntityID(%s1)",
                            rootEntityList.Count, 9999999, 9999999, 9999999, 9999999, entity.ID);

                        foreach (var item in rootEntityList)
                        {
                            FSLogger.ErrorC("Delete Invalid Entity: EntityUID(%d1) / EntityID(%s1)",
                                item.UID, 9999999, 9999999, 9999999, 9999999, item.componentID);
                            DeleteDBEntities(handler, item.UID);
                        }

                        rootEntityList.Clear();
                    }
                }

                TableEntity rootTableEntity = null;

                // An empty list covers a null lookup, a purged duplicate set, or no stored row,
                // and leads to a new row with parent UID 0. Exactly one row is reused.
                if (rootEntityList.Count == 0)
                {
                    // New Entity => Create Table Entity
                    rootTableEntity = businessData.CreateEntityData(handler, 0 /* Root Entity */, entity);
                    FSLogger.InfoC("[Root ListCount(%d1)] Added New Root Entity: New Root EntityID(%s1) => New Root EntityUID(%d2)",
                        rootEntityList.Count, rootTableEntity.UID, 9999999, 9999999, 9999999, entity.ID);
                }
                else
                {
                    // Use exist Row
                    rootTableEntity = rootEntityList[0];
                    FSLogger.InfoC("[Root ListCount(%d1)] REUSE: New Root EntityID(%s1) => New Root EntityUID(%d2)",
                        rootEntityList.Count, rootTableEntity.UID, 9999999, 9999999, 9999999, entity.ID);
                }

                // The in-memory node takes the row UID, which also keys the EntityCache entry.
                rootImplEntity.UID = rootTableEntity.UID;

                // No parent node is passed for the root.
                UpdateEntity(handler, DBBPIType.Entity, null /* no used */, rootTableEntity, entity);
                Singleton<EntityCache>.GetInstance().AddEntity(rootTableEntity.UID, entity);

                FSLogger.InfoC("[END] New Root EntityUID(%d1) / New Root EntityID(%s1)",
                    rootTableEntity.UID, 9999999, 9999999, 9999999, 9999999, entity.ID);

                return rootImplEntity;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Root EntityID(%s1)",
                    9999999, 9999999, 9999999, 9999999, 9999999, entity?.ID);
                // The exception is rethrown so that AddItem's handler logs it and returns null.
                throw e;
            }
        }

        /// <summary>
        /// Child Entity를 immplEntity 구조로 생성함.
        /// </summary>
        public object AddChildEntity(ControlDBHandler handler, object parent, Entity entity)
        {
            // The parent is expected to be the ImplEntity returned by an earlier AddItem call.
            ImplEntity parentEntity = parent as ImplEntity;
            // -1 marks a parent without a Children list. This pre-add count is used only in logs.
            int parentOldChildCnt = -1;

            if (parentEntity.Children != null)
            {
                parentOldChildCnt = parentEntity.Children.Count;
            }

            ImplEntity implEntity = null;
            try
            {
                // A null entity, an unusable parent or a sibling with the same ID ends the call
                // with null, before any DB change.
                if (!CheckDuplicateEntity(parentEntity, entity))
                {
                    return null;
                }

                FSLogger.DebugC("New EntityID(%s1) => ParentUID(%d1) / ParentEntityID(%s2) / ParentChildCount(%d2)",
                    parentEntity.UID, parentOldChildCnt, 9999999, 9999999, 9999999, entity?.ID, parentEntity.entity?.ID);

                // The state manager is told the current parent. When it reports a parent change,
                // the parent's sorted child rows are read from the DB and cached. Otherwise the
                // cached list kept from the previous call is used.
                Singleton<BPIStateManager>.GetInstance().UpdateState(parent);

                List<TableEntity> sortedEntityList;

                if (Singleton<BPIStateManager>.GetInstance().IsParentChange())
                {
                    sortedEntityList = businessData.GetSortedSiblingEntityList(handler, parentEntity.UID);
                    Singleton<BPIStateManager>.GetInstance().SetSortedEntityList(sortedEntityList);
                }
                else
                {
                    sortedEntityList = Singleton<BPIStateManager>.GetInstance().GetSortedEntityList();
                }

                // This UID list string is built only for the debug log.
                string sortedStr = null;

                foreach (var item in sortedEntityList)
                {
                    MakeChildList(item.UID, ref sortedStr);
                }

                FSLogger.DebugC("ParentUID(%d1) / ParentChildCount(%d2) => SortedListCount(%d3) / SortedList(%s1)"
                    , parentEntity.UID, parentOldChildCnt, sortedEntityList.Count, 9999999, 9999999, sortedStr);

                implEntity = new ImplEntity()
                {
                    Parent = parentEntity,
                    entity = entity
                };

                // The node is appended before any DB work. The catch block removes it again if a
                // later step throws.
                parentEntity.Children.Add(implEntity);

                int matchIdx = -1;

                // Children are matched to stored rows by position. The new child's index is Count
                // - 1, and it has a candidate row only if the sorted list reaches that far. For
                // example, 3 children against 4 rows give index 2, while 5 children against 4 rows
                // leave -1.
                if (parentEntity.Children.Count <= sortedEntityList.Count)
                {
                    matchIdx = parentEntity.Children.Count - 1;
                    FSLogger.InfoC("[Index(%d1)] New EntityID(%s1) vs EntityID(%s2)"
                        , matchIdx, 9999999, 9999999, 9999999, 9999999, entity.ID, sortedEntityList[matchIdx].componentID);
                }
                else
                {
                    FSLogger.InfoC("[Index(%d1)] New EntityID(%s1) vs ", matchIdx, 9999999, 9999999, 9999999, 9999999, entity.ID);
                }

                TableEntity createEntity = null;

                // A row is reused only if the row at the same position has the same component ID
                // as the new entity.
                if (matchIdx >= 0 && entity.ID == sortedEntityList[matchIdx].componentID)
                {
                    createEntity = sortedEntityList[matchIdx];
                    implEntity.UID = createEntity.UID;

                    FSLogger.InfoC("[Index(%d1)] REUSE: New EntityID (%s1) => EntityUID(%d2)",
                        matchIdx, implEntity.UID, 9999999, 9999999, 9999999, entity?.ID);
                }
                else
                {
                    FSLogger.DebugC("[Index(%d1)] Not Found REUSE EntityUID: New EntityID(%s1)",
                        matchIdx, 9999999, 9999999, 9999999, 9999999, entity?.ID);

                    string newChildList = null;
                    int idx = 0;
                    // The loop walks a copy, so rows can be dropped from the state manager's list
                    // while it runs.
                    var deleteSortedEntityList = new List<TableEntity>(sortedEntityList);

                    foreach (var item in deleteSortedEntityList)
                    {
                        // Rows from the new child's position onward are deleted from the DB and
                        // from the cached list, and earlier rows are kept for the new child list.
                        // For example, rows A,B,X,D with new child C at index 2 delete X and D and
                        // keep A,B.
                        if (idx >= parentEntity.Children.Count - 1)
                        {
                            FSLogger.InfoC("Non-Reusable Entity Delete: EntityUID(%d1) / Order(%d2)", item.UID, idx);
                            DeleteDBEntities(handler, item.UID);
                            Singleton<BPIStateManager>.GetInstance().RemoveSortedEntityItem(item.UID);
                        }
                        else
                        {
                            MakeChildList(item.UID, ref newChildList);
                        }
                        idx++;
                    }

                    // The new row is created under the parent's UID and added to the cached sorted
                    // list, so the next sibling added to the same parent sees it.
                    createEntity = businessData.CreateEntityData(handler, parentEntity.UID, entity);
                    implEntity.UID = createEntity.UID;
                    Singleton<BPIStateManager>.GetInstance().AddEntity(createEntity);

                    // The parent's stored child list becomes the kept rows followed by the new
                    // UID, for example A,B,C.
                    MakeChildList(implEntity.UID, ref newChildList);
                    FSLogger.InfoC("Added New Entity: New EntityID(%s1) => New EntityUID(%d1)",
                        implEntity.UID, 9999999, 9999999, 9999999, 9999999, entity?.ID);

                    // A failed child-list update is only logged, and the new entity is still
                    // returned.
                    if(!UpdateEntityChildList(handler, parentEntity.UID, newChildList))
                    {
                        FSLogger.ErrorC("Failed to update New EntityID(%s1) to ChildList of ParentUID(%d1) / ParentEntityID(%s2)",
                            parentEntity.UID, 9999999, 9999999, 9999999, 9999999, entity?.ID, parentEntity.entity?.ID);
                    }
                }

                // This runs for both reused and new rows, with the parent node passed.
                UpdateEntity(handler, DBBPIType.Entity, parentEntity, createEntity, entity);
                Singleton<EntityCache>.GetInstance().AddEntity(implEntity.UID, entity);

                FSLogger.InfoC("[END] New EntityUID(%d1) / New EntityID(%s1) => ParentUID(%d2) / ChildCount(%d3)",
                    implEntity.UID, (parent as ImplEntity).UID, parentOldChildCnt, 9999999, 9999999, entity?.ID);

                return implEntity;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] New EntityID(%s1) / ParentUID(%d1) / ChildCount(%d2)",
                    (parent as ImplEntity).UID, parentOldChildCnt, 9999999, 9999999, 9999999, entity?.ID);
                // This undoes the earlier append. When the failure came before the node was built,
                // implEntity is null and nothing is removed.
                parentEntity.Children?.Remove(implEntity);
                throw e;
            }
        }

        /// <summary>
        /// 단일 Entity 생성 , 개별 Component단위 Entity를 생성하며 Root Entity는 Application일 것임
        /// 항상 상위 구조가 선행 되어야 함 / AddEntity 호출 순서에 대한 강제성이 있음
        /// </summary>
        public object AddItem(object parent, Entity entity)
        {
            // The parent UID and child count are captured only for log messages. They stay -1 when
            // the parent is not an ImplEntity or has no Children list.
            int parentUid = -1;
            int parentChildCnt = -1;

            if (parent is ImplEntity)
            {
                parentUid = (parent as ImplEntity).UID;
                if ((parent as ImplEntity).Children != null)
                {
                    parentChildCnt = (parent as ImplEntity).Children.Count;
                }
            }

            try
            {
                // A null entity is rejected before any DB handler is opened.
                if (entity == null)
                {
                    FSLogger.ErrorC("Failed to AddItem(Entity NULL): ParentUID(%d1) / Child Count(%d2)",
                        parentUid, parentChildCnt);
                    FSLogger.Exception(new Exception(string.Format("Failed to AddItem(Entity NULL): ParentUID({0})",
                        (parent as ImplEntity)?.UID)));
                    return null;
                }

                // One handler serves the whole add and is disposed when the using block exits,
                // including on return or exception.
                using (ControlDBHandler handler = new ControlDBHandler())
                {
                    // A null parent means a root entity, and any other parent goes to child
                    // handling.
                    if (parent == null)
                    {
                        FSLogger.InfoC("[START] EntityID(%s1)", 9999999, 9999999, 9999999, 9999999, 9999999, entity?.ID);
                        return AddRootEntity(handler, entity);
                    }
                    else
                    {
                        FSLogger.InfoC("[START] ParentUID(%d1) / Child Count(%d2) / EntityID(%s1)"
                            , parentUid, parentChildCnt, 9999999, 9999999, 9999999, entity?.ID);

                        return AddChildEntity(handler, parent, entity);
                    }
                }
            }
            catch (Exception e)
            {
                // Every exception ends here as a logged null result, including those rethrown by
                // the root and child paths.
                FSLogger.ErrorC("[Exception] EntityID(%s1) / ParentUID(%d1) / Child Count(%d2)",
                    parentUid, parentChildCnt, 9999999, 9999999, 9999999, entity?.ID);
                FSLogger.Exception(e);
                return null;
            }
        }
    }
}
