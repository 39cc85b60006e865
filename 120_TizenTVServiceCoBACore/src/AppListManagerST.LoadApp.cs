/*
 * Builds the component tree when the app list loads and sets the first focus. LoadApp stops and
 * empties the shared ComponentThreadPool, then runs either the first-screen root or the app layer
 * under the pool's lock. WaitElementUpdate then joins component threads and settles pending
 * updates, and only after that does DetermineFocus pick a target. PreloadPreview orders the pool's
 * components outward from the focused one. A posted event re-enables and restarts the pool, and a
 * second posted event runs UpdateNoti to register voice commands.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal partial class AppListManagerST
    {
        /// <summary>
        /// App-control key that names a component to focus; read by
        /// SetFocusOnComponentViaAppControlData.
        /// </summary>
        private static readonly string COBA_REQUEST_FOCUS_ON = "__COBA_REQUEST_FOCUS_ON__";
        /// <summary>
        /// Joins every thread in the static Component.listThread while holding a lock on that list.
        /// It then polls Component.UpdateCount every 10 ms, up to 100 times, and stops waiting even
        /// if updates remain. Only then is UpdateItem called on each entry of
        /// Component.listUpdateComponent. listThread is reset to null in every case, so a second
        /// call with no new threads does nothing.
        /// </summary>
        private void WaitElementUpdate()
        {
            if (Component.listThread != null)
            {
                FSLogger.DebugC("Before WaitAll");
                lock (Component.listThread)
                {
                    // Thread Join
                    Component.listThread.ForEach(action => { action.Join(); });
                }
                FSLogger.DebugC("Before UpdateItem all : %d1", Component.UpdateCount());
                int timeOut = 100; // 1sec
                while (Component.UpdateCount() != 0)
                { // wait anyway
                    FSLogger.DebugC(".");
                    if (timeOut == 0)
                    {// Time out
                        FSLogger.ErrorC("TimeOut for waiting Update %d1", Component.UpdateCount());
                        break;
                    }
                    Thread.Sleep(10);
                    timeOut--;
                }
                // UpdateItem after Thread sync.
                Component.listUpdateComponent.ForEach(comp => comp.UpdateItem());
            }
            Component.listThread = null;
        }

        /// <summary>
        /// A non-empty initialFocusID is resolved first. If it is found, it overwrites the static
        /// Component.focusComponent, so the choice persists after this call. With no focus
        /// component, the pool component with ID s/source is preferred, then the first component; a
        /// null or empty list yields null.
        /// </summary>
        private Component DetermineFocus(List<Component> comps)
        {
            if (!string.IsNullOrEmpty(initialFocusID))
            {
                FSLogger.DebugC("initialFocusID : %s1", initialFocusID);
                List<Component> components = new List<Component>();
                GetComponents(initialFocusID, ref components, 9999, 9999);
                if (components != null && components.Count > 0)
                {
                    Component.focusComponent = components[0];
                }
                FSLogger.DebugC("focusComponent : %s1", Component.focusComponent?.ID);
            }

            var ret = Component.focusComponent;
            FSLogger.DebugC(".");
            if (ret == null && comps != null && comps.Count > 0)
            {
                ret = comps.Find(item => item.ID == "s/source");
                if (ret == null)
                {
                    ret = comps[0];
                }
            }

            return ret;
        }


        /// <summary>
        /// Load the application
        /// </summary>
        /// <param name="loadDepth"> Level to be loaded (1,2,3,...)</param>
        public void LoadApp(int loadDepth)
        {
            FSLogger.CheckTimeC("LoadApp - START : %d1", loadDepth);

            using (CheckTime ct = new CheckTime(string.Format("LoadApp : {0}", loadDepth)))
            {
                // Stop ComponentThreadPool at the beginning
                Singleton<ComponentThreadPool>.GetInstance().Stop();
                ComponentManager cm = Singleton<ComponentManager>.GetInstance();
                Singleton<ComponentThreadPool>.GetInstance().RemoveAll();
                List<Component> comps = null;
                Component sel = null;

                // The pool is enabled only while the tree runs under its lock and is disabled
                // afterwards. The event posted at the end enables it again.
                lock (Singleton<ComponentThreadPool>.GetInstance().AutoLock())
                {
                    Singleton<ComponentThreadPool>.GetInstance().SetEnable(true);

                    FSLogger.CheckTimeC("LoadApp - RunFirstScreen");

                    FSLogger.DebugC("Process LoadApp, start componentSystemLayer !!! : %s1, loadDepth:%d1", handler?.GetAppListComponent(AppListManager.Type.System) == null ? "null" : "not null", loadDepth);
                    // On the first load, the root gets loadDepth and is run with 2. When the
                    // system layer already exists, only the app layer is run, with 1, and
                    // loadDepth is not applied.
                    if (handler?.GetAppListComponent(AppListManager.Type.System) == null)
                    {
                        componentFirstScreen.LoadDepth = loadDepth;
                        componentFirstScreen.Run(2);
                    }
                    else
                    {
                        handler?.GetAppListComponent(AppListManager.Type.App)?.Run(1);
                    }
                    FSLogger.DebugC("Process LoadApp, start componentAppLayer ");

                    if (handler != null)
                    {
                        // The root is registered with the handler in both branches.
                        handler.SetAppListComponent(componentFirstScreen);
                    }

                    Singleton<ComponentThreadPool>.GetInstance().SetEnable(false);
                }
                FSLogger.CheckTimeC("LoadApp - WantToFocus");

                comps = new List<Component>();
                Singleton<ComponentThreadPool>.GetInstance().GetComponents(comps);
                FSLogger.DebugC(" ThreadPool : %d1", comps.Count);

                // Must come before DetermineFocus, so component threads are joined and pending
                // UpdateItem calls are made before a focus target is chosen.
                WaitElementUpdate();

                sel = DetermineFocus(comps);
                FSLogger.CheckTimeC("LoadApp - SetFocus");

                if (sel != null)
                {
                    Singleton<ComponentThreadPool>.GetInstance().RunComponent(sel);
                    FSLogger.DebugC("SetFocus : %s1, ID:%s2", sel.Node?.ToString(), sel.ID);
                    // A failure in the platform focus call is only logged, so preview ordering and
                    // the pool restart below still happen.
                    try
                    {
                        BPIFactory.GetInstance().SetFocus(sel.Node);
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                    }
                }

                // Runs even when sel is null; the pool then receives an empty list.
                PreloadPreview(sel);

                // The preloading should be started after the LoadApp is completed.
                FSEventManager.Send((FSEventManager.Object o) =>
                {
                    Singleton<ComponentThreadPool>.GetInstance().SetEnable(true);
                    Singleton<ComponentThreadPool>.GetInstance().Start();

                });
                FSLogger.CheckTimeC("LoadApp - Register events");

                ct.Check("LoadApp Done.");

                FSEventManager.Send<FSEventManager.Object>(UpdateNoti);
            }
            FSLogger.CheckTimeC("LoadApp - END");
        }

        /// <summary>
        /// Registers voice commands for the system-layer children and then the app-layer children.
        /// The last argument is false for the system layer and true for the app layer.
        /// </summary>
        private void UpdateNoti(FSEventManager.Object obj)
        {
            VoiceManager voiceManager = Singleton<VoiceManager>.GetInstance();
            voiceManager.RegisterVoiceCommandList(handler?.GetAppListComponent(AppListManager.Type.System)?.ChildAll(), VCAction.CompSelect, false);
            voiceManager.RegisterVoiceCommandList(handler?.GetAppListComponent(AppListManager.Type.App)?.ChildAll(), VCAction.CompSelect, true);
        }

        /// <summary>
        /// Reorders the pool's components to fan out from the focused one, alternating the next
        /// item after it and the next before it by distance. Example: pool [A,B,C,D,E] with sel C
        /// at index 2 gives [D,B,E,A]; sel itself is left out. If sel is not in the pool, the
        /// pool's current order is used unchanged.
        /// </summary>
        private void PreloadPreview(Component sel)
        {
            List<Component> newList = new List<Component>();
            FSLogger.CheckTimeC("LoadApp - Prepare preview loading thread");
            if (sel != null)
            {
                List<Component> oldList = new List<Component>();
                Singleton<ComponentThreadPool>.GetInstance().GetComponents(oldList);
                foreach (var item in oldList)
                {
                    FSLogger.DebugC("OLDCOMP: %s1", item.ID);
                }
                var currendIndex = oldList.FindIndex(item => item == sel);
                if (currendIndex < 0)
                {
                    Singleton<ComponentThreadPool>.GetInstance().GetComponents(newList);
                }
                else
                {
                    var maxRun = oldList.Count;
                    if (maxRun < oldList.Count - currendIndex - 1)
                    {
                        maxRun = oldList.Count - currendIndex - 1;
                    }
                    FSLogger.DebugC("   SEL COMP:%s1", sel.ID);
                    // i runs up to the full list length, and the two bounds checks skip indexes
                    // past either end.
                    for (var i = 1; i <= maxRun; i++)
                    {
                        if (currendIndex + i < oldList.Count)
                        {
                            newList.Add(oldList[currendIndex + i]);
                        }
                        if (currendIndex - i >= 0)
                        {
                            newList.Add(oldList[currendIndex - i]);
                        }
                    }
                }
                foreach (var item in newList)
                {
                    FSLogger.DebugC("NEWCOMP: %s1", item.ID);
                }
            }
            FSLogger.DebugC("-----");
            Singleton<ComponentThreadPool>.GetInstance().Set(newList);
        }
    }
}
