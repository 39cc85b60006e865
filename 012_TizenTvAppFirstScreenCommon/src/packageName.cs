/*
 * Collects application and package identifiers as string constants so launch, lookup and
 * comparison code share one spelling of each id. Values are plain strings with no checking; every
 * one but TV_PLUS is dotted, and one value appears under two names.
 */
namespace Tizen.Tv.App.FirstScreen.Common
{
    public class PackageName
    {
        public const string AMAZON = "org.tizen.ignition";
        public const string APP_STORE = "com.quavilor.tv.store";
        public const string ART = "org.tizen.art-app";
        public const string CHANNEL_LIST = "org.tizen.channel-list";
        public const string CONNECTION_GUIDE = "org.tizen.connection-guide-app";
        public const string EDIT_NAME = "org.tizen.Add_Channels";
        public const string EPG = "org.tizen.epg";
        public const string EXTERNAL_SPEAKER_EQUALIZER = "org.tizen.ug-load";
        public const string FIRST_SCREEN = "com.quavilor.tv.csfs";
        /// <summary>
        /// CSFSResourceManager probes this package and FIRST_SCREEN_RES_LITE, in that order, and
        /// records each installed one with its shared res path.
        /// </summary>
        public const string FIRST_SCREEN_RES = "com.quavilor.tv.csfs.res.tizen30";
        public const string FIRST_SCREEN_RES_LITE = "com.quavilor.tv.csfs.res.tizen-lite";
        public const string GALLERY = "com.quavilor.tv.gallery";
        public const string HDMI_CEC = "org.tizen.hdmicec";
        public const string MBR = "org.tizen.mbr-app";
        public const string MENU = "org.tizen.menu";
        public const string MY_CONTENTS = "com.quavilor.tv.mycontents";
        public const string AMBIENT_APP = "org.tizen.ambientapp";
        public const string MY_CONTENTS_VIDEO_PLAYER = "org.tizen.mycontent-video-player-tv";
        public const string NETFLIX = "org.tizen.netflix-app";
        public const string NETWORK_SETTING = "org.tizen.NetworkSetting-Tizen";
        public const string NETWORK_SPEAKER = "org.tizen.NetworkSpeaker";
        public const string NETWORK_STATUS = "org.tizen.quicksettings-helper";
        public const string NOTIFICATION_CENTER = "com.quavilor.tv.notification-app";
        /// <summary>
        /// Same string as SCHEDULE_MANAGER, so code comparing against either constant matches the
        /// same application.
        /// </summary>
        public const string RECORDING_MANAGER = "org.tizen.schedule-manager";
        public const string RVU = "org.tizen.RVUCApp";
        public const string SCHEDULE_MANAGER = "org.tizen.schedule-manager";
        public const string SEARCH_ALL = "com.quavilor.tv.searchall";
        public const string SMARTHUB_CONNECTION_TEST = "org.tizen.smarthub-connection-test";
        public const string SPEAKER_LIST = "org.tizen.btaudiolist";
        /// <summary>
        /// Unlike the other values this has no dotted form, so it never equals any of the dotted
        /// ids here.
        /// </summary>
        public const string TV_PLUS = "TV_PLUS";
        public const string TV_VIEWER = "org.tizen.tv-viewer";
        public const string VIDEO_PLAYER = "org.tizen.video-player-tv";
        public const string VOICE = "org.tizen.voice-app";
        public const string WEB_BROWSER = "org.tizen.browser";
        public const string WIZARD = "org.tizen.wizard";
        public const string BIXBY = "com.quavilor.bixby-agent";
        public const string HOME_SETTING = "org.tizen.homesetting";
        public const string HBBTV = "org.tizen.hbbtv";

    }
}
