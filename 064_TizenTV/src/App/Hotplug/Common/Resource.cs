/*
 * Provides fixed file-system locations and file names for source logos. SourceBrandLogo checks
 * whether the list file exists under the server path to choose between the server and local
 * directories. CheckIsCanalysisSourceIcon uses the two lists below to tell brand logos apart from
 * generic source-category icons.
 */
using System.Collections.Generic;

namespace Tizen.TV.App.Hotplug.Common
{
    internal class Resource
    {
        #region Source Icon

        public static readonly string LocalLogoSourcePath = "/usr/share/canalysis/Icon/Source/";
        public static readonly string ServerLogoSourcePath = "/opt/usr/apps/com.quavilor.tv.canalysis-service/shared/Icon/Source/";
        public static readonly string LogoListFile = "/logolist.info";

        /// <summary>
        /// The same two directories as the path fields above, kept as a list so an image path can
        /// be tested against each one.
        /// </summary>
        public static readonly List<string> CanalysisSourceIconPaths = new List<string>
        {
            "/usr/share/canalysis/Icon/Source/",
            "/opt/usr/apps/com.quavilor.tv.canalysis-service/shared/Icon/Source/"
        };


        /// <summary>
        /// Generic category icon file names. A path under one of the directories above that names
        /// one of these files does not count as a brand icon.
        /// </summary>
        public static readonly List<string> CanalysisSourceOnlyIcons = new List<string>
        {
             "source_icon_bd.png",
             "source_icon_game.png",
             "source_icon_hometheater.png",
             "source_icon_pc.png",
             "source_icon_receiver.png",
             "source_icon_soundbar.png",
             "source_icon_stb.png",
             "source_icon_streamingmediaplayer.png"
        };

        #endregion
    }
}
