/*
 * Keeps an ordered list of selectable input sources and cycles the main screen through them.
 * PrepareSourceData rebuilds the list and finds the source now on screen in it.
 * CanSwitchToNextSource and SwitchToNextSource depend on the index it stores, so PrepareSourceData
 * must run before them. A switch moves the index forward with wraparound, makes a power sync call,
 * and sends a launch request to a viewer application with the item's details as extra data. The
 * IsPCSource, IsExternalSource and IsDPSource queries ask the TV service for the current source on
 * each call and do not use the stored list.
 */
using System;
using System.Collections.Generic;
using PanelKeyApp.Core.Infrastructures;

namespace PanelKeyApp.TizenTV.Infrastructures
{
    public class TizenTVSourceManager : ISourceManager
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Filled only by LoadSourceList. Order matters because switching walks it by index: first
        /// the optional item from AddTVPlusSource, then the platform items in legacySource order.
        /// </summary>
        private readonly List<Tizen.TV.Service.SourceList.SourceItem> _sourceList = new List<Tizen.TV.Service.SourceList.SourceItem>();
        /// <summary>
        /// Position of the current source in _sourceList. It is -1 before PrepareSourceData runs or
        /// when the current source is not in the list, and -1 blocks switching.
        /// </summary>
        private int _currIndex = -1;

        public TizenTVSourceManager(ILogger logger)
        {
            _logger = logger;
        }

        public void PrepareSourceData()
        {
            LoadSourceList();
            // MAX is only a starting value. It is passed by ref so GetCurrentSource can replace it
            // with the source the service reports.
            var currTVSrc = Tizen.TV.Broadcast.TVService.Types.Source.MAX;
            GetCurrentSource(ref currTVSrc);
            _currIndex = GetCurrentSourceIndex(_sourceList, currTVSrc);
            _logger.Info($"currIndex: {_currIndex}");
        }

        public bool CanSwitchToNextSource()
        {
            _logger.Info($"count: {_sourceList.Count}, currIndex:{_currIndex}");
            // Switching needs at least two entries and a known position. With a single entry the
            // modulo step would only select the same item again.
            return _sourceList.Count > 1 && _currIndex >= 0;
        }

        public void SwitchToNextSource()
        {
            if (_sourceList.Count <= 1)
                return;

            if (_currIndex < 0)
                return;

            // Wraps back to the first entry: with 3 sources and index 2, (2 + 1) % 3 gives 0. The
            // index moves before the launch request is sent, so the next call starts from the new
            // position whatever the launch does.
            _currIndex = (_currIndex + 1) % _sourceList.Count;
            var nextItem = _sourceList[_currIndex];
            _logger.Info($"power sync, switch to {nextItem.sourceType}");
            // The power sync call gets the chosen item's raw sourceType before SetSource sends the
            // viewer launch request.
            Tizen.TV.System.Mbr.Mbr.Powersync(nextItem.sourceType);

            SetSource(nextItem);
        }


        private string GetSourceName(Tizen.TV.Service.SourceList.SourceItem srcItem)
        {
            // An edited name wins. If editName is null or empty, detectedName is used instead, and
            // that value may itself be empty.
            var sourceName = String.IsNullOrEmpty(srcItem.editName) ? srcItem.detectedName : srcItem.editName;
            _logger.Error("sourceName -> " + sourceName);

            return sourceName;
        }

