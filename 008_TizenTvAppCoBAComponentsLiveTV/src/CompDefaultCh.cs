/*
 * Tile for one default channel, such as a most-watched or recent entry, built from a four-part
 * dotted instance ID of source, default-channel type, channel number and service ID. SetID turns
 * these into major and minor numbers, a channel name, an antenna mode, the launch action type and
 * the action data used for tuning. It then requests a logo and builds a single channel element
 * with an optional remove menu. Because the base constructor calls SetID, all of this happens
 * before the constructor body registers for SLive events and service-list changes, which OnExit
 * unregisters. Those callbacks re-read the channel numbers or the logo and refresh the element and
 * the item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Component = Tizen.TV.Service.CoBA.Core.Component;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompDefaultCh : CompChBase, IServiceListChangedListener, ISLiveEventListener
    {
        public const string CLASS_ID = "s/livetv.default_ch";

        public string ChannelName = null;
        public int    ChMajor = 0;
        public int    ChMinor = 0;
        public string AntennaMode = null;
        /// <summary>
        /// Set to true only by SetMajorMinorByServiceID for DVB-C, DVB-S and DVB-T services, and
        /// never set back to false.
        /// </summary>
        public bool   isDigitalRFChannel = false;
        public string logoPath = null;
        /// <summary>
        /// Download ID returned with the logo request; SLive logo events carry it in param1 to
        /// identify this tile's download.
        /// </summary>
        public int    logoDownloadID = -1;

        public CompDefaultCh(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // SLive를 사용하는 Logo 갱신용 이벤트 핸들러 추가
            Singleton<SLiveManager>.GetInstance().RegisterEventHandler(this);
            Singleton<TVServiceManager>.GetInstance().RegisterServiceListChangedHandler((IServiceListChangedListener)this);
        }

        ~CompDefaultCh()
        {
            FSLogger.Debug("CompDefaultCh Destructor " + ID);
        }

        public override void OnExit()
        {
            base.OnExit();

            // SLive를 사용하는 Logo 갱신용 이벤트 핸들러 삭제
            Singleton<SLiveManager>.GetInstance().UnregisterEventHandler(this);
            Singleton<TVServiceManager>.GetInstance().UnregisterServiceListChangedHandler((IServiceListChangedListener)this);
        }

        public override void SetID(string instanceID)
        {
            // The base call runs the overridden ParseInstanceID, so Param holds the four dotted
            // fields before the code below reads them.
            base.SetID(instanceID);

            int ret;
            // Without a service ID the channel number text is parsed: "7-1" splits at index 1 into
            // ChMajor 7 and ChMinor 1, while "11" sets only ChMajor to 11 and leaves ChMinor as it
            // was. Int32.Parse throws on non-numeric text.
            if (String.IsNullOrEmpty(Param.ServiceID))
            {
                ret = Param.ChannelNumber.IndexOf('-');
                if (ret > 0)
                {
                    ChMajor = Int32.Parse(Param.ChannelNumber.Substring(0, ret), NumberStyles.Any, CultureInfo.InvariantCulture);
                    ChMinor = Int32.Parse(Param.ChannelNumber.Substring(ret + 1), NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                else
                {
                    ChMajor = Int32.Parse(Param.ChannelNumber, NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                // ActionData, later handed to the channel-change strategy, is the channel number
                // text here and the service ID in the other branch.
                Param.ActionData = Param.ChannelNumber;
            }
            else
            {
                SetMajorMinorByServiceID(Param.ServiceID);
                Param.ActionData = Param.ServiceID;
            }

            // This runs inside the base constructor, so the LaunchActionType set here decides
            // which strategy CompChBase picks. Sources other than Air, TVPlus and HDMI keep the
            // parsed action type and get no name or antenna mode.
            switch (Param.Source)
            {
                case ParamSource.Air:
                case ParamSource.TVPlus:
                    ChannelName = LiveTVUtil.GetChannelNameByTVService(Param.ServiceID);
                    AntennaMode = Singleton<TVServiceManager>.GetInstance().GetAntennaMode().ToString();
                    Param.LaunchActionType = ActionType.TunnerRequest;
                    break;
                case ParamSource.HDMI:
                    ChannelName = LiveTVUtil.GetChannelNameBySLive(Param.SourceType, ChMajor, ChMinor);
                    AntennaMode = "HDMI" + Param.HdmiPort.ToString();
                    Param.LaunchActionType = ActionType.MbrRequest;
                    break;
                default:
                    break;
            }

            TryToGetLogoPath();

            this.Elements = new Element[]
            {
                new DefaultChElement(this) // 채널
            };
            // CurrentElement must be set before SetupRemoveTileMenu, which dereferences it.
            this.CurrentElement = this.Elements[0];

            // Setup Preferences Menu
            SetupRemoveTileMenu();
        }

        protected override void ParseInstanceID()
        {
            Param = new LiveTVParameter();

            string[] paramSet = InstanceID.Split('.');
            // Fewer than four segments leave Param at its defaults; segments beyond the fourth are
            // ignored.
            if (paramSet != null && paramSet.Length >= 4)
            {
                LiveTVParameter.ResolveSourceValue(paramSet[0], ref Param);
                Param.DefaultChType = LiveTVParameter.ResolveDefChTypeValue(paramSet[1]);
                Param.ChannelNumber = paramSet[2];
                Param.ServiceID = paramSet[3];
            }

            DumpLiveTVParameter();
        }

        protected override void DumpLiveTVParameter()
        {
            FSLogger.Debug("[LiveTV Parameter: " + ID + "]");
            FSLogger.Debug(string.Format("    - Source ({0}), HdmiPort ({1}/{2})", Param.Source, Param.HdmiPort, Param.MbrIndex));
            FSLogger.Debug(string.Format("    - DefaultChType ({0})", Param.DefaultChType));
            FSLogger.Debug("    - ChannelNumber (" + Param.ChannelNumber + ")");
            FSLogger.Debug("    - ServiceID     (" + Param.ServiceID + ")");
        }


        /// <summary>
        /// Does nothing when the TV service has no data for the ID, so the previous major and minor
        /// numbers stay.
        /// </summary>
        void SetMajorMinorByServiceID(string serviceID)
        {
            ServiceData serviceData = Singleton<TVServiceManager>.GetInstance().GetServiceData(serviceID);

            if (serviceData != null)
            {
                ChMajor = serviceData.GetMajor();
                ChMinor = serviceData.GetMinor();

                switch (serviceData.GetChannelType())
                {
                    case ChannelType.DvbcService:
                    case ChannelType.DvbS:
                    case ChannelType.DvbtService:
                        this.isDigitalRFChannel = true;
                        break;
                }
            }
        }

        public void TryToGetLogoPath()
        {
            SLiveManager slive = Singleton<SLiveManager>.GetInstance();
            // DTV logos are looked up by service ID and other sources by "major-minor" text, e.g.
            // "7-1"; the returned download ID is what OnSLiveEvent later matches.
            if (Param.SourceType == SourceType.Dtv)
            {
                slive.RequestMsoChannelLogo(Param.SourceType, Param.ServiceID, out logoPath, out logoDownloadID);
            }
            else
            {
                slive.RequestMsoChannelLogo(Param.SourceType, string.Format("{0}-{1}", ChMajor, ChMinor), out logoPath, out logoDownloadID);
            }
        }

        /// <summary>
        /// Only the major and minor numbers are refreshed here; ChannelName, ActionData and the
        /// logo keep their values.
        /// </summary>
        public void OnServiceListChanged(ServiceListChangedEventArgs eventArgs)
        {
            FSLogger.Debug(string.Format("[{0}] ServiceCount: {1}", InstanceID, eventArgs.TotalServiceData));

            FSLogger.Info("update channel number. " + ID);

            // MessageBoard Element 정보 갱신
            SetMajorMinorByServiceID(Param.ServiceID);
            CurrentElement?.Update();
            UpdateItem();
        }

        //  ISLiveEventListener
        public void OnSLiveEvent(SLiveEventArgs eventArgs)
        {
            switch (eventArgs.EventName)
            {
                case HybridcastEvent.HTV_EVENT_MSO_CHANNEL_LOGO_DL_INFO:
                    // Logo events for other tiles' downloads are ignored by comparing param1 with
                    // this tile's download ID.
                    if (logoDownloadID == eventArgs.param1)
                    {
                        FSLogger.Info("update channel logo. " + ID);
                        Singleton<SLiveManager>.GetInstance().GetMsoChannelLogo(logoDownloadID, out logoPath);

                        // MessageBoard Element 정보 갱신
                        CurrentElement?.Update();
                        UpdateItem();
                    }
                    break;

                case HybridcastEvent.HTV_EVENT_SET_SOURCE_NOTI:
                    // A source change re-requests the logo, replacing logoPath and logoDownloadID.
                    TryToGetLogoPath();
                    break;
            }
        }

        void SetupRemoveTileMenu()
        {
            // Only most-watched and recent tiles get the remove-tile menu, and on TheWall it is
            // added with every item hidden. All other types end with a null menu.
            if (Param.DefaultChType == ParamDefChType.MostWatched ||
                Param.DefaultChType == ParamDefChType.Recent)
            {
                CurrentElement.Menu = new List<MenuItem>();
                CurrentElement.Menu.Add(new MenuItemRemoveChannelTileMenu(this));

                // NOTE: TheWall에서는 해당 Menu가 Hide하도록 처리
                if (FSSystemProperty.IsTheWall == true)
                {
                    foreach (var item in CurrentElement.Menu)
                    {
                        item.Visible = false;
                    }
                }
            }
            else
            {
                if (CurrentElement.Menu != null)
                {
                    CurrentElement.Menu.Clear();
                }
                CurrentElement.Menu = null;
            }
        }

        public override string AcceleratorInfo()
        {
            if (Param.Source == ParamSource.Air || Param.Source == ParamSource.TVPlus)
            {
                // For example Recent, service S, name N and channel 7-1 give "RF_Recent-S,N,7-1";
                // the STB form leaves the service ID out, giving "STB_Recent-,N,7-1".
                return string.Format("RF_{0}-{1},{2},{3}-{4}", Param.DefaultChType, Param.ServiceID, ChannelName, ChMajor, ChMinor);
            }
            else
            {
                return string.Format("STB_{0}-,{1},{2}-{3}", Param.DefaultChType, ChannelName, ChMajor, ChMinor);
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            // Factory with the (parent, instanceId) shape used to create this component.
            return new CompDefaultCh(parent, instanceId);
        }
    }
}
