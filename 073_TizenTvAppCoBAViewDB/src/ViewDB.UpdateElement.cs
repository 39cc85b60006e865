/*
 * Reconciles the stored view database rows of one entity with a freshly supplied entity: first its
 * element list, then the menu item list of each paired element. Both levels follow one scheme.
 * Stored children are loaded in sorted order, stored rows past the new count are dropped, and rows
 * are compared and updated index by index. Rows are then created for any extra new items, and the
 * resulting child count and child UID string are written back onto the parent record.
 * UpdateDBElementList drives the element level, calling UpdateDBMenuItemList per paired element
 * and UpdateElementChildList at the end. SQLite errors are rethrown, while other exceptions are
 * logged and turned into false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;
using Newtonsoft.Json;

using System.Diagnostics;







namespace Tizen.Tv.App.CoBA.ViewDB
{
    partial class ViewDB : IViewDB
    {
        /// <summary>
        /// Returns true when any element row, menu item row or child field of the entity was
        /// written. Elements are matched purely by position: index i of the stored list is paired
        /// with index i of the new Elements array. A reordering therefore shows up as per-index
        /// updates, not as moves.
        /// </summary>
        private bool UpdateDBElementList(ControlDBHandler handler, ImplEntity implEntity, TableEntity dbEntity)
        {
            try
            {
                bool ret = false;
                int entityUID = implEntity.UID;
                Element[] newElements = implEntity.entity.Elements;
                // The positional pairing below depends on this list's sort order.
                List<TableElement> currentDBElements = businessData.GetSortedChildElementList(handler, dbEntity);

                // A null list or array counts as zero items, so both "nothing stored" and "nothing
                // supplied" fall into the count checks below.
                int currentDBElementsCount = currentDBElements?.Count ?? 0;
                int newElementsCount = newElements?.Length ?? 0;

                // Collects the UIDs of the entity's children in index order through MakeChildList.
                // It stays null when no UID is added, and on the non-empty path it is handed to
                // UpdateElementChildList.
                string changedChildUIDList = null;

                FSLogger.InfoC("[START] EntityUID(%d1), DB Element Count(%d2) vs. Entity Element Count(%d3)",
                    entityUID,
                    currentDBElementsCount,
                    newElementsCount);

                // Nothing is stored and nothing is supplied, so there are no rows to touch, but
                // the entity record may still carry a stale count or child list.
                if (currentDBElementsCount == 0 && newElementsCount == 0)
                {
                    FSLogger.InfoC("There are no elements for update: EntityUID(%d1), DB Element Count(%d2) vs. Entity Element Count(%d3)",
                        entityUID,
                        currentDBElementsCount,
                        newElementsCount);

                    // The entity is reset and saved only when it still claims children; otherwise
                    // this returns false because nothing changed.
                    if (dbEntity.elementCount != 0 ||
                        dbEntity.childElementList != null)
                    {
                        FSLogger.ErrorC("[Exception] Invalid Child Element Info: EntityUID(%d1), Element(Count[%d2], List[%s1])",
                            entityUID,
                            dbEntity.elementCount,
                            9999999L, 9999999L, 9999999L,
                            dbEntity.childElementList);
                        // Menu item count and list are cleared along with the element fields, so
                        // the saved record describes no children at all.
                        dbEntity.elementCount = 0;
                        dbEntity.menuItemCount = 0;
                        dbEntity.childElementList = null;
                        dbEntity.childMenuItemList = null;

                        businessData.UpdateEntity(handler, dbEntity);
                        ret = true;
                    }

                    return ret;
                }

                // Stored elements exist but none are supplied. This path does not call
                // UpdateElementChildList, so DeleteDBAllElements is the only step here that
                // touches the stored children.
                if (newElementsCount == 0)
                {
                    //
                    // There is no item in the Entity but exists in the DB element list.
                    // All of DB element list has to be deleted which from currentDBElementsCount - 1 to 0
                    //
                    if (!DeleteDBAllElements(handler, dbEntity))
                    {
                        FSLogger.Exception(new Exception(String.Format("Failed to delete unused db elements: EntityUID({0}) / New Entity Element Count(0), DB Element Count({1})", entityUID, currentDBElementsCount)));
                        // ret is still false at this point, so a failed deletion is reported to
                        // the caller as no change.
                        return ret;
                    }

                    ret = true;
                    FSLogger.InfoC("All DB Elements of EntityUID(%d1) are deleted / Delete Count (%d2)",
                        entityUID,
                        currentDBElementsCount);
                }
                else
                {
                    // Trims the surplus stored rows from index newElementsCount up to the old
                    // count. The list is passed by ref, and the count is then lowered to
                    // newElementsCount so the loops below see equal lengths. Example: with 5
                    // stored and 3 new, the stored rows beyond the first 3 are removed and 3 pairs
                    // remain to compare.
                    if (currentDBElementsCount > newElementsCount)
                    {
                        //
                        // Delete from currentDBElementsCount to newElementsCount
                        //
                        if (!DeleteRangeDBElements(handler, dbEntity, ref currentDBElements, newElementsCount, currentDBElementsCount))
                        {
                            FSLogger.Exception(new Exception(string.Format("Failed to delete unused db elements: EntityUID({0}) / Index: ({1}) - ({2})", entityUID, newElementsCount, currentDBElementsCount)));
                            return ret;
                        }
                        ret = true;

                        FSLogger.InfoC("[DB_UpdateDBElements Info] DB Elements of EntityUID(%d1) are deleted / Index: (%d2) - (%d3)",
                            entityUID, newElementsCount, currentDBElementsCount);

                        // Re-sync the Entity Tree and DB Tree
                        currentDBElementsCount = newElementsCount;
                    }

                    // After trimming, the stored count can never exceed the new count, so this is
                    // the stored count. Example: 2 stored and 4 new compares indices 0 and 1.
                    int compareDBElements = Math.Min(newElementsCount, currentDBElementsCount);
                    for (int i = 0; i < compareDBElements; ++i)
                    {
                        TableElement currentDBElement = currentDBElements[i];
                        FSLogger.DebugC("[DB_UpdateDBElements Debug] DIFF: DB Element (EntityUID(%d1), EntityID(%s1) / Entity Element (EntityUID(%d2), EntityID(%s2)",
                            currentDBElement.entityUID, entityUID,
                            9999999L, 9999999L, 9999999L,
                            currentDBElement.elementID, newElements[i].ElementID);
                        // Only rows whose content differs from the new element are rewritten;
                        // equal rows cost a comparison but no write.
                        if (!businessData.CompareElement(newElements[i], currentDBElement))
                        {
                            businessData.UpdateElement(handler, dbEntity, currentDBElement, newElements[i]);
                            ret = true;
                            FSLogger.DebugC("Index (%d1) / Updated DB Element", i);
                        }

                        // Menu items are reconciled for every paired element, whether or not the
                        // element row itself changed.
                        if (UpdateDBMenuItemList(handler, dbEntity, currentDBElement, newElements[i].Menu))
                        {
                            ret = true;
                            FSLogger.DebugC("Index (%d1) / Updated DB MenuItems of Current Element (%s1 / %d2)", i, currentDBElement.UID,
                                9999999L, 9999999L, 9999999L,
                                currentDBElement.elementID);
                        }

                        // A UID of 0 is left out of the child UID string.
                        if (currentDBElement.UID != 0)
                        {
                            MakeChildList(currentDBElement.UID, ref changedChildUIDList);
                        }
                    }

                    // This equals newElementsCount here, so the loop creates rows only for new
                    // elements past the paired range. Example: with 2 stored and 4 new, it creates
                    // indices 2 and 3.
                    int allElementsCount = Math.Max(newElementsCount, currentDBElementsCount);
                    for (int i = compareDBElements; i < allElementsCount; ++i)
                    {
                        int newUID = CreateDBElement(handler, implEntity, dbEntity, newElements[i]);
                        // -1 marks a failed creation: the element is skipped, its UID is not
                        // recorded, and it does not set ret by itself.
                        if (newUID == -1)
                        {
                            FSLogger.ErrorC("[Exception]");
                            continue;
                        }

                        FSLogger.DebugC("Index (%d1) / New DB Element is created: EntityUID(%d2) / ElementUID(%d3) / ElementID(%s1) / Element Focusable (%s2)",
                            i, entityUID, newUID, 9999999L, 9999999L, newElements[i].ElementID, (newElements[i].Focusable) ? "TRUE" : "FALSE");
                        FSLogger.DebugC("Index (%d1) / New DB Element is created: UIJson (%s1)", i, 9999999L, 9999999L, 9999999L, 9999999L, newElements[i]?.UIJson);

                        ret = true;
                        // As in the compare loop, a UID of 0 is not recorded in the child UID
                        // string.
                        if (newUID != 0)
                        {
                            MakeChildList(newUID, ref changedChildUIDList);
                        }
                    }

                    // Writes newElementsCount and the collected UID string to the entity record;
                    // the record is saved only when either value differs.
                    if (UpdateElementChildList(handler, dbEntity, newElementsCount, changedChildUIDList))
                    {
                        ret = true;
                    }
                }

                // Both branches log the same counts; only the message text tells whether anything
                // was written.
                if (ret == false)
                {
                    FSLogger.InfoC("[END][Update:%s1] ViewDB NOT Updated - ElementList: EntityUID(%d1), DB Element Count(%d2) vs. Entity Element Count(%d3)",
                        entityUID,
                        currentDBElementsCount,
                        newElementsCount,
                        9999999L, 9999999L,
                        (ret) ? "T" : "F");
                }
                else
                {
                    FSLogger.InfoC("[END][Update:%s1] ViewDB Updated - ElementList: EntityUID(%d1), DB Element Count(%d2) vs. Entity Element Count(%d3)",
                        entityUID,
                        currentDBElementsCount,
                        newElementsCount,
                        9999999L, 9999999L,
                        (ret) ? "T" : "F");
                }

                return ret;
            }
            catch (SQLite.SQLiteException)
            {
                // Database errors are logged with whatever identifiers are available, null-safe
                // with -1, and rethrown, so the caller decides how to handle a failed write.
                FSLogger.ErrorC("[SQLite Exception] EntityUID(%d1) / Entity Element Count(%d2)", implEntity?.UID ?? -1, implEntity?.entity?.Elements?.Length ?? -1);
                throw;
            }
            catch (Exception e)
            {
                // Any other failure is logged and reported as false, which is the same value used
                // for "no change".
                FSLogger.ErrorC("[Exception] EntityUID(%d1) / Entity Element Count(%d2)", implEntity?.UID ?? -1, implEntity?.entity?.Elements?.Length ?? -1);
                FSLogger.Exception(e);
                return false;
            }
        }

        // Entity UID that you want to update, child list string defined in table, Entity Count
        private bool UpdateElementChildList(ControlDBHandler handler, TableEntity dbCurrentEntity, int elementCount, string elementList)
        {
            // Compares the stored child element count and list of the entity record with the given
            // values and updates the fields in memory. The record is saved once, and only if at
            // least one value differs.
            try
            {
                bool ret = false;

                // A null record throws here and lands in the generic catch below, which logs it
                // and returns false.
                if (dbCurrentEntity == null)
                {
                    throw new Exception("DB Entity is null");
                }

                // Old values are captured before overwriting so the change log can show both
                // sides.
                int previousElementCount = dbCurrentEntity.elementCount;
                string previousElementList = dbCurrentEntity.childElementList;

                if (dbCurrentEntity.elementCount != elementCount)
                {
                    dbCurrentEntity.elementCount = elementCount;
                    ret = true;
                }

                // String != compares by content and treats two nulls as equal, so an entity with
                // no stored list and no new list counts as unchanged.
                if (dbCurrentEntity.childElementList != elementList)
                {
                    dbCurrentEntity.childElementList = elementList;
                    ret = true;
                }

                if (ret == false)
                {
                    FSLogger.InfoC("The child element list is the same of EntityUID(%d1), Element(Count[%d2], List[%s1])",
                        dbCurrentEntity.UID,
                        elementCount,
                        9999999L, 9999999L, 9999999L,
                        elementList);
                }
                else
                {
                    FSLogger.InfoC("EntityUID(%d1), Count(%d2 => %d3), List(%s1 => %s2)",
                    dbCurrentEntity.UID,
                    previousElementCount,
                    elementCount,
                    9999999L, 9999999L,
                    previousElementList,
                    elementList);

                    // A single save covers a change in either field.
                    businessData.UpdateEntity(handler, dbCurrentEntity);
                }

                return ret;
            }
            catch (SQLite.SQLiteException)
            {
                // As at the element level, SQLite failures propagate to the caller while other
                // exceptions become false.
                FSLogger.ErrorC("[SQLite Exception] EntityUID(%d1), ElementCount(%d2), ElementList(%s1)",
                    dbCurrentEntity?.UID ?? -1, elementCount, 9999999L, 9999999L, 9999999L, elementList);
                throw;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] EntityUID(%d1), ElementCount(%d2), ElementList(%s1)",
                    dbCurrentEntity?.UID ?? -1, elementCount, 9999999L, 9999999L, 9999999L, elementList);
                FSLogger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Same reconciliation as UpdateDBElementList, one level down. The stored menu items of one
        /// element are matched by position against menuItems: surplus rows are deleted, differing
        /// rows updated and missing rows created. The element's child menu item count and list are
        /// then written through UpdateMenuItemChildList. Returns true when anything was written.
        /// </summary>
        private bool UpdateDBMenuItemList(ControlDBHandler handler, TableEntity dbEntity, TableElement dbElement, List<MenuItem> menuItems)
        {
            try
            {
                // Without an element there is no UID to look items up by, so a null element is
                // thrown here, logged by the generic catch and reported as false.
                if (dbElement == null)
                {
                    throw new Exception(String.Format("DB Element is null: MenuItemCount({0})", menuItems?.Count));
                }

                bool ret = false;

                int entityUID = dbElement.entityUID;
                int elementUID = dbElement.UID;

                // Items are fetched by this element's UID within the entity, and their order
                // decides which menuItems[i] each row is paired with.
                List<TableMenuItem> currentDBMenuItems = businessData.GetSortedChildMenuItemList(handler, dbEntity, elementUID);

                int currentDBMenuItemCount = currentDBMenuItems?.Count ?? 0;
                int newMenuItemsCount = menuItems?.Count ?? 0;

                string changedChildUIDList = null;
                FSLogger.InfoC("[START] EntityUID(%d1), ElementUID(%d2), DB MenuItem Count(%d3) vs. Entity MenuItem Count(%d4)",
                    entityUID,
                    elementUID,
                    currentDBMenuItemCount,
                    newMenuItemsCount);

                // Nothing is stored and nothing is supplied; only a stale count or list on the
                // element record may need clearing.
                if (currentDBMenuItemCount == 0 && newMenuItemsCount == 0)
                {
                    FSLogger.InfoC("There are no menuitems for update: EntityUID(%d1), ElementUID(%d2), DB MenuItem Count(%d3) vs. Entity MenuItem Count(%d4)",
                        entityUID,
                        elementUID,
                        currentDBMenuItemCount,
                        newMenuItemsCount);

                    if (dbElement.menuItemCount != 0 ||
                        dbElement.childMenuItemList != null)
                    {
                        FSLogger.ErrorC("[Exception] Invalid Child MenuItem Info: EntityUID(%d1), ElementUID(%d2), MenuItem(Count[%d3], List[%s1])",
                            entityUID,
                            elementUID,
                            dbElement.menuItemCount,
                            9999999L, 9999999L,
                            dbElement.childMenuItemList);

                        dbElement.menuItemCount = 0;
                        dbElement.childMenuItemList = null;

                        // Saves the cleared element record itself, using the overload that takes
                        // no source element.
                        businessData.UpdateElement(handler, dbEntity, dbElement);
                        ret = true;
                    }

                    return ret;
                }

                // All stored items are removed. Unlike the element level, UpdateMenuItemChildList
                // is still called afterwards, with count 0 and a null list.
                if (newMenuItemsCount == 0)
                {
                    if (!DeleteAllMenuItemsOfElement(handler, dbEntity, dbElement))
                    {
                        FSLogger.Exception(new Exception(String.Format("Failed to delete unused db menuitems: EntityUID({0}), ElementUID({1}) / New Entity MenuItem Count(0), DB MenuItem Count({2})",
                            entityUID, elementUID, currentDBMenuItemCount)));
                        return ret;
                    }
                    ret = true;

                    FSLogger.InfoC("DB MenuItems are deleted of EntityUID(%d1), ElementUID(%d2) / Index: (%d3) - (%d4)",
                        entityUID, elementUID, newMenuItemsCount, currentDBMenuItemCount);
                }
                else
                {
                    // Deletes the stored items beyond newMenuItemsCount, then lowers the stored
                    // count so the compare range equals the new count. Example: with 4 stored and
                    // 1 new, only index 0 is kept.
                    if (currentDBMenuItemCount > newMenuItemsCount)
                    {
                        //
                        // Delete from currentDBMenuItemCount to newMenuItemsCount
                        //
                        if (!DeleteRangeDBMenuItems(handler, dbEntity, dbElement, ref currentDBMenuItems, newMenuItemsCount, currentDBMenuItemCount))
                        {
                            FSLogger.Exception(new Exception(String.Format("Failed to delete unused db menuitems: EntityUID({0}), ElementUID({1}) / Index: ({2}) - ({3})", entityUID, elementUID, newMenuItemsCount, currentDBMenuItemCount)));
                            return ret;
                        }
                        ret = true;

                        FSLogger.DebugC("MenuItems(DB) are deleted: EntityUID(%d1) / ElementUID(%d2) / Index: (%d3) - (%d4)",
                            entityUID, elementUID, newMenuItemsCount, currentDBMenuItemCount);

                        currentDBMenuItemCount = newMenuItemsCount;
                    }


                    int compareMenuItems = Math.Min(currentDBMenuItemCount, newMenuItemsCount);
                    for (int i = 0; i < compareMenuItems; ++i)
                    {
                        TableMenuItem currentDBMenuItem = currentDBMenuItems[i];
                        FSLogger.DebugC("DIFF: DB MenuItem (EntityUID(%d1), ElementUID(%d2), ID: %s1) / Entity Element (EntityUID(%d3), ID: %s2)",
                            currentDBMenuItem.entityUID,
                            currentDBMenuItem.elementUID,
                            entityUID,
                            9999999L, 9999999L,
                            currentDBMenuItem.menuItemID, menuItems[i].ID);
                        // A differing item is rewritten in place, keeping its row and UID.
                        if (!businessData.CompareMenuItem(menuItems[i], currentDBMenuItem))
                        {
                            businessData.UpdateMenuItem(handler, currentDBMenuItem, menuItems[i]);
                            ret = true;

                            FSLogger.DebugC("Index (%d1) / Updated DB MenuItem", i);
                        }

                        // Unlike the element loop, every UID is recorded here, including 0.
                        MakeChildList(currentDBMenuItem.UID, ref changedChildUIDList);
                    }

                    int allMenuItem = Math.Max(currentDBMenuItemCount, newMenuItemsCount);
                    for (int i = compareMenuItems; i < allMenuItem; ++i)
                    {
                        // No failure value is checked: the returned UID goes into the child list
                        // as is, and any exception goes to the catch blocks.
                        var newOneChildUID = businessData.CreateMenuItem(handler, entityUID, elementUID, menuItems[i]);
                        ret = true;

                        MakeChildList(newOneChildUID, ref changedChildUIDList);
                        FSLogger.DebugC("Index (%d1) / New DB MenuItem is created: EntityUID(%d2) / ElementUID(%d3) / MenuItemUID(%d4) / ID (%s1)",
                            i, entityUID, elementUID, newOneChildUID, 9999999L, menuItems[i].ID);
                    }
                }

                // Runs on both the delete-all and the update paths, after delete-all with 0 and a
                // null list. Its own result can set ret even when no item row changed.
                if (UpdateMenuItemChildList(handler, dbEntity, dbElement, newMenuItemsCount, changedChildUIDList))
                {
                    ret = true;
                }

                if (ret == false)
                {
                    FSLogger.InfoC("[END][Update:%s1] ViewDB NOT Updated - MenuItemList: EntityUID(%d1), ElementUID(%d2), currentDBMenuItemsCount (%d3) vs. newMenuItemsCount (%d4)",
                        entityUID,
                        elementUID,
                        currentDBMenuItemCount,
                        newMenuItemsCount,
                        9999999L,
                        (ret) ? "T" : "F");
                }
                else
                {
                    FSLogger.InfoC("[END][Update:%s1] ViewDB Updated - MenuItemList: EntityUID(%d1), ElementUID(%d2), currentDBMenuItemsCount (%d3) vs. newMenuItemsCount (%d4)",
                        entityUID,
                        elementUID,
                        currentDBMenuItemCount,
                        newMenuItemsCount,
                        9999999L,
                        (ret) ? "T" : "F");
                }

                // True when any item row or the child fields of the element were written.
                return ret;
            }
            catch (SQLite.SQLiteException)
            {
                // Logs the element identifiers, showing a null element as UID -1, then rethrows
                // the database error.
                FSLogger.ErrorC("[SQLite Exception] Element(UID[%d1], ID[%s1]), MenuItem Count(%d2)",
                    dbElement?.UID ?? -1, menuItems?.Count ?? 0, 9999999L, 9999999L, 9999999L, dbElement?.elementID);
                throw;
            }
            catch (Exception e)
            {
                // Any other failure is logged and reported as false, indistinguishable from "no
                // change" for the caller.
                FSLogger.ErrorC("[Exception] Element(UID[%d1], ID[%s1]), MenuItem Count(%d2)",
                    dbElement?.UID ?? -1, menuItems?.Count ?? 0, 9999999L, 9999999L, 9999999L, dbElement?.elementID);
                FSLogger.Exception(e);
                return false;
            }
        }
    }
}
