/*
 * Hosts the home top banner, which shows one of three banner types. The type depends on whether
 * the disclaimer was agreed by default and on FSSystemProperty.IsBizTV. The current type is
 * written to Vdb under "bannertype", and CompTopBannerCache reads it to pick the single child
 * layer. Listeners for BizTV last-source config changes, disclaimer changes and source list
 * changes are registered in Run and removed in OnExit. Each of these events ends in
 * OnReloadLayers, which rebuilds the children only when the computed type differs from the stored
 * one.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompTopBanner : Component, IConfigIntListener, IDisclaimerChangedListener
    {
        public static readonly string CLASS_ID = "d/topbanner";
        public TopBannerType TopBannerType { get; private set; } = TopBannerType.ADLayer;
        /// <summary>
        /// Holds the exact delegate instance passed to SourceManager, so the same instance can be
        /// passed back when unregistering.
        /// </summary>
        private SourceManager.SourceListChangedEvent delegateSourceListChangedEvent = null;
        private CSTimer timer = null;
        private static readonly uint TimerDelay = 500;

        public CompTopBanner(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("Home TopBanner");
            m_control = new ComponentControl(this, new CompTopBannerCache(this));
            Elements = new Element[] {
                new CompTopBannerElement(this),
            };
            CurrentElement = Elements[0];

            // The type is computed in the constructor so that the first child lookup and the Vdb
            // key reflect the current state rather than the ADLayer initializer.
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

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            RegisterEvent();
        }

        /// <summary>
        /// The checks run in a fixed order, and disclaimer agreement wins. If agreement is missing,
        /// the result is Setup even on BizTV. If it is agreed on BizTV, the result is Default. If
        /// it is agreed on any other TV, the result is ADLayer. Promotion is never returned here.
        /// </summary>
        private TopBannerType UpdateTopBannerType()
        {
            if (!Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
            {
                FSLogger.DebugC("Not Agree");
                return TopBannerType.Setup;
            }
            else if (FSSystemProperty.IsBizTV)
            {
                return TopBannerType.Default;
            }
            else
            {
                return TopBannerType.ADLayer;
            }
        }

        private void RegisterEvent()
        {
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.SystemBizTvLastSourceType, this);
            Singleton<Disclaimer>.GetInstance().RegisterEventHandler(this);
            // A new delegate is created on every Run. UnregisterEvent clears it, so a Run after
            // OnExit registers a fresh instance.
            delegateSourceListChangedEvent = new SourceManager.SourceListChangedEvent(OnSourceListChangedEvent);
            SourceManager.GetInstance().RegisterEventHandler(delegateSourceListChangedEvent, false);
        }

        private void UnregisterEvent()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.SystemBizTvLastSourceType, this);
            Singleton<Disclaimer>.GetInstance().UnregisterEventHandler(this);
            SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
            delegateSourceListChangedEvent = null;
        }

        /* This function will be called only when connected TV source Type Changed! */
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            if (key == FSConfigAdapter.IntKey.SystemBizTvLastSourceType)
            {
                // A config change is routed through FSEventManager.Send instead of calling
                // OnReloadLayers directly. The source list and disclaimer handlers call it inline.
                FSEventManager.Send(OnReloadLayers, new FSEventManager.Object(null));
            }
        }

        private void OnSourceListChangedEvent(object sender, SourceListChangedEventArgs e)
        {
            FSLogger.DebugC("[%s1][Event Received] %s2", s1: InstanceID, s2: sender?.ToString());
            OnReloadLayers(null);
        }


        private void OnReloadLayers(FSEventManager.Object obj)
        {
            TopBannerType newType = UpdateTopBannerType();

            FSLogger.DebugC("%s1", s1: FSLogger.GetEnumName(newType));

            // Nothing is reloaded when the type is unchanged. For example, after the disclaimer is
            // agreed on a non-BizTV set, the type goes from Setup to ADLayer and the block runs.
            if (TopBannerType != newType)
            {
                FSLogger.DebugC("TopBannerType %s1 -> %s2", s1: FSLogger.GetEnumName(TopBannerType), s2: FSLogger.GetEnumName(newType));
                // The property is assigned before ReloadChild, so any child lookup through
                // CompTopBannerCache.GetItems switches on the new type.
                TopBannerType = newType;

                Singleton<Vdb>.GetInstance().SetCustomKey("bannertype", TopBannerType);
                ReloadChild();
                UpdateElements();
                UpdateItem();
            }
        }

        /// <summary>
        /// The argument is ignored, because the banner type is recomputed from the Disclaimer
        /// singleton.
        /// </summary>
        public void OnDisclaimerChanged(object arg)
        {
            FSLogger.DebugC();
            OnReloadLayers(null);
        }
    }
}