        /// <summary>
        /// Sets the MBR activity index from the item first, then copies the item's fields into the
        /// request's extra data as strings and sends one launch request.
        /// </summary>
        private void SetSource(Tizen.TV.Service.SourceList.SourceItem srcItem)
        {
            Tizen.Applications.AppControl appControlData = new Tizen.Applications.AppControl()
            {
                ApplicationId = "org.tizen.tv-viewer",
                Operation = "http://tizen.org/appcontrol/operation/default",
            };

            Tizen.TV.System.Mbr.Mbr.SetActivityIndex((Tizen.TV.System.Mbr.MbrActivityIndex)srcItem.mbrActivityIndex);
            // The ?. operator skips each Add when ExtraData is null, so the request can still be
            // sent with no extra data.
            appControlData.ExtraData?.Add("change_source", srcItem.sourceType.ToString());
            _logger.Info("[Source Changed] Source Type " + srcItem.sourceType.ToString());

            string sourceName = GetSourceName(srcItem);
            // The name and icon keys are added only when they are non-empty, so the receiver may
            // get neither. The type, mbrIndex and requestor keys are added without any condition.
            if (!string.IsNullOrEmpty(sourceName))
            {
                appControlData.ExtraData?.Add("sourceName", sourceName);
                _logger.Info("[Source Changed] sourceName " + sourceName);
            }

            if (!string.IsNullOrEmpty(srcItem.iconPath))
            {
                appControlData.ExtraData?.Add("sourceIcon", srcItem.iconPath.ToString());
                _logger.Info("[Source Changed] sourceIcon " + srcItem.iconPath.ToString());
            }

            appControlData.ExtraData?.Add("mbrIndex", srcItem.mbrActivityIndex.ToString());
            _logger.Info("[Source Changed] nMbrActivityIndex " + srcItem.mbrActivityIndex.ToString());
            appControlData.ExtraData?.Add("__K_EX_LAUNCH_REQUESTOR", "user");
            Tizen.Applications.AppControl.SendLaunchRequest(appControlData);

            _logger.Info(Environment.NewLine);
        }

        /// <summary>
        /// Builds an item locally instead of taking it from the platform list, and inserts it at
        /// index 0 so it is the first stop in the switching cycle. LoadSourceList calls this before
        /// appending the platform items, so the insert lands ahead of them.
        /// </summary>
        private void AddTVPlusSource()
        {
            var tvplusItem = new Tizen.TV.Service.SourceList.SourceItem(0, PanelKeyAppTextResource.Resources.COM_TV_SID_QUAVILOR_TV_PLUS
                , " ", "/usr/apps/com.quavilor.tv.theme-resource/shared/res/com.quavilor.tv.coba.source/SOURCE/source_icon_device_quavilortvplus.svg", " ",
                true, 0, -2);

            _logger.Info("Add TV Plus Source to 1st src -> SourceType:" + tvplusItem.sourceType.ToString() +
                    " DetectName:" + tvplusItem.detectedName + " EditName:" + tvplusItem.editName);

            //add to 1st
            _sourceList.Insert(0, tvplusItem);
        }

        /// <remarks>current source legacy service has Source enums</remarks>
        private static readonly List<Tizen.TV.Broadcast.TVService.Types.Source> legacySource = new List<Tizen.TV.Broadcast.TVService.Types.Source>
        {
            Tizen.TV.Broadcast.TVService.Types.Source.DTV1,
            Tizen.TV.Broadcast.TVService.Types.Source.SVIDEO1,
            Tizen.TV.Broadcast.TVService.Types.Source.SVIDEO2,
            Tizen.TV.Broadcast.TVService.Types.Source.SVIDEO3,
            Tizen.TV.Broadcast.TVService.Types.Source.SVIDEO4,
            Tizen.TV.Broadcast.TVService.Types.Source.COMPONENT1,
            Tizen.TV.Broadcast.TVService.Types.Source.COMPONENT2,
            Tizen.TV.Broadcast.TVService.Types.Source.COMPONENT3,
            Tizen.TV.Broadcast.TVService.Types.Source.SCART1,
            Tizen.TV.Broadcast.TVService.Types.Source.SCART2,
            Tizen.TV.Broadcast.TVService.Types.Source.EX,
            Tizen.TV.Broadcast.TVService.Types.Source.EX1,
            Tizen.TV.Broadcast.TVService.Types.Source.HDMI1,
            Tizen.TV.Broadcast.TVService.Types.Source.HDMI2,
            Tizen.TV.Broadcast.TVService.Types.Source.HDMI3,
            Tizen.TV.Broadcast.TVService.Types.Source.HDMI1_PC,
            Tizen.TV.Broadcast.TVService.Types.Source.HDMI2_PC,
            Tizen.TV.Broadcast.TVService.Types.Source.HDMI3_PC,
            Tizen.TV.Broadcast.TVService.Types.Source.PC_RGB,
            Tizen.TV.Broadcast.TVService.Types.Source.PC_BNC,
            Tizen.TV.Broadcast.TVService.Types.Source.PC_DVI,
            Tizen.TV.Broadcast.TVService.Types.Source.HDMI1_DVI,
            Tizen.TV.Broadcast.TVService.Types.Source.HDMI2_DVI,
            Tizen.TV.Broadcast.TVService.Types.Source.HDMI3_DVI,
            Tizen.TV.Broadcast.TVService.Types.Source.DP
        };

