/*
 * Implements the home media category: a component with one element and a cache-backed control that
 * reloads or refreshes its children when outside notifications arrive. The constructor registers
 * the power, config-string and disclaimer listeners. The launcher-list listener is registered only
 * after a launcher child is added. The finalizer removes the power, launcher-list and config
 * listeners. Requests to add apps and sources go to CategoryManager media helpers. focusCount
 * counts focus requests, so a raised priority applies only to the first request after construction
 * or after an instant-off power state.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA2.Core;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompMediaTab : Component, ILauncherChanged, FSPowerManager.IListener, IAdditionalConfigStrListener, Tizen.TV.Service.CoBA.Core.Util.IDisclaimerChangedListener
    {
        public static readonly string CLASS_ID = "d/media.category";
        private string homeRecVconf = "db/eden/homeRecommendation";
        /// <summary>
        /// Last known value of the homeRecommendation key, used by OnChange to skip notifications
        /// that carry the same value.
        /// </summary>
        private string homeRec = "";
        /// <summary>
        /// Number of WantToFocus calls since construction or since the last INSTANT_OFF power
        /// state; only while it is zero can the raised priority apply.
        /// </summary>
        private int focusCount = 0;
        private FSPowerManager powerManager = null;
        /// <summary>
        /// Set once the launcher-list listener is registered, so the finalizer unregisters it only
        /// in that case.
        /// </summary>
        private bool registered = false;

        public CompMediaTab(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            LaunchAppOnSelect = false;
            m_control = new ComponentControl(this, new CompMediaTabCache());
            Elements = new Element[] { new CompMediaTabElement(this) };
            CurrentElement = Elements[0];

            powerManager = new FSPowerManager();
            powerManager.SetListener(this);

            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(homeRecVconf, this);
            // Seeds homeRec after subscribing, so the first notification is compared against the
            // current value.
            FSConfigAdapter.GetInstance().GetConfigStr(homeRecVconf, out homeRec);
            Singleton<Tizen.TV.Service.CoBA.Core.Util.Disclaimer>.GetInstance().RegisterEventHandler(this);

            FSLogger.ErrorC("homeRec%s1: ", s1: homeRec);
        }

        ~CompMediaTab()
        {
            powerManager.RemoveListener(this);
            powerManager = null;

            if (registered)
            {
                Singleton<LauncherListManager>.GetInstance().UnregisterListener(LauncherType.Media, this);
                registered = false;
            }

            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(homeRecVconf, this);
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompMediaTab(parent, instanceId);
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            FSLogger.DebugC("%s1 Selected", s1: ID);
        }

        /// <summary>
        /// Always returns true. Priority is 10 unless SAV_SHOP is nonzero and this is the first
        /// call. Example: with SAV_SHOP set to 1, the first call yields 200 and focusCount becomes
        /// 1, and the second call yields 10.
        /// </summary>
        public override bool WantToFocus(ref int priority)
        {
            priority = 10;

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.SAV_SHOP, out int isSavShopEnabled);

            if (0 != isSavShopEnabled && 0 == focusCount)
            {
                priority = 200;
            }

            focusCount++;

            FSLogger.InfoC("priority : %d1 / focusCount : %d2", priority, focusCount);
            return true;
        }

        public override bool WantToAddApp(ref int priority, string storeId)
        {
            return CategoryManager.CheckAddAppPri(ref priority, storeId);
        }

        public override void AddApp(string storeId)
        {
            CategoryManager.AddAppToMedia(storeId);
        }

        public override bool WantToAddSource(ref int priority, string componentId)
        {
            return CategoryManager.CheckAddSourcePri(ref priority, componentId);
        }

        public override void AddSource(string componentId, AddToHomeManager.AddToHomeFrom from)
        {
            CategoryManager.AddSourceToMedia(componentId, from);
        }

        public override void AddSourceBG(string componentId, AddToHomeManager.AddToHomeFrom from)
        {
            CategoryManager.AddSourceBGToMedia(componentId, from);
        }

        private bool IsDuplicatedChild(string childID)
        {
            AppListManager manager = new AppListManager(null);
            return manager.CheckComponent(childID);
        }

        /// <summary>
        /// Updates that only move launchers leave the children as they are; any other update
        /// triggers ReloadChild.
        /// </summary>
        public void OnLauncherListUpdated(LauncherListChangedEventArgs args)
        {
            if (!args.move)
                ReloadChild();
        }

        public void OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
        {
            // Only INSTANT_OFF is handled; it resets focusCount so the next WantToFocus can again
            // return priority 200.
            switch (current)
            {
                case FSPowerManager.State.INSTANT_OFF:
                    focusCount = 0;
                    break;

            }
        }

        public override void OnChildEvent(ChildEvent type, Component comp)
        {
            base.OnChildEvent(type, comp);

            // The launcher-list subscription starts only when a child with the launcher class id
            // is added, not at construction.
            if (type == ChildEvent.Add && comp.ClassID == CompLauncher.CLASS_ID)
            {
                Singleton<LauncherListManager>.GetInstance().RegisterListener(LauncherType.Media, this);
                registered = true;
            }
        }

        /// <summary>
        /// Ignores other keys and values equal to the stored one, so ReloadChild runs only on a
        /// real change of the homeRecommendation setting.
        /// </summary>
        public void OnChange(string key, string changedValue)
        {
            if (key == homeRecVconf)
            {
                if (homeRec != changedValue)
                {
                    homeRec = changedValue;
                    ReloadChild();
                }
            }
        }

        /// <summary>
        /// The argument is not used; elements are rebuilt before the item is updated so the
        /// refreshed item reflects the new disclaimer state.
        /// </summary>
        public void OnDisclaimerChanged(object arg)
        {
            FSLogger.DebugC("");
            UpdateElements();
            UpdateItem();
        }
    }
}
