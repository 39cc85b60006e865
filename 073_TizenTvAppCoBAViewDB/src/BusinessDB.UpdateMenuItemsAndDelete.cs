/*
 * Keeps the stored menu items of a view-DB element in step with a new list of menu items, and
 * removes entities, elements and menu items through the businessData layer. UpdateDBMenuItems
 * reads the element's children in sorted order and pairs them with the new items by position. It
 * clears or trims surplus rows with the delete helpers, updates rows that differ, creates rows for
 * extra items, and then writes the rebuilt child list back onto the element. The delete methods
 * catch and log exceptions and report through a bool whether any row was removed. DeleteDBEntities
 * recurses depth-first so related entities go before the entity itself and its EntityCache entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    internal partial class BusinessDB : Singleton<BusinessDB>
    {
        /// <summary>
        /// Returns true if any row or the child list was changed, and false if nothing changed or
        /// the call failed early. For example, with 5 DB rows and 3 new items, rows 3 and 4 are
        /// deleted, rows 0 to 2 are compared, and nothing is created. With 2 DB rows and 4 new
        /// items, rows 0 and 1 are compared and items 2 and 3 are created.
        /// </summary>
        public bool UpdateDBMenuItems(ControlDBHandler handler, TableElement dbElement, List<MenuItem> menuItems)
        {
            bool ret = false;
            // A null element returns false before any database access, so the menu items are left
            // untouched.
            if (dbElement == null)
            {
                FSLogger.Exception(new Exception(string.Format("DB Element is null: MenuItemCount({0})", menuItems?.Count)));
                return ret;
            }
            var entityUID = dbElement.entityUID;
            var elemUID = ((TableBase)dbElement).UID;

            try
            {
                // The list comes back sorted, so position i in the DB list is matched against
                // position i in menuItems; the whole diff depends on that ordering.
                List<TableMenuItem> dbMenuItems = this.businessData.GetSortedChildMenuItemList(handler, entityUID, elemUID);
                int dbMenuItemsCount = dbMenuItems?.Count ?? 0;
                int newMenuItemsCount = menuItems?.Count ?? 0;
                // childList collects the UIDs of the kept and created rows in order through
                // MakeChildList, and stays null when no item is kept or created.
                string childList = null;

                FSLogger.InfoC("[START] EntityUID(%d1) / ElementUID(%d2) / currentDBMenuItemsCount (%d3) vs. newMenuItemsCount (%d4)",
                        entityUID, elemUID, dbMenuItemsCount, newMenuItemsCount);

                // When both sides are empty there is nothing to diff, and only a stale count or
                // child list on the element is reset. ret becomes true only if that reset was
                // written.
                if (dbMenuItemsCount == 0 && newMenuItemsCount == 0)
                {
                    FSLogger.InfoC("There are no menuitems for update: EntityUID(%d1) / ElementUID(%d2) / currentDBMenuItemsCount (%d3) vs. newMenuItemsCount (%d4)",
                        entityUID, elemUID, dbMenuItemsCount, newMenuItemsCount);
                    if (dbElement.menuItemCount != 0 || dbElement.childMenuItemList != null)
                    {
                        FSLogger.ErrorC("[Exception] Invalid Child MenuItem Info: EntityUID(%d1), ElementUID(%d2), MenuItem(Count[%d3], List[%s1])",
                            entityUID, elemUID, dbElement.menuItemCount, 9999999L, 9999999L, dbElement.childMenuItemList);
                        dbElement.menuItemCount = 0;
                        dbElement.childMenuItemList = null;
                        this.businessData.UpdateElement(handler, dbElement);
                        ret = true;
                    }
                    return ret;
                }

                // When the new list is empty but the DB has rows, every menu item of the element
                // is removed. childList stays null and the count passed on below is 0.
                if (newMenuItemsCount == 0)
                {
                    if (DeleteAllMenuItemsOfElement(handler, dbElement) == false)
                    {
                        FSLogger.Exception(new Exception(string.Format("Failed to delete unused db menuitems: EntityUID({0}), ElementUID({1}) / New MenuItem: 0, currentDBMenuItemsCount ({2})",
                            entityUID, elemUID, dbMenuItemsCount)));
                        return ret;
                    }
                    ret = true;
                    FSLogger.InfoC("DB MenuItems are deleted of EntityUID(%d1), ElementUID(%d2) / Index: (%d3) - (%d4)",
                        entityUID, elemUID, newMenuItemsCount, dbMenuItemsCount);
                }
                else
                {
                    // Rows at positions newMenuItemsCount to dbMenuItemsCount - 1 have no
                    // counterpart and are removed, leaving exactly as many rows as new items.
                    if (dbMenuItemsCount > newMenuItemsCount)
                    {
                        if (DeleteRangeDBMenuItems(handler, dbElement, ref dbMenuItems, newMenuItemsCount, dbMenuItemsCount) == false)
                        {
                            FSLogger.Exception(new Exception(string.Format("Failed to delete unused db menuitems: EntityUID({0}), ElementUID({1}) / Index: ({2}) - ({3})",
                                entityUID, elemUID, newMenuItemsCount, dbMenuItemsCount)));
                            return ret;
                        }
                        ret = true;
                        FSLogger.DebugC("MenuItems(DB) are deleted: EntityUID(%d1) / ElementUID(%d2) / Index: (%d3) - (%d4)",
                            entityUID, elemUID, newMenuItemsCount, dbMenuItemsCount);
                        // The count shrinks while dbMenuItems still holds the removed rows past
                        // this index. The loops below stop at the new size, so those removed rows
                        // are never read.
                        dbMenuItemsCount = newMenuItemsCount;
                    }

                    // Only positions present on both sides are compared; after the trim above this
                    // is the smaller of the two original counts.
                    int compareCount = Math.Min(dbMenuItemsCount, newMenuItemsCount);
                    for (int index = 0; index < compareCount; index++)
                    {
                        TableMenuItem dbItem = dbMenuItems[index];
                        FSLogger.DebugC("DIFF: DB MenuItem (EntityUID(%d1), ElementUID(%d2), ID: %s1) / Entity Element (EntityUID(%d3), ID: %s2)",
                                       dbItem.entityUID, dbItem.elementUID, entityUID, 9999999L, 9999999L, dbItem.menuItemID, menuItems[index].ID);
                        if (this.businessData.CompareMenuItem(menuItems[index], dbItem) == false)
                        {
                            this.businessData.UpdateMenuItem(handler, dbItem, menuItems[index]);
                            ret = true;
                            FSLogger.DebugC("Index (%d1) / Updated DB MenuItem", index);
                        }
                        // Every compared row is appended, changed or not, so childList lists all
                        // kept UIDs in the same order as menuItems.
                        MakeChildList(((TableBase)dbItem).UID, ref childList);
                    }

                    // After any trim the DB count never exceeds the new count, so this equals
                    // newMenuItemsCount. The loop below runs only for items beyond the existing
                    // rows.
                    var createCount = Math.Max(dbMenuItemsCount, newMenuItemsCount);
                    for (int index = compareCount; index < createCount; index++)
                    {
                        // Each created row's UID is appended after the kept ones, so the child
                        // list keeps the order of menuItems.
                        var newMenuItemUID = this.businessData.CreateMenuItem(handler, entityUID, elemUID, menuItems[index]);
                        ret = true;
                        MakeChildList(newMenuItemUID, ref childList);
                        FSLogger.DebugC("Index (%d1) / New DB MenuItem is created: EntityUID(%d2) / ElementUID(%d3) / MenuItemUID(%d4) / ID (%s1)",
                                       index, entityUID, elemUID, newMenuItemUID, 9999999L, menuItems[index].ID);
                    }
                }

                // The child list and count are written back to the element through
                // UpdateMenuItemChildList. A true result also marks the update as a change.
                if (UpdateMenuItemChildList(handler, entityUID, elemUID, newMenuItemsCount, childList))
                {
                    ret = true;
                }

                FSLogger.InfoC("[END] Menuitems of EntityUID(%d1) / ElementUID(%d2) are updated and created / currentDBMenuItemsCount (%d3) vs. newMenuItemsCount (%d4)",
                        entityUID, elemUID, dbMenuItemsCount, newMenuItemsCount);
                return ret;
            }
            catch (Exception e)
            {
                // ret keeps whatever value it had reached, so rows changed before the exception
                // still make the method return true.
                FSLogger.ErrorC("[Exception] EntityUID(%d1) / ElementUID(%d2) / MenuItem Count (%d3)", entityUID, elemUID, menuItems == null ? 0 : menuItems.Count);
                FSLogger.Exception(e);
                return ret;
            }
        }

        /// <summary>
        /// Deletes depth-first: every entity listed by GetSiblingEntityListOfParent is removed
        /// recursively before this entity's own rows. An exception stops the remaining work at that
        /// level and is only logged, so the caller gets no failure signal.
        /// </summary>
        public void DeleteDBEntities(ControlDBHandler handler, int entityUID)
        {
            FSLogger.InfoC("[START] EntityUID(%d1)", entityUID);

            try
            {
                var InternalEntities = this.businessData.GetSiblingEntityListOfParent(handler, entityUID);
                FSLogger.InfoC("Child Sibling Entity Count (%d1)", InternalEntities == null ? 0 : InternalEntities.Count);
                foreach (var InternalEntity in InternalEntities)
                {
                    DeleteDBEntities(handler, ((TableBase)InternalEntity).UID);
                }

                // The database rows go first and the cache entry second. If DeleteAllEntity
                // throws, the EntityCache entry stays in place.
                this.businessData.DeleteAllEntity(handler, entityUID);
                Singleton<EntityCache>.GetInstance().DeleteEntity(entityUID);
                FSLogger.InfoC("[END] EntityUID(%d1) is deleted", entityUID);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Delete Entity: EntityUID(%d1)", entityUID);
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Returns true only when the entity had at least one element and DeleteAllElements
        /// returned without throwing. An entity with no elements returns false without calling the
        /// delete.
        /// </summary>
        public bool DeleteDBAllElements(ControlDBHandler handler, int entityUID)
        {
            bool ret = false;
            try
            {
                var dbElements = this.businessData.GetElementListOfEntity(handler, entityUID);
                int dbElementCount = dbElements?.Count ?? 0;
                if (dbElementCount > 0)
                {
                    FSLogger.InfoC("Deleted Elements of EntityUID(%d1) / Count (%d2)",
                        entityUID, dbElementCount);
                    this.businessData.DeleteAllElements(handler, entityUID, true);
                    ret = true;
                }
                else
                {
                    FSLogger.InfoC("There are no Elements of EntityUID(%d1)", entityUID);
                }
                return ret;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Delete Elements of EntityUID(%d1)", entityUID);
                FSLogger.Exception(e);
                return ret;
            }
        }

        /// <summary>
        /// Deletes the elements at positions start to end - 1 of the sorted list, which itself is
        /// not modified. If start is at or past end nothing is deleted and the result is false. An
        /// exception partway keeps the earlier deletions and still returns true if any happened.
        /// </summary>
        public bool DeleteRangeDBElements(ControlDBHandler handler, int entityUID, ref List<TableElement> dbSortedElementList, int start, int end)
        {
            bool ret = false;
            try
            {
                for (int index = start; index < end; index++)
                {
                    FSLogger.DebugC("Index (%d1) / EntityUID(%d2), ElementUID(%d3) / Index (%d4) - (%d5)",
                        index, dbSortedElementList[index].entityUID, ((TableBase)dbSortedElementList[index]).UID, start, end);
                    this.businessData.DeleteElement(handler, entityUID, dbSortedElementList[index], true);
                    ret = true;
                }
                FSLogger.InfoC("Update (%s1) / DB Elements are deleted. Index (%d1) - (%d2)",
                    start, end, 9999999L, 9999999L, 9999999L, ret ? "TRUE" : "FALSE");
                return ret;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Delete DB Elements: Index (%d1) - (%d2)", start, end);
                FSLogger.Exception(e);
                return ret;
            }
        }

        /// <summary>
        /// Mirrors DeleteDBAllElements for menu items across the whole entity: the lookup decides
        /// whether DeleteAllMenuItems is called at all, and the result says whether it was.
        /// </summary>
        public bool DeleteAllMenuItemsOfEntity(ControlDBHandler handler, int entityUID)
        {
            bool ret = false;
            try
            {
                var dbMenuItems = this.businessData.GetMenuItemListOfEntity(handler, entityUID);
                int dbMenuItemsCount = dbMenuItems?.Count ?? 0;
                if (dbMenuItemsCount > 0)
                {
                    FSLogger.InfoC("Deleted MenuItems of EntityUID(%d1) / Count (%d2)",
                        entityUID, dbMenuItemsCount);
                    this.businessData.DeleteAllMenuItems(handler, entityUID, true);
                    ret = true;
                }
                else
                {
                    FSLogger.InfoC("There are no MenuItems of EntityUID(%d1)", entityUID);
                }
                return ret;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Failed to delete MenuItems of EntityUID(%d1)", entityUID);
                FSLogger.Exception(e);
                return ret;
            }
        }

        /// <summary>
        /// Unlike the other delete methods, any exception here returns false, even after the delete
        /// call has run. UpdateDBMenuItems treats a false result as a failed delete.
        /// </summary>
        public bool DeleteAllMenuItemsOfElement(ControlDBHandler handler, TableElement dbElement)
        {
            try
            {
                // A null element is thrown rather than returned, so it is logged through the same
                // catch block as database errors and ends in false.
                if (dbElement == null)
                {
                    throw new Exception("TableElement is null");
                }

                bool ret = false;
                var dbMenuItems = this.businessData.GetMenuItemListOfElement(handler, dbElement.entityUID, ((TableBase)dbElement).UID);
                int dbMenuItemsCount = dbMenuItems?.Count ?? 0;

                // The delete is called only when the element has menu items. An element with none
                // returns false.
                if (dbMenuItemsCount > 0)
                {
                    this.businessData.DeleteAllMenuItemsOfElement(handler, dbElement, true);
                    ret = true;
                    FSLogger.InfoC("Deleted MenuItems of EntityUID(%d1), ElementUID(%d2), MenuItem Count(%d3)",
                        dbElement.entityUID, ((TableBase)dbElement).UID, dbMenuItemsCount);
                }
                else
                {
                    FSLogger.InfoC("There are no MenuItems of EntityUID(%d1), ElementUID(%d2)",
                       dbElement.entityUID, ((TableBase)dbElement).UID);
                }

                FSLogger.InfoC("Deleted MenuItems of EntityUID(%d1), ElementUID(%d2), MenuItem Count(%d3)",
                        dbElement.entityUID, ((TableBase)dbElement).UID, dbMenuItemsCount);
                return ret;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Failed to delete MenuItems of EntityUID(%d1), ElementUID(%d2)",
                    dbElement?.entityUID ?? -1, ((TableBase)dbElement)?.UID ?? -1);
                FSLogger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Deletes by UID the menu items at positions start to end - 1 of the sorted list, which
        /// itself is not modified. The result is true once any item is removed. The null check sits
        /// outside the try block, so it is logged as an exception without the index range.
        /// </summary>
        public bool DeleteRangeDBMenuItems(ControlDBHandler handler, TableElement dbElement, ref List<TableMenuItem> dbSortedMenuItemList, int start, int end)
        {
            bool ret = false;

            if (dbElement == null)
            {
                FSLogger.Exception(new Exception(string.Format("DB Element is null: SortedMenuItemCount({0}) / Start({1}) / End({2})",
                   dbSortedMenuItemList?.Count, start, end)));
                return ret;
            }

            try
            {
                for (int index = start; index < end; index++)
                {
                    FSLogger.DebugC("EntityUID(%d1) / ElementUID(%d2) / MenuItemUID(%d3) / Index (%d4) - (%d5)",
                        dbSortedMenuItemList[index].entityUID, dbSortedMenuItemList[index].elementUID, ((TableBase)dbSortedMenuItemList[index]).UID, start, end);
                    this.businessData.DeleteMenuItem(handler, dbElement, ((TableBase)dbSortedMenuItemList[index]).UID, true);
                    ret = true;
                }
                FSLogger.InfoC("Update (%s1) / DB MenuItems are deleted. Index (%d1) - (%d2)",
                        start, end, 9999999L, 9999999L, 9999999L, ret ? "TRUE" : "FALSE");
                return ret;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Delete DB MenuItems: Index (%d1) - (%d2)", start, end);
                FSLogger.Exception(e);
                return ret;
            }
        }
    }
}
