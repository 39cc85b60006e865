/*
 * Public enums for the values exchanged with the voice service, plus internal helpers that turn
 * the raw string payloads of incoming messages into those enums, numbers, view ids and Bundles.
 * Several helpers delegate to dictionary classes. The ones parsed here use the invariant culture,
 * so results do not depend on device locale. Most fall back to 0, a clamp or an UNKNOWN member on
 * bad input, but GetVoiceSelection and GetStringData can throw.
 */
using Tizen.Applications;
using System;
using System.Globalization;

namespace Tizen.TV.Service.VoiceInteraction
{
    /// <summary>
    /// Values are consecutive from 0, and VOICE_FORE is an alias with the same value as STATE_HOME.
    /// </summary>
    [Tizen.TV.Core.Since5]
    public enum VoiceApplicationState
    {
        [Tizen.TV.Core.Since5]
        STATE_NONE = 0, // Not defined Current App State. It'll treat as unknown.
        [Tizen.TV.Core.Since5]
        STATE_HOME,     // Main Menu or Home Application Page
        [Tizen.TV.Core.Since5]
        STATE_LIST,     // Contents List and Bookmark or History Page
        [Tizen.TV.Core.Since5]
        STATE_PLAYER,   // Player(music, video, ...)
        [Tizen.TV.Core.Since5]
        STATE_SETTING,  // Setting
        [Tizen.TV.Core.Since5]
        STATE_SEARCH,   // Search
        [Tizen.TV.Core.Since5]
        STATE_CONTENT_DETAILS, // Detail Contents Page or Preview or Information
        [Tizen.TV.Core.Since5]
        STATE_UNKNOWN,  // Unknown Applications State by the application
        // Names the home presentation (072 with 011's src/CoBA) uses.
        VOICE_FORE = STATE_HOME,
    }

    [Tizen.TV.Core.Since5]
    public enum VoiceNavigation
    {
        [Tizen.TV.Core.Since5]
        NAV_PREVIOUS = 0,
        [Tizen.TV.Core.Since5]
        NAV_NEXT,
        [Tizen.TV.Core.Since5]
        NAV_LEFT,
        [Tizen.TV.Core.Since5]
        NAV_RIGHT,
        [Tizen.TV.Core.Since5]
        NAV_UP,
        [Tizen.TV.Core.Since5]
        NAV_DOWN,
        [Tizen.TV.Core.Since5]
        NAV_SHOW_MORE,
        [Tizen.TV.Core.Since5]
        NAV_SCROLL_DOWN,
        [Tizen.TV.Core.Since5]
        NAV_SCROLL_UP,
        [Tizen.TV.Core.Since5]
        NAV_UNKNOWN
    }

    [Tizen.TV.Core.Since5]
    public enum VoiceSearchTermField
    {
        [Tizen.TV.Core.Since5]
        SEARCH_TERM_UTTERANCE = 0,
        [Tizen.TV.Core.Since5]
        SEARCH_TERM_TITLE,
        [Tizen.TV.Core.Since5]
        SEARCH_TERM_GENRE,
        [Tizen.TV.Core.Since5]
        SEARCH_TERM_CAST,
        [Tizen.TV.Core.Since5]
        SEARCH_TERM_CONTENT_TYPE,
        [Tizen.TV.Core.Since5]
        SEARCH_TERM_RELEASE_DATE_FROM,
        [Tizen.TV.Core.Since5]
        SEARCH_TERM_RELEASE_DATE_TO,
        [Tizen.TV.Core.Since5]
        SEARCH_TERM_RAW
    }

    /// <summary>
    /// The numeric values are the ordinal positions themselves; OnSelection passes them straight to
    /// LayoutManager as ints, so ORD_FIRST is 1 and ORD_TENTH is 10.
    /// </summary>
    [Tizen.TV.Core.Since5]
    public enum VoiceSelection
    {
        [Tizen.TV.Core.Since5]
        ORD_LAST = -1,      // The last item on page
        [Tizen.TV.Core.Since5]
        ORD_THIS = 0,
        [Tizen.TV.Core.Since5]
        ORD_FIRST,
        [Tizen.TV.Core.Since5]
        ORD_SECOND,
        [Tizen.TV.Core.Since5]
        ORD_THIRD,
        [Tizen.TV.Core.Since5]
        ORD_FOURTH,
        [Tizen.TV.Core.Since5]
        ORD_FIFTH,
        [Tizen.TV.Core.Since5]
        ORD_SIXTH,
        [Tizen.TV.Core.Since5]
        ORD_SEVENTH,
        [Tizen.TV.Core.Since5]
        ORD_EIGHTH,
        [Tizen.TV.Core.Since5]
        ORD_NINTH,
        [Tizen.TV.Core.Since5]
        ORD_TENTH,
        [Tizen.TV.Core.Since5]
        ORD_UNKNOWN
    }

