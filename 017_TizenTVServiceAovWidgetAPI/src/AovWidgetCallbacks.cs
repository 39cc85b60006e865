namespace Tizen.TV.Service.AovWidgetAPI
{
    /// <summary>
    /// Class for aov-widget callback functions
    /// </summary>
    public class AovWidgetCallbacks
    {
        /// <summary>
        /// Callback function for show noti. (Widget container visibility is changed to VISIBLE)
        /// </summary>
        public AovWidgetCallback_Show OnShow = null;
        /// <summary>
        /// Callback function for hide noti. (Widget container visibility is invisible)
        /// </summary>
        public AovWidgetCallback_Hide OnHide = null;
        /// <summary>
        /// Callback function for dim noti. (Widget is dimmed) 
        /// </summary>
        public AovWidgetCallback_Dimmed OnDimmed = null;
        /// <summary>
        /// Callback function for removed_dim noti. (Dimmed widget is restored)
        /// </summary>
        public AovWidgetCallback_DimRemoved OnDimRemoved = null;
    }
}
