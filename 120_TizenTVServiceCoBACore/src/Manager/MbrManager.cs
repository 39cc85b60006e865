/*
 * Exposes MBR state to the rest of the service through the MbrManager singleton. Listener
 * registration fills the weak list that NotifyMbrStateChanged reads, and the availability,
 * activity-name and key-map queries read the MbrCache rebuilt on MBR events. Key-send requests
 * first compare the requested source with the current one via CheckCurrentSource. On a mismatch a
 * single DeferredSendKey is stored for the CurrentSource listener to replay; otherwise the key is
 * sent at once. Static helpers wrap single Mbr calls in FSTimeoutCall and turn timeouts and
 * exceptions into Invalid, Undefined or null results.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;
using SEARCH_CONDITION = Tizen.TV.Service.CoBA.Common.FSConfigAdapter.StrKey;
using Tizen.TV.System.Mbr;
using Tizen.TV.Service.CoBA.BPI;
using sesc=Tizen.TV.System.Config;
namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public sealed partial class MbrManager : Singleton<MbrManager>, IConfigStrListener
    {
        /// <summary>
        /// Kind of pending key send; None is the value a DeferredSendKey has before its type is
        /// set.
        /// </summary>
        enum SendKeyType
        {
            StbFunction,
            StbChannel,
            None,
        }

        /// <summary>
        /// Holds one key send waiting for a source change: Param[0] is the boxed MbrKeyIndex or
        /// channel major, and Param[1] is the channel minor.
        /// </summary>
        class DeferredSendKey
        {
            public SourceType SourceType;
            public SendKeyType Type = SendKeyType.None;
            public object [] Param = new object[2];
        }

        /// <summary>
        /// Adds a weak entry without checking for duplicates, so a handler registered twice is
        /// notified twice per event.
        /// </summary>
        public void RegisterEventHandler(IMbrStateChangedListener handler)
        {
            lock (listMbrStateChangedNotify)
            {
                listMbrStateChangedNotify.Add(new WeakReference<IMbrStateChangedListener>(handler));
                this.DEBUG("RegisterEventHandler {0} Total : {1}", handler, listMbrStateChangedNotify.Count);
            }
        }

        public void UnregisterEventHandler(IMbrStateChangedListener handler)
        {
            lock (listMbrStateChangedNotify)
            {
                // Removes every entry for this handler, then prunes entries whose targets were
                // collected.
                listMbrStateChangedNotify.RemoveAll((item) => item.Get() == handler);
                listMbrStateChangedNotify.RemoveAll((item) => item.Get() == null);
                this.DEBUG("UnregisterEventHandler {0} Total : {1}", handler, listMbrStateChangedNotify.Count);
            }
        }

        /// <summary>
        /// Any non-null cache list counts as available, including an empty one.
        /// </summary>
        public bool IsAvailable(SourceType source)
        {
            if (cache.Get(source) != null)
            {
                this.DEBUG("[IsAvailable] {0} is available !!!!", source.GetEnumName());
                return true;
            }
            else
            {
                this.DEBUG("[IsAvailable] {0} is NOT available !!!!", source.GetEnumName());
                return false;
            }
        }

        MbrCache cache = null;
        private DeferredSendKey deferredJob = null;

        /// <summary>
        /// The port is converted to its HDMI SourceType and checked the same way.
        /// </summary>
        public bool IsAvailable(int hdmiPort)
        {
            return IsAvailable(SourceTypeConverter.GetHdmiSourceType(hdmiPort));
        }

        /// <summary>
        /// Returns null for every source; names come only from the overload that takes an activity
        /// index.
        /// </summary>
        public string GetActivityName(SourceType source)
        {
            return null;
        }

        /// <summary>
        /// Returns the name of the first cached entry for the source whose ActivityIndex matches.
        /// Returns null when the source is not cached or no entry matches.
        /// </summary>
        public string GetActivityName(SourceType source, int mbrActivityIndex)
        {
            List<MbrCacheEntry> list = cache.Get(source);
            if (list != null)
            {
                foreach (MbrCacheEntry entry in list)
                {
                    if (entry.ActivityIndex == mbrActivityIndex)
                    {
                        return entry.ActivityName;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same lookup as GetActivityName, returning the matching entry's key map array instead.
        /// </summary>
        public bool[] GetSupportedKeyMap(SourceType source, int mbrActivityIndex)
        {
            List<MbrCacheEntry> list = cache.Get(source);
            if (list != null)
            {
                foreach (MbrCacheEntry entry in list)
                {
                    if (entry.ActivityIndex == mbrActivityIndex)
                    {
                        return entry.SupportedKeyMap;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the name of the first cached optical-disc entry, or null when none is cached.
        /// </summary>
        public string GetOpticalSourceName()
        {
            List<MbrCacheEntry> list = cache.Get(SourceType.OpticalDiscService);

            if (list != null && list.Count > 0)
            {
                this.DEBUG("Brand Name: {0}", list[0].ActivityName);
                return list[0].ActivityName;
            }
            else
            {
                this.DEBUG("There is no optical source");
                return null;
            }
        }

        /// <summary>
        /// Returns the video source of the last configured STB, or Undefined on a timeout, a null
        /// result or an exception.
        /// </summary>
        public SourceType GetLastConfiguredSTB()
        {
            try
            {
                ActivityInfoUnit infoUnit = null;

                bool ret = FSTimeoutCall.Run<object>(o =>
                {
                    Mbr.GetActivityInfoForLastStb(out infoUnit);
                }, null);

                if (ret == false)
                {
                    this.ERROR("Timeout MBR GetActivityInfoForLastStb");
                    return SourceType.Undefined;
                }

                if (infoUnit == null)
                {
                    this.DEBUG("infoUnit is null");
                    return SourceType.Undefined;
                }

                return (SourceType)infoUnit.videoSource;
            }
            catch (Exception)
            {
                this.DEBUG("FAILED to get MBR Activity Info => source : Last STB");
            }
            return SourceType.Undefined;
        }

        /// <summary>
        /// Every path assigns both out values, and on a timeout or exception they are Undefined and
        /// Invalid. The locals are filled inside the timed call and copied out only when it
        /// finished in time.
        /// </summary>
        public void GetLastConfiguredSTBInfo(out SourceType sourceType, out SourceMbrActivityIndex activityIndex)
        {
            try
            {
                SourceType type = SourceType.Undefined;
                SourceMbrActivityIndex index = SourceMbrActivityIndex.Invalid;
                bool ret = FSTimeoutCall.Run<object>(o =>
                {
                    Mbr.GetActivityInfoForLastStb(out ActivityInfoUnit infoUnit);
                    type = (SourceType)infoUnit.videoSource;
                    index = (SourceMbrActivityIndex)infoUnit.activityIndex;
                }, null);

                if (ret == false)
                {
                    this.ERROR("Timeout MBR GetActivityInfoForLastStb");
                    sourceType = SourceType.Undefined;
                    activityIndex = SourceMbrActivityIndex.Invalid;
                    return;
                }

                sourceType = type;
                activityIndex = index;
            }
            catch (Exception)
            {
                this.DEBUG("FAILED to get MBR Activity Info => source : Last STB");
                sourceType = SourceType.Undefined;
                activityIndex = SourceMbrActivityIndex.Invalid;
            }
        }

        /// <summary>
        /// Returns the HDMI port index of the last configured STB, or 0 when that source is not a
        /// valid HDMI source.
        /// </summary>
        public int GetLastConfiguredSTBPort()
        {
            SourceType st = GetLastConfiguredSTB();
            if (SourceManager.GetInstance().IsValidHdmiSource(st))
            {
                return SourceTypeConverter.GetHdmiPortIndex(st);
            }

            return 0;
        }

        /// <summary>
        /// A mismatch replaces any pending job, so only the most recent deferred send survives; a
        /// match clears any pending job before sending.
        /// </summary>
        public void SendSTBFunctionKey(SourceType source, MbrKeyIndex keyIndex)
        {
            if (CheckCurrentSource(source) == false)
            {
                this.ERROR("Source is changing. Set deferred job to wait for source changed.");

                deferredJob = new DeferredSendKey();
                deferredJob.Type = SendKeyType.StbFunction;
                deferredJob.SourceType = source;
                // Stored boxed, and unboxed as MbrKeyIndex by the CurrentSource listener when
                // replayed.
                deferredJob.Param[0] = keyIndex;
            }
            else
            {
                deferredJob = null;
                SendFunctionKey(source, keyIndex);
            }
        }

        /// <summary>
        /// Uses the same deferral rule as SendSTBFunctionKey; the channel numbers are stored boxed
        /// as ints in Param[0] and Param[1].
        /// </summary>
        public void SendSTBChannelKey(SourceType source, int channelMajor, int channelMinor=0)
        {
            if (CheckCurrentSource(source) == false)
            {
                this.ERROR("Source is changing. set deferred job.");

                deferredJob = new DeferredSendKey();
                deferredJob.Type = SendKeyType.StbChannel;
                deferredJob.SourceType = source;
                deferredJob.Param[0] = channelMajor;
                deferredJob.Param[1] = channelMinor;
            }
            else
            {
                deferredJob = null;
                SendChannelKeyWithSourceType(source, channelMajor, channelMinor);
            }
        }


        /// <summary>
        /// Reads the CurrentSource config string: JSON supplies uuid and source_type, while any
        /// other text is taken as the source type with no uuid. Returns true only when the resolved
        /// source equals the argument. Since curSource stays Undefined on any failure, asking about
        /// Undefined returns true in that case.
        /// </summary>
        public bool CheckCurrentSource(SourceType source)
        {
            SourceType curSource = SourceType.Undefined;
            try
            {
                FSConfigAdapter.GetInstance().GetConfigStr(SEARCH_CONDITION.CurrentSource, out string v);

                this.DEBUG("Check Source {0}, currentSource {1}", 
                    source.GetEnumName(), v);
                
                string uuid = null, srcType = null;

                if (!string.IsNullOrEmpty(v))
                {
                    if (v.StartsWith("{"))
                    {
                        JObject jo = JObject.Parse(v);
                        uuid = jo["uuid"]?.ToString();
                        // Upper-cased so the comparison with "TV-SERVICE" ignores case.
                        srcType = jo["source_type"]?.ToString().ToUpperInvariant();
                    }
                    else
                    {
                        srcType = v.ToUpperInvariant();
                    }
                }

                // With no uuid or source type, the secondary profile is queried. On a return of 1
                // the source it reports is parsed by name and compared with the requested source.
                if (string.IsNullOrEmpty(srcType) || string.IsNullOrEmpty(uuid))
                {
                    // SECONDARY SOURCE
                    Tizen.TV.Broadcast.TVService.Types.Source tvsSource = unchecked((Tizen.TV.Broadcast.TVService.Types.Source)(-1));
                    int ret = 0;

                    // The source control is created and disposed inside the timed call, and ret
                    // and tvsSource are read after it returns.
                    FSTimeoutCall.Run<object>(o =>
                    {
                        using (Tizen.TV.Broadcast.TVService.API.Interface.ISourceControl sc = Tizen.TV.Broadcast.TVService.TVServiceAPI.Instance().CreateSourceControl(Tizen.TV.Broadcast.TVService.Types.Profile.Secondary, 0))
                        {
                            ret = sc.GetCurrentSourceInfo(ref tvsSource);
                        }
                    }, null);

                    if (ret != Tizen.TV.Broadcast.TVService.Types.TryReturn.TVS_TRY_OK)
                    {
                        this.ERROR("[checking source: {0}] GetCurrentSourceInfo failed.  result : {1}", source.GetEnumName(), ret);
                    }
                    else
                    {
                        // The SOURCE_TYPE_ prefix is removed and the rest is parsed ignoring case,
                        // so SOURCE_TYPE_X becomes X. A name with no matching SourceType throws
                        // and is logged by the catch below.
                        curSource = (SourceType)Enum.Parse(typeof(SourceType), tvsSource.ToString().Replace("SOURCE_TYPE_", ""), true);
                    }
                }
                else if (srcType == "TV-SERVICE")
                {
                    // For TV-SERVICE the uuid carries the source name and is parsed the same way.
                    // When a uuid is present but the type is not TV-SERVICE, curSource stays
                    // Undefined.
                    curSource = (SourceType)Enum.Parse(typeof(SourceType), uuid.Replace("SOURCE_TYPE_",""), true);
                }
            }
            catch (Exception e)
            {
                this.ERROR(e);
            }

            if (curSource == source)
            {
                this.INFO("{0} is current source", curSource.GetEnumName());
            }
            else
            {
                this.INFO("Need to change source. current source: {0} vs check source: {1}", curSource.GetEnumName(), source.GetEnumName());
            }

            return (curSource == source);
        }

        /// <summary>
        /// Returns what the MBR call wrote to infoUnit, or null on a timeout or exception.
        /// </summary>
        public static ActivityInfoUnit GetMbrActivityInfoBySourceForStb(SourceType source)
        {
            ActivityInfoUnit infoUnit = null;

            try
            {
                bool ret = FSTimeoutCall.Run<object>(o =>
                {
                    Mbr.GetActivityInfoBySourceForStb((int)source, out infoUnit);
                }, null);

                if (ret == false)
                {
                    MbrManager.CLASS_INSTANCE.ERROR("Timeout MBR GetActivityInfoBySourceForStb => source: {0}", source.GetEnumName());
                    // Null on timeout so callers see the same result as a failed lookup.
                    infoUnit = null;
                }
            }
            catch (Exception)
            {
                MbrManager.CLASS_INSTANCE.DEBUG("FAILED to get MBR Activity Info => source :{0}", source.GetEnumName());
            }

            return infoUnit;
        }

        /// <summary>
        /// Returns the activity index for the source, or Invalid on a timeout, a null result or an
        /// exception.
        /// </summary>
        public static SourceMbrActivityIndex GetActivityIndexBySource(SourceType source)
        {
            try
            {
                ActivityInfoUnit activityInfoUnit = null;
                bool ret = FSTimeoutCall.Run<object>(o =>
                {
                    Mbr.GetActivityInfoBySource((int)source, out activityInfoUnit);
                }, null);

                if (ret == false)
                {
                    MbrManager.CLASS_INSTANCE.ERROR("Timeout MBR GetActivityInfoBySource => source: {0}", source.GetEnumName());
                    return SourceMbrActivityIndex.Invalid;
                }

                if (activityInfoUnit == null)
                {
                    MbrManager.CLASS_INSTANCE.ERROR("activityInfoUnit is null");
                    return SourceMbrActivityIndex.Invalid;
                }

                return (SourceMbrActivityIndex)activityInfoUnit.activityIndex;

            }
            catch (Exception e)
            {
                MbrManager.CLASS_INSTANCE.ERROR(e);
                return SourceMbrActivityIndex.Invalid;
            }
        }

        /// <summary>
        /// Asks MBR to power-sync the given source; timeouts and exceptions are only logged, and
        /// the caller gets no result.
        /// </summary>
        public static void Powersync(int sourceType)
        {
            try
            {
                bool ret = FSTimeoutCall.Run<object>(o =>
                {
                    Mbr.Powersync(sourceType);
                }, null);

                if (ret == false)
                {
                    MbrManager.CLASS_INSTANCE.ERROR("Timeout MBR Powersync => source: {0}", sourceType);
                }

            }
            catch (Exception)
            {
                MbrManager.CLASS_INSTANCE.ERROR("FAILED to Powersync => source :{0}", sourceType);
            }
        }
    }
}
