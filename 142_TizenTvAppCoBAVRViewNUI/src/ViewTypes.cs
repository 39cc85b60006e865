/*
 * Static, process-wide keypad state: the pad type and name, the raw pad layout string and the
 * current view type, all readable and writable from anywhere.
 */
namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class ViewTypes
    {
        public enum PadType { RECTANGLE, CIRCLE, CATGORY };
        public static PadType KeyPadType { get; set; }
        public static string KeyPadName { get; set; }
        public static string realPadType { get; set; }
        public enum ViewType
        {
            E_VIEW_NONE,
            E_VIEW_NUMBER,
            E_VIEW_OPTION,
            E_VIEW_PLAYBACK,
            E_VIEW_COLOR,
            E_VIEW_SECRET,
            E_VIEW_TUTORIAL,
            E_VIEW_VOLUME,
            E_VIEW_OTHER,
            E_VIEW_CHANNEL,
            E_VIEW_SETTING,
            E_VIEW_SWITCH
        };

        /// <summary>
        /// Buttons.IsCreateBlankInPortrait compares this against E_VIEW_OPTION.
        /// </summary>
        public static ViewType viewType { get; set; }
    }
}
