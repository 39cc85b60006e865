/*
 * Turns a TextType value into a string-resource ID and returns the localized text for the TV's
 * current menu language. Text reads the menu language from Vconf and falls back to en_US.utf8 when
 * it is empty. Before the lookup it calls LoadTextResourceByCultureInfo, which loads that locale's
 * satellite resource assembly from the package's bin folder. A static list shared by every call
 * records which locales have loaded, so each assembly is loaded only once. Globals supplies the
 * package base path, resolved lazily on first access, and the satellite DLL file name.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Loader;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;
using System.IO;
using Tizen.TV.System;
using Tizen.TV.Application.Utility;

namespace Tizen.Tv.App.CoBA.Edenview.ResourceGUI
{
    public sealed class ResourceTts
    {
        /// <summary>
        /// Holds .NET locale names whose satellite assembly has loaded. A name is added only after
        /// LoadFromAssemblyPath returns an assembly, so a locale whose load threw or returned null
        /// is tried again on the next Text call.
        /// </summary>
        private static List<string> dllCultures = new List<string>();
        /**
          * @par Enumeration Type
        */
        public enum TextType
        {
            /**
             * Disable
            */
            Disable = 0,
            /**
             * 1 Item
            */
            Item = 1,
            /**
             * 1 Item
            */
            OneItem = 2,
            /**
             * mix of
            */
            MixOf = 3,
            /**
             * mix items
            */
            MixItems = 4,
            /**
             * Quick Settings
            */
            QuickSetting = 5,
            /**
             * Edit mode. Entered
            */
            EditMode = 6,
            /**
             * Now on the left corner. Move on Home by pressing < left or right > button of your remote control and finish when press [D][D-Button] left on the respected place
            */
            EnterMoveModeByAddToHome =7,
            EnterMoveModeByMove = 8,
            /**
             * Now at the beginning of list
            */
            MoveStateHead =9,
            /**
             * Now at the end of list
            */
            MoveStateEnd=10,
            /**
             * Now between
            */
            MoveState=11,
            /**
             * Move canceled
            */
            MoveCanceled = 12,
             /**
              * Move completed
            */
            MoveCompleted = 13,
             /**
             * more devices
             */
            DeviceCount=14,
            /// <summary>
            /// From here on the members carry no doc comment, and their declaration order does not
            /// follow their numbers: MoveToTop is 17 but is declared after Button at 18. Text
            /// switches on member names, so this order does not affect any lookup.
            /// </summary>
            Season=15,
            Episode = 16,
            Button=18,
            OnNow = 19,
            MoveToTop=17,
            Sponsored = 20,
            DownLoadingContent = 21,
            NumberOfSeason = 22,
            NumberOfSeasons = 23,
            NumberOfEpisode = 24,
            NumberOfEpisodes = 25,
            MoreOption = 26,
            MoreOptionWithExclamation = 27,
            SideBar = 28,
            Move = 29,
            OnNowPreviewNotSupportedOnRecording = 30,
            AvailableOn = 31,
            RemoteKeyGuide = 32,
            RemoteKeyGuideForSM = 33,
            HomePreparingTryAgain = 34,
            Status = 35,
            Close = 36,
            MLEDMultiHDMI = 37,
            MLEDMultiviewMSG = 38,
        };
        /**
         * @par Description
         * This is for picking the text with recommended SID
         * @param[in] type is the type of text
         * @return The text based on type & system setting
        */
        public static string Text(TextType type)
        {
            // The key is read on every call, so a change of menu language takes effect on the next
            // Text call without any cached state to reset.
            string menuLanguage = Vconf.GetString("db/menu_widget/language");
            if (string.IsNullOrEmpty(menuLanguage))
            {
                // No default value in Vconf; set reasonable default value
                menuLanguage = "en_US.utf8";
            }
            // The locale string is converted twice, here into a CultureInfo for the lookup and
            // inside LoadTextResourceByCultureInfo into a .NET locale name for the folder path.
            CultureInfo cultureInfo = LanguageUtil.ConvertTizenLocaleToCultureInfo(menuLanguage);
            // Runs before the lookup so the matching satellite assembly is already in the default
            // load context. A failed load is only logged, and the lookup below still runs.
            LoadTextResourceByCultureInfo(menuLanguage);

            FSLogger.DebugC("ETextType : %s1", FSLogger.GetEnumName(type));

            string textID = null;

            // Each declared member maps to exactly one SID. For example, TextType.Close gives
            // COM_SID_CLOSE, which is then looked up in cultureInfo.
            switch (type)
            {
                case TextType.Disable:
                    textID = "TV_SID_DISABLED";
                    break;

                case TextType.Item:
                    textID = "COM_ITEM";
                    break;

                case TextType.OneItem:
                    textID = "COM_SID_1_ITEM";
                    break;

                case TextType.MixOf:
                    textID = "COM_TV_SID_MIX_OF";
                    break;

                case TextType.MixItems:
                    textID = "COM_TV_SID_MIX_ITEMS";
                    break;

                case TextType.QuickSetting:
                    textID = "TV_SID_EDEN_QUICK_SETTINGS";
                    break;

                case TextType.EditMode:
                    textID = "TV_SID_EDIT_MODE_VG";
                    break;

                case TextType.EnterMoveModeByAddToHome:
                    textID = "TV_SID_HOME_MIX_CBAUG_ADDED_HOME_SCREEN_PRESS_BUTTON";
                    break;

                case TextType.EnterMoveModeByMove:
                    textID = "TV_SID_HOME_MIX_CBAUG_MOVE_USING_LR_BUTTON_MSG";
                    break;
                case TextType.MoveStateHead:
                    textID = "TV_SID_HOME_MIX_CBAUG_NOW_BEGINNING_LIST";
                    break;
                case TextType.MoveStateEnd:
                    textID = "TV_SID_HOME_MIX_CBAUG_NOW_AT_END_OF_LIST";
                    break;
                case TextType.MoveState:
                    textID = "TV_SID_EDEN_MIX_NOW_BETWEEN_MSG";
                    break;
                case TextType.MoveCanceled:
                    textID = "TV_SID_EDEN_MOVE_CANCELED";
                    break;
                case TextType.MoveCompleted:
                    textID = "TV_SID_EDEN_MOVE_COMPLETED";
                    break;
                case TextType.DeviceCount:
                    textID = "TV_SID_MIX_MIX_DEVICES";
                    break;
                case TextType.Season:
                    textID = "COM_MIX_SEASON";
                    break;
                case TextType.Episode:
                    textID = "COM_MIX_EPISODES";
                    break;
                case TextType.Button:
                    textID = "COM_TV_SID_BUTTON";
                    break;
                case TextType.OnNow:
                    textID = "TV_SID_EDEN_ON_NOW";
                    break;
                case TextType.MoveToTop:
                    textID = "TV_SID_EDEN_MOVE_TO_TOP";
                    break;
                case TextType.Sponsored:
                    textID = "TV_SID_AD_AGENT_SPONSORED";
                    break;
                case TextType.DownLoadingContent:
                    textID = "COM_DOWNLOADING_CONTENT";
                    break;
                case TextType.NumberOfSeason:
                    textID = "TV_SID_EDEN_MIX_CAMAR_SEASON";
                    break;
                case TextType.NumberOfSeasons:
                    textID = "COM_TV_SID_UB_MIX_SEASONS";
                    break;
                case TextType.NumberOfEpisode:
                    textID = "TV_SID_EDEN_MIX_CAMAR_EPISODE";
                    break;
                case TextType.NumberOfEpisodes:
                    textID = "TV_SID_EDEN_MIX_CAMAR_EPISODES";
                    break;
                case TextType.MoreOption:
                    textID = "TV_SID_HOME_CBSEP_PRESS_DOWN_FOR_MORE_OPTIONS";
                    break;
                case TextType.MoreOptionWithExclamation:
                    textID = "TV_SID_AMBIENT_CAOCT_PRESS_UP_VIEW_INFO";
                    break;
                case TextType.SideBar:
                    textID = "TV_SID_HOME_CBAUG_SIDE_BAR";
                    break;
                case TextType.Move:
                    textID = "COM_SID_MOVE";
                    break;
                case TextType.OnNowPreviewNotSupportedOnRecording:
                    textID = "TV_SID_HOME_CBOCT_ON_NOW_CONTENT_PREVIES_NOT_SUPPORTED";
                    break;
                case TextType.AvailableOn:
                    textID = "TV_SID_UB_AVAILABLE_ON";
                    break;
                case TextType.RemoteKeyGuide:
                    textID = "TV_SID_HOME_CCAUG_PRESS_BUTTON_LAUNCH_QUICK_SETTINGS";
                    break;
                case TextType.RemoteKeyGuideForSM:
                    textID = "TV_SID_GAMEHOME_CCMAR_PRESS_HOLD_CONTROLLER_QUICK_MENU";
                    break;
                case TextType.HomePreparingTryAgain:
                    textID = "TV_SID_HOME_CCDEC_PREPARING_TRY_AGAIN_LATER";
                    break;
                case TextType.Status:
                    textID = "COM_SID_STATUS";
                    break;
                case TextType.Close:
                    textID = "COM_SID_CLOSE";
                    break;
                case TextType.MLEDMultiHDMI:
                    textID = "TV_SID_MLED_CANOV_MULTI_HDMI";
                    break;
                case TextType.MLEDMultiviewMSG:
                    textID = "TV_SID_MLED_CBDEC_EXTERNAL_INPUT_HDMI_MULTIVIEW_MSG";
                    break;
                // Only reached by integer values that match no declared member, such as
                // (TextType)39. These log an error and look up a fixed placeholder ID instead of
                // returning early.
                default:
                    FSLogger.ErrorC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
                    textID = "SID_UNDEFINED_MALEID";
                    break;
            }
            // Stays null if GetString throws. ResourceManager.GetString also returns null when the
            // ID has no entry, so callers must be ready for a null result.
            string resultString = null;
            try
            {
                resultString = Tizen.Tv.App.CoBA.Text.CSFS.Resources.ResourceManager.GetString(textID, cultureInfo);

                // Logs the culture, the ID and the text found. The culture is printed as null when
                // the conversion gave no CultureInfo.
                FSLogger.DebugC(" %s1 - %s2 : %s3", cultureInfo != null ? cultureInfo.ToString() : null, textID, resultString);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return resultString;
        }

        /// <summary>
        /// Loads the satellite assembly for menuLanguage into the default AssemblyLoadContext, at
        /// most once per locale. It swallows every exception, so a missing folder or DLL never
        /// reaches Text.
        /// </summary>
        private static void LoadTextResourceByCultureInfo(string menuLanguage)
        {
            try
            {
                string dotnetLocale = LanguageUtil.ConvertTizenLocaleToDotnetLocale(menuLanguage);
                // This early return makes repeat calls cheap, because Text calls this method on
                // every lookup.
                if (dllCultures.Contains(dotnetLocale))
                {
                    FSLogger.DebugC("[%s1] resource already loaded", dotnetLocale);
                    return;
                }
                // For a converted locale L, the folder is BASE_PATH + "/bin/" + L + "/", and the
                // file loaded is that folder plus TEXT_RESOURCE_LOCAL_DLL.
                string path = Globals.BASE_PATH + "/bin/" + dotnetLocale + "/";
                FSLogger.DebugC("Load dll path : %s1", path);
                // LoadFromAssemblyPath throws when the file does not exist, which is handled by
                // the catch below rather than by the null check.
                Assembly asm = AssemblyLoadContext.Default.LoadFromAssemblyPath(path + Globals.TEXT_RESOURCE_LOCAL_DLL);
                if (asm == null)
                {
                    FSLogger.ErrorC("Failed LoadFromAssemblyPath");
                    return;
                }
                FSLogger.ErrorC(asm.FullName);
                // The locale is recorded only after a successful load, so a failure leaves it
                // eligible for another attempt.
                dllCultures.Add(dotnetLocale);
            }
            catch (Exception e)
            {
                // The exception is logged and dropped, and dllCultures is left unchanged for this
                // locale.
                FSLogger.Error(e);
            }
        }
    };
    /// <summary>
    /// Holds the package ID, the lazily resolved install path and the satellite DLL name that
    /// ResourceTts uses to build assembly paths.
    /// </summary>
    internal static class Globals
    {
        public static readonly string PACKAGE_ID = "com.quavilor.tv.csfs";

        private static string basePath = null;
        public static string BASE_PATH
        {
            get
            {
                // The path is requested from PackageManagerAgent only while basePath is null. A
                // null result is therefore requested again on the next access, while a non-null
                // result is cached for the life of the process.
                if (basePath == null)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID);
                    FSLogger.DebugC("[%s1] Base Path : [%s2]", PACKAGE_ID, basePath);
                }
                return basePath;
            }
        }
        /// <summary>
        /// This one file name is reused in every per-locale folder, so each culture directory must
        /// contain a DLL with exactly this name.
        /// </summary>
        public static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourceCSFS.resources.dll";
    };
}
