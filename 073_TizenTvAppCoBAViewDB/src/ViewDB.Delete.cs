/*
 * Private helpers of the ViewDB partial class that delete or rewrite stored entity, element and
 * menu-item rows through businessData, plus two debug helpers. Each database helper takes the
 * caller's ControlDBHandler and handles errors the same way: an SQLiteException is logged and
 * rethrown, while any other exception is logged and turned into a false or partial result. The
 * count-based deleters read the rows only to count them, and they issue the bulk delete only when
 * the count is above zero. As a result, true means a delete call was made. DeleteDBEntities walks
 * child entities depth-first and also removes each deleted entity from the EntityCache singleton.
 */
using System;
using SQLite;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BusinessData;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    partial class ViewDB
    {

        /// <summary>
        /// Writes a new child menu-item count and list into an element only when either value
        /// differs from what the element holds. It returns true only after UpdateElement has been
        /// called. For example, if the element holds count 3 and list "a", calling with 3 and "a"
        /// logs and returns false without a write, while calling with 4 and "a" updates the element
        /// and returns true.
        /// </summary>
        private bool UpdateMenuItemChildList(ControlDBHandler handler, TableEntity dbEntity,
                                             TableElement dbElement, int menuItemCount, string menuItemList)
        {
            try
            {
                bool retVal = false;

                // A null element reaches the generic catch below, so the caller gets false rather
                // than an exception.
                if (dbElement == null)
                {
                    throw new Exception($"DB Element is null");
                }
                // The list is compared with string ==, which is value equality, so an identical
                // list in a different string instance does not cause a write.
                if (dbElement.menuItemCount == menuItemCount &&
                    dbElement.childMenuItemList == menuItemList)
                {
                    FSLogger.InfoC("The child menuitem list is the same of current ElementUID(%d1) / MenuItemCount(%d2) / MenuItemList(%s1)",
                                     dbElement.UID, menuItemCount, 9999999L, 9999999L, 9999999L, menuItemList);
                }
                else
                {
                    FSLogger.InfoC("EntityUID(%d1), ElementUID(%d2): Count(%d3 => %d4), List(%s1 => %s2)",
                                     dbElement.entityUID, dbElement.UID, dbElement.menuItemCount, menuItemCount, 9999999L,
                                     dbElement.childMenuItemList, menuItemList);

                    // The in-memory element is changed before UpdateElement runs. If that call
                    // throws, the object keeps the new values even though the stored row may not.
                    dbElement.menuItemCount     = menuItemCount;
                    dbElement.childMenuItemList = menuItemList;
                    businessData.UpdateElement(handler, dbEntity, dbElement);
                    retVal = true;
                }
                return retVal;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] Current EntityUID(%d1), ElementUID(%d2), MenuItem(Count[%d3], List[%s1])",
                                  dbElement?.entityUID ?? -1, dbElement?.UID ?? -1, menuItemCount, 9999999L, 9999999L, menuItemList);
                // A database failure is passed to the caller instead of being turned into false,
                // so callers can tell storage errors apart from other failures.
                throw;
            }
            catch (Exception ex)
            {
                FSLogger.ErrorC("[Exception] Current EntityUID(%d1), ElementUID(%d2), MenuItem(Count[%d3], List[%s1])",
                                  dbElement?.entityUID ?? -1, dbElement?.UID ?? -1, menuItemCount, 9999999L, 9999999L, menuItemList);
                FSLogger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes an entity and, first, every entity listed under it, by recursing into each
        /// child. For a tree 1 → 2 → 3, the deletes run in the order 3, 2, 1. Child results do not
        /// change the outcome, because retVal is set to true unconditionally once this entity is
        /// deleted.
        /// </summary>
        private bool DeleteDBEntities(ControlDBHandler handler, int entityUID)
        {
            FSLogger.InfoC("[DeleteDBEntities START] EntityUID(%d1)", entityUID);

            try
            {
                bool retVal = false;
                List<TableEntity> listEntityChild = businessData.GetSiblingEntityListOfParent(handler, entityUID);

                FSLogger.InfoC("Child Sibling Entity Count (%d1)", (listEntityChild == null ? 0 : listEntityChild.Count));

                // If GetSiblingEntityListOfParent returns null, there are no children to visit
                // and the entity itself is still deleted.
                foreach (TableEntity entityChild in listEntityChild ?? new List<TableEntity>())
                {
                    // An SQLiteException from any depth is rethrown at each level and ends the
                    // whole walk. Any other child failure only makes that child return false, and
                    // deletion of the siblings and this entity continues.
                    if (DeleteDBEntities(handler, entityChild.UID))
                    {
                        retVal = true;
                    }
                }
                businessData.DeleteEntity(handler, entityUID);
                // The cache entry is removed only after the database delete. If DeleteEntity
                // throws, the cache still holds the entity.
                Singleton<EntityCache>.GetInstance().DeleteEntity(entityUID);
                retVal = true;

                FSLogger.InfoC("[DeleteDBEntities END] EntityUID(%d1) is deleted", entityUID);
                return retVal;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] Delete Entity: EntityUID(%d1)", entityUID);
                // Rethrowing here is what lets an SQLite failure deep in the recursion surface to
                // the original caller after each level has logged it.
                throw;
            }
            catch (Exception ex)
            {
                FSLogger.ErrorC("[Exception] Delete Entity: EntityUID(%d1)", entityUID);
                FSLogger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Removes all elements of an entity with a single bulk call. It returns true only when at
        /// least one element was found beforehand.
        /// </summary>
        private bool DeleteDBAllElements(ControlDBHandler handler, TableEntity dbEntity)
        {
            bool retVal = false;

            try
            {
                List<TableElement> dbElementList = businessData.GetElementListOfEntity(handler, dbEntity);
                int entityUID = dbEntity.UID;
                // A null list from the lookup is treated as zero elements, so the bulk delete is
                // skipped.
                int count     = (dbElementList == null) ? 0 : dbElementList.Count;

                if (count > 0)
                {
                    FSLogger.InfoC("[DB_DeleteDBElements Info] Deleted Elements of EntityUID(%d1) / Count (%d2)", entityUID, count);

                    businessData.DeleteAllElements(handler, dbEntity, true);
                    retVal = true;
                }
                else
                {
                    FSLogger.InfoC("[DB_DeleteDBElements Info] There are no Elements of EntityUID(%d1)", entityUID);
                }
                return retVal;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] Delete Elements of EntityUID(%d1)", dbEntity?.UID ?? -1);
                throw;
            }
            catch (Exception ex)
            {
                FSLogger.ErrorC("[Exception] Delete Elements of EntityUID(%d1)", dbEntity?.UID ?? -1);
                FSLogger.Exception(ex);
                return retVal;
            }
        }

        /// <summary>
        /// Deletes the elements at indexes start up to, but not including, end, one call per
        /// element. For example, start=2 and end=5 deletes indexes 2, 3 and 4. If start &gt;= end,
        /// nothing is deleted and the method returns false. The ref list is only read, never
        /// reassigned or shortened.
        /// </summary>
        private bool DeleteRangeDBElements(ControlDBHandler handler, TableEntity dbEntity,
                                           ref List<TableElement> dbSortedElementList, int start, int end)
        {
            bool retVal = false;

            try
            {
                for (int i = start; i < end; i++)
                {
                    FSLogger.DebugC("[DeleteRangeDBElements Debug] Index (%d1) / EntityUID(%d2), ElementUID(%d3) / Index (%d4) - (%d5)",
                                      i, dbSortedElementList[i].entityUID, dbSortedElementList[i].UID, start, end);

                    businessData.DeleteElement(handler, dbEntity, dbSortedElementList[i], true);
                    retVal = true;
                }

                FSLogger.InfoC("[DeleteRangeDBElements Info] Update (%s1) / DB Elements are deleted. Index (%d1) - (%d2)",
                                 start, end, 9999999L, 9999999L, 9999999L, ((retVal == true) ? "TRUE" : "FALSE"));
                return retVal;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite  Exception] Delete DB Elements: Index (%d1) - (%d2)", start, end);
                throw;
            }
            catch (Exception ex)
            {
                FSLogger.ErrorC("[Exception] Delete DB Elements: Index (%d1) - (%d2)", start, end);
                FSLogger.Exception(ex);
                // An index outside the list raises a non-SQLite exception. It lands here and
                // returns retVal, which is already true if earlier indexes were deleted.
                return retVal;
            }
        }

        /// <summary>
        /// Bulk-deletes every menu item of an entity. The preceding lookup serves only to decide
        /// whether there is anything to delete and to log the count.
        /// </summary>
        private bool DeleteAllMenuItemsOfEntity(ControlDBHandler handler, int entityUID)
        {
            bool retVal = false;

            try
            {
                List<TableMenuItem> dbMenuItemList = businessData.GetMenuItemListOfEntity(handler, entityUID);
                int count = (dbMenuItemList == null) ? 0 : dbMenuItemList.Count;

                if (count > 0)
                {
                    FSLogger.InfoC("[DB_DeleteDBMenuItems Info] Deleted MenuItems of EntityUID(%d1) / Count (%d2)",
                        entityUID, count);

                    businessData.DeleteAllMenuItems(handler, entityUID, true);
                    retVal = true;
                }
                else
                {
                    FSLogger.InfoC("[DB_DeleteDBMenuItems Info] There are no MenuItems of EntityUID(%d1)", entityUID);
                }
                return retVal;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite  Exception] Failed to delete MenuItems of EntityUID(%d1)", entityUID);
                throw;
            }
            catch (Exception ex)
            {
                FSLogger.ErrorC("[Exception] Failed to delete MenuItems of EntityUID(%d1)", entityUID);
                FSLogger.Exception(ex);
                return retVal;
            }
        }

        /// <summary>
        /// Bulk-deletes the menu items of one element. The lookup uses the element's own entityUID
        /// and UID, while the bulk delete also receives dbEntity.
        /// </summary>
        private bool DeleteAllMenuItemsOfElement(ControlDBHandler handler, TableEntity dbEntity, TableElement dbElement)
        {
            try
            {
                // Throwing inside the try sends a null element to the generic catch, so the method
                // logs and returns false.
                if (dbElement == null)
                {
                    throw new Exception("[DeleteDBMenuItems Exception] TableElement is null");
                }

                bool retVal = false;
                List<TableMenuItem> dbMenuItemList = businessData.GetMenuItemListOfElement(handler, dbElement.entityUID, dbElement.UID);
                int count = (dbMenuItemList == null) ? 0 : dbMenuItemList.Count;

                if (count > 0)
                {
                    businessData.DeleteAllMenuItemsOfElement(handler, dbEntity, dbElement, true);
                    retVal = true;
                    FSLogger.InfoC("[DB_DeleteDBMenuItems Info] Deleted MenuItems of EntityUID(%d1), ElementUID(%d2), MenuItem Count(%d3)",
                        dbElement.entityUID, dbElement.UID, count);
                }
                else
                {
                    FSLogger.InfoC("[DB_DeleteDBMenuItems Info] There are no MenuItems of EntityUID(%d1), ElementUID(%d2)",
                                     dbElement.entityUID, dbElement.UID);
                }
                // This log runs on both branches, so it also appears when no menu items existed
                // and count is 0.
                FSLogger.InfoC("[DB_DeleteDBMenuItems Info] Deleted MenuItems of EntityUID(%d1), ElementUID(%d2), MenuItem Count(%d3)",
                                 dbElement.entityUID, dbElement.UID, count);
                return retVal;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite  Exception] Failed to delete MenuItems of EntityUID(%d1), ElementUID(%d2)",
                                  dbElement?.entityUID ?? -1, dbElement?.UID ?? -1);
                throw;
            }
            catch (Exception ex)
            {
                FSLogger.ErrorC("[Exception] Failed to delete MenuItems of EntityUID(%d1), ElementUID(%d2)",
                                  dbElement?.entityUID ?? -1, dbElement?.UID ?? -1);
                FSLogger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes the menu items at indexes start up to, but not including, end. Only each item's
        /// UID is passed to businessData, together with the given entity and element.
        /// </summary>
        private bool DeleteRangeDBMenuItems(ControlDBHandler handler, TableEntity dbEntity, TableElement dbElement,
                                            ref List<TableMenuItem> dbSortedMenuItemList, int start, int end)
        {
            bool retVal = false;

            // This null check sits outside the try, so it logs through FSLogger.Exception and
            // returns false directly. A null sorted list is tolerated in the message through the
            // ?. operator.
            if (dbElement == null)
            {
                FSLogger.Exception(new Exception(string.Format("[DeleteRangeDBMenuItems Exception] DB Element is null: " +
                                    "SortedMenuItemCount({0}) / Start({1}) / End({2})", dbSortedMenuItemList?.Count, start, end)));
                return retVal;
            }

            try
            {
                for (int i = start; i < end; i++)
                {
                    FSLogger.DebugC("[DB_DeleteDBMenuItems Debug] EntityUID(%d1) / ElementUID(%d2) / MenuItemUID(%d3) / Index (%d4) - (%d5)",
                                      dbSortedMenuItemList[i].entityUID, dbSortedMenuItemList[i].elementUID, dbSortedMenuItemList[i].UID, start, end);

                    businessData.DeleteMenuItem(handler, dbEntity, dbElement, dbSortedMenuItemList[i].UID, true);
                    retVal = true;
                }

                FSLogger.InfoC("[DB_DeleteDBMenuItems Info] Update (%s1) / DB MenuItems are deleted. Index (%d1) - (%d2)",
                                 start, end, 9999999L, 9999999L, 9999999L, ((retVal == true) ? "TRUE" : "FALSE"));

                return retVal;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite  Exception] Delete DB MenuItems: Index (%d1) - (%d2)", start, end);
                throw;
            }
            catch (Exception ex)
            {
                FSLogger.ErrorC("[Exception] Delete DB MenuItems: Index (%d1) - (%d2)", start, end);
                FSLogger.Exception(ex);
                // As with the element range delete, a failure after some deletions returns true.
                return retVal;
            }
        }

        /// <summary>
        /// Returns s repeated num times. For example, Space(3, "  ") gives six spaces, and num
        /// &lt;= 0 gives "". It builds the result by repeated concatenation, which allocates a new
        /// string on each pass.
        /// </summary>
        private string Space(int num, string s)
        {
            string ret = "";
            for (int i = 0; i < num; i++)
            {
                ret += s;
            }
            return ret;
        }

        /// <summary>
        /// Debug dump that starts from the entities returned for parent UID 0 and prints each one
        /// at depth 0 through PrintEntity_.
        /// </summary>
        private void PrintAll(ControlDBHandler handler)
        {
            FSLogger.DebugC("DDD PrintAll BEGIN");
            List<TableEntity> entityList = businessData.GetSiblingEntityListOfParent(handler, 0);
            // A null list returns early, so the END marker is not logged in that case.
            if (entityList == null)
            {
                return;
            }
            foreach (TableEntity entity in entityList)
            {
                PrintEntity_(handler, entity, 0);
            }

            FSLogger.DebugC("DDD PrintAll END");
        }
    }
}
