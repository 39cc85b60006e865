/*
 * Reads the context-aware "most watched" channel list and removes entries from it.
 * GetContextAwareChannels sets the source and model type, fetches the list as JSON, deserializes
 * it into ContextAwareResult and keeps only channels whose source text maps to the requested
 * extended source type. Removal uses the shared static CurrSrcExtType, so that property must name
 * the right source before OnRmvMostChannel is called. GetContextAwareSourceType turns a TV source,
 * using the current antenna mode, or an HDMI input into the context-aware source pair.
 */
using System;
using System.Collections.Generic;

using Tizen;
using Tizen.TV.ContextAware;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.Hybridcast.Types;
using Newtonsoft.Json;

using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Hybridcast.Live;
using ST = Tizen.TV.Broadcast.TVService.Types;

namespace Com.Quavilor.TV.VirtualRemote
{
    class MostChannelList
    {
        /// <summary>
        /// Shared extended source type used when removing channels; starts as AIR until a caller
        /// changes it.
        /// </summary>
        public static ContextAwareSrcExtType CurrSrcExtType { get; set; } = ContextAwareSrcExtType.AIR;
        public static IntPtr handle;

        public static List<ContextAwareChannel> GetMostRecentList(ST.Source source)
        {
            return null;
        }

        /// <summary>
        /// Exceptions from the context-aware manager are logged and swallowed, so the caller gets
        /// no sign that the removal failed.
        /// </summary>
        public static void OnRmvMostChannel(int major, int minor)
        {
            CommLogger.Error($"OnRmvMostChannel {major}, {minor}, {CurrSrcExtType}", CommLogger.GetFileName(), CommLogger.GetMethodName(),CommLogger.GetLineNumber());
            try
            {
                ContextAwareManager.RemoveChannelFromList(major, minor, CurrSrcExtType);
            }
            catch (Exception ex)
            {
                CommLogger.Error(ex.Message.ToString(), CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
            }
        }

        /// <summary>
        /// Reads the antenna mode from the main-profile navigation. If the navigation call throws,
        /// the value from a default-constructed TvMode is returned instead.
        /// </summary>
        private static ST.AntennaMode GetAntennaMode()
        {
            var current_tvmode = new ST.TvMode();
            try
            {
                using (IServiceNavigation navi = TVServiceAPI.Instance().CreateServiceNavigation(Profile.Main, 0))
                {
                    if (navi != null) navi.GetTvMode(current_tvmode);
                }
            }
            catch (Exception ex)
            {
                CommLogger.Error("Can't determine current source is TVPlus / RF. " + ex.Message, CommLogger.GetFileName(),
                CommLogger.GetMethodName(),CommLogger.GetLineNumber());
            }
            CommLogger.Error($"AntennaMode [{current_tvmode.antennaMode}]", CommLogger.GetFileName(),
                    CommLogger.GetMethodName(), CommLogger.GetLineNumber());
            return current_tvmode.antennaMode;
        }

        private static void GetContextAwareSourceType(SourceType source, out ContextAwareSrcType caSrcType, out ContextAwareSrcExtType caExtSrcType)
        {
            ST.AntennaMode antennaMode;

            switch ((SourceType)source)
            {
                case SourceType.TV:
                    caSrcType = ContextAwareSrcType.TV;
                    antennaMode = MostChannelList.GetAntennaMode();
                    // An unrecognised antenna mode is treated as CABLE.
                    switch (antennaMode)
                    {
                        case ST.AntennaMode.Air:
                            caExtSrcType = ContextAwareSrcExtType.AIR;
                            break;
                        case ST.AntennaMode.CABLE:
                            caExtSrcType = ContextAwareSrcExtType.CABLE;
                            break;
                        case ST.AntennaMode.Satellite:
                            caExtSrcType = ContextAwareSrcExtType.SATELLITE;
                            break;
                        default:
                            caExtSrcType = ContextAwareSrcExtType.CABLE;
                            break;
                    }

                    break;

                case SourceType.HDMI1:
                case SourceType.HDMI2:
                case SourceType.HDMI3:
                case SourceType.HDMI4:
                    caSrcType = ContextAwareSrcType.SrcTypeSTB;
                    // Depends on HDMI1 to HDMI4 being consecutive and in the same order in both
                    // enums: HDMI3 is HDMI1 + 2 and maps to ContextAwareSrcExtType.HDMI1 + 2.
                    caExtSrcType = ContextAwareSrcExtType.HDMI1 + ((SourceType)source - SourceType.HDMI1);
                    break;

                default:
                    caSrcType = ContextAwareSrcType.APP;
                    caExtSrcType = ContextAwareSrcExtType.CABLE;
                    break;
            }
        }

        /// <summary>
        /// Matches the JSON source text without regard to case by upper-casing it first; an unknown
        /// value falls back to AIR. A null source throws here, which the caller's catch turns into
        /// a null result.
        /// </summary>
        private static ContextAwareSrcExtType GetSourceExtType(string sourceExt)
        {
            string lowerCaseSourceElements = sourceExt.ToUpperInvariant();

            switch (lowerCaseSourceElements)
            {
                case "AIR":
                    return ContextAwareSrcExtType.AIR;
                case "CABLE":
                    return ContextAwareSrcExtType.CABLE;
                case "SATELLITE":
                    return ContextAwareSrcExtType.SATELLITE;
                case "HDMI1":
                    return ContextAwareSrcExtType.HDMI1;
                case "HDMI2":
                    return ContextAwareSrcExtType.HDMI2;
                case "HDMI3":
                    return ContextAwareSrcExtType.HDMI3;
                case "HDMI4":
                    return ContextAwareSrcExtType.HDMI4;
            }

            return ContextAwareSrcExtType.AIR;
        }

        public static void OnSubscribeCallback(string Subject, string EventData, IntPtr UserData)
        {
            CommLogger.Error("OnSubscribe : Subject(" + Subject + ") EventData(" + EventData + ")", CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
        }

        /// <summary>
        /// Returns the matching channels, an empty list when the JSON has no usable status or list,
        /// or null when any step throws, so callers can tell a failure from an empty result.
        /// </summary>
        static List<ContextAwareChannel> GetContextAwareChannels(ContextAwareSrcType srcType, ContextAwareSrcExtType extSrcType, ContextAwareModelType modelType)
        {
            CommLogger.Info(String.Format("Try to get Channel List [{0} - {1} - {2})", srcType, extSrcType, modelType), CommLogger.GetFileName(),
                                                CommLogger.GetMethodName(), CommLogger.GetLineNumber());
            List<ContextAwareChannel> contextAwareChannel = new List<ContextAwareChannel>();

            try
            {
                int count = 0;
                string channelList = null;

                // The modelType argument is always replaced: DIRECT_VIEW when GetDisAgreement is
                // true, otherwise NONE.
                if (CheckApi.GetDisAgreement()) {
                    modelType = ContextAwareModelType.DIRECT_VIEW;
                } else {
                    modelType = ContextAwareModelType.NONE;
                }

                CommLogger.Error($"Current Model Type: {modelType}",
                    CommLogger.GetFileName(),CommLogger.GetMethodName(), CommLogger.GetLineNumber());

                // The source and model must be set before GetChannelList, which reads the list for
                // that selection.
                ContextAwareManager.SetSourceAndModel(srcType, modelType);

                /* Get */
                ContextAwareManager.GetChannelList(out channelList, ref count);
                CommLogger.Info(channelList, CommLogger.GetFileName(),CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                CommLogger.Debug("- [Channel Count] : " + count, CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());

                JsonSerializerSettings settings = new JsonSerializerSettings
                {
                    NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
                };

                var contextAwareResult = JsonConvert.DeserializeObject<ContextAwareResult>(channelList, settings);

                if (contextAwareResult == null){
                    return contextAwareChannel;
                }

                if (contextAwareResult.Status == null)
                {
                    CommLogger.Error("contextAwareResult.Status is null",
                        CommLogger.GetFileName(),CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                    return contextAwareChannel;
                }
                else
                {
                    CommLogger.Debug("- [Model] : " + contextAwareResult.Model, CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                    CommLogger.Debug("- [Status] : " + contextAwareResult.Status, CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                }

                // A Status of exactly "Error" (case-sensitive) or a missing ChList yields an empty
                // list.
                if ((contextAwareResult.ChList != null) && (contextAwareResult.Status.Equals("Error") != true))
                {
                    foreach (ContextAwareChannel chdata in contextAwareResult.ChList)
                    {
                        // Entries with major 0 are skipped as invalid.
                        if (chdata.ChMajor == 0)
                        {
                            CommLogger.Info("Invalid Major! " + JsonConvert.SerializeObject(chdata), CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                            continue;
                        }

                        ContextAwareSrcExtType gottenExtSrcType = GetSourceExtType(chdata.Source);
                        CommLogger.Debug($"[{chdata.ServiceID} / {chdata.Source} / {chdata.IconUrl}] {gottenExtSrcType} == {extSrcType} ? {(gottenExtSrcType == extSrcType)}",
                                            CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                        // For example, when AIR is requested, an entry with Source "cable" maps to
                        // CABLE and is dropped.
                        if (gottenExtSrcType == extSrcType)
                            contextAwareChannel.Add(chdata);
                    }
                }

                return contextAwareChannel;
            }
            catch (Exception ex)
            {
                if (ex is InvalidOperationException)
                {
                    CommLogger.Debug("FAILED to get Channel List.", CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                }
                else
                {
                    CommLogger.Error(ex.Message, CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Shape of the JSON returned by the context-aware manager; Json.NET fills these public fields
    /// by name.
    /// </summary>
    public class ContextAwareResult
    {
        public List<ContextAwareChannel> ChList = null;
        public string Model = null;
        public string Status = null;
    }

    public class ContextAwareChannel
    {
        public int ChMajor;
        /// <summary>
        /// With NullValueHandling.Ignore, a missing or null minor in the JSON leaves this at -1.
        /// </summary>
        public int ChMinor = -1;
        public string ChName = null;
        public int IsDigital;
        public string ServiceID = null;
        public string Source = null;
        public string SrcType = null;
        public string IconUrl = null;
    }
}
