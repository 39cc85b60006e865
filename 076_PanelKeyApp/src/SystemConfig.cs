using System;
using Tizen.TV.Application.Window;
using Log = Tizen.Log;
using Tizen.TV.System;
using Tizen.TV.System.Information;
using Tizen.TV.System.Config;
using Tizen.TV.Service.SourceList;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.UIFW.UIConfig;
using Tizen.Applications;

namespace PanelKeyApp
{
    /// <summary>
    /// This class is used for getting system configurations.
    /// </summary>
    public static class SystemConfig
    {
        /// <summary>
        /// The order of these members matters, because each one is compared as an int with the
        /// custom panel_key_type value. Inserting or reordering members shifts the numbers and
        /// breaks IsOneWay.
        /// </summary>
        private enum fs_function_key_level
        {
            FS_FUNCTION_KEY_HORIZONTAL,
            FS_FUNCTION_KEY_VERTICAL,
            FS_FUNCTION_KEY_PDP_VERTICAL,
            FS_FUNCTION_KEY_PDP_HORIZONTAL,
            FS_FUNCTION_KEY_1_KEY,
            FS_FUNCTION_KEY_5_WAY,
            FS_FUNCTION_KEY_1_KEY_R,
        };

        const string TvViewerBannerShow = "memory/tv-viewer/banner_show";
        const string FONumberPadShow = "memory/function-osd/number_pad_show";
        const string FOVirtualRemoteShow = "memory/function-osd/virtual_remote_show";
        const string PanelKeyType = "com.quavilor/featureconf/panel_key_type";
        const string NumOfAV = "com.quavilor/featureconf/product.num_of_av";
        const string NumOfCOMP = "com.quavilor/featureconf/product.num_of_comp";
        const string TheWallVersion = "com.quavilor/featureconf/the_wall_version";
        const string MBRSupport = "com.quavilor/featureconf/mbr_support";
        const string UseEPSid = "com.quavilor/featureconf/5way.use_enterprise_sid";
        const string SystemResetProgress = "memory/menu/general/reset/progressing";
        const string RVUActive = "memory/is_rvu_app_active";
        const string ChBound = "db/legacy-plugins/channelboundapp_launch";
        const string SignageFlag = "com.quavilor/featureconf/5way.use_signage_ui_style";
        const string RotatorSupport = "com.quavilor/featureconf/display_rotator_supported";
        const string SmartMonitor = "com.quavilor/featureconf/product.smart_monitor_feature_support";
        const string PlayVia = "db/menu/system/play_via";
        const string PanelKeyLock = "db/menu/system/general/panel_lock";

        /// <summary>
        /// It return whether panel key is displayable or not.
        /// </summary>
        /// <returns>If true it is displayable else hidden</returns>
        public static bool IsDisplayable()
        {
            // This always returns true, so callers never hide the panel key on the basis of this
            // method.
            return true;
        }

        /// <summary>
        /// Returns is panel key one way or 5 way
        /// </summary>
        public static bool IsOneWay
        {
            get
            {
                int panelType = system_info.GetCustomInt(PanelKeyType);
                Logger.Info("panel key type is " + panelType + " 4,6 ~ oneway, 5 ~ 5way");

                // Only the two single-key layouts count as one-way. The enum starts at 0, so
                // FS_FUNCTION_KEY_1_KEY is 4 and FS_FUNCTION_KEY_1_KEY_R is 6, which matches the
                // "4,6" in the log above. Every other value, including 5 for the 5-way layout,
                // gives false.
                return (panelType == (int)fs_function_key_level.FS_FUNCTION_KEY_1_KEY || panelType == (int)fs_function_key_level.FS_FUNCTION_KEY_1_KEY_R) ? true : false;
            }
        }

