/*
 * Reads view entities from the SQLite-backed business store and turns them into lists, serialized
 * bytes or underscore-joined UID strings for callers. Each read method opens a ControlDBHandler in
 * a using block and marks its transaction Done after the query. On a SQLiteException it tries
 * again, up to retryCount times: RetryDBException may first create a missing table, and
 * BusinessDBException.RetrySleep decides whether the loop continues. Any other exception inside
 * the loop is logged with its attempt number, rethrown, and then turned into a null result by the
 * method's outer catch. A BusinessDBException reaching that outer catch goes to HandleDBException,
 * which can set the dbDisable flag that IsDBDisable reports.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.Common;
using SQLite;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    internal partial class ViewDB
    {
        /// <summary>
        /// Store helper created once in the constructor; shared by the UID lookups, the
        /// single-entity fetch and the table recovery in RetryDBException.
        /// </summary>
        private IBusinessData businessData = null;
        /// <summary>
        /// Only HandleDBException assigns this, and only to true, when the exception's own handler
        /// asks for it; callers read it through IsDBDisable.
        /// </summary>
        private bool dbDisable = false;

        public ViewDB()
        {
            businessData = new SQLiteBusinessDB();
        }

        #region Exception Handle
        /// <summary>
        /// Logs the result code and message, then lets the exception decide through its out flag
        /// whether database work should be switched off for this instance.
        /// </summary>
        private void HandleDBException(in BusinessDBException dbex)
        {
            FSLogger.ErrorC("[Exception] %s1(%s2)", s1: FSLogger.GetEnumName(dbex.Result),
                s2: dbex.Message);
            bool disable;
            dbex.HandleDBException(out disable);

            if (disable == true)
            {
                dbDisable = true;
                FSLogger.ErrorC("[Exception] DB Disable Flag(%s1) is Set. All DB Operations will be disabled",
                    s1: dbDisable == true ? "T" : "F");
            }
        }

        /// <summary>
        /// Shared retry hook for every read loop below; BusinessDBException.RetryDBException
        /// handles the attempt first, then a missing-table error is repaired by creating the table
        /// named in the error message, so the next attempt can find it.
        /// </summary>
        private void RetryDBException(in SQLiteException dbex, in int i, in int retryCount)
        {
            BusinessDBException.RetryDBException(in dbex, in i, in retryCount);

            // REF: Table Does not Exist
            if (BusinessDBException.IsInvalidTableException(dbex.Result, dbex.Message))
            {
                // Recovery #1 - Create Table
                businessData.CreateTables(BusinessDBException.GetTableName(dbex.Message));
            }
        }
        #endregion

        public bool IsDBDisable()
        {
            return this.dbDisable;
        }

        #region Entity UID List Util

        /// <summary>
        /// Returns the position just past the uid's text inside list. For example, if GetIndex
        /// reports a match for 345 starting at 3, the result is 3 + "345".Length = 6. A -1 from
        /// GetIndex is logged and returned unchanged, so callers must check for -1 before using the
        /// value as an offset.
        /// </summary>
        public int GetNextPositionIndex(string list, int uid)
        {
            string uidStr = uid.ToString();

            int index = businessData.GetIndex(list, uidStr);
            if (index == -1)
            {
                FSLogger.Exception(new System.Exception("[GetNextPositionIndex Exception] Can not find position index of EntityUID(" + uidStr + ") from List (" + list + ")"));
                return index;
            }

            return index + uidStr.Length;
        }

        /// <summary>
        /// Appends UID to an underscore-separated list without checking for duplicates. A null list
        /// works because C# treats null as empty when concatenating: null with 5 becomes "5", and
        /// then adding 9 gives "5_9".
        /// </summary>
        public void MakeChildList(int UID, ref string childList)
        {
            if (childList == null || childList.Length == 0)
            {
                childList += (UID);
            }
            else
            {
                childList = childList + "_" + (UID);
            }
        }

        public bool IsUIDExist(string uidList, int uid)
        {
            return businessData.IsUIDExist(uidList, uid);
        }

        /// <summary>
        /// Builds the list through MakeChildList, so an empty input list gives null rather than an
        /// empty string, and a null input list throws in the foreach.
        /// </summary>
        public string GetEntityUIDList(List<int> entityUIDList)
        {
            string ret = null;
            foreach (int entityUID in entityUIDList)
            {
                MakeChildList(entityUID, ref ret);
            }
            return ret;
        }

        /// <summary>
        /// Same joining as GetEntityUIDList, but it takes each ImplEntity's UID.
        /// </summary>
        public string GetUpdateUIDList(List<ImplEntity> updateEntityList)
        {
            string ids = null;
            foreach (ImplEntity implEntity in updateEntityList)
            {
                MakeChildList(implEntity.UID, ref ids);
            }
            return ids;
        }

        /// <summary>
        /// Joins entity IDs instead of UIDs. A missing entity or ID adds nothing, so leading null
        /// IDs leave ids empty and the next real ID starts without a separator: IDs null, "a", "b"
        /// give "a_b".
        /// </summary>
        public string GetUpdateIDList(List<ImplEntity> updateEntityList)
        {
            string ids = null;
            foreach (ImplEntity implEntity in updateEntityList)
            {
                if (ids == null || ids.Length == 0)
                {
                    ids += implEntity.entity?.ID;
                }
                else
                {
                    ids = ids + "_" + implEntity.entity?.ID;
                }
            }
            return ids;
        }

        #endregion Entity UID List Util

        /// <summary>
        /// False for a null entity, a null Elements array or an empty one; true only when at least
        /// one element is present.
        /// </summary>
        private bool HasElements(Entity entity)
        {
            if ((entity == null) || (entity.Elements == null) || entity.Elements.Length == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same test as HasElements, applied to an element's Menu collection.
        /// </summary>
        private bool HasMenuItems(Element element)
        {
            if ((element == null) || (element.Menu == null) || element.Menu.Count == 0)
            {
                return false;
            }

            return true;
        }

        #region View DB Cache Update

        /// <summary>
        /// Reads every TableEntity row. A null return means a BusinessDBException or some other
        /// failure ended the load, which differs from an empty list meaning no rows.
        /// </summary>
        public List<TableEntity> LoadAllCacheData(int retryCount = 5)
        {
            try
            {
                // ControlDB supplies both the query text and the executor for the TableEntity
                // table.
                ControlDB<TableEntity> entityControlDB = new ControlDB<TableEntity>();
                List<TableEntity> tableEntityList = null;
                
                for (int i = 0; i < retryCount; ++i)
                {
                    // Empties any list kept from an earlier attempt, so a failed retry does not
                    // hand back stale rows.
                    tableEntityList?.Clear();

                    bool needRetry = false;
                    try
                    {
                        using (ControlDBHandler controlDBHandler = new ControlDBHandler())
                        {
                            tableEntityList = entityControlDB.ExecuteQuery(controlDBHandler, entityControlDB.GetQueryString());
                            // Reached only when the query did not throw, so the handler is
                            // disposed with a Done status only on success.
                            controlDBHandler.UpdateTransactionStatus(SQLite3.Result.Done);
                        }
                        FSLogger.InfoC("[EntityCache Init Info] Initialize entity cache from DB: Entity DB Count (%d1)",
                            d1: tableEntityList?.Count ?? 0);
                    }
                    catch (SQLiteException dbex)
                    {
                        RetryDBException(in dbex, in i, in retryCount);
                        needRetry = true;
                    }
                    catch (System.Exception ex)
                    {
                        FSLogger.ErrorC("[Exception][Retry(%d1 / %d2)] %s1", d1: i + 1, d2: retryCount, s1: ex.Message);
                        // Errors that are not from SQLite are not retried; the outer catch logs
                        // them and returns null.
                        throw;
                    }

                    if (BusinessDBException.RetrySleep(in needRetry, in i, in retryCount) == false)
                    {
                        break;
                    }
                }

                // Holds the last successful query result, or null if no attempt assigned one.
                return tableEntityList;
            }
            catch (BusinessDBException dbex)
            {
                HandleDBException(in dbex);
                return null;            
            }
            catch (System.Exception ex)
            {
                FSLogger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the componentID of the entity with this UID, or null when the entity is not
        /// found or the read fails.
        /// </summary>
        public string GetEntityComponentID(int entityUID, int retryCount = 5)
        {
            try
            {
                TableEntity tableEntity = null;
                for (int i = 0; i < retryCount; ++i)
                {
                    bool needRetry = false;
                    try
                    {
                        using (ControlDBHandler controlDBHandler = new ControlDBHandler())
                        {
                            tableEntity = businessData.GetEntity(controlDBHandler, entityUID);
                            controlDBHandler.UpdateTransactionStatus(SQLite3.Result.Done);
                        }
                    }
                    catch (SQLiteException dbex)
                    {
                        RetryDBException(in dbex, in i, in retryCount);
                        needRetry = true;
                    }
                    catch (System.Exception ex)
                    {
                        FSLogger.ErrorC("[Exception][Retry(%d1 / %d2)] %s1", d1: i + 1, d2: retryCount, s1: ex.Message);
                        throw;
                    }

                    if (BusinessDBException.RetrySleep(in needRetry, in i, in retryCount) == false)
                    {
                        break;
                    }
                }

                // The null-conditional covers an entity that GetEntity did not find, as well as
                // loops where no attempt succeeded.
                return tableEntity?.componentID;
            }
            catch (BusinessDBException dbex)
            {
                FSLogger.ErrorC("[Exception] EntityUID(%d1)", d1: entityUID);
                HandleDBException(in dbex);
                return null;
            }
            catch (System.Exception ex)
            {
                FSLogger.ErrorC("[Exception] EntityUID(%d1)", d1: entityUID);
                FSLogger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads one entity's data and serializes it for IPC as a one-item list through the
        /// IPCProxy singleton. Any failure, including a null argument, ends in a logged null
        /// return.
        /// </summary>
        public byte[] GetFunctionUpdateData(ImplEntity functionUpdateEntity, int retryCount = 5)
        {
            try
            {
                if (functionUpdateEntity == null)
                {
                    // Thrown inside the outer try, so the general catch below logs it with UID -1
                    // and returns null.
                    throw new System.Exception("Function Update Entity is null");
                }

                // Create and Make Child Entity List
                List<EntityData> updateEntityDataList = new List<EntityData>();

                for (int i = 0; i < retryCount; ++i)
                {
                    // if re-try, update List should be reset
                    updateEntityDataList.Clear();

                    bool needRetry = false;
                    try
                    {
                        // Load EntityData
                        EntityData updateEntityData = null;
                        using (ControlDBHandler controlDBHandler = new ControlDBHandler())
                        {
                            updateEntityData = LoadEntityData(controlDBHandler, functionUpdateEntity.UID);
                            controlDBHandler.UpdateTransactionStatus(SQLite3.Result.Done);
                        }

                        // A missing EntityData is not a SQLite error, so it is rethrown without a
                        // retry.
                        if (updateEntityData == null)
                        {
                            throw new System.Exception("Failed to get EntityData for Function Update Entity");
                        }

                        updateEntityDataList.Add(updateEntityData);
                    }
                    catch (SQLiteException dbex)
                    {
                        RetryDBException(in dbex, in i, in retryCount);
                        needRetry = true;
                    }
                    catch (System.Exception ex)
                    {
                        FSLogger.ErrorC("[Exception][Retry(%d1 / %d2)] %s1", d1: i + 1, d2: retryCount, s1: ex.Message);
                        throw;
                    }

                    if (BusinessDBException.RetrySleep(in needRetry, in i, in retryCount) == false)
                    {
                        break;
                    }
                }

                // Serialize EntityData List
                byte[] implEntityDataList = Singleton<IPCProxy>.GetInstance().SerializeEntityList(updateEntityDataList);

                // A null from the serializer is turned into an exception so that it follows the
                // same logging path as other failures.
                if (implEntityDataList == null)
                {
                    throw new System.Exception("Failed to get Serialized EntityData");
                }

                return implEntityDataList;
            }
            catch (BusinessDBException dbex)
            {
                // The null-conditionals are needed because this catch can also be reached when the
                // argument itself was null.
                FSLogger.ErrorC("[Exception] Entity(UID[%d1], ID[%s1])", d1: functionUpdateEntity?.UID ?? -1, s1: functionUpdateEntity?.entity?.ID);
                HandleDBException(in dbex);
                return null;
            }
            catch (System.Exception ex)
            {
                FSLogger.ErrorC("[Exception] Entity(UID[%d1], ID[%s1])", d1: functionUpdateEntity?.UID ?? -1, s1: functionUpdateEntity?.entity?.ID);
                FSLogger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads the EntityData list for a parent entity's UID through LoadEntityDataList inside
        /// one handler, and returns null on failure.
        /// </summary>
        public List<EntityData> GetEntityDataList(ImplEntity notifyParentEntity, int retryCount = 5)
        {
            try
            {
                if (notifyParentEntity == null)
                {
                    throw new System.Exception("Notify Parent ImplEntity is null");
                }

                FSLogger.InfoC("[START] Parent(UID[%d1], ID[%s1], ChildCount[%d2])",
                    d1: notifyParentEntity.UID, s1: notifyParentEntity.entity.ID, d2: notifyParentEntity.Children?.Count ?? 0);

                List<EntityData> entityDataList = null;
                for (int i = 0; i < retryCount; ++i)
                {
                    // Drops any list from a failed earlier attempt before trying again.
                    entityDataList?.Clear();

                    bool needRetry = false;
                    try
                    {
                        using (ControlDBHandler controlDBHandler = new ControlDBHandler())
                        {
                            // Get EntityDataList
                            entityDataList = LoadEntityDataList(controlDBHandler, notifyParentEntity.UID);
                            controlDBHandler.UpdateTransactionStatus(SQLite3.Result.Done);
                        }
                    }
                    catch (SQLiteException dbex)
                    {
                        RetryDBException(in dbex, in i, in retryCount);
                        needRetry = true;
                    }
                    catch (System.Exception ex)
                    {
                        FSLogger.ErrorC("[Exception][Retry(%d1 / %d2)] %s1", d1: i + 1, d2: retryCount, s1: ex.Message);
                        throw;
                    }

                    if (BusinessDBException.RetrySleep(in needRetry, in i, in retryCount) == false)
                    {
                        break;
                    }
                }

                // Logs -1 as the count when no list was produced, which tells it apart from an
                // empty result.
                FSLogger.InfoC("[END] Parent(UID[%d1], ID[%s1], ChildCount[%d2]), EntityData List Count(%d3)",
                    d1: notifyParentEntity.UID, s1: notifyParentEntity.entity.ID, d2: notifyParentEntity.Children?.Count ?? 0, 
                    d3: entityDataList?.Count ?? -1);

                return entityDataList;
            }
            catch (BusinessDBException dbex)
            {
                FSLogger.ErrorC("[Exception] Parent(UID[%d1], ID[%s1])", d1: notifyParentEntity?.UID ?? -1, s1: notifyParentEntity?.entity?.ID);
                HandleDBException(in dbex);
                return null;
            }
            catch (System.Exception ex)
            {
                FSLogger.ErrorC("[Exception] Parent(UID[%d1], ID[%s1])", d1: notifyParentEntity?.UID ?? -1, s1: notifyParentEntity?.entity?.ID);
                FSLogger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads EntityData for each listed entity in a single handler and transaction. Entities
        /// whose data cannot be loaded are logged and skipped, so the result can be shorter than
        /// the input. A null list fails, while an empty list returns an empty result.
        /// </summary>
        public List<EntityData> GetUpdatedEntityDataList(List<ImplEntity> updateImplEntityList, int retryCount = 5)
        {
            try
            {
                if (updateImplEntityList == null)
                {
                    throw new System.Exception("Updated ImplEntity List is empty");
                }

                FSLogger.InfoC("[START] Updated ImplEntity List Count(%d1)", d1: updateImplEntityList.Count);

                // Create and Make Child Entity List
                List<EntityData> updateEntityDataList = new List<EntityData>();
                // Underscore-joined UIDs of the entities that did load; used only in the END log
                // line.
                string updateIdList = null;

                for (int i = 0; i < retryCount; ++i)
                {
                    // if re-try, update List should be reset
                    updateEntityDataList.Clear();
                    // Reset together with the data list so that a retry does not repeat UIDs in
                    // the log string.
                    updateIdList = null;

                    bool needRetry = false;
                    try
                    {
                        using (ControlDBHandler controlDBHandler = new ControlDBHandler())
                        {
                            foreach (ImplEntity implEntity in updateImplEntityList)
                            {
                                // Load EntityData
                                EntityData updateEntityData = LoadEntityData(controlDBHandler, implEntity.UID);
                                if (updateEntityData == null)
                                {
                                    FSLogger.Exception(new System.Exception(
                                        string.Format("Failed to load EntityData: EntityUID({0})", implEntity.UID)));                                    
                                    // A missing row skips only this entity; the transaction still
                                    // ends as Done and the other entities are kept.
                                    continue;
                                }
                                updateEntityDataList.Add(updateEntityData);

                                // make log string for Update Entity ID List
                                MakeChildList(implEntity.UID, ref updateIdList);
                            }
                            // Marked Done only after every entity has been visited, so a
                            // SQLiteException partway through retries the whole batch.
                            controlDBHandler.UpdateTransactionStatus(SQLite3.Result.Done);
                        }
                    }
                    catch (SQLiteException dbex)
                    {
                        RetryDBException(in dbex, in i, in retryCount);
                        needRetry = true;
                    }
                    catch (System.Exception ex)
                    {
                        FSLogger.ErrorC("[Exception][Retry(%d1 / %d2)] %s1", d1: i + 1, d2: retryCount, s1: ex.Message);
                        throw;
                    }

                    if (BusinessDBException.RetrySleep(in needRetry, in i, in retryCount) == false)
                    {
                        break;
                    }
                }

                FSLogger.InfoC("[END] Updated ImplEntity(Count[%d1], List[%s1])", d1: updateImplEntityList.Count, s1: updateIdList);

                // On a BusinessDBException or any other error the catches below return null, never
                // a partial list.
                return updateEntityDataList;
            }
            catch (BusinessDBException dbex)
            {
                FSLogger.ErrorC("[Exception] Updated ImplEntity List Count(%d1)", d1: updateImplEntityList?.Count ?? -1);
                HandleDBException(in dbex);
                return null;
            }
            catch (System.Exception ex)
            {
                FSLogger.ErrorC("[Exception] Updated ImplEntity List Count(%d1)", d1: updateImplEntityList?.Count ?? -1);
                FSLogger.Exception(ex);
                return null;
            }
        }
        #endregion  View DB Cache Update
    }
}
