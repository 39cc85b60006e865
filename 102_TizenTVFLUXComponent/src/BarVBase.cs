using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Class that provide API to create Vertical rectangle.
    /// </summary>
    public class BarVBase : BarPresetBase
    {
        /// <summary>
        /// Constructor that creates an instance of the BarVBase class.
        /// </summary>
        public BarVBase()
        {
        }

        /// <summary>
        /// Method that createas a vertical rectangle presets decorated with a thin stick.
        /// </summary>
        /// <param name="barClassType">UI class type to create.</param>
        /// <returns>Vertical rectangle</returns>
        public View CreateBarV(System.Type barClassType)
        {
            View verticalBarBase;
            // A non-View type gives null, leaving BarView unchanged.
            verticalBarBase = System.Activator.CreateInstance(barClassType) as View;
            if (verticalBarBase != null)
            {
                BarView = verticalBarBase;
                // Width is the ratio times the same PPU the horizontal bar uses for its height, so
                // both orientations end up equally thick.
                BarView.SizeWidth = BarThickRatio * DisplayMetrics.Instance.PPU; // same PPU with height.
                BarView.HeightResizePolicy = ResizePolicyType.FillToParent;

                // position the barView at the TopCenter point of its parent
                BarView.ParentOrigin = ParentOrigin.TopCenter;
                // position the barView by its TopCenter
                BarView.PivotPoint = PivotPoint.TopCenter;
                // position the barView by its extPivotPoint
                BarView.PositionUsesPivotPoint = true;
            }
            // Returns the field, so a failed creation hands back any bar created earlier.
            return BarView;
        }

        /// <summary>
        /// Swaps the bar width between the high-contrast and normal ratios, and is skipped if no
        /// bar exists.
        /// </summary>
        internal override void UpdateBarThick(bool isHighcontrast)
        {
            if (BarView != null)
            {
                if (isHighcontrast)
                {
                    BarView.SizeWidth = DisplayMetrics.Instance.PPU * BarThickRatioHC; // same PPU with height.
                }
                else
                {
                    BarView.SizeWidth = DisplayMetrics.Instance.PPU * BarThickRatio;
                }
            }
        }
    }
}
