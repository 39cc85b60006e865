/*
 * Writes one in-memory entity tree level into the database as rows for the entity, its elements
 * and each element's menu items, then records the resulting child UID lists on the parent rows.
 * CreateDBEntity stores the entity row, writes its UID back into the ImplEntity and registers it
 * in the EntityCache, then calls CreateDBElementList, which calls CreateDBElement per element,
 * which calls CreateDBMenuItems. The element and menu-item levels share one shape: guard against
 * an unset UID, reset stale child info when there are no children, create each child while
 * skipping failures, then update the parent's count and UID list. An SQLiteException is logged and
 * rethrown at every level, while other exceptions are logged and turned into a false or -1 result
 * at the level where they occur.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BusinessData;
using System.Net.Sockets;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    partial class ViewDB
    {
        // Entity
        private bool CreateDBEntity(ControlDBHandler handler, ImplEntity implEntity)
        {
            try
            {
                // A parent whose row has not been created yet still carries UID -1 and is
                // rejected. When Parent is null the comparison is null == -1, which is false, so a
                // root entity passes and is stored with parent UID 0.
                if (implEntity.Parent?.UID == -1)
                {
                    throw new Exception("Invalid Parent ImplEntity");
                }

                var parentID = implEntity.Parent?.entity?.ID;
                var parentSize = implEntity.Parent?.Children?.Count;
                FSLogger.InfoC("[START] Parent(%d1:%s1-%d2), Entity(%s2)",
                    implEntity.Parent?.UID ?? 0, parentID, parentSize ?? -1,
                    implEntity.entity?.ID);

                // Create DB Entity
                var dbEntity = businessData.CreateEntityData(handler, implEntity.Parent?.UID ?? 0, implEntity.entity);

                // The UID, the Done status and the cache entry are set before any element is
                // written, so they stay in place even if element creation later fails or throws.
                implEntity.UID = dbEntity.UID;
                implEntity.Status = EntityStatus.Done;
                Singleton<EntityCache>.GetInstance().AddEntity(implEntity.UID, implEntity.entity);

                // CreateDBElementList is only reached when HasElements is true. Its false result
                // is only logged, and the method still returns true because the entity row itself
                // exists.
                if (HasElements(implEntity.entity))
                {
                    // Create DB Element List
                    if (CreateDBElementList(handler, dbEntity, implEntity, true) == false)
                        FSLogger.ErrorC("[Exception] Elements are not created: Parent(%d1:%s1-%d2), Entity(%d3:%s2), Element Count(%d4)",
                            implEntity.Parent?.UID ?? 0, parentID, parentSize ?? -1,
                            dbEntity.UID, dbEntity.componentID, implEntity?.entity?.Elements?.Length);
                }
                else
                {
                    FSLogger.InfoC("No Elements: EntityUID(%d1), Parent(%d2:%s1-%d3)",
                        dbEntity.UID, implEntity.Parent?.UID ?? 0, parentID, parentSize ?? -1);
                }

                FSLogger.InfoC("[END] DB Entity(%d1:%s1) is created: Parent(%d2:%s2-%d3)",
                    dbEntity.UID, dbEntity.componentID, implEntity.Parent?.UID ?? 0, parentID, parentSize ?? -1);

                return true;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] Parent(%d1:%s1-%d2), ChildEntity(%d3:%s2)",
                    implEntity?.Parent?.UID ?? -1, implEntity?.Parent?.entity?.ID, implEntity?.Parent?.Children?.Count ?? -1,
                    implEntity?.UID ?? -1, implEntity?.entity?.ID);
                // Rethrowing keeps database failures visible to the caller instead of reporting
                // them as a plain false like other exceptions.
                throw;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Parent(%d1:%s1-%d2), ChildEntity(%d3:%s2)",
                    implEntity?.Parent?.UID ?? -1, implEntity?.Parent?.entity?.ID, implEntity?.Parent?.Children?.Count ?? -1, 
                    implEntity?.UID ?? -1, implEntity?.entity?.ID);
                FSLogger.Exception(e);

                // Any other failure, including one raised by the parent-UID guard above, ends here
                // and gives false.
                return false;
            }
        }

        // Element
        private bool CreateDBElementList(ControlDBHandler handler, TableEntity dbEntity, ImplEntity implEntity, 
            bool updateElementList)
        {
            try
            {
                // Elements point at their entity by UID, so they cannot be written until
                // CreateDBEntity has assigned a real one.
                if (implEntity.UID == -1)
                {
                    throw new Exception("UID of Entity(UID[-1], ID[" + implEntity.entity.ID + "]) is not created");
                }

                FSLogger.InfoC("[START] ParentUID(%d1), Entity(UID[%d2], ID[%s1]), Element Count(%d3)",
                    dbEntity.parentUID, dbEntity.UID, dbEntity.componentID, implEntity?.entity?.Elements?.Length);

                var existElements = false;

                // A null Elements array is handled the same as an empty one.
                int cnt = implEntity.entity.Elements?.Length ?? 0;
                if (cnt == 0)
                {
                    FSLogger.InfoC("No child elements: Entity(UID[%d1], ID[%s1])", implEntity.UID, implEntity.entity.ID);

                    // DB 규약을 맞추기 위해서 element_count, child_element_list 는 0으로 설정해야 한다
                    // QA156 이슈로 인해, 기존에 등록된 자식계층 정보가 있지만, 현재 Update가 반영되지 않아 비정상적 상태가 된 것으로 판단
                    if (dbEntity.elementCount != 0 || (dbEntity.childElementList != null && dbEntity.childElementList.Length > 0))
                    {
                        FSLogger.Exception(new Exception(string.Format("Element Info is not matched: {0} <=> {1}, {2}"
                            , cnt, dbEntity.elementCount, dbEntity.childElementList?.Length)));

                        existElements = UpdateElementChildList(handler, dbEntity, 0, null);
                    }

                    // The result is true only when that reset was needed and
                    // UpdateElementChildList reported success. It is false when the row was
                    // already consistent.
                    return existElements;
                }

                // Counts only elements that were created. Because it is incremented before the
                // debug log, the logged order is 1-based.
                int orderCnt = 0; // child element의 order 값 생성을 위해 사용
                // This starts as null, not empty, so it stays null and is passed as null to the
                // update when no element UID gets appended.
                string childElementUIDList = null;
                foreach (var element in implEntity.entity.Elements)
                {
                    var elemUID = CreateDBElement(handler, implEntity, dbEntity, element);
                    // A failed element is skipped without being counted. Example: for three
                    // elements where the second fails, the error log shows 1 / 3, meaning one
                    // success so far, and the final count is 2 with only the first and third UIDs
                    // listed.
                    if (elemUID == -1)
                    {
                        FSLogger.ErrorC("[Exception] Failed to create DB Element(%d1 / %d2)",
                            orderCnt, implEntity.entity.Elements.Length);

                        continue;
                    }

                    // An element UID of 0 is still counted below but is left out of the UID list,
                    // so the stored count can exceed the number of listed UIDs.
                    if (elemUID != 0)
                    {
                        MakeChildList(elemUID, ref childElementUIDList);
                    }

                    // Entity는 실패해도, 에러처리 후, 진행하도록 한다.
                    orderCnt++;

                    if (!existElements)
                    {
                        existElements = true;
                    }

                    FSLogger.DebugC("DB Element is created: EntityUID(%d1), Element(Order[%d2], UID[%d3], List[%s1])",
                        dbEntity.UID, orderCnt, elemUID, childElementUIDList);
                }

                // Only when updateElementList is set are the count and list written to the entity
                // row. CreateDBEntity always passes true.
                if (updateElementList)
                {
                    // A successful update makes the result true even if no element was created,
                    // because the row was still brought in line.
                    if (UpdateElementChildList(handler, dbEntity, orderCnt, childElementUIDList))
                    {
                        existElements = true;
                        FSLogger.InfoC("Child Element List is updated: EntityUID(%d1), Element(Count[%d2], List[%s1])",
                            dbEntity.UID, orderCnt, childElementUIDList);
                    }
                }

                FSLogger.InfoC("[END][Update:%s1] ParentUID(%d1), Entity(UID[%d2], ID[%s2]), Element(Count[%d3], List[%s3])",
                    existElements ? "T" : "F", dbEntity.parentUID, dbEntity.UID, dbEntity.componentID, orderCnt, childElementUIDList);

                // True if at least one element was created or the child list was updated.
                return existElements;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] ParentUID(%d1), Entity(UID[%d2], ID[%s1]), Element Count(%d3)",
                    dbEntity.parentUID, dbEntity.UID, dbEntity.componentID, implEntity?.entity?.Elements?.Length);
                throw;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] ParentUID(%d1), Entity(UID[%d2], ID[%s1]), Element Count(%d3)",
                    dbEntity.parentUID, dbEntity.UID, dbEntity.componentID, implEntity?.entity?.Elements?.Length);
                FSLogger.Exception(e);

                return false;
            }
        }

        private int CreateDBElement(ControlDBHandler handler, ImplEntity implEntity, TableEntity dbEntity, Element element)
        {
            try
            {
                // Guards the same precondition as CreateDBElementList for direct callers.
                if (implEntity.UID == -1)
                {
                    throw new Exception("UID of Entity(UID[-1], ID[" + implEntity.entity.ID + "]) is not created");
                }

                FSLogger.InfoC("[START] Entity(UID[%d1], ID[%s1]), Element(ID[%s1], MenuItem Count[%d2])",
                    implEntity.UID, implEntity.entity.ID, element.ElementID, element.Menu?.Count ?? 0);

                // The element row is created before its menu items, because they need the
                // element's UID.
                var dbElement = businessData.CreateElementData(handler, dbEntity, element);

                // MenuItems 정보 설정
                if (HasMenuItems(element))
                {
                    // A false result from the menu-item pass is only logged. The element's UID is
                    // still returned, so the element counts as created.
                    if (!CreateDBMenuItems(handler, dbEntity, dbElement, element, true))
                    {
                        FSLogger.ErrorC("[Exception] DB MenuItems of EntityUID(%d1), Element(UID[%d2], ID[%s1], MenuItem Count[%d3]) are not created:",
                            dbElement.entityUID, dbElement.UID, dbElement.elementID, element.Menu.Count);
                    }
                }
                else
                {
                    FSLogger.InfoC("No MenuItems: EntityUID(%d1), Element(UID[%d2], ID[%s1])", implEntity.UID, dbElement.UID, dbElement.elementID);
                }

                FSLogger.InfoC("[END] EntityUID(%d1), Element(UID[%d2], ID[%s1]), MenuItem(Count[%d3], List[%s2])",
                    dbElement.entityUID, dbElement.UID, dbElement.elementID, dbElement.menuItemCount, dbElement.childMenuItemList);

                // Callers treat -1 as failure. Any other UID is used by CreateDBElementList to
                // build the child list.
                return dbElement.UID;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] Entity(UID[%d1], ID[%s1]), Element(ID[%s1], MenuItem Count[%d2])",
                    implEntity?.UID ?? -1, implEntity?.entity?.ID, element?.ElementID, element?.Menu?.Count);
                // Passes up through CreateDBElementList and CreateDBEntity, which both rethrow as
                // well.
                throw;
            }
            catch(Exception e)
            {
                FSLogger.ErrorC("[Exception] Entity(UID[%d1], ID[%s1]), Element(ID[%s1], MenuItem Count[%d2])",
                    implEntity?.UID ?? -1, implEntity?.entity?.ID, element?.ElementID, element?.Menu?.Count);
                FSLogger.Exception(e);

                // The -1 result tells CreateDBElementList to skip this element without counting
                // it.
                return -1;
            }
        }

        private bool CreateDBMenuItems(ControlDBHandler handler, TableEntity dbEntity, TableElement dbElement,
            Element element, bool updateMenuItemList)
        {
            try
            {
                // Both the entity UID and the element UID must be set, since menu-item rows refer
                // to the element and the child-list update also takes the entity.
                if (dbElement.entityUID == -1 || dbElement.UID == -1)
                {
                    throw new Exception(string.Format("Invalid UID: EntityUID({0}), Element(UID[{1}], ID[{2}])",
                        dbElement.entityUID, dbElement.UID, dbElement.elementID));
                }

                FSLogger.InfoC("[START] EntityUID(%d1), Element(UID[%d2], ID[%s1], Count[%d3])",
                    dbElement.entityUID, dbElement.UID, dbElement.elementID, element.Menu?.Count ?? 0);

                var existMenuItems = false;

                int cnt = element.Menu?.Count ?? 0;
                if (cnt == 0)
                {
                    // DB 규약을 맞추기 위해서 menu_item_count, child_menu_item_list는 0으로 설정해야 한다
                    // QA156 이슈로 인해, 기존에 등록된 자식계층 정보가 있지만, 현재 Update가 반영되지 않아 비정상적 상태가 된 것으로 판단
                    if (dbElement.menuItemCount != 0 || (dbElement.childMenuItemList != null && dbElement.childMenuItemList.Length > 0))
                    {
                        FSLogger.Exception(new Exception(string.Format("Invalid MenuItem Info: MenuItem(Count[{0}], LIst[{1}]), EntityUID({2}), Element(UID[{3}], ID[{4}])"
                            , dbElement.menuItemCount, dbElement.childMenuItemList, dbElement.entityUID, dbElement.UID, dbElement.elementID)));

                        existMenuItems = UpdateMenuItemChildList(handler, dbEntity, dbElement, 0, null);
                    }

                    return existMenuItems;
                }

                // This starts as an empty string rather than null, unlike the element list, so an
                // empty string is passed when every menu item fails.
                var childMenuItemUIDList = string.Empty;

                int orderCnt = 0; // menu_item의 order 값 생성을 위해 사용
                foreach (var menuitem in element.Menu)
                {
                    // Unlike the element loop, there is no check for 0 here: every UID other than
                    // -1 is appended to the list.
                    var menuItemUID = CreateDBMenuItem(handler, menuitem, dbElement);
                    if (menuItemUID == -1)
                    {
                        FSLogger.ErrorC("[Exception] Failed to create DB MenuItem(%d1 / %d2)",
                            orderCnt, element.Menu.Count);

                        continue;
                    }

                    MakeChildList(menuItemUID, ref childMenuItemUIDList);
                    // Counts only created menu items. Items that fail are skipped and do not use
                    // up an order slot.
                    orderCnt++;

                    if (!existMenuItems)
                    {
                        existMenuItems = true;
                    }

                    FSLogger.DebugC("DB MenuItem is created: EntityUID(%d1), ElementUID(%d2), MenuItem(Order[%d3], UID[%d4], List[%s1])",
                        dbElement.entityUID, dbElement.UID, orderCnt, menuItemUID, childMenuItemUIDList);
                }

                if (updateMenuItemList)
                {
                    // The element's count and list are written together with the entity.
                    // CreateDBElement always passes true for updateMenuItemList.
                    if (UpdateMenuItemChildList(handler, dbEntity, dbElement, orderCnt, childMenuItemUIDList))
                    {
                        existMenuItems = true;
                        FSLogger.DebugC("Child MenuItem List is updated: EntityUID(%d1), Element(UID[%d2], ID[%s1]), MenuItem(Count[%d3], List[%s2])",
                            dbElement.entityUID, dbElement.UID, dbElement.elementID, orderCnt, childMenuItemUIDList);
                    }
                }

                FSLogger.InfoC("[END][Update:%s1] EntityUID(%d1), Element(UID[%d2], ID[%s2]), MenuItem(Count[%d3], List[%s3])",
                    existMenuItems ? "T" : "F", dbElement.entityUID, dbElement.UID, dbElement.elementID, orderCnt, childMenuItemUIDList);

                // True if at least one menu item was created or the child-list update succeeded.
                return existMenuItems;
            }
            catch (SQLiteException)
            {
                FSLogger.ErrorC("[SQLite Exception] Invalid UID: EntityUID(%d1), Element(UID[%d2], ID[%s1])",
                    dbElement?.entityUID ?? -1, dbElement?.UID ?? -1, dbElement?.elementID);
                // Passes up through CreateDBElement and on to the entity level.
                throw;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Invalid UID: EntityUID(%d1), Element(UID[%d2], ID[%s1])",
                    dbElement?.entityUID ?? -1, dbElement?.UID ?? -1, dbElement?.elementID);
                FSLogger.Exception(e);

                // This false is only logged by CreateDBElement, which still returns the element's
                // UID.
                return false;
            }
        }
    }
}
