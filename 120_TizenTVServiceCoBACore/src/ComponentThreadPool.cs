/*
 * Runs one background thread that works through a queue of components and, for each, creates its
 * sub-components with the ID list registered for it. AddComponents queues a component, records its
 * IDs in hash and signals the semaphore. m_Main wakes, takes the queue head under lock(this) and
 * hands it to RunComponent, then sleeps before the next one. PriorityUp reorders the queue, and
 * Start, Stop and Finish control the thread's life through the escape flag and an extra semaphore
 * signal.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class ComponentThreadPool : Singleton<ComponentThreadPool>
    {
        /// <summary>
        /// Only stored by SetEnable and returned by Enable.
        /// </summary>
        private bool enable = false;

        /// <summary>
        /// Tells m_Main to leave its loops. Start resets it, and Stop and Finish set it.
        /// </summary>
        private bool escape = false;
        private static readonly int TIMER_DELAY = 2000;

        /// <summary>
        /// Counts pending wake-ups, one per AddComponents or Set, up to 500. Releasing past 500
        /// throws SemaphoreFullException.
        /// </summary>
        private Semaphore semWakeupBGLoading = new Semaphore(0, 500);
        private List<Component> listBgLoading = new List<Component>();

        /// <summary>
        /// Components still waiting to be run, with their sub-component IDs. RunComponent only acts
        /// on components found here.
        /// </summary>
        private Dictionary<Component, ParallelComponent> hash = new Dictionary<Component, ParallelComponent>();

        private Thread th = null;

        private class ParallelComponent
        {
            public Component comp;
            public string[] ids;
            public ParallelComponent(Component _comp, string[] _ids)
            {
                comp = _comp;
                ids = _ids;
            }
        }

        public ComponentThreadPool()
        {
        }

        /// <summary>
        /// The whole pool is skipped on Android TV with the Eden profile.
        /// </summary>
        public void Start()
        {
            if (FSSystemProperty.IsAndroidTV && FSSystemProperty.IsEdenProfile == true)
            {
                FSLogger.ErrorC("Ignore");
                return;
            }
            FSLogger.DebugC("Start {arg0}", th == null ? "T" : "F");
            if (th == null)
            {
                th = new Thread((unused) => m_Main());
                // Must be cleared before starting, since an earlier Stop or Finish left it true
                // and the new thread would exit at once.
                escape = false;
                th.Start();
            }
        }

        /// <summary>
        /// The extra Release wakes a thread blocked in WaitOne so it can see escape and return
        /// before Join.
        /// </summary>
        public void Stop()
        {
            FSLogger.DebugC("Stop {arg0}", th == null ? "T" : "F");
            if (th != null)
            {
                escape = true;
                semWakeupBGLoading.Release();
                th.Join();
                th = null;
            }
        }

        /// <summary>
        /// Signals the thread to end without waiting for it, so it can be called from the
        /// finalizer.
        /// </summary>
        internal void Finish()
        {
            FSLogger.DebugC("Finish {arg0}", escape ? "T" : "F");
            if (!escape)
            {
                escape = true;
                semWakeupBGLoading.Release();
            }
        }

        ~ComponentThreadPool()
        {
            Finish();
        }

        private void m_Main()
        {
            FSThread.SetName("PreloadPreview");
            FSLogger.DebugC("Begin ComponentThreadPool");
            while (!escape)
            {
                // Blocks until something is queued or shutdown is signalled.
                semWakeupBGLoading.WaitOne();
                if (escape)
                {
                    FSLogger.DebugC("PreloadingPreviewPage escape");
                    break;
                }
                Component comp = null;

                // Drains the list; the inner loop leaves when the list is empty or escape is set,
                // then waits on the semaphore again.
                while (!escape)
                {
                    lock (this)
                    {
                        // Each queued add released once, so several items leave extra signals.
                        // Taking one here without blocking keeps the outer wait from cycling
                        // through empty passes.
                        if (listBgLoading.Count > 1)
                            semWakeupBGLoading.WaitOne(0); // reset sem: (Count - 1) == Sem Count
                        if (listBgLoading.Count > 0)
                        {
                            comp = listBgLoading[0];
                            listBgLoading.RemoveAt(0);
                            // Remains
                            string rest = "";
                            foreach (Component c in listBgLoading)
                            {
                                if (c == null) continue;
                                rest += " " + c.ID;
                            }
                            FSLogger.DebugC("BG Loading : {arg0}", rest);
                        }
                        else
                            break;
                    }

                    // comp stays null here only when the dequeued entry was itself null. That case
                    // waits 2000 ms.
                    if (comp == null)
                        Thread.Sleep(TIMER_DELAY);
                    else
                    {
                        FSLogger.DebugC(" m_Main::COMP:{arg0}", comp.ID);
                        // Passes false, so sub-components are requested without a separate thread.
                        Singleton<ComponentThreadPool>.GetInstance().RunComponent(comp, false);
                        int nDelay = 100;
                        // The pause between components is 1000 ms when Vdb's Idle value is 0,
                        // otherwise 100 ms.
                        if (Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.Idle) == 0)
                        {
                            nDelay = 1000;
                        }
                        Thread.Sleep(nDelay);
                    }

                    // Reset...
                    comp = null;
                }
            }
            FSLogger.DebugC("PreloadingPreviewPage Terminated");
        }

        /// <summary>
        /// Moves each of the ID's components to the queue front. Index 0 (already first) and -1
        /// (not queued) are skipped. With queue [A,B,C,D] and components [C,D], C gives [C,A,B,D],
        /// then D gives [D,C,A,B].
        /// </summary>
        public void PriorityUp(string id)
        {
            FSLogger.DebugC("Preloading ID:{arg0}", id);
            List<Component> listComponents = new List<Component>();
            if (!AppListManager.GetInstance().GetComponents(id, ref listComponents))
            {
                FSLogger.DebugC("ID<{arg0}> is not existed.", id);
                return;
            }

            lock (this)
            {
                foreach (Component comp in listComponents)
                {
                    int index = listBgLoading.FindIndex((it) => it == comp);
                    if (index > 0)
                    {
                        FSLogger.DebugC("Change from {arg0}({arg1}) to 0", index, comp.ID);
                        listBgLoading.RemoveAt(index);
                        listBgLoading.Insert(0, comp);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the queue with the caller's list object itself and signals once. hash is left
        /// untouched, so listed components without an entry there are skipped by RunComponent.
        /// </summary>
        public void Set(List<Component> list)
        {
            lock (this)
            {
                listBgLoading = list;
                FSLogger.DebugC(" ThreadPool : {arg0}", listBgLoading.Count);
                semWakeupBGLoading.Release();
            }
        }

        /// <summary>
        /// Empties the queue but keeps hash entries, so those components can still be run directly
        /// through RunComponent.
        /// </summary>
        public void RemoveAll()
        {
            lock (this)
            {
                listBgLoading.Clear();
            }
        }

        /// <summary>
        /// Returns the object used by lock(this), so callers can hold the same lock as the pool.
        /// </summary>
        public object AutoLock()
        {
            return this;
        }

        public void SetEnable(bool _enable)
        {
            if (FSSystemProperty.IsAndroidTV && FSSystemProperty.IsEdenProfile == true)
            {
                FSLogger.ErrorC("Ignore");
                return;
            }
            lock (this)
            {
                FSLogger.DebugC("SetEnable : {arg0}", _enable ? "T" : "F");
                enable = _enable;
            }
        }

        public bool Enable()
        {
            return enable;
        }

        /// <summary>
        /// A component already in hash only has its IDs replaced. It is not queued twice and no
        /// extra signal is sent. Returns false only for a null component.
        /// </summary>
        public bool AddComponents(Component comp, string[] ids)
        {
            if (comp == null)
                return false;
            lock (this)
            {
                if (!hash.ContainsKey(comp))
                {
                    ParallelComponent pc = new ParallelComponent(comp, ids);
                    hash.Add(comp, pc);
                    listBgLoading.Add(comp);
                    semWakeupBGLoading.Release();
                }
                else
                {
                    FSLogger.DebugC("Comp:{arg0} is already existed in ThreadPool", comp.ID);
                    ParallelComponent pc = new ParallelComponent(comp, ids);
                    hash[comp] = pc;
                }
            }
            return true;
        }

        /// <summary>
        /// Appends every component still waiting in hash; always returns true.
        /// </summary>
        public bool GetComponents(List<Component> comps)
        {
            lock (this)
            {
                foreach (KeyValuePair<Component, ParallelComponent> kvp in hash)
                {
                    comps.Add(kvp.Key);
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the entry under the lock and calls RequestCreateSubComponents outside it.
        /// Returns true only when comp was still pending, so each registration runs at most once.
        /// </summary>
        public bool RunComponent(Component comp, bool useThread = true)
        {
            bool ret = false;
            string[] ids = null;
            lock (this)
            {
                FSLogger.DebugC("DEBUG BEGIN : {arg0}", comp.ID);
                if (hash.ContainsKey(comp))
                {
                    ids = hash[comp].ids;
                    hash.Remove(comp);
                    ret = true;
                }
            }
            if (ret)
            {
                comp.RequestCreateSubComponents(ids, useThread);
            }
            FSLogger.DebugC("DEBUG END   : {arg0} ret: {arg1}", comp.ID, ret ? "T" : "F");
            return ret;
        }
    }
}
