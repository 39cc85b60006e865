/*
 * Batches view-database change notifications and forwards them over IPC. Callers report each
 * change through RequestDBChangeNotify with a BPI type, a parent entity and the changed entity.
 * Requests for the same parent merge into one pending batch made of the type, the parent, the last
 * entity, a child count, an UpdateItem list and the removed UIDs. A request for a different parent
 * first flushes the pending batch through NotifyDBChanged, which updates the ViewDB cache and
 * sends the result through IPCProxy. Every request restarts a 500 ms auto-reset timer; when it
 * elapses with no new request, the tick is posted through FSEventManager and becomes a
 * FlushNotifyEvent call, whose sentinel parent flushes the batch and leaves the notifier idle with
 * the timer stopped.
 */
namespace Tizen.Tv.App.CoBA.ViewDB
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Timers;
    using Tizen.TV.Service.CoBA.BPI;
    using Tizen.TV.Service.CoBA.BusinessData;
    using Tizen.TV.Service.CoBA.Common;

    /// <summary>
    /// Single shared notifier; the pending-batch fields below are instance state that
    /// RequestDBChangeNotify changes, both for callers and for the flush posted by the timer.
    /// </summary>
    internal class DBNotifier : Singleton<DBNotifier>
    {
        /// <summary>
        /// BPI type of the pending batch; None with a null parent is the state before any request,
        /// and None with the sentinel parent is the idle state after a timer flush.
        /// </summary>
        private DBBPIType notifyBPIType = DBBPIType.None;
        /// <summary>
        /// Parent of the pending batch, compared by reference to decide whether a new request
        /// merges or flushes.
        /// </summary>
        private ImplEntity notifyParentEntity = null;
        /// <summary>
        /// Most recent changed entity of the batch; for RemoveTree batches its UID is recorded for
        /// removal at the start of the next request.
        /// </summary>
        private ImplEntity notifyEntity = null;
        /// <summary>
        /// Counts tree-level changes in the batch. It is reset to NotExist when a batch starts with
        /// UpdateItem and to Default otherwise, and each non-UpdateItem request on the same parent
        /// increments it.
        /// </summary>
        private int notifyUpdateChildCount = 0;

        /// <summary>
        /// Entities changed by UpdateItem requests for the pending parent, queued once per entity
        /// ID.
        /// </summary>
        private List<ImplEntity> updateImplEntityList = new List<ImplEntity>();
        /// <summary>
        /// UIDs of removed entities that had a parent; they are passed to ViewDB when an UpdateTree
        /// batch is sent and then cleared.
        /// </summary>
        private List<int> removeUIDList = new List<int>();
        /// <summary>
        /// UIDs of removed entities with no parent, collected apart from removeUIDList and cleared
        /// together with it.
        /// </summary>
        private List<int> removeChildUIDList = new List<int>();

        /// <summary>
        /// Debounce timer; each request stops it at the start and restarts it at the end unless the
        /// request was the idle sentinel.
        /// </summary>
        private System.Timers.Timer notifyChangeDBTimer = null;
        /// <summary>
        /// Interval in milliseconds, as System.Timers.Timer expects.
        /// </summary>
        private int notifyTimerInterval = 500;

        /// <summary>
        /// Sentinel parent compared by reference; a pending batch of type None on it is the idle
        /// state that IsTimerNotifyParent recognizes.
        /// </summary>
        private ImplEntity flushNotifyEventImplEntity = new ImplEntity()
        {
            Parent = null, Children = null, entity = null, UID = 0
        };
        private ViewDB viewDBControl = null;

        private DBNotifier()
        {
            this.viewDBControl = new ViewDB();
        }

        /// <summary>
        /// Creates the timer without starting it; AutoReset keeps it ticking every interval until
        /// RequestDBChangeNotify stops it. Failures are only logged, and RequestDBChangeNotify
        /// calls this again whenever it finds the field null.
        /// </summary>
        private void InitNotifyTimer()
        {
            try
            {
                notifyChangeDBTimer = new System.Timers.Timer();
                notifyChangeDBTimer.Interval = this.notifyTimerInterval;
                notifyChangeDBTimer.Elapsed += new ElapsedEventHandler(this.CbTimerElapsed);
                notifyChangeDBTimer.AutoReset = true;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC(
                    "[Exception] Failed to initialize notify timer: Interval({%d1})",
                    this.notifyTimerInterval);
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Should run before notifications are sent: it creates the timer and initializes the IPC
        /// stub and the proxy that NotifyDBChanged uses to deliver changes.
        /// </summary>
        internal void Init()
        {
            FSLogger.DebugC();
            this.InitNotifyTimer();
            Singleton<IPCStub>.GetInstance().Initialize();
            Singleton<IPCProxy>.GetInstance().Initialize();
        }

        /// <summary>
        /// Runs the deferred flush posted by CbTimerElapsed; the notifier arrives as the event
        /// object's userdata.
        /// </summary>
        private void CbNotifyChangeDB(FSEventManager.Object o)
        {
            DBNotifier notifierInstance = o.userdata as DBNotifier;
            FSLogger.InfoC("[Object (%s1)]", o.userdata.GetType().FullName);

            // Before the first request there is nothing to flush, so the tick is ignored.
            if (this.notifyBPIType == DBBPIType.None && this.notifyParentEntity == null)
            {
                FSLogger.InfoC("Idle event - NotifyChangeDB is not called");
                return;
            }

            // Flushes through the instance carried in userdata; userdata of another type gives
            // null, and the flush is skipped.
            notifierInstance?.FlushNotifyEvent();
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the tick only posts
        /// CbNotifyChangeDB through FSEventManager.Send and does not touch the batch state here.
        /// </summary>
        private void CbTimerElapsed(Object source, ElapsedEventArgs e)
        {
            FSLogger.InfoC("[Object (%s1)]", source.GetType().FullName);
            FSEventManager.Send(this.CbNotifyChangeDB, new FSEventManager.Object(this, new object[] { }));
        }

        /// <summary>
        /// The DB-facing methods below check this first and return false or null once ViewDB
        /// reports the database as disabled.
        /// </summary>
        public bool IsEnableDB()
        {
            bool isEnable = true;
            if (this.viewDBControl.IsDBDisable() == true)
            {
                FSLogger.ErrorC(
                    "[Exception] Now, DB operations are disabled by SQLiteException");
                isEnable = false;
            }
            return isEnable;
        }

        /// <summary>
        /// A null parent is accepted as a root only for Create or UpdateItem.
        /// </summary>
        private bool IsRootEntity(ImplEntity parentEntity, DBBPIType requestBPIType)
        {
            return parentEntity == null && (requestBPIType == DBBPIType.Create || requestBPIType == DBBPIType.UpdateItem);
        }

        /// <summary>
        /// A null-parent RemoveTree continues the pending batch only when the pending type is also
        /// RemoveTree.
        /// </summary>
        private bool IsRemoveEntityTree(ImplEntity parentEntity, DBBPIType requestBPIType)
        {
            return parentEntity == null && (this.notifyBPIType == DBBPIType.RemoveTree && requestBPIType == DBBPIType.RemoveTree);
        }

        private bool IsSameParent(ImplEntity parentEntity)
        {
            return this.notifyParentEntity == parentEntity;
        }

        private bool IsSameBPIType(DBBPIType requestBPIType)
        {
            return this.notifyBPIType == requestBPIType;
        }

        /// <summary>
        /// True only for the sentinel parent with type None, meaning the timer flush request or the
        /// idle state it leaves behind.
        /// </summary>
        private bool IsTimerNotifyParent(DBBPIType bpiType, ImplEntity parentEntity)
        {
            return bpiType == DBBPIType.None && parentEntity == this.flushNotifyEventImplEntity;
        }

        /// <summary>
        /// Records the UID of the pending removed entity so the next UpdateTree notification can
        /// drop it from the cache. Validation failures are thrown inside the try and only logged,
        /// so callers never see an exception.
        /// </summary>
        public void AddRemoveUIDList(DBBPIType removeBPIType, ImplEntity removeEntity)
        {
            try
            {
                if (removeBPIType != DBBPIType.RemoveTree)
                {
                    throw new Exception("Invalid BPI Type");
                }
                if (removeEntity == null)
                {
                    throw new Exception("remove entity is null");
                }

                // An entity that still holds the Invalid UID was never written to the database, so
                // there is nothing to remove.
                if (removeEntity.UID == (int)ImplEntity.emDefaultValue.Invalid)
                {
                    FSLogger.InfoC("Remove Entity is not updated to DB yet");
                    return;
                }

                // Routes by whether the entity has a parent. The UID recorded is notifyEntity's,
                // which is the same object when called from RequestDBChangeNotify.
                if (removeEntity.Parent == null)
                {
                    this.removeChildUIDList.Add(this.notifyEntity.UID);
                    FSLogger.DebugC("Added Removed EntityUID(%d1) List to Child List", this.notifyEntity.UID);
                }
                else
                {
                    this.removeUIDList.Add(this.notifyEntity.UID);
                    FSLogger.DebugC("Added Removed EntityUID(%d1) List to Parent List", this.notifyEntity.UID);
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC(
                    "[Exception] Type(%s1), Parent(UID[%d1], ID[%s2]), Remove Entity(UID[%d2], ID[%s3])",
                    FSLogger.GetEnumName(removeBPIType),
                    removeEntity?.Parent?.UID ?? (int)ImplEntity.emDefaultValue.Invalid,
                    removeEntity?.Parent?.entity?.ID,
                    removeEntity?.UID ?? (int)ImplEntity.emDefaultValue.Invalid,
                    removeEntity?.entity?.ID);
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// True when either removal list holds at least one UID.
        /// </summary>
        public bool HasRemoveUID()
        {
            if ((this.removeUIDList == null || this.removeUIDList.Count == 0) && (this.removeChildUIDList == null || this.removeChildUIDList.Count == 0))
            {
                FSLogger.DebugC("No Removed UID");
                return false;
            }

            FSLogger.DebugC("Removed Parent ListCount(%d1), Child ListCount(%d2)",
                            this.removeUIDList?.Count ?? (int)ImplEntity.emDefaultValue.Invalid,
                            this.removeChildUIDList?.Count ?? (int)ImplEntity.emDefaultValue.Invalid);
            return true;
        }

        /// <summary>
        /// NotifyDBChanged calls this after every UpdateTree attempt, whether or not the cache
        /// update succeeded.
        /// </summary>
        public void ClearRemoveUIDList()
        {
            this.removeUIDList?.Clear();
            this.removeChildUIDList?.Clear();
        }

        /// <summary>
        /// Writes a root entity straight into the CoBAView database instance without batching;
        /// returns false when the database is disabled.
        /// </summary>
        public bool UpdateDBRootEntity(ImplEntity requestCurr)
        {
            if (this.IsEnableDB() == true)
            {
                return this.viewDBControl.UpdateRootViewDB(requestCurr, (int)DBInstance.emID.CoBAView);
            }
            else
            {
                FSLogger.ErrorC(
                    "[Exception] UpdateDBRootEntity() is not called by DB Disable Exception");
                return false;
            }
        }

        /// <summary>
        /// A None request on the sentinel parent differs from any real pending parent, so the
        /// pending batch is flushed and the sentinel stored. Because the request itself is the
        /// sentinel, the timer is not restarted.
        /// </summary>
        internal void FlushNotifyEvent()
        {
            this.RequestDBChangeNotify(DBBPIType.None, this.flushNotifyEventImplEntity, null);
        }

        /// <summary>
        /// Returns null, not an empty list, when the database is disabled.
        /// </summary>
        internal List<TableEntity> LoadAllCacheData()
        {
            if (this.IsEnableDB() == true)
            {
                return this.viewDBControl.LoadAllCacheData((int)DBInstance.emID.CoBAView);
            }
            else
            {
                FSLogger.ErrorC(
                    "[Exception] LoadAllCacheData() is not called by DB Disable Exception");
                return null;
            }
        }

        /// <summary>
        /// Parses with NumberStyles.Any and the invariant culture, so input such as " 1,234 "
        /// becomes 1234. Null, non-numeric or out-of-range text throws from int.Parse and is not
        /// caught here.
        /// </summary>
        internal string GetEntityComponentID(string entityUID)
        {
            return this.GetEntityComponentID(int.Parse(entityUID, NumberStyles.Any, CultureInfo.InvariantCulture));
        }

        internal string GetEntityComponentID(int entityUID)
        {
            if (this.IsEnableDB() == true)
            {
                return this.viewDBControl.GetEntityComponentID(entityUID, (int)DBInstance.emID.CoBAView);
            }
            else
            {
                FSLogger.ErrorC(
                    "[Exception] GetEntityComponentID() is not called by DB Disable Exception");
                return null;
            }
        }

        internal byte[] GetFunctionUpdateData(ImplEntity functionUpdateEntity)
        {
            if (this.IsEnableDB() == true)
            {
                return this.viewDBControl.GetFunctionUpdateData(functionUpdateEntity, (int)DBInstance.emID.CoBAView);
            }
            else
            {
                FSLogger.ErrorC(
                    "[Exception] GetFunctionUpdateData() is not called by DB Disable Exception");
                return null;
            }
        }

        /// <summary>
        /// Merges a change into the pending batch or flushes it. Example: UpdateItem A on P starts
        /// a batch with list [A] and count NotExist, and UpdateItem B on P appends B. Create on Q
        /// then flushes P as one UpdateItem with [A, B] and starts a Q batch with count Default.
        /// 500 ms later the timer flush sends Q as UpdateTree.
        /// </summary>
        internal void RequestDBChangeNotify(DBBPIType requestBPIType, ImplEntity requestParent, ImplEntity requestCurr)
        {
            try
            {
                FSLogger.InfoC(
                    "[START] [Notify ChildCount(%d1)] Previous(%s1:%s2) <= Request(%s3:%s4)",
                    this.notifyUpdateChildCount,
                    FSLogger.GetEnumName(this.notifyBPIType),
                    this.notifyParentEntity?.entity?.ID,
                    FSLogger.GetEnumName(requestBPIType),
                    requestParent != null ? requestParent.entity?.ID : null);

                // Init normally creates the timer; a missing one is logged and rebuilt so the Stop
                // and Start calls below have a target.
                if (this.notifyChangeDBTimer == null)
                {
                    FSLogger.Exception(new Exception(
                                       string.Format(
                                           "[Notify ChildCount({0})] Timer is null: Previous({1}:{2}) => Request({3}:{4})",
                                           this.notifyUpdateChildCount,
                                           FSLogger.GetEnumName(this.notifyBPIType),
                                           this.notifyParentEntity?.entity?.ID,
                                           FSLogger.GetEnumName(requestBPIType),
                                           requestParent != null ? requestParent.entity?.ID : null)
                                       )
                                      );
                    this.InitNotifyTimer();
                }

                // Stopping here and starting again at the end restarts the 500 ms countdown, so
                // the flush fires only after a quiet interval.
                this.notifyChangeDBTimer.Stop();

                // The pending RemoveTree entity is recorded before this request can overwrite or
                // flush the state.
                if (this.notifyBPIType == DBBPIType.RemoveTree)
                {
                    this.AddRemoveUIDList(this.notifyBPIType, this.notifyEntity);
                }

                // Root Create or UpdateItem requests fall through to the merge logic below with a
                // null parent. A RemoveTree that continues a RemoveTree batch updates the entity
                // and the count but keeps the pending parent, and any other request is logged as
                // invalid. Those last two cases return right after restarting the timer.
                if (requestParent == null)
                {
                    if (this.IsRootEntity(requestParent, requestBPIType))
                    {
                        FSLogger.DebugC("Root Entity(ID[%s1], ChildCount[%d1])", requestCurr.Children?.Count ?? (int)ImplEntity.emDefaultValue.Invalid, requestCurr.entity.ID);
                    }
                    else if (this.IsTimerNotifyParent(requestBPIType, requestParent))
                    {
                        FSLogger.DebugC("Notify Timer");
                    }
                    else
                    {
                        if (this.IsRemoveEntityTree(requestParent, requestBPIType))
                        {
                            this.notifyEntity = requestCurr;
                            this.notifyUpdateChildCount++;
                            FSLogger.InfoC("[Notify ChildCount(%d1)] RemoveItem Tree: Previous(%s1:%s2) => Request(%s3:%s4)", this.notifyUpdateChildCount, FSLogger.GetEnumName(this.notifyBPIType), this.notifyParentEntity?.entity?.ID, FSLogger.GetEnumName(requestBPIType), requestParent != null ? requestParent.entity?.ID : null);
                        }
                        else
                        {
                            FSLogger.Exception(new Exception(
                                               string.Format(
                                                   "[Notify ChildCount({0})] Invalid Parent Entity: Previous({1}:{2}) => Request({3}:{4})",
                                                   this.notifyUpdateChildCount,
                                                   FSLogger.GetEnumName(this.notifyBPIType),
                                                   this.notifyParentEntity?.entity?.ID,
                                                   FSLogger.GetEnumName(requestBPIType),
                                                   requestParent != null ? requestParent.entity?.ID : null)
                                               )
                                              );
                        }

                        this.notifyChangeDBTimer?.Start();
                        return;
                    }
                }

                // Same parent: the request merges into the pending batch.
                if (this.IsSameParent(requestParent))
                {
                    if (this.IsSameBPIType(requestBPIType))
                    {
                        FSLogger.InfoC("Same Parent(%s1) & BPIType(%s2)", requestParent != null ? requestParent.entity?.ID : null, FSLogger.GetEnumName(requestBPIType));
                        // A None request on the pending parent fits only the sentinel; otherwise
                        // it is logged and rewritten to the sentinel, so the timer is not
                        // restarted at the end.
                        if (requestBPIType == DBBPIType.None)
                        {
                            if (requestParent != this.flushNotifyEventImplEntity)
                            {
                                FSLogger.Exception(new Exception(
                                                   string.Format(
                                                       "[Notify ChildCount({0})] Invalid Parent Entity: Previous({1}:{2}) => Request({3}:{4})",
                                                       this.notifyUpdateChildCount,
                                                       FSLogger.GetEnumName(this.notifyBPIType),
                                                       this.notifyParentEntity?.entity?.ID,
                                                       FSLogger.GetEnumName(requestBPIType),
                                                       requestParent != null ? requestParent.entity?.ID : null)
                                                   )
                                                  );
                                // pass DBBPIType.None default value to notifyDBChanged()
                                requestParent = this.flushNotifyEventImplEntity;
                            }
                        }
                    }
                    else
                    {
                        FSLogger.InfoC("Same Parent(%s1) & Different BPIType(%s2 <=> %s3)", requestParent != null ? requestParent.entity?.ID : null, FSLogger.GetEnumName(this.notifyBPIType), FSLogger.GetEnumName(requestBPIType));
                        // The batch now carries the latest type; the count and the update list
                        // from earlier requests are kept.
                        this.notifyBPIType = requestBPIType;
                    }

                    this.notifyEntity = requestCurr;
                    if (requestBPIType != DBBPIType.None)
                    {
                        if (requestBPIType == DBBPIType.UpdateItem)
                        {
                            // Appends only when FindIndex returns the Invalid value, which this
                            // code uses to mean no queued entity has the same ID, so repeated
                            // updates of one entity are sent once.
                            if (this.updateImplEntityList.FindIndex(o => o.entity.ID == requestCurr.entity.ID) == (int)ImplEntity.emDefaultValue.Invalid)
                            {
                                this.updateImplEntityList.Add(requestCurr);
                                FSLogger.DebugC(
                                    "[Notify ChildCount(%d1)] Update Entity(%s1) is added to list",
                                    this.notifyUpdateChildCount,
                                    requestCurr.entity.ID);
                            }
                        }
                        else
                        {
                            // Any other type counts as a tree change; once the count exceeds
                            // NotExist, even an UpdateItem-typed batch is sent as UpdateTree.
                            this.notifyUpdateChildCount++;
                        }
                    }
                }
                else
                {
                    // The pending state is idle, so there is nothing to flush.
                    if (this.IsTimerNotifyParent(this.notifyBPIType, this.notifyParentEntity))
                    {
                        // An UpdateItem that arrives while idle is sent at once as a single-entity
                        // UpdateItem. The request is then replaced by the idle state, so the
                        // notifier stays idle and the timer is not restarted.
                        if (requestBPIType == DBBPIType.UpdateItem)
                        {
                            FSLogger.InfoC(
                                "[Idle Event] Request DB Change Notify Directly for UpdateItem: ParentID(%s1), UpdateID(%s2)",
                                requestParent != null ? requestParent.entity?.ID : null,
                                requestCurr.entity.ID);

                            // The list should be empty while idle; leftovers are logged and
                            // dropped so that only this entity is sent.
                            if (this.updateImplEntityList.Count > 0)
                            {
                                FSLogger.Exception(new Exception(
                                                   string.Format(
                                                       "[Notify ChildCount({0})] Invalid UpdateList({1}): Previous({2}:{3}) => Request({4}:{5})",
                                                       this.notifyUpdateChildCount,
                                                       this.updateImplEntityList.Count,
                                                       FSLogger.GetEnumName(this.notifyBPIType),
                                                       this.notifyParentEntity?.entity?.ID,
                                                       FSLogger.GetEnumName(requestBPIType),
                                                       requestParent != null ? requestParent.entity?.ID : null)
                                                   )
                                                  );
                                this.updateImplEntityList.Clear();
                            }

                            this.updateImplEntityList.Add(requestCurr);
                            this.NotifyDBChanged(requestBPIType, requestParent, this.updateImplEntityList, (int)DBChildCount.NotExist);
                            this.updateImplEntityList.Clear();

                            requestBPIType = this.notifyBPIType;
                            requestParent = this.notifyParentEntity;
                            requestCurr = this.notifyEntity;
                        }
                    }
                    else
                    {
                        FSLogger.InfoC(
                            "[Notify ChildCount(%d1)] DB Change Notify: Previous(%s1:%s2) <= Request(%s3:%s4)",
                            this.notifyUpdateChildCount,
                            FSLogger.GetEnumName(this.notifyBPIType),
                            this.notifyParentEntity?.entity?.ID,
                            FSLogger.GetEnumName(requestBPIType),
                            requestParent != null ? requestParent.entity?.ID : null);
                        // Different parent: the whole pending batch goes out before the new
                        // request replaces it.
                        this.NotifyDBChanged(this.notifyBPIType, this.notifyParentEntity, this.updateImplEntityList, this.notifyUpdateChildCount);
                    }

                    // Starts a new batch from the request. An UpdateItem batch begins with its
                    // entity in the list and count NotExist; any other type begins with an empty
                    // list and count Default.
                    this.notifyBPIType = requestBPIType;
                    this.notifyParentEntity = requestParent;
                    this.notifyEntity = requestCurr;

                    this.updateImplEntityList.Clear();
                    if (requestBPIType == DBBPIType.UpdateItem)
                    {
                        this.updateImplEntityList.Add(requestCurr);
                        this.notifyUpdateChildCount = (int)DBChildCount.NotExist;
                    }
                    else
                    {
                        this.notifyUpdateChildCount = (int)DBChildCount.Default;
                    }
                }

                FSLogger.InfoC(
                    "[END] [Notify ChildCount(%d1)] Previous(%s1:%s2) <= Request(%s3:%s4)",
                    this.notifyUpdateChildCount,
                    FSLogger.GetEnumName(this.notifyBPIType),
                    this.notifyParentEntity?.entity?.ID,
                    FSLogger.GetEnumName(requestBPIType),
                    requestParent != null ? requestParent.entity?.ID : null);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC(
                    "[Exception] [Notify ChildCount(%d1)] Previous(%s1:%s2) <= Request(%s3:%s4)",
                    this.notifyUpdateChildCount,
                    FSLogger.GetEnumName(this.notifyBPIType),
                    this.notifyParentEntity?.entity?.ID,
                    FSLogger.GetEnumName(requestBPIType),
                    requestParent != null ? requestParent.entity?.ID : null);
                FSLogger.Exception(e);
            }

            // This runs even after an exception above, so a failed merge still leaves the timer
            // running unless the request was the idle sentinel.
            if (this.IsTimerNotifyParent(requestBPIType, requestParent))
            {
                FSLogger.InfoC("Notify Timer does not start");
            }
            else
            {
                this.notifyChangeDBTimer?.Start();
            }
        }

        /// <summary>
        /// Turns a batch into one IPC notification. It chooses UpdateItem or UpdateTree, updates
        /// the ViewDB cache, loads the resulting entity data and sends it only if the cache update
        /// succeeded. Errors are logged, not thrown.
        /// </summary>
        private void NotifyDBChanged(DBBPIType notifyBPIType, ImplEntity notifyParentEntity, List<ImplEntity> updateImplEntityList, int notifyChildCount)
        {
            if (this.IsEnableDB() == false)
            {
                FSLogger.ErrorC(
                    "[Exception] NotifyDBChanged() is not called by DB Disable Exception");
                return;
            }

            int parentUID;
            string updateUIDList;

            try
            {
                DBBPIType transformedBPIType;

                bool isUpdateViewDB = false;
                List<EntityData> updateEntityData = null;

                // Parent UID for the message; Invalid when there is no parent.
                parentUID = notifyParentEntity != null ? notifyParentEntity.UID : (int)ImplEntity.emDefaultValue.Invalid;
                updateUIDList = this.viewDBControl.GetUpdateUIDList(updateImplEntityList);
                FSLogger.InfoC("[START] EventType(%s1), ParentUID(%d1), Notify ChildCount(%d2), UpdateList(%s2)", notifyParentEntity != null ? notifyParentEntity.UID : (int)ImplEntity.emDefaultValue.Invalid, notifyChildCount, FSLogger.GetEnumName(notifyBPIType), updateUIDList);

                // A None batch with no parent is the initial empty state and is skipped; None with
                // a parent is treated as an error and ends in the catch below.
                if (notifyBPIType == DBBPIType.None)
                {
                    if (notifyParentEntity == null)
                    {
                        FSLogger.InfoC("Skip Notify: EventType(%s1), ParentUID(%d1), ChildCount(%d2), UpdateList(%s2)", notifyParentEntity != null ? notifyParentEntity.UID : (int)ImplEntity.emDefaultValue.Invalid, notifyChildCount, FSLogger.GetEnumName(notifyBPIType), updateUIDList);
                        return;
                    }
                    else
                    {
                        throw new Exception("Invalid Notify Type");
                    }
                }

                // UpdateItem stays item-level only while the count is not above NotExist; a tree
                // change in the same batch raised the count and widens it to UpdateTree.
                if (notifyBPIType == DBBPIType.UpdateItem)
                {
                    if (notifyChildCount > (int)DBChildCount.NotExist)
                    {
                        transformedBPIType = DBBPIType.UpdateTree;
                    }
                    else
                    {
                        {
                            transformedBPIType = DBBPIType.UpdateItem;
                            // An item-level notification needs at least one entity to send.
                            if (updateImplEntityList == null || updateImplEntityList.Count == 0)
                            {
                                throw new Exception("No Update Entity List of UpdateItem Event");
                            }
                        }
                    }
                }
                else
                {
                    // Create, RemoveTree and any other non-None type are reported as a subtree
                    // refresh of the parent.
                    transformedBPIType = DBBPIType.UpdateTree;
                }

                // A subtree refresh needs a parent; for example, a root Create batched under a
                // null parent is not sent.
                if (transformedBPIType == DBBPIType.UpdateTree && notifyParentEntity == null)
                {
                    FSLogger.InfoC("Skip Notify: EventType(%s1), ParentUID(%d1), ChildCount(%d2), UpdateList(%s2)", notifyParentEntity != null ? notifyParentEntity.UID : (int)ImplEntity.emDefaultValue.Invalid, notifyChildCount, FSLogger.GetEnumName(transformedBPIType), updateUIDList);
                    return;
                }

                if (transformedBPIType == DBBPIType.UpdateTree)
                {
                    // remove all cache data between notifyParentEntity and removeUIDList (include removeEntity)
                    isUpdateViewDB = this.viewDBControl.UpdateViewDB(notifyParentEntity, this.removeUIDList, (int)DBInstance.emID.CoBAView);

                    //load all cache data under notifyParentEntity
                    if (isUpdateViewDB == true)
                    {
                        updateEntityData = this.viewDBControl.GetEntityDataList(notifyParentEntity, (int)DBInstance.emID.CoBAView);
                    }

                    // The removal UIDs are used up by this attempt whether or not ViewDB accepted
                    // them.
                    this.ClearRemoveUIDList();
                }
                else if(transformedBPIType == DBBPIType.UpdateItem)
                {
                    // Only the queued entities are written and read back.
                    isUpdateViewDB = this.viewDBControl.UpdateViewDBList(updateImplEntityList, (int)DBInstance.emID.CoBAView);
                    if(isUpdateViewDB == true)
                    {
                        updateEntityData = this.viewDBControl.GetUpdatedEntityDataList(updateImplEntityList, (int)DBInstance.emID.CoBAView);
                    }
                }
                else
                {
                    throw new Exception("Invalid BPI Type");
                }

                // Nothing is sent when ViewDB reports no update, so receivers hear only about
                // changes that reached the cache.
                if (isUpdateViewDB == true)
                {
                    Singleton<IPCProxy>.GetInstance().NotifyDBChanged(transformedBPIType, parentUID, updateUIDList, updateEntityData);
                    FSLogger.InfoC("[END] EventType(%s1), ParentUID(%d1), ChildCount(%d2), UpdateList(%s2)", parentUID, notifyChildCount, FSLogger.GetEnumName(transformedBPIType), updateUIDList);
                }
                else
                {
                    FSLogger.InfoC("[END] ViewDB is not updated: EventType(%s1), ParentUID(%d1), ChildCount(%d2), UpdateList(%s2)", parentUID, notifyChildCount, FSLogger.GetEnumName(transformedBPIType), updateUIDList);
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[Exception] Invalid Notify Type: NotifyDBChanged(%s1), ParentUID(%d1), ChildCount(%d2), UpdateList(%s2)", notifyParentEntity != null ? notifyParentEntity.UID : (int)ImplEntity.emDefaultValue.Invalid, notifyChildCount, FSLogger.GetEnumName(notifyBPIType), this.viewDBControl?.GetUpdateUIDList(updateImplEntityList));
                FSLogger.Exception(e);
            }
        }
    }
}
