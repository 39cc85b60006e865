/*
 * Answers questions about the TV platform that the virtual remote uses to choose keys, layouts and
 * behaviour. Most methods read a system_info feature flag or a vconf key on every call and return
 * the value as a bool or int, usually logging it. A few combine several reads into one decision:
 * for example, default colour mode depends on app-running, MBR/HTS, EPG and country/DTV checks
 * made in that order. CheckMbrMode fills the static MBR fields, and IsMbrMode, GetMbrActiveMode,
 * GetMbrActiveInfo, CheckMBRKeySupport and the IsMBR_* queries return what its last call stored.
 * The "remote.connection_status" preference is shared state: the Bluetooth callback,
 * CheckSupportOnScreeRemote and IsFactoryReset all write it, and CheckSupportOnScreeRemote also
 * reads it as a cache.
 */
using System;
using System.Collections.Generic;

using Tizen.Applications;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using Tizen.TV.System.Hdmicec;
using Tizen.TV.System.Mbr;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Security.CA;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.ContextAware;
using Tizen.TV.Application;
using Tizen.TV.System.Information;

namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// All members used by the rest of the app are static, so the cached MBR state and flags are
    /// shared process-wide rather than per instance.
    /// </summary>
    internal class CheckApi
    {
        /// <summary>
        /// Set by SetChannelInputBoxStat: true while the channel input box holds non-blank text.
        /// </summary>
        public static bool IsChannelInput { get; set; } = false;
        public static bool IsFilterInputBoxCreate = false;

        /// <summary>
        /// Activity info cached by the last CheckMbrMode. It is null unless that call reached the
        /// Mbr service query and got a result. CheckMBRKeySupport indexes its two key maps.
        /// </summary>
        private static Tizen.TV.System.Mbr.ActivityInfoUnit activityInfo = null;
        /// <summary>
        /// Result of the last CheckMbrMode. It is false until that method first runs, unless the
        /// test override in ResourceDef is set.
        /// </summary>
        private static bool isMBRMode = false;
        /// <summary>
        /// Activity mode from the last CheckMbrMode. It stays ActivityModeNone on the IP and rvu
        /// paths, because those paths return before the Mbr service is asked.
        /// </summary>
        private static Tizen.TV.System.Mbr.MbrActivityMode nActiveMode = Tizen.TV.System.Mbr.MbrActivityMode.ActivityModeNone;
        /// <summary>
        /// The idle and resume flags are only stored and returned here, through
        /// SetIdleFlag/IsGetIdle and SetResumeFlag/IsGetResume.
        /// </summary>
        private static bool isGetResume = false;
        private static bool isGetIdle = false;
        public static bool isMhegHbbtvTTXType = false;
        public static bool isSupportEuropeanModel = false;
        public static bool isZigoo = false;
        /// <summary>
        /// App ids that make AppIsRunning report true when the last service was "app-source" and
        /// one of them is recorded as the booting app. Matching is exact string equality.
        /// </summary>
        private static readonly string[] NativeAppList = new string[] {
            "org.tizen.netflix-app",
            "org.tizen.primevideo",
            "org.tizen.browser"
        };

        public static bool isSupportDefaultColorMode = false;
        public static bool isLayoutSuppotVoice = false;
        /// <summary>
        /// When true, IsClosedWithCHkeys and IsSupportDefaultColorMode return false at once, before
        /// any other check. This class reads it but never assigns it.
        /// </summary>
        public static bool isAppRunning = false;

        /// <summary>
        /// Returns true when an installed operator profile in slot 10 or higher has the TV mode
        /// currently in use. A match also sets KeyPadCheck.IsDisusedBtnTVKeyHome, which stays true
        /// unless the operator's ESOURCE_APP has a non-empty URL. It returns false on a null
        /// profile object, a failed profile query, no matching profile, or any exception.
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
                List<OperatorProfile.OperatorProfileData> operatorProfilesData;
                result = operatorProfile.GetInstalledOperatorProfiles(out operatorProfilesData);
                if (result == true && operatorProfilesData != null)
                {
                    CommLogger.Error(string.Format("GetInstalledOperatorProfiles profiles count {0}", operatorProfilesData.Count));
                    foreach (OperatorProfile.OperatorProfileData data in operatorProfilesData)
                    {
                        // Profiles in slots below 10 are never compared; only slot ids of 10 and
                        // above can produce a match.
                        if (data.slotId < 10)
                            continue;

                        // The current mode is queried again for each remaining profile. If the
                        // navigation service cannot be created, the default-constructed TvMode is
                        // what gets compared.
                        TvMode currentTvMode = new TvMode();
                        using (var svc_navi = TVServiceAPI.Instance().CreateServiceNavigation(Profile.Main, 0))
                        {
                            if (svc_navi != null)
                            {
                                svc_navi.GetTvMode(currentTvMode);
                            }
                        }

                        CommLogger.Error(string.Format(" {0} {1}", data.profileType, data.tvMode));
                        // The first matching profile ends the method with true, so any later
                        // profiles in the list are never examined.
                        if (data.tvMode == currentTvMode)
                        {
                            CommLogger.Error("This TVkey profile is currently active.");
                            KeyPadCheck.IsDisusedBtnTVKeyHome = true;

                            OperatorApplications opapps = API.GetOperatorApplications();
                            if (opapps == null)
                            {
                                CommLogger.Error("GetOperatorApplications FAILED.");
                                // Still returns true: the profile matched, but without the
                                // applications object the home button stays flagged as disused.
                                return true;
                            }

                            OperatorApplications.Info opAppDetails = opapps.GetApplicationInfo(OperatorApplications.OperatorAppType.ESOURCE_APP);
                            // The null-conditional makes a null URL behave like an empty one:
                            // null?.Length > 0 evaluates to false, so the flag stays true.
                            if (opAppDetails.applicationURL?.Length > 0)
                            {
                                CommLogger.Error("TVKEY ESOURCE_APP is supported.");
                                KeyPadCheck.IsDisusedBtnTVKeyHome = false;
                            }
                            return true;
                        }
                    }

                }
                else
                {
                    CommLogger.Error(string.Format("GetInstalledOperatorProfiles failed [{0}/{1}]", result, (operatorProfilesData != null)));
                    return false;
                }
            }
            catch (DllNotFoundException e)
            {
                // Listed before the general catch so that a missing native library is logged as a
                // lack of TVKey support rather than as a generic error.
                CommLogger.Error("TVKey is NOT Supported. " + e.Message);
                return false;
            }
            catch (Exception e)
            {
                CommLogger.Error("Error: " + e.Message);
                return false;
            }
            // Reached when the profile query succeeded but no profile matched, which includes an
            // empty profile list.
            return false;
        }

        public static bool IsPenSeeProduct()
        {
            bool isPenSee = Tizen.TV.System.Config.system_info.GetBoolean(SystemInfoKeye.PENSEE_SUPPORT);
            CommLogger.Error(string.Format("is pensee status: {0}", isPenSee));
            return isPenSee;
        }

        public static bool IsB2BSupport()
        {
            bool isB2B = Tizen.TV.System.Config.system_info.GetBoolean(SystemInfoKeye.BPAI_SUPPORT_B2B);
            CommLogger.Error(string.Format("B2B support: {0}", isB2B));
            return isB2B;
        }

        public static bool IsPortLandSupport()
        {
            bool isPortLand = Tizen.TV.System.Config.system_info.GetBoolean(SystemInfoKeye.SUPPORT_MENU_WIDGET_ROTATION);
            CommLogger.Error(string.Format("portland support: {0}", isPortLand));
            return isPortLand;
        }

        /// <summary>
        /// Two independent sources can mark the set as frame-type: the rotation-widget system flag
        /// (checked first) and the portrait-mode custom feature flag. Either one alone gives true.
        /// </summary>
        public static bool IsSeroOrFrameModel()
        {
            if (IsPortLandSupport() == true) // Sero
            {
                CommLogger.Error("frame model!");
                return true;
            }
            else
            {
                if (Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/frame_portrait_mode_support"))
                {                    
                    CommLogger.Error("frame model!");
                    return true;
                }
            }            
            return false;
        }

        /// <summary>
        /// Driven solely by the signage UI style flag. CheckSupportOnScreeRemote and
        /// IsSupportSecert read the same flag directly.
        /// </summary>
        public static bool IsSupportLFDProduct()
        {
            if (Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/function_osd.use_signage_ui_style"))
            {
                CommLogger.Error("LFD product");
                return true;
            }
            return false;
        }

        public static bool IsColor123ToggleKeySupport()
        {
            if (Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/function_osd.sc_has_color123_key"))
            {
                CommLogger.Error("Color123 Toggle key support!");
                return true;
            }
            CommLogger.Error("Color123 Toggle key NOT support!");
            return false;
        }

        /// <summary>
        /// The test override returns true without touching the cached field. Otherwise this returns
        /// whatever CheckMbrMode last stored.
        /// </summary>
        public static bool IsMbrMode()
        {
            if (ResourceDef.TestMbr)
                return true;

            return isMBRMode;
        }

        public static MbrActivityMode GetMbrActiveMode()
        {
            return nActiveMode;
        }

        public static ActivityInfoUnit GetMbrActiveInfo()
        {
            return activityInfo;
        }

        /// <summary>
        /// Recomputes the MBR state by checking, in order, the test override, the IP-control vconf
        /// key, an rvu current source, and then the Mbr service's activity. The first check that
        /// applies decides the result. On the service path, MBR mode ends up true unless the
        /// activity mode is HTS-out, even when the activity info is null or the query throws.
        /// </summary>
        public static void CheckMbrMode()
        {
            // The test path sets the mode and flag but returns before the reset below, so
            // activityInfo keeps whatever an earlier call left in it.
            if (ResourceDef.TestMbr)
            {
                isMBRMode = true;
                nActiveMode = ResourceDef.TestMbrActive;
                CommLogger.Error(string.Format("=====>>> {0}, {1}",  isMBRMode, nActiveMode));
                return;
            }
            // Reset first so that every early return below leaves a consistent "not MBR, mode
            // None, no info" base, and only the branch taken changes it.
            isMBRMode = false;
            nActiveMode = MbrActivityMode.ActivityModeNone;
            activityInfo = null;
            string isIpValue = Tizen.TV.System.Vconf.GetString("db/mvpd_list/is_ipcontrol");
            CommLogger.Error("isIpValue : " + isIpValue);
            // An IP-controlled set-top box counts as MBR mode without querying the Mbr service, so
            // activityInfo stays cleared on this path.
            if (isIpValue != null && isIpValue == "IP")
            {
                isMBRMode = true;
                CommLogger.Error(string.Format("=====>>> {0}, {1}", isMBRMode, nActiveMode));
                return;
            }
            String isRvuValue = null;
            isRvuValue = Tizen.TV.System.Vconf.GetString("memory/eden/source/current_source");
            CommLogger.Error("isRvuValue : " + isRvuValue);
            // A plain substring test on the raw JSON-like text, not a parse. Any value containing
            // "source_type":"rvu" exactly, with no spaces around the colon, matches.
            if (isRvuValue != null && isRvuValue.Contains("\"source_type\":\"rvu\""))
            {
                isMBRMode = true;
                CommLogger.Error(string.Format("=====>>> {0}, {1}", isMBRMode, nActiveMode));
                return;
            }

            MbrActivityIndex nActiveIndex = Mbr.GetActivityIndex();
            CommLogger.Error(string.Format("Current Activity Index: {0}", nActiveIndex));
            if (nActiveIndex == MbrActivityIndex.ACTIVITY_INDEX_INVALID)
            {
                CommLogger.Error("Mbr Get Invalid Activity Index!!");
            }

            // If the service is unsupported or the index is invalid, the state stays as reset:
            // isMBRMode false and mode None.
            if (!Mbr.IsSupported() || nActiveIndex == MbrActivityIndex.ACTIVITY_INDEX_INVALID)
            {
                CommLogger.Error(string.Format("=====>>> {0}, {1}", isMBRMode, nActiveMode));
                return;
            }

            try
            {
                // Cleared again right before the out call, so a previous result cannot be mistaken
                // for this query's result.
                activityInfo = null;
                Mbr.GetCurrentActivityInfo(out activityInfo);
                if (activityInfo != null)
                {
                    CommLogger.Error(string.Format("ACTIVITY_MODE_HTS_OUT : {0} , MBR check : {1}", MbrActivityMode.ActivityModeHTSOut, activityInfo.activityMode));
                    // The mode is recorded before the HTS-out test, so GetMbrActiveMode reports
                    // ActivityModeHTSOut even though MBR mode is then false.
                    nActiveMode = activityInfo.activityMode;
                    if (MbrActivityMode.ActivityModeHTSOut == activityInfo.activityMode)
                    {
                        isMBRMode = false;
                        CommLogger.Error(string.Format("=====>>> {0}, {1}", isMBRMode, nActiveMode));
                        return;
                    }                    
                }
            }
            catch (Exception e)
            {
                CommLogger.Error(string.Format("Cannot get Activity Info - Exception: {0}", e));
            }

            // Reached on any non-HTS-out mode, on null info, or after an exception. In the last
            // two cases the mode remains ActivityModeNone.
            isMBRMode = true;
            CommLogger.Error(string.Format("=====>>> {0}, {1}", isMBRMode, nActiveMode));
        }

        /// <summary>
        /// Returns true when the keycode is set in either key map of the info cached by
        /// CheckMbrMode. It returns false when the service is unsupported, no info is cached, the
        /// keycode is negative, or the lookup throws.
        /// </summary>
        public static bool CheckMBRKeySupport(int keycode)
        {
            try
            {
                if (Mbr.IsSupported() && activityInfo != null)
                {
                    // The keycode >= 0 guard keeps a negative index out of the maps. A keycode
                    // beyond their range throws instead, and the catch below turns that into
                    // false.
                    if (keycode >= 0 && (activityInfo.supportedKeyMapForFirst[keycode] || activityInfo.supportedKeyMapForSecond[keycode]))
                    {
                        CommLogger.Error(string.Format("KeyCode : {0} supported!!", keycode));
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message ?? "");
            }

            CommLogger.Error(string.Format("KeyCode: {0} Not support!!", keycode));
            return false;
        }

        public static bool IsSupportIWB()
        {
            return Tizen.TV.System.Config.system_info.GetBoolean(SystemInfoKeye.IWB_SUPPORT);
        }

        /// <summary>
        /// On non-IWB products, any non-zero result from the CEC query counts as an active source.
        /// IWB products return false without querying CEC at all.
        /// </summary>
        public static bool IsCecHasActiveSource()
        {
            if(IsSupportIWB() == false)
            {
                int nRet = HdmiCec.CecHasActiveSource();
                return nRet == 0 ? false : true;
            }
            else
            {
                CommLogger.Error("PENSEE product remove cec support!");
                return false;
            }
        }

        /// <summary>
        /// On each callback the cached connection status is set to false first, then back to true
        /// only if the vconf read succeeds and reports a connected smart remote.
        /// </summary>
        // Kept so the registered callback is not collected.
        private static Tizen.TV.System.Vconf.VconfCallBack btConnectionCallBack = BtConnectionCB;

        /// <summary>
        /// Re-reads the smart remote's connection whenever its vconf key changes.
        /// </summary>
        public static void SetBtConnectVconfNotify()
        {
            // Passes the static delegate field rather than a method group, so the registered
            // callback stays referenced. The user data is IntPtr.Zero because BtConnectionCB
            // ignores it.
            Tizen.TV.System.Vconf.NotifyKeyChanged("memory/bluetooth/bt_smart_rc_connected", btConnectionCallBack, IntPtr.Zero);
        }

        /// <summary>
        /// Neither argument is used; the callback's only output is the preference value it writes.
        /// </summary>
        private static void BtConnectionCB(IntPtr node, IntPtr userData)
        {
            CommLogger.Error("BtConnectionCB!!");

            bool value = false;
            Preference.Set("remote.connection_status", false);

            int nRet = Tizen.TV.System.Vconf.GetBool("memory/bluetooth/bt_smart_rc_connected", out value);
            CommLogger.Error(string.Format("bt_smart_rc_connected: {0}", value));
            if (nRet == 0 && value == true)
            {
                CommLogger.Error("BT is connected!!");
                Preference.Set("remote.connection_status", true);
            }
        }

        /// <summary>
        /// Decides whether the on-screen remote is supported. IWB gives false. A cached true
        /// preference gives true. Otherwise a live Bluetooth read is tried, and failing that,
        /// product feature flags decide. Only a cached true short-circuits: a cached false is
        /// re-evaluated on every call.
        /// </summary>
        public static bool CheckSupportOnScreeRemote()
        {
            if (IsSupportIWB() == true)
            {
                CommLogger.Error("VD_PRODUCT_TYPE : IWB");
                return false;
            }
            // Contains is checked first so that Get<bool> is only called on a key that exists.
            if (Preference.Contains("remote.connection_status"))
            {
                if (Preference.Get<bool>("remote.connection_status"))
                {
                    CommLogger.Error("remote.connection_status is connected!!");
                    return true;
                }
            }
            bool value = false;
            int nRet = Tizen.TV.System.Vconf.GetBool("memory/bluetooth/bt_smart_rc_connected", out value);
        
            CommLogger.Error(string.Format("bt_smart_rc_connected: {0}", value));
            if (nRet == 0 && value == true)
            {
                // A live connection is cached as true, so later calls return from the preference
                // without reading vconf.
                Preference.Set("remote.connection_status", true);
                return true;
            }
            else
            {
                bool support = false;
                // When the signage flag is true, IsSupportLFDProduct reads the same flag again, so
                // support is true in this branch. Simple IR support only matters on non-signage
                // products.
                if (Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/function_osd.use_signage_ui_style") == true)
                {
                    support = IsSupportLFDProduct();
                    CommLogger.Error(string.Format("use_signage_ui_style: {0}", support));
                }
                else
                {
                    support = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/simple_ir_rc_supported");
                    CommLogger.Error(string.Format("simple_ir_rc_supported: {0}", support));
                }
        
                // The fallback result is cached even when false. A false value is not trusted on
                // later calls, since only true short-circuits above.
                Preference.Set("remote.connection_status", support);
                return support;
            }
        }

        /// <summary>
        /// Country id 7 forces true whatever the feature flag says. Any other country returns the
        /// product.ttx_support flag.
        /// </summary>
        public static bool IsSupportTTX()
        {
            bool bret = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.ttx_support");
            {
                int countryId = GetCountryId();
                if (countryId == 7)
                {
                    CommLogger.Error("system_settings_get_value_int(SYSTEM_SETTINGS_KEY_COUNTRY, &countryId) : {ret}");
                    return true;
                }
               
                CommLogger.Error(string.Format("Support ttx: {0}", bret));
                return bret;
            }
        }

        /// <summary>
        /// The vconf return code is not checked, so the result is whatever the out parameter holds
        /// after the read.
        /// </summary>
        public static int GetCountryId()
        {
            int countryId = -1;
            Tizen.TV.System.Vconf.GetInt("db/system/country", out countryId);
            CommLogger.Debug(string.Format("country id {0}", countryId));
            return countryId;
        }

        /// <summary>
        /// Returns the REGION system string as is; the vconf country id is a separate value read by
        /// GetCountryId.
        /// </summary>
        public static string GetLocal()
        {
            string locale = Tizen.TV.System.Config.system_info.GetString(SystemInfoKeye.REGION);
            CommLogger.Debug("Country : {ret}");
            return locale;
        }
        
        public static int GetDtvType()
        {
            int dtv = Tizen.TV.System.Config.system_info.GetInt(SystemInfoKeye.BROADCASTING);
            CommLogger.Debug(string.Format("Dtv type : {0}", dtv));
            return dtv;
        }
        
        /// <summary>
        /// Returns the raw current-source text, which may be null. CheckMbrMode scans this same key
        /// for an rvu source.
        /// </summary>
        public static string GetSourceType()
        {
            string sourceType = Tizen.TV.System.Vconf.GetString("memory/eden/source/current_source");            
            return sourceType;
        }

        /// <summary>
        /// True for country ids 23 and 37. Any other country falls back to DTV type 1.
        /// IsEuropeanModel and the last step of IsSupportDefaultColorMode apply the same
        /// country/DTV test.
        /// </summary>
        public static bool IsSupportEuropeanModel()
        {
            int countryId = GetCountryId();
            if (countryId == 23 || countryId == 37)
            {
                return true;
            }
            else
            {
                int dtv = GetDtvType();
                if (dtv == 1)
                {
                    return true;
                }
            }                       
            return false;
        }

        /// <summary>
        /// Only the two exact locale strings en_US.utf8 and ko_KR.utf8 qualify. A null or different
        /// language gives false.
        /// </summary>
        public static bool IsSupportBixby()
        {
            CommLogger.Debug("check Support Bixby");

            string language = Tizen.TV.System.Vconf.GetString("db/menu_widget/language");
            if (language != null)
            {
                if (language == "en_US.utf8" || language == "ko_KR.utf8")
                {
                    CommLogger.Debug("check language");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Requires the voice-recognition feature flag and the absence of the signage UI style.
        /// Either condition failing returns false.
        /// </summary>
        public static bool IsSupportSecert()
        {
            CommLogger.Debug("IsSupportSecert");
            bool bfeature = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/function_osd.support_voice_recognize");
            if (bfeature == false)
            {
                CommLogger.Error("kantM Hotel TV smart control do not have pause/play key");
                return false;
            }

            bool bret = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/function_osd.use_signage_ui_style");
            if (bret == true)
            {
                CommLogger.Debug("LFD Product");
                return false;
            }

            return true;
        }

        /// <summary>
        /// A non-zero value is treated by IsSupportDefaultColorMode as the guide being shown. A
        /// failed read is only logged, and the out value is returned.
        /// </summary>
        public static int GetEPGState()
        {
            int nEPGState = 0;
            int ret = Tizen.TV.System.Vconf.GetInt("memory/epg/guide_show", out nEPGState);
            if (ret != 0)
            {
                CommLogger.Debug("[VCONF] get EPG state failed [VCONF]");
            }

            return nEPGState;
        }

        /// <summary>
        /// True only when the read succeeds and reports enabled; a failed read counts as disabled.
        /// </summary>
        public static bool IsTouchEnabled()
        {
            bool isTouchEnabled = false;
            int ret = Tizen.TV.System.Vconf.GetBool("db/menu/system/touch_control/touch_enable", out isTouchEnabled);
            if (ret == 0 && isTouchEnabled)
            {
                CommLogger.Error("VCONF_TOUCH_ENABLED ");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reports whether an app occupies the screen. A recent foreground id other than "none"
        /// counts as running unless it is the configured web app or, when no web app id is
        /// configured, the ad-suite app. If that leaves false, a last service of "app-source" whose
        /// booting app is in NativeAppList counts as running. For example, foreground "none",
        /// last_service "app-source" and a booting id equal to a list entry gives true.
        /// </summary>
        public static bool AppIsRunning()
        {
            bool bStatus = false;
            string webAppid = null;

            String appidRecentFG = Tizen.TV.System.Vconf.GetString("memory/wrt/most_recent_foreground");
            if (appidRecentFG != null)
            {
                CommLogger.Info(appidRecentFG ?? "");
                if (appidRecentFG != "none")
                {
                    bStatus = true;
                    webAppid = Tizen.TV.System.Config.system_info.GetCustomString("com.quavilor/featureconf/epop.webid");
                    if (webAppid != null)
                    {
                        CommLogger.Error("web appid: " + webAppid + ", " + appidRecentFG);
                        // A failing app database lookup is logged and leaves bStatus true, so the
                        // foreground app still counts as running.
                        try
                        {
                            AppDB downloadableAppDB = new AppDB();
                            DownloadableApp sapp = downloadableAppDB.GetDownloadableApp(webAppid);
                            // The null-conditional yields null when no downloadable app is found,
                            // and null never equals the non-null foreground id, so that case keeps
                            // the app counted as running.
                            if (sapp?.AppId == appidRecentFG)
                            {
                                bStatus = false;
                            }
                        }
                        catch (Exception e)
                        {
                            CommLogger.Error(e.Message ?? "");
                        }
                    }
                    else
                    {
                        // The ad-suite id is only consulted when no web app id is configured,
                        // never in addition to it.
                        String pp_appid = Tizen.TV.System.Vconf.GetString("db/dar/adsuite/appid");
                        if (pp_appid != null)
                        {
                            CommLogger.Info("dar_adsuite_appid: " + pp_appid);
                            if (appidRecentFG == pp_appid)
                            {
                                bStatus = false;
                            }
                        }
                    }
                }
            }

            // The native-app fallback runs both when nothing was in the foreground and when the
            // foreground app was excluded as the web or ad-suite app.
            if (!bStatus)
            {
                String lastAppid = Vconf.GetString("memory/volt/last_service");
                CommLogger.Debug("last_service : " + lastAppid);
                if (lastAppid != null && lastAppid == "app-source")
                {
                    String lastAppidNativeAppBooting = Vconf.GetString("memory/volt/last_service_app_booting");
                    if (lastAppidNativeAppBooting != null)
                    {
                        CommLogger.Debug("last_service_app_booting : " + lastAppidNativeAppBooting);
                        for (uint i = 0; i < NativeAppList.Length; i++)
                        {
                            if (lastAppidNativeAppBooting == NativeAppList[i])
                            {
                                bStatus = true;
                                break;
                            }
                        }
                    }
                }
            }
        
            CommLogger.Error(string.Format("AppIsRunning: {0}", bStatus));
            return bStatus;
        }

        /// <summary>
        /// MHEG is checked before HbbTV. Each needs a successful read with value true. An exception
        /// from either read is logged and gives false.
        /// </summary>
        public static bool CheckMhegOrHbbtv()
        {
            try
            {
                bool value = false;
                int nRet = Tizen.TV.System.Vconf.GetBool("memory/org.tizen.ug-mheg/numeric-key-active", out value);
                if (nRet == 0 && value == true)
                {
                    CommLogger.Error("MHEG enabled");
                    return true;
                }

                nRet = Tizen.TV.System.Vconf.GetBool("memory/hbbtv/numerical-keys-registered", out value);
                if (nRet == 0 && value == true)
                {
                    CommLogger.Error("HBBTV enabled");
                    return true;
                }
            }
            catch (Exception e)
            {
                CommLogger.Error(string.Format("Exception: {0}", e));
            }
            return false;
        }

        /// <summary>
        /// True only while the wizard mode is exactly "PNP_SETUP". A null or other value gives
        /// false.
        /// </summary>
        public static bool CheckDuringPnp()
        {
            String value = Tizen.TV.System.Vconf.GetString("memory/wizard/wizard_mode");
            if (value != null)
            {
                if (value == "PNP_SETUP")
                {
                    CommLogger.Error("During PNP. Skip to launch 123.");
                    return true;
                }
            }
            return false;
        }

        public static bool IsKoreanLanguage()
        {
            String language = Tizen.TV.System.Vconf.GetString("db/menu_widget/language");
            if (language != null)
            {
                if ("ko_KR.utf8" == language)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same country 23/37 or DTV type 1 test as IsSupportEuropeanModel.
        /// </summary>
        public static bool IsEuropeanModel()
        {
            int countryId = GetCountryId();
            if (countryId == 23 || countryId == 37)
            {
                return true;
            }
            else
            {
                int dtv = GetDtvType();
                if (dtv == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only for country ids 0 and 2.
        /// </summary>
        public static bool IsUSorKR()
        {
            int countryId = GetCountryId();
            if(countryId == 0 || countryId == 2)
            {
                CommLogger.Debug("is US or KOR");
                return true;
            }
            CommLogger.Debug("Not US or KOR");
            return false;
        }

        public static bool IsSupportMBR()
        {
            return Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/mbr_support");
        }

        /// <summary>
        /// The test override returns true before the ECO_IDLE_STATE system flag is read.
        /// </summary>
        public static bool IsSupportWallProduct()
        {
            if (ResourceDef.TestWall)
                return true;

            return Tizen.TV.System.Config.system_info.GetBoolean(SystemInfoKeye.ECO_IDLE_STATE);
        }

        /// <summary>
        /// A successfully read high-contrast state that is non-zero forces false, while a failed
        /// read falls through to the model check. Any non-zero sc_type then gives true. Because
        /// this test is != 0 and IsHighContrastMode tests == 1, a state of 2 blocks this method
        /// while IsHighContrastMode still reports false.
        /// </summary>
        public static bool IsLightColorRC()
        {            
            int nHCState = 0;
            int ret = Tizen.TV.System.Vconf.GetInt("db/menu/system/accessibility/highcontrast", out nHCState);
            if (ret != 0)
            {
                CommLogger.Debug("[VCONF] get High Contrast state failed [VCONF]");
            }
            else
            {
                if (nHCState != 0)
                {
                    CommLogger.Error(string.Format("IsLightColorRC But It is HC mode, nStateOfHC: {0}", nHCState));
                    return false;
                }
            }

            int nModel = Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/sc_type");
            if (nModel != 0)
            {
                CommLogger.Error("SmartTV is SmartRC White(silver)");
                return true;
            }

            CommLogger.Error("SmartTV is SmartRC Black");
            return false;
        }

        /// <summary>
        /// Decides whether a channel key should close the remote. A running app means no. With a
        /// valid MBR activity, the Mbr service decides by keycode. Otherwise the answer is yes only
        /// outside MBR mode while the viewer state is resume_focus or resume_unfocus.
        /// </summary>
        private bool IsClosedWithCHkeys(int mbrkeycode)
        {

            if (isAppRunning)
            {
                return false;
            }
            else if (Mbr.IsSupported() && Mbr.GetActivityIndex() != MbrActivityIndex.ACTIVITY_INDEX_INVALID)
            {
                if (Mbr.IsSupportedKeycode(mbrkeycode))
                {
                    return true;
                }
                else { return false; }


            }
            else
            {
                // Reached when the Mbr service is unsupported or its index is invalid. IsMbrMode
                // can still be true here through the test, IP or rvu paths, and that blocks the
                // viewer-state check.
                if ((CheckApi.IsMbrMode() == false))
                {
                    String viewerState = Vconf.GetString("memory/tv-viewer/viewer_state");
                    if (viewerState != null)
                    {
                        if (viewerState == "resume_focus" || viewerState == "resume_unfocus")
                        {
                            return true;
                        }
                    }
                }
                return false;
            }


        }

        /// <summary>
        /// True only when the read succeeds and the stored state is exactly 1; a failed read
        /// returns false.
        /// </summary>
        private bool IsIntroductionGuide()
        {
            int state = 0;
            int ret = Tizen.TV.System.Vconf.GetInt("db/voice-app/activate_first_time", out state);
            if (ret != 0)
            {
                CommLogger.Error("[VCONF] get Introduction Guide state failed [VCONF]");
                return false;
            }
            else
            {
                CommLogger.Error(string.Format("[VCONF] Introduction Guid : {0}", state));
                return state == 1 ? true : false;
            }
        }

        /// <summary>
        /// Only the ResourceDef test override can enable volume keys; otherwise the result is
        /// always false.
        /// </summary>
        public static bool IsSupportVolumeKey()
        {
            if (ResourceDef.TestVolumeKey)
                return true;

            return false;
        }

        /// <summary>
        /// Depends on the last CheckMbrMode. Outside MBR mode it is false. Inside, only the video
        /// OTT and audio radio OTT activity modes count.
        /// </summary>
        public static bool IsMBR_OTT_Device()
        {
            bool bRet = false;
            if (!CheckApi.IsMbrMode())
            {
                return false;
            }
            else
            {
                MbrActivityMode activeityMode = CheckApi.GetMbrActiveMode();
                CommLogger.Debug(string.Format(" MBR check : {0}", activeityMode));
                if (MbrActivityMode.ACTIVITY_MODE_VIDEO_OTT == activeityMode || MbrActivityMode.ACTIVITY_MODE_AUDIO_RADIO_OTT == activeityMode)
                {
                    CommLogger.Debug("OTT device connected !!");
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Outside MBR mode it falls back to CEC, so any active HDMI-CEC source counts. In MBR mode
        /// five activity modes count, including both OTT modes, so those devices also satisfy
        /// IsMBR_OTT_Device.
        /// </summary>
        public static bool IsMBR_BD_HTS()
        {
            bool bRet = false;
            if (!CheckApi.IsMbrMode())
            {
                if (CheckApi.IsCecHasActiveSource())
                {
                    bRet = true;
                }
            }
            else
            {
                MbrActivityMode activeityMode = CheckApi.GetMbrActiveMode();
                CommLogger.Debug(string.Format(" MBR check : {0}", activeityMode));
                if (MbrActivityMode.ACTIVITY_MODE_HTS == activeityMode || MbrActivityMode.ACTIVITY_MODE_VIDEO_OTT == activeityMode || MbrActivityMode.ACTIVITY_MODE_AUDIO_BT == activeityMode || MbrActivityMode.ACTIVITY_MODE_AUDIO_OPTICAL == activeityMode || MbrActivityMode.ACTIVITY_MODE_AUDIO_RADIO_OTT == activeityMode)
                {
                    CommLogger.Debug("OTT device connected !!");
                    bRet = true;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Both TV service objects are created inside using blocks, so they are disposed on every
        /// return path. A broadcaster query result greater than zero is taken as success, which
        /// differs from the vconf calls here, where 0 means success.
        /// </summary>
        public static bool IsValsalin()
        {
            using (var controlService = TVServiceAPI.Instance().CreateServiceOperatorSpecControl())
            {
                if (controlService == null)
                {
                    CommLogger.Error("pSospecControl is NULL !!");
                    return false;
                }

                using (var navigationService = TVServiceAPI.Instance().CreateServiceNavigation(Profile.Main, 0))
                {
                    BroadCaster broadCaster = BroadCaster.None;

                    if (navigationService == null)
                    {
                        CommLogger.Error("pServiceNavigation is NULL !!");
                        return false;
                    }
                    TvMode currentTvMode = new TvMode();
                    navigationService.GetTvMode(currentTvMode);
                    CommLogger.Error(string.Format("{0}", currentTvMode));
                    // broadCaster starts as BroadCaster.None and is passed by ref, so the
                    // comparison below only succeeds if the query sets it.
                    int ret = controlService.GetBroadcaster(currentTvMode, ref broadCaster);
                    CommLogger.Error(string.Format("ret is: {0}, {1}", ret, broadCaster));
                    if (ret > 0)
                    {
                        if (broadCaster == BroadCaster.Valsalin)
                        {
                            CommLogger.Error("Valsalin TV!!!");
                            return true;
                        }
                    }
                }
            }
            CommLogger.Error("Not Valsalin TV!!!");
            return false;
        }

        /// <summary>
        /// True only for country id 34.
        /// </summary>
        public static bool IsBrazil()
        {
            int countryId = GetCountryId();
            if (countryId == 34)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The checks run in order and stop at the first that decides: test override, running app,
        /// MBR/HTS or CEC source, EPG shown, then the country/DTV test. For example, no running
        /// app, not MBR, no CEC source, EPG state 0 and country 37 gives true. Country 5 with DTV
        /// type 2 gives false.
        /// </summary>
        public static bool IsSupportDefaultColorMode()
        {
            if (ResourceDef.TestDefaultColorKey)
                return true;
        
            if (isAppRunning)
            {
                return false;
            }
            else if (IsMBR_BD_HTS())
            {
                return false;
            }
            else if (GetEPGState() != 0)
            {
                return false;
            }
            else
            {
                int countryId = GetCountryId();
                if (countryId == 23 || countryId == 37)
                {
                    return true;
                }
                else
                {
                    int dtv = GetDtvType();
                    if(dtv == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a pad visibility status to one of two vconf keys, chosen by the current view.
        /// Number, option and channel views use number_pad_show; every other view uses
        /// virtual_remote_show.
        /// </summary>
        public static void SetPadShowVconf(int value)
        {
            CommLogger.Error(string.Format("{0}", value));
        
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER ||
                KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION ||
                KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL)
            {
                // In these views a focused-show request is only turned into NUMBER_PAD_SHOW_HIDDEN
                // when the real pad is the numeric PIN layout. Other layouts write the focused
                // status unchanged.
                if(KeyPadCheck.realPadType == ResourceDef.LayoutNumPin && value == (int)KeyPadMgr.NumberPadStatus.NUMBER_PAD_SHOW_FOCUSED)
                {
                    value = (int)KeyPadMgr.NumberPadStatus.NUMBER_PAD_SHOW_HIDDEN;
                }                
                Vconf.SetInt("memory/function-osd/number_pad_show", value);
            }
            else
            {
                // For the virtual remote key, every focused-show request is stored as
                // NUMBER_PAD_SHOW_HIDDEN.
                if (value == (int)KeyPadMgr.NumberPadStatus.NUMBER_PAD_SHOW_FOCUSED)
                    value = (int)KeyPadMgr.NumberPadStatus.NUMBER_PAD_SHOW_HIDDEN;
                Vconf.SetInt("memory/function-osd/virtual_remote_show", value);
            }
        }

        /// <summary>
        /// The direction is persisted as its integer enum value; GetPostionVconf casts it back.
        /// </summary>
        public static void SetPostionVconf(BtnFocMgr.Direction dir)
        {
            CommLogger.Debug(string.Format("========= SET DIR: {0} ======================", dir));
            Vconf.SetInt("db/functionosd/position", (int)dir);
        }
        
        /// <summary>
        /// A failed read defaults to Bottom. A successful read is cast to Direction without a range
        /// check, so a stored integer with no matching member produces an unnamed enum value.
        /// </summary>
        public static BtnFocMgr.Direction GetPostionVconf()
        {
            int direction = 0;
            int ret = Vconf.GetInt("db/functionosd/position", out direction);
            if (ret != 0)
            {
                CommLogger.Debug("========= GET DIR: AppBtnFocMgr.Direction.Bottom ======================");
                return BtnFocMgr.Direction.Bottom;
            }
            else
            {
                CommLogger.Debug(string.Format("========= GET DIR: {0} ======================", direction));
                return (BtnFocMgr.Direction)direction;
            }
        }

        /// <summary>
        /// The settings return code is ignored; the out value is returned as read.
        /// </summary>
        public static bool IsTtsOn()
        {
            bool bTTSFeatureValue = false;
            SystemSettings.GetValueBool(SystemSettingsKey.AccessibilityScreenReaderSupport, out bTTSFeatureValue);

            return bTTSFeatureValue;
        }

        public static bool IsGetIdle()
        {
            CommLogger.Error(string.Format("Idle Flag: {0}", isGetIdle));
            return isGetIdle;
        }

        public static void SetIdleFlag(bool flag)
        {
            isGetIdle = flag;
        }

        public static bool IsGetResume()
        {
            CommLogger.Error(string.Format("Idle Flag: {0}", isGetResume));
            return isGetResume;
        }

        public static void SetResumeFlag(bool flag)
        {
            isGetResume = flag;
        }

        /// <summary>
        /// Always false; no platform state is read.
        /// </summary>
        public static bool IsChannelEditorMode()
        {
            return false;
        }

        /// <summary>
        /// Products with a display rotator read rotation_state. Portrait-capable frame products
        /// read auto_rotation. All others return true (landscape) without reading. Rotation values
        /// 1 and 3 mean landscape, so a reading of 2 returns false.
        /// </summary>
        public static bool IsLandScapeMode()
        {
            int rotation = 1;

            if (Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/display_rotator_supported"))
            {
                Tizen.TV.System.Vconf.GetInt("db/sysman/rotation_state", out rotation);
            }
            else
            {
                if (Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/frame_portrait_mode_support"))
                {
                    Tizen.TV.System.Vconf.GetInt("db/sysman/auto_rotation", out rotation);
                }
                else
                {
                    CommLogger.Error("Not Frame or Sero TV!!");
                    return true;
                }
                
            }

            CommLogger.Error(string.Format("---------<<Rotation = ${0}>>---------", rotation));
            if (rotation == 1 || rotation == 3)
            {
                CommLogger.Error("LandScape Mode!!");
                return true;
            }
            else
            {
                CommLogger.Error("Potraite Mode!!");
                return false;
            }
        }

        /// <summary>
        /// True only for a stored value of exactly 1. A failed read is logged, and the out value
        /// then decides.
        /// </summary>
        public static bool IsEnlargeMode()
        {
            int vzStateOfResize = 0;
            int ret = Vconf.GetInt("db/menu/system/accessibility/focuszoom", out vzStateOfResize);
            if (ret != 0)
            {
                CommLogger.Debug("[VCONF] vconf get db/menu/system/accessibility/focuszoom failed.[VCONF]");
            }

            return vzStateOfResize == 1;
        }

        /// <summary>
        /// Same exact-1 rule as IsEnlargeMode; other non-zero values count as off here, unlike in
        /// IsLightColorRC.
        /// </summary>
        public static bool IsHighContrastMode()
        {
            int nHCState = 0;
            int ret = Vconf.GetInt("db/menu/system/accessibility/highcontrast", out nHCState);
            if (ret != 0)
            {
                CommLogger.Debug("[VCONF] db/menu/system/accessibility/highcontrast failed.[VCONF]");
            }

            return nHCState == 1;
        }

        /// <summary>
        /// True only when the stored value is exactly 1. The vconf return code is not checked.
        /// </summary>
        public static bool GetDisAgreement()
        {
            int val = 0;
            Tizen.TV.System.Vconf.GetInt("db/menu/smart_hub/homedatacontrol/defaultdisclaimeragree", out val);

            return val == 1 ? true : false;
        }

        public static bool IsSupportPvrRedordings()
        {
            bool bSupportRecordings = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/pvr.pvr_support");

            CommLogger.Error(string.Format("bSupportRecordings: {0}", bSupportRecordings));
            return bSupportRecordings;
        }

        /// <summary>
        /// Null, empty or a single space clears IsChannelInput and starts the normal exit timer for
        /// ResourceDef.ExitSeconds. Any other text, such as two spaces, sets the flag and starts no
        /// timer.
        /// </summary>
        public static void SetChannelInputBoxStat(string inputText)
        {
            if (inputText != null && inputText != "" && inputText != " ")
            {
                if (inputText.Length > 0)
                {
                    CheckApi.IsChannelInput = true;
                }
                else
                {
                    CheckApi.IsChannelInput = false;
                    KeyPadMgr.Instance.OnStartTimer(ResourceDef.ExitSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
                }
            }
            else
            {
                CheckApi.IsChannelInput = false;
                KeyPadMgr.Instance.OnStartTimer(ResourceDef.ExitSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
            }
        }
        /// <summary>
        /// Exact, case-sensitive comparison with the focused app id. If getting the focused id
        /// throws, the result is false.
        /// </summary>
        public static bool CheckFocusedApp(string appName)
        {
            string focusedAppId = "";
            try
            {
                focusedAppId = AppManagerExtension.GetFocusedAppId();
                if(appName == focusedAppId)
                {
                    return true;
                }
            }
            catch(Exception)
            {
                CommLogger.Error("focused appid is null");
            }

            return false;
        }

        /// <summary>
        /// The TIZENLITE_SUPPORT system value must equal exactly 1.
        /// </summary>
        public static bool IsTizenLite()
        {
            bool isTizenLite = Tizen.TV.System.Config.system_info.GetInt(SystemInfoKeye.TIZENLITE_SUPPORT) == 1;
            CommLogger.Error(string.Format("Lite: {0}", isTizenLite));
            return isTizenLite;
        }

        /// <summary>
        /// DDR size codes 0 and 5 give false; every other code, including unknown ones, gives true.
        /// </summary>
        public static bool IsNeedLongResident()
        {
            int nDDRSize = Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/ddr_memory_size");
            CommLogger.Error(string.Format("DDR Size: {0}", nDDRSize));
            if (nDDRSize == 0 || nDDRSize == 5)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Like IsNeedLongResident, but code 1 is excluded as well, so preloading needs a code
        /// outside 0, 1 and 5.
        /// </summary>
        public static bool IsNeedPreload()
        {
            int nDDRSize = Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/ddr_memory_size");
            CommLogger.Error(string.Format("DDR Size: {0}", nDDRSize));
            if (nDDRSize == 0 || nDDRSize == 5 || nDDRSize == 1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Compares the platform's factory reset counter with the count LaunchCountMemory stored. A
        /// higher platform count is saved and clears the cached remote connection, so
        /// CheckSupportOnScreeRemote re-evaluates. For example, stored 2 and vconf 3 gives true and
        /// stores 3, so the next call returns false until the counter rises again.
        /// </summary>
        public static bool IsFactoryReset()
        {
            int filecount = LaunchCountMemory.GetResetCount();

            int nactualCount = 0;
            int nRet = Tizen.TV.System.Vconf.GetInt("db/factory/factory_reset_count", out nactualCount);
            {
                if (nRet == 0 && nactualCount > filecount)
                {
                    CommLogger.Error(string.Format("vconf Factory count: {0}, file factory count: {1}", nactualCount, filecount));
                    LaunchCountMemory.SetResetCount(nactualCount);
                    Preference.Set("remote.connection_status", false);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the menu language with the saved preference and saves the new one on a
        /// difference, so each change is reported only once. With no saved language, any current
        /// language counts as a change.
        /// </summary>
        public static bool IsLanguageChange()
        {
            string currentLanguage = Tizen.TV.System.Vconf.GetString("db/menu_widget/language");
            string preLanguage = "";
            if(Preference.Contains("setting.current_language"))
            {
                preLanguage = Preference.Get<string>("setting.current_language");
            }

            if (currentLanguage == preLanguage)
            {
                return false;
            }
            else
            {
                CommLogger.Error("pre language: " + preLanguage + ", current language " + currentLanguage);
                Preference.Set("setting.current_language", currentLanguage);
                return true;
            }
        }

        /// <summary>
        /// Returns the custom feature integer unchanged; no default or range check is applied here.
        /// </summary>
        public static int GetChannelDigitCount()
        {      
            return Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/broadcasting.bpapputil.channel_digit_count");
        }
        
    }
}
