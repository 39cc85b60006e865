/*
 * Defines the shapes that the Live TV code turns into JSON with Json.NET: a launcher card with a
 * typed extension slot, a variant whose extension starts empty, PIGUIJson with its ExtPIGCh
 * extension, and the UIDataLauncher input record. Json.NET writes public fields, and public
 * properties for SourceExtension, under their declared names, so renaming a member changes the
 * emitted key. ResourceLiveTV.GenerateLauncherIcon reads a UIDataLauncher and fills a
 * UIJsonNoExtension. It may put a SourceExtension into that object's untyped extension slot. Both
 * ToJson methods log the JSON before returning it.
 */
using System;

// JSON (using Json.net)
using Newtonsoft.Json;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// ExtensionType needs a public parameterless constructor because the constructor builds a
    /// fresh instance, so for a class argument extension is non-null right after construction.
    /// </summary>
    public class UIJson<ExtensionType> where ExtensionType : new()
    {
        public string title = null;
        public string subtitle = null;
        public string subtitle2 = null;
        public string focused_icon = null;
        public string unfocused_icon = null;
        public string focused_bg_icon = null;
        public string unfocused_bg_icon = null;

        public string type = null;
        public bool item_separator = false;
        public bool default_focus = false;
        /// <summary>
        /// Serialized as 20 unless a caller changes it after construction.
        /// </summary>
        public int select_loading_time = 20;
        public ExtensionType extension = default(ExtensionType);

        public UIJson(String uiJsonType = null)
        {
            this.type = uiJsonType;
            this.extension = new ExtensionType();
        }

        /// <summary>
        /// SerializeObject with default settings writes every public field, nulls included as JSON
        /// null, with the extension object nested under "extension"; the result is logged at debug
        /// level on each call.
        /// </summary>
        public string ToJson()
        {
            string json = JsonConvert.SerializeObject(this);
            FSLogger.Debug (json);
            return json;
        }
    }

    public class UIJsonNoExtension : UIJson<Object>
    {
        /// <summary>
        /// The base constructor runs first and sets extension to a new Object; this body then sets
        /// it to null, so the JSON carries "extension": null unless a caller later assigns an
        /// object, as SetLauncherIconMovable does for TVKEY.
        /// </summary>
        public UIJsonNoExtension(String uiJsonType = null)
        {
            this.type = uiJsonType;
            this.extension = null;
        }
    }

    /// <summary>
    /// Not derived from UIJson: it has its own field set, including title_icon and content_detail,
    /// and its extension field is typed ExtPIGCh.
    /// </summary>
    public class PIGUIJson
    {
        public string type = null;
        public string title = null;
        public string subtitle = null;
        public string subtitle2 = null;
        public string focused_icon = null;
        public string unfocused_icon = null;
        public string title_icon = null;
        /// <summary>
        /// Declared as object, so Json.NET serializes whatever runtime type is stored here.
        /// </summary>
        public object content_detail = null;
        public ExtPIGCh extension = null;

        public PIGUIJson (string uiJsonType = null)
        {
            this.type = uiJsonType;
            this.extension = new ExtPIGCh ();
        }

        public string ToJson()
        {
            string json = JsonConvert.SerializeObject (this);
            FSLogger.Debug (json);
            return json;
        }
    }

    /// <summary>
    /// These defaults are what the JSON shows for values never set: -1 for source_type and
    /// mbr_index, true for info_display, an empty string for tvplus_text, and null or false for the
    /// rest.
    /// </summary>
    public class ExtPIGCh
    {
        public string display_from = null;
        public string display_until = null;
        public string display_current = null;
        public string is_progress = null;
        public string title_display_mode = null;
        public string subtitle_display_mode = null;
        public bool is_lock = false;
        public string icon_type = null;
        public bool icon_fit = false;
        public string source_icon_url = null;
        public string error_msg = null;
        public bool info_display = true;
        public bool is_recent = false;
        public bool is_coldboot = false;
        public string app_id = null;
        public string app_store_id = null;
        public bool app_play = false;
        public string default_focused_icon = null;
        public string lock_focused_icon = null;
        public string no_signal_focused_icon = null;
        public string no_signal_title = null;
        public string audio_only_focused_icon = null;
        public string audio_only_title = null;
        public string not_supported_focused_icon = null;
        public string not_supported_title = null;
        public int source_type = -1;
        public bool is_tvplus = false;
        public int mbr_index = -1;
        public string action_play_url = null;
        public string action_type = null;
        public string source_name = null;
        public string source_icon_path = null;
        public bool is_atsc30 = false;
        public string tvplus_text = "";
        public string recent_time = null;
        public ExtPIGCh()
        {
        }
    }

    /// <summary>
    /// is_moveable picks the movable or the normal icon path in GenerateLauncherIcon.
    /// source_category is read only on the normal path, for AV, COMP, HDMI and RVU sources whose
    /// focused_icon is empty.
    /// </summary>
    public class UIDataLauncher
    {
        public bool is_moveable = false;
        public string title = null;
        public string subtitle = null;
        public string source = null;
        public string focused_icon = null;

        // for NORMAL driver
        public string source_category = null;
        public UIDataLauncher()
        {
        }
    }

    /// <summary>
    /// SetLauncherIconMovable stores this in UIJsonNoExtension.extension for TVKEY sources;
    /// Json.NET writes its public properties, so any left unset appear as false, 0 or null.
    /// </summary>
    class SourceExtension
    {
        public bool icon_downscale { get; set; }
        public bool current_source { get; set; }
        public int power_state { get; set; }
        public string check_icon { get; set; }
        public string power_off_icon { get; set; }
    }
}
