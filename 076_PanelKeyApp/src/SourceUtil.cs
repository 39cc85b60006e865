/*
 * Keeps a list of connected input sources, ordered by a fixed legacy source order, and cycles the
 * TV to the next one on request. UpdateAvailableSource refills the shared availableSource list
 * from the platform source list. SwitchSource reads the current source, picks the entry after it
 * with wrap-around, and passes it to SetSource. SetSource resolves a display name and launches the
 * viewer application with that choice in its extra data. SwitchSource only sees sources gathered
 * by the last UpdateAvailableSource call, so that call must come first.
 */
using System;
using System.Collections.Generic;
using Tizen;
using Tizen.Applications;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.System.Mbr;
using Tizen.TV.Service.SourceList;

namespace PanelKeyApp
{
    class SourceUtil
    {
        /// <summary>
        /// Decides both which source types are eligible and the order in which SwitchSource cycles
        /// through them.
        /// </summary>
        private readonly List<Source> legacySource = null;
        /// <summary>
        /// The same list object is cleared and refilled on each update, never replaced.
        /// </summary>
        private readonly List<SourceItem> availableSource = new List<SourceItem>();
        /// <summary>
        /// Fallback display names for items with neither an edit name nor a detected name.
        /// </summary>
        private readonly Dictionary<Source, string> sourceNameMap = null;

        private static SourceUtil instance = null;
        private SourceUtil()
        {
            Logger.Info("SourceUtil construct");
            legacySource = new List<Source>() {
            Source.Satellite, Source.InputMode_DO_NOT_USE, Source.HDMI4,
            Source.HDMI5, Source.HDMI6, Source.Composite_AV1,
            Source.Composite_AV2, Source.Composite_AV3, Source.Component1,
            Source.Component2, Source.Component3, Source.Anynet_Plus,
            Source.S_video1, Source.S_video2, Source.S_video3,
            Source.HDMI1, Source.HDMI2, Source.HDMI3,
            Source.ARC1, Source.ARC2, Source.ARC3,
            Source.PC1, Source.PC2, Source.PC3};

            // Values are chosen from SystemConfig once, when the instance is built. For example,
            // Composite_AV1 maps to UID_SOURCE_AV when there is exactly one AV input, and to
            // SID_AV1 otherwise. InputMode_DO_NOT_USE maps to an empty string unless the HDMI
            // count is 1. Types in legacySource with no entry here (HDMI4 to HDMI6, Anynet_Plus)
            // get no default name.
            sourceNameMap = new Dictionary<Source, string>() {
            { Source.Satellite, SystemConfig.IsMicroLEDSupport ? PanelKeyAppTextResource.Resources.TV_SID_MLED_CAOCT_NON_MICRO_LED : PanelKeyAppTextResource.Resources.COM_SID_TV },
            { Source.InputMode_DO_NOT_USE, SystemConfig.SourceNumOfHDMI == 1 ? PanelKeyAppTextResource.Resources.UID_SOURCE_HDMI : "" },
            { Source.Composite_AV1, SystemConfig.SourceNumOfAV == 1 ? PanelKeyAppTextResource.Resources.UID_SOURCE_AV : PanelKeyAppTextResource.Resources.SID_AV1 },
            { Source.Composite_AV2, PanelKeyAppTextResource.Resources.SID_AV2},
            { Source.Composite_AV3, PanelKeyAppTextResource.Resources.SID_AV3 },
            { Source.Component1, SystemConfig.SourceNumOfCOMP == 1 ? PanelKeyAppTextResource.Resources.UID_SOURCE_COMPONENT : PanelKeyAppTextResource.Resources.SID_COMPONENT1 },
            { Source.Component2, PanelKeyAppTextResource.Resources.SID_COMPONENT2 },
            { Source.Component3, PanelKeyAppTextResource.Resources.UID_SOURCE_COMPONENT },
            { Source.S_video1, PanelKeyAppTextResource.Resources.SID_S_VIDEO1},
            { Source.S_video2, PanelKeyAppTextResource.Resources.SID_S_VIDEO2},
            { Source.S_video3, PanelKeyAppTextResource.Resources.SID_S_VIDEO},
            { Source.HDMI1, PanelKeyAppTextResource.Resources.SID_DVI },
            { Source.HDMI2, PanelKeyAppTextResource.Resources.SID_DVI },
            { Source.HDMI3, PanelKeyAppTextResource.Resources.SID_DVI },
            { Source.ARC1, PanelKeyAppTextResource.Resources.TV_SID_SCART_1 },
            { Source.ARC2, PanelKeyAppTextResource.Resources.TV_SID_SCART_2 },
            { Source.ARC3, PanelKeyAppTextResource.Resources.TV_SID_SCART_3 },
            { Source.PC1, PanelKeyAppTextResource.Resources.SID_PC},
            { Source.PC2, PanelKeyAppTextResource.Resources.SID_PC},
            { Source.PC3, PanelKeyAppTextResource.Resources.SID_PC} };
        }
        ~SourceUtil()
        {
            // Only logs; there is nothing to release.
            Logger.Info("SourceUtil destruct");
        }

        public static SourceUtil Instance
        {
            get
            {
                // Built on the first read of Instance and reused afterwards.
                if (instance == null)
                {
                    instance = new SourceUtil();
                }
                return instance;
            }
        }

