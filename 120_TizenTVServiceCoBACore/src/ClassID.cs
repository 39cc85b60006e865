namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Class ID of System Application of Tizen.TV
    /// </summary>
    public class ClassID
    {
        /// <summary>
        /// FirstScreen Class ID
        /// </summary>
        public const string FIRSTSCREEN = "s/firstscreen";

        /// <summary>
        /// App layer class id
        /// </summary>
        public const string APP_LAYER = "s/app.layer";

        /// <summary>
        /// System layer class id
        /// </summary>
        public const string SYSTEM_LAYER = "s/system.layer";

        /// <summary>
        /// Terra layer class id
        /// </summary>
        public const string TERRA_LAYER = "s/terra.layer";

        /// <summary>
        /// NativeApp Class ID
        /// </summary>
        public const string NATIVEAPP = "s/nativeapp";

        /// <summary>
        /// Setup layer class id
        /// </summary>
        public const string SETUP_LAYER = "s/setup.layer";

        /// <summary>
        /// Setup Preview class id
        /// </summary>
        public const string SETUP_PREVIEW = "s/setup.layer.preview";

        /// <summary>
        /// Web Application Class ID
        /// </summary>
        public const string WEBAPP = "d/webapp";

        /// <summary>
        /// Web App Layer class id
        /// </summary>
        public const string WEBAPP_LAYER = "d/webapp.layer";

        /// <summary>
        /// Web App Row class id
        /// </summary>
        public const string WEBAPP_ROW = "d/webapp.row";

        /// <summary>
        /// Ads Class ID
        /// </summary>
        public const string ADS = "s/ads";

        /// <summary>
        /// Ads layer class id
        /// </summary>
        public const string ADS_LAYER = "s/ads.layer";

        /// <summary>
        /// Apps Class ID
        /// </summary>
        public const string APPS = "s/apps";

        /// <summary>
        /// Apps Recent Class ID
        /// </summary>
        public const string APPS_RECENT_LAYER = "s/apps.recent_layer";

        /// <summary>
        /// Apps Recommend Class ID
        /// </summary>
        public const string APPS_RECOMMEND_LAYER = "s/apps.recommend_layer";

        /// <summary>
        /// Demo Class ID
        /// </summary>
        public const string DEMO = "d/demo";

        /// <summary>
        /// Demo layer class id
        /// </summary>
        public const string DEMO_LAYER = "d/demo.layer";

        /// <summary>
        /// Internet Class ID
        /// </summary>
        public const string INTERNET = "org.tizen.browser";

        /// <summary>
        /// Internet Recent Class ID
        /// </summary>
        public const string INTERNET_RECENT_LAYER = "org.tizen.browser.recent_layer";

        /// <summary>
        /// Internet Recommend Class ID
        /// </summary>
        public const string INTERNET_RECOMMEND_LAYER = "org.tizen.browser.recommend_layer";

        /// <summary>
        /// Live TV Class ID
        /// </summary>
        public const string LIVETV = "s/livetv";

        /// <summary>
        /// Live TV CH Layer Class ID
        /// </summary>
        public const string LIVETV_CH_LAYER = "s/livetv.ch_layer";

        /// <summary>
        /// Live TV Func Layer Class ID
        /// </summary>
        public const string LIVETV_FUNC_LAYER = "s/livetv.func_layer";

        /// <summary>
        /// Notification Class ID
        /// </summary>
        public const string NOTIFICATION = "s/notification";

        /// <summary>
        /// Search Class ID
        /// </summary>
        public const string SEARCH = "s/search";

        /// <summary>
        /// Search layer class id
        /// </summary>
        public const string SEARCH_LAYER = "s/search.layer";

        /// <summary>
        /// Setting Class ID
        /// </summary>
        public const string SETTING = "s/setting";

        /// <summary>
        /// Setting layer class id
        /// </summary>
        public const string SETTING_LAYER = "s/setting.layer";

        /// <summary>
        /// Source Class ID
        /// </summary>
        public const string SOURCE = "s/source";

        /// <summary>
        /// Source layer class id
        /// </summary>
        public const string SOURCE_LAYER = "s/source.layer";

        /// <summary>
        /// Source layer av class id
        /// </summary>
        public const string SOURCE_LAYER_AV = "s/source.layer.av";

        /// <summary>
        /// Source layer comp class id
        /// </summary>
        public const string SOURCE_LAYER_COMP = "s/source.layer.comp";

        /// <summary>
        /// Source layer dlna class id
        /// </summary>
        public const string SOURCE_LAYER_DLNA = "s/source.layer.dlna";

        /// <summary>
        /// Source layer hdmi class id
        /// </summary>
        public const string SOURCE_LAYER_HDMI = "s/source.layer.hdmi";

        /// <summary>
        /// Source layer ptp class id
        /// </summary>
        public const string SOURCE_LAYER_PTP = "s/source.layer.ptp";

        /// <summary>
        /// Source layer rvu class id
        /// </summary>
        public const string SOURCE_LAYER_RVU = "s/source.layer.rvu";

        /// <summary>
        /// Source layer tv class id
        /// </summary>
        public const string SOURCE_LAYER_TV = "s/source.layer.tv";

        /// <summary>
        /// Source layer usb class id
        /// </summary>
        public const string SOURCE_LAYER_USB = "s/source.layer.usb";

        /// <summary>
        /// Source layer Connection guide class id
        /// </summary>
        public const string SOURCE_LAYER_CONNECTIONGUIDE = "s/source.layer.connectionguide";

        /// <summary>
        /// Source layer Universal Remote class id
        /// </summary>
        public const string SOURCE_LAYER_UNIVERSALREMOTE = "s/source.layer.universalremote";

        /// <summary>
        /// Source Func Layer Class ID
        /// </summary>
        public const string SOURCE_FUNC_LAYER = "s/source.func_layer";

        /// <summary>
        /// This value shares the "s/source.layer." prefix with the other source layers, even though
        /// its name reads as external.
        /// </summary>
        public const string SOURCE_EXTERNAL_REMOTEWORKSPACE = "s/source.layer.remoteworkspace";

        /// <summary>
        /// Launcher layer class id
        /// </summary>
        public const string LAUNCHER_LAYER = "d/launcher.layer";

        /// <summary>
        /// Category class id
        /// </summary>
        public const string MEDIA = "d/media.category";

        /// <summary>
        /// Apps Category class id
        /// </summary>
        public const string MENU_CATEGORY = "d/menu.category";
    }
}
