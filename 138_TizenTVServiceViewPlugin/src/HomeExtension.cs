/*
 * Holds display options for one content item as plain settable properties with no logic of their
 * own; most values are strings and only dim and is_lock are booleans.
 */
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    class HomeExtension
    {
        public bool dim { get; set; }
        public string percent { get; set; }
        public string progress_image { get; set; }
        public string is_playable { get; set; }
        public string is_progress { get; set; }
        public string display_from { get; set; }
        public string display_until { get; set; }
        public string display_current { get; set; }
        public string title_display_mode { get; set; }
        public string subtitle_display_mode { get; set; }
        /// <summary>
        /// Starts as false, so an item counts as unlocked unless this is set explicitly.
        /// </summary>
        public bool is_lock { get; set; } = false;
    }

}
