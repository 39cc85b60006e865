/*
 * Holds the per-type checks behind Message.Show, each of which either shows a popup, lets a
 * registered discard handler take the message, or skips it. Each helper returns true when the
 * popup was shown or a handler claimed it, and false when a gate skipped it. Gates run first,
 * using config values, the app id and the force flag. The shared static notifier is then
 * consulted, and only after that is a MessageBox built and shown.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.CoBA.Core.Util
{
    public sealed partial class Message
    {
        private static bool ShowDrmWarningMessage()
        {
            int stat;
            // The out parameter always assigns stat. Any value other than 2 ends the method before
            // the notifier or the popup is reached.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DRM_INSTALLER_TYPE, out stat);
            FSLogger.DebugC("drmInstaller: %d1", stat);

            if (2 != stat)
            {
                return false;
            }

            // notifier is a multicast delegate, so when several handlers are registered, the last
            // one's return value decides. A true result suppresses the popup, but the method still
            // reports true.
            if (notifier != null && notifier(Type.DrmWarning))
            {
                FSLogger.DebugC("DiscardMsgBoxHandler return true");
                return true;
            }

            List<Button> buttons = new List<Button>()
            {
                new Button(ResourceCommon.Text(ResourceCommon.TextType.Ok))
            };

            string title = ResourceCommon.Text(ResourceCommon.TextType.Information);
            string msg = ResourceCommon.Text(ResourceCommon.TextType.DrmWarning);
            // Create warning message popup for DRM issue.
            MessageBox messageBox = new MessageBox(title, msg, buttons, timeOut: 0, dimType: DimType.Black);
            messageBox.Show();

            return true;
        }

        private static bool ShowNetworkDisableMessage(string appId, bool force)
        {
            FSLogger.DebugC("appId: %s1", appId);

            // force skips this gate entirely. Otherwise only three cases pass: the browser,
            // searchall, or the store when useMode is not 1. For example, useMode 0 with the store
            // app fails the first clause and continues, while useMode 1 with the store app returns
            // false. A null appId counts as not the store, so it returns false unless force is
            // set.
            if (false == force)
            {
                int useMode = 0;
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.USE_MODE, out useMode);
                FSLogger.DebugC("useMode :%d1", useMode);

                //To avoid double disable setting popup, skip in case of Guided Mode(Home mode) and app is Store.
                if (((1 == useMode) || (appId != "com.quavilor.tv.store"))
                    && (appId != "org.tizen.browser")
                    && (appId != "com.quavilor.tv.searchall"))
                {
                    return false;
                }
            }

            // When the connection check reports connected, no popup is needed and false is
            // returned.
            if (FSNetworkUtil.FlagNetworkConnected(true))
            {
                return false;
            }
            
            if (notifier != null && notifier(Type.NetworkDisable))
            {
                FSLogger.DebugC("DiscardMsgBoxHandler return false");
                return true;
            }
            
            // Create network error popup
            Singleton<NetworkErrorPopup>.GetInstance().ShowPopup();
            return true;
        }

        private static void OnTroubleShootSelected()
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("caller_id", DB.PACKAGE_NAME);
            param.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);

            AppLauncher.LaunchApp("org.tizen.smarthub-connection-test", param, false);
        }

        /// <summary> Popup Disclaimer warning message </summary>
        private static bool ShowDisclaimerWarningMessage(string appId, bool force)
        {
            List<Button> buttons;
            // This follows the same gate shape as the network message, but lets searchall and
            // ambientapp through in place of the browser.
            if (!force)
            {
                int useMode = 0;
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.USE_MODE, out useMode);
                FSLogger.DebugC("useMode :%d1", useMode);

                // Skip if useMode is Home mode
                // or Not launch by "Smart Hub"
                if (((useMode == 1) || (appId != "com.quavilor.tv.store"))
                     && (appId != "com.quavilor.tv.searchall")
                     && (appId != "org.tizen.ambientapp"))
                {
                    return false;
                }
            }

            //Handling Disclaimer CIS ShowCISBlock.
            if (Singleton<Disclaimer>.GetInstance().ShowCISBlock() == true)
            {
                return true;
            }

            // Skip if disclaimerAgreeDefault is "y"
            if (Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
            {
                return false;
            }

            if (notifier != null && notifier(Type.DisclaimerWarning))
            {
                FSLogger.DebugC("DiscardMsgBoxHandler return false");
                return true;
            }

            // The single button wires OnDisclaimerOkSelected, so choosing it starts the setup
            // flow.
            buttons = new List<Button>()
            {
                new Button(ResourceCommon.Text(ResourceCommon.TextType.StartSetup), OnDisclaimerOkSelected)
            };

            // Null resource texts fall back to empty strings, so the box and the extra contents
            // never receive null.
            string popupTitle = ResourceCommon.Text(ResourceCommon.TextType.CanUseSmartFeatures) ?? "";
            string popupMsg = ResourceCommon.Text(ResourceCommon.TextType.ContentSmartHub) ?? "";
            string popupExtraMsg = ResourceCommon.Text(ResourceCommon.TextType.AppAvailMsg) ?? "";
            string popupExtraMsg2 = ResourceCommon.Text(ResourceCommon.TextType.GetServicesFeatures) ?? "";
            MessageBox messageBox = new MessageBox(popupTitle, popupMsg, buttons,
                                                    timeOut: 0,
                                                    dimType: DimType.Black);
            messageBox.SetType(MessageBox.MsgType.SmartTV);

            //Image
            string imgPath = ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "account_img_nudge_popup.9.png");
            FSLogger.InfoC("GetResourcePath: img_path [%s1]", imgPath);
            messageBox.SetImage(imgPath);

            //Extra Contents
            List<string> extraMsg = new List<string>()
            {
                popupExtraMsg,
                popupExtraMsg2
            };
            
            messageBox.SetExtraContents(extraMsg);

            messageBox.Show();

            return true;
        }

        /// <summary>
        /// This runs only from the disclaimer popup's button and launches the disclaimer in
        /// SmartHubSetup mode.
        /// </summary>
        private static void OnDisclaimerOkSelected()
        {
            FSLogger.Info("");

            Singleton<Disclaimer>.GetInstance().Launch(Disclaimer.LaunchType.SmartHubSetup);
        }
    }
}
