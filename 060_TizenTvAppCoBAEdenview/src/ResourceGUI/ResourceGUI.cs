/*
 * Returns localized text-to-speech strings for the current menu language. Each call converts the
 * Tizen menu locale to a culture and loads that locale's satellite resource assembly the first
 * time the locale is seen. It then maps the requested TextType to a resource key and reads the
 * string through the generated Resources manager. Globals supplies the package base path, resolved
 * once, from which the per-locale assembly path is built.
 */
using Tizen.Tv.App.CoBA.Text.Edenview;
using Tizen.TV.Service.CoBA.Common;
using System;
using System.Runtime.Loader;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Collections.Generic;
using Tizen.TV.Application.Utility;

namespace Tizen.Tv.App.CoBA.Edenview.ResourceGUI
{
    public sealed class ResourceTts
    {
        /// <summary>
        /// Members up to SideBar have a matching case in Text; every later member falls to the
        /// default branch and resolves the fallback key.
        /// </summary>
        public enum TextType
        {
            Disable = 0,
            Item = 1,
            OneItem = 2,
            MixOf = 3,
            MixItems = 4,
            QuickSetting = 5,
            EditMode = 6,
            EnterMoveModeByAddToHome = 7,
            EnterMoveModeByMove = 8,
            MoveStateHead = 9,
            MoveStateEnd = 10,
            MoveState = 11,
            MoveCanceled = 12,
            MoveCompleted = 13,
            DeviceCount = 14,
            Season = 15,
            Episode = 16,
            MoveToTop = 17,
            Button = 18,
            OnNow = 19,
            Sponsored = 20,
            DownLoadingContent = 21,
            NumberOfSeason = 22,
            NumberOfSeasons = 23,
            NumberOfEpisode = 24,
            NumberOfEpisodes = 25, 
            MoreOption = 26,
            MoreOptionWithExclamation = 27,
            SideBar = 28,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            SETTINGS_REMOTE_KEY_GUIDE = 29,
            SETTINGS_REMOTE_KEY_GUIDE_SC = 30,
            // Names the ViewPlugin Home tiles (139) use (no text key in this commit: they read the placeholder).
            TTS_POS_TXT_SETTINGS = 31,
            TTS_POS_N_OF_M = 32,
            Unavailable_Viewing_On_Recording = 33,
            // Names the ViewPlugin page (140) uses; Text has no key for them (the default branch).
            MoveTileDefaultTitle, YourApps,
        }

        /// <summary>
        /// Holds .NET locale names whose resource assembly loaded successfully, so each locale's
        /// assembly is loaded at most once per process.
        /// </summary>
        private static List<string> dllCultures = new List<string>();

