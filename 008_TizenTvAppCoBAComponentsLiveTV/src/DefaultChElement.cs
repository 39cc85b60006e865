using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Renders a default-channel tile from the channel numbers, service data and logo its component
    /// already holds.
    /// </summary>
    class DefaultChElement : Element
    {
        //Intance
        public DefaultChElement(CompDefaultCh parent) : base(parent)
        {
        }

        //
        // Description:
        //  - Do not get data in here because this function should be called quickly.
        //    Calling this function multiple times is a normal case. Any operation that has high cost for performance will degrade response time to user input.
        //    Get the data in constructor function of its component.
        //
        public override void Update()
        {
            CompDefaultCh parent = this.Parent as CompDefaultCh;

            if (parent == null)
                return;

            UIDataDefaultCh uiData = new UIDataDefaultCh();

            uiData.ChMajor = parent.ChMajor;
            uiData.ChMinor = parent.ChMinor;

            // The name source depends on the input. HDMI names come from SLive by major and minor;
            // RF and TV Plus names come from the broadcast service by service ID.
            switch (parent.Param.Source)
            {
                case ParamSource.HDMI:
                    uiData.ChName = LiveTVUtil.GetChannelNameBySLive(parent.Param.SourceType, uiData.ChMajor, uiData.ChMinor);
                    break;
                case ParamSource.RF:
                case ParamSource.TVPlus:
                    uiData.ChName = LiveTVUtil.GetChannelNameByTVService(parent.Param.ServiceID);
                    //M2506132387
                    uiData.ServiceMode = TVServiceManager.GetInstance().GetServiceMode();
                    if (parent.Param.Source == ParamSource.RF)
                    {
                        Tizen.TV.Broadcast.TVService.Types.ServiceData serviceData =
                        TVServiceManager.GetInstance().GetServiceData(parent.Param.ServiceID);
                        if (serviceData == null)
                        {
                            FSLogger.Error("GetServiceData result is null");
                            // Leaves ChannelType unset but keeps the name and service mode. Only
                            // the switch is exited, so the minor adjustment and logo below still
                            // run.
                            break;
                        }
                        uiData.ChannelType = serviceData.GetChannelType();
                    }
                    else if(parent.Param.Source == ParamSource.TVPlus)
                    {
                        // TV Plus tiles are typed as TV Plus tuner channels without a service
                        // lookup.
                        uiData.ChannelType = Tizen.TV.Broadcast.TVService.Types.ChannelType.TVPlusTuner;
                    }
                    break;
                default:
                    break;
            }

            //M1707060506
            if (!parent.isDigitalRFChannel || uiData.ChMinor == 65535)
            {
                uiData.ChMinor = 65534;
            }

            uiData.ChLogoPath = parent.logoPath;
            UIJson = ResourceDefaultCh.GenerateDefaultCh(uiData);
        }
    }
}