        /// <summary>
        /// Rebuilds the list from scratch on each call. The outer loop runs over legacySource, so
        /// the result follows legacySource order, not platform order. Platform items whose type is
        /// not in legacySource are dropped, and duplicates of a type are kept. Example: if the
        /// platform reports HDMI2 then DTV1, the list becomes DTV1, HDMI2.
        /// </summary>
        private void LoadSourceList()
        {
            _sourceList.Clear();

            //Add TVPlus as the first source
            if (Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.smart_monitor_feature_support"))
            {
                // The extra first item is added only when the feature flag is set and
                // IsTVPlusAvailable sees a non-zero virtual service count.
                if (IsTVPlusAvailable())
                {
                    AddTVPlusSource();
                }
            }

            Tizen.TV.Service.SourceList.SourceList.GetSourceList(out List<Tizen.TV.Service.SourceList.SourceItem> sourceList);
            foreach (Tizen.TV.Broadcast.TVService.Types.Source source in legacySource)
            {
                foreach (var srcItem in sourceList)
                {
                    if (srcItem.sourceType == (int)source)
                    {
                        _logger.Info(new System.Text.StringBuilder()
                            .AppendFormat("sourceType: {0}({1})", (Tizen.TV.Broadcast.TVService.Types.Source)srcItem.sourceType, srcItem.sourceType)
                            .AppendFormat(" | connection: {0}", srcItem.connectionState)
                            .AppendFormat(" | detectedName: {0}", srcItem.detectedName)
                            .AppendFormat(" | uniqueKey: {0}", srcItem.uniqueKey)
                            .ToString());

                        _sourceList.Add(srcItem);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a source control for the main profile just for this query and disposes it
        /// afterwards. Unlike IsPCSource, the result code of GetCurrentSourceInfo is not checked
        /// here.
        /// </summary>
        private void GetCurrentSource(ref Tizen.TV.Broadcast.TVService.Types.Source source)
        {
            using (var sourceControl = Tizen.TV.Broadcast.TVService.TVServiceAPI.Instance().CreateSourceControl(Tizen.TV.Broadcast.TVService.Types.Profile.MAIN, 0))
            {
                sourceControl.GetCurrentSourceInfo(ref source);
                _logger.Info(source.ToString());
            }
        }

        /// <summary>
        /// Linear search that returns the index of the first item whose integer sourceType equals
        /// the given source. It returns -1 when nothing matches, which includes an empty list.
        /// </summary>
        private int GetCurrentSourceIndex(List<Tizen.TV.Service.SourceList.SourceItem> sourceList, Tizen.TV.Broadcast.TVService.Types.Source currSrc)
        {
            for (int i = 0; i < sourceList.Count; i++)
            {
                if (sourceList[i].sourceType == (int)currSrc)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// True when the edit name is exactly "PC" or the device type is PC or PC_USB. Any
        /// exception, including the one thrown for a non-OK result, is logged and ends as false.
        /// </summary>
        public bool IsPCSource()
        {
            Tizen.TV.Broadcast.TVService.Types.Source source = Tizen.TV.Broadcast.TVService.Types.Source.MAX;
            try
            {
                // Starts as INTERNAL_ERROR and is overwritten by the call's result. Only a result
                // of OK gets past the check below.
                int ret = (int)Tizen.TV.Broadcast.TVService.API.Exception.Result.INTERNAL_ERROR;
                using (var sourceControl = Tizen.TV.Broadcast.TVService.TVServiceAPI.Instance().CreateSourceControl(Tizen.TV.Broadcast.TVService.Types.Profile.MAIN, 0))
                {
                    ret = sourceControl.GetCurrentSourceInfo(ref source);
                }

                if ((int)Tizen.TV.Broadcast.TVService.API.Exception.Result.OK != ret)
                {
                    throw new InvalidOperationException($"Cannot get current source type from GetCurrentSourceInfo!!! result : {ret}");
                }
                _logger.Error("Current source is: " + source.ToString());
                Tizen.TV.Service.SourceList.SourceList.GetSourceEditName((int)source, out String editName, -2);
                Tizen.TV.Service.SourceList.SourceList.GetSourceDeviceType((int)source, out int sourceNameType, -2);
                _logger.Info($"edit name {editName} and sourceNameType {sourceNameType}");
                return editName == "PC" || sourceNameType == (int)(Tizen.TV.Service.SourceList.NameType.PC) || sourceNameType == (int)(Tizen.TV.Service.SourceList.NameType.PC_USB);
            }
            catch (Exception e)
            {
                _logger.Error("Exception: " + e.Message);
            }

            return false;
        }

        /// <summary>
        /// Sorts the current source by a fixed set of enum values. Any value not listed counts as
        /// not external. The plain HDMI1 to HDMI3 values are not in the set, but their _PC and _DVI
        /// forms are. DVI_480P and DVI_480I are in the set even though legacySource does not
        /// include them.
        /// </summary>
        public bool IsExternalSource()
        {
            bool externalSource;
            Tizen.TV.Broadcast.TVService.Types.Source source = Tizen.TV.Broadcast.TVService.Types.Source.MAX;
            GetCurrentSource(ref source);

            switch (source)
            {
                case Tizen.TV.Broadcast.TVService.Types.Source.HDMI1_DVI:
                case Tizen.TV.Broadcast.TVService.Types.Source.HDMI2_DVI:
                case Tizen.TV.Broadcast.TVService.Types.Source.HDMI3_DVI:
                case Tizen.TV.Broadcast.TVService.Types.Source.SVIDEO1:
                case Tizen.TV.Broadcast.TVService.Types.Source.SVIDEO2:
                case Tizen.TV.Broadcast.TVService.Types.Source.SVIDEO3:
                case Tizen.TV.Broadcast.TVService.Types.Source.SVIDEO4:
                case Tizen.TV.Broadcast.TVService.Types.Source.HDMI1_PC:
                case Tizen.TV.Broadcast.TVService.Types.Source.HDMI2_PC:
                case Tizen.TV.Broadcast.TVService.Types.Source.HDMI3_PC:
                case Tizen.TV.Broadcast.TVService.Types.Source.DP:
                case Tizen.TV.Broadcast.TVService.Types.Source.DVI_480P:
                case Tizen.TV.Broadcast.TVService.Types.Source.DVI_480I:
                case Tizen.TV.Broadcast.TVService.Types.Source.EX1:
                externalSource = true;
                    break;
                default:
                    externalSource = false;
                    break;
            }

            _logger.Info($"{externalSource}");
            return externalSource;
        }

        /// <summary>
        /// Asks the service for the current source on each call and does not use _sourceList or
        /// _currIndex.
        /// </summary>
        public bool IsDPSource()
        {
            Tizen.TV.Broadcast.TVService.Types.Source source = Tizen.TV.Broadcast.TVService.Types.Source.MAX;
            GetCurrentSource(ref source);
            _logger.Info($"{source}");

            return Tizen.TV.Broadcast.TVService.Types.Source.DP == source;
        }

        public bool IsTVPlusAvailable()
        {
            Tizen.TV.System.Vconf.GetInt("db/mw/number_of_virtualservices", out int virtualServiceNumFromDB);
            _logger.Info($"number_of_virtualservices: {virtualServiceNumFromDB}");
            // Any non-zero count, even a negative one, means available. For example, 0 gives false
            // and 3 gives true.
            bool tvPlusAvailable = 0 != virtualServiceNumFromDB;
            _logger.Info($"{tvPlusAvailable}");
            return tvPlusAvailable;
        }
    }
}
