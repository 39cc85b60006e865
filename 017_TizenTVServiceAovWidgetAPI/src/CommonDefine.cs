namespace Tizen.TV.Service.AovWidgetAPI
{
    /// <summary>
    /// Common definition used in AovWidgetAPI 
    /// </summary>
    public static class CommonDefine
    {
        /// <summary>
        /// Application ID of Widget Viewer
        /// </summary>
        public const string WIDGET_VIEWER_ID = "com.quavilor.tv.aov-dashboard";
        /// <summary>
        /// Application ID of Widget Container
        /// </summary>
        public const string WIDGET_CONTAINER_APPID = "com.quavilor.tv.widget.container";
    }
}
