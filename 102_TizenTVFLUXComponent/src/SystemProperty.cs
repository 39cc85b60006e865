extern alias TVNUI;
using System.Globalization;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The system settings the components read: the UI direction, from the UI language unless set,
    /// and high contrast.
    /// </summary>
    public class SystemProperty
    {
        private static readonly SystemProperty instance = new SystemProperty();

        public static SystemProperty Instance => instance;

        public UIDirection UIDirection { get; set; } = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? UIDirection.RTL : UIDirection.LTR;

        /// <summary>
        /// Whether high contrast is on (the accessibility setting).
        /// </summary>
        public bool HighContrast => TVNUI::Tizen.TV.NUI.AccessibilityManager.Instance.HighContrast;

        public bool Enlarge => TVNUI::Tizen.TV.NUI.AccessibilityManager.Instance.Enlarge;
    }
}
