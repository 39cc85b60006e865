/*
 * Works out an ID string for the input source on screen and the system name of its service type.
 * _GetCurrentSourceID asks GetCurrentServiceTypeInfo for the service type and its JSON details,
 * then picks an ID for that type. TV-service inputs go through GetCurrentSourceIDFromTVService.
 * Network and device sources are matched in previousSourceInfoList by a key, or get a new ID from
 * GenerateSourceID. Both methods read that list under sourceInfoLock and share previousSourceID,
 * and _GetCurrentSourceID also tracks previousSourceType and calls _TryToUpdateCurrentSource when
 * the type changes.
 */
using System;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.Applications;
using Tizen.Applications.Exceptions;
using Tizen.TV.Broadcast.Pvr;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.SourceList;
using Tizen.System;
using Tizen.TV.System.Mbr;
using Tizen.TV.Security.CA;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.System;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public sealed partial class SourceManager : IConfigStrListener, FSPowerManager.IListener
    {
        #region Events and Enums
        private enum SourceChangeEventType
        {
            Cache,
            SourceList,
            USBTest,
            CurrentSourceUpdate
        }
        /// <summary>
        /// Units differ by member: Delay1SecInMsec is 1000 milliseconds, while the other members
        /// are plain second counts (5, 60, 90, 120), so a user must convert to the unit it needs.
        /// </summary>
        private enum Delay
        {
            Delay1SecInMsec = 1 * 1000,
            Delay5Sec = 5,
            Delay60Sec = 60,
            Delay90Sec = 90,
            Delay120Sec = 120,
        }

        /// <summary>
        /// Stages in order, as ints Init=0, Phase1=1, Phase2=2, Done=3. PARTIAL_USE shares the
        /// value 1 with Phase1, so it is not a separate stage, and ToString on 1 may give either
        /// name.
        /// </summary>
        private enum ReadyForUse
        {
            Init,
            Phase1,
            Phase2,
            Done,
            // The stage from which stored categories and modes are no longer used: the cached list is in.
            PARTIAL_USE = Phase1
        }

        private enum CurrentSourceEventType
        {
            Init,
            Vconf,
            User
        }

        /// <summary>
        /// Handler shapes for current-source and source-list notifications, following the standard
        /// sender/args event pattern.
        /// </summary>
        public delegate void CurrentSourceEvent(object sender, CurrentSourceEventArgs e);
        public delegate void SourceListChangedEvent(object sender, SourceListChangedEventArgs e);
        #endregion


        #region CurrentSource

        /// <summary>
        /// Returns the current source ID and the system name of its service type. The result
        /// becomes true only when the TV-service branch succeeds through
        /// GetCurrentSourceIDFromTVService. Every other branch returns false, including those that
        /// set sourceID, so callers need to check sourceID as well as the return value. Any
        /// exception is logged and yields false, with the outputs left as they stood.
        /// </summary>
        private bool _GetCurrentSourceID(string key_value, out string sourceID, out string systemSourceType)
        {
            bool _bRet = false;
            sourceID = null;
            systemSourceType = null;

            FSLogger.DebugC("key_value : %s1", key_value);

            using (new CheckTime("GetCurrentSourceIDAsync"))
            {
                // When no source list is cached, the lookups are skipped and each branch generates
                // a fresh ID instead of reusing a stored one.
                bool doNotSave = false;
                lock (sourceInfoLock)
                {
                    if (previousSourceInfoList.Count == 0)
                    {
                        FSLogger.DebugC("no list");
                        doNotSave = true;
                    }
                }

                try
                {
                    string uuid;
                    // get source service type from config file(tv-profile.source.ini)
                    SourceServiceType sourceServiceType = Manager.SourceServiceType.Unknown;
                    JObject jObject = null;

                    #region GetCurrentSourceInfo
                    // The type query is capped at 5000 ms. If sourceServiceType is left at
                    // Unknown, the switch takes the default branch and the result is false.
                    FSTimeoutCall.Run<object>(x =>
                    {
                        GetCurrentServiceTypeInfo(key_value, out sourceServiceType, out jObject);
                    }, null, 5000);
                    #endregion GetCurrentSourceInfo

                    switch (sourceServiceType)
                    {
                        case Manager.SourceServiceType.TvService:
                            Source source = Source.Undefined;
                            int result = 0;

                            // Budget for the PIP source-control query: 5000 ms once
                            // sourceUpdateReady is set, 1000 ms before that.
                            int timeout = sourceUpdateReady ? 5000 : 1000;
                            //공장출시상태에서 타임아웃이 발생할 수 있는 가능성이 있으므로, timeout 시간을 원래 1초에서 5초로 늘린다.


                            var b = FSTimeoutCall.Run<object>(x =>
                            {
                                using (ISourceControl sc = TVServiceAPI.Instance().CreateSourceControl(Profile.PIP, 0))
                                {
                                    result = sc.GetCurrentSourceInfo(ref source);
                                }
                            }, null, timeout);
                            // On timeout the method returns at once with the last known ID and
                            // type name. It skips the bookkeeping after the switch, so
                            // previousSourceType is not touched.
                            if (b == false)
                            {
                                sourceID = previousSourceID;
                                systemSourceType = SourceServiceType[previousSourceType];
                                FSLogger.ErrorC("TIMEOUT -> use previous value:[%s1|%s2]", sourceID, systemSourceType);
                                _bRet = false;
                                return _bRet;
                            }
                            else if (result != 1)
                            {
                                // Any result other than 1 counts as failure. sourceID stays null,
                                // but the code after the switch still sets systemSourceType and
                                // may report a type change.
                                FSLogger.ErrorC("Cannot get current source type from GetCurrentSourceInfo!!! result : %d1", result);
                                _bRet = false;
                                break;
                            }

                            // This is the only path that can make the return value true.
                            _bRet = GetCurrentSourceIDFromTVService(ref sourceID, source, doNotSave);
                            break;

                        case Manager.SourceServiceType.VcService:
                            // VcService sources are reported with the TV ID string, and the result
                            // stays false.
                            sourceID = SourceType.TV.ToString();
                            break;

                        case Manager.SourceServiceType.Rvu:
                        {
                            SourceType sourceType = SourceType.RVU;
                            string rvuUUID, url, id;
                            // RVU sources are keyed by url + "uiid:" + uiid; for example, url "u/"
                            // with uiid "7" gives "u/uiid:7". A missing field makes ToString
                            // throw, which the catch turns into false.
                            uuid = jObject["uuid"].ToString();
                            url = jObject["url"].ToString();
                            id = jObject["uiid"].ToString();
                            rvuUUID = url + "uiid:" + id;

                            if (doNotSave == false)
                            {
                                lock (sourceInfoLock)
                                {
                                    var sameSources = previousSourceInfoList.Where(kvp => kvp.Value.SourceType == sourceType).Where(kvp => kvp.Value.UniqueKey == rvuUUID);
                                    // When nothing matches, FirstOrDefault gives a default
                                    // KeyValuePair whose string Key is null. That null sends
                                    // control to GenerateSourceID below.
                                    sourceID = sameSources.FirstOrDefault().Key;
                                }
                            }

                            if (sourceID == null)
                            {
                                var sourceInfo = new SourceInfo()
                                {
                                    SourceType = sourceType,
                                    UniqueKey = rvuUUID
                                };

                                sourceID = GenerateSourceID(sourceInfo);
                            }

                            break;
                        }

                        case Manager.SourceServiceType.Dlna:
                        case Manager.SourceServiceType.Widi:
                        case Manager.SourceServiceType.UsbCam:
                        {
                            // The SourceType member is found by upper-casing the service type
                            // name, so Dlna is parsed as "DLNA". Enum.Parse throws if no such
                            // member exists, and the catch turns that into false.
                            SourceType sourceType = (SourceType)Enum.Parse(typeof(SourceType), sourceServiceType.ToString().ToUpperInvariant());
                            uuid = jObject["uuid"].ToString();

                            if (doNotSave == false)
                            {
                                lock (sourceInfoLock)
                                {
                                    var sameSources = previousSourceInfoList.Where(kvp => kvp.Value.SourceType == sourceType).Where(kvp => kvp.Value.UniqueKey == uuid);
                                    sourceID = sameSources.FirstOrDefault().Key;
                                }
                            }

                            if (sourceID == null)
                            {
                                var sourceInfo = new SourceInfo()
                                {
                                    SourceType = sourceType,
                                    UniqueKey = uuid
                                };

                                sourceID = GenerateSourceID(sourceInfo);
                            }

                            break;
                        }

                        case Manager.SourceServiceType.Ptp:
                        {
                            SourceType sourceType = (SourceType)Enum.Parse(typeof(SourceType), sourceServiceType.ToString().ToUpperInvariant());
                            // PTP devices are keyed by the address_number field instead of uuid.
                            uuid = jObject["address_number"].ToString();

                            if (doNotSave == false)
                            {
                                lock (sourceInfoLock)
                                {
                                    var sameSources = previousSourceInfoList.Where(kvp => kvp.Value.SourceType == sourceType).Where(kvp => kvp.Value.UniqueKey == uuid);
                                    sourceID = sameSources.FirstOrDefault().Key;
                                }
                            }

                            if (sourceID == null)
                            {
                                var sourceInfo = new SourceInfo()
                                {
                                    SourceType = sourceType,
                                    UniqueKey = uuid
                                };

                                sourceID = GenerateSourceID(sourceInfo);
                            }

                            break;
                        }

                        case Manager.SourceServiceType.Usb:
                        {
                            // USB matching compares the mount path with UsbDevicePath on stored
                            // entries, while a new entry stores the path as UniqueKey.
                            string mountPath = jObject["mount_path"].ToString();

                            if (doNotSave == false)
                            {
                                lock (sourceInfoLock)
                                {
                                    var sameSources = previousSourceInfoList.Where(kvp => kvp.Value.SourceType == SourceType.USB).Where(kvp => kvp.Value.UsbDevicePath == mountPath);
                                    sourceID = sameSources.FirstOrDefault().Key;
                                }
                            }

                            if (sourceID == null)
                            {
                                var sourceInfo = new SourceInfo()
                                {
                                    SourceType = SourceType.USB,
                                    UniqueKey = mountPath
                                };

                                sourceID = GenerateSourceID(sourceInfo);
                            }

                            break;
                        }

                        case Manager.SourceServiceType.AppSource:
                        case Manager.SourceServiceType.RemoteWorkspace:
                            // App and remote-workspace sources get an empty ID rather than null,
                            // so previousSourceID is overwritten with it below.
                            sourceID = "";
                            break;

                        default:
                            FSLogger.DebugC("unknwon source!!!");
                            _bRet = false;
                            break;
                    }

                    // SourceServiceType here is the indexed member that maps the enum value to its
                    // system name, not the enum type itself. It is set on every path that reaches
                    // this point, including the failure and default ones.
                    systemSourceType = SourceServiceType[sourceServiceType];
                    // A null ID, from a failed TV query or an unknown type, keeps the last stored
                    // previousSourceID.
                    if (sourceID != null)
                    {
                        previousSourceID = sourceID;
                    }

                    // previousSourceType is stored before _TryToUpdateCurrentSource is called. A
                    // repeat call with the same type therefore does not trigger the update again.
                    if (sourceServiceType != previousSourceType)
                    {
                        FSLogger.DebugC("Source Type changed - Prev[%s1] Cur[%s2]", FSLogger.GetEnumName(previousSourceType), FSLogger.GetEnumName(sourceServiceType));

                        previousSourceType = sourceServiceType;
                        _TryToUpdateCurrentSource();
                    }

                    FSLogger.InfoC("Current SourceID is : %s1", sourceID);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                    _bRet = false;
                }
            }

            return _bRet;
        }

        /// <summary>
        /// Maps a TV-service Source to an ID. External inputs use the enum name, so Source.HDMI2
        /// gives "HDMI2". TV, Digital and Analog resolve to the stored TV entry whose
        /// MbrActivityIndex matches the current one, and sourceID is left null when none matches.
        /// Returns false with a fallback ID when the TV re-query fails or the Source is not listed.
        /// </summary>
        private bool GetCurrentSourceIDFromTVService(ref string sourceID, Source source, bool doNotSave)
        {
            SourceType realSourceType;
            // The enum name is the default ID; only the TV branch replaces it.
            sourceID = source.ToString();

            switch (source)  // source 타입으로 realSourceType 을 결정한다
            {
                case Source.COMP1:
                case Source.AV1:
                    realSourceType = SourceType.AV;
                    break;

                case Source.SCART1:
                case Source.SCART2:
                    realSourceType = SourceType.SCART;
                    break;

                case Source.PC1:
                    realSourceType = SourceType.RGB;
                    break;

                case Source.HDMI1:
                case Source.HDMI2:
                case Source.HDMI3:
                case Source.HDMI4:
                case Source.HDMI5:
                    realSourceType = SourceType.HDMI;
                    break;

                case Source.DVI1:
                case Source.DVI2:
                case Source.DVI3:
                case Source.Dvi4:
                    realSourceType = SourceType.DVI;
                    break;

                case Source.Spdif:
                    realSourceType = SourceType.SIDEAV;
                    break;

                case Source.TV:
                case Source.Digital:
                case Source.Analog:
                    realSourceType = SourceType.TV;

                    int result;
                    // must be a TV source if not saved in File and source unmatched
                    FSLogger.Debug("Source Type is [TV]");

                    // Re-queries the current source through _GetCurrentSource, overwriting the
                    // source parameter. Anything other than TVS_TRY_OK falls back to
                    // previousSourceID.
                    if ((result = _GetCurrentSource(out source)) != TryReturn.TVS_TRY_OK)
                    {
                        FSLogger.Error("Faield to get current source type from GetCurrentSourceInfo!!!");
                        sourceID = previousSourceID;
                        return false;
                    }
                    break;

                case Source.Playback:
                    realSourceType = SourceType.MEDIALINK;
                    break;

                default:
                    FSLogger.Error("Unknown SourceType Detected!!!");
                    // The fallback is previousSourceID, or "TV" when no ID has been seen yet.
                    sourceID = previousSourceID != null ? previousSourceID : SourceType.TV.ToString();
                    return false;
            }

            // Of the mapped types, only TV changes the ID here. Every other type keeps its enum
            // name and also becomes previousSourceID.
            if (realSourceType == SourceType.TV)
            {
                // Get Current Mbr
                SourceMbrActivityIndex currentActivityIndex = (SourceMbrActivityIndex)Mbr.GetActivityIndex();

                lock (sourceInfoLock)
                {
                    var sameSources = previousSourceInfoList.Where(kvp => kvp.Value.SourceType == realSourceType).Where(kvp => kvp.Value.MbrActivityIndex == currentActivityIndex);
                    sourceID = sameSources.FirstOrDefault().Key;  // sameSources.FirstOrDefault() 타입은 value structure
                }

                FSLogger.DebugC("Current Activity Index : [%s1]", FSLogger.GetEnumName(currentActivityIndex));
            }
            else
               previousSourceID = sourceID;

            // This also returns true when the TV lookup found nothing and sourceID is null. The TV
            // branch does not set previousSourceID here; the caller does so only for a non-null
            // ID.
            return true;
        }

        #endregion
    }
}
