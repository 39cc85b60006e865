/*
 * Wraps a shared NewPageModel so callers look up, add, update and remove tiles by entity, and logs
 * each change. Its main job is rebuilding a parent tile's children. UpdateViewModelChildren either
 * does this at once or queues the parent, and a 10 ms NUI timer then drains the queues in slices.
 * Sidebar parents go on syncUpdateParentEntity and are handled first. Other parents go on
 * asyncUpdateParentEntity and are handled until a key event is pending or the time budget runs
 * out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class PageModelManager : Singleton<PageModelManager>
    {
        /// <summary>
        /// Obtained once when the field is initialised. Every tile lookup and map change in this
        /// class goes through this instance.
        /// </summary>
        NewPageModel pageModel = NewPageModel.GetInstance();

        public Tile GetTile(Entity entity)
        {
            return pageModel.GetTile(entity);
        }

        public IReadOnlyList<Tile> GetChildren(Tile tile)
        {
            return pageModel.GetChildren(tile);
        }

        public void RemoveItem(Entity parent, Entity entity, bool tryNotify)
        {
            FSLogger.InfoC("RemoveViewModel [%s1]", entity?.ID);
            pageModel.RemoveItem(parent, entity, tryNotify);
        }

        /// <summary>
        /// Returns null when the page model could not create a tile. That is only logged, so
        /// callers must check the result.
        /// </summary>
        public Tile AddItem(Entity parent, Entity entity, bool tryNotify)
        {
            FSLogger.InfoC("AddViewModel [%s1] - [%s2]", parent?.ID, entity?.ID);
            Tile tile = pageModel.AddItem(parent, entity, tryNotify);
            if (tile == null)
            {
                FSLogger.ErrorC("Tile is null. Fail to addViewModel");
            }
            return tile;
        }

        public void UpdateItem(Entity entity, bool tryNotify)
        {
            FSLogger.InfoC("UpdateViewModel [%s1]", entity?.ID);
            pageModel.UpdateItem(entity, tryNotify);
        }

        public Entity GetEntity(Tile tile)
        {
            return pageModel.GetEntity(tile);
        }

        public void TryNotifyDataChanged(Tile tile)
        {
            pageModel.TryNotifyDataChanged(tile);
        }

        public delegate List<Entity> GetEntityChildList(Entity parent);
        /// <summary>
        /// Supplies a parent's child entities. If it is unset, every parent is treated as childless
        /// and gets an empty list in UpdateTileMap.
        /// </summary>
        public GetEntityChildList GetEntityChildren = null;

        /// <summary>
        /// The Contains checks in UpdateViewModelChildren keep a parent at most once per queue, but
        /// the same parent can sit in both queues.
        /// </summary>
        public Queue<Entity> syncUpdateParentEntity = new Queue<Entity>();
        public Queue<Entity> asyncUpdateParentEntity = new Queue<Entity>();

        /// <summary>
        /// Only the non-sidebar queue is cleared; queued sidebar parents still get processed.
        /// </summary>
        public void ClearUpdateParentEntity()
        {
            asyncUpdateParentEntity.Clear();
        }

        public void UpdateViewModelChildren(Entity parentEntity, bool isSidebar, bool sync, bool forcedSync = false)
        {
            if (parentEntity == null)
            {
                FSLogger.ErrorC("ParentEntity is null");
                return;
            }

            // The immediate path runs only when both queues are empty, so a direct rebuild never
            // overtakes queued parents; forcedSync skips that check. This path passes tryNotify
            // false, so no data-changed notification follows. For example, sync true with one
            // async parent already queued means this parent is queued too and the timer restarts.
            if ((sync && CheckUnLoaedViewModel() == false) || forcedSync)
            {
                UpateViewModelChildren(parentEntity, false);
            }
            else
            {
                if (isSidebar)
                {
                    if (syncUpdateParentEntity.Contains(parentEntity) == false)
                    {
                        syncUpdateParentEntity.Enqueue(parentEntity);
                    }
                }
                else
                {
                    if (asyncUpdateParentEntity.Contains(parentEntity) == false)
                    {
                        asyncUpdateParentEntity.Enqueue(parentEntity);
                    }
                }
                // With sync false the parent only waits in its queue until some later call starts
                // the timer.
                if (sync)
                {
                    StartUpdateViewModel();
                }
            }
        }


        private bool CheckUnLoaedViewModel()
        {
            if (syncUpdateParentEntity.Count == 0 && asyncUpdateParentEntity.Count == 0)
            {
                return false;
            }
            return true;
        }

        private Timer createVMTimer = null;

        public void StartUpdateViewModel()
        {
            if (CheckUnLoaedViewModel() == false)
            {
                return;
            }

            // The timer and its handler are created only once. Later calls stop and restart the
            // same timer rather than adding more handlers.
            if (createVMTimer == null)
            {
                createVMTimer = new Timer(10);
                // The tick's return value decides whether the NUI timer keeps firing: true repeats
                // after another 10 ms, false stops it.
                createVMTimer.Tick += (object source, Timer.TickEventArgs e) =>
                {
                    if (UpdateViewModelTick())
                    {
                        return true;
                    }
                    return false;
                };
            }
            createVMTimer.Stop();
            createVMTimer.Start();
        }

        /// <summary>
        /// Returns false once both queues are empty, which stops the timer. Returns true after
        /// breaking early so the next tick continues the work.
        /// </summary>
        public bool UpdateViewModelTick()
        {
            long enterTime = FSLogger.CurrentTime();

            bool isUpdatedViewPageModel = true;

            FSLogger.InfoC("UpdateViewModelTick Start");
            while (true)
            {
                if (CheckUnLoaedViewModel() == false)
                {
                    return false;
                }

                if (syncUpdateParentEntity.Count > 0)
                {
                    // The sidebar queue is drained in full within one tick, ignoring both the
                    // key-event check and the time budget.
                    UpateViewModelChildren(syncUpdateParentEntity.Dequeue(), true);
                }
                else
                {
                    // While the window has focus and a key event is still pending, the loop yields
                    // so input handling is not delayed by model building.
                    if (CurrentState.WindowFocused)
                    {
                        isUpdatedViewPageModel = Tizen.TV.Service.ViewPlugin.Common.KeyChecker.GetInstance().CheckNotArrivedKeyEvent();
                        if (isUpdatedViewPageModel)
                        {
                            FSLogger.InfoC("Break UpdateViewModelTick. CheckNotArrivedKeyEvent");
                            break;
                        }
                    }

                    if (asyncUpdateParentEntity.Count > 0)
                    {
                        UpateViewModelChildren(asyncUpdateParentEntity.Dequeue(), true);
                    }

                    // The budget is checked only after a parent is processed, so one large parent
                    // can run past it.
                    if (FSLogger.CurrentTime() - enterTime > 100000) // 100 ms Over
                    {
                        FSLogger.InfoC("Break UpdateViewModelTick. 100ms over");
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Each child entity that already has a tile is updated; the others are added under the
        /// parent. Children whose add fails are left out. The kept tiles, in the delegate's order,
        /// are passed to UpdateTileMap, and the parent is notified only when tryNotify is set (the
        /// timer path).
        /// </summary>
        private void UpateViewModelChildren(Entity parentEntity, bool tryNotify)
        {
            FSLogger.InfoC("parent[%s1]", parentEntity?.ID);
            // A parent without a tile is skipped silently. It has already been dequeued, so it is
            // not retried.
            Tile parentTile = GetTile(parentEntity);
            if (parentTile != null)
            {
                FSLogger.InfoC("start - parentID[%s1]", parentTile?.ID);

                List<Tile> listArgs = new List<Tile>();

                List<Entity> childList = GetEntityChildren?.Invoke(parentEntity) ?? new List<Entity>();
                for (int i = 0; i < childList.Count; i++)
                {
                    FSLogger.InfoC("[%d1]child - [%s1]", i, childList[i]?.ID);
                    Tile childTile = GetTile(childList[i]);
                    if (childTile != null)
                    {
                        UpdateItem(childList[i], false);
                        listArgs.Add(childTile);
                    }
                    else
                    {
                        Tile newTile = AddItem(parentEntity, childList[i], false);
                        if (newTile != null)
                        {
                            listArgs.Add(newTile);
                        }
                    }
                }
                pageModel.UpdateTileMap(parentTile, listArgs);
                if (tryNotify)
                {
                    TryNotifyDataChanged(parentTile);
                }
                FSLogger.InfoC("END - parentID[%s1]", parentTile?.ID);
            }
        }

        /// <summary>
        /// Unlike UpateViewModelChildren, this only keeps children that already have tiles. It adds
        /// or updates none of them and sends no notification.
        /// </summary>
        public void UpdateTileMap(Entity parentEntity, List<Entity> childList)
        {
            if (childList == null)
            {
                FSLogger.ErrorC("ChildList is null [%s1]", parentEntity?.ID);
                return;
            }

            Tile parentTile = GetTile(parentEntity);
            if(parentTile != null)
            {
                List<Tile> tileChildList = new List<Tile>();

                for (int i = 0; i < childList.Count; i++)
                {
                    Tile oldTileChilde = GetTile(childList[i]);

                    if (oldTileChilde != null)
                    {
                        tileChildList.Add(oldTileChilde);
                    }
                }

                pageModel.UpdateTileMap(parentTile, tileChildList);
            }
        }
    }
}
