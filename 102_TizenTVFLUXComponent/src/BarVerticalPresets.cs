using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Preset that creates background bar.
    /// </summary>
    public class BarVBackground : BarVBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarVBackground class.
        /// </summary>
        public BarVBackground()
        {
            // As with the horizontal presets, create the bar first, then assign the theme color.
            CreateBarV(typeof(View));
            ThemeColorPreset = "CP_Line120";
        }
    }

    /// <summary>
    /// Preset that creates preload bar.
    /// </summary>
    public class BarVPreloading : BarVBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarVPreloading class.
        /// </summary>
        public BarVPreloading()
        {
            // Chip color only; ThemeColorPreset stays null.
            CreateBarV(typeof(View));
            // set color as 'Point_1-40' by default
            ThemeColorChip = "CC_Point140";
        }
    }

    /// <summary>
    /// Preset that creates progress bar.
    /// </summary>
    public class BarVProgress : BarVBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarVProgress class.
        /// </summary>
        public BarVProgress()
        {
            CreateBarV(typeof(View));
            // set color as 'Point_1-100' by default
            ThemeColorPreset = "CP_Point1100";
        }
    }

    /// <summary>
    /// Preset that creates current bar.
    /// </summary>
    public class BarVCurrent : BarVBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarVCurrent class.
        /// </summary>
        public BarVCurrent()
        {
            // The current bar is the only vertical preset built as a FluxView.
            CreateBarV(typeof(FluxView));
            // set color as 'Point_1-100' by default
            ThemeColorPreset = "CP_Point1100";
        }
    }

    /// <summary>
    /// Preset that creates scroll bar.
    /// </summary>
    public class BarVScroll : BarVBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarVScroll class.
        /// </summary>
        public BarVScroll()
        {
            // Scroll bar uses a chip color, leaving ThemeColorPreset null.
            CreateBarV(typeof(View));
            // set color as 'Basic_1-50' by default.
            ThemeColorChip = "CC_Basic150";
        }
    }

    /// <summary>
    /// Preset that creates recording bar.
    /// </summary>
    public class BarVRecording : BarVBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarVRecording class.
        /// </summary>
        public BarVRecording()
        {
            CreateBarV(typeof(View));
            // set color as 'Point_5-100' by default
            ThemeColorPreset = "CP_Point5100";
        }
    }

    /// <summary>
    /// Class that provide API to create bar decorated with a little big thickness.
    /// </summary>
    internal class BarVTouchBase : BarVBase
    {
        /// <summary>
        /// Constructor that create an instance of the BarVTouchBase class.
        /// </summary>
        public BarVTouchBase()
        {
            // The ratios must be set before CreateBarV, since CreateBarV sizes the width from
            // BarThickRatio. With both at 1 the width is one PPU whether or not high contrast is
            // on.
            BarThickRatioHC = 1; // 1unitDimensionSpec.
            BarThickRatio = 1; // 1unitDimensionSpec.
            // Derived touch presets set their colors after this call returns.
            CreateBarV(typeof(View));
        }
    }

    // Preset that creates background bar.
    internal class BarVTouchBackground : BarVTouchBase
    {
        // Constructor that creates an instance of the BarVTouchBackground class.
        public BarVTouchBackground()
        {
            // set color as 'Line_1-20' by default
            ThemeColorPreset = "CP_Line120";
        }
    }

    // Preset that creates scroll bar.
    internal class BarVTouchScroll : BarVTouchBase
    {
        // Constructor that creates an instance of the BarVTouchScroll class.
        public BarVTouchScroll()
        {
            // set color as 'Basic_1-50' by default.
            ThemeColorChip = "CC_Basic150";
        }
    }
}
