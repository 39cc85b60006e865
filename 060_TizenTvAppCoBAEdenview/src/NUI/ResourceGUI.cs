/*
 * Turns a TextType value into a localized string for the current TV menu language. Text reads the
 * menu language and converts it to a CultureInfo. Before looking up the string key in
 * Resources.ResourceManager, it has LoadTextResourceByCultureInfo load that language's resource
 * assembly from the package's shared library folder. Locales whose assembly loaded are kept in a
 * static list, so they are not loaded again. Globals supplies the package base path, resolved
 * lazily through the package manager, along with the folder and file name the loader combines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Tizen.TV.Application.Utility;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Tv.App.CoBA.Text.Edenview;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// Holds no instance state; all work goes through the static Text method and the shared
    /// dllCultures list.
    /// </summary>
    public sealed class ResourceTts
    {
        /// <summary>
        /// Each value maps to one resource key in Text. Values with no case there, such as TXT_MENU
        /// and TXT_NUMBER_OF_ITEM, take the default branch and resolve the fallback key.
        /// </summary>
        public enum TextType
        {
            Disable,
            Item,
            OneItem,
            MixOf,
            MixItems,
            QuickSetting,
            EditMode,
            EnterMoveModeByAddToHome,
            EnterMoveModeByMove,
            MoveStateHead,
            MoveStateEnd,
            MoveState,
            MoveCanceled,
            MoveCompleted,
            DeviceCount,
            Season,
            Episode,
            MoveToTop,
            Button,
            OnNow,
            Sponsored,
            DownLoadingContent,
            NumberOfSeason,
            NumberOfSeasons,
            NumberOfEpisode,
            NumberOfEpisodes,
            MoreOption,
            MoreOptionWithExclamation,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            TXT_MENU,
            TXT_NUMBER_OF_ITEM,
        }

        /// <summary>
        /// Holds dotnet locale names whose resource assembly load returned an assembly. A locale is
        /// added only after such a load, so a locale whose load throws is tried again on every Text
        /// call. The list is static and never cleared.
        /// </summary>
        private static List<string> dllCultures = new List<string>();

        /// <summary>
        /// Runs the assembly load before the lookup so GetString can find resources for
        /// cultureInfo. The result is null when the key has no entry or the lookup throws.
        /// </summary>
        public static string Text(TextType type)
        {
            String menuLanguage = Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage();
            CultureInfo cultureInfo = LanguageUtil.ConvertTizenLocaleToCultureInfo(menuLanguage);
            // Passes the raw menu language rather than cultureInfo; the loader separately converts
            // it to a dotnet locale name that names the folder.
            LoadTextResourceByCultureInfo(menuLanguage);

            FSLogger.Debug("ETextType : " + type.ToString());

            string key = null;
            switch (type)
            {
                case TextType.Disable:
                    key = "TV_SID_DISABLED";
                    break;
                case TextType.Item:
                    key = "COM_ITEM";
                    break;
                case TextType.OneItem:
                    key = "COM_SID_1_ITEM";
                    break;
                case TextType.MixOf:
                    key = "COM_TV_SID_MIX_OF";
                    break;
                case TextType.MixItems:
                    key = "COM_TV_SID_MIX_ITEMS";
                    break;
                case TextType.QuickSetting:
                    key = "TV_SID_EDEN_QUICK_SETTINGS";
                    break;
                case TextType.EditMode:
                    key = "TV_SID_EDIT_MODE_VG";
                    break;
                // Three cases (EnterMoveModeByAddToHome, MoveStateHead, MoveStateEnd) pick a WALL_
                // key when FSSystemProperty.IsTheWall is true. For example, MoveStateEnd on such a
                // device resolves WALL_SID_EDEN_MIX_NOW_AT_END_OF_HOME, and otherwise
                // TV_SID_EDEN_MIX_NOW_AT_END_OF_HOME.
                case TextType.EnterMoveModeByAddToHome:
                    if (FSSystemProperty.IsTheWall)
                    {
                        key = "WALL_SID_EDEN_MIX_ADDED_END_OF_HOME_PRESS_BUTTON_BUTTON";
                    }
                    else
                    {
                        key = "TV_SID_EDEN_MIX_ADDED_END_OF_HOME_PRESS_BUTTON_BUTTON";
                    }
                    break;
                case TextType.EnterMoveModeByMove:
                    key = "TV_SID_EDEN_MIX_MOVIE_USING_LEFT_RIGHT_SELECT_BUTTON";
                    break;
                case TextType.MoveStateHead:
                    if(FSSystemProperty.IsTheWall)
                    {
                        key = "WALL_SID_EDEN_MIX_NOW_AT_BEGINNING_HOME";
                    }
                    else
                    {
                        key = "TV_SID_EDEN_MIX_NOW_AT_BEGINNING_HOME";
                    }

                    break;
                case TextType.MoveStateEnd:
                    if (FSSystemProperty.IsTheWall)
                    {
                        key = "WALL_SID_EDEN_MIX_NOW_AT_END_OF_HOME";
                    }
                    else
                    {
                        key = "TV_SID_EDEN_MIX_NOW_AT_END_OF_HOME";
                    }
                    break;
                case TextType.MoveState:
                    key = "TV_SID_EDEN_MIX_NOW_BETWEEN_MSG";
                    break;
                case TextType.MoveCanceled:
                    key = "TV_SID_EDEN_MOVE_CANCELED";
                    break;
                case TextType.MoveCompleted:
                    key = "TV_SID_EDEN_MOVE_COMPLETED";
                    break;
                case TextType.DeviceCount:
                    key = "TV_SID_MIX_MIX_DEVICES";
                    break;
                case TextType.Season:
                    key = "COM_MIX_SEASON";
                    break;
                case TextType.Episode:
                    key = "COM_MIX_EPISODES";
                    break;
                case TextType.Button:
                    key = "COM_TV_SID_BUTTON";
                    break;
                case TextType.OnNow:
                    key = "TV_SID_EDEN_ON_NOW";
                    break;
                case TextType.MoveToTop:
                    key = "TV_SID_EDEN_MOVE_TO_TOP";
                    break;
                case TextType.Sponsored:
                    key = "TV_SID_AD_AGENT_SPONSORED";
                    break;
                case TextType.DownLoadingContent:
                    key = "COM_DOWNLOADING_CONTENT";
                    break;
                case TextType.NumberOfSeason:
                    key = "TV_SID_EDEN_MIX_CAMAR_SEASON";
                    break;
                case TextType.NumberOfSeasons:
                    key = "COM_TV_SID_UB_MIX_SEASONS";
                    break;
                case TextType.NumberOfEpisode:
                    key = "TV_SID_EDEN_MIX_CAMAR_EPISODE";
                    break;
                case TextType.NumberOfEpisodes:
                    key = "TV_SID_EDEN_MIX_CAMAR_EPISODES";
                    break;
                case TextType.MoreOption:
                    key = "TV_SID_EDEN_CANOV_PRESS_UP_KEY_FOR_MORE_OPTION";
                    break;
                case TextType.MoreOptionWithExclamation:
                    key = "TV_SID_AMBIENT_CAOCT_PRESS_UP_VIEW_INFO";
                    break;
                // Reached by enum values with no case above, including TXT_MENU and
                // TXT_NUMBER_OF_ITEM; the fallback key is then looked up like any other.
                default:
                    FSLogger.Debug("Wrong type !!! : " + type.ToString());
                    key = "SID_UNDEFINED_MALEID";
                    break;
            }

            string result = null;
            // Exceptions from the lookup are logged and swallowed, leaving result null for the
            // caller.
            try
            {
                result = Resources.ResourceManager.GetString(key, cultureInfo);
                FSLogger.Debug(string.Format(" {0} - {1} : {2}", cultureInfo, key, result));

            }
            catch (Exception te)
            {
                FSLogger.Exception(te);
            }

            return result;
        }

        /// <summary>
        /// Loads the resource assembly for the given Tizen menu language into the default load
        /// context. Failures are logged rather than thrown, so Text goes on with whatever resources
        /// are already available.
        /// </summary>
        private static void LoadTextResourceByCultureInfo(string menuLanguage)
        {
            try
            {
                string locale = LanguageUtil.ConvertTizenLocaleToDotnetLocale(menuLanguage);

                if (dllCultures.Contains(locale))
                {
                    FSLogger.Debug($"[{locale}] resource already loaded");
                    return;
                }

                // For a converted locale L, the folder is BASE_PATH + "/shared/res/" + L + "/",
                // and TEXT_RESOURCE_LOCAL_DLL is appended to it below.
                string dllPath = $"{Globals.SHARED_LIB_PATH}/{locale}/";

                FSLogger.Debug($"Load dll path : {dllPath}");

                Assembly agreementAssembly = global::System.Runtime.Loader.AssemblyLoadContext.Default.LoadFromAssemblyPath(dllPath + Globals.TEXT_RESOURCE_LOCAL_DLL);
                if (agreementAssembly == null)
                {
                    FSLogger.Error("Failed LoadFromAssemblyPath");
                    return;
                }

                FSLogger.Error(agreementAssembly.FullName ?? "");

                // Recorded only after the load call returned an assembly, so the cache check above
                // skips later loads of this locale.
                dllCultures.Add(locale);

            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }

    /// <summary>
    /// Holds package-wide constants and the lazily resolved install path used to build resource
    /// file locations.
    /// </summary>
    static class Globals
    {

        //
        // GENERAL
        //
        public static string BASE_PATH
        {
            get
            {
                // Resolved on first access through PackageManagerAgent and cached in basePath. It
                // is first reached during static initialization, because SHARED_LIB_PATH is built
                // from it.
                if (basePath == null)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID);
                    FSLogger.Debug("[" + PACKAGE_ID + "] Base Path : [" + basePath + "]");
                }
                return basePath;
            }
        }

        static private string basePath = null;
        /// <summary>
        /// Static initializers run in textual order, so basePath and PACKAGE_ID are set before
        /// SHARED_LIB_PATH calls BASE_PATH. Moving PACKAGE_ID below SHARED_LIB_PATH would make the
        /// getter pass a null package id.
        /// </summary>
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.edenview";

        //
        // TEXT RESOURCE
        //

        public static readonly string SHARED_LIB_PATH = BASE_PATH + "/shared/res/";
        /// <summary>
        /// File name the loader appends to each locale folder under SHARED_LIB_PATH.
        /// </summary>
        public static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourcePresentation.resources.dll";

    }
}
