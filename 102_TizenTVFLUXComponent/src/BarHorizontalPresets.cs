using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Preset that creates background bar.
    /// </summary>
    public class BarHBackground : BarHBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarHBackground class.
        /// </summary>
        public BarHBackground()
        {
            // set color as 'Line_1-20' by default
            CreateBarH(typeof(View));
            // The color preset is set after CreateBarH, so BarView already exists when the theme
            // color is applied.
            ThemeColorPreset = "CP_Line120";
        }
    }

    /// <summary>
    /// Preset that creates preload bar.
    /// </summary>
    public class BarHPreloading : BarHBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarHPreloading class.
        /// </summary>
        public BarHPreloading()
        {
            // Preloading uses a color chip rather than a color preset, so ThemeColorPreset stays
            // null.
            CreateBarH(typeof(View));
            // set color as 'Point_1-40' by default
            ThemeColorChip = "CC_Point140";
        }
    }

    /// <summary>
    /// Preset that creates progress bar.
    /// </summary>
    public class BarHProgress : BarHBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarHProgress class.
        /// </summary>
        public BarHProgress()
        {
            CreateBarH(typeof(View));
            // set color as 'Point_1-100' by default
            ThemeColorPreset = "CP_Point1100";
        }
    }

    /// <summary>
    /// Preset that creates current bar.
    /// </summary>
    public class BarHCurrent : BarHBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarHCurrent class.
        /// </summary>
        public BarHCurrent()
        {
            // Only the current bar is built as a FluxView; every other horizontal preset uses a
            // plain View.
            CreateBarH(typeof(FluxView));
            // set color as 'Point_1-100' by default
            ThemeColorPreset = "CP_Point1100";
        }
    }

    /// <summary>
    /// Preset that creates scroll bar.
    /// </summary>
    public class BarHScroll : BarHBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarHScroll class.
        /// </summary>
        public BarHScroll()
        {
            // Scroll bar takes a chip color and leaves ThemeColorPreset null, like the preloading
            // bar.
            CreateBarH(typeof(View));
            // set color as 'Basic_1-50' by default.
            ThemeColorChip = "CC_Basic150";
        }
    }

    /// <summary>
    /// Preset that creates recording bar.
    /// </summary>
    public class BarHRecording : BarHBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarHRecording class.
        /// </summary>
        public BarHRecording()
        {
            CreateBarH(typeof(View));
            // set color as 'Point_5-100' by default
            ThemeColorPreset = "CP_Point5100";
        }
    }

    /// <summary>
    /// Class that provide API to create bar decorated with a little big thickness.
    /// </summary>
    internal class BarHTouchBase : BarHBase
    {
        /// <summary>
        /// Constructor that create an instance of the BarHTouchBase class.
        /// </summary>
        public BarHTouchBase()
        {
            // Both ratios are set to 1 before CreateBarH, because CreateBarH reads BarThickRatio
            // for the first height. With equal ratios the bar keeps the same thickness in
            // high-contrast mode.
            BarThickRatioHC = 1; // 1unitDimensionSpec.
            BarThickRatio = 1; // 1unitDimensionSpec.
            // Subclasses assign their colors after this base constructor has created BarView.
            CreateBarH(typeof(View));
        }
    }

    // Preset that creates background bar.
    internal class BarHTouchBackground : BarHTouchBase
    {
        // Constructor that creates an instance of the BarHTouchBackground class.
        public BarHTouchBackground()
        {
            // set color as 'Line_1-20' by default
            ThemeColorPreset = "CP_Line120";
        }
    }

    // Preset that creates scroll bar.
    internal class BarHTouchScroll : BarHTouchBase
    {
        // Constructor that creates an instance of the BarHTouchScroll class.
        public BarHTouchScroll()
        {
            // set color as 'Basic_1-50' by default.
            ThemeColorChip = "CC_Basic150";
        }
    }
}
