/*
 * Routes panel key events while no dedicated panel OSD is shown. On each press, IsOsdDisplaying
 * reads the focused application id and system flags. It decides whether the key acts as OSD
 * navigation or as the default volume/channel behaviour, and the press goes to the matching
 * KeyProcess handler. The decision is stored in IsOSDPressed so the release goes to the same
 * family of handlers. Releasing the panel enter key in default mode adds the "control" view
 * through ViewManager.
 */
using System;
using System.Collections;
using Tizen;
using Tizen.Applications;
using Tizen.TV.Application;
using Tizen.TV.DownloadableApplications;
using Tizen.NUI;
using Com.Quavilor.TV.PanelKeyApp;

namespace PanelKeyApp.Views
{
    class DefaultView : BaseView
    {

        enum app_status
        {
            STATUS_LAUNCHING = 0x00, /**< Launching state */
            STATUS_CREATED,          /**< Created state */
            STATUS_FOCUS,            /**< Focus state */
            STATUS_VISIBLE,          /**< Visible state */
            STATUS_BG,               /**< Background state */
            STATUS_DYING,            /**< Dying state (in termination routine) */
            STATUS_HOME,             /**< Home state */
            STATUS_NORESTART,        /**< No need of restarting state */
            STATUS_SERVICE,          /**< Service state */
            STATUS_TERMINATE,        /**< Terminate state */
        };

        /// <summary>
        /// Focused-app ids that belong to the TV viewer; for these the result depends on whether a
        /// banner or function OSD is currently shown.
        /// </summary>
        private readonly ArrayList tvViewerWinName;
        /// <summary>
        /// Focused-app ids that get default key handling, checked right after the TV viewer list.
        /// </summary>
        private readonly ArrayList unFocusableWinName;
        /// <summary>
        /// Focused-app ids that get default handling only while SystemConfig.IsChannelBoundRunning
        /// is set.
        /// </summary>
        private readonly ArrayList channelBoundWinName;
        private string focusWinName = null;
        /// <summary>
        /// Result of the last press decision; it starts true, so a release seen before any press
        /// goes to the OSD release handler.
        /// </summary>
        private bool IsOSDPressed = true;

        public DefaultView() : base("default", 15000)
        {
            tvViewerWinName = new ArrayList() { "tv-viewer", "org.tizen.tv-viewer", "tv-viewer-graphics" };
            unFocusableWinName = new ArrayList() { "Epop-JazzUHD", "Epop-HAWKFHD", "AgingApp", "p2p-asm", "org.tizen.ScreenMirroring-app-tv", "org.tizen.hbbtv", "com.quavilor.tv.airplay-app" };
            channelBoundWinName = new ArrayList() { "KBS iCon", "SBS Now" };
        }

        protected override void OnCreate()
        {
            Logger.Info("OnCreate");
        }

        protected override void OnDestroy()
        {
            Logger.Info("OnDestroy");
        }

        protected override void OnShow()
        {
            Logger.Info("OnShow");
        }

        protected override void OnHide()
        {
            Logger.Info("OnHide");
        }


        public override void OnKeyPressed(string KeyName)
        {
            Logger.Info(KeyName + " Down");

            // Decided once per press: the release path reads IsOSDPressed instead of asking again,
            // so press and release stay matched even if the focused app or OSD flags change while
            // the key is held.
            if (IsOsdDisplaying())
            {
                KeyProcess.Instance.HandleOSDPressed(KeyName);
                IsOSDPressed = true;
            }
            else
            {
                KeyProcess.Instance.HandleDefaultPressed(KeyName);
                IsOSDPressed = false;
            }
        }

        public override void OnKeyReleased(string KeyName)
        {
            Logger.Info(KeyName + " Up");

            if (IsOSDPressed)
            {
                KeyProcess.Instance.HandleOSDReleased(KeyName);
            }
            else
            {
                KeyProcess.Instance.HandleDefaultReleased(KeyName);

                // Only in default mode; a panel enter release while an OSD was judged visible does
                // not open the control view.
                if (KeyName == "XF86PanelEnter")
                {
                    ViewManager.Instance.Add("control");
                }
            }
        }

        public override void OnTimeOut()
        {
            Logger.Info("time up");
        }

        /// <summary>
        /// Checks run in order and the first match wins: TV viewer ids (OSD only if the banner or
        /// function OSD shows), then the unfocusable list, then channel-bound ids while that
        /// feature runs, then the web hybrid flag. Anything left counts as an app OSD. Example:
        /// focus "tv-viewer" with neither flag set gives false, so keys change volume or channel. A
        /// null id matches none of the lists and falls through to the later checks.
        /// </summary>
        private Boolean IsOsdDisplaying()
        {
            focusWinName = Tizen.TV.Application.AppManagerExtension.GetFocusedAppId();
            Logger.Info("focusWinName -> " + focusWinName);

            if (tvViewerWinName.Contains(focusWinName))
            {
                if (SystemConfig.IsTVviewerBannerShow)
                {
                    Logger.Info("TV viewer banner showing,Act 4-directional way");
                    return true;
                }
                else if (SystemConfig.IsFunctionOSDShow)
                {
                    Logger.Info("Function-Osd showing,Act 4-directional way");
                    return true;
                }
                else
                {
                    Logger.Info("TV viewer full view mode, act volume/channel change");
                    return false;
                }
            }
            else if (unFocusableWinName.Contains(focusWinName))
            {
                Logger.Info("Unfocusable window, act volume/channel change");
                return false;
            }

            if (SystemConfig.IsChannelBoundRunning)
            {
                if (channelBoundWinName.Contains(focusWinName))
                {
                    Logger.Info("channel bound focused, act volume/channel change");
                    return false;
                }
            }

            if (SystemConfig.IsWebHybridApp)
            {
                Logger.Info("web hybrid app, act volume/channel change");
                return false;
            }

            Logger.Info("App OSD showing,Act 4-directional way");
            return true;
        }
    }
}
