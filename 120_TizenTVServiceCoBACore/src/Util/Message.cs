using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Util
{
    /// <summary>
    /// Provide interface of showing a message box.
    /// </summary>
    public sealed partial class Message
    {
        /// <summary>
        /// Specify one of the messages that is triggered by the popup system
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// DRM warning.
            /// </summary>
            DrmWarning = 0,
            /// <summary>
            /// Network is disabled.
            /// </summary>
            NetworkDisable = 1,
            /// <summary>
            /// Disclaimer Warning popup
            /// </summary>
            DisclaimerWarning = 2
        }

        /// <summary>
        /// Registers a handler for a discard event.
        /// </summary>
        /// <param name="msgBox">[in] Msg Box Type.</param>
        public delegate bool DiscardMsgBoxHandler(Type msgBox);
        /// <summary>
        /// Multicast delegate; when several handlers are registered, only the last handler's return
        /// value decides whether a popup is discarded.
        /// </summary>
        private static DiscardMsgBoxHandler notifier;

        /// <summary>
        /// Registers event handler for message box discard event.
        /// </summary>
        /// <param name="eventHandler">[in] Event handler.</param>
        public static void RegisterEventHandler(DiscardMsgBoxHandler eventHandler)
        {
            // Adding the same handler twice registers it twice, so one unregister call leaves one
            // copy in place.
            notifier += eventHandler;
        }

        /// <summary>
        /// Unregisters event handler for message box discard event.
        /// </summary>
        /// <param name="eventHandler">[in] Event handler.</param>
        public static void UnregisterEventHandler(DiscardMsgBoxHandler eventHandler)
        {
            notifier -= eventHandler;
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="type">[in] The message type that to show message box.</param>
        /// <param name="appId">[in] app ID.</param>
        /// <param name="force">[in] when appid is NULL and this flag true, if the network problem popup shows.</param>
        /// <returns>true -> success, false -> failure.</returns>
        public static bool Show(Type type, string appId = null, bool force = false)
        {
            // The privilege check runs before any config lookup or popup, for every message type.
            FSPrivilegeUtil.PrivilegeChecker();
            FSLogger.DebugC("Type: %s1", FSLogger.GetEnumName(type));

            switch (type)
            {
                case Type.DrmWarning:
                    return ShowDrmWarningMessage();
                case Type.NetworkDisable:
                    return ShowNetworkDisableMessage(appId, force);
                case Type.DisclaimerWarning:
                    return ShowDisclaimerWarningMessage(appId, force);
                default:
                    // An unrecognised type value shows nothing and reports failure.
                    return false;
            }
        }

        /// <summary>
        /// Shows a popup for uninstalling the application.
        /// </summary>
        /// <param name="storeId">The store id.</param>
        /// <param name="onUnInstallHandler">Callback for OnOK event.</param>
        /// <returns>
        /// true -> success,
        /// false -> failure.
        /// </returns>
        public static bool ShowNeedToUninstallMessage(string storeId, Button.ButtonSelectHandler onUnInstallHandler)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            // Returns false without showing anything when the store id does not need uninstalling,
            // so the caller can tell that no popup appeared.
            if (false == FSWebApp.IsNeedToUninstall(storeId))
            {
                return false;
            }

            // Only the Yes button carries the caller's handler; No just closes the popup.
            List<Button> buttons = new List<Button>()
            {
                new Button(ResourceCommon.Text(ResourceCommon.TextType.Yes), onUnInstallHandler),
                new Button(ResourceCommon.Text(ResourceCommon.TextType.No))
            };

            string title = ResourceCommon.Text(ResourceCommon.TextType.Information);
            // The localized template gets the app title as its single argument, and the delete
            // confirmation is appended after one space.
            string msg = string.Format(
                ResourceCommon.Text(ResourceCommon.TextType.NoLongerAvailableMix),
                FSWebApp.Title(storeId))
                + " "
                + ResourceCommon.Text(ResourceCommon.TextType.ConfirmDelete);

            // Create a popup for uninstalling the application.
            MessageBox messageBox = new MessageBox(title,
                msg, buttons,
                timeOut: 1,
                dimType: DimType.Black);
            // Show does not wait for a choice; true only means the popup was requested, and
            // uninstalling happens later in the Yes callback.
            messageBox.Show();

            return true;
        }
    }
}
