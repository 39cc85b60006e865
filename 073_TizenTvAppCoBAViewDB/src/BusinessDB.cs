/*
 * Reads entity records from an SQLite-backed business data store into in-memory trees, and turns a
 * single-shot timer into database change notifications. The constructor creates the store,
 * initializes the entity cache, BPI state manager and IPC stub/proxy singletons, and configures
 * the timer without starting it. LoadEntityData and LoadEntityDataList both read an entity (or
 * every sibling under a parent), then its sorted elements, then each element's sorted menu items.
 * When stored children disagree with the parent's counts, they clear those counts rather than
 * fail. When the timer elapses, its handler posts CbNotifyChangeDB through FSEventManager, which
 * requests a ROOT change notification unless the recorded previous state is still ROOT with parent
 * 0.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;

/*
 * Internal/BusinessDB
 */
namespace Tizen.Tv.App.CoBA.ViewDB
{
    internal partial class BusinessDB : Singleton<BusinessDB>
    {

        private BusinessDB.ImplEntity rootImplEntity = null;

        /// <summary>
        /// Together with prevParentUID, this is checked by CbNotifyChangeDB: the pair ROOT and 0 is
        /// treated as idle, and no notification is sent.
        /// </summary>
        private DBBPIType prevBPIType = DBBPIType.ROOT;
        private int prevParentUID = 0;

        private int notifyUpdateChildCount = 0;
        /// <summary>
        /// Single-shot timer, set up in the constructor, whose Elapsed handler routes to
        /// CbNotifyChangeDB.
        /// </summary>
        private System.Timers.Timer notifyChangeDBTimer = null;
        private string notifyEntityList = null;

        private string updateEntityList = string.Empty;

        /// <summary>
        /// Every read in the load methods below goes through this store.
        /// </summary>
        private IBusinessData businessData = null;

        public int mainThreadID { get; private set; }

        public BusinessDB()
        {
            // Created first so the store exists before the cache and state manager singletons are
            // initialized.
            businessData = new SQLiteBusinessDB(false);

            Singleton<EntityCache>.GetInstance().Init();
            Singleton<BPIStateManager>.GetInstance().Init();

            notifyChangeDBTimer = new System.Timers.Timer();
            // With AutoReset false below, Elapsed fires once, 500 ms after each Start, instead of
            // repeating every 500 ms.
            notifyChangeDBTimer.Interval = 500;
            // Elapsed is raised on a thread-pool thread; CbTimerElapsed does no database work
            // itself and only forwards to FSEventManager.
            notifyChangeDBTimer.Elapsed += CbTimerElapsed;
            notifyChangeDBTimer.AutoReset = false;

            Singleton<IPCStub>.GetInstance().Initialize();
            Singleton<IPCProxy>.GetInstance().Initialize();
        }

