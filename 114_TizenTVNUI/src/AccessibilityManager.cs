using System;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The accessibility settings of the controls: enlargement, raising EnlargeChanged when it
    /// changes.
    /// </summary>
    public class AccessibilityManager
    {
        private static readonly AccessibilityManager instance = new AccessibilityManager();
        private bool enlarge;

        public static AccessibilityManager Instance => instance;

        public event EventHandler EnlargeChanged;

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