        /// <summary>
        /// Returns TVviewerBanner is Visible or not.
        /// </summary>
        public static bool IsTVviewerBannerShow
        {
            get
            {
                int tvViewerValue;
                // The return status of Vconf.GetInt is ignored. If the read fails, the out value
                // is whatever the call left there, so only an exact 1 counts as shown.
                Vconf.GetInt(TvViewerBannerShow, out tvViewerValue);
                return (tvViewerValue == 1) ? true : false;
            }
        }

        /// <summary>
        /// Returns Is FunctionOSD Visible or not.
        /// </summary>
        public static bool IsFunctionOSDShow
        {
            get
            {
                int fNumberPadValue;
                int fRemoteValue;
                Vconf.GetInt(FONumberPadShow, out fNumberPadValue);
                Vconf.GetInt(FOVirtualRemoteShow, out fRemoteValue);
                // The function OSD counts as visible when either the number pad or the virtual
                // remote flag equals 1.
                return (fNumberPadValue == 1 || fRemoteValue == 1) ? true : false;
            }
        }

        /// <summary>
        /// Returns TTS state is ON or not.
        /// </summary>
        public static bool IsTTSON
        {
            get
            {
                bool state;
                // The result of the read is not checked, so the state returned is whatever the out
                // value holds after the call.
                SystemSettings.GetValueBool(SystemSettingsKey.AccessibilityTts, out state);
                Logger.Info(string.Format("Is TTS ON {0}", state));
                return state;
            }
        }

        /// <summary>
        /// Returns Wall Version is 2.0 or not
        /// if true it 2.0 otherwise 1.0
        /// </summary>
        public static bool IsMicroLEDSupport
        {
            get
            {
                int version = system_info.GetCustomInt(TheWallVersion);
                Logger.Info(string.Format("the wall version is {0}", version));
                // A wall version of exactly 2 is treated as MicroLED support. Any other value,
                // including 0 or 3, gives false.
                return (version == 2) ? true : false;
            }
        }

        /// <summary>
        /// Returns RVU app is Active or not
        /// </summary>
        public static bool IsRVUActive
        {
            get
            {
                bool rvuState;
                Vconf.GetBool(RVUActive, out rvuState);
                Logger.Info(string.Format("RVU active state is {0}", rvuState));
                return rvuState;
            }
        }

        /// <summary>
        /// Returns Channel Bound is Active or not 
        /// </summary>
        public static bool IsChannelBoundRunning
        {
            get
            {
                int channelBound;
                Vconf.GetInt(ChBound, out channelBound);
                Logger.Info(string.Format("Channel bound is {0}", channelBound));
                // Only a stored value of 1 means channel bound is running.
                return (channelBound == 1) ? true : false;
            }
        }