        /// <summary>
        /// Returns null when the resource lookup throws, so callers must handle a missing string.
        /// </summary>
        public static string Text(TextType type)
        {
            // The language is read on every call, so a menu language change takes effect on the
            // next request without any reset.
            string menuLanuage = Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage();
            CultureInfo currentCulture = LanguageUtil.ConvertTizenLocaleToCultureInfo(menuLanuage);
            // Runs before the lookup below so the satellite assembly for this locale is already in
            // the default load context when GetString searches for it.
            LoadTextResourceByCultureInfo(menuLanuage);

            FSLogger.Debug("ETextType : " + type.ToString());
            string text_resource_id = null;
            switch(type)
            {
                case TextType.Disable:                      text_resource_id = "TV_SID_DISABLED"; break;
                case TextType.Item:                         text_resource_id = "COM_ITEM"; break;
                case TextType.OneItem:                      text_resource_id = "COM_SID_1_ITEM"; break;
                case TextType.MixOf:                        text_resource_id = "COM_TV_SID_MIX_OF"; break;
                case TextType.MixItems:                     text_resource_id = "COM_TV_SID_MIX_ITEMS"; break;
                case TextType.QuickSetting:                 text_resource_id = "TV_SID_EDEN_QUICK_SETTINGS"; break;
                case TextType.EditMode:                     text_resource_id = "TV_SID_EDIT_MODE_VG"; break;
                case TextType.EnterMoveModeByAddToHome:     text_resource_id = "TV_SID_EDEN_MIX_ADDED_END_OF_HOME_PRESS_BUTTON_BUTTON"; break;
                case TextType.EnterMoveModeByMove:          text_resource_id = "TV_SID_EDEN_MIX_MOVIE_USING_LEFT_RIGHT_SELECT_BUTTON"; break;
                case TextType.MoveStateHead:                text_resource_id = "TV_SID_EDEN_MIX_NOW_AT_BEGINNING_HOME"; break;
                case TextType.MoveStateEnd:                 text_resource_id = "TV_SID_EDEN_MIX_NOW_AT_END_OF_HOME"; break;
                case TextType.MoveState:                    text_resource_id = "TV_SID_EDEN_MIX_NOW_BETWEEN_MSG"; break;
                case TextType.MoveCanceled:                 text_resource_id = "TV_SID_EDEN_MOVE_CANCELED"; break;
                case TextType.MoveCompleted:                text_resource_id = "TV_SID_EDEN_MOVE_COMPLETED"; break;
                case TextType.DeviceCount:                  text_resource_id = "TV_SID_MIX_MIX_DEVICES"; break;
                case TextType.Season:                       text_resource_id = "COM_MIX_SEASON"; break;
                case TextType.Episode:                      text_resource_id = "COM_MIX_EPISODES"; break;
                case TextType.Button:                       text_resource_id = "COM_TV_SID_BUTTON"; break;
                case TextType.OnNow:                        text_resource_id = "TV_SID_EDEN_ON_NOW"; break;
                case TextType.MoveToTop:                    text_resource_id = "TV_SID_EDEN_MOVE_TO_TOP"; break;
                case TextType.Sponsored:                    text_resource_id = "TV_SID_AD_AGENT_SPONSORED"; break;
                case TextType.DownLoadingContent:           text_resource_id = "COM_DOWNLOADING_CONTENT"; break;
                case TextType.NumberOfSeason:               text_resource_id = "TV_SID_EDEN_MIX_CAMAR_SEASON"; break;
                case TextType.NumberOfSeasons:              text_resource_id = "COM_TV_SID_UB_MIX_SEASONS"; break;
                case TextType.NumberOfEpisode:              text_resource_id = "TV_SID_EDEN_MIX_CAMAR_EPISODE"; break;
                case TextType.NumberOfEpisodes:             text_resource_id = "TV_SID_EDEN_MIX_CAMAR_EPISODES"; break;
                case TextType.MoreOption:                   text_resource_id = "TV_SID_EDEN_CANOV_PRESS_UP_KEY_FOR_MORE_OPTION"; break;
                case TextType.MoreOptionWithExclamation:    text_resource_id = "TV_SID_AMBIENT_CAOCT_PRESS_UP_VIEW_INFO"; break;
                case TextType.SideBar:                      text_resource_id = "TV_SID_HOME_CBAUG_SIDE_BAR"; break;
                // Reached by every member from value 29 up, and by any out-of-range integer cast
                // to TextType.
                default:
                    FSLogger.Debug("Wrong type !!! : " + type.ToString());
                    text_resource_id = "SID_UNDEFINED_MALEID"; break;
            }

            string text_resource = null;
            try
            {
                // Exceptions such as a missing manifest resource are caught below and leave
                // text_resource null.
                text_resource = Resources.ResourceManager.GetString(text_resource_id, currentCulture);
                FSLogger.Debug(string.Format(" {0} - {1} : {2}", currentCulture, text_resource_id, text_resource));
            }
            catch(Exception e)
            {
                FSLogger.Exception(e);
            }
            return text_resource;
        }

        /// <summary>
        /// Failures are logged rather than thrown, so Text still attempts the lookup with whatever
        /// resources are available.
        /// </summary>
        private static void LoadTextResourceByCultureInfo(string menuLanguage)
        {
            try
            {
                string dotnetLocale = LanguageUtil.ConvertTizenLocaleToDotnetLocale(menuLanguage);
                // A locale already recorded skips the disk load entirely; the list is only
                // appended after a successful load.
                if(dllCultures.Contains(dotnetLocale))
                {
                    FSLogger.Debug("["+dotnetLocale+"] resource already loaded");
                    return;
                }

                // For a converted locale of en-US this yields SHARED_LIB_PATH followed by
                // "/en-US/", and the dll file name is appended below.
                string baseDllPath = Globals.SHARED_LIB_PATH + "/" + dotnetLocale + "/";
                FSLogger.Debug("Load dll path : " + baseDllPath);

                // A missing or unreadable file throws here and is caught below, leaving the locale
                // unrecorded so the next Text call tries again.
                Assembly loaded = AssemblyLoadContext.Default.LoadFromAssemblyPath(baseDllPath + Globals.TEXT_RESOURCE_LOCAL_DLL);
                if(loaded == null)
                {
                    FSLogger.Error("Failed LoadFromAssemblyPath");
                }
                else
                {
                    FSLogger.Error(loaded.FullName == null? "": loaded.FullName);
                    // Recording the locale only after a non-null load keeps failed locales
                    // eligible for a retry.
                    dllCultures.Add(dotnetLocale);
                }
            }
            catch(Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }

    /// <summary>
    /// Holds package-level paths; all members are static and fixed after first access, except
    /// BASE_PATH which stays retryable while unresolved.
    /// </summary>
    static class Globals
    {
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.edenview";
        private static string basePath = null;
        /// <summary>
        /// Resolved lazily through PackageManagerAgent; if that returns null the field stays null
        /// and the next access asks again.
        /// </summary>
        public static string BASE_PATH
        {
            get
            {
                if (null == basePath)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID);
                    FSLogger.Debug("[" + PACKAGE_ID + "] Base Path : [" + basePath + "]");
                }
                return basePath;
            }
        }

        /// <summary>
        /// Static initializers run in textual order, so basePath is already null here and this call
        /// resolves BASE_PATH during Globals type initialization; the result is then fixed for the
        /// process.
        /// </summary>
        public static readonly string SHARED_LIB_PATH = BASE_PATH + "/shared/res/";
        public static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourcePresentation.resources.dll";
    }
}
