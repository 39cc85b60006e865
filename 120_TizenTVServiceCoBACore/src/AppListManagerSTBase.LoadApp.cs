/*
 * Builds the launcher's component tree and sets its initial focus. LoadApp stops and empties the
 * component thread pool, then runs either the whole first screen (when no system layer is cached
 * yet) or only the app layer, with the pool enabled under its lock. It then caches the system and
 * app layers from the first screen. Next it waits on the threads and pending updates collected in
 * Component's static lists, picks a focus with DetermineFocus, and reorders the pool with
 * PreloadPreview so the components nearest the focus come first. Finally it posts events that
 * restart the pool and register voice commands.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using System.Linq;

namespace Tizen.TV.Service.CoBA.Core
{
    internal partial class AppListManagerSTBase
    {
        /// <summary>
        /// Joins every thread in Component.listThread, then polls UpdateCount until it reaches zero
        /// or the retries run out. After that it calls UpdateItem on every listUpdateComponent
        /// entry, even after a timeout. A timeout is only logged.
        /// </summary>
        private void WaitElementUpdate()
        {
            if (Component.listThread != null)
            {
                FSLogger.Debug("Before WaitAll");
                lock (Component.listThread)
                {
                    Component.listThread.ForEach(action => action.Join());
                }
                FSLogger.Debug(string.Format("Before UpdateItem all : {0}", Component.UpdateCount()));
                // There are 100 retries with a 10 ms sleep each, so the wait for pending updates
                // is bounded at about one second.
                int loop = 100;
                while (Component.UpdateCount() != 0)
                {
                    FSLogger.Debug(".");
                    if (loop == 0)
                    {
                        FSLogger.Error(string.Format("TimeOut for waiting Update {0}", Component.UpdateCount()));
                        break;
                    }
                    Thread.Sleep(10);
                    loop--;
                }
                Component.listUpdateComponent.ForEach(comp => comp.UpdateItem());
            }
            // Cleared so a later call does not join the same threads again.
            Component.listThread = null;
        }
        /// <summary>
        /// A non-empty initialFocusID that matches a component overwrites the static
        /// Component.focusComponent. If it matches nothing, the existing value is kept. With no
        /// focus set, it falls back to "s/source" in comps, then to comps[0], and it returns null
        /// when comps is empty.
        /// </summary>
        private Component DetermineFocus(List<Component> comps)
        {
            Component focus;

            if (!String.IsNullOrEmpty(this.initialFocusID))
            {
                FSLogger.Debug("initialFocusID : " + this.initialFocusID);

                List<Component> list = new List<Component>();
                this.GetComponents(this.initialFocusID, ref list);
                if (list != null && list.Count > 0)
                {
                    Component.focusComponent = list[0];
                }

                FSLogger.Debug("focusComponent : " + Component.focusComponent?.ID);
            }

            focus = Component.focusComponent;
            FSLogger.Debug(".");
            if (focus == null && comps != null && comps.Count > 0)
            {
                focus = comps.Find((item) => item.ID == "s/source");
                if (focus == null)
                {
                    focus = comps[0];
                }
            }

            return focus;
        }

        /// <summary>
        /// Builds a new pool order that fans outward from sel: index+1, index-1, index+2, index-2
        /// and so on, with sel itself left out. For example, pool [A,B,C,D,E] with sel C gives
        /// D,B,E,A. If sel is not in the pool, the pool's current order is reused. If sel is null,
        /// an empty list is set.
        /// </summary>
        private void PreloadPreview(Component sel)
        {
            List<Component> providers = new List<Component>();

            FSLogger.CheckTime("LoadApp - Prepare preview loading thread");

            if (sel != null)
            {
                List<Component> oldProviders = new List<Component>();

                Singleton<ComponentThreadPool>.GetInstance().GetComponents(oldProviders);

                foreach (Component item in oldProviders)
                {
                    FSLogger.Debug("OLDCOMP: " + item.ID);
                }

                int index = oldProviders.FindIndex((item) => item == sel);

                if (index < 0)
                {
                    Singleton<ComponentThreadPool>.GetInstance().GetComponents(providers);
                }
                else
                {
                    // Setting range to the full count makes the loop reach both ends of the list
                    // wherever the index is. The bounds checks inside skip the indexes that fall
                    // outside it.
                    int range = oldProviders.Count;

                    if (range < oldProviders.Count - index - 1) range = oldProviders.Count - index - 1;

                    FSLogger.Debug("   SEL COMP:" + sel.ID);
                    for (int i = 1; i <= range; i ++)
                    {
                        if (index + i < oldProviders.Count)
                        {
                            providers.Add(oldProviders[index + i]);
                        }
                        if (index - i >= 0)
                        {
                            providers.Add(oldProviders[index - i]);
                        }
                    }
                }

                foreach (Component item in providers)
                {
                    FSLogger.Debug("NEWCOMP: " + item.ID);
                }
            }

            FSLogger.Debug("-----");
            Singleton<ComponentThreadPool>.GetInstance().Set(providers);
        }

        public void LoadApp()
        {
            FSLogger.CheckTime("LoadApp - START");
            using (CheckTime time = new CheckTime("LoadApp"))
            {
                // Stopping and emptying the pool first keeps components from a previous load out
                // of this one.
                Singleton<ComponentThreadPool>.GetInstance().Stop();

                ComponentManager compManager = Singleton<ComponentManager>.GetInstance();

                Singleton<ComponentThreadPool>.GetInstance().RemoveAll();

                lock (Singleton<ComponentThreadPool>.GetInstance().AutoLock())
                {
                    // The pool is enabled only while the first screen runs and is disabled again
                    // before the lock is released.
                    Singleton<ComponentThreadPool>.GetInstance().SetEnable(true);

                    FSLogger.CheckTime("LoadApp - RunFirstScreen");
                    //Run SystemLayer
                    FSLogger.Debug("Process LoadApp, start componentSystemLayer !!! : " + (this.componentSystemLayer == null ? "null" : "not null"));
                    // New lists are made before the run, so WaitElementUpdate sees only entries
                    // from this load.
                    Component.listThread = new List<Thread>();
                    Component.listUpdateComponent = new List<Component>();
                    // A null system layer means nothing has been loaded yet, so the whole first
                    // screen runs. On later loads only the app layer is run again.
                    if (this.componentSystemLayer == null)
                    {
                        this.componentFirstScreen.Run(2);
                    }
                    else
                    {
                        this.componentAppLayer.Run(1);
                    }

                    FSLogger.Debug("Process LoadApp, start componentAppLayer ");
                    // Both layer references are read again from the first screen on every load.
                    this.componentSystemLayer = (ComponentSystemLayerBase)this.componentFirstScreen.Child(ComponentSystemLayerBase.CLASS_ID);
                    this.componentAppLayer = (ComponentAppLayerBase)this.componentFirstScreen.Child(ComponentAppLayerBase.CLASS_ID);

                    Singleton<ComponentThreadPool>.GetInstance().SetEnable(false);
                }

                FSLogger.CheckTime("LoadApp - WantToFocus");

                //Set Focus
                List<Component> comps = new List<Component>();

                Singleton<ComponentThreadPool>.GetInstance().GetComponents(comps);

                FSLogger.Debug(string.Format(" ThreadPool : {0}", comps.Count));

                // Must come after the run and before DetermineFocus, which reads
                // Component.focusComponent.
                this.WaitElementUpdate();

                Component focus = this.DetermineFocus(comps);
                FSLogger.CheckTime("LoadApp - SetFocus");
                if (focus != null)
                {
                    Singleton<ComponentThreadPool>.GetInstance().RunComponent(focus);

                    FSLogger.Debug("SetFocus : " + focus.Node?.ToString() + "ID:" + focus.ID);

                    // A failure in BPI focus is only logged, so preloading and the event
                    // registration below still take place.
                    try
                    {
                        BPIFactory.GetInstance().SetFocus(focus.Node);
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                    }
                }

                this.PreloadPreview(focus);

                // The pool is re-enabled and started from a posted event rather than right away.
                FSEventManager.Send((FSEventManager.Object o) =>
                {
                    Singleton<ComponentThreadPool>.GetInstance().SetEnable(true);
                    Singleton<ComponentThreadPool>.GetInstance().Start();
                });

                FSLogger.CheckTime("LoadApp - Register events");
                time.Check();
                FSEventManager.Send<FSEventManager.Object>(UpdateNoti);
            }
            FSLogger.CheckTime("LoadApp - END");
        }

        /// <summary>
        /// Registers voice commands for the children of both layers, with the third argument false
        /// for the system layer and true for the app layer. It then publishes the preloading list
        /// through NotifyComponent.
        /// </summary>
        private void UpdateNoti(FSEventManager.Object obj)
        {
            VoiceManager voiceManager = Singleton<VoiceManager>.GetInstance();
            voiceManager.RegisterVoiceCommandList(componentSystemLayer?.ChildAll(), VCAction.CompSelect, false);
            voiceManager.RegisterVoiceCommandList(componentAppLayer?.ChildAll(), VCAction.CompSelect, true);
            this.NotifyComponent();
        }
    }
}
