/*
 * Context menu item that removes a context-aware channel tile. Selecting it builds the channel
 * number text from TV service data and shows a confirmation message box. The confirm button asks
 * the context-aware channel manager to remove that channel, and the cancel button only logs.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Core.Manager;
using BRowService = Tizen.TV.Broadcast.TVService;


namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class MenuItemRemoveChannelTileMenu : CommonMenuItem
    {
        /// <summary>
        /// The tile whose channel numbers, antenna mode and parameters decide which channel is
        /// removed.
        /// </summary>
        private CompDefaultCh Parent = null;

        public MenuItemRemoveChannelTileMenu(CompDefaultCh comp)
        {
            //User can m-up point to any tile at any moment, and m-enter will select the menu item.
            VoiceType = MenuItem.VoiceMenuType.SPEAK;
            Parent = comp;
        }

        public void OnBtnOk()
        {
            FSLogger.Debug(string.Format("Remove ContextAware Tile {0}.{1}.{2}", Parent.AntennaMode, Parent.ChMajor, Parent.ChMinor));

            // An empty string is sent instead of null when the tile has no service ID.
            string serviceId = "";

            if (!string.IsNullOrEmpty(Parent.Param.ServiceID))
            {
                serviceId = Parent.Param.ServiceID;
            }

            ContextAwareChManager ca = ContextAwareChManager.GetInstance();
            // The antenna mode is turned into the manager's source extension type; the channel is
            // then identified by major, minor, service ID and source type.
            ca.RequestToRemoveChannel(ca.GetSourceExtType(Parent.AntennaMode), Parent.ChMajor, Parent.ChMinor, serviceId,Parent.Param.SourceType);
        }

        public void OnBtnCancel()
        {
            FSLogger.Debug("Remove ContextAware Tile -> Canceled.");
        }

        public override void OnSelected()
        {
            base.OnSelected();

            // The first button confirms with OnBtnOk and the second cancels with OnBtnCancel.
            List<Button> buttons = new List<Button>() {
                new Button(ResourceDefaultCh.Text(ResourceDefaultCh.TextType.ID_COBA_POP_REMOVE_TILE), OnBtnOk),
                new Button(ResourceDefaultCh.Text(ResourceDefaultCh.TextType.ID_COBA_POP_REMOVE_OTHER_TILE_CANCEL), OnBtnCancel)
            };

            // If the service lookup fails, the channel type stays UNKNOWN, but the current service
            // mode is still read and the dialog is still shown.
            Tizen.TV.Broadcast.TVService.Types.ServiceMode serviceMode = Tizen.TV.Broadcast.TVService.Types.ServiceMode.UNKNOWN;
            Tizen.TV.Broadcast.TVService.Types.ChannelType chType = Tizen.TV.Broadcast.TVService.Types.ChannelType.UNKNOWN;

            Tizen.TV.Broadcast.TVService.Types.ServiceData serviceInfo =
                TVServiceManager.GetInstance().GetServiceData(Parent.Param.ServiceID);
            if (serviceInfo == null)
            {
                FSLogger.Error("GetServiceData result is null");
            }
            else
            {
                chType = serviceInfo.GetChannelType();
            }

            serviceMode = TVServiceManager.GetInstance().GetServiceMode();

            // The channel number text depends on the service mode and channel type, and it is
            // placed into the dialog's sub text.
            string strChannel = ChannelInfo.GetInstance().ChannelNumberString(serviceMode, chType, Parent.ChMajor, Parent.ChMinor);

            MessageBox msgBox = new MessageBox(ResourceDefaultCh.Text(ResourceDefaultCh.TextType.ID_COBA_POP_REMOVE_TILE), string.Format(ResourceDefaultCh.Text(ResourceDefaultCh.TextType.ID_COBA_POP_REMOVE_TILE_SUB_PS_THE_RECEN), strChannel), buttons);
            msgBox.Show();
        }

        public override void Update()
        {
            // The label is set again on each Update, so it follows the current resource text.
            Title = ResourceDefaultCh.Text(ResourceDefaultCh.TextType.ID_COBA_LBODY_REMOVE_THE_TILE);
        }
    }
}
