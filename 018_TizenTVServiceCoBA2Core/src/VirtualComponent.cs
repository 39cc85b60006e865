/*
 * Builds and tears down a tree of components marked virtual, and may only be entered from the BPI
 * main thread. Create instantiates and runs the root, then walks the ids from each component's
 * CacheList, instantiating missing children and recursing into them. Destroy walks the children
 * depth-first, calling OnExit on each component after its whole subtree. Both walks share the
 * static startTime: once allocPeriod has passed in FSLogger.CurrentTime units, the walk awaits 500
 * ms before the next child and restarts the window.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA2.Core
{
    public class VirtualComponent
    {
        /// <summary>
        /// Start of the current pacing window, shared by the create and destroy walks and reset
        /// whenever a pause is taken.
        /// </summary>
        private static long startTime;
        private const long allocPeriod = 10000L;
        public static async Task<Component> Create(string id)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            if (!CheckMainThread())
            {
                throw new Exception("Create not called by main thread");
            }
            Component comp;
            using (new CheckTime("Create " + id))
            {
                comp = ComponentManager.GetInstance().Instance(id);
                // Instance may return null, in which case nothing runs and the caller receives
                // null.
                if (comp != null)
                {
                    comp.IsVirtual = true;
                    comp.Run();
                    // The window restarts after the root runs, so pacing counts only the child
                    // walk.
                    startTime = FSLogger.CurrentTime();
                    await CreateChild(comp);
                }
            }
            return comp;
        }
        public static Task Destroy(Component comp)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            if (!CheckMainThread())
            {
                throw new Exception("Destroy not called by main thread");
            }
            FSLogger.DebugC(comp?.ID);
            startTime = startTime = FSLogger.CurrentTime();
            // comp must not be null, because DestroyChild reads comp.m_control directly.
            return DestroyChild(comp);
        }

        private static async Task DestroyChild(Component comp)
        {
            if (comp.m_control != null)
            {
                foreach (Component child in comp.m_control.listComponent)
                {
                    var curTime = FSLogger.CurrentTime();
                    // The check runs before each child, not before the root. With startTime 0, a
                    // child reached at 9999 goes straight on, while one reached at 10000 first
                    // waits 500 ms.
                    if (curTime - startTime >= allocPeriod)
                    {
                        await Task.Delay(500);
                        startTime = FSLogger.CurrentTime();
                    }
                    await DestroyChild(child);
                }
            }
            // OnExit on this component is reached only after every child's subtree has exited,
            // pauses included.
            comp.OnExit();
            comp = null;
        }

        private static bool CheckMainThread()
        {
            int main = BPIFactory.GetInstance().MainThreadID();
            int current = Thread.CurrentThread.ManagedThreadId;
            if (main != current)
            {
                FSLogger.ErrorC("ThreadID[%d1]  (Main:[%d2])", current, main);
                return false;
            }
            return true;
        }
        private static async Task CreateChild(Component comp)
        {
            FSLogger.DebugC(comp?.ID);
            // A null list means no children; an empty list simply loops zero times.
            List<String> childList = comp.CacheList();
            if (childList != null)
            {
                foreach (String childId in childList)
                {
                    var curTime = FSLogger.CurrentTime();
                    if (curTime - startTime >= allocPeriod)
                    {
                        await Task.Delay(500);
                        startTime = FSLogger.CurrentTime();
                    }
                    // A child already in listComponent is only marked virtual; it is not run again
                    // and its own children are not walked.
                    Component child = comp.m_control.listComponent.Find(item => item.ID == childId);
                    if (child != null)
                    {
                        child.IsVirtual = true;
                    }
                    else
                    {
                        // The new child is created with comp as its parent, and a null result is
                        // skipped without logging.
                        child = ComponentManager.GetInstance().Instance(childId, comp);
                        if (child != null)
                        {
                            child.IsVirtual = true;
                            child.Run();
                            // Adding the child here is what lets DestroyChild reach it later; the
                            // recursion then builds its subtree.
                            comp.m_control.listComponent.Add(child);
                            await CreateChild(child);
                        }
                    }

                }
            }
            else
            {
                FSLogger.DebugC("%s1 has no child", s1: comp.ID);
            }

        }
    }
}
