/*
 * Keeps an in-memory tree of entities built from presentation records, indexes them per path by
 * integer UID, and feeds them to the page model as view models. Records are stored by
 * AddPresentationDataBase. CreateAllEntity and UpdateEntityChildren turn them into entities
 * through CreateEntity, which reuses a known entity or builds one in AddEntity and registers it in
 * the children map and the UID map. CreateChildrenViewModel then walks the tree and either adds
 * each child's view model at once or queues it by priority. A load timer, or a focus change,
 * starts a repeating timer that drains those queues in short batches. The children map, UID map,
 * priority queues and the two loading flags are state shared by all of these calls.
 */
using System.Collections.Generic;
using System.Linq;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.Application;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public class EntityManager : Singleton<EntityManager>
    {
        /// <summary>
        /// Set by AddEntity when a parent-less entity with the root ID arrives. SetRoot and
        /// GetCategoryTile read it, and it stays set even if that root's tile could not be found.
        /// </summary>
        public Entity RootEntity { get; set; } = null;

        /// <summary>
        /// One deferred request to add CurrentEntity's view model under ParentEntity.
        /// AddViewModelDic always builds these with TryNotify false.
        /// </summary>
        public class AddValue
        {
            public Entity ParentEntity { get; set; }
            public Entity CurrentEntity { get; set; }
            public bool TryNotify { get; set; } = false;

            public AddValue(Entity parent, Entity curr, bool tryNotify)
            {
                ParentEntity = parent;
                CurrentEntity = curr;
                TryNotify = tryNotify;
            }
        }

        /// <summary>
        /// HIGH has the implicit value 2. CreateViewModel drains HIGH first, then MID, then LOW,
        /// and CreateUnLoadedViewModelList keeps the HIGH queue across passes.
        /// </summary>
        private enum VMPrioirty
        {
            LOW = 0,
            MID = 1,
            HIGH,
        }

        /// <summary>
        /// For each path, maps a UID to its entity. A path must be registered by CreateEntityMap
        /// before UpdateUIDEntityMap will store anything for it.
        /// </summary>
        private Dictionary<string, Dictionary<int, Entity>> uidEntityMap = new Dictionary<string, Dictionary<int, Entity>>();
        /// <summary>
        /// Parent to ordered children. A parent gets a key on its first AddEntityChildrenMap call,
        /// and leaf entities have no key, so GetChildren returns null for them.
        /// </summary>
        private Dictionary<Entity, List<Entity>> entityChildrenMap = new Dictionary<Entity, List<Entity>>();

        /// <summary>
        /// Category lookup by ID, filled only by UpdateCategoryEntityMap and kept apart from the
        /// tree maps.
        /// </summary>
        private Dictionary<string, Entity> categoryEntityDic = new Dictionary<string, Entity>();
        /// <summary>
        /// Entities whose view models were added synchronously during the current pass. It is
        /// cleared when a pass starts and when the queues finish draining, and UpdateEntityChildren
        /// reports membership to the page model.
        /// </summary>
        private List<Entity> syncAddEntityList = new List<Entity>();

        /// <summary>
        /// Presentation records by UID. Dictionary.Add throws on a repeated key, so
        /// ClearPresentationDataBase has to run before a record set is loaded again.
        /// </summary>
        private Dictionary<int, PresentationDataBase> presentationDataBaseDic = new Dictionary<int, PresentationDataBase>();

        private Dictionary<VMPrioirty, Queue<AddValue>> addViewModelDic = new Dictionary<VMPrioirty, Queue<AddValue>>();

        /// <summary>
        /// Set once draining has started, so later focus changes and load-timer ticks do nothing
        /// until the next CreateChildrenViewModel resets it.
        /// </summary>
        private bool pageLoadingCompleted = false;
        /// <summary>
        /// Records that the first focus change of the pass has been seen. The second one starts
        /// loading without waiting for the timer.
        /// </summary>
        private bool defaultViewFocusGained = false;

        /// <summary>
        /// Both timers are created lazily by CreateChildrenViewModel, and are null before its first
        /// call.
        /// </summary>
        private Timer loadingVMTimer = null;
        private Timer createVMTimer = null;

        private PageModelManager pageModel = null;

        /// <summary>
        /// At depths 3 and 4, children with an index below this get MID priority and the rest get
        /// LOW.
        /// </summary>
        private static readonly int SYNC_TILE_RANGE = 3;
        /// <summary>
        /// The last depth-1 range from GetSyncRange. CreateChildrenViewModel uses it to scale the
        /// load timer interval.
        /// </summary>
        private int categorySyncRange = 3;

        /// <summary>
        /// Subscribes to focus changes so that loading can begin after the page shows, and hands
        /// GetChildren to the page model as its children lookup.
        /// </summary>
        public EntityManager()
        {
            CurrentState.FocusChanged += PageLoadingCompleted;
            pageModel = Singleton<PageModelManager>.GetInstance();
            pageModel.GetEntityChildren = GetChildren;
        }

        /// <summary>
        /// Undoes both constructor hookups.
        /// </summary>
        ~EntityManager()
        {
            CurrentState.FocusChanged -= PageLoadingCompleted;
            pageModel.GetEntityChildren = null;
        }

        /// <summary>
        /// Returns true only when the map actually changed. Storing the same entity again returns
        /// false, and a blank ID or a null entity is logged and rejected.
        /// </summary>
        public bool UpdateCategoryEntityMap(string ID, Entity entity)
        {
            if (string.IsNullOrWhiteSpace(ID) || entity == null)
            {
                FSLogger.Exception(new System.Exception("ID or Entity is null"));
                return false;
            }

            if (categoryEntityDic.ContainsKey(ID))
            {
                if (entity == categoryEntityDic[ID])
                    return false;

                categoryEntityDic[ID] = entity;
            }
            else
            {
                categoryEntityDic.Add(ID, entity);
            }

            return true;
        }

        /// <summary>
        /// Searches only the root's direct children in the tree, not categoryEntityDic, and returns
        /// the tile of the first child whose ID matches.
        /// </summary>
        public Tile GetCategoryTile(string ID)
        {
            if (RootEntity != null && entityChildrenMap.ContainsKey(RootEntity))
            {
                var categoryEntityList = entityChildrenMap[RootEntity];
                foreach (var entity in categoryEntityList)
                {
                    if (entity.ID == ID)
                    {
                        return GetTile(entity);
                    }
                }
            }

            return null;
        }

        public Entity GetCategoryEntity(string ID)
        {
            if (!string.IsNullOrWhiteSpace(ID) && categoryEntityDic.ContainsKey(ID))
                return categoryEntityDic[ID];

            return null;
        }

        public Entity GetEntity(string path, int UID)
        {
            if (uidEntityMap.ContainsKey(path) && uidEntityMap[path].ContainsKey(UID))
            {
                return uidEntityMap[path].GetOrDefault(UID);
            }
            return null;
        }

        /// <summary>
        /// Does nothing for an entity that has no tile yet.
        /// </summary>
        public void TryNotifyDataChanged(Entity entity)
        {
            var tile = GetTile(entity);
            if (tile != null)
            {
                pageModel.TryNotifyDataChanged(tile);
            }
        }

        public void SetRoot()
        {
            var firstTile = RootEntity != null ? GetTile(RootEntity) : null;
            if (firstTile != null)
            {
                FSLogger.InfoC($"SetRoot");
                Singleton.Resolve<FullViewModel>()?.SetRoot(firstTile);
            }
        }

        /// <summary>
        /// Drains the HIGH queue synchronously. Each parent is notified once, when a run of entries
        /// under it ends and on exit. Example: entries (A,x),(A,y),(B,z) notify A after z is added,
        /// then notify B on return.
        /// </summary>
        public void SyncHighPriorityViewModel()
        {
            Entity currParent = null;
            while (true)
            {
                if (!UnLoadedViewModelList(VMPrioirty.HIGH))
                {
                    if (currParent != null)
                    {
                        TryNotifyDataChanged(currParent);
                    }
                    return;
                }

                if (!GetAddValue(VMPrioirty.HIGH, out var addValue))
                {
                    return;
                }
                if (addValue == null)
                {
                    return;
                }

                AddViewModel(addValue.ParentEntity, addValue.CurrentEntity, false);

                if (currParent != null && addValue.ParentEntity != currParent)
                {
                    TryNotifyDataChanged(currParent);
                }
                FSLogger.DebugC($"%s1", addValue?.CurrentEntity?.ID);
                currParent = addValue.ParentEntity;
            }
        }

        /// <summary>
        /// Logs every child of the category and returns the category, or null when the ID is
        /// unknown.
        /// </summary>
        public Entity PrintCategoryChildren(string cateogryID)
        {
            if (cateogryID != null && categoryEntityDic.ContainsKey(cateogryID) && categoryEntityDic[cateogryID] is Entity category)
            {
                var listData = GetChildren(category);
                for (int x = 0; x < (listData?.Count() ?? 0); x++)
                {
                    FSLogger.InfoC($"ChildList[%d1] - %s1", x, listData[x]?.ID);
                }
                return category;
            }

            return null;
        }

        /// <summary>
        /// Logs only when the tile's entity has more than five children.
        /// </summary>
        public void PrintChildren(Tile tile)
        {
            if (tile?.ViewPluginEntity != null)
            {
                var listData = GetChildren(tile.ViewPluginEntity);

                if ((listData?.Count() ?? 0) > 5)
                {
                    for (int x = 0; x < listData.Count; x++)
                    {
                        FSLogger.InfoC($"ChildList[%d1] - %s1", x, listData[x]?.ID);
                    }
                }
            }
        }

        public List<Entity> GetChildren(Entity entity)
        {
            if (entityChildrenMap.ContainsKey(entity))
            {
                return entityChildrenMap[entity];
            }

            return null;
        }

        /// <summary>
        /// Iterates over a copy because RemoveItem removes each child from this same list. Without
        /// the copy the loop would skip every other entry. The parent's key is kept, with an empty
        /// list.
        /// </summary>
        public void RemoveChildrenMap(string path, Entity parentEntity)
        {
            List<Entity> children = GetChildren(parentEntity);
            if (children?.Count() > 0)
            {
                List<Entity> childrenList = new List<Entity>();
                childrenList = children.ToList();

                for (int x = 0; x < childrenList.Count; x++)
                {
                    RemoveItem(path, parentEntity, childrenList[x], false);
                }
                children.Clear();
                childrenList.Clear();

                UpdateEntityMap(parentEntity, children);
            }
        }

        /// <summary>
        /// Takes the children of the first parent whose ID matches, in dictionary order, and
        /// returns a copy so callers cannot change the map.
        /// </summary>
        public List<Entity> GetChildren(string parentID)
        {
            var children = entityChildrenMap.FirstOrDefault(x => x.Key.ID == parentID).Value;

            return new List<Entity>(children);
        }

        public void CreateEntityMap(string path)
        {
            if (!uidEntityMap.ContainsKey(path))
                uidEntityMap[path] = new Dictionary<int, Entity>();
        }

        /// <summary>
        /// An existing UID is simply overwritten. For a new UID, any other key already holding the
        /// same entity is removed first. Example: entity E under 5 updated with UID 9 leaves only 9
        /// -&gt; E.
        /// </summary>
        public void UpdateUIDEntityMap(string path, int UID, Entity entity)
        {
            if (uidEntityMap.ContainsKey(path))
            {
                FSLogger.InfoC($"[%s1], [%d1], [%s2]", UID, path, entity?.ClassID);
                if (uidEntityMap[path].ContainsKey(UID))
                {
                    uidEntityMap[path][UID] = entity;
                }
                else
                {
                    if (uidEntityMap[path].ContainsValue(entity))
                    {
                        int removeKey = uidEntityMap[path].FirstOrDefault(X => X.Value == entity).Key;
                        uidEntityMap[path].Remove(removeKey);
                    }

                    uidEntityMap[path].Add(UID, entity);
                }
            }
        }

        public void ClearPresentationDataBase()
        {
            presentationDataBaseDic.Clear();
        }

        /// <summary>
        /// Null records are ignored, and a repeated UID throws from Dictionary.Add.
        /// </summary>
        public void AddPresentationDataBase(int UID, PresentationDataBase childData)
        {
            if (childData != null)
            {
                presentationDataBaseDic.Add(UID, childData);
            }
        }

        /// <summary>
        /// Builds the subtree below a record depth-first. The record's childEntityList holds child
        /// UIDs joined by '_'. Example: "12_15_x" yields 12 and 15, and "x" fails to parse and is
        /// skipped. UIDs with no record are skipped silently.
        /// </summary>
        public void CreateAllEntity(ControlDBHandler handler, Entity parentEntity, int parentUID)
        {
            if (presentationDataBaseDic.ContainsKey(parentUID))
            {
                var strChildList = presentationDataBaseDic[parentUID].childEntityList;
                var splitChildList = strChildList?.Split('_');
                if ((splitChildList?.Length ?? 0) <= 0)
                {
                    return;
                }

                List<Entity> childList = new List<Entity>();
                // Maps each created child back to its UID so that the recursion can find the
                // child's own record.
                Dictionary<Entity, int> childData = new Dictionary<Entity, int>();

                foreach (var strUID in splitChildList)
                {
                    int childUID;

                    if (!int.TryParse(strUID, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out childUID))
                    {
                        continue;
                    }

                    if (presentationDataBaseDic.ContainsKey(childUID))
                    {
                        PresentationDataBase presentationData = presentationDataBaseDic[childUID];
                        if (presentationData != null)
                        {
                            // Always uses CCDB.PATH and never adds view models here; that happens
                            // later through CreateChildrenViewModel.
                            var comp = CreateEntity(CCDB.PATH, parentEntity, presentationData, false);
                            if (comp == null)
                            {
                                FSLogger.ErrorC($"[CreateAllEntity Exception] Can't Create Entity[UID:%d1", childUID);
                            }
                            else
                            {
                                childList.Add(comp);
                                childData.Add(comp, childUID);
                            }
                        }
                        else
                        {
                            FSLogger.ErrorC($"[CreateAllEntity Exception] No Child Data: ParentUID(%d1)", childUID);
                        }
                    }
                }

                // Replaces the list that AddEntity appended to, so the children follow the
                // UID-list order and children missing from the list drop out of it.
                UpdateEntityMap(parentEntity, childList);

                if (childList.Count > 0)
                {
                    for(int x = 0; x < childList.Count; x++)
                    {
                        CreateAllEntity(handler, childList[x], childData[childList[x]]);
                    }
                }

                childData.Clear();
            }
        }

        /// <summary>
        /// Linear scan of every parent's child list, returning the first parent that contains the
        /// entity.
        /// </summary>
        private Entity GetParent(Entity entity)
        {
            foreach (KeyValuePair<Entity, List<Entity>> item in entityChildrenMap)
            {
                if (item.Value.Contains(entity))
                    return item.Key;
            }
            return null;
        }

        /// <summary>
        /// A child whose ID matches but which is not registered under path ends the search with
        /// null, and later children are not checked.
        /// </summary>
        public Entity GetEntity(string path, string ID, string parentID)
        {
            if (string.IsNullOrWhiteSpace(ID))
            {
                FSLogger.Exception(new System.Exception("ID is null"));
                return null;
            }

            // Parents are matched here by ID, and only the first match is
            // searched.
            var children = entityChildrenMap.FirstOrDefault(x => x.Key.ID == parentID).Value;
            for (int x = 0; x < (children?.Count ?? 0); x++)
            {
                if (children[x].ID == ID)
                {
                    if (path != null && uidEntityMap.ContainsKey(path) && uidEntityMap[path].ContainsValue(children[x]))
                    {
                        return children[x];
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        internal Tile GetTile(Entity entity)
        {
            if (entity != null)
            {
                return pageModel.GetTile(entity);
            }

            return null;
        }

        /// <summary>
        /// Synchronous requests mark the entity in syncAddEntityList and add its view model now.
        /// Others wait in the priority queue for CreateViewModel.
        /// </summary>
        private void SetPrioirtyViewModel(Entity parent, Entity curr, bool sync, VMPrioirty prioirty)
        {
            if (sync)
            {
                AddSyncCreateEntitiyList(curr);
                AddViewModel(parent, curr, false);
            }
            else
            {
                AddViewModelDic(parent, curr, prioirty);
            }
        }

        private void AddViewModelDic(Entity parent, Entity curr, VMPrioirty prioirty)
        {
            if (!addViewModelDic.ContainsKey(prioirty))
            {
                addViewModelDic.Add(prioirty, new Queue<AddValue>());
            }
            addViewModelDic[prioirty].Enqueue(new AddValue(parent, curr, false));
        }

        /// <summary>
        /// Runs on every focus change. The first change of a pass restarts the load timer, so
        /// loading begins when it fires, and a second change starts loading at once. After loading
        /// has started, calls do nothing.
        /// </summary>
        public void PageLoadingCompleted()
        {
            FSLogger.ErrorC($"PageLoadingCompleted");
            if (!pageLoadingCompleted)
            {
                loadingVMTimer?.Stop();
                if (!defaultViewFocusGained)
                {
                    defaultViewFocusGained = true;
                    loadingVMTimer?.Start();
                }
                else
                {
                    StartVMLoading();
                }
            }
        }

        public bool CheckAllUnLoadedViewModel()
        {
            if (UnLoadedViewModelList(VMPrioirty.HIGH) || UnLoadedViewModelList(VMPrioirty.LOW) || UnLoadedViewModelList(VMPrioirty.MID))
            {
                FSLogger.InfoC($"Has UnLoadedViewModelList");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing when all queues are empty. Setting pageLoadingCompleted stops the load
        /// timer's tick and later focus changes from starting it again.
        /// </summary>
        public void StartVMLoading()
        {
            if (CheckAllUnLoadedViewModel())
            {
                FSLogger.InfoC($"StartViewModelLoading");
                pageLoadingCompleted = true;
                createVMTimer.Start();
            }
        }

        /// <summary>
        /// Recursively assigns each descendant a sync flag and a priority. Depth counts from the
        /// CreateChildrenViewModel call, and parents are always requested before their children.
        /// AddViewModel relies on this order, because it skips any child whose parent has no tile
        /// yet.
        /// </summary>
        private void RequestCreateViewModel(Entity parent, int depth, bool sync, bool forcedSync = false, bool menuChild = false)
        {
            if (entityChildrenMap.ContainsKey(parent))
            {
                int childDepth = depth + 1;

                VMPrioirty prioirty = VMPrioirty.MID;
                var childrenList = entityChildrenMap[parent];
                int syncRange = GUIDef.DEFAULT_SYNC_RANGE;

                bool childrenSync = sync;
                // The sync range comes from the parent's UI JSON extension only at depth 1, or at
                // depth 3 during a synchronous walk. Everywhere else the default range stays.
                if (depth == 1 || (depth == 3 && sync))
                {
                    CategoryRootExtension extension = null;
                    UIData data;
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(parent?.CurrentElement?.UIJson))
                        {
                            data = System.Text.Json.JsonSerializer.Deserialize<UIData>(parent.CurrentElement.UIJson);
                            if (!string.IsNullOrWhiteSpace(data?.extension?.ToString()))
                            {
                                extension = System.Text.Json.JsonSerializer.Deserialize<CategoryRootExtension>(data.extension.ToString());
                            }
                        }
                    }
                    catch
                    {
                        FSLogger.InfoC($"[%s1] Deserialize is fail", parent?.ID);
                        extension = null;
                    }

                    syncRange = GetSyncRange(depth, extension);
                    FSLogger.InfoC($"ParentID [%s1], SyncRange [%d1]", syncRange, parent?.ID);
                }

                for(int x = 0; x < (childrenList?.Count ?? 0); x++)
                {
                    switch (depth)
                    {
                        case 1:
                            // At depth 1, the first syncRange children are synchronous and the
                            // rest are deferred. At other depths the flag is inherited from the
                            // parent.
                            childrenSync = x < syncRange;
                            break;
                        case 3:
                            // Only a non-default range from the extension applies here. Each
                            // invisible child widens it by one. Example: range 2 with children
                            // visible, invisible, visible, visible makes indexes 0 to 2
                            // synchronous and index 3 deferred.
                            if (syncRange != GUIDef.DEFAULT_SYNC_RANGE)
                            {
                                if (!childrenList[x].Visible)
                                {
                                    syncRange++;
                                }

                                childrenSync = x < syncRange;
                            }
                            prioirty = (SYNC_TILE_RANGE > x) ? VMPrioirty.MID : VMPrioirty.LOW;
                            break;
                        case 4:
                            prioirty = (SYNC_TILE_RANGE > x) ? VMPrioirty.MID : VMPrioirty.LOW;
                            break;
                    }

                    // Once menuChild is set, every later request in this branch goes into the HIGH
                    // queue.
                    if (menuChild)
                    {
                        prioirty = VMPrioirty.HIGH;
                    }
                    SetPrioirtyViewModel(parent, childrenList[x], childrenSync | forcedSync, prioirty);
                    // Under the system tile or the multiview launcher, the first child keeps the
                    // incoming flags. Later siblings, and the descendants of every child, are
                    // forced to HIGH. Their sync flag is cleared except where depth 1 or depth 3
                    // recomputes it.
                    if (parent?.ID == GUIDef.SYSTEM_TILE_ID || parent?.ID == GUIDef.MULTIVIEW_LAUNCHER_ID)
                    {
                        childrenSync = false;
                        menuChild = true;
                    }

                    // forcedSync is OR-ed in at every level, so it makes the whole subtree
                    // synchronous.
                    RequestCreateViewModel(childrenList[x], childDepth, childrenSync | forcedSync, forcedSync, menuChild);
                }
            }
        }

        private void AddSyncCreateEntitiyList(Entity curr)
        {
            if (curr != null && syncAddEntityList.Contains(curr) == false)
            {
                syncAddEntityList.Add(curr);
            }
        }

        /// <summary>
        /// Looks the entity up first by UID, then by component ID among the parent's children. A
        /// match with the same class ID is re-keyed to the new UID and updated. A class mismatch is
        /// removed and rebuilt without a synchronous view model. With no match, a new entity is
        /// added.
        /// </summary>
        public Entity CreateEntity(string path, Entity parentEntity, PresentationDataBase childData, bool syncVM)
        {
            if (childData == null || string.IsNullOrWhiteSpace(path))
            {
                return null;
            }

            var comp = GetEntity(path, childData.UID);
            if (comp == null && !string.IsNullOrWhiteSpace(childData.componentID) && !string.IsNullOrWhiteSpace(parentEntity?.ID))
            {
                comp = GetEntity(path, childData.componentID, parentEntity.ID);
            }

            if (comp == null)
            {
                comp = AddEntity(path, parentEntity, childData, syncVM);
                FSLogger.InfoC($"AddItem [%d1][%s1]", childData.UID, comp?.ID ?? "comp=null");
            }
            else
            {
                if (childData.GetClassID() == comp.ClassID)
                {
                    UpdateUIDEntityMap(path, childData.UID, comp);
                    UpdateItem(comp, childData, syncVM);
                }
                else
                {
                    RemoveItem(path, parentEntity, comp, false);
                    FSLogger.ErrorC($"[Remove -> Add] Current(%s1) != New(%s2). UID[%d1]", childData.UID, comp.ID, childData.componentID);
                    comp = AddEntity(path, parentEntity, childData, false); // syncVM set false
                }

                FSLogger.InfoC($"UpdateItem [%d1][%s1]", childData.UID, comp?.ID ?? "comp=null");
            }

            return comp;
        }

        /// <summary>
        /// Example at depth 1 with no extension: the default becomes 3, and in portrait mode with
        /// no portrait range 4 is added, giving 7. An explicit portrait range replaces the value
        /// instead. Other depths return the extension value or the default and leave
        /// categorySyncRange alone.
        /// </summary>
        private int GetSyncRange(int depth, CategoryRootExtension extension)
        {
            int syncRange = extension?.sync_range ?? GUIDef.DEFAULT_SYNC_RANGE;

            if (depth == 1)
            {
                if (syncRange == GUIDef.DEFAULT_SYNC_RANGE)
                {
                    syncRange = 3;
                }

                if (CurrentState.PortraitMode)
                {
                    int portraitSyncRange = extension?.portrait_sync_range ?? GUIDef.DEFAULT_SYNC_RANGE;
                    if (portraitSyncRange == GUIDef.DEFAULT_SYNC_RANGE)
                    {
                        syncRange += 4;
                    }
                    else
                    {
                        syncRange = portraitSyncRange;
                    }
                }
                categorySyncRange = syncRange;
            }

            return syncRange;
        }

        /// <summary>
        /// Creates or reuses an entity for each record, then removes old children that are not in
        /// the new list. With no records, the old children are not passed to RemoveItem, but an
        /// existing list is still replaced by an empty one.
        /// </summary>
        public void UpdateEntityChildren(string path, Entity parentEntity, List<PresentationDataBase> childDataList, bool syncVM = false)
        {
            List<Entity> entityList = new List<Entity>();

            if (childDataList == null || childDataList.Count == 0)
            {
                FSLogger.ErrorC($"[UpdateEntityChild] No Child PresentationDataBase");
            }
            else
            {
                for (int x = 0; x < childDataList.Count; x++)
                {
                    var childEntity = CreateEntity(path, parentEntity, childDataList[x], false);
                    if (childEntity != null)
                    {
                        entityList.Add(childEntity);
                    }
                }

                var oldChildList = GetChildren(parentEntity);
                if (oldChildList != null)
                {
                    List<Entity> removeChildList = new List<Entity>(oldChildList);
                    for (int x = 0; x < (entityList?.Count ?? 0); x++)
                    {
                        if (removeChildList.Contains(entityList[x]))
                        {
                            removeChildList.Remove(entityList[x]);
                        }
                    }

                    foreach (var item in removeChildList)
                    {
                        FSLogger.InfoC($"RemoveItem [%s1]", item?.ID);
                        RemoveItem(CCDB.PATH, parentEntity, item, false);
                    }
                }
            }
            UpdateEntityMap(parentEntity, entityList);

            if (syncVM)
            {

                // The page model is told to sync only when no deferred view models remain queued.
                bool isRelaunchSection = CCDB.PATH?.Contains(GUIDef.SIDEBAR_PROCESS) ?? false;
                bool syncPageModel = syncVM && !CheckAllUnLoadedViewModel();
                bool syncAddEntity = syncAddEntityList.Contains(parentEntity);
                pageModel.UpdateViewModelChildren(parentEntity, isRelaunchSection, syncPageModel, syncAddEntity);
            }
        }

        /// <summary>
        /// Starts a new view-model pass. It clears the MID and LOW queues while keeping HIGH,
        /// resets the loading flags, and walks the tree synchronously from parent. Deferred entries
        /// then wait for the load timer or for focus changes.
        /// </summary>
        public void CreateChildrenViewModel(Entity parent, int depth = 1, bool forcedSync = false)
        {
            if (parent == null)
            {
                FSLogger.DebugC($"ParentID : null");
                return;
            }

            FSLogger.DebugC($"ParentID : %s1", parent.ID);
            CreateUnLoadedViewModelList(VMPrioirty.HIGH);
            CreateUnLoadedViewModelList(VMPrioirty.LOW);
            CreateUnLoadedViewModelList(VMPrioirty.MID);
            pageModel.ClearUpdateParentEntity();
            syncAddEntityList.Clear();

            pageLoadingCompleted = false;
            defaultViewFocusGained = false;

            if (loadingVMTimer == null)
            {
                // NUI timers repeat while their Tick handler returns true. This handler returns
                // false, so the load timer fires once for each Start.
                loadingVMTimer = new Timer(GUIDef.LOW_PERF_MODEL || GUIDef.MID_PERF_MODEL ? 2500u : 1500u);
                loadingVMTimer.Tick += (object source, Timer.TickEventArgs e) =>
                {
                    if (!pageLoadingCompleted)
                    {
                        StartVMLoading();
                    }
                    return false;
                };
            }

            if (createVMTimer == null)
            {
                // Keeps ticking for as long as CreateViewModel reports entries still queued.
                createVMTimer = new Timer(100);
                createVMTimer.Tick += (object source, Timer.TickEventArgs e) =>
                {
                    if (CreateViewModel())
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                };
            }
            createVMTimer.Stop();
            loadingVMTimer.Stop();

            FSLogger.InfoC($"RequestCreateViewModel[%s1]-depth[%d1]", (long)depth, parent?.ID);

            RequestCreateViewModel(parent, depth, true, forcedSync, false);
            if (depth == 1)
            {
                // Set after the walk so that the range just computed is used. Example: a range of
                // 3 gives 600 on low-performance models and 300 otherwise.
                loadingVMTimer.Interval = (uint)(GUIDef.LOW_PERF_MODEL ? categorySyncRange * 200 : categorySyncRange * 100);
            }
        }

        private bool UnLoadedViewModelList(VMPrioirty prioirty)
        {
            if (addViewModelDic.ContainsKey(prioirty))
            {
                if (addViewModelDic[prioirty].Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void ClearUnLoadedViewModelList(VMPrioirty prioirty)
        {
            if (addViewModelDic.ContainsKey(prioirty))
            {
                addViewModelDic[prioirty].Clear();
            }
        }

        /// <summary>
        /// Makes sure the queue exists. HIGH is deliberately not cleared, so menu entries survive a
        /// new pass.
        /// </summary>
        private void CreateUnLoadedViewModelList(VMPrioirty prioirty)
        {
            if (!addViewModelDic.ContainsKey(prioirty))
            {
                addViewModelDic.Add(prioirty, new Queue<AddValue>());
            }

            if (prioirty != VMPrioirty.HIGH)
                ClearUnLoadedViewModelList(prioirty);
        }

        /// <summary>
        /// Returns false without dequeuing when the queue is empty or missing. addValue is then
        /// null.
        /// </summary>
        private bool GetAddValue(VMPrioirty prioirty, out AddValue addValue)
        {
            addValue = null;
            if (UnLoadedViewModelList(prioirty))
            {
                addValue = addViewModelDic[prioirty].Dequeue();
                return true;
            }
            return false;
        }

        /// <summary>
        /// One timer tick's batch. The loop stops when the queues are empty, when the window is
        /// focused and KeyChecker reports a pending key, or when the elapsed CurrentTime passes the
        /// limit the log reports as 100 ms. Returning true keeps the timer running. Once the queues
        /// are empty, it starts the page model's update and notifies the last parent.
        /// </summary>
        private bool CreateViewModel()
        {
            long currTime = FSLogger.CurrentTime();
            Entity currParent = null;
            bool canWork = true;

            FSLogger.InfoC($"CreateViewModel Start");
            while (true)
            {
                //Wait until all of the unloaded ViewModel are loaded.
                if (!CheckAllUnLoadedViewModel())
                {
                    break;
                }

                if (CurrentState.WindowFocused)
                {
                    canWork = Tizen.TV.Service.ViewPlugin.Common.KeyChecker.GetInstance().CheckNotArrivedKeyEvent();
                    if (canWork)
                    {
                        FSLogger.InfoC($"Break CreateViewModel. CheckNotArrivedKeyEvent");
                        break;
                    }
                }

                // Short-circuit evaluation takes one entry from the highest-priority non-empty
                // queue.
                if (GetAddValue(VMPrioirty.HIGH, out var addValue) == false
                    && GetAddValue(VMPrioirty.MID, out addValue) == false
                    && GetAddValue(VMPrioirty.LOW, out addValue) == false)
                {
                    break;
                }

                if (addValue == null)
                {
                    break;
                }

                AddViewModel(addValue.ParentEntity, addValue.CurrentEntity, false);

                if (currParent != null && addValue.ParentEntity != currParent)
                {
                    TryNotifyDataChanged(currParent);
                }
                currParent = addValue.ParentEntity;

                if ((FSLogger.CurrentTime() - currTime) > 100000)
                {
                    TryNotifyDataChanged(currParent);
                    FSLogger.InfoC($"Break CreateViewModel. 100ms over");
                    break;
                }
            }

            if (CheckAllUnLoadedViewModel())
            {
                return true;
            }

            FSLogger.ErrorC($"Done - CreateViewModel");

            pageModel.StartUpdateViewModel();
            syncAddEntityList.Clear();

            if (currParent != null)
            {
                TryNotifyDataChanged(currParent);
            }

            return false;
        }

        private void RemoveViewModel(Entity parent, Entity entity, bool tryNotify = true)
        {
            if (GetTile(entity) != null)
                pageModel.RemoveItem(parent, entity, tryNotify);
        }

        /// <summary>
        /// Only the root may be added without a parent tile. An entity whose tile already exists is
        /// just logged. After an add, the parent's whole current child list is passed to
        /// UpdateTileMap.
        /// </summary>
        private void AddViewModel(Entity parent, Entity entity, bool tryNotify = true)
        {
            if (entity?.ID != GUIDef.ROOT_ID && GetTile(parent) == null)
            {
                return;
            }

            if (GetTile(entity) == null)
            {
                pageModel.AddItem(parent, entity, tryNotify);

                if (parent != null)
                {
                    if (entityChildrenMap.ContainsKey(parent))
                    {
                        pageModel.UpdateTileMap(parent, GetChildren(parent));
                    }
                }
            }
            else
            {
                FSLogger.InfoC($"Already AddedViewModel [%s1] - [%s2]", parent?.ID, entity?.ID);
            }
        }

        private void UpdateViewModel(Entity entity, bool tryNotify)
        {
            if (GetTile(entity) != null)
                pageModel.UpdateItem(entity, tryNotify);
        }

        /// <summary>
        /// A parent that is not a Component is passed as null. The new entity is filled from the
        /// record right away.
        /// </summary>
        private Entity CreateComponent(Entity parent, PresentationDataBase data)
        {
            var comp = new CompCSFS(parent as Tizen.TV.Service.CoBA.Core.Component, data.GetClassID(), data.GetInstanceID());

            comp.Update(data);
            return comp;
        }

        /// <summary>
        /// Only the root record may come without a parent. The UID is registered before the null
        /// check. The root becomes RootEntity, gets its view model immediately, and sets the full
        /// view's root and the app title. A non-root entity is appended to its parent's children,
        /// and gets a view model now only when syncVM is set.
        /// </summary>
        public Entity AddEntity(string path, Entity parent, PresentationDataBase data, bool syncVM)
        {
            if (data == null || path == null)
            {
                return null;
            }

            if (parent == null && data.componentID != GUIDef.ROOT_ID)
            {
                return null;
            }

            int uid = data.UID;
            Entity comp = CreateComponent(parent, data);
            UpdateUIDEntityMap(path, uid, comp);

            if (comp == null)
            {
                FSLogger.ErrorC($"Error: parameter entity is null!");
                return null;
            }

            if (parent == null)
            {
                FSLogger.InfoC($"AddEntity %s1, parent = null, force = %s2", comp.ID, syncVM ? "TRUE" : "FALSE");
            }
            else
            {
                FSLogger.InfoC($"AddEntity %s1, parent = %s2, force = %s3", comp.ID, parent.ID, syncVM ? "TRUE" : "FALSE");
            }

            Tile firstScreen = null;
            if (parent == null && comp?.ID == GUIDef.ROOT_ID)
            {
                RootEntity = comp;
                AddViewModel(parent, comp, syncVM);
                firstScreen = GetTile(comp);
                if (firstScreen == null)
                {
                    FSLogger.Exception(new System.Exception("FisrtScreen is null"));
                    return null;
                }
                Singleton.Resolve<FullViewModel>()?.SetRoot(firstScreen);
                CurrentState.APP_TITLE = firstScreen.CurrentElement?.Title;
                return comp;
            }
            else
            {
                if (syncVM)
                {
                    AddEntityChildrenMap(parent, comp);
                    AddViewModel(parent, comp, syncVM);
                }
                else
                {
                    AddEntityChildrenMap(parent, comp);
                }
            }
            return comp;
        }

        private void AddEntityChildrenMap(Entity parent, Entity comp)
        {
            if (!entityChildrenMap.ContainsKey(parent))
                entityChildrenMap[parent] = new List<Entity>();

            entityChildrenMap[parent].Add(comp);
        }

        /// <summary>
        /// needToUpdateEntity refreshes the entity from the record. The view model is refreshed
        /// only when syncVM is set and a tile exists.
        /// </summary>
        public void UpdateItem(Entity entity, PresentationDataBase data, bool syncVM, bool needToUpdateEntity = true, bool tryNotify = true)
        {
            if (entity == null)
            {
                FSLogger.DebugC($"Error: parameter entity is null!");
                return;
            }

            if (needToUpdateEntity)
            {
                (entity as CompCSFS)?.Update(data);
            }

            if (syncVM)
            {
                UpdateViewModel(entity, tryNotify);
            }
        }

        /// <summary>
        /// Only replaces the list of a parent that already has a key and never adds one. A null
        /// list is ignored, but an empty list replaces the old one.
        /// </summary>
        public void UpdateEntityMap(Entity entity, List<Entity> childList)
        {
            if (childList == null)
            {
                return;
            }

            if (entityChildrenMap.ContainsKey(entity))
            {
                entityChildrenMap[entity] = childList;
            }
        }

        /// <summary>
        /// Removes view models only, working on a copy of the page model's child tiles. The entity
        /// maps are left unchanged.
        /// </summary>
        public void DestroyAllChildrenVM(Tile preCategoryParent)
        {
            var removeItems = new List<Tile>(pageModel.GetChildren(preCategoryParent));

            for (int x = 0; x < (removeItems?.Count ?? 0); x++)
            {
                Entity removeItem = pageModel.GetEntity(removeItems[x]);
                if (removeItem != null)
                {
                    FSLogger.DebugC($"RemoveItem %s1", removeItems[x].ID);
                    pageModel.RemoveItem(null, removeItem, false);
                }
            }
        }

        /// <summary>
        /// Removes in this order: the view model, then every descendant's map keys and UIDs, then
        /// the item from its parent's list. OnExitComponent runs for the item only if that removal
        /// succeeds. parentItem must already have a children entry.
        /// </summary>
        public void RemoveItem(string path, Entity parentItem, Entity removeItem, bool tryNotify)
        {
            if (removeItem == null)
            {
                FSLogger.DebugC($"removeItem is null");
                return;
            }

            if (parentItem == null)
            {
                FSLogger.DebugC($"parentItem is null");
                return;
            }
            FSLogger.DebugC($"RemoveItem parentItem = : %s1, %s2", parentItem.ID, removeItem.ID);
            RemoveViewModel(parentItem, removeItem, tryNotify);

            RemoveChild(path, removeItem);
            if (parentItem != null)
            {
                var ent = entityChildrenMap[parentItem];
                if (ent.Remove(removeItem))
                {
                    OnExitComponent(path, removeItem);
                }
            }
        }

        /// <summary>
        /// Depth-first. For each child, its own subtree is cleared, its key removed and
        /// OnExitComponent run before the parent's key goes. The entity passed in gets no
        /// OnExitComponent here; RemoveItem handles it.
        /// </summary>
        private void RemoveChild(string path, Entity parent)
        {
            if (parent != null && entityChildrenMap.ContainsKey(parent))
            {
                foreach (var val in entityChildrenMap[parent])
                {
                    RemoveChild(path, val);
                    entityChildrenMap.Remove(val);

                    OnExitComponent(path, val);
                }

                entityChildrenMap.Remove(parent);
            }
        }

        /// <summary>
        /// Finds the UID by scanning values, calls OnExit when the entity is a CompCSFS, and drops
        /// the UID. A blank path or an unregistered entity does nothing.
        /// </summary>
        private void OnExitComponent(string path, Entity removeItem)
        {
            if (!string.IsNullOrWhiteSpace(path) && uidEntityMap.ContainsKey(path) && uidEntityMap[path].ContainsValue(removeItem))
            {
                int removeKey = uidEntityMap[path].FirstOrDefault(X => X.Value == removeItem).Key;

                var removeComp = uidEntityMap[path].GetOrDefault(removeKey) as CompCSFS;
                if (removeComp != null)
                {
                    removeComp.OnExit();
                }
                uidEntityMap[path].Remove(removeKey);

                FSLogger.DebugC($"RemoveItem : %d1 -> %s1", removeKey, removeItem.ID);
            }
        }
    }
}
