/*
 * Builds in-memory trees from database rows read through businessData: each entity row, its
 * element rows, and each element's menu items. It also writes a root entity into the view
 * database, retrying on SQLite errors. Both load methods build each entity the same way. An
 * EntityData wraps the entity row and gets a list of ElementData only when the stored element
 * count matches the rows found. When rows are missing or the counts disagree, the in-memory row is
 * reset to zero counts and the load carries on. The update opens a ControlDBHandler for each
 * attempt, keeps the first matching root row and deletes any others, then creates or updates that
 * row and marks the transaction done.
 */
using System;
using System.Collections.Generic;

using SQLite;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    partial class ViewDB
    {
        #region Load ViewDB - Entity/EntityList
        /// <summary>
        /// Loads one entity by UID along with its elements and their menu items. SQLite exceptions
        /// are logged and rethrown to the caller. Any other failure, including the entity not being
        /// found, is logged and returns null.
        /// </summary>
        EntityData LoadEntityData(ControlDBHandler handler, int UID)
        {
            try
            {
                FSLogger.InfoC("[START] EntityUID(%d1)", UID);
                TableEntity entity = businessData.GetEntity(handler, UID);
                if (entity == null)
                {
                    // Thrown so that the general catch below turns a missing row into a null
                    // result for the caller instead of an exception.
                    throw new Exception(string.Format("Failed to get entity data from DB: EntityUID({0})", UID));
                }

                EntityData entityData = new EntityData()
                {
                    entityData = entity,
                    elementDataList = null
                };

                // Elements are queried only when the entity row reports some. With an elementCount
                // of zero or less, elementDataList stays null.
                if (entity.elementCount > 0)
                {
                    List<TableElement> elements = businessData.GetSortedChildElementList(handler, entity.UID);
                    // When no element rows come back, the count fields on the in-memory entity row
                    // are reset so that elementCount agrees with the null elementDataList. The
                    // entity itself is still returned.
                    if (elements == null || elements.Count == 0)
                    {
                        FSLogger.Exception(new Exception(string.Format("No Element Data in DB of EntityUID({0})", entity.UID)));
                        entity.elementCount = 0;
                        entity.elementIndex = 0;
                        entity.childElementList = null;
                    }
                    else
                    {
                        // The element list is accepted only if its size equals elementCount
                        // exactly. For example, elementCount 3 with 2 rows logs a mismatch, resets
                        // the row and leaves elementDataList null, so both rows found are dropped
                        // rather than kept.
                        if (entity.elementCount != elements.Count)
                        {
                            FSLogger.Exception(new Exception(string.Format("Mismatch ElementCount: {0} != {1}", entity.elementCount, elements.Count)));
                            entity.elementCount = 0;
                            entity.elementIndex = 0;
                            entity.childElementList = null;
                        }
                        else
                        {
                            entityData.elementDataList = new List<ElementData>();
                            foreach (var element in elements)
                            {
                                ElementData elementData = new ElementData()
                                {
                                    elementData = element,
                                    menuItemDataList = null
                                };

                                // Menu items are not checked against menuItemCount. Only a null
                                // result resets the element's count and child list; an empty list
                                // is kept as returned.
                                if (element.menuItemCount > 0)
                                {
                                    elementData.menuItemDataList = businessData.GetSortedChildMenuItemList(handler, entity.UID, element.UID);
                                    if (elementData.menuItemDataList == null)
                                    {
                                        FSLogger.Exception(new Exception(string.Format("Failed to load menuItem datas: EntityUID({0}), ElementUID({1}), MenuItemCount({2})",
                                            entity.UID, element.UID, element.menuItemCount)));
                                        element.menuItemCount = 0;
                                        element.childMenuItemList = null;
                                    }
                                    else
                                    {
                                        FSLogger.DebugC("MenuItemData of EntityUID(%d1), ElementUID(%d2) is added: MenuItem List Count(%d3)",
                                            entity.UID, element.UID, elementData.menuItemDataList?.Count ?? -1);
                                    }
                                }

                                // Each element is added even when its menu-item load failed. This
                                // keeps elementDataList the same length as the elementCount
                                // checked above.
                                entityData.elementDataList.Add(elementData);
                                FSLogger.DebugC("ElementUID(%d1) of EntityUID(%d2) is added: ElementCount(%d3)",
                                    element.UID, entity.UID, entityData.elementDataList.Count);
                            }
                        }
                    }
                }

                // The logged element count is -1 when no element list was built for this entity.
                FSLogger.InfoC("[END] ParentUID(%d1), EntityUID(%d2), ElementCount(%d3)", 
                    entityData.entityData.parentUID, entityData.entityData.UID, entityData.elementDataList?.Count ?? -1);
                return entityData;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] EntityUID(%d1)", UID);
                throw;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] EntityUID(%d1)", UID);
                FSLogger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Loads every entity under parentUID, in the order GetSortedSiblingEntityList returns
        /// them, and loads each one's elements and menu items exactly as LoadEntityData does. It
        /// returns null, not an empty list, both when there are no child rows and on a non-SQLite
        /// exception. SQLite exceptions propagate to the caller.
        /// </summary>
        List<EntityData> LoadEntityDataList(ControlDBHandler handler, int parentUID)
        {
            try
            {
                FSLogger.InfoC("[START] ParentUID(%d1)", parentUID);
                List<TableEntity> entities = businessData.GetSortedSiblingEntityList(handler, parentUID);
                if (entities == null || entities.Count == 0)
                {
                    FSLogger.InfoC("No child entity data list of ParentUID(%d1)", parentUID);
                    return null;
                }

                // An entity whose elements could not be loaded is still added, with a null
                // elementDataList. The result therefore holds one EntityData per sibling row
                // returned.
                List<EntityData> entityDataList = new List<EntityData>();
                foreach (var entity in entities)
                {
                    EntityData entityData = new EntityData()
                    {
                        entityData = entity,
                        elementDataList = null
                    };

                    if (entity.elementCount > 0)
                    {
                        List<TableElement> elements = businessData.GetSortedChildElementList(handler, entity.UID);
                        if (elements == null || elements.Count == 0)
                        {
                            FSLogger.Exception(new Exception(string.Format("No Element Data in DB of EntityUID({0})", entity.UID)));
                            entity.elementCount = 0;
                            entity.elementIndex = 0;
                            entity.childElementList = null;
                        }
                        else
                        {
                            // The same exact-count rule as in LoadEntityData applies. A mismatch
                            // drops all of this entity's elements, but the other siblings still
                            // load.
                            if (entity.elementCount != elements.Count)
                            {
                                FSLogger.Exception(new Exception(string.Format("Mismatch ElementCount: {0} != {1}", entity.elementCount, elements.Count)));
                                entity.elementCount = 0;
                                entity.elementIndex = 0;
                                entity.childElementList = null;
                            }
                            else
                            {
                                entityData.elementDataList = new List<ElementData>();
                                foreach (var element in elements)
                                {
                                    ElementData elementData = new ElementData()
                                    {
                                        elementData = element,
                                        menuItemDataList = null
                                    };

                                    if (element.menuItemCount > 0)
                                    {
                                        // Menu items are looked up by both the entity UID and the
                                        // element UID. A null result resets only this element; the
                                        // entity and its other elements are kept.
                                        elementData.menuItemDataList = businessData.GetSortedChildMenuItemList(handler, entity.UID, element.UID);
                                        if (elementData.menuItemDataList == null)
                                        {
                                            FSLogger.Exception(new Exception(string.Format("Failed to load menuItem datas: ParentUID({0}), EntityUID({1}), ElementUID({2}), MenuItemCount({3})",
                                                parentUID, entity.UID, element.UID, element.menuItemCount)));
                                            element.menuItemCount = 0;
                                            element.childMenuItemList = null;
                                        }
                                        else
                                        {
                                            FSLogger.DebugC("MenuItemData of ParentUID(%d1), EntityUID(%d2), ElementUID(%d3) is added: MenuItem List Count(%d4)",
                                                parentUID, entity.UID, element.UID, elementData.menuItemDataList.Count);
                                        }
                                    }

                                    entityData.elementDataList.Add(elementData);
                                    FSLogger.DebugC("ElementUID(%d1) of ParentUID(%d2), EntityUID(%d3) is added: ElementCount(%d4)",
                                        element.UID, parentUID, entity.UID, entityData.elementDataList.Count);
                                }
                            }
                        }
                    }
                    
                    // Added unconditionally, whatever happened with its elements.
                    entityDataList.Add(entityData);
                    FSLogger.DebugC("EntityUID(%d1) of ParentUID(%d2) is added: EntityData List Count(%d3)",
                        entityData.entityData.UID, entityData.entityData.parentUID, entityDataList.Count);
                }

                FSLogger.InfoC("[END] ParentUID(%d1), EntityDataCount(%d2)",  parentUID, entityDataList.Count);
                return entityDataList;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] ParentUID(%d1)", parentUID);
                throw;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] ParentUID(%d1)", parentUID);
                FSLogger.Exception(e);
                return null;
            }
        }
        #endregion

        #region Update ViewDB
        /// <summary>
        /// Root ImplEntity를 ViewDB에 Update 합니다.
        /// </summary>
        /// <param name="rootImplEntity">Root ImplEntity</param>
        /// <param name="retryCount">DB Lock 발생에 대한 재시도 회수</param>
        /// <returns>Returns whether Root ImplEntity is updated in ViewDB - true: updated, false: not updated</returns>
        public bool UpdateRootViewDB(ImplEntity rootImplEntity, int retryCount = 5)
        {
            try
            {
                // A root must have no Parent and must still carry UID -1, meaning it is not yet
                // bound to a row. Both checks throw into the outer general catch, which logs the
                // error and returns false.
                if (rootImplEntity == null || rootImplEntity.Parent != null)
                {
                    throw new Exception("Invalid ChildEntity - Parent Entity is not null");
                }

                if (rootImplEntity.UID != -1)
                {
                    throw new Exception("Root ImplEntity UID is invalid");
                }

                FSLogger.InfoC("[START] Root Entity(%d1:%s1-%d2)", rootImplEntity.UID, 
                    rootImplEntity.entity.ID, rootImplEntity.Children?.Count ?? -1);
                bool updated = false;
                for (var retry = 0; retry < retryCount; retry++)
                {
                    // Reset at the start of each attempt so that a result from an attempt that
                    // ended in a SQLite error does not carry into the return value.
                    updated = false;
                    bool sqliteBusyException = false;
                    try
                    {
                        // Each attempt opens its own handler. UpdateTransactionStatus is reached
                        // only if every step before it in the block succeeded.
                        using (ControlDBHandler handler = new ControlDBHandler())
                        {
                            // Root rows are looked up by the entity's ID string. A null result is
                            // treated the same as finding no rows.
                            List<TableEntity> entityList = businessData.GetEntityList(handler, rootImplEntity.entity.ID);
                            if (entityList == null)
                            {
                                entityList = new List<TableEntity>();
                            }
                            else
                            {
                                // Only one root row per ID is kept. The first row in the returned
                                // list survives and every later one is passed to DeleteDBEntities.
                                // For example, rows with UIDs 7, 9 and 12 lead to 9 and 12 being
                                // deleted and the list being trimmed to the row with UID 7.
                                if (entityList.Count > 1)
                                {
                                    int i = 0;
                                    // The loop walks a copy, and entityList itself is trimmed
                                    // afterwards with RemoveRange(1, Count - 1). The counter i
                                    // skips index 0, the surviving row.
                                    List<TableEntity> invalidEntities = new List<TableEntity>(entityList);
                                    foreach (TableEntity invalidEntity in invalidEntities)
                                    {
                                        if (i > 0)
                                        {
                                            FSLogger.ErrorC("[Index:%d1-Count:%d2] Delete Invalid Root Entities: Entity(%d3:%s1)",
                                                i, entityList.Count, invalidEntity.UID, invalidEntity.componentID);
                                            DeleteDBEntities(handler, invalidEntity.UID);
                                        }

                                        i++;
                                    }

                                    // At this point i equals entityList.Count, so the logged range
                                    // 1 to Count - 1 names exactly the deleted indices.
                                    FSLogger.ErrorC("[Index:%d1-Count:%d2] Invalid Root Entities are removed: Range(1 ~ %d3)",
                                        i, entityList.Count, entityList.Count - 1);
                                    entityList.RemoveRange(1, entityList.Count - 1);
                                }
                            }

                            if (entityList.Count == 0)
                            {
                                // With no existing root row, CreateDBEntity receives the root
                                // while its UID is still -1. The check below throws if the UID is
                                // still -1 afterwards.
                                updated = CreateDBEntity(handler, rootImplEntity);
                                FSLogger.DebugC("[UpdateFlag(%s1)] New Root Entity is created: Root Entity(%d1:%s2)",
                                    updated ? "T" : "F", rootImplEntity.UID, rootImplEntity.entity.ID);
                            }
                            else
                            {
                                TableEntity originalRootEntity = entityList[0];
                                // The surviving row's UID is copied onto the root before
                                // UpdateDBEntity receives both the root and that original row.
                                rootImplEntity.UID = originalRootEntity.UID;
                                updated = UpdateDBEntity(handler, rootImplEntity, originalRootEntity);
                            }

                            // Throwing here skips UpdateTransactionStatus and is rethrown by the
                            // general catch below without a retry.
                            if (rootImplEntity.UID == -1)
                            {
                                throw new Exception("DB UID is not created of Root Entity");
                            }

                            // Marks the handler's transaction done, and only after creation or
                            // update has finished without an exception.
                            handler.UpdateTransactionStatus(SQLite3.Result.Done);
                        }
                    }
                    catch (SQLiteException e)
                    {
                        // RetryDBException receives the attempt index and the limit. If it returns
                        // normally, the flag lets RetrySleep decide whether another attempt
                        // follows.
                        RetryDBException(e, retry, retryCount);
                        sqliteBusyException = true;
                    }
                    catch (Exception e)
                    {
                        // Non-SQLite failures are not retried. They are logged with the attempt
                        // number and rethrown to the outer handlers, which return false.
                        FSLogger.ErrorC("[Exception][Retry(%d1 / %d2)] %s1", retry + 1, retryCount, e.Message);
                        throw;
                    }

                    // RetrySleep decides whether to run another attempt. When it returns false,
                    // including after an attempt where the flag stayed false, the loop ends. With
                    // the default retryCount of 5, at most five attempts run; with a retryCount of
                    // 0 or less, none run and false is returned.
                    if (BusinessDBException.RetrySleep(sqliteBusyException, retry, retryCount))
                    {
                        continue;
                    }

                    break;
                }

                // False here can mean the create or update reported no change, or that every
                // attempt ended in a SQLite error.
                if (!updated)
                {
                    FSLogger.InfoC("[END][Update:%s1] ViewDB NOT Updated: Root Entity(%d1:%s2)", 
                        updated ? "T" : "F", rootImplEntity.UID, rootImplEntity.entity.ID);
                }
                else
                {
                    FSLogger.InfoC("[END][Update:%s1] ViewDB Updated: Root Entity(%d1:%s2)",
                        updated ? "T" : "F", rootImplEntity.UID, rootImplEntity.entity.ID);
                }

                return updated;
            }
            catch (BusinessDBException e1)
            {
                // Null-conditional operators keep this log line from throwing when rootImplEntity,
                // its entity, or its Children is null.
                FSLogger.ErrorC("[Exception] Parent(%d1:%s1-%d2)", rootImplEntity?.UID ?? -1,
                    rootImplEntity?.entity?.ID, rootImplEntity?.Children?.Count ?? -1);
                // Business database exceptions are passed to HandleDBException, and the method
                // then reports the root as not updated.
                HandleDBException(e1);
                return false;
            }
            catch (Exception e2)
            {
                // Every other failure ends here, including the argument checks and errors rethrown
                // from an attempt. After logging, the result is false rather than an exception.
                FSLogger.ErrorC("[Exception] Parent(%d1:%s1-%d2)", rootImplEntity?.UID ?? -1,
                    rootImplEntity?.entity?.ID, rootImplEntity?.Children?.Count ?? -1);
                FSLogger.Exception(e2);
                return false;
            }
        }
        #endregion

    }
}
