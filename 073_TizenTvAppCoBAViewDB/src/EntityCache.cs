/*
 * Keeps an in-memory map from entity UID to Entity and routes view events for an entity through
 * EntityObserver. Init asks DBNotifier for the stored entities and registers each UID with a null
 * placeholder. AddEntity later fills a placeholder or adds a new key, UpdateEntity replaces only
 * keys already present, and DeleteEntity removes only filled entries. Each event method parses a
 * string UID, looks the entity up, asks CheckPreCondition, and only when that returns false runs
 * the entity's handler and then SetPostCondition. A separately stored focused UID lets FocusEntity
 * return the cached entity for the UID last passed to SetFocusedID.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;


using Tizen.TV.Service.CoBA.BusinessData;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    /// <summary>
    /// Other code reaches the single shared instance through the Singleton base, so the map and the
    /// focused UID are shared by every caller.
    /// </summary>
    public class EntityCache : Singleton<EntityCache>
    {
        /// <summary>
        /// Every log call here that passes a string puts five numeric arguments before it, and
        /// NoValue fills the positions the message does not use. For example, OnMove passes from,
        /// to and three NoValue before strUID.
        /// </summary>
        private const long NoValue = 9999999L;

        /// <summary>
        /// A key whose value is null is a placeholder made by InitializeCache: the UID is known
        /// from the database, but no Entity object has been added for it yet.
        /// </summary>
        private Dictionary<int, Entity> dicEntity = new Dictionary<int, Entity>();
        /// <summary>
        /// Starts at -1, and FocusEntity treats any value of 0 or less as "nothing focused".
        /// </summary>
        private int curFocusedUID = -1;

        internal void Init()
        {
            InitializeCache();
        }

        private void InitializeCache()
        {
            // An empty or null result leaves the map unchanged and empty, so every later lookup
            // falls through to the "not contain" path.
            List<TableEntity> tblEntity = Singleton<DBNotifier>.GetInstance().LoadAllCacheData();
            if (tblEntity == null || tblEntity.Count == 0)
            {
                FSLogger.InfoC("No TableEntity Data to Initialize Entity Cache");
                return;
            }

            foreach (var item in tblEntity)
            {
                // Stores null rather than an Entity so that AddEntity can tell a
                // known-but-unloaded UID from a brand-new one. A duplicate UID in the table just
                // overwrites the same placeholder.
                dicEntity[item.UID] = null;
                FSLogger.DebugC("[EntityCache Init Debug] Initialize entity db UID (%d1)", item.UID);
            }
        }
        #region BPI Standard Methods
        internal Entity GetEntity(int UID)
        {
            // A missing key and a placeholder both give null, but only a missing key is logged as
            // an error.
            if (dicEntity.ContainsKey(UID))
            {
                return dicEntity[UID];
            }

            FSLogger.ErrorC("Failed to get Entity: dicEntity(EntityUID(%d1)) do not contain", UID);
            return null;
        }

        internal Entity GetEntity(string strUID)
        {
            if (string.IsNullOrWhiteSpace(strUID))
            {
                FSLogger.ErrorC("Failed to get Entity: Invalid UID(%s1)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID);
                return null;
            }

            // NumberStyles.None adds no flags, so the style is effectively Any under the invariant
            // culture. Surrounding spaces, a sign and thousands separators are accepted, so "
            // 1,024 " gives UID 1024. A non-numeric or out-of-range string throws instead of
            // returning null.
            return GetEntity(int.Parse(strUID, System.Globalization.NumberStyles.Any| System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture));
        }

        internal void AddEntity(int UID, Entity entity)
        {
            // entity must not be null, because its ID is read for every log message below.
            if (dicEntity.ContainsKey(UID))
            {
                // When "NA ID" is not null, truncate it from [TABLE_ENTITY]. (DELETE FROM TABLE_ENTITY WHERE ID IS NULL)
                // When the project is generated in build time and [TABLE_ENTITY] is loaded from DB, the Value set to NULL
                // BUT When using the Studio, the app is already up and running, so EntityElement of Entity should
                // be treated (added on demand) as the Enity information is added (ex. adding an entity element through the context menu)
                if (dicEntity[UID] == null)
                {
                    FSLogger.InfoC("[EntityCache AddEntity Info] Initialize entity cache: EntityUID(%d1) / EntityID(%s1)", UID, NoValue, NoValue, NoValue, NoValue, entity.ID);
                    dicEntity[UID] = entity;
                }
                else
                {
                    // An already filled entry is kept as it is and the new entity is dropped, yet
                    // the CheckForAddEntity call below still runs for this UID.
                    FSLogger.ErrorC("[EntityCache AddEntity Error] Failed to AddEntity: EntityUID(%d1) / EntityID(%s1)", UID, NoValue, NoValue, NoValue, NoValue, entity.ID);
                }
            }
            else
            {
                FSLogger.DebugC("[EntityCache AddEntity Debug] Add New Entity Cache: EntityUID(%d1) / EntityID(%s1)", UID, NoValue, NoValue, NoValue, NoValue, entity.ID);
                dicEntity[UID] = entity;
            }

            // Runs on every path, so the event handler is told about the UID even when the add was
            // refused.
            Singleton<CompEventHandler>.GetInstance().CheckForAddEntity(UID);
        }

        internal void UpdateEntity(int UID, Entity entity)
        {
            // An unknown UID is never inserted here, so an entity has to go through AddEntity
            // first. Updating a placeholder does fill it.
            if (dicEntity.ContainsKey(UID))
            {
                FSLogger.DebugC("[EntityCache UpdateEntity Debug] Update Entity Cache: EntityUID(%d1) / EntityID(%s1)", UID, NoValue, NoValue, NoValue, NoValue, entity.ID);
                dicEntity[UID] = entity;
                return;
            }

            FSLogger.ErrorC("[EntityCache UpdateEntity Error] Failed to UpdateEntity: EntityUID(%d1) / EntityID(%s1)", UID, NoValue, NoValue, NoValue, NoValue, entity.ID);
        }

        internal void DeleteEntity(int UID)
        {
            if (dicEntity.ContainsKey(UID))
            {
                // A placeholder is left in the map, so the UID still counts as known afterwards.
                // Once a filled entry is removed, a later AddEntity takes the "new entity" path.
                if (dicEntity[UID] != null)
                {
                    FSLogger.DebugC("[EntityCache DeleteEntity Debug] Delete Entity Cache: EntityUID(%d1) / EntityID(%s1)", UID, NoValue, NoValue, NoValue, NoValue, dicEntity[UID].ID);
                    dicEntity.Remove(UID);
                }
                else
                {
                    FSLogger.InfoC("[EntityCache DeleteEntity Info] Entity Cache is null: EntityUID(%d1)", UID);
                }
            }
            else
            {
                FSLogger.ErrorC("[EntityCache DeleteEntity Error] Failed to DeleteEntity: dicEntity do not contain EntityUID(%d1)", UID);
            }
        }

        internal void OnShow(string strUID)
        {
            Entity entity = GetEntity(strUID);
            if (entity == null)
            {
                FSLogger.ErrorC("[EntityCache OnShow Error] Failed to OnShow - No Entity: EntityUID(%s1)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID);
                return;
            }

            // OnShow and OnHide stop here when there is no current element. The focus and
            // selection methods below pass CurrentElement to the observer without this check.
            if (entity.CurrentElement == null)
            {
                FSLogger.ErrorC("[EntityCache OnShow Error] CurrentElement is null: EntityUID(%s1)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID);
                return;
            }

            // The handler and the post-condition run only when the pre-condition check returns
            // false. When it returns true, the call ends silently without a log.
            if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.OnShow, entity.CurrentElement) == false)
            {
                entity.OnShow();
                Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.OnShow, entity.CurrentElement);
                FSLogger.InfoC("[EntityCache OnShow Info] OnShow is called: EntityUID(%s1)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID);
            }
        }

        internal void OnHide(string strUID)
        {
            Entity entity = GetEntity(strUID);
            if (entity == null)
            {
                FSLogger.ErrorC("[EntityCache OnHide Error] Failed to OnHide - No Entity: EntityUID(%s1)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID);
                return;
            }

            if (entity.CurrentElement == null)
            {
                FSLogger.ErrorC("[EntityCache OnHide Error] CurrentElement is null: EntityUID(%s1)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID);
                return;
            }

            if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.OnHide, entity.CurrentElement) == false)
            {
                entity.OnHide();
                Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.OnHide, entity.CurrentElement);
                FSLogger.InfoC("[EntityCache OnHide Info] OnHide is called: EntityUID(%s1)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID);
            }
        }

        internal void OnFocused(string strUID, bool fromProxy = true)
        {
            Entity entity = GetEntity(strUID);
            if (entity == null)
            {
                // fromProxy only changes the log text, written as "T" or "F". It has no effect on
                // the handling.
                FSLogger.ErrorC("[EntityCache OnFocused Error] Failed to OnFocused - No Entity: EntityUID(%s1), FromProxy(%s2)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID, fromProxy ? "T" : "F");
                return;
            }

            if (!Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.OnFocused, entity.CurrentElement))
            {
                entity.OnFocused(entity.CurrentElement);
                Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.OnFocused, entity.CurrentElement);
                FSLogger.InfoC("[EntityCache OnFocused Info] OnFocused is called: EntityUID(%s1), FromProxy(%s2)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID, fromProxy ? "T" : "F");
            }
        }

        internal void OnUnfocused(string strUID)
        {
            Entity entity = GetEntity(strUID);
            if (entity == null)
            {
                FSLogger.ErrorC("[EntityCache OnUnfocused Error] Failed to OnUnfocused - No Entity: EntityUID(%s1)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID);
                return;
            }

            if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.OnUnfocused, entity.CurrentElement) == false)
            {
                entity.OnUnfocused(entity.CurrentElement);
                Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.OnUnfocused, entity.CurrentElement);
                FSLogger.InfoC("[EntityCache OnUnfocused Info] OnUnfocused is called: EntityUID(%s1)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID);
            }
        }

        internal bool OnSelected(string strUID)
        {
            Entity entity = GetEntity(strUID);
            if (entity == null)
            {
                FSLogger.ErrorC("[EntityCache OnSelected Error] Failed to OnSelected - No Entity: EntityUID(%s1)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID);
                return false;
            }

            // The result is false only when no entity is cached for the UID. A blocking
            // pre-condition still returns true, just as a handled selection does.
            if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.OnSelected, entity.CurrentElement))
            {
                return true;
            }

            entity.OnSelected(entity.CurrentElement);
            Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.OnSelected, entity.CurrentElement);
            FSLogger.InfoC("[EntityCache OnSelected Info] OnSelected is called: EntityUID(%s1)", NoValue, NoValue, NoValue, NoValue, NoValue, strUID);
            return true;
        }

        internal bool OnMenuSelected(string strUID, int index)
        {
            Entity entity = GetEntity(strUID);
            if (entity == null)
            {
                FSLogger.ErrorC("[EntityCache OnMenuSelected Error] Failed to OnMenuSelected - No Entity: EntityUID(%s1) / order(%d1)", index, NoValue, NoValue, NoValue, NoValue, strUID);
                return false;
            }

            if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.OnMenuSelected, entity.CurrentElement))
            {
                return true;
            }

            // index must be a valid position in the current element's Menu, and that element must
            // not be null. Otherwise the indexing throws after the pre-condition check has already
            // passed.
            entity.CurrentElement.Menu[index].OnSelected();
            Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.OnMenuSelected, entity.CurrentElement);
            FSLogger.InfoC("[EntityCache OnMenuSelected Info] OnMenuSelected is called: EntityUID(%s1) / order (%d1)", index, NoValue, NoValue, NoValue, NoValue, strUID);
            return true;
        }

        internal bool OnMove(string strUID, int from, int to)
        {
            Entity entity = GetEntity(strUID);
            if (entity == null)
            {
                FSLogger.ErrorC("[EntityCache OnMenuSelected Error] Failed to OnMenuSelected - No Entity: EntityUID(%s1) / from (%d1) / to (%d2)", from, to, NoValue, NoValue, NoValue, strUID);
                return false;
            }

            // Uses the same event type and the same return rule as OnMenuSelected: false only for
            // a missing entity, true otherwise.
            if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.OnMenuSelected, entity.CurrentElement))
            {
                return true;
            }

            // from and to are handed straight to the entity without any range check here.
            entity.OnMove(from, to);
            Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.OnMenuSelected, entity.CurrentElement);
            FSLogger.InfoC("[EntityCache OnMenuSelected Info] OnMenuSelected is called: EntityUID(%s1) / from (%d1) / from (%d2)", from, to, NoValue, NoValue, NoValue, strUID);
            return true;
        }

        internal Entity FocusEntity()
        {
            int UID = curFocusedUID;

            // A UID of 0 or less, including the initial -1, skips the lookup. A positive UID that
            // is missing or still a placeholder also ends at "Not found".
            if (UID > 0)
            {
                Entity entity = GetEntity(UID);

                if (entity != null)
                {
                    FSLogger.InfoC("Found %d1 - %s1", UID, NoValue, NoValue, NoValue, NoValue, entity.ID);
                    return entity;
                }
            }

            FSLogger.InfoC("Not found - curFocusedUID=%d1", UID);
            return null;
        }

        internal string GetEntityComponentID(string strUID)
        {
            // A whitespace-only UID also comes back null, so it is looked up through DBNotifier as
            // well. A non-numeric UID throws during parsing before any fallback.
            Entity entity = GetEntity(strUID);
            if (entity == null)
            {
                // The fallback asks DBNotifier with the raw string UID, which covers UIDs whose
                // entry is only a placeholder or is not cached at all.
                return Singleton<DBNotifier>.GetInstance().GetEntityComponentID(strUID);
            }
            else
            {
                return entity.ID;
            }
        }
        #endregion

        internal void SetFocusedID(int UID)
        {
            // Stored without checking the cache, so FocusEntity may later find nothing for this
            // UID.
            curFocusedUID = UID;
        }

        internal UseDoneImageHandler NotFoundEntityHandler = null;
    }
}
