using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    /// <summary>
    /// This is ViewInformation Menu
    /// </summary>
    public sealed class ViewInformationMenuItem : SourceMenuItemBase
    {
        /// <summary>
        /// This property is a delegate of DelegateGetDetailInformation to get the detail information for ViewInformationMenuItem.
        /// </summary>
        public DelegateGetDetailInformation Handler { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="handler">This parameter is a delegate of DelegateGetDetailInformation to get the detail information for ViewInformationMenuItem.</param>
        public ViewInformationMenuItem(DelegateGetDetailInformation handler)
        {
            // VoiceType lets voice control trigger this item as well as selection.
            ID = "ViewInformation";
            VoiceType = VoiceMenuType.ShowDetailInfo;

            Handler = handler;
            SourceMenuType = SourceMenuCreator.MenuItemType.ViewInformation;
            Update();
        }

        /// <summary>
        /// This method is called when this menu is selected.
        /// </summary>
        public override void OnSelected()
        {
            base.OnSelected();

            // The payload is built on every selection, so it reflects the device state at that
            // moment and not when the item was constructed.
            string payload = UpdateViewInformation();
            Dictionary<string, string> parameter = new Dictionary<string, string>() { { "uiJson", payload } };
            // When the service is not ready, the selection is only logged, and no retry or user
            // feedback follows.
            if (Singleton<ServiceManager>.GetInstance().IsServiceReady("launch_usb_detail_info"))
            {
                Singleton<ServiceManager>.GetInstance().InvokeService("launch_usb_detail_info", parameter, null);
            }
            else
            {
                FSLogger.ErrorC("launch_usb_detail_info service is not ready");
            }
        }

        /// <summary>
        /// This method updates the view information.
        /// </summary>
        /// <returns>Information in JSON format on the USB of the view information</returns>
        public string UpdateViewInformation()
        {
            // Handler must be set. A null handler throws NullReferenceException here.
            Handler(out ResourceSource.UsbDetailInfo info);
            string payload = ResourceSource.UsbDetailInfoResource(info);
            FSLogger.InfoC("USB Detail Info : %s1", payload);

            return payload;
        }

        /// <summary>
        /// This method updates the user-visible title.
        /// </summary>
        public override void Update()
        {
            Title = ResourceSource.MenuTitle(ResourceSource.MenuItem.ViewInformation);
        }
    }
}
