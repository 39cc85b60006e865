/*
 * Builds the list of input sources the device reports as present, in a fixed priority order, and
 * cycles the main picture through that list. PrepareSourceData must run before
 * CanSwitchToNextSource or SwitchToNextSource, because it fills _sourceList and sets _currIndex;
 * until then the index is -1 and switching does nothing. The play-via setting decides whether
 * MAGICINFOS or URL_LAUNCHER joins the list. The ISourceManager queries ask SourceAPI for the
 * current source on each call and do not use the cached list.
 */
using System;
using System.Collections.Generic;
using PanelKeyApp.Core.Infrastructures;
using Tizen.TV.System.Source;
using Tizen.TV.System;
using System.Runtime.CompilerServices;

namespace PanelKeyApp.TizenTV.Infrastructures
{
    public class TizenEPSourceManager : ISourceManager
    {
        /// <summary>
        /// Values are cast to int for SourceAPI, and ints coming back are cast to this enum, so a
        /// platform value with no member here still casts, to an unnamed enum value.
        /// </summary>
        private enum EP_SOURCE_TYPE
        {
            TV = 0,
            PC = 1,
            HDMI1 = 2,
            HDMI2 = 3,
            DP = 4,
            DVI = 5,
            MAGICINFO = 6,
            OPS = 7,
            HDBT = 8,
            AV = 9,
            COMP = 10,
            HDMI3 = 11,
            HDMI4 = 12,
            DVI2 = 13,
            AV2 = 14,
            AV3 = 15,
            COMP2 = 16,
            COMP3 = 17,
            S_VIDEO1 = 18,
            S_VIDEO2 = 19,
            S_VIDEO3 = 20,
            PC2 = 21,
            PC3 = 22,
            SCART1 = 23,
            SCART2 = 24,
            SCART3 = 25,
            DVI3 = 26,
            DUAL_VIEW_DTV = 27,
            DUAL_VIEW_HDMI = 28,
            DUAL_VIEW_AV = 29,
            DUAL_VIEW_SCART = 30,
            DUAL_VIEW_COMP = 31,
            DUAL_VIEW_PC = 32,
            PLAYBACK = 33,
            ANALYSIS = 34,
            HYBRID_TV = 35,
            PLAYBACK_AV = 36,
            MULTISCREEN = 37,
            MAGICINFOS = 100,
            INTERNAL_USB = 101,
            URL_LAUNCHER = 102,
            SCREEN_MIRRORING = 103,
            WEB_BROWSER = 104,
            IWB = 105,
            BT_MUSICPLAYER = 106,
            PTP = 107,
            URL_LAUNCHER_HTV = 108,
            REMOTE_ACCESS = 109,
            MULTIVIEW = 110,
            SMARTVIEW_PLUS = 111,
            ALL = 200,
            INVALID = 201
        };

        /// <summary>
        /// Selects which picture a SourceAPI call acts on; this class only ever passes MAIN.
        /// </summary>
        private enum EP_PROFILE_TYPE
        {
            MAIN = 0x00,
            PIP = 0x01,
            BACKGROUND = 0x02,
            INVALID = 0x03
        };

        readonly ILogger _logger;

        /// <summary>
        /// Both the candidate set and the cycling order: only these fifteen types can enter
        /// _sourceList, so sources such as PC, AV or COMP never join the cycle even when present.
        /// </summary>
        readonly List<EP_SOURCE_TYPE> _orderedSourceList = new List<EP_SOURCE_TYPE> {
            EP_SOURCE_TYPE.TV,
            EP_SOURCE_TYPE.MAGICINFOS,
            EP_SOURCE_TYPE.URL_LAUNCHER,
            EP_SOURCE_TYPE.WEB_BROWSER,
            EP_SOURCE_TYPE.SCREEN_MIRRORING,
            EP_SOURCE_TYPE.REMOTE_ACCESS,
            EP_SOURCE_TYPE.MULTIVIEW,
            EP_SOURCE_TYPE.SMARTVIEW_PLUS,
            EP_SOURCE_TYPE.HDMI1,
            EP_SOURCE_TYPE.HDMI2,
            EP_SOURCE_TYPE.HDMI3,
            EP_SOURCE_TYPE.HDMI4,
            EP_SOURCE_TYPE.DP,
            EP_SOURCE_TYPE.DVI,
            EP_SOURCE_TYPE.MAGICINFO
        };

        readonly List<EP_SOURCE_TYPE> _sourceList = new List<EP_SOURCE_TYPE>();
        /// <summary>
        /// Position of the current source in _sourceList; -1 means not yet prepared, or the current
        /// source is not in the filtered list, and either case blocks switching.
        /// </summary>
        int _currIndex = -1;

        public TizenEPSourceManager(ILogger logger)
        {
            _logger = logger;
        }

        public void PrepareSourceData()
        {
            LoadSourceList();

            EP_SOURCE_TYPE currSrc = GetCurrentSource();
            // If the active source was filtered out or is not a candidate (for example PC, or a
            // skipped URL launcher), the index becomes -1 and switching stays disabled until the
            // next prepare.
            _currIndex = GetCurrentSourceIndex(_sourceList, currSrc);

        }

