/*
 * Collects the subject strings that name each kind of context data exchanged through the
 * subject-keyed read, write, request and subscribe calls. The strings are slash-separated paths
 * whose first segment groups them. Pref covers channel preference lists, and Ctx covers media,
 * app, sound and environment state. Data covers source status, streaming and statistics, and Raw
 * covers action inputs. Many subjects come in pairs ending in Current and Changed.
 */
using System;
using System.Collections.Generic;

internal static partial class Interop
{
    internal static partial class Subjects
    {
        /// <summary>
        /// Being const, each value is copied into every call site at compile time, so a changed
        /// value takes effect only in code that is recompiled.
        /// </summary>
        public const String SUBJECT_PREF_CHANNEL_LIST_CURRENT = "Pref/Channel/List/Current";
        /// <summary>
        /// This subject is a prefix of the Current, CurrentSource and MRU entries, so matching
        /// subjects by prefix would confuse them. They have to be compared as whole strings.
        /// </summary>
        public const String SUBJECT_PREF_CHANNEL_LIST = "Pref/Channel/List";
        public const String SUBJECT_PREF_CHANNEL_LIST_CURRENTSOURCE = "Pref/Channel/List/CurrentSource";
        public const String SUBJECT_PREF_CHANNEL_LIST_CURRENTSOURCE_MRU = "Pref/Channel/List/CurrentSource/MRU";
        public const String SUBJECT_PREF_CHANNEL_LIST_WEEK_TIMETABLE = "Pref/Channel/List/WeekTimeTable";
        public const String SUBJECT_PREF_CHANNEL_LIST_SERVICEPROVIDER = "Pref/Channel/List/ServiceProvider";
        public const String SUBJECT_CTX_MEDIA_BROADCAST_PROGRAM_CURRENT = "Ctx/Media/Broadcast/Program/Current";
        public const String SUBJECT_CTX_MEDIA_BROADCAST_PROGRAM_CHANGED = "Ctx/Media/Broadcast/Program/Changed";
        public const String SUBJECT_CTX_MEDIA_BROADCAST_STATUS = "Ctx/Media/Broadcast/Status";
        public const String SUBJECT_CTX_MEDIA_BROADCAST_STATUS_CURRENT = "Ctx/Media/Broadcast/Status/Current";
        public const String SUBJECT_CTX_MEDIA_BROADCAST_STATUS_CHANGED = "Ctx/Media/Broadcast/Status/Changed";
        public const String SUBJECT_CTX_MEDIA_SOURCE_CURRENT = "Ctx/Media/Source/Current";
        public const String SUBJECT_CTX_MEDIA_SOURCE_INFO_CURRENT = "Ctx/Media/Source/Info/Current";
        public const String SUBJECT_CTX_MEDIA_SOURCE_CHANGED = "Ctx/Media/Source/Changed";
        public const String SUBJECT_CTX_MEDIA_SOURCE_INFO_CHANGED = "Ctx/Media/Source/Info/Changed";
        public const String SUBJECT_CTX_APP_CURRENT = "Ctx/App/Current";
        public const String SUBJECT_CTX_APP_INFO_CURRENT = "Ctx/App/Info/Current";
        public const String SUBJECT_CTX_APP_CHANGED = "Ctx/App/Changed";
        public const String SUBJECT_CTX_APP_INFO_CHANGED = "Ctx/App/Info/Changed";
        public const String SUBJECT_CTX_SOUND_VOLUME_LEVEL_CURRENT = "Ctx/Sound/Volume/Level/Current";
        public const String SUBJECT_CTX_SOUND_VOLUME_LEVEL_CHANGED = "Ctx/Sound/Volume/Level/Changed";
        public const String SUBJECT_CTX_SOUND_LKFS_VALUE = "Ctx/Sound/LKFS/Value";
        public const String SUBJECT_CTX_SOUND_OUTPUT_STATUS_CURRENT = "Ctx/Sound/Output/Status/Current";
        public const String SUBJECT_CTX_SOUND_OUTPUT_STATUS_CHANGED = "Ctx/Sound/Output/Status/Changed";
        public const String SUBJECT_CTX_SOUND_OUTPUT_MODE_CURRENT = "Ctx/Sound/Output/Mode/Current";
        public const String SUBJECT_CTX_SOUND_OUTPUT_MODE_CHANGED = "Ctx/Sound/Output/Mode/Changed";
        /// <summary>
        /// The bare Status subject sits beside its Current and Changed forms, and all three are
        /// distinct strings.
        /// </summary>
        public const String SUBJECT_DATA_SOURCE_STATUS = "Data/Source/Status";
        public const String SUBJECT_DATA_SOURCE_STATUS_CURRENT = "Data/Source/Status/Current";
        public const String SUBJECT_DATA_SOURCE_STATUS_CHANGED = "Data/Source/Status/Changed";
        public const String SUBJECT_DATA_STREAMING_EVENT = "Data/Streaming/Event";
        public const String SUBJECT_CTX_ENV_BRIGHTNESS_LEVEL_CURRENT = "Ctx/Env/Brightness/Level/Current";
        public const String SUBJECT_CTX_ENV_BRIGHTNESS_LEVEL_CHANGED = "Ctx/Env/Brightness/Level/Changed";
        public const String SUBJECT_DATA_STATISTIC_APP = "Data/Statistic/App";
        /// <summary>
        /// The four Raw subjects differ only after their second segment, and the last two share the
        /// prefix Raw/Voice/Bixby/SetAction.
        /// </summary>
        public const String SUBJECT_FIRSTSCREEN_ACTION = "Raw/Firstscreen/Action";
        public const String SUBJECT_VOICE_SVOICE_SETACTION = "Raw/Voice/SVoice/SetAction";
        public const String SUBJECT_VOICE_BIXBY_SETACTION = "Raw/Voice/Bixby/SetAction";
        public const String SUBJECT_VOICE_BIXBY_SETACTION_URI = "Raw/Voice/Bixby/SetActionURI";
    }
}
