/*
 * Keeps an in-memory map from service ID to ServiceData, mirrors it to a tab-separated file under
 * DB.PATH_DATA, and rebuilds it from the TV service on a background thread. Initialize starts the
 * first sync, which loads the file so readers have data early, waits out a delay and the TV
 * service ready file, and then queries each listed channel type; later SyncCache(false) calls skip
 * the file load and the delay. autolock guards the worker thread reference and the rerun flag, so
 * only one worker is started at a time and requests that arrive during a build fold into one
 * rerun. cacheLock guards the map, which is replaced as a whole rather than edited, and the
 * getters read it under that lock.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    internal partial class TVServiceCache : IConfigBoolListener, IConfigIntListener, ITVKeyStatusListener, FSPowerManager.IListener, OnBPIListener
    {
        /*--------------------------------------------------------------------------------------------*/
        // Function : Cache management
        /*--------------------------------------------------------------------------------------------*/
        private const string SERVICE_LIST_CACHE = ".tvserviceCache";           // for service(service) cache
        /// <summary>
        /// Null until the first load or save, and every getter treats null as empty; in this code
        /// LoadServiceListCache or SaveServiceListCache swaps it for a new dictionary and it is
        /// never mutated in place.
        /// </summary>
        private Dictionary<ulong, ServiceData> serviceListCache = null;
        /// <summary>
        /// Non-null from the moment SyncCache starts a worker until that worker finishes its build;
        /// it is read and written only under autolock.
        /// </summary>
        private Thread serviceListCacheThread = null;
        /// <summary>
        /// Guards serviceListCacheThread and registerSyncAgain; SyncCache holds it for its whole
        /// check-and-start sequence.
        /// </summary>
        private object autolock = new object();
        /// <summary>
        /// Guards serviceListCache and, in SaveServiceListCache, the file write as well.
        /// </summary>
        private object cacheLock = new object();
        /// <summary>
        /// Set when SyncCache is called while a worker is running; the worker reads and clears it
        /// after its build and then calls SyncCache(false) once, so several requests during one
        /// build collapse into a single rerun.
        /// </summary>
        private bool registerSyncAgain = false;

        public List<ServiceData> GetAllServiceData()
        {
            // Returns a new list that callers may change, but its ServiceData objects are the
            // cached instances themselves.
            List<ServiceData> ret = new List<ServiceData>();
            lock (cacheLock)
            {
                if (serviceListCache != null)
                {
                    foreach (KeyValuePair<ulong, ServiceData> entry in serviceListCache)
                    {
                        ret.Add(entry.Value);
                    }
                }
            }
            return ret;
        }

        public ServiceData GetServiceData(string serviceID)
        {
            lock (cacheLock)
            {
                if (serviceListCache != null)
                {
                    // If serviceID does not parse, TryParse leaves 0 and the lookup is made for
                    // key 0.
                    ulong.TryParse(serviceID, NumberStyles.Any, CultureInfo.InvariantCulture, out ulong serviceIdNum);
                    if (serviceListCache.ContainsKey(serviceIdNum))
                    {
                        FSLogger.DebugC("Service Data was found. %s1", serviceID);
                        return serviceListCache[serviceIdNum];
                    }
                    else
                    {
                        FSLogger.DebugC("Service Data was NOT found. %s1", serviceID);
                    }
                }
            }
            // Null both when the ID is absent and when no cache has been loaded yet.
            return null;
        }

        public int GetRFChannelCount()
        {
            int ret = 0;
            lock (cacheLock)
            {
                if (serviceListCache != null)
                {
                    foreach (KeyValuePair<ulong, ServiceData> entry in serviceListCache)
                    {
                        // Counts every entry whose type is not T_RADIO_SERVICE; the count is 0
                        // when the cache is null.
                        if (entry.Value.GetChannelType() != ChannelType.T_RADIO_SERVICE)
                        {
                            ret++;
                        }
                    }
                }
            }
            FSLogger.DebugC("channel count : %d1", ret);
            return ret;
        }

        internal int GetVirtualServiceCount()
        {
            int ret = 0;
            lock (cacheLock)
            {
                if (serviceListCache != null)
                {
                    foreach (KeyValuePair<ulong, ServiceData> entry in serviceListCache)
                    {
                        // Counts only T_RADIO_SERVICE entries, the complement of GetRFChannelCount
                        // over the same map.
                        if (entry.Value.GetChannelType() == ChannelType.T_RADIO_SERVICE)
                        {
                            ret++;
                        }
                    }
                }
            }
            FSLogger.DebugC("channel count : %d1", ret);
            return ret;
        }

        public ulong GetFirstServiceIDFromCache(bool isSourceRF)
        {
            ulong serviceID = 0;
            lock (cacheLock)
            {
                if (serviceListCache != null)
                {
                    // Takes the first match in dictionary enumeration order: a non-radio entry
                    // when isSourceRF is true, a radio entry otherwise. Returns 0 when nothing
                    // matches or the cache is null.
                    foreach (ServiceData sd in serviceListCache.Values)
                    {
                        ChannelType ct = sd.GetChannelType();

                        if (isSourceRF && (ct != ChannelType.T_RADIO_SERVICE))
                        {
                            serviceID = sd.GetServiceId();
                            break;
                        }
                        else if (!isSourceRF && (ct == ChannelType.T_RADIO_SERVICE))
                        {
                            serviceID = sd.GetServiceId();
                            break;
                        }
                    }
                }
            }
            return serviceID;
        }

        /// <summary>
        /// Has a public setter; OnBPIEvent acts on a channel-search event only while this is true,
        /// and clears it before syncing.
        /// </summary>
        public bool IsChannelSearchDone { get; set; } = false;

        /// <summary>
        /// True after the latest SyncCache call found the TV service terminated; the next call that
        /// finds the service running resets it to false.
        /// </summary>
        public bool SyncCahceInTermination { get; private set; } = false;

        /// <summary>
        /// Requests a rebuild. Nothing happens before Initialize, while the TV service is
        /// terminated, or, for non-first calls, while a channel search is running; a call made
        /// during a running build only sets registerSyncAgain. syncDelayTime is waited out inside
        /// the worker after the file load, so Initialize's call with 60 returns at once.
        /// </summary>
        internal void SyncCache(bool firstEntry, int syncDelayTime = 0)
        {
            if (initialized)
            {
                lock (autolock)
                {
                    FSLogger.InfoC("Try to load ServiceListCache: firstEntry (%s1), IsChannelSearchRunning (%s2)", firstEntry ? "T" : "F", IsChannelSearchRunning ? "T" : "F");

                    ///////////////////////////////////////////////
                    // TVService is terminated, Don't sync cache
                    ///////////////////////////////////////////////
                    IServiceUtility util = TVServiceAPI.Instance().CreateServiceUtility();
                    // The termination check comes before the thread check, so a request made
                    // during termination is dropped rather than queued for a rerun.
                    bool terminated = false;
                    util.IsTvsTerminated(ref terminated);
                    if (terminated)
                    {
                        FSLogger.DebugC("TVS is terminated");
                        SyncCahceInTermination = true;
                        return;
                    }
                    else
                    {
                        SyncCahceInTermination = false;
                    }

                    ///////////////////////////////////////////////
                    // Thread is already created, Don't sync cache
                    ///////////////////////////////////////////////
                    if (serviceListCacheThread != null)
                    {
                        // A request that arrives while a build is running is recorded for one
                        // rerun instead of starting a second worker.
                        FSLogger.WarningC("ServiceListCacheThread is already running - register sync. request.");
                        registerSyncAgain = true;
                        return;
                    }

                    ///////////////////////////////////////////////
                    // Channel Scan is running, Don't sync cache
                    ///////////////////////////////////////////////
                    if (firstEntry == false && IsChannelSearchRunning == true)
                    {
                        // This request is not recorded; the bool listener starts a sync when
                        // CHANNEL_SEARCH_ACTIVATED goes false. firstEntry bypasses this check.
                        FSLogger.ErrorC("Channel scan is running. Don\'t sync service list cache. SyncCache will be started after channel scan");
                        return;
                    }

                    // create TVService cache thread.
                    serviceListCacheThread = new Thread(() =>
                        {
                            FSThread.SetName("TVSvcCache");
                            if (firstEntry == true)
                            {
                                // Only the first sync reads the file, which fills the map from the
                                // last saved build before the slower TV service query runs.
                                LoadServiceListCache();
                            }

                            if (syncDelayTime > 0)
                            {
                                long startTime = FSLogger.CurrentTime();
                                // Polls once a second until CurrentTime has advanced by
                                // syncDelayTime × 1,000,000 or escapeSyncCache is set; with
                                // Initialize's value of 60 the bound is 60,000,000.
                                while (((FSLogger.CurrentTime() - startTime) < (syncDelayTime * 1000 * 1000)) && !escapeSyncCache)
                                {
                                    Thread.Sleep(1000);
                                }
                                // Finish or the finalizer sets escapeSyncCache; the worker then
                                // returns here without building.
                                if (escapeSyncCache)
                                {
                                    return;
                                }
                            }
                            SyncCacheFunc(firstEntry);
                        });
                    // A background thread, so a pending wait or build does not keep the process
                    // alive on exit.
                    serviceListCacheThread.IsBackground = true;
                    serviceListCacheThread.Start();
                }
            }
            else
            {
                FSLogger.ErrorC("Invalid requestment. Need to initialize at first.");
            }
        }

        /// <summary>
        /// Runs on the worker thread; firstEntry arrives boxed as object and is cast back to bool
        /// below.
        /// </summary>
        private void SyncCacheFunc(object firstEntry)
        {
            FSLogger.InfoC("Start to wait for TVService ready.");
            string tvsIsReady = "/run/tvs_ready";

            // TVS will make this file at next context.
            for (int times = 0; times < 60; times++)
            {
                try
                {
                    // Checks for the ready file up to 60 times and sleeps 1000 ms after each miss;
                    // if the file never appears, the build still runs after about 60 s. An
                    // exception during the check skips that iteration's sleep.
                    bool isTvsReady = File.Exists(tvsIsReady);
                    FSLogger.InfoC("isTvsReady %s1", isTvsReady ? "T" : "F");
                    if (isTvsReady)
                    {
                        break;
                    }
                    Thread.Sleep(1000);
                }
                catch (Exception exception)
                {
                    FSLogger.ErrorC("Can\'t check %s1 %s2", tvsIsReady, exception.Message);
                }
            }

            // wait additional time for ScreenSaver
            if (true == (bool)firstEntry)
            {
                FSLogger.InfoC("Wait for addtional seconds.");
                // Only the first sync waits longer: 7000 ms on Tizen Lite, 5000 ms otherwise.
                if (FSSystemProperty.IsTizenLite)
                {
                    Thread.Sleep(7000);
                }
                else
                {
                    Thread.Sleep(5000);
                }
            }
            FSLogger.InfoC("TVService is ready.");
            // BuildServiceListCache catches its own exceptions, so the steps below run even when
            // the build fails.
            BuildServiceListCache();

            // check to sync again
            bool hasToSyncAgain = false;
            lock (autolock)
            {
                // The thread reference is cleared before the notice and before the rerun, because
                // SyncCache would otherwise see a running worker and only set the flag again.
                hasToSyncAgain = registerSyncAgain;
                serviceListCacheThread = null;
                registerSyncAgain = false;
            }
            FSLogger.InfoC("Complete to sync ServiceListCache.");

            // notify service list cache changed
            int serviceListCount = 0;
            lock (cacheLock)
            {
                // The count is read under cacheLock because a save can replace the map at any
                // time.
                serviceListCount = serviceListCache == null ? 0 : serviceListCache.Count;
            }
            NotifyServiceListChanged(serviceListCount);

            if (hasToSyncAgain)
            {
                FSLogger.InfoC("try to sync tvservices again");
                // Called from the finishing worker: it starts a new worker and returns, and the
                // new worker skips the file load and the delay.
                SyncCache(false);
            }
        }

        private void LoadServiceListCache()
        {
            FSLogger.DebugC("Load ServiceList Cache - BEGIN");
            try
            {
                // Entries go into a local dictionary that is published only after the whole file
                // has been read, so readers never see a half-loaded map.
                Dictionary<ulong, ServiceData> cache = new Dictionary<ulong, ServiceData>();
                cache.Clear();

                using (FSStreamReader reader = new FSStreamReader(DB.PATH_DATA + SERVICE_LIST_CACHE))
                {
                    // get data count
                    string cacheCount = reader.ReadLine();
                    // The first line holds the entry count; if it is missing or not a number, the
                    // method returns and the existing map is left as it was.
                    if (!int.TryParse(cacheCount, NumberStyles.Any, CultureInfo.InvariantCulture, out int count))
                    {
                        FSLogger.DebugC("Cannot parse DATA Count ---> return!!!");
                        return;
                    }
                    FSLogger.DebugC("File cache entries: %d1", count);

                    // read file
                    for (int i = 0; i < count; i++)
                    {
                        string line = reader.ReadLine();
                        // A null or empty line is skipped but still uses up one of the count
                        // iterations.
                        if (string.IsNullOrEmpty(line))
                        {
                            FSLogger.DebugC("entry is null or empty");
                            continue;
                        }

                        // Each line holds ID, major, minor, channel type as an int, and name,
                        // separated by tabs; e.g. the fields 1001, 7, 1, 3 and News give ID 1001,
                        // major 7, minor 1, channel type 3 and name News.
                        string[] split = line.Split('\t');

                        // A line with too few fields, a bad number or an ID already added throws
                        // here and is logged and skipped; the remaining lines still load.
                        try
                        {
                            ServiceData serviceData = new ServiceData();
                            serviceData.SetServiceId(ulong.Parse(split[0], NumberStyles.Any, CultureInfo.InvariantCulture));
                            serviceData.SetMajor(ushort.Parse(split[1], NumberStyles.Any, CultureInfo.InvariantCulture));
                            serviceData.SetMinor(int.Parse(split[2], NumberStyles.Any, CultureInfo.InvariantCulture));
                            serviceData.SetChannelType((ChannelType)int.Parse(split[3], NumberStyles.Any, CultureInfo.InvariantCulture));
                            serviceData.SetServiceName(split[4]);
                            cache.Add(serviceData.GetServiceId(), serviceData);
                        }
                        catch (Exception)
                        {
                            FSLogger.ErrorC("Cache entry was corrupted.");
                        }
                    }
                }

                // sync object
                lock (cacheLock)
                {
                    serviceListCache = cache;
                }
            }
            catch (Exception exception)
            {
                // An exception while opening or reading the file lands here, and the map is left
                // unchanged.
                FSLogger.Error(exception);
            }
            FSLogger.DebugC("Load ServiceList Cache - END");
        }

        private void BuildServiceListCache()
        {
            try
            {
                FSLogger.DebugC("Build ServiceListCache BEGIN");
                // Built in a local dictionary and published through SaveServiceListCache, which
                // also rewrites the file.
                Dictionary<ulong, ServiceData> cache = new Dictionary<ulong, ServiceData>();
                cache.Clear();

                // get TVMode
                if (!Singleton<TvModeCache>.GetInstance().GetTvMode(out TvMode curTvMode))
                {
                    FSLogger.ErrorC("Failed to get current TvMode. Clear ServiceListCache");
                    // Without a TV mode the empty dictionary is saved, which clears both the map
                    // and the file.
                    SaveServiceListCache(cache);
                    return;
                }
                FSLogger.InfoC("[Current TVMode] AntennaMode %s1, ServieMode %s2", FSLogger.GetEnumName(curTvMode.antennaMode), FSLogger.GetEnumName(curTvMode.serviceMode));

                // check the tv key tvmode
                if (Singleton<TVKeyManager>.GetInstance().CheckTVKeyChannelList(curTvMode))
                {
                    // In a TV key TV mode the cache is saved empty as well.
                    FSLogger.InfoC("curTvMode(%s1, %s2) is tvkey tvmode", FSLogger.GetEnumName(curTvMode.antennaMode), FSLogger.GetEnumName(curTvMode.serviceMode));
                    SaveServiceListCache(cache);
                    return;
                }

                // Each of these six types is queried separately; if two types return the same ID,
                // Add throws for the later one and only the first is kept.
                ChannelType[] iterator = {
                    ChannelType.T_ATSC_T_SERVICE,
                    ChannelType.T_ATSC_C_SERVICE,
                    ChannelType.T_OPENTV_SERVICE,
                    ChannelType.T_ISDB_T_SERVICE,
                    ChannelType.T_ISDB_C_SERVICE,
                    ChannelType.T_RADIO_SERVICE,
                };

                // query service list
                using (IServiceNavigation navigation = TVServiceAPI.Instance().CreateServiceNavigation(Profile.MW_APPLICATION))
                {
                    using (IServiceDataUtility serviceDataUtility = TVServiceAPI.Instance().CreateServiceDataUtility(Profile.MW_APPLICATION))
                    {
                        // Resolved once and used for every name lookup below.
                        GetLanguageCode(out LanguageCode languageCode);

                        foreach (ChannelType channelType in iterator)
                        {
                            CriteriaHelper cri = CreateTVSCriteria(channelType);
                            List<ServiceData> serviceDataList = new List<ServiceData>();
                            // Queries with the current TV mode and ServiceListType.ALL, using
                            // criteria that fetch the listed fields and order by major.
                            navigation.GetServiceList(cri, serviceDataList, curTvMode, ServiceListType.ALL, false);
                            // With no tuners, non-radio results are dropped entirely, while radio
                            // results are still kept.
                            if (FSSystemProperty.NumberOfTuner == 0 && serviceDataList.Count != 0 && channelType != ChannelType.T_RADIO_SERVICE)
                            {
                                FSLogger.ErrorC("The number of tuner is 0. Channel Type: %s1. But serviceDataList is not 0 but %d1",
                                    FSLogger.GetEnumName(channelType), serviceDataList.Count);
                                continue;
                            }

                            // make cache with current language service name 
                            // Because current tvservice doesn't show servicename in savedata
                            // TvHome_Channel_TVS_Synchronizer service will make servicename properly about changing mode with that information.
                            foreach (ServiceData serviceData in serviceDataList)
                            {
                                try
                                {
                                    string serviceName = "";
                                    // If no localized name is found, the name already in
                                    // serviceData stays.
                                    if (serviceDataUtility.GetMultilanguageServiceName(serviceData, ref serviceName, languageCode))
                                    {
                                        serviceData.SetServiceName(serviceName);
                                    }
                                    else
                                    {
                                        FSLogger.ErrorC("serviceDataUtility.GetMultilanguageServiceName return false. Use ServiceData.GetServiceName()");
                                    }
                                    FSLogger.InfoC("Add ServiceList Cache [%s1, %s2, %d1-%d2, %s3]",
                                        serviceData.GetServiceId().ToString(),
                                        FSLogger.GetEnumName(serviceData.GetChannelType()),
                                        serviceData.GetMajor(),
                                        serviceData.GetMinor(),
                                        serviceData.GetServiceName().Trim('\0').Trim());
                                    // Keyed by service ID; entries are inserted in type order and,
                                    // within a type, in major order.
                                    cache.Add(serviceData.GetServiceId(), serviceData);
                                }
                                catch (Exception exception)
                                {
                                    FSLogger.ErrorC("Can\'t add service data to cache. %s1", exception.Message);
                                }
                            }
                        }
                    }
                }

                // Saved even when empty, which replaces both the map and the file.
                SaveServiceListCache(cache);
                FSLogger.ErrorC("Build ServiceListCache END. [%d1]", cache.Count);
            }
            catch (Exception exception)
            {
                // On an exception nothing is saved, and the previous map and file remain.
                FSLogger.Exception(exception);
            }
        }

        /// <summary>
        /// Reports whether a candidate map differs from the current one: true when there is no
        /// current map or the counts differ; otherwise it compares the JSON text of both maps, and
        /// that text follows each dictionary's enumeration order.
        /// </summary>
        private bool IsCacheUpdated(Dictionary<ulong, ServiceData> newServiceListCache)
        {
            lock (cacheLock)
            {
                if (serviceListCache == null)
                {
                    return true;
                }
                else if (serviceListCache.Count != newServiceListCache.Count)
                {
                    return true;
                }
                else
                {
                    using (CheckTime checktime = new CheckTime("Compare service list cache"))
                    {
                        string origin = JsonConvert.SerializeObject(serviceListCache);
                        string newService = JsonConvert.SerializeObject(newServiceListCache);
                        return origin != newService;
                    }
                }
            }
        }

        private void SaveServiceListCache(Dictionary<ulong, ServiceData> newCache)
        {
            lock (cacheLock)
            {
                FSLogger.DebugC("Save ServiceList Cache - BEGIN");
                // The map is replaced before the file is written, so a failed write still leaves
                // the new data in memory.
                serviceListCache = newCache;
                // write cache in file
                try
                {
                    using (FSStreamWriter writer = new FSStreamWriter(DB.PATH_DATA + SERVICE_LIST_CACHE))
                    {
                        // The layout matches LoadServiceListCache: a count line first, then one
                        // tab-separated line per entry.
                        writer.WriteLine(serviceListCache.Count.ToString());
                        foreach (KeyValuePair<ulong, ServiceData> entry in serviceListCache)
                        {
                            ServiceData sd = entry.Value;

                            // write line
                            string str = string.Format("{0}\t{1}\t{2}\t{3}\t{4}",
                                sd.GetServiceId(), sd.GetMajor(), sd.GetMinor(),
                                (int)sd.GetChannelType(), sd.GetServiceName().Trim('\0').Trim());
                            writer.WriteLine(str);
                        }
                    }
                }
                catch (Exception exception)
                {
                    FSLogger.ErrorC("Can\'t save service list cache. Exception%s1", exception.Message);
                }
                FSLogger.DebugC("Save ServiceList Cache - END - Service Count %d1", serviceListCache.Count);
            }
        }

        /// <summary>
        /// True from the moment SyncCache starts a worker until that worker finishes its build and
        /// clears the reference.
        /// </summary>
        public bool IsTVSCacheThreadRunning()
        {
            lock (autolock)
            {
                return (serviceListCacheThread != null);
            }
        }

        /// <summary>
        /// Maps the menu locale string from MenuLanguageUtil to a LanguageCode; any string not
        /// listed falls back to ENG. Always returns true.
        /// </summary>
        private bool GetLanguageCode(out LanguageCode languageCode)
        {
            languageCode = LanguageCode.ENG;

            string menuLanguage = Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage();

            switch (menuLanguage)
            {
                case "ko_KR.utf8":
                    languageCode = LanguageCode.KOR;
                    break;
                case "en_US.utf8":
                case "en_GB.utf8":
                    languageCode = LanguageCode.ENG;
                    break;
                case "fr_CA.utf8":
                case "fr_FR.utf8":
                    languageCode = LanguageCode.FRA;
                    break;
                case "es_ES.utf8":
                case "es_MX.utf8":
                    languageCode = LanguageCode.SPA;
                    break;
                case "pt_PT.utf8":
                case "pt_BR.utf8":
                    languageCode = LanguageCode.POR;
                    break;
                case "sq_AL.utf8":
                    languageCode = LanguageCode.ALB;
                    break;
                case "az_AZ.utf8":
                    languageCode = LanguageCode.AZE;
                    break;
                case "bs_BA.utf8":
                    languageCode = LanguageCode.BOS;
                    break;
                case "bg_BG.utf8":
                    languageCode = LanguageCode.BUL;
                    break;
                case "hr_HR.utf8":
                    languageCode = LanguageCode.HRV;
                    break;
                case "cs_CZ.utf8":
                    languageCode = LanguageCode.CZE;
                    break;
                case "da_DK.utf8":
                    languageCode = LanguageCode.DAN;
                    break;
                case "nl_NL.utf8":
                    languageCode = LanguageCode.DUT;
                    break;
                case "et_EE.utf8":
                    languageCode = LanguageCode.EST;
                    break;
                case "fi_FI.utf8":
                    languageCode = LanguageCode.FIN;
                    break;
                case "de_DE.utf8":
                    languageCode = LanguageCode.DEU;
                    break;
                case "el_GR.utf8":
                    languageCode = LanguageCode.GRE;
                    break;
                case "hu_HU.utf8":
                    languageCode = LanguageCode.HUN;
                    break;
                case "it_IT.utf8":
                    languageCode = LanguageCode.ITA;
                    break;
                case "kk_KZ.utf8":
                    languageCode = LanguageCode.KAZ;
                    break;
                case "lv_LV.utf8":
                    languageCode = LanguageCode.LAV;
                    break;
                case "nn_NO.utf8":
                    languageCode = LanguageCode.NOR;
                    break;
                case "pl_PL.utf8":
                    languageCode = LanguageCode.POL;
                    break;
                case "ro_RO.utf8":
                    languageCode = LanguageCode.ROM;
                    break;
                case "ru_RU.utf8":
                    languageCode = LanguageCode.RUS;
                    break;
                case "sr_RS.utf8":
                    languageCode = LanguageCode.SRP;
                    break;
                case "sk_SK.utf8":
                    languageCode = LanguageCode.SLK;
                    break;
                case "sl_SI.utf8":
                    languageCode = LanguageCode.SLV;
                    break;
                case "uk_UA.utf8":
                    languageCode = LanguageCode.UKR;
                    break;
                case "uz_UZ.utf8":
                    languageCode = LanguageCode.UZB;
                    break;
                case "zh_CN.utf8":
                case "zh_HK.utf8":
                case "zh_TW.utf8":
                    languageCode = LanguageCode.CHI;
                    break;
                case "th_TH.utf8":
                    languageCode = LanguageCode.THA;
                    break;
                case "ar_AE.utf8":
                    languageCode = LanguageCode.ARA;
                    break;
                case "fa_IR.utf8":
                    languageCode = LanguageCode.PER;
                    break;
                case "he_IL.utf8":
                    languageCode = LanguageCode.HEB;
                    break;
                case "id_ID.utf8":
                    languageCode = LanguageCode.IND;
                    break;
                case "ms_MA.utf8":
                case "ms_MY.utf8":
                    languageCode = LanguageCode.MSA;
                    break;
                case "vi_VN.utf8":
                    languageCode = LanguageCode.VIE;
                    break;
                case "as_IN.utf8":
                    languageCode = LanguageCode.ASM;
                    break;
                case "bn_IN.utf8":
                    languageCode = LanguageCode.BEN;
                    break;
                case "gu_IN.utf8":
                    languageCode = LanguageCode.GUJ;
                    break;
                case "kok_IN.utf8":
                    languageCode = LanguageCode.KAN;
                    break;
                case "ko_KO.utf8":
                    languageCode = LanguageCode.KOK;
                    break;
                case "my_MY.utf8":
                    languageCode = LanguageCode.MAL;
                    break;
                case "ma_MA.utf8":
                    languageCode = LanguageCode.MAR;
                    break;
                case "or_OR.utf8":
                    languageCode = LanguageCode.ORI;
                    break;
                case "pu_PU.utf8":
                    languageCode = LanguageCode.PAN;
                    break;
                case "ta_IN.utf8":
                    languageCode = LanguageCode.TAM;
                    break;
                case "te_IN.utf8":
                    languageCode = LanguageCode.TEL;
                    break;
                case "ur_PK.utf8":
                    languageCode = LanguageCode.URD;
                    break;
                case "af_ZA.utf8":
                    languageCode = LanguageCode.AFR;
                    break;
                case "zu_ZA.utf8":
                    languageCode = LanguageCode.ZUL;
                    break;
                case "sw_KE.utf8":
                    languageCode = LanguageCode.SWA;
                    break;
                case "am_ET.utf8":
                    languageCode = LanguageCode.AMH;
                    break;
                case "yo_NG.utf8":
                    languageCode = LanguageCode.YOR;
                    break;
                case "ig_NG.utf8":
                    languageCode = LanguageCode.IGB;
                    break;
                case "ha_NG.utf8":
                    languageCode = LanguageCode.HAU;
                    break;
                case "xh_ZA.utf8":
                    languageCode = LanguageCode.XHO;
                    break;
                case "mn.utf8":
                    languageCode = LanguageCode.MON;
                    break;
                case "ja_JP.utf8":
                    languageCode = LanguageCode.JPN;
                    break;

                case "ak_GH.utf8":
                case "ee_GH.utf8":
                    languageCode = LanguageCode.DAG;
                    break;
                case "hi_IN.utf8":
                    languageCode = LanguageCode.HIN;
                    break;
                case "ca_ES.utf8":
                    languageCode = LanguageCode.CAT;
                    break;
                case "eu_ES.utf8":
                    languageCode = LanguageCode.EUS;
                    break;
                case "ph_PH.utf8":
                    languageCode = LanguageCode.FIL;
                    break;
                case "ga.utf8":
                    languageCode = LanguageCode.IRI;
                    break;
                case "gl_ES.utf8":
                    languageCode = LanguageCode.GLG;
                    break;
                case "ga_IE.utf8":
                    languageCode = LanguageCode.IRI;
                    break;
                case "lt_LT.utf8":
                    languageCode = LanguageCode.LIT;
                    break;
                case "mi_NZ.utf8":
                    languageCode = LanguageCode.MAO;
                    break;
                case "mk_MK.utf8":
                    languageCode = LanguageCode.MKD;
                    break;
                case "nr_ZA.utf8":
                    languageCode = LanguageCode.NBL;
                    break;
                case "nos_ZA.utf8":
                    languageCode = LanguageCode.NSO;
                    break;
                case "st_ZA.utf8":
                    languageCode = LanguageCode.SOT;
                    break;
                case "tn_ZA.utf8":
                    languageCode = LanguageCode.TSN;
                    break;
                case "ts_ZA.utf8":
                    languageCode = LanguageCode.TSO;
                    break;
                case "ve_ZA.utf8":
                    languageCode = LanguageCode.VEN;
                    break;
                case "cy_GB.utf8":
                    languageCode = LanguageCode.WEL;
                    break;
                default:
                    FSLogger.InfoC("unhandled language, returning LanguageCode.ENG");
                    languageCode = LanguageCode.ENG;
                    break;
            }
            FSLogger.InfoC("languageCode: %s1", FSLogger.GetEnumName(languageCode));
            return true;
        }

        /// <summary>
        /// Counts sources from SourceManager whose MbrActivityMode is CDB or STBHTS; OnPowerChange
        /// uses this as one of the three counts that must all be 0 before a resync.
        /// </summary>
        private int MbrSTBCount()
        {
            int ret = 0;
            SourceManager.GetInstance().GetCurrentSourceInfoList(out Dictionary<string, SourceInfo> currentSourceList);
            foreach (var data in currentSourceList)
            {
                if (data.Value.MbrActivityMode == SourceMbrActivityMode.CDB ||
                    data.Value.MbrActivityMode == SourceMbrActivityMode.STBHTS)
                {
                    ret++;
                }
            }
            return ret;
        }
    }

    partial class TVServiceCache
    {
        public TVServiceCache()
        {
        }

        /// <summary>
        /// Finalizer: raises escapeSyncCache and removes this instance from each source it
        /// registered with in Initialize; pm is null if Initialize never reached its power-manager
        /// step.
        /// </summary>
        ~TVServiceCache()
        {
            FSLogger.DebugC("Destructor");
            escapeSyncCache = true;

            FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.MODIFY_CHANNEL_INFO, this);
            FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.CHANNEL_SEARCH_ACTIVATED, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.NUM_OF_VIRTUAL_SERVICE, this);
            Singleton<TVKeyManager>.GetInstance().UnregisterEventHandler(this);
            BPIFactory.GetInstance().UnregisterEvent(this);
            pm?.RemoveListener(this);
        }

        internal void Finish()
        {
            FSLogger.DebugC("Finish");
            // Only raises the flag, which the worker checks during its start-up delay; listeners
            // stay registered.
            escapeSyncCache = true;
        }
    }

    partial class TVServiceCache
    {
        /// <summary>
        /// Set by Finish or the finalizer, and checked by the worker while it waits out
        /// syncDelayTime.
        /// </summary>
        private bool escapeSyncCache = false;
        /// <summary>
        /// Set by Initialize; SyncCache does nothing while it is false.
        /// </summary>
        private bool initialized = false;

        internal bool UseCache()
        {
            // Reports whether Initialize has run, not whether any data has been loaded.
            return initialized;
        }

        internal void Initialize()
        {
            if (initialized)
            {
                // A second call only logs, so registration happens once.
                FSLogger.ErrorC("already initialized");
            }
            else
            {
                // Set before the task runs, so the SyncCache call inside the task passes its
                // initialized check.
                initialized = true;

                // Runs off the caller's thread; Initialize returns before the sync is requested or
                // any listener is registered.
                Task.Run(() =>
                {
                    using (CheckTime checktime = new CheckTime("TVServiceCache Initialize"))
                    {
                        // get bak cache. At bak cache, channel number is sorted by sequential order.
                        if (Singleton<ServiceManager>.GetInstance().IsServiceReady("no_delete_on_smarthub_reset"))
                        {
                            // files are backed up by channel manager service at Smart home -> Reset (it's called before factoryResetService).
                            // files will be recovered by tvservice at factory reset.
                            Singleton<ServiceManager>.GetInstance().InvokeService("no_delete_on_smarthub_reset", new Dictionary<string, string>
                            {
                                { "0", ".tvserviceCache.1"},
                                { "1", ".tvserviceCache.2"},
                            }, null);
                        }

                        // Sync tvservice cache
                        SyncCache(true, 60);

                        // register event handler
                        FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.MODIFY_CHANNEL_INFO, this);
                        // Listeners are registered only after SyncCache(true, 60) has returned,
                        // which is right after the worker starts.
                        FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.CHANNEL_SEARCH_ACTIVATED, this);
                        FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.NUM_OF_VIRTUAL_SERVICE, this);
                        // BPI events reach OnBPIEvent from here on.
                        BPIFactory.GetInstance().RegisterEvent(this);

                        // Created here so that OnPowerChange can trigger syncs; the finalizer
                        // removes the listener through pm.
                        pm = new FSPowerManager();
                        pm?.SetListener(this);
                        Singleton<TVKeyManager>.GetInstance().RegisterEventHandler(this);
                    }
                });
            }
        }
    }
}
