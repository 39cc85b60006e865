/*
 * Registers two named commands with the shared ServiceManager and routes incoming ones to views.
 * Load stores the handle returned by each registration, and the finalizer passes the same handles
 * back to UnregisterCommand, so Load must run before any command can arrive. OnCommand matches the
 * command name against the two constants. The edit-source command passes the whole value map and
 * the reply callback to EditSourcePopupView. The USB command passes only the uiJson string to
 * USBDetailInfoView, and any other name is logged as an error.
 */
using System.Collections.Generic;
using System.Globalization;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Widget.Source
{
    /// <summary>
    /// @brief This class handles widget application implementation.
    /// </summary>
    public class CobaSourceWidget : Singleton<CobaSourceWidget>, IHandleService
    {
        private static readonly string EDIT_SOURCE_POPUP_CMD = "launch_edit_source_popup";
        /// <summary>
        /// Description string registered with the command; it documents that the caller sends one
        /// key, uiJson, whose value nests editSourceInfo, fixedInfo and deviceDataList.
        /// </summary>
        private static readonly string EDIT_SOURCE_POPUP_DOXYGEN = "key: uiJson, value: " +
                                                                   "{{editSourceInfo: {sourceId, sourceNumber, mbrIndex, deviceType, sourceName, sourceData}}, " +
                                                                   "{fixedInfo: {popupTitle, deviceIcon, editName, ok, mixItems}} " +
                                                                   "{deviceDataList}}";

        private static readonly string USB_DETAIL_INFO_CMD = "launch_usb_detail_info";
        private static readonly string USB_DETAIL_INFO_DOXYGEN = "key: uiJson, value: " +
                                                                   "{title, usb_icon, ok, device_type, name, picture_mode, space}";

        /// <summary>
        /// Handles returned by RegisterCommand in Load; they stay null until Load runs and are used
        /// only to unregister in the finalizer.
        /// </summary>
        private object commandEditSourcePopup = null;
        private object commandUsbDetailInfo = null;

        ~CobaSourceWidget()
        {
            FSLogger.DebugC("");
            ServiceManager.GetInstance().UnregisterCommand(commandEditSourcePopup);
            ServiceManager.GetInstance().UnregisterCommand(commandUsbDetailInfo);
        }

        /// <summary>
        /// Load widget components.
        /// </summary>
        public void Load()
        {
            FSLogger.DebugC("");
            commandEditSourcePopup = ServiceManager.GetInstance()
                .RegisterCommand(EDIT_SOURCE_POPUP_CMD, EDIT_SOURCE_POPUP_DOXYGEN, this);
            commandUsbDetailInfo = ServiceManager.GetInstance()
                .RegisterCommand(USB_DETAIL_INFO_CMD, USB_DETAIL_INFO_DOXYGEN, this);
        }

        public void OnCommand(string command, Dictionary<string, string> values,
            ServiceManager.ReplyCallback callback)
        {
            FSLogger.InfoC("Command : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, command);
            if (string.Compare(command, EDIT_SOURCE_POPUP_CMD, CultureInfo.InvariantCulture,
                    CompareOptions.None) == 0)
            {
                // Both branches read values["uiJson"] with the indexer, so a message without that
                // key throws KeyNotFoundException before any view is shown.
                FSLogger.InfoC("%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, values["uiJson"]);
                EditSourcePopupView.Show(values, callback);
            }
            else if (string.Compare(command, USB_DETAIL_INFO_CMD, CultureInfo.InvariantCulture,
                    CompareOptions.None) == 0)
            {
                FSLogger.InfoC("%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, values["uiJson"]);
                // The callback is not forwarded here, so this view gets no reply path, unlike the
                // edit popup.
                USBDetailInfoView.Show(values["uiJson"]);
            }
            else
            {
                FSLogger.ErrorC("Unknown Command:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, command);
            }
        }
    };
}
