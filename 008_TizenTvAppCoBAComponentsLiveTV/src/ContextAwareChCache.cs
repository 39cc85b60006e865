/*
 * Keeps, for one input source, a list of channels reported by the ContextAware service, and stores
 * it as JSON in a file under DB.PATH_DATA that is named after the source. The constructor loads
 * the saved file on the calling thread, so GetChannelList has data at once. It then starts a
 * background thread that runs Sync. Sync fetches a fresh list and keeps only the channels whose
 * Source matches the current extended source type. If that list differs from the cached one, Sync
 * swaps it in and saves it, and the thread then passes it to the callback. cacheLock guards the
 * reads of Cache and the assignment in Load.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using Tizen.TV.ContextAware;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// One channel entry as deserialized from the service's JSON. Because nulls are ignored during
    /// deserialization, missing values keep these defaults, and an entry left at ChMajor 0 is later
    /// discarded as invalid.
    /// </summary>
    public class ContextAwareChannel
    {
        public int ChMajor = 0;
        public int ChMinor = -1;
        public string ChName = null;
        public int IsDigital = 0;
        public string ServiceID = null;
        public string Source = null;
        public string SrcType = null;
    };

    /// <summary>
    /// Top-level shape of the service reply. A null Status, an "Error" Status or a null ChList all
    /// make the fetch count as failed.
    /// </summary>
    public class ContextAwareResult
    {
        public List<ContextAwareChannel> ChList = null;
        public string Model = null;
        public string Status = null;
    };

    public class ContextAwareChCache
    {
        /// <summary>
        /// The source name is appended, so SourceType.HDMI1 gives the file name
        /// ".contextAwareCache.HDMI1", and each source keeps its own file.
        /// </summary>
        const string CACHE_FILE_PREFIX = ".contextAwareCache.";
        private SourceType Source = SourceType.MAX;
        private string CacheFileName = null;
        private object cacheLock = new object();
        /// <summary>
        /// Starts as an empty list in the constructor and afterwards is only replaced by non-null
        /// lists. The lists are swapped whole rather than edited in place, so a reference that a
        /// caller already holds stays unchanged.
        /// </summary>
        private List<ContextAwareChannel> Cache = null;
        /// <summary>
        /// Called from the sync thread, not the constructing thread, and only when Sync reports a
        /// change.
        /// </summary>
        private OnContextAwareCacheUpdated updatedCallback = null;

        public ContextAwareChCache(SourceType source, OnContextAwareCacheUpdated callback)
        {
            this.Cache = new List<ContextAwareChannel>();
            this.Source = source;
            this.CacheFileName = CACHE_FILE_PREFIX + source.ToString();
            this.updatedCallback = callback;
            // If the file is missing or unreadable, Load only logs the error, and Cache stays the
            // empty list created above.
            this.Load();

            // A failed fetch makes Sync return false, so the callback is skipped and the loaded
            // data stays in use.
            global::System.Threading.Thread syncThread = new global::System.Threading.Thread(() =>
            {
                bool cacheUpdated = this.Sync();
                if (cacheUpdated)
                {
                    this.updatedCallback(this.Source, this.Cache);
                }
            });

            syncThread.Start();
        }

        /// <summary>
        /// Returns the live reference rather than a copy, so a later Sync replaces the field but
        /// leaves this returned list as it was.
        /// </summary>
        public List<ContextAwareChannel> GetChannelList()
        {
            return this.Cache;
        }

        /// <summary>
        /// Returns true only when a fetch succeeds and its filtered list differs from the cache.
        /// Only then are the file and the cache rewritten.
        /// </summary>
        public bool Sync()
        {
            FSLogger.DebugC("Sync ContextAware cache {0} - BEGIN", this.Source);
            // These initial values are always overwritten, because every branch of
            // GetContextAwareSourceType assigns both out parameters.
            ContextAwareSrcType caSrcType = ContextAwareSrcType.TV;
            ContextAwareSrcExtType caExtSrcType = ContextAwareSrcExtType.TV_AIR;
            ContextAwareChCache.GetContextAwareSourceType(this.Source, out caSrcType, out caExtSrcType);

            // A null result means failure and leaves everything untouched. An empty list is a
            // valid answer and can replace a non-empty cache.
            List<ContextAwareChannel> chList = this.GetContextAwareChannels(caSrcType, caExtSrcType, ContextAwareModelType.CONCIERGE);

            if (chList == null)
            {
                FSLogger.DebugC("Sync ContextAware cache {0} - FAILED", this.Source);
                return false;
            }

            bool isCacheUpdated = this.IsCacheUpdated(chList);

            if (isCacheUpdated)
            {
                FSLogger.DebugC("Cache is updated {0}", this.Source);
                this.Cache = chList;
                // Cache is assigned before Save, because Save serializes the field and not the
                // local list.
                this.Save();
                this.Dump();
            }

            FSLogger.DebugC("Sync ContextAware cache {0}/{1} - DONE", this.Source, isCacheUpdated ? "T" : "F");
            return isCacheUpdated;
        }

        private void Load()
        {
            try
            {
                FSLogger.DebugC("ContextAwareCache.Load - Begin ({0})", this.Source);

                List<ContextAwareChannel> chList = null;
                using (FSStreamReader reader = new FSStreamReader(DB.PATH_DATA + this.CacheFileName))
                {
                    string data = reader.ReadToEnd();
                    // If the content deserializes to null, the code below turns it into an empty
                    // list, so Cache never becomes null.
                    chList = LiveTVUtil.DeserializeJson<List<ContextAwareChannel>>(data);
                }

                if (chList == null)
                {
                    chList = new List<ContextAwareChannel>();
                }

                lock (this.cacheLock)
                {
                    this.Cache = chList;
                }

                this.Dump();
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't read context aware ch cache file. Exception:{0}", e.Message);
            }
        }

        private void Save()
        {
            try
            {
                FSLogger.DebugC("ContextAwareCache.Save - Begin ({0})", this.Source);

                using (FSStreamWriter writer = new FSStreamWriter(DB.PATH_DATA + this.CacheFileName))
                {
                    // The lock is held while the current list is serialized and written.
                    lock (this.cacheLock)
                    {
                        writer.WriteLine(JsonConvert.SerializeObject(this.Cache));
                    }
                }

                FSLogger.DebugC("ContextAwareCache.Save - Done");
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't save context aware chcache file. Exception {0}", e.Message);
            }
        }

        /// <summary>
        /// Logs every cached entry, but only on develop-mode devices.
        /// </summary>
        private void Dump()
        {
            if (!FSSystemProperty.IsDevelopMode)
            {
                return;
            }

            if (this.Cache == null)
            {
                FSLogger.DebugC("Cache is null");
                return;
            }

            List<ContextAwareChannel> chList = new List<ContextAwareChannel>();

            lock (this.cacheLock)
            {
                // The reference is copied under the lock and then walked outside it. This is
                // possible because lists are replaced, never modified in place, once they are
                // assigned.
                chList = this.Cache;
            }

            FSLogger.InfoC("ContextAware Cache ({0}) : Entries ({1})", this.Source, chList.Count);

            foreach (ContextAwareChannel ch in chList)
            {
                FSLogger.DebugC("-     [{0}-{1}] {2} (IsDigital : {3}, ServiceID : {4}, Source : {5}, SrcType : {6})",
                    ch.ChMajor,
                    ch.ChMinor,
                    ch.ChName,
                    ch.IsDigital,
                    ch.ServiceID,
                    ch.Source,
                    ch.SrcType);
            }
        }

        /// <summary>
        /// Returns null on failure and a possibly empty list otherwise. It drops entries with
        /// ChMajor 0 and entries whose Source maps to a different extended type. For example, with
        /// extSrcType TV_CABLE, an entry with Source "cable" is kept, while one with "Air" is
        /// dropped.
        /// </summary>
        private List<ContextAwareChannel> GetContextAwareChannels(ContextAwareSrcType srcType, ContextAwareSrcExtType extSrcType, ContextAwareModelType modelType)
        {
            FSLogger.InfoC("Try to get Channel List [{0} - {1} - {2})", srcType, extSrcType, modelType);

            List<ContextAwareChannel> chList = new List<ContextAwareChannel>();

            try
            {
                int count = 0;
                string str = null;

                // The source and model are set first. The channel list is then read back as a JSON
                // string, and the count is used only for logging.
                ContextAwareManager.SetSourceAndModel(srcType, modelType);
                ContextAwareManager.GetChannelList(out str, ref count);

                FSLogger.InfoC(str);
                FSLogger.DebugC("- [Channel Count] : {0}", count);

                JsonSerializerSettings setting = new JsonSerializerSettings();
                // Ignoring nulls leaves the field initializers of ContextAwareChannel in place
                // wherever the reply sends null.
                setting.NullValueHandling = NullValueHandling.Ignore;

                ContextAwareResult contextAwareResult = JsonConvert.DeserializeObject<ContextAwareResult>(str, setting);
                if (contextAwareResult == null)
                {
                    // An unparseable-to-null reply is treated as "no channels", not as a failure,
                    // so Sync may store an empty list.
                    return chList;
                }

                if (contextAwareResult.Status == null)
                {
                    FSLogger.ErrorC("contextAwareResult.Status is null");
                    return null;
                }

                FSLogger.DebugC("- [Model] : {0}", contextAwareResult.Model);
                FSLogger.DebugC("- [Status] : {0}", contextAwareResult.Status);

                if (contextAwareResult.ChList == null || contextAwareResult.Status.Equals("Error"))
                {
                    return null;
                }

                if (contextAwareResult.ChList != null && !contextAwareResult.Status.Equals("Error"))
                {
                    foreach (ContextAwareChannel newChannel in contextAwareResult.ChList)
                    {
                        if (newChannel.ChMajor == 0)
                        {
                            FSLogger.InfoC("Invalid Major! {0}", JsonConvert.SerializeObject(newChannel));
                        }
                        else
                        {
                            // The lookup is case-insensitive. An unrecognized Source string maps
                            // to TV_AIR, so under an Air antenna such entries are kept. A null
                            // Source throws, and the catch below turns that into a null result for
                            // the whole fetch.
                            ContextAwareSrcExtType chSrcExtType = GetSourceExtType(newChannel.Source);
                            FSLogger.DebugC("[{0} / {1}] {2} == {3} ? {4}", newChannel.ServiceID, newChannel.Source, chSrcExtType, extSrcType, (chSrcExtType == extSrcType) ? "T" : "F");

                            if (chSrcExtType == extSrcType)
                            {
                                chList.Add(newChannel);
                            }
                        }
                    }
                }

                return chList;
            }
            catch (Exception e)
            {
                // InvalidOperationException gets a short debug line, while any other exception is
                // logged in full.
                if (e is global::System.InvalidOperationException)
                {
                    FSLogger.DebugC("FAILED to get Channel List.");
                }
                else
                {
                    FSLogger.Exception(e);
                }

                // Null means the fetch failed, and Sync then leaves the cache and the file
                // untouched. A parsed "Error" status, a null Status or a missing channel list
                // also returns null.
                return null;
            }
        }

        /// <summary>
        /// Maps a SourceType to the pair of ContextAware source types that are used both to query
        /// and to filter. Sources that are not listed fall back to APP with TV_CABLE.
        /// </summary>
        public static void GetContextAwareSourceType(SourceType source, out ContextAwareSrcType caSrcType,
                                                        out ContextAwareSrcExtType caExtSrcType)
        {
            switch (source)
            {
                case SourceType.TV:
                    caSrcType = ContextAwareSrcType.TV;

                    // The antenna mode is read on every call, so a TV Sync after an antenna change
                    // filters for the new mode. Modes not listed here fall back to cable.
                    Tizen.TV.Broadcast.TVService.Types.AntennaMode antennaMode = TVServiceManager.GetInstance().GetAntennaMode();
                    switch (antennaMode)
                    {
                        case Tizen.TV.Broadcast.TVService.Types.AntennaMode.Air:
                            caExtSrcType = ContextAwareSrcExtType.TV_AIR;
                            break;
                        case Tizen.TV.Broadcast.TVService.Types.AntennaMode.Cable:
                            caExtSrcType = ContextAwareSrcExtType.TV_CABLE;
                            break;
                        case Tizen.TV.Broadcast.TVService.Types.AntennaMode.Satellite:
                            caExtSrcType = ContextAwareSrcExtType.TV_SATELLITE;
                            break;
                        default:
                            caExtSrcType = ContextAwareSrcExtType.TV_CABLE;
                            break;
                    }
                    break;
                case SourceType.HDMI1:
                case SourceType.HDMI2:
                case SourceType.HDMI3:
                case SourceType.HDMI4:
                    caSrcType = ContextAwareSrcType.PHYSICAL;
                    // Adds the offset from HDMI1 to PHYSICAL_HDMI1. For example, HDMI3 yields
                    // PHYSICAL_HDMI1 + 2, which equals PHYSICAL_HDMI3 only while both enums list
                    // their HDMI entries consecutively.
                    caExtSrcType = ContextAwareSrcExtType.PHYSICAL_HDMI1 + (source - SourceType.HDMI1);
                    break;
                case SourceType.HDMI1_PC:
                    caSrcType = ContextAwareSrcType.PHYSICAL;
                    caExtSrcType = ContextAwareSrcExtType.PHYSICAL_HDMI5;
                    break;
                case SourceType.HDMI2_PC:
                    caSrcType = ContextAwareSrcType.PHYSICAL;
                    caExtSrcType = ContextAwareSrcExtType.PHYSICAL_HDMI6;
                    break;
                default:
                    caSrcType = ContextAwareSrcType.APP;
                    caExtSrcType = ContextAwareSrcExtType.TV_CABLE;
                    break;
            }
        }

        /// <summary>
        /// Converts a channel's Source text to an extended source type for the filter in
        /// GetContextAwareChannels. Text it does not recognize becomes TV_AIR.
        /// </summary>
        public static ContextAwareSrcExtType GetSourceExtType(string sourceExt)
        {
            switch (sourceExt.ToUpperInvariant())
            {
                case "AIR":
                    return ContextAwareSrcExtType.TV_AIR;
                case "CABLE":
                    return ContextAwareSrcExtType.TV_CABLE;
                case "SATELLITE":
                    return ContextAwareSrcExtType.TV_SATELLITE;
                case "HDMI1":
                    return ContextAwareSrcExtType.PHYSICAL_HDMI1;
                case "HDMI2":
                    return ContextAwareSrcExtType.PHYSICAL_HDMI2;
                case "HDMI3":
                    return ContextAwareSrcExtType.PHYSICAL_HDMI3;
                case "HDMI4":
                    return ContextAwareSrcExtType.PHYSICAL_HDMI4;
                case "HDMI5":
                    return ContextAwareSrcExtType.PHYSICAL_HDMI5;
                case "HDMI6":
                    return ContextAwareSrcExtType.PHYSICAL_HDMI6;
                default:
                    return ContextAwareSrcExtType.TV_AIR;
            }
        }

        /// <summary>
        /// A count mismatch returns true at once. Otherwise both lists are serialized and their
        /// JSON strings are compared. That comparison depends on order, so the same channels in a
        /// different order count as an update, while two empty lists ("[]") do not.
        /// </summary>
        private bool IsCacheUpdated(List<ContextAwareChannel> freshCache)
        {
            lock (this.cacheLock)
            {
                if (this.Cache == null || this.Cache.Count != freshCache.Count)
                {
                    return true;
                }

                using (new CheckTime("Compare context aware channel list cache"))
                {
                    string oldJsonResult = JsonConvert.SerializeObject(this.Cache);
                    string newJsonResult = JsonConvert.SerializeObject(freshCache);

                    return oldJsonResult != newJsonResult;
                }
            }
        }
    }
}
