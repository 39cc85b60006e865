/*
 * Preloads trees of entities one root at a time, walking each tree breadth-first through a queue
 * of parents. For each parent it requests child nodes from RequestManager and compares them with
 * the children recorded in the shared entity map. RequestPreloadingModel decides whether
 * preloading runs and queues the roots not yet complete, StartPrealoading takes the next root, and
 * PreloadingModel advances the walk and reposts itself until the queue drains. UpdateCompletedRoot
 * lets callers invalidate a root, which aborts the walk and either swaps in a replacement or arms
 * a 10-second retry timer.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA2.BPI;
using Tizen.TV.Service.ViewPlugin.Common;

using Timer = Tizen.NUI.Timer;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class PreloadingManager
    {
        /// <summary>
        /// Values 2 and 4 match the access modes that RequestPreloadingModel treats as a memory
        /// warning.
        /// </summary>
        enum MemoryState
        {
            NORMAL = 1,
            SOFT_WARNING = 2,
            HARD_WARNING = 4,
        };

        enum FSDMMemory
        {
            LOW = 0,
            FULL = 1
        };

        private RequestManager rm = RequestManager.GetInstance();
        /// <summary>
        /// Null while no walk is active; PreloadingModel returns at once in that state, and
        /// StartPrealoading recreates it.
        /// </summary>
        private Queue<Entity> requestedItemsQ = null;
        private Queue<Entity> rootParentQ = new Queue<Entity>();
        /// <summary>
        /// Holds the caller's own list, so the Remove and Add in UpdateCompletedRoot change that
        /// list too.
        /// </summary>
        private List<Entity> requestedRootParents = null;
        private bool preloading = false;
        private Entity currentLoadingParent = null;
        private Entity currentRoot = null;
        private Timer updateTimer = null;
        /// <summary>
        /// Roots whose whole tree finished loading; they are skipped when roots are queued again.
        /// </summary>
        private List < Entity > completedRootList = new List<Entity>();
        private IReadOnlyDictionary<Entity, List<Entity>> entityMap = null;
        internal PreloadingManager(IReadOnlyDictionary<Entity, List<Entity>> entityMap)
        {
            this.entityMap = entityMap;
            // 10000 ms; it is started only from UpdateCompletedRoot and stopped on every
            // RequestPreloadingModel call.
            updateTimer = new Timer(10000);
            updateTimer.Tick += UpdateTimerTick;
        }
        private bool UpdateTimerTick(object source, Timer.TickEventArgs e)
        {
            if (preloading)
            {
                FSLogger.Info("RequestPreloadingModel");
                RequestPreloadingModel(requestedRootParents, true);
            }
            // Returning false stops the timer, so each Start yields a single retry.
            return false;
        }
        internal void PreloadingModel(bool firstRequest=false)
        {
            if (requestedItemsQ == null) return;
            if (preloading == false) return;

            if (currentLoadingParent != null)
            {
                // Number of child nodes RequestManager knows for the parent; this is 0 when it has
                // none or returns null.
                int realCount = rm.GetNodes(currentLoadingParent)?.Count ?? 0;
                if (currentLoadingParent != null && realCount > 0)
                {
                    entityMap.TryGetValue(currentLoadingParent, out List<Entity> children);
                    int itemCount = children?.Count ?? 0;

                    // Children are still arriving, for example 5 nodes but only 3 mapped children.
                    // The first call for this parent asks for EXISTING and ADJACENT children, and
                    // the walk then waits here until a later call re-checks the counts.
                    if (realCount > itemCount)
                    {
                        if (firstRequest)
                        {
                            FSLogger.Debug("Request Child = %s1", currentLoadingParent.ID);
                            rm.RequestChild(currentLoadingParent, RequestType.EXISTING);
                            rm.RequestChild(currentLoadingParent, RequestType.ADJACENT);
                        }
                        return;
                    }
                    else if (realCount == itemCount)
                    {
                        // Children are queued only on an exact match; if the map holds more
                        // children than the node count, this parent's subtree is not walked.
                        foreach (var item in children)
                        {
                            requestedItemsQ.Enqueue(item);
                        }
                    }
                }
                currentLoadingParent = null;
            }

            if (currentLoadingParent == null)
            {
                if (requestedItemsQ.Count > 0)
                {
                    // Entities with no child nodes are discarded, so only parents with something
                    // to load become current.
                    while (requestedItemsQ.Count > 0)
                    {
                        Entity item = requestedItemsQ.Dequeue();
                        int realCount = rm.GetNodes(item)?.Count ?? 0;
                        if (realCount > 0)
                        {
                            currentLoadingParent = item;
                            break;
                        }
                    }

                    if (currentLoadingParent != null)
                    {
                        // The next parent is handled from a posted event rather than by direct
                        // recursion, with firstRequest set so that its children get requested.
                        FSEventManager.Send<FSEventManager.Object>(o =>
                        {
                            PreloadingModel(true);
                        }, null, FSEventManager.Priority.NORMAL);
                        return;
                    }
                }
            }

            // Reached once the queue is empty: the current root is recorded as complete and the
            // next queued root, if any, starts.
            StopPreloading();
            UpdateCompletedRoot(currentRoot, null, true);
            StartPrealoading();
            return;
        }

        internal bool CheckPreloadingStatus(Entity parent)
        {
            // True only while preloading and the given parent is the one the walk is waiting on.
            return (preloading == true && parent != null && parent == currentLoadingParent);
        }

        internal void UpdateCompletedRoot(Entity root, Entity replaceRoot, bool completed)
        {
            if(root == null)
                return;

            FSLogger.Debug("root = %s1, replaceRoot = %s2, complted = %s3", root?.ID, replaceRoot?.ID, completed?"TRUE":"FALSE");
            if (completed == true)
            {
                if(completedRootList.Contains(root)==false)
                {
                    FSLogger.Info("Add. root = %s1, completed = %s2", root.ID, completed ? "TRUE" : "FALSE");
                    completedRootList.Add(root);
                }
            }
            else
            {
                if (completedRootList.Contains(root) == true)
                {
                    FSLogger.Info("Remove. root = %s1, completed = %s2", root.ID, completed ? "TRUE" : "FALSE");
                    completedRootList.Remove(root);
                }
                // Invalidating a root that belongs to the running request aborts the walk and
                // drops every pending root.
                if ( preloading == true && requestedRootParents?.Contains(root) == true)
                {
                    StopPreloading();
                    rootParentQ.Clear();
                    // With a replacement the list is updated but the timer stays stopped, so
                    // nothing restarts automatically. Without one, the timer restarts and retries
                    // the same list after 10 seconds.
                    if (replaceRoot != null)
                    {
                        requestedRootParents.Remove(root);
                        requestedRootParents.Add(replaceRoot);
                        updateTimer.Stop();
                    }
                    else
                    {
                        updateTimer.Stop();
                        updateTimer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the preloading flag, the root queue and the timer unchanged; only the current
        /// walk is discarded.
        /// </summary>
        internal void StopPreloading()
        {
            FSLogger.CheckTimeInfo(@"PreloadingModel - END");
            requestedItemsQ?.Clear();
            requestedItemsQ = null;
            currentLoadingParent = null;
        }
        private void StartPrealoading()
        {
            if (rootParentQ.Count > 0)
            {
                if (requestedItemsQ == null)
                {
                    requestedItemsQ = new Queue<Entity>();
                }
                requestedItemsQ.Clear();
                currentLoadingParent = null;

                // Exactly one root is walked at a time; the rest wait in rootParentQ.
                Entity root = rootParentQ.Dequeue();
                if (root != null)
                {
                    currentRoot = root;
                    requestedItemsQ.Enqueue(root);
                    FSLogger.CheckTimeInfo(@"PreloadingModel - %s1 START", root.ID);
                    PreloadingModel(true);
                }
            }
        }
        internal void RequestPreloadingModel(List<Entity> parents, bool start)
        {
            updateTimer.Stop();
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CONFIG_KEY_OPTIMAL_MEMORY, out int accessMode);
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.PARTNER_KEY_API_PRE_LOADING, out int preloadEnable);

            // Access mode 2 or 4 counts as a memory warning. A preload key of 1 or either warning
            // stops preloading, and a warning also forgets the completed roots.
            bool forOptimalMemory = (accessMode == 4 || accessMode == 2);
            bool forPreLoading = (preloadEnable == 1);
            preloading = start;
            if (preloading == true && forPreLoading == false && forOptimalMemory == false)
            {
                // A null or empty list returns here with preloading set but nothing queued.
                if ((parents?.Count ?? 0) <= 0) return;
                requestedRootParents = parents;

                rootParentQ.Clear();

                FSLogger.Debug("CompletedRootList Count : %d1", completedRootList.Count);
                // For example, 6 completed roots against 4 requested parents clears the list, so
                // every parent is queued again.
                if (completedRootList.Count >parents.Count)
                    completedRootList.Clear();

                foreach (var item in parents)
                {
                    if(completedRootList.Contains(item))
                        continue;
                    else
                        rootParentQ.Enqueue(item);
                }
                StartPrealoading();
            }
            else
            {
                StopPreloading();
                requestedRootParents = null;
                rootParentQ.Clear();
                if (forOptimalMemory == true)
                {
                    completedRootList.Clear();
                }
            }
        }
    }
}