    /// <summary>
    /// Member names form the command vocabulary: GetVoiceInteractionAppAction matches an incoming
    /// command against each member's ToString, so renaming a member changes which command string
    /// selects it.
    /// </summary>
    [Tizen.TV.Core.Since5]
    public enum VoiceInteractionAppAction
    {
        [Tizen.TV.Core.Since5]
        ACTION_REQUEST_APP_CONTEXT = 0,
        [Tizen.TV.Core.Since5]
        ACTION_NAVIGATION,
        [Tizen.TV.Core.Since5]
        ACTION_SEARCH,
        [Tizen.TV.Core.Since5]
        ACTION_PLAY,
        [Tizen.TV.Core.Since5]
        ACTION_STOP,
        [Tizen.TV.Core.Since5]
        ACTION_PAUSE,
        [Tizen.TV.Core.Since5]
        ACTION_EXIT,
        [Tizen.TV.Core.Since5]
        ACTION_SELECTION,
        [Tizen.TV.Core.Since5]
        ACTION_TITLE_SELECTION,
        [Tizen.TV.Core.Since5]
        ACTION_CUSTOM,
        [Tizen.TV.Core.Since5]
        ACTION_FAST_FORWARD,
        [Tizen.TV.Core.Since5]
        ACTION_REWIND,
        [Tizen.TV.Core.Since5]
        ACTION_DEFAULT_SEARCH,
        [Tizen.TV.Core.Since5]
        ACTION_DEFAULT_SEARCH_ADD_RESULT,
        [Tizen.TV.Core.Since5]
        ACTION_SEARCH_COLLECTION,
        [Tizen.TV.Core.Since5]
        ACTION_CHANGE_APP_STATE,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_TRACK_PREVIOUS,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_TRACK_NEXT,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_RESTART,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_SKIP_BACKWARD,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_SKIP_FORWARD,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_SET_PLAY_POSITION,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_SET_SUBTITLE,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_SET_SHUFFLE,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_SET_SCREEN_FIT,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_SET_ZOOM,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_SET_ROTATE,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_SET_360_MODE,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_SET_REPEAT,
        [Tizen.TV.Core.Since5]
        ACTION_MEDIA_CONTINUE_WATCHING,
        [Tizen.TV.Core.Since7]
        ACTION_REQUEST_CONTENT_CONTEXT,
        [Tizen.TV.Core.Since7]
        ACTION_ITEM_SELECTION,
        [Tizen.TV.Core.Since7]
        ACTION_SET_ITEM_FOCUS,
        [Tizen.TV.Core.Since7]
        ACTION_SET_LAYOUT_UPDATED_LISTENER,
        [Tizen.TV.Core.Since7]
        ACTION_REQUEST_DEFAULT_VIEW_SIZE,
        [Tizen.TV.Core.Since7]
        ACTION_ADDITION_TO_LIST,
        [Tizen.TV.Core.Since7]
        ACTION_REMOVAL_FROM_LIST,
        /// <summary>
        /// Must stay the highest value, because GetVoiceInteractionAppAction returns the last value
        /// it visited when no name matches.
        /// </summary>
        [Tizen.TV.Core.Since5]
        ACTION_UNKNOWN
    }

    [Tizen.TV.Core.Since5]
    public enum MediaFunctionMode
    {
        [Tizen.TV.Core.Since5]
        MEDIA_FUNCTION_OFF = 0,
        [Tizen.TV.Core.Since5]
        MEDIA_FUNCTION_ON
    }

    [Tizen.TV.Core.Since5]
    public enum MediaRepeatMode
    {
        [Tizen.TV.Core.Since5]
        MEDIA_REPEAT_OFF = 0,
        [Tizen.TV.Core.Since5]
        MEDIA_REPEAT_ONE,
        [Tizen.TV.Core.Since5]
        MEDIA_REPEAT_ALL
    }

    [Tizen.TV.Core.Since5]
    public enum MediaZoomMode
    {
        [Tizen.TV.Core.Since5]
        MEDIA_ZOOM_IN = 0,
        [Tizen.TV.Core.Since5]
        MEDIA_ZOOM_OUT
    }

    [Tizen.TV.Core.Since5]
    public enum MediaRotateMode
    {
        [Tizen.TV.Core.Since5]
        MEDIA_ROTATE_LEFT = 0,
        [Tizen.TV.Core.Since5]
        MEDIA_ROTATE_RIGHT
    }

    /// <summary>
    /// Only two list names are recognised by GetVoiceListItem; anything else maps to LIST_UNKNOWN.
    /// </summary>
    [Tizen.TV.Core.Since7]
    public enum ListItem
    {
        [Tizen.TV.Core.Since7]
        LIST_BOOKMARKS = 0,
        [Tizen.TV.Core.Since7]
        LIST_WATCH_LATER,
        [Tizen.TV.Core.Since7]
        LIST_UNKNOWN
    }

    /// <summary>
    /// Converters used by VoiceInteractionHandler to decode message payloads before they reach the
    /// virtual hooks.
    /// </summary>
    internal class VoiceInteractionTypes
    {

