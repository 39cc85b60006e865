/*
 * Keeps an in-memory tree of content entities, starting at the entity whose ID is "s/firstscreen",
 * and pairs each loaded entity with a Tile that views display. AddItem, UpdateItem and UpdateChild
 * take entities from the RequestManager and link them into entityMap (parent to ordered children)
 * and entityTileMap (entity to tile). The Delete, Clear and Sync methods walk the same maps to
 * prune or refetch subtrees through further RequestManager calls. GetChildren fills gaps with
 * placeholder tiles for children whose nodes are known but not yet loaded. Changed tiles are
 * queued and raised as ModelDataChanged events only while UI updates are enabled.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.Json;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class PageModel : PageModelBase
    {
        /// <summary>
        /// Shared instance returned by GetInstance; building it creates the ImageUpdateManager and
        /// hands it to the ResourceManager singleton.
        /// </summary>
        private static readonly PageModel instance = new PageModel(); //add for singleton
        public static PageModel GetInstance()
        {
            return instance;
        }
        /// <summary>
        /// AddItem treats an entity with no parent as the tree root only when its ID equals this
        /// value.
        /// </summary>
        private static readonly string RootID = "s/firstscreen";
        /// <summary>
        /// Upper bound on placeholder tiles that GetChildren returns when a parent has no loaded
        /// children at all.
        /// </summary>
        private const int MAX_NUM_OF_DUMMY = 5;
        private Entity root = null;
        private RequestManager rm = RequestManager.GetInstance();
        /// <summary>
        /// Parent entity to its children in display order; only parents that have received children
        /// have a key, so readers use GetOrDefault or ContainsKey first.
        /// </summary>
        private Dictionary<Entity, List<Entity>> entityMap = new Dictionary<Entity, List<Entity>>();
        /// <summary>
        /// One Tile per loaded entity; the reverse lookup (MapEntity) scans values, so it costs a
        /// pass over the whole map.
        /// </summary>
        private Dictionary<Entity, Tile> entityTileMap = new Dictionary<Entity, Tile>();
        /// <summary>
        /// Placeholder tiles keyed by "parentID.nodeID", reused across GetChildren calls until the
        /// real entity arrives.
        /// </summary>
        private Dictionary<string, Tile> dummyTileMap = new Dictionary<string, Tile>();
        /// <summary>
        /// Tiles waiting for a ModelDataChanged event; being a set, a tile changed several times
        /// before a flush is reported once.
        /// </summary>
        private readonly HashSet<Tile> notifyChangedTiles = new HashSet<Tile>();
        /// <summary>
        /// Starts false, so every notification is held in notifyChangedTiles until EnableUiUpdate
        /// is called.
        /// </summary>
        private bool uiUpdateEnabled = false;

        private CoBA2.BPI.PriorityHandler priorityHandler;

        /// <summary>
        /// Split point used by CreateChildSyncRange; defaults to 3.
        /// </summary>
        public int SyncRange { get; set; } = 3;
        private ImageUpdateManager imageUpdateManager;
        /// <summary>
        /// Created on the first RequestPreloadingModel call and given the same entityMap dictionary
        /// object, so it sees every later change to the tree.
        /// </summary>
        private PreloadingManager preloadingManager = null;

        public PageModel()
        {
            // OnTileUpdateNecessary is the callback the image manager receives; NotifyDownloadDone
            // later feeds downloaded URLs into that manager.
            imageUpdateManager = new ImageUpdateManager(OnTileUpdateNecessary);
            ResourceManager.GetInstance().SetImageUpdateManager(imageUpdateManager);
        }

        /// <summary>
        /// Turning updates on also flushes every tile queued while they were off.
        /// </summary>
        public void EnableUiUpdate()
        {
            uiUpdateEnabled = true;
            NotifyDataChanged();
        }

        /// <summary>
        /// Only stops new flushes; tiles already queued stay queued for the next EnableUiUpdate.
        /// </summary>
        public void DisableUiUpdate()
        {
            uiUpdateEnabled = false;
        }

        /// <summary>
        /// Create children of entity that with specific range.
        /// </summary>
        /// <param name="entity">Target entity.</param>
        public void CreateChildSyncRange(Entity entity)
        {
            if (entity == null)
            {
                FSLogger.Exception(new Exception("entity is null"));
                return;
            }
            // The request is split at SyncRange: the first call passes 0 and SyncRange with its
            // last flag true, the second passes SyncRange and 0 with the flag false, the same flag
            // that separates SyncChild from AsyncChild.
            rm.RequestChild(entity, CoBA2.BPI.RequestType.RESPONSE, 0, SyncRange, true);
            rm.RequestChild(entity, CoBA2.BPI.RequestType.RESPONSE, SyncRange, 0, false);
        }

        /// <summary>
        /// Get linked Tile from bpi entity.
        /// </summary>
        /// <param name="entity">bpi entity.</param>
        public Tile GetTile(Entity entity)
        {
            if (entity == null)
            {
                FSLogger.Exception(new Exception("entity is null"));
                return null;
            }

            // Lookup is by the entity key, so a replaced entity (see UpdateItem) must be queried
            // with its replacement.
            if (entityTileMap.ContainsKey(entity))
            {
                return entityTileMap[entity];
            }
            return null;
        }

        /// <summary>
        /// Get linked Tile from id.
        /// </summary>
        /// <param name="ID">id.</param>
        public Tile GetTile(string ID, string parentID = null)
        {
            if (string.IsNullOrWhiteSpace(ID))
            {
                FSLogger.Exception(new Exception("ID is null"));
                return null;
            }

            // FirstOrDefault yields a default pair when nothing matches, so the captured found
            // flag is what tells a real hit from that default.
            bool found = false;
            if (string.IsNullOrWhiteSpace(parentID))
            {
                var kvp = entityTileMap.FirstOrDefault(x =>
                     {
                         if (x.Key.ID == ID)
                             return found = true;
                         return false;
                     });

                if (found)
                {
                    return kvp.Value;
                }

            }
            else
            {
                // Matches on ID and also on the parent found by GetParent; the root has no parent
                // in entityMap, so it is never returned when parentID is given. Each candidate
                // costs a scan of entityMap, so this is slower than the branch without a parent.
                var kvp = entityTileMap.FirstOrDefault(x =>
                {
                    if (x.Key.ID == ID)
                        if (GetParent(x.Key)?.ID == parentID)
                            return found = true;
                    return false;
                });

                if (found)
                {
                    return kvp.Value;
                }
            }

            FSLogger.ErrorC("entityTileMap is not contains [%s]", ID);
            return null;
        }

        /// <summary>
        /// Request preloading entity
        /// </summary>
        /// <param name="start">Start flag.</param>
        public void RequestPreloadingModel(List<Tile> parents, bool start)
        {
            // Lazy creation means the manager exists only after the first call, which is why
            // AddItem and UpdateItem test it for null.
            if (preloadingManager == null)
            {
                preloadingManager = new PreloadingManager(entityMap);
            }

            FSLogger.DebugC("RequestPreloadingModel");
            // Preloading starts only when start is true and at least one tile is given; any other
            // call, including an empty list with start true, stops it.
            if ((parents?.Count ?? 0) > 0 && start)
            {
                // Tiles with no linked entity map to null, so the list may hold null entries.
                var parent = parents.Select(tile => MapEntity(tile)).ToList();

                FSLogger.DebugC("RequestPreloadingModel %d", parent?.Count ?? -1);
                preloadingManager.RequestPreloadingModel(parent, true);
            }
            else
            {
                preloadingManager.RequestPreloadingModel(null, false);
            }
        }


        /// <summary>
        /// Requests children only for an entity that is the root, a direct child of the root or a
        /// grandchild of it; anything deeper gets no request. First- and second-level entities pass
        /// false as the last flag, the root passes true.
        /// </summary>
        private void AddChild(Entity entity)
        {
            // A root with no entry in entityMap yet has no children to check.
            foreach (Entity first_entity in entityMap.GetOrDefault(root, null) ?? new List<Entity>())
            {
                if (first_entity == entity)
                {
                    rm.RequestChild(first_entity, CoBA2.BPI.RequestType.RESPONSE, false);
                    return;
                }

                if (entityMap.ContainsKey(first_entity))
                {
                    List<Entity> second_entity_list = entityMap[first_entity];

                    for (int j = 0; j < second_entity_list.Count; j++)
                    {
                        if (second_entity_list[j] == entity)
                        {
                            rm.RequestChild(entity, CoBA2.BPI.RequestType.RESPONSE, false);
                            return;
                        }
                    }
                }
            }

            if (entity == root)
            {
                rm.RequestChild(entity, CoBA2.BPI.RequestType.RESPONSE, true);
            }
        }

        /// <summary>
        /// Removes the whole subtree below parent, depth first, and reports whether any non-null
        /// child was visited; parent's own entry in entityMap is left for the caller to reset or
        /// remove.
        /// </summary>
        private bool DeleteChild(Entity parent)
        {
            FSLogger.DebugC("Enter - %s", parent?.ID);

            bool deleted = false;
            if (parent != null && entityMap.ContainsKey(parent))
            {
                foreach (Entity child in entityMap[parent])
                {
                    if (child == null)
                        continue;
                    deleted = true;
                    RemoveMapAndDeleteChild(child);
                }
            }
            FSLogger.DebugC("End - %s", parent?.ID);
            return deleted;
        }

        /// <summary>
        /// Clears everything known about one entity: its subtree first, then its child list, then
        /// the DELETE request for its children, the RequestManager map and finally its tile. The
        /// recursive DeleteChild call runs before the entity's own entry is removed so the loop
        /// there still has a list to walk.
        /// </summary>
        private void RemoveMapAndDeleteChild(Entity entity)
        {
            // The child list is removed only when DeleteChild found at least one child; otherwise
            // the entry, if any, stays.
            if (DeleteChild(entity))
            {
                FSLogger.DebugC("Delete entityMap - %s", entity.ID);
                entityMap.GetOrDefault(entity, null)?.Clear();
                entityMap.Remove(entity);
            }
            FSLogger.DebugC("Delete Request - %s", entity.ID);
            // Sent even for entities with no loaded children, so RequestManager drops its child
            // state for every removed entity.
            rm.RequestChild(entity, CoBA2.BPI.RequestType.DELETE, false);
            rm.DeleteMap(entity);
            if (entityTileMap.ContainsKey(entity))
            {
                FSLogger.DebugC("Delete entityTileMap - %s", entity.ID);
                entityTileMap[entity] = null;
                entityTileMap.Remove(entity);
            }
            else
            {
                FSLogger.ErrorC("Error: entityTileMap is not contains [%s]", entity.ID);
            }
        }

        /// <summary>
        /// Forgets all placeholders, so later GetChildren calls build new dummy Tile objects.
        /// </summary>
        public void ClearDummyTiles()
        {
            FSLogger.DebugC("Clear dummytiles");
            dummyTileMap.Clear();
        }

        /// <summary>
        /// Removes tile and its whole subtree from the model and tells RequestManager to drop its
        /// node under parent; nothing happens to the maps when tile has no linked entity, but
        /// parent is still notified.
        /// </summary>
        public void DeleteAll(Tile parent, Tile tile)
        {
            FSLogger.DebugC("Enter - %s", tile?.ID);
            Entity entity = MapEntity(tile);

            if (entity != null)
            {
                Entity parentEntity = MapEntity(parent);

                // The entity is taken out of the parent's list before the subtree is deleted, so
                // GetParent no longer finds it during the removal.
                if (parentEntity != null)
                {
                    entityMap[parentEntity].Remove(entity);
                }

                RemoveMapAndDeleteChild(entity);

                if (parentEntity != null)
                {
                    Node node = rm.GetNodes(parentEntity)?.Find(x => x.Id.Equals(entity.ID)) ?? null;
                    rm.RequestNode(parentEntity, CoBA2.BPI.RequestType.DELETE, node, false);
                }
                TryNotifyDataChanged(tile);
            }
            TryNotifyDataChanged(parent);
            FSLogger.DebugC("End - %s", tile?.ID);
        }

        /// <summary>
        /// Trims the tree under parent: the first maintainedLayerCount children (layers) are kept
        /// whole, and every later layer keeps at most maintainedItemCount items across its sections
        /// (grandchildren of parent), or none when it is 0. Returns true when parent maps to an
        /// entity, false when it does not or when an exception is caught.
        /// </summary>
        public bool ClearModel(Tile parent, int maintainedLayerCount, int maintainedItemCount = 0)
        {
            FSLogger.CheckTimeC("Enter - %s", parent?.ID);
            try
            {
                Entity parentEntity = MapEntity(parent);
                if (parentEntity != null)
                {
                    List<Entity> layerList = entityMap.GetOrDefault(parentEntity, null);
                    FSLogger.DebugC("maintainedLayerCount = %d, parent = %s, layerList = %d", maintainedLayerCount, parent.ID, layerList?.Count ?? -1);
                    // Starting at maintainedLayerCount skips the kept layers; a count at or above
                    // the layer count skips them all.
                    for (int i = maintainedLayerCount; i < (layerList?.Count ?? 0); i++)
                    {
                        List<Entity> sectionList = entityMap.GetOrDefault(layerList[i], null);
                        // Declared per layer, not per section, so the item budget is shared by all
                        // sections of one layer. With maintainedItemCount 4 and two sections of 3
                        // items, the first keeps 3 and the second keeps 1 and loses 2.
                        int itemCount = 0;
                        FSLogger.InfoC("layerList = %s, ItemCount = %d", sectionList?.Count ?? -1, layerList[i].ID);

                        for (int j = 0; j < (sectionList?.Count ?? 0); j++)
                        {
                            List<Entity> itemList = entityMap.GetOrDefault(sectionList[j], null);
                            FSLogger.DebugC("Section = %s, ItemCount = %d", itemList?.Count ?? -1, sectionList[j].ID);
                            // With a budget, surplus items are deleted one by one and collected,
                            // then removed from the section's list after the loop so indexes stay
                            // valid while iterating.
                            if (maintainedItemCount > 0)
                            {
                                List<Entity> removeList = new List<Entity>();
                                for (int k = 0; k < (itemList?.Count ?? 0); k++)
                                {
                                    // Equivalent to itemCount >= maintainedItemCount: the first
                                    // maintainedItemCount items of the layer only increment the
                                    // counter.
                                    if (itemCount > (maintainedItemCount - 1))
                                    {
                                        RemoveMapAndDeleteChild(itemList[k]);
                                        Node node = rm.GetNodes(sectionList[j])?.Find(x => x.Id.Equals(itemList[k].ID)) ?? null;
                                        rm.RequestNode(sectionList[j], CoBA2.BPI.RequestType.DELETE, node, false);
                                        removeList.Add(itemList[k]);
                                    }
                                    else
                                    {
                                        itemCount++;
                                    }
                                }
                                for (int k = 0; k < (removeList?.Count ?? 0); k++)
                                {
                                    entityMap.GetOrDefault(sectionList[j], null)?.Remove(removeList[k]);
                                }
                                removeList.Clear();
                            }
                            else
                            {
                                // Without a budget every item is deleted, a DELETE request is sent
                                // for the section's children, and the section gets an empty list
                                // instead of losing its key.
                                for (int k = 0; k < (itemList?.Count ?? 0); k++)
                                {
                                    RemoveMapAndDeleteChild(itemList[k]);
                                }
                                rm.RequestChild(sectionList[j], CoBA2.BPI.RequestType.DELETE, false);
                                if (itemList != null)
                                {
                                    entityMap[sectionList[j]] = new List<Entity>();
                                }
                            }
                        }
                    }

                    FSLogger.InfoC("ClearCategoryModel Request - %s", parentEntity.ID);
                    // Returning here means the trailing timing log only runs on the false path.
                    return true;
                }

            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            FSLogger.CheckTimeC("End - %s", parent?.ID);
            return false;
        }

        /// <summary>
        /// Drops the loaded children of tile but keeps tile itself in both maps; its child list
        /// becomes empty when anything was deleted.
        /// </summary>
        public void DeleteChild(Tile tile)
        {
            FSLogger.DebugC("Enter - %s", tile?.ID);
            Entity entity = MapEntity(tile);

            if (entity != null)
            {
                if (DeleteChild(entity)){
                    entityMap[entity] = new List<Entity>();
                }
                FSLogger.DebugC("Delete Request - %s", entity.ID);
                rm.RequestChild(entity, CoBA2.BPI.RequestType.DELETE, false);
                TryNotifyDataChanged(tile);
            }
            FSLogger.DebugC("End - %s", tile?.ID);
        }
        /// <summary>
        /// Registers a newly received entity and returns its tile, or null when entity is null or
        /// RequestManager rejects the node update. With no parent, only the RootID entity is
        /// linked; any other parentless entity gets an empty tile that is returned but stored
        /// nowhere.
        /// </summary>
        public override Tile AddItem(Entity parent, Entity entity, List<string> childList, bool force = false)
        {
            if (entity == null)
            {
                FSLogger.DebugC("Error: parameter entity is null!");
                return null;
            }

            FSLogger.DebugC("AddItem %s, parent = %s, force = %s", entity.ID, parent?.ID, force ? "TRUE" : "FALSE");

            // RequestManager decides whether this entity may be added or refreshed; force is
            // passed through to that check.
            if (!rm.UpdateNode(parent, entity, force))
            {
                return null;
            }

            rm.UpdateChildMap(entity, childList, out var removeChildList);

            Tile tile = new Tile(OnTileImageExistError);

            // 1. Add root!
            if (parent == null)
            {
                // The root is also asked for its children right away, with the last flag true.
                if (entity.ID == RootID)
                {
                    root = entity;

                    Tile.FillTile(tile, entity, RegisterUnloadedUrl);
                    entityTileMap[entity] = tile;
                    RemoveDummyTile(parent, tile.ID);
                    rm.RequestChild(entity, CoBA2.BPI.RequestType.RESPONSE, true);

                }
                // Root tiles are not queued for notification here; only children trigger a parent
                // refresh below.
                return tile;
            }

            // 2. Add normal entity!
            if (!entityMap.ContainsKey(parent))
            {
                entityMap[parent] = new List<Entity>();
            }

            // The insert position comes from RequestManager, so the list follows the server order
            // rather than arrival order.
            AddMap(parent, entity);
            Tile.FillTile(tile, entity, RegisterUnloadedUrl);
            entityTileMap[entity] = tile;
            RemoveDummyTile(parent, tile.ID);

            // The root's direct children are not sent to AddChild here, but AddChild still
            // requests children for them when it is called from UpdateChild.
            if (parent.ID != RootID)
            {
                AddChild(entity);
            }
            // When the new child belongs to a parent the preloader is waiting for, preloading is
            // advanced.
            if (preloadingManager?.CheckPreloadingStatus(parent) ?? false)
            {
                preloadingManager.PreloadingModel(false);
            }

            // 3. Notify layout manager to add data in view models
            if (entityTileMap.ContainsKey(parent))
            {
                TryNotifyDataChanged(entityTileMap[parent]);
            }
            else
            {
                FSLogger.ErrorC("Error: entityTileMap is not contains [%s] / child : [%s]", parent.ID, entity.ID);
            }

            return tile;
        }

        /// <summary>
        /// Recursively refetches children under entity; all chooses between filling every missing
        /// child and only filling parents that have none loaded.
        /// </summary>
        public bool SyncAll(Entity entity, bool all = true)
        {
            if (entity == null)
                return false;

            FSLogger.DebugC("SyncData : %s, all : %s", entity.ID, all ? "TRUE" : "FALSE");
            return SyncAllChild(entity, all);
        }

        /// <summary>
        /// A call with just an entity binds to this overload, since C# prefers it over one that
        /// needs a default argument; the result equals SyncAll(entity, true) apart from the log
        /// line.
        /// </summary>
        public bool SyncAll(Entity entity)
        {
            if (entity == null)
                return false;

            FSLogger.DebugC("SyncData : %s", entity.ID);
            return SyncAllChild(entity);
        }

        /// <summary>
        /// Returns false when entity is null or RequestManager knows no child nodes for it, true
        /// after visiting its subtree.
        /// </summary>
        private bool SyncAllChild(Entity entity, bool all = true)
        {
            var childCount = rm.GetNodes(entity)?.Count ?? 0;

            if (entity != null && childCount > 0)
            {
                var children = entityMap.GetOrDefault(entity, null);
                var entitiyCount = children?.Count ?? 0;

                FSLogger.DebugC("entitiyCount = %d, childCount = %d", entitiyCount, childCount);

                // With all true a parent is refetched when fewer entities are loaded than nodes
                // exist (2 loaded of 5 triggers it); with all false only when none are loaded, and
                // then the request range is 3 instead of 0.
                if ((all && childCount > entitiyCount) || (!all && entitiyCount == 0))
                {
                    rm.RequestChild(entity, CoBA2.BPI.RequestType.LOCAL_MODIFY, 0, 0, true);
                    rm.RequestChild(entity, CoBA2.BPI.RequestType.RESPONSE, 0, all ? 0 : 3,
                        true);

                    // Re-read after the requests in case they changed entityMap, so newly linked
                    // children are also visited.
                    children = entityMap.GetOrDefault(entity, null);
                    entitiyCount = children?.Count ?? 0;
                }

                for (int i = 0; i < entitiyCount; i++)
                {
                    FSLogger.DebugC("SyncData : %s", children[i].ID);
                    SyncAllChild(children[i], all);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Refetches children of the entity found by id (and parentID, if given), with the last
        /// request flag true; returns false when no linked entity matches.
        /// </summary>
        public bool SyncChild(string id, string parentID = null, int syncRange = 0)
        {
            FSLogger.DebugC("Sync Child");
            if (string.IsNullOrWhiteSpace(id))
            {
                FSLogger.ErrorC("id is null");
                return false;
            }

            var entity = GetEntity(id, parentID);

            if (entity != null)
            {
                rm.RequestChild(entity, CoBA2.BPI.RequestType.LOCAL_MODIFY, 0, syncRange, true);
                rm.RequestChild(entity, CoBA2.BPI.RequestType.RESPONSE, 0, syncRange, true);
                return true;
            }

            FSLogger.ErrorC("Entity of %s is null", id);
            return false;
        }

        /// <summary>
        /// Same as SyncChild but with the last flag false, and urgent swaps the RESPONSE request
        /// for REQUEST_URGENT.
        /// </summary>
        public bool AsyncChild(string id, string parentID = null, int syncRange = 0, bool urgent = false)
        {
            FSLogger.DebugC("Async Child");
            if (string.IsNullOrWhiteSpace(id))
            {
                FSLogger.ErrorC("id is null");
                return false;
            }

            var entity = GetEntity(id, parentID);
            if (entity != null)
            {
                rm.RequestChild(entity, CoBA2.BPI.RequestType.LOCAL_MODIFY, 0, syncRange, false);
                // Only the second request honours urgent; the LOCAL_MODIFY request is sent the
                // same way either way.
                rm.RequestChild(entity,urgent ? CoBA2.BPI.RequestType.REQUEST_URGENT : CoBA2.BPI.RequestType.RESPONSE, 0, syncRange, false);
                return true;
            }

            FSLogger.ErrorC("Entity of %s is null", id);
            return false;
        }

        /// <summary>
        /// Get linked Entity from id.
        /// </summary>
        /// <param name="id">id.</param>
        public Entity GetEntity(string id, string parentID = null)
        {
            if (string.IsNullOrWhiteSpace(id))
                return null;
            // Goes through the tile lookup, so only entities that already have a tile can be
            // found.
            var tile = GetTile(id, parentID);
            Entity entity = MapEntity(tile);
            return entity;
        }

        /// <summary>
        /// A null parent gives ".id", since C# string concatenation treats null as empty.
        /// </summary>
        private string GenerateDummyID(string parent, string id)
        {
            return parent + '.' + id;
        }

        /// <summary>
        /// Called whenever a real tile is stored, so a placeholder for the same child under the
        /// same parent is discarded.
        /// </summary>
        private void RemoveDummyTile(Entity parent, string id)
        {
            string dummyTileID = GenerateDummyID(parent?.ID, id);
            if (dummyTileMap.ContainsKey(dummyTileID))
            {
                Tile dummyTile = dummyTileMap.GetOrDefault(dummyTileID, null);
                // The stored Parent must match too, because GetDummyTile reassigns it on every
                // call.
                if (dummyTile?.Parent == parent)
                {
                    dummyTileMap[dummyTileID].Clear();
                    dummyTileMap[dummyTileID] = null;
                    dummyTileMap.Remove(dummyTileID);
                    FSLogger.DebugC("Remove dummytile %s", dummyTileID);
                }
            }
        }

        /// <summary>
        /// Inserts child at the position RequestManager computes against the current list; a
        /// negative position leaves child out of the list even though AddItem still gives it a
        /// tile.
        /// </summary>
        private void AddMap(Entity parent, Entity child)
        {
            int index = rm.FindChildPosition(parent, entityMap[parent], child);

            if (index >= 0)
            {
                entityMap[parent].Insert(index, child);
            }
        }

        /// <summary>
        /// Queues the tile and flushes at once; while updates are disabled the tile just waits in
        /// the set.
        /// </summary>
        private void TryNotifyDataChanged(Tile parent)
        {
            FSLogger.DebugC("TryNotifyDataChanged - %s", parent?.ID);
            notifyChangedTiles.Add(parent);
            NotifyDataChanged();
        }

        /// <summary>
        /// Copies and clears the set before raising events, so tiles queued by handlers during the
        /// loop are kept for the next flush.
        /// </summary>
        private void NotifyDataChanged()
        {
            using (var x = new CheckTime("NotifyDataChanged", "NotifyDataChanged"))
            {
                if (!uiUpdateEnabled)
                {
                    FSLogger.DebugC("skip - uiUpdateEnabled is false.");
                    return;
                }
                var arr = notifyChangedTiles.ToArray();
                notifyChangedTiles.Clear();

                foreach (var tile in arr)
                {
                    Notify(new PageModelEventArgs(PageEventArgs.PageEventType.ModelDataChanged, null, null, null, null,
                        tile));
                }
            }
        }

        /// <summary>
        /// With replace null, refills the existing tile from entity; with replace set, moves the
        /// tile, child list and parent slot from entity to replace, keeping the same Tile object so
        /// views holding it stay valid. Either way the parent's tile is queued for notification.
        /// </summary>
        public override Tile UpdateItem(Entity entity, Entity replace = null)
        {
            if (entity == null)
            {
                FSLogger.DebugC("Error: parameter entity is null!");
                return null;
            }

            // replace == null : update only
            // replace != null : update and replace
            FSLogger.DebugC("id = %s replace id = %s", entity.ID,
                replace != null ? replace.ID : "replace ID is null");

            Tile tile = null;
            // A missing parent is only logged with a dump of entityMap; the update continues
            // without a parent to notify.
            Entity parent = GetParent(entity);
            if(parent == null)
            {
                FSLogger.ErrorC("Error: Parent is null. Entity: [%s]", entity.ID);
                foreach (var kvp in entityMap)
                {
                    FSLogger.ErrorC("Parent: [%s], Child count: %d", kvp.Key.ID, kvp.Value.Count);
                    foreach (var entityn in kvp.Value)
                    {
                        FSLogger.ErrorC("Child: [%s]", entityn.ID);
                    }
                }
             }
            // The replace branch does not return null when entity has no tile; tile then stays
            // null but the maps are still rekeyed.
            if (replace != null)
            {
                if (entityTileMap.ContainsKey(entity))
                {
                    rm.UpdateItem(parent, entity, replace);
                    tile = entityTileMap[entity];
                    // Removing before refilling matters because the tile is stored again under the
                    // new key.
                    entityTileMap.Remove(entity);
                    Tile.FillTile(tile, replace, RegisterUnloadedUrl);
                    entityTileMap[replace] = tile;
                }

                if (entityMap.ContainsKey(entity))
                {
                    var list = entityMap[entity];
                    entityMap[replace] = list;
                    entityMap.Remove(entity);
                }

                // Keeps replace at the old index, so display order is unchanged.
                if (parent != null && entityMap.ContainsKey(parent))
                {
                    int index = entityMap[parent].IndexOf(entity);
                    entityMap[parent].Remove(entity);
                    entityMap[parent].Insert(index, replace);
                }

                if (preloadingManager != null && GetParent(replace) == root)
                {
                    preloadingManager.UpdateCompletedRoot(entity, replace, false);
                }
            }
            else
            {
                if (entityTileMap.ContainsKey(entity))
                {
                    // A tile whose ID no longer matches its entity tells RequestManager to rename
                    // the node under parent before the tile is refilled.
                    if (entityTileMap[entity].ID != entity.ID)
                    {
                        rm.UpdateId(parent, entityTileMap[entity].ID, entity.ID);
                    }
                    Tile.FillTile(entityTileMap[entity], entity, RegisterUnloadedUrl);

                    tile = entityTileMap[entity];
                }
                else
                {
                    FSLogger.ErrorC("Error: entityTileMap is not contains [%s]", entity.ID);
                    foreach (var x_v in entityTileMap)
                    {
                        FSLogger.ErrorC("Entity ID: [%s], Value: [%s][%s]", x_v.Key.ID, x_v.Value.ID, x_v.Value.Dummy ? "T": "F");
                    }
                    return null;
                }
            }

            if (parent != null && entityTileMap.ContainsKey(parent))
            {
                TryNotifyDataChanged(entityTileMap[parent]);
            }
            else
            {
                FSLogger.ErrorC("Error: entityTileMap is not contains [%s] / child : [%s]", parent?.ID, entity?.ID);
            }
            FSLogger.DebugC("return, type = %s", tile?.CurrentElement?.Type);
            return tile;
        }

        /// <summary>
        /// Applies a new child ID list to entity: children no longer listed are removed, remaining
        /// ones are reordered to match, missing children are requested, and entity's tile is queued
        /// for notification.
        /// </summary>
        public override void UpdateChild(Entity entity, List<string> childList)
        {
            if (entity == null)
            {
                FSLogger.DebugC("Error: parameter entity is null!");
                return;
            }

            FSLogger.DebugC("id = %s", entity.ID);
            // Gives back the nodes that RequestManager dropped for the new list; the loop below
            // mirrors those drops in the local maps.
            rm.UpdateChildMap(entity, childList, out var removeNodeList);

            // 1. Remove all entities that are not included in new model
            if (removeNodeList != null && removeNodeList.Count > 0)
            {
                foreach (var node in removeNodeList)
                {
                    FSLogger.DebugC("[Delete] %s - %s", node.Id, entity.ID);

                    // Nothing is deleted locally for entities without a child list, even though
                    // RequestManager already dropped the nodes.
                    if (entityMap.ContainsKey(entity))
                    {
                        // find the child
                        Entity removeEntity = entityMap[entity].Find(x => x.ID.Equals(node.Id));

                        // A dropped node without a loaded entity still gets its DELETE request, so
                        // RequestManager state matches either way.
                        if (removeEntity != null)
                        {
                            // Delete child map of its child entity
                            if (DeleteChild(removeEntity))
                            {
                                rm.RequestChild(removeEntity, CoBA2.BPI.RequestType.DELETE, false);
                            }
                            // delete old child node of entity
                            rm.RequestNode(entity, CoBA2.BPI.RequestType.DELETE, node, false);
                            // delete node from entityMap
                            entityMap[entity].Remove(removeEntity);
                            entityTileMap.Remove(removeEntity);
                        }
                        else
                        {
                            rm.RequestNode(entity, CoBA2.BPI.RequestType.DELETE, node, false);
                        }
                    }
                }
            }
            // Reorders before AddChild so child requests see the new order.
            UpdateEntityMap(entity, childList);

            AddChild(entity);

            // Only direct children of the root report completion to the preloader.
            if (preloadingManager != null && GetParent(entity) == root)
            {
                preloadingManager.UpdateCompletedRoot(entity, null, false);
            }

            // 4. Notify layout manager to update data with changed child entity
            if (entityTileMap.ContainsKey(entity))
            {
                TryNotifyDataChanged(entityTileMap[entity]);
            }
            else
            {
                FSLogger.ErrorC("Error: entityTileMap is not contains [%s]", entity.ID);
            }
        }

        /// <summary>
        /// Reorders entityMap[entity] in place to follow childList, skipping listed IDs that have
        /// no loaded entity; unlisted entities drift to the end. Example: list [A,B,C] and
        /// childList [C,X,A,B]: C moves to 0 giving [C,A,B], X is not found (notFound becomes 1),
        /// and A and B already sit at i - notFound, so the result is [C,A,B].
        /// </summary>
        private void UpdateEntityMap(Entity entity, List<string> childList)
        {
            int notFound = 0;
            try
            {
                if (entityMap.ContainsKey(entity) && entityMap[entity].Count > 0)
                {
                    for (int i = 0; i < childList.Count; i++)
                    {
                        int index = -1;
                        // i - notFound is the slot the current ID should occupy; once it passes
                        // the list end the ID cannot be present and is counted as not found.
                        if (i - notFound < entityMap[entity].Count)
                        {
                            index = entityMap[entity].FindIndex(i - notFound, x => x.ID.Equals(childList[i]));
                        }

                        if (index == -1)
                        {
                            notFound++;
                            continue;
                        }

                        // Moves the match only when it is not already at its target slot i -
                        // notFound.
                        if (i != index + notFound)
                        {
                            Entity temp = entityMap[entity][index];
                            entityMap[entity].RemoveAt(index);
                            entityMap[entity].Insert(i - notFound, temp);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.DebugC("entityMap = [%s], notFound=%d",
                    string.Join("|", entityMap[entity].Select(t => t.ID)), notFound);
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Moves curr so it sits right after previous under parent, or first when previous is null,
        /// and mirrors the move in the tile's Move callback and RequestManager. Returns false for
        /// null arguments, an unchanged position or tiles under different parents.
        /// </summary>
        public override bool MoveItem(Tile parent, Tile previous, Tile curr)
        {
            FSLogger.DebugC("parent = %s, previous = %s, id = %s", parent?.ID, previous?.ID, curr?.ID);
            if (parent == null || curr == null)
            {
                FSLogger.ErrorC("parent & curr are NULL!");
                return false;
            }

            // Moving a tile after itself leaves the order unchanged, so it is refused.
            if (previous == curr)
            {
                FSLogger.ErrorC("Skip move because same list even after move");
                return false;
            }

            Entity rawParent = MapEntity(parent);
            Entity rawPrevious = MapEntity(previous);
            Entity rawCurr = MapEntity(curr);
            // All three tiles must share parent; a null previous needs no check since it means the
            // front.
            if (rawParent != GetParent(rawCurr) || (rawPrevious != null && rawParent != GetParent(rawPrevious)))
            {
                FSLogger.DebugC("Moving between different groups is not supported.");
                return false;
            }

            int orgIdx = entityMap[rawParent].IndexOf(rawCurr);
            // Target is the slot after previous, measured before curr is taken out.
            int targetIdx = previous == null ? 0 : entityMap[rawParent].IndexOf(rawPrevious) + 1;
            // When curr sits before the target, removing it shifts the target down by one. With
            // [A,B,C,D], moving A after C gives 3 - 1 = 2 and [B,C,A,D]; moving D after A gives 1
            // and [A,D,B,C].
            targetIdx = targetIdx > orgIdx ? targetIdx - 1 : targetIdx;
            entityMap[rawParent].Remove(rawCurr);
            entityMap[rawParent].Insert(targetIdx, rawCurr);

            TryNotifyDataChanged(entityTileMap[rawParent]);
            // The notification is queued before the Move callback, but delivery still waits for
            // uiUpdateEnabled.
            entityTileMap[rawParent].Move?.Invoke(orgIdx, targetIdx);

            // RequestManager
            rm.MoveItem(rawParent, orgIdx, targetIdx);

            FSLogger.DebugC("Done  from:%d to:%d", orgIdx, targetIdx);

            return true;
        }

        /// <summary>
        /// Walks depth levels up from tile and returns the ancestor's tile: depth 1 gives the
        /// parent, 2 the grandparent. A depth of 0 or less, or a break in the chain, gives null.
        /// </summary>
        public Tile GetParent(Tile tile, int depth)
        {
            Entity parent = null;
            Entity child = MapEntity(tile);

            while (--depth >= 0)
            {
                if (child == null)
                {
                    return null;
                }
                parent = GetParent(child);
                child = parent;
            }
            if (parent != null)
            {
                return GetTile(parent);
            }

            return null;
        }

        /// <summary>
        /// Returns the first key whose list holds entity, scanning every child list; the root and
        /// unlinked entities give null.
        /// </summary>
        private Entity GetParent(Entity entity)
        {
            foreach (var kvp in entityMap)
            {
                if (kvp.Value.Contains(entity))
                {
                    return kvp.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// Callback given to each Tile: when one of its images is missing, the entity is looked up
        /// and UpdateItem refills the tile; tiles no longer in the map are only logged.
        /// </summary>
        private void OnTileImageExistError(Tile tile)
        {
            FSLogger.DebugC("Request deal with image exist error of tile %s", tile.ID);
            if (this.entityTileMap.ContainsValue(tile))
            {
                FSLogger.DebugC("Some image resource used by this tile is not existed!");
                UpdateItem(entityTileMap.FirstOrDefault(x => x.Value == tile).Key);
            }
            else
            {
                FSLogger.ErrorC("This tile has been removed!");
            }
        }

        /// <summary>
        /// Callback the ImageUpdateManager receives in the constructor; it refreshes the tile of
        /// the given entity through UpdateItem.
        /// </summary>
        private void OnTileUpdateNecessary(Entity entity)
        {
            FSLogger.DebugC("Request update of tile %s", entity?.ID);
            UpdateItem(entity);
        }

        /// <summary>
        /// Hands a downloaded URL to the image update manager, which owns the URL-to-entity
        /// registrations made by RegisterUnloadedUrl.
        /// </summary>
        public override void NotifyDownloadDone(string url)
        {
            FSLogger.DebugC("NotifyDownloadDone %s", url);
            imageUpdateManager.NotifyUrlUpdate(url);
        }

        /// <summary>
        /// Reverse lookup from tile to entity by scanning entityTileMap values; placeholder tiles
        /// and removed tiles give null.
        /// </summary>
        public override Entity MapEntity(Tile tile)
        {
            if (tile != null && entityTileMap.ContainsValue(tile))
            {
                return entityTileMap.FirstOrDefault(x => x.Value == tile).Key;
            }

            return null;
        }

        /// <summary>
        /// Picks the child of parent (the root when null) with the highest priority from
        /// priorityHandler; ties keep the earliest child.
        /// </summary>
        public Entity FindFocusPriorityChild(Entity parent = null)
        {
            if (parent == null)
            {
                parent = root;
                if (parent == null)
                {
                    FSLogger.ErrorC("root is null!");
                    return null;
                }
            }

            // Starting below 0 lets a child with priority 0 win, which is what every child gets
            // when no handler is set, so the first child is chosen then. If every child scores -1
            // or lower, null is returned.
            var priority = -1;
            Entity focusChild = null;

            if (entityMap.ContainsKey(parent))
            {
                foreach (var child in entityMap[parent])
                {
                    var childPriority = priorityHandler?.Invoke(child) ?? 0;
                    FSLogger.DebugC("%s's priority = %d", child?.ID, childPriority);
                    if (priority < childPriority)
                    {
                        priority = childPriority;
                        focusChild = child;
                    }
                }
            }

            return focusChild;
        }

        /// <summary>
        /// Returns up to three children of parent (or the root) by descending priority;
        /// OrderByDescending is stable, so equal priorities keep list order. An unknown parent
        /// gives an empty list.
        /// </summary>
        public List<Entity> FindFocusPriorityChildList(Entity parent = null)
        {
            var childList = new List<Entity>();
            if (parent == null)
            {
                parent = root;
            }

            if (parent != null && entityMap.ContainsKey(parent))
            {
                childList = entityMap[parent]?.OrderByDescending(child => (priorityHandler?.Invoke(child) ?? 0)).Take(3).ToList();
            }

            return childList;
        }

        /// <summary>
        /// Virtual function for getting derived ViewModel class.
        /// </summary>
        public virtual ListViewModel GetViewModel()
        {
            return null;
        }

        /// <summary>
        /// Returns the placeholder for node under parentEntity, creating and storing it on first
        /// use so repeated GetChildren calls hand back the same Tile object.
        /// </summary>
        private Tile GetDummyTile(Node node, Entity parentEntity)
        {
            string dummyTileID = GenerateDummyID(parentEntity?.ID, node.Id);
            Tile dummyTile = dummyTileMap.GetOrDefault(dummyTileID, null);

            // Placeholders get a tile with no image-error callback and an empty element, and are
            // flagged Dummy so views can tell them apart.
            if (dummyTile == null)
            {
                dummyTile = new Tile(null)
                {
                    Visible = true,
                    LoadError = false,
                    NoImage = false,
                    ID = node.Id,
                    Dummy = true
                };
                dummyTile.CurrentElement = new TileElement(null, null);

                dummyTileMap[dummyTileID] = dummyTile;
            }

            // Reassigned on every call, which RemoveDummyTile relies on when matching the parent.
            dummyTile.Parent = parentEntity;

            return dummyTile;
        }
        /// <summary>
        /// Counts child nodes RequestManager knows for the tile's entity, which can exceed the
        /// loaded tiles GetChildren returns.
        /// </summary>
        internal int GetChildCount(Tile tile)
        {
            if (tile != null)
            {
                List<Node> childList = rm.GetNodes(tile.ViewPluginEntity);
                return childList?.Count ?? 0;
            }

            return 0;
        }
        /// <summary>
        /// Builds the child tiles for parent by comparing loaded entities with the nodes
        /// RequestManager knows, filling missing children with placeholder tiles. When nodes are
        /// unknown but entities exist, the nullable comparisons below are all false and the result
        /// is empty.
        /// </summary>
        public override IReadOnlyList<Tile> GetChildren(Tile parent)
        {
            Entity parentEntity = entityTileMap.FirstOrDefault(x => x.Value == parent).Key;

            // 1. Check if includedEntity is in list.
            List<Entity> includedList = entityMap.GetOrDefault(parentEntity, null);

            List<Node> updateChildList = rm.GetNodes(parentEntity);
            var tileList = new List<Tile>();

            FSLogger.DebugC("parent = %s : list=%d, childList=%d", parent?.ID, includedList?.Count ?? 0,
                updateChildList?.Count ?? 0);
            // 2. If same size of child list.
            if (includedList != null && includedList.Count >= updateChildList?.Count)
            {
                // Every node has a loaded entity, so only real tiles are returned, in entityMap
                // order.
                foreach (var child in includedList)
                {
                    tileList.Add(entityTileMap[child]);
                }
            }
            // 3. If not same size of child list, add dummy tile max 5.
            else if (includedList != null && includedList.Count < updateChildList?.Count)
            {
                // Walks nodes in server order, adding the real tile when loaded and a placeholder
                // otherwise, and stops right after the fifth placeholder. With nodes a..h and only
                // a and c loaded, the result is a, dummy b, c, then dummies d, e, f, g, and h is
                // left out.
                int maxTile = 5;
                for (int i = 0; i < updateChildList.Count; i++)
                {
                    bool add = true;
                    foreach (var child in includedList)
                    {
                        if (child.ID == updateChildList[i].Id)
                        {
                            tileList.Add(entityTileMap[child]);
                            add = false;
                            break;
                        }
                    }

                    // Only placeholders use up the budget; real tiles never cause the stop.
                    if (add)
                    {
                        maxTile--;
                        tileList.Add(GetDummyTile(updateChildList[i], parentEntity));
                    }

                    if (maxTile == 0)
                    {
                        break;
                    }
                }
            }
            // 4. If there is no entities, then add dummy tile.
            else if (includedList == null && updateChildList != null)
            {
                // With no loaded children, only the first MAX_NUM_OF_DUMMY nodes (or fewer) become
                // placeholders.
                for (int i = 0; i < (updateChildList.Count < MAX_NUM_OF_DUMMY ? updateChildList.Count : MAX_NUM_OF_DUMMY); i++)
                {
                    tileList.Add(GetDummyTile(updateChildList[i], parentEntity));
                }
            }

            FSLogger.DebugC("tileList %d", tileList.Count);
            return tileList;
        }

        /// <summary>
        /// The handler scores children for both focus priority methods; without one every child
        /// scores 0.
        /// </summary>
        public void SetPriorityHandler(CoBA2.BPI.PriorityHandler handler)
        {
            priorityHandler = handler;
        }

        /// <summary>
        /// The same handler goes to both JsonParser and ResourceManager, so both resolve paths the
        /// same way.
        /// </summary>
        public void SetGetURLHandler(GetPathHandler pathHandler)
        {
            JsonParser.SetPathHandler(pathHandler);
            ResourceManager.GetInstance().SetPathHandler(pathHandler);
        }

        public void SetUseDoneHandler(UseDoneImageHandler handler)
        {
            ResourceManager.GetInstance().UseDoneHandler = handler;
        }


        /// <summary>
        /// Forwards a click to the tile's Selected callback; null tiles and tiles without a
        /// callback are ignored.
        /// </summary>
        public void OnItemClick(Tile tile)
        {
            if (tile == null) return;

            tile.Selected?.Invoke();
        }

        private enum MemoryState
        {
            NORMAL = 1,
            SOFT_WARNING = 2,
            HARD_WARNING = 4,
        }

        /// <summary>
        /// Passed to Tile.FillTile so any image URLs not yet loaded are tied to the entity in the
        /// image update manager.
        /// </summary>
        private void RegisterUnloadedUrl(Entity entity, List<string> unloadedUrls)
        {
            imageUpdateManager.RegisterUrls(entity, unloadedUrls);
        }

        // Dummy defines for v2
        public override Tile AddItem(Entity parent, Entity entity, bool tryNotify = false)
        {
            return null;
        }

        public override void RemoveItem(Entity parent, Entity entity, bool tryNotify = false)
        {

        }

        public override Tile UpdateItem(Entity parent, bool tryNotify)
        {
            return null;
        }

    }
}
