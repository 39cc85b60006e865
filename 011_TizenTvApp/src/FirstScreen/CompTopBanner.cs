/*
 * Chooses what the top banner shows, based on the disclaimer state. If the default disclaimer has
 * not been agreed, the banner type is Setup; otherwise it is ADLayer. CompTopBannerCache reads
 * TopBannerType to choose the single child layer. Changes to the input source config, the
 * disclaimer and the source list all lead to OnReloadLayers. That method works out the type again
 * and reloads children only when the type has changed. The current type is also saved as the Vdb
 * custom key bannertype.
 */
using static Tizen.Tv.App.FirstScreen.ResourceCSFS;
using Tizen.TV.System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.CoBA2.BPI;
using Tizen.TV.Service.CoBA2.Core;
using static Tizen.TV.Service.CoBA.Core.Manager.SourceManager;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompTopBanner : Component, IConfigIntListener, IDisclaimerChangedListener
    {
        public static readonly string CLASS_ID = "d/topbanner";
        private static readonly uint TimerDelay = 500;
        /// <summary>
        /// Starts as ADLayer, and the constructor replaces it at once with the computed type.
        /// </summary>
        public TopBannerType TopBannerType { get; private set; } = TopBannerType.ADLayer;
        private SourceListChangedEvent delegateSourceListChangedEvent = null;
        private CSTimer timer = null;

        public CompTopBanner(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompTopBannerCache(this));
            Elements = new Element[]{ new CompTopBannerElement(this) };
            CurrentElement = Elements[0];

            // The registrations made here are removed in OnExit through UnregisterEvent.
            RegisterEvent();
            TopBannerType = UpdateTopBannerType();
            Singleton<Vdb>.GetInstance().SetCustomKey("bannertype", TopBannerType);
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopBanner(parent, instanceId);
        }

        public override void OnExit()
        {
            base.OnExit();
            UnregisterEvent();
        }

        private TopBannerType UpdateTopBannerType()
        {
            // Example: if the default disclaimer is not agreed, the type is Setup and the cache
            // returns the setup layer's class ID. Once it is agreed, the type is ADLayer.
            if (!Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
            {
                FSLogger.Debug("Not Agree");
                return TopBannerType.Setup;
            }

            return TopBannerType.ADLayer;
        }

        private void RegisterEvent()
        {
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.CONFIG_INT_TV_INPUT_SOURCE, this);
            Singleton<Tizen.TV.Service.CoBA.Core.Util.Disclaimer>.GetInstance().RegisterEventHandler(this);
            // The delegate is kept in a field so the same instance can be given to
            // UnregisterEventHandler later.
            delegateSourceListChangedEvent = new SourceListChangedEvent(OnSourceListChangedEvent);
            SourceManager.GetInstance().RegisterEventHandler(delegateSourceListChangedEvent, false);
        }

        private void UnregisterEvent()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.CONFIG_INT_TV_INPUT_SOURCE, this);
            Singleton<Tizen.TV.Service.CoBA.Core.Util.Disclaimer>.GetInstance().UnregisterEventHandler(this);
            SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
            delegateSourceListChangedEvent = null;
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            if (key == FSConfigAdapter.IntKey.CONFIG_INT_TV_INPUT_SOURCE)
            {
                // Input source changes are queued through FSEventManager at high priority. Source
                // list and disclaimer callbacks call OnReloadLayers directly instead.
                FSEventManager.Send<FSEventManager.Object>(OnReloadLayers, new FSEventManager.Object(null), FSEventManager.Priority.HIGH);
            }
        }

        private void OnSourceListChangedEvent(object sender, SourceListChangedEventArgs e)
        {
            FSLogger.Debug(string.Format("[{0}][Event Received] {1}", InstanceID, sender));
            OnReloadLayers(null);
        }

        private void OnReloadLayers(FSEventManager.Object obj)
        {
            TopBannerType topBannerType = UpdateTopBannerType();
            FSLogger.Debug(string.Format("{0}", topBannerType));
            // Children are reloaded only on a real change. For example, a Setup to ADLayer switch
            // calls ReloadChild, which swaps the setup layer for the ad layer. Repeated events
            // with no change do nothing.
            if (TopBannerType != topBannerType)
            {
                FSLogger.Debug(string.Format("TopBannerType {0} -> {1}", TopBannerType, topBannerType));
                TopBannerType = topBannerType;
                // The Vdb key is updated before ReloadChild, so it already holds the new type
                // while the children reload.
                Singleton<Vdb>.GetInstance().SetCustomKey("bannertype", TopBannerType);
                ReloadChild();
            }
        }

        public void OnDisclaimerChanged(object arg)
        {
            FSLogger.Debug("");
            OnReloadLayers(null);
        }
    }
}
