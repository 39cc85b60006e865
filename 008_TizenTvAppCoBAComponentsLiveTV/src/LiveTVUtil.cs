/*
 * Static helpers for the live TV component. They build the source ID strings that other managers
 * expect, read configuration values such as country, MVPD, EPG and home screen state, query the TV
 * service for channel counts, the current source and service data, map the menu locale to a
 * language code, and cache product feature flags. Most methods are independent calls into
 * singletons like FSConfigAdapter, SourceManager and TVServiceManager. The one stateful flow is
 * the antenna count: GetAntennaCountForKOR loads a count cached in a file, registers a callback
 * and posts an event that starts a worker thread. That thread recounts digital antenna and cable
 * services and, if the count changed, posts another event that saves the cache and calls every
 * registered callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using BPI = Tizen.TV.Service.CoBA.BPI.BPIFactory;
using SourcelistAPI = Tizen.TV.Service.SourceList.SourceList;
using Newtonsoft.Json;
using Tizen.TV.Application.Utility;
using Tizen.TV.Broadcast.Pvr;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.System.Config;
using static Tizen.TV.Service.CoBA.Common.FSEventManager;
using static Tizen.TV.Service.CoBA.Common.FSSystemProperty;
using static Tizen.TV.Service.CoBA.Core.Manager.SourceManager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public static class LiveTVUtil
    {
        /// <summary>
        /// Seconds from the Unix epoch to 2000-01-01 UTC: 30 years with 7 leap days is 10957 days,
        /// and 10957 × 86400 = 946684800. GetCurrentTimeStamp treats any clock reading below this
        /// as an unset clock.
        /// </summary>
        static long invalidTime = (new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / TimeSpan.TicksPerSecond;

        #region Intializable at first

        /// <summary>
        /// Subscribers notified by AntennaCountThreadFunc when the antenna count changes. Additions
        /// lock on the list itself, and nothing in this class removes entries, so each distinct
        /// delegate stays registered for the life of the process.
        /// </summary>
        static List<DelegateAntenaCountChanged> AntennaCountChangedCallbacks = new List<DelegateAntenaCountChanged>();

        /// <summary>
        /// Last known antenna count, from 0 to 2. LoadAntennaCountCache sets it from the cache
        /// file, AntennaCountThreadFunc sets it after recounting, and GetAntennaCountForKOR returns
        /// it.
        /// </summary>
        static int lastAntennaCnt = 0;

        #endregion

        #region Constants

        /// <summary>
        /// File name appended directly to DB.PATH_DATA. The file holds the antenna count as a
        /// single text line.
        /// </summary>
        static readonly string ANTENNA_COUNT_CACHE = ".antennaCount";

        /// <summary>
        /// Key read only when GetCurrentHomeShowStatus is called with checkRunTimeFocus set;
        /// otherwise the CUR_FOCUS key is used instead.
        /// </summary>
        static string VCONF_RUNTIME_CATEGORY_ID = "memory/eden/runtime_category_id";

        #endregion

        /// <summary>
        /// An mbrIndex of -1 means no MBR index, and the bare source name is returned. For example,
        /// HDMI with port 2 and mbrIndex 3 gives "HDMI2/3", and with mbrIndex -1 it gives "HDMI2".
        /// Unlike GetSourceIDForSourceManager, AV and COMP here use the plain SourceType name with
        /// no port digit.
        /// </summary>
        public static string GetLiveTVSourceID(ParamSource source, int hdmiPort, int mbrIndex)
        {
            switch (source)
            {
                case ParamSource.AV:
                    if (mbrIndex == -1)
                        return SourceType.AV.ToString();
                    else
                        return SourceType.AV.ToString() + "/" + mbrIndex.ToString();
                case ParamSource.COMP:
                    if (mbrIndex == -1)
                        return SourceType.COMP.ToString();
                    else
                        return SourceType.COMP.ToString() + "/" + mbrIndex.ToString();
                // Only HDMI puts the port number into the ID. AV and COMP ignore hdmiPort.
                case ParamSource.HDMI:
                    if (mbrIndex == -1)
                        return source.ToString() + hdmiPort;
                    else
                        return source.ToString() + hdmiPort + "/" + mbrIndex.ToString();
                // Every other source, including RF and TV Plus, is returned as its enum name and
                // ignores both hdmiPort and mbrIndex.
                default:
                    return source.ToString();
            }
        }

        /// <summary>
        /// Returns a preview database app ID only for RF ("livetv_antenna") and for HDMI, where the
        /// port is appended (port 1 gives "livetv_mbr_1"). Every other source gets null, so callers
        /// must handle a null ID.
        /// </summary>
        public static string GetPreviewDBAppId(ParamSource source, int hdmiPort)
        {
            switch (source)
            {
                case ParamSource.RF:
                    return "livetv_antenna";
                case ParamSource.HDMI:
                    return "livetv_mbr_" + hdmiPort;
            }
            return null;
        }

        /// <summary>
        /// Returns seconds since the Unix epoch. The time comes from TimeUtil.CurrentTime,
        /// converted to UTC, with the 1970 tick count subtracted, then divided by TicksPerSecond.
        /// If the conversion throws, the value stays 0. The system UTC clock is used only when the
        /// result is before 2000 and networkTime is true. With networkTime false, a caller can
        /// receive 0 or a pre-2000 value.
        /// </summary>
        public static long GetCurrentTimeStamp(bool networkTime = false)
        {
            Int64 ntpTime = 0;

            try
            {
                Int64 unixTime = TimeUtil.ConvertToUtcTime(TimeUtil.CurrentTime).Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
                ntpTime = unixTime / TimeSpan.TicksPerSecond;
            }
            catch (Exception)
            {
            }

            // For example, an unset clock that yields 0, or any value below 946684800, is replaced
            // here with DateTimeOffset.UtcNow when networkTime is requested.
            if (ntpTime < invalidTime && networkTime)
            {
                FSLogger.ErrorC("Timeutil %d1 is invalid. Use network time", ntpTime);
                ntpTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }

            return ntpTime;
        }

        /// <summary>
        /// Reads COUNTRY_CODE from the configuration adapter. The return value is whatever the
        /// adapter leaves in the out parameter; no default or validation is applied here.
        /// </summary>
        public static string GetCountryCode()
        {
            string countryCode;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.COUNTRY_CODE, out countryCode);
            return countryCode;
        }

        /// <summary>
        /// Reads the numeric DIGITAL_COUNTRY_CODE config value as stored, with no fallback if the
        /// read fails.
        /// </summary>
        public static int GetDigitalCountryCode()
        {
            int digitalCountryCode;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DIGITAL_COUNTRY_CODE, out digitalCountryCode);
            return digitalCountryCode;
        }

        /// <summary>
        /// Reads the CURRENT_SELECTED_MVPD config string as stored. No empty-string or null
        /// handling is done here.
        /// </summary>
        public static String GetSelectedMVPD()
        {
            string selectedMVPDName;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CURRENT_SELECTED_MVPD, out selectedMVPDName);
            return selectedMVPDName;
        }

        /// <summary>
        /// Reads TVPLUS_TOTAL_STATION_SIZE straight from configuration. It is not taken from the TV
        /// service channel list.
        /// </summary>
        public static int GetTVPlusChannelCount()
        {
            int count;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.TVPLUS_TOTAL_STATION_SIZE, out count);
            return count;
        }

        /// <summary>
        /// With useCache, returns the count TVServiceManager already holds. Otherwise it asks which
        /// TV mode a switch to the TV source would use and counts services for that antenna and
        /// service mode. The result is 0 if that mode cannot be resolved.
        /// </summary>
        public static int GetRFChannelCount(bool useCache)
        {
            if (useCache)
            {
                return TVServiceManager.GetInstance().GetRFChannelCount();
            }
            else
            {
                int channelCount = 0;

                TvMode tvMode;
                if (TVServiceManager.GetInstance().GetTvModeForSourceChange(TVSourceType.TV, out tvMode))
                {
                    channelCount = TVServiceManager.GetInstance().GetServiceCount(tvMode.antennaMode, tvMode.serviceMode);
                    FSLogger.ErrorC("channelCount: %d1", channelCount);
                }
                return channelCount;
            }
        }

        /// <summary>
        /// Counts the sources in SourceManager's current list whose MBR activity mode is Active or
        /// MultiActive. Both the list and each SourceInfo are used without a null check, so this
        /// method relies on SourceManager filling them.
        /// </summary>
        public static int GetMbrSTBCount()
        {
            int mbrSTBCount = 0;
            List<string> SLSourceList;
            SourceManager.GetInstance().GetCurrentList(out SLSourceList);

            foreach (string somesource in SLSourceList)
            {
                SourceInfo sourceInfo;
                SourceManager.GetInstance().GetSourceInfo(somesource, out sourceInfo);

                if (sourceInfo.MbrActivityMode == SourceMbrActivityMode.Active || sourceInfo.MbrActivityMode == SourceMbrActivityMode.MultiActive)
                {
                    mbrSTBCount++;
                }
            }

            return mbrSTBCount;
        }

        /// <summary>
        /// Counts cable boxes: every source in the Cable category, plus External sources whose MBR
        /// mode is MultiActive. An External source that is only Active is not counted. A null
        /// source dictionary yields 0 and is logged.
        /// </summary>
        public static int GetCableBoxCount()
        {
            int cableboxCount = 0;
            Dictionary<string, SourceInfo> _sources;
            SourceManager.GetInstance().GetCurrentSourceInfoList(out _sources);

            if (_sources != null)
            {
                foreach (KeyValuePair<string, SourceInfo> kvp in _sources)
                {
                    if ((kvp.Value.SourceCategory == SourceCategory.Cable)
                        || (kvp.Value.SourceCategory == SourceCategory.External &&
                             kvp.Value.MbrActivityMode == SourceMbrActivityMode.MultiActive))
                    {
                        cableboxCount++;
                    }
                }
            }
            else
            {
                FSLogger.InfoC("GetCurrentSourceInfoList null");
            }

            return cableboxCount;
        }

        /// <summary>
        /// Signature of the callbacks stored in AntennaCountChangedCallbacks. They receive the new
        /// count of digital antenna and cable service sets, from 0 to 2.
        /// </summary>
        public delegate void DelegateAntenaCountChanged(int antennaCount);

        /// <param name="callback">count 변경되었을 때 불려지는 콜백</param>
        /// <returns>Antenna/Cable의 합. 초기값이 조금 틀릴순 있어도 Count가 변경되면 알림.</returns>
        public static int GetAntennaCountForKOR(DelegateAntenaCountChanged callback)
        {
            FSLogger.DebugC("");

            // Reloads the count from the cache file on every call, replacing the in-memory value.
            // The returned number is therefore the last saved count, not a fresh one.
            LoadAntennaCountCache();

            // Registration is idempotent: the same delegate instance is only stored once, so
            // repeated calls from one subscriber do not cause duplicate notifications.
            lock (AntennaCountChangedCallbacks)
            {
                if (!AntennaCountChangedCallbacks.Contains(callback))
                {
                    AntennaCountChangedCallbacks.Add(callback);
                }
            }

            // The recount is posted to FSEventManager, and the handler only starts a new thread.
            // The service count queries therefore run on neither the caller's thread nor the event
            // handler. Each call to this method starts another recount thread.
            FSEventManager.Send(
                (obj) => {
                    var thread = new Thread(AntennaCountThreadFunc);
                    thread.Start();
                }, new FSEventManager.Object());

            // Returned immediately, before the recount finishes. A changed value reaches the
            // caller only later, through its callback.
            return lastAntennaCnt;
        }

        /// <summary>
        /// Recomputes the antenna count as the number of digital service sets that are non-empty:
        /// one for antenna and one for cable. For example, 40 antenna channels and 0 cable channels
        /// give 1, and channels on both give 2. Channel totals themselves are only logged.
        /// </summary>
        static void AntennaCountThreadFunc()
        {
            FSLogger.DebugC("");

            int newCnt = 0;
            int svCnt = 0;

            svCnt = TVServiceManager.GetInstance().GetServiceCount(AntennaMode.ANTENNA, ServiceMode.DIGITAL);
            FSLogger.DebugC("serviceCnt = %d1", svCnt);
            newCnt += (svCnt == 0 ? 0 : 1);

            svCnt = TVServiceManager.GetInstance().GetServiceCount(AntennaMode.CABLE, ServiceMode.DIGITAL);
            FSLogger.DebugC("serviceCnt = %d1", svCnt);
            newCnt += (svCnt == 0 ? 0 : 1);

            // Only a real change updates the field and triggers the save and notifications. An
            // unchanged count leaves the cache file and subscribers untouched.
            if (newCnt != lastAntennaCnt)
            {
                lastAntennaCnt = newCnt;

                // Saving and notification run on the FSEventManager handler, not on this worker
                // thread. The new count is packed into the event param array so the handler uses
                // the value from the moment of posting.
                FSEventManager.Send(
                    (obj) => {
                        SaveAntennaCountCache();

                        // This local deliberately shadows the static field. Callbacks receive the
                        // posted value even if the field changes again before the handler runs.
                        int lastAntennaCnt = (int)(((object[])obj.param)[0]);

                        foreach (DelegateAntenaCountChanged callback in AntennaCountChangedCallbacks)
                        {
                            callback(lastAntennaCnt);
                        }
                    }, new FSEventManager.Object(param: new object[] { lastAntennaCnt }));
            }

            FSLogger.DebugC("%d1 vs %d2", newCnt, lastAntennaCnt);

        }

        /// <summary>
        /// Sets lastAntennaCnt from the first line of the cache file. A missing file, an unparsable
        /// line or any exception while reading all reset the count to 0. Parsing uses
        /// NumberStyles.Any with the invariant culture, so surrounding whitespace and a leading
        /// sign are accepted.
        /// </summary>
        static void LoadAntennaCountCache()
        {
            FSLogger.DebugC("LoadAntennaCountCache");

            String path = DB.PATH_DATA + ANTENNA_COUNT_CACHE;

            if (FSFile.Exists(path) == false)
            {
                //로컬에 Cache File이 없으면 안테나 카운터를 0으로.
                lastAntennaCnt = 0;
                return;
            }

            try
            {
                using (FSStreamReader reader = new FSStreamReader(path))
                {
                    string lineText = reader.ReadLine();
                    int cnt;
                    if (int.TryParse(lineText, NumberStyles.Any, CultureInfo.InvariantCulture, out cnt) == false)
                    {
                        FSLogger.DebugC("Cannot parse DATA Count ---> return!!!");
                        lastAntennaCnt = 0;
                        return;
                    }

                    lastAntennaCnt = cnt;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);

                lastAntennaCnt = 0;
            }
        }

        /// <summary>
        /// Writes the current count as one line, overwriting the file that LoadAntennaCountCache
        /// reads. Exceptions from the writer are not caught here and propagate to the event handler
        /// that calls this.
        /// </summary>
        static void SaveAntennaCountCache()
        {
            FSLogger.DebugC("SaveAntennaCountCache");

            using (FSStreamWriter writer = new FSStreamWriter(DB.PATH_DATA + ANTENNA_COUNT_CACHE))
            {
                writer.WriteLine(lastAntennaCnt.ToString());
            }
        }

        /// <summary>
        /// A negative mbrIndex (default -2) drops the suffix, giving just the SourceType name. Zero
        /// and above are appended, so mbrIndex 0 yields "&lt;type&gt;/0".
        /// </summary>
        public static string GetSourceIDForSourceManager(SourceType sourceType, int mbrIndex = -2)
        {
            return mbrIndex < 0 ? $"{sourceType}" : $"{sourceType}/{mbrIndex}";
        }

        /// <summary>
        /// Builds the ID in the form SourceManager uses for ParamSource values. RF, TV Plus and RVU
        /// map to fixed names. HDMI adds the port and, only when mbrIndex is zero or more,
        /// "/index": port 1 with -1 gives "HDMI1", and port 1 with 2 gives "HDMI1/2". Unlisted
        /// sources return null.
        /// </summary>
        public static string GetSourceIDForSourceManager(ParamSource source, int hdmiPort = 0, int mbrIndex = -1)
        {
            switch (source)
            {
                case ParamSource.RF:
                    return "RF";
                case ParamSource.TVPlus:
                    return "TVPLUS";
                // AV and COMP always append the index, including the -1 default, with no negative
                // check as HDMI has.
                case ParamSource.AV:
                    return "AV1/" + mbrIndex.ToString();
                case ParamSource.COMP:
                    return "COMP1/" + mbrIndex.ToString();
                case ParamSource.HDMI:
                    if (mbrIndex < 0) return "HDMI" + hdmiPort.ToString();
                    return "HDMI" + hdmiPort.ToString() + "/" + mbrIndex.ToString();
                case ParamSource.RVU:
                    return "RVU";
                default:
                    return null;
            }
        }

        /// <summary>
        /// True only when the TV profile's reference count is above zero and the current source is
        /// DTV. A result other than 1 from either TV service call makes the method return false.
        /// CheckDeadlock wraps each call, and both interfaces are disposed by the using blocks
        /// before the decision is made.
        /// </summary>
        public static bool IsTVSource()
        {
            Source currentSource = Source.MAX;
            int referenceCount = 0;

            using (new CheckDeadlock("TVS: CreateReferenceCount"))
            using (IReferenceCount iRefCount = TVServiceAPI.Instance().CreateReferenceCount(Profile.TV, 0))
            {
                int result = iRefCount.GetReferenceCount(ref referenceCount);
                if (result != 1)
                {
                    FSLogger.ErrorC("Cannot get current source type from CreateReferenceCount!!! result : %d1", result);
                    return false;
                }
            }

            int result2 = 0;
            using (new CheckDeadlock("TVS: GetCurrentSourceInfo"))
            using (ISourceControl iSourceCtrl = TVServiceAPI.Instance().CreateSourceControl(Profile.TV, 0))
            {
                result2 = iSourceCtrl.GetCurrentSourceInfo(ref currentSource);

                if (result2 != 1)
                {
                    FSLogger.ErrorC("Cannot get current source type from GetCurrentSourceInfo!!! result : %d1", result2);
                    return false;
                }
            }

            FSLogger.DebugC("Current Source : %s1, Refernce Count : %d1", currentSource, referenceCount);

            if (currentSource == Source.DTV && referenceCount > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if target source is current source
        /// </summary>
        /// <param name="targetSource">Target source</param>
        /// <param name="hdmiPort">hdmiPort</param>
        /// <param name="mbrIndex">Mbr Index</param>
        /// <returns>Current source = true, Others = false</returns>
        public static bool IsCurrentSource(ParamSource targetSource, int hdmiPort, int mbrIndex)
        {
            using (new CheckTime($"IsCurrentSource", true))
            {
                // Built for every source but compared only in the non-RF, non-TV-Plus branch
                // below.
                string sourceID = GetSourceIDForSourceManager(targetSource, hdmiPort, mbrIndex);

                // RF and TV Plus share the DTV source, so they are told apart by the channel type
                // of the current service rather than by source ID.
                if (targetSource == ParamSource.RF || targetSource == ParamSource.TVPlus)
                {
                    if (LiveTVUtil.IsTVSource())
                    {
                        try
                        {
                            using (var currentSvc = TVServiceManager.GetInstance().GetCurrentServiceData(Profile.TV))
                            {
                                // No service data counts as RF. For example, a current TVPLUS
                                // channel with a target of TVPlus returns true, and a normal
                                // broadcast channel with a target of RF returns true.
                                var isRFSource = (currentSvc != null && (currentSvc.GetChannelType() == ChannelType.TVPLUS)) ? false : true;
                                FSLogger.InfoC("targetSource %s1 / isRFSource %s2", targetSource, isRFSource ? "T" : "F");

                                if ((isRFSource == true && targetSource == ParamSource.RF)
                                    || (isRFSource == false && targetSource == ParamSource.TVPlus))
                                {
                                    return true;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            FSLogger.ErrorC("Can't Check RF / TVPlus channel by TVService %s1", e.Message);
                        }
                    }
                } else
                {
                    // External sources match only when the current source ID equals the built ID
                    // and its status is FULL_CONN. A matching ID in any other status returns
                    // false.
                    string curSourceID;
                    CurrentSourceInfo.Status curSourceStatus;
                    CurrentSourceInfo.GetCurrentSource(out curSourceID, out curSourceStatus);

                    FSLogger.InfoC("CUR %s1/%s2 == TARGET %s3", curSourceID, curSourceStatus, sourceID);
                    if (curSourceID == sourceID && curSourceStatus == CurrentSourceInfo.Status.FULL_CONN)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// PVR counts as supported for any non-zero TVVIEWER_DTV_PVR_SUPPORT value. IsRecording and
        /// IsChChangeAvailableOnRecording gate on this before touching the PVR API.
        /// </summary>
        public static bool IsPVRSupported()
        {
            int isPVRSupported_DTV;

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.TVVIEWER_DTV_PVR_SUPPORT, out isPVRSupported_DTV);

            return !(isPVRSupported_DTV == 0);
        }

        /// <summary>
        /// USB subSource의 연결 상태를 체크하는 함수
        /// </summary>
        public static bool IsUSBDeviceConnected()
        {
            // Scans the current source list for any entry whose ID starts with "USB" and stops at
            // the first match. An empty list gives false.
            bool bIsUSBConnected = false;
            List<string> SLSourceList = null;
            SourceManager.GetInstance().GetCurrentList(out SLSourceList);
            FSLogger.DebugC("[Cur Source Count] %d1", SLSourceList.Count);

            foreach (string source in SLSourceList)
            {
                if (source.StartsWith("USB"))
                {
                    bIsUSBConnected = true;
                    break;
                }

            }
            return bIsUSBConnected;
        }

        /// <summary>
        /// Returns a (name, icon path) pair. Undefined gives two empty strings. DTV gives the TV
        /// Plus text and icon when isTVPlus is set; otherwise it gives the live TV text, or its
        /// launcher variant when forLaunch is set, with a fixed TV icon. Every other type is looked
        /// up in SourceManager by the ID from the SourceType overload, where mbrIndex below 0 means
        /// no suffix.
        /// </summary>
        public static Tuple<string, string> GetSourceTextAndIcon(SourceType sourceType, int mbrIndex, bool isTVPlus = false, bool forLaunch = false)
        {
            Tuple<string, string> nameAndIcon;

            switch (sourceType)
            {
                case SourceType.Undefined:
                    {
                        nameAndIcon = new Tuple<string, string>("", "");
                        break;
                    }
                case SourceType.DTV:
                    {
                        if (isTVPlus)
                        {
                            nameAndIcon = new Tuple<string, string>(ResourceLiveTV.Text(ResourceLiveTV.TextType.SOURCE_TVPLUS), ResourceLiveTV.GetTVPlusSourceIcon());
                        }
                        else
                        {
                            var actualText = forLaunch == true ? ResourceLiveTV.Text(ResourceLiveTV.TextType.SOURCE_LIVE_TV_LAUNCHER) : ResourceLiveTV.Text(ResourceLiveTV.TextType.SOURCE_LIVE_TV);

                            nameAndIcon = new Tuple<string, string>(actualText, ResourceHelper.GetResourcePath("i_icon_device_m_tv", "PRINCIPLE"));
                        }

                        break;
                    }
                default:
                    {
                        SourceInfo sourceInfo;
                        SourceManager.GetInstance().GetSourceInfo(GetSourceIDForSourceManager(sourceType, mbrIndex), out sourceInfo);

                        // The ?? chain only skips null. An empty EditName therefore stops here as
                        // "", DetectedName is not tried, and the check below falls back to the
                        // source list OSD text.
                        string name = sourceInfo?.EditName ?? sourceInfo?.DetectedName ?? "";
                        if (string.IsNullOrEmpty(name))
                        {
                            SourcelistAPI.GetSourceOSDText((int)sourceType, out name);
                        }

                        // When the source info or its icon path is null, a default icon is taken
                        // from SourceResource by casting the SourceType value to Source.
                        var iconPath = sourceInfo?.IconPath ?? SourceResource.GetSourceIconPath((Source)sourceType);

                        nameAndIcon = new Tuple<string, string>(name, iconPath);
                        break;
                    }
            }

            FSLogger.InfoC("[Source Name] %s1/%d1 (isTVPlus: %s2) => %s3, %s4", sourceType, mbrIndex, isTVPlus ? "T" : "F", nameAndIcon.Item1, nameAndIcon.Item2);

            return nameAndIcon;
        }

        /// <summary>
        /// 소스 명칭을 가져오는 함수
        /// </summary>
        /// <param name="source">Source</param>
        /// <param name="hdmiPort">HDMI Port Index (0부터)</param>
        /// <param name="mbrIndex">Mbr Index</param>
        public static string GetSourceText(ParamSource source, int hdmiPort, int mbrIndex, bool isLauncher = true)
        {
            switch (source)
            {
                case ParamSource.RF:
                    return ResourceLiveTV.Text(ResourceLiveTV.TextType.SOURCE_LIVE_TV);
                case ParamSource.TVPlus:
                    return ResourceLiveTV.Text(ResourceLiveTV.TextType.SOURCE_TVPLUS);
                case ParamSource.HDMI:
                case ParamSource.AV:
                case ParamSource.COMP:
                    {
                        SourceManager.GetInstance().GetSourceInfo(GetSourceIDForSourceManager(source, hdmiPort, mbrIndex), out var sourceInfo);

                        // Only null falls through here, so an empty EditName is returned as an
                        // empty name. GetSourceTextAndIcon treats empty differently.
                        string name = sourceInfo?.EditName ?? sourceInfo?.DetectedName;
                        if (name == null && sourceInfo != null)
                        {
                            name = MbrManager.GetInstance().GetActivityName(sourceInfo.SourceType, mbrIndex);
                        }

                        //Mbr로 STB 인데 이름이 설정되지 않음... PRD에선 "Unknown STB" 로 나와있음.
                        if (name == null)
                        {
                            if (isLauncher == true)
                            {
                                name = "Unknown STB";
                            }
                            else
                            {
                                // GetSourceType maps the ParamSource and port to a SourceType,
                                // whose integer value is passed to the source list API for its OSD
                                // text.
                                SourcelistAPI.GetSourceOSDText((int)GetSourceType(source, hdmiPort), out name);
                            }
                        }
                        FSLogger.ErrorC("[Source Name] %s1 %d1 / %d2 => '%s2'", source, hdmiPort, mbrIndex, name);
                        return name;
                    }
                default:
                    return "";
            }
        }

        /// <summary>
        /// RF and TV Plus return fixed string IDs rather than display text. HDMI, RVU, AV and COMP
        /// return the same name GetSourceText builds in launcher mode. For RVU that call takes its
        /// default branch and returns an empty string. Anything else returns null.
        /// </summary>
        public static string GetVoiceName(ParamSource source, int hdmiPort, int mbrIndex)
        {
            switch (source)
            {
                case ParamSource.RF:
                    return "TV_SID_CATEGORY_LIVE_TV";
                case ParamSource.TVPlus:
                    return "TV_SID_QUAVILOR_TV_PLUS";
                case ParamSource.HDMI:
                case ParamSource.RVU:
                case ParamSource.AV:
                case ParamSource.COMP:
                    return GetSourceText(source, hdmiPort, mbrIndex);
                default:
                    return null;
            }
        }

        /// <summary>
        /// TVService를 통해 ChannelNumber를 가져오는 함수
        /// </summary>
        /// <param name="serviceID">혹시 모름 유효한지 확인 후 string argument</param>
        public static string GetChannelNumberByTVService(string serviceID)
        {
            var svcInfo = TVServiceManager.GetInstance().GetServiceData(serviceID);

            if (svcInfo != null)
            {
                if (svcInfo.GetChannelType() == ChannelType.TVPLUS)
                {
                    return svcInfo.GetMajor().ToString();
                }
                else
                {
                    var svcMode = TVServiceManager.GetInstance().GetServiceMode();
                    return ChannelInfo.GetInstance().ChannelNumberString(svcMode, svcInfo.GetChannelType(), svcInfo.GetMajor(), svcInfo.GetMinor());
                }

            }

            return null;
        }

        /// <summary>
        /// TVService를 통해 ChannelName을 가져오는 함수
        /// </summary>
        /// <param name="serviceID">혹시 모름 유효한지 확인 후 string argument</param>
        public static string GetChannelNameByTVService(string serviceID)
        {
            var svcInfo = TVServiceManager.GetInstance().GetServiceData(serviceID);

            if (svcInfo != null)
            {
                return ((string)svcInfo.Get(ServiceDataTag.ServiceName)).Trim('\0');
            }

            return null;
        }

        /// <summary>
        /// Looks up the MSO channel with a "major-minor" key, so 7 and 1 become "7-1". A missing
        /// entry returns null rather than throwing.
        /// </summary>
        public static string GetChannelNameBySLive(SourceType source, int major, int minor)
        {
            var mbrChInfo = SLiveManager.GetInstance().GetMsoChannelInfo(source, string.Format("{0}-{1}", major, minor));
            return mbrChInfo?.ChannelName;
        }

        /// <summary>
        /// Null input or a JsonException yields default(ClassType), which is null for reference
        /// types and zero for value types. Exceptions of other types are not caught here.
        /// </summary>
        public static ClassType DeserializeJson<ClassType>(string json)
        {
            if (json != null)
            {
                try
                {
                    return JsonConvert.DeserializeObject<ClassType>(json);
                }
                catch (JsonException)
                {
                    FSLogger.ErrorC("e.Message");
                    FSLogger.ErrorC("Failed to deserialize '%s1'", json);
                }
            }
            return default(ClassType);
        }

        /// <summary>
        /// Reads one key from a flat JSON object, deserialized as a string-to-string map. A missing
        /// key, null input or the JSON literal null all return null. Input that is not such an
        /// object raises JsonException, which is logged and also gives null.
        /// </summary>
        public static string GetJsonValue(string json, string key)
        {
            if (json != null)
            {
                try
                {
                    Dictionary<string, string> result = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);

                    return result?.ContainsKey(key) == true ? result[key] : null;
                }
                catch (JsonException e)
                {
                    FSLogger.DebugC("Json could not be deserialized: %s1", json);
                    FSLogger.DebugC(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Maps a ParamSource to the SourceType used by the source list. HDMI is resolved from the
        /// port by SourceTypeConverter. TV Plus and TVKey are not listed and give Undefined.
        /// </summary>
        public static SourceType GetSourceType(ParamSource source, int hdmiPort = 0)
        {
            switch (source)
            {
                case ParamSource.RF:
                    return SourceType.DTV;
                case ParamSource.AV:
                    return SourceType.AV;
                case ParamSource.COMP:
                    return SourceType.COMP;
                case ParamSource.HDMI:
                    return SourceTypeConverter.GetHdmiSourceType(hdmiPort);
                case ParamSource.RVU:
                    return SourceType.RVU;
            }

            return SourceType.Undefined;
        }

        /// <summary>
        /// Splits a channel number string into major and minor. A dash is tried first, then a dot,
        /// and otherwise the whole string is the major with minor 0. For example, "7-1" gives 7/1,
        /// "12.3" gives 12/3 and "45" gives 45/0. Null or empty gives 0/0. Any parse failure, such
        /// as "7-1-2" where "1-2" is not a number, resets both to 0.
        /// </summary>
        public static void DecodeChToMajorMinor(string chNumber, out int major, out int minor)
        {
            try
            {
                major = 0;
                minor = 0;
                if (!string.IsNullOrEmpty(chNumber))
                {
                    var dashIdx = chNumber.IndexOf("-", global::System.StringComparison.InvariantCulture);
                    var dotIdx = chNumber.IndexOf(".", global::System.StringComparison.InvariantCulture);
                    // The separator must be after the first character; a separator at index 0 is
                    // not treated as a split.
                    if (dashIdx > 0)
                    {
                        major = int.Parse(chNumber.Substring(0, dashIdx), NumberStyles.Any, CultureInfo.InvariantCulture);
                        minor = int.Parse(chNumber.Substring(dashIdx + 1), NumberStyles.Any, CultureInfo.InvariantCulture);
                    }
                    else if (dotIdx > 0)
                    {
                        major = int.Parse(chNumber.Substring(0, dotIdx), NumberStyles.Any, CultureInfo.InvariantCulture);
                        minor = int.Parse(chNumber.Substring(dotIdx + 1), NumberStyles.Any, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        major = int.Parse(chNumber, NumberStyles.Any, CultureInfo.InvariantCulture);
                        minor = 0;
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                major = 0;
                minor = 0;
            }

            FSLogger.DebugC("chNumber[%s1] --> major[%d1], minor[%d2]", chNumber, major, minor);
        }

        /// <summary>
        /// Decides from CurrentSourceInfo alone and never calls the TV service. RF needs a DTV
        /// source in FULL_CONN, and TV Plus needs a DTV source in TVPLUS_PLAYING. Every other
        /// source only compares IDs, so the connection status is ignored for it. A null current
        /// source ID returns false.
        /// </summary>
        public static bool IsCurrentSource(string targetSourceID, ParamSource source)
        {
            CurrentSourceInfo.GetCurrentSource(out var currentSourceID, out var currentSourceStatus);
            FSLogger.ErrorC("SourceID: %s1 currentSourceID: %s2 currentSourceStatus: %s3", targetSourceID, currentSourceID, currentSourceStatus);

            if (currentSourceID == null)
            {
                FSLogger.ErrorC("Current source id is null");
                return false;
            }

            bool result = false;

            switch(source)
            {
                case ParamSource.RF:
                    result = SourceManager.GetInstance().SourceType(currentSourceID) == SourceType.DTV
                        && currentSourceStatus == CurrentSourceInfo.Status.FULL_CONN;
                    break;
                case ParamSource.TVPlus:
                    result = SourceManager.GetInstance().SourceType(currentSourceID) == SourceType.DTV
                        && currentSourceStatus == CurrentSourceInfo.Status.TVPLUS_PLAYING;
                    break;
                default:
                    result = currentSourceID == targetSourceID;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The guide counts as shown for any non-zero CONFIG_KEY_EPG_ONOFF value.
        /// </summary>
        public static bool IsEPGShowing()
        {
            int isGuideShowing;

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CONFIG_KEY_EPG_ONOFF, out isGuideShowing);

            return !(isGuideShowing == 0);
        }

        /// <summary>
        /// Check if target source is current source
        /// </summary>
        /// <param name="source">Target source</param>
        /// <param name="hdmiPort">hdmiPort</param>
        /// <param name="mbrIndex">Mbr Index</param>
        /// <returns>Current source = true, Others = false</returns>
        public static bool CheckTargetSourceIsCurrentSource(ParamSource source, int hdmiPort, int mbrIndex)
        {
            // Uses the string overload of IsCurrentSource, so RF and TV Plus are decided by the
            // current source status rather than by the channel type that
            // IsCurrentSource(ParamSource, int, int) reads from the TV service.
            var sourceID = GetSourceIDForSourceManager(source, hdmiPort, mbrIndex);

            return IsCurrentSource(sourceID, source);
        }

        /// <summary>
        /// Switches the TV service to the antenna and service mode needed for the source. For
        /// TVKey, the mode comes from the profile for tvkeyID and is applied when either part
        /// differs, but the method returns false whether or not the mode was changed. For RF and TV
        /// Plus it returns SetTvMode's result when a switch was needed. All other cases return
        /// false.
        /// </summary>
        public static bool CheckAndChangeTvModeForLiveTV(ParamSource source, string tvkeyID = null)
        {
            if (source == ParamSource.TVKey)
            {
                if (string.IsNullOrEmpty(tvkeyID))
                {
                    FSLogger.ErrorC("tvkeyID is null or empty");
                    return false;
                }

                if (TVServiceManager.GetInstance().GetCurrentTvMode(out TvMode curTvMode) == false)
                {
                    FSLogger.ErrorC("Failed to get current tvmode");
                    return false;
                }

                TVKeyManager.TVKeyProfileInfo profileData;
                if (TVKeyManager.GetInstance().GetTVKeyProfileData(tvkeyID, out profileData) == false)
                {
                    FSLogger.ErrorC("Failed to get tvkey profile data");
                    return false;
                }

                //Check if need to change tvmode
                if (curTvMode.antennaMode != profileData.tvMode.antennaMode
                    || (curTvMode.serviceMode != profileData.tvMode.serviceMode))
                {
                    //Case tvkey : Change tvmode if needed
                    TVServiceManager.GetInstance().SetTvMode(profileData.tvMode);
                }

                return false;
            }

            //Change tvmode for RF,TVPLUS
            if (source == ParamSource.RF || source == ParamSource.TVPlus)
            {
                TvMode curTvMode;
                if (TVServiceManager.GetInstance().GetCurrentTvMode(out curTvMode) == false)
                {
                    FSLogger.ErrorC("Failed to get current tvmode");
                    return false;
                }

                // RF uses the mode the service would use for a TV source change, and TV Plus the
                // mode for a TVPLUS source change. SetTvMode is called only when that mode differs
                // from the current one.
                TVSourceType tvSource = (source == ParamSource.RF ? TVSourceType.TV : TVSourceType.TVPLUS);
                TvMode targetTvMode;
                if (TVServiceManager.GetInstance().GetTvModeForSourceChange(tvSource, out targetTvMode) == true && curTvMode != targetTvMode)
                {
                    FSLogger.InfoC("TvMode for %s1: %s2/%s3", source, targetTvMode.antennaMode, targetTvMode.serviceMode);

                    return TVServiceManager.GetInstance().SetTvMode(targetTvMode);
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the current TV-profile service within FSTimeoutCall. Timeout, a result other than
        /// TVS_TRY_OK, or an exception all give null. A fresh ServiceData is created for every
        /// call, and the lambda fills it and ret, both of which are read after Run returns.
        /// </summary>
        public static ServiceData GetCurrentServiceData()
        {
            ServiceData data = new ServiceData();

            try
            {
                int ret = 0;

                var isSuccess = FSTimeoutCall.Run(
                o =>
                {
                    using (IServiceNavigation svcNav = TVServiceAPI.Instance().CreateServiceNavigation(Profile.TV, 0))
                    {
                        CriteriaHelper svcCriteria = TVServiceCache.CreateTVSCriteria(ChannelType.ANY);

                        // Only these tags are fetched, so other fields of the returned ServiceData
                        // are not filled.
                        // The TV service fetches one column (tag) per call: the channel number, name and its parts.
                        foreach (ServiceDataTag tag in new[] { ServiceDataTag.ChannelNumber, ServiceDataTag.ServiceName, ServiceDataTag.Major, ServiceDataTag.Minor })
                        {
                            svcCriteria.Fetch((int)tag);
                        }

                        ret = svcNav.GetCurrentServiceInfo(svcCriteria, data);
                    }
                });
                if (isSuccess == false) {
                    FSLogger.ErrorC("GetCurrentServiceData Timeout");
                    return null;
                }

                if (ret != TryReturn.TVS_TRY_OK)
                {
                    FSLogger.ErrorC("Failed GetCurrentServiceInfo. ret[%d1]", ret);
                    return null;
                }

                return data;
            }
            catch (Exception e)
            {
                FSLogger.Exception(e, caller: null);
            }

            return null;
        }

        /// <summary>
        /// Looks up one service by ID with the same four tags as GetCurrentServiceData. The
        /// FindService call is timed by CheckTime inside FSTimeoutCall. Timeout or a non-OK result
        /// returns null, and so does an exception, which is logged with FSLogger.Error.
        /// </summary>
        public static ServiceData GetServiceData(string serviceID)
        {
            ServiceData data = new ServiceData();

            try
            {
                int ret = 0;

                var isSuccess = FSTimeoutCall.Run(
                o =>
                {
                    using (IService iTVService = TVServiceAPI.Instance().CreateService())
                    {
                        CriteriaHelper svcCriteria = TVServiceCache.CreateTVSCriteria(ChannelType.ANY, serviceID);

                        // The TV service fetches one column (tag) per call: the channel number, name and its parts.
                        foreach (ServiceDataTag tag in new[] { ServiceDataTag.ChannelNumber, ServiceDataTag.ServiceName, ServiceDataTag.Major, ServiceDataTag.Minor })
                        {
                            svcCriteria.Fetch((int)tag);
                        }

                        using (new CheckTime("IService::FindService ["+serviceID+ "]"))
                        {
                            ret = iTVService.FindService(svcCriteria, data, true);
                        }

                    }
                });

                if (isSuccess == false)
                {
                    FSLogger.ErrorC("GetServiceData Timeout");
                    return null;
                }

                if (ret != TryReturn.TVS_TRY_OK)
                {
                    FSLogger.ErrorC("Failed GetServiceInfo. serviceID[%s1] ret[%d1]", serviceID, ret);
                    return null;
                }

                return data;
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            return null;
        }

        /// <summary>
        /// Maps the menu locale string to a LanguageCode with exact string matching, so
        /// "fr_CA.utf8" gives FRA and "en_GB.utf8" gives ENG. Any locale not listed gives ENG after
        /// an info log. The method always returns true, so callers can read languageCode without
        /// checking the result.
        /// </summary>
        public static bool GetLanguageCode(out LanguageCode languageCode)
        {
            languageCode = LanguageCode.ENG;

            var menuLanguage = MenuLanguageUtil.GetInstance().MenuLanguage();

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
                    languageCode = LanguageCode.RUM;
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
                    languageCode = LanguageCode.SCA;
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
                    languageCode = LanguageCode.GDH;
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
                    languageCode = LanguageCode.CYM;
                    break;
                default:
                    FSLogger.InfoC("unhandled language, returning LanguageCode.ENG");
                    languageCode = LanguageCode.ENG;
                    break;
            }

            FSLogger.InfoC("languageCode: %s1", languageCode);
            return true;
        }

        /// <summary>
        /// Returns false without touching the PVR API when PVR is unsupported or ControlAPI is
        /// unavailable. The API return code is only logged, and the result is the recording flag as
        /// left by IsRecordingNow.
        /// </summary>
        public static bool IsRecording()
        {
            if (IsPVRSupported() == false)
                return false;

            var api = ControlAPI.GetInstance();

            if (api == null)
            {
                FSLogger.ErrorC("Failed to create ControlAPI");
                return false;
            }

            bool recording = false;
            int ret = api.IsRecordingNow(ref recording);
            FSLogger.InfoC("IsRecordingNow ret:%d1, recording:%s1", ret, recording ? "T" : "F");

            return recording;
        }


        /// <summary>
        /// Defaults to true, meaning the change is allowed, for an empty service ID, no PVR support
        /// or a missing ControlAPI. The service ID is parsed as an unsigned number with
        /// ulong.Parse, whose exception on non-numeric text is not caught here.
        /// </summary>
        public static bool IsChChangeAvailableOnRecording(string serviceId)
        {
            if (string.IsNullOrEmpty(serviceId))
                return true;

            if (IsPVRSupported() == false)
                return true;

            var api = ControlAPI.GetInstance();

            if (api == null)
            {
                FSLogger.ErrorC("Failed to create ControlAPI");
                return true;
            }

            bool available = true;
            int ret = api.IsChChangeAvailableOnRecording(ulong.Parse(serviceId, NumberStyles.Any, CultureInfo.InvariantCulture), ref available);
            FSLogger.DebugC("result: %s1, api ret: %d1", available ? "T" : "F", ret);

            return available;
        }

        /// <summary>
        /// Reads the current source for the given sub ID. Source.MAX is the failure value for a
        /// non-OK result or an exception, so callers must compare against it rather than expect
        /// null.
        /// </summary>
        public static Source GetCurrentSource(ushort subid = 0)
        {
            try
            {
                using (new CheckDeadlock("GetCurrentSourceInfo"))
                using (ISourceControl iTVServiceSourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.TV, subid))
                {
                    Source curSource = Source.MAX;
                    int ret = iTVServiceSourceControl.GetCurrentSourceInfo(ref curSource);

                    FSLogger.ErrorC("GetCurrentSourceInfo(Profile:%s1, subID:%d1) ret: %d2, curSource: %s2", Profile.TV, subid, ret, curSource);

                    if (ret == TryReturn.TVS_TRY_OK)
                    {
                        return curSource;
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            return Source.MAX;
        }

        /// <summary>
        /// RF and TV Plus take the service ID that TVServiceManager would use when switching to
        /// that source. TVKey uses the navigation API with the mode from the key's profile. Any
        /// other source, or a failed profile lookup, returns null.
        /// </summary>
        public static string GetLatestServiceID(ParamSource source, string tvkeyID)
        {
            string latestServiceID = null;

            switch (source)
            {
                case ParamSource.RF:
                    TVServiceManager.GetInstance().GetTVServiceIDForSourceChange(TVSourceType.TV, out latestServiceID);
                    break;
                case ParamSource.TVPlus:
                    TVServiceManager.GetInstance().GetTVServiceIDForSourceChange(TVSourceType.TVPLUS, out latestServiceID);
                    break;
                case ParamSource.TVKey:
                    TVKeyManager.TVKeyProfileInfo profileData;
                    if (TVKeyManager.GetInstance().GetTVKeyProfileData(tvkeyID, out profileData))
                    {
                        latestServiceID = GetLatestServiceIDWithTvMode(profileData.tvMode, false);
                    }
                    else
                    {
                        FSLogger.ErrorC("Failed to get tvkey profile data");
                    }
                    break;
            }
            FSLogger.DebugC("%s1 => latestServiceID: %s2", source, latestServiceID);

            return latestServiceID;
        }

        /// <summary>
        /// Asks the navigation API for the latest RF or TV Plus service in the given mode, with
        /// 5000 passed as the FSTimeoutCall limit. In this class the only caller passes isTVPlus
        /// false. A null mode, a ret of 0, a timeout or an exception all return null. On success
        /// the ID is returned as a decimal string.
        /// </summary>
        static string GetLatestServiceIDWithTvMode(TvMode tvMode, bool isTVPlus)
        {
            String latestServiceID = null;
            try
            {
                if (tvMode == null)
                {
                    FSLogger.ErrorC("tvMode is null");
                    return latestServiceID;
                }

                int ret = 0;
                ulong serviceID = 0;

                var isSuccess = FSTimeoutCall.Run(
                o =>
                {
                    using (IServiceNavigation svcNav = TVServiceAPI.Instance().CreateServiceNavigation(Profile.TV, 0))
                    {
                        if (isTVPlus == true)
                        {
                            using(new CheckTime("IServiceNavigation::GetLatestTvPlusService")) { 
                                ret = svcNav.GetLatestTvPlusService(ref serviceID, tvMode);
                            }
                        }
                        else
                        {
                            using (new CheckTime("IServiceNavigation::GetLatestRFService"))
                            {
                                ret = svcNav.GetLatestRFService(ref serviceID, tvMode);
                            }
                        }
                    }

                    FSLogger.InfoC("Latest ServiceID: %s1 (%s2/%s3) ret:d1", serviceID.ToString(), tvMode?.antennaMode, tvMode?.serviceMode, ret);
                }, null, 5000);

                // Here a ret of 0 is treated as failure, unlike the TVS_TRY_OK comparisons
                // elsewhere in this class.
                if (ret == 0 || isSuccess == false)
                {
                    FSLogger.ErrorC("Failed to get latest service id");
                    return null;
                }

                latestServiceID = serviceID.ToString();
            }
            catch(Exception e)
            {
                FSLogger.Exception(e, caller: null);
                return latestServiceID;
            }

            return latestServiceID;
        }

        /// <summary>
        /// Compares the managed thread ID with the main thread ID that BPIFactory reports. Any
        /// mismatch is logged and returns false.
        /// </summary>
        public static bool IsMainThread()
        {
            var mainThreadID = BPI.GetInstance().MainThreadID();
            var currentThreadId = Thread.CurrentThread.ManagedThreadId;

            //se_core.cxx 에서 istunervalid check에 사용하는 Condition...
            if (mainThreadID != currentThreadId)
            {
                FSLogger.DebugC("ThreadID[%d1]  (Main:[%d2])", currentThreadId, mainThreadID);
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only when the app at the top of the screen is the source app. The fullscreen app ID
        /// normally comes from the app framework key. When the visual controller is supported and
        /// its running state is anything but "conflict", the visual controller's top app key is
        /// used instead. An empty app ID returns false.
        /// </summary>
        public static bool IsCurrentFullScreen()
        {
            string curFullAppIdKey = "memory/appfw/current_fullscreen_appid";

            if (FSSystemProperty.IsVisualControllerSupport == true)
            {
                string runningState;
                FSConfigAdapter.GetInstance().GetConfigStr("memory/visualcontroller/running_state", out runningState);
                if (runningState != "conflict")
                {
                    curFullAppIdKey = "memory/visualcontroller/vs_top_app_id";
                }
            }

            //Get current fullscreen app id
            string curFullAppId;
            FSConfigAdapter.GetInstance().GetConfigStr(curFullAppIdKey, out curFullAppId);

            //Get home app id
            string sourceAppId;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.SOURCE_APP_ID, out sourceAppId);

            if (string.IsNullOrEmpty(curFullAppId) || false == string.Equals(curFullAppId, sourceAppId))
                return false;

            return true;
        }

        /// <summary>
        /// Cached count of CI slots; null means not read yet.
        /// </summary>
        private static int? numOfCI = null;
        /// <summary>
        /// Reads the product CI count once and caches it. If the read throws, 0 is returned without
        /// caching, so the next get tries again.
        /// </summary>
        public static int GetNumberOfCI
        {
            get
            {
                if (numOfCI == null)
                {
                    try
                    {
                        var count = system_info.GetCustomInt("com.quavilor/featureconf/product.num_of_ci");
                        FSLogger.DebugC("[num_of_ci|%d1]", count);
                        numOfCI = count;
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[NumberOfHdmi] - %s1", e.Message);
                        return 0;
                    }
                }

                return numOfCI.Value;
            }
        }

        /// <summary>
        /// Cached RF tuner support flag; null means not read yet.
        /// </summary>
        private static bool? isTunerSupport = null;
        /// <summary>
        /// Reads the tuner feature flag once and caches it. If the read throws, true is returned
        /// uncached and the next get retries.
        /// </summary>
        public static bool IsTunerSupport
        {
            get
            {
                if (isTunerSupport == null)
                {
                    try
                    {
                        var isSupport = system_info.GetCustomBoolean("com.quavilor/featureconf/product.connectivity.rf_tuner_support");
                        FSLogger.DebugC("[rf_tuner_support|%s1]", isSupport ? "T" : "F");

                        isTunerSupport = isSupport;
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[IsTunerSupport] - %s1", e.Message);
                        return true;
                    }
                }

                return isTunerSupport.Value;
            }
        }

        //eden. check home is showed or hidec condition
        public static bool IsHomeShowState()
        {
            int firstScreenState;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FIRST_SCREEN_STATE, out firstScreenState);

            return (firstScreenState == 1);
        }

        /// <summary>
        /// Hidden means GetCurrentHomeShowStatus, called with its defaults so every value comes
        /// from configuration, returned None or Hide. Hide means state 0; None covers any other
        /// state value or an unrecognised show state string.
        /// </summary>
        public static bool IsHomeHideState()
        {
            var currentHomeShowStatus = GetCurrentHomeShowStatus();

            if ( currentHomeShowStatus == FirstScreenShowStatus.None ||
                 currentHomeShowStatus == FirstScreenShowStatus.Hide )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Result type of GetCurrentHomeShowStatus. None is -1, Hide is 0, and the remaining
        /// members follow implicitly as 1, 2 and 3.
        /// </summary>
        public enum FirstScreenShowStatus
        {
            None = -1,
            Hide = 0,
            MediaCategoryShow,
            PartialShow,
            OtherCategoryShow,
        }
        /// <summary>
        /// 하단애니메이션을 없애기 위해 추가함.
        /// home_index_graph.adf euden.first_screen_state를 사용하지않기때문에 별도이용함.
        /// </summary>
        /// <param name="edenShowState"></param>
        public static FirstScreenShowStatus GetCurrentHomeShowStatus(int firstScreenState = -1, string edenShowState = "", bool checkRunTimeFocus = false)
        {
            if (firstScreenState == -1)
            {
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FIRST_SCREEN_STATE, out firstScreenState);
            }

            if (firstScreenState == 0)
            {
                return FirstScreenShowStatus.Hide;
            }
            else if (firstScreenState == 1)
            {
                if (string.IsNullOrEmpty(edenShowState))
                {
                    FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.EDEN_SHOW_STATE, out edenShowState);
                }
                switch (edenShowState)
                {
                    case "full":
                        string curFocus = "";
                        // checkRunTimeFocus switches the focus source from CUR_FOCUS to the
                        // runtime category key.
                        if (checkRunTimeFocus)
                        {
                            FSConfigAdapter.GetInstance().GetConfigStr(VCONF_RUNTIME_CATEGORY_ID, out curFocus);
                        }
                        else
                        {
                            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.CUR_FOCUS, out curFocus);
                        }

                        if (curFocus == "d/media.category")
                        {
                            return FirstScreenShowStatus.MediaCategoryShow;
                        }
                        else
                        {
                            return FirstScreenShowStatus.OtherCategoryShow;
                        }
                    case "partial":
                        return FirstScreenShowStatus.PartialShow;
                    default:
                        return FirstScreenShowStatus.None;
                }
            }

            return FirstScreenShowStatus.None;
        }
        /// <summary>
        /// Asks MbrManager first. Only when it reports Error does this fall back to the source list
        /// cache, taking the first entry whose key contains the SourceType name and that
        /// SourceManager treats as a live TV cable box. If nothing matches, Error is returned.
        /// </summary>
        public static SourceMbrActivityIndex GetMbrActivityIndex(SourceType sourceType)
        {
            SourceMbrActivityIndex mbrActivityIndex = MbrManager.GetActivityIndexBySource(sourceType);

            if (mbrActivityIndex != SourceMbrActivityIndex.Error)
            {
                return mbrActivityIndex;
            }
            else
            {
                //Get data from slth cache
                FSLogger.InfoC("Failed to get mbr index by mbr api. Find mbr index in source list cache.");
                Dictionary<string, SourceInfo> _sources;
                SourceManager.GetInstance().GetCurrentSourceInfoList(out _sources);

                if (_sources != null)
                {
                    foreach (KeyValuePair<string, SourceInfo> kvp in _sources)
                    {
                        // This is a substring match on the key, so any key that merely contains
                        // the type name also qualifies.
                        if (kvp.Key.Contains(sourceType.ToString()) &&
                            SourceManager.GetInstance().IsLiveTVCableBox(kvp.Value))
                        {
                            mbrActivityIndex = kvp.Value.MbrActivityIndex;
                            FSLogger.InfoC("Found mbr index in cache %s1", mbrActivityIndex);
                            break;
                        }
                    }
                }
            }

            return mbrActivityIndex;
        }

        /// <summary>
        /// Only DTV can be recent. The VDB "RecentSourceInfo" map must hold a SourceType equal to
        /// this type's name and an ActionData equal to actionData. A missing entry reads as null,
        /// and a missing map returns false.
        /// </summary>
        public static bool IsRecentChannel(SourceType sourceType, string actionData)
        {
            if (sourceType != SourceType.DTV)
                return false;

            var recentSourceInfo = Vdb.GetInstance().DataCustomKey("RecentSourceInfo") as Dictionary<string, string>;
            if (recentSourceInfo != null)
            {
                recentSourceInfo.TryGetValue("SourceType", out var sType);
                recentSourceInfo.TryGetValue("ActionData", out var action_data);
                if (sType == sourceType.ToString() && action_data == actionData)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                FSLogger.InfoC("VDB LastWatchedCh returned null");
                return false;
            }
        }

        /// <summary>
        /// Cached insecure channel support flag; null means not read yet.
        /// </summary>
        private static bool? isInsecureChannelSupport = null;
        /// <summary>
        /// Read once and cached. If the read throws, true is returned uncached.
        /// </summary>
        public static bool IsInsecureChannelSupport
        {
            get
            {
                if (isInsecureChannelSupport == null)
                {
                    try
                    {
                        var isSuported = system_info.GetCustomBoolean("com.quavilor/featureconf/tvviewer.insecure_channel_support");
                        FSLogger.DebugC("[insecure_channel_support|%s1]", isSuported ? "T" : "F");

                        isInsecureChannelSupport = isSuported;
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[IsInsecureChannelSupport] - %s1", e.Message);
                        return true;
                    }
                }

                return isInsecureChannelSupport.Value;
            }
        }

        /// <summary>
        /// Cached picture-in-guide autoplay flag; null means not read yet.
        /// </summary>
        private static bool? isPIGAutoPlaySupport = null;
        /// <summary>
        /// Read once and cached. If the read throws, true is returned uncached, so a failing read
        /// keeps the feature on.
        /// </summary>
        public static bool IsPIGAutoPlaySupport
        {
            get
            {
                if (isPIGAutoPlaySupport == null)
                {
                    try
                    {
                        var isSuported = system_info.GetCustomBoolean("com.quavilor/featureconf/eden.pig_autoplay_support");
                        FSLogger.DebugC("[pig_autoplay_support|%s1]", isSuported ? "T" : "F");

                        isPIGAutoPlaySupport = isSuported;
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[IsPIGAutoPlaySupport] - %s1", e.Message);
                        return true;
                    }
                }

                return isPIGAutoPlaySupport.Value;
            }
        }

        /// <summary>
        /// Cached visual controller support flag; null means not read yet.
        /// </summary>
        private static bool? isVisualControllerSupported = null;
        /// <summary>
        /// Read once and cached. Unlike the other feature flags, a failed read returns false,
        /// uncached. IsCurrentFullScreen reads FSSystemProperty.IsVisualControllerSupport, not this
        /// property.
        /// </summary>
        public static bool IsVisualControllerSupported
        {
            get
            {
                if (isVisualControllerSupported == null)
                {
                    try
                    {
                        var isSupported = system_info.GetCustomBoolean("com.quavilor/featureconf/multiview.visual_controller_support");
                        FSLogger.DebugC("[multiview.visual_controller_support|%s1]", isSupported ? "T" : "F");

                        isVisualControllerSupported = isSupported;
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[multiview.visual_controller_support] - %s1", e.Message);
                        return false;
                    }
                }

                return isVisualControllerSupported.Value;
            }
        }
    }
}
