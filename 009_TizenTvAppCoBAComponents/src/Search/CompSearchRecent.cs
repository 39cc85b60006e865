/*
 * A component that shows one recent search, found by its instance id. Run fetches that entry's
 * SearchData from SearchManager. If the entry's adult flag reads "true", Run subscribes to the
 * parental-rating and parental-lock settings, so any change to them refreshes the whole component.
 * OnExit drops those subscriptions under the same flag check, so the two stay paired. Selecting
 * the entry launches the stored search through SearchLauncher unless Valsalin.ShowPopup() reports
 * that it handled the selection. The accelerator methods report the entry's display name and type.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.Components.Search
{

    public sealed class CompSearchRecent : Component
        , IConfigIntListener
        , IConfigBoolListener
    {
        public static readonly string          CLASS_ID = "s/search.layer.recent";
        /// <summary>
        /// Starts as an empty object so it is non-null before Run; Run replaces it with the cache
        /// lookup, which the accessors below still treat as possibly null.
        /// </summary>
        private SearchData searchData = new SearchData();
        /// <summary>
        /// Only ever set from false to true in Run; both the register and unregister paths read it
        /// to decide whether subscriptions exist.
        /// </summary>
        private bool       adultFlag = false;


        public CompSearchRecent(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            Elements    = new Element[] { new RecentElement(this, instanceId) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSearchRecent(parent, instanceId);
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            searchData = SearchManager.GetInstance().SearchDataById(InstanceID);
            // The comparison ignores case, so "True" or "TRUE" also count; a missing entry or a
            // null flag leaves the flag false.
            if (searchData?.adultFlag?.ToLowerInvariant() == "true") {
                adultFlag = true;
            }
            FSLogger.Debug("adultFlag: {0}", adultFlag ? "T" : "F");
            // Must come after the flag is computed, because RegisterUpdateHandler subscribes only
            // when the flag is set.
            RegisterUpdateHandler();
        }

        public override void OnExit()
        {
            base.OnExit();
            UnregisterUpdateHandler();
        }

        private void RegisterUpdateHandler()
        {
            if (adultFlag) {
                // Registers this component for one int setting and two bool settings; they arrive
                // through the two OnChange overloads below.
                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.SETTING_SSA_PARENTAL_RATING, this);
                FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.ParentalLock, this);
                FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.SETTING_SSA_PARENTAL_APP_INSTALLATION_LOCK, this);				
            }
        }

        private void UnregisterUpdateHandler()
        {
            if (adultFlag) {
                FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.SETTING_SSA_PARENTAL_RATING, this);
                FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.ParentalLock, this);
                FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.SETTING_SSA_PARENTAL_APP_INSTALLATION_LOCK, this);
            }
        }

        /// <summary>
        /// The new value is only logged; any change to a watched key triggers a full UpdateAll.
        /// </summary>
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.Debug("OnChange key : {0} /changedValue: {1}", key, changedValue);
            UpdateAll();
        }

        public void OnChange(FSConfigAdapter.BoolKey key, bool changedValue)
        {
            FSLogger.Debug("OnChange key : {0} /changedValue: {1}", key, changedValue ? "T" : "F");
            UpdateAll();
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            // A true result means the popup took over the selection, so the search is not
            // launched.
            if (Valsalin.ShowPopup()) {
                return;
            }
            SearchLauncher launcher = new SearchLauncher(searchData);
            // A failed launch is only logged, with no retry or feedback to the user.
            if (launcher?.Launch() == false) {
                FSLogger.Debug("Launch Failed!!!");
            }
        }

        public override string ContentInfo()
        {
            return "com.quavilor.tv.searchall";
        }

        public override string ContentType()
        {
            return "search";
        }

        public override string AcceleratorSectionInfo()
        {
            return "Recent Searches";
        }

        public override string AcceleratorInfo()
        {
            // Prefers name and falls back to title when name is null or empty; for example, name
            // "" with title "News" gives "News". If both are missing, the result is null.
            string name = searchData?.name;
            if (name == null || name == "") {
                name = searchData?.title;
            }
            return name;
        }

        public override string AcceleratorType()
        {
            // Null when no search data was found for this instance.
            return searchData?.type;
        }
    }
}
