/*
 * Produces localized strings for text-to-speech and other UI text. Text reads the current menu
 * language on every call and first makes sure the satellite resource assembly for that locale is
 * loaded into the default load context. It then maps the requested TextType to a resource key and
 * looks that key up in the generated Resources class for the matching culture. Locales that loaded
 * successfully are kept in a static list, so each assembly is loaded only once. Lookup failures
 * are logged and yield null rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Loader;
using Tizen.TV.Application.Utility;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Tv.App.CoBA.Text.Edenview;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public sealed class ResourceTts
    {
        /// <summary>
        /// Values up to MoreOptionWithExclamation have their own key in Text; the explicit 0 makes
        /// Disable the enum's default value.
        /// </summary>
        public enum TextType
        {
            Disable = 0,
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
            // Names the layer views use; Text has no key for them (the default branch).
            ItemSelected, Menu, NumberOfItems, TTS_NORM_MSG_V2_BUTTON, TTS_NORM_MSG_V2_CURRENT_STATUS,
            TTS_NORM_MSG_V2_NUMBER_OF_APPS, TTS_NORM_MSG_V2_NUMBER_OF_CONTENT, TTS_NORM_MSG_V2_OPEN_EXTENDED_MENU,
            TTS_NORM_MSG_V2_POSITION_OF_CONTENT_IN_NUMBER, TTS_NORM_MSG_V2_POSITION_OF_CONTENT_ORDER, Text0006, Text0007,
            Text0011, Text0012, Text0013, Text0056, Text0057,
        }

        /// <summary>
        /// Locales whose resource assembly loaded without error. A locale is added only after a
        /// non-null load, so a failed load is retried on the next Text call.
        /// </summary>
        private static List<string> dllCultures = new List<string>();

        /// <summary>
        /// Returns null if the resource lookup throws; a key missing from the resources also gives
        /// null, as ResourceManager.GetString does.
        /// </summary>
        public static string Text(TextType type)
        {
            // The menu language is read on every call, so a language change takes effect on the
            // next request.
            string tizenLocale = Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage();
            global::System.Globalization.CultureInfo culture = LanguageUtil.ConvertTizenLocaleToCultureInfo(tizenLocale);

            // Runs before the lookup so the locale's resource assembly is already loaded when
            // GetString asks for this culture.
            LoadTextResourceByCultureInfo(tizenLocale);

            FSLogger.Debug("ETextType : " + type.ToString());

            // Every branch of the switch, including the default, assigns a key before the lookup.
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
                case TextType.EnterMoveModeByAddToHome:
                    // Three move-related messages use a separate key when
                    // FSSystemProperty.IsTheWall is true; the rest of the mapping ignores it.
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
                    if (FSSystemProperty.IsTheWall)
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
                    key = "TV_SID_HOME_CBSEP_PRESS_DOWN_FOR_MORE_OPTIONS";
                    break;
                case TextType.MoreOptionWithExclamation:
                    key = "TV_SID_AMBIENT_CAOCT_PRESS_UP_VIEW_INFO";
                    break;
                default:
                    FSLogger.Debug("Wrong type !!! : " + type.ToString());
                    // Unmapped types still go through the lookup with this fallback key, so the
                    // caller gets its text or null, never an exception.
                    key = "SID_UNDEFINED_MALEID";
                    break;
            }

            string text = null;

            try
            {
                // ResourceManager falls back to the neutral resources when this culture has no
                // entry for the key.
                text = Resources.ResourceManager.GetString(key, culture);
                FSLogger.Debug($" {culture} - {key} : {text}");
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return text;
        }

        /// <summary>
        /// Loads TextResourcePresentation.resources.dll from the shared resource folder named after
        /// the .NET locale, once per locale. All errors, including a missing file, are logged and
        /// swallowed, so Text still goes on with whatever resources are available.
        /// </summary>
        private static void LoadTextResourceByCultureInfo(string menuLanguage)
        {
            try
            {
                string locale = LanguageUtil.ConvertTizenLocaleToDotnetLocale(menuLanguage);

                // This early return keeps a locale from being loaded into the default context a
                // second time once it has succeeded.
                if (dllCultures.Contains(locale))
                {
                    FSLogger.Debug("[" + locale + "] resource already loaded");
                    return;
                }

                // For a locale such as en-US, the assembly path becomes SHARED_LIB_PATH followed
                // by /en-US/ and the dll name.
                string locPath = Globals.SHARED_LIB_PATH + "/" + locale + "/";
                FSLogger.Debug("Load dll path : " + locPath);

                Assembly assembly = AssemblyLoadContext.Default.LoadFromAssemblyPath(locPath + Globals.TEXT_RESOURCE_LOCAL_DLL);
                if (assembly == null)
                {
                    FSLogger.Error("Failed LoadFromAssemblyPath");
                    return;
                }
                FSLogger.Error(assembly.FullName ?? "");
                dllCultures.Add(locale);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }
}