        /// <summary>
        /// Bundle keys read by GetViewId.
        /// </summary>
        private static readonly string ID = "id";
        private static readonly string LAYER_ID = "layer_id";
        private static readonly string TEXT_ID = "text_id";

        /// <summary>
        /// A payload that fails to parse yields 0, because TryParse sets its out value to 0 on
        /// failure. NumberStyles.Any also accepts surrounding spaces and group separators, so "
        /// 1,000 " gives 1000.
        /// </summary>
        public static int GetSeconds(string data)
        {
            int ret = 0;
            int.TryParse(data, NumberStyles.Any, CultureInfo.InvariantCulture, out ret);
            return ret;
        }

        public static VoiceApplicationState GetApplicationState(string data)
        {
            return StateDictionary.GetVoiceApplicationState(data);
        }

        public static MediaFunctionMode GetMediaFunctionMode(string data)
        {
            return MediaControlDictionary.GetFunctionMode(data);
        }

        public static MediaRotateMode GetMediaRotateMode(string data)
        {
            return MediaControlDictionary.GetRotateMode(data);
        }

        public static MediaRepeatMode GetMediaRepeatMode(string data)
        {
            return MediaControlDictionary.GetRepeatMode(data);
        }

        public static MediaZoomMode GetMediaZoomMode(string data)
        {
            return MediaControlDictionary.GetZoomMode(data);
        }

        /// <summary>
        /// The caller owns the returned Bundle; every caller here disposes it with a using block.
        /// </summary>
        public static Bundle GetBundleData(string data)
        {
            Bundle ret = Bundle.Decode(data);
            return ret;
        }

        /// <summary>
        /// Trims surrounding whitespace; the payload must not be null.
        /// </summary>
        public static string GetStringData(string data)
        {
            return data.Trim();
        }

        public static VoiceNavigation GetVoiceNavigation(string data)
        {
            VoiceNavigation ret = NavigationDictionary.GetVoiceNavigation(data);
            return ret;
        }

        /// <summary>
        /// Each key missing or unparsable gives 0, and negative values are clamped to 0 before the
        /// cast to uint. For example, id "12", layer_id "-3" and a missing text_id give (12, 0, 0).
        /// </summary>
        public static (uint id, uint layerId, uint textId) GetViewId(string data)
        {
            int id = 0;
            int layerId = 0;
            int textId = 0;

            using (Bundle param = Bundle.Decode(data))
            {
                string tmpId;
                string tmpLayerId;
                string tmpTextId;
                param.TryGetItem(ID, out tmpId);
                param.TryGetItem(LAYER_ID, out tmpLayerId);
                param.TryGetItem(TEXT_ID, out tmpTextId);

                int.TryParse(tmpId, NumberStyles.Any, CultureInfo.InvariantCulture, out id);
                int.TryParse(tmpLayerId, NumberStyles.Any, CultureInfo.InvariantCulture, out layerId);
                int.TryParse(tmpTextId, NumberStyles.Any, CultureInfo.InvariantCulture, out textId);
            }
            // The clamp keeps a negative int from becoming a huge uint in the cast below.
            id = id < 0 ? 0 : id;
            layerId = layerId < 0 ? 0 : layerId;
            textId = textId < 0 ? 0 : textId;
            return ((uint)id, (uint)layerId, (uint)textId);
        }

        /// <summary>
        /// Tries every member in ascending value order and stops at the first whose name equals the
        /// command exactly, case included. With no match the loop ends on ACTION_UNKNOWN, the last
        /// value, which is returned. A null or empty command therefore also gives ACTION_UNKNOWN.
        /// </summary>
        public static VoiceInteractionAppAction GetVoiceInteractionAppAction(string command)
        {
            int action = 0;
            foreach (var v in Enum.GetValues(typeof(VoiceInteractionAppAction)))
            {
                action = (int)v;
                if (((VoiceInteractionAppAction)action).ToString() == command)
                {
                    break;
                }
            }
            return (VoiceInteractionAppAction)action;
        }

        /// <summary>
        /// Any integer is cast without a range check, so "3" gives ORD_THIRD, "-1" gives ORD_LAST,
        /// and "42" gives an unnamed value. A non-numeric payload throws FormatException.
        /// </summary>
        public static VoiceSelection GetVoiceSelection(string data)
        {
            int index = int.Parse(data, CultureInfo.InvariantCulture);
            return (VoiceSelection)index;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive: "WatchLater" and "BookMarks" are recognised,
        /// while "watchlater" or "Bookmarks" give LIST_UNKNOWN.
        /// </summary>
        public static ListItem GetVoiceListItem(string data)
        {
            ListItem list = ListItem.LIST_UNKNOWN;

            if (data == "WatchLater")
            {
                list = ListItem.LIST_WATCH_LATER;
            }
            else if (data == "BookMarks")
            {
                list = ListItem.LIST_BOOKMARKS;
            }
            return list;
        }
    }
}
