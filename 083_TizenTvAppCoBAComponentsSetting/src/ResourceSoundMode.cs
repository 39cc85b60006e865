/*
 * Turns sound-mode identifiers into localized strings and into JSON descriptors for a
 * quick-setting tile. Text maps each TextType value to one resource key and looks it up through
 * ResourceSettingHelper.Text. Data fills a new ResourcePreview with a shared title and dim flag,
 * then a per-mode subtitle and icon path, and serializes it with Json.NET. Alias enum members
 * share values with the primary members, so they take the same switch branches. Values without a
 * branch are logged and give an empty string. Both methods are static and keep no state between
 * calls.
 */
using System;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// The ResourceSoundMode class is to check resource for quicksetting Sound Mode.
    /// </summary>
    public sealed class ResourceSoundMode
    {
        /// <summary>
        /// An enumeration for setting sound mode quicksetting text types.
        /// </summary>
        public enum TextType
        {
            /// <summary>
            /// Setup sound mode
            /// </summary>
            SetupSoundMode,
            /// <summary>
            /// Sound mode
            /// </summary>
            SoundMode,
            /// <summary>
            /// Sound mode speaker unavailable
            /// </summary>
            SpeakerUnavailable,
            /// <summary>
            /// Equalizer is only available for Standard
            /// </summary>
            EqualizerUnavailable,
            /// <summary>
            /// The function is unavailable
            /// </summary>
            FunctionUnavailable,
            /// <summary>
            /// Ok
            /// </summary>
            Ok,
            // Names the Setting package (006) uses: its equalizer title, button and the contents of its
            // speaker (01), sound mode (02) and function (03) messages are the texts above.
            Common_BUTTON_OK = Ok,
            /// <summary>
            /// Common_TITLE_02 has the value 0, the same as SetupSoundMode, so Text gives it the
            /// equalizer setup string.
            /// </summary>
            Common_TITLE_02 = SetupSoundMode,
            /// <summary>
            /// The value 8 belongs to no primary member. Text has no case for it, so this name
            /// takes the default branch, which logs and returns "".
            /// </summary>
            Common_MESSAGE_TITLE_01 = 8,
            /// <summary>
            /// Each alias here repeats an earlier value. For example, Common_MESSAGE_CONTENTS_02 is
            /// 3, the same as EqualizerUnavailable, so the two names cannot be told apart at run
            /// time.
            /// </summary>
            Common_MESSAGE_CONTENTS_02 = EqualizerUnavailable,
            Common_MESSAGE_CONTENTS_01 = SpeakerUnavailable,
            Common_MESSAGE_CONTENTS_03 = FunctionUnavailable,
        }

        /// <summary>
        /// The Text function is to return string value from resource for qucicsetting.
        /// </summary>
        /// <param name="type">The TextType type information</param>
        /// <returns>String value of each TextType, it returns "" and debug error message if wrong type</returns>
        public static string Text(TextType type)
        {
            // Aliases share values with the primary members, so one case label serves both names.
            // Adding a separate case for an alias such as Common_BUTTON_OK would be a duplicate
            // case label and would not compile.
            switch (type)
            {
                // SetupSoundMode, and therefore Common_TITLE_02, looks up the equalizer setup key,
                // not a sound-mode key.
                case TextType.SetupSoundMode: return ResourceSettingHelper.Text("TV_SID_EQUALIZER_SETUP");
                case TextType.SoundMode: return ResourceSettingHelper.Text("SID_SOUND_MODE");
                case TextType.SpeakerUnavailable: return ResourceSettingHelper.Text("TV_SID_SOUND_MODE_UNAVAIL_SPEAKER");
                case TextType.EqualizerUnavailable: return ResourceSettingHelper.Text("TV_SID_EDEN_EQUALIZER_AVAIL_SOUND_MODE_STANDARD");
                case TextType.FunctionUnavailable: return ResourceSettingHelper.Text("COM_TV_SID_THIS_FUNCTION_ISNT_AVAILABLE");
                case TextType.Ok: return ResourceSettingHelper.Text("COM_SID_OK");
                // Any value with no case ends here, such as 8 or an arbitrary integer cast to
                // TextType. The enum name is logged and an empty string is returned, so callers
                // get "" instead of an exception.
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", s1: FSLogger.GetEnumName(type));
                    return "";
            }
        }

        /// <summary>
        /// An enumeration for setting sound mode quicksetting ui types.
        /// </summary>
        public enum UIType
        {
            /// <summary>
            /// Amplify
            /// </summary>
            Amplify,
            /// <summary>
            /// Clear voice
            /// </summary>
            ClearVoice,
            /// <summary>
            /// Movie KR
            /// </summary>
            Movie,
            /// <summary>
            /// Music
            /// </summary>
            Music,
            /// <summary>
            /// Optimize
            /// </summary>
            Optimize,
            /// <summary>
            /// Adative
            /// </summary>
            Adative,
            /// <summary>
            /// Standard KR
            /// </summary>
            Standard,
            /// <summary>
            /// Game
            /// </summary>
            Game,
            /// <summary>
            /// Soundbar mode Standard KR
            /// </summary>
            SoundbarStandard,
            /// <summary>
            /// Soundbar mode DTS virtualX
            /// </summary>
            SoundbarDtsVirtualX,
            /// <summary>
            /// Soundbar music
            /// </summary>
            SoundbarMusic,
            /// <summary>
            /// Soundbar clear voice
            /// </summary>
            SoundbarSpeech,
            /// <summary>
            /// Soundbar sports
            /// </summary>
            SoundbarSport,
            /// <summary>
            /// Soundbar Movie KR
            /// </summary>
            SoundbarMovie,
            /// <summary>
            /// Soundbar Night
            /// </summary>
            SoundbarNight,
            /// <summary>
            /// Soundbar Surround
            /// </summary>
            SoundbarSurround,
            /// <summary>
            /// Soundbar Smart
            /// </summary>
            SoundbarSmart,
            /// <summary>
            /// Soundbar Game
            /// </summary>
            SoundbarGame,
            /// <summary>
            /// Soundbar Adative
            /// </summary>
            SoundbarAdaptive,
            /// <summary>
            /// Soundbar Bass Boost
            /// </summary>
            SoundbarBassBoost,
            /// <summary>
            /// Soundbar Adative+
            /// </summary>
            SoundbarAdaptivePlus,
            // Names the Setting package (006) uses.
            SOUNDBAR_STANDARD = SoundbarStandard,
            /// <summary>
            /// These aliases reuse existing values, so Data renders them exactly like their primary
            /// members. For example, STANDARD is 6 and takes the Standard branch.
            /// </summary>
            STANDARD = Standard,
            MUSIC = Music,
            MOVIE = Movie,
            /// <summary>
            /// The value 21 is one past SoundbarAdaptivePlus (20), so it matches no primary member.
            /// Data has no case for it and returns "" through the default branch.
            /// </summary>
            CLEAR_VOICE2 = 21,
            OPTIMIZE = Optimize,
            /// <summary>
            /// The value 22 has no matching case in Data either, so ADAPTIVE also produces an empty
            /// string rather than the Adative preview.
            /// </summary>
            ADAPTIVE = 22,
            AMPLIFY = Amplify,
            /// <summary>
            /// The value 23 is not handled by Data, so GAME_MODE gives "" while Game (7) gives a
            /// full preview.
            /// </summary>
            GAME_MODE = 23,
            SOUNDBAR_DTSVIRTUALX = SoundbarDtsVirtualX,
            SOUNDBAR_MUSIC = SoundbarMusic,
            SOUNDBAR_SPEECH = SoundbarSpeech,
            SOUNDBAR_SPORT = SoundbarSport,
            SOUNDBAR_MOVIE = SoundbarMovie,
            SOUNDBAR_NIGHT = SoundbarNight,
            SOUNDBAR_SURROUND = SoundbarSurround,
            SOUNDBAR_SMART = SoundbarSmart,
            SOUNDBAR_GAME = SoundbarGame,
            SOUNDBAR_ADAPTIVE = SoundbarAdaptive,
            SOUNDBAR_BASSBOOST = SoundbarBassBoost,
            SOUNDBAR_ADAPTIVEPLUS = SoundbarAdaptivePlus,
        }

        /// <summary>
        /// The Data function is to return json data for setting sound mode quicksetting.
        /// </summary>
        /// <param name="type">The ui type</param>
        /// <param name="flagDim">The dimm flag</param>
        /// <param name="flagAiSoundStatus">The the AI Sound flag</param>
        /// <returns>A json string, it returns "" and debug error message if wrong type</returns>
        public static string Data(UIType type, Boolean flagDim, Boolean flagAiSoundStatus)
        {
            // A fresh preview is built on each call. The title and dim flag are set before the
            // switch, so every handled mode shares them, and only the subtitle and icons vary by
            // branch.
            ResourcePreview data = new ResourcePreview();
            data.title = ResourceSettingHelper.Text("SID_SOUND_MODE");
            data.extension.dim = flagDim;
            // The log runs before the switch, so every call is recorded, including unhandled
            // types. Those types log a second time in the default branch.
            FSLogger.DebugC("UIType: %s1, flagDim: %s2, flagAiSoundStatus: %s3",
                            s1: FSLogger.GetEnumName(type),
                            s2: flagDim ? "T" : "F",
                            s3: flagAiSoundStatus ? "T" : "F");
            // Every handled branch sets a subtitle and gives the focused and unfocused icon the
            // same path. Only the Amplify and Standard branches read flagAiSoundStatus.
            switch (type)
            {
                // Amplify keeps the same subtitle either way. flagAiSoundStatus only chooses
                // between the AI-sound icon and the plain Amplify icon.
                case UIType.Amplify:
                    data.subtitle = ResourceSettingHelper.Text("COM_SID_AMPLIFY");
                    if (flagAiSoundStatus)
                    {
                        data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/89_AI_sound mode_amplify.json");
                        data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/89_AI_sound mode_amplify.json");
                    }
                    else
                    {
                        data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/27_soundmode_Amplify.json");
                        data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/27_soundmode_Amplify.json");
                    }
                    break;
                // The stacked labels give the TV mode and its soundbar counterpart identical
                // output. Movie, Music and Game are paired the same way below.
                case UIType.ClearVoice:
                case UIType.SoundbarSpeech:
                    data.subtitle = ResourceSettingHelper.Text("COM_SID_CLEAR_VOICE");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/22_soundmode_Clear.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/22_soundmode_Clear.json");
                    break;
                case UIType.Movie:
                case UIType.SoundbarMovie:
                    data.subtitle = ResourceSettingHelper.Text("COM_SID_MOVIE_KR_SOUND");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/24_soundmode_Movie.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/24_soundmode_Movie.json");
                    break;
                case UIType.Music:
                case UIType.SoundbarMusic:
                    data.subtitle = ResourceSettingHelper.Text("COM_TV_SID_MUSIC");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/25_soundmode_Music.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/25_soundmode_Music.json");
                    break;
                // Optimize uses the same icon file as SoundbarSmart. Only the subtitle key
                // differs.
                case UIType.Optimize:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_SPEAKER_OPTIMIZED_MALEID");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/30_soundmode_Smart Audio.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/30_soundmode_Smart Audio.json");
                    break;
                // Adative uses the same subtitle key as SoundbarAdaptive but a different icon
                // file.
                case UIType.Adative:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_AITECH_ADAPTIVE_SOUND_KR_SETTINGS");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/130_soundmode_adaptive_sound.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/130_soundmode_adaptive_sound.json");
                    break;
                // Both Standard and SoundbarStandard reach this branch, so with flagAiSoundStatus
                // true both show the AI-sound standard icon.
                case UIType.Standard:
                case UIType.SoundbarStandard:
                    data.subtitle = ResourceSettingHelper.Text("COM_SID_STANDARD_KR_SOUND_MALEID");
                    if (flagAiSoundStatus)
                    {
                        data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/87_AI_sound mode_standard.json");
                        data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/87_AI_sound mode_standard.json");
                    }
                    else
                    {
                        data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/21_soundmode_Standard.json");
                        data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/21_soundmode_Standard.json");
                    }
                    break;
                // This subtitle is a literal string, not a resource lookup, so it does not change
                // with the display language.
                case UIType.SoundbarDtsVirtualX:
                    data.subtitle = "DTS Virtual:X";
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/126_soundmode_dts_virtualx.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/126_soundmode_dts_virtualx.json");
                    break;
                case UIType.Game:
                case UIType.SoundbarGame:
                    data.subtitle = ResourceSettingHelper.Text("COM_SID_GAME");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/23_soundmode_Game.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/23_soundmode_Game.json");
                    break;
                // The soundbar modes from here to SoundbarAdaptivePlus have no TV-side label
                // sharing their branch. Each sets its own subtitle key and icon.
                case UIType.SoundbarSport:
                    data.subtitle = ResourceSettingHelper.Text("SID_SPORTS");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/26_soundmode_Sports.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/26_soundmode_Sports.json");
                    break;
                case UIType.SoundbarNight:
                    data.subtitle = ResourceSettingHelper.Text("SID_NIGHT");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/29_soundmode_Night.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/29_soundmode_Night.json");
                    break;
                case UIType.SoundbarSurround:
                    data.subtitle = ResourceSettingHelper.Text("COM_TV_SID_SURROUND_MODE");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/28_soundmode_Surround.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/28_soundmode_Surround.json");
                    break;
                case UIType.SoundbarSmart:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_SPEAKER_SOUND_OPTION_SMART");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/30_soundmode_Smart Audio.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/30_soundmode_Smart Audio.json");
                    break;
                // SoundbarAdaptive and SoundbarAdaptivePlus point to the same icon file. Only the
                // subtitle key tells them apart.
                case UIType.SoundbarAdaptive:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_AITECH_ADAPTIVE_SOUND_KR_SETTINGS");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/109_AI_soundmode_defalut.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/109_AI_soundmode_defalut.json");
                    break;
                case UIType.SoundbarBassBoost:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_SOUNDMODE_CAOCT_BASS_BOOST");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/137_soundmode_BassBoost.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/137_soundmode_BassBoost.json");
                    break;
                case UIType.SoundbarAdaptivePlus:
                    data.subtitle = ResourceSettingHelper.Text("TV_SID_SETTINGS_ADAPTIVE_SOUND_PLUS");
                    data.focused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/109_AI_soundmode_defalut.json");
                    data.unfocused_icon = ResourceSettingHelper.GetResourcePath("Eden QuickSetting/109_AI_soundmode_defalut.json");
                    break;
                // Unhandled values return "" instead of JSON. These include CLEAR_VOICE2 (21),
                // ADAPTIVE (22), GAME_MODE (23) and out-of-range casts. Callers need to check for
                // the empty string before parsing the result.
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", s1: FSLogger.GetEnumName(type));
                    return "";
            }
            // Serializes the filled preview with Json.NET's default settings. Fields that no
            // branch sets keep whatever ResourcePreview's constructor gave them.
            return JsonConvert.SerializeObject(data);
        }
    }
}
