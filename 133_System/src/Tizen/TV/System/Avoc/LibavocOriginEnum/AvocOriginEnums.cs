/*
 * Internal enums with the same numbers as the public LibavocEnum types: error codes, sound modes,
 * game modes, on/off, save types and HDMI meta types. Because the numbers match, a value can be
 * cast between a pair without a lookup table. The public enums also hold extra values that have no
 * name here, such as AvocGameModeFreesync 4 and AvocSoundModeAdaptive 18.
 */
namespace Tizen.TV.System.Avoc
{
    internal static class LibavocOriginEnum
    {
    internal enum avoc_error_e
    {
        AVOC_EXIT_CHECK_INVISIBLE = 2,
        AVOC_EXIT_CHECK_ENABLE = 1,
        /// <summary>
        /// CHECK_DISABLE and SUCCESS are both 0, so a 0 result means disable or success depending
        /// on the call. ToString gives one name for both.
        /// </summary>
        AVOC_EXIT_CHECK_DISABLE = 0,
        AVOC_EXIT_SUCCESS = 0,
        AVOC_EXIT_FAILURE = -1,
        AVOC_EXIT_INVALID_PARAMETER = -2,
        AVOC_EXIT_NOSUPPORT = -6,
        AVOC_EXIT_DBUS_ERROR = -7,
        AVOC_EXIT_LIBSEC_AUDIO_FAILURE = -11,
        AVOC_EXIT_DAEMON_NOT_READY = -19,
        AVOC_EXIT_DB_ERROR_BOUNDARIES = -37,
        AVOC_EXIT_EMPTY = -99,
    };

    internal enum avoc_audio_sound_mode_e
    {
        AVOC_SOURCE_TYPE_UNKNOWN = 0,
        AVOC_SOUND_MODE_STANDARD = 1,
        AVOC_SOUND_MODE_MUSIC = 2,
        AVOC_SOUND_MODE_MOVIE = 3,
        AVOC_SOUND_MODE_SPEECH = 4,
        AVOC_SOUND_MODE_SILVER = 5,
        AVOC_SOUND_MODE_STADIUM = 6,
        AVOC_SOUND_MODE_ICEHOCKEY = 7,
        AVOC_SOUND_MODE_AFRICAN_CINEMA = 8,
        AVOC_SOUND_MODE_INDIAN_CINEMA = 9,
        AVOC_SOUND_MODE_PERSIAN_CINEMA = 10,
        AVOC_SOUND_MODE_PARTY = 11,
        AVOC_SOUND_MODE_RUGBY = 12,
        AVOC_SOUND_MODE_GAME = 13,
        AVOC_SOUND_MODE_SENIOR = 14,
        AVOC_SOUND_MODE_VR360 = 15,
        AVOC_SOUND_MODE_SMART = 16,
        /// <summary>
        /// MAX 17 ends the distinct values, and the aliases below only reuse earlier numbers.
        /// </summary>
        AVOC_SOUND_MODE_MAX = 17,

        // alias
        AVOC_SOUND_MODE_SOCCER_STADIUM = AVOC_SOUND_MODE_STADIUM,
        /// <summary>
        /// Several names share 6 or 1, so turning a number back into a name cannot recover which
        /// alias was meant.
        /// </summary>
        AVOC_SOUND_MODE_SOCCER_COMMENTATOR = AVOC_SOUND_MODE_STADIUM,
        AVOC_SOUND_MODE_ROCK = AVOC_SOUND_MODE_STANDARD,
        AVOC_SOUND_MODE_JAZZ = AVOC_SOUND_MODE_STANDARD,
        AVOC_SOUND_MODE_FOLK = AVOC_SOUND_MODE_STANDARD,
        AVOC_SOUND_MODE_CLASSIC = AVOC_SOUND_MODE_STANDARD,
        AVOC_SOUND_MODE_DEFAULT = AVOC_SOUND_MODE_STANDARD,
        AVOC_SOUND_MODE_NONE = AVOC_SOUND_MODE_STANDARD,
    };

    internal enum avoc_game_mode_e
    {
        AVOC_GAME_MODE_OFF = 0,
        AVOC_GAME_MODE_ON = 1,
        AVOC_GAME_MODE_AUTO = 2,
        AVOC_GAME_MODE_ON_PIPELINE = 3,
    };

    internal enum avoc_setting_on_off_e
    {
        AVOC_SETTING_OFF = 0,
        AVOC_SETTING_ON = 1,
    };

    internal enum avoc_save_type_e
    {
        AVOC_NO_SAVE = 0,
        AVOC_SAVE = 1,
        AVOC_SAVE_DEFAULT = 2
    };

    internal enum avoc_hdmi_meta_type_e
    {
        AVOC_META_SDR = 0,
        AVOC_META_HDR = 1,
        AVOC_META_SMPTE_ST_2084 = 2,
        AVOC_META_Future_EOTF = 3,
        AVOC_META_eMeta_Reserved = 4,
    };
    }
}
