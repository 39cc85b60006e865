/*
 * Tracks the entities of the settings view and turns entity events into calls on those entities. A
 * per-instance dictionary maps each entity ID to its entity and parent, and a static list holds
 * parsed data for setting-layer entities in display order, hidden ones included. The constructor
 * subscribes six handlers to EventMgr's singleton and OnEnd removes them. Each handler acts only
 * while the view type is the setting view, and all but the move handler put the entity call
 * between an EntityObserver precondition check and a postcondition record. OnStart appends and
 * announces entities, OnUpdate refreshes them against LastTimeItem snapshots, and the move methods
 * convert positions between visible-only and raw list indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Instance creates one shared object on demand, but the constructor is public, so every extra
    /// instance gets its own dictionary and its own event subscriptions while sharing the static
    /// entity list.
    /// </summary>
    class EntityMgr
    {
        /// <summary>
        /// Returns null for a null entity or ID. If the ID is already registered, the stored entry
        /// is neither replaced nor returned; the caller gets a new EntityParentInfo that was never
        /// filled in or stored, so the first registration wins.
        /// </summary>
        public EntityParentInfo OnCreateDictionary(Entity entity, object parent)
        {
            if (entity == null || entity.ID == null)
            {
                CommLogger.Error("Entity is null!");
                return null;
            }

            EntityParentInfo parentInfo = new EntityParentInfo();

            if(! dictionary.ContainsKey(entity.ID))
            {
                parentInfo.entity = entity;
                parentInfo.parent = parent;
                dictionary.Add(entity.ID, parentInfo);
            }

            return parentInfo;
        }

        /// <summary>
        /// Returns the registered entry for the entity's ID, or null for a null entity or ID, an
        /// empty dictionary or an unknown ID, logging a different message for each case.
        /// </summary>
        public EntityParentInfo OnGetInfo(Entity entity)
        {
            if (entity == null || entity.ID == null)
            {
                CommLogger.Error("Entity is null!");
                return null;
            }

            if(dictionary.Count == 0)
            {
                CommLogger.Error("dictionary is error!");
                return null;
            }

            if(dictionary.ContainsKey(entity.ID))
                return dictionary[entity.ID];

            CommLogger.Error("Not contains the key " + entity.ID + "!");
            return null;
        }

        /// <summary>
        /// Keyed by entity ID; OnCreateDictionary fills it and OnEntityMove reads it to find an
        /// entity's parent, and nothing shown removes entries.
        /// </summary>
        private Dictionary<String, EntityParentInfo> dictionary = new Dictionary<String, EntityParentInfo>();
        /// <summary>
        /// Holds the entity object itself, not an ID; the focus handler sets it before the
        /// precondition check, and nothing here clears it on unfocus.
        /// </summary>
        public Entity FocusedEntityId { get; set; } = null;
        /// <summary>
        /// Set together with isSelectedItem by OnEntitySelected before its precondition check, so
        /// they record the selection even when the observer stops the handler.
        /// </summary>
        private String selectedItemId = null;
        private bool isSelectedItem = false;
        private int itemCount { get; set; } = 0;

        /// <summary>
        /// Static and so shared by every instance; its order comes from OnStart appends and
        /// OnMoveItem reorders, and it keeps invisible entities, which is why the index helpers
        /// skip or count by Visible.
        /// </summary>
        static private List<EntityData> entityDataList = new List<EntityData>();

        static private EntityMgr instance = null;

        /// <summary>
        /// Adding the handlers here means each new instance adds another set of subscriptions;
        /// OnEnd on the same instance is needed to take them off.
        /// </summary>
        public EntityMgr()
        {
            EventMgr.Instance.EntityShowHandlerEvent += new EventMgr.EntityShowHandler(OnEntityShow);
            EventMgr.Instance.EntityHideHandlerEvent += new EventMgr.EntityHideHandler(OnEntityHide);
            EventMgr.Instance.EntityFocusedHandlerEvent += new EventMgr.EntityFocusedHandler(OnEntityFocus);
            EventMgr.Instance.EntityUnFocusedHandlerEvent += new EventMgr.EntityUnFocusedHandler(OnEntityUnFocus);
            EventMgr.Instance.EntitySelectedHandlerEvent += new EventMgr.EntitySelectedHandler(OnEntitySelected);
            EventMgr.Instance.EntityMoveHandlerEvent += new EventMgr.EntityMoveHandler(OnEntityMove);
        }

        /// <summary>
        /// Plays the localized move-completed voice guide, only when TTS is on, using the culture
        /// set on the text resources.
        /// </summary>
        void PlayMoveComplete()
        {
            if (!EnviromentCheck.IsTtsOn())
                return;

            string moveVoice = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_EDEN_MOVE_COMPLETED", VirtualRemoteTextResources.Resources.Culture);

            TTSHelper.Instance.PlayVoiceGuide(moveVoice);
        }

        /// <summary>
        /// from and to are positions among visible entries, as findIndex(int) reads them; the
        /// parent receives raw list indices. Example: list [A visible, B hidden, C visible, D
        /// visible], from 1 and to 2 map to raw 2 (C) and 3 (D), so parent.OnMove(2, 3) is called.
        /// </summary>
        private void OnEntityMove(Entity entity, int from, int to)
        {
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SETTING)
                return;

            if (entity == null || entity?.ID == null)
            {
                CommLogger.Error("[MOVE]: entity is error!");
                return;
            }

            EntityParentInfo info = OnGetInfo(entity);
            if (info == null)
            {
                CommLogger.Error("[MOVE]: Info get null!");
                return;
            }

            // The parent was stored as object; this cast throws InvalidCastException if it was
            // registered with a non-Entity value.
            Entity parent = (Entity)info.parent;
            if (parent == null || parent?.ID == null)
            {
                CommLogger.Error("[MOVE]: parent is error!");
                return;
            }

            int ori_from = findIndex(from);
            int ori_to = findIndex(to);

            if ( ori_from == -1 || ori_to == -1)
            {
                CommLogger.Error(string.Format("Error index: {0}, {1}, dont move!", ori_from, ori_to));
                return;
            }

            // The voice guide is started before the move is dispatched to the parent.
            PlayMoveComplete();

            // In light-home mode the OnMove call is passed to FSEventManager.Send as a callback
            // instead of being called directly; the same split appears in the show, focus and
            // unfocus handlers.
            if (FSSystemProperty.IsLightHome)
            {
                FSEventManager.Send<FSEventManager.Object>(o =>
                {
                    CommLogger.Error(string.Format("[MOVE]: {0}, {1}, Entity.Move({2}, {3}, {4}, {5})", parent?.ID, entity.ID, from, to, ori_from, ori_to));
                    parent?.OnMove(ori_from, ori_to);
                });
            }
            else
            {
                CommLogger.Error(string.Format("[MOVE]: {0}, Entity.Move({1}, {2}, {3}, {4})", entity.ID, from, to, ori_from, ori_to));
                parent?.OnMove(ori_from, ori_to);
            }
        }

        private void OnEntityShow(Entity entity)
        {            
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SETTING)
                return;

            CommLogger.Error("Entity.Show");

            // A true result from CheckPreCondition means the event is skipped, so OnShow is not
            // called and no postcondition is recorded.
            if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.Show, entity?.CurrentElement))
                return;

            if (FSSystemProperty.IsLightHome)
            {
                FSEventManager.Send<FSEventManager.Object>(o =>
                {
                    entity?.OnShow();
                });
            }
            else
            {
                entity?.OnShow();
            }

            // The postcondition is recorded as soon as the call or the Send hand-off returns.
            Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.Show, entity?.CurrentElement);
        }

        private void OnEntityHide(Entity entity)
        {
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SETTING)
                return;

            CommLogger.Error("Entity.Show");

            if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.Hide, entity?.CurrentElement))
                return;

            // Unlike show, focus and unfocus, hide always calls the entity directly, with no
            // light-home branch.
            entity?.OnHide();
            Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.Hide, entity?.CurrentElement);
        }

        private void OnEntityFocus(Entity entity)
        {
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SETTING)
                return;
            
            // Stored before the gate checks below, so the focused entity is updated even if the
            // observer blocks the event.
            FocusedEntityId = entity;
            CommLogger.Error(string.Format("Entity.Focused {0}", FocusedEntityId));

            if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.Focused, entity?.CurrentElement))
                return;

            if (FSSystemProperty.IsLightHome)
            {
                FSEventManager.Send<FSEventManager.Object>(o =>
                {
                    entity?.OnFocused(entity?.CurrentElement);
                });
            }
            else
            {
                entity?.OnFocused(entity?.CurrentElement);
            }

            Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.Focused, entity?.CurrentElement);
        }

        private void OnEntityUnFocus(Entity entity)
        {
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SETTING)
                return;

            CommLogger.Error("Entity.Unfocused");

            if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.Unfocused, entity?.CurrentElement))
                return;

            if (FSSystemProperty.IsLightHome)
            {
                FSEventManager.Send<FSEventManager.Object>(o =>
                {
                    entity?.OnUnfocused(entity?.CurrentElement);
                });
            }
            else
            {
                entity?.OnUnfocused(entity?.CurrentElement);
            }

            Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.Unfocused, entity?.CurrentElement);
        }

        private void OnEntitySelected(Entity entity)
        {
            // The view type is logged before the gate, so selections in other views still leave a
            // log line.
            CommLogger.Error(string.Format("{0}", ViewTypes.viewType));

            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SETTING)
                return;

            selectedItemId = entity.ID;
            isSelectedItem = true;
            CommLogger.Error("Entity.Selected: " + selectedItemId);

            if (Singleton<EntityObserver>.GetInstance().CheckPreCondition(EntityEventType.Selected, entity?.CurrentElement))
            {
                CommLogger.Error("Error return!!");
                return;
            }

            // Without a current element neither OnSelected nor the postcondition runs, though the
            // selection fields above are already set.
            if (entity?.CurrentElement != null)
            {
                CommLogger.Error("Entity.CurrentElement.Selected: " + entity?.CurrentElement?.UIJson);
                entity?.OnSelected(entity?.CurrentElement);

                Singleton<EntityObserver>.GetInstance().SetPostCondition(EntityEventType.Selected, entity?.CurrentElement);
            }
        }

        /// <summary>
        /// Counts visible entries before the first matching ID. Example: [A visible, B hidden, C
        /// visible] gives C index 1; a hidden entity gets the number of visible entries before it,
        /// so B also gets 1. Returns -1 for a null entity or ID, or when no entry matches.
        /// </summary>
        public int GetIndexFromOriginalList(Entity entity)
        {
            if (entity == null || entity.ID == null)
            {
                CommLogger.Error("Null entity!");
                return -1;
            }

            int idx = 0;
            for (int i = 0; i < entityDataList?.Count; ++ i)
            {
                if (entityDataList[i].entity.ID == entity.ID)
                {
                    return idx;
                }
                if(entityDataList[i].entity.Visible)
                {
                    ++ idx;
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns null when the entity or its current element is null, or when the current
        /// element's UI JSON is empty or marked with the Config type; a null UIJson passes and is
        /// parsed.
        /// </summary>
        private EntityData ParseEntity(Entity entity)
        {
            if(entity == null || entity.CurrentElement == null)
            {
                CommLogger.Error("Current Element or entity is null!!");
                return null;
            }

            if(entity.CurrentElement.UIJson != null &&
               (entity.CurrentElement.UIJson.Contains("\"type\": \"Config\"") ||
               entity.CurrentElement.UIJson == ""))
            {
                CommLogger.Error("Current Element have nothing in UiJson!!");
                return null;
            }

            EntityData entityData = new EntityData();
            entityData.entity = entity;
            entityData.currentData = new UIData();
            EntityParse.ParseElment(entity.CurrentElement, ref entityData.currentData);
            entityData.UiDataList = new List<UIData>();

            // Elements that fail to parse are left out of UiDataList, but currentIndex stays an
            // index into Elements, so the two can differ: Elements [e0 fails, e1 current] gives
            // one list item and currentIndex 1. If the current element is not in Elements,
            // currentIndex keeps its default.
            for(int i = 0; i < entity.Elements.Length; ++ i)
            {
                UIData data = new UIData();
                if (!EntityParse.ParseElment(entity.Elements[i], ref data))
                    continue;

                entityData.UiDataList.Add(data);

                if (entity.Elements[i] == entity.CurrentElement)
                {
                    entityData.currentIndex = i;
                }
            }

            return entityData;
        }

        /// <summary>
        /// Only IDs containing either setting-layer marker are handled. Each call appends, with no
        /// check for an ID already in the list, and listeners are told through
        /// OnUpdateSettingListEvent.
        /// </summary>
        public void OnStart(Entity entity)
        {
            CommLogger.Error("===================================== START " + entity.ID + "====================================");
            if (entity?.ID.Contains("s/setting.layer.") == true || entity?.ID.Contains("s/hotel.setting.layer.") == true)
            {
                EntityData entityData = ParseEntity(entity);
                if (entityData != null)
                {   
                    CommLogger.Error(string.Format("[VISIBLE]: Added Item {0}, {1}", entity.ID, entity.Visible));
                    entityDataList.Add(entityData);
                    CommLogger.Error(string.Format("{0}", entityDataList.Count));
                    EventMgr.Instance.OnUpdateSettingListEvent(entityData);
                }

                // The snapshot is recorded even when parsing returned null, with empty UI JSON,
                // element count 0 and the final flag true, which OnUpdate's own snapshots set to
                // false.
                LastTimeItem.Instance.OnSet(entity.ID, "", entity.Visible, 0, true);
            }
        }

        /// <summary>
        /// Maps a position among visible entries to a raw index. Example: [A visible, B hidden, C
        /// visible] with index 1 returns 2. Returns 0 for an index outside 0 to Count-1 and -1 when
        /// fewer visible entries exist; null entries and those with Visible false are skipped, but
        /// an entry whose entity is null is counted.
        /// </summary>
        private int findIndex(int index)
        {
            int idx = 0;
            if (index < 0 || index >= entityDataList?.Count)
            {
                CommLogger.Error("Index Error, Please check setting list!");
                return 0;
            }    

            for (int i = 0; i < entityDataList?.Count; ++i)
            {
                EntityData ed = entityDataList[i];
                if (ed == null || ed.entity?.Visible == false)
                    continue;

                if (idx == index)
                    return i;

                ++idx;
            }

            return -1;
        }

        /// <summary>
        /// Returns the first raw index with the same ID, or -1 when the entity is null or absent.
        /// </summary>
        private int findIndex(Entity entity)
        {
            int res = -1;
            if(entity != null)
            {
                for(int i=0; i< entityDataList?.Count; ++i)
                {
                    if(entityDataList[i]?.entity?.ID == entity?.ID)
                    {
                        res = i;
                        break;
                    }    
                }
            }

            return res;
        }

        private void PrintEDList()
        {
            CommLogger.Info("[MOVEITEM]: ------------------------------------------");
            for (int i = 0; i < EntityDataList.Count; ++i)
            {
                EntityData ed = EntityDataList[i];
                CommLogger.Info(string.Format("[MOVEITEM]: {0}: {1}, {2}", i, ed.entity.ID, ed.entity.Visible));
            }
            CommLogger.Info("[MOVEITEM]: ------------------------------------------");
        }
        /// <summary>
        /// Moves current to sit right after previous in the raw list. A null or unknown previous
        /// gives preIdx -1, so current moves to the front. The move event is raised before the
        /// same-index check, so listeners hear it even when nothing is reordered.
        /// </summary>
        public void OnMoveItem(Entity parent, Entity current, Entity previous)
        {
            CommLogger.Error("[MOVEITEM]: OnMoveItem: " + parent?.ID +  ", " + current?.ID + ", " + previous?.ID);

            if (parent == null || current == null)
            {
                CommLogger.Error("[MOVEITEM]: error!");
                return;
            }

            int curIdx = findIndex(current);
            int preIdx = findIndex(previous);

            if(curIdx == -1)
            {
                CommLogger.Error("[MOVEITEM]: Wrong index!");
                return;
            }
            EventMgr.Instance.OnMoveEntityEvent(current, previous);

            if (preIdx == curIdx)
            {
                CommLogger.Error(string.Format("[MOVEITEM]: Wrong index! {0}, {1}", preIdx, curIdx));
                return;
            }

            CommLogger.Error(string.Format("[MOVEITEM]: Pre: {0}, Cur: {1}", preIdx, curIdx));

            PrintEDList();
            // The entry is first inserted at its new place, then the old copy is removed; if the
            // copy went in before the original, the original shifted up one. Example: [A,B,C,D],
            // current D (3), previous A (0): insert at 1 gives [A,D,B,C,D], remove at 4 gives
            // [A,D,B,C]. Current A (0), previous C (2): insert at 3, remove at 0 gives [B,C,A,D].
            entityDataList.Insert(preIdx + 1, entityDataList[curIdx]);
            CommLogger.Error(string.Format("[MOVEITEM]: Insert {0} at: {1}", curIdx, preIdx + 1));

            if (curIdx > preIdx)
            {
                EntityData ed = entityDataList[curIdx + 1];
                CommLogger.Error(string.Format("[MOVEITEM]: Remove at: {0}, {1}", curIdx + 1, ed.entity.ID));
                entityDataList.RemoveAt(curIdx + 1);
            }
            else
            {
                EntityData ed = entityDataList[curIdx];
                CommLogger.Error(string.Format("[MOVEITEM]: Remove at: {0}, {1}", curIdx, ed.entity.ID));
                entityDataList.RemoveAt(curIdx);
            }

            PrintEDList();
        }

        /// <summary>
        /// Refreshes the first list entry with the entity's ID, keeping the same EntityData object
        /// in the list and overwriting its fields. If parsing fails, the entry and the snapshot are
        /// both left unchanged.
        /// </summary>
        public void OnUpdate(Entity entity)
        {
            if(entityDataList == null)
            {
                return;
            }
            
            if (entity?.ID.Contains("s/setting.layer.") == true || entity?.ID.Contains("s/hotel.setting.layer.") == true)
            {
                int idx = 0;
                foreach(EntityData ed in entityDataList)
                {
                    if(ed != null && ed?.entity?.ID == entity.ID)
                    {    
                        EntityData entityData = ParseEntity(entity);
                        if(entityData != null)
                        {
                            // idx is the raw list index, hidden entries included.
                            entityData.currentEntityIndex = idx;
                            ed.currentEntityIndex = idx;
                            ed.currentIndex = entityData.currentIndex;
                            ed.entity = entity;
                            ed.currentData = entityData.currentData;
                            ed.UiDataList = entityData.UiDataList;

                            LastTimeItemInfo info = LastTimeItem.Instance.OnGet(entity.ID);
                            if(info != null)
                            {
                                CommLogger.Error(string.Format("[VISIBLE]: LastItem Added: {0}", info.isAdd));

                                // A content update is raised when the stored UI JSON or element
                                // count differs from the entity's current values.
                                if(info.UiJson != entity.CurrentElement.UIJson || !(info.ElementsCount == entity.Elements.Length))
                                {
                                    EventMgr.Instance.OnEntityUpdateEvent(entityData);
                                    CommLogger.Error("[VISIBLE]: UpdateItem: update! " + entity.ID);
                                }

                                // The boolean passed is the previous visibility: true when the
                                // entity was visible and is now hidden (logged as REMOVE), false
                                // when it becomes visible (logged as ADD).
                                if (info.Visible != entity.Visible)
                                {
                                    if (info.Visible == true)
                                    {
                                        CommLogger.Error("[VISIBLE]: REMOVE " + entityData.entity.ID);
                                        EventMgr.Instance.OnEntityUpdateVisibleHandlerEvent(entityData, true);
                                    }
                                    else
                                    {
                                        CommLogger.Error("[VISIBLE]: ADD " + entityData.entity.ID);
                                        EventMgr.Instance.OnEntityUpdateVisibleHandlerEvent(entityData, false);
                                    }

                                    CommLogger.Error(string.Format("[VISIBLE]:UpdateItem: update Visible! {0} : {1}", entity.ID, entity.Visible));
                                }
                                else
                                {
                                    CommLogger.Error("[VISIBLE]: UpdateItem: don't need update Visible! " + entity.ID);
                                }
                            }
                            else
                            {
                                // With no stored snapshot, an update is always raised.
                                EventMgr.Instance.OnEntityUpdateEvent(entityData);
                                CommLogger.Error("[VISIBLE]: UpdateItem: update! " + entity.ID);
                            }

                            // The snapshot is saved after the events, so the next update compares
                            // against what was just reported.
                            LastTimeItem.Instance.OnSet(entity.ID, entity.CurrentElement.UIJson, entity.Visible, entity.Elements.Length, false);
                        }

                        break;
                    }

                    ++idx;
                }
            }
        }

        /// <summary>
        /// Delegate equality compares target and method, so these new delegates match and remove
        /// the ones added in the constructor; the dictionary and list are left as they are.
        /// </summary>
        public void OnEnd()
        {
            EventMgr.Instance.EntityShowHandlerEvent -= new EventMgr.EntityShowHandler(OnEntityShow);
            EventMgr.Instance.EntityHideHandlerEvent -= new EventMgr.EntityHideHandler(OnEntityHide);
            EventMgr.Instance.EntityFocusedHandlerEvent -= new EventMgr.EntityFocusedHandler(OnEntityFocus);
            EventMgr.Instance.EntityUnFocusedHandlerEvent -= new EventMgr.EntityUnFocusedHandler(OnEntityUnFocus);
            EventMgr.Instance.EntitySelectedHandlerEvent -= new EventMgr.EntitySelectedHandler(OnEntitySelected);
            EventMgr.Instance.EntityMoveHandlerEvent -= new EventMgr.EntityMoveHandler(OnEntityMove);
        }

        /// <summary>
        /// Created on first get. Setting null makes the next get build a new instance, which
        /// subscribes again; the old one keeps its subscriptions unless OnEnd was called on it.
        /// </summary>
        public static EntityMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EntityMgr();
                }
                return instance;
            }

            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Returns the static list itself, so changes made by callers affect every index lookup
        /// here.
        /// </summary>
        public List<EntityData> EntityDataList
        {
            get
            {
                return entityDataList;
            }
        }
    }
}
