/*
 * Builds file paths for the banner backgrounds and button icons of the one-way and five-way panel
 * layouts. Each path joins the application's resource directory, a layout subfolder and a file
 * name, and it is recomputed on every property read. The class also lazily creates and caches a
 * per-user shared directory for the application. It can subscribe to theme changes, which are only
 * written to the log.
 */
using System.IO;

namespace PanelKeyApp
{
    /// <summary>Provides the resource</summary>
    public sealed class Resource
    {
        private static string sharedResPath;
        private const string AppID = "org.tizen.5-way-function";

        /// <summary>
        /// Chooses which subfolder of the resource directory an image is read from.
        /// </summary>
        private enum PanelKeyType
        {
            OneWay = 0,
            FiveWay,
        }

        /// <summary>
        /// Uses plain string concatenation, so the resource directory string must already end with
        /// a separator. For example, OneWay with "1way_icon_power.svg" yields &lt;resource
        /// dir&gt;OneWay/1way_icon_power.svg. Any type other than OneWay falls to the FiveWay/
        /// folder. Each call also writes an info log entry, so every property read is logged.
        /// </summary>
        private static string getLocalResource(PanelKeyType type, string imgName)
        {
            Logger.Info("res dir:" + Tizen.Applications.Application.Current.DirectoryInfo.Resource + ", image: " + imgName);
            return Tizen.Applications.Application.Current.DirectoryInfo.Resource + (type == PanelKeyType.OneWay ? "OneWay/" : "FiveWay/") + imgName;
        }

        /// <summary> Banner(type -1way, with control menu) background image </summary> 
        public static string OneWayControlBannerBG
        {
            get
            {
                return getLocalResource(PanelKeyType.OneWay, "1_way_bg_control_menu.9.png");
            }
        }

        /// <summary> Banner(type -1way, start menu) background image </summary> 
        public static string OneWayStartBannerBG
        {
            get
            {
                return getLocalResource(PanelKeyType.OneWay, "1_way_bg.9.png");
            }
        }

        /// <summary> image of button Power </summary> 
        public static string LocalPowerIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.OneWay, "1way_icon_power.svg");
            }
        }

        /// <summary> image of button  Channel Up</summary> 
        public static string LocalChUpIcon
        {
            get
            {
                // These file names contain spaces and must match the packaged file names exactly.
                return getLocalResource(PanelKeyType.OneWay, "1way_icon_CH Up.svg");
            }
        }

        /// <summary> image of button  Channel Down</summary> 
        public static string LocalChDownIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.OneWay, "1way_icon_CH Down.svg");
            }
        }

        /// <summary> image of button  Volume Up</summary> 
        public static string LocalVolUpIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.OneWay, "1way_icon_VOL Up.svg");
            }
        }

        /// <summary> image of button  Volume Down</summary> 
        public static string LocalVolDownIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.OneWay, "1way_icon_VOL Down.svg");
            }
        }

        /// <summary> image of button Source</summary> 
        public static string LocalSourceIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.OneWay, "1way_icon_source.svg");
            }
        }

        /// <summary> image of button Press</summary> 
        public static string LocalPressIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.OneWay, "1way_icon_press.svg");
            }
        }

        /// <summary> image of button Press and Hold</summary> 
        public static string LocalPressHoldIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.OneWay, "1way_icon_press_and_hold.svg");
            }
        }



        /// <summary> Banner(type -5way, with control menu) background image </summary> 
        public static string FiveWayControlBannerBG
        {
            get
            {
                // Both five-way banner properties resolve to the same file, whereas the one-way
                // pair uses two separate images.
                return getLocalResource(PanelKeyType.FiveWay, "5_way_bg.9.png");
            }
        }

        /// <summary> Banner(type -5way, start menu) background image </summary> 
        public static string FiveWayStartBannerBG
        {
            get
            {
                return getLocalResource(PanelKeyType.FiveWay, "5_way_bg.9.png");
            }
        }

        /// <summary> image of button Home</summary> 
        public static string LocalHomeIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.FiveWay, "5way_icon_home.svg");
            }
        }

        /// <summary> image of button Setting</summary> 
        public static string LocalSettingIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.FiveWay, "5way_icon_settings.svg");
            }
        }

        /// <summary> image of button Return</summary> 
        public static string LocalReturnIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.FiveWay, "5way_icon_return.svg");
            }
        }

        /// <summary> image of button Source</summary> 
        public static string Local5WaySourceIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.FiveWay, "5way_icon_source.svg");
            }
        }

        /// <summary> image of button Power</summary> 
        public static string Local5WayPowerIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.FiveWay, "5way_icon_power.svg");
            }
        }

        /// <summary> image of button Up/Down</summary> 
        public static string Local5WayUpDownIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.FiveWay, "5way_icon_updown.svg");
            }
        }

        /// <summary> image of button Left/Right</summary> 
        public static string Local5WayLeftRightIcon
        {
            get
            {
                return getLocalResource(PanelKeyType.FiveWay, "5way_icon_leftright.svg");
            }
        }

        /// <summary>
        /// Computed once on the first read and cached in sharedResPath. Later reads return the
        /// stored value without touching the file system.
        /// </summary>
        public static string SharedResPath
        {
            get
            {
                // A null field means the path has not been built yet. Once set, it is never
                // cleared.
                if (sharedResPath == null)
                {
                    // Hidden folder under the per-user shared directory named by the platform's
                    // TZ_USER_SHARE variable. For example, a value of <share> gives
                    // <share>/.panelkeyapp.
                    sharedResPath = Tizen.System.PlatformConfig.GetEnv("TZ_USER_SHARE") + "/.panelkeyapp";
                    Logger.Info("shared dir:" + sharedResPath);
                    if (!Directory.Exists(sharedResPath))
                    {
                        // Runs only when the folder is missing, so an existing folder and its
                        // contents are left intact across application runs. CreateDirectory also
                        // creates any missing parent folders.
                        Directory.CreateDirectory(sharedResPath);
                        Logger.Info("created shared dir");
                    }
                }
                return sharedResPath;
            }
        }

        /// <summary>
        /// Each call adds another handler with +=, so calling this twice makes every theme change
        /// get logged twice. No method here removes the handler.
        /// </summary>
        public static void RegisterThemeChangeEvent()
        {
            Tizen.TV.UIFW.UIConfig.ThemeHelper.Instance.ThemeChanged += OnThemeChanged;
        }

        /// <summary>
        /// The string argument is written to the log as the current theme. No resource path in this
        /// class depends on it.
        /// </summary>
        private static void OnThemeChanged(object sender, string e)
        {
            Logger.Info("Current Theme : " + e);
        }
    }
}
