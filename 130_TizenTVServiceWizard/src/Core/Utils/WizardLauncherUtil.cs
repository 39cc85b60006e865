/*
 * Starts other applications for the wizard by passing an app id and an optional string payload to
 * AppLauncher.LaunchApp, and in two cases works through settings instead: the LFD home request
 * writes a vconf value, and the home app id is read from vconf before launching. Most methods
 * build a fixed payload of one key, while the system popup and pillar box methods assemble theirs
 * from arguments and the current screen resolution.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System;

namespace Tizen.TV.Service.Wizard.Core.Utils
{
    internal class WizardLauncherUtil
    {
        private const string THEME_IMAGEDIR = "/usr/apps/com.quavilor.tv.theme-resource/shared/res/wizard-api";

        /// <summary>
        /// The caller's param is passed unchanged as the init value of the viewer launch.
        /// </summary>
        public static void LaunchTvViewerApp(string param)
        {
            FSLogger.Info("launch tvviewer " + param);
            Dictionary<string, string> payload
                    = new Dictionary<string, string>();
            payload.Add("init", param);

            AppLauncher.LaunchApp("org.tizen.tv-viewer", payload);
        }

        public static void LaunchMenuApp()
        {
            FSLogger.Info("");
            string menuAppID = "org.tizen.menu";
            Dictionary<string, string> payload
                    = new Dictionary<string, string>();
            payload.Add("menuitem", "setup");

            AppLauncher.LaunchApp(menuAppID, payload);
        }

        public static void LaunchLFDHomeApp()
        {
            FSLogger.Info("");

            // No app is started here; the request is made only by setting this vconf integer to 1.
            Vconf.SetInt("db/menu/system/pnp/launch_home", 1);
        }

        public static void LaunchRVUApp()
        {
            FSLogger.Info("");

            Dictionary<string, string> payload
               = new Dictionary<string, string>();
            payload.Add("setup", "RVU");

            AppLauncher.LaunchApp("org.tizen.RVUCApp", payload);
        }

        /// <summary>
        /// Uses the same menu app as LaunchMenuApp, and the two differ only in the menuitem value
        /// of the payload.
        /// </summary>
        public static void LaunchSSOMenuApp()
        {
            FSLogger.Info("");
            Dictionary<string, string> payload
                = new Dictionary<string, string>();
            payload.Add("menuitem", "quaviloraccount");

            AppLauncher.LaunchApp("org.tizen.menu", payload);
        }

        public static void LaunchBDTestApp()
        {
            FSLogger.Info("");
            Dictionary<string, string> payload
                    = new Dictionary<string, string>();
            payload.Add("type", "09");

            AppLauncher.LaunchApp("org.tizen.testmode", payload);
        }

        public static void LaunchIWBS5App()
        {
            FSLogger.Info("LaunchPenSeeApp");
            AppLauncher.LaunchApp("org.tizen.iwb-s3-app");
        }

        public static void LaunchPenSeeApp()
        {
            FSLogger.Info("LaunchPenSeeApp");
            AppLauncher.LaunchApp("org.tizen.iwb-pensee-app");
        }

        public static void LaunchHotelFactoryApp()
        {
            FSLogger.Info("LaunchHotelFactory");
            Dictionary<string, string> payload
                    = new Dictionary<string, string>();
            payload.Add("entryType", "factoryHotelStandalone");

            AppLauncher.LaunchApp("org.tizen.ep-hotel-factory", payload);
        }

        public static void LaunchTVViewerApp()
        {
            FSLogger.Info("LaunchTVViewerApp");
            AppLauncher.LaunchApp("org.tizen.tv-viewer");
        }

        /// <summary>
        /// Only arguments that differ from the empty string become payload entries, so passing ""
        /// for bt2Text leaves btn2_txt out of the request entirely. The timeout is forwarded as
        /// text and is not parsed here.
        /// </summary>
        public static void LaunchSysPopup(string type, string title,
            string text, string bt1Text, string bt2Text, string timeout)
        {
            FSLogger.Info("");

            Dictionary<string, string> payload
                    = new Dictionary<string, string>();
            if (type != "") { payload.Add("type", type); }
            if (title != "") { payload.Add("title", title); }
            if (text != "") { payload.Add("text", text); }
            if (bt1Text != "") { payload.Add("btn1_txt", bt1Text); }
            if (bt2Text != "") { payload.Add("btn2_txt", bt2Text); }
            if (timeout != "") { payload.Add("timeout", timeout); }

            AppLauncher.LaunchApp("org.tizen.alert-syspopup", payload);
        }

        public static void LaunchEcoSensorNoti()
        {
            // do nothing
        }

        /// <summary>
        /// Does nothing when the configured resolution is the default one. Otherwise the payload
        /// always carries the no-raise entry naming the pillar box app, plus a background choice:
        /// hiding sends nodisplay, showing outside PnP sends default, and showing in PnP picks a
        /// 21:9 or 32:9 image.
        /// </summary>
        public static void LaunchPillarBox(bool show, bool isPnp)
        {
            FSLogger.Info("LaunchPillarBox");

            if (WizardConfigUtil.GetResolution() == WizardConfigUtil.ResolutionTypes.Default)
            {
                FSLogger.Error("set has default resolution.");
                return;
            }

            Dictionary<string, string> payload = new Dictionary<string, string>()
            {
                {"__NO_RAISE_WINDOW", "com.quavilor.tv.pillarbox"},
            };
            if (show)
            {
                if (isPnp)
                {
                    // When showing in PnP at a resolution other than 21:9 or 32:9, neither branch
                    // adds BGImage, and the launch goes out with only the no-raise entry.
                    if (WizardConfigUtil.GetResolution() == WizardConfigUtil.ResolutionTypes.RES_21_9)
                    {
                        payload.Add("BGImage", THEME_IMAGEDIR + "/bg_pillarbox_219_home_oobe.png");
                    }
                    else if (WizardConfigUtil.GetResolution() == WizardConfigUtil.ResolutionTypes.RES_32_9)
                    {
                        payload.Add("BGImage", THEME_IMAGEDIR + "/bg_pillarbox_329_home_oobe.png");
                    }
                }
                else
                {
                    payload.Add("BGType", "default");
                }
            }
            else
            {
                FSLogger.Info("t_HidePillarBox");
                payload.Add("BGType", "nodisplay");
            }
            AppLauncher.LaunchApp("com.quavilor.tv.pillarbox", payload);
        }

        public static void LaunchHomeApp()
        {
            // The home app id is whatever string this vconf key holds, and it is launched as it
            // stands, with no payload.
            string HomeApp = Vconf.GetString("db/first_screen/type");
            AppLauncher.LaunchApp(HomeApp);
            FSLogger.Error("home name:" + HomeApp);
        }

        /// <summary>
        /// A thin pass-through that lets callers launch any app id with an optional payload; a null
        /// payload is handed straight to AppLauncher.
        /// </summary>
        public static void LaunchApp(string appID, Dictionary<string, string> payload = null)
        {
            AppLauncher.LaunchApp(appID, payload);
        }
    }
}
