/*
 * Brings the stored business records for one entity in line with a newly supplied entity and its
 * elements, and reports whether anything was written. UpdateEntity copies the entity's ID,
 * visibility and current element index onto its stored row when they differ, then passes the
 * elements to UpdateDBElements, and sends a change notification only if either step wrote
 * something. UpdateDBElements matches stored elements to new ones by sorted position: surplus rows
 * are deleted, shared positions are compared and their menu items synced, extra new elements are
 * created, and the collected child UIDs are written back through UpdateElementChildList. Each
 * child-list updater skips the write when the stored values already match. The public methods log
 * errors and return the change flag gathered so far instead of throwing.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;
using System.Linq;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    internal partial class BusinessDB : Singleton<BusinessDB>
    {
        /// <summary>
        /// Writes a new element count and child element list onto the stored entity and returns
        /// true only when it wrote. A missing entity, an unchanged pair or an exception gives
        /// false. Both values must match for the write to be skipped, so a new count with the same
        /// list still writes. Strings compare by value, so two null lists count as equal.
        /// </summary>
        public bool UpdateElementChildList(ControlDBHandler handler,
            int currentEntityUID, int elementCount, string elementList)
        {
            bool changed = false;

            try
            {
                TableEntity currentEntity = businessData.GetEntity(handler, currentEntityUID);
                if (currentEntity == null)
                {
                    FSLogger.Exception(new Exception(
                    String.Format("There is no EntityUID({0}) / ElementCount({1}) / ElementList({2})",
                    currentEntityUID, elementCount, elementList)));
                    return changed;
                }

                if (currentEntity.elementCount == elementCount
                    && currentEntity.childElementList == elementList)
                {
                    FSLogger.InfoC("The child element list is the same of EntityUID(%d1) / ElementCount(%d2) / ElementList(%s1)",
                        currentEntityUID, elementCount, s1: elementList);
                    return changed;
                }

                FSLogger.InfoC("EntityUID(%d1) / Count(%d2):(%s1) => Count(%d3):(%s2)",
                    currentEntityUID, currentEntity.elementCount, elementCount,
                    s1: currentEntity.childElementList, s2: elementList);

                currentEntity.elementCount = elementCount;
                currentEntity.childElementList = elementList;

                businessData.UpdateEntity(handler, currentEntity);

                changed = true;

                return changed;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] EntityUID(%d1) / ElementCount(%d2) / ElementList(%s1)",
                    currentEntityUID, elementCount, s1: elementList);
                FSLogger.Exception(e);

                return changed;
            }
        }

        /// <summary>
        /// Recomputes an element's child menu item list from the stored menu items rather than
        /// taking it from the caller, and writes it only when it differs. Unlike the overload
        /// below, it leaves menuItemCount untouched and compares only the list.
        /// </summary>
        public bool UpdateMenuItemChildList(ControlDBHandler handler, int entityUID, int elementUID)
        {
            bool changed = false;

            try
            {
                TableElement element = businessData.GetElement(handler, entityUID, elementUID);
                if (element == null)
                {
                    FSLogger.Exception(new Exception(
                    String.Format("There is no current element UID ({0})", elementUID)));
                    return changed;
                }

                // Stays null when there are no child menu items, so an element with none ends up
                // with a null list rather than an empty string. MakeChildList gets it by ref once
                // per child UID, in the order returned by GetSortedChildMenuItemList.
                string childList = null;
                List<TableMenuItem> childItems = businessData.GetSortedChildMenuItemList(handler, entityUID, elementUID);
                // The null-conditional makes a null result behave like an empty list, because
                // null?.Count > 0 evaluates to false.
                if (childItems?.Count > 0)
                {
                    foreach (TableMenuItem childMenuItem in childItems)
                    {
                        MakeChildList(childMenuItem.UID, ref childList);
                    }
                }

                if (element.childMenuItemList == childList)
                {
                    FSLogger.InfoC("The child menuitem list is the same of current element UID (%d1) / MenuItem List (%s1)",
                        elementUID, s1: childList);
                    return changed;
                }

                FSLogger.InfoC("Current Element UID (%d1) / ChildList before: %s1, after: %s2",
                    elementUID, s1: element.childMenuItemList, s2: childList);

                element.childMenuItemList = childList;

                businessData.UpdateElement(handler, element);

                changed = true;

                return changed;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Element UID (%d1)", elementUID);
                FSLogger.Exception(e);
                return changed;
            }
        }

        /// <summary>
        /// Caller-supplied variant: sets both menuItemCount and childMenuItemList, and skips the
        /// write only when both already match the stored values.
        /// </summary>
        public bool UpdateMenuItemChildList(ControlDBHandler handler, int entityUID,
            int elementUID, int menuItemCount, string menuItemList)
        {
            bool changed = false;

            try
            {
                TableElement element = businessData.GetElement(handler, entityUID, elementUID);
                if (element == null)
                {
                    FSLogger.Exception(new Exception(
                    String.Format("There is no current ElementUID({0}) / MenuItemCount({1}) / MenuItemList({2})",
                    elementUID, menuItemCount, menuItemList)));
                    return changed;
                }

                if (element.menuItemCount == menuItemCount
                    && element.childMenuItemList == menuItemList)
                {
                    FSLogger.InfoC("The child menuitem list is the same of current ElementUID(%d1) / MenuItemCount(%d2) / MenuItemList(%s1)",
                        elementUID, menuItemCount, s1: menuItemList);
                    return changed;
                }

                FSLogger.InfoC("EntityUID(%d1) / ElementUID(%d2) / Count(%d3):(%s1) => Count(%d4):(%s2)",
                    entityUID, elementUID, element.menuItemCount, menuItemCount,
                    s1: element.childMenuItemList, s2: menuItemList);

                element.menuItemCount = menuItemCount;
                element.childMenuItemList = menuItemList;

                businessData.UpdateElement(handler, element);

                changed = true;

                return changed;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Current ElementUID(%d1) / MenuItemCount(%d2) / MenuItemList(%s1)",
                    elementUID, menuItemCount, s1: menuItemList);

                FSLogger.Exception(e);

                return changed;
            }
        }

        /// <summary>
        /// Syncs one stored entity row with its in-memory entity, then syncs its elements. It sends
        /// a DB change notification, keyed by dbBpiType, parent UID and entity UID, only if
        /// something was written. Errors are logged and not rethrown, so the caller cannot tell
        /// success from failure.
        /// </summary>
        private void UpdateEntity(ControlDBHandler handler,
            DBBPIType dbBpiType, ImplEntity parent, TableEntity dbCurrentEntity, Entity entity)
        {
            try
            {
                if (dbCurrentEntity == null)
                {
                    FSLogger.Exception(new Exception(
                        String.Format("[Type ({0})] currentDBEntity cannot be null", dbBpiType)));
                    return;
                }

                bool changed = false;

                FSLogger.InfoC("[START][Type (%s1)] DIFF: EntityUID(%d1) / EntityID(%s2) <=> EntityID(%s3) / UIJson (%s4)",
                    dbCurrentEntity.UID, s1: FSLogger.GetEnumName(dbBpiType), s2: dbCurrentEntity.componentID, s3: entity?.ID, s4: entity?.CurrentElement?.UIJson);

                // When the comparison finds a difference, the element index is recomputed from the
                // entity, and the ID, visibility and index are written to the row.
                // BPIStateManager's sorted entity item is then given the same updated row.
                if (businessData.CompareEntity(entity, dbCurrentEntity))
                {
                    FSLogger.DebugC("[Type (%s1)] DB Entity is the same: EntityUID(%d1) / Element Index (%d2) / EntityID(%s2) / UIJson (%s3)",
                        dbCurrentEntity.UID, dbCurrentEntity.elementIndex,
                        s1: FSLogger.GetEnumName(dbBpiType), s2: entity?.ID, s3: entity?.CurrentElement?.UIJson);
                }
                else
                {
                    int elementIdx = businessData.GetCurrentElementIndex(entity);

                    FSLogger.DebugC("[Type (%s1)] DB Entity elementIdx: Before (%d1) / After (%d2)",
                        dbCurrentEntity.elementIndex, elementIdx, s1: FSLogger.GetEnumName(dbBpiType));

                    dbCurrentEntity.componentID = entity.ID;
                    dbCurrentEntity.visible = entity.Visible;
                    dbCurrentEntity.elementIndex = elementIdx;

                    businessData.UpdateEntity(handler, dbCurrentEntity);

                    Singleton<BPIStateManager>.GetInstance().
                        UpdateSortedEntityItem(dbCurrentEntity);

                    changed = true;
                }

                // Elements are synced whether or not the entity row changed. The notification
                // below is skipped only when neither the entity step nor the element step wrote
                // anything.
                if (UpdateDBElements(handler, dbCurrentEntity, entity.Elements))
                {
                    changed = true;
                }
                else if (!changed)
                {
                    FSLogger.InfoC("[Type (%s1)] Business DB is not updated: EntityUID(%d1) / EntityID(%s2) / UIJson (%s3)",
                        dbCurrentEntity.UID, s1: FSLogger.GetEnumName(dbBpiType), s2: entity?.ID, s3: entity?.CurrentElement?.UIJson);
                    return;
                }
                else
                {
                    FSLogger.InfoC("[Type (%s1)] DB Elements are not updated. But Entity is updated: EntityUID(%d1) / EntityID(%s2) / UIJson (%s3)",
                        dbCurrentEntity.UID, s1: FSLogger.GetEnumName(dbBpiType), s2: entity?.ID, s3: entity?.CurrentElement?.UIJson);
                }

                // A null parent is sent as UID 0.
                RequestDBChangeNotify(handler, dbBpiType, parent != null ? parent.UID : 0, dbCurrentEntity.UID);

                FSLogger.InfoC("[END][Type (%s1)] DB Entity (EntityUID(%d1), EntityID(%s2) / Impl Entity (EntityUID(%d2), EntityID(%s3) / UIJson (%s4)",
                    dbCurrentEntity.UID, dbCurrentEntity.UID,
                    s1: FSLogger.GetEnumName(dbBpiType), s2: dbCurrentEntity.componentID, s3: entity?.ID, s4: entity?.CurrentElement?.UIJson);
            }
            catch (Exception e)
            {
                // In the error log a missing parent shows as -1, unlike the 0 used for the
                // notification.
                int parentUID = -1;
                if (parent != null)
                {
                    parentUID = parent.UID;
                }

                FSLogger.ErrorC("[Exception][Type (%s1)] EntityUID(%d1) / ParentUID(%d2) / UIJson (%s2)",
                    dbCurrentEntity.UID, parentUID,
                    s1: FSLogger.GetEnumName(dbBpiType), s2: entity?.CurrentElement?.UIJson);
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Reconciles an entity's stored child elements with the new array by position in the
        /// sorted stored order. Returns true if any row was deleted, updated or created, or if the
        /// child list changed. For example, with 5 stored and 3 new, positions 3 to 4 are deleted,
        /// 0 to 2 are compared, and nothing is created. With 2 stored and 4 new, positions 0 and 1
        /// are compared and 2 and 3 are created. A null array counts as zero new elements.
        /// </summary>
        public bool UpdateDBElements(ControlDBHandler handler, TableEntity dbCurrentEntity,
            Element[] elements)
        {
            bool changed = false;

            try
            {
                List<TableElement> currentDBElements =
                    businessData.GetSortedChildElementList(handler, dbCurrentEntity.UID);

                int entityUID = dbCurrentEntity.UID;
                int currentDBElementsCount = currentDBElements?.Count ?? 0;
                int newElementsCount = elements != null ? elements.Length : 0;

                // Collects the UIDs of kept and created elements in position order. It stays null
                // if none are added, and it becomes the entity's childElementList at the end.
                string elementList = null;

                FSLogger.InfoC("[START] EntityUID(%d1) / currentDBElementsCount (%d2) vs. newElementsCount (%d3)",
                    entityUID, currentDBElementsCount, newElementsCount);

                // With nothing stored and nothing new, only stale child info on the entity is
                // cleared. All four count and list fields are reset so the row agrees with having
                // no elements.
                if (currentDBElementsCount == 0 && newElementsCount == 0)
                {
                    FSLogger.InfoC("There are no elements for update: EntityUID(%d1) / currentDBElementsCount (%d2) vs. newElementsCount (%d3)",
                        entityUID, currentDBElementsCount, newElementsCount);

                    if (dbCurrentEntity.elementCount != 0
                        || dbCurrentEntity.childElementList != null)
                    {
                        FSLogger.ErrorC("[Exception] Invalid Child Element Info: EntityUID(%d1), Element(Count[%d2], List[%s1])",
                            entityUID, dbCurrentEntity.elementCount, s1: dbCurrentEntity.childElementList);

                        dbCurrentEntity.elementCount = 0;
                        dbCurrentEntity.menuItemCount = 0;
                        dbCurrentEntity.childElementList = null;
                        dbCurrentEntity.childMenuItemList = null;

                        businessData.UpdateEntity(handler, dbCurrentEntity);
                        changed = true;
                    }

                    return changed;
                }

                // If there are no new elements, every stored element is deleted. elementList stays
                // null, and control falls through so that count 0 and a null list are written onto
                // the entity.
                if (newElementsCount == 0)
                {
                    if (!DeleteDBAllElements(handler, entityUID))
                    {
                        FSLogger.Exception(new Exception(
                            String.Format("Failed to delete unused db elements: EntityUID({0}) / New Element: 0, currentDBElementsCount ({1})",
                            entityUID, currentDBElementsCount)));
                        // On a failed delete the method returns before the child list is touched,
                        // so the entity keeps its old count and list.
                        return changed;
                    }

                    changed = true;
                    FSLogger.InfoC("All DB Elements of EntityUID(%d1) are deleted / Delete Count (%d2)", entityUID, currentDBElementsCount);
                }
                else
                {
                    // Surplus stored rows from index newElementsCount to the end are removed
                    // first. currentDBElements is passed by ref so the list can reflect the
                    // deletion, and the count is lowered so both loops below work on matching
                    // lengths.
                    if (currentDBElementsCount > newElementsCount)
                    {
                        if (!DeleteRangeDBElements(handler, entityUID, ref currentDBElements,
                            newElementsCount, currentDBElementsCount))
                        {
                            FSLogger.Exception(new Exception(
                                String.Format("Failed to delete unused db elements: EntityUID({0}) / Index: ({1}) - ({2})",
                                entityUID, newElementsCount, currentDBElementsCount)));
                            return changed;
                        }

                        changed = true;
                        FSLogger.InfoC("DB Elements of EntityUID(%d1) are deleted / Index: (%d2) - (%d3)",
                            entityUID, newElementsCount, currentDBElementsCount);

                        currentDBElementsCount = newElementsCount;
                    }

                    // After trimming, minLength covers exactly the positions present on both
                    // sides.
                    int minLength = Math.Min(newElementsCount, currentDBElementsCount);

                    for (int i = 0; i < minLength; i++)
                    {
                        TableElement currentElement = currentDBElements[i];

                        FSLogger.DebugC("DIFF: DB Element (EntityUID(%d1), EntityID(%s1) / Entity Element (EntityUID(%d2), EntityID(%s2)",
                            currentElement.entityUID, entityUID,
                            s1: currentElement.elementID, s2: elements[i].ElementID);

                        // An element whose fields differ is updated through the existing row,
                        // whose UID is still used for the child list. Its menu items are synced
                        // either way, because an element that compares equal may still have
                        // changed menus.
                        if (!businessData.CompareElement(elements[i], currentElement))
                        {
                            businessData.UpdateElement(handler, currentElement, elements[i]);

                            changed = true;

                            FSLogger.DebugC("Index (%d1) / Updated DB Element", i);
                        }

                        if (UpdateDBMenuItems(handler, currentElement, elements[i].Menu))
                        {
                            changed = true;

                            FSLogger.DebugC("Index (%d1) / Updated DB MenuItems of Current Element (%s1 / %d2)",
                                i, currentElement.UID, s1: currentElement.elementID);
                        }

                        // A UID of 0 is left out of the child list. The count passed later still
                        // counts every new element, so the count and the list length can differ.
                        if (currentElement.UID != 0)
                        {
                            MakeChildList(currentElement.UID, ref elementList);
                        }

                    }

                    // Positions from minLength up to the new count have no stored row and are
                    // created. When stored rows outnumbered new elements, this range is empty
                    // because the count was trimmed above.
                    int maxLength = Math.Max(newElementsCount, currentDBElementsCount);

                    for (int i = minLength; i < maxLength; i++)
                    {
                        TableElement newElement = businessData.
                            CreateElementData(handler, dbCurrentEntity, elements[i]) as TableElement;

                        // The UID is read from the row returned by CreateElementData, so later
                        // steps link to the newly created row.
                        int newElementUID = newElement.UID;

                        FSLogger.DebugC("Index (%d1) / New DB Element is created: EntityUID(%d2) / ElementUID(%d3) / ElementID(%s1) / Element Focusable (%s2)",
                            i, entityUID, newElementUID, s1: elements[i].ElementID,
                            s2: elements[i].Focusable ? "TRUE" : "FALSE");

                        FSLogger.DebugC("Index (%d1) / New DB Element is created: UIJson (%s1)",
                            i, s1: elements[i]?.UIJson);

                        // Each creation counts as a change on its own, independent of the menu
                        // result below.
                        changed = true;

                        // Menu items are synced only for new elements that have a menu. A null
                        // menu creates none.
                        if (elements[i].Menu != null)
                        {
                            if (UpdateDBMenuItems(handler, newElement, elements[i].Menu))
                            {
                                changed = true;
                            }

                            FSLogger.DebugC("New DB MenuItems are created: Entity UID (%d1) / Element UID (%d2) / MenuItem Count (%d3)",
                                entityUID, newElementUID, elements[i].Menu.Count);
                        }

                        if (newElementUID != 0)
                        {
                            MakeChildList(newElementUID, ref elementList);
                        }
                    }
                }

                // Writes the collected UIDs and the new element count onto the entity. This also
                // runs after a full delete, which sets count 0 and a null list.
                if (UpdateElementChildList
                    (handler, entityUID, newElementsCount, elementList))
                {
                    changed = true;
                }

                FSLogger.InfoC("[END] All Elements and MenuItems of EntityUID(%d1) are updated and created", entityUID);

                return changed;
            }
            catch (Exception e)
            {
                // The change flag may already be true here if rows were written before the
                // failure, and that value is what gets returned.
                FSLogger.ErrorC("[Exception] EntityUID(%d1) / Element Length (%d2)",
                    dbCurrentEntity?.UID ?? -1, elements == null ? 0 : elements.Length);

                FSLogger.Exception(e);

                return changed;
            }
        }
    }
}
