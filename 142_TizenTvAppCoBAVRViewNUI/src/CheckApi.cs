/*
 * Static helpers and shared flags that decide what the pad supports and record its state in vconf.
 * Most checks read a device feature flag or a vconf key and return a bool, with some logging.
 * SetPadShowVconf writes the pad's visibility keys and then reports a show or hide state through
 * EnviromentCheck. It relies on ViewTypes.viewType and realPadType already being set, and reads
 * the JSON states key that GetState parses and ClearState rewrites. The power-off and USB handlers
 * call SetPadShowVconf(2) and raise an exit event, but only while IsExit is false.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using Tizen.TV.System.Manager;
using Tizen.TV.Security.CA;
using Tizen.TV.Service.ContentService;
using Tizen.TV.System.Mbr;
using Tizen.Tv.App.CoBA.VRView.NUI;
using NuiWindow = Tizen.NUI.Window;
using LitJson;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.NUI.Component;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class CheckApi
    {
        // The names 141's KeyPadBase (built here too) calls these checks by.
        public static bool IsTizenLite() => TVProductCheck.IsLite();
        public static bool IsMbrMode() => MbrCheck.IsMbrMode();
        public static bool IsLoadingFinished { get; set; } = false;
        public static string ExitByKeys = null;
        /// <summary>
        /// Read by the power-off and USB handlers. While it is true, those events are only logged.
        /// </summary>
        public static bool IsExit = false;
        public static bool IsInputNumbers { get; set; } = true;
        public static bool IsChannelInput { get; set; } = false;
        public static bool IsNumberOnly = false;
        private static bool isFirstLaunch = true;
        public static string PreviousInputKey = null;
        public static bool isMhegHbbtvTTXType = false;
        public static bool isSupportEuropeanModel = false;
        public static bool IsFilterInputBoxCreate = false;
        public static bool isSupportDefaultColorMode = false;
        public static bool isLayoutSuppotVoice = false;
        public static bool isAppRunning = false;

        /// <summary>
        /// Each access reads the vconf key again and logs it. Nothing is cached, so CheckFocusedApp
        /// makes a fresh vconf read for every comparison.
        /// </summary>
        public static string CurrentFullAppId
        {
            get
            {
                string currentApp = Tizen.TV.System.Vconf.GetString("memory/appfw/current_fullscreen_appid");
                CommLogger.Error("currentApp: " + currentApp);
                return currentApp;
            }
        }

        public static string CurrentPartialAppId
        {
            get
            {
                string currentApp = Tizen.TV.System.Vconf.GetString("memory/appfw/current_partial_appid");
                CommLogger.Error("currentApp: " + currentApp);
                return currentApp;
            }
        }

        /// <summary>
        /// Returns true when an installed operator profile in slot 10 or above matches the current
        /// TV mode, and sets DisUseKey.IsDisusedBtnTVKeyHome as a side effect. It returns false
        /// when there is no such profile, when the profile read fails, or when any exception is
        /// thrown (including a missing native library).
        /// </summary>
        public static bool TVKeyAppSupport()
        {
            try
            {
                OperatorProfile operatorProfile = API.GetOperatorProfile();
                if (operatorProfile == null)
                {
                    CommLogger.Error("GetOperatorProfile FAILED.");
                    return false;
                }
                bool result;
                List<OperatorProfile.OperatorProfileData> operator_platform_profiles;
                result = operatorProfile.GetInstalledOperatorProfiles(out operator_platform_profiles);
                if (result && operator_platform_profiles != null)
                {
                    CommLogger.Error(string.Format("GetInstalledOperatorProfiles profiles count {0}", operator_platform_profiles.Count));
                    foreach (OperatorProfile.OperatorProfileData item in operator_platform_profiles)
                    {
                        // Profiles in slots below 10 are skipped and never compared.
                        if (item.slotId < 10)
                            continue;

                        // The current TV mode is read again for each candidate profile. If
                        // navigation cannot be created, the newly constructed TvMode is compared
                        // as it is.
                        TvMode getTvMode = new TvMode();
                        using (var v = TVServiceAPI.Instance().CreateServiceNavigation(Profile.PROFILE_TUNING_MASTER, 0))
                        {
                            if (v != null)
                            {
                                v.GetTvMode(getTvMode);
                            }
                        }
                        CommLogger.Error(string.Format(" {0} {1}", item.profileType, item.tvMode));

                        // A match marks the TVKey home button as disused, and the ESOURCE check
                        // below may clear that again. If the application service is null, the flag
                        // stays set and the method still returns true.
                        if (item.tvMode == getTvMode)
                        {
                            CommLogger.Error("This TVkey profile is currently active.");
                            DisUseKey.IsDisusedBtnTVKeyHome = true;

                            OperatorApplications operatorApplications = API.GetOperatorApplications();
                            if (operatorApplications == null)
                            {
                                CommLogger.Error("GetOperatorApplications FAILED.");
                                return true;
                            }

                            OperatorApplications.Info myInfo = operatorApplications.GetApplicationInfo(OperatorApplications.OperatorAppType.OPERATOR_APP_ESOURCE);
                            // A null URL makes this compare null > 0, which is false, so only a
                            // non-empty URL clears the flag.
                            if (myInfo.applicationURL?.Length > 0)
                            {
                                CommLogger.Error("TVKEY ESOURCE_APP is supported.");
                                DisUseKey.IsDisusedBtnTVKeyHome = false;
                            }

                            return true;
                        }
                    }
                }
                else
                {
                    CommLogger.Error(string.Format("GetInstalledOperatorProfiles failed [{0}/{1}]", result, operator_platform_profiles != null));
                    return false;
                }
            }
            catch (DllNotFoundException ex)
            {
                CommLogger.Error("TVKey is NOT Supported. " + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                CommLogger.Error("Error: " + ex.Message);
                return false;
            }
            // Reached when profiles were read but none in slot 10 or above matched the current TV
            // mode.
            return false;
        }

        /// <summary>
        /// Besides returning the result, this stores it in IsNumberOnly, so code that reads the
        /// field sees the last check's result. The IP, PIN, ZIP and SPIN number layouts count as
        /// number-only.
        /// </summary>
        public static bool IsNumberOnlyPad()
        {
            if (ViewTypes.realPadType == ResourceDef.LayoutNumIp ||
                ViewTypes.realPadType == ResourceDef.LayoutNumPin ||
                ViewTypes.realPadType == ResourceDef.LayoutNumZip ||
                ViewTypes.realPadType == ResourceDef.LayoutNumSpin
                )
            {
                IsNumberOnly = true;
                CommLogger.Error("number only");
                return true;
            }
            else
            {
                IsNumberOnly = false;
                return false;
            }
        }

        public static bool IsContainsDisplayNumber()
        {
            // This is a substring match, so a launch_mode such as "x,display_number" counts. A
            // null launch_mode returns false.
            if (EntryParameters.launch_mode != null &&
                EntryParameters.launch_mode.Contains("display_number"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void RegisterPowerEventHandler()
        {
            // Passing 2 hides the pad, except that SetPadShowVconf may turn it into 0. The exit
            // event then fires with the generic ETC reason.
            EventHandler<PowerOffEventArgs> power_off_handler = (sender, args) =>
            {
                CommLogger.Info(string.Format("Poweroff reason is: {0},IsExit {1}", args.Reason, IsExit));
                if (IsExit == false)
                {
                    SetPadShowVconf(2);
                    EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                }
            };
            // Each call subscribes another lambda, and every subscribed lambda runs on the event.
            Deviced.EnteredBackGroundStandby += power_off_handler;
        }
        public static void RegisterUsbConnectedEventHandler()
        {
            EventHandler<UsbDeviceActionEventArgs> usb_connected_handler = (sender, args) =>
            {
                CommLogger.Info(string.Format("UsbConnected is: {0} ,IsExit {1}", args.Action, IsExit));
                if (IsExit == false)
                {
                    // Only a "mounted" action triggers the exit. Any other action is just logged.
                    if (args.Action == "mounted")
                    {
                        SetPadShowVconf(2);
                        EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                    }
                }
            };
            UsbDevice.UsbConnected += usb_connected_handler;
        }


        /// <summary>
        /// Returns true only when the voice-recognition feature flag is on and the signage UI style
        /// flag is off.
        /// </summary>
        public static bool IsSupportSecert()
        {
            CommLogger.Debug("IsSupportSecert");
            bool function_osd_support_voice = system_info.GetCustomBoolean("com.quavilor/featureconf/function_osd.support_voice_recognize");
            if (!function_osd_support_voice)
            {
                CommLogger.Error("kantM Hotel TV smart control do not have pause/play key");
                return false;
            }
            bool function_osd_support_signage_style = system_info.GetCustomBoolean("com.quavilor/featureconf/function_osd.use_signage_ui_style");
            if (function_osd_support_signage_style)
            {
                CommLogger.Debug("LFD Product");
                return false;
            }
            return true;
        }
        private static readonly string[] NativeAppList = { "org.tizen.netflix-app", "org.tizen.primevideo", "org.tizen.browser" };

        /// <summary>
        /// Decides whether another app counts as running in the foreground. A foreground app id
        /// other than "none" counts, unless it matches the configured web app or the DAR ad-suite
        /// app. As a fallback, a listed native app booted from app-source also counts.
        /// </summary>
        public static bool AppIsRunning()
        {
            bool ret = false;

            string recent_app = Tizen.TV.System.Vconf.GetString("memory/wrt/most_recent_foreground");
            if (recent_app != null)
            {
                CommLogger.Info(recent_app);

                // This single app id ends the check at once with false, which also skips the
                // app-source fallback below.
                if (recent_app == "IoUE7W2Qpd.VideoCall") //if video call running
                {
                    CommLogger.Error("Video Call is Running, don't support playback!");
                    return false;
                }

                if (recent_app != "none")
                {
                    ret = true;
                    // When a web app id is configured, the AppId of its downloadable app is
                    // compared with the foreground app. Otherwise, the DAR ad-suite app id from
                    // vconf is compared. Either match means the foreground app does not count as
                    // running.
                    string webId = system_info.GetCustomString("com.quavilor/featureconf/epop.webid");
                    if (webId != null)
                    {
                        CommLogger.Error("web appid: " + webId + ", " + recent_app);
                        try
                        {
                            AppDB appdb = new AppDB();
                            DownloadableApp dapp = appdb.GetDownloadableApp(webId);
                            if (dapp?.AppId == recent_app)
                            {
                                ret = false;
                            }
                        }
                        catch (Exception e)
                        {
                            // A lookup failure is only logged, and ret stays true.
                            CommLogger.Error(e.Message);
                        }
                    }
                    else
                    {
                        string dar = Tizen.TV.System.Vconf.GetString("db/dar/adsuite/appid");
                        if (dar != null)
                        {
                            CommLogger.Info("dar_adsuite_appid: " + dar);
                            if (recent_app == dar)
                            {
                                ret = false;
                            }
                        }
                    }
                }
            }

            // Fallback check: if the last service is "app-source" and the booting app is in
            // NativeAppList, the app counts as running.
            if (!ret)
            {
                string str_last_service = Vconf.GetString("memory/volt/last_service");
                CommLogger.Debug("last_service : " + str_last_service);

                if(str_last_service != null && str_last_service == "app-source")
                {
                    string str_last_service_app_booting = Vconf.GetString("memory/volt/last_service_app_booting");
                    if (str_last_service_app_booting != null)
                    {
                        CommLogger.Debug("last_service_app_booting : " + str_last_service_app_booting);

                        for (uint i = 0; i < NativeAppList.Length; i++)
                        {
                            if (str_last_service_app_booting == NativeAppList[i])
                            {
                                ret = true;
                                break;
                            }
                        }
                    }
                }
            }

            CommLogger.Error($"AppIsRunning: {ret}");
            return ret;
        }

        /// <summary>
        /// Returns true only while the wizard mode key equals "PNP_SETUP". A null or any other
        /// value returns false.
        /// </summary>
        public static bool CheckDuringPnp()
        {
            string wizard_mode = Tizen.TV.System.Vconf.GetString("memory/wizard/wizard_mode");
            if (wizard_mode != null)
            {
                if (wizard_mode == "PNP_SETUP")
                {
                    CommLogger.Error("During PNP. Skip to launch 123.");
                    return true;
                }
            }
            return false;
        }
        public static bool IsSupportVolumeKey()
        {
            if (ResourceDef.TestVolumeKey)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Value 1 means show, and any other value means hide. For number, option, channel and
        /// setting views, the value goes to number_pad_show, where 2 becomes 0 only for the PIN
        /// layout. Every other view writes virtual_remote_show, and there 2 always becomes 0.
        /// Example: a number view with a non-PIN layout and value 2 stores 2, then reports "hide".
        /// </summary>
        public static void SetPadShowVconf(int value)
        {
            CommLogger.Error($"{value}");

            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER ||
                ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION ||
                ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL ||
                ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SETTING)
            {
                if (ViewTypes.realPadType == ResourceDef.LayoutNumPin)
                {
                    if (value == 2)
                    {
                        value = 0;
                    }
                }
                Tizen.TV.System.Vconf.SetIntAsync("memory/function-osd/number_pad_show", value);
            }
            else
            {
                // only blocking
                if (value == 2)
                {
                    value = 0;
                }
                Tizen.TV.System.Vconf.SetIntAsync("memory/function-osd/virtual_remote_show", value);
            }

            // If no real pad type has been set, the pad type falls back to the launch parameter.
            string type = ViewTypes.realPadType;
            if (string.IsNullOrEmpty(type))
            {
                type = EntryParameters.type;
            }

            // hide or blocking
            GetState("type", out string id);
            // id starts as the stored "type" state, or "none" if it is missing. It is replaced by
            // the view name only for number pads without a number-only layout, option views and
            // setting views. A channel view shown with 1 keeps the stored id.
            if (value == 1)
            {
                if ((ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER &&
                    ViewTypes.realPadType != ResourceDef.LayoutNumIp &&
                    ViewTypes.realPadType != ResourceDef.LayoutNumPin &&
                    ViewTypes.realPadType != ResourceDef.LayoutNumSpin &&
                    ViewTypes.realPadType != ResourceDef.LayoutNumZip) ||
                    ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION ||
                    ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SETTING)
                {
                    if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
                    {
                        id = "number";
                    }
                    else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                    {
                        id = "option";
                    }
                    else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SETTING)
                    {
                        id = "setting";
                    }
                }
                EnviromentCheck.SetStates(type, "show", id);
            }
            else
            {
                EnviromentCheck.SetStates(type, "hide", id);
            }
        }

        /// <summary>
        /// Parses the JSON object stored in the states key and returns its entry for id. value is
        /// "none" unless the key exists, and the method returns true only in that case.
        /// </summary>
        public static bool GetState(string id, out string value)
        {
            CommLogger.Info("get last memory");
            value = "none";

            string states = Tizen.TV.System.Vconf.GetString("db/function-osd/virtualremote_states");
            if (states == null)
            {
                CommLogger.Info("states is null!");
                return false;
            }

            CommLogger.Info("states: " + states);

            var jsd = JsonMapper.ToObject(states);
            if (jsd != null)
            {
                if (jsd.ContainsKey(id))
                {
                    value = (string)jsd[id];
                    CommLogger.Info("get " + id + ": " + value);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the id entry in the stored JSON to "none" and writes the whole object back. If the
        /// key is missing, or the states are null, nothing is written. With isAsync false, the
        /// blocking SetString is used instead of SetStringAsync.
        /// </summary>
        public static void ClearState(string id, bool isAsync = true)
        {
            CommLogger.Info("clear last memory");

            string states = Tizen.TV.System.Vconf.GetString("db/function-osd/virtualremote_states");
            if (states == null)
            {
                CommLogger.Info("states is null!");
                return;
            }
            var jsd = JsonMapper.ToObject(states);
            if (jsd != null)
            {
                if (jsd.ContainsKey(id))
                {
                    jsd[id] = "none";
                    states = jsd.ToJson();
                    CommLogger.Info("cleared states: " + states);

                    if (isAsync)
                    {
                        Tizen.TV.System.Vconf.SetStringAsync("db/function-osd/virtualremote_states", states);
                    }
                    else
                    {
                        Tizen.TV.System.Vconf.SetString("db/function-osd/virtualremote_states", states);
                    }
                }
            }
        }

        /// <summary>
        /// Reads number_pad_show into value and virtual_remote_show into value1. If the first read
        /// fails, the second is skipped and value1 stays 0. Errors are only logged.
        /// </summary>
        public static void GetPadState(out int value, out int value1)
        {
            value = 0;
            value1 = 0;

            int ret;
            ret = Tizen.TV.System.Vconf.GetInt("memory/function-osd/number_pad_show", out value);
            if (ret != 0)
            {
                CommLogger.Error($"Get Error Vconf, memory/function-osd/number_pad_show: {ret}");
            }
            else
            {
                ret = Tizen.TV.System.Vconf.GetInt("memory/function-osd/virtual_remote_show", out value1);
                if (ret != 0)
                {
                    CommLogger.Error($"Get Error Vconf, memory/function-osd/virtual_remote_show: {ret}");
                }
            }
        }


        /// <summary>
        /// Stores the direction as its enum integer.
        /// </summary>
        public static void SetPositionVconf(TypeDef.Direction dir)
        {
            CommLogger.Debug($"========= SET DIR: {dir} ======================");
            Tizen.TV.System.Vconf.SetIntAsync("db/functionosd/position", (int)dir);
        }

        public static bool IsSupportPvrRedordings()
        {
            bool bSupportRecordings = system_info.GetCustomBoolean("com.quavilor/featureconf/pvr.pvr_support");
            CommLogger.Error($"bSupportRecordings: {bSupportRecordings}");
            return bSupportRecordings;
        }
        /// <summary>
        /// Returns true if appName equals either the fullscreen or the partial app id currently in
        /// focus.
        /// </summary>
        public static bool CheckFocusedApp(string appName)
		{
			if (appName == CurrentFullAppId)
			{
				return true;
			}
			else if (appName == CurrentPartialAppId)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// The SC type values 1, 8, 10, 11 and 14 give the black colour type. Any other value, such
        /// as 2, gives white.
        /// </summary>
        public static KeyPadCheck.SCColorType GetScType()
        {
            int sc_type = TVProductCheck.GetSCTypeValue();
            CommLogger.Error($"sc_type: {sc_type}");
            if (sc_type == 1 ||
                sc_type == 8 ||
                sc_type == 10 ||
                sc_type == 11 ||
                sc_type == 14
                )
            {
                return KeyPadCheck.SCColorType.EColor_Black;
            }
            else
            {
                return KeyPadCheck.SCColorType.EColor_White;
            }
        }
        /// <summary>
        /// A DDR size value of 0, 1 or 5 returns false. Any other value, such as 3, returns true.
        /// </summary>
        public static bool IsNeedPreload()
        {
            int ddr_value = system_info.GetCustomInt("com.quavilor/featureconf/ddr_memory_size");
            CommLogger.Error($"DDR Size: {ddr_value}");
            if (ddr_value == 0 ||
                ddr_value == 5 ||
                ddr_value == 1
                )
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Reports each new factory reset once. Example: a stored count of 2 and a vconf count of 3
        /// returns true and stores 3, so the next call returns false until the vconf count rises
        /// again. If the vconf read fails, it returns false.
        /// </summary>
        public static bool IsFactoryReset()
        {
            int value = LaunchCountMemory.GetResetCount();
            int ret = Tizen.TV.System.Vconf.GetInt("db/factory/factory_reset_count", out int factory_count);
            if (ret == 0 && factory_count > value)
            {
                CommLogger.Error($"vconf Factory count: {factory_count}, file factory count: {value}");
                LaunchCountMemory.SetResetCount(factory_count);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns the raw channel digit count from the feature configuration, without any check.
        /// </summary>
        public static int GetChannelDigitCount()
        {
            return system_info.GetCustomInt("com.quavilor/featureconf/broadcasting.bpapputil.channel_digit_count");
        }

        public static void SetTvviewVconf(string type)
        {
            Tizen.TV.System.Vconf.SetStringAsync("memory/tv-viewer/more_key_option_type", type);
        }

        public static string GetNetWorkType()
        {
            return Tizen.TV.System.Vconf.GetString("db/menu/network/network_type");
        }
        /// <summary>
        /// A failed read is only logged and is not reported to the caller.
        /// </summary>
        public static int GetNetWorkStatus()
        {
            int value = 0;
            int ret = Tizen.TV.System.Vconf.GetInt("memory/dnet/status", out value);
            if (ret != 0)
            {
                CommLogger.Debug("[VCONF] memory/dnet/status failed.[VCONF]");
            }
            return value;
        }

        /// <summary>
        /// Maps the setting, option and number views to file-type names. Any other view, such as
        /// E_VIEW_CHANNEL, gives an empty string.
        /// </summary>
        public static string GetFileType(ViewTypes.ViewType type)
        {
            CommLogger.Info($"View Type: {ViewTypes.viewType}");
            if(type == ViewTypes.ViewType.E_VIEW_SETTING)
            {
                return "Setting";
            }
            else if(type == ViewTypes.ViewType.E_VIEW_OPTION)
            {
                return "Option";
            }
            else if (type == ViewTypes.ViewType.E_VIEW_NUMBER)
            {
                return "Number";
            }
            else
            {
                return "";
            }
        }
    }
}
