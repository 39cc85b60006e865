/*
 * Draws a shadow strip along one edge of its parent container, as a single image child inside this
 * component. The constructor builds the image with no size, anchor or image source. SetType, run
 * from the typed constructor or the Type setter, places both the component and the image on the
 * chosen edge. Left and Right give a fixed width of 2 units and full parent height. Top and Bottom
 * give a fixed height of 2 units and full parent width. The image child is destroyed only on
 * explicit disposal.
 */
using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.TV.UIFW.UIConfig;
using System;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Scroll Shadow Component
    /// Show the "Shadow" in the left, right, top, and bottom of the Container.
    /// First of all, parent container should have Scroll default size.
    /// </summary>
    internal class ScrollShadow : ComponentBase
    {
        /// <summary>
        /// To set & get the ScrollShadow Component Type
        /// </summary>
        public enum Types
        {
            /// <summary>
            /// Each value names the container edge the shadow sits on; SetType maps it to anchor
            /// points and an image file.
            /// </summary>
            Left,
            Right,
            Top,
            Bottom,
        }
        /// <summary>
        /// Created in Initialize, sized and anchored in SetType, and destroyed on explicit
        /// disposal.
        /// </summary>
        private ImageView shadowImage;

        /// <summary>
        /// Null until a type arrives through the constructor or the Type setter; being nullable
        /// lets the setter tell a first assignment from a repeat.
        /// </summary>
        private Types? type = null;

        /// <summary>
        /// Create a ScrollShadow Instance.
        /// </summary>
        public ScrollShadow()
        {
            Initialize();
        }

        /// <summary>
        /// Create a ScrollShadow Instance.
        /// </summary>
        /// <param name="type"> Scroll Shadow Direction </param>
        public ScrollShadow(Types type)
        {
            Initialize();
            SetType(type);
        }

        public Types Type {
            get
            {
                // Throws InvalidOperationException if no type has been set yet, as on an instance
                // from the parameterless constructor.
                return type.Value;
            }

            set
            {
                // While type is still null this comparison is false, so the first assignment
                // always reaches SetType; assigning the current type again does nothing.
                if ( type == value)
                {
                    return;
                }

                SetType(value);
            }
        }

#region Private Methods
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            // Once disposed is set, further calls return here and DestroyView is not run again.
            if (disposed) {
                return;
            }

            // Only explicit disposal destroys the image child; other dispose types go straight to
            // the base class.
            if (type == DisposeTypes.Explicit)
            {
                DestroyUtility.DestroyView(ref shadowImage);
            }

            base.Dispose(type);
        }

        private void Initialize()
        {
            // Has no size, anchor or image here; SetType supplies all of them.
            shadowImage = new ImageView()
            {
                Name = "ShadowImage"
            };

            Add(shadowImage);
        }

        private void SetType(Types type)
        {
            this.type = type;

            if (type == Types.Left)
            {
                // The image width is set in pixels through UnitToPixel, while the component takes
                // the same 2 units through UnitSizeWidth, so the two widths match.
                shadowImage.SizeWidth = DisplayMetrics.Instance.UnitToPixel(2);
                shadowImage.HeightResizePolicy = ResizePolicyType.FillToParent;
                shadowImage.PivotPoint = PivotPoint.CenterLeft;
                shadowImage.ParentOrigin = ParentOrigin.CenterLeft;
                shadowImage.PositionUsesPivotPoint = true;
                shadowImage.ResourceUrl = ResourceUtility.GetCommonResourcePath("i_img_scrollshadow_left.9.webp");
                // Pinning the component to the parent's top-left corner, with the image on its
                // CenterLeft, puts the strip on the container's left edge.
                this.PivotPoint = PivotPoint.TopLeft;
                this.ParentOrigin = ParentOrigin.TopLeft;
                this.PositionUsesPivotPoint = true;
                this.UnitSizeWidth = 2;
                this.HeightResizePolicy = ResizePolicyType.FillToParent;
            }
            else if (type == Types.Right)
            {
                shadowImage.SizeWidth = DisplayMetrics.Instance.UnitToPixel(2);
                shadowImage.HeightResizePolicy = ResizePolicyType.FillToParent;
                shadowImage.PivotPoint = PivotPoint.CenterRight;
                shadowImage.ParentOrigin = ParentOrigin.CenterRight;
                shadowImage.PositionUsesPivotPoint = true;
                shadowImage.ResourceUrl = ResourceUtility.GetCommonResourcePath("i_img_scrollshadow_right.9.webp");
                // TopRight anchoring with PositionUsesPivotPoint keeps the component on the
                // container's right edge whatever the parent width.
                this.PivotPoint = PivotPoint.TopRight;
                this.ParentOrigin = ParentOrigin.TopRight;
                this.PositionUsesPivotPoint = true;
                this.UnitSizeWidth = 2;
                this.HeightResizePolicy = ResizePolicyType.FillToParent;
            }
            else if (type == Types.Top)
            {
                shadowImage.SizeHeight = DisplayMetrics.Instance.UnitToPixel(2);
                shadowImage.WidthResizePolicy = ResizePolicyType.FillToParent;
                shadowImage.PivotPoint = PivotPoint.TopCenter;
                shadowImage.ParentOrigin = ParentOrigin.TopCenter;
                shadowImage.PositionUsesPivotPoint = true;
                shadowImage.ResourceUrl = ResourceUtility.GetCommonResourcePath("i_img_scrollshadow_top.9.webp");
                this.PivotPoint = PivotPoint.TopLeft;
                this.ParentOrigin = ParentOrigin.TopLeft;
                this.PositionUsesPivotPoint = true;
                this.WidthResizePolicy = ResizePolicyType.FillToParent;
                this.UnitSizeHeight = 2;
            }
            else if (type == Types.Bottom)
            {
                shadowImage.SizeHeight = DisplayMetrics.Instance.UnitToPixel(2);
                shadowImage.WidthResizePolicy = ResizePolicyType.FillToParent;
                shadowImage.PivotPoint = PivotPoint.BottomCenter;
                shadowImage.ParentOrigin = ParentOrigin.BottomCenter;
                shadowImage.PositionUsesPivotPoint = true;
                shadowImage.ResourceUrl = ResourceUtility.GetCommonResourcePath("i_img_scrollshadow_bottom.9.webp");
                // BottomLeft anchoring with full parent width lays the strip along the container's
                // bottom edge.
                this.PivotPoint = PivotPoint.BottomLeft;
                this.ParentOrigin = ParentOrigin.BottomLeft;
                this.PositionUsesPivotPoint = true;
                this.WidthResizePolicy = ResizePolicyType.FillToParent;
                this.UnitSizeHeight = 2;
            }
        }
#endregion Private Methods
    } // class ScrollShadow
} // namespace Tizen.TV.FLUX.Component
