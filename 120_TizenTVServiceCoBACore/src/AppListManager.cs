/*
 * Wraps one AppListManagerST object shared by every AppListManager and forwards component list
 * calls to it while holding a lock on that object. Construction and finalization keep a static
 * count of live wrappers. The first construction checks privileges, builds the shared object from
 * LauncherType and creates the static instance returned by GetInstance; the count falling to zero
 * drops the shared object. Each wrapper may hold one app change listener registration, removed
 * when that wrapper is finalized. A wrapper must be constructed before the forwarding methods run,
 * since they lock on the shared object.
 */
using System;
using System.Collections.Generic;

using System.Threading;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    public class AppListManager
    {
        internal static readonly int MAX_TILE = 40;


        private AppListManagerST.ObjChangeApp obj = null;
        /// <summary>
        /// Passed through unchanged to the shared object's VisibleChildCount.
        /// </summary>
        public enum Type
        {
            All,
            App,
            System
        };

        /// <summary>
        /// Read only when the live count goes from zero to one, so a change affects only the next
        /// shared object created.
        /// </summary>
        internal static string LauncherType = "Media";
        private static AppListManagerST st = null;
        /// <summary>
        /// Constructions minus finalizations, guarded by autolock; it decides when st is built and
        /// when it is released.
        /// </summary>
        private static int cnt = 0;
        private static readonly object autolock = new object();
        public AppListManager(IChangeApp listener = null)
        {
            lock (autolock)
            {
                cnt++;
                // Only the first live wrapper builds the shared object; later wrappers reuse it.
                if (cnt == 1)
                {
                    try
                    {
                        FSPrivilegeUtil.PrivilegeChecker();
                        FSLogger.DebugC("new AppListManagerST(%s1)", LauncherType);
                        st = new AppListManagerST(LauncherType);
                        // When no singleton exists yet, GetInstance runs a nested constructor
                        // inside this same lock; Monitor locks are reentrant, so that call raises
                        // cnt from 1 to 2 and does not build a second shared object.
                        GetInstance();
                    }
                    catch
                    {
                        // Undo the count and suppress this object's finalizer so the failed
                        // construction is not counted down twice; the exception then reaches the
                        // caller.
                        cnt--;
                        GC.SuppressFinalize(this);
                        throw;
                    }
                }
                FSLogger.DebugC("AppListManager Constructor:%d1", cnt);
                if (listener != null)
                {
                    // The registration handle is kept in obj so the finalizer or
                    // SetAppChangeListener can remove it later.
                    obj = st.AddAppChangeListener(listener);
                }
            }
        }

        ~AppListManager()
        {
            // The listener is removed before the count drops, while st still refers to the shared
            // object.
            lock (st)
            {
                if (obj != null)
                {
                    st.RemoveAppChangeListener(obj);
                }
            }
            lock (autolock)
            {
                cnt--;
                FSLogger.DebugC("AppListManager Destructor:%d1", cnt);
                if (cnt == 0)
                {
                    // With the last wrapper gone the shared object is released, and the next
                    // constructor builds a new one.
                    st = null;
                }
            }
        }

        private static AppListManager instance = null;
        public static AppListManager GetInstance()
        {
            if (instance == null)
            {
                instance = new AppListManager();
            }
            return instance;
        }

        private void CheckMainThread()
        {
            // Asserts that the caller runs on the thread BPIFactory reports as main.
            FSLogger.Assert((Thread.CurrentThread.ManagedThreadId == BPIFactory.GetInstance().MainThreadID()));
        }

        public void SetInitialFocusID(string CompID)
        {
            lock (st)
            {
                FSLogger.ErrorC("SetInitiailFocusID :%s1", CompID);
                st.SetInitialFocusID(CompID);
            }
        }

        public bool AddComponent(string id, bool move = true, object userdata = null)
        {
            lock (st)
            {
                FSLogger.ErrorC("AddComponents id%s1, move%s2", id, move ? ("T") : ("F"));
                var ret = st.AddComponent(id, move, userdata);
                FSLogger.DebugC("AddComponents ret:%s1", (ret == true) ? ("T") : ("F"));
                return ret;
            }
        }

        public Component InsertComponent(string previous, string id, bool move = true, object userdata = null)
        {
            lock (st)
            {
                FSLogger.ErrorC("InsertComponent previons:%s1, id:%s2, move:%s3", previous, id, move ? ("T") : ("F"));
                Component comp = st.InsertComponent(previous, id, move, userdata);
                FSLogger.DebugC("InsertComponent Comp.ID:%s1", comp?.ID);
                return comp;
            }
        }

        public void RemoveComponent(string id)
        {
            lock (st)
            {
                FSLogger.ErrorC("RemoveComponent:%s1", id);

                // Under CoBA_2 the id is also dropped from the add-to-home list, even when the
                // component itself is not found below.
                if (CoBAVersionManager.CoBAVersion == CoBAVersionManager.Version.CoBA_2)
                {
                    var addCH = Singleton<AddToHomeManager>.GetInstance();
                    addCH.RemoveFromAddList(id);
                }

                // Removal is forwarded only for an id the shared object knows; an unknown id is
                // just logged.
                if (st.CheckComponent(id) == true)
                {
                    st.RemoveComponent(id);
                }
                else
                {
                    FSLogger.ErrorC("Can't find %s1", id);
                }
            }
        }

        public void RenameComponent(string oldname, string newname)
        {
            lock (st)
            {
                FSLogger.ErrorC("RenameComponent : %s1 / %s2", oldname, newname);
                st.RenameComponent(oldname, newname);
            }
        }

        public void MoveComponent(int from, int to)
        {
            lock (st)
            {
                FSLogger.ErrorC("MoveComponent from:%d1, to:%d2", from, to);
                st.MoveComponent(from, to);

            }
        }

        public bool CheckComponent(string id)
        {
            lock (st)
            {
                FSLogger.DebugC("CheckComponent");
                return st.CheckComponent(id);
            }
        }
        public List<String> Components()
        {
            lock (st)
            {
                FSLogger.DebugC("Components");
                return st.Components();
            }
        }
        public bool GetComponents(string id, ref List<Component> list)
        {
            lock (st)
            {
                FSLogger.DebugC("GetComponents");
                // This public overload passes 9999 for both max and depth, while the internal
                // overload below lets the caller choose both limits.
                return st.GetComponents(id, ref list, 9999, 9999);
            }
        }
        internal bool GetComponents(string id, ref List<Component> list, int max, int depth)
        {
            lock (st)
            {
                FSLogger.DebugC("GetComponents");
                return st.GetComponents(id, ref list, max, depth);
            }
        }
        public void UpdateAll()
        {
            lock (st)
            {
                st.UpdateAll();
            }
        }

        public int VisibleChildCount(Type type)
        {
            lock (st)
            {
                return st.VisibleChildCount(type);
            }
        }

        public Component CreateInstance(string id, Component parent)
        {
            // parent must be non-null, since its ID is logged before the check.
            FSLogger.ErrorC("CreateInstance %s1, parent : %s2", id, parent.ID);
            // Only a parent whose ID equals ComponentAppLayerBase.CLASS_ID is accepted; any other
            // parent gets null and ComponentManager is not called. No lock on the shared object is
            // taken in this method.
            if (parent.ID != ComponentAppLayerBase.CLASS_ID)
            {
                FSLogger.ErrorC("Invalid Parent : %s1", parent.ID);
                return null;
            }
            return Singleton<ComponentManager>.GetInstance().Instance(id, parent);
        }


        public void Finish()
        {
            lock (st)
            {
                st.Finish();
            }
        }

        internal void SetAppChangeListener(IChangeApp listener)
        {
            lock (st)
            {
                // The previous registration is removed first, so this wrapper keeps at most one
                // listener in the shared object.
                if (obj != null)
                {
                    st.RemoveAppChangeListener(obj);
                }
                obj = st.AddAppChangeListener(listener);
            }
        }

        internal void Preloading(string id)
        {
            lock (st)
            {
                st.Preloading(id);
            }
        }

        internal void LoadApp(int loadDepth = -1)
        {
            lock (st)
            {
                // loadDepth defaults to -1 and is handed to the shared object as given.
                st.LoadApp(loadDepth);
            }
        }
        internal void SetRootComponent(Component comp)
        {
            lock (st)
            {
                st.SetRootComponent(comp);
            }
        }
        public void SetFocusOnShow()
        {
            lock (st)
            {
                st.SetFocusOnShow();
            }

        }

    }
}
