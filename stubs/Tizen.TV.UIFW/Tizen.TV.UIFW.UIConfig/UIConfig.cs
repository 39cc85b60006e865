// Stand-in for the TV UI config library's device answers (Tizen.TV.UIFW.UIConfig.UIConfig): the
// pointing mode (settable, read back), whether the set is a full smart model, the scale of the
// window against 1920 pixels and the corner radius of the UI.
namespace Tizen.TV.UIFW.UIConfig
{
    public static class UIConfig
    {
        public enum PointingMode
        {
            Disable = 0,
            Enabled,
            Common,
            SupportPointing,
            SUPPORT_POINTING,
            LimitedPointing,
            Mouse,
            Touch,
            TouchMode,
            Stroke,
            Apart,
            AOP,
            _3D,
        }

        /// <summary>
        /// The pointing mode of the set: a remote with no pointer until a caller says otherwise.
        /// </summary>
        public static PointingMode SupportPointingMode { get; set; } = PointingMode.Disable;

        public static bool IsFullSmart { get; set; } = true;

        /// <summary>
        /// The UI's scale against the 1920-pixel design (set by the component library; 1 until then).
        /// </summary>
        public static float ScaleFactor { get; set; } = 1.0f;

        public static int UIRadius { get; set; } = 0;
    }
}
