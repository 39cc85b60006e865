/*
 * Decides whether the settings menu offers a subtitle entry, a caption entry, both or neither.
 * VisibilitySubtitleCaption is the only public entry point. It reads the TV setting support
 * config, then runs the subtitle checks in order: ATSC region, tuner counts, region and country,
 * and caption data mode from the broadcast service. It asks CompSettingEnableChecker about the
 * caption menu only when subtitles are not supported. The checker is an eagerly created static
 * instance.
 */
using System;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;
using Tizen.TV.System.Config;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class CompSettingVisibleChecker
    {
        /// <summary>
        /// Created once when the type is initialized; GetInstance always returns this same object.
        /// </summary>
        private static readonly CompSettingVisibleChecker instance = new CompSettingVisibleChecker();

        public static CompSettingVisibleChecker GetInstance()
        {
            return instance;
        }

        #region Subtitle, Caption
        public enum SubtitleCaption
        {
            None = 0,
            Subtitle = 1,
            Caption = 2,
            All = 3,
        }

        public SubtitleCaption VisibilitySubtitleCaption()
        {
            int val;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.TV_SETTING_SUPPORT, out val);
            // Any TV_SETTING_SUPPORT value other than 3 returns All without further checks; only 3
            // goes through the region logic.
            if (3 != val)
            {
                return SubtitleCaption.All;
            }
            // Subtitle takes precedence, so when subtitles are supported Caption is never
            // returned.
            if (FlagSupportSubtilte()==true)
            {
                return SubtitleCaption.Subtitle;
            }

            bool visibl;
            // Caption is returned only when FlagMenuVisible returns true and also sets visibl to
            // true; otherwise the result is None.
            if (Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuVisible(
                CompSettingEnableChecker.CAPTION_MENU_ID, out visibl))
            {
                if (visibl)
                    return SubtitleCaption.Caption;
            }
            return SubtitleCaption.None;
        }

        private bool FlagSupportSubtilte()
        {
            if (CompSettingCommon.FlagATSC())
            { 
                FSLogger.DebugC("ATSC region do not add subtitle component");
                return false;
            }

            if (!FlagSupportDTV())
            {
                FSLogger.DebugC("DTV is not supported do not add subtitle component");
                return false;
            }

            if (!FlagRegionSupportSubtitle())
            {
                FSLogger.DebugC("Region do not support subtilte. do not add subtitle component");
                return false;
            }
            return true;
        }

        private bool FlagRegionSupportSubtitle()
        {
            SystemInfoRegionE region = CompSettingCommon.GetSystemRegion();

            // ISDB regions are rejected before the region switch is reached.
            if (CompSettingCommon.FlagIsdbRegion(region))
            {
                FSLogger.DebugC("ISDB do not support subtilte");
                return false;
            }

            // SELA, Latin America and Arabia depend on the country setting; CIS, AP, Oceania and
            // India depend on the caption data mode; every other region supports subtitles.
            switch (region)
            {
                case SystemInfoRegionE.SYSTEM_INFO_REGION_SELA:
                case SystemInfoRegionE.SYSTEM_INFO_REGION_LATIN_AMERICA:
                case SystemInfoRegionE.SYSTEM_INFO_REGION_ARABIA:
                    return FlagSelaCountrySupportSubtitle();

                case SystemInfoRegionE.SYSTEM_INFO_REGION_CIS:
                case SystemInfoRegionE.SYSTEM_INFO_REGION_AP:
                case SystemInfoRegionE.SYSTEM_INFO_REGION_OCEANIA:
				case SystemInfoRegionE.SYSTEM_INFO_REGION_INDIA:
                    return FlagDigtalCaptionMode();

                default:
                    break;
            }
            return true;
        }

        private bool FlagSelaCountrySupportSubtitle()
        {
            int curCountryVal = 0;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_COUNTRY_SETTING, out curCountryVal);
            // The config int is cast straight to the enum, so unlisted values fall to the default
            // branch and return true.
            SystemInfoCountryE systemInfoCountry = (SystemInfoCountryE)curCountryVal;

            FSLogger.DebugC("KEY_COUNTRY_SETTING: %d1 /systemInfoCountry: %s1", curCountryVal
                , FSLogger.GetEnumName(systemInfoCountry));

            // Peru, Venezuela and Mexico return false; Argentina and Chile depend on the caption
            // data mode; other countries return true.
            switch (systemInfoCountry)
            {
                case SystemInfoCountryE.SYSTEM_INFO_COUNTRY_PERU:
                case SystemInfoCountryE.SYSTEM_INFO_COUNTRY_VENEZUELA:
                case SystemInfoCountryE.SYSTEM_INFO_COUNTRY_MEXICO:
                    return false;

                case SystemInfoCountryE.SYSTEM_INFO_COUNTRY_ARGENTINA:
                case SystemInfoCountryE.SYSTEM_INFO_COUNTRY_CHILE:
                    return FlagDigtalCaptionMode();

                default:
                    break;
            }
            return true;
        }

        private bool FlagDigtalCaptionMode()
        {
            try
            {
                // The data control is created for the TV profile with TVCID_MIN and disposed by
                // the using block on every return path.
                using (IDataControl control = TVServiceAPI.Instance().CreateDataControl(Profile.PROFILE_TV, (ushort)TVCID.TVCID_MIN))
                {
                    CaptionDataMode captionDataMode = CaptionDataMode.AUI_CCD_INVALID;
                    // A result greater than zero counts as success; zero or a negative result is
                    // treated as a failure and hides subtitles.
                    if (control.GetCaptionDataMode(ref captionDataMode) > 0)
                    {
                        FSLogger.DebugC("captionDataMode: %s1", FSLogger.GetEnumName(captionDataMode));
                        // Only the analog mode hides subtitles; any other mode reported by a
                        // successful query allows them.
                        if (captionDataMode == CaptionDataMode.AUI_CCD_ANALOG)
                        {
                            return false;
                        }
                        return true;
                    }
                    else
                    {
                        FSLogger.ErrorC("GetCaptionDataMode failed");
                        return false;
                    }
                }
            }
            catch (Exception eException)
            {
                FSLogger.Exception(eException);
                return false;
            }
        }

        private bool FlagSupportDTV()
        {
            int _valueNumDTV = -1;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.TVS_CAPABILITY_NUM_DVB_TUNER, out _valueNumDTV);
            int _valueNumATV = -1;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.TVS_CAPABILITY_NUM_ANALOG_TUNER, out _valueNumATV);
            FSLogger.DebugC("KEY_NUM_OF_DTV: %d1 /KEY_NUM_OF_TUNER: %d2", _valueNumDTV, _valueNumATV);

            // Returns false only when either count is exactly 0; any other value, including a
            // negative one, counts as support.
            if (_valueNumATV == 0 || _valueNumDTV == 0)
            {
                return false;
            }
            return true;
        }
        #endregion

    }
}
