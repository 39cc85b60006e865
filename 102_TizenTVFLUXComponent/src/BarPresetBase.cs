using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Class that provide API to create progressbar.
    /// </summary>
    public class BarPresetBase : PresetBase
    {
        /// <summary>
        /// Enumeration for type of progress bar.
        /// </summary>
        public enum BarTypes
        {
            /// <summary>
            /// Horizontal progress bar.
            /// </summary>
            Horizontal,
            /// <summary>
            /// Vertical progress bar.
            /// </summary>
            Vertical
        }

        /// <summary>
        /// Color to theme.
        /// </summary>
        public string ThemeColorPreset = null;
        /// <summary>
        /// Color to theme.
        /// </summary>
        public string ThemeColorChip = null;

        /// <summary>
        /// Holds the view made by CreateBarH or CreateBarV, and stays null if the requested type is
        /// not a View.
        /// </summary>
        internal View BarView = null;

        /// <summary>
        /// The rectangle ratio of thickness of Horizontal bar (0-1).
        /// </summary>
        internal float BarThickRatio = 0.5f;
        /// <summary>
        /// The rectangle ratio of thickness of Horizontal bar (0-1) in high contrast mode.
        /// </summary>
        internal float BarThickRatioHC = 0.75f;

        /// <summary>
        /// Constructor that creates an instance of the BarPresetBase class.
        /// </summary>
        public BarPresetBase()
        {
        }

        /// <summary>
        /// Base cleanup runs first; the bar view is released afterwards and the field is cleared
        /// through ref.
        /// </summary>
        internal override void Destroy()
        {
            base.Destroy();
            DestroyUtility.DestroyView(ref BarView);
        }

        /// <summary>
        /// Subclasses switch the bar thickness between the normal ratio and the high-contrast
        /// ratio; the base does nothing.
        /// </summary>
        internal virtual void UpdateBarThick(bool isHighcontrast)
        {
            // do nothing
        }
    }
}
