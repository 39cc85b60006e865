/*
 * Hosts the search results layer, made of one SearchLayerElement and a ComponentControl whose
 * child list comes from CompSearchLayerList. The constructor subscribes to SearchManager data
 * changes and, on ATSC systems that are not KOR, to program-lock vconf keys. OnExit removes both
 * subscriptions, so registration and removal must stay paired. A data change posts work through
 * FSEventManager that reloads the child list and then refreshes the UI. A program-lock change only
 * refreshes the UI and leaves the list as it is.
 */
using Newtonsoft.Json.Linq;
using ResourceSearch;
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using static Tizen.TV.Service.CoBA.Common.FSEventManager;
using static Tizen.TV.Service.CoBA.Common.FSConfigAdapter;
using static ResourceSearch.ResourceSearch;
using Tizen.TV.System;
using static Tizen.TV.Service.CoBA.Common.FSNetworkUtil;


namespace Tizen.Tv.App.CoBA.Components.Search
{
    public sealed class CompSearchLayer : Component
    {
        public static readonly string CLASS_ID = "s/search.layer";

        private bool networkConnected = FSNetworkUtil.FlagNetworkConnected();
        public CompSearchLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // This is paired with UnregisterEventHandler in OnExit. Without that call,
            // SearchManager would keep a reference to this handler after the component exits.
            SearchManager.GetInstance().RegisterEventHandler(OnSearchDataChanged);
            this.Elements = new Element[] { new SearchLayerElement(this) };
            this.CurrentElement = this.Elements[0];

            m_control = new ComponentControl(this, new CompSearchLayerList());
            RegisterProgramLockKey();
        }

        ~CompSearchLayer()
        {
            FSLogger.DebugC("CompSearchLayer Destructor");
        }


        public override void OnExit()
        {
            FSLogger.DebugC("CompSearchLayer OnExit");
            base.OnExit();

            SearchManager.GetInstance().UnregisterEventHandler(OnSearchDataChanged);
            UnregisterProgramLockKey();
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSearchLayer(parent, instanceId);
        }

        private void OnSearchDataChanged(SearchManager.EventType eventType)
        {
            FSLogger.DebugC("OnSearchDataChanged eventType: %s1", s1: FSLogger.GetEnumName(eventType));
            // The reload runs inside the FSEventManager.Send callback rather than directly in the
            // SearchManager handler. The list is reloaded from index 0 before UpdateAll, so the
            // refreshed UI reflects the new set of items.
            FSEventManager.Send<FSEventManager.Object>(o =>
            {
                m_control.Load(0);
                UpdateAll();
            });
        }

        private void RegisterProgramLockKey()
        {
            // The same condition guards unregistration, so both methods touch the same nine keys.
            // Changing one condition without the other would leave callbacks registered, or would
            // try to ignore keys that were never watched.
            if (TVSystemInfo.IsATSC && !TVSystemInfo.IsKOR)
            {
                // US
                Vconf.NotifyKeyChanged(ProgramLockKey.PROGRAMLOCK, OnUpdateProgramLock, IntPtr.Zero);
                Vconf.NotifyKeyChanged(ProgramLockKey.TV_Y, OnUpdateProgramLock, IntPtr.Zero);
                Vconf.NotifyKeyChanged(ProgramLockKey.TV_Y7, OnUpdateProgramLock, IntPtr.Zero);
                Vconf.NotifyKeyChanged(ProgramLockKey.TV_G, OnUpdateProgramLock, IntPtr.Zero);
                Vconf.NotifyKeyChanged(ProgramLockKey.TV_PG, OnUpdateProgramLock, IntPtr.Zero);
                Vconf.NotifyKeyChanged(ProgramLockKey.TV_14, OnUpdateProgramLock, IntPtr.Zero);
                Vconf.NotifyKeyChanged(ProgramLockKey.TV_MA, OnUpdateProgramLock, IntPtr.Zero);
                Vconf.NotifyKeyChanged(ProgramLockKey.MOVIE_RATING, OnUpdateProgramLock, IntPtr.Zero);
                Vconf.NotifyKeyChanged(ProgramLockKey.MOVIE_RATING_NR, OnUpdateProgramLock, IntPtr.Zero);
            }
        }

        private void UnregisterProgramLockKey()
        {
            if (TVSystemInfo.IsATSC && !TVSystemInfo.IsKOR)
            {
                // US
                Vconf.IgnoreKeyChanged(ProgramLockKey.PROGRAMLOCK, OnUpdateProgramLock);
                Vconf.IgnoreKeyChanged(ProgramLockKey.TV_Y, OnUpdateProgramLock);
                Vconf.IgnoreKeyChanged(ProgramLockKey.TV_Y7, OnUpdateProgramLock);
                Vconf.IgnoreKeyChanged(ProgramLockKey.TV_G, OnUpdateProgramLock);
                Vconf.IgnoreKeyChanged(ProgramLockKey.TV_PG, OnUpdateProgramLock);
                Vconf.IgnoreKeyChanged(ProgramLockKey.TV_14, OnUpdateProgramLock);
                Vconf.IgnoreKeyChanged(ProgramLockKey.TV_MA, OnUpdateProgramLock);
                Vconf.IgnoreKeyChanged(ProgramLockKey.MOVIE_RATING, OnUpdateProgramLock);
                Vconf.IgnoreKeyChanged(ProgramLockKey.MOVIE_RATING_NR, OnUpdateProgramLock);
            }
        }

        /// <summary>
        /// Called for any of the nine watched keys. It ignores which key changed and the pointer
        /// arguments, and refreshes the whole component.
        /// </summary>
        private void OnUpdateProgramLock(IntPtr node, IntPtr userData)
        {
            UpdateAll();
        }
    };
}
