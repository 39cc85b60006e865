/*
 * Maps picture-mode identifiers to display strings and to a JSON preview of a mode's title,
 * subtitle and icons. Text turns one TextType into one string, mostly by passing a fixed string ID
 * to ResourceSettingHelper.Text. Data fills a single ResourcePreview and picks its subtitle from
 * the UIType. It then passes the preview by ref to a per-mode icon setter that branches on
 * HdrType, optionally wraps the subtitle as calibrated, and serializes the result with
 * Newtonsoft.Json. The class keeps no fields. Values that a switch does not handle produce a debug
 * log line and an empty string instead of an exception.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourcePictureMode
    {
        /// <summary>
        /// Keys accepted by Text. The members without explicit values run from 0 (PictureSetup) to
        /// 18 (NeedTimeSet), and the explicit block continues at 19 (Cancel) through 37 (ClockSet),
        /// so no two members share a value. Text has a case for every implicit member except
        /// AdaptivePicture. AdaptivePicture and every member numbered 19 or higher get an empty
        /// string.
        /// </summary>
        public enum TextType
        {
            PictureSetup,
            PictureMode,
            FunctionNotAvailable,
            ChangeMode,
            Game,
            SeeColors,
            Settings,
            QuickSettings,
            Picture,
            General,
            ExternalDeviceManager,
            Ok,
            Skip,
            AdaptivePicture,
            AiMode,
            Information,
            EnergyRegulation,
            Dynamic,
            NeedTimeSet,
            // Names the Setting package (006) uses.
            Cancel = 19,
            ConfirmPictureMode = 20,
            ReferPictureMode = 21,
            ContinueOK = 22,
            CONTINUE_KEEP = 23,
            WARNING = 24,
            CONTINUE_CHANGE_PIC_MODE = 25,
            Energy_confirm = 26,
            Energy_cancel = 27,
            Energy_title = 28,
            Energy_content = 29,
            BtnClose = 30,
            MsgTitleInformation = 31,
            MsgBoxModeMsg = 32,
            MenuName_DynamicContrast = 33,
            Value_On = 34,
            Value_UsbHdd = 35,
            Unavailable = 36,
            ClockSet = 37,
        }

        /// <summary>
        /// Keys accepted by Data. The implicit members cover 0 (Dynamic) through 21 (Eco), and the
        /// explicit ones begin at 22. Filmmaker is an alias holding FilmMaker's value 20, so Data
        /// handles it through the FilmMaker case. GameHdrAmd through EnterTainMent (22 to 29) have
        /// no case and make Data return an empty string.
        /// </summary>
        public enum UIType
        {
            Dynamic,
            DynamicPC,
            Movie,
            Standard,
            StandardPC,
            CalNight,
            CalNightHdr,
            CalDay,
            CalDayHdr,
            RetailBright,
            RetailDark,
            Game,
            GameHdr,
            GameHdr10p,
            GameFreeSync,
            SeeColors,
            AdaptivePicture,
            AdaptivePictureHdr,
            ComfortPicture,
            ComfortPictureHdr,
            FilmMaker,
            Eco,
            // Names the Setting package (006) uses.
            GameHdrAmd = 22,
            Entertain = 23,
            PcStandard = 24,
            GameHdr1oph = 25,
            Filmmaker = FilmMaker,
            MultiRetailBright = 26,
            MultiRetailDark = 27,
            MultiEnterTainMent = 28,
            EnterTainMent = 29,
        }

        /// <summary>
        /// Signal kind passed to Data and then to the icon setters. The setters compare only
        /// against HDR, HDR10Plus, HDR10PlusGame and HDRFreeSync, so None and the explicit members
        /// Sdr through Auto (5 to 9) always take each setter's default branch. Hdr10P (6) is a
        /// different value from HDR10Plus (2), so it does not select an HDR10+ icon anywhere in
        /// this class.
        /// </summary>
        public enum HdrType
        {
            None,
            HDR,
            HDR10Plus,
            HDR10PlusGame,
            HDRFreeSync,
            // Names the Setting package (006) uses.
            Sdr = 5,
            Hdr10P = 6,
            Hlg = 7,
            DolbyVision = 8,
            Auto = 9,
        }

        /// <summary>
        /// Returns the display string for one TextType. Most cases return the result of
        /// ResourceSettingHelper.Text for a fixed string ID unchanged. SeeColors returns a literal,
        /// and NeedTimeSet assembles a message from four lookups. Unhandled members log their enum
        /// name and return an empty string instead of throwing.
        /// </summary>
        public static string Text(TextType type)
        {
            switch (type)
            {
                case TextType.PictureSetup: return ResourceSettingHelper.Text("TV_SID_PICTURE_SETUP");
                case TextType.PictureMode: return ResourceSettingHelper.Text("SID_PICTURE_MODE");
                case TextType.FunctionNotAvailable: return ResourceSettingHelper.Text("COM_TV_SID_THIS_FUNCTION_ISNT_AVAILABLE");
                case TextType.ChangeMode: return ResourceSettingHelper.Text("TV_SID_MIX_CHANGE_MODE_TURN_OFF_MODE_GOING_PATH");
                case TextType.Game: return ResourceSettingHelper.Text("COM_SID_GAME_MODE_KR_MONITOR_ABBR_10");
                // No resource lookup happens here; the same literal is what Data writes as the
                // SeeColors subtitle, so the two stay identical only while both literals match.
                case TextType.SeeColors: return "SeeColors";
                case TextType.Settings: return ResourceSettingHelper.Text("COM_SID_SETTINGS");
                case TextType.QuickSettings: return ResourceSettingHelper.Text("TV_SID_EDEN_QUICK_SETTINGS");
                case TextType.Picture: return ResourceSettingHelper.Text("COM_IDS_TXT_PICTURE");
                case TextType.General: return ResourceSettingHelper.Text("TV_SID_GENERAL");
                case TextType.ExternalDeviceManager: return ResourceSettingHelper.Text("TV_SID_SYSTEM_42683_EXTERNAL_DEVICE_MANAGER");
                case TextType.Ok: return ResourceSettingHelper.Text("COM_SID_OK");
                case TextType.Skip: return ResourceSettingHelper.Text("COM_SID_SKIP");
                case TextType.Information: return ResourceSettingHelper.Text("COM_SID_INFORMATION_FEMALEID");
                case TextType.EnergyRegulation: return ResourceSettingHelper.Text("TV_SID_QUICKSETTINGS_MIX_CAJUL_CHANGE_THIS_MAY_INCREASE_PWR_OK");
                case TextType.Dynamic: return ResourceSettingHelper.Text("COM_SID_DYNAMIC");
                case TextType.AiMode: return ResourceSettingHelper.Text("TV_SID_SETTINGS_INTELLIGNET_MODE");
                // Three labels are looked up separately and joined with " > " into a menu path;
                // lookups returning A, B and C give "A > B > C". That path is the only argument to
                // string.Format, so it can fill only the {0} placeholder of the looked-up
                // template. A template referencing {1} or higher would make string.Format throw
                // FormatException.
                case TextType.NeedTimeSet: return string.Format(ResourceSettingHelper.Text("TV_SID_SETTINGS_MIX_CBSEP_USE_FEATURE_SET_CLOCK_PATH"), (ResourceSettingHelper.Text("TV_SID_SETTINGS_CBJUL_GENERAL_AND_PRIVACY") + " > " + ResourceSettingHelper.Text("COM_TV_SID_SYSTEM_42683_SYSTEM_MANAGER") + " > " + ResourceSettingHelper.Text("COM_SID_TIME_ABBR_7")));
                // Reached by AdaptivePicture and by every member numbered 19 or above. The empty
                // string is the only signal the caller gets that no text exists for the key.
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(type));
                    return "";
            }
        }

        /// <summary>
        /// Builds the preview JSON for one picture mode. The title is always the picture-mode
        /// label. The UIType branch supplies the subtitle and, through a setter, icons refined by
        /// hdrType. flagDim only seeds extension.dim. When flagCallibrate is set, the finished
        /// subtitle is wrapped in a calibrated template before serialization. Unknown types return
        /// an empty string without serializing anything.
        /// </summary>
        public static string Data(UIType type, HdrType hdrType, bool flagDim, bool flagCallibrate)
        {
            // A fresh preview is created on every call, and everything below writes into it before
            // a single serialization at the end, so nothing carries over between calls. extension
            // is dereferenced right away, so the constructor must leave it non-null.
            ResourcePreview uiData = new ResourcePreview();
            uiData.title = ResourceSettingHelper.Text("SID_PICTURE_MODE");
            // This is only the default. The Game, GameHdr, GameHdr10p, GameFreeSync and SeeColors
            // branches overwrite it with true, so passing false for those types has no effect on
            // the output.
            uiData.extension.dim = flagDim;

            // Logs all four inputs before branching, with the booleans shortened to "T" or "F".
            // The line is therefore written even for types that end in the default branch.
            FSLogger.DebugC("type: %s1, hdrType: %s2, flagDim: %s3, flagCallibrate: %s4", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(type), FSLogger.GetEnumName(hdrType), flagDim ? "T" : "F", flagCallibrate ? "T" : "F");

            // Each case sets the subtitle and then the icons. The setters take uiData by ref, so
            // their writes reach this variable whether ResourcePreview is a class or a struct.
            // They touch only focused_icon and unfocused_icon. Example: Data(Movie, HDR10Plus,
            // false, false) sets the movie subtitle, SetMovieIcon picks the movie HDR10+ file, and
            // the JSON keeps dim false.
            switch (type)
            {
                case UIType.Dynamic:
                    uiData.subtitle = ResourceSettingHelper.Text("COM_SID_DYNAMIC");
                    SetDynamicIcon(ref uiData, hdrType);
                    break;

                // Dynamic and DynamicPC share SetDynamicIcon and differ only in the subtitle ID,
                // so both get identical icons for the same hdrType.
                case UIType.DynamicPC:
                    uiData.subtitle = ResourceSettingHelper.Text("SID_ENTERTAIN");
                    SetDynamicIcon(ref uiData, hdrType);
                    break;

                case UIType.Movie:
                    uiData.subtitle = ResourceSettingHelper.Text("COM_SID_MOVIE");
                    SetMovieIcon(ref uiData, hdrType);
                    break;

                case UIType.Standard:
                    uiData.subtitle = ResourceSettingHelper.Text("COM_SID_STANDARD_KR_PICTURE_MALEID");
                    SetStandardIcon(ref uiData, hdrType);
                    break;

                // Standard and StandardPC likewise share SetStandardIcon and differ only in their
                // subtitle.
                case UIType.StandardPC:
                    uiData.subtitle = ResourceSettingHelper.Text("TV_SID_SETTINGS_CASEP_PICTURE_GRAPHIC");
                    SetStandardIcon(ref uiData, hdrType);
                    break;

                case UIType.CalNight:
                    uiData.subtitle = ResourceSettingHelper.Text("SID_CAL_NIGHT");
                    SetCalNightIcon(ref uiData, hdrType);
                    break;

                case UIType.CalDay:
                    uiData.subtitle = ResourceSettingHelper.Text("SID_CAL_DAY");
                    SetCalDayIcon(ref uiData, hdrType);
                    break;

                // CalNight and CalNightHdr share a subtitle but use different setters. With
                // hdrType None, CalNight shows the plain night icon while CalNightHdr still shows
                // the night HDR icon.
                case UIType.CalNightHdr:
                    uiData.subtitle = ResourceSettingHelper.Text("SID_CAL_NIGHT");
                    SetCalNightHdrIcon(ref uiData, hdrType);
                    break;

                case UIType.CalDayHdr:
                    uiData.subtitle = ResourceSettingHelper.Text("SID_CAL_DAY");
                    SetCalDayHdrIcon(ref uiData, hdrType);
                    break;

                case UIType.RetailBright:
                    uiData.subtitle = ResourceSettingHelper.Text("TV_SID_SETTINGS_RETAILE_BRIGHT");
                    SetRetailBrightIcon(ref uiData, hdrType);
                    break;

                case UIType.RetailDark:
                    uiData.subtitle = ResourceSettingHelper.Text("TV_SID_SETTINGS_RETAILE_DARK");
                    SetRetailDarkIcon(ref uiData, hdrType);
                    break;

                // The four game cases share the subtitle and the forced dim. They differ in which
                // setter decides the fallback icon when hdrType is None or an explicit member.
                case UIType.Game:
                    uiData.extension.dim = true;
                    uiData.subtitle = ResourceSettingHelper.Text("COM_SID_GAME");
                    SetGameIcon(ref uiData, hdrType);
                    break;

                case UIType.GameHdr:
                    uiData.extension.dim = true;
                    uiData.subtitle = ResourceSettingHelper.Text("COM_SID_GAME");
                    SetGameHdrIcon(ref uiData, hdrType);
                    break;

                case UIType.GameHdr10p:
                    uiData.extension.dim = true;
                    uiData.subtitle = ResourceSettingHelper.Text("COM_SID_GAME");
                    SetGameHdr10pIcon(ref uiData, hdrType);
                    break;

                // GameFreeSync calls no setter and ignores hdrType, so the same FreeSync game file
                // is chosen for every signal kind.
                case UIType.GameFreeSync:
                    uiData.extension.dim = true;
                    uiData.subtitle = ResourceSettingHelper.Text("COM_SID_GAME");
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/60_gamemode_Freesync.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/60_gamemode_Freesync.json");
                    break;

                // Sets dim to true, writes a literal subtitle instead of calling
                // ResourceSettingHelper.Text, and uses one icon file regardless of hdrType.
                case UIType.SeeColors:
                    uiData.extension.dim = true;
                    uiData.subtitle = "SeeColors";
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/19_picturemode_See Color.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/19_picturemode_See Color.json");
                    break;

                case UIType.AdaptivePicture:
                    uiData.subtitle = ResourceSettingHelper.Text("TV_SID_SETTINGS_PRIVACY_CBJUL_OPTIMIZED");
                    SetAdativeIcon(ref uiData, hdrType);
                    break;

                // Shares the AdaptivePicture subtitle, but its setter has no plain fallback. None
                // gets the optimized HDR icon here, while AdaptivePicture would get the plain
                // optimized icon.
                case UIType.AdaptivePictureHdr:
                    uiData.subtitle = ResourceSettingHelper.Text("TV_SID_SETTINGS_PRIVACY_CBJUL_OPTIMIZED");
                    SetAdativeHdrIcon(ref uiData, hdrType);
                    break;

                case UIType.ComfortPicture:
                    uiData.subtitle = ResourceSettingHelper.Text("TV_SID_SETTINGS_PRIVACY_CBJUL_COMFORT");
                    SetComfortIcon(ref uiData, hdrType);
                    break;

                case UIType.ComfortPictureHdr:
                    uiData.subtitle = ResourceSettingHelper.Text("TV_SID_SETTINGS_PRIVACY_CBJUL_COMFORT");
                    SetComfortHdrIcon(ref uiData, hdrType);
                    break;

                // The only branch that writes the animation fields, turning support off with a
                // count of 1 and an end index of 0. It is also the only branch whose focused and
                // unfocused files differ (a .webp and a .svg), and it ignores hdrType.
                case UIType.FilmMaker:
                    uiData.extension.animation_support = false;
                    uiData.extension.focused_icon_animation_count = 1;
                    uiData.extension.focused_icon_animation_end_index = 0;
                    uiData.subtitle = ResourceSettingHelper.Text("TV_SID_PICTURE_FLIMMAKER_MODE");
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("quickset_icon_filmmaker_focus.webp");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("quickset_icon_filmmaker_normal.svg");
                    break;

                // Eco follows the common three-way pattern through SetEcoIcon: one file for HDR,
                // one for both HDR10+ kinds, and a plain fallback.
                case UIType.Eco:
                    uiData.subtitle = ResourceSettingHelper.Text("COM_SID_PIC_CCDEC_ECO");
                    SetEcoIcon(ref uiData, hdrType);
                    break;

                // Reached by UIType members 22 through 29. Returning here skips both the
                // calibration wrap and serialization, so the caller receives an empty string
                // rather than JSON.
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(type));
                    return "";
            }

            // Runs after the switch so that it wraps whichever subtitle the branch chose,
            // including the SeeColors literal. The mode name is the only format argument and fills
            // {0} of the calibrated template.
            if (flagCallibrate)
            {
                uiData.subtitle = string.Format(ResourceSettingHelper.Text("TV_SID_SETTINGS_MIX_CBAUG_PICMODE_CALIBRATED"), uiData.subtitle);
            }

            // Serialization is the last step, so the forced dim, the animation settings and the
            // wrapped subtitle all appear in the returned string.
            return JsonConvert.SerializeObject(uiData);
        }

        /// <summary>
        /// Used for CalDay. HDR picks the day HDR file, and both HDR10+ kinds share the day HDR10+
        /// file. None, HDRFreeSync and the explicit HdrType members fall back to the plain day
        /// file. Like every setter here, it writes the same path to both icon fields.
        /// </summary>
        private static void SetCalDayIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/117_picture mode_day_hdr.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/117_picture mode_day_hdr.json");
                    break;

                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/118_picturemode_day_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/118_picturemode_day_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/14_picturemode_Day.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/14_picturemode_Day.json");
                    break;
            }
        }

        /// <summary>
        /// Night counterpart of SetCalDayIcon, used for CalNight, with the same branch layout: HDR,
        /// the two HDR10+ kinds, and a plain night fallback.
        /// </summary>
        private static void SetCalNightIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/119_picturemode_night_hdr.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/119_picturemode_night_hdr.json");
                    break;

                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/120_picturemode_night_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/120_picturemode_night_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/15_picturemode_Night.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/15_picturemode_Night.json");
                    break;
            }
        }

        /// <summary>
        /// Used for CalDayHdr. There is no plain fallback: None and HDR both land in the default
        /// and get the day HDR file, and only the two HDR10+ kinds switch to the day HDR10+ file.
        /// </summary>
        private static void SetCalDayHdrIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/118_picturemode_day_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/118_picturemode_day_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/117_picture mode_day_hdr.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/117_picture mode_day_hdr.json");
                    break;
            }
        }

        /// <summary>
        /// Night counterpart of SetCalDayHdrIcon, used for CalNightHdr. None and HDR both give the
        /// night HDR file.
        /// </summary>
        private static void SetCalNightHdrIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/120_picturemode_night_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/120_picturemode_night_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/119_picturemode_night_hdr.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/119_picturemode_night_hdr.json");
                    break;
            }
        }

        /// <summary>
        /// Used for GameHdr10p. The default is the HDR10+ game icon, so None and plain HDR also
        /// show HDR10+ here, and only HDRFreeSync and HDR10PlusGame pick other files. Example:
        /// Data(GameHdr10p, HDR, …) ends in SetHdr10PlusIcon.
        /// </summary>
        private static void SetGameHdr10pIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDRFreeSync:
                    SetHdrFreeSyncIcon(ref uiData);
                    break;

                case HdrType.HDR10PlusGame:
                    SetHdr10PlusGameIcon(ref uiData);
                    break;

                default:
                    SetHdr10PlusIcon(ref uiData);
                    break;
            }
        }

        /// <summary>
        /// Used for GameHdr. HDR has no case of its own and shares the default, which is the HDR
        /// game icon, so None and the explicit members also get the HDR icon.
        /// </summary>
        private static void SetGameHdrIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDRFreeSync:
                    SetHdrFreeSyncIcon(ref uiData);
                    break;

                case HdrType.HDR10PlusGame:
                    SetHdr10PlusGameIcon(ref uiData);
                    break;

                case HdrType.HDR10Plus:
                    SetHdr10PlusIcon(ref uiData);
                    break;

                default:
                    SetHdrIcon(ref uiData);
                    break;
            }
        }

        /// <summary>
        /// Used for Game, and the only game setter with a plain fallback. None and explicit members
        /// such as Sdr get the plain game file, while each of the four HDR kinds delegates to its
        /// shared helper.
        /// </summary>
        private static void SetGameIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDRFreeSync:
                    SetHdrFreeSyncIcon(ref uiData);
                    break;

                case HdrType.HDR:
                    SetHdrIcon(ref uiData);
                    break;

                case HdrType.HDR10Plus:
                    SetHdr10PlusIcon(ref uiData);
                    break;

                case HdrType.HDR10PlusGame:
                    SetHdr10PlusGameIcon(ref uiData);
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/11_picturemode_Game.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/11_picturemode_Game.json");
                    break;
            }
        }

        /// <summary>
        /// Chosen for HDR10PlusGame by all three game setters. Its file differs from the one
        /// SetHdr10PlusIcon writes for HDR10Plus.
        /// </summary>
        private static void SetHdr10PlusGameIcon(ref ResourcePreview uiData)
        {
            uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/160_picturemode_gaming_hdr10+.json");
            uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/160_picturemode_gaming_hdr10+.json");
        }

        /// <summary>
        /// Chosen for HDR10Plus by all three game setters, and also the fallback of
        /// SetGameHdr10pIcon.
        /// </summary>
        private static void SetHdr10PlusIcon(ref ResourcePreview uiData)
        {
            uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/106_picture mode_game_hdr10+.json");
            uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/106_picture mode_game_hdr10+.json");
        }

        /// <summary>
        /// Reached from SetGameIcon for HDR and as the fallback of SetGameHdrIcon.
        /// SetGameHdr10pIcon never calls it.
        /// </summary>
        private static void SetHdrIcon(ref ResourcePreview uiData)
        {
            uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/04_picturemodeHDR_Game.json");
            uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/04_picturemodeHDR_Game.json");
        }

        /// <summary>
        /// Chosen for HDRFreeSync by all three game setters. This HDR FreeSync file is a different
        /// file from the one Data writes directly for UIType.GameFreeSync.
        /// </summary>
        private static void SetHdrFreeSyncIcon(ref ResourcePreview uiData)
        {
            uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/107_picture mode_game_freesync_hdr.json");
            uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/107_picture mode_game_freesync_hdr.json");
        }

        /// <summary>
        /// Used for RetailDark. Its files sit in the Retail Mode subfolder: one for HDR, one shared
        /// by both HDR10+ kinds, and a plain dark fallback.
        /// </summary>
        private static void SetRetailDarkIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/114_Retail_picturemode_Dark_hdr.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/114_Retail_picturemode_Dark_hdr.json");
                    break;

                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/116_Retail_picturemode_Dark_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/116_Retail_picturemode_Dark_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/112_Retail_picturemode_Dark.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/112_Retail_picturemode_Dark.json");
                    break;
            }
        }

        /// <summary>
        /// Used for AdaptivePicture. HDR picks the optimized HDR file, both HDR10+ kinds share the
        /// optimized HDR10+ file, and anything else gets the plain optimized file.
        /// </summary>
        private static void SetAdativeIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/153_picturemode_optimized_hdr.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/153_picturemode_optimized_hdr.json");
                    break;

                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/154_picturemode_optimized_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/154_picturemode_optimized_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/152_picturemode_optimized.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/152_picturemode_optimized.json");
                    break;
            }
        }

        /// <summary>
        /// Used for AdaptivePictureHdr. It has no plain fallback, so every kind except the two
        /// HDR10+ ones gets the optimized HDR file.
        /// </summary>
        private static void SetAdativeHdrIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/154_picturemode_optimized_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/154_picturemode_optimized_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/153_picturemode_optimized_hdr.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/153_picturemode_optimized_hdr.json");
                    break;
            }
        }

        /// <summary>
        /// Used for ComfortPicture, with the same three-way split: the comfort HDR file, the
        /// comfort HDR10+ file for both HDR10+ kinds, and the default file otherwise.
        /// </summary>
        private static void SetComfortIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/156_picturemode_comfort_hdr.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/156_picturemode_comfort_hdr.json");
                    break;

                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/157_picturemode_comfort_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/157_picturemode_comfort_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/153_picturemode_comfort.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/153_picturemode_comfort.json");
                    break;
            }
        }

        /// <summary>
        /// Used for ComfortPictureHdr. Apart from the two HDR10+ kinds, every kind, None included,
        /// gets the comfort HDR file.
        /// </summary>
        private static void SetComfortHdrIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/157_picturemode_comfort_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/157_picturemode_comfort_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/156_picturemode_comfort_hdr.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/156_picturemode_comfort_hdr.json");
                    break;
            }
        }

        /// <summary>
        /// Used for RetailBright. It mirrors SetRetailDarkIcon with the bright files from the
        /// Retail Mode subfolder.
        /// </summary>
        private static void SetRetailBrightIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/113_Retail_picturemode_Bright_hdr.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/113_Retail_picturemode_Bright_hdr.json");
                    break;

                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/115_Retail_picturemode_Bright_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/115_Retail_picturemode_Bright_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/111_Retail_picturemode_Bright.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/Retail Mode/111_Retail_picturemode_Bright.json");
                    break;
            }
        }

        /// <summary>
        /// Shared by Standard and StandardPC. HDR, the two HDR10+ kinds, and a plain standard
        /// fallback each get their own file.
        /// </summary>
        private static void SetStandardIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/02_picturemode HDR_Standard.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/02_picturemode HDR_Standard.json");
                    break;

                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/95_picture mode_standard_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/95_picture mode_standard_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/09_picturemode_Standard.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/09_picturemode_Standard.json");
                    break;
            }
        }

        /// <summary>
        /// Used for Eco. HDR picks the eco HDR file, both HDR10+ kinds the eco HDR10+ file, and
        /// everything else the plain eco file.
        /// </summary>
        private static void SetEcoIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/170_picturemode_eco_hdr.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/170_picturemode_eco_hdr.json");
                    break;

                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/171_picturemode_eco_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/171_picturemode_eco_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/169_picturemode_eco.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/169_picturemode_eco.json");
                    break;
            }
        }

        /// <summary>
        /// Used for Movie. HDRFreeSync is not a case here, so it falls back to the plain movie file
        /// like None.
        /// </summary>
        private static void SetMovieIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/07_picturemodeHDR_Movie.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/07_picturemodeHDR_Movie.json");
                    break;

                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/98_picture mode_movie_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/98_picture mode_movie_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/12_picturemode_Movie.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/12_picturemode_Movie.json");
                    break;
            }
        }

        /// <summary>
        /// Shared by Dynamic and DynamicPC. HDR, the two HDR10+ kinds, and the plain dynamic
        /// fallback each map to one file.
        /// </summary>
        private static void SetDynamicIcon(ref ResourcePreview uiData, HdrType hdrType)
        {
            switch (hdrType)
            {
                case HdrType.HDR:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/08_picturemodeHDR_Dynamic.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/08_picturemodeHDR_Dynamic.json");
                    break;

                case HdrType.HDR10Plus:
                case HdrType.HDR10PlusGame:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/96_picture mode_dynamic_hdr10+.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/96_picture mode_dynamic_hdr10+.json");
                    break;

                default:
                    uiData.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/13_picturemode_Dynamic.json");
                    uiData.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/13_picturemode_Dynamic.json");
                    break;
            }
        }
    }
}
