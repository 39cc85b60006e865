/*
 * Keeps an in-memory map of live channels for the current MSO source, filled from a JSON file at
 * start-up and rebuilt later from the Hybridcast live and service-finder APIs. The constructor
 * starts a thread that loads the file, waits two minutes and then calls SyncCache. SyncCache runs
 * Sync on one background thread at a time. Sync builds a new cache, swaps the Cache reference,
 * fires the update callback and writes the file. GetChannelList and Get copy the Cache reference
 * into a local first, so each call reads one cache even if a sync swaps it mid-call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Hybridcast.Live;
using Tizen.TV.Broadcast.Hybridcast.Types;
using Newtonsoft.Json;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class SLiveCacheLive
    {
        /// <summary>
        /// Load and Sync invoke the callback with CHANNEL_CACHE_UPDATED after they assign a new
        /// Cache.
        /// </summary>
        public delegate void DelegateSLiveCacheUpdated( HybridcastEvent ev );
        private DelegateSLiveCacheUpdated CacheUpdateCallback = null;

        private const string SLIVE_LIVE_CACHE_FILE = ".sliveLiveChannelCache";
        /// <summary>
        /// Delay in milliseconds before the first sync after construction: 120000 ms is two
        /// minutes.
        /// </summary>
        private const int CACHE_SYNC_AFTER_COLDBOOT = 120000;
        /// <summary>
        /// Load and Sync replace this as a whole instead of editing it, so a reader holding the old
        /// reference still sees a complete map.
        /// </summary>
        private SLiveChannelCache Cache = null;
        /// <summary>
        /// Non-null while a sync thread is running; the thread clears it itself when Sync returns.
        /// </summary>
        private Thread CacheSyncThread = null;

        /// <summary>
        /// Returns at once; until the init thread's Load assigns a cache, lookups use the freshly
        /// constructed SLiveChannelCache.
        /// </summary>
        public SLiveCacheLive( DelegateSLiveCacheUpdated callback )
        {
            CacheUpdateCallback = callback;
            Cache = new SLiveChannelCache();
            // The init thread runs Load, sleeps CACHE_SYNC_AFTER_COLDBOOT, then calls SyncCache.
            new Thread( InitCacheThreadFunc ).Start();
        }

        public List<string> GetChannelList( SourceType source )
        {
            SLiveChannelCache cache = Cache;
            // Returns null rather than an empty list when the requested source differs from the
            // one the cache was built for.
            if (source != cache.MSOSource) return null;

            List<string> retList = new List<string>();
            // Keys are service IDs when the cache was built for the SLIVE source, and
            // "major-minor" strings otherwise.
            foreach (string key in cache.Entry.Keys)
                retList.Add( key );
            return retList;
        }

        public SLiveChannelInfo Get( SourceType source, string key )
        {
            SLiveChannelCache cache = Cache;
            // Returns null both when the source does not match and when the key is absent.
            if (source == cache.MSOSource && cache.Entry.ContainsKey( key )) return cache.Entry[key];

            FSLogger.DebugC( "%s1.%s2 is NOT FOUND.", s1: FSLogger.GetEnumName( source ), s2: key );
            return null;
        }

        public void SyncCache()
        {
            lock (SyncLock)
            {
                // Checking and setting the field under SyncLock stops two overlapping calls from
                // both starting a thread; a call made during a running sync only logs.
                if (CacheSyncThread == null)
                {
                    CacheSyncThread = new Thread( SyncCacheThreadFunc ) { IsBackground = true };
                    CacheSyncThread.Start();
                }
                else
                {
                    FSLogger.DebugC( "CacheSyncThread is currently running." );
                }
            }
        }

        /// <summary>
        /// Guards the check-and-start of CacheSyncThread in SyncCache.
        /// </summary>
        private readonly object SyncLock = new object();

        private void SyncCacheThreadFunc()
        {
            FSLogger.DebugC( "Starting thread to sync Live Cache." );
            Sync();
            // Sync catches its own exceptions, so this line runs after every sync and lets the
            // next SyncCache start a fresh thread.
            CacheSyncThread = null;
        }
        private void InitCacheThreadFunc()
        {
            FSLogger.DebugC( "Starting thread to initialize Live Cache." );
            Load();
            Thread.Sleep( CACHE_SYNC_AFTER_COLDBOOT );
            SyncCache();
        }

        /// <summary>
        /// Logs every attribute of one provider channel, used for each channel Sync reads.
        /// </summary>
        static private void DumpMsoChInfo( string key, LiveChannelAttribute chAttr )
        {
            FSLogger.DebugC( "[Key] %s1" + key );
            FSLogger.DebugC( "  - [ChannelName] %s1", s1: chAttr.ChannelName );
            FSLogger.DebugC( "  - [ChannelNumber] %s1", s1: chAttr.ChannelNumber );
            FSLogger.DebugC( "  - [Alias] %s1", s1: chAttr.Alias );
            FSLogger.DebugC( "  - [DigitalFlag] %s1", s1: chAttr.DigitalFlag );
            FSLogger.DebugC( "  - [DtvSystem] %s1", s1: chAttr.DtvSystem );
            FSLogger.DebugC( "  - [Embed] %d1", d1: chAttr.Embed );
            FSLogger.DebugC( "  - [Frequency] %s1", s1: chAttr.Frequency );
            FSLogger.DebugC( "  - [GenreId] %s1", s1: chAttr.GenreId );
            FSLogger.DebugC( "  - [GenreName] %s1", s1: chAttr.GenreName );
            FSLogger.DebugC( "  - [IconUrl] %s1", s1: chAttr.IconUrl );
            FSLogger.DebugC( "  - [Major] %d1", d1: chAttr.Major );
            FSLogger.DebugC( "  - [Minor] %d1", d1: chAttr.Minor );
            FSLogger.DebugC( "  - [Onid] %s1", s1: chAttr.Onid );
            FSLogger.DebugC( "  - [ProgramSourceID] %s1", s1: chAttr.ProgramSourceID );
            FSLogger.DebugC( "  - [Ptc] %s1", s1: chAttr.Ptc );
            FSLogger.DebugC( "  - [QamFlag] %s1", s1: chAttr.QamFlag );
            FSLogger.DebugC( "  - [Sid] %s1", s1: chAttr.Sid );
            FSLogger.DebugC( "  - [Tsid] %s1", s1: chAttr.Tsid );
            FSLogger.DebugC( "  - [UrlIndex] %s1", s1: chAttr.UrlIndex );
        }

        static private void DumpSLiveChInfo( string key, SLiveChannelInfo info )
        {
            // Logs the key, major-minor pair, service ID and name of one cached entry.
            FSLogger.DebugC( "[Key] %s1   [Ch]   %d1-%d2 / SID:%s2/ %s3", s1: key, d1: info.Major, d2: info.Minor, s2: info.ServiceID, s3: info.ChannelName );
            FSLogger.DebugC( "  - [ProgramSourceID]     %s1", s1: info.ProgramSourceID );
            FSLogger.DebugC( "  - [IconUrl]     %s1", s1: info.IconUrl );
        }
        
        /// <summary>
        /// Builds a new cache from the live API, replaces Cache, notifies the callback and persists
        /// it; on any exception the old Cache and file stay as they were.
        /// </summary>
        private void Sync()
        {
            using (new CheckTime( "SLiveCacheLive.Sync" ))
            {
                try
                {
                    FSLogger.DebugC( "Trying to build Live Channel Cache from SLIVE-PROVIDER." );

                    SLiveChannelCache newCache = new SLiveChannelCache();
                    ILive liveInterface = HybridcastAPIFactory.GetLiveAPI();
                    IServiceFinder serviceFinderInterface = HybridcastAPIFactory.GetServiceFinderAPI();

                    // Without the live API the method returns early: Cache, the callback and the
                    // file are left untouched.
                    if (liveInterface == null )
                    {
                        FSLogger.ErrorC( "Error!!! Failed to get Live API." );
                        return;
                    }

                    newCache.MSOSource = SLiveUtil.GetMSOSource();
                    FSLogger.InfoC( "Live Channel Cache [Current MSO Source]: %s1", s1: FSLogger.GetEnumName( newCache.MSOSource ) );

                    // Pass 0 reads featured channels and pass 1 the tunable list; duplicates are
                    // skipped below, so a featured entry wins over a tunable one with the same
                    // key.
                    for (int iter = 0; iter < 2; iter++)
                    {
                        List<LiveChannelAttribute> chList = null;

                        if (iter == 0)
                            liveInterface.GetFeaturedChannels( LiveContentActivity.CURRENT_CHANNEL_WATCHING, out chList );
                        else
                            liveInterface.GetTunableChannelList( LiveContentActivity.CURRENT_CHANNEL_WATCHING, out chList );

                        // A null list is logged as count -1 and contributes no entries.
                        FSLogger.InfoC( "Live Channel Count: Iteration #%d1, %d2", d1: iter, d2: chList?.Count ?? -1 );
                        if (chList != null)
                        {
                            foreach (LiveChannelAttribute attr in chList)
                            {
                                int major = attr.Major;
                                int minor = attr.Minor;
                                string key = null;

                                // For the SLIVE source the key is the service ID found through the
                                // service finder, and major and minor come from the matching
                                // ServiceData. If the finder is null, the lookup throws or no
                                // ServiceData is found, the key stays null and the channel is
                                // skipped.
                                if (newCache.MSOSource == SourceType.SLIVE)
                                {
                                    if (serviceFinderInterface != null )
                                    {
                                        try
                                        {
                                            serviceFinderInterface.GetServiceIDByLiveChannel( LiveContentActivity.CURRENT_CHANNEL_WATCHING, attr, out ulong serviceId );
                                            FSLogger.InfoC( "GetServiceIDByLiveChannel IN [%s1], out [%d1]", s1: attr.ChannelName, d1: (long)serviceId );

                                            ServiceData svc = Singleton<TVServiceManager>.GetInstance().GetServiceData( serviceId.ToString() );
                                            if (svc != null )
                                            {
                                                major = svc.GetMajor();
                                                minor = svc.GetMinor();
                                                key = svc.GetServiceId().ToString();
                                            }
                                            else
                                            {
                                                FSLogger.ErrorC( "Invalid serviceID %s1", s1: attr.ChannelName );
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            FSLogger.ErrorC( "Can't find serviceID by program source ID %s1", s1: attr.ProgramSourceID );
                                        }
                                    }
                                }
                                else
                                {
                                    // A major of -1 marks a missing major number, so it is parsed
                                    // from ChannelNumber with the invariant culture; for example
                                    // ChannelNumber "12" with Minor 1 gives major 12 and key
                                    // "12-1". A failed parse leaves major at -1.
                                    if (major == -1 )
                                    {
                                        try
                                        {
                                            major = Int32.Parse( attr.ChannelNumber, NumberStyles.Any, CultureInfo.InvariantCulture );
                                        }
                                        catch (Exception)
                                        {
                                            FSLogger.WarningC( "Can't find major number attr.Major %d1, attr.ChannelNumber '%s1'", d1: attr.Major, s1: attr.ChannelNumber );
                                        }
                                    }
                                    
                                    // Without a usable major number no key is made and the channel
                                    // is dropped below.
                                    if (major != -1 )
                                        key = $"{major}-{minor}";
                                }

                                FSLogger.ErrorC( "Slive Cache Live Channel Key = %s1 / %d1-%d2", d1: major, d2: minor, s1: key );

                                DumpMsoChInfo( key, attr );

                                // Channels with no key cannot be addressed by Get, so they are
                                // left out of the cache.
                                if (key == null )
                                {
                                    FSLogger.ErrorC( "Can't determine channel key." );
                                    continue;
                                }

                                // Only the first channel seen for a key is stored; later ones with
                                // the same key are just logged.
                                if (!newCache.Entry.ContainsKey( key ) )
                                {
                                    SLiveChannelInfo info = new SLiveChannelInfo();
                                    info.ChannelName = attr.ChannelName;
                                    info.Major = major;
                                    info.Minor = minor;
                                    // Replaces the literal "%02d" text in the icon URL with "89";
                                    // a null IconUrl stays null.
                                    info.IconUrl = attr.IconUrl?.Replace("%02d","89");
                                    info.ProgramSourceID = attr.ProgramSourceID;
                                    newCache.Entry.Add( key, info );
                                }
                                else
                                {
                                    FSLogger.DebugC( "channel %s1 is already added.", s1: key );
                                }
                            }
                        }
                    }

                    // The new cache is assigned before the callback fires, so listeners reading
                    // through Get see the rebuilt data.
                    Cache = newCache;
                    FSLogger.InfoC( "Live Channel Cache [Entry Count]: %d1", d1: Cache.Entry.Count );
                    foreach (KeyValuePair<string, SLiveChannelInfo> item in Cache.Entry)
                        DumpSLiveChInfo( item.Key, item.Value );

                    CacheUpdateCallback?.Invoke( HybridcastEvent.CHANNEL_CACHE_UPDATED );

                    // Saving comes last; a failed write is only logged and does not undo the
                    // in-memory cache.
                    Save();
                }
                catch (Exception e)
                {
                    FSLogger.Exception( e );
                }
            }
        }

        /// <summary>
        /// Reads the cache file and deserializes it into Cache, then fires the callback. If reading
        /// or deserializing throws, for example when the file does not exist, the error is logged,
        /// Cache keeps its earlier value and the callback does not run.
        /// </summary>
        private void Load()
        {
            using (new CheckTime( "SLiveCacheLive.Load" ))
            {
                try
                {
                    SLiveChannelCache cache = null;
                    using (FSStreamReader fsr = new FSStreamReader( DB.PATH_DATA + SLIVE_LIVE_CACHE_FILE ))
                    {
                        string json = fsr.ReadToEnd();

                        cache = LiveTVUtil.DeserializeJson<SLiveChannelCache>( json );
                    }

                    // A file that deserializes to null still yields an empty cache, and the
                    // callback fires for it too.
                    if (cache == null)
                        cache = new SLiveChannelCache();

                    Cache = cache;
                    CacheUpdateCallback?.Invoke( HybridcastEvent.CHANNEL_CACHE_UPDATED );

                    FSLogger.DebugC( "Live Channel Cache [Current MSO Source]: %s1", s1: FSLogger.GetEnumName( Cache?.MSOSource ) );
                    FSLogger.DebugC( "Live Channel Cache [Entry Count]: %d1", d1: Cache?.Entry.Count ?? -1 );
                    foreach (KeyValuePair<string, SLiveChannelInfo> item in Cache?.Entry )
                        DumpSLiveChInfo( item.Key, item.Value );
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC( "Can't load slive cache file. Exception:%s1", s1: e.Message );
                }
            }
        }

        /// <summary>
        /// Serializes the current Cache as a single JSON line to the same path Load reads,
        /// overwriting it as FSStreamWriter does; errors are only logged.
        /// </summary>
        private void Save()
        {
            using (new CheckTime( "SLiveCacheLive.Save" ))
            {
                try
                {
                    using (FSStreamWriter fsw = new FSStreamWriter( DB.PATH_DATA + SLIVE_LIVE_CACHE_FILE ))
                    {
                        fsw.WriteLine( JsonConvert.SerializeObject( Cache ) );
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC( "Can't save slive cache file. Exception:%s1", s1: e.Message );
                }
            }
        }
    }
}
