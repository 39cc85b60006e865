/*
 * Defines the featured layer component, "s/source.featuredlayer". Its children come from
 * CompSourceFeaturedLayerList. Run subscribes to SourceManager source-list changes, and each
 * change that adds or removes a USB camera triggers ReloadChild. OnExit unsubscribes, clears the
 * activated flag and drops the control and elements. The expected order is construction, then Run,
 * then OnExit.
 */
using System;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceFeaturedLayer : Component
    {
        public static readonly string CLASS_ID = "s/source.featuredlayer";
        private CompSourceFeaturedLayerList layerList = null;
        /// <summary>
        /// Holds the exact delegate registered in Run, so that OnExit can pass the same instance to
        /// UnregisterEventHandler.
        /// </summary>
        private SourceManager.SourceListChangedEvent delegateSourceListChangedEvent = null;
        /// <summary>
        /// Set in the constructor and cleared in OnExit. UpdateChildItems checks it so that a
        /// change event after exit does not reload children.
        /// </summary>
        private bool activated = false;

        public CompSourceFeaturedLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            Elements = new Element[] { new CompSourceFeaturedLayerElement(this) };
            CurrentElement = Elements[0] as CompSourceFeaturedLayerElement;

            m_control = new ComponentControl(this, layerList = new CompSourceFeaturedLayerList(this));
            activated = true;
        }

        /// <summary>
        /// The base Run executes before the handler is registered. Source-list changes that happen
        /// before this call are not observed.
        /// </summary>
        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            delegateSourceListChangedEvent = OnSourceListChangedEvent;
            SourceManager.GetInstance().RegisterEventHandler(delegateSourceListChangedEvent);
        }

        public override void OnExit()
        {
            base.OnExit();
            FSLogger.InfoC();
            // Cleared before unregistering, so an event delivered during teardown returns early
            // instead of reloading.
            activated = false;

            SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
            delegateSourceListChangedEvent = null;

            // After these assignments the component has no control or elements. Only Run can
            // register the handler again, and nothing here recreates the control.
            m_control = null;
            CurrentElement = null;
            Elements = null;
        }

        /// <summary>
        /// Forwards every SourceManager change to UpdateChildItems.
        /// </summary>
        private void OnSourceListChangedEvent(object sender, SourceListChangedEventArgs e)
        {
            UpdateChildItems(e as SourceListChangedEventArgs);
        }

        /// <summary>
        /// Reloads children only when the component is active, the arguments are present, and a USB
        /// camera entry changed.
        /// </summary>
        private void UpdateChildItems(SourceListChangedEventArgs args)
        {

            if(activated == false)
            {
                FSLogger.ErrorC("{0} is not activated!!!", this.ID);
                return;
            }

            if (args == null)
            {
                FSLogger.ErrorC("SourceListChangedEventArgs is null !!!");
                return;
            }

            // The lists hold source type names as strings. A change that only adds or removes
            // other source types, for example, leaves the children as they are.
            if (args.addedList.Contains(SourceType.USBCAM.ToString()) ||
                args.removedList.Contains(SourceType.USBCAM.ToString()))
            {
                ReloadChild();
            }
        }

        public static Tizen.TV.Service.CoBA.Core.Component Alloc(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId)
        {
            return new CompSourceFeaturedLayer(parent, instanceId);
        }
    }
}
