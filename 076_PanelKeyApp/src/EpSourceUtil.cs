/*
 * Keeps an ordered list of the input sources that currently exist and steps the panel to the next
 * one in it. UpdateAvailableSource rebuilds availableSource by testing each entry of
 * orderedSourceList through SourceAPI and applying the play-via mode filter. SwitchSource then
 * reads the current source, finds it in that list and sets the entry after it, wrapping to the
 * start. SwitchSource depends on UpdateAvailableSource having run first: availableSource starts
 * empty, and an empty list only produces an error log.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.System.Source;

namespace PanelKeyApp
{
    class EpSourceUtil
    {
        private EpSourceUtil()
        {
            Logger.Info("EpSourceUtil construct");
            // SwitchSource cycles through sources in this order. Entries missing on the device are
            // dropped later, but the remaining ones keep their relative order.
            orderedSourceList = new List<EP_SOURCE_TYPE>
            {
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

            // Maps the app-backed sources to application ids. In this class it is consulted only
            // to log whether the current source is one of them.
            sourceAppMap = new Dictionary<EP_SOURCE_TYPE, String>
            {
                { EP_SOURCE_TYPE.MAGICINFOS, "org.tizen.mi-signageplayer-app" },
                { EP_SOURCE_TYPE.URL_LAUNCHER, "org.tizen.ep-url-launcher" },
                { EP_SOURCE_TYPE.WEB_BROWSER, "org.tizen.browser" },
                { EP_SOURCE_TYPE.SCREEN_MIRRORING, "org.tizen.ScreenMirroringLFD-app-tv" },
                { EP_SOURCE_TYPE.REMOTE_ACCESS, "com.quavilor.tv.coba.pconscreen" },
                { EP_SOURCE_TYPE.MULTIVIEW, "com.quavilor.ep.multiviewapp" },
                { EP_SOURCE_TYPE.SMARTVIEW_PLUS, "com.quavilor.ep.screen-sharing" }
            };
        }

        ~EpSourceUtil()
        {
            Logger.Info("EpSourceUtil destruct");
        }

        #region Source
        /// <summary>
        /// This method is used to get Panel Source Type
        /// </summary>
        /// <returns>void</returns>
        public void UpdateAvailableSource()
        {
            // The list is cleared first, so each call reflects only the sources present at that
            // moment, in orderedSourceList order.
            availableSource.Clear();
            foreach (var sourceType in orderedSourceList)
            {
                // A return of 0 from CheckSourceExisted is taken to mean the source is present;
                // any other value skips it.
                if (SourceAPI.CheckSourceExisted((int)sourceType) == 0)
                {
                    // The play-via mode keeps MAGICINFOS only when the mode is 0 and URL_LAUNCHER
                    // only when it is not, so at most one of the two ends up in the list.
                    if (sourceType == EP_SOURCE_TYPE.MAGICINFOS && SystemConfig.GetPlayViaMode != 0)
                    {
                        Logger.Info("skip MagicInfo player");
                        continue;
                    }

                    if (sourceType == EP_SOURCE_TYPE.URL_LAUNCHER && SystemConfig.GetPlayViaMode == 0)
                    {
                        Logger.Info("skip URL Launcher");
                        continue;
                    }

                    Logger.Info($"valid source added {(int)sourceType}");
                    availableSource.Add(sourceType);
                }
            }
        }

        /// <summary>
        /// This method is used to switch to the next available Panel Source
        /// </summary>
        /// <returns>void</returns>
        public void SwitchSource()
        {
            // Stays 0 if GetSource fails, and 0 is TV, so a failed read is handled as if the panel
            // were on TV.
            int currentSource = 0;
            if (SourceAPI.GetSource(ref currentSource, 0) == 0)
            {
                Logger.Info($"Current Source Is {currentSource}");
                if (sourceAppMap.ContainsKey((EP_SOURCE_TYPE)currentSource))
                {
                    Logger.Info($"have the app source {currentSource}");
                }
            }

            // Index 0 is the fallback: if the current source is not in the list, the first
            // available source is chosen.
            int index = 0;
            for (int i = 0; i < availableSource.Count; i++)
            {
                if ((int)availableSource[i] == currentSource)
                {
                    index = i + 1;
                    // Wraps from the last entry to the first. With [TV, HDMI1, HDMI2] and current
                    // HDMI2 (3), i is 2 and index becomes 3. That equals Count, so index resets to
                    // 0 and TV is set.
                    if (index == availableSource.Count)
                    {
                        index = 0;
                    }
                    break;
                }
            }

            // Checked after the loop, which does nothing on an empty list; without this return,
            // availableSource[0] would throw.
            if (availableSource.Count == 0)
            {
                Logger.Error("No available source to switch to");
                return;
            }
            int sourceToSet = (int)availableSource[index];
            // A SetSource exception is logged and not rethrown, so the caller is unaffected. The
            // return code is only logged.
            try
            {
                int ret = SourceAPI.SetSource(sourceToSet, 0);
                Logger.Info($"Set to source {sourceToSet} ret {ret}");
            }
            catch (Exception ex)
            {
                Logger.Error("exception happens:" + ex.Message);
            }
        }
        #endregion

        enum EP_PROFILE_TYPE
        {
            MAIN = 0,
            PIP,
            BACKGROUND,
            INVALID
        }

        /// <summary>
        /// Members are cast to int for SourceAPI calls and compared with the int from GetSource, so
        /// each number matters. Unnumbered members count up from the previous one; for example,
        /// PLAYBACK_AV is 0x24 and INTERNAL_USB is 0x65.
        /// </summary>
        enum EP_SOURCE_TYPE
        {
            TV = 0,
            PC,
            HDMI1,                  // 2
            HDMI2,                  // 3
            DP,                     // 4
            DVI,                    // 5
            MAGICINFO,              // 6
            OPS,                    // 7
            HDBT,                   // 8
            AV,                     // 9
            COMP,                   // 0xa
            HDMI3,                  // 0xb
            HDMI4,                  // 0xc
            DVI2,                   // 0xd
            AV2,                    // 0xe
            AV3,                    // 0xf
            COMP2,                  // 0x10
            COMP3,                  // 0x11
            S_VIDEO1,               // 0x12
            S_VIDEO2,               // 0x13
            S_VIDEO3,               // 0x14
            PC2,                    // 0x15
            PC3,                    // 0x16
            SCART1,                 // 0x17
            SCART2,                 // 0x18
            SCART3,                 // 0x19
            DVI3,                   // 0x1a
            DUAL_VIEW_DTV = 0x1b,
            DUAL_VIEW_HDMI,         // 0x1c
            DUAL_VIEW_AV,           // 0x1d
            DUAL_VIEW_SCART,        // 0x1e
            DUAL_VIEW_COMP,         // 0x1f
            DUAL_VIEW_PC,           // 0x20
            PLAYBACK,               // 0x21
            ANALYSIS,               // 0x22
            HYBRID_TV,              // 0x23
            PLAYBACK_AV,
            MULTISCREEN = 0x25,
            MAGICINFOS = 0x64,      // 100
            INTERNAL_USB,           // 0x65
            URL_LAUNCHER,           // 0x66
            SCREEN_MIRRORING,       // 0x67
            WEB_BROWSER,            // 0x68
            IWB,                    // 0x69
            BT_MUSICPLAYER,         // 0x6a
            PTP,                    // 0x6b
            URL_LAUNCHER_HTV,       // 0x6c
            REMOTE_ACCESS,          // 0x6d
            MULTIVIEW,              // 0x6e
            SMARTVIEW_PLUS,         // 0x6f
            ALL = 0xC8,             // 200
            INVALID = 0xC9
        };

        readonly List<EP_SOURCE_TYPE> orderedSourceList = null;
        /// <summary>
        /// Filled by UpdateAvailableSource and read by SwitchSource. readonly fixes the list
        /// object, not its contents.
        /// </summary>
        readonly List<EP_SOURCE_TYPE> availableSource = new List<EP_SOURCE_TYPE>();
        readonly Dictionary<EP_SOURCE_TYPE, String> sourceAppMap = null;
        static EpSourceUtil instance = null;
        public static EpSourceUtil Instance
        {
            get
            {
                // Created on first access, and every later access returns the same object with its
                // lists.
                if (instance == null)
                {
                    instance = new EpSourceUtil();
                }
                return instance;
            }
        }
    }
}
