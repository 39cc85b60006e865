using System;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// GridViewStyle class
    /// </summary>
    internal class GridViewStyle : Style
    {
        /// <summary>
        /// Created on first access through Instance.
        /// </summary>
        private static GridViewStyle instance = null;

        /// <summary>
        /// Static instance of GridViewStyle
        /// </summary>
        public static GridViewStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GridViewStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Get GridViewStyle attributes
        /// </summary>
        /// <param name="style">resource style</param>
        /// <param name="newSize">Parent size</param>
        /// <param name="enlargeState">If screen is zoomed</param>
        /// <param name="enlargeType">Type of how screen is zoomed</param>
        /// <param name="highContrastState">If screen is in high contrast mode</param>
        /// <returns>Attributes for matched style</returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // create default GridView attr
            GridView.Attributes selfAttrs = new GridView.Attributes();

            // get given style attr
            switch (style)
            {
                // C_Grid is the only recognised style; any other name returns null.
                case "C_Grid":
                    {
                        // A focused item grows to 1.2 times its size using an elastic curve, and
                        // shrinks back with an ease-out curve. Both durations come from shared
                        // constants.
                        selfAttrs.FocusInScaleFactor = 1.2f;
                        selfAttrs.FocusInScaleAnimationAttrs = new AnimationAttributes
                        {
                            CurveType = AnimationCurve.Elastic,
                            Duration = Constants.DURATION_FOCUS_IN
                        };
                        selfAttrs.FocusOutScaleAnimationAttrs = new AnimationAttributes
                        {
                            CurveType = AnimationCurve.Out,
                            Duration = Constants.DURATION_FOCUS_OUT
                        };
                    }
                    break;
                default:
                    return null;
            }
            return selfAttrs;
        }
    }
}
