/*
 * Removes and reorders entities in a tree that is kept twice: as DB rows, where each parent row's
 * childEntityList is a string of sibling UIDs separated by '_', and as in-memory ImplEntity
 * objects with Parent and Children links. RemoveItem orphans the entity's children, takes its UID
 * out of the parent's list string, deletes its rows and cache entry, then unlinks it in memory and
 * sends a Remove notification. MoveItem cuts the UID out of the parent's list and reinserts it
 * right after a given previous sibling, or first when there is none. Both methods share the
 * BPIStateManager's cached sorted sibling list, and UpdateState must run before IsParentChange so
 * the check compares against the current parent. RequestMove and SendWithUID put the UID into a
 * Bundle and send it through IPCProxy.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.ViewDB
{
#pragma warning disable CS1591
    internal partial class BusinessDB : Singleton<BusinessDB>
    {
        /// <summary>
        /// Returns false for a null or non-ImplEntity argument, a missing parent row, a UID absent
        /// from the parent's list, a parent with no in-memory children, or any exception; true once
        /// the Remove notification is requested.
        /// </summary>
        public bool RemoveItem(object curr)
        {
            if (curr == null || curr as ImplEntity == null)
            {
                FSLogger.Exception(new Exception("Failed to RemoveItem: curr is null"));
                return false;
            }

            // A parentUID of -1 means the entity has no parent, and every parent-related step
            // below is skipped for it.
            int currUID = (curr as ImplEntity).UID;
            int parentUID = (curr as ImplEntity).Parent?.UID ?? -1;

            try
            {
                if (parentUID != -1)
                {
                    // Updating the state here lets IsParentChange below tell whether the cached
                    // sorted sibling list belongs to this parent.
                    Singleton<BPIStateManager>.GetInstance().UpdateState((curr as ImplEntity).Parent);
                }

                FSLogger.InfoC("[START] EntityUID(%d1) / ParentUID(%d2)", currUID, parentUID);
                using (ControlDBHandler handler = new ControlDBHandler())
                {
                    // The sibling list is reloaded from the DB only when the parent differs from
                    // the last one seen; otherwise the cached list is kept and trimmed later.
                    if (parentUID != -1 && Singleton<BPIStateManager>.GetInstance().IsParentChange())
                    {
                        var sortedEntityList = businessData.GetSortedSiblingEntityList(handler, parentUID);
                        Singleton<BPIStateManager>.GetInstance().SetSortedEntityList(sortedEntityList);
                    }

                    // Children of the removed entity are not deleted; each DB row gets parentUID
                    // -1, so they become top-level orphans, matching the in-memory unlinking
                    // further down.
                    var childList = businessData.GetSortedChildEntityList(handler, currUID);
                    if (childList?.Count > 0)
                    {
                        foreach (var child in childList)
                        {
                            FSLogger.DebugC("Reset child entities (%d1) of EntityUID(%d2)", child.UID, currUID);
                            child.parentUID = -1;
                            businessData.UpdateEntity(handler, child);
                        }
                    }

                    if (parentUID != -1)
                    {
                        // Remove UID from child entity list of the parent id (parent should exist in DB)
                        TableEntity parentTableEntity = businessData.GetEntity(handler, parentUID);
                        if (parentTableEntity == null)
                        {
                            FSLogger.ErrorC("There is no parent entity in DB: EntityUID(%d1) / ParentUID(%d2)", currUID, parentUID);
                            return false;
                        }
                        // Checking membership before editing keeps the method from deleting rows
                        // whose parent list does not reference them.
                        if (businessData.IsUIDExist(parentTableEntity.childEntityList, currUID) == false)
                        {
                            FSLogger.ErrorC("There is no EntityUID(%d1) in DB of ParentUID(%d2) / Child Entity List (%s1)", currUID, parentUID, 9999999, 9999999, 9999999, parentTableEntity.childEntityList);
                            return false;
                        }

                        // For example, with the parent list "3_8_5" and currUID 8,
                        // RemoveUIDFromList yields the string that is written back as the parent's
                        // new child list.
                        string updatedChildList = businessData.RemoveUIDFromList(parentTableEntity.childEntityList, currUID);
                        FSLogger.DebugC("Entity Child List (Before: %s1, After: %s2)", 9999999, 9999999, 9999999, 9999999, 9999999, parentTableEntity?.childEntityList, updatedChildList);

                        // A failed parent update is only logged here; removal still goes on to
                        // delete the entity's rows.
                        if (UpdateEntityChildList(handler, parentUID, updatedChildList) == false)
                        {
                            FSLogger.InfoC("[ParentUID (%d1)] entity child list is not updated in DB: EntityUID(%d2) / Child Entity List (%s1)", parentUID, currUID, 9999999, 9999999, 9999999, updatedChildList);
                        }
                        FSLogger.DebugC("Entity is removed from: db EntityUID(%d1) / ParentUID(%d2) / Child Entity List (%s1)", currUID, parentUID, 9999999, 9999999, 9999999, updatedChildList);
                    }

                    // Rows are deleted by UID and the same UID is dropped from EntityCache, so
                    // later lookups do not return the removed entity.
                    businessData.DeleteAllEntity(handler, currUID);
                    Singleton<EntityCache>.GetInstance().DeleteEntity(currUID);

                    // The cached sorted list is trimmed only when it belongs to this entity's
                    // parent, which keeps it in step with the DB list edited above.
                    if (parentUID != -1 && Singleton<BPIStateManager>.GetInstance().CheckSameParent((curr as ImplEntity).Parent))
                    {
                        Singleton<BPIStateManager>.GetInstance().RemoveSortedEntityItem(currUID);
                    }
                }

                if (parentUID != -1)
                {
                    // Remove entity from parent
                    // Parent uid의 children 을 검색해서 uid 와 일치하는 impleEntity 를 리스트에서 삭제
                    // Parent uid 로 impleEntity 를 찾아 children 리스트애 해당 entity 삭제
                    List<ImplEntity> children = (curr as ImplEntity)?.Parent?.Children;
                    // By this point the DB rows and cache entry are already gone, so a false
                    // return here does not undo them.
                    if (children == null || children.Count == 0)
                    {
                        FSLogger.ErrorC("There are no child impl entity of ParentUID(%d1) / EntityUID(%d2)", parentUID, currUID);
                        return false;
                    }
                    else
                    {
                        FSLogger.DebugC("Child Count (%d1) of Parent (%d2)", children.Count, parentUID);
                        // The string starts as null, but concatenating null in C# gives an empty
                        // prefix; ss is used only for the before and after debug logs.
                        string ss = null;
                        foreach (ImplEntity e in children)
                        {
                            ss = ss + "(" + e.UID.ToString() + ")_";
                        }
                        FSLogger.DebugC("Before List: Child Count (%d1) / %s1", children.Count, 9999999, 9999999, 9999999, 9999999, ss);

                        // Removes the same ImplEntity object from the parent's in-memory Children
                        // so the tree matches the DB.
                        children.Remove(curr as ImplEntity);

                        ss = "";
                        foreach (ImplEntity e in children)
                        {
                            ss = ss + "(" + e.UID.ToString() + ")_";
                        }
                        FSLogger.DebugC("After List: Child Count (%d1) / %s1", children.Count, 9999999, 9999999, 9999999, 9999999, ss);
                    }
                }

                // Clearing each child's Parent mirrors the DB change that set their parentUID to
                // -1.
                List<ImplEntity> childlist = (curr as ImplEntity)?.Children;
                foreach (ImplEntity child in childlist)
                {
                    child.Parent = null;
                }

                // The notification opens a new handler after the first one is disposed, and passes
                // parentUID even when it is -1.
                using (ControlDBHandler handler = new ControlDBHandler())
                {
                    RequestDBChangeNotify(handler, DBBPIType.Remove, parentUID, currUID);
                }
                FSLogger.InfoC("[END] EntityUID(%d1) is removed / ParentUID(%d2)", currUID, parentUID);
                return true;
            }
            catch (Exception e)
            {
                // Any exception from the DB, cache or state calls ends up here and the method
                // returns false.
                FSLogger.ErrorC("[Exception] EntityUID(%d1) / ParentUID(%d2)", currUID, parentUID);
                FSLogger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Places curr directly after previous among parent's children; a null previous means the
        /// first position. It returns true both when the list is rewritten and when curr is already
        /// in place.
        /// </summary>
        public bool MoveItem(object parent, object previous, object curr)
        {
            ImplEntity currImplEntity = curr as ImplEntity;
            ImplEntity parentImplEntity = parent as ImplEntity;
            ImplEntity previousImplEntity = previous as ImplEntity;

            if (parentImplEntity == null || currImplEntity == null)
            {
                FSLogger.Exception(new Exception(
                    string.Format("Failed to MoveItem: ParentUID({0}) / ParentEntityID({1}) / PreviousUID({2}) / PreviousEntityID({3}) / EntityUID({4}) / EntityID({5})",
                    parentImplEntity?.UID, parentImplEntity?.entity?.ID, previousImplEntity?.UID, previousImplEntity?.entity?.ID, currImplEntity?.UID, currImplEntity?.entity?.ID)));
                return false;
            }

            int parentUID = parentImplEntity.UID;
            // prevUID -1 stands for no previous sibling and is also passed to
            // BPIStateManager.MoveEntity.
            int prevUID = previousImplEntity != null ? previousImplEntity.UID : -1;
            int currUID = currImplEntity.UID;
            try
            {
                FSLogger.InfoC("[START] ParentUID(%d1) / ParentEntityID(%s1) / PreviousUID(%d2) / PreviousEntityID(%s2) / EntityUID(%d3) / EntityID(%s3)",
                    parentUID, prevUID, currUID, 9999999, 9999999, parentImplEntity.entity?.ID, previousImplEntity != null ? previousImplEntity.entity?.ID : null, currImplEntity.entity?.ID);
                using (ControlDBHandler handler = new ControlDBHandler())
                {
                    // UpdateState must come before IsParentChange, which decides whether to reload
                    // the sorted siblings from the DB or reuse the cached list.
                    Singleton<BPIStateManager>.GetInstance().UpdateState(parent);

                    List<TableEntity> sortedChildList = null;
                    if (Singleton<BPIStateManager>.GetInstance().IsParentChange())
                    {
                        sortedChildList = businessData.GetSortedSiblingEntityList(handler, parentUID);
                        Singleton<BPIStateManager>.GetInstance().SetSortedEntityList(sortedChildList);
                    }
                    else
                    {
                        sortedChildList = Singleton<BPIStateManager>.GetInstance().GetSortedEntityList();
                    }

                    // The sorted list is used only as a guard here; an empty result stops the move
                    // before the DB is touched.
                    if (sortedChildList == null || sortedChildList.Count == 0)
                    {
                        FSLogger.Exception(new Exception(
                            string.Format("There are no child entities of ParentUID({0}) in DB: PreviousUID({1}) / EntityUID({2})", parentUID, prevUID, currUID)));
                        return false;
                    }

                    // The parent row's childEntityList is the string that gets edited; a missing
                    // row and an empty list both lead to false.
                    string currFullPos = businessData.GetEntity(handler, parentUID)?.childEntityList;
                    if (string.IsNullOrEmpty(currFullPos))
                    {
                        FSLogger.Exception(new Exception(
                            string.Format("Child Entity List is NULL: EntityUID({0}) / ParentUID({1}) / PreviousUID({2})", currUID, parentUID, prevUID)));
                        return false;
                    }

                    if (businessData.IsUIDExist(currFullPos, currUID) == false)
                    {
                        FSLogger.Exception(new Exception(
                            string.Format("There is no EntityUID({0}) in DB: Sibling List ({1}) / ParentUID({2}) / PreviousUID({3})", 
                            currUID, currFullPos, parentUID, prevUID)));
                        return false;
                    }

                    // Add to DB
                    int moveIndex = 0;
                    if (previous == null)
                    {
                        moveIndex = 0;
                    }
                    else
                    {
                        // A result of -1 means prevUID is not in the list; other values are string
                        // positions inside currFullPos.
                        moveIndex = GetNextPositionIndex(currFullPos, prevUID);
                        if (moveIndex == -1)
                        {
                            FSLogger.Exception(new Exception(
                                string.Format("There is no PreviousUID({0}) in DB: Sibling List ({1}) / ParentUID({2}) / EntityUID({3})", prevUID, currFullPos, parentUID, currUID)));
                            return false;
                        }
                    }

                    // A position equal to the string length is the end of the list, where no UID
                    // follows, so the skip check is left out and the move always goes ahead.
                    if(moveIndex == currFullPos.Length)
                    {
                        FSLogger.InfoC("Sibling List (%s1) / Move Position Index (%d1) / (ParentUID(%d2), PreviousUID(%d3), EntityUID(%d4))",
                            moveIndex, parentUID, prevUID, currUID, 9999999, currFullPos);
                    }
                    else
                    {
                        int checkIndex;
                        // If the position falls on a '_' separator, the check steps one character
                        // forward to the first digit of the following UID.
                        if (currFullPos[moveIndex] == '_')
                        {
                            checkIndex = moveIndex + 1;
                        }
                        else
                        {
                            checkIndex = moveIndex;
                        }
                        FSLogger.DebugC("Sibling List (%s1) / Move Position Index (%d1) / Check Index (%d2) / (ParentUID(%d3), PreviousUID(%d4), EntityUID(%d5))",
                            moveIndex, checkIndex, parentUID, prevUID, currUID, currFullPos);

                        string uidStr = currUID.ToString();
                        int uidEnd = checkIndex + uidStr.Length;
                        // The UID must match and then be followed by '_' or the string end; with
                        // list "5_123", checkIndex 2 and currUID 12, the text "12" matches but
                        // position 4 holds '3', so there is no skip.
                        if (String.Compare(currFullPos, checkIndex, uidStr, 0, uidStr.Length) == 0
                            && (uidEnd >= currFullPos.Length || currFullPos[uidEnd] == '_'))
                        {
                            // curr already sits right after previous, so the DB and the cache are
                            // left unchanged.
                            FSLogger.InfoC("Move Skip: Sibling List (%s1) / (ParentUID(%d1), PreviousUID(%d2), EntityUID(%d3))",
                                parentUID, prevUID, currUID, 9999999, 9999999, currFullPos);
                            return true;
                        }
                    }

                    // The UID is removed before the insert point is recomputed, because removal
                    // shifts every later character in the string.
                    currFullPos = businessData.RemoveUIDFromList(currFullPos, currUID);

                    FSLogger.DebugC("Removed CurrentUID: Sibling List (%s1) / (ParentUID(%d1), PreviousUID(%d2), EntityUID(%d3))",
                        parentUID, prevUID, currUID, 9999999, 9999999, currFullPos);

                    if (previous != null)
                    {
                        // Recomputed on the shortened string; if curr came before previous, the
                        // old index would now point too far to the right.
                        moveIndex = GetNextPositionIndex(currFullPos, prevUID);
                        if (moveIndex == -1)
                        {
                            FSLogger.Exception(new Exception(
                                string.Format("There is no PreviousUID({0}) in DB: Sibling List ({1}) / ParentUID({2}) / EntityUID({3})", prevUID, currFullPos, parentUID, currUID)));
                            return false;
                        }
                    }
                    else
                    {
                        moveIndex = 0;
                    }

                    currFullPos = businessData.InsertUIDToList(currFullPos, moveIndex, currUID);
                    // A null result from InsertUIDToList is treated as a failed insert.
                    if (currFullPos == null)
                    {
                        FSLogger.Exception(new Exception(
                            string.Format("Fail to insert uid: Sibling List ({0}) / (ParentUID({1}), PreviousUID({2}), EntityUID({3}))",
                            currFullPos, parentUID, prevUID, currUID)));
                        return false;
                    }

                    FSLogger.DebugC("Removed CurrentUID: Sibling List (%s1) / (ParentUID(%d1), PreviousUID(%d2), EntityUID(%d3))",
                        parentUID, prevUID, currUID, 9999999, 9999999, currFullPos);

                    // Update DB
                    if (UpdateEntityChildList(handler, parentUID, currFullPos) == false)
                    {
                        // Unlike RemoveItem, a failed update here returns false before the cache
                        // move and the notification, so neither runs when the DB was not changed.
                        FSLogger.InfoC("[ParentUID(%d1)] entity child list is not updated in DB: Sibling List (%s1) / PreviousUID(%d2) / EntityUID(%d3)",
                            parentUID, prevUID, currUID, 9999999, 9999999, currFullPos);
                        return false;
                    }

                    // Apply Move State to BPIState (Cache)
                    Singleton<BPIStateManager>.GetInstance().MoveEntity(prevUID, currUID);

                    // Move notifications are sent only after the child-list update was stored.
                    RequestDBChangeNotify(handler, DBBPIType.Move, parentUID, currUID);
                }
                // Reached only after the DB update, the cache move and the notification all
                // succeed.
                FSLogger.InfoC("[END] EntityUID(%d1) is moved: ParentUID(%d2) / PreviousUID(%d3)", currUID, parentUID, prevUID);
                return true;
            }
            catch (Exception e)
            {
                // Entity IDs are read again from the raw arguments with null-conditional casts, so
                // this log works even for entities without an entity object.
                FSLogger.ErrorC("[Exception] ParentUID(%d1) / ParentEntityID(%s1) / PreviousUID(%d2) / PreviousEntityID(%s2) / EntityUID(%d3) / EntityID(%s3)",
                    parentUID, prevUID, currUID, 9999999, 9999999, (parent as ImplEntity)?.entity?.ID, (previous as ImplEntity)?.entity?.ID, (curr as ImplEntity)?.entity?.ID);
                FSLogger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Requests a move through IPC: first a Request notification with zero UIDs, then a
        /// "RequestMove" message carrying the UID and timeout flag.
        /// </summary>
        public bool RequestMove(object obj, bool timeout)
        {
            ImplEntity pImplEntity;

            if (obj == null || obj as ImplEntity == null)
            {
                FSLogger.Exception(new Exception("Failed to RequestMove: obj is null"));
                return false;
            }


            pImplEntity = obj as ImplEntity;
            using (ControlDBHandler handler = new ControlDBHandler())
            {
                // The notification goes out before the IPC send and does not depend on whether
                // that send succeeds.
                RequestDBChangeNotify(handler, DBBPIType.Request, 0, 0);
            }

            using (Bundle paramBundle = new Bundle())
            {
                try
                {
                    paramBundle.AddItem("UID", pImplEntity.UID.ToString());
                    // bool.ToString gives "True" or "False", so the receiver gets the timeout as
                    // that text.
                    paramBundle.AddItem("TIMEOUT", timeout.ToString());
                    Singleton<IPCProxy>.GetInstance().Send("RequestMove", paramBundle);
                }
                catch (Exception e)
                {
                    // A send failure is only logged, so the method still returns true below.
                    FSLogger.Exception(e);
                }
            }
            // False is returned only for a null or non-ImplEntity argument.
            return true;
        }

        /// <summary>
        /// Sends any IPC command name with only the entity UID in its bundle; unlike RequestMove,
        /// it returns false when sending throws and sends no DB notification first.
        /// </summary>
        public bool SendWithUID(string command, object obj)
        {
            ImplEntity pImplEntity;

            if (obj == null || obj as ImplEntity == null)
            {
                FSLogger.ErrorC("Failed %s1: obj is null",
                    9999999, 9999999, 9999999, 9999999, 9999999, command);
                return false;
            }

            pImplEntity = obj as ImplEntity;
            FSLogger.DebugC("command : %s1, UID : %d1 "
                    , pImplEntity.UID
                    , 9999999, 9999999, 9999999, 9999999
                    , command);

            using (Bundle paramBundle = new Bundle())
            {
                try
                {
                    // The UID is sent as decimal text under the key "UID", the same key
                    // RequestMove uses.
                    paramBundle.AddItem("UID", pImplEntity.UID.ToString());
                    Singleton<IPCProxy>.GetInstance().Send(command, paramBundle);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a string of s repeated num times, for example Space(3, "-") gives "---"; zero or
        /// a negative num gives an empty string.
        /// </summary>
        private string Space(int num, string s)
        {
            string space = "";
            for (var i = 0; i < num; i++)
            {
                space += s;
            }
            return space;
        }

        /// <summary>
        /// Debug dump of the tree: fetches the siblings whose parent UID is 0 and passes each to
        /// PrintEntity_ with level 0.
        /// </summary>
        private void PrintAll(ControlDBHandler handler)
        {
            FSLogger.DebugC("DDD PrintAll BEGIN");
            var firstlevels = businessData.GetSiblingEntityListOfParent(handler, 0);
            // With no top-level list the method returns early, so the END marker is not logged.
            if (firstlevels == null)
            {
                return;
            }

            foreach (var ent in firstlevels)
            {
                PrintEntity_(handler, ent, 0);
            }
            FSLogger.DebugC("DDD PrintAll END");
        }
    }
#pragma warning restore CS1591
}
