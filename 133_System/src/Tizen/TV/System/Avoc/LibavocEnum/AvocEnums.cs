using System;

namespace Tizen.TV.System.Avoc
{
    public static partial class LibavocEnum
    {
    /// <summary>
    /// It has the cases of SystemAvocErrorOriginE.
    /// </summary>
    public enum AvocErrore
    {
        /// <summary>
        /// //Used when checking the EX functional items: non-support
        /// </summary>
        AvocExitCheckInvisible = 2,
        /// <summary>
        /// // Used when checking the EX functional items: enable
        /// </summary>
        AvocExitCheckEnable = 1,
        /// <summary>
        /// // Used when checking the EX functional items: disable
        /// </summary>
        AvocExitCheckDisable = 0,
        /// <summary>
        /// // Successful operation or EX function support
        /// </summary>
        AvocExitSuccess = 0,
        /// <summary>
        /// // Failed operation or EX function non-support
        /// </summary>
        AvocExitFailure = -1,
        /// <summary>
        /// // Not supported: Arguments being entered manual or out of the range of arguments suggested as automatic
        /// </summary>
        AvocExitInvaildParameter = -2,
        /// <summary>
        /// // Not supported: Treble, middle, bass can't be used in movie, game mode
        /// </summary>
        AvocExitNoSupport = -6,
        /// <summary>
        /// // Not supported: The argument is out of range in dbus files
        /// </summary>
        AvocExitDBUserror = -7,
        /// <summary>
        /// avoc fails to reset audio mode at initial state
        /// </summary>
        AvocExitLibSecAudioFailure = -11,
        /// <summary>
        /// // Not supported: Failure from daemon
        /// </summary>
        AvocExitDaemonNotReady = -19,
        ///<summary>
        ///avoc query is out of db boundaries
        ///</summary>
        AvocExitDBErrorBoundaries = -37,
        /// <summary>
        /// // This is the default value.
        /// </summary>
        AvocExitEmpty = -99,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        AVOC_ERROR_NONE = AvocExitSuccess,
        AVOC_OK = AvocExitSuccess,
        AvocErrorNone = AvocExitSuccess,
        AvocExitOk = AvocExitSuccess,
        AvocSuccess = AvocExitSuccess,
        AVOC_NG = AvocExitFailure,
        AVOC_ERROR_INVALID_PARAM = AvocExitInvaildParameter,
        Enable = AvocExitCheckEnable,
        TRUE = AvocExitCheckEnable,
    }

    /// <summary>
    /// It has the cases of SystemAvocSoundModee.
    /// </summary>
    public enum AvocAudioSoundModee
    {
        /// <summary>
        /// // Unknown source
        /// </summary>
        AvocSourceTypeUnknown = 0,
        /// <summary>
        /// // standard mode
        /// </summary>
        AvocSoundModeStandard = 1,
        /// <summary>
        /// // music mode
        /// </summary>
        AvocSoundModeMusic = 2,
        /// <summary>
        /// // movie mode
        /// </summary>
        AvocSoundModeMovie = 3,
        /// <summary>
        /// // speech mode
        /// </summary>
        AvocSoundModeSpeech = 4,
        /// <summary>
        /// // silver mode
        /// </summary>
        AvocSoundModeSilver = 5,
        /// <summary>
        /// // stadium mode
        /// </summary>
        AvocSoundModeStadium = 6,
        /// <summary>
        /// // subwoofer knob mode : icehockey mode
        /// </summary>
        AvocSoundModeIceHockey = 7,
        /// <summary>
        /// // subwoofer knob mode : africa cinema mode
        /// </summary>
        AvocSoundModeAfricanCinema = 8,
        /// <summary>
        /// // subwoofer knob mode : Indian cinema mode
        /// </summary>
        AvocSoundModeIndianCinema = 9,
        /// <summary>
        /// // subwoofer knob mode : persian cinema mode
        /// </summary>
        AvocSoundModePersianCinema = 10,
        /// <summary>
        /// // subwoofer knob mode : party music mode
        /// </summary>
        AvocSoundModeParty = 11,
        /// <summary>
        /// // subwoofer knob mode : rugby mode
        /// </summary>
        AvocSoundModeRugby = 12,
        /// <summary>
        /// // subwoofer knob mode : game mode
        /// </summary>
        AvocSoundModeGame = 13,
        /// <summary>
        /// // subwoofer knob mode : senior mode
        /// </summary>
        AvocSoundModeSenior = 14,
        /// <summary>
        /// // 360 degree ambient immersive sound
        /// </summary>
        AvocSoundModeVR360 = 15,
        /// <summary>
        /// // smart sound mode
        /// </summary>
        AvocSoundModeSmart = 16,
        /// <summary>
        /// // max value
        /// </summary>
        [Obsolete("AvocSoundModeMAX is deprecated since 5.5.0 ")]
        AvocSoundModeMAX = 17,
        /// <summary>
        /// //adaptive sound mode
        /// </summary>
        AvocSoundModeAdaptive = 18,

        //===============================
        //alias
        /// <summary>
        /// // subwoofer knob mode : soccer stadium mode
        /// </summary>
        AvocSoundModeSoccerStadium = AvocSoundModeStadium,
        /// <summary>
        /// // subwoofer knob mode : soccer commentator mode
        /// </summary>
        AvocSoundModeSoccerCommentator = AvocSoundModeStadium,
        /// <summary>
        /// // eq-preset rock mode
        /// </summary>
        AvocSoundModeRock = AvocSoundModeStandard,
        /// <summary>
        /// // eq-preset jazz mode
        /// </summary>
        AvocSoundModeJazz = AvocSoundModeStandard,
        /// <summary>
        /// // eq-preset folk mode
        /// </summary>
        AvocSoundModeFolk = AvocSoundModeStandard,
        /// <summary>
        /// // eq-preset classic mode
        /// </summary>
        AvocSoundModeClassic = AvocSoundModeStandard,
        /// <summary>
        /// // default value
        /// </summary>
        AvocSoundModeDefault = AvocSoundModeStandard,
        /// <summary>
        /// // default value
        /// </summary>
        AvocSoundModeNone = AvocSoundModeStandard,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        AUDIO_SOUND_MODE_STANDARD = AvocSoundModeStandard,
        eAVOC_AUDIO_SOUND_BASIC = AvocSoundModeStandard,
    };
    }
}
