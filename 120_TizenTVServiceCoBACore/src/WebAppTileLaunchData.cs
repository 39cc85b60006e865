/*
 * Holds the fields used to launch a web app from a tile, and both constructors call
 * FSPrivilegeUtil.PrivilegeChecker before anything else.
 */
using Tizen.Applications;
using Tizen.System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    public class WebAppTileLaunchData
    {
        public string stored_id { get; set; }
        public string action_play_url { get; set; }
        public string action_type { get; set; }
        public string extra_app_id { get; set; }
        public long tile_id { get; set; }
        public string section_title { get; set; }
        public string title { get; set; }

        public WebAppTileLaunchData()
        {
            FSPrivilegeUtil.PrivilegeChecker();
        }

        /// <summary>
        /// Copies every property from data one by one; data must not be null, or reading its first
        /// property throws.
        /// </summary>
        public WebAppTileLaunchData(WebAppTileLaunchData data)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            stored_id = data.stored_id;
            action_play_url = data.action_play_url;
            action_type = data.action_type;
            extra_app_id = data.extra_app_id;
            tile_id = data.tile_id;
            section_title = data.section_title;
            title = data.title;
        }
    }
}
