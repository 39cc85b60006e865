/*
 * Declares the data-access contract for three linked record kinds: TableEntity, TableElement and
 * TableMenuItem. Each is built from an Entity, Element or MenuItem input, and each can be compared
 * against that input. Most data operations take a ControlDBHandler as their first argument.
 * Elements are addressed under an entity and menu items under an element, and many overloads
 * accept either a numeric entity ID or an already loaded TableEntity. A group of helpers handles
 * UID lists that are passed around as strings.
 */
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.BusinessData
{
    public interface IBusinessData
    {
        void CreateTables(string tableName);
        void LoadAllCache(ControlDBHandler handler);
        void ClearAllCache();

        int GetCurrentElementIndex(Entity entity);

        /// <summary>
        /// UID lists travel as plain strings. IsUIDExist checks an int UID against one, while
        /// GetIndex looks up a UID given as a string. The insert and remove helpers hand back the
        /// modified list as a returned string, since a string cannot be changed in place.
        /// </summary>
        bool IsUIDExist(string uidList, int uid);
        int GetIndex(string uidList, string uid);
        string InsertUIDToList(string insertList, int insertIndex, int insertUID);
        string RemoveUIDFromList(string removeList, int removeUID);

        /// <summary>
        /// Each comparison pairs an input object with its stored Table counterpart and reports the
        /// outcome as a single bool.
        /// </summary>
        bool CompareEntity(Entity sour, TableEntity dest);
        bool CompareElement(Element sour, TableElement dest);
        bool CompareMenuItem(MenuItem sour, TableMenuItem dest);

        /// <summary>
        /// Each record kind has two creation forms: the Data form returns the built Table record,
        /// and the plain form returns only an int.
        /// </summary>
        TableEntity CreateEntityData(ControlDBHandler handler, int parentDataID, Entity entity);
        int CreateEntity(ControlDBHandler handler, int parentDataID, Entity entity);
        void UpdateEntity(ControlDBHandler handler, TableEntity updateEntity);
        /// <summary>
        /// Entity deletion defaults its child-list flag to false. The element and menu item
        /// deletions below default their list flag to true, so leaving the argument out behaves
        /// differently across these methods.
        /// </summary>
        void DeleteEntity(ControlDBHandler handler, int entityDataID, bool updateChildEntityList = false);
        void DeleteEntityList(ControlDBHandler handler, List<int> entityUIDList, bool updateChildEntityList = false);

        TableEntity GetEntity(ControlDBHandler handler, int entityDataID);
        List<TableEntity> GetEntityList(ControlDBHandler handler);
        /// <summary>
        /// The string overload takes an entity data ID as text, while the parameterless overload
        /// takes no filter at all.
        /// </summary>
        List<TableEntity> GetEntityList(ControlDBHandler handler, string entityDataID);
        List<TableEntity> GetSiblingEntityListOfParent(ControlDBHandler handler, int parentDataID);
        /// <summary>
        /// These two return a string, unlike the list-returning sibling and child queries around
        /// them; that is the same type the UID list helpers work on.
        /// </summary>
        string GetSiblingEntityList(ControlDBHandler handler, int parentDataID);
        string GetChildEntityList(ControlDBHandler handler, int entityDataID);
        List<TableEntity> GetSortedSiblingEntityList(ControlDBHandler handler, int parentDataID);
        List<TableEntity> GetSortedChildEntityList(ControlDBHandler handler, int entityDataID);
        /// <summary>
        /// Range queries take a start and a count in addition to the entity ID.
        /// </summary>
        List<TableEntity> GetRangeSortedSiblingEntityList(ControlDBHandler handler, int start, int count, int entityDataID);
        List<TableEntity> GetRangeSortedChildEntityList(ControlDBHandler handler, int start, int count, int entityDataID);

        /// <summary>
        /// Creating an element needs the owning TableEntity record rather than just its ID.
        /// </summary>
        TableElement CreateElementData(ControlDBHandler handler, TableEntity dbEntity, Element element);
        int CreateElement(ControlDBHandler handler, TableEntity dbEntity, Element element);
        void UpdateElement(ControlDBHandler handler, TableElement updateElement);
        /// <summary>
        /// The UpdateElement overloads differ in whether the owning TableEntity is also passed and
        /// whether a new Element input comes along with the stored record.
        /// </summary>
        void UpdateElement(ControlDBHandler handler, TableEntity updateEntity, TableElement updateElement);
        void UpdateElement(ControlDBHandler handler, TableElement updateElement, Element newElement);
        void UpdateElement(ControlDBHandler handler, TableEntity updateEntity, TableElement updateElement, Element newElement);
        void DeleteElement(ControlDBHandler handler, int entityDataID, TableElement dbElement, bool updateElementList = true);
        void DeleteElement(ControlDBHandler handler, TableEntity dbEntity, TableElement dbElement, bool updateElementList = true);
        void DeleteAllElements(ControlDBHandler handler, int entityDataID, bool updateElementList = true);
        void DeleteAllElements(ControlDBHandler handler, TableEntity dbEntity, bool updateElementList = true);

        TableElement GetElement(ControlDBHandler handler, int entityDataID, int elementDataID);
        TableElement GetElement(ControlDBHandler handler, TableEntity dbEntity, int elementDataID);
        /// <summary>
        /// Unlike the other element lookups, GetDefaultElement takes no handler and works only from
        /// the TableEntity passed in.
        /// </summary>
        TableElement GetDefaultElement(TableEntity dbEntity);
        List<TableElement> GetElementList(ControlDBHandler handler);
        List<TableElement> GetElementListOfEntity(ControlDBHandler handler, int entityDataID);
        List<TableElement> GetElementListOfEntity(ControlDBHandler handler, TableEntity dbEntity);
        List<TableElement> GetSortedChildElementList(ControlDBHandler handler, int entityDataID);
        List<TableElement> GetSortedChildElementList(ControlDBHandler handler, TableEntity dbEntity);
        List<TableElement> GetElementListJoinedByTable(ControlDBHandler handler, int entityDataID);

        /// <summary>
        /// Creating a menu item needs both an entity data ID and an element data ID.
        /// </summary>
        TableMenuItem CreateMenuItemData(ControlDBHandler handler, int entityDataID, int elementDataID, MenuItem menuItem);
        int CreateMenuItem(ControlDBHandler handler, int entityDataID, int elementDataID, MenuItem menuItem);
        void UpdateMenuItem(ControlDBHandler handler, TableMenuItem updateMenuItem);
        void UpdateMenuItem(ControlDBHandler handler, TableMenuItem updateMenuItem, MenuItem newMenuItem);
        void DeleteMenuItem(ControlDBHandler handler, TableElement dbElement, int menuItemDataID, bool updateMenuItemList = true);
        void DeleteMenuItem(ControlDBHandler handler, TableEntity dbEntity, TableElement dbElement, int menuItemDataID, bool updateMenuItemList = true);
        void DeleteAllMenuItemsOfElement(ControlDBHandler handler, TableElement dbElement, bool updateMenuItemList = true);
        void DeleteAllMenuItemsOfElement(ControlDBHandler handler, TableEntity dbEntity, TableElement dbElement, bool updateMenuItemList = true);
        /// <summary>
        /// DeleteAllMenuItems works at entity scope, whereas DeleteAllMenuItemsOfElement works at
        /// element scope.
        /// </summary>
        void DeleteAllMenuItems(ControlDBHandler handler, int entityDataID, bool updateMenuItemList = true);
        void DeleteAllMenuItems(ControlDBHandler handler, TableEntity dbEntity, bool updateMenuItemList = true);

        /// <summary>
        /// GetMenuItem needs only a menu item ID, while the per-element and per-entity list queries
        /// need the owning IDs.
        /// </summary>
        TableMenuItem GetMenuItem(ControlDBHandler handler, int menuitemDataID);
        List<TableMenuItem> GetMenuItemList(ControlDBHandler handler);
        List<TableMenuItem> GetMenuItemListOfElement(ControlDBHandler handler, int entityDataID, int elementDataID);
        List<TableMenuItem> GetMenuItemListOfEntity(ControlDBHandler handler, int entityDataID);
        List<TableMenuItem> GetSortedChildMenuItemList(ControlDBHandler handler, int entityDataID, int elementDataID);
        List<TableMenuItem> GetSortedChildMenuItemList(ControlDBHandler handler, TableEntity dbEntity, int elementDataID);
    }
}
