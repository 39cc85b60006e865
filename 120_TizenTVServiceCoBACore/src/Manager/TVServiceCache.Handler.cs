/*
 * Keeps the event side of the service-list cache: weakly held listeners are told when a sync
 * finishes, and signals from outside are turned into cache resyncs. BPI channel-search events, a
 * return to the Active power state, changes to the channel-search, channel-modify and
 * virtual-service config keys, and TV key status changes all end in SyncCache(false), which
 * applies its own guards. NotifyServiceListChanged runs after a build and gives each listener the
 * total count and the non-radio count. CreateTVSCriteria builds the query that the cache build
 * runs once per channel type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    partial class TVServiceCache
    {
        /// <summary>
        /// Mirrors the CHANNEL_SEARCH_ACTIVATED config value as the bool listener below records it;
        /// SyncCache(false) will not start a sync while this is true.
        /// </summary>
        public bool IsChannelSearchRunning { get; private set; } = false;
        
        /// <summary>
        /// Listeners are held weakly, so registering one does not keep it alive; entries whose
        /// target has been collected stay in the list until the next UnregisterEventHandler purges
        /// them.
        /// </summary>
        private List<WeakReference<IServiceListChangedListener>> listServiceListChangedNotify = new List<WeakReference<IServiceListChangedListener>>();
        /// <summary>
        /// Guards listServiceListChangedNotify; in this code it is held only around list access and
        /// never while listeners are being called.
        /// </summary>
        private object notifyListLock = new object();
        
        internal void RegisterEventHandler(IServiceListChangedListener handler)
        {
            lock (notifyListLock)
            {
                // Duplicates are not checked, so a handler registered twice is notified twice.
                listServiceListChangedNotify.Add(new WeakReference<IServiceListChangedListener>(handler));
                FSLogger.DebugC($"RegisterEventHandler {handler} Total : {listServiceListChangedNotify.Count}");
            }
        }

        internal void UnregisterEventHandler(IServiceListChangedListener handler)
        {
            lock (notifyListLock)
            {
                // First removes every entry that resolves to this handler, duplicates included,
                // then makes a second pass that drops entries resolving to null.
                listServiceListChangedNotify.RemoveAll((item) => item.Get<IServiceListChangedListener>() == handler);
                listServiceListChangedNotify.RemoveAll((item) => item.Get<IServiceListChangedListener>() == null);
                FSLogger.DebugC($"UnregisterEventHandler {handler} Total : {listServiceListChangedNotify.Count}");
            }
        }

        private void NotifyServiceListChanged(int serviceListCount)
        {
            // Both counts are read here, and GetRFChannelCount takes cacheLock; e.g. a map of 40
            // entries with 3 radio gives TotalServiceData 40 and LiveTVServiceCount 37.
            ServiceListChangedEventArgs eventArgs = new ServiceListChangedEventArgs();
            eventArgs.TotalServiceData = serviceListCount;
            eventArgs.LiveTVServiceCount = GetRFChannelCount();

            List<IServiceListChangedListener> listServiceListChanged = new List<IServiceListChangedListener>();
            // Live targets are copied under the lock and called only after it is released, so a
            // listener that registers or unregisters during its callback does not change the list
            // being enumerated.
            lock (notifyListLock)
            {
                foreach (var item in listServiceListChangedNotify)
                {
                    item.TryGetTarget(out var handler);
                    if (handler != null)
                    {
                        listServiceListChanged.Add(handler);
                    }
                }
            }

            using (CheckTime checkTime = new CheckTime($"Notifying ServiceListChanged Event [TotalServiceData = {serviceListCount}]"))
            {
                foreach (var listener in listServiceListChanged)
                {
                    // Each listener gets its own FSEventManager.Send call at Medium priority, and
                    // all of them share the same eventArgs instance; CheckTime times the whole
                    // dispatch loop.
                    FSEventManager.Send((FSEventManager.FunctionCallback<FSEventManager.Object>)((FSEventManager.Object o) =>
                    {
                        listener.OnServiceListChanged(eventArgs);
                    }), null, FSEventManager.Priority.Medium);
                }
            }
        }

        public void OnBPIEvent(BPIEvent e)
        {
            FSLogger.DebugC("[Event Received] %s1", FSLogger.GetEnumName(e));
            switch (e)
            {
                case BPIEvent.E_CHANNEL_SEARCH:
                    // Acts only while IsChannelSearchDone is true; the flag is cleared before the
                    // sync, so further search events are ignored until something sets it again.
                    if (IsChannelSearchDone == false)
                    {
                        break;
                    }
                    FSLogger.ErrorC("Sync TVService Cache. %s1, isChannelSearchDone %s2", FSLogger.GetEnumName(e), IsChannelSearchDone ? "T" : "F");
                    IsChannelSearchDone = false;
                    SyncCache(false);
                    break;
                default:
                    break;
            }
        }
        
        /*--------------------------------------------------------------------------------------------*/
        // Function : Power State
        /*--------------------------------------------------------------------------------------------*/
        private FSPowerManager pm = null;

        /// <summary>
        /// On a change to Active, a separate thread reads the virtual-service config count, the
        /// non-radio cache count and the number of CDB or STBHTS sources, and resyncs only when all
        /// three are 0; e.g. 0/0/0 triggers SyncCache(false), while 0/12/0 does nothing. Other
        /// states are ignored.
        /// </summary>
        void FSPowerManager.IListener.OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
        {
            // if it is booting stage, sync cache is requested on constructor by Initialize()
            if (current == FSPowerManager.State.Active)
            {
                Thread checkAndSyncCache = new Thread(() =>
                {
                    Tizen.TV.Service.CoBA.Common.FSThread.SetName("TVS.SyncCache");
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.NUM_OF_VIRTUAL_SERVICE, out int tvPlusCount);
                    int rfChannelCount = GetRFChannelCount();
                    int mbrSTBCount = MbrSTBCount();
                    FSLogger.ErrorC("TVPlus %d1 RF %d2, Mbr STB %d3", tvPlusCount, rfChannelCount, mbrSTBCount);
                    if (tvPlusCount == 0 && rfChannelCount == 0 && mbrSTBCount == 0)
                    {
                        SyncCache(false);
                    }
                });
                checkAndSyncCache.Start();
            }
        }

        /*--------------------------------------------------------------------------------------------*/
        // Function : TVSettingsChanged
        /*--------------------------------------------------------------------------------------------*/
        void IConfigBoolListener.OnChange(FSConfigAdapter.BoolKey key, bool changedValue)
        {
            FSLogger.InfoC("OnVConfChangedBool %s1 => %s2", FSLogger.GetEnumName(key), changedValue ? "T" : "F");
            if (key == FSConfigAdapter.BoolKey.CHANNEL_SEARCH_ACTIVATED)
            {
                // if changedValue == false && searching is active, start sync cache.
                // since, if changeValue is false, mean that channel searching was done, but there is a delay for internal search result merge.
                if (IsChannelSearchRunning == true && changedValue == false)
                {
                    FSLogger.ErrorC("Sync TVService cache because of ChannelSearchActivate");
                    // The flag is cleared before SyncCache is called, because SyncCache(false)
                    // returns without syncing while IsChannelSearchRunning is true.
                    IsChannelSearchRunning = (bool)changedValue;
                    SyncCache(false);
                }
                else
                {
                    // Any other transition only records the value; a change to true blocks later
                    // non-first syncs until the change back to false.
                    IsChannelSearchRunning = (bool)changedValue;
                    FSLogger.ErrorC("IsChannelSearchRunning: %s1", IsChannelSearchRunning ? "T" : "F");
                }
            }
            // Only a change to true triggers a sync; a change back to false is only logged.
            if (key == FSConfigAdapter.BoolKey.MODIFY_CHANNEL_INFO && (bool)changedValue == true)
            {
                FSLogger.ErrorC("Sync TVService cache because of ModifyChannelInfo");
                SyncCache(false);
            }
        }

        void IConfigIntListener.OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.InfoC("OnVConfChangedInt %s1 => %d1", FSLogger.GetEnumName(key), changedValue);
            // Any new NUM_OF_VIRTUAL_SERVICE value triggers a resync, whatever that value is.
            if (key == FSConfigAdapter.IntKey.NUM_OF_VIRTUAL_SERVICE)
            {
                FSLogger.ErrorC("Sync TVService cache because of NumOfVirtualService");
                SyncCache(false);
            }
        }

        /*--------------------------------------------------------------------------------------------*/
        // Function : TVKeyStatusListener
        /*--------------------------------------------------------------------------------------------*/
        void ITVKeyStatusListener.OnTVKeyStatusChanged(bool isEnabled)
        {
            // isEnabled is not inspected, so both enabling and disabling resync; the build saves
            // an empty cache when the current TV mode is a TV key mode.
            FSLogger.ErrorC("Sync TVService cache because of TVKeyStatusChanged");
            SyncCache(false);
        }

        /*--------------------------------------------------------------------------------------------*/
        // CriteriaHelper
        /*--------------------------------------------------------------------------------------------*/

        /// <summary>
        /// Create TVService Criteria.
        /// </summary>
        /// <param name="channelType">ProgramGroupType.</param>
        /// <returns>CriteriaHelper.</returns>
        public static CriteriaHelper CreateTVSCriteria(
            ChannelType channelType = ((ChannelType)(-1)),
            String serviceID = null)
        {
            // The fetched fields are what each returned ServiceData carries, and the OrderBy below
            // returns the results sorted by major number.
            CriteriaHelper criteria = new CriteriaHelper();
            criteria.Fetch(ServiceData.FetchType.CHANNEL_TYPE);
            criteria.Fetch(ServiceData.FetchType.SERVICE_ID);
            criteria.Fetch(ServiceData.FetchType.MAJOR);
            criteria.Fetch(ServiceData.FetchType.MINOR);
            criteria.Fetch(ServiceData.FetchType.PROGRAMME_ID);
            criteria.Fetch(ServiceData.FetchType.GROUP_ID);
            criteria.Fetch(ServiceData.FetchType.RF_INFO);
            criteria.Fetch(ServiceData.FetchType.SERVICE_NAME);

            // (ChannelType)(-1) is the default and means no channel-type filter, so a call with no
            // arguments queries every type.
            if (channelType != ((ChannelType)(-1)))
            {
                criteria.Where(ServiceData.WhereType.CHANNEL_TYPE, (int)channelType);
            }

            if (serviceID != null)
            {
                // ulong.Parse throws FormatException or OverflowException for text that is not a
                // number or is out of range; e.g. "123" filters on service ID 123.
                criteria.Where(ServiceData.WhereType.SERVICE_ID, ulong.Parse(serviceID, NumberStyles.Any, CultureInfo.InvariantCulture));
            }

            criteria.OrderBy(ServiceData.OrderByType.MAJOR);

            return criteria;
        }
    }
}
