/*
 * ResourceEditLayer and ResourceSettingLayer each serialize a new ResourceCommon with type "Layer"
 * and item_separator set, so their outputs are identical. ResourceSettingLayer also maps each
 * VoiceId to a fixed string id. Unlike the Text helpers in the other resource classes, that lookup
 * returns the id itself and does not localize it.
 */
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ResourceEditLayer
    {
        /// <summary>
        /// Because the key is a literal and nothing is localized, no call is made to
        /// ResourceSettingHelper and nothing here can throw from a missing text key.
        /// </summary>
        public static string Data()
        {
            var data = new ResourceCommon();
            data.type = "Layer";
            data.item_separator = true;
            return JsonConvert.SerializeObject(data);         
        }
    }

    public sealed class ResourceSettingLayer
    {
        /// <summary>
        /// Each member has exactly one case in GetVoiceId. A member added here without a matching
        /// case would fall to the logging default.
        /// </summary>
        public enum VoiceId
        {
            Dynamic,
            Standard,
            Movie,
            Natural,
            SoundBarStandard,
            Music,
            ClearVoice,
            Amplify,
            Optimize,
            TvSpeaker,
            DevicesList,
            AudioOutOptical,
            Off,
            On,
            QuickSetting,
            ToastMessage
        }
                
        /// <summary>
        /// Callers get an id such as "COM_SID_MOVIE" for Movie, not display text; to show it they
        /// must pass it to ResourceSettingHelper.Text. Only a value cast from an integer outside
        /// the enum reaches the default.
        /// </summary>
        public static string GetVoiceId(VoiceId voiceId)
        {
            switch(voiceId) 
            {
                // The default is written first but is taken only when no case matches. It logs the
                // value and returns an empty string, which ResourceSettingHelper.Text would reject
                // by throwing.
                default:
                    Tizen.TV.Service.CoBA.Common.FSLogger.DebugC("Wrong type !!! : %s1", Tizen.TV.Service.CoBA.Common.FSLogger.GetEnumName(voiceId));
                    return "";
                case VoiceId.Dynamic:
                    return "COM_SID_DYNAMIC";
                case VoiceId.Standard:
                    return "COM_SID_STANDARD_KR_PICTURE_MALEID";
                case VoiceId.Movie:
                    return "COM_SID_MOVIE";
                case VoiceId.Natural:
                    return "COM_SID_NATURAL";
                case VoiceId.SoundBarStandard:
                    return "COM_SID_STANDARD_KR_SOUND_MALEID";
                case VoiceId.Music:
                    return "COM_TV_SID_MUSIC";
                case VoiceId.ClearVoice:
                    return "COM_SID_CLEAR_VOICE";
                case VoiceId.Amplify:
                    return "COM_SID_AMPLIFY";
                case VoiceId.Optimize:
                    return "TV_SID_SPEAKER_OPTIMIZED_MALEID";
                case VoiceId.TvSpeaker:
                    return "SID_TV_SPEAKER";
                case VoiceId.DevicesList:
                    return "COM_TV_SID_BLUETOOTH_AUDIO_DEVICES_KR_LIST";
                case VoiceId.AudioOutOptical:
                    return "TV_SID_AUDIO_OUT_OPTICAL";
                case VoiceId.Off:
                    return "COM_SID_SECURITY_OFF";
                case VoiceId.On:
                    return "COM_SID_SECURITY_ON";
                case VoiceId.QuickSetting:
                    return "TV_SID_EDEN_QUICK_SETTINGS";
                case VoiceId.ToastMessage:
                    return "TV_SID_FIRST_SCREEN_SET_MENU_NAME_CHANGE_SETTING_PICTURE_MODE";                
            }                   
        }

        /// <summary>
        /// This builds the same JSON as ResourceEditLayer.Data but separately, so editing one
        /// leaves the other unchanged.
        /// </summary>
        public static string Data()
        {
            var data = new ResourceCommon();
            data.type = "Layer";
            data.item_separator = true;
            return JsonConvert.SerializeObject(data);         
        }
    }
}
