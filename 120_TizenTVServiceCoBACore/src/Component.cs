/*
 * Defines the abstract base for every node in a tree of UI components and the shared state used
 * when the tree is updated in parallel. Each component keeps its Parent, a child list owned by
 * m_control, and a version-specific ComponentBase, chosen in the constructor, that does the actual
 * item add, insert, replace and update work. Run places the component's item and then reports Add
 * to the parent, and the show, hide, focus and select callbacks also report to the parent through
 * OnChildEvent, pushing slow work to background tasks. While listThread is non-null,
 * UpdateElements starts one thread per component that asks WantToFocus, and the static fields
 * collect the highest-priority candidate. The lookup and position helpers walk the child lists of
 * the parent and grandparent levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.ContextAware;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.CoBA.Core
{
    public abstract class Component : Entity
    {
        /// <summary>
        /// Shared by all components. It stays -1 until a focus arrives while the Vdb Idle key is 1.
        /// Once it is positive, every later focus refreshes it.
        /// </summary>
        internal static long LastFocuseTime = -1;
        /// <summary>
        /// Setting this to a non-null list turns on the parallel focus check in UpdateElements,
        /// which adds each started thread here under a lock on the list. While it is null, no
        /// threads are started.
        /// </summary>
        internal static List<Thread> listThread = null;
        /// <summary>
        /// Receives every component that ran UpdateElements while the parallel pass was on. The
        /// worker threads also lock this list while they compare and update focusComponent and
        /// minPriority.
        /// </summary>
        internal static List<Component> listUpdateComponent = null;
        /// <summary>
        /// Best focus candidate from the parallel pass. A component replaces it only when its
        /// WantToFocus priority is strictly greater than minPriority, so on a tie the first thread
        /// to get there keeps it.
        /// </summary>
        internal static Component focusComponent = null;
        internal static int minPriority = 0;
        /// <summary>
        /// Goes up before each worker thread starts and down as the first step of that thread's
        /// body, so it counts threads that were created but have not yet begun to run.
        /// </summary>
        internal static int updateCount = 0;
        internal static object updateCountLock = new object();

        public enum Preloading
        {
            Unknown,
            No,
            Always,
            Selected
        };

        public enum SubMenu
        {
            None,
            Move,
            MoveAndRemove,
            Remove,
            // The Live TV component's (008) TV key tiles: their information only, no move or remove.
            INFO_ONLY
        };

        public enum Status
        {
            Normal,
            WaitingForUserResponse,
            // Names the Source component (010) uses.
            WAITING_USER_INPUT = WaitingForUserResponse,
        }

        public enum ChildEvent
        {
            Add,
            Remove,
            Selected,
            FocusGained,
            FocusLost,
            Show,
            Hide
        }

        /// <summary>
        /// The item handle from the BPI layer. It is replaced only when AddItem, ForceAddItem or
        /// InsertItem succeeds, and it is what SetFocus, IsVisible, RemoveItem and OnSelectedDone
        /// receive.
        /// </summary>
        public object Node { get; protected set; } = null;
        public Component Parent { get; protected set; }
        public SubMenu MenuOption { get; protected set; } = SubMenu.MoveAndRemove;
        public Status status = Status.Normal;

        /// <summary>
        /// Owns this component's child list. Null means the component has no children, which is why
        /// the lookups guard it with null-conditional access.
        /// </summary>
        protected internal ComponentControl m_control = null;
        /// <summary>
        /// Chosen in the constructor from CoBAVersionManager.CoBAVersion. All item operations in
        /// this class (add, insert, replace, update, reload, depth) delegate to it.
        /// </summary>
        private ComponentBase m_base = null;
        /// <summary>
        /// When this is false, OnSelected skips writing the select performance record. In this
        /// class it has no other effect.
        /// </summary>
        protected bool LaunchAppOnSelect = true;

        /* Private */
        private object userdata = null;

        /// <summary>
        /// flagInsert and prevComponent are set only for the length of Run(Component). They tell
        /// the virtual Run whether to insert after prevComponent or to append.
        /// </summary>
        private bool flagInsert = false;
        private Component prevComponent = null;

        public bool PriorityLoad = false;

        public int CompPriority { get; protected set; } = 10;

        public bool IsVirtual = false;
        public int LoadDepth = -1;
        /// <summary>
        /// OnExit sets this to false.
        /// </summary>
        public bool Valid = false;
        public bool ForceFullLoad = false;

        /// <summary>
        /// The privilege check runs before any field is assigned, and the version decides which
        /// ComponentBase implementation is paired with this instance.
        /// </summary>
        protected Component(Component parent, string classId, string instanceId)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            Parent = parent;
            ClassID = classId;
            InstanceID = instanceId;

            if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_1)
            {
                m_base = new ComponentBaseCoBA1(this);
            }
            else if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_2)
            {
                m_base = new ComponentBaseCoBA2(this);
            }
        }

        /// <summary>
        /// The default declines focus. UpdateElements calls this on a worker thread, so an override
        /// runs off the caller's thread and sets priority before returning true.
        /// </summary>
        public virtual bool WantToFocus(ref int priority)
        {
            return false;
        }

        public virtual bool WantToAddApp(ref int priority, string storeId)
        {
            return false;
        }

        public virtual void AddApp(string storeId)
        {
        }

        public virtual bool WantToAddSource(ref int priority, string componentId)
        {
            return false;
        }

        public virtual void AddSource(string componentId, AddToHomeManager.AddToHomeFrom from)
        {
        }

        public virtual void AddSourceBG(string componentId, AddToHomeManager.AddToHomeFrom from)
        {
        }

        public virtual Preloading WantToPreload()
        {
            return Preloading.No;
        }

        public void SetStatus(Status status)
        {
            this.status = status;
        }
        public Status GetStatus()
        {
            return status;
        }

        public virtual void SetUserData(object userdata)
        {
            this.userdata = userdata;
        }

        public object UserData()
        {
            return userdata;
        }

        public virtual bool WantToMaintainLastFocus()
        {
            return false;
        }

        /// <summary>
        /// Pre-order depth-first search over this subtree for components whose ID equals id. With
        /// list null it is an existence test that returns true at the first match. With a list it
        /// collects matches until list.Count reaches max. Depth drops by one per level, and a depth
        /// of 0 checks only this component. Example: with max 1, the first match is added and the
        /// method returns right away.
        /// </summary>
        internal bool GetComponents(string id, List<Component> list, int max, int depth)
        {
            bool matched = false;
            if (ID == id)
            {
                if (list != null)
                    list.Add(this);
                matched = true;
            }

            if (list == null)
            {
                if (matched == true)
                    return true;
            }
            else
            {
                if (list.Count >= max)
                    return matched;
            }

            if (depth <= 0)
                return matched;

            if (m_control?.listComponent != null)
            {
                foreach (Component comp in m_control.listComponent)
                {
                    // This recursive call is to consider layered component architecture.
                    matched = comp.GetComponents(id, list, max, depth - 1) || matched;

                    if (list == null)
                    {
                        if (matched == true)
                            return true;
                    }
                    else
                    {
                        if (list.Count >= max)
                            return matched;
                    }
                }
            }

            return matched;
        }

        /// <summary>
        /// Searches 9999 levels deep and, with no list, only reports whether any match exists.
        /// </summary>
        public bool GetComponents(string id, List<Component> list = null, int max = 9999)
        {
            return GetComponents(id, list, max, 9999);
        }

        /// <summary>
        /// Passes the current Node by reference, without forcing. Node changes only when the base
        /// reports success, and on failure the method returns null and leaves Node as it was.
        /// </summary>
        public object AddItem()
        {
            object outNode = Node;
            if (m_base.AddItem(ref outNode, false))
            {
                Node = outNode;
                return Node;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same as AddItem, but passes true as the force flag to the base.
        /// </summary>
        internal object ForceAddItem()
        {
            object outNode = Node;
            if (m_base.AddItem(ref outNode, true))
            {
                Node = outNode;
                return Node;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Asks the base to place this component's item after previous. As with AddItem, Node
        /// changes only on success.
        /// </summary>
        public object InsertItem(Component previous)
        {         
            if (m_base.InsertItem(previous, out object outNode))
            {
                Node = outNode;
                return Node;
            }
            else
            {
                return null;
            }
        }

        public void ReplaceItem(Component old)
        {
            m_base.ReplaceItem(old, this);
        }

        /// <summary>
        /// Matches by reference. It returns null when comp is not a direct child or when there are
        /// no children.
        /// </summary>
        public Component Child(Component comp)
        {
            return m_control?.listComponent?.Find((Component item) => item == comp);
        }

        public Component Child(string id)
        {
            return m_control?.listComponent?.Find((Component item) => item.ID == id);
        }

        /// <summary>
        /// Returns m_control's own list rather than a copy, so changes a caller makes affect the
        /// children. Only the no-children case gets a new empty list.
        /// </summary>
        public List<Component> ChildAll()
        {
            if (m_control == null)
            {
                return new List<Component>();
            }

            return m_control.listComponent;
        }

        public List<string> CacheList()
        {
            return m_control?.CacheList();
        }

        /// <summary>
        /// Returns the index of comp among the direct children, or -1. With checkVisible, hidden
        /// children before comp are not counted, but comp itself is found even if it is hidden.
        /// Example: with children [A, B hidden, C], C is at 1 with checkVisible and at 2 without
        /// it.
        /// </summary>
        public int Position(Component comp, bool checkVisible = false)
        {
            int position = 0;
            if (m_control?.listComponent != null)
            {
                foreach (Component listComp in m_control.listComponent)
                {
                    if (listComp == comp)
                    {
                        return position;
                    }

                    if (checkVisible && !listComp.Visible)
                    {
                        continue;
                    }

                    position++;
                }
            }

            return -1;
        }

        public int VisibleChildCount()
        {
            int count = 0;
            if (m_control?.listComponent != null)
            {
                foreach (Component listComp in m_control.listComponent)
                {
                    if (listComp.Visible)
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Pre-order: this component's elements first, then its item, then each child's whole
        /// subtree in list order.
        /// </summary>
        public void UpdateAll()
        {
            // Update this component's elements.
            UpdateElements();

            // Update this compenent's item from BPI.
            UpdateItem();

            if (m_control?.listComponent != null)
            {
                foreach (Component comp in m_control.listComponent)
                {
                    comp.UpdateAll();
                }
            }
        }

        public void UpdateItem()
        {
            m_base.UpdateItem();
        }

        public void SetFocus()
        {
            BPIFactory.GetInstance().SetFocus(Node);
            FSLogger.DebugC("SetFocus : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID);
        }

        public bool IsVisible()
        {
            var tmp = BPIFactory.GetInstance().IsVisible(Node);
            FSLogger.DebugC("IsVisible : %s1 = %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID, (tmp == true) ? "T" : "F");
            return tmp;
        }

        /// <summary>
        /// The BPI item is removed even when m_control is null, unless this component is virtual.
        /// Any exception is logged and then thrown again to the caller.
        /// </summary>
        public void RemoveChild(Component child)
        {
            try
            {
                if (m_control == null)
                {
                    FSLogger.DebugC("this component doesn't have any child!!! %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, child.ID);
                }
                else
                {
                    m_control.RemoveChild(child);
                }

                if (IsVirtual == false)
                {
                    BPIFactory.GetInstance().RemoveItem(child.Node);
                }
 
                FSLogger.DebugC("RemoveChild Item : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, child.ID);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
                throw e;
            }
        }

        /// <summary>
        /// Post-order teardown. Each child first clears its own subtree and runs its own OnExit,
        /// then its BPI item is removed unless this component is virtual. The list is cleared only
        /// after the loop, because clearing it during the foreach would make the enumeration throw.
        /// </summary>
        public void RemoveChildAll()
        {
            FSLogger.DebugC("RemoveChildAll Parent : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID);
            if (m_control?.listComponent != null)
            {
                foreach (Component comp in m_control.listComponent)
                {
                    FSLogger.DebugC("RemoveChildAll Item : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, comp.ID);
                    comp.RemoveChildAll();

                    if (IsVirtual == false)
                    {
                        BPIFactory.GetInstance().RemoveItem(comp.Node);
                    }
                }

                m_control.listComponent.Clear();
                FSLogger.DebugC("RemoveChildAll Item : Done.");
            }

            // OnExit runs whether or not there were children, so the parent gets Remove and the
            // observer gets Exit in every case.
            OnExit();

            Singleton<ComponentObserver>.GetInstance().SetNotify(CompNotifyType.Exit, this);
        }

        public void ReloadChild()
        {
            FSLogger.DebugC("Reload Children Components. => %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID);
            m_base.ReloadChild();
        }

        /// <summary>
        /// Builds the ID that SeperateComponentID splits again. For example, ("a", "1") gives
        /// "a@1", and a null or empty instance gives just "a".
        /// </summary>
        public static string ComponentID(string classID, string instanceId)
        {
            if (!string.IsNullOrEmpty(instanceId))
            {
                return classID + "@" + instanceId;
            }
            else
            {
                return classID;
            }
        }

        public void RequestCreateSubComponents(string[] ids, bool useThread)
        {
            m_control?.RequestCreateSubComponents(ids, useThread);
        }

        /// <summary>
        /// Calls the virtual Run(), so an override sees flagInsert set. If Run throws, the two
        /// fields are not reset.
        /// </summary>
        public void Run(Component prev)
        {
            flagInsert = true;
            prevComponent = prev;
            Run();
            prevComponent = null;
            flagInsert = false;
        }

        /// <summary>
        /// The virtual flag is inherited from the parent before placement, then the item is
        /// inserted or appended, and only after that is the parent told Add.
        /// </summary>
        public virtual void Run(int syncCount = 0)
        {
            FSLogger.DebugC("Run: %s1, suncCount: %d1, loadDepth: %d2, flagInsert:%s2", syncCount, LoadDepth, 9999999L, 9999999L, 9999999L,
                    ID, (flagInsert == true) ? "T" : "F");

            // Set virtual to all sub components.
            if (Parent != null && Parent.IsVirtual)
            {
                FSLogger.DebugC("Run: %s1, parent is virtual", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID);
                // This only ever sets the flag to true. Because each child runs after its parent,
                // a virtual component makes its whole subtree virtual.
                IsVirtual = true;
            }

            if (flagInsert == true)
            {
                m_base.RunToInsertItem(prevComponent);
            }
            else
            {
                m_base.RunToAddItem(syncCount);
            }

            Parent?.OnChildEvent(ChildEvent.Add, this);
        }

        public virtual void OnExit()
        {
            Valid = false;
            Parent?.OnChildEvent(ChildEvent.Remove, this);
        }

        /// <summary>
        /// Walks up to the root and joins IDs root-first with "&gt;". For example, root "r", then
        /// "c", then this "x" gives "r&gt;c&gt;x".
        /// </summary>
        public string Address()
        {
            Component comp = this;
            string ret = null;

            while (comp != null)
            {
                if (ret == null)
                {
                    ret = comp.ID;
                }
                else
                {
                    ret = comp.ID + ">" + ret;
                }
                comp = comp.Parent;
            }
            return ret;
        }

        public int Depth()
        {
            return m_base.Depth();
        }

        /// <summary>
        /// Splits at the first '@', so "a@b@c" gives class "a" and instance "b@c". An ID with no
        /// '@' gives an empty instance.
        /// </summary>
        public static void SeperateComponentID(string id, out string classID, out string instanceID)
        {
            int index = id.IndexOf('@');
            if (index != -1)
            {
                classID = id.Substring(0, index);
                instanceID = id.Substring(index + 1);
            }
            else
            {
                classID = id;
                instanceID = "";
            }
        }

        /// <summary>
        /// The record that JsonPerf serializes for the focus and select performance config values.
        /// </summary>
        private class PerfJson
        {
            public string id;
            public string title;
            public string position;
        }
        public override void OnShow()
        {
            FSLogger.DebugC("OnShow:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID);
            Parent?.OnChildEvent(ChildEvent.Show, this);
        }

        public override void OnHide()
        {
            FSLogger.DebugC("OnHide:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID);
            Parent?.OnChildEvent(ChildEvent.Hide, this);
        }

        /// <summary>
        /// Records the focus time, queues the performance and FocusMove work in the background,
        /// optionally shows debug toasts, updates KPI, runs the base handler, preloads when the
        /// grandparent is the first screen, and finally tells the parent FocusGained.
        /// </summary>
        public override void OnFocused(Element element)
        {
            using (var check = new CheckTime("OnFocused:" + ID))
            {
                if (LastFocuseTime > 0)
                {
                    LastFocuseTime = FSLogger.CurrentTime();
                }
                else
                {
                    if (Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.Idle) == 1)
                    {
                        LastFocuseTime = FSLogger.CurrentTime();
                    }
                }

                // Parsing the element JSON and writing config run on a parallel task so they do
                // not hold up the focus path. Exceptions are caught inside the task, so none reach
                // the caller.
                FSParallelThread.Task((o) =>
                {
                    try
                    {
                        if (FSSystemProperty.IsEdenProfile)
                        {
                            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.EDEN_PERF_FOCUS, JsonPerf(element));
                        }
                        Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.FocusMove, 1);
                    }
                    catch (Exception e)
                    {
                        FSLogger.Error(e);
                    }
                    return null;
                }, null, false, 5000);

                // Only when the Vdb GuiLog key is 1. The first toast shows the ID and
                // GC.GetTotalMemory, and the second shows the element's UIJson.
                if (Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.GuiLog) == 1)
                {
                    BPIFactory.GetInstance().ShowToastDebugPopup(new ToastPopup(string.Format("Focus : {0} / {1}",
                            ID, GC.GetTotalMemory(false))));
                    BPIFactory.GetInstance().ShowToastDebugPopup(new ToastPopup("  " + element.UIJson));
                }

                using (new CheckTime("OnFocused - KPI"))
                {
                    Singleton<MenuKPIManager>.GetInstance().SetCurFocusedComp(this);
                }
                base.OnFocused(element);
                if (Parent != null)
                {
                    if (Parent.Parent != null)
                    {
                        // Preloading is requested only for components two levels below the
                        // first-screen component.
                        if (ComponentFirstScreen.CLASS_ID == Parent.Parent.ID)
                        {
                            FSLogger.DebugC("OnFocused : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID);
                            AppListManager.GetInstance().Preloading(ID);
                        }
                    }
                    Parent.OnChildEvent(ChildEvent.FocusGained, this);
                }
            }
        }

        public override void OnUnfocused(Element element)
        {
            base.OnUnfocused(element);
            Parent?.OnChildEvent(ChildEvent.FocusLost, this);
        }

        /// <summary>
        /// Returns "" when the element or its UIJson is null or when parsing fails, because
        /// JObject.Parse throws for non-object JSON and the catch returns "". The position comes
        /// from PositionIndex as "index / count", for example 2 and 5 give "2 / 5". PositionIndex's
        /// result is ignored, so without a grandparent the position reads "0 / 0". The title is the
        /// string form of the "title" key, or null.
        /// </summary>
        private string JsonPerf(Element element)
        {
            PerfJson perfJson = new PerfJson();
            
            try
            {
                if (element?.UIJson == null)
                {
                    FSLogger.DebugC("element.UIJson == NULL");
                    return "";
                }

                JObject entryJson = JObject.Parse(element.UIJson);

                if (entryJson != null)
                {
                    int positionIndex = 0;
                    string positionId = "";
                    int count = 0;
                    PositionIndex(ref positionIndex, ref positionId, ref count);
                    perfJson.position = string.Format("{0} / {1}", positionIndex, count);


                    JToken entryTitle;
                    entryJson.TryGetValue("title", out entryTitle);
                    perfJson.id = ID;
                    perfJson.title = entryTitle != null ? entryTitle.ToString() : null;

                    return Newtonsoft.Json.JsonConvert.SerializeObject(perfJson);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            return "";
        }

        /// <summary>
        /// check.Check() marks the timing between steps. The context-aware report runs on a
        /// parallel task, and the parent gets Selected only after the base handler has run.
        /// </summary>
        public override void OnSelected(Element element)
        {
            using (var check = new CheckTime("OnSelected ID:" + ID))
            {
                if (LaunchAppOnSelect && FSSystemProperty.IsEdenProfile)
                {
                    FSParallelThread.Task((o) =>
                    {
                        FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.EDEN_PERF_SELECT, JsonPerf(element));
                        return null;
                    }, null, false, 5000);
                }
                FSLogger.DebugC("UIJson:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, element.UIJson);
                check.Check();
                // Selections under these two parents are recorded as a sidebar click, with a
                // separate bar hide reason. All other selections are recorded as a plain select.
                if(Parent != null && (Parent.ID == "s/firstscreen" || Parent.ID == "d/menu.category")) {
                    Singleton<KPILogger>.GetInstance().SetHideReason("sidebar click", this);
                    Singleton<KPILogger>.GetInstance().SetBarHideReason("select", this);
                }
                else {
                    Singleton<KPILogger>.GetInstance().SetHideReason("select", this);
                }
                check.Check();
                if (FSSystemProperty.IsContextAwareSupport)
                {
                    FSParallelThread.Task((o) =>
                    {
                        try
                        {
                            using (new CheckDeadlock("ContextAwareManager.SetFirstscreenAction"))
                            {
                                ContextAwareManager.SetFirstscreenAction(ID, element.UIJson);
                            }
                        }
                        catch (Exception e)
                        {
                            FSLogger.Exception(e);
                        }
                        return null;
                    }, null, false, 5000);
                }
                check.Check();
                base.OnSelected(element);
                Parent?.OnChildEvent(ChildEvent.Selected, this);

                // On the BPI main thread, OnSelectedDone is called directly. From any other
                // thread, it is handed to FSEventManager.Send at normal priority.
                var mainThreadID = BPIFactory.GetInstance().MainThreadID();
                var currentThreadID = Thread.CurrentThread.ManagedThreadId;
                if (mainThreadID == currentThreadID)
                {
                    BPIFactory.GetExtInstance()?.OnSelectedDone(Node);
                }
                else
                {
                    FSEventManager.Send<FSEventManager.Object>((FSEventManager.Object o) =>
                    {
                        BPIFactory.GetExtInstance()?.OnSelectedDone(Node);
                    },
                    null, FSEventManager.Priority.NORMAL);
                }
            }
        }

        public virtual void OnVoiceCommand(string sid)
        {
        }

        /// <summary>
        /// Updates each element and its menu items synchronously. When the parallel pass is on, it
        /// also starts a thread that asks WantToFocus and competes for focusComponent.
        /// </summary>
        public void UpdateElements()
        {
            if (Elements == null)
            {
                return;
            }

            using (var check = new CheckTime(string.Format("UpdateElements:{0}, {1}", ID, Elements?.Length)))
            {
                foreach (Element element in Elements)
                {
                    element.Update();

                    if (element.Menu == null)
                    {
                        continue;
                    }

                    foreach (MenuItem item in element.Menu)
                    {
                        item.Update();
                    }
                }
            }

            /* this will be in async thread */
            if (listThread != null)
            {
                // The count goes up before the thread is created, so UpdateCount cannot miss a
                // thread that has not started yet.
                lock (updateCountLock)
                {
                    FSLogger.DebugC(".");
                    updateCount++;
                }
                listUpdateComponent.Add(this);

                Thread thread = new Thread(() =>
                {
                    FSThread.SetName("UpdateE." + ID);
                    lock (updateCountLock)
                    {
                        FSLogger.DebugC(".");
                        updateCount--;
                    }

                    using (new CheckTime("UpdateElement:CheckFocus:" + ID))
                    {
                        int priority = 0;
                        FSLogger.DebugC(".");
                        if (WantToFocus(ref priority))
                        {
                            FSLogger.DebugC(".");
                            lock (listUpdateComponent)
                            {

                                // A strictly greater check, so a priority at or below the current
                                // minPriority, which starts at 0, never wins.
                                if (minPriority < priority)
                                {
                                    focusComponent = this;
                                    minPriority = priority;
                                }
                            }
                        }
                        FSLogger.DebugC(".");
                    }
                });

                thread.Start();
                // Several components can run UpdateElements at the same time, so adding to the
                // shared thread list is done under a lock on it.
                lock (listThread)
                {
                    listThread.Add(thread);
                    FSLogger.DebugC(".");
                }
            }
        }

        internal static int UpdateCount()
        {
            lock (updateCountLock)
            {
                return updateCount;
            }
        }

        /// <summary>
        /// Only reassigns Parent. It does not move the component between child lists or touch the
        /// BPI item.
        /// </summary>
        internal void ChangeParent(Component comp)
        {
            Parent = comp;
        }

        /// <summary>
        /// Returns null if the BPI call throws; the exception is logged.
        /// </summary>
        public static Entity FocusedEntity()
        {
            Entity ret = null;
            try
            {
                ret = BPIFactory.GetInstance().FocusedEntity();

                FSLogger.DebugC("FocusedCompoennt : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ret?.ID);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return ret;
        }

        /// <summary>
        /// "n" is the default for this and the other content and accelerator info strings below.
        /// </summary>
        public virtual string ContentType()
        {
            return "n";
        }

        public virtual string ContentInfo()
        {
            return "n";
        }

        public virtual string AcceleratorSectionInfo()
        {
            return "n";
        }

        public virtual string AcceleratorType()
        {
            return "n";
        }

        public virtual string AcceleratorInfo()
        {
            return "n";
        }

        /// <summary>
        /// Counted only when the parent's ClassID is d/menu.category. It adds up the visible
        /// children of each visible child. Example: A visible with 3 visible children and B hidden
        /// with 2 gives 3.
        /// </summary>
        public void AcceleratorTileCount(out int acceleratorTileCount)
        {
            acceleratorTileCount = 0;
            if (Parent != null)
            {
                FSLogger.DebugC("CurrentID:%s1, ParentID:%s2/%s3", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID, Parent.ID, Parent.ClassID);
                if (Parent.ClassID == "d/menu.category")
                {
                    if (m_control?.listComponent != null)
                    {
                        foreach (Component controlComp in m_control.listComponent)
                        {
                            if (controlComp.Visible)
                            {
                                acceleratorTileCount = acceleratorTileCount + controlComp.VisibleChildCount();
                            }
                        }
                    }

                    FSLogger.DebugC("COUNT : %d1", acceleratorTileCount);
                }
            }
        }

        /// <summary>
        /// Needs three ancestors and a great-grandparent of class d/menu.category. It walks the
        /// grandparent's visible groups in order, adding each group's visible child count until it
        /// reaches the group that holds this component, then adds this component's unfiltered
        /// position there. Example: first group with 4 visible tiles, then this at position 1 in
        /// the next group gives 5. Otherwise the result is -1.
        /// </summary>
        public void GetAcceleratorTilePositionIndex(out int positionIndex)
        {
            int acceleratorTileCount = 0;

            if (Parent == null || Parent.Parent == null || Parent.Parent.Parent == null)
            {
                positionIndex = -1;
                FSLogger.ErrorC("It is not acclerator: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID);
                return;
            }

            if (Parent.Parent.Parent?.ClassID == "d/menu.category")
            {
                if (Parent.Parent.m_control?.listComponent == null)
                {
                    positionIndex = -1;
                    FSLogger.DebugC("Laucher's m_control is null");
                    return;
                }

                foreach (Component controlListComp in Parent.Parent.m_control.listComponent)
                {
                    if (!controlListComp.Visible)
                    {
                        continue;
                    }

                    int tmpPositionIndex = controlListComp.Position(this);
                    if (tmpPositionIndex != -1)
                    {
                        positionIndex = tmpPositionIndex + acceleratorTileCount;
                        FSLogger.DebugC("positionIndex: %d1 /acceleratorTileCount: %d2", positionIndex, acceleratorTileCount);
                        return;
                    }

                    acceleratorTileCount = acceleratorTileCount + controlListComp.VisibleChildCount();
                }
            }

            positionIndex = -1;
            FSLogger.DebugC("Does not found: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID);
        }

        /// <summary>
        /// Flattens the grandparent's children and their children in order. count is every visible
        /// component, positionIndex is the number of visible components before this one, and
        /// positionId is the last of those. Example: [a, b] then [this, c], all visible, gives 2,
        /// "b" and 4. Because find is set before the visibility test, this component is never
        /// counted in its own index. It returns false, leaving count unchanged, when there is no
        /// parent or grandparent.
        /// </summary>
        public bool PositionIndex(ref int positionIndex, ref string positionId, ref int count)
        {
            positionIndex = 0;
            positionId = "";
            FSLogger.DebugC("CurrentID:%s1, ParentID:%s2/%s3", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID, Parent?.ID, Parent?.ClassID);
            if (Parent == null || Parent.Parent == null)
            {
                return false;
            }
            
            int find = 0;
            count = 0;

            if (Parent.Parent?.m_control?.listComponent != null)
            {
                foreach (var c in Parent.Parent.m_control.listComponent)
                {
                    FSLogger.DebugC("LAYER ID:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, c.ID);
                    if (c.m_control == null)
                        continue;

                    foreach (var o in c.m_control.listComponent)
                    {
                        FSLogger.DebugC("    COMP ID:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, o.ID);
                        if (o == this)
                        {
                            find = 1;
                        }
                        if (o.Visible)
                        {
                            if (find == 0)
                            {
                                positionIndex = positionIndex + 1;
                                positionId = o.ID;
                            }
                            count = count + 1;
                        }
                    }
                }
            }

            FSLogger.DebugC("Current App/System Index : %d1", positionIndex);

            return true;
        }

        public virtual string VoiceName()
        {
            return null;
        }

        /// <summary>
        /// Indents by one space per level and lists each element's UIJson with its index before
        /// recursing into the children.
        /// </summary>
        public string DebugInfo(int depth)
        {
            string ret = "";

            // debug info
            ret += new string(' ', depth) + ID + "\n";

            int idx = 0;

            if (Elements != null)
            {
                foreach (Element e in Elements)
                {
                    ret += new string(' ', depth) + ">" + idx.ToString() + ":" + e.UIJson + "\n";
                    idx++;
                }
            }

            if (m_control?.listComponent != null)
            {
                foreach (Component compo in m_control.listComponent)
                {
                    ret += compo.DebugInfo(depth + 1);
                }
            }
    
            return ret;
        }

        /// <summary>
        /// Marked obsolete as an error, so code calling it does not compile.
        /// </summary>
        [Obsolete("Deprecated API, Please do not use AppList", true)]
        public virtual string[] AppList()
        {
            List<string> childrenID = Components();
            return childrenID.ToArray();
        }

        /// <summary>
        /// Loops, logging and sleeping 100 ms at a time, until the FSLogger.CurrentTime difference
        /// reaches 1000000, then returns the child IDs in list order.
        /// </summary>
        [Obsolete("Deprecated API, Please do not use Components", true)]
        public virtual List<string> Components()
        {
            long waitingLetime = FSLogger.CurrentTime();
            while(FSLogger.CurrentTime() - waitingLetime < 1000000)
            {
                FSLogger.DebugC("Deprecated API...");
                Thread.Sleep(100);
            }

            List<Component> childComponents = ChildAll();
            List<string> childrenID = new List<string>();
            foreach (Component comp in childComponents)
            {
                childrenID.Add(comp.ID);
            }
            return childrenID;
        }

        /// <summary>
        /// The base handler acts only on the component with ID d/media.category: Add registers the
        /// child's ID in the media list and Remove unregisters it. All other events and components
        /// are ignored.
        /// </summary>
        public virtual void OnChildEvent(ChildEvent type, Component comp)
        {
            /* Used by media.category to Update mediaList */
            if (ID == "d/media.category")
            {
                if (type == ChildEvent.Add)
                {
                    PreviewManager.UpdateMediaList(comp.ID, true);
                }
                else if (type == ChildEvent.Remove)
                {
                    PreviewManager.UpdateMediaList(comp.ID, false);
                }
            }
        }
    }

    /// <summary>
    /// Interface for Component Factory
    /// </summary>
    public interface IComponentFactory
    {
        /// <summary>
        /// Get Components
        /// </summary>
        /// <param name="cvm">ComponentVersionManager Reference</param>
        /// <returns>success/fail</returns>
        bool GetComponents(ref ComponentVersionManager cvm);
    }
    /// <summary>
    /// Operation managed by BMS
    /// </summary>
    internal interface IAddToHome
    {
        /// <summary>
        /// Add To Home
        /// </summary>
        /// <param name="context">Context</param>
        void OnAddToHome(FSEventManager.Object context);

        /// <summary>
        /// Remove From Home
        /// </summary>
        /// <param name="context">Context</param>
        void OnRemoveFromHome(FSEventManager.Object context);
    }
}
