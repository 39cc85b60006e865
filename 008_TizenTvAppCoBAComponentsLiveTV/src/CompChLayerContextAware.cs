/*
 * Defines a channel layer component that reacts to context-aware, service-list, disclaimer and
 * SLive events by refreshing itself, sometimes its default-channel children, and by sending
 * OnReloadLayers. SetID builds the control with a CacheChLayerContextAware and registers the layer
 * with the event sources. OnExit unregisters from the same sources under the same RF condition, so
 * the two must stay in step. UpdateTitleText picks the layer title from the children present and
 * the disclaimer state, and a small control subclass refreshes the layer whenever a child is
 * added.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.ContextAware;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using static Tizen.TV.Service.CoBA.Common.FSEventManager;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompChLayerContextAware : CompChLayerBase, ITitleUpdate, IServiceListChangedListener, IDisclaimerChangedListener, ISLiveEventListener, IContextAwareEventListener
    {
        public const string CLASS_ID = "s/livetv.ch_layer.context_aware";
        /// <summary>
        /// Delay handed to the reload timer created in Run.
        /// </summary>
        private static readonly uint TIMER_DELAY = 500;

        public CompChLayerContextAware(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
        }

        ~CompChLayerContextAware()
        {
            FSLogger.Debug("CompChLayerContextAware Destructor " + ID);
        }

        public override void OnExit()
        {
            base.OnExit();

            Singleton<SLiveManager>.GetInstance().UnregisterEventHandler(this);
            // Unregistration uses Param.SourceType, which must match the value used when
            // registering in SetID.
            Singleton<ContextAwareChManager>.GetInstance().UnregisterEventHandler(this, Param.SourceType);
            Singleton<Disclaimer>.GetInstance().UnregisterEventHandler(this);
            // The service-list handler exists only for RF layers, matching the conditional
            // registration in SetID.
            if (Param.Source == ParamSource.RF)
            {
                Singleton<TVServiceManager>.GetInstance().UnregisterServiceListChangedHandler(this);
            }
        }

        public override void SetID(string instanceID)
        {
            base.SetID(instanceID);
            // A new control and cache are created on each SetID call, replacing whatever m_control
            // held before.
            m_control = new CompControlChLayerContextAware(this, new CacheChLayerContextAware(this));
            Singleton<SLiveManager>.GetInstance().RegisterEventHandler(this);
            Singleton<ContextAwareChManager>.GetInstance().RegisterEventHandler(this, Param.SourceType);
            Singleton<Disclaimer>.GetInstance().RegisterEventHandler(this);
            if (Param.Source == ParamSource.RF)
            {
                Singleton<TVServiceManager>.GetInstance().RegisterServiceListChangedHandler(this);
            }
        }

        protected override void ParseInstanceID()
        {
            // The parameter is rebuilt from scratch so no value from an earlier instance ID
            // survives; ResolveSourceValue fills it through ref.
            Param = new LiveTVParameter();
            LiveTVParameter.ResolveSourceValue(InstanceID, ref Param);
            DumpLiveTVParameter();
        }

        override public void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            FSLogger.Debug("Run Start");

            try
            {
                // A failure to create the timer is only logged; ReloadTimer then keeps its
                // previous value and Run still completes.
                ReloadTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
                ReloadTimer.SetHandler(this);
            }
            catch (Exception e)
            {
                FSLogger.Error("Can't create timer " + e.Message);
            }
        }

        public void OnServiceListChanged(ServiceListChangedEventArgs eventArgs)
        {
            FSLogger.Debug(string.Format("[{0}] ServiceCount: {1}", InstanceID, eventArgs.TotalServiceData));

            if (m_control == null)
            {
                FSLogger.Debug("m_control of " + ID + " is null");
                return;
            }

            if (Param.Source == ParamSource.RF)
            {
                // CompDefaultCh children are refreshed before the layer itself, and OnReloadLayers
                // is sent once after both.
                foreach (Component comp in m_control.listComponent)
                {
                    if (comp is CompDefaultCh)
                    {
                        comp.CurrentElement.Update();
                        comp.UpdateItem();
                    }
                }

                CurrentElement.Update();
                UpdateItem();

                FSEventManager.Send(OnReloadLayers);
            }
            else
            {
                FSLogger.Debug("Nothing to do.");
            }
        }

        public void OnContextAwareEvent(ContextAwareEventType eventType, SourceType source)
        {
            FSLogger.Debug(string.Format("[{0}][Event Received] {1}/{2}", InstanceID, eventType, source));

            // Events for another source type are ignored; for a matching one, only RF and HDMI
            // layers send a reload and other sources do nothing.
            if (source != Param.SourceType)
            {
                return;
            }

            switch (Param.Source)
            {
                case ParamSource.RF:
                case ParamSource.HDMI:
                    FSEventManager.Send(OnReloadLayers);
                    break;
            }
        }

        public void OnSLiveEvent(SLiveEventArgs eventArgs)
        {
            FSLogger.Debug(string.Format("[{0}] EventName {1}", InstanceID, eventArgs.EventName));

            // Only the context-aware XMLTV read-done event is handled; it updates CompDefaultCh
            // children with UpdateAll rather than the element-and-item refresh used for
            // service-list changes.
            if (eventArgs.EventName != ServiceEventTypeEx.TVSV_EXTENDED_EVENT_EQUALIZE_CONTEXT_AWARE_XMLTV_READ_DONE)
            {
                return;
            }

            foreach (var comp in m_control.listComponent)
            {
                if (comp is CompDefaultCh)
                {
                    comp.UpdateAll();
                }
            }

            CurrentElement.Update();
            UpdateItem();

            FSEventManager.Send(OnReloadLayers);
        }

        public void OnDisclaimerChanged(object arg)
        {
            // A disclaimer change refreshes only this layer's element and item, with no child
            // refresh and no reload broadcast.
            FSLogger.Debug("Update Layer Title Text: " + InstanceID);

            CurrentElement.Update();
            UpdateItem();
        }

        /// <summary>
        /// The title is cleared unless some child instance ID contains the MostWatched or Recent
        /// name. For example, a child ID containing "Recent" with the viewing disclaimer agreed
        /// selects NoUseDataNotice; without agreement it selects NoPermissionLongText.
        /// </summary>
        public void UpdateTitleText()
        {
            ChLayerElement element = CurrentElement as ChLayerElement;

            if (element == null)
            {
                return;
            }

            bool isRecentlyWatchedOrMostWatched = false;
            List<Component> childs = ChildAll();

            if (childs != null)
            {
                foreach (Component child in childs)
                {
                    // Matching is a substring test on the enum names, so any instance ID
                    // containing that text matches; the first hit ends the scan.
                    if (child.InstanceID.Contains(ParamDefChType.MostWatched.ToString()) || child.InstanceID.Contains(ParamDefChType.Recent.ToString()))
                    {
                        isRecentlyWatchedOrMostWatched = true;
                        break;
                    }
                }
            }

            if (!isRecentlyWatchedOrMostWatched)
            {
                element.TitleText = null;
            }
            else
            {
                if (Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeViewing())
                {
                    element.TitleText = ResourcePreviewLayer.Text(ResourcePreviewLayer.TextType.NoUseDataNotice);
                }
                else
                {
                    element.TitleText = ResourcePreviewLayer.Text(ResourcePreviewLayer.TextType.NoPermissionLongText);
                }
            }

            FSLogger.Debug("Current Title Text: [" + ID + "] -> '" + element.TitleText + "'");
        }
        /// <summary>
        /// Factory that creates a new layer for the given parent and instance ID.
        /// </summary>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompChLayerContextAware(parent, instanceId);
        }
    }

    class CompControlChLayerContextAware : ComponentControl
    {
        CompChLayerContextAware compChLayer = null;

        public CompControlChLayerContextAware(Component comp, ComponentCache list) : base(comp, list)
        {
            // The component passed in must be a CompChLayerContextAware, since the cast throws
            // otherwise.
            compChLayer = (CompChLayerContextAware)comp;
        }

        public override void OnAddComponent(Component comp)
        {
            base.OnAddComponent(comp);

            // Runs after the base handler, refreshing the layer's element and item each time a
            // child is added.
            compChLayer.CurrentElement.Update();
            compChLayer.UpdateItem();
        }
    }
}
