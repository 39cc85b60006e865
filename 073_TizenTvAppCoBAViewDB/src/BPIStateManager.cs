using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    /// <summary>
    /// One shared instance holds the parent reference, the change flag and the ordered entity list,
    /// so every caller sees and changes the same state.
    /// </summary>
    class BPIStateManager : Tizen.TV.Service.CoBA.Common.Singleton<BPIStateManager>
    {
        object parentObj = null;
        bool parentChangeFlag = false;
        List<TableEntity> sortedEntityList;
        public Action<BPIEvent> BpiEvent = null;

        /// <summary>
        /// Set by HandleException and read by the next UpdateState, which then forces a parent
        /// change so the list gets rebuilt from scratch.
        /// </summary>
        bool exceptionFlag = false;

        /// <summary>
        /// Every failure in a list operation ends here. It logs the list as joined UIDs and arms
        /// exceptionFlag; the list is left as it was at the moment of the failure.
        /// </summary>
        void HandleException(System.Exception e)
        {
            exceptionFlag = true;
            FSLogger.ErrorC("[Change Flag(%s1)] ListCount(%d1): %s2",
                                (long)(sortedEntityList?.Count ?? -1), parentChangeFlag ? "TRUE" : "FALSE", MakeSortedEntityListString());
            FSLogger.Exception(e);
        }

        
        /**
        * @brief to initialize bpi state manager         
        * @param none        
        * @return none 
        */
        internal void Init()
        {
            FSLogger.DebugC("BPIStateManager is initialized");
        }

        /**
        * @brief update internal parent state (set parent change flag)       
        * @param object parent: parent object     
        * @return none 
        */
        internal void UpdateState(object parent)
        {
            // After any failed list operation, the next parent is treated as changed even if it is
            // the same object. This makes callers rebuild a list that may no longer match the
            // screen.
            if (exceptionFlag)
            {
                FSLogger.ErrorC("[Change Flag(%s1)] Exception Flag is true. Parent Change Flag is set", parentChangeFlag ? "TRUE" : "FALSE");

                parentObj = parent;
                parentChangeFlag = true;
                exceptionFlag = false;
                return;
            }

            // The first parent ever seen always counts as a change.
            if (null == parentObj)
            {
                FSLogger.DebugC("[Change Flag(%s1)] Previous Parent: NULL", parentChangeFlag ? "TRUE" : "FALSE");
                parentObj = parent;
                parentChangeFlag = true;
                return;
            }

            // This is reference equality on object, so an equal but distinct parent instance still
            // counts as a change.
            if(parentObj == parent)
            {
                parentChangeFlag = false;
            } else
            {
                parentChangeFlag = true;
                parentObj = parent;
            }

            FSLogger.DebugC("[Change Flag(%s1)]", parentChangeFlag ? "TRUE" : "FALSE");
        }

        /**
        * @brief to check whether parent is changed or not       
        * @param none     
        * @return bool parentChangeFlag: parent change flag 
        */
        internal bool IsParentChange()
        {
            FSLogger.DebugC("[Change Flag(%s1)]", parentChangeFlag ? "TRUE" : "FALSE");
            return parentChangeFlag;
        }

        /// <summary>
        /// This only compares the parent; it never changes parentObj or the flag, unlike
        /// UpdateState.
        /// </summary>
        internal bool CheckSameParent(object parent)
        {
            bool ret = (parent == parentObj) ? true : false;
            FSLogger.DebugC("[Change Flag(%s1)] Check Same Parent (%s2)", parentChangeFlag ? "TRUE" : "FALSE", ret ? "TRUE" : "FALSE");
            return ret;
        }

        /**
        * @brief to make entity UID to string for debugging purpose       
        * @param none     
        * @return string sortedEntityListString: entity UID string 
        */
        internal string MakeSortedEntityListString()
        {
            // Returns null both for a null list and for an empty one, because the string only
            // starts once the first entity is seen. UIDs 3, 7, 12 give "3_7_12".
            if (null == sortedEntityList)
                return null;

            string sortedEntityListString = null;
            foreach (TableEntity entity in sortedEntityList)
            {
                if (null == sortedEntityListString)
                {
                    sortedEntityListString += entity.UID.ToString();
                } else
                {
                    sortedEntityListString += "_" + entity.UID.ToString();
                }
            }
            
            return sortedEntityListString;
        }

        internal void ClearSortedEntityList()
        {
            // This empties the old list instance itself, so any other holder of that reference
            // also sees it emptied.
            sortedEntityList?.Clear();
            sortedEntityList = null;
        }

        /**
        * @brief set active and sorted entity list with the given list       
        * @param List<TableEntity> list: active and sorted entity list     
        * @return none 
        */
        internal void SetSortedEntityList(List<TableEntity> list)
        {
            FSLogger.DebugC("[Change Flag(%s1)] Sorted Entity List is reset", parentChangeFlag ? "TRUE" : "FALSE");
            // The previous instance is emptied before the new one is taken. Passing the list
            // currently held would therefore empty it before it is stored.
            sortedEntityList?.Clear();
            sortedEntityList = list;
        }


        /**
        * @brief Add entity to sorted entity list. 
        * Update active and sorted entity list when InputApplication is added to EntityArray       
        * @param TableEntity value: added entity      
        * @return none 
        */
        internal void AddEntity(TableEntity value)
        {
            try
            {
                // Duplicate UIDs are rejected. The throw lands in this method's own catch, so the
                // list stays unchanged and only exceptionFlag records the failure.
                int index = sortedEntityList.FindIndex(o => o.UID == value.UID);
                if (-1 != index)
                {
                    throw new System.Exception(string.Format("[Exception][Change Flag({0})] EntityUID({1}) is exist: Index({2})",
                        parentChangeFlag, value.UID, index));
                }
                
                // Appends at the end, for an entity with no given position.
                sortedEntityList.Add(value);

                FSLogger.DebugC("[Change Flag(%s1)] Added New Entity: EntityUID(%d1), ListCount(%d2)",
                    (long)value.UID, (long)sortedEntityList.Count, parentChangeFlag ? "TRUE" : "FALSE");

            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }
        }


        /**
        * @brief Add entity to sorted entity list with index.        
        * @param int order: the index to add the given entity       
        * @param TableEntity value: added entity      
        * @return none 
        */
        internal void AddEntity(int order, TableEntity value)
        {
            try
            {
                int index = sortedEntityList.FindIndex(o => o.UID == value.UID);                
                if (-1 != index)
                {
                    throw new System.Exception(string.Format("[Exception][Change Flag({0})] EntityUID({1}), Order({2}) is exist: Index({3})",
                        parentChangeFlag, value.UID, order, index));
                }

                // An order outside 0..Count makes Insert throw ArgumentOutOfRangeException, and
                // that is handled like a duplicate.
                sortedEntityList.Insert(order, value);

                FSLogger.DebugC("[Change Flag(%s1)] Added New Entity: EntityUID(%d1), Order(%d2), ListCount(%d3), ",
                    (long)value.UID, (long)order, (long)sortedEntityList.Count, parentChangeFlag ? "TRUE" : "FALSE");
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }
        }

        /**
        * @brief to insert entity to sorted entity list with index.        
        * @param int insertPos: the index to move the given entity       
        * @param TableEntity value: inserted entity      
        * @return none 
        */
        internal void InsertEntity(int insertPos, TableEntity value)
        {
            try
            {
                // An unknown entity is inserted as given. A known one is moved, and its stored
                // instance is kept instead of the value passed in.
                int curPos = sortedEntityList.FindIndex(o => o.UID == value.UID);
                if (curPos == -1)
                {
                    sortedEntityList.Insert(insertPos, value);
                    
                } else
                {
                    // The entity is already at that index, so nothing changes.
                    if(curPos == insertPos)
                    {
                        FSLogger.DebugC("[Change Flag(%s1)] Skip Move Entity: ListCount(%d1), InsertPos(%d2), EntityUID(%d3)",
                            sortedEntityList.Count, insertPos, value.UID, parentChangeFlag ? "TRUE" : "FALSE");
                        return;
                    }

                    TableEntity currentEntity = sortedEntityList[curPos];                    
                    sortedEntityList.RemoveAt(curPos);
                    // insertPos is an index in the list before removal. Once an earlier item is
                    // removed, later items shift down by one. For A B C D, moving A (0) to 3
                    // leaves B C D, then insertPos becomes 2, giving B C A D.
                    if (insertPos > curPos) insertPos--;
                    sortedEntityList.Insert(insertPos, currentEntity);
                }

                FSLogger.DebugC("[Change Flag(%s1)] Inserted Entity: ListCount(%d1), InsertPos(%d2), EntityUID(%d3)",
                    sortedEntityList.Count, insertPos, value.UID, parentChangeFlag ? "TRUE" : "FALSE");

            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }
        }

        /**
        * @brief to move entity to sorted entity list with index.        
        * @param int previousUID: previous entity UID       
        * @param int currentUID: current entity UID      
        * @return none 
        */
        internal void MoveEntity(int previousUID, int currentUID)
        {
            try
            {                
                // The entity is removed before previousUID is looked up, so `to` is an index in
                // the shortened list and needs no shift correction.
                int from = sortedEntityList.FindIndex(o => o.UID == currentUID);
                if (-1 == from)
                {
                    throw new System.Exception(string.Format("[Exception][Change Flag({0})] Can not find Current Entity: ListCount({1}), PreviousUID({2}), CurrentUID({3})"
                        , parentChangeFlag, sortedEntityList.Count, previousUID, currentUID ));
                }

                TableEntity value = sortedEntityList[from];
                sortedEntityList.RemoveAt(from);

                // A previousUID of -1 means the entity goes to the head of the list.
                int to = 0;
                if (previousUID != -1)
                {
                    // If the predecessor is missing, the removed entity is put back at its old
                    // index, so the list keeps its length.
                    to = sortedEntityList.FindIndex(o => o.UID == previousUID);
                    if (-1 == to)
                    {
                        sortedEntityList.Insert(from, value);
                        throw new System.Exception(string.Format("[Exception][Change Flag({0})] Can not find Previous Entity: ListCount({1}), PreviousUID({2}), CurrentUID({3})"
                            , parentChangeFlag, sortedEntityList.Count, previousUID, currentUID));
                    }
                    // The entity goes right after its predecessor. In B C D, with previous C at 1,
                    // the entity is placed at 2, giving B C X D.
                    to++;
                }
                
                sortedEntityList.Insert(to, value);
            
                FSLogger.DebugC("[Change Flag(%s1)] Moved Entity: CurrentUID(%d1) - Index(%d2) moved to next PrevisouUID(%d3)",
                    (long)currentUID, (long)to, (long)previousUID, parentChangeFlag ? "TRUE" : "FALSE");

            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }
        }

        /**
        * @brief to update some properties of an entity in sorted entity list. 
        * Update active and sorted entity list when any of entity properties are updated.       
        * @param TableEntity value: updated entity      
        * @return none 
        */
        internal void UpdateSortedEntityItem(TableEntity value)
        {
            // This method has no catch, so a missing UID or a null list throws to the caller and
            // does not set exceptionFlag. The ?. lets null elements in the list be skipped.
            int index = sortedEntityList.FindIndex(o => o?.UID == value.UID);
            if (index == -1)
            {
                throw new System.Exception(string.Format("[Exception][Change Flag({0})] EntityUID({1}), is exist: Index({2})",
                        parentChangeFlag, value.UID, index));
            }
            // Only these three fields are copied onto the stored instance. Position and every
            // other field stay as they are.
            sortedEntityList[index].componentID  = value.componentID;
            sortedEntityList[index].visible      = value.visible;
            sortedEntityList[index].elementIndex = value.elementIndex;

            FSLogger.DebugC("[Change Flag(%s1)] Updated Entity: EntityUID(%d1), EntityID(%s2)",
                (long)value.UID, parentChangeFlag ? "TRUE" : "FALSE", value.componentID);

        }

        /**
        * @brief remove entity from sorted entity list. 
        * Update active and sorted entity list when InputApplication is deleted from EntityArray       
        * @param int UID: removed entity UID      
        * @return none 
        */
        internal void RemoveSortedEntityItem(int UID)
        {
            try
            {
                int index = sortedEntityList.FindIndex(o => o.UID == UID);
                if (index == -1)
                {
                    throw new System.Exception(string.Format("[Exception][Change Flag({0})] Can not find delete entity[EntityUID({1})] from list",
                        parentChangeFlag, UID));
                }

                // Only the first match is removed; the add methods keep UIDs unique.
                sortedEntityList.RemoveAt(index);

                FSLogger.DebugC("[Change Flag(%s1)] Deleted Entity: EntityUID(%d1), Index(%d2)",
                    (long)UID, (long)index, parentChangeFlag ? "TRUE" : "FALSE");
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }
        }

        /**
        * @brief get current active and sorted entity list      
        * @param none      
        * @return List<TableEntity>: current active and sorted entity list
        */
        internal List<TableEntity> GetSortedEntityList()
        {
            FSLogger.DebugC("[Change Flag(%s1)] Get Current List: List Count (%d1)", (long)(sortedEntityList?.Count ?? -1),
                 parentChangeFlag ? "TRUE" : "FALSE");
            // Returns the live list, not a copy, and it may be null. Changes made by the caller
            // alter this manager's state.
            return sortedEntityList;
        }

        /**
        * @brief sending bpi event to entity array layer
        * @param BPIEvent e (bpiStarted, bpiFinished, squenceFinished) 
        * @return void
        */
        public void SendBpiEvent(BPIEvent e)
        {
            // Does nothing when no listener is attached. Listeners run on the caller's thread, in
            // the order they were added.
            BpiEvent?.Invoke(e);
        }
    }
}
