/*
 * Sets up a clipping view (clipRoot) around a root component for a scrolling container. It then
 * shifts the inner viewArea by the opposite amount, so the content stays where it was while the
 * clipped region grows past the root's bounds. Assigning ClippingUnitArea also stores a pixel copy
 * in clippingPixelArea, which the layout methods read. UpdateClippingArea picks one of four
 * layouts from the ExpandingType string. Each layout computes a position and size and passes them
 * to ExpandClippingArea, which applies them and turns on child clipping.
 */
using System;

namespace Tizen.TV.FLUX.Component.Extension
{
    /// <summary>
    /// Clip area for scrolling container
    /// </summary>
    public class ClippingArea {

        /// <summary>
        /// expanding type. (Fixed, UIArea, ScreenArea, ScreenAreaRightOnly)
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public string ExpandingType { get; set; } = null;

        /// <summary>
        /// Expanding area
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public Tizen.NUI.Extents ClippingUnitArea
        {
            get
            {
                return clippingUnitArea;
            }
            // Each assignment rebuilds clippingPixelArea, so the expand methods never convert
            // units themselves. Each side goes through DisplayMetrics.Instance.UnitToPixel and is
            // cast to ushort. Assigning null resets the pixel copy to zero on all four sides.
            set
            {
                clippingUnitArea = value;
                if (clippingUnitArea != null)
                {
                    clippingPixelArea = new Tizen.NUI.Extents(
                        (ushort)DisplayMetrics.Instance.UnitToPixel(clippingUnitArea.Start),  
                        (ushort)DisplayMetrics.Instance.UnitToPixel(clippingUnitArea.End),    
                        (ushort)DisplayMetrics.Instance.UnitToPixel(clippingUnitArea.Top),    
                        (ushort)DisplayMetrics.Instance.UnitToPixel(clippingUnitArea.Bottom));
                }
                else
                {
                    clippingPixelArea = new Tizen.NUI.Extents(0, 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Root's size and absolute position are read when this is called, so the result reflects
        /// the layout at that moment. The match is an exact, case-sensitive Equals. A non-empty
        /// value that matches none of the four names leaves clipRoot and viewArea unchanged.
        /// </summary>
        internal void UpdateClippingArea(ComponentBase root, ComponentBase clipRoot, ComponentBase viewArea)
        {
            if(string.IsNullOrEmpty(ExpandingType))
            {
                // Turning clipping off here does not restore clipRoot's position or size, or
                // viewArea's offset, from an earlier expansion.
                FluxExLogger.DebugP("ExpandingType is null -> Disabled");
                clipRoot.ClippingMode = Tizen.NUI.ClippingModeType.Disabled; 
            }
            else
            {
                if(ExpandingType.Equals("Fixed"))
                {
                    ExpandClippingFixedArea(root, clipRoot, viewArea);
                }
                else if (ExpandingType.Equals("ScreenArea"))
                {
                    ExpandClippingScreenArea(root, clipRoot, viewArea);
                }
                else if (ExpandingType.Equals("UIArea"))
                {
                    ExpandClippingUIArea(root, clipRoot, viewArea);
                }
                else if (ExpandingType.Equals("ScreenAreaRightOnly"))
                {
                    ExpandClippingScreenAreaRightOnly(root, clipRoot, viewArea);
                }
            }
        }
        
        private void ExpandClippingFixedArea(ComponentBase root, ComponentBase clipRoot, ComponentBase viewArea)
        {
            // With no unit area, clipping is switched off and clipRoot takes root's size.
            // clipRoot's position and viewArea's offset keep whatever values they had before.
            if(ClippingUnitArea == null)
            {
                FluxExLogger.DebugP("ClippingUnitArea is null");
                clipRoot.ClippingMode = Tizen.NUI.ClippingModeType.Disabled; 

                clipRoot.SizeWidth = root.SizeWidth;
                clipRoot.SizeHeight = root.SizeHeight;
                
            }
            else
            {
                // In right-to-left layout the End extent is on the left side, so it sets the
                // shift. Example: Start 10, End 20, Top 5, Bottom 5 px, root 100x50, left-to-right
                // gives x -10, y -5, width 130, height 60. Right-to-left gives x -20 with the same
                // size.
                ushort rootPositionX = (root.UIDirection == UIDirection.RightToLeft) ? clippingPixelArea.End : clippingPixelArea.Start;
                float rootPositionXWithMargin = 0 - rootPositionX;
                int rootPositionYWithMargin = -clippingPixelArea.Top;
                float rootSizeWidthWithMargin = root.SizeWidth + clippingPixelArea.Start + clippingPixelArea.End;
                float rootSizeHeightWithMargin = root.SizeHeight + clippingPixelArea.Top + clippingPixelArea.Bottom;
                ExpandClippingArea(clipRoot, viewArea, rootPositionXWithMargin, rootPositionYWithMargin, rootSizeWidthWithMargin, rootSizeHeightWithMargin);
            }
        }

        private void ExpandClippingScreenArea(ComponentBase root, ComponentBase clipRoot, ComponentBase viewArea)
        {
            Tizen.NUI.Position2D absolutePosition = GetAbsolutePosition(root);
            // Moves clipRoot left by root's summed on-screen X, so the clip spans the full UI-area
            // width. ClippingUnitArea only affects the vertical extents here, and they are 0 if it
            // was never set.
            float rootPositionXWithMargin = 0 - absolutePosition.X;
            int rootPositionYWithMargin = -clippingPixelArea.Top;
            float rootSizeWidthWithMargin = DisplayMetrics.Instance.UnitToPixel(PolicyManager.Instance.UIAreaUnitSize.Width);
            float rootSizeHeightWithMargin = root.SizeHeight + clippingPixelArea.Top + clippingPixelArea.Bottom;

            ExpandClippingArea(clipRoot, viewArea, rootPositionXWithMargin, rootPositionYWithMargin, rootSizeWidthWithMargin, rootSizeHeightWithMargin);
        }

        private void ExpandClippingUIArea(ComponentBase root, ComponentBase clipRoot, ComponentBase viewArea)
        {
            Tizen.NUI.Position2D absolutePosition = GetAbsolutePosition(root);
            // Same as ScreenArea but inset by PolicyManager margins. Example: absolute X 300,
            // Margin.X 60, Margin.Y 60, UI width 1920 px gives x -240 and width 1800.
            float rootPositionXWithMargin = 0 - absolutePosition.X + PolicyManager.Instance.Margin.X;
            int rootPositionYWithMargin = -clippingPixelArea.Top;
            float rootSizeWidthWithMargin = DisplayMetrics.Instance.UnitToPixel(PolicyManager.Instance.UIAreaUnitSize.Width) - (PolicyManager.Instance.Margin.X + PolicyManager.Instance.Margin.Y);
            float rootSizeHeightWithMargin = root.SizeHeight + clippingPixelArea.Top + clippingPixelArea.Bottom;
            
            ExpandClippingArea(clipRoot, viewArea, rootPositionXWithMargin, rootPositionYWithMargin, rootSizeWidthWithMargin, rootSizeHeightWithMargin);
        }

        private void ExpandClippingScreenAreaRightOnly(ComponentBase root, ComponentBase clipRoot, ComponentBase viewArea)
        {
            Tizen.NUI.Position2D absolutePosition = GetAbsolutePosition(root);
            // The left inset matches UIArea, but the width below subtracts only Margin.X. With the
            // numbers above, that gives x -240 and width 1860.
            float rootPositionXWithMargin = 0 - absolutePosition.X + PolicyManager.Instance.Margin.X;
            int rootPositionYWithMargin = -clippingPixelArea.Top;
            float rootSizeWidthWithMargin = DisplayMetrics.Instance.UnitToPixel(PolicyManager.Instance.UIAreaUnitSize.Width) - PolicyManager.Instance.Margin.X;
            float rootSizeHeightWithMargin = root.SizeHeight + clippingPixelArea.Top + clippingPixelArea.Bottom;

            ExpandClippingArea(clipRoot, viewArea, rootPositionXWithMargin, rootPositionYWithMargin, rootSizeWidthWithMargin, rootSizeHeightWithMargin);
        }

        /// <summary>
        /// clipRoot is moved and resized, then viewArea is moved by the negated position read back
        /// from clipRoot. The content's place on screen is therefore unchanged. Example: clipRoot
        /// at (-10,-5) puts viewArea at (10,5).
        /// </summary>
        private static void ExpandClippingArea(ComponentBase clipRoot, ComponentBase viewArea, float clipRootPositionX, int clipRootPositionY, float clipRootSizeWidth, float clipRootSizeHeight)
        {
            clipRoot.PositionX = clipRootPositionX;
            clipRoot.PositionY = clipRootPositionY;
            clipRoot.SizeWidth = clipRootSizeWidth;
            clipRoot.SizeHeight = clipRootSizeHeight;

            viewArea.PositionX = - clipRoot.PositionX;
            viewArea.PositionY = - clipRoot.PositionY;

            // Clipping is switched on only after the geometry is in place, and it replaces any
            // Disabled mode set before.
            clipRoot.ClippingMode = Tizen.NUI.ClippingModeType.ClipChildren;
        }
        
        /// <summary>
        /// Walks from the view up through its parents, adding each one's PositionX and PositionY.
        /// The walk stops at the first parent that is null or is not a View. Each level is cast to
        /// int before adding, so fractions are dropped per level, not once at the end.
        /// </summary>
        private Tizen.NUI.Position2D GetAbsolutePosition(FluxView view)
        {
            Tizen.NUI.Position2D absolutePosition = new Tizen.NUI.Position2D(0, 0);
            for (Tizen.NUI.BaseComponents.View currentView = view ; currentView != null ; currentView = currentView.GetParent() as Tizen.NUI.BaseComponents.View)
            {
                absolutePosition.X += (int)currentView.PositionX;
                absolutePosition.Y += (int)currentView.PositionY;
            }
            return absolutePosition;
        }

        private Tizen.NUI.Extents clippingUnitArea = null;

        /// <summary>
        /// Starts at zero so the screen and UI-area modes work even when no unit area was ever
        /// assigned.
        /// </summary>
        private Tizen.NUI.Extents clippingPixelArea = new Tizen.NUI.Extents(0, 0, 0, 0);
    }
}
