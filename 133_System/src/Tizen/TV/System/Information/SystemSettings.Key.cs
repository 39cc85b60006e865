using Tizen.TV.Security;

namespace Tizen.TV.System.Information
{
  /// <summary>
  /// Enumeration for setting keys.
  /// </summary>
  public enum SystemSettingsKey
  {
    /// <summary>Default incoming call ringtone.  Value type string </summary>
    SYSTEM_SETTINGS_KEY_INCOMING_CALL_RINGTONE,
    /// <summary>Home screen wallpaper. Value type  string </summary>
    SYSTEM_SETTINGS_KEY_WALLPAPER_HOME_SCREEN,
    /// <summary>Lock screen wallpaper. Value type  string </summary>
    SYSTEM_SETTINGS_KEY_WALLPAPER_LOCK_SCREEN,
    /// <summary>System's global font size. Value type  string </summary>
    SYSTEM_SETTINGS_KEY_FONT_SIZE,
    /// <summary>System's global font type. Value type  string </summary>
    SYSTEM_SETTINGS_KEY_FONT_TYPE,
    /// <summary>Key for getting feature activation mode for motion_enabled. Between LEVEL1 and LEVEL2. Value type  int</summary>
    SYSTEM_SETTINGS_KEY_MOTION_ACTIVATION,
    /// <summary>Supported from 3.0. Email alert ringtone. Value type  string </summary>
    SYSTEM_SETTINGS_KEY_EMAIL_ALERT_RINGTONE,
    /// <summary>Supported from 3.0. Turn on or off USB debugging. Value type bool </summary>
    SYSTEM_SETTINGS_KEY_USB_DEBUGGING_ENABLED,
    /// <summary>Supported from 3.0. Turns on or off data services over 3G networks in your home network.Value type bool </summary>
    SYSTEM_SETTINGS_KEY_3G_DATA_NETWORK_ENABLED,
    /// <summary>Supported from 3.0. Default lock screen package name.Value type string </summary>
    SYSTEM_SETTINGS_KEY_LOCKSCREEN_APP=10,
    /// <summary>Supported from 3.0. Default font type.      Value type string </summary>
    SYSTEM_SETTINGS_KEY_DEFAULT_FONT_TYPE,
    /// <summary>Supported from 3.0. Country.    value type string</summary>
    SYSTEM_SETTINGS_KEY_LOCALE_COUNTRY,
    /// <summary>Supported from 3.0. Language. value type string</summary>
    SYSTEM_SETTINGS_KEY_LOCALE_LANGUAGE,
    /// <summary>Supported from 3.0. 24-hour format. value type bool</summary>
    SYSTEM_SETTINGS_KEY_LOCALE_TIMEFORMAT_24HOUR,
    /// <summary>Supported from 3.0. Timezone. value type string</summary>
    SYSTEM_SETTINGS_KEY_LOCALE_TIMEZONE,
    /// <summary>Supported from 3.0. Time.       value type  datetime as string</summary>
    SYSTEM_SETTINGS_KEY_TIME_CHANGED,
    /// <summary>Supported from 3.0. Sound lock.   Value type bool</summary>
    SYSTEM_SETTINGS_KEY_SOUND_LOCK,
    /// <summary>Supported from 3.0. Silent mode.  Value type bool</summary>
    SYSTEM_SETTINGS_KEY_SOUND_SILENT_MODE,
    /// <summary>Supported from 3.0. Sound when touching the screen.      Value type bool</summary>
    SYSTEM_SETTINGS_KEY_SOUND_TOUCH,
    /// <summary>Supported from 3.0. "Automatic display screen rotation in LANDSCAPE and PORTRAIT modes."  Value type bool</summary>
    SYSTEM_SETTINGS_KEY_DISPLAY_SCREEN_ROTATION_AUTO,
    /// <summary>Supported from 3.0. Device name. Value type string</summary>
    SYSTEM_SETTINGS_KEY_DEVICE_NAME,
    /// <summary>Supported from 3.0. Motion enabled state.Value type bool</summary>
    SYSTEM_SETTINGS_KEY_MOTION_ENABLED,
    /// <summary>Supported from 3.0. Toggle for the Wi-Fi notification. Value is returned value which will be True if Wi-Fi notification  is enabled. If it is False, Wi-Fi notification is disabled. Value type bool </summary>
    SYSTEM_SETTINGS_KEY_NETWORK_WIFI_NOTIFICATION,
    /// <summary>Supported from 3.0. Flight mode. Value fetched is the return value which will be True if the flight mode is ON. If it  is False, it indicates flight mode is OFF.Value type bool </summary>
    SYSTEM_SETTINGS_KEY_NETWORK_FLIGHT_MODE,
    /// <summary>Supported from 3.0. Display screen timeout.Value type int</summary>
    SYSTEM_SETTINGS_KEY_SCREEN_BACKLIGHT_TIME,
    /// <summary>Supported from 3.0. Device notification level. Value type int. Refer to runtime_info_device_notification_level_e for possible values.  The user can set the notification level for device services. Depending on the network environment,  the device receives notifications from the server allowing it to maintain an efficient and effective network service. </summary>
    SYSTEM_SETTINGS_KEY_SOUND_NOTIFICATION,
    /// <summary>Supported from 3.0. Notifications are sent according to the device notification level and the specified repetition pattern.  Specifically, HIGH notification level devices send notifications to other devices a maximum of three times,  in one minute intervals, before suspending network services to save battery life.Value type int.In one minute intervals, before suspending network services to save battery life. </summary>
    SYSTEM_SETTINGS_KEY_SOUND_NOTIFICATION_REPETITION_PERIOD,
    /// <summary>Supported from 3.0. Lock state.Value type int.</summary>
    SYSTEM_SETTINGS_KEY_LOCK_STATE,
    /// <summary>Supported from 3.0. Ads ID.Value type string. This is the advertisement ID used for in-app advertisement.</summary>
    SYSTEM_SETTINGS_KEY_ADS_ID,
    /// <summary>Supported from 3.0. Mobile traffic options. Value type int.</summary>
    SYSTEM_SETTINGS_KEY_ULTRA_DATA_SAVE,
    /// <summary>Supported from 3.0. Packages allowed to use mobile network in ultra data save mode.    Value type string.</summary>
    SYSTEM_SETTINGS_KEY_ULTRA_DATA_SAVE_PKG_LIST,
    /// <summary>Supported from 5.0. TTS state.   Value type bool</summary>
    SYSTEM_SETTINGS_KEY_ACCESSIBILITY_TTS,
    /// <summary>Supported from 5.0. Haptic (Vibrate) feedback for Voice. Value type int (values from 0 to 4)</summary>
    SYSTEM_SETTINGS_KEY_VIBRATION,
    /// <summary>Supported from 6.5. Automatic time state.   Value type bool</summary>
    SYSTEM_SETTINGS_KEY_AUTOMATIC_TIME_UPDATE,
    /// <summary>Supported from 6.0. Indicate if developer option is enabled or not.   Value type bool 1(Enabled), 0(Disabled)</summary>
    SYSTEM_SETTINGS_KEY_DEVELOPER_OPTION_STATE,
    /// <summary>
    /// These three have no explicit value and take 36, 37 and 38. They count on from
    /// DEVELOPER_OPTION_STATE, which is 35 because LOCKSCREEN_APP is pinned to 10 and 9 is never
    /// used. Inserting or reordering any implicit member above this point shifts every number up to
    /// here.
    /// </summary>
    SYSTEM_SETTINGS_KEY_ACCESSIBILITY_GRAYSCALE,
    SYSTEM_SETTINGS_KEY_ACCESSIBILITY_NEGATIVE_COLOR,
    SYSTEM_SETTINGS_KEY_ROTARY_EVENT_ENABLED,
    /// <summary>
    /// COUNTRY is pinned to 57, so 39 through 56 belong to no key. Any new member added before this
    /// line must not land on 57.
    /// </summary>
    SYSTEM_SETTINGS_KEY_COUNTRY = 57,
    /// <summary>
    /// MAX is one above the highest base key. A range check of key &lt; MAX accepts 0 to 57 and
    /// rejects every extended key from 10000 up, including the numbers in the 39 to 56 gap that
    /// name no key.
    /// </summary>
    SYSTEM_SETTINGS_KEY_MAX = 58,

