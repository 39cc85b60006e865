/*
 * Answers whether a given source is the one now on screen, and converts the current source into
 * the IDs that different callers expect. Every query first waits for readiness phase 1. The
 * current ID is resolved through GetCurrentSourceID, which lets only one caller through at a time
 * and answers any concurrent caller with the cached previousSourceID. GetCurrentServiceTypeInfo
 * maps the UI framework's current-source config value to a SourceServiceType.
 * GetCurrentSourceIDFromTVService turns a SourceType into an ID using previousSourceInfoList,
 * which is guarded by sourceInfoLock. SendCurrentSourceEvent posts changes to weakly held handlers
 * and skips an event that repeats the last one sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public sealed partial class SourceManager : IConfigStrListener, FSPowerManager.IListener
    {
        /// <summary>
        /// Gives true when sourceID matches the resolved current ID. It also gives true when the
        /// current ID could not be resolved (null) but sourceID equals previousSourceID.
        /// </summary>
        private bool _IsCurrentSource(string sourceID)
        {
            FSLogger.DebugC("SourceID: "+(sourceID));
            if (sourceID == null)
            {
                // This throw sits outside the try below, so a null argument reaches the caller as
                // an exception instead of a false result.
                throw new NullReferenceException("sourceID is null");
            }

            WaitForReady(ReadyForUse.Phase1);

            // While preloading is incomplete, the answer comes from the cached previousSourceID
            // without querying anything. For example, sourceID "HDMI1" with previous "HDMI1" gives
            // true, and with previous "TV" gives false.
            if (myContentsPreloadReady == false && previousSourceID != null)
            {
                FSLogger.ErrorC("preloading... return previous value:["+(sourceID)+"|"+(previousSourceID)+"]");
                return sourceID == previousSourceID;
            }

            try
            {
                bool bRet = false;

                bool isExist = false;
                // Only the membership check is done under the lock; the list may change before the
                // current ID is resolved below.
                lock (sourceInfoLock)
                {
                    isExist = previousSourceInfoList.ContainsKey(sourceID);
                }

                if (isExist == false)
                {
                    FSLogger.ErrorC("Cannot find : "+(sourceID));
                    // An ID missing from the known list is reported as an undetected removal and
                    // answered false.
                    NotifyNonDetectedRemovedSource(sourceID);
                    return bRet;
                }

                // GetCurrentSourceID also returns false when another call is already resolving, so
                // a concurrent query ends here with false.
                if (GetCurrentSourceID(null, out string currentSourceID, out _) == false)
                {
                    FSLogger.ErrorC("Cannot Get Current SourceID!!!");
                    return bRet;
                }

                // Example: current ID null, previousSourceID "TV", sourceID "TV" gives true
                // through the second clause.
                bRet = (sourceID == currentSourceID || (currentSourceID == null && sourceID == previousSourceID));
                return bRet;
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Builds the ID from sourceInfo and goes through IsCurrentSource, so the checks of the
        /// string overload apply to the generated ID.
        /// </summary>
        private bool _IsCurrentSource(SourceInfo sourceInfo)
        {
            if(sourceInfo == null)
            {
                throw new NullReferenceException("sourceInfo is null");
            }

            WaitForReady(ReadyForUse.Phase1);

            string sourceID = GenerateSourceID(sourceInfo);
            return IsCurrentSource(sourceID);
        }

        private bool _GetCurrentSourceID(out string sourceID)
        {
            WaitForReady(ReadyForUse.Phase1);

            bool bRet = GetCurrentSourceID(null, out sourceID, out string sourceType);
            // An app source reports no ID of its own, so the last known source ID stands in for
            // it. The boolean result is left unchanged.
            if(sourceID == null && sourceType == "app-source")
            {
                sourceID = previousSourceID;
            }

            return bRet;
        }

        /// <summary>
        /// Rewrites the current ID into the names a launcher expects: "RF" or "TVPLUS" for
        /// broadcast, unchanged for HDMI IDs, and null for non-HDMI app sources.
        /// </summary>
        private bool _GetCurrentSourceIDForLauncher(out string sourceID, out string systemSourceType)
        {
            WaitForReady(ReadyForUse.Phase1);

            try
            {
                bool bRet = GetCurrentSourceID(null, out sourceID, out systemSourceType);
                // A null ID is thrown and caught below, so both outputs become null and the method
                // returns false.
                if (sourceID == null)
                {
                    throw new Exception("sourceID is null");
                }

                // The TV source from tv-service starts as "RF" and becomes "TVPLUS" only if the
                // main profile's current service has channel type TvPlus. If that lookup throws,
                // "RF" is kept.
                if(sourceID == SourceType.TV.ToString() && systemSourceType == "tv-service")
                {
                    sourceID = "RF";

                    try
                    {
                        TVServiceManager tvService = TVServiceManager.GetInstance();
                        // ServiceData is disposed by the using block once its channel type has
                        // been read.
                        using (ServiceData serviceData = tvService.GetCurrentServiceData(Profile.Main))
                        {
                            if(serviceData.GetChannelType() == ChannelType.TvPlus)
                            {
                                sourceID = "TVPLUS";
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        FSLogger.ErrorC("Can't determine current source is TVPlus / RF. "+(e.Message));
                    }
                }
                else if (systemSourceType == "vc-service")
                {
                    // Any vc-service source is reported as "TVPLUS" whatever its ID is.
                    sourceID = "TVPLUS";
                }
                else if (!sourceID.Contains("HDMI"))
                {
                    if (systemSourceType == "app-source")
                    {
                        // Non-HDMI IDs from other service types, such as tv-service with a non-TV
                        // ID, pass through unchanged.
                        sourceID = null;
                    }
                }

                FSLogger.DebugC("Converted Current Source ID for Launcher : ["+(sourceID)+"]_["+(systemSourceType)+"]");
                return bRet;
            }
            catch (Exception e)
            {
                sourceID = null;
                systemSourceType = null;
                FSLogger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// TryEnter with a zero timeout never blocks: only the first caller runs the worker, and
        /// any caller arriving meanwhile takes the else branch at once.
        /// </summary>
        private bool GetCurrentSourceID(string key_value, out string _sourceID, out string _systemSourceType)
        {
            using (new CheckTime("GetCurrentSourceID"))
            {
                if (Monitor.TryEnter(lockForGetCurrentSourceID, TimeSpan.FromMilliseconds(0)))
                {
                    try
                    {
                        bool bRet = true;
                        string sourceID = null;
                        string systemSourceType = null;

                        // The worker runs on a long-running task that is waited on synchronously.
                        // Its results are copied to the out parameters only after Wait returns.
                        Task getCurrentSourceIDTask =
                            Task.Factory.StartNew(() => {
                                bRet = _GetCurrentSourceID(key_value, out sourceID, out systemSourceType);
                            }, TaskCreationOptions.LongRunning);

                        try
                        {
                            getCurrentSourceIDTask.Wait();
                            _sourceID = sourceID;
                            _systemSourceType = systemSourceType;
                        }
                        catch (Exception e)
                        {
                            FSLogger.ErrorC("Exception: "+(e.Message));
                            _sourceID = null;
                            _systemSourceType = null;
                        }
                        return bRet;
                    }
                    finally
                    {
                        // Released in finally so that an exception cannot leave later callers
                        // permanently on the skip path.
                        Monitor.Exit(lockForGetCurrentSourceID);
                    }
                }
                else
                {
                    // The skip path reports the cached previous source, translating
                    // previousSourceType to its service-type string through the SourceServiceType
                    // map, and returns false.
                    FSLogger.ErrorC("Already processing... SKIP : ["+(previousSourceID)+"|"+(FSLogger.GetEnumName(previousSourceType))+"]");
                    _sourceID = previousSourceID;
                    _systemSourceType = SourceServiceType[previousSourceType];
                    return false;
                }
            }
        }

        /// <summary>
        /// Reads the current source from json, or from the UIFW_CURRENT_SOURCE config when json is
        /// null. The value may be a JSON object holding "source_type" or a bare string. It is
        /// mapped to a SourceServiceType, and LastService may override the result.
        /// </summary>
        private void GetCurrentServiceTypeInfo(string json, out SourceServiceType serviceType, out JObject obj)
        {
            try
            {
                if (json == null)
                {
                    if (FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.UIFW_CURRENT_SOURCE, out json) == false ||
                        string.IsNullOrEmpty(json))
                    {
                        // A missing or empty config value yields Unknown with no parsed object.
                        serviceType = Manager.SourceServiceType.Unknown;
                        obj = null;
                        return;
                    }
                }

                string currentSource = null;
                if (json.StartsWith("{"))
                {
                    obj = JObject.Parse(json);
                    // A JSON object without "source_type" makes the indexer return null, so
                    // ToString throws and the catch yields Unknown.
                    currentSource = obj["source_type"].ToString();
                }
                else
                {
                    currentSource = json;
                    obj = null;
                }

                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.UIFW_LAST_SERVICE, out string lastService);

                FSLogger.InfoC("CurrentSource : ["+(currentSource)+"]    LastService: ["+(lastService)+"]");

                SourceServiceType serviceTypeForCurrentSource = Manager.SourceServiceType.Unknown;
                // This is a reverse lookup by string value. FirstOrDefault gives a default pair
                // when nothing matches, and the comparison with default detects that case.
                var currentSourceMatch = SourceServiceType.Where(kvp => kvp.Value == currentSource).FirstOrDefault();
                if (!currentSourceMatch.Equals(default(KeyValuePair<SourceServiceType, string>)))
                {
                    serviceTypeForCurrentSource = currentSourceMatch.Key;
                }

                SourceServiceType serviceTypeForLastService = Manager.SourceServiceType.Unknown;
                var lastServiceMatch = SourceServiceType.Where(kvp => kvp.Value == lastService).FirstOrDefault();
                if (!lastServiceMatch.Equals(default(KeyValuePair<SourceServiceType, string>)))
                {
                    serviceTypeForLastService = lastServiceMatch.Key;
                }

                FSLogger.ErrorC("ServiceType -- CurrentSource : ["+(FSLogger.GetEnumName(serviceTypeForCurrentSource))+"]    LastService : ["+(FSLogger.GetEnumName(serviceTypeForLastService))+"]");

                // LastService replaces the current source only when the current one is
                // unrecognised and LastService maps to VcService. For example, current Unknown
                // with last VcService gives VcService; current TvService with last VcService stays
                // TvService.
                if (serviceTypeForCurrentSource == Manager.SourceServiceType.Unknown && serviceTypeForLastService == Manager.SourceServiceType.VcService)
                {
                    serviceType = serviceTypeForLastService;
                    FSLogger.DebugC("Replace with LastService : ["+(FSLogger.GetEnumName(serviceType))+"]");
                }
                else
                {
                    serviceType = serviceTypeForCurrentSource;
                    FSLogger.DebugC("Keep Current Source Type : ["+(FSLogger.GetEnumName(serviceType))+"]");
                }
            }
            catch (Exception e)
            {
                FSLogger.DebugC("Exception: "+(e.Message));
                // A parse or lookup exception gives Unknown and a null obj, the same as a missing
                // config value.
                serviceType = Manager.SourceServiceType.Unknown;
                obj = null;
            }
        }

        /// <summary>
        /// currentSourceID is both input and output. The incoming value survives only for types not
        /// handled by a case below. The method returns false only when an HDMI ID cannot be
        /// confirmed.
        /// </summary>
        private bool GetCurrentSourceIDFromTVService(ref string currentSourceID, SourceType source, bool needToGenerateID)
        {
            bool bRet = true;
            string sourceID = currentSourceID;
            SourceType realSourceType = source;

            FSLogger.InfoC("Source Info : ["+(currentSourceID)+"]|["+(FSLogger.GetEnumName(realSourceType))+"]");

            switch (realSourceType)
            {
                case SourceType.TV:
                case SourceType.AV1:
                case SourceType.AV2:
                case SourceType.AV3:
                case SourceType.COMP1:
                case SourceType.COMP2:
                case SourceType.COMP3:
                case SourceType.USB_C:
                    {
                        if (needToGenerateID == false)
                        {
                            lock (sourceInfoLock)
                            {
                                // Takes the first known entry of the same SourceType. If none
                                // exists, the default pair's Key is null and an ID is generated
                                // below.
                                var find = previousSourceInfoList.Where(kvp => kvp.Value.SourceType == realSourceType).FirstOrDefault();
                                sourceID = find.Key;
                            }
                        }

                        if (sourceID == null)
                        {
                            SourceInfo sourceInfo = new SourceInfo()
                            {
                                SourceType = realSourceType
                            };
                            sourceID = GetInstance().GenerateSourceID(sourceInfo);
                        }
                    }
                    break;
                case SourceType.HDMI1:
                case SourceType.HDMI2:
                case SourceType.HDMI3:
                case SourceType.HDMI4:
                case SourceType.HDMI5:
                case SourceType.HDMI6:
                case SourceType.HDMI7:
                case SourceType.HDMI8:
                    {
                        if (needToGenerateID == false)
                        {
                            // The activity-index lookup runs under FSTimeoutCall with a 5000
                            // limit. Only entries with the current activity index qualify, and TV
                            // entries are excluded. Exceptions inside are only logged.
                            bool lockTimeout = FSTimeoutCall.Run<object>((_) =>
                            {
                                try
                                {
                                    SourceInfo mbrInfoList = null;
                                    SourceMbrActivityIndex currentActivityIndex = MbrManager.GetActivityIndexBySource(realSourceType);
                                    lock (sourceInfoLock)
                                    {
                                        mbrInfoList = previousSourceInfoList.Where(kvp => kvp.Value.SourceType != SourceType.TV && kvp.Value.MbrActivityIndex == currentActivityIndex).FirstOrDefault().Value;
                                    }

                                    sourceID = GetInstance().GenerateSourceID(mbrInfoList);
                                }
                                catch (Exception e)
                                {
                                    FSLogger.ErrorC("Exception: "+(e.Message));
                                }
                            }, null, 5000);
                            // On timeout any ID found is discarded, forcing the fallback below.
                            if(lockTimeout == false)
                            {

                                FSLogger.ErrorC("Timeout - Mbr.GetActivityIndex");
                                sourceID = null;
                            }
                        }

                        // Fallback: generate an ID from the source type and a freshly read
                        // activity index, then keep it only if GetSourceInfo knows it. Otherwise
                        // the result is null and false.
                        if (sourceID == null)
                        {
                            SourceMbrActivityIndex currentActivityIndex = MbrManager.GetActivityIndexBySource(realSourceType);
                            FSLogger.DebugC("Cannot find current sourceID ===> retry to get Current Activity Index : ["+(FSLogger.GetEnumName(currentActivityIndex))+"]");

                            SourceInfo sourceInfo = new SourceInfo()
                            {
                                SourceType = realSourceType,
                                MbrActivityIndex = currentActivityIndex
                            };
                            sourceID = GetInstance().GenerateSourceID(sourceInfo);
                            GetInstance().GetSourceInfo(sourceID, out SourceInfo detectedInfo);
                            if(detectedInfo == null)
                            {
                                FSLogger.ErrorC("cannot find ["+(sourceID)+"] ---> need to check MBR or non-existent source");
                                sourceID = null;
                                bRet = false;
                            }
                        }

                    }
                    break;
                case SourceType.PLAYBACK:
                    FSLogger.DebugC("PLAYBACK ---> Set Focus on LiveTV");
                    // Playback is reported as the TV source's ID string.
                    sourceID = Manager.SourceType.TV.ToString();
                    break;

                case SourceType.HDMIPBP:
                    FSLogger.DebugC("HDMIPBP");
                    sourceID = Manager.SourceType.HDMIPBP.ToString();
                    break;

                default:
                    // Any other type leaves the incoming currentSourceID unchanged and returns
                    // true.
                    FSLogger.ErrorC("unknwon source : ["+(currentSourceID)+"|"+(sourceID)+"]/["+(FSLogger.GetEnumName(realSourceType))+"]");
                    break;
            }

            currentSourceID = sourceID;
            return bRet;
        }

        private void SendCurrentSourceEvent(CurrentSourceEventArgs e)
        {
            // An event repeating the last sent ID and service type is dropped, so only changes
            // reach handlers.
            if(e.sourceID == lastSentCurrentSourceID && e.sourceServiceType == lastSentCurrentSourceServiceType)
            {
                FSLogger.ErrorC("Same Source : ["+(e.sourceID)+"|"+(e.sourceServiceType)+"] ==> Do NOT send Event!!!");
                return;
            }

            using (new CheckDeadlock("SendCurrentSourceEvent"))
            {
                List<CurrentSourceEvent> currentSourceEventHandlerList = new List<CurrentSourceEvent>();
                lock (lockForCurrentSourceEvent)
                {
                    // Live targets are copied out under the lock so that posting does not hold
                    // lockForCurrentSourceEvent. Collected handlers are skipped without being
                    // removed.
                    foreach (var weakReference in currentSourceEventHandler)
                    {
                        weakReference.TryGetTarget(out var target);
                        if (target != null)
                        {
                            currentSourceEventHandlerList.Add(target);
                        }
                    }
                }

                foreach (var eventHandler in currentSourceEventHandlerList)
                {
                    // Power is checked before each post. Events already posted stay posted, and
                    // the cleared last-sent values make the next event after power-on pass the
                    // duplicate check.
                    if (GetInstance().IsPowerOn() == false)
                    {
                        FSLogger.ErrorC("POWER OFF ==> DO NOT SEND Update Event!!!");
                        lastSentCurrentSourceID = null;
                        lastSentCurrentSourceServiceType = null;
                        return;
                    }

                    FSEventManager.Send((context) =>
                    {
                        // The handler and its arguments travel packed as an object array in
                        // context.param and are unpacked here on the event manager's side.
                        if (((object[])context.param)[0] is CurrentSourceEvent handler)
                        {
                            handler(context.userdata, ((object[])context.param)[1] as CurrentSourceEventArgs);
                        }
                    }, new FSEventManager.Object(this, new object[] { eventHandler, e }), FSEventManager.Priority.Normal);
                }

                // Recorded even when no live handler existed, so a repeat of this event is
                // suppressed later.
                lastSentCurrentSourceID = e.sourceID;
                lastSentCurrentSourceServiceType = e.sourceServiceType;

                FSLogger.ErrorC("Last Sent Source : ["+(lastSentCurrentSourceID)+"|"+(lastSentCurrentSourceServiceType)+"]");
            }
        }

        /// <summary>
        /// Static flag readable within the assembly but settable only from SourceManager code.
        /// </summary>
        static internal bool IsCreated { get; private set; } = false;
    }
}