        public void UpdateAvailableSource()
        {
            int cnt = 0;
            List<SourceItem> connectedSourceList = new List<SourceItem>();

            List<SourceItem> TotalSourceList;
            // Returns every known source, connected or not.
            SourceList.GetSourceList(out TotalSourceList);

            foreach (var item in TotalSourceList)
            {
                // Only connected items are kept, and cnt numbers only those logged items.
                if (item.connectionState)
                {
                    Logger.Info(string.Format("{0} SourceType:{1} DeviceName:{2} EditName:{3}", cnt++, item.sourceType.ToString(), item.detectedName, item.editName));
                    Logger.Info("Icon Path:" + item.iconPath);
                    Logger.Info(string.Format("bConnected:{0} sourcePowerState:{1} nMbrActivityIndex:{2}", item.connectionState, item.powerState, item.mbrActivityIndex));
                    Logger.Info(Environment.NewLine);
                    connectedSourceList.Add(item);
                }
            }
            // Cleared only after the platform list is read, so earlier results are discarded on
            // every refresh.
            availableSource.Clear();

            // Looping over legacySource on the outside makes the result follow legacySource order,
            // not the platform order. Connected types missing from legacySource are dropped.
            // Several connected items of one type are all added, next to each other.
            foreach (var item in legacySource)
            {
                foreach (var con in connectedSourceList)
                {
                    if (con.sourceType == ((int)item))
                    {
                        Logger.Info("Add Available Source -> SourceType:" + con.sourceType + " DeviceName:" + con.detectedName + " EditName:" + con.editName);
                        availableSource.Add(con);
                    }
                }
            }
        }

        public void SwitchSource()
        {
            // Remains None if the query below fails.
            Source currentSrc = Source.None;
            try
            {
                int retValue = 0;
                using (var service = TVServiceAPI.Instance().CreateSourceControl(Profile.TV, 0))
                {
                    retValue = service.GetCurrentSourceInfo(ref currentSrc);
                }
                // Any result other than 1 counts as failure. The exception is caught below,
                // logged, and the method returns without switching.
                if (retValue != 1)
                {
                    throw new InvalidOperationException(string.Format("Cannot get current source type from GetCurrentSourceInfo!!! result : {0}", retValue));
                }
                Logger.Error("Current source is: " + currentSrc.ToString());
            }
            catch (Exception ex)
            {
                Logger.Error("Exception: " + ex.Message);
                return;
            }
            // If the current source is not in the list, nextIdx stays 0 and the first available
            // source is chosen.
            int nextIdx = 0;
            for (int i = 0; i < availableSource.Count; i++)
            {
                if (availableSource[i].sourceType == (int)currentSrc)
                {
                    nextIdx = i + 1;
                    Logger.Error(string.Format("next src Idx:{0}, src count {1}", nextIdx, availableSource.Count));
                    // Wrap-around: with three sources and the current one at index 2, nextIdx 3
                    // becomes 0.
                    if (nextIdx == availableSource.Count)
                    {
                        nextIdx = 0;
                    }
                    // True only when a single source is available. Then i is 0, and nextIdx goes
                    // from 1 and wraps to 0, so an alert is shown for 3 instead of relaunching the
                    // same source.
                    if (nextIdx == i)
                    {
                        SystemConfig.PopupSystemAlert("unavailable", 3);
                        return;
                    }
                    break;
                }
            }
            // An empty list, for example before any UpdateAvailableSource call, leaves the loop
            // above unrun and ends here.
            if (availableSource.Count == 0)
            {
                Logger.Error("No available source to switch to");
                return;
            }
            Logger.Error(string.Format("Set to Source Idx -> {0}", nextIdx));
            SetSource(availableSource[nextIdx]);
        }

        private void SetSource(SourceItem srcItem)
        {
            AppControl appControl = new AppControl();
            appControl.Operation = "http://tizen.org/appcontrol/operation/default";
            appControl.ApplicationId = "org.tizen.tv-viewer";

            Source deviceInputSourceType = (Source)srcItem.sourceType;
            // Empty when the type has no entry in sourceNameMap.
            string defaultDetectedName = sourceNameMap.ContainsKey(deviceInputSourceType) ? sourceNameMap[deviceInputSourceType] : "";

            // A user edit name takes precedence over the detected device name.
            string detected_name = srcItem.editName != "" ? srcItem.editName : srcItem.detectedName;
            Logger.Error("1. detectName -> " + detected_name);
            if (detected_name == "")
            {
                detected_name = defaultDetectedName;
                Logger.Error("2. detectName -> " + detected_name);
            }
            // Still empty when the map has no entry or maps to an empty string. CheckUseSourceName
            // then picks between leaving the name empty and using the unknown-name text.
            if (detected_name == "")
            {
                detected_name = SystemConfig.CheckUseSourceName ? "" : PanelKeyAppTextResource.Resources.COM_SID_UNKNOWN_KR_NAME;
                Logger.Error("3. detectName -> " + detected_name);
            }
            Logger.Error("4. detectName -> " + detected_name);

            // The activity index is set before the launch request is sent.
            Mbr.SetActivityIndex((MbrActivityIndex)srcItem.mbrActivityIndex);
            // Every value is passed as a string under keys read by the launched viewer
            // application.
            appControl.ExtraData?.Add("change_source", srcItem.sourceType.ToString());
            appControl.ExtraData?.Add("sourceName", detected_name);
            appControl.ExtraData?.Add("sourceIcon", srcItem.iconPath.ToString());
            appControl.ExtraData?.Add("mbrIndex", srcItem.mbrActivityIndex.ToString());
            appControl.ExtraData?.Add("__K_EX_LAUNCH_REQUESTOR", "user");
            AppControl.SendLaunchRequest(appControl);

            Logger.Info("[Source Changed] Source Type " + srcItem.sourceType.ToString());
            Logger.Info("[Source Changed] Device name " + detected_name);
            Logger.Info("[Source Changed] sourceIcon " + srcItem.iconPath.ToString());
            Logger.Info("[Source Changed] nMbrActivityIndex " + srcItem.mbrActivityIndex.ToString());
            Logger.Info(Environment.NewLine);
        }
    }
}
