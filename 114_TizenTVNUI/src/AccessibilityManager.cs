/*
 * Holds two process-wide accessibility flags in one shared instance. Each setter stores the new
 * value and raises its event only when the value changes. Handlers therefore run synchronously on
 * the thread that set the property.
 */
using System;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The accessibility settings the controls (and the FLUX components) follow: high contrast
    /// and enlargement; each change raises its event.
    /// </summary>
    public class AccessibilityManager
    {
        /// <summary>
        /// Created once with the type; Instance always returns this same object.
        /// </summary>
        private static readonly AccessibilityManager instance = new AccessibilityManager();
        private bool highContrast;
        private bool enlarge;

        public static AccessibilityManager Instance => instance;

        public event EventHandler HighContrastChanged;

        public event EventHandler EnlargeChanged;

        public bool HighContrast
        {
            get => highContrast;
            set
            {
                // Setting the current value again raises nothing.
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
