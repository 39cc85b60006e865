/*
 * Builds and edits channel lists kept by ContextAwareManager. GetContextAwareChannels sets a
 * source and a consent-based model on the manager, reads the manager's JSON channel list into
 * ContextAwareResult and ContextAwareChannel objects, and keeps only the entries whose Source
 * string maps to the requested extended source type. GetContextAwareSourceType turns a TV
 * SourceType into the manager's source and extended-source enums, asking TV service navigation for
 * the antenna mode when the source is the tuner. OnRmvMostChannel removes one channel using the
 * static CurrSrcExtType, so that property must be assigned before removals.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.ContextAware;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class MostChannelList
    {
        public static List<ContextAwareChannel> GetMostRecentList(Source source)
        {
            return null;
        }

        public static IntPtr handle = IntPtr.Zero;

        /// <summary>
        /// Removes the major/minor channel under whatever extended source type CurrSrcExtType holds
        /// at call time. Manager failures are logged and swallowed, so callers cannot tell whether
        /// the removal happened.
        /// </summary>
        public static void OnRmvMostChannel(int major, int minor)
        {
            CommLogger.Error(string.Format("OnRmvMostChannel {0}, {1}, {2}", major, minor, CurrSrcExtType));

            try
            {
                ContextAwareManager.RemoveChannelFromList(major, minor, CurrSrcExtType);
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message ?? "");
            }
        }

        /// <summary>
        /// Opens service navigation on the front-end tuner that StateManager reports and fills a
        /// fresh TvMode from it. If navigation can't be created, or any call throws, the method
        /// returns the antennaMode a new TvMode starts with. The using block disposes the
        /// navigation object on the early return too.
        /// </summary>
        private static Tizen.TV.Broadcast.TVService.Types.AntennaMode GetAntennaMode()
        {
            TvMode tvMode = new TvMode();
            try
            {
                using (IServiceNavigation serviceNavi = Tizen.TV.Broadcast.TVService.TVServiceAPI.Instance().CreateServiceNavigation(Profile.TV, StateManager.Instance.FrontendTunerID))
                {
                    if (serviceNavi == null)
                    {
                        return tvMode.antennaMode;
                    }

                    serviceNavi.GetTvMode(tvMode);
                }
            }
            catch (Exception e)
            {
                CommLogger.Error("Can't determine current source is TVPlus / RF. " + e.Message);
            }
            CommLogger.Error(string.Format("AntennaMode [{0}]", tvMode.antennaMode));
            return tvMode.antennaMode;
        }

        /// <summary>
        /// Extended source type that OnRmvMostChannel passes to the manager. It holds the enum's
        /// default value until assigned.
        /// </summary>
        public static ContextAwareSrcExtType CurrSrcExtType { get; set; }

        /// <summary>
        /// Every branch assigns both out values. The tuner is CA_SRC_TYPE_TV, HDMI1 to HDMI4 are
        /// CA_SRC_TYPE_EXT, and every other source falls through to CA_SRC_TYPE_COMP with a cable
        /// extended type.
        /// </summary>
        private static void GetContextAwareSourceType(SourceType source, out ContextAwareSrcType caSrcType, out ContextAwareSrcExtType caExtSrcType)
        {
            switch (source)
            {
                case SourceType.TV:
                    caSrcType = ContextAwareSrcType.CA_SRC_TYPE_TV;
                    {
                        Tizen.TV.Broadcast.TVService.Types.AntennaMode antennaMode = GetAntennaMode();

                        // Antenna modes other than terrestrial, cable or satellite map to cable,
                        // the same as the cable case.
                        switch (antennaMode)
                        {
                            case Tizen.TV.Broadcast.TVService.Types.AntennaMode.Terrestrial:
                                caExtSrcType = ContextAwareSrcExtType.CA_SRC_EXTTYPE_AIR;
                                break;
                            case Tizen.TV.Broadcast.TVService.Types.AntennaMode.Cable:
                                caExtSrcType = ContextAwareSrcExtType.CA_SRC_EXTTYPE_CABLE;
                                break;
                            case Tizen.TV.Broadcast.TVService.Types.AntennaMode.Satellite:
                                caExtSrcType = ContextAwareSrcExtType.CA_SRC_EXTTYPE_SATELLITE;
                                break;
                            default:
                                caExtSrcType = ContextAwareSrcExtType.CA_SRC_EXTTYPE_CABLE;
                                break;
                        }
                    }

                    break;
                case SourceType.HDMI1:
                case SourceType.HDMI2:
                case SourceType.HDMI3:
                case SourceType.HDMI4:
                    caSrcType = ContextAwareSrcType.CA_SRC_TYPE_EXT;
                    // Offsets from HDMI1 in one enum to the other, so both enums must list HDMI1
                    // to HDMI4 consecutively. Example: HDMI3 gives source - HDMI1 = 2, so the
                    // result is CA_SRC_EXTTYPE_HDMI1 + 2.
                    caExtSrcType = ContextAwareSrcExtType.CA_SRC_EXTTYPE_HDMI1 + (int)(source - SourceType.HDMI1);
                    break;
                default:
                    caSrcType = ContextAwareSrcType.CA_SRC_TYPE_COMP;
                    caExtSrcType = ContextAwareSrcExtType.CA_SRC_EXTTYPE_CABLE;
                    break;
            }
        }
        /// <summary>
        /// The match is case-insensitive through ToUpperInvariant, so "hdmi2" and "HDMI2" both give
        /// HDMI2. Any unrecognised string maps to AIR. A null string throws here, and inside
        /// GetContextAwareChannels the outer catch turns that into a null result.
        /// </summary>
        private static ContextAwareSrcExtType GetSourceExtType(string sourceExt)
        {
            switch (sourceExt.ToUpperInvariant())
            {
                case "AIR":
                    return ContextAwareSrcExtType.CA_SRC_EXTTYPE_AIR;
                case "CABLE":
                    return ContextAwareSrcExtType.CA_SRC_EXTTYPE_CABLE;
                case "SATELLITE":
                    return ContextAwareSrcExtType.CA_SRC_EXTTYPE_SATELLITE;
                case "HDMI1":
                    return ContextAwareSrcExtType.CA_SRC_EXTTYPE_HDMI1;
                case "HDMI2":
                    return ContextAwareSrcExtType.CA_SRC_EXTTYPE_HDMI2;
                case "HDMI3":
                    return ContextAwareSrcExtType.CA_SRC_EXTTYPE_HDMI3;
                case "HDMI4":
                    return ContextAwareSrcExtType.CA_SRC_EXTTYPE_HDMI4;
                default:
                    return ContextAwareSrcExtType.CA_SRC_EXTTYPE_AIR;
            }
        }

        public static void OnSubscribeCallback(string Subject, string EventData, IntPtr UserData)
        {
            CommLogger.Error("OnSubscribe : Subject(" + Subject + ") EventData(" + EventData + ")");
        }

        /// <summary>
        /// Returns an empty list when the manager reply has no usable result. It returns null when
        /// anything throws, so callers must handle both outcomes.
        /// </summary>
        private static List<ContextAwareChannel> GetContextAwareChannels(ContextAwareSrcType srcType, ContextAwareSrcExtType extSrcType, ContextAwareModelType modelType)
        {
            CommLogger.Info(string.Format("Try to get Channel List [{0} - {1} - {2})",srcType,extSrcType,modelType));

            List<ContextAwareChannel> chList = new List<ContextAwareChannel>();

            try
            {
                int cnt = 0;
                String jsonStr = null;

                // The modelType argument is replaced here by a value chosen from
                // EnviromentCheck.GetDisAgreement(). The argument only shows up in the first log
                // line.
                if (EnviromentCheck.GetDisAgreement())
                {
                    modelType = ContextAwareModelType.CA_MODEL_TYPE_NO_AGREEMENT;
                }
                else
                {
                    modelType = ContextAwareModelType.CA_MODEL_TYPE_AGREEMENT;
                }

                CommLogger.Error(string.Format("Current Model Type: {0}", modelType));

                // The source and model must be set before GetChannelList, because the list the
                // manager returns follows that setting.
                ContextAwareManager.SetSourceAndModel(srcType, modelType);
           
                ContextAwareManager.GetChannelList(out jsonStr, ref cnt);
                CommLogger.Info(jsonStr);
                CommLogger.Debug("- [Channel Count] : " + cnt);

                // With NullValueHandling.Ignore, JSON nulls leave the field initialisers in place.
                // For example, a null minor keeps ChMinor at -1.
                JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                ContextAwareResult contextAwareResult = JsonConvert.DeserializeObject<ContextAwareResult>(jsonStr, settings);

                if (contextAwareResult == null)
                {
                    return chList;
                }

                // A reply that has no Status is treated like a missing reply and yields an empty
                // list.
                if (contextAwareResult.Status == null)
                {
                    CommLogger.Error("contextAwareResult.Status is null");
                    return chList;
                }

                CommLogger.Debug("- [Model] : " + contextAwareResult.Model);
                CommLogger.Debug("- [Status] : " + contextAwareResult.Status);

                // A Status of exactly "Error" (the comparison is case-sensitive) or a missing
                // ChList gives an empty list.
                if (contextAwareResult.ChList != null && !contextAwareResult.Status.Equals("Error"))
                {
                    foreach (ContextAwareChannel data in contextAwareResult.ChList)
                    {
                        // ChMajor starts at 0, so an entry with no major number in the JSON is
                        // skipped along with entries that really carry 0.
                        if (data.ChMajor == 0)
                        {
                            CommLogger.Info("Invalid Major! " + JsonConvert.SerializeObject(data));
                            continue;
                        }

                        ContextAwareSrcExtType theType = GetSourceExtType(data.Source);
                        CommLogger.Debug(string.Format("[{0} / {1} / {2}] {3} == {4} ? {5}", data.ServiceID, data.Source, data.IconUrl, theType, extSrcType, theType == extSrcType));
                        // Example: Source "hdmi2" is kept when extSrcType is HDMI2. An unknown
                        // Source such as "FOO" maps to AIR, so it is kept whenever AIR is
                        // requested.
                        if (theType == extSrcType)
                        {
                            chList.Add(data);
                        }
                    }
                }
                return chList;
            }
            catch (Exception e)
            {
                // InvalidOperationException is logged only at debug level. Every exception path
                // returns null rather than the partly filled list.
                if (e is System.InvalidOperationException)
                {
                    CommLogger.Debug("FAILED to get Channel List.");
                }
                else
                {
                    CommLogger.Error(e.Message);
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Target of the manager's JSON. Fields are bound by name, and any field missing from the JSON
    /// stays null.
    /// </summary>
    public class ContextAwareResult
    {
        public List<ContextAwareChannel> ChList = null;
        public string Model = null;
        public string Status = null;
    }

    /// <summary>
    /// One channel entry from the manager's JSON. ChMajor 0 marks an entry that
    /// GetContextAwareChannels rejects, and ChMinor -1 is kept when the JSON gives no minor.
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
        public string IconUrl = null;
    }

}