        public bool CanSwitchToNextSource()
        {
            // Cycling needs at least two sources and a known starting position; this mirrors the
            // guards in SwitchToNextSource.
            return (_sourceList.Count > 1) && (_currIndex >= 0);
        }

        public void SwitchToNextSource()
        {
            if (_sourceList.Count <= 1)
                return;

            if (_currIndex < 0)
                return;

            // Wraps around the list: with 4 sources and index 3, the next index is (3 + 1) % 4 =
            // 0.
            int nextIdx = (_currIndex + 1) % _sourceList.Count;
            int ret = SourceAPI.SetSource((int)_sourceList[nextIdx], (int)EP_PROFILE_TYPE.MAIN);
            // The index moves only when SetSource returns 0, so after a failed switch the next
            // call targets the same source again.
            if (ret == 0)
            {
                _currIndex = nextIdx;
            }

        }


        void LoadSourceList()
        {
            // Cleared first so that calling PrepareSourceData more than once does not duplicate
            // entries.
            _sourceList.Clear();

            foreach (var sType in _orderedSourceList)
            {
                // A result of 0 from CheckSourceExisted is taken to mean the source is present.
                bool bExist = (SourceAPI.CheckSourceExisted((int)sType) == 0);
                if (bExist)
                {
                    // MAGICINFOS and URL_LAUNCHER are mutually exclusive: play-via mode 0 keeps
                    // MAGICINFOS and drops URL_LAUNCHER, and any other mode does the reverse. The
                    // setting is read again for each of the two checks.
                    if (sType == EP_SOURCE_TYPE.MAGICINFOS && GetPlayViaMode() != 0)
                    {
                        _logger.Info("skip MagicInfo player");
                        continue;
                    }

                    if (sType == EP_SOURCE_TYPE.URL_LAUNCHER && GetPlayViaMode() == 0)
                    {
                        _logger.Info("skip URL Launcher");
                        continue;
                    }

                    _logger.Info($"valid source added {((int)sType)}");
                    _sourceList.Add(sType);
                }
            }
        }

        int GetPlayViaMode()
        {
            int mode;
            // Reads the integer setting from vconf and logs it before returning it.
            Vconf.GetInt("db/menu/system/play_via", out mode);
            _logger.Info($"Play Via is {mode}");
            return mode;
        }

        EP_SOURCE_TYPE GetCurrentSource()
        {
            int type = 0;
            // type starts at 0, which casts to TV; the cast on return happens whatever ret is, and
            // only the log line depends on success.
            int ret = SourceAPI.GetSource(ref type, (int)EP_PROFILE_TYPE.MAIN);
            if (ret == 0)
            {
                _logger.Info($"Current Source Is {((EP_SOURCE_TYPE)type)}");
            }

            return (EP_SOURCE_TYPE)type;
        }

        /// <summary>
        /// Linear search that returns the first matching index, or -1 when the source is absent or
        /// the list is empty.
        /// </summary>
        int GetCurrentSourceIndex(List<EP_SOURCE_TYPE> sourceList, EP_SOURCE_TYPE currSrc)
        {

            for (int i = 0; i < sourceList.Count; i++)
            {
                if (sourceList[i] == currSrc)
                {
                    return i;
                }
            }

            return -1;

        }


#region ISourceManager
        /// <summary>
        /// Queries the platform on each call, so the answer follows the live source even after an
        /// external source change.
        /// </summary>
        public bool IsPCSource()
        {
            EP_SOURCE_TYPE curSrc = GetCurrentSource();

            switch (curSrc)
            {
                case EP_SOURCE_TYPE.PC:
                case EP_SOURCE_TYPE.PC2:
                case EP_SOURCE_TYPE.PC3:
                    return true;
            }

            return false;
        }


        public bool IsDPSource()
        {
            return false;
        }


        /// <summary>
        /// PC, HDMI, DVI variants and INTERNAL_USB count as external. TV, DP, AV, component,
        /// MagicInfo and the other types return false.
        /// </summary>
        public bool IsExternalSource()
        {
            bool bExternalSource = false;
            EP_SOURCE_TYPE curSrc = GetCurrentSource();

            switch (curSrc)
            {
                case EP_SOURCE_TYPE.PC:
                case EP_SOURCE_TYPE.HDMI1:
                case EP_SOURCE_TYPE.HDMI2:
                case EP_SOURCE_TYPE.DVI:
                case EP_SOURCE_TYPE.HDMI3:
                case EP_SOURCE_TYPE.HDMI4:
                case EP_SOURCE_TYPE.DVI2:
                case EP_SOURCE_TYPE.PC2:
                case EP_SOURCE_TYPE.PC3:
                case EP_SOURCE_TYPE.DVI3:
                case EP_SOURCE_TYPE.INTERNAL_USB:
                    bExternalSource = true;
                    break;
            }

            return bExternalSource;
        }

        public bool IsTVPlusAvailable()
        {
            return false;
        }

#endregion // ISourceManager
    }
}