        /// <summary>
        /// Returns whether the current app is a Web Hybrid or not
        /// </summary>
        public static bool IsWebHybridApp
        {
            get
            {
                try
                {
                    string appid;
                    AppLaunch applaunch = new AppLaunch();
                    // The id of the app currently on screen is used as the key for the
                    // downloadable-app database lookup.
                    applaunch.GetCurrentShowingApp(out appid);
                    AppDB db = new AppDB();
                    DownloadableApp app = db.GetDownloadableApp(appid);
                    // A downloadable app counts as hybrid only when it has a native ID. A null
                    // app, for example when no record matches the showing app id, also gives
                    // false.
                    if (app?.NativeID != null)
                    {
                        Logger.Info("current app is hybrid app " + app.NativeID);
                        return true;
                    }
                    else
                    {
                        Logger.Info("current app is NOT hybrid app");
                        return false;
                    }
                }
                catch (DownLoadableAppException exception)
                {
                    Logger.Info("exception occur " + exception.ErrorMessage);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns number of AV source
        /// </summary>
        public static int SourceNumOfAV
        {
            get
            {
                return system_info.GetCustomInt(NumOfAV);
            }
        }

        /// <summary>
        /// Returns number of component sources
        /// </summary>
        public static int SourceNumOfCOMP
        {
            get
            {
                return system_info.GetCustomInt(NumOfCOMP);
            }
        }

        /// <summary>
        /// Returns number of hdmi sources
        /// </summary>
        public static int SourceNumOfHDMI
        {
            get
            {
                // Unlike the AV and component counts, this comes from a standard system info key
                // rather than a custom feature key.
                return system_info.GetInt(SystemInfoKeye.NoOfHdmi);
            }
        }

        /// <summary>
        /// Checks MBR support or not
        /// </summary>
        public static bool CheckMBRsupport
        {
            get
            {
                return system_info.GetCustomBoolean(MBRSupport);
            }
        }

        /// <summary>
        /// Check EP product or not
        /// </summary>
        public static bool CheckEPProduct
        {
            get
            {
                return system_info.GetCustomBoolean(UseEPSid);
            }
        }

        /// <summary>
        /// Check using source name or source alias name
        /// </summary>
        public static bool CheckUseSourceName
        {
            get
            {
                // The source name is used when MBR is not supported, and also on EP products even
                // when MBR is supported. An alias name is used only when MBR is supported on a
                // non-EP product.
                return !CheckMBRsupport || CheckEPProduct;
            }
        }

        /// <summary>
        /// Returns is system resetting going on or not
        /// if returns true it is resetting state otherwise not
        /// </summary>
        public static bool IsSystemResetting
        {
            get
            {
                int isSystemResetting;
                Vconf.GetInt(SystemResetProgress, out isSystemResetting);
                // Any non-zero value, not just 1, is treated as a reset in progress.
                return isSystemResetting != 0;
            }
        }

        /// <summary>
        /// Launch the System popup like AV/Component disconnect popup
        /// </summary>
        /// <param name="type">To get System popup type</param>
        /// <param name="timeout">Timeout for keeping Popup</param>
        public static void PopupSystemAlert(string type, int timeout = 3)
        {
            AppControl appControl = new AppControl
            {
                Operation = AppControlOperations.Default,
                ApplicationId = "org.tizen.alert-syspopup"
            };

            // The null-conditional skips adding the extras if ExtraData is null. The launch
            // request is still sent in that case, just without a type or timeout.
            appControl.ExtraData?.Add("type", type);
            // The timeout goes to the popup as a decimal string. The default 3 is sent as "3".
            appControl.ExtraData?.Add("timeout", timeout.ToString());

            AppControl.SendLaunchRequest(appControl);
        }

        /// <summary>
        /// Returns whether it is a signage or not
        /// </summary>
        public static bool IsSignageModel
        {
            get
            {
                return system_info.GetCustomBoolean(SignageFlag);
            }
        }

        /// <summary>
        /// Returns whether it is a sero model or not
        /// </summary>
        public static bool IsSeroModel
        {
            get
            {
                return system_info.GetCustomBoolean(RotatorSupport);
            }
        }

        /// <summary>
        /// Returns whether it is smart monitor or not
        /// </summary>
        public static bool IsSmartMonitorModel
        {
            get
            {
                return system_info.GetCustomBoolean(SmartMonitor);
            }
        }

        /// <summary>
        /// Returns Play Via mode
        /// </summary>
        public static int GetPlayViaMode
        {
            get
            {
                int playViaMode;
                // The value is passed through unchanged, with no mapping or range check, so
                // callers must interpret the raw mode number.
                Vconf.GetInt(PlayVia, out playViaMode);
                Logger.Info(string.Format("Play Via is {0}", playViaMode));
                return playViaMode;
            }
        }

        /// <summary>
        /// Returns Panel key is locked or not.
        /// </summary>
        public static bool IsPanelKeyLock
        {
            get
            {
                bool isPanelKeyLock;
                // The read status is ignored, so the returned lock state is whatever the out value
                // holds after the call.
                Vconf.GetBool(PanelKeyLock, out isPanelKeyLock);
                Logger.Info(string.Format("Panel Key Lock is {0}", isPanelKeyLock));
                return isPanelKeyLock;
            }
        }
    }
}
