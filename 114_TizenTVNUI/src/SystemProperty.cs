using System;
using System.Globalization;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The system settings the controls read: the UI direction from the UI language, high
    /// contrast and enlargement (kept and read back).
    /// </summary>
    public class SystemProperty
    {
        private static readonly SystemProperty instance = new SystemProperty();

        public static SystemProperty Instance => instance;

        public UIDirection UIDirection { get; set; } = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? UIDirection.RTL : UIDirection.LTR;

        public bool HighContrast
        {
            get => AccessibilityManager.Instance.HighContrast;
            set => AccessibilityManager.Instance.HighContrast = value;
        }

        public bool Enlarge
        {
            get => AccessibilityManager.Instance.Enlarge;
            set => AccessibilityManager.Instance.Enlarge = value;
        }
    }
}