        /* Comment
         * 
         * Get Entity data
         */
        internal EntityData LoadEntityData(ControlDBHandler handler, int UID)
        {
            // Returns null only when the entity row itself cannot be read or an exception escapes.
            // Failures in child elements or menu items are logged and repaired by zeroing counts,
            // so a partial entity is still returned.
            try
            {
                FSLogger.InfoC("[START] EntityUID(%d1)", UID);

                // Get Entity Data
                TableEntity tableEntity = businessData.GetEntity(handler, UID);
                // Turning a missing row into an exception sends it to the catch block, which logs
                // the UID and returns null.
                if(null == tableEntity)
                {
                    throw new Exception(string.Format("Failed to get entity data from DB: EntityUID({0})", UID));
                }

                // elementDataList stays null unless every element loads, so callers must handle
                // null; the final log prints -1 in that case.
                EntityData entityData = new EntityData()
                {
                    entityData = tableEntity,
                    elementDataList = null
                };

                // Get Element List Data of Entity Data
                if(0 < tableEntity.elementCount)
                {
                    // Queried only when the entity claims at least one element, so an entity with
                    // elementCount 0 never touches the element table.
                    List<TableElement> listElement = businessData.GetSortedChildElementList(handler, tableEntity.UID);
                    // The repair writes to the TableEntity object itself, so the returned
                    // entityData reports no elements and no current element index.
                    if(null == listElement || 0 == listElement.Count)
                    {
                        FSLogger.Exception(new Exception(string.Format("No Element Data in DB of EntityUID({0})", tableEntity.UID)));
                        tableEntity.elementCount = 0;
                        tableEntity.elementIndex = 0;
                        tableEntity.childElementList = null;
                    }
                    else
                    {
                        // All-or-nothing: if elementCount is 3 but only 2 rows come back, both
                        // rows are dropped and the counts are zeroed, not trimmed to 2.
                        if(tableEntity.elementCount != listElement.Count)
                        {
                            FSLogger.Exception(new Exception(string.Format("Mismatch ElementCount: {0} != {1}", tableEntity.elementCount, listElement.Count)));
                            tableEntity.elementCount = 0;
                            tableEntity.elementIndex = 0;
                            tableEntity.childElementList = null;
                        }
                        else
                        {
                            entityData.elementDataList = new List<ElementData>();

                            foreach(TableElement tableElement in listElement)
                            {
                                ElementData elementData = new ElementData()
                                {
                                    elementData = tableElement,
                                    menuItemDataList = null
                                };

                                // Get MenuItem(Control) Data List of Element Data
                                if(0 < tableElement.menuItemCount)
                                {
                                    // Menu items are looked up by both the entity UID and the
                                    // element UID. An empty but non-null list is accepted as is;
                                    // only null triggers the repair below.
                                    elementData.menuItemDataList = businessData.GetSortedChildMenuItemList(handler, tableEntity.UID, tableElement.UID);
                                    if(null == elementData.menuItemDataList)
                                    {
                                        FSLogger.Exception(new Exception(string.Format("Failed to load menuItem datas: EntityUID({0}), ElementUID({1}), MenuItemCount({2})", tableEntity.UID, tableElement.UID, tableElement.menuItemCount)));
                                        // Only this element's menu count is cleared; the element
                                        // itself is still added to the list below.
                                        tableElement.menuItemCount = 0;
                                        tableElement.childMenuItemList = null;
                                    }
                                    else
                                    {
                                        FSLogger.DebugC("MenuItemData of EntityUID(%d1), ElementUID(%d2) is added: MenuItem List Count(%d3)", tableEntity.UID, tableElement.UID, elementData.menuItemDataList?.Count ?? -1);
                                    }
                                }

                                // Added whether or not its menu items loaded, so element order
                                // follows the sorted list from the store.
                                entityData.elementDataList.Add(elementData);
                                FSLogger.DebugC("ElementUID(%d1) of EntityUID(%d2) is added: ElementCount(%d3)", tableElement.UID, tableEntity.UID, entityData.elementDataList.Count);
                            }
                        }
                    }
                }

                FSLogger.InfoC("[END] ParentUID(%d1), EntityUID(%d2), ElementCount(%d3)", entityData.entityData.parentUID, entityData.entityData.UID, entityData.elementDataList?.Count ?? -1);
                return entityData;
            }
            catch(Exception e)
            {
                // Reached both for the missing-entity exception above and for any exception thrown
                // by the store calls.
                FSLogger.ErrorC("[Exception] EntityUID(%d1)", UID);
                FSLogger.Exception(e);
                return null;
            }
        }

