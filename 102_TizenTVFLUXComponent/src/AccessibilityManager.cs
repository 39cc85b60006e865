using System;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The accessibility settings the components follow: high contrast and enlargement; each
    /// change raises its event (the components redraw in OnHighContrastChanged and
    /// OnEnlargeChanged).
    /// </summary>
    public class AccessibilityManager
    {
        private bool highContrast;
        private bool enlarge;

        public static AccessibilityManager Instance { get; } = new AccessibilityManager();

        public event EventHandler HighContrastChanged;

        public event EventHandler EnlargeChanged;

        public bool HighContrast
        {
            get => highContrast;
            set
            {
                if (highContrast != value)
                {
                    highContrast = value;
                    HighContrastChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool Enlarge
        {
            get => enlarge;
            set
            {
                if (enlarge != value)
                {
                    enlarge = value;
                    EnlargeChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
