/*
 * Stores a tree of UI entities, their elements and their menu items in three tables of a SQLite
 * database file, each reached through a ControlDB wrapper that every call drives with the caller's
 * ControlDBHandler. The constructor first checks the database file and deletes it when it is
 * oversized, then builds the three wrappers and tells them whether tables must be created. Each
 * entity row also stores its first element inline; that element has UID 0 and is turned into a
 * TableElement on demand, while later elements get their own TableElement rows. Child order is
 * kept as underscore-joined UID strings in parent rows, and deletions run from menu items to
 * elements to entities. LoadAllCache and ClearAllCache switch caching on and off for all three
 * tables at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.BusinessData
{
/// <summary>
/// Implements IBusinessData. Its only state is the three ControlDB fields, so all persistence and
/// caching go through them. Each public method takes the handler and passes it straight through.
/// </summary>
public class SQLiteBusinessDB : IBusinessData
{
    /// <summary>
    /// UID reserved for the element held inline in its entity row. Any element with this UID is
    /// read from and written to TableEntity columns, not TableElement. Menu items stored with
    /// elementUID 0 may belong to the entity's default element or to the entity scope.
    /// </summary>
    private const int DEFAULT_ELEMENT_UID = 0;
    /// <summary>
    /// Assigned once in the constructor. The other methods use these fields without null checks, so
    /// they assume construction has finished.
    /// </summary>
    private ControlDB<TableEntity> controlDBEntity = null;
    private ControlDB<TableElement> controlDBElement = null;
    private ControlDB<TableMenuItem> controlDBMenuItem = null;

    /// <summary>
    /// bCache is forwarded to every ControlDB. The local dbPathExist holds CheckDBFile's result,
    /// and true means the tables must be created, as the end log's "Force CreateTable" shows. That
    /// covers a missing or empty file, an oversized file that was just deleted, and a check that
    /// threw.
    /// </summary>
    public SQLiteBusinessDB(bool bCache = false)
    {
        FSLogger.InfoC("[START][Cache(%s1)] %s2", s1: (bCache == true) ? "T" : "F", s2: CCDB.PATH);

        // Must run before the ControlDB instances are built, because it may delete the database
        // and journal files they would open.
        bool dbPathExist = CheckDBFile();

        using (var timer = new CheckTime("DBInitialize"))
        {
            // The three wrappers are built in the order entity, element, menu item, each with the
            // same cache and create flags.
            controlDBEntity = new ControlDB<TableEntity>(bCache, dbPathExist);
            timer.Check("STEP");
            controlDBElement = new ControlDB<TableElement>(bCache, dbPathExist);
            timer.Check("STEP");
            controlDBMenuItem = new ControlDB<TableMenuItem>(bCache, dbPathExist);
        }

        FSLogger.InfoC("[END][Cache(%s1)] Force CreateTable(%s2) => %s3", s1: (bCache == true) ? "T" : "F", s2: dbPathExist ? "T" : "F", s3: CCDB.PATH);
    }

    /// <summary>
    /// Calls the static CreateTable of each table type in the order entity, element, menu item. It
    /// needs no instance state.
    /// </summary>
    private void CreateAllTables()
    {
        ControlDB<TableEntity>.CreateTable();
        ControlDB<TableElement>.CreateTable();
        ControlDB<TableMenuItem>.CreateTable();
        FSLogger.InfoC("All DB Tables are created");
    }

    /// <summary>
    /// A null or empty name creates all three tables. The switch is case-sensitive, so
    /// "TableElement" creates only the element table, while "tableelement" or any unknown name
    /// falls to default and also creates all three.
    /// </summary>
    public void CreateTables(string tableName)
    {
        if (string.IsNullOrEmpty(tableName))
        {
            CreateAllTables();
        }
        else
        {
            FSLogger.InfoC("DB Table Name(%s1): %s2", s1: tableName, s2: CCDB.PATH);
            switch (tableName)
            {
                case "TableEntity":
                    ControlDB<TableEntity>.CreateTable();
                    break;
                case "TableElement":
                    ControlDB<TableElement>.CreateTable();
                    break;
                case "TableMenuItem":
                    ControlDB<TableMenuItem>.CreateTable();
                    break;
                default:
                    CreateAllTables();
                    break;
            }
        }
    }

    /// <summary>
    /// Returns true when the database must be rebuilt from scratch, and false when the existing
    /// file can be kept. An oversized file is deleted here as a side effect, before any ControlDB
    /// opens it.
    /// </summary>
    private bool CheckDBFile()
    {
        try
        {
            FileInfo dbFileInfo = new FileInfo(CCDB.PATH);

            // A missing or zero-length file returns true at once, with nothing deleted and no size
            // checks.
            if ((dbFileInfo.Exists == false) || (dbFileInfo.Length == 0))
            {
                FSLogger.InfoC("DB does not exist: need to create all tables(%s1)", s1: CCDB.PATH);
                return true;
            }

            bool result = false;

            // The byte limits compared with FileInfo.Length depend on the mode. In develop mode on
            // Android TV the limit is 20971520; in develop mode elsewhere it is 5242880. In
            // release mode it is 20971520 on every platform. For example, a 6,000,000-byte file in
            // develop mode off Android TV is reset, while the same file in release mode is kept.
            if (FSSystemProperty.IsDevelopMode == true)
            {
                if ((FSSystemProperty.IsAndroidTV) && (dbFileInfo.Length > 20971520L))
                {
                    result = true;
                    FSLogger.ErrorC("AoT Develop Mode(%d1 MB > %d2 MB): %s1", dbFileInfo.Length, 5242880L, s1: CCDB.PATH);
                }

                if ((FSSystemProperty.IsAndroidTV == false) && (dbFileInfo.Length > 5242880L))
                {
                    result = true;
                    FSLogger.ErrorC("Develop Mode(%d1 MB > %d2 MB): %s1", dbFileInfo.Length, 5242880L, s1: CCDB.PATH);
                }
            }
            else
            {
                if (dbFileInfo.Length > 20971520L)
                {
                    result = true;
                    FSLogger.ErrorC("Release Mode(%d1 MB > %d2 MB): %s1", dbFileInfo.Length, 20971520L, s1: CCDB.PATH);
                }
            }

            // On an oversized file the code logs an exception record and deletes the database and
            // its journal, then returns true so the constructor treats the tables as missing.
            if (result == true)
            {
                string message = "[Exception] [Developmode(%s1)] The DB file size(%d1) is over Max Size(%d2)";
                FSLogger.ErrorC(message, dbFileInfo.Length, FSSystemProperty.IsDevelopMode ? 5242880L : 20971520L, s1: FSSystemProperty.IsDevelopMode ? "T" : "F");
                FSLogger.Exception(new Exception("The DB file size is over Max Size"));
                RemoveDBFiles();
            }

            FSLogger.InfoC("Finish check DB File: Reset Flag(%s1)", s1: result ? "T" : "F");
            return result;
        }
        catch (Exception e)
        {
            // Any exception from FileInfo or from deleting the files is logged and reported as
            // "must create tables" rather than passed to the constructor.
            FSLogger.Exception(e);
            return true;
        }
    }

    /// <summary>
    /// The journal path is built from DB.PATH_SHARED_TRUSTED, not from CCDB.PATH. File.Delete
    /// raises no error when a file is simply absent, but other failures throw into CheckDBFile's
    /// catch.
    /// </summary>
    private void RemoveDBFiles()
    {
        string dbJournalPath = DB.PATH_SHARED_TRUSTED + "/sqlite.db-journal";
        File.Delete(CCDB.PATH);
        File.Delete(dbJournalPath);
        FSLogger.ErrorC("Delete DB Files: %s1, %s2", s1: CCDB.PATH, s2: dbJournalPath);
    }

    /// <summary>
    /// Returns true only when both lists are non-null and non-empty, have the same count and hold
    /// equal UIDs at every position. No other field is compared. For example, UIDs [0,5,7] against
    /// [0,7,5] fail at index 1. Two empty lists also return false and are logged as an exception.
    /// </summary>
    private bool CompareTableElementList(List<TableElement> first, List<TableElement> second)
    {
        if ((first == null) || (first.Count == 0))
        {
            FSLogger.ErrorC("[Exception] Invalid First TableElementList(%d1)", (first != null) ? first.Count : -1);
            FSLogger.Exception(new Exception("Invalid First TableElementList"));
            return false;
        }

        if ((second == null) || (second.Count == 0))
        {
            FSLogger.ErrorC("[Exception] Invalid Second TableElementList(%d1)", (second != null) ? second.Count : -1);
            FSLogger.Exception(new Exception("Invalid Second TableElementList"));
            return false;
        }

        if (first.Count != second.Count)
        {
            FSLogger.InfoC("Count is different: First(%d1), Second(%d2)", first.Count, second.Count);
            return false;
        }


        for (int i = 0; i < first.Count; i++)
        {
            if (first[i].UID != second[i].UID)
            {
                FSLogger.InfoC("UID is different: Index(%d1), FirstUID(%d2), SecondUID(%d3)", i, first[i].UID, second[i].UID);
                return false;
            }
        }

        return true;
    }

    //DB Servieces

    public bool IsUIDExist(string uidList, int uid)
    {
        if (uidList == null)
        {
            FSLogger.InfoC("UID List is NULL: %d1", uid);
            return false;
        }

        // UID lists are decimal UIDs joined by '_', and the match is on exact tokens. Uid 1 is
        // therefore not found in "11_21". An empty list string splits into one empty token and
        // matches nothing.
        string[] uids = uidList.Split('_');

        return Array.Exists(uids, item => item == uid.ToString());
    }

    /// <summary>
    /// Returns the character offset where the token starts, not its position among the tokens, and
    /// -1 for a null list or a missing UID. With duplicates, the first occurrence is used.
    /// RemoveUIDFromList feeds this offset to string.Remove.
    /// </summary>
    public int GetIndex(string uidList, string uid)
    {
        if (uidList == null)
        {
            FSLogger.InfoC("UID List is NULL: %s1", s1: uid);
            return -1;
        }

        string[] uids = uidList.Split('_');

        int foundIndex = Array.FindIndex(uids, item => item == uid);
        if (foundIndex == -1)
        {
            FSLogger.InfoC("Can not find UID from List: %s1", s1: uid);
            return foundIndex;
        }

        // Each earlier token adds its length plus one for its separator. For example, with
        // "12_5_340" and uid "340", foundIndex is 2 and the offset is (2+1)+(1+1)=5.
        int stringIndex = 0;
        for (int i = 0; i < foundIndex; i++)
        {
            stringIndex += uids[i].Length + 1;
        }

        return stringIndex;
    }

    /// <summary>
    /// insertIndex is a character offset into the list, not a token position; -1 is rejected as the
    /// not-found value from GetIndex. At offset 0 the UID is put in front with a trailing '_', and
    /// anywhere else it gets a leading '_'. So "12_5" with offset 4 and UID 9 gives "12_5_9", and
    /// offset 0 gives "9_12_5". string.Insert throws when the offset is past the end of the string.
    /// </summary>
    public string InsertUIDToList(string insertList, int insertIndex, int insertUID)
    {
        if ((insertList == null) || (insertIndex == -1) || (insertUID == -1))
        {
            FSLogger.ErrorC("[Exception] Insert List(%s1), Insert Index(%d1), Insert UID(%d2)", insertIndex, insertUID, s1: insertList);
            FSLogger.Exception(new Exception("Failed to insert uid to list: invalid parameters"));
            return null;
        }

        string insertStr = null;
        if (insertIndex == 0)
        {
            insertStr = insertUID.ToString() + "_";
        }
        else
        {
            insertStr = "_" + insertUID.ToString();
        }

        FSLogger.DebugC("[InsertUIDtoList Debug] Insert List(%s1), Insert Index(%d1), Insert UID(%d2), Insert String(%s2)", insertIndex, insertUID, s1: insertList, s2: insertStr);
        return insertList.Insert(insertIndex, insertStr);
    }

    /// <summary>
    /// Returns the list without the first occurrence of removeUID. It returns null for invalid
    /// input or a UID that is not in the list, so callers that store the result store that null
    /// too.
    /// </summary>
    public string RemoveUIDFromList(string removeList, int removeUID)
    {
        if ((removeList == null) || (removeUID == -1))
        {
            FSLogger.ErrorC("[Exception] Remove List(%s1), EntityUID(%d1)", removeUID, s1: removeList);
            FSLogger.Exception(new Exception("Failed to remove uid from list: invalid parameters"));
            return null;
        }

        string removeUIDStr = removeUID.ToString();
        int index = GetIndex(removeList, removeUIDStr);
        if (index == -1)
        {
            FSLogger.ErrorC("[Exception] Can not find position index of EntityUID(%s1) from List(%s2)", s1: removeUIDStr, s2: removeList);
            FSLogger.Exception(new Exception("Failed to remove uid from list: Can not find position index"));
            return null;
        }

        string removeStr = null;
        // At offset 0 only the token is removed, and the '_' left in front is stripped below.
        // Anywhere else the separator before the token is removed along with it, by stepping back
        // one character. For "12_5_340", removing 5 gives offset 3, then Remove(2,2), then
        // "12_340". Removing 12 gives "_5_340", then "5_340", and removing the only UID "7" gives
        // "".
        if (index == 0)
        {
            removeStr = removeUIDStr;
        }
        else
        {
            removeStr = "_" + removeUIDStr;
            index = index - 1;
        }

        string afterStr = removeList.Remove(index, removeStr.Length);

        // The null-conditional comparison is false when afterStr is null, so Substring is reached
        // only for a non-empty string that starts with '_'.
        if ((afterStr?.Length > 0) && (afterStr[0] == '_'))
        {
            afterStr = afterStr.Substring(1);
        }

        FSLogger.DebugC("[RemoveUIDFromList Debug] Before(%s1), After(%s2), EntityUID(%d1)", removeUID, s1: removeList, s2: afterStr);
        return afterStr;
    }

    /// <summary>
    /// Enables the cache on all three tables with the same handler. The timing wrapper only
    /// measures how long the three calls take together.
    /// </summary>
    public void LoadAllCache(ControlDBHandler handler)
    {
        using (var time = new CheckTime("[SQLite BusinessDB CheckTime] LoadAllCache"))
        {
            controlDBEntity.EnableCache(handler);
            controlDBElement.EnableCache(handler);
            controlDBMenuItem.EnableCache(handler);
        }
    }

    /// <summary>
    /// Turns off caching on all three tables, the counterpart of LoadAllCache.
    /// </summary>
    public void ClearAllCache()
    {
        using (var time = new CheckTime("[SQLite BusinessDB CheckTime] ClearAllCache"))
        {
            // Clear all cache
            controlDBEntity.DisableCache();
            controlDBElement.DisableCache();
            controlDBMenuItem.DisableCache();
        }
    }

    /// <summary>
    /// Finds the position of CurrentElement in Elements by == comparison and returns the first
    /// match. It returns 0 for a null entity, null Elements or no match, so 0 cannot tell "first
    /// element" apart from "not found".
    /// </summary>
    public int GetCurrentElementIndex(Entity entity)
    {
        if (entity == null)
        {
            FSLogger.Exception(new Exception("Failed to get current element index: entity is null"));
            return 0;
        }

        if (entity.Elements == null)
        {
            FSLogger.ErrorC("Elements is null: %s1", s1: entity.ID);
            return 0;
        }

        for (int i = 0; i < entity.Elements.Length; i++)
        {
            if (entity.Elements[i] == entity.CurrentElement)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Checks ID, visibility and current element index in that order, and stops at the first
    /// difference with a log. Child entities, elements and menu items are not compared.
    /// string.Compare with no options uses a culture-sensitive comparison, and two nulls compare
    /// equal.
    /// </summary>
    public bool CompareEntity(Entity sour, TableEntity dest)
    {
        if ((sour == null) || (dest == null))
        {
            FSLogger.ErrorC("[Exception] Entity(sour) or TableEntity(dest) is null: sour.ID(%s1) / dest.componentID(%s2)", s1: sour?.ID, s2: dest?.componentID);
            FSLogger.Exception(new Exception("Entity(sour) or TableEntity(dest) is null"));
            return false;
        }

        if (string.Compare(sour.ID, dest.componentID) != 0)
        {
            FSLogger.ErrorC("DIFF Entity: sour.ID:%s1 != dest.componentID:%s2", s1: sour.ID, s2: dest.componentID);
            return false;
        }

        if (sour.Visible != dest.visible)
        {
            FSLogger.ErrorC("DIFF Entity: sour.Visible:%s1 != dest.visible:%s2", s1: sour.Visible ? "T" : "F", s2: dest.visible ? "T" : "F");
            return false;
        }

        int idx = GetCurrentElementIndex(sour);
        if (idx != dest.elementIndex)
        {
            FSLogger.ErrorC("DIFF Entity: index:%d1 != dest.elementIdx:%d2", idx, dest.elementIndex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Compares ID, UIJson and focusability only. Menu item counts and lists are not part of the
    /// check.
    /// </summary>
    public bool CompareElement(Element sour, TableElement dest)
    {
        if ((sour == null) || (dest == null))
        {
            FSLogger.ErrorC("[Exception] Element(sour) or TableElement(dest) is null: sour.ElementID(%s1) / dest.elementID(%s2)", s1: sour?.ElementID, s2: dest?.elementID);
            FSLogger.Exception(new Exception("Element(sour) or TableElement(dest) is null"));
            return false;
        }

        if (string.Compare(sour.ElementID, dest.elementID) != 0)
        {
            FSLogger.ErrorC("DIFF Element: sour.ElementID:%s1 != dest.elementID:%s2", s1: sour.ElementID, s2: dest.elementID);
            return false;
        }

        if (string.Compare(sour.UIJson, dest.UIJson) != 0)
        {
            FSLogger.ErrorC("DIFF Element: sour.UIJson:%s1", s1: sour.UIJson);
            FSLogger.ErrorC("DIFF Element: dest.UIJson:%s1", s1: dest.UIJson);
            return false;
        }

        if (sour.Focusable != dest.elementFocusable)
        {
            FSLogger.ErrorC("DIFF Element: sour.Focusable:%s1 != dest.focusable:%s2", s1: sour.Focusable ? "T" : "F", s2: dest.elementFocusable ? "T" : "F");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Compares the seven menu item fields that CreateMenuItemData and UpdateMenuItem copy: ID,
    /// title type, title, title image, enable, visible and voice type. It returns false at the
    /// first difference.
    /// </summary>
    public bool CompareMenuItem(MenuItem sour, TableMenuItem dest)
    {
        if ((sour == null) || (dest == null))
        {
            FSLogger.ErrorC("[Exception] MenuItem(sour) or TableMenuItem(dest) is null: sour.ID(%s1) / dest.menuItemID(%s2)", s1: sour?.ID, s2: dest?.menuItemID);
            FSLogger.Exception(new Exception("MenuItem(sour) or TableMenuItem(dest) is null"));
            return false;
        }

        if (string.Compare(sour.ID, dest.menuItemID) != 0)
        {
            FSLogger.ErrorC("DIFF MenuItem: sour.ID:%s1 != dest.menuItemID:%s2", s1: sour.ID, s2: dest.menuItemID);
            return false;
        }

        if (sour.TitleType != dest.TitleType)
        {
            FSLogger.ErrorC("DIFF MenuItem: sour.TitleType:%s1 != dest.TitleType:%s2", s1: FSLogger.GetEnumName(sour.TitleType), s2: FSLogger.GetEnumName(dest.TitleType));
            return false;
        }

        if (string.Compare(sour.Title, dest.Title) != 0)
        {
            FSLogger.ErrorC("DIFF MenuItem: sour.Title:%s1 != dest.Title:%s2", s1: sour.Title, s2: dest.Title);
            return false;
        }

        if (string.Compare(sour.TitleImage, dest.TitleImage) != 0)
        {
            FSLogger.ErrorC("DIFF MenuItem: sour.TitleImage:%s1 != dest.TitleImage:%s2", s1: sour.TitleImage, s2: dest.TitleImage);
            return false;
        }

        if (sour.Enable != dest.enable)
        {
            FSLogger.ErrorC("DIFF MenuItem: sour.Enable:%s1 != dest.enable:%s2", s1: sour.Enable ? "T" : "F", s2: dest.enable ? "T" : "F");
            return false;
        }

        if (sour.Visible != dest.visible)
        {
            FSLogger.ErrorC("DIFF MenuItem: sour.Visible:%s1 != dest.visible:%s2", s1: sour.Visible ? "T" : "F", s2: dest.visible ? "T" : "F");
            return false;
        }

        if (sour.VoiceType != dest.VoiceType)
        {
            FSLogger.ErrorC("DIFF MenuItem: sour.VoiceType:%s1 != dest.VoiceType:%s2", s1: FSLogger.GetEnumName(sour.VoiceType), s2: FSLogger.GetEnumName(dest.VoiceType));
            return false;
        }

        return true;
    }

    // Entity
    public TableEntity CreateEntityData(ControlDBHandler handler, int parentUID, Entity entity)
    {
        if (entity == null)
        {
            FSLogger.ErrorC("[Exception] entity is null: ParentUID(%d1), ID(%s1)", parentUID, s1: entity?.ID);
            FSLogger.Exception(new Exception("Failed to create EntityData: entity is null"));
            return null;
        }

        // The new row starts with no children and an empty inline element slot. Its elementCount
        // of 0 makes the first CreateElementData call fill the inline columns. This method does
        // not add the new UID to the parent's childEntityList.
        TableEntity dbEnt = new TableEntity
        {
            componentID = entity.ID,
            parentUID = parentUID,
            visible = entity.Visible,
            childEntityList = null,
            childElementList = null,
            elementCount = 0,
            elementIndex = GetCurrentElementIndex(entity),
            elementID = null,
            UIJson = null,
            elementFocusable = false,
            menuItemCount = 0,
            childMenuItemList = null,
        };

        // dbId is only checked for null. The UID that CreateEntity returns is read from dbEnt,
        // unlike CreateElementData, which stores Alloc's result in UID itself.
        int? dbId = controlDBEntity.Alloc(handler, dbEnt);
        if (dbId == null)
        {
            FSLogger.ErrorC("[Exception] Failed to alloc entity data: ParentUID(%d1), ID(%s1)", parentUID, s1: entity?.ID);
            FSLogger.Exception(new Exception("Failed to alloc entity data"));
            return null;
        }

        return dbEnt;
    }

    /// <summary>
    /// Wraps CreateEntityData and turns a null result into -1, so callers must treat -1 as failure.
    /// </summary>
    public int CreateEntity(ControlDBHandler handler, int parentUID, Entity entity)
    {
        TableEntity dbEntity = CreateEntityData(handler, parentUID, entity);

        if (dbEntity == null)
        {
            FSLogger.ErrorC("[Exception] Failed to create new db entity: ParentUID(%d1), ID(%s1)", parentUID, s1: entity?.ID);
            FSLogger.Exception(new Exception("Failed to create new db entity"));
            return -1;
        }

        return dbEntity.UID;
    }

    /// <summary>
    /// Writes the whole TableEntity row back. A null entity is logged and ignored.
    /// </summary>
    public void UpdateEntity(ControlDBHandler handler, TableEntity updateEntity)
    {
        if (updateEntity == null)
        {
            FSLogger.Exception(new Exception("[UpdateEntity Exception] Failed to update entity: TableEntity is null"));
            return;
        }

        controlDBEntity.Update(handler, updateEntity);
    }

    /// <summary>
    /// Reads the entity to find its parent, so it must run before the entity row is deleted.
    /// Nothing happens when the entity is missing, the parentUID is 0 or less, or the parent has no
    /// child list. If the UID is not in the parent's list, RemoveUIDFromList returns null and that
    /// null is saved.
    /// </summary>
    private void RemoveEntityChildList(ControlDBHandler handler, int entityDataID)
    {
        TableEntity dbEntity = GetEntity(handler, entityDataID);

        if (dbEntity?.parentUID > 0)
        {
            TableEntity bottomDbEntity = GetEntity(handler, dbEntity.parentUID);
            if (bottomDbEntity?.childEntityList != null)
            {
                bottomDbEntity.childEntityList = RemoveUIDFromList(bottomDbEntity.childEntityList, entityDataID);
                UpdateEntity(handler, bottomDbEntity);
            }
        }
    }

    /// <summary>
    /// The parent list is updated first, while the entity row still exists. Then the entity's menu
    /// items and elements are deleted by entityUID, and the entity row last. Child entities of this
    /// entity are not deleted here.
    /// </summary>
    public void DeleteEntity(ControlDBHandler handler, int entityDataID, bool updateChildEntityList = false)
    {
        if (updateChildEntityList)
        {
            // remove target uid from Parent's ChildEntityList
            RemoveEntityChildList(handler, entityDataID);
        }

        controlDBMenuItem.Delete(handler, "entityUID", entityDataID);
        controlDBElement.Delete(handler, "entityUID", entityDataID);
        controlDBEntity.Delete(handler, entityDataID);
    }

    /// <summary>
    /// Builds a comma-separated string such as "4, 9" from [4,9], a different format from the '_'
    /// lists. That string goes to DeleteList on each table, matched against entityUID for menu
    /// items and elements and against UID for entities. Parent child lists are updated per UID
    /// before any rows are deleted.
    /// </summary>
    public void DeleteEntityList(ControlDBHandler handler, List<int> entityUIDList, bool updateChildEntityList = false)
    {
        if ((entityUIDList == null) || (entityUIDList.Count == 0))
        {
            FSLogger.ErrorC("Entity UID List is empty", entityUIDList?.Count ?? -1, s1: updateChildEntityList ? "T" : "F");
            return;
        }

        string uidList = null;

        foreach (int uid in entityUIDList)
        {
            if (uidList == null)
            {
                uidList = uid.ToString();
            }
            else
            {
                uidList += string.Format(", {0}", uid);
            }

            if (updateChildEntityList)
            {
                // remove target uid from Parent's ChildEntityList
                RemoveEntityChildList(handler, uid);
            }
        }

        FSLogger.DebugC("Entity List(%s1)", s1: uidList);
        // delete all menu items including entity-menu-item and element-menu-item
        controlDBMenuItem.DeleteList(handler, "entityUID", uidList);
        controlDBElement.DeleteList(handler, "entityUID", uidList);
        controlDBEntity.DeleteList(handler, "UID", uidList);
    }

    /// <summary>
    /// Fetches one entity row by UID through the entity ControlDB, or its cache when enabled. The
    /// lookups below build on this.
    /// </summary>
    public TableEntity GetEntity(ControlDBHandler handler, int entityDataID)
    {
        return controlDBEntity.Get(handler, entityDataID);
    }

    public List<TableEntity> GetEntityList(ControlDBHandler handler)
    {
        // Passes an empty column name with value 0, the form this class uses for listing every row
        // of a table.
        return controlDBEntity.List(handler, string.Empty, 0);
    }

    public List<TableEntity> GetEntityList(ControlDBHandler handler, string entityDataID)
    {
        // Despite the parameter name, the string is matched against componentID, so it can return
        // several rows that share one component ID.
        return controlDBEntity.List(handler, "componentID", entityDataID);
    }

    public List<TableEntity> GetSiblingEntityListOfParent(ControlDBHandler handler, int parentDataID)
    {
        // Returns the rows whose parentUID matches, in the order the store gives them. The Sorted
        // methods below follow childEntityList order instead.
        return controlDBEntity.List(handler, "parentUID", parentDataID);
    }

    public string GetSiblingEntityList(ControlDBHandler handler, int parentDataID)
    {
        // Same result as GetChildEntityList on the parent: the parent's '_'-joined child UID
        // string, or null.
        return GetEntity(handler, parentDataID)?.childEntityList;
    }

    public string GetChildEntityList(ControlDBHandler handler, int entityDataID)
    {
        return GetEntity(handler, entityDataID)?.childEntityList;
    }

    public List<TableEntity> GetSortedSiblingEntityList(ControlDBHandler handler, int parentDataID)
    {
        // A sibling list here is the child list of the given parent, so this simply delegates.
        return GetSortedChildEntityList(handler, parentDataID);
    }

    public List<TableEntity> GetSortedChildEntityList(ControlDBHandler handler, int entityDataID)
    {
        // With no parent row or no child list the result is an empty list, not null. Otherwise
        // SortedList filters on parentUID and uses the UID string for the order.
        string list = GetChildEntityList(handler, entityDataID);
        if (list == null)
        {
            return new List<TableEntity>();
        }

        return controlDBEntity.SortedList(handler, "parentUID", entityDataID, list);
    }

    public List<TableEntity> GetRangeSortedSiblingEntityList(ControlDBHandler handler, int start, int count, int parentDataID)
    {
        // Delegates to the child version with the parent UID; start and count pass through
        // unchanged.
        return GetRangeSortedChildEntityList(handler, start, count, parentDataID);
    }

    public List<TableEntity> GetRangeSortedChildEntityList(ControlDBHandler handler, int start, int count, int entityDataID)
    {
        // Same empty-list rule as GetSortedChildEntityList. RangeSortedList gets only the UID
        // string with start and count, and no parentUID filter.
        string list = GetChildEntityList(handler, entityDataID);
        if (list == null)
        {
            return new List<TableEntity>();
        }

        return controlDBEntity.RangeSortedList(handler, start, count, list);
    }

    // Element
    public TableElement CreateElementData(ControlDBHandler handler, TableEntity dbEntity, Element element)
    {
        if (element == null)
        {
            FSLogger.ErrorC("[Exception] element is null: EntityUID(%d1)", dbEntity?.UID ?? -1);
            FSLogger.Exception(new Exception("Failed to create ElementData: element is null"));
            return null;
        }

        if (dbEntity == null)
        {
            FSLogger.ErrorC("[Exception] entity is null: EntityUID(%d1), ElementID(%s1)", dbEntity?.UID ?? -1, s1: element.ElementID);
            FSLogger.Exception(new Exception("Failed to create ElementData: entity is null"));
            return null;
        }
        int dbEntityId = dbEntity.UID;

        TableElement dbElement;

        // The first element of an entity goes into the entity's inline columns and keeps UID 0.
        // Later elements get their own TableElement rows. For example, a first call on an entity
        // with elementCount 0 returns UID 0 and leaves the count at 1, and a second call allocates
        // a row and leaves it at 2. childElementList is not changed here.
        if (dbEntity.elementCount == 0)
        {
            dbEntity.elementID = element.ElementID;
            dbEntity.UIJson = element.UIJson;
            dbEntity.elementFocusable = element.Focusable;
            dbEntity.menuItemCount = 0;
            dbEntity.childMenuItemList = null;
            dbElement = GetDefaultElement(dbEntity);
        }
        else
        {
            dbElement = new TableElement()
            {
                entityUID = dbEntityId,
                elementID = element.ElementID,
                UIJson = element.UIJson,
                elementFocusable = element.Focusable,
                menuItemCount = 0,
                childMenuItemList = null,
            };

            dbElement.UID = controlDBElement.Alloc(handler, dbElement);
        }

        // The caller's dbEntity object is changed in place and saved, so the caller sees the new
        // count without reloading.
        dbEntity.elementCount = dbEntity.elementCount + 1;
        controlDBEntity.Update(handler, dbEntity);
        return dbElement;
    }

    /// <summary>
    /// Wraps CreateElementData and returns -1 on failure. Otherwise it returns the element's UID,
    /// which is 0 for an entity's first element.
    /// </summary>
    public int CreateElement(ControlDBHandler handler, TableEntity dbEntity, Element element)
    {
        TableElement dbElement = CreateElementData(handler, dbEntity, element);
        if (dbElement == null)
        {
            FSLogger.ErrorC("[Exception] Failed to create new db element: EntityUID(%d1), ElementID(%s1)", dbEntity?.UID ?? -1, s1: element?.ElementID);
            FSLogger.Exception(new Exception("Failed to create new db element"));
            return -1;
        }

        return dbElement.UID;
    }

    /// <summary>
    /// An element with UID 0 is written by copying its fields into a freshly loaded entity row.
    /// elementCount, elementIndex and childElementList are left as they were. Any other UID is
    /// written straight to TableElement.
    /// </summary>
    public void UpdateElement(ControlDBHandler handler, TableElement updateElement)
    {
        if (updateElement == null)
        {
            FSLogger.Exception(new Exception("[UpdateElement Exception] Failed to update element: TableElement is null"));
            return;
        }
        else if (updateElement.UID == DEFAULT_ELEMENT_UID)
        {
            TableEntity updateEntity = GetEntity(handler, updateElement.entityUID);
            if (updateEntity == null)
            {
                FSLogger.ErrorC("[Exception] entity is null: EntityUID(%d1), ElementUID(%d2), ElementID(%s1)", updateElement.entityUID, DEFAULT_ELEMENT_UID, s1: updateElement.elementID);
                FSLogger.Exception(new Exception("[UpdateElement Exception] entity is null"));
                return;
            }
            updateEntity.elementID = updateElement.elementID;
            updateEntity.UIJson = updateElement.UIJson;
            updateEntity.elementFocusable = updateElement.elementFocusable;
            updateEntity.menuItemCount = updateElement.menuItemCount;
            updateEntity.childMenuItemList = updateElement.childMenuItemList;
            controlDBEntity.Update(handler, updateEntity);
        }
        else
        {
            controlDBElement.Update(handler, updateElement);
        }
    }

    /// <summary>
    /// Same routing as the two-argument overload, but it uses the caller's entity instead of
    /// loading it. The caller's object is updated in place, so it stays in step with the stored
    /// row.
    /// </summary>
    public void UpdateElement(ControlDBHandler handler, TableEntity updateEntity, TableElement updateElement)
    {
        if (updateElement == null)
        {
            FSLogger.Exception(new Exception("[UpdateElement Exception] Failed to update element: TableElement is null"));
            return;
        }
        else if (updateElement.UID == DEFAULT_ELEMENT_UID)
        {
            if (updateEntity == null)
            {
                FSLogger.ErrorC("[Exception] entity is null: EntityUID(%d1), ElementUID(%d2), ElementID(%s1)", updateElement.entityUID, DEFAULT_ELEMENT_UID, s1: updateElement.elementID);
                FSLogger.Exception(new Exception("[UpdateElement Exception] update entity is null"));
                return;
            }
            updateEntity.elementID = updateElement.elementID;
            updateEntity.UIJson = updateElement.UIJson;
            updateEntity.elementFocusable = updateElement.elementFocusable;
            updateEntity.menuItemCount = updateElement.menuItemCount;
            updateEntity.childMenuItemList = updateElement.childMenuItemList;
            controlDBEntity.Update(handler, updateEntity);
        }
        else
        {
            controlDBElement.Update(handler, updateElement);
        }
    }

    /// <summary>
    /// Copies only ID, UIJson and focusability from the new Element. The menu item count and list
    /// on the row stay as they were before the row is routed through UpdateElement.
    /// </summary>
    public void UpdateElement(ControlDBHandler handler, TableElement updateElement, Element newElement)
    {
        if ((updateElement == null) || (newElement == null))
        {
            FSLogger.ErrorC("[Exception] Failed to update element: TableElementID(%s1), ElementID(%s2)", s1: updateElement?.elementID, s2: newElement?.ElementID);
            FSLogger.Exception(new Exception("[UpdateElement Exception] Failed to update element: TableElement or Element is null"));
            return;
        }

        updateElement.elementID = newElement.ElementID;
        updateElement.UIJson = newElement.UIJson;
        updateElement.elementFocusable = newElement.Focusable;
        UpdateElement(handler, updateElement);
    }

    /// <summary>
    /// Same copy as the overload above, but it writes through the caller's entity object when the
    /// element is the default one.
    /// </summary>
    public void UpdateElement(ControlDBHandler handler, TableEntity updateEntity, TableElement updateElement, Element newElement)
    {
        if ((updateElement == null) || (newElement == null))
        {
            FSLogger.ErrorC("[Exception] Failed to update element: TableElementID(%s1), ElementID(%s2)", s1: updateElement?.elementID, s2: newElement?.ElementID);
            FSLogger.Exception(new Exception("[UpdateElement Exception] Failed to update element: TableElement or Element is null"));
            return;
        }

        updateElement.elementID = newElement.ElementID;
        updateElement.UIJson = newElement.UIJson;
        updateElement.elementFocusable = newElement.Focusable;
        UpdateElement(handler, updateEntity, updateElement);
    }

    /// <summary>
    /// Loads the entity row for entityDataID and delegates; a missing row is logged and nothing is
    /// deleted.
    /// </summary>
    public void DeleteElement(ControlDBHandler handler, int entityDataID, TableElement dbElement, bool updateElementList = true)
    {
        if (dbElement == null)
        {
            FSLogger.ErrorC("[Exception] DBElement is null: EntityUID(%d1), UpdateElementList(%s1)", entityDataID, s1: updateElementList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteElement Exception] DBElement is null"));
            return;
        }

        TableEntity dbEntity = GetEntity(handler, entityDataID);
        if (dbEntity == null)
        {
            FSLogger.ErrorC("[Exception] DBEntity is null: EntityUID(%d1), ElementUID(%d2), UpdateElementList(%s1)", entityDataID, dbElement.UID, s1: updateElementList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteElement Exception] DBEntity is null"));
            return;
        }

        DeleteElement(handler, dbEntity, dbElement, updateElementList);
    }

    /// <summary>
    /// Menu items go first, with their list update turned off because the element is being removed.
    /// Next the inline default data is cleared or the TableElement row deleted. Last, when
    /// updateElementList is set, the count and child list are fixed and the entity is saved once.
    /// </summary>
    public void DeleteElement(ControlDBHandler handler, TableEntity dbEntity, TableElement dbElement, bool updateElementList = true)
    {
        if (dbEntity == null)
        {
            FSLogger.ErrorC("[Exception] DBEntity is null: ElementUID(%d1), UpdateElementList(%s1)", dbElement.UID, s1: updateElementList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteElement Exception] DBEntity is null"));
            return;
        }
        int dbEntityId = dbEntity.UID;

        if (dbElement == null)
        {
            FSLogger.ErrorC("[Exception] DBElement is null: EntityUID(%d1), UpdateElementList(%s1)", dbEntityId, s1: updateElementList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteElement Exception] DBElement is null"));
            return;
        }

        DeleteAllMenuItemsOfElement(handler, dbEntity, dbElement, false);

        // For the default element the inline columns are cleared. The entity is saved here only
        // when no list update follows; otherwise the single save at the end covers this change
        // too.
        if (dbElement.UID == DEFAULT_ELEMENT_UID)
        {
            dbEntity.elementID = null;
            dbEntity.UIJson = null;
            dbEntity.elementFocusable = false;
            dbEntity.menuItemCount = 0;
            dbEntity.childMenuItemList = null;

            // To handle performance issue
            if (!updateElementList)
            {
                controlDBEntity.Update(handler, dbEntity);
            }
        }
        else
        {
            controlDBElement.Delete(handler, dbElement.UID);
        }

        if (updateElementList)
        {
            // A count below zero is logged and clamped to 0 so later count checks stay meaningful.
            dbEntity.elementCount = dbEntity.elementCount - 1;
            if (dbEntity.elementCount < 0)
            {
                FSLogger.ErrorC("[Exception] Invalid ElementCount(%d1), EntityUID(%d2), ElementUID(%d3), UpdateElementList(%s1)", dbEntity.elementCount, dbEntityId, dbElement.UID, s1: updateElementList ? "T" : "F");
                FSLogger.Exception(new Exception("[DeleteElement Exception] Invalid Element Count"));
                dbEntity.elementCount = 0;
            }

            // Only non-default UIDs are removed from childElementList. GetSortedChildElementList
            // likewise adds the default element separately from that list. For example,
            // elementCount 3 with list "8_9", deleting element 9, leaves count 2 and list "8".
            if (dbElement.UID != DEFAULT_ELEMENT_UID)
            {
                dbEntity.childElementList = RemoveUIDFromList(dbEntity.childElementList, dbElement.UID);
            }

            controlDBEntity.Update(handler, dbEntity);
        }
    }

    /// <summary>
    /// Loads the entity row by UID and delegates; a missing row is logged and nothing is deleted.
    /// </summary>
    public void DeleteAllElements(ControlDBHandler handler, int entityDataID, bool updateElementList = true)
    {
        TableEntity dbEntity = GetEntity(handler, entityDataID);
        if (dbEntity == null)
        {
            FSLogger.ErrorC("[Exception] DBEntity is null: EntityUID(%d1), UpdateElementList(%s1)", entityDataID, s1: updateElementList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteAllElements Exception] DBEntity is null"));
            return;
        }

        DeleteAllElements(handler, dbEntity, updateElementList);
    }

    /// <summary>
    /// Deletes every menu item of the entity by entityUID without per-element updates, then every
    /// TableElement row of the entity, then clears the inline default element. With
    /// updateElementList false, elementCount, elementIndex and childElementList are left as they
    /// were. The entity is always saved.
    /// </summary>
    public void DeleteAllElements(ControlDBHandler handler, TableEntity dbEntity, bool updateElementList = true)
    {
        if (dbEntity == null)
        {
            FSLogger.ErrorC("[Exception] DBEntity is null: UpdateElementList(%s1)", s1: updateElementList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteAllElements Exception] DBEntity is null"));
            return;
        }

        // Delete all menu items (DEFAULT_ELEMENT exception)
        DeleteAllMenuItems(handler, dbEntity, false);

        //delete elements of entityDataID
        controlDBElement.Delete(handler, "entityUID", dbEntity.UID);

        // Default element
        dbEntity.elementID = null;
        dbEntity.UIJson = null;
        dbEntity.elementFocusable = false;
        dbEntity.menuItemCount = 0;
        dbEntity.childMenuItemList = null;

        if (updateElementList)
        {
            dbEntity.elementCount = 0;
            dbEntity.elementIndex = 0;
            dbEntity.childElementList = null;
        }

        controlDBEntity.Update(handler, dbEntity);
    }

    public TableElement GetElement(ControlDBHandler handler, int entityDataID, int elementDataID)
    {
        // UID 0 is never stored in TableElement, so it is rebuilt from the entity row.
        if (elementDataID == DEFAULT_ELEMENT_UID)
        {
            return GetDefaultElement(controlDBEntity.Get(handler, entityDataID));
        }

        return controlDBElement.Get(handler, elementDataID);
    }

    public TableElement GetElement(ControlDBHandler handler, TableEntity dbEntity, int elementDataID)
    {
        // Same rule as the overload above, using the caller's entity instead of loading it.
        if (elementDataID == DEFAULT_ELEMENT_UID)
        {
            return GetDefaultElement(dbEntity);
        }

        return controlDBElement.Get(handler, elementDataID);
    }

    /// <summary>
    /// Builds a new TableElement from the entity's inline columns with UID 0 on each call. Changes
    /// to it reach storage only through UpdateElement, which writes them back into the entity row.
    /// dbEntity must not be null.
    /// </summary>
    public TableElement GetDefaultElement(TableEntity dbEntity)
    {
        TableElement dbElement = new TableElement
        {
            entityUID = dbEntity.UID,
            elementID = dbEntity.elementID,
            UIJson = dbEntity.UIJson,
            elementFocusable = dbEntity.elementFocusable,
            menuItemCount = dbEntity.menuItemCount,
            childMenuItemList = dbEntity.childMenuItemList,
            UID = DEFAULT_ELEMENT_UID
        };
        return dbElement;
    }

    public List<TableElement> GetElementList(ControlDBHandler handler)
    {
        // Returns only TableElement rows; default elements held in entity rows are not included.
        return controlDBElement.List(handler, string.Empty, 0);
    }

    /// <summary>
    /// Resolves the entity and returns an empty list if it is missing, so callers can loop without
    /// a null check.
    /// </summary>
    public List<TableElement> GetElementListOfEntity(ControlDBHandler handler, int entityDataID)
    {
        TableEntity dbEntity = GetEntity(handler, entityDataID);
        if (dbEntity == null)
        {
            FSLogger.ErrorC("[Exception] DBEntity is null: EntityUID(%d1)", entityDataID);
            FSLogger.Exception(new Exception("[GetElementListOfEntity Exception] DBEntity is null"));
            return new List<TableElement>();
        }

        return GetElementListOfEntity(handler, dbEntity);
    }

    /// <summary>
    /// Returns the default element first, then the entity's TableElement rows in stored order.
    /// elementCount must equal the stored rows plus one. For example, count 3 with 2 rows gives all
    /// 3 elements, while count 3 with 1 row is logged and gives only the default element.
    /// </summary>
    public List<TableElement> GetElementListOfEntity(ControlDBHandler handler, TableEntity dbEntity)
    {
        List<TableElement> list = new List<TableElement>();

        if (dbEntity == null)
        {
            FSLogger.Exception(new Exception("[GetElementListOfEntity Exception] DBEntity is null"));
            return list;
        }

        // Add Entity and Default Element
        int dbEntityId = dbEntity.UID;

        if (dbEntity.elementCount == 0)
        {
            FSLogger.InfoC("[GetElementListOfEntity Info] There is no elements of EntityUID(%d1)", dbEntityId);
            return list;
        }

        list.Add(GetDefaultElement(dbEntity));

        if (dbEntity.elementCount > 1)
        {
            List<TableElement> dbElementList;
            dbElementList = controlDBElement.List(handler, "entityUID", dbEntityId);

            if (dbElementList == null || dbEntity.elementCount != dbElementList.Count + 1)
            {
                FSLogger.ErrorC("[Exception] EntityUID(%d1): ElementCount(%d2) != ListCount(%d3)", dbEntityId, dbEntity.elementCount, dbElementList != null ? dbElementList.Count + 1 : -1);
                FSLogger.Exception(new Exception("[GetElementListOfEntity Exception] Element List is invalid or list count is not matched"));
                return list;
            }

            // Add other element
            list.AddRange(dbElementList);
        }

        return list;
    }

    internal string GetChildElementList(ControlDBHandler handler, int entityDataID)
    {
        // Returns the entity's '_'-joined list of non-default element UIDs, or null.
        return GetEntity(handler, entityDataID)?.childElementList;
    }

    public List<TableElement> GetSortedChildElementList(ControlDBHandler handler, int entityDataID)
    {
        // A missing entity is logged and gives an empty list.
        TableEntity dbEntity = GetEntity(handler, entityDataID);
        if (dbEntity == null)
        {
            FSLogger.ErrorC("[GetSortedChildElementList Exception] DB Entity is null: EntityUID(%d1)", entityDataID);
            return new List<TableElement>();
        }

        return GetSortedChildElementList(handler, dbEntity);
    }

    /// <summary>
    /// Default element first, then the TableElement rows in childElementList order. elementCount 0
    /// gives an empty list. A count above 1 with no child list gives only the default element.
    /// </summary>
    public List<TableElement> GetSortedChildElementList(ControlDBHandler handler, TableEntity dbEntity)
    {
        List<TableElement> list = new List<TableElement>();

        if (dbEntity == null)
        {
            FSLogger.ErrorC("[GetSortedChildElementList Exception] DB Entity is null");
            return list;
        }

        int dbEntityId = dbEntity.UID;
        if (dbEntity.elementCount == 0)
        {
            // There is no element data
            return list;
        }

        // Add default element
        list.Add(GetDefaultElement(dbEntity));

        if (dbEntity.elementCount > 1)
        {
            if (dbEntity.childElementList == null)
            {
                FSLogger.ErrorC("[GetSortedChildElementList Exception] Child Element List is null: Element Count(%d1), EntityUID(%d2)", dbEntity.elementCount, dbEntityId);
                return list;
            }

            list.AddRange(controlDBElement.SortedList(handler, "entityUID", dbEntityId, dbEntity.childElementList));
        }

        return list;
    }

    /// <summary>
    /// entityDataID is used as a parent. The method lists that parent's child entities, adds each
    /// child's default element, and then appends the TableElement rows of those children. With no
    /// children it returns an empty list.
    /// </summary>
    public List<TableElement> GetElementListJoinedByTable(ControlDBHandler handler, int entityDataID)
    {
        List<TableElement> dbElementList = new List<TableElement>();
        List<TableEntity> dbSiblingEntityList = GetSiblingEntityListOfParent(handler, entityDataID);
        if ((dbSiblingEntityList == null) || (dbSiblingEntityList.Count == 0))
        {
            FSLogger.ErrorC("[GetElementListJoinedByTable Error] EntityID(%d1)", entityDataID);
            return dbElementList;
        }

        // Default element
        string inStatement = null;
        // The first pass concatenates onto null, which C# treats as an empty string, so children 4
        // and 7 give "4_7".
        foreach (TableEntity dbEnt in dbSiblingEntityList)
        {
            dbElementList.Add(GetDefaultElement(dbEnt));
            if (inStatement == null)
            {
                inStatement += dbEnt.UID.ToString();
            }
            else
            {
                inStatement = inStatement + "_" + dbEnt.UID.ToString();
            }
        }

        // With the entity cache active, the join uses the '_' string of child UIDs. Otherwise
        // JoinList joins against TableEntity on parentUID. The cache check is on the entity table,
        // while the join runs on the element table.
        if (controlDBEntity.HasCache())
        {
            dbElementList.AddRange(controlDBElement.JoinList(handler, inStatement));
            return dbElementList;
        }

        dbElementList.AddRange(controlDBElement.JoinList(handler, "TableEntity", "parentUID", entityDataID));
        return dbElementList;
    }

    // MenuItem
    public TableMenuItem CreateMenuItemData(ControlDBHandler handler, int entityDataID, int elementDataID, MenuItem menuItem)
    {
        if (menuItem == null)
        {
            FSLogger.ErrorC("[Exception] Failed to create new menuitem data: EntityUID(%d1), ElementUID(%d2)", entityDataID, elementDataID);
            FSLogger.Exception(new Exception("[CreateMenuItemData Exception] Failed to create new menuitem data"));
            return null;
        }

        // The row is keyed by entityUID and elementUID, and elementUID is 0 for both
        // default-element and entity-scope items. This method does not change the owning element's
        // menuItemCount or childMenuItemList.
        TableMenuItem dbMenuItem = new TableMenuItem
        {
            entityUID = entityDataID,
            elementUID = elementDataID,
            menuItemID = menuItem.ID,
            TitleType = menuItem.TitleType,
            Title = menuItem.Title,
            TitleImage = menuItem.TitleImage,
            enable = menuItem.Enable,
            visible = menuItem.Visible,
            VoiceType = menuItem.VoiceType
        };

        // As with entities, dbId is only null-checked. CreateMenuItem returns the UID read from
        // dbMenuItem.
        int? dbId = controlDBMenuItem.Alloc(handler, dbMenuItem);
        if (dbId == null)
        {
            FSLogger.ErrorC("[Exception] Failed to alloc menuitem data: EntityUID(%d1), ElementUID(%d2)", entityDataID, elementDataID);
            FSLogger.Exception(new Exception("[CreateMenuItemData Exception] Failed to alloc menuitem data"));
            return null;
        }

        return dbMenuItem;
    }

    /// <summary>
    /// Wraps CreateMenuItemData and returns -1 on failure.
    /// </summary>
    public int CreateMenuItem(ControlDBHandler handler, int entityDataID, int elementDataID, MenuItem menuItem)
    {
        TableMenuItem dbMenuItem = CreateMenuItemData(handler, entityDataID, elementDataID, menuItem);
        if (dbMenuItem == null)
        {
            FSLogger.ErrorC("[Exception] Failed to create new menuitem: EntityUID(%d1), ElementUID(%d2)", entityDataID, elementDataID);
            FSLogger.Exception(new Exception("[CreateMenuItem Exception] Failed to create new menuitem"));
            return -1;
        }

        return dbMenuItem.UID;
    }

    /// <summary>
    /// Writes the whole menu item row back; a null row is logged and ignored.
    /// </summary>
    public void UpdateMenuItem(ControlDBHandler handler, TableMenuItem updateMenuItem)
    {
        if (updateMenuItem == null)
        {
            FSLogger.Exception(new Exception("[UpdateMenuItem Exception] Failed to update menuitem: TableMenuItem is null"));
            return;
        }

        controlDBMenuItem.Update(handler, updateMenuItem);
    }

    /// <summary>
    /// Copies the seven content fields. entityUID, elementUID and UID are kept, so the item stays
    /// with the same owner.
    /// </summary>
    public void UpdateMenuItem(ControlDBHandler handler, TableMenuItem updateMenuItem, MenuItem newMenuItem)
    {
        if ((updateMenuItem == null) || (newMenuItem == null))
        {
            FSLogger.ErrorC("[Exception] Failed to update menuitem: TableMenuItemID(%s1), MenuItem(%s2)", s1: updateMenuItem?.menuItemID, s2: newMenuItem?.ID);
            FSLogger.Exception(new Exception("[UpdateMenuItem Exception] Failed to update menuitem: TableMenuItem or MenuItem is null"));
            return;
        }

        updateMenuItem.menuItemID = newMenuItem.ID;
        updateMenuItem.TitleType = newMenuItem.TitleType;
        updateMenuItem.Title = newMenuItem.Title;
        updateMenuItem.TitleImage = newMenuItem.TitleImage;
        updateMenuItem.enable = newMenuItem.Enable;
        updateMenuItem.visible = newMenuItem.Visible;
        updateMenuItem.VoiceType = newMenuItem.VoiceType;
        UpdateMenuItem(handler, updateMenuItem);
    }

    /// <summary>
    /// Deletes the row first. With updateMenuItemList set, an element that records any items has
    /// its count lowered (never below 0), the UID removed from childMenuItemList and the element
    /// written back, which for UID 0 means the entity row. For example, count 2 with "31_32",
    /// deleting 31, leaves count 1 and "32".
    /// </summary>
    public void DeleteMenuItem(ControlDBHandler handler, TableElement dbElement, int menuItemDataID, bool updateMenuItemList = true)
    {
        if (dbElement == null)
        {
            FSLogger.ErrorC("[Exception] DBElement is null: MenuItemUID(%d1), UpdateMenuItemList(%s1)", menuItemDataID, s1: updateMenuItemList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteMenuItem Exception] DBElement is null"));
            return;
        }

        controlDBMenuItem.Delete(handler, menuItemDataID);

        if (updateMenuItemList)
        {
            if ((dbElement.menuItemCount == 0) && ((dbElement.childMenuItemList == null) || (dbElement.childMenuItemList.Length == 0)))
            {
                FSLogger.InfoC("[DeleteMenuItem Info] No MenuItems: EntityUID(%d1), ElementUID(%d2), MenuItemUID(%d3), UpdateMenuItemList(%s1)"
                                , dbElement.entityUID, dbElement.UID, menuItemDataID, s1: updateMenuItemList ? "T" : "F");
            }
            else
            {
                dbElement.menuItemCount = dbElement.menuItemCount - 1;
                if (dbElement.menuItemCount < 0)
                {
                    dbElement.menuItemCount = 0;
                }

                dbElement.childMenuItemList = RemoveUIDFromList(dbElement.childMenuItemList, menuItemDataID);
                UpdateElement(handler, dbElement);
            }
        }
    }

    /// <summary>
    /// Same steps as the overload above, but the write-back goes through the caller's entity
    /// object, so it stays current when the element is the default one.
    /// </summary>
    public void DeleteMenuItem(ControlDBHandler handler, TableEntity dbEntity, TableElement dbElement, int menuItemDataID, bool updateMenuItemList = true)
    {
        if (dbElement == null)
        {
            FSLogger.ErrorC("[Exception] DBElement is null: MenuItemUID(%d1), UpdateMenuItemList(%s1)", menuItemDataID, s1: updateMenuItemList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteMenuItem Exception] DBElement is null"));
            return;
        }

        controlDBMenuItem.Delete(handler, menuItemDataID);

        if (updateMenuItemList)
        {
            if ((dbElement.menuItemCount == 0) && ((dbElement.childMenuItemList == null) || (dbElement.childMenuItemList.Length == 0)))
            {
                FSLogger.InfoC("[DeleteMenuItem Info] No MenuItems: EntityUID(%d1), ElementUID(%d2), MenuItemUID(%d3), UpdateMenuItemList(%s1)"
                                , dbElement.entityUID, dbElement.UID, menuItemDataID, s1: updateMenuItemList ? "T" : "F");
            }
            else
            {
                dbElement.menuItemCount = dbElement.menuItemCount - 1;
                if (dbElement.menuItemCount < 0)
                {
                    dbElement.menuItemCount = 0;
                }

                dbElement.childMenuItemList = RemoveUIDFromList(dbElement.childMenuItemList, menuItemDataID);
                UpdateElement(handler, dbEntity, dbElement);
            }
        }
    }

    /// <summary>
    /// When the element records no items, the store is still queried for stray rows. Any found are
    /// deleted one by one with list updates, and the method returns there. Otherwise, for a default
    /// element, each UID in childMenuItemList is deleted on its own, because elementUID 0 is shared
    /// across entities. Any other element is cleared with one delete by elementUID.
    /// </summary>
    public void DeleteAllMenuItemsOfElement(ControlDBHandler handler, TableElement dbElement, bool updateMenuItemList = true)
    {
        if (dbElement == null)
        {
            FSLogger.ErrorC("[Exception] DB Element is null: UpdateMenuItemList(%s1)", s1: updateMenuItemList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteAllMenuItemsOfElement Exception] DBElement is null"));
            return;
        }

        if ((dbElement.menuItemCount == 0) && ((dbElement.childMenuItemList == null) || (dbElement.childMenuItemList.Length == 0)))
        {
            FSLogger.InfoC("[DeleteAllMenuItemsOfElement Info] No MenuItems: EntityUID(%d1), ElementUID(%d2), UpdateMenuItemList(%s1)"
                                , dbElement.entityUID, dbElement.UID, s1: updateMenuItemList ? "T" : "F");

            List<TableMenuItem> dbMenuItems = GetMenuItemListOfElement(handler, dbElement.entityUID, dbElement.UID);
            if (dbMenuItems?.Count == 0)
            {
                // No menu items, return
                return;
            }

            // MenuItem data is not updated properly, delete all
            FSLogger.ErrorC("[Exception] MenuItemDB(Count: %d1) Error: EntityUID(%d2), ElementUID(%d3), UpdateMenuItemList(%s1)", dbMenuItems.Count, dbElement.entityUID, dbElement.UID, s1: updateMenuItemList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteAllMenuItemsOfElement Exception] MenuItemDB Error: MenuItem List count is not 0"));
            foreach (TableMenuItem dbMenu in dbMenuItems)
            {
                DeleteMenuItem(handler, dbElement, dbMenu.UID, true);
            }

            // No menu items, return
            return;
        }

        // Load uid from ChildMenuItemList
        if (dbElement.UID == DEFAULT_ELEMENT_UID)
        {
            // Check menu item data of default element
            if (dbElement.childMenuItemList != null)
            {
                string[] uids = dbElement.childMenuItemList.Split('_');
                // A count that differs from the token count is only logged; deletion still follows
                // the tokens. Convert.ToInt32 throws on an empty or non-numeric token.
                if (dbElement.menuItemCount != uids.Count())
                {
                    FSLogger.ErrorC("[Exception] ChildMenuItemList(%s1): DBMenuItemCount(%d1) != DBMenuItemListCount(%d2), EntityUID(%d3), ElementUID(%d4), UpdateMenuItemList(%s2)"
                                    , dbElement.menuItemCount, uids.Count(), dbElement.entityUID, dbElement.UID, s1: dbElement.childMenuItemList, s2: updateMenuItemList ? "T" : "F");
                    FSLogger.Exception(new Exception("[DeleteAllMenuItemsOfElement Exception] MenuItem Count Info is invalid"));
                }

                foreach (string uid in uids)
                {
                    // false keeps the element from being written once per item; the count and list
                    // are reset once after the loop.
                    DeleteMenuItem(handler, dbElement, Convert.ToInt32(uid), false);
                }
            }
        }
        else
        {
            // delete specified List
            controlDBMenuItem.Delete(handler, "elementUID", dbElement.UID);
        }

        // Resetting the count and list and saving happens only on request. With false, the caller
        // is left to update or discard the element.
        if (updateMenuItemList)
        {
            // set
            dbElement.menuItemCount = 0;
            dbElement.childMenuItemList = null;
            UpdateElement(handler, dbElement);
        }
    }

    /// <summary>
    /// Same flow as the overload above, but default-element write-backs go through the caller's
    /// entity object instead of a freshly loaded one.
    /// </summary>
    public void DeleteAllMenuItemsOfElement(ControlDBHandler handler, TableEntity dbEntity, TableElement dbElement, bool updateMenuItemList = true)
    {
        if (dbElement == null)
        {
            FSLogger.ErrorC("[Exception] DB Element is null: UpdateMenuItemList(%s1)", s1: updateMenuItemList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteAllMenuItemsOfElement Exception] DBElement is null"));
            return;
        }

        if ((dbElement.menuItemCount == 0) && ((dbElement.childMenuItemList == null) || (dbElement.childMenuItemList.Length == 0)))
        {
            FSLogger.InfoC("[DeleteAllMenuItemsOfElement Info] No MenuItems: EntityUID(%d1), ElementUID(%d2), UpdateMenuItemList(%s1)"
                                , dbElement.entityUID, dbElement.UID, s1: updateMenuItemList ? "T" : "F");

            List<TableMenuItem> dbMenuItems = GetMenuItemListOfElement(handler, dbElement.entityUID, dbElement.UID);
            if (dbMenuItems?.Count == 0)
            {
                // No menu items, return
                return;
            }

            // MenuItem data is not updated properly, delete all
            FSLogger.ErrorC("[Exception] MenuItemDB(Count: %d1) Error: EntityUID(%d2), ElementUID(%d3), UpdateMenuItemList(%s1)", dbMenuItems.Count, dbElement.entityUID, dbElement.UID, s1: updateMenuItemList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteAllMenuItemsOfElement Exception] MenuItemDB Error: MenuItem List count is not 0"));
            foreach (TableMenuItem dbMenu in dbMenuItems)
            {
                DeleteMenuItem(handler, dbEntity, dbElement, dbMenu.UID, true);
            }

            // No menu items, return
            return;
        }

        // Load uid from ChildMenuItemList
        if (dbElement.UID == DEFAULT_ELEMENT_UID)
        {
            // Check menu item data of default element
            if (dbElement.childMenuItemList != null)
            {
                string[] uids = dbElement.childMenuItemList.Split('_');
                if (dbElement.menuItemCount != uids.Count())
                {
                    FSLogger.ErrorC("[Exception] ChildMenuItemList(%s1): DBMenuItemCount(%d1) != DBMenuItemListCount(%d2), EntityUID(%d3), ElementUID(%d4), UpdateMenuItemList(%s2)"
                                    , dbElement.menuItemCount, uids.Count(), dbElement.entityUID, dbElement.UID, s1: dbElement.childMenuItemList, s2: updateMenuItemList ? "T" : "F");
                    FSLogger.Exception(new Exception("[DeleteAllMenuItemsOfElement Exception] MenuItem Count Info is invalid"));
                }

                foreach (string uid in uids)
                {
                    DeleteMenuItem(handler, dbEntity, dbElement, Convert.ToInt32(uid), false);
                }
            }
        }
        else
        {
            // delete specified List
            controlDBMenuItem.Delete(handler, "elementUID", dbElement.UID);
        }

        if (updateMenuItemList)
        {
            // set
            dbElement.menuItemCount = 0;
            dbElement.childMenuItemList = null;
            UpdateElement(handler, dbEntity, dbElement);
        }
    }

    /// <summary>
    /// One delete by entityUID removes the items of every element of the entity, the default one
    /// included. Each element's count and list are then reset, and each default-element write loads
    /// the entity row afresh.
    /// </summary>
    public void DeleteAllMenuItems(ControlDBHandler handler, int entityDataID, bool updateMenuItemList = true)
    {
        controlDBMenuItem.Delete(handler, "entityUID", entityDataID);

        if (updateMenuItemList)
        {
            // set
            List<TableElement> dbElements = GetElementListOfEntity(handler, entityDataID);
            foreach (TableElement dbElement in dbElements)
            {
                dbElement.menuItemCount = 0;
                dbElement.childMenuItemList = null;
                UpdateElement(handler, dbElement);
            }
        }
    }

    /// <summary>
    /// The same entity-wide delete as the overload above, driven from the caller's entity. For the
    /// default element the caller's dbEntity is also reset in memory, because
    /// UpdateElement(handler, dbElement) saves a freshly loaded copy and would otherwise leave this
    /// object stale.
    /// </summary>
    public void DeleteAllMenuItems(ControlDBHandler handler, TableEntity dbEntity, bool updateMenuItemList = true)
    {
        if (dbEntity == null)
        {
            FSLogger.ErrorC("[Exception] DBEntityis null: %s1", s1: updateMenuItemList ? "T" : "F");
            FSLogger.Exception(new Exception("[DeleteAllMenuItems Exception] DBEntity is null"));
            return;
        }

        controlDBMenuItem.Delete(handler, "entityUID", dbEntity.UID);

        if (updateMenuItemList)
        {
            // set
            List<TableElement> dbElements = GetElementListOfEntity(handler, dbEntity);
            foreach (TableElement dbElement in dbElements)
            {
                if (dbElement.UID == DEFAULT_ELEMENT_UID)
                {
                    dbEntity.menuItemCount = 0;
                    dbEntity.childMenuItemList = null;
                    dbElement.menuItemCount = 0;
                    dbElement.childMenuItemList = null;
                }
                else
                {
                    dbElement.menuItemCount = 0;
                    dbElement.childMenuItemList = null;
                }
                UpdateElement(handler, dbElement);
            }
        }
    }

    public TableMenuItem GetMenuItem(ControlDBHandler handler, int menuitemDataID)
    {
        // Fetches one menu item row by UID, with no check on its owning entity or element.
        return controlDBMenuItem.Get(handler, menuitemDataID);
    }

    public List<TableMenuItem> GetMenuItemList(ControlDBHandler handler)
    {
        // Lists every menu item row of every entity.
        return controlDBMenuItem.List(handler, string.Empty, 0);
    }

    public List<TableMenuItem> GetMenuItemListOfElement(ControlDBHandler handler, int entityDataID, int elementDataID)
    {
        var result = controlDBMenuItem.List(handler, "elementUID", elementDataID);

        if (elementDataID == DEFAULT_ELEMENT_UID)
        {
            // NOTE: elementUID of menu items added by APIs in the entity (not element scope) is DEFAULT_ELEMENT_UID too.
            // To separate between them, entity UID should be checked additionally in case of elementUID is DEFAULT_ELEMENT_UID
            // to filter by elementUID only
            return result?.Where(x => x.entityUID == entityDataID)?.ToList();
        }

        // For any non-default element UID the rows are returned as the store gives them, with no
        // entity check.
        return result;
    }

    public List<TableMenuItem> GetMenuItemListOfEntity(ControlDBHandler handler, int entityDataID)
    {
        // Returns every item of the entity across all its elements, default and entity-scope items
        // included.
        return controlDBMenuItem.List(handler, "entityUID", entityDataID);
    }

    internal string GetChildMenuItemList(ControlDBHandler handler, TableEntity dbEntity, int elementDataID)
    {
        // For the default element the list is read straight from the entity row, without building
        // a TableElement. Any other element UID is looked up in TableElement.
        if (elementDataID == DEFAULT_ELEMENT_UID)
        {
            return dbEntity?.childMenuItemList;
        }
        else
        {
            return GetElement(handler, dbEntity, elementDataID)?.childMenuItemList;
        }
    }

    internal string GetChildMenuItemList(ControlDBHandler handler, int entityDataID, int elementDataID)
    {
        // Same rule as the overload above, but it loads the entity or element by UID.
        if (elementDataID == DEFAULT_ELEMENT_UID)
        {
            return GetEntity(handler, entityDataID)?.childMenuItemList;
        }
        else
        {
            return GetElement(handler, entityDataID, elementDataID)?.childMenuItemList;
        }
    }

    public List<TableMenuItem> GetSortedChildMenuItemList(ControlDBHandler handler, TableEntity dbEntity, int elementDataID)
    {
        string list = GetChildMenuItemList(handler, dbEntity, elementDataID);
        // A null or empty list gives an empty result. Otherwise SortedList filters on elementUID
        // and orders by the '_' string. Because the list comes from the given element, it limits
        // the result to that element's items even when elementUID 0 is shared.
        if ((list == null) || (list.Length == 0))
        {
            return new List<TableMenuItem>();
        }

        return controlDBMenuItem.SortedList(handler, "elementUID", elementDataID, list);
    }

    public List<TableMenuItem> GetSortedChildMenuItemList(ControlDBHandler handler, int entityDataID, int elementDataID)
    {
        // Same as the overload above, but the child list is loaded by UID first.
        string list = GetChildMenuItemList(handler, entityDataID, elementDataID);
        if ((list == null) || (list.Length == 0))
        {
            return new List<TableMenuItem>();
        }

        return controlDBMenuItem.SortedList(handler, "elementUID", elementDataID, list);
    }
}
}
