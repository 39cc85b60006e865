/*
 * Constants shared by the ambient service: the message port name, application IDs, version
 * thresholds, app metadata keys and values, launch-parameter keys and values, and a JSON config
 * message. It also holds a table that turns each outgoing message enum into the key/value pair for
 * the ambient app. Nothing here holds state, and the code reads these fields by name.
 */
using System.Collections.Generic;

namespace Tizen.TV.Service.Ambient
{
    internal class Definitions
    {
        internal const string PortName = "AmbientMessage";
        internal const string AmbientAppID = "org.tizen.ambientapp";
        internal const string ArtAppID = "org.tizen.art-app";
        /// <summary>
        /// These are doubles, so they can be compared with fractional versions such as the 6.5
        /// below.
        /// </summary>
        internal const double AmbientLiteSupportedVersion = 3;
        internal const double LifeStyleBrowserSupportedTizenVersion = 6.5;

        internal const string MetaKeySupportAmbientScreenRotation = "http://developer.quavilor.com/tizen/metadata/support-ambient-screen-rotation";
        internal const string MetaKeyNeedAmbientRotationEffect = "http://developer.quavilor.com/tizen/metadata/need-ambient-rotation-effect";
        /// <summary>
        /// The MetaValue strings are defined alongside the two metadata keys above; "rotation_all"
        /// and "rotation_only_fx" are the two rotation variants, and "true" is the plain flag
        /// value.
        /// </summary>
        internal const string MetaValueTrue = "true";
        internal const string MetaValueRotationAll = "rotation_all";
        internal const string MetaValueRotationOnlyFX = "rotation_only_fx";

        /// <summary>
        /// The key is "Event" for every entry except E_MESSAGE_PREPARED_LAUNCH, which maps to
        /// "Status" / "AppLaunched". Reading an enum value missing from this table with the indexer
        /// throws KeyNotFoundException, so each new enum member that must be sent needs a row here.
        /// A duplicated key in the initializer throws when the class is first initialized.
        /// </summary>
        internal static readonly Dictionary<EMessageToAmbientApp, KeyValuePair<string, string> > MessageMap = new Dictionary<EMessageToAmbientApp, KeyValuePair<string, string> >
        {
            { EMessageToAmbientApp.E_MESSAGE_NEED_DOWNLOAD,             new KeyValuePair<string, string>("Event", "NeedToDownload") },
            { EMessageToAmbientApp.E_MESSAGE_DOWNLOAD_FAIL,             new KeyValuePair<string, string>("Event", "DownloadFail") },
            { EMessageToAmbientApp.E_MESSAGE_DOWNLOAD_SUCCESS,          new KeyValuePair<string, string>("Event", "DownloadSuccess") },
            { EMessageToAmbientApp.E_MESSAGE_PREPARED_LAUNCH,           new KeyValuePair<string, string>("Status", "AppLaunched") },
            { EMessageToAmbientApp.E_MESSAGE_MUSIC_STATUS_PLAY,         new KeyValuePair<string, string>("Event", "MusicPlay") },
            { EMessageToAmbientApp.E_MESSAGE_MUSIC_STATUS_STOP,         new KeyValuePair<string, string>("Event", "MusicStop") },
            { EMessageToAmbientApp.E_MESSAGE_FIRST_RENDERING_FINISH,    new KeyValuePair<string, string>("Event", "FirstRenderingFinish") },
            { EMessageToAmbientApp.E_MESSAGE_SETTING_FINISH_COMPLETED,  new KeyValuePair<string, string>("Event", "SettingFinishCompleted") },
            { EMessageToAmbientApp.E_MESSAGE_SETTING_FINISH_UNCOMPLETED,new KeyValuePair<string, string>("Event", "SettingFinishUnCompleted") },
            { EMessageToAmbientApp.E_MESSAGE_WANT_TO_SHOW_CONTENT,      new KeyValuePair<string, string>("Event", "PrepareContent") },
            { EMessageToAmbientApp.E_MESSAGE_SUCCEED_CHANGING_INTENSITY,new KeyValuePair<string, string>("Event", "ChangeIntensitySuccess") },
            { EMessageToAmbientApp.E_MESSAGE_INTENSITY_MAX,             new KeyValuePair<string, string>("Event", "ChangeIntensityFailMax") },
            { EMessageToAmbientApp.E_MESSAGE_INTENSITY_MIN,             new KeyValuePair<string, string>("Event", "ChangeIntensityFailMin") },
            { EMessageToAmbientApp.E_MESSAGE_CONFIG_CHANGED,            new KeyValuePair<string, string>("Event", "ConfigChanged") }
        };

        /// <summary>
        /// KeyLaunchReason goes with ValueWindowResized, and KeyWindowOrientation goes with one of
        /// the four orientation values below.
        /// </summary>
        internal class LaunchParam
        {
            internal const string KeyLaunchReason = "LaunchReason";
            internal const string ValueWindowResized = "WindowResized";
            internal const string KeyWindowOrientation = "WindowOrientation";
            internal const string ValueLandscape = "Landscape";
            internal const string ValueLandscapeInverse = "LandscapeInverse";
            internal const string ValuePortrait = "Portrait";
            internal const string ValuePortraitInverse = "PortraitInverse";
        }

        internal class ConfigMessage
        {
            /// <summary>
            /// This is pre-serialized JSON with config_id "music_playback_completed" and a null
            /// datas field. The quotes are escaped so the literal can be used directly without
            /// serializing an object.
            /// </summary>
            internal const string MusicPlaybackCompleted = "{\"config_id\":\"music_playback_completed\",\"datas\":null}";
        }
    }
}
