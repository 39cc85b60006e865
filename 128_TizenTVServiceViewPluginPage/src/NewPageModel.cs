/*
 * Keeps a tree of Tile objects built from Entity data, recording each parent's ordered children
 * and the entity behind each tile, and raises change events for parents whose children changed.
 * Callers add, update, remove and move items. Each change refills tiles through Tile.FillTile and
 * queues the affected parent in a pending set, which is sent out as ModelDataChanged events only
 * while UI updates are enabled. The constructor wires up image handling: tiles register unloaded
 * URLs, finished downloads go back to the image update manager, and that manager asks the model to
 * refill the entity's tile. Focus helpers pick a child to focus, first from a runtime focus ID and
 * then by element priority. The root must be added first, with no parent and the root ID, because
 * every other add needs its parent already mapped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Newtonsoft.Json.Linq;
using Tizen.TV.System;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class NewPageModel : PageModelBase
    {
        /// <summary>
        /// Created during static initialization, so the constructor's image and path-handler wiring
        /// runs before GetInstance first returns.
        /// </summary>
        private static readonly NewPageModel instance = new NewPageModel();
        public static NewPageModel GetInstance() => instance;

        #region Private Variables
        /// <summary>
        /// Maps a parent tile to its children in display order; MoveItem reorders this list and
        /// GetChildren hands it out directly. A parent gets an entry only once its first child is
        /// added.
        /// </summary>
        private Dictionary<Tile, List<Tile>> tileChildrenMap = new Dictionary<Tile, List<Tile>>();
        /// <summary>
        /// Holds every mapped tile and the entity it was last filled from. Looking up a tile from
        /// an entity scans the values one by one.
        /// </summary>
        private Dictionary<Tile, Entity> tileEntityMap = new Dictionary<Tile, Entity>();
        /// <summary>
        /// Parents waiting for a ModelDataChanged event. Being a set, a parent that changes several
        /// times before a flush is notified once.
        /// </summary>
        private readonly HashSet<Tile> notifyChangedTiles = new HashSet<Tile>();

        /// <summary>
        /// Assigned only when the root-ID entity is added with no parent; used as the default
        /// parent for focus lookups and as the notify target when a removed tile had no parent.
        /// </summary>
        private Tile root = null;
        private bool uiUpdateEnabled = false;

        private ImageUpdateManager imageUpdateManager = null;
        private ImageDownloadManager imageManager = null;

        private static readonly string RootID = "s/firstscreen";

        /// <summary>
        /// Binding target for the parent's UI extension JSON. The property name matches the
        /// runtime_focus key read in GetRuntimeFocus.
        /// </summary>
        private class PriorityExtension
        {
            public string runtime_focus { get; set; }
        }
        #endregion
        public int SyncRange { get; set; } = 3;

        #region Model Methods
        /// <summary>
        /// The image update manager calls back OnTileUpdateNecessary, and the download manager
        /// reports finished URLs through NotifyDownloadDone, which forwards them to the update
        /// manager. Both the JSON parser and the resource manager are given path handlers from the
        /// same download manager.
        /// </summary>
        public NewPageModel()
        {
            imageUpdateManager = new ImageUpdateManager(OnTileUpdateNecessary);
            ResourceManager.GetInstance().SetImageUpdateManager(imageUpdateManager);
            imageManager = new ImageDownloadManager();
            imageManager.Create(NotifyDownloadDone);

            JsonParser.SetPathHandler(imageManager.NewGetPath);
            ResourceManager.GetInstance().SetPathHandler(imageManager.GetPath);
        }

        /// <summary>
        /// Turning updates on flushes everything queued while they were off. For example, three
        /// AddItem calls under one parent while disabled produce a single event here.
        /// </summary>
        public void EnableUiUpdate()
        {
            uiUpdateEnabled = true;
            NotifyDataChanged();
        }

        /// <summary>
        /// Changes still queue up in notifyChangedTiles while disabled; nothing is lost, only
        /// delayed.
        /// </summary>
        public void DisableUiUpdate()
        {
            uiUpdateEnabled = false;
        }

        /// <summary>
        /// Reverse lookup: scans the map's values and returns the first tile whose entity matches.
        /// Returns null for an entity that was never added or was already removed.
        /// </summary>
        public Tile GetTile(Entity entity)
        {
            if (entity == null)
            {
                FSLogger.Exception(new Exception("entity is null"));
                return null;
            }
            if (tileEntityMap.ContainsValue(entity))
            {
                return tileEntityMap.FirstOrDefault(x => x.Value == entity).Key;
            }
            return null;
        }

        public Entity GetEntity(Tile tile)
        {
            if (tile == null)
            {
                FSLogger.Exception(new Exception("entity is null"));
                return null;
            }
            if (tileEntityMap.ContainsKey(tile))
            {
                return tileEntityMap[tile];
            }
            return null;
        }

        /// <summary>
        /// Linear search by tile ID. With a parentID, a tile matches only if its ID matches and its
        /// current parent has parentID. A blank parentID counts as no parent filter. The lambda
        /// sets found once and keeps returning true, so FirstOrDefault stops at the first match.
        /// That flag, not the default KeyValuePair, tells a hit apart from no match.
        /// </summary>
        public Tile GetTile(string ID, string parentID = null)
        {
            if (string.IsNullOrWhiteSpace(ID))
            {
                FSLogger.Exception(new Exception("ID is null"));
                return null;
            }

            var found = false;
            if (string.IsNullOrWhiteSpace(parentID))
            {
                KeyValuePair<Tile, Entity> ret = tileEntityMap.FirstOrDefault(x =>
                {
                    if (x.Key.ID == ID)
                        found = true;
                    return found;
                });

                if (found)
                    return ret.Key;
            }
            else
            {
                KeyValuePair<Tile, Entity> ret = tileEntityMap.FirstOrDefault(x =>
                {
                    if (x.Key.ID == ID)
                        if (GetParent(x.Key)?.ID == parentID)
                            found = true;
                    return found;
                });

                if (found)
                    return ret.Key;
            }
            return null;
        }

        /// <summary>
        /// Builds and registers a tile for entity under parent. The parent must already be mapped,
        /// because its tile is found by scanning entities. With a null parent, only the root-ID
        /// entity is filled and recorded. Any other entity gets back a blank tile that is never
        /// mapped.
        /// </summary>
        public override Tile AddItem(Entity parent, Entity entity, bool tryNotify = true)
        {
            if (entity == null)
            {
                FSLogger.ErrorC("Error: parameter entity is null!");
                return null;
            }
            FSLogger.InfoC($"AddItem {entity.ID}, parent = {(parent == null ? "parent is null" : parent.ID)}, force = {(tryNotify ? "TRUE" : "FALSE")}");

            Tile tile = new Tile(OnTileImageExistError);

            if (parent == null)
            {
                if (entity.ID == RootID)
                {
                    Tile.FillTile(tile, entity, RegisterUnloadedUrl);
                    tileEntityMap[tile] = entity;

                    root = tile;
                }

                return tile;
            }

            Tile parentTile = GetTile(parent);
            if (parentTile == null)
            {
                FSLogger.ErrorC("parentTile is null");
                return null;
            }

            // The children list is created lazily, so a parent with no children has no entry and
            // GetChildren falls back to an empty list.
            if (!tileChildrenMap.ContainsKey(parentTile))
            {
                tileChildrenMap[parentTile] = new List<Tile>();
            }

            Tile.FillTile(tile, entity, RegisterUnloadedUrl);

            tileChildrenMap[parentTile].Add(tile);
            tileEntityMap[tile] = entity;

            // Uses & rather than &&, so both operands are always evaluated. Notification happens
            // only when tryNotify is set and the parent is mapped. With tryNotify false, neither
            // branch runs and the caller is expected to notify later.
            if (tileEntityMap.ContainsKey(parentTile) & tryNotify)
            {
                FSLogger.DebugC("TryNotifyDataChanged AddItem");
                TryNotifyDataChanged(parentTile);
            }
            else if (tryNotify)
            {
                FSLogger.ErrorC($"Error: entityTileMap is not contains [{parent.ID}] / child : [{entity.ID}]");
            }
            return tile;
        }

        /// <summary>
        /// Removes entity and its whole subtree. Descendants go first through RemoveChild. Then the
        /// tile leaves its parent's list, and its image tracking and entity mapping are dropped.
        /// The parent (or the root, if there is none) is queued for notification. Finally the
        /// parent's Remove callback receives the removed entity.
        /// </summary>
        public override void RemoveItem(Entity parent, Entity entity, bool tryNotify = true)
        {
            if (entity == null || tileEntityMap.ContainsValue(entity) == false)
            {
                FSLogger.ErrorC("Error: parameter entity is null!");
                return;
            }

            FSLogger.DebugC($"RemoveItem {entity.ID}, parent = {(parent == null ? "parent is null" : parent.ID)}, force = {(tryNotify ? "TRUE" : "FALSE")}");

            Tile tile = GetTile(entity);
            if (tile == null)
            {
                return;
            }

            // The parent must be found before anything is detached, since GetParent works by
            // searching the children lists.
            Tile parentTile = GetParent(tile);
            RemoveChild(tile);

            if (parentTile != null)
            {
                List<Tile> tileList = tileChildrenMap[parentTile];
                if (tileList.Remove(tile))
                {
                    imageUpdateManager.Remove(tileEntityMap[tile]);
                    tileEntityMap.Remove(tile);
                }
            }

            if (tryNotify)
            {
                // Falls back to root so a change with no known parent still produces an event.
                TryNotifyDataChanged(parentTile ?? root);
            }

            parentTile?.Remove?.Invoke(entity);
        }

        // To remove children
        public void RemoveChild(Tile parent)
        {
            if (parent != null && tileChildrenMap.ContainsKey(parent))
            {
                foreach (Tile child in tileChildrenMap[parent])
                {
                    if (child == null)
                        continue;

                    FSLogger.DebugC($"RemoveItem {child.ID}");
                    RemoveChild(child);

                    if (tileEntityMap.ContainsKey(child))
                    {
                        imageUpdateManager.Remove(tileEntityMap[child]);
                        tileEntityMap.Remove(child);
                    }
                }

                if (tileChildrenMap.ContainsKey(parent))
                {
                    tileChildrenMap.Remove(parent);
                }
            }
        }

        /// <summary>
        /// Queues parent and tries to flush right away. If UI updates are off, the parent stays
        /// queued until EnableUiUpdate.
        /// </summary>
        public void TryNotifyDataChanged(Tile parent)
        {
            FSLogger.DebugC($"TryNotifyDataChanged - {(parent == null ? "parent is null" : parent.ID)}");
            notifyChangedTiles.Add(parent);
            NotifyDataChanged();
        }

        private void NotifyDataChanged()
        {
            using (new CheckTime("NotifyDataChanged"))
            {
                if (!uiUpdateEnabled)
                {
                    FSLogger.DebugC("skip - uiUpdateEnabled is false.");
                    return;
                }
                // The loop walks a snapshot, and the set is cleared before any event fires. A
                // handler that queues another parent while being notified therefore adds to the
                // emptied set and does not disturb this loop.
                var changedList = notifyChangedTiles.ToArray();
                notifyChangedTiles.Clear();
                foreach (Tile tile in changedList)
                {
                    Notify(new PageModelEventArgs(PageEventArgs.PageEventType.ModelDataChanged, null, null,
                    null, null, tile));
                }
            }
        }

        /// <summary>
        /// Refills the tile already mapped to entity and rebinds the map to the new entity object.
        /// The replace argument is only logged. The parent is always queued for notification. The
        /// root has no parent, so updating it logs an error but still returns the refreshed tile.
        /// </summary>
        public override Tile UpdateItem(Entity entity, Entity replace = null)
        {
            if (entity == null)
            {
                FSLogger.DebugC($"Error: parameter entity is null!");
                return null;
            }

            FSLogger.DebugC($"id = {entity.ID}, replace id = {(replace != null ? replace.ID : "id is null")}");

            Tile curr = GetTile(entity);
            if (curr == null)
            {
                FSLogger.DebugC($"Error: parameter curr is null!");
                return null;
            }
            Tile.FillTile(curr, entity, RegisterUnloadedUrl);

            if (tileEntityMap.ContainsKey(curr))
            {
                tileEntityMap[curr] = entity;
            }
            else
            {
                FSLogger.ErrorC($"Error: entityTileMap is not contains [{entity.ID}]");
                return null;
            }

            var parent = GetParent(curr);
            if (parent != null)
                TryNotifyDataChanged(parent);
            else
                FSLogger.ErrorC($"Error: entityTileMap is not contains [{parent?.ID}] / child : [{entity?.ID}]");

            FSLogger.DebugC($"return, type = {curr.CurrentElement?.Type}");
            return curr;
        }

        /// <summary>
        /// Same refill as the other overload, but notification of the parent happens only when
        /// tryNotify is true.
        /// </summary>
        public override Tile UpdateItem(Entity entity, bool tryNotify)
        {
            if (entity == null)
            {
                FSLogger.DebugC($"Error: parameter entity is null!");
                return null;
            }

            FSLogger.DebugC($"id = {entity.ID}, replace id = {(tryNotify ? "T" : "F")}");

            Tile curr = GetTile(entity);
            if (curr == null)
            {
                FSLogger.DebugC($"Error: parameter curr is null!");
                return null;
            }
            Tile.FillTile(curr, entity, RegisterUnloadedUrl);

            if (tileEntityMap.ContainsKey(curr))
            {
                tileEntityMap[curr] = entity;
            }
            else
            {
                FSLogger.ErrorC($"Error: entityTileMap is not contains [{entity.ID}]");
                return null;
            }

            if (tryNotify)
            {
                var parent = GetParent(curr);
                if (parent == null)
                    FSLogger.ErrorC($"Error: entityTileMap is not contains [{parent?.ID}] / child : [{entity?.ID}]");
                else
                    TryNotifyDataChanged(parent);
            }

            FSLogger.DebugC($"return, type = {curr.CurrentElement?.Type}");
            return curr;
        }

        /// <summary>
        /// Reorders curr within its parent so it sits right after previous, or first when previous
        /// is null. Both tiles must share that parent. Returns false when either required argument
        /// is null, when previous is curr, or when the tiles belong to different groups.
        /// </summary>
        public override bool MoveItem(Tile parent, Tile previous, Tile curr)
        {
            FSLogger.DebugC($"parent = {parent?.ID}, previous = {previous?.ID}, id = {curr?.ID}");
            if (parent == null || curr == null)
            {
                FSLogger.ErrorC($"parent & curr are NULL!");
                return false;
            }
            if (previous == curr)
            {
                FSLogger.ErrorC($"Skip move because same list even after move");
                return false;
            }
            if (parent != GetParent(curr) || (previous != null && parent != GetParent(previous)))
            {
                FSLogger.DebugC($"Moving between different groups is not supported.");
                return false;
            }

            var from = tileChildrenMap[parent].IndexOf(curr);
            var to = previous == null ? 0 : tileChildrenMap[parent].IndexOf(previous) + 1;
            // The target index was measured before curr is taken out. Removing curr shifts later
            // items down one. Example: with [A,B,C,D], moving A after C gives from=0 and to=3,
            // which becomes 2. After removal the list is [B,C,D], and inserting at 2 gives
            // [B,C,A,D].
            to = to > from ? to - 1 : to; // if new position is after current position

            tileChildrenMap[parent].Remove(curr);
            tileChildrenMap[parent].Insert(to, curr);

            TryNotifyDataChanged(parent);

            // The parent's Move callback gets the old index and the final index from the list
            // after the move.
            parent.Move?.Invoke(from, to);
            FSLogger.DebugC($"Done  from:{from} to:{to}");
            return true;
        }

        /// <summary>
        /// Walks up depth levels: depth 1 gives the direct parent, 2 the grandparent. Depth 0 or
        /// less returns null. So does running past the top of the tree.
        /// </summary>
        public Tile GetParent(Tile tile, int depth)
        {
            Tile parent = null;
            while (--depth >= 0)
            {
                if (tile == null)
                {
                    return null;
                }
                parent = GetParent(tile);
                tile = parent;
            }
            return parent;
        }

        /// <summary>
        /// Scans every children list, so the cost grows with the number of parents. A tile that is
        /// in no list, such as the root, has no parent.
        /// </summary>
        private Tile GetParent(Tile tile)
        {
            foreach (var item in tileChildrenMap)
            {
                if (item.Value.Contains(tile))
                {
                    return item.Key;
                }
            }
            return null;
        }

        #endregion

        #region Image Update Methods

        /// <summary>
        /// Handed to every Tile at construction. When a tile reports a missing image, it is
        /// refilled through UpdateItem, but only if it is still mapped. The cast picks the overload
        /// that always notifies the parent.
        /// </summary>
        private void OnTileImageExistError(Tile tile)
        {
            FSLogger.DebugC($"Request deal with image exist error of tile {tile.ID}");
            if (tileEntityMap.ContainsKey(tile))
            {
                FSLogger.DebugC("Some image resource used by this tile is not existed!");
                UpdateItem(tileEntityMap[tile], (Entity)null);
            }
            else
            {
                FSLogger.ErrorC("This tile has been removed!");
            }
        }

        /// <summary>
        /// Called by the image update manager once URLs registered for entity become available. The
        /// refill lets FillTile pick up the downloaded images.
        /// </summary>
        private void OnTileUpdateNecessary(Entity entity)
        {
            FSLogger.DebugC($"Request update of tile {entity?.ID}");
            UpdateItem(entity, (Entity)null);
        }

        public override void NotifyDownloadDone(string url)
        {
            FSLogger.DebugC($"NotifyDownloadDone {url}");
            imageUpdateManager.NotifyUrlUpdate(url);
        }

        #endregion

        #region focusing
        /// <summary>
        /// Picks the child of parent (default root) that should get focus. A runtime focus ID is
        /// tried first. If the socket route was taken, its result is returned even when null, and
        /// element priority is not consulted. Otherwise the child with the highest priority wins,
        /// and ties keep the earliest child. Because maxPriority starts at -1, a child is picked
        /// only if its priority is 0 or more.
        /// </summary>
        public Tile FindFocusPriorityChild(Tile parent = null)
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
            bool socket;
            var override_tile = GetRuntimeFocusPriority(parent, out socket);
            if (override_tile != null || socket)
            {
                return override_tile;
            }
            else
            {

                Tile result = null;
                int maxPriority = -1;
                if (tileChildrenMap.ContainsKey(parent))
                {
                    foreach (var child in tileChildrenMap[parent])
                    {
                        var priority = GetDefaultFocusPriority(child);
                        if (maxPriority < priority)
                        {
                            maxPriority = priority;
                            result = child;
                        }
                    }
                }
                return result;
            }
        }
        
        /// <summary>
        /// Returns up to three children of parent (default root), ordered by priority from highest
        /// to lowest. OrderByDescending is stable, so equal priorities keep list order. Returns an
        /// empty list when there is no parent or no children.
        /// </summary>
        public List<Tile> FindFocusPriorityChildList(Tile parent = null)
        {
            List<Tile> result = new List<Tile>();
            if (parent == null)
            {
                parent = root;
            }
            if (parent != null && tileChildrenMap.ContainsKey(parent))
            {
                result = tileChildrenMap[parent]?
                    .OrderByDescending(child => GetDefaultFocusPriority(child))
                    .Take(3)
                    .ToList();
            }

            return result;
        }

        /// <summary>
        /// A tile with no current element counts as priority 0.
        /// </summary>
        private int GetDefaultFocusPriority(Tile tile)
        {
            if (tile?.CurrentElement == null)
            {
                FSLogger.ErrorC($"UIJson is null");
                return 0;
            }
            var priority = tile.CurrentElement.Priority;
            FSLogger.InfoC($"{tile.ID}'s priority: {priority}");
            return priority;
        }

        /// <summary>
        /// Sets socket when the category marker file exists. In that case the category is read as a
        /// length-prefixed string. If the category is not "1" and the done marker file is missing,
        /// null is returned. Otherwise a focus ID is requested over the socket. If the marker is
        /// absent or the socket gives nothing, the runtime_focus value from the parent's UI
        /// extension is used. The result is the child whose ID equals that focus ID, or null.
        /// </summary>
        private Tile GetRuntimeFocusPriority(Tile parent, out bool socket)
        {
            socket = false;
            string runtimeFocus = null;

            if (File.Exists("/tmp/home_socket_category"))
            {
                FSLogger.DebugC("Get runtimeFocus from Socket");
                socket = true;
                string category = null;
                try
                {
                    using (Stream stream = File.Open("/tmp/home_socket_category", FileMode.Open))
                    {
                        using (BinaryReader reader = new BinaryReader(stream))
                        {
                            // A read error leaves category null, which does not equal "1", so the
                            // done-marker check still applies.
                            category = reader.ReadString();
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC($"Message:{e.Message}");
                }

                if (category != "1")
                {
                    if (!File.Exists("/tmp/firstscreen_done"))
                    {
                        FSLogger.ErrorC($"home-sidebar & /tmp/firstscreen_done are not ready (home_socket_category: {category})");
                        return null;
                    }
                }

                // When the socket call fails or gives an empty id, runtimeFocus is set to null, and
                // the database value from the parent's UI extension is used instead.
                if (!Singleton<SocketClient>.GetInstance().GetWantToFocusID("com.quavilor.tv.home.sidebar", out runtimeFocus)
                    || string.IsNullOrEmpty(runtimeFocus))
                {
                    // The value read here is only used in the log message; runtimeFocus is cleared
                    // so the database lookup below takes over.
                    Vconf.GetInt("memory/eden/share_firstscreen_done", out int firstScreenDone);
                    runtimeFocus = null;
                    FSLogger.ErrorC($"Failed to get runtimeFocus by socket. (share_firstscreen_done: {firstScreenDone})");
                }
            }

            if (runtimeFocus == null)
            {
                runtimeFocus = GetRuntimeFocus(parent);
            }

            if (!tileChildrenMap.ContainsKey(parent))
            {
                FSLogger.ErrorC($"entityMap is not contain {parent.ID}");
                return null;
            }
            // Both an empty extension value and a failed lookup end up here, and null tells
            // FindFocusPriorityChild to fall back or stop.
            if (string.IsNullOrEmpty(runtimeFocus))
            {
                FSLogger.ErrorC($"There is no runtimeFocus  {parent.ID}");
                return null;
            }
            FSLogger.InfoC($"runtimeFocus: {runtimeFocus}");

            Tile result = null;
            result = tileChildrenMap[parent].Find(e => e.ID == runtimeFocus);
            FSLogger.InfoC($"category priority: {result?.ID}");
            return result;
        }

        /// <summary>
        /// Binds the tile's UI extension to PriorityExtension and returns its runtime_focus.
        /// Returns an empty string when the extension or the key is absent, never null.
        /// </summary>
        private string GetRuntimeFocus(Tile tile)
        {
            FSLogger.DebugC("Get runtimeFocus from DB");
            if (tile?.CurrentElement?.UiExtension == null)
            {
                FSLogger.ErrorC("UIJson is null");
                return "";
            }
            var priorityExtension = ((JToken)tile.CurrentElement.UiExtension).ToObject<PriorityExtension>();
            var runtimeFocus = priorityExtension?.runtime_focus ?? string.Empty;
            FSLogger.InfoC($"runtimeFocus: {runtimeFocus}");
            return runtimeFocus;
        }
        #endregion

        public virtual ListViewModel GetViewModel()
        {
            return null;
        }

        /// <summary>
        /// Returns the model's own stored list, not a copy. When the parent has no entry, a new
        /// empty list is returned.
        /// </summary>
        public override IReadOnlyList<Tile> GetChildren(Tile parent)
        {
            var tileList = tileChildrenMap.GetOrDefault(parent);
            FSLogger.DebugC("tileList " + (tileList == null ? 0 : tileList.Count));
            return tileList ?? new List<Tile>();
        }

        /// <summary>
        /// Forwards a click to the tile's Selected callback; null tiles and tiles without a
        /// callback are ignored.
        /// </summary>
        public void OnItemClick(Tile tile)
        {
            if (tile == null)
                return;
            tile.Selected?.Invoke();
        }

        /// <summary>
        /// Passed to Tile.FillTile so each fill registers the entity's not-yet-loaded image URLs.
        /// Once those finish downloading, OnTileUpdateNecessary is triggered.
        /// </summary>
        private void RegisterUnloadedUrl(Entity entity, List<string> unloadedUrls)
        {
            imageUpdateManager.RegisterUrls(entity, unloadedUrls);
        }

        /// <summary>
        /// Replaces a parent's children list with the given list object itself. This works only for
        /// parents that already have an entry, so a new parent cannot be introduced this way.
        /// Entity mappings are not touched.
        /// </summary>
        public void UpdateTileMap(Tile tile, List<Tile> childList)
        {
            FSLogger.InfoC($"UpdateTileMap[{tile?.ID}] - [{childList?.Count ?? 0}]");
            if (tile != null && tileChildrenMap.ContainsKey(tile))
            {
                tileChildrenMap[tile] = childList;
            }
        }

        /// <summary>
        /// This overload ignores its arguments and returns null without creating or mapping a tile.
        /// </summary>
        public override Tile AddItem(Entity parent, Entity entity, List<string> childList, bool force = false)
        {
            return null;
        }

        public override void UpdateChild(Entity entity, List<string> childList)
        {
        }

        /// <summary>
        /// Returns null for any tile; GetEntity is the lookup that reads tileEntityMap.
        /// </summary>
        public override Entity MapEntity(Tile tileObj)
        {
            return null;
        }
    }
}