        /* Comment
         * 
         * Get all sibling Entity data(sub-tree)
         */
        private List<EntityData> LoadEntityDataList(ControlDBHandler handler, int parentUID)
        {
            // Applies the same per-entity element and menu-item rules as LoadEntityData to each
            // sibling, in store order. Returns null both when the parent has no children and when
            // an exception occurs, so callers cannot tell the two apart.
            try
            {
                FSLogger.InfoC("[START] ParentUID(%d1)", parentUID);

                // Get Sibling Entity List Data
                List<TableEntity> listEntity = businessData.GetSortedSiblingEntityList(handler, parentUID);
                // A parent with no children yields null, not an empty list.
                if(null == listEntity || 0 == listEntity.Count)
                {
                    FSLogger.InfoC("No child entity data list of ParentUID(%d1)", parentUID);
                    return null;
                }
                List<EntityData> listEntityData = new List<EntityData>();

                foreach(TableEntity tableEntity in listEntity)
                {
                    EntityData entityData = new EntityData()
                    {
                        entityData = tableEntity,
                        elementDataList = null
                    };

                    // Get Element List Data
                    if(0 < tableEntity.elementCount)
                    {
                        List<TableElement> listElement = businessData.GetSortedChildElementList(handler, tableEntity.UID);
                        if(null == listElement || 0 == listElement.Count)
                        {
                            FSLogger.Exception(new Exception(string.Format("No Element Data in DB of EntityUID({0})", tableEntity.UID)));
                            tableEntity.elementCount = 0;
                            tableEntity.elementIndex = 0;
                            tableEntity.childElementList = null;
                        }
                        else
                        {
                            if(tableEntity.elementCount != listElement.Count)
                            {
                                FSLogger.Exception(new Exception(string.Format("Mismatch ElementCount: {0} != {1}", tableEntity.elementCount, listElement.Count)));
                                tableEntity.elementCount = 0;
                                tableEntity.elementIndex = 0;
                                tableEntity.childElementList = null;
                            }
                            else
                            {
                                entityData.elementDataList = new List<ElementData>();

                                foreach(TableElement tableElement in listElement)
                                {
                                    ElementData elementData = new ElementData()
                                    {
                                        elementData = tableElement,
                                        menuItemDataList = null
                                    };

                                    // Get MenuItem(Control) Data List
                                    if(0 < tableElement.menuItemCount)
                                    {
                                        elementData.menuItemDataList = businessData.GetSortedChildMenuItemList(handler, tableEntity.UID, tableElement.UID);
                                        if(null == elementData.menuItemDataList)
                                        {
                                            FSLogger.Exception(new Exception(string.Format("Failed to load menuItem datas: ParentUID({0}), EntityUID({1}), ElementUID({2}), MenuItemCount({3})"
                                                , parentUID, tableEntity.UID, tableElement.UID, tableElement.menuItemCount)));
                                            tableElement.menuItemCount = 0;
                                            tableElement.childMenuItemList = null;
                                        }
                                        else
                                        {
                                            FSLogger.DebugC("MenuItemData of ParentUID(%d1), EntityUID(%d2), ElementUID(%d3) is added: MenuItem List Count(%d4)"
                                                , parentUID, tableEntity.UID, tableElement.UID, elementData.menuItemDataList.Count);
                                        }
                                    }

                                    entityData.elementDataList.Add(elementData);
                                    FSLogger.DebugC("ElementUID(%d1) of ParentUID(%d2), EntityUID(%d3) is added: ElementCount(%d4)"
                                        , tableElement.UID, parentUID, tableEntity.UID, entityData.elementDataList.Count);
                                }
                            }
                        }
                    }

                    // Each sibling is appended even if its elements were dropped, so the result
                    // has one entry per row from GetSortedSiblingEntityList.
                    listEntityData.Add(entityData);
                    FSLogger.DebugC("EntityUID(%d1) of ParentUID(%d2) is added: EntityData List Count(%d3)"
                        , entityData.entityData.UID, entityData.entityData.parentUID, listEntityData.Count);
                }

                FSLogger.InfoC("[END] ParentUID(%d1), EntityDataCount(%d2)", parentUID, listEntityData.Count);
                return listEntityData;
            }
            catch(Exception e)
            {
                FSLogger.ErrorC("[Exception] ParentUID(%d1)", parentUID);
                FSLogger.Exception(e);
                // An exception in any sibling discards the whole list, including siblings already
                // built.
                return null;
            }
        }

        void CbNotifyChangeDB(FSEventManager.Object o)
        {
            // userdata is the instance that CbTimerElapsed passed in, so the as-cast yields this
            // same BusinessDB.
            BusinessDB businessDB = o.userdata as BusinessDB;

            FSLogger.InfoC("[Object (%s1)]", o.userdata.GetType().FullName);

            // ROOT with parent 0 is treated as having nothing pending, so the handler returns
            // without opening a DB handler.
            if(DBBPIType.ROOT == prevBPIType && 0 == prevParentUID)
            {
                FSLogger.InfoC("Idle event - NotifyChangeDB is not called");
                return;
            }

            // The handler is disposed as soon as the request returns, so it is scoped to this
            // single notification.
            using(ControlDBHandler controlDBHandler = new ControlDBHandler())
            {
                // The request always reports ROOT with zeros, whatever prevBPIType and
                // prevParentUID held.
                businessDB.RequestDBChangeNotify(controlDBHandler, DBBPIType.ROOT, 0, 0);
            }
        }

        void CbTimerElapsed(System.Object source, System.Timers.ElapsedEventArgs e)
        {
            FSLogger.InfoC("[Object (%s1)]", source.GetType().FullName);
            // Passes this instance as userdata; CbNotifyChangeDB casts it back and calls
            // RequestDBChangeNotify on it.
            FSEventManager.Send(CbNotifyChangeDB, new FSEventManager.Object(this));
        }
    }
}
