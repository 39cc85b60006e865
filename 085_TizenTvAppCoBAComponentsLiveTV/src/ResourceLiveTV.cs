/*
 * Supplies localized texts and icon paths for Live TV and builds the launcher card JSON. Text maps
 * each TextType to a string id and asks ResourceHelper for the text. GenerateLauncherIcon copies a
 * UIDataLauncher into a UIJsonNoExtension and lets SetLauncherIconMovable or SetLauncherIconNormal
 * replace icons, type or extension by source before serializing. TV Plus icons are first looked up
 * through the common service resource path under the TVPlus tag, with a packaged file as fallback.
 * The package install path is resolved through PackageManagerAgent and cached in a static field.
 */
using Tizen.TV.Service.CoBA.Common;

using System;
using System.Runtime.Loader;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
   /// <summary>
   /// Holds the TV Plus service tag and the icon paths that are passed with it to
   /// ResourceHelper.GetCommonServiceRsourcePath.
   /// </summary>
   public static class CommonResourceService
    {
        public const string SERVICETAG_TVPLUS = "TVPlus";

        public const string TVPLUS_SOURCE_ICON = "/icons/Source/source_icon_device_quavilortvplus.png";
        /// <summary>
        /// Evaluated on every read: a K4 resolution gives the 4K file, any other resolution the 2K
        /// file.
        /// </summary>
        public static string TVPLUS_LAUNCHER_FOCUSED_ICON
        {
            get
            {
                if (FSSystemProperty.Resolution == FSSystemProperty.ImageResolution.K4)
                {
                    return "/icons/Eden/eden_i_icon_tvplus_f_4K.png";
                }
                else
                {
                    return "/icons/Eden/eden_i_icon_tvplus_f_2K.png";
                }
            }
        }

        /// <summary>
        /// Same resolution rule as the focused icon, with the unfocused file names.
        /// </summary>
        public static string TVPLUS_LAUNCHER_UNFOCUSED_ICON
        {
            get
            {
                if (FSSystemProperty.Resolution == FSSystemProperty.ImageResolution.K4)
                {
                    return "/icons/Eden/eden_i_icon_tvplus_n_4K.png";
                }
                else
                {
                    return "/icons/Eden/eden_i_icon_tvplus_n_2K.png";
                }
            }
        }
    }

    public static class ResourceLiveTV
    {

        /// <summary>
        /// Members from Air (0) through TV_SID_UNIVERSAL_RECENT (60) run without gaps, since
        /// UpdateingTryAgain falls on 52 just before the explicit 53. The alias members reuse those
        /// values, so Text(TextType.NoSignal) is the same call as Text(TextType.SID_NO_SIGNAL).
        /// Recommended through EXCEPTION_TITLE take 61 to 69.
        /// </summary>
        public enum TextType
        {
            Air,
            Cable,
            Satellite,
            Terrestrial,
            TV_SID_EDEN_LIVE_TV,
            COM_SID_TV,
            TV_SID_QUAVILOR_TV_PLUS,
            TV_SID_INCORRECT_REMOTE_CONTROL,
            TV_SID_EDEN_MIX_FUNCTION_NOT_AVAIL_USE,
            TV_SID_QUAVILOR_SMART_REMOTE,
            SID_FREESAT,
            SID_CANAL_DIGITAL_SAT,
            SID_TIVU,
            TV_SID_NON_CANALDIGITAAL,
            TV_SID_NON_TV_VLAANDEREN,
            TV_SID_NON_TELESAT,
            SID_ASTRA_HD_PLUS,
            TV_SID_DIGITAL_PLUS,
            TV_SID_DSMART,
            TV_SID_DIGITURK,
            TV_SID_FRANSAT,
            COM_TV_SID_FREEVIEW_SAT,
            TV_SID_NC_PLUS_AND_MIX,
            TV_SID_NNK,
            TV_SID_DNT_SKYLINK,
            TV_SID_AIRTEL,
            TV_SID_DNT_HD_AUSTRIA,
            TV_SID_DNT_OTAU_TV,
            TV_SID_DNT_AUSTRIASAT,
            TV_SID_CYFROWY_POLSAT,
            TV_SID_NTV_PLUS,
            TV_SID_TELEKARTA,
            TV_SID_TRICOLOR_TV,
            TV_SID_NON_SUN_DIRECT,
            TV_SID_NON_RCS_RDS,
            TV_SID_NON_SATELLITE_MTS_TV,
            TV_SID_NON_DISHTV,
            TV_SID_NON_KERALAVISION_DIGITALTV,
            TV_SID_NON_GTPL,
            TV_SID_AUTO_TUNING_NON_SIMPLITV,
            TV_SID_ALMA_SAT,
            TV_SID_TKGS,
            TV_SID_COUNTRY_CAJUL_FOCUS_SAT,
            TV_SID_COUNTRY_CAJUL_UPC_DIRECT,
            TV_SID_CAAPR_DIGI_SLOVAKIA,
            TV_SID_CAAPR_SLOVAK_TELEKOM,
            TV_SID_CAAPR_T_MOBILE_CZECH_REP,
            TV_SID_CAAPR_TELLY_CZ,
            TV_SID_A1_BULGARIA,
            TV_SID_OSTERREICHLISTE,
            Information,
            Ok,
            UpdateingTryAgain,
            /// <summary>
            /// Inserting a new implicit member above this line shifts Information through
            /// UpdateingTryAgain up by one, so UpdateingTryAgain would become 53 and equal this
            /// member; the switch in Text would then fail to compile because two case labels share
            /// a value.
            /// </summary>
            TV_SID_HOME_CBAUG_SETUP_LIVE_TV= 53,
            TV_SID_HOME_CBAUG_SETUP_BREADCAST_LIVE_CH_HOME_SCREEN= 54,

            COM_STR_SETUP = 55,
            TV_SID_HOME_CBOCT_ON_NOW_CONTENT_PREVIES_NOT_SUPPORTED = 56,
            TV_SID_RECORDING_STARTED = 57,
            TV_SID_17_PVR_MSG_AUDIO_CHANNEL = 58,

            SID_NO_SIGNAL = 59,
            TV_SID_UNIVERSAL_RECENT = 60,
            // The names the Live TV component (008) uses for the texts above.
            SOURCE_LIVE_TV = TV_SID_EDEN_LIVE_TV,
            SOURCE_LIVE_TV_LAUNCHER = TV_SID_EDEN_LIVE_TV,
            SOURCE_TVPLUS = TV_SID_QUAVILOR_TV_PLUS,
            /// <summary>
            /// NoSignal and TEXT_PIG_NO_SIGNAL both equal 59, so either one resolves through the
            /// SID_NO_SIGNAL case to the "SID_NO_SIGNAL" text.
            /// </summary>
            NoSignal = SID_NO_SIGNAL,
            TEXT_PIG_NO_SIGNAL = SID_NO_SIGNAL,
            TEXT_PIG_AUDIO_ONLY = TV_SID_17_PVR_MSG_AUDIO_CHANNEL,
            // Texts 008 names that this table has no entry for (Text gives "" for them).
            Recommended = 61, CLOSE, CHGCH_NOT_AVAIL_REC, RECORDING, USE_MRC, NOT_AVAIL, RMCMOTION_INFO, ERR, EXCEPTION_TITLE
        }

        /// <summary>
        /// 이 패키지 ID 를 사용하세요!
        /// </summary>
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.livetv";

        /// <summary>
        /// Null means not yet resolved; BASE_PATH fills it on first read.
        /// </summary>
        static string basePath = null;
        /// <summary>
        /// Asks PackageManagerAgent for the install path of PACKAGE_ID on first use and caches it.
        /// A null result is not cached, so the lookup repeats on the next read.
        /// </summary>
        public static string BASE_PATH
        {
            get
            {
                if (basePath == null)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(ResourceLiveTV.PACKAGE_ID);
                    FSLogger.Debug("[%s1] Base Path : [%s2]" ,ResourceLiveTV.PACKAGE_ID, basePath);
                }
                return basePath;
            }
        }
        /// <summary>
        /// Static initializers run in textual order, so PACKAGE_ID and basePath are already set
        /// when this line reads BASE_PATH during type initialization. If the lookup gives null, the
        /// concatenation still yields "/shared/res/".
        /// </summary>
        public static readonly string RESOURCE_BASE_PATH = BASE_PATH + "/shared/res/";


        /// <summary>
        /// Calling a static member triggers type initialization and the package path lookup, so
        /// calling this early moves that work ahead of the first real resource request.
        /// </summary>
        public static void Prepare()
        {
            FSLogger.Debug("ResourceLiveTV : %s1", BASE_PATH);
        }

        /// <summary>
        /// Each case passes a string id to ResourceHelper.Text. Most ids equal the member name,
        /// while Air, Cable, Satellite, Terrestrial, Ok, Information and UpdateingTryAgain map to
        /// different ids. Aliases resolve through the case of the member they equal and cannot have
        /// labels of their own, since the values would repeat.
        /// </summary>
        public static string Text(TextType type)
        {
            switch (type)
            {
                case TextType.Air:
                    return ResourceHelper.Text("SID_AIR");
                case TextType.Cable:
                    return ResourceHelper.Text("SID_CABLE");
                case TextType.Satellite:
                    return ResourceHelper.Text("SID_SATELLITE");
                case TextType.Terrestrial:
                    return ResourceHelper.Text("TV_SID_TERRESTRIAL");
                case TextType.TV_SID_EDEN_LIVE_TV:
                    return ResourceHelper.Text("TV_SID_EDEN_LIVE_TV");
                case TextType.COM_SID_TV:
                    return ResourceHelper.Text("COM_SID_TV");
                case TextType.TV_SID_QUAVILOR_TV_PLUS:
                    return ResourceHelper.Text("TV_SID_QUAVILOR_TV_PLUS");
                case TextType.TV_SID_INCORRECT_REMOTE_CONTROL:
                    return ResourceHelper.Text("TV_SID_INCORRECT_REMOTE_CONTROL");
                case TextType.TV_SID_EDEN_MIX_FUNCTION_NOT_AVAIL_USE:
                    return ResourceHelper.Text("TV_SID_EDEN_MIX_FUNCTION_NOT_AVAIL_USE");
                case TextType.TV_SID_QUAVILOR_SMART_REMOTE:
                    return ResourceHelper.Text("TV_SID_QUAVILOR_SMART_REMOTE");
                case TextType.SID_FREESAT:
                    return ResourceHelper.Text("SID_FREESAT");
                case TextType.SID_CANAL_DIGITAL_SAT:
                    return ResourceHelper.Text("SID_CANAL_DIGITAL_SAT");
                case TextType.SID_TIVU:
                    return ResourceHelper.Text("SID_TIVU");
                case TextType.TV_SID_NON_CANALDIGITAAL:
                    return ResourceHelper.Text("TV_SID_NON_CANALDIGITAAL");
                case TextType.TV_SID_NON_TV_VLAANDEREN:
                    return ResourceHelper.Text("TV_SID_NON_TV_VLAANDEREN");
                case TextType.TV_SID_NON_TELESAT:
                    return ResourceHelper.Text("TV_SID_NON_TELESAT");
                case TextType.SID_ASTRA_HD_PLUS:
                    return ResourceHelper.Text("SID_ASTRA_HD_PLUS");
                case TextType.TV_SID_DIGITAL_PLUS:
                    return ResourceHelper.Text("TV_SID_DIGITAL_PLUS");
                case TextType.TV_SID_DSMART:
                    return ResourceHelper.Text("TV_SID_DSMART");
                case TextType.TV_SID_DIGITURK:
                    return ResourceHelper.Text("TV_SID_DIGITURK");
                case TextType.TV_SID_FRANSAT:
                    return ResourceHelper.Text("TV_SID_FRANSAT");
                case TextType.COM_TV_SID_FREEVIEW_SAT:
                    return ResourceHelper.Text("COM_TV_SID_FREEVIEW_SAT");
                case TextType.TV_SID_NC_PLUS_AND_MIX:
                    return ResourceHelper.Text("TV_SID_NC_PLUS_AND_MIX");
                case TextType.TV_SID_NNK:
                    return ResourceHelper.Text("TV_SID_NNK");
                case TextType.TV_SID_DNT_SKYLINK:
                    return ResourceHelper.Text("TV_SID_DNT_SKYLINK");
                case TextType.TV_SID_AIRTEL:
                    return ResourceHelper.Text("TV_SID_AIRTEL");
                case TextType.TV_SID_DNT_HD_AUSTRIA:
                    return ResourceHelper.Text("TV_SID_DNT_HD_AUSTRIA");
                case TextType.TV_SID_DNT_OTAU_TV:
                    return ResourceHelper.Text("TV_SID_DNT_OTAU_TV");
                case TextType.TV_SID_DNT_AUSTRIASAT:
                    return ResourceHelper.Text("TV_SID_DNT_AUSTRIASAT");
                case TextType.TV_SID_CYFROWY_POLSAT:
                    return ResourceHelper.Text("TV_SID_CYFROWY_POLSAT");
                case TextType.TV_SID_NTV_PLUS:
                    return ResourceHelper.Text("TV_SID_NTV_PLUS");
                case TextType.TV_SID_TELEKARTA:
                    return ResourceHelper.Text("TV_SID_TELEKARTA");
                case TextType.TV_SID_TRICOLOR_TV:
                    return ResourceHelper.Text("TV_SID_TRICOLOR_TV");
                case TextType.TV_SID_NON_SUN_DIRECT:
                    return ResourceHelper.Text("TV_SID_NON_SUN_DIRECT");
                case TextType.TV_SID_NON_RCS_RDS:
                    return ResourceHelper.Text("TV_SID_NON_RCS_RDS");
                case TextType.TV_SID_NON_SATELLITE_MTS_TV:
                    return ResourceHelper.Text("TV_SID_NON_SATELLITE_MTS_TV");
                case TextType.TV_SID_NON_DISHTV:
                    return ResourceHelper.Text("TV_SID_NON_DISHTV");
                case TextType.TV_SID_NON_KERALAVISION_DIGITALTV:
                    return ResourceHelper.Text("TV_SID_NON_KERALAVISION_DIGITALTV");
                case TextType.TV_SID_NON_GTPL:
                    return ResourceHelper.Text("TV_SID_NON_GTPL");
                case TextType.TV_SID_AUTO_TUNING_NON_SIMPLITV:
                    return ResourceHelper.Text("TV_SID_AUTO_TUNING_NON_SIMPLITV");
                case TextType.TV_SID_ALMA_SAT:
                    return ResourceHelper.Text("TV_SID_ALMA_SAT");
                case TextType.TV_SID_TKGS:
                    return ResourceHelper.Text("TV_SID_TKGS");
                case TextType.TV_SID_COUNTRY_CAJUL_FOCUS_SAT:
                    return ResourceHelper.Text("TV_SID_COUNTRY_CAJUL_FOCUS_SAT");
                case TextType.TV_SID_COUNTRY_CAJUL_UPC_DIRECT:
                    return ResourceHelper.Text("TV_SID_COUNTRY_CAJUL_UPC_DIRECT");
                case TextType.TV_SID_CAAPR_DIGI_SLOVAKIA:
                    return ResourceHelper.Text("TV_SID_CAAPR_DIGI_SLOVAKIA");
                case TextType.TV_SID_CAAPR_SLOVAK_TELEKOM:
                    return ResourceHelper.Text("TV_SID_CAAPR_SLOVAK_TELEKOM");
                case TextType.TV_SID_CAAPR_T_MOBILE_CZECH_REP:
                    return ResourceHelper.Text("TV_SID_CAAPR_T_MOBILE_CZECH_REP");
                case TextType.TV_SID_CAAPR_TELLY_CZ:
                    return ResourceHelper.Text("TV_SID_CAAPR_TELLY_CZ");
                case TextType.TV_SID_A1_BULGARIA:
                    return ResourceHelper.Text("TV_SID_A1_BULGARIA");
                case TextType.TV_SID_OSTERREICHLISTE:
                    return ResourceHelper.Text("TV_SID_OSTERREICHLISTE");
                case TextType.Ok:
                    return ResourceHelper.Text("COM_SID_OK");
                case TextType.Information:
                    return ResourceHelper.Text("TV_SID_EDEN_INFORMATION");
                case TextType.UpdateingTryAgain:
                    return ResourceHelper.Text("COM_TV_SID_SMART_HUB_UPDATED_TRY_AGAIN_LATER_KR_SMARTHUB");
                case TextType.TV_SID_HOME_CBAUG_SETUP_LIVE_TV:
                    return ResourceHelper.Text("TV_SID_HOME_CBAUG_SETUP_LIVE_TV");
                case TextType.TV_SID_HOME_CBAUG_SETUP_BREADCAST_LIVE_CH_HOME_SCREEN:
                    return ResourceHelper.Text("TV_SID_HOME_CBAUG_SETUP_BREADCAST_LIVE_CH_HOME_SCREEN");
                case TextType.COM_STR_SETUP:
                    return ResourceHelper.Text("COM_STR_SETUP");
                case TextType.TV_SID_HOME_CBOCT_ON_NOW_CONTENT_PREVIES_NOT_SUPPORTED:
                    return ResourceHelper.Text("TV_SID_HOME_CBOCT_ON_NOW_CONTENT_PREVIES_NOT_SUPPORTED");
                case TextType.TV_SID_RECORDING_STARTED:
                    return ResourceHelper.Text("TV_SID_RECORDING_STARTED");
                case TextType.TV_SID_17_PVR_MSG_AUDIO_CHANNEL:
                    return ResourceHelper.Text("TV_SID_17_PVR_MSG_AUDIO_CHANNEL");
                case TextType.SID_NO_SIGNAL:
                    return ResourceHelper.Text("SID_NO_SIGNAL");
                case TextType.TV_SID_UNIVERSAL_RECENT:
                    return ResourceHelper.Text("TV_SID_UNIVERSAL_RECENT");
                // Values with no case return "" instead of throwing: the members from 61 to 69 and
                // any cast number outside the enum. Example: Text(TextType.Recommended) is 61 and
                // returns "".
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns null for null input. Otherwise it starts with the type from GetUIJsonType and
        /// copies title, subtitle and focused_icon. The source-specific method may then overwrite
        /// icons, type or extension, and default_focus is set to true before serializing. Example:
        /// with is_moveable false and source "RF", the card gets type "IconTitleLauncher" and the
        /// device TV icon in both icon fields.
        /// </summary>
        public static string GenerateLauncherIcon(UIDataLauncher launcherData)
        {
            if (launcherData == null)
                return null;
            // UIJsonNoExtension starts with extension null, so only the TVKEY branch of the
            // movable path puts an object there.
            UIJsonNoExtension uiJsonObj = new UIJsonNoExtension(GetUIJsonType(launcherData.is_moveable));
            uiJsonObj.title = launcherData.title;
            uiJsonObj.subtitle = launcherData.subtitle;
            uiJsonObj.focused_icon = launcherData.focused_icon;
            uiJsonObj.unfocused_icon = launcherData.focused_icon;

            if (launcherData.is_moveable)
            {
                // The movable path does not use source_category.
                SetLauncherIconMovable(launcherData.source, ref uiJsonObj);
            }
            else
            {
                SetLauncherIconNormal(launcherData.source, launcherData.source_category, ref uiJsonObj);
            }

            uiJsonObj.default_focus = true;

            return uiJsonObj.ToJson();
        }

        /// <summary>
        /// true gives "SourceLauncherMovable" and false gives "Content"; SetLauncherIconNormal may
        /// later replace "Content" with "IconTitleLauncher".
        /// </summary>
        public static string GetUIJsonType(bool movable)
        {
            if (movable)
            {
                return "SourceLauncherMovable";
            }
            else
            {
                return "Content";
            }
        }

        /// <summary>
        /// source must not be null, because ToUpperInvariant is called on it. Matching ignores
        /// case, so "hdmi" and "HDMI" take the same branch. Sources not listed leave the object
        /// unchanged. The method changes fields of the passed object and never reassigns the
        /// reference.
        /// </summary>
        public static void SetLauncherIconNormal(string source, string source_category, ref UIJsonNoExtension uiJsonObj)
        {
            switch (source.ToUpperInvariant())
            {
                case "RF":
                    // RF switches the type and uses the device TV icon for both states, replacing
                    // any icon the caller supplied.
                    uiJsonObj.type = "IconTitleLauncher";
                    uiJsonObj.focused_icon = ResourceHelper.GetResourcePath("i_icon_device_m_tv", "PRINCIPLE");
                    uiJsonObj.unfocused_icon = uiJsonObj.focused_icon;
                    break;
                case "TVPLUS":
                    // TV Plus keeps the "Content" type and takes its focused and unfocused icons
                    // from two separate lookups.
                    uiJsonObj.focused_icon = GetTVPlusLauncherFocusedIcon();
                    uiJsonObj.unfocused_icon = GetTVPlusLauncherUnfocusedIcon();
                    break;
                case "AV":
                case "COMP":
                case "HDMI":
                case "RVU":
                    // A focused icon supplied by the caller wins. Only when it is null or empty
                    // does the card switch to IconTitleLauncher with a device icon picked by
                    // category.
                    if (uiJsonObj.focused_icon == null || uiJsonObj.focused_icon?.Length == 0)
                    {
                        uiJsonObj.type = "IconTitleLauncher";
                        // A null or unknown category matches no label and falls to default, so it
                        // gets the cable box icon. Example: category "PC" gives
                        // i_icon_device_m_pc, and a null category gives i_icon_device_m_cablebox.
                        switch (source_category)
                        {
                            case "GAME_CONSOLE":
                                uiJsonObj.focused_icon = ResourceHelper.GetResourcePath("i_icon_device_m_gamepad", "PRINCIPLE");
                                break;
                            case "PC":
                                uiJsonObj.focused_icon = ResourceHelper.GetResourcePath("i_icon_device_m_pc", "PRINCIPLE");
                                break;
                            case "DISC_PLAYER":
                                uiJsonObj.focused_icon = ResourceHelper.GetResourcePath("i_icon_device_m_blueray", "PRINCIPLE");
                                break;
                            case "HOME_THEATER":
                                uiJsonObj.focused_icon = ResourceHelper.GetResourcePath("i_icon_device_m_tvhometheater", "PRINCIPLE");
                                break;
                            case "CABLE_BOX":
                            default:
                                uiJsonObj.focused_icon = ResourceHelper.GetResourcePath("i_icon_device_m_cablebox", "PRINCIPLE");
                                break;
                        }
                    }
                    break;
                // In normal mode TVKEY keeps everything as GenerateLauncherIcon copied it.
                case "TVKEY":
                    break;
            }
        }

        /// <summary>
        /// The null and case rules are the same as in SetLauncherIconNormal. The type stays
        /// "SourceLauncherMovable" for every source, and AV, COMP, HDMI and RVU keep the caller's
        /// icons.
        /// </summary>
        public static void SetLauncherIconMovable(string source, ref UIJsonNoExtension uiJsonObj)
        {
            switch (source.ToUpperInvariant())
            {
                case "RF":
                    // Same device TV icon as the normal path, but the movable type is kept.
                    uiJsonObj.focused_icon = ResourceHelper.GetResourcePath("i_icon_device_m_tv", "PRINCIPLE");
                    uiJsonObj.unfocused_icon = uiJsonObj.focused_icon;
                    break;
                case "TVPLUS":
                    // Uses the TV Plus source icon rather than the launcher icons, with the same
                    // path in both fields.
                    uiJsonObj.focused_icon = GetTVPlusSourceIcon();
                    uiJsonObj.unfocused_icon = uiJsonObj.focused_icon;
                    break;
                case "TVKEY":
                    // Replaces the null extension with a SourceExtension; its other properties
                    // serialize as false, 0 and null.
                    uiJsonObj.extension = new SourceExtension()
                    {
                        icon_downscale = true
                    };
                    break;
                case "AV":
                case "COMP":
                case "HDMI":
                case "RVU":
                    break;
            }

        }

        /// <summary>
        /// Item1 is the localized "COM_SID_TV" text and Item2 is the device TV icon path, the same
        /// icon the RF branches use.
        /// </summary>
        public static Tuple<string, string> GetLiveTVSourceResource()
        {
            return new Tuple<string, string>(ResourceHelper.Text ("COM_SID_TV"),
                ResourceHelper.GetResourcePath ("i_icon_device_m_tv", "PRINCIPLE"));
        }

        /// <summary>
        /// Item1 is the TV Plus text, and Item2 is the icon from GetTVPlusSourceIcon, including its
        /// fallback.
        /// </summary>
        public static Tuple<string, string> GetTVPlusSourceResource()
        {
            return new Tuple<string, string>(ResourceHelper.Text ("TV_SID_QUAVILOR_TV_PLUS"), GetTVPlusSourceIcon() );
        }

        /// <summary>
        /// Asks the common service for the TV Plus focused icon at the resolution-dependent path. A
        /// null or empty answer falls back to the packaged webp, under LIVE_TV/TVplus/4k/ on K4 and
        /// LIVE_TV/TVplus/ otherwise. Resolution is read in both steps by the same rule, so the
        /// service path and the fallback agree on 4K or not.
        /// </summary>
        public static string GetTVPlusLauncherFocusedIcon()
        {
            string icon = ResourceHelper.GetCommonServiceRsourcePath(CommonResourceService.SERVICETAG_TVPLUS, CommonResourceService.TVPLUS_LAUNCHER_FOCUSED_ICON);
            if (string.IsNullOrEmpty(icon))
            {
                if (FSSystemProperty.Resolution == FSSystemProperty.ImageResolution.K4)
                {
                    icon = ResourceHelper.GetResourcePath("eden_i_icon_tvplus_f.webp", "LIVE_TV/TVplus/4k/");
                }
                else
                {
                    icon = ResourceHelper.GetResourcePath("eden_i_icon_tvplus_f.webp", "LIVE_TV/TVplus/");
                }
            }

            return icon;
        }

        /// <summary>
        /// Mirrors GetTVPlusLauncherFocusedIcon with the unfocused file names.
        /// </summary>
        public static string GetTVPlusLauncherUnfocusedIcon()
        {
            string icon = ResourceHelper.GetCommonServiceRsourcePath(CommonResourceService.SERVICETAG_TVPLUS, CommonResourceService.TVPLUS_LAUNCHER_UNFOCUSED_ICON);
            if (string.IsNullOrEmpty(icon))
            {
                if (FSSystemProperty.Resolution == FSSystemProperty.ImageResolution.K4)
                {
                    icon = ResourceHelper.GetResourcePath("eden_i_icon_tvplus_n.webp", "LIVE_TV/TVplus/4k/");
                }
                else
                {
                    icon = ResourceHelper.GetResourcePath("eden_i_icon_tvplus_n.webp", "LIVE_TV/TVplus/");
                }
            }

            return icon;
        }

        /// <summary>
        /// No resolution split here: the service path is fixed, and a null or empty answer falls
        /// back to the packaged svg under SOURCE/.
        /// </summary>
        public static string GetTVPlusSourceIcon()
        {
            string icon = ResourceHelper.GetCommonServiceRsourcePath(CommonResourceService.SERVICETAG_TVPLUS, CommonResourceService.TVPLUS_SOURCE_ICON);
            if (string.IsNullOrEmpty(icon))
            {
                icon = ResourceHelper.GetResourcePath("source_icon_device_quavilortvplus.svg", "SOURCE/");
            }

            return icon;
        }


    }


}
