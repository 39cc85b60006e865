 /*
  * Keeps a component's children in step with the ordered ID list its ComponentCache returns, by
  * creating, removing, reloading and reordering child components so that listComponent and the
  * platform nodes follow that order. Load does this synchronously, or passes first-time creation
  * to RequestCreateSubComponents. That method picks the shared thread pool, a separate thread, or
  * a worker task whose result is posted back to the main thread as an event. LoadAndUpdateAsync
  * does a similar pass with timed pauses. Posted batches wait in the static listObj, so across all
  * instances one batch is added at a time. ticketToAddNewComponent goes up on every addition,
  * which lets a batch being added in slices notice that the list changed under it.
  */
 using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    using Tizen.TV.Service.CoBA.Common;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading;
    using global::System.Threading.Tasks;

    /// <summary>
    /// Owned by one Component, m_component, whose children it manages. Subclasses can hook
    /// OnAddComponent and override Alloc and the public Load.
    /// </summary>
    public class ComponentControl
    {
        /// <summary>
        /// An ID starting with this prefix is replaced in ReplaceSection by the cached child IDs of
        /// the component named after it. For example, extrasection&amp;S becomes the CacheList
        /// entries of S.
        /// </summary>
        private const string PREFIX_EXTRA_SECTIONS = "extrasection&";

        /// <summary>
        /// The live children in placement order. The reconcile passes keep it in the order of the
        /// cache IDs. LoadAndUpdateAsync assigns a new list object here when it reorders, so
        /// outside references to the old object go stale.
        /// </summary>
        public List<Component> listComponent = new List<Component>();
        /// <summary>
        /// Incremented in AddNewComponent and in Load's insert path. ThreadAllocForMainThread
        /// compares it with the value returned for its own last addition. It is a uint in an
        /// unchecked context, so it wraps and equality checks still hold.
        /// </summary>
        private uint ticketToAddNewComponent = 0;

        /// <summary>
        /// Source of ordered child IDs through GetItems. When it is null, Load returns false and
        /// CacheList returns null. LoadAndUpdateAsync expects it to be set.
        /// </summary>
        private ComponentCache m_list = null;
        private object m_parentNode = null;
        protected Component m_component = null;

        /// <summary>
        /// Set by CacheList from the last successful GetItems call that returned items.
        /// FindChildPosition and SortChild rank children by their index in it.
        /// </summary>
        private List<string> cacheList = null;

        class AllocComponent
        {
            public Component comp = null;
            private Component parent = null;
            private string id = null;
            private void MAlloc()
            {
                FSThread.SetName("MAlloc." + id);
                using (new CheckTime("m_Alloc " + id))
                {
                    comp = Singleton<ComponentManager>.GetInstance().Instance(id, parent);
                    if (comp == null)
                    {
                        FSLogger.ErrorC("            > Can not alloc id : %s1", id);
                    }
                }
            }
            private Thread th = null;
            public AllocComponent(string id, Component parent)
            {
                this.id = id;
                this.parent = parent;
                if (parent == null)
                {
                    throw new Exception("Component is null");
                }
                FSLogger.DebugC("Before Wait : %s1", id);

                th = new Thread((object unused) => MAlloc());
                th.Start();
            }
            public void Wait()
            {
                if (parent == null)
                {
                    return;
                }
                th.Join();
                FSLogger.DebugC("After Wait : %s1", comp?.ID);
            }
        }
        /// <summary>
        /// The privilege check runs before anything is stored. component must be non-null, because
        /// its Parent is read here. list may be null, and Load then reports that nothing was
        /// loaded.
        /// </summary>
        public ComponentControl(Component component, ComponentCache list = null)
        {
            // create ComponentControl
            FSPrivilegeUtil.PrivilegeChecker();

            this.m_component = component;
            this.m_list = list;
            if (component.Parent != null)
                m_parentNode = component.Parent.Node;
        }

        /// <summary>
        /// START :::: CreateItem
        /// </summary>
        public void GenerateItem()
        {
            m_component.AddItem();
        }

        /// <summary>
        /// Only a child that is still in listComponent is dropped and asked to remove its own
        /// children, so a second call for the same child does nothing.
        /// </summary>
        public void RemoveChild(Component child)
        {
            if(listComponent.Contains(child))
            {
                listComponent.Remove(child);
                child.RemoveChildAll();
            }
        }

        /// <summary>
        /// This function is to create sub components.
        /// It is called when current component has children because both addElement and copyElement can have children references.
        /// Ask ComponentControl to create components which are wanted by components.
        /// </summary>
        /// <param name="ids">List of Component IDs</param>
        /// <param name="useThread">If true, ComponentControl creates components in other thread.</param>
        public void RequestCreateSubComponents(string[] ids, bool useThread)
        {
            // CASE1 applies only on the main thread with the pool enabled. The pool receives the
            // owner and the IDs, and useThread is ignored.
            if (Thread.CurrentThread.ManagedThreadId == BPIFactory.GetInstance().MainThreadID() && Singleton<ComponentThreadPool>.GetInstance().Enable())
            {
                // CASE1
                FSLogger.DebugC("CASE1:%s1", m_component.ID);
                Singleton<ComponentThreadPool>.GetInstance().AddComponents(m_component, ids);
            }
            else
            {
                if (useThread)
                {
                    // CASE2
                    FSLogger.DebugC("CASE2:%s1", m_component.ID);
                    // no need to guarantee thread behavior
                    Thread th = new Thread((unused) =>
                    ThreadAlloc(ids, false, true));
                    th.Start();
                }
                else
                {
                    // CASE3
                    FSLogger.DebugC("CASE3:%s1", m_component.ID);
                    // Without useThread, the main thread creates and adds the children inline. Any
                    // other thread sends creation to a worker task and posts the adding step back
                    // as an event.
                    if (Thread.CurrentThread.ManagedThreadId == BPIFactory.GetInstance().MainThreadID())
                    {
                        ThreadAlloc(ids, true);
                    }
                    else
                    {
                        ThreadAlloc(ids, false);
                    }
                }
            }
        }

        /// <summary>
        /// Subclass hook. It is called after a child enters listComponent and before the child
        /// runs, from AddNewComponent when notify is set and from Load's insert path.
        /// </summary>
        public virtual void OnAddComponent(Component comp)
        {
        }

        /// <summary>
        /// Walks a copy, because m_component.RemoveChild may change listComponent during the loop.
        /// The final Clear empties the list even for entries that RemoveChild left in place.
        /// </summary>
        private void RemoveAllChildComponents()
        {
            if (listComponent.Count > 0)
            {
                FSLogger.DebugC("Remove All Component");
                List<Component> rem = new List<Component>();
                foreach (Component comp in listComponent)
                {
                    rem.Add(comp);
                }
                foreach (Component comp in rem)
                {
                    FSLogger.DebugC("Remove Child:%s1", comp.ID);
                    m_component.RemoveChild(comp);
                }
                listComponent.Clear();
            }
        }

        /// <summary>
        /// Expands prefixed IDs in place and keeps the order. For ids {a, extrasection&amp;S, b},
        /// where the CacheList of S is {x, y}, the result is {a, x, y, b}. The section component is
        /// looked up in AppListManager first and otherwise created under the owner's parent. If
        /// neither gives a component, or it has no cache list, the entry is dropped and logged.
        /// </summary>
        private void ReplaceSection(ref string[] ids)
        {
            List<string> re_ids = new List<string>();
            foreach (string id in ids)
            {
                if (id.StartsWith(PREFIX_EXTRA_SECTIONS))
                {
                    var cname = id.Remove(0, PREFIX_EXTRA_SECTIONS.Length);
                    Component comp = null;

                    // This local list shadows the field, so the lookup never touches this
                    // control's children.
                    var listComponent = new List<Component>();
                    AppListManager.GetInstance().GetComponents(cname, ref listComponent);
                    comp = listComponent.FirstOrDefault();
                    if (comp == null)
                    {
                        comp = Singleton<ComponentManager>.GetInstance().Instance(cname, m_component.Parent);
                        if(comp == null)
                        {
                            FSLogger.ErrorC("%s1 not found", cname);
                            continue;
                        }
                    }
                    // CacheList also refreshes the section component's own cacheList as a side
                    // effect.
                    var sub = comp.CacheList();
                    if (sub != null)
                    {
                        foreach (string n in sub)
                        {
                            re_ids.Add(n);
                            FSLogger.DebugC("  Extra Section : [%s1] ==>> [%s2]", cname, n);
                        }
                    }
                    else
                    {
                        FSLogger.ErrorC("  [%s1] has No CacheList!", cname);
                        continue;
                    }
                }
                else
                {
                    re_ids.Add(id);
                }
            }
            // ref lets the caller continue with the expanded array. IDs without the prefix pass
            // through unchanged, duplicates included.
            ids = re_ids.ToArray();
        }

        /// <summary>
        /// First collects every child whose ID is absent from ids, because removing during the
        /// foreach over listComponent would throw. Those children are then removed through the
        /// owner's RemoveChild.
        /// </summary>
        private void OrganizeRemovedComponents(ref string[] ids)
        {
            List<Component> removeComponentList = new List<Component>();
            foreach (Component comp in listComponent)
            {
                bool exist = false;
                foreach (string id in ids)
                {
                    if (comp.ID.Equals(id))
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    removeComponentList.Add(comp);
                }
            }
            try
            {
                // Removal runs from the last collected child back to the first.
                for (int i = removeComponentList.Count - 1; i >= 0; i--)
                {
                    FSLogger.DebugC("REMOVE:%s1", removeComponentList[i].ID);
                    m_component.RemoveChild(removeComponentList[i]);
                }
                removeComponentList.Clear();
            }
            catch (Exception e)
            {
                // The failure is logged, then rethrown to Load.
                FSLogger.Exception(e);
                throw e;
            }

            Component prev = null;

            // This loop only logs. It prints ID for the first child of a run sharing a ClassID and
            // InstanceID for the ones that follow it.
            foreach (Component comp in listComponent)
            {
                if (prev == null || prev?.ClassID != comp.ClassID)
                {
                    FSLogger.DebugC("QQQQQ1:%s1", comp.ID);
                }
                else
                {
                    FSLogger.DebugC("QQQQQ1:%s1", comp.InstanceID);
                }
                prev = comp;
            }
        }
        private void OrganizeAddComponents(ref string[] ids)
        {
            foreach (string id in ids)
            {
                var comp = listComponent.Find(item => item.ID.Equals(id));
                if (comp == null)
                {
                    comp = Alloc(id, m_component);

                    if (comp == null)
                    {
                        FSLogger.ErrorC("> Can't alloc id:%s1", id);
                    }
                    else
                    {
                        FSLogger.DebugC("      new:%s1", id);
                        AddNewComponent(comp, true);
                    }
                }
                else
                {
                    FSLogger.DebugC(" ReloadChild:%s1", id);
                    FSEventManager.Send<FSEventManager.Object>((unused) => { comp.ReloadChild(); });
                }
            }
        }
        private void CheckVarification(ref string[] ids)
        {
            if (ids.Length != listComponent.Count)
            {
                foreach (string id in ids)
                {
                    FSLogger.DebugC("  ID1:%s1", id);
                }
                foreach (Component comp in listComponent)
                {
                    FSLogger.DebugC("  ID2:%s1", comp.ID);
                }
                if (ids.Length < listComponent.Count)
                {
                    List<Component> removeList = new List<Component>();
                    foreach (Component comp in listComponent)
                    {
                        removeList.Add(comp);
                    }
                    foreach (string id in ids)
                    {
                        int index = removeList.FindIndex(item => item.ID == id);
                        if (index >= 0)
                        {
                            removeList.RemoveAt(index);
                        }
                    }
                    foreach (Component comp in removeList)
                    {
                        FSLogger.DebugC(" RemoveComponent:%s1", comp.ID);
                        m_component.RemoveChild(comp);
                    }
                }
                else if (ids.Length == listComponent.Count)
                {
                    FSLogger.ErrorC("If you look at this log, please check which component has been removed.");
                }
                else
                {
                    var e = new Exception(string.Format("Mismatch {0} vs. {1}", ids.Length, listComponent.Count));
                    FSLogger.Exception(e);
                }
            }
        }

        /// <summary>
        /// async void, so the caller regains control at the first await and cannot observe
        /// completion. The pass removes unlisted children, creates or recursively refreshes listed
        /// ones, then reorders, pausing 500 ms whenever enough time has passed since the last
        /// pause.
        /// </summary>
        public async void LoadAndUpdateAsync()
        {
            using (new CheckTime(string.Format("LoadAndUpdateAsync ID:{0} Count:{1}", m_component.ID, listComponent.Count)))
            {
                string[] ids;
                int delayCount = 0;
                // No list, or a failed GetItems, clears every child. A list that is present but
                // empty clears them through the removal pass below instead.
                if (!m_list.GetItems(out ids) || ids == null)
                {
                    FSLogger.DebugC("no item");
                    RemoveAllChildComponents();
                    return;
                }
                FSLogger.DebugC("GetItem:ids:%s1, %d1", ids.Length, m_component.ID);
                ReplaceSection(ref ids);
                if (listComponent.Count > 0)
                {
                    List<Component> removeComponentList = new List<Component>();
                    foreach (Component comp in listComponent)
                    {
                        bool exist = false;
                        foreach (string id in ids)
                        {
                            if (comp.ID.Equals(id))
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist)
                        {
                            FSLogger.DebugC("          remove");
                            removeComponentList.Add(comp);
                        }
                    }
                    try
                    {
                        // Removal runs from the last collected child back to the first, through
                        // the owner's RemoveChild.
                        for (int i = removeComponentList.Count - 1; i >= 0; i--)
                        {
                            FSLogger.DebugC("          remove -> List idx :%d1", i);
                            m_component.RemoveChild(removeComponentList[i]);
                        }
                        removeComponentList.Clear();
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                        throw e;
                    }

                    // Taken after removal, so it counts only the children that survived.
                    int prevcount = listComponent.Count();
                    long startTime = FSLogger.CurrentTime();
                    foreach (string id in ids)
                    {
                        var comp = listComponent.Find(item => item.ID.Equals(id));
                        // 여기서 m_component 는 parent에서 가져온값을 이어 가지고 있는 것임! 중요함
                        if (comp == null)
                        {
                            comp = Alloc(id, m_component);

                            if (comp == null)
                            {
                                FSLogger.ErrorC("            > Can not alloc id : %s1", id);
                                continue;
                            }
                            else
                            {
                                FSLogger.DebugC("                  new : %s1", id);
                                AddNewComponent(comp, true);
                            }
                        }
                        else
                        {
                            FSLogger.DebugC("               ReloadChild : %s1", id);
                            // An existing child is refreshed by starting its own
                            // LoadAndUpdateAsync. That call runs up to its first await before this
                            // loop moves on.
                            comp.m_control?.LoadAndUpdateAsync();
                        }
                        // New and reused children both get their elements and item updated. An ID
                        // that failed to allocate never reaches this line.
                        comp.UpdateElements();
                        comp.UpdateItem();

                        long currentTime = FSLogger.CurrentTime();
                        FSLogger.DebugC("[%s1] currentTime: %d1, startTime: %d2 [%s2] ", m_component.ID, currentTime, startTime, id);
                        // The threshold is 100000 before the first pause and 50000 after it, both
                        // in FSLogger.CurrentTime units. For example, once 100000 has passed, the
                        // loop waits 500 ms, resets startTime, and from then on pauses each time
                        // 50000 more has passed.
                        long allocPeriod = 50000;
                        if (delayCount == 0)
                        {
                            allocPeriod = 100000;
                        }

                        if (currentTime - startTime >= allocPeriod)
                        {
                            FSLogger.DebugC("Execute await Task.Delay(500) - [%s1|%s2]", m_component.ID, id);
                            await Task.Delay(500);  // add delay 
                            delayCount++;
                            startTime = FSLogger.CurrentTime();
                        }
                    }
                    // Skipped when the removal pass left no children. The new children were then
                    // appended in ids order already.
                    if (prevcount > 0)
                    {
                        // Sorts by each child's index in ids. A child whose ID is not found gets
                        // -1 and goes first.
                        listComponent = listComponent.OrderBy(new Func<Component, int>(component=> Array.FindIndex<string>(ids, new Predicate<string>(id=> component.ID.Equals(id))))).ToList();

                        // For children [A, B, C] the calls pass (A, B) and then (B, C) with the
                        // parent node. This is the same argument pattern Load uses: the node
                        // before the new slot, then the node being placed.
                        for(int i = 0; i < listComponent.Count - 1; i ++)
                        {
                            BPIFactory.GetInstance().MoveItem(listComponent[i].Parent.Node, listComponent[i].Node, listComponent[i+1].Node);
                        }
                    }
                }
                else
                {
                    // With no existing children, each ID is created and appended in order. This
                    // branch does no per-child update and no pause.
                    foreach (string id in ids)
                    {
                        var comp = Alloc(id, m_component);

                        if (comp == null)
                        {
                            FSLogger.ErrorC("            > Can not alloc id : %s1", id);
                        }
                        else
                        {
                            FSLogger.DebugC("                  new : %s1", id);
                            AddNewComponent(comp, true);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Public entry point that always reloads the children it keeps. syncCount is passed
        /// through unchanged.
        /// </summary>
        public virtual bool Load(int syncCount = 0)
        {
            return Load(true, syncCount);
        }

        internal bool Load(bool reloadAll, int syncCount = 0)
        {
            // Under the CoBA_2 version, the cache is not read and the owner reloads its children
            // itself.
            if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_2)
            {
                m_component.ReloadChild();
                return true;
            }

            if (m_list == null)
            {
                return false;
            }

            // A LoadDepth of 0 stops child creation unless ForceFullLoad is set. Alloc gives each
            // child the parent's depth minus one, so a depth of 2 creates children and
            // grandchildren but no further levels.
            if (m_component.LoadDepth == 0 && m_component.ForceFullLoad == false)
            {
                FSLogger.DebugC("Load Depth is 0. Do not load child components.");
                return true;
            }
            using (new CheckTime(string.Format("#Load# sync:{0}, listComp:{1}, depth:{2}, reload:{3}, ID:{4}", syncCount, listComponent.Count, m_component.LoadDepth, reloadAll, m_component.ID)))
            {
                string[] ids;
                // Returns false after clearing the children, whether the list is missing or
                // GetItems failed.
                if (!m_list.GetItems(out ids) || ids == null)
                {
                    RemoveAllChildComponents();
                    return false;
                }

                FSLogger.DebugC("GetItem:ids:%s1, %d1", ids.Length, m_component.ID);

                ReplaceSection(ref ids);

                // First population. A syncCount of 0 or less hands creation to
                // RequestCreateSubComponents without useThread. A positive syncCount creates and
                // runs each child here and passes syncCount - 1 to its Run.
                if (listComponent.Count == 0)
                {
                    if (syncCount <= 0)
                    {
                        RequestCreateSubComponents(ids, false);
                    }
                    else
                    {
                        foreach (string id in ids)
                        {
                            FSLogger.DebugC("#Load# [Parent]%s1 -> [Comp]%s2 -> [Child]%s3",
                                                  (m_component.Parent != null) ? m_component.Parent.ID : "NULL", m_component.ID, id);

                            {
                                var comp = Alloc(id, m_component);

                                if (comp == null)
                                {
                                    FSLogger.ErrorC("            > Can not alloc id : %s1", id);
                                }
                                else
                                    AddNewComponent(comp, true, syncCount - 1);
                            }
                        }
                    }
                }
                else
                {
                    // Later loads reconcile in three steps: drop unlisted children, insert missing
                    // ones after their predecessor in ids, then move the listed ones into ids
                    // order.
                    OrganizeRemovedComponents(ref ids);

                    for (int i = 0; i < ids.Count(); i++)
                    {
                        string id = ids[i];
                        int index = listComponent.FindIndex(item => item.ID.Equals(id));
                        ///////////////////////////////////////////////////////////
                        // Just adding
                        if (index < 0)
                        {
                            // Alloc falls back to a dummy component, so comp is not null unless a
                            // subclass's override returns null.
                            var comp = Alloc(id, m_component);

                            string prevId = null;
                            int prev_i = -1;
                            // Inserts after the position of the previous ID. For ids {a, b, c}
                            // with children [a, c], b goes to index 1. If the previous ID is not
                            // in the list, prev_i is -1 and the child goes to the front.
                            if (i > 0)
                            {
                                prevId = ids[i - 1];
                                prev_i = listComponent.FindIndex(item => item.ID.Equals(prevId));
                                listComponent.Insert(prev_i + 1, comp);
                            }
                            else
                            {
                                listComponent.Insert(0, comp);
                            }
                            // Incremented here too, so a batch that ThreadAllocForMainThread is
                            // adding in slices notices this insertion.
                            ticketToAddNewComponent++;
                            OnAddComponent(comp);
                            Component prevComponent = null;
                            if (prev_i >= 0)
                            {
                                prevComponent = listComponent[prev_i];
                            }
                            // Run receives the child now before it, or null when it was inserted
                            // at the front.
                            comp.Run(prevComponent);

                        }
                    }
                    for (int i = 0; i < ids.Count(); i++)
                    {
                        string id = ids[i];
                        int index = listComponent.FindIndex(item => item.ID.Equals(id));
                        //////////////////////////////////////////////////////////
                        // Just update
                        if (index == i)
                        {
                            if (reloadAll)
                            {
                                Component comp = listComponent[index];
                                comp.ReloadChild();
                            }
                        }
                        else if (index < 0)
                        {
                            // Unexpected after the insert pass. The list is dumped and an
                            // exception is logged, not thrown.
                            int count = 0;
                            foreach (Component listed in listComponent)
                            {
                                FSLogger.DebugC("[%d1] %s1 ", count++, listed.ID);
                            }
                            FSLogger.Exception(new Exception(string.Format("{0} not found in listComponent {1} vs {2}", id, ids.Count(), listComponent.Count())));
                        }
                        ///////////////////////////////////////////////////////////
                        // Move item
                        else
                        {
                            // moveId is the position in ids where the child now in slot i belongs.
                            var moveId = -1;
                            for (var idx = 0; idx < ids.Length; idx++)
                            {
                                if (ids[idx] == this.listComponent[i].ID)
                                {
                                    moveId = idx;
                                    break;
                                }
                            }

                            FSLogger.DebugC("i:%d1, idx:%d2, preIdx:%d3 [%s1]", i, index, moveId, id);

                            Component comp2move = null;
                            object nextNode = null;

                            // Moves whichever child travels less. Either the wanted child is
                            // pulled from index to i, or the occupant of i is pushed to moveId.
                            // With ids {a, b, c} and list [c, a, b], at i 0 the index is 1 and
                            // moveId is 2, so a is pulled, giving [a, c, b]. At i 1, b is pulled,
                            // giving [a, b, c].
                            if (Math.Abs(i - index) <= Math.Abs(moveId - i))
                            {
                                comp2move = listComponent[index];
                                listComponent.RemoveAt(index);
                                listComponent.Insert(i, comp2move);
                                // nextNode stays null when the moved child ends up in slot 0.
                                if (i > 0)
                                {
                                    nextNode = listComponent[i - 1].Node;
                                }
                            }
                            else
                            {
                                comp2move = listComponent[i];
                                listComponent.RemoveAt(i);
                                // If the insert throws, the exception is logged and the loop goes
                                // on.
                                try
                                {
                                    listComponent.Insert(moveId, comp2move);
                                }
                                catch (Exception e)
                                {
                                    FSLogger.DebugC("idx: %d1, preIdx: %d2, i: %d3, count: %d4", index, moveId, i, listComponent.Count);
                                    FSLogger.Exception(e);
                                }
                                if (moveId > 0)
                                {
                                    nextNode = listComponent[moveId - 1].Node;
                                }
                                // Slot i now holds another entry, so it is examined again.
                                i--;
                            }
                            // A virtual child moves only within listComponent. Any other child
                            // also has its node moved under the parent node, with the node now
                            // before it as the anchor.
                            if (!comp2move.IsVirtual)
                            {
                                BPIFactory.GetInstance().MoveItem(comp2move.Parent.Node, nextNode, comp2move.Node);
                            }
                            if (reloadAll)
                            {
                                comp2move.ReloadChild();
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the index at which id should join the current children, ranked by cacheList
        /// order. With cacheList {a, b, c, d} and children [a, d], c has order 2: a (0) counts, d
        /// (3) ends the scan, and the result is 1. Returns -1 when there is no cacheList or id is
        /// not in it. A child missing from cacheList ranks -1 and is counted.
        /// </summary>
        internal int FindChildPosition(string id)
        {
            if (cacheList == null)
            {
                FSLogger.ErrorC("%s1 doesn't have cacheList", m_component.ID);
                return -1;
            }
            int find_order = cacheList.IndexOf(id);
            if (find_order == -1)
            {
                FSLogger.ErrorC("%s1 not belong to %s1", m_component.ID);
                return -1;
            }
            // We expect ids and composition of the current component doesn't include id
            // At the same time, for finding the correct position, we have to add 1 each time 
            // when it found an index value smaller then c[i]
            int index = 0;
            for (int i = 0; i < listComponent.Count; i++)
            {
                int order = cacheList.IndexOf(listComponent[i].ID);
                if (find_order > order)
                {
                    index++;
                }
                else
                {
                    break;
                }
            }
            FSLogger.DebugC("Find !!! id: %s1, index: %d1, Find index: %d2", find_order, index, id);

            return index;
        }

        /// <summary>
        /// Sorts the list of the owner's control, which is this list when m_component.m_control is
        /// this instance, by cacheList index. CacheList must have run first. IDs absent from
        /// cacheList rank -1 and sort first, and List.Sort is not stable, so children with equal
        /// ranks can swap places.
        /// </summary>
        internal void SortChild()
        {
            m_component.m_control.listComponent.Sort(delegate (Component a, Component b)
            {
                if (cacheList.IndexOf(a.ID) < cacheList.IndexOf(b.ID))
                {
                    return -1;
                }
                else if (cacheList.IndexOf(a.ID) > cacheList.IndexOf(b.ID))
                {
                    return 1;
                }
                else return 0;
            });
        }

        /// <summary>
        /// Never returns null here. An unknown ID gets a CompDummy built from the class and
        /// instance parts of the ID and constructed with m_component. Depth is inherited only from
        /// a parent with depth above 0: a parent at depth 3 gives 2, while a parent at 0 leaves the
        /// child's own value.
        /// </summary>
        protected virtual Component Alloc(string id, Component parent)
        {
            Component comp = Singleton<ComponentManager>.GetInstance().Instance(id, parent);
            if (comp == null)
            {
                FSLogger.InfoC("Create Dummy Component for %s1", id);
                Component.SeperateComponentID(id, out string tempClassId, out string tempInstanceId);
                comp = new CompDummy(m_component, tempClassId, tempInstanceId);
            }
            if (comp.Parent != null)
            {
                if (comp.Parent.LoadDepth > 0)
                {
                    comp.LoadDepth = comp.Parent.LoadDepth - 1;
                }
            }
            return comp;
        }

        /// <summary>
        /// Returns a new copy of the current IDs and refreshes cacheList as a side effect. If
        /// GetItems fails or returns null, cacheList keeps its earlier value.
        /// </summary>
        internal List<string> CacheList()
        {
            if (m_list == null)
            {
                FSLogger.DebugC("m_list is null");
                return null;
            }
            if (!m_list.GetItems(out string[] items))
            {
                FSLogger.DebugC("GetItems return false");
                return null;
            }
            if (items != null)
            {
                cacheList = new List<string>(items);
            }
            return (items != null) ? items.ToList() : null;
        }
        /// <summary>
        /// Creates the children in ids order into list without adding them to listComponent or
        /// running them. Adding happens later, in ThreadAllocForMainThread.
        /// </summary>
        private void Alloc(string[] ids, List<Component> list)
        {
            using (new CheckTime("ThreadAlloc Child Component:" + m_component.ID))
            {
                foreach (string id in ids)
                {
                    FSLogger.DebugC("Alloc %s1 (%s2 -> %s3 -> %s4)", id, (m_component.Parent != null) ? m_component.Parent.ID : "NULL", m_component.ID, id);

                    Component comp = null;
                    comp = Alloc(id, m_component);

                    if (comp == null)
                    {
                        FSLogger.ErrorC("            > Can not alloc id : %s1", id);
                    }
                    else list.Add(comp);
                }
            }
        }
        /// <summary>
        /// Static queue shared by every instance. Each entry is one finished batch, and only the
        /// head is being added at any time, staying in the queue until it ends.
        /// </summary>
        private static List<FSEventManager.Object> listObj = new List<FSEventManager.Object>();
        /// <summary>
        /// async void with no await, so it finishes on the calling thread. With sync false,
        /// creation runs in a worker task and the result is posted as an event, with URGENT
        /// priority for PriorityLoad components and WAIT otherwise. With sync true, creation and
        /// the callback run on the caller.
        /// </summary>
        private async void ThreadAlloc(string[] ids, bool sync = false, bool newThread = false)
        {
            if(newThread)
            {
                FSThread.SetName("ThAlloc." + m_component.ID);
            }
            List<Component> list = new List<Component>();
            using (new CheckTime(string.Format("ThreadAlloc {0}, sync:{1}", m_component.ID, sync)))
            {
                if (!sync)
                {
                    // used new thread
                    FSParallelThread.Task(new WorkerTask((unused) =>
                    {
                        try
                        {
                            Alloc(ids, list);
                            FSEventManager.Priority priority = FSEventManager.Priority.WAIT;
                            if (m_component.PriorityLoad)
                            {
                                priority = FSEventManager.Priority.URGENT;
                            }
                            FSEventManager.Send(CbThreadAllocForMainThread, new FSEventManager.Object(this, list), priority);
                        }
                        catch(Exception e)
                        {
                            FSLogger.Exception(e);
                        }
                        return null;
                    }), null, false, 5000);
                }
                else
                {
                    // Can use mainthread directly
                    Alloc(ids, list);
                    CbThreadAllocForMainThread(new FSEventManager.Object(this, list));
                }
            }
        }
        /// <summary>
        /// Runs batches one at a time across all controls. A new batch starts at once only if the
        /// queue was empty, and otherwise waits in listObj. A null argument, posted when a batch
        /// ends, starts the new head. For example, batch A runs and B queues; A removes itself and
        /// posts null, which starts B.
        /// </summary>
        static private void CbThreadAllocForMainThread(FSEventManager.Object obj)
        {
            if(obj != null)
			{
				if(listObj.Count == 0)
				{
					listObj.Add(obj);
					
					var self = (ComponentControl)obj.userdata;
					using (new CheckTime("CbThreadAllocForMainThread:" + self.m_component.ID))
					{
						// Reads back the component list from the first slot of param, the list
						// given when the event object was built.
						var arg = (List<Component>)((object[])obj.param)[0];
                        self.ThreadAllocForMainThread(arg, obj);
					}
				}
				else
				{
					listObj.Add(obj);
				}
			}
            else
            {
                if (listObj.Count > 0)
                {
                    obj = listObj[0];
                    var self = (ComponentControl)obj.userdata;
                    using (new CheckTime("CbThreadAllocForMainThread:" + self.m_component.ID))
                    {
                        var arg = (List<Component>)((object[])obj.param)[0];
                        self.ThreadAllocForMainThread(arg, obj);
                    }
                }
                else
                {
                    FSLogger.DebugC("listObj is empty");
                }
            }
        }
        /// <summary>
        /// Adds one prepared batch on the main thread in time slices. However it ends, it removes
        /// its event from listObj and posts the call that starts the next queued batch.
        /// </summary>
        private async void ThreadAllocForMainThread(List<Component> list, FSEventManager.Object obj)
        {
            FSLogger.DebugC("Start ThreadAllocForMainThread");
            long startTime = FSLogger.CurrentTime();
            // Slice length is 100000, or 50000 when IsTizenLite is set, in FSLogger.CurrentTime
            // units. When a slice runs out, it awaits Task.Delay(1) so other main-thread work can
            // run.
            long allocPeriod = 100000;
            if (FSSystemProperty.IsTizenLite)
            {
                allocPeriod = 50000;
            }
            // An owner that is no longer Valid receives none of the batch, but the queue still
            // advances.
            if (!m_component.Valid)
            {
                FSLogger.InfoC("%s1 is not valid any more", m_component.ID);
            }
            else
            {
                using (new CheckTime(string.Format("ThreadAllocForMainThread {0}, cur_cnt:{1}, new_cnt:{2}", m_component.ID, listComponent.Count, list.Count)))
                {
                    // A batch is applied only while this control has no children. If Load or
                    // another batch filled the list first, the whole batch is discarded.
                    if (listComponent.Count == 0)
                    {
                        uint ticket = 0;
                        FSLogger.DebugC("list COUNT:%d1", list.Count);
                        foreach (Component comp in list)
                        {
                            FSLogger.DebugC("listComp: %s1", comp.ID);
                            // This is working on main thread
                            // Alloc components one by one
                            // AddNewComponent is executed in each period
                            ticket = AddNewComponent(comp, true, 0);

                            long currentTime = FSLogger.CurrentTime();
                            FSLogger.DebugC("currentTime: %d1, startTime: %d2, endTime : %d3", currentTime, startTime, startTime + allocPeriod);
                            
                            if (currentTime - startTime >= allocPeriod)
                            {
                                FSLogger.DebugC("Execute await Task.Delay(1) - [%s1|%s2]", m_component.ID, comp.ID);
                                await Task.Delay(1);
                                startTime = FSLogger.CurrentTime();
                            }

                            // After a yield, a different counter value means a child was added
                            // elsewhere in the meantime, so the rest of the batch is dropped.
                            if (ticket != ticketToAddNewComponent)
                            {
                                FSLogger.ErrorC("Ticket was chagned by Load(%s1)... [%d1:%d2]", m_component.ID, ticket, ticketToAddNewComponent);
                                break;
                            }
                            // An empty list here means the children were cleared during a yield,
                            // so the batch stops.
                            if (listComponent.Count == 0)
                            {
                                FSLogger.DebugC("list COUNT:%d1", listComponent.Count);
                                break;
                            }
                        }
                    }
                    else
                    {
                        FSLogger.DebugC("listComponent is not 0");
                    }
                }
            }
            FSLogger.DebugC("End ThreadAllocForMainThread");
            // The entry is removed before the follow-up call is posted, so the null call finds the
            // next batch at the head.
            listObj.Remove(obj);
            FSEventManager.Send<FSEventManager.Object>((unused) => { CbThreadAllocForMainThread(null); });
        }

        /// <summary>
        /// Appends the child, increments the counter and returns its new value. OnAddComponent is
        /// called only when notify is set, and Run comes last, so the hook sees the child before it
        /// runs.
        /// </summary>
        private uint AddNewComponent(Component comp, bool notify = false, int syncCount = 0)
        {
            listComponent.Add(comp);
            uint ticket = ++ticketToAddNewComponent;

            if (notify)
            {
                OnAddComponent(comp);
            }
            comp.Run(syncCount);
            return ticket;
        }
    }
}
