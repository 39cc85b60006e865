/*
 * Turns a plain data object describing a live channel tile into the JSON string for that tile.
 * Callers fill UIDataPIGCh and its nested Extension, then pass it to GeneratePIGCh. GeneratePIGCh
 * creates a PIGUIJson with the data's uiJsonType, copies fields into it and serializes it.
 * VirtualScreenView data takes a short path that copies only the title, icon, app ids and a few
 * flags. Every other type takes the full path, which also works out the lock state from two config
 * switches and the item's lock flags and, for HomeVideoPreview, picks which label shows. Both
 * paths add the same lock thumbnail path from the HOME folder.
 */
using System;
using Tizen.TV.Application.Utility;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Input filled by callers. Fields start as null, false or -1, so any field left unset reaches
    /// the JSON with that starting value.
    /// </summary>
    public class UIDataPIGCh
    {
        /// <summary>
        /// Type names that GeneratePIGCh compares against uiJsonType and against the JSON object's
        /// type to choose its path and its label handling.
        /// </summary>
        public static string HomeVideoPreview = "HomeVideoPreview";
        public static string VirtualScreenView = "VirtualScreenView";

        /// <summary>
        /// Chooses the GeneratePIGCh path: VirtualScreenView gets the short mapping, and any other
        /// value, null included, gets the full one.
        /// </summary>
        public string uiJsonType = null;
        public string title = null; // item_top_title
        public string subtitle = null; // item_bottom_user_1
        public string channel_number = null; // item_top_desc
        public string channel_name = null; // item_subname
        public string focused_icon = null; // icon
        public string unfocused_icon = null; // icon_blur
        public string action_type = null; // item_joint_container
        public string action_play_url = null; // item_joint_action
        public string extra_data = null; // item_joint_extras
        public string source = null; // item_joint_source
        /// <summary>
        /// Created with the object, so GeneratePIGCh can read extension fields without a null
        /// check. If a caller sets it to null, those reads throw.
        /// </summary>
        public Extension extension = new Extension();
        public string app_id = null; //additional data homevideo preview
        public LockData additionalDataForLock = null; //additional data vsv
        public object content_detail = null; //content_detail

        /// <summary>
        /// Per-item flags and texts copied into the JSON extension. manual_lock and rating_lock
        /// feed the lock decision on the full path and are not copied. is_lock is copied as is only
        /// on the VirtualScreenView path.
        /// </summary>
        public class Extension
        {
            public string is_playable = null; // isAvailable
            public string is_progress = null; // isVisibleProgress
            public string display_from = null; // displayFrom
            public string display_until = null; // displayUntil
            public string display_current = null; // displayCurrent
            /// <summary>
            /// Used only for HomeVideoPreview items that are not locked; locked items get a fixed
            /// mode instead.
            /// </summary>
            public string title_display_mode = null; // titleVisibleMode
            public string subtitle_display_mode = null; // subtitleVisibleMode
            /// <summary>
            /// Counts toward the lock only when both the rating lock and the Live TV lock config
            /// switches are on.
            /// </summary>
            public bool manual_lock = false; // manual lock
            /// <summary>
            /// Locks the item whenever the rating lock config switch is on, whatever the Live TV
            /// switch says.
            /// </summary>
            public bool rating_lock = false; // rating lock
            public string source_category = null; // sourceCategory
            public string icon_type = null; // logoType
            public bool icon_fit = false; // fitMode
            public string source_icon_url = null; // logoUrl
            public string error_msg = null; // myerror
            public bool info_display = true; // myinfo
            public bool is_recent = false; // recent
            /// <summary>
            /// Copied only when is_recent is true.
            /// </summary>
            public bool is_coldboot = false; // myinfo
            public string app_id = null; // app_id
            public bool is_lock = false; // lock
            public string app_store_id = null; // appStoreId
            public bool app_play = false; // appPlay
            public string recent_time = null; // time_info_type
            public string lock_focused_icon = null; // additional lock icon
            public string no_signal_focused_icon = null; // no_signal_focused_icon
            public string no_signal_title = null; // additional check no signal control ad lock
            public string audio_only_focused_icon = null; // audio_only_focused_icon
            public string audio_only_title = null; // additional check audio_only control ad lock
            public string not_supported_focused_icon = null; // not_supported_focused_icon
            public string not_supported_title = null; // additional check not_supported control ad lock
            /// <summary>
            /// -1 passes through unchanged when the caller sets nothing. The same holds for
            /// mbr_index.
            /// </summary>
            public int source_type = -1; // cibnSourceType
            public bool is_tvplus = false; // TV Plus channel
            public int mbr_index = -1;
            public string action_play_url = null;
            public string action_type = null;
            public string source_name = null; // source name homephs
            public string source_icon_path = null; // source icon path
            public bool is_atsc30 = false; // atsc3.0 channel
            public string tvplus_text = ""; // tvplus text
        }

        public class LockData
        {
            public string default_focused_icon = null;
            public string default_type = null;
            public string lock_action_play_url = null;
            public string lock_extra_app_id = null;
            public string lock_focused_icon = null;
            public int lock_svg_width = 0;
            public int lock_svg_height = 0;
        }
    }

    public static class ResourcePIGCh
    {
        /// <summary>
        /// Returns null for null input, otherwise the serialized JSON. The full path reads both
        /// config switches on every call, so the lock state follows the current settings.
        /// </summary>
        public static string GeneratePIGCh(UIDataPIGCh pigChData)
        {
            if (pigChData == null)
            {
                FSLogger.ErrorC("pigChData is null");
                return null;
            }

            var pigchUIJson = new PIGUIJson(pigChData.uiJsonType);
            // Short path: is_lock comes from the input as is, without the config checks that the
            // full path applies.
            if (pigChData.uiJsonType == UIDataPIGCh.VirtualScreenView)
            {
                pigchUIJson.title = pigChData.title;
                pigchUIJson.focused_icon = pigchUIJson.extension.default_focused_icon = pigChData.focused_icon;
                // The name already ends in .webp, so GetResourcePath adds no extension and the
                // path is HOME/home_i_icon_content_thumbnail_lock_16-9.webp on every platform.
                pigchUIJson.extension.lock_focused_icon = ResourceHelper.GetResourcePath("home_i_icon_content_thumbnail_lock_16-9.webp", ResourcePath.HOME_PATH);
                pigchUIJson.extension.app_id = pigChData.extension.app_id;
                pigchUIJson.extension.app_store_id = pigChData.extension.app_store_id;
                pigchUIJson.extension.is_recent = pigChData.extension.is_recent;
                pigchUIJson.extension.is_lock = pigChData.extension.is_lock;
                pigchUIJson.extension.app_play = pigChData.extension.app_play;
                return pigchUIJson.ToJson();
            }

            pigchUIJson.title = pigChData.title; // PHES_COMMON_TOP_LABEL
            pigchUIJson.subtitle = pigChData.channel_number; //PHES_COMMON_SUB_LABEL;
            pigchUIJson.subtitle2 = pigChData.channel_name; //PHES_COMMON_SUB_LABEL;

            pigchUIJson.focused_icon = pigchUIJson.extension.default_focused_icon = pigChData.focused_icon; //PHES_COMMON_IMAGE_NORMAL;
            pigchUIJson.unfocused_icon = pigChData.unfocused_icon; //PHES_COMMON_IMAGE_BACKGROUND;
            pigchUIJson.content_detail = pigChData.content_detail;
            // Common Extension
            pigchUIJson.extension.is_progress = pigChData.extension.is_progress; //PHES_EXTRA_COMMON_IS_PROGRESS;
            pigchUIJson.extension.display_from = pigChData.extension.display_from; //PHES_EXTRA_COMMON_DISPLAY_FROM;
            pigchUIJson.extension.display_until = pigChData.extension.display_until; //PHES_EXTRA_COMMON_DISPLAY_UNTIL;
            pigchUIJson.extension.display_current = pigChData.extension.display_current; //PHES_EXTRA_COMMON_DISPLAY_CURRENT;
            pigchUIJson.extension.error_msg = pigChData.extension.error_msg; //PHES_EXTRA_COMMON_MYERROR;
            pigchUIJson.extension.info_display = pigChData.extension.info_display; //PHES_EXTRA_COMMON_INFO_DISPLAY;
            pigchUIJson.extension.is_recent = pigChData.extension.is_recent; //PHES_EXTRA_COMMON_IS_RECENT;
            // Set for every item, locked or not.
            pigchUIJson.extension.lock_focused_icon = ResourceHelper.GetResourcePath("home_i_icon_content_thumbnail_lock_16-9.webp", ResourcePath.HOME_PATH); //PHES_EXTRA_COMMON_LOCK_ICON;

            // PIG CH Extension
            pigchUIJson.extension.no_signal_title = pigChData.extension.no_signal_title; //PHES_EXTRA_PIGCH_NO_SIGNAL_TITLE;
            pigchUIJson.extension.no_signal_focused_icon = pigChData.extension.no_signal_focused_icon; //PHES_EXTRA_PIGCH_NO_SIGNAL_FOCUSED_ICON;
            pigchUIJson.extension.audio_only_title = pigChData.extension.audio_only_title; //PHES_EXTRA_PIGCH_AUDIO_ONLY_TITLE;
            pigchUIJson.extension.audio_only_focused_icon = pigChData.extension.audio_only_focused_icon;
            pigchUIJson.extension.not_supported_title = pigChData.extension.not_supported_title; //PHES_EXTRA_PIGCH_NOT_SUPPORTED_TITLE;
            pigchUIJson.extension.not_supported_focused_icon = pigChData.extension.not_supported_focused_icon; //PHES_EXTRA_PIGCH_NOT_SUPPORTED_FOCUSED_ICON;
            pigchUIJson.extension.source_type = pigChData.extension.source_type; //PHES_EXTRA_PIGCH_SOURCE_TYPE;
            pigchUIJson.extension.is_tvplus = pigChData.extension.is_tvplus; //PHES_EXTRA_PIGCH_IS_TVPLUS;
            pigchUIJson.extension.mbr_index = pigChData.extension.mbr_index; //PHES_EXTRA_PIGCH_MBR_INDEX;
            pigchUIJson.extension.action_play_url = pigChData.extension.action_play_url; //PHES_EXTRA_PIGCH_ACTION_PLAY_URL;
            pigchUIJson.extension.action_type = pigChData.extension.action_type; //PHES_EXTRA_PIGCH_ACTION_TYPE;
            pigchUIJson.extension.source_name = pigChData.extension.source_name; //PHES_EXTRA_PIGCH_SOURCE_NAME;
            pigchUIJson.extension.source_icon_path = pigChData.extension.source_icon_path; //PHES_EXTRA_PIGCH_SOURCE_ICON_PATH;
            pigchUIJson.extension.is_atsc30 = pigChData.extension.is_atsc30; //PHES_EXTRA_PIGCH_IS_ATSC30;
            pigchUIJson.extension.recent_time = pigChData.extension.recent_time; //PHES_EXTRA_COMMON_RECENT_TIME;

            //Lock
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.FS_CONFIG_KEY_IS_RATING_LOCK_SUPPORT, out var isRatingLockSupport);
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.FS_CONFIG_KEY_IS_LIVETVAPP_LOCK_SUPPORT, out var isLiveTVLockSupport);

            // The item is locked only if rating lock support is on and either the item has a
            // rating lock or both Live TV lock support and a manual lock are set. Example: support
            // on, Live TV support off, manual_lock true, rating_lock false gives false. Support
            // off gives false even with rating_lock true.
            pigchUIJson.extension.is_lock = isRatingLockSupport && ((isLiveTVLockSupport && pigChData.extension.manual_lock) || pigChData.extension.rating_lock) ? true : false;
            bool isLockVisible = false;
            if (pigchUIJson.extension.is_lock)
            {
                isLockVisible = true;
                // A locked item carries no error message in the JSON, even if the caller supplied
                // one.
                pigchUIJson.extension.error_msg = null;
            }

            // Display modes are set only for HomeVideoPreview; this method leaves them unset for
            // other types.
            if (pigchUIJson.type == UIDataPIGCh.HomeVideoPreview)
            {
                if (isLockVisible)
                {
                    // A locked tile with no real title (null, empty or "---") shows only the
                    // subtitle, and only when unfocused. A locked tile with a title shows the
                    // title only when unfocused. Example: title "---" gives title mode null and
                    // subtitle mode UnfocusedOnly.
                    if (string.IsNullOrEmpty(pigchUIJson.title) || string.Equals(pigchUIJson.title, "---"))
                    {
                        pigchUIJson.extension.title_display_mode = null;
                        pigchUIJson.extension.subtitle_display_mode = "UnfocusedOnly";
                    }
                    else
                    {
                        pigchUIJson.extension.title_display_mode = "UnfocusedOnly";
                        pigchUIJson.extension.subtitle_display_mode = null;
                    }
                }
                else
                {
                    // The tile is not locked, so the caller's modes pass through unchanged.
                    pigchUIJson.extension.title_display_mode = pigChData.extension.title_display_mode;
                    pigchUIJson.extension.subtitle_display_mode = pigChData.extension.subtitle_display_mode;
                }
            }

            pigchUIJson.extension.icon_type = pigChData.extension.icon_type;
            pigchUIJson.extension.icon_fit = pigChData.extension.icon_fit;
            pigchUIJson.extension.source_icon_url = pigChData.extension.source_icon_url;

            // only in case isRecent is true, need to fill it.
            if (pigchUIJson.extension.is_recent == true)
            {
                pigchUIJson.extension.is_coldboot = pigChData.extension.is_coldboot; //PHES_EXTRA_COMMON_IS_COLDBOOT;
            }

            // Tvplus text
            pigchUIJson.extension.tvplus_text = pigChData.extension.tvplus_text; //PHES_EXTRA_COMMON_TVPLUS_TEXT;

            return pigchUIJson.ToJson();
        }
    }
}
