/*
 * Keeps two cached TV modes: the current one from the TV service, and a "live TV" mode that is
 * recorded only when its antenna and service mode have at least one channel and are not a TV-key
 * channel list. The constructor restores the live TV mode from a file under DB.PATH_DATA. A getter
 * call with no current mode, or a TV-mode or channel-list signal, runs UpdateTvMode, which queries
 * the service with a 5000 timeout and then passes the result to UpdateLivetvTvMode to count
 * channels and persist the mode on a parallel task. tvModeLock guards both fields, and cacheLock
 * serializes file access.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using CommonCheckTime = Tizen.TV.Service.CoBA.Common.CheckTime;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public class TvModeCache : Singleton<TvModeCache>, ITvsSignalListener
    {
        /// <summary>
        /// The file holds two lines: the antenna mode as an integer, then the service mode as an
        /// integer.
        /// </summary>
        private const string LIVETV_TVMODE_CACHE = ".livetvTvModeCache";

        /// <summary>
        /// Null until the first successful query, and reset to null by OnTvsSignalReceived so the
        /// next read refetches it.
        /// </summary>
        private TvMode tvModeCache = null;
        /// <summary>
        /// Last mode that had channels and was not a TV-key list; set to null when the file cannot
        /// be read or parsed.
        /// </summary>
        private TvMode livetvTvModeCache = null;

        /// <summary>
        /// LoadCache and SaveCache take cacheLock before tvModeLock, so code taking both must keep
        /// that order.
        /// </summary>
        private object cacheLock = new object();
        private object tvModeLock = new object();

        private TvModeCache()
        {
            // Lets GetLivetvTvMode answer with the persisted mode before the service has been
            // queried.
            LoadCache();
        }

        ~TvModeCache()
        {
        }

        /// <summary>
        /// Fetches lazily while holding tvModeLock, so a caller can block for the whole service
        /// timeout.
        /// </summary>
        public bool GetTvMode(out TvMode tvMode)
        {
            lock (tvModeLock) {
                if (tvModeCache == null) {
                    UpdateTvMode();
                }

                tvMode = new TvMode(tvModeCache);
            }

            return (tvMode == null) ? false : true;
        }

        /// <summary>
        /// Prefers the live TV mode and falls back to the current mode; only a missing current mode
        /// triggers a refetch.
        /// </summary>
        internal bool GetLivetvTvMode(out TvMode tvMode)
        {
            lock (tvModeLock) {
                if (tvModeCache == null) {
                    UpdateTvMode();
                }

                tvMode = (livetvTvModeCache == null) ? new TvMode(tvModeCache) : new TvMode(livetvTvModeCache);
            }

            return (tvMode == null) ? false : true;
        }

        /// <summary>
        /// Monitor locks are reentrant, so calls from the getters that already hold tvModeLock do
        /// not deadlock. The early return stops a second query when a getter and the signal thread
        /// race.
        /// </summary>
        private void UpdateTvMode()
        {
            lock (tvModeLock) {
                if (tvModeCache != null) {
                    FSLogger.ErrorC("tvModeCache is alreayd upated. [%s1, %s2]", s1: FSLogger.GetEnumName(tvModeCache.antennaMode), s2: FSLogger.GetEnumName(tvModeCache.serviceMode));
                    return;
                }

                try
                {
                    TvMode tvsTvMode = new TvMode();

                    bool result = FSTimeoutCall.Run<object>((o) => {
                        using (IServiceNavigation serviceNavigation = TVServiceAPI.Instance().CreateServiceNavigation())
                        {
                            using (new CommonCheckTime("IServiceNavigation::GetTvMode"))
                            {
                                serviceNavigation.GetTvMode(tvsTvMode);
                            }
                        }
                    }, null, 5000);

                    // A timed-out query leaves tvModeCache null, so the next getter or signal
                    // tries again.
                    if (result == false) {
                        FSLogger.ErrorC("GetTvMode timeout");
                        return;
                    }

                    tvModeCache = tvsTvMode;
                    FSLogger.ErrorC("Update currentTvMode : [%s1, %s2]", s1: FSLogger.GetEnumName(tvModeCache.antennaMode), s2: FSLogger.GetEnumName(tvModeCache.serviceMode));

                    // Runs while tvModeLock is still held, so getters wait until the channel count
                    // finishes as well.
                    UpdateLivetvTvMode(tvsTvMode);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }

        /// <summary>
        /// Other signal types are ignored. The refresh runs on a background thread; a getter that
        /// arrives first fetches the mode itself, and the later caller returns early.
        /// </summary>
        public void OnTvsSignalReceived(SignalType signal)
        {
            switch (signal) {
                case SignalType.ChannelChangedOnServiceListChanged:
                case SignalType.MsgTvMode:
                    FSLogger.DebugC("Reset TvMode cahce : %s1", s1: FSLogger.GetEnumName(signal));
                    lock (tvModeLock) {
                        tvModeCache = null;
                    }

                    Thread t = new Thread(() => {
                        FSThread.SetName("UpdateTvMode");
                        UpdateTvMode();
                    });
                    t.IsBackground = true;
                    t.Start();
                    break;
            }
        }

        /// <summary>
        /// The live TV mode changes only when the service reports a nonzero channel count for the
        /// new mode.
        /// </summary>
        private void UpdateLivetvTvMode(TvMode tvsTvMode)
        {
            try {
                if (tvsTvMode == null) {
                    FSLogger.ErrorC("tvsTvMode is null");
                    return;
                }

                // TV-key channel lists never replace the live TV mode.
                if (TVKeyManager.GetInstance().CheckTVKeyChannelList(tvsTvMode)) {
                    FSLogger.InfoC("Do not update livetv tvmode. It is tvkey tvmode (%s1, %s2)", s1: FSLogger.GetEnumName(tvsTvMode.antennaMode), s2: FSLogger.GetEnumName(tvsTvMode.serviceMode));
                    return;
                }


                int ret = 0;
                int count = 0;
                bool result = FSTimeoutCall.Run<object>((o) => {
                    using (IServiceNavigation serviceNavigation = TVServiceAPI.Instance().CreateServiceNavigation())
                    {
                        List<int> serviceTypeList = new List<int>();
                        // Any other antenna mode leaves the list empty, so the WhereIn filter has
                        // no service types.
                        switch (tvsTvMode.antennaMode) {
                            case AntennaMode.Air:
                                serviceTypeList.Add((int)ServiceType.DigitalTV);
                                serviceTypeList.Add((int)ServiceType.DigitalRadio);
                                break;
                            case AntennaMode.Cable:
                                serviceTypeList.Add((int)ServiceType.DigitalTV_C);
                                serviceTypeList.Add((int)ServiceType.DigitalRadio_C);
                                break;
                            case AntennaMode.IPTV:
                                serviceTypeList.Add((int)ServiceType.DigitalTV_IPTV);
                                break;
                        }

                        CriteriaHelper criteria = new CriteriaHelper();
                        criteria.WhereIn((int)ServiceDataTag.ServiceType, serviceTypeList);
                        criteria.WhereNot((int)ServiceDataTag.ServiceType, 9);
                        criteria.Fetch((int)ServiceDataTag.ChannelNumber);

                        using (new CommonCheckTime("GetNavigationCriteria")) {
                            NavigationModeHelper.GetNavigationCriteria(NavigationMode.None, ref criteria, NavigationSortMode.ByNumberAsc);
                        }

                        // Passes only the antenna and service mode of the queried mode to
                        // GetServiceCount.
                        TvMode tempTvMode = new TvMode();
                        tempTvMode.antennaMode = tvsTvMode.antennaMode;
                        tempTvMode.serviceMode = tvsTvMode.serviceMode;

                        using (new CommonCheckTime("IServiceNavigation::GetServiceCount with tvMode")) {
                            ret = serviceNavigation.GetServiceCount(criteria, ref count, tempTvMode);
                        }
                    }

                    FSLogger.InfoC("[AntennaMode %s1, ServieMode %s2] Count %d1",
                                    d1: count, s1: FSLogger.GetEnumName(tvsTvMode.antennaMode), s2: FSLogger.GetEnumName(tvsTvMode.serviceMode));
                }, null, 5000);

                // A failure is only logged; the decision below uses count, which stays 0 if the
                // call never set it. For example, a timeout leaves count 0 and the live TV mode
                // unchanged.
                if (ret == -1 || result == false) {
                    FSLogger.ErrorC("Failed GetServiceCount : %d1", ret);
                }

                if (count != 0) {
                    lock (tvModeLock) {
                        livetvTvModeCache = tvsTvMode;
                        FSLogger.ErrorC("Update livetvTvMode : [%s1, %s2]", s1: FSLogger.GetEnumName(livetvTvModeCache.antennaMode), s2: FSLogger.GetEnumName(livetvTvModeCache.serviceMode));
                    }

                    // Saving on a parallel task keeps the disk write out of the time tvModeLock is
                    // held by the caller; SaveCache takes tvModeLock again itself.
                    FSParallelThread.Task((o) => {
                        try {
                            using (new CommonCheckTime("Save TV Mode Cache")) {
                                SaveCache();
                            }
                        } catch (Exception e) {
                            FSLogger.Exception(e);
                        }
                        return null;
                    }, null, syncflag: false);
                }
            } catch (Exception e) {
                FSLogger.Error(e);
            }
        }

        private void LoadCache()
        {
            try
            {
                lock (cacheLock) {
                    // Expects exactly two lines, each parsed with the invariant culture. A missing
                    // file, a missing line or a non-numeric line goes to the catch below.
                    using (FSStreamReader sr = new FSStreamReader(DB.PATH_DATA + LIVETV_TVMODE_CACHE)) {
                        lock (tvModeLock) {
                            livetvTvModeCache = new TvMode((AntennaMode)int.Parse(sr.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture), (ServiceMode)int.Parse(sr.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);

                lock (tvModeLock) {
                    // Clears any partly built state, so the getter falls back to the current mode.
                    livetvTvModeCache = null;
                }
            }
        }

        private void SaveCache()
        {
            try
            {
                lock (cacheLock) {
                    using (FSStreamWriter sw = new FSStreamWriter(DB.PATH_DATA + LIVETV_TVMODE_CACHE)) {
                        lock (tvModeLock) {
                            // Writes the enums as decimal integers in the same order LoadCache
                            // reads them.
                            sw.WriteLine(((int)livetvTvModeCache.antennaMode).ToString());
                            sw.WriteLine(((int)livetvTvModeCache.serviceMode).ToString());
                        }
                    }
                }
            } catch (Exception e) {
                // A failed save is only logged, so the file may keep the previous mode.
                FSLogger.ErrorC("Can't save livetv tvmode cache. Exception %s1", s1: e.Message);
            }
        }
    }
}
