namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Package Name of System Application of Tizen.TV
    /// </summary>
    public class PackageName
    {
        /// <summary>
        /// Store Application
        /// </summary>
        public const string APP_STORE = "com.quavilor.tv.store";

        /// <summary>
        /// Art Application
        /// </summary>
        public const string ART = "org.tizen.art-app";

        /// <summary>
        /// Channel List Application
        /// </summary>
        public const string CHANNEL_LIST = "org.tizen.channel-list";

        /// <summary>
        /// Connection Guide Application
        /// </summary>
        public const string CONNECTION_GUIDE = "org.tizen.connection-guide-app";

        /// <summary>
        /// Edit Name Application
        /// </summary>
        public const string EDIT_NAME = "org.tizen.Add_Channels";

        /// <summary>
        /// EPG Application
        /// </summary>
        public const string EPG = "org.tizen.epg";

        /// <summary>
        /// External Speaker Equalizer Application
        /// </summary>
        public const string EXTERNAL_SPEAKER_EQUALIZER = "org.tizen.ug-load";

        /// <summary>
        /// First Screen Application
        /// </summary>
        public const string FIRST_SCREEN = "com.quavilor.tv.csfs";

        /// <summary>
        /// Resource packages for the first screen, one per platform flavour. Both share the
        /// FIRST_SCREEN id as their prefix.
        /// </summary>
        public const string FIRST_SCREEN_RES = "com.quavilor.tv.csfs.res.tizen30";
        public const string FIRST_SCREEN_RES_LITE = "com.quavilor.tv.csfs.res.tizen-lite";

        /// <summary>
        /// Gallery Application
        /// </summary>
        public const string GALLERY = "com.quavilor.tv.gallery";

        /// <summary>
        /// HDMI CEC Application
        /// </summary>
        public const string HDMI_CEC = "org.tizen.hdmicec";

        /// <summary>
        /// Multi Source Recorder Application
        /// </summary>
        public const string MBR = "org.tizen.mbr-app";

        /// <summary>
        /// Menu Application
        /// </summary>
        public const string MENU = "org.tizen.menu";

        /// <summary>
        /// My Contents Application
        /// </summary>
        public const string MY_CONTENTS = "com.quavilor.tv.mycontents";

        /// <summary>
        /// Ambient Application.
        /// </summary>
        public const string AMBIENT_APP = "org.tizen.ambientapp";

        /// <summary>
        /// My Contents Video Player Application
        /// </summary>
        public const string MY_CONTENTS_VIDEO_PLAYER = "org.tizen.mycontent-video-player-tv";

        /// <summary>
        /// Netflix Application
        /// </summary>
        public const string NETFLIX = "org.tizen.netflix-app";
        /// <summary>
        /// Network settings and network speaker package ids.
        /// </summary>
        public const string NETWORK_SETTING = "org.tizen.NetworkSetting-Tizen";
        public const string NETWORK_SPEAKER = "org.tizen.NetworkSpeaker";

        /// <summary>
        /// Network Status Application
        /// </summary>
        public const string NETWORK_STATUS = "org.tizen.quicksettings-helper";

        /// <summary>
        /// Notification Center Application
        /// </summary>
        public const string NOTIFICATION_CENTER = "com.quavilor.tv.notification-app";

        /// <summary>
        /// Recording Manager Application
        /// </summary>
        public const string RECORDING_MANAGER = "org.tizen.schedule-manager";

        /// <summary>
        /// RVU Application
        /// </summary>
        public const string RVU = "org.tizen.RVUCApp";

        /// <summary>
        /// Schedule Manager Application
        /// </summary>
        public const string SCHEDULE_MANAGER = "org.tizen.schedule-manager";

        /// <summary>
        /// Search All Application
        /// </summary>
        public const string SEARCH_ALL = "com.quavilor.tv.searchall";

        /// <summary>
        /// SmartHub Connection Test Application
        /// </summary>
        public const string SMARTHUB_CONNECTION_TEST = "org.tizen.smarthub-connection-test";

        /// <summary>
        /// Speaker List Application
        /// </summary>
        public const string SPEAKER_LIST = "org.tizen.btaudiolist";

        /// <summary>
        /// TV+ Application
        /// </summary>
        public const string TV_PLUS = "TV_PLUS";

        /// <summary>
        /// TV Viewer Application
        /// </summary>
        public const string TV_VIEWER = "org.tizen.tv-viewer";

        /// <summary>
        /// Video Player Application
        /// </summary>
        public const string VIDEO_PLAYER = "org.tizen.video-player-tv";

        /// <summary>
        /// Voice Application
        /// </summary>
        public const string VOICE = "org.tizen.voice-app";

        /// <summary>
        /// Web Browser Application
        /// </summary>
        public const string WEB_BROWSER = "org.tizen.browser";

        /// <summary>
        /// Wizard Application
        /// </summary>
        public const string WIZARD = "org.tizen.wizard";

        /// <summary>
        /// Bixby Launch Application
        /// </summary>
        public const string BIXBY = "com.quavilor.bixby-agent";

        /// <summary>
        /// Home setting Application
        /// </summary>
        public const string HOME_SETTING = "org.tizen.homesetting";

        /// <summary>
        /// HBBTV Application
        /// </summary>
        public const string HBBTV = "org.tizen.hbbtv";

        /// <summary>
        /// WALLSCREEN Application
        /// </summary>
        public const string WALL_SCREEN = "com.quavilor.tv.wall";
        /// <summary>
        /// Resource packages for the wall screen; both share the WALL_SCREEN id as their prefix.
        /// </summary>
        public const string WALL_SCREEN_RES = "com.quavilor.tv.wall.res.tizen30";
        public const string WALL_SCREEN_RES_LITE = "com.quavilor.tv.wall.res.tizen-lite";

        /// <summary>
        /// THEWALL Application
        /// </summary>
        public const string THE_WALL = "com.quavilor.tv.thewall";


        // Eden tv Quick Setting
        public const string EDEN_QUICK_SETTING = "com.quavilor.tv.eden-quick-setting";
        /// <summary>
        /// Hotel main screen, voice client, client emulator, home and multiscreen package ids.
        /// </summary>
        public const string HOTEL_MAIN = "com.quavilor.ep.hotelfs";
        public const string BIXBY_VOCIE_CLIENT = "org.tizen.voice-client";
        public const string BIXBY_CLIENT_EMULATOR = "org.example.bixby_client_emulator";
        public const string HOME = "com.quavilor.tv.coba.home";
        public const string MULTISCREEN = "com.quavilor.tv.multiscreen";
    }
}