    /// <summary>
    /// Reserved (startup Event Key)
    /// </summary>
    SYSTEM_SETTINGS_KEY_RESERVED = 10000,
    /// <summary>
    /// Date of purchase (storage device ID hash)
    /// </summary>
    SYSTEM_SETTINGS_KEY_DATE_OF_PURCHASE = 10001,
    /// <summary>
    /// Country
    /// </summary>
    SYSTEM_SETTINGS_KEY_COUNTRY_STRING = 10002,
    /// <summary>
    /// TV Country IOS ALPHA 2 CODE
    /// </summary>
    SYSTEM_SETTINGS_KEY_TV_COUNTRY_IOS_ALPHA_2_CODE = 10003,
    /// <summary>
    /// Time offset (auto setting and UTC +1 : 0, UTC : 1, UTC -1 : 2, UTC +2 : 3)
    /// </summary>
    SYSTEM_SETTINGS_KEY_TIME_OFFSET = 10004,
    /// <summary>
    /// System no signal power off (off, 5, 10, 15, 20, 25, 30 min)
    /// </summary>
    SYSTEM_SETTINGS_KEY_SYSTEM_NO_SIGNAL_POWER_OFF = 10005,
    /// <summary>
    /// System auto power off (off, 4, 6, 8 hours)
    /// </summary>
    SYSTEM_SETTINGS_KEY_SYSTEM_AUTO_POWER_OFF = 10006,
    /// <summary>
    /// System auto protection time (off, 3, 4, 12, 24 hours)
    /// </summary>
    SYSTEM_SETTINGS_KEY_SYSTEM_AUTO_PROTECTION_TIME = 10007,
    /// This key is used by cec serivice the support system usage mode.
    SYSTEM_SETTINGS_KEY_SUPPORT_USE_MODE = 10008,
    /// <summary>
    /// Used for save sleeptimer time
    /// </summary>
    SYSTEM_SETTINGS_KEY_SLEEPTIMER_TIME_T = 10009,
    /// <summary>
    /// This key is used to 3D factory(Default:off, values: off, side by side, top and bottom)
    /// </summary>
    SYSTEM_SETTINGS_KEY_3D_MODE = 10010,
    /// This key is used to set caption on/off(Default:off, values: on, off)
    SYSTEM_SETTINGS_KEY_CAPTION_ON_OFF = 10011,
    /// This key is used to userdata management
    SYSTEM_SETTINGS_KEY_DEVICE_TV_NAME = 10012,
    /// <summary>
    /// This key is used to audio description
    /// </summary>
    SYSTEM_SETTINGS_KEY_AUDIO_DESCRIPTION = 10013,
    /// <summary>
    /// Used for save sleeptimer status
    /// </summary>
    SYSTEM_SETTINGS_KEY_SLEEPTIMER_VALUE = 10014,
    /// <summary>
    /// Used for deinition data
    /// </summary>
    SYSTEM_SETTINGS_KEY_SLEEPTIMER_TIMER_ID = 10015,
    /// <summary>
    /// Used for save value of the factory option RSC reserved (not need model feature)
    /// </summary>
    SYSTEM_SETTINGS_KEY_FACTORY_RSC = 10016,
    /// <summary>
    /// Used for save value of the factory option ARC reserved (not need model feature)
    /// </summary>
    SYSTEM_SETTINGS_KEY_FACTORY_ARC = 10017,
    /// <summary>
    /// This key is used to set program rating lock PG(Parental Guidance)
    /// </summary>
    SYSTEM_SETTINGS_KEY_PROGRAM_RATING_LOCK_DVB = 10018,
    /// <summary>
    /// This key is used to subtitle(Default:off, values: off, on)
    /// </summary>
    SYSTEM_SETTINGS_KEY_SUBTITLE = 10019,
    /// <summary>
    /// This key is used to subtitle mode (Default:main, values: main, sub)
    /// </summary>
    SYSTEM_SETTINGS_KEY_SUBTITLE_MDOE = 10020,
    /// <summary>
    /// This key is used to subtitle language
    /// </summary>
    SYSTEM_SETTINGS_KEY_SUBTITLE_LANGUAGE = 10021,
    /// <summary>
    /// This key is used to subtitle primary language(Not use android mapping data)
    /// </summary>
    SYSTEM_SETTINGS_KEY_SUBTITLE_PRIMARY_LANGUAGE = 10022,
    /// <summary>
    /// This key is used to subtitle secondary language(Not use android mapping data)
    /// </summary>
    SYSTEM_SETTINGS_KEY_SUBTITLE_SECONDARY_LANGUAGE = 10023,
    /// <summary>
    /// This key is used to analog country (Default:unitedKingdom, values: unitedKingdom, france, germany, netherlands, italy)
    /// </summary>
    SYSTEM_SETTINGS_KEY_ANALOG_COUNTRY = 10024,
    /// <summary>
    /// This key is used to select language in the Thai and western area
    /// </summary>
    SYSTEM_SETTINGS_KEY_CHANNEL_SETTINGS_DIGITAL_TEXT = 10025,
    /// <summary>
    /// This key is used to select GMT or Local Time system
    /// </summary>
    SYSTEM_SETTINGS_KEY_TIMEZONEMODE_GMT = 10026,
    /// <summary>
    /// This key is used to primary teletext (Default:wst, values: wst, OPT, off)
    /// </summary>
    SYSTEM_SETTINGS_KEY_PRIMARY_TELETEXT = 10027,
    /// <summary>
    /// This key is used to secondary language
    /// </summary>
    SYSTEM_SETTINGS_KEY_SECONDARY_LANGUAGE = 10028,
    /// <summary>
    /// This key is used to cable search option start frequency
    /// </summary>
    SYSTEM_SETTINGS_KEY_CABLE_SEARCH_OPTION_START_FREQUENCY = 10029,
    /// <summary>
    /// This key is used to cable search option stop frequency
    /// </summary>
    SYSTEM_SETTINGS_KEY_CABLE_SEARCH_OPTION_STOP_FREQUENCY = 10030,
    /// <summary>
    /// This key is used to cable search option symbol rate
    /// </summary>
    SYSTEM_SETTINGS_KEY_CABLE_SEARCH_OPTION_SYMBOL_RATE = 10031,
    /// <summary>
    /// This key is used to cable search option modulation
    /// </summary>
    SYSTEM_SETTINGS_KEY_CABLE_SEARCH_OPTION_MODULATION = 10032,
    /// <summary>
    /// This key is used to delivery system change
    /// </summary>
    SYSTEM_SETTINGS_KEY_DELIVERY_SYSTEM_CHANGE = 10033,
    /// <summary>
    /// This key is used to setting system pnp country
    /// </summary>
    SYSTEM_SETTINGS_KEY_SYSTEM_PNP_COUNTRY = 10034,
    /// <summary>
    /// This key is used for the records of first stream time,(20120424.Now it is not use anymore)
    /// </summary>
    SYSTEM_SETTINGS_KEY_FIRST_STREAM_TIME = 10035,
    /// <summary>
    /// This key is used ComSS country code.
    /// </summary>
    SYSTEM_SETTINGS_KEY_COMSS_COUNTRYCODE = 10036,
    /// <summary>
    /// This key is used Audio Service Language 1.
    /// </summary>
    SYSTEM_SETTINGS_KEY_AUDIO_OPTION_PRIMARY_AUDIO_LANGUAGE = 10037,
    /// <summary>
    /// This key is used Audio Service Language 2.
    /// </summary>
    SYSTEM_SETTINGS_KEY_AUDIO_OPTION_SECONDARY_AUDIO_LANGUAGE = 10038,
    /// <summary>
    /// This key is used to flag_new in standby.
    /// </summary>
    SYSTEM_SETTINGS_KEY_SYSTEM_FLAG_NEW_ON_STANDBY = 10039,
    /// <summary>
    /// This key is used ComSS A-Token.
    /// </summary>
    SYSTEM_SETTINGS_KEY_COMSS_ATOKEN = 10040,
    /// <summary>
    /// This key is used internet status.
    /// </summary>
    SYSTEM_SETTINGS_KEY_NETWORK_INTERNET_STATUS = 10041,
    /// <summary>
    /// This key is used daylight saving time on/off.
    /// </summary>
    SYSTEM_SETTINGS_KEY_TV_CLOCK_FLAGDST = 10042,
    /// <summary>It is used as variable when TV receives EWBS signal. This key is used to save value of access level of this TV.</summary>
    SYSTEM_SETTINGS_KEY_TV_EWBS_PROVINCE = 10043,
    /// <summary>It is used as variable when TV receives EWBS signal. This key stores area code received from EWBS singnal.</summary>
    SYSTEM_SETTINGS_KEY_TV_EWBS_AREA_CODE = 10044,
    /// <summary>This key is used ADAGENT Advertise ID.             Value type string</summary>
    SYSTEM_SETTINGS_KEY_ADAGENT_PSID = 10045,
    /// <summary>
    /// From here on every key carries an explicit value. Members can be reordered without changing
    /// meaning, but each number must stay unique. The callback signature passes the key across a
    /// Cdecl boundary as its integer, so the number is what native code sees. These three keys form
    /// one city, latitude and longitude location and sit at 10046 to 10048.
    /// </summary>
    SYSTEM_SETTINGS_KEY_CLOUD_VOICE_ASSISTANT_LOCATION_CITYNAME = 10046,
    SYSTEM_SETTINGS_KEY_CLOUD_VOICE_ASSISTANT_LOCATION_LATITUDE = 10047,
    SYSTEM_SETTINGS_KEY_CLOUD_VOICE_ASSISTANT_LOCATION_LONGITUDE = 10048,
    /// <summary>
    /// The ComSS keys are not contiguous. ATOKEN is 10040, these are 10049 to 10051, and HWDUID,
    /// MOBILECOUNTRYCODE, ATOKENEXPTIME and CISBLOCK come later. Look a key up by name, not by an
    /// offset from another ComSS key.
    /// </summary>
    SYSTEM_SETTINGS_KEY_COMSS_DUID = 10049,
    SYSTEM_SETTINGS_KEY_COMSS_INFOLINKVERSION = 10050,
    SYSTEM_SETTINGS_KEY_COMSS_MODELID = 10051,
    /// This key is used for set TV vs Source.
    SYSTEM_SETTINGS_KEY_FIRST_SCREEN_TYPE = 10052,
    /// <summary>
    /// Pairs with MENU_HOMEDATACONTROL_DEFAULTDISCLAIMERAGREE at 10056. These are two separate
    /// keys, not aliases.
    /// </summary>
    SYSTEM_SETTINGS_KEY_HOMEDATACONTROL_DISCLAIMERAGREES = 10053,
    /// <summary>This key is used for Setup - Program Rating Lock setup.</summary>
    SYSTEM_SETTINGS_KEY_MENU_BROADCASTING_PROGRAM_RATING_LOCK = 10054,
    /// <summary>This key is used for Setup - PIP On/off(Internal).</summary>
    SYSTEM_SETTINGS_KEY_MENU_PICTURE_PIP_ONOFF = 10055,
    SYSTEM_SETTINGS_KEY_MENU_HOMEDATACONTROL_DEFAULTDISCLAIMERAGREE = 10056,
    SYSTEM_SETTINGS_KEY_MENU_SMARTHUB_SETUP_PROVIDER = 10057,
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_ACCESSIBILITY_FOCUSZOOM = 10058,
    /// <summary>Used for ACR3.0.</summary>
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_ACCESSIBILITY_HIGHCONTRAST = 10059,
    /// <summary>
    /// MVPD_LIST keys are split across 10060, 10061 and 10109.
    /// </summary>
    SYSTEM_SETTINGS_KEY_MVPD_LIST_IS_IPCONTROL = 10060,
    /// <summary>This key is used to set selected mvpd(Delete 201344).</summary>
    SYSTEM_SETTINGS_KEY_MVPD_LIST_SELECTED_MVPD = 10061,
    SYSTEM_SETTINGS_KEY_MW_MSO_CONFIG = 10062,
    SYSTEM_SETTINGS_KEY_MYBIXBY_BIXBY_VOICE_ENG = 10063,
    SYSTEM_SETTINGS_KEY_MYBIXBY_BIXBY_VOICE_KR = 10064,
    SYSTEM_SETTINGS_KEY_PROVIDER_SETUP_ENTERED_ZIPCODE = 10065,
    SYSTEM_SETTINGS_KEY_SDK_DEVELOP_MODE = 10066,
    /// <summary>This key is used to make voice engine user parameters .</summary>
    SYSTEM_SETTINGS_KEY_VOICE_ENGINE_CUR_USER_PARAMS = 10067,
    /// <summary>This key is used to make voice engine device commands .</summary>
    SYSTEM_SETTINGS_KEY_VOICE_ENGINE_DEVICE_PARAMS = 10068,
    /// <summary>This key is used to make voice engine share parameters .</summary>
    SYSTEM_SETTINGS_KEY_VOICE_ENGINE_SHARE_PARAMS = 10069,
    /// <summary>This key is voiceApp status.</summary>
    SYSTEM_SETTINGS_KEY_VOICE_APP_VOICE_APP_STATUS = 10070,
    /// <summary>
    /// Sits between VOICE_APP_STATUS at 10070 and VOICE_CONTROL_ACTION at 10072. Voice app keys do
    /// not form a continuous block.
    /// </summary>
    SYSTEM_SETTINGS_KEY_EDEN_SOURCE_CURRENT_SOURCE = 10071,
    /// <summary>This key is voiceApp status.</summary>
    SYSTEM_SETTINGS_KEY_VOICE_APP_VOICE_CONTROL_ACTION = 10072,
    /// <summary>This key is voiceApp status.</summary>
    SYSTEM_SETTINGS_KEY_VOICE_APP_VOICE_CONTROL_NUMBER = 10073,
    SYSTEM_SETTINGS_KEY_ADAGENT_CONFIG_APPSAD = 10074,
    SYSTEM_SETTINGS_KEY_BOOT_LAST_SERVICE = 10075,
    SYSTEM_SETTINGS_KEY_BOOT_NEED_SETUP_WIZARD = 10076,
    SYSTEM_SETTINGS_KEY_COMSS_HWDUID = 10077,
    SYSTEM_SETTINGS_KEY_COMSS_MOBILECOUNTRYCODE = 10078,
    /// <summary>Home dashboard app list which is installed by current user.        Value type string.</summary>
    SYSTEM_SETTINGS_KEY_EDEN_LAUNCHER_LIST = 10079,
    SYSTEM_SETTINGS_KEY_MBR_PNPMSONAME = 10080,
    SYSTEM_SETTINGS_KEY_MBR_PNPSOURCE = 10081,
    SYSTEM_SETTINGS_KEY_MENU_ATSC3_ENABLE = 10082,
    SYSTEM_SETTINGS_KEY_MENU_PROGRAM_RATING_LOCK_MOVIE_RATING = 10083,
    /// <summary>
    /// The NR variant is a separate key at 10084 next to MOVIE_RATING at 10083.
    /// </summary>
    SYSTEM_SETTINGS_KEY_MENU_PROGRAM_RATING_LOCK_MOVIE_RATING_NR = 10084,
    /// <summary>This key is used for Setup - Program Rating Lock - TV 14 lock setup value.</summary>
    SYSTEM_SETTINGS_KEY_MENU_PROGRAM_RATING_LOCK_TV_RATING_TV_14 = 10085,
    /// <summary>
    /// The TV rating lock keys run 10085 to 10090 in the order TV_14, TV_G, TV_MA, TV_PG, TV_Y,
    /// TV_Y7. This is alphabetical order, not order of strictness.
    /// </summary>
    SYSTEM_SETTINGS_KEY_MENU_PROGRAM_RATING_LOCK_TV_RATING_TV_G = 10086,
    /// <summary>This key is used for Setup - Program Rating Lock - Program Rating Lock - TV MA lock setup value.</summary>
    SYSTEM_SETTINGS_KEY_MENU_PROGRAM_RATING_LOCK_TV_RATING_TV_MA = 10087,
    SYSTEM_SETTINGS_KEY_MENU_PROGRAM_RATING_LOCK_TV_RATING_TV_PG = 10088,
    SYSTEM_SETTINGS_KEY_MENU_PROGRAM_RATING_LOCK_TV_RATING_TV_Y = 10089,
    SYSTEM_SETTINGS_KEY_MENU_PROGRAM_RATING_LOCK_TV_RATING_TV_Y7 = 10090,
    SYSTEM_SETTINGS_KEY_MENU_NETWORK_IP_REMOTE_SUPPORT = 10091,
    SYSTEM_SETTINGS_KEY_MENU_NETWORK_SCREENMIRRORING_SM_STATUS = 10092,
    SYSTEM_SETTINGS_KEY_MENU_REFRESH_MENU = 10093,
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_GENERAL_MENU_TRANSPARENCY = 10094,
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_GENERAL_MENU_TRANSPARENCY_CHECK = 10095,
    /// <summary>
    /// Separate from TV_CLOCK_FLAGDST at 10042. Both name a daylight saving setting but are
    /// distinct numbers.
    /// </summary>
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_TIME_CLOCK_DST = 10096,
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_TIME_CLOCK_TIME_UTCOFFSET = 10097,
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_TIME_CLOCK_TIME_ZONE = 10098,
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_TIME_CLOCK_TIMEZONEMODE_TIMEZONEMODE = 10099,
    /// <summary>
    /// The off timer uses MANUAL, SETUP, TIME at 10100 to 10102. The on timer uses the same pattern
    /// at 10103 to 10105.
    /// </summary>
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_TIME_OFFTIMER1_MANUAL = 10100,
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_TIME_OFFTIMER1_SETUP = 10101,
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_TIME_OFFTIMER1_TIME = 10102,
    /// <summary>Key for manaual on timer</summary>
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_TIME_ONTIMER1_MANUAL = 10103,
    /// <summary>Key for setting on timer</summary>
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_TIME_ONTIMER1_SETUP = 10104,
    /// <summary>Key for on timer tiem</summary>
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_TIME_ONTIMER1_TIME = 10105,
    /// <summary>"Key for zipcode status." type string</summary>
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_ZIP_CODE = 10106,
    SYSTEM_SETTINGS_KEY_MLS_MLS_STATE = 10107,
    SYSTEM_SETTINGS_KEY_MULTISCREEN_REMOTE_MESSAGE = 10108,
    SYSTEM_SETTINGS_KEY_MVPD_LIST_LINEUPID = 10109,
    /// <summary>This key is used for CPE TVPlus-flag.</summary>
    SYSTEM_SETTINGS_KEY_MW_KIND_OF_TVPLUS = 10110,
    /// <summary>This key is number of virtual service for tv plus. It is used as a way to reflect the number of channels that are channel number unstable such as netflix.</summary>
    SYSTEM_SETTINGS_KEY_MW_NUMBER_OF_VIRTUALSERVICES = 10111,
    /// <summary>This key is used to TVkeypreview-000change.</summary>
    SYSTEM_SETTINGS_KEY_MW_TVKEY_PREVIEW_URL = 10112,
    SYSTEM_SETTINGS_KEY_SMARTHUB_RESET_FIRSTSCREEN = 10113,
    /// <summary>This key is mode status in ambient mode.</summary>
    SYSTEM_SETTINGS_KEY_SYSMAN_LAST_AMBIENT_MODE = 10114,
    SYSTEM_SETTINGS_KEY_SYSMAN_PWR_ON_TYPE = 10115,
    SYSTEM_SETTINGS_KEY_VOICE_VC_VOICE_TOUCH_AUTOMODE = 10116,
    /// <summary>This key is used to make voice engine user parameters .</summary>
    SYSTEM_SETTINGS_KEY_VOICE_ENGINE_MULTI_USER_PARAMS = 10117,
    SYSTEM_SETTINGS_KEY_VOICE_ENGINE_RESET_STATUS = 10118,
    SYSTEM_SETTINGS_KEY_ACM_MULTIROOM_ID = 10119,
    SYSTEM_SETTINGS_KEY_BMS_SERVICE_TVPLUS_ERROR_STATE = 10120,
    SYSTEM_SETTINGS_KEY_BOOT_COLD_POWEROFF_REQUEST_PKG = 10121,
    SYSTEM_SETTINGS_KEY_BOOT_POWER_SUSPEND_SEL = 10122,
    /// <summary>Channel search state</summary>
    SYSTEM_SETTINGS_KEY_CHANNEL_SEARCH_CHANNEL_SEARCH_ACTIVATE = 10123,
    SYSTEM_SETTINGS_KEY_EPG_GUIDE_SHOW = 10124,
    /// <summary>HbbTv TVApp status.</summary>
    SYSTEM_SETTINGS_KEY_HBBTV_STATUS = 10125,
    SYSTEM_SETTINGS_KEY_IOT_CLIENT_SIGNUP_INFO = 10126,
    SYSTEM_SETTINGS_KEY_MENU_NETWORK_SET_TIME = 10127,
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_TIME_SLEEPTIMER_SAVETIME = 10128,
    SYSTEM_SETTINGS_KEY_ORG_TIZEN_TV_VIEWER_MUTE_STATUS = 10129,
    SYSTEM_SETTINGS_KEY_REMINDER_HELPER_EVENT = 10130,
    SYSTEM_SETTINGS_KEY_REMINDER_HELPER_REQUEST = 10131,
    SYSTEM_SETTINGS_KEY_REMINDER_HELPER_RESPONSE = 10132,
    /// <summary>
    /// One key per tuner, 1 and 2 at 10133 and 10134.
    /// </summary>
    SYSTEM_SETTINGS_KEY_SYSMAN_TUNER1 = 10133,
    SYSTEM_SETTINGS_KEY_SYSMAN_TUNER2 = 10134,
    SYSTEM_SETTINGS_KEY_SYSTEM_SOURCE_TYPE = 10135,
    SYSTEM_SETTINGS_KEY_TVS_SOURCETYPE = 10136,
    SYSTEM_SETTINGS_KEY_TVS_WINDOW_RECT = 10137,
    SYSTEM_SETTINGS_KEY_TV_VIEWER_BG_EXECUTABLE = 10138,
    /// <summary>Key having multi-track,multi-view volume flag.</summary>
    SYSTEM_SETTINGS_KEY_TV_VIEWER_EXT_VOLUME = 10139,
    SYSTEM_SETTINGS_KEY_TV_VIEWER_INFOBANNER_TTX = 10140,
    SYSTEM_SETTINGS_KEY_TV_VIEWER_TV_VIEWER_BANNER_STATE_16 = 10141,
    SYSTEM_SETTINGS_KEY_TV_VIEWER_VIEWER_STATE = 10142,
    SYSTEM_SETTINGS_KEY_TV_VIEWER_VISIBLE_BANNERS = 10143,
    SYSTEM_SETTINGS_KEY_VOICE_APP_RESULT_STATUS = 10144,
    SYSTEM_SETTINGS_KEY_VOICE_APP_VOICE_CONTROL_CATEGORY = 10145,
    SYSTEM_SETTINGS_KEY_VOLT_FIRSTSCREEN_STATE = 10146,
    SYSTEM_SETTINGS_KEY_VOLT_LAST_SERVICE = 10147,
    SYSTEM_SETTINGS_KEY_VOLUME_SETTING_BT_DEVICE = 10148,
    /// <summary>Internal key naming '_' is only used to match space to key naming.</summary>
    SYSTEM_SETTINGS_KEY_VOLUME_SETTING_RECEIVER_DEVICE = 10149,
    SYSTEM_SETTINGS_KEY_WAS_APP_INSTALL = 10150,
    /// <summary>This key is wizard mode in service state.</summary>
    SYSTEM_SETTINGS_KEY_WIZARD_WIZARD_MODE = 10151,
    /// <summary>This key is used to KeyboardOptionsKeyboardLanguage.</summary>
    SYSTEM_SETTINGS_KEY_KEYBOARD_SETTINGS_KEYBOARD_OPTIONS_KEYBOARD_LANGUAGE = 10152,
    SYSTEM_SETTINGS_KEY_SDK_EMULATOR = 10153,
    SYSTEM_SETTINGS_KEY_SEARCH_ALL_RESET = 10154,
    SYSTEM_SETTINGS_KEY_SMARTHUB_RESET_SEARCH_ALL = 10155,
    SYSTEM_SETTINGS_KEY_VOICE_APP_PLAYINGTTS = 10156,
    SYSTEM_SETTINGS_KEY_AMBIENTSCREEN_MUSICPLAY_STATUS = 10157,
    SYSTEM_SETTINGS_KEY_ORG_TIZEN_BTAPP_MUSICTVCONNECTED = 10158,
    /// <summary>New Channel section indication for channel in tv-viewer.</summary>
    SYSTEM_SETTINGS_KEY_TV_VIEWER_MODIFY_CHANNEL_INFO = 10159,
    SYSTEM_SETTINGS_KEY_VOICEASSISTANT_MUSIC_STATUS = 10160,
    /// <summary>This key is used ADAGENT(Advertise id server).</summary>
    SYSTEM_SETTINGS_KEY_ADAGENT_AD_MONIKER = 10161,
    /// <summary>This key is used ComSS A-Token expire Time.</summary>
    SYSTEM_SETTINGS_KEY_COMSS_ATOKENEXPTIME = 10162,
    SYSTEM_SETTINGS_KEY_COMSS_CISBLOCK = 10163,
    /// <summary>Indicate if auto detection wizard feature has been supported or not.   Value type bool 1(Supported), 0(Not supported)</summary>
    SYSTEM_SETTINGS_KEY_AUTO_DETECTION_WIZARD_SUPPORT = 10164,
    SYSTEM_SETTINGS_KEY_IOT_THING_SIGNUP_INFO = 10165,
    SYSTEM_SETTINGS_KEY_MENU_PICTURE_PIP_SOURCE = 10166,
    SYSTEM_SETTINGS_KEY_SPEAKERSETTINGS_SOUNDMIRRORING = 10167,
    SYSTEM_SETTINGS_KEY_MENU_SYSTEM_CHANGE_PIN = 10168,
    SYSTEM_SETTINGS_KEY_NOTIFICATION_NOTI_COUNT = 10169,
    SYSTEM_SETTINGS_KEY_NOTIFICATION_SERVICE_PUSH_REG_ID = 10170,
    SYSTEM_SETTINGS_KEY_NOTIFICATION_SERVICE_RESET = 10171,
    SYSTEM_SETTINGS_KEY_ONTV_SUPPORT_SETTING = 10172,
    /// <summary>This key used to get BLEapp ready signal from app for auto-detection wizard feature.</summary>
    SYSTEM_SETTINGS_KEY_BLEAPP_BLE_READY = 10173,
    SYSTEM_SETTINGS_KEY_SDK_DEVELOP_IP = 10174,
    /// <summary>
    /// HDMI detection state keys are split into three runs: 1 to 4 at 10175 to 10178, 5 and 6 at
    /// 10237 and 10238, 7 and 8 at 10246 and 10247. For example, HDMI5 is not HDMI1 plus 4, so a
    /// port number cannot be added to a base value.
    /// </summary>
    SYSTEM_SETTINGS_KEY_SOURCE_SERVICE_DETECTION_STATE_HDMI1 = 10175,
    SYSTEM_SETTINGS_KEY_SOURCE_SERVICE_DETECTION_STATE_HDMI2 = 10176,
    SYSTEM_SETTINGS_KEY_SOURCE_SERVICE_DETECTION_STATE_HDMI3 = 10177,
    SYSTEM_SETTINGS_KEY_SOURCE_SERVICE_DETECTION_STATE_HDMI4 = 10178,
    SYSTEM_SETTINGS_KEY_VOLT_REST_ATOKEN_STATE = 10179,
    SYSTEM_SETTINGS_KEY_BROWSER_SERVICE_BROWSER_STATE = 10180,
    SYSTEM_SETTINGS_KEY_BT_IOT_CLIENT_REASONCODE = 10181,
    SYSTEM_SETTINGS_KEY_BT_IOT_CLIENT_SPEAKERLIST = 10182,
    /// <summary>Indicate current audio language</summary>
    SYSTEM_SETTINGS_KEY_CURRENT_AUDIO_LANGUAGE = 10183,
    /// <summary>Indicate current subtitle language</summary>
    SYSTEM_SETTINGS_KEY_CURRENT_SUBTITLE_LANGUAGE = 10184,
    SYSTEM_SETTINGS_KEY_COREAPP_SERVICE_STATUS = 10185,
    SYSTEM_SETTINGS_KEY_FIRSTSCREEN_WINDOWID = 10186,
    SYSTEM_SETTINGS_KEY_IOT_THING_CONTENT_PLAYING_INFO = 10187,
    SYSTEM_SETTINGS_KEY_MBR_HOTPLUG_AUTO_DETECTION_STATUS = 10188,
    SYSTEM_SETTINGS_KEY_SCREENMIRRORING_SMSRC_STATUS = 10189,
    SYSTEM_SETTINGS_KEY_MYCONTENTS_PRELOADING = 10190,
    SYSTEM_SETTINGS_KEY_MYCONTENTS_STATUS = 10191,
    /// <summary>This key is used from btapp for MUSICTVCONNECTED event.</summary>
    SYSTEM_SETTINGS_KEY_BTAPP_BTAPP_MESSAGE = 10192,
    /// <summary>Indicate zgg VOD app running state</summary>
    SYSTEM_SETTINGS_KEY_UG_MHEG_RUNNING_VALSALIN_VOD = 10193,
    /// <summary>
    /// SYSMAN HDMI keys are also split: 1 to 4 at 10194 to 10197, then 5 and 6 at 10212 and 10213.
    /// </summary>
    SYSTEM_SETTINGS_KEY_SYSMAN_HDMI1 = 10194,
    SYSTEM_SETTINGS_KEY_SYSMAN_HDMI2 = 10195,
    SYSTEM_SETTINGS_KEY_SYSMAN_HDMI3 = 10196,
    SYSTEM_SETTINGS_KEY_SYSMAN_HDMI4 = 10197,
    SYSTEM_SETTINGS_KEY_SYSMAN_OCM = 10198,
    SYSTEM_SETTINGS_KEY_VOLT_LAST_SERVICE_APP_BOOTING = 10199,
    SYSTEM_SETTINGS_KEY_VOLT_SMARTHUB_RESET_EVENT = 10200,
    SYSTEM_SETTINGS_KEY_VOLT_SUPPORT_APPS_PANEL = 10201,
    SYSTEM_SETTINGS_KEY_WAS_APP_CHANGE = 10202,
    SYSTEM_SETTINGS_KEY_WAS_APP_UNINSTALL = 10203,
    SYSTEM_SETTINGS_KEY_WRT_MOST_RECENT_FOREGROUND = 10204,
    /// <summary>tvwindow Banner state admitted by the dis-play-unit.</summary>
    SYSTEM_SETTINGS_KEY_TV_VIEWER_VISIBLE_VIDEO_BANNERS = 10205,
    SYSTEM_SETTINGS_KEY_TV_IME_TEXT_ENTRY_LIMIT = 10206,
    SYSTEM_SETTINGS_KEY_TV_THEME_THEME_PATH = 10207,
    SYSTEM_SETTINGS_KEY_TV_ADAGENT_DHADS_CATEGORY = 10208,
    /// <summary>It is used in My contents to read global variable DefaultThemePath without updating.</summary>
    SYSTEM_SETTINGS_KEY_TV_THEME_DEFAULT_PATH = 10209,
    SYSTEM_SETTINGS_KEY_TV_THEME_THEME_TYPE = 10210,
    /// <summary>It is used for SmartHub Setup My Contents ScreenSave.</summary>
    SYSTEM_SETTINGS_KEY_TV_THEME_THEME_RESOLUTION = 10211,
    /// <summary>
    /// Continues SYSMAN_HDMI4 (10197) after a gap of fourteen values.
    /// </summary>
    SYSTEM_SETTINGS_KEY_SYSMAN_HDMI5 = 10212,
    SYSTEM_SETTINGS_KEY_SYSMAN_HDMI6 = 10213,
    SYSTEM_SETTINGS_KEY_SYSMAN_SPDIF = 10214,
    SYSTEM_SETTINGS_KEY_UNIVERSALGUIDE_CONFIG = 10215,
    SYSTEM_SETTINGS_KEY_GAMEHOME_LAUNCHER_LIST = 10216,
    SYSTEM_SETTINGS_KEY_CNCONTENTBROWSER_MANGO_REGISTER = 10217,
    SYSTEM_SETTINGS_KEY_TENCENT_VOICE_ASSISTANT_VOICE_SETTING = 10218,
    SYSTEM_SETTINGS_KEY_GAMEHOME_RATINGLOCKPIN = 10219,
    SYSTEM_SETTINGS_KEY_GAMEHOME_RATINGLOCKVALUE = 10220,
    SYSTEM_SETTINGS_KEY_GAMEHOME_PLAYINGGAMEINFO = 10221,
    SYSTEM_SETTINGS_KEY_GAMEHOME_LAUNCHREASON = 10222,
    SYSTEM_SETTINGS_KEY_GAMEHOME_DEEPLINKREASON = 10223,
    SYSTEM_SETTINGS_KEY_BMPLAYER_NUMOFSPEAKER = 10224,
    SYSTEM_SETTINGS_KEY_CN_VOICE_ENGINE_BOOSTAPP = 10225,
    SYSTEM_SETTINGS_KEY_SSO_LOGIN_STATUS = 10226,
    SYSTEM_SETTINGS_KEY_SSO_SSO_COUNTRY_DEFAULT = 10227,
    SYSTEM_SETTINGS_KEY_FACTORY_RESET_COUNT = 10228,
    SYSTEM_SETTINGS_KEY_SERVICE_RESET_COUNT = 10229,
    SYSTEM_SETTINGS_KEY_GAMEHOME_GAMELIST = 10230,
    SYSTEM_SETTINGS_KEY_PLATEAU_AGENT_APPID = 10231,
    SYSTEM_SETTINGS_KEY_PLATEAU_AGENT_CHICON_PATH = 10232,
    SYSTEM_SETTINGS_KEY_PLATEAU_AGENT_SERVER = 10233,
    SYSTEM_SETTINGS_KEY_PLATEAU_AGENT_SHADOW = 10234,
    SYSTEM_SETTINGS_KEY_PLATEAU_AGENT_SITE_ID = 10235,
    SYSTEM_SETTINGS_KEY_PLATEAU_AGENT_STATUS = 10236,
    /// <summary>
    /// Continues the HDMI detection run started at 10175.
    /// </summary>
    SYSTEM_SETTINGS_KEY_SOURCE_SERVICE_DETECTION_STATE_HDMI5 = 10237,
    SYSTEM_SETTINGS_KEY_SOURCE_SERVICE_DETECTION_STATE_HDMI6 = 10238,
    SYSTEM_SETTINGS_KEY_FORCE_ENABLE_TOUCH = 10239,
    SYSTEM_SETTINGS_KEY_BW_LIMIT_STATE_SUB = 10240,
    SYSTEM_SETTINGS_KEY_IPA_PRELOADING_AIRPLAY = 10241,
    SYSTEM_SETTINGS_KEY_CNMEDIA_APP_SUPPORT = 10242,
    SYSTEM_SETTINGS_KEY_CNMEDIA_WPS_FORMAT = 10243,
    SYSTEM_SETTINGS_KEY_FUNCTION_OSD_VIRTUALREMOTE_STATES = 10244,
    SYSTEM_SETTINGS_KEY_APP_REVOCATION_INFO = 10245,
    /// <summary>
    /// The last two detection ports, following BW limit, media and revocation keys.
    /// </summary>
    SYSTEM_SETTINGS_KEY_SOURCE_SERVICE_DETECTION_STATE_HDMI7 = 10246,
    SYSTEM_SETTINGS_KEY_SOURCE_SERVICE_DETECTION_STATE_HDMI8 = 10247,
    /// <summary>
    /// Keys the apps name but the list above lacks; they take the next free numbers.
    /// </summary>
    SYSTEM_SETTINGS_KEY_CIS_SETUP_STEP = 10248,
    SYSTEM_SETTINGS_KEY_NEED_RESET_LOCK_SCREEN = 10249,
    SYSTEM_SETTINGS_KEY_NOTIFICATION_STATUS = 10250,
    SYSTEM_SETTINGS_KEY_RESET_NOTI_ANY_USER_DATA_RESET = 10251,
    SYSTEM_SETTINGS_KEY_RESET_NOTI_OLD_NOTI_EXIST = 10252,
    /// <summary>
    /// The names the apps use for the keys above.
    /// </summary>
    AccessibilityScreenReaderSupport = SYSTEM_SETTINGS_KEY_ACCESSIBILITY_TTS,
    AccessibilityTts = SYSTEM_SETTINGS_KEY_ACCESSIBILITY_TTS,
    AccessibilityTtsEnabled = SYSTEM_SETTINGS_KEY_ACCESSIBILITY_TTS,
    LookupTextToSpeech = SYSTEM_SETTINGS_KEY_ACCESSIBILITY_TTS,
    ScreenReaderTts = SYSTEM_SETTINGS_KEY_ACCESSIBILITY_TTS,
    AccountATokenExpiredTime = SYSTEM_SETTINGS_KEY_COMSS_ATOKENEXPTIME,
    AccountAccessToken = SYSTEM_SETTINGS_KEY_COMSS_ATOKEN,
    CisSetupStep = SYSTEM_SETTINGS_KEY_CIS_SETUP_STEP,
    DefaultDisclaimerAgree = SYSTEM_SETTINGS_KEY_MENU_HOMEDATACONTROL_DEFAULTDISCLAIMERAGREE,
    InternalNotificationCount = SYSTEM_SETTINGS_KEY_NOTIFICATION_NOTI_COUNT,
    LocaleCountry = SYSTEM_SETTINGS_KEY_LOCALE_COUNTRY,
    LocaleLanguage = SYSTEM_SETTINGS_KEY_LOCALE_LANGUAGE,
    NeedResetLockScreen = SYSTEM_SETTINGS_KEY_NEED_RESET_LOCK_SCREEN,
    NotificationStatus = SYSTEM_SETTINGS_KEY_NOTIFICATION_STATUS,
    ResetNotiAnyUserDataReset = SYSTEM_SETTINGS_KEY_RESET_NOTI_ANY_USER_DATA_RESET,
    ResetNotiOldNotiExist = SYSTEM_SETTINGS_KEY_RESET_NOTI_OLD_NOTI_EXIST,
    SPDIF_SSC_STATUS = SYSTEM_SETTINGS_KEY_SYSMAN_SPDIF,
    SetMenuLanguage = SYSTEM_SETTINGS_KEY_COUNTRY,
    TizenLocale = SYSTEM_SETTINGS_KEY_COUNTRY,
    SystemInformationDuid = SYSTEM_SETTINGS_KEY_COMSS_DUID,
    SystemInformationInfoLink = SYSTEM_SETTINGS_KEY_COMSS_INFOLINKVERSION,
    SystemInformationModel = SYSTEM_SETTINGS_KEY_COMSS_MODELID,
  }
  /// <summary>
  /// An enumeration of Tap and Hold delay time state constants.
  /// </summary>
  public enum SystemSettingsTapAndHoldDelay
  {
    /// <summary>Tap and Hold delay is short time.</summary>
    Short = 500,
    /// <summary>Tap and Hold delay is intermediate time.</summary>
    Medium = 1000,
    /// <summary>Tap and Hold delay is long time.</summary>
    Long = 1500,
  };
  /// <summary>
  /// enum runtime_info_animated_guide_e
  /// The state values of device's mask item.
  /// </summary>
  public enum runtime_info_animated_guide_e
  {
    /// <summary>The state of device's mask item is Off</summary>
    RUNTIME_INFO_ANIMATED_GUIDE_OFF = 0,
    /// <summary>The state of device's mask item is On</summary>
    RUNTIME_INFO_ANIMATED_GUIDE_ON = 1
  };
  /// <summary>
  /// enum runtime_info_motion_pointer_speed_e
  /// The state values of Motion Pointer Speed.
  /// </summary>
  public enum runtime_info_motion_pointer_speed_e
  {
    /// <summary>The Motion Pointer Speed state is Low</summary>
    RUNTIME_INFO_MOTION_POINTER_SPEED_LOW = 0,
    /// <summary>The Motion Pointer Speed state is Medium</summary>
    RUNTIME_INFO_MOTION_POINTER_SPEED_MEDIUM = 1,
    /// <summary>The Motion Pointer Speed state is High</summary>
    RUNTIME_INFO_MOTION_POINTER_SPEED_HIGH = 2
  };

  /// <summary>
  /// The callback function to be regestered for notification when a particular key is changed.
  /// This callback is called whenever the individual key value changes.This will support known keys mentioned in SystemSettingsKey.
  /// </summary>
  /// <param name="key">Key whose value is changed which will be one of SystemSettingsKey.</param>
  /// <param name="userData">User data passed at the time of registration.</param>
  /// <returns>No data returned.</returns>
  /// <since_tizen> 5 </since_tizen>
  [global::System.Runtime.InteropServices.UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
  public delegate void system_settings_changed_cb(SystemSettingsKey key, global::System.IntPtr userData);
}
