/*
 * Supplies list view attributes for one style: a short scroll animation, top and bottom shadow
 * images pinned to the list's edges, horizontal margins that grow with the parent width, and focus
 * scale animations. High contrast swaps both shadow images and makes the top shadow taller. Any
 * other style name returns null.
 */
using System;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// ListViewStyle class
    /// </summary>
    internal class ListViewStyle : Style
    {
        /// <summary>
        /// Lazily created shared instance.
        /// </summary>
        private static ListViewStyle instance = null;

        /// <summary>
        /// Private so Instance is the only way to obtain the style.
        /// </summary>
        private ListViewStyle()
        {
        }

        /// <summary>
        /// Static instance of ListViewStyle
        /// </summary>
        public static ListViewStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ListViewStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Get ListViewStyle attributes
        /// </summary>
        /// <param name="style">resource style</param>
        /// <param name="newSize">Parent size</param>
        /// <param name="enlargeState">If screen is zoomed</param>
        /// <param name="enlargeType">Type of how screen is zoomed</param>
        /// <param name="highContrastState">If screen is in high contrast mode</param>
        /// <returns>Attributes for matched style</returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // create default ListView attr
            ListView.Attributes selfAttrs = new ListView.Attributes();

            // get given style attr
            switch (style)
            {
                case "C_ListBasic_White":
                    // Scrolling uses the basic curve with a duration of 100, separate from the
                    // focus animations set further down.
                    selfAttrs.ScrollAnimationAttrs = new AnimationAttributes
                    {
                        CurveType = AnimationCurve.Basic,
                        Duration = 100
                    };

                    // The top shadow is anchored to the list's top centre, and its resize policy
                    // stretches it to the parent's width.
                    ImageAttributes topShadowImageAttrs = new ImageAttributes
                    {
                        ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter,
                        AnchorPoint = Tizen.NUI.PivotPoint.TopCenter,
                        PositionUsesAnchorPoint = true,
                        WidthResizePolicy = Tizen.NUI.ResizePolicyType.FillToParent,
                    };

                    if (highContrastState)
                    {
                        // The high-contrast top shadow is 40 tall, against 30 for the normal one.
                        topShadowImageAttrs.Size = new Size(newSize.Width, 40);
                        topShadowImageAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_listbasic/c_listbasic_list_shadow_top_highcontrast.png");
                    }
                    else
                    {
                        topShadowImageAttrs.Size = new Size(newSize.Width, 30);
                        topShadowImageAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_listbasic/c_listbasic_list_shadow_top.png");
                    }

                    selfAttrs.TopShadowImageAttrs = topShadowImageAttrs;

                    ImageAttributes bottomShadowImageAttrs = new ImageAttributes
                    {
                        ParentOrigin = Tizen.NUI.ParentOrigin.BottomCenter,
                        AnchorPoint = Tizen.NUI.PivotPoint.BottomCenter,
                        PositionUsesAnchorPoint = true,
                        WidthResizePolicy = Tizen.NUI.ResizePolicyType.FillToParent,
                    };

                    // Both branches give the bottom shadow a height of 30; only the image differs.
                    if (highContrastState)
                    {
                        bottomShadowImageAttrs.Size = new Size(newSize.Width, 30);
                        bottomShadowImageAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_listbasic/c_listbasic_list_shadow_bottom_highcontrast.png");
                    }
                    else
                    {
                        bottomShadowImageAttrs.Size = new Size(newSize.Width, 30);
                        bottomShadowImageAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_listbasic/c_listbasic_list_shadow_bottom.png");
                    }

                    selfAttrs.BottomShadowImageAttrs = bottomShadowImageAttrs;

                    // Left and right margins are 4% of the parent width plus 7, so a 1000-wide
                    // list gets 47 on each side, with 15.2 top and bottom. OptionListStyle
                    // subtracts these margins when it sizes its items, so changing the formula
                    // changes item widths there too.
                    selfAttrs.Margin = new Tizen.NUI.Vector4(
                        newSize.Width * 0.04f + 7,
                        15.2f,
                        newSize.Width * 0.04f + 7,
                        15.2f
                    );

                    // Focused items scale to 1.08, using an elastic curve on focus in and an
                    // ease-out curve on focus out, with durations taken from shared constants.
                    selfAttrs.FocusInScaleFactor = 1.08f;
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
                    break;

                // Unmatched names discard the attributes built so far.
                default:
                    return null;
            }

            return selfAttrs;
        }
    }
}
