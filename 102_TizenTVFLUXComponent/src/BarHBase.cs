using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Class that provide API to create Horizontal progress bar.
    /// </summary>
    public class BarHBase : BarPresetBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarHBase class.
        /// </summary>
        public BarHBase()
        {
        }

        /// <summary>
        /// Method that createas a Horizontal rectangle presets decorated with a thin stick.
        /// </summary>
        /// <param name="barClassType">UI class type to create.</param>
        /// <returns>Horizontal rectangle</returns>
        public View CreateBarH(System.Type barClassType)
        {
            View horizontalBarBase;
            // If the type is not a View, the cast yields null and BarView keeps its earlier value.
            horizontalBarBase = System.Activator.CreateInstance(barClassType) as View;
            if (horizontalBarBase != null)
            {
                BarView = horizontalBarBase;
                // Thickness is the ratio times PPU; for example 0.5 × 4 PPU gives a height of 2.
                BarView.SizeHeight = BarThickRatio * DisplayMetrics.Instance.PPU;
                BarView.WidthResizePolicy = ResizePolicyType.FillToParent;
                // position the barView at the CenterLeft point of its parent
                BarView.ParentOrigin = ParentOrigin.CenterLeft;
                // position the barView by its CenterLeft
                BarView.PivotPoint = PivotPoint.CenterLeft;
                // position the barView by its extPivotPoint
                BarView.PositionUsesPivotPoint = true;
            }
            // This returns BarView rather than the local, so a failed cast returns whatever bar
            // existed before, or null.
            return BarView;
        }

        /// <summary>
        /// High contrast thickens the bar. With the defaults, 0.75 × PPU replaces 0.5 × PPU.
        /// Nothing happens until a bar has been created.
        /// </summary>
        internal override void UpdateBarThick(bool isHighcontrast)
        {
            if (BarView != null)
            {
                if (isHighcontrast)
                {
                    BarView.SizeHeight = DisplayMetrics.Instance.PPU * BarThickRatioHC;
                }
                else
                {
                    BarView.SizeHeight = DisplayMetrics.Instance.PPU * BarThickRatio;
                }
            }
        }
    }
}
