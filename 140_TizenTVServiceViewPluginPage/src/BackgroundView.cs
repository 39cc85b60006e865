/*
 * Builds and manages a page background tree under a parent Layout. The tree has a full-frame
 * layout holding a colored background frame with an optional bottom band and gradient strip, plus
 * a column holding a lighting image and an on-demand dim overlay. The constructor creates the tree
 * once, and UpdateBackgroundColor, UpdateSize, SetDim and SetBGOpacity then change parts of it in
 * place. UpdateBackgroundColor reads the orientation tracked by UpdateSize to decide whether a
 * bottom image resource applies. Show and Hide toggle visibility and lighting playback, and
 * Destroy disposes the tree.
 */
using Newtonsoft.Json;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;

using static Tizen.TV.Service.CoBA.Common.LogTagName;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// BackgroundView
    /// </summary>
    internal class BackgroundView
    {
        /// <summary>
        /// BackgroundExtension
        /// </summary>
        internal class BackgroundExtension
        {
            /// <summary>
            /// Filled from a tile's UI extension. Every value defaults to an empty string, which
            /// the code treats the same as a missing value.
            /// </summary>
            public string lighting_url { get; set; } = "";
            public string lighting_url_portrait { get; set; } = "";
            public string bg_colorchip { get; set; } = "";
            public string bg_bottom_colorchip { get; set; } = "";
            public string bg_bottom_resource { get; set; } = "";
            public string menu_colorchip { get; set; } = "";
            public string bg_gradient_url { get; set; } = "";
        }

        /// <summary>
        /// parentLayout
        /// </summary>
        private Layout parentLayout = null;

        /// <summary>
        /// contentBGLayout
        /// </summary>
        private Layout contentBGLayout = null;

        /// <summary>
        /// fullFrameLayout
        /// </summary>
        private Layout fullFrameLayout = null;

        /// <summary>
        /// lightingView
        /// </summary>
        private LightingImageBox lighting = null;
        /// <summary>
        /// bgFrame
        /// </summary>
        private Layout bgFrame = null;

        /// <summary>
        /// dimLayout
        /// </summary>
        private Layout dimLayout = null;

        /// <summary>
        /// bgLayout
        /// </summary>
        private Layout bgLayout = null;

        /// <summary>
        /// bgBottomLayout
        /// </summary>
        private Layout bottomBgLayout = null;

        /// <summary>
        /// bottomGradientLayout
        /// </summary>
        private Layout gradientLayout = null;

        /// <summary>
        /// bottomGradient
        /// </summary>
        private ImageBox bottomGradient = null;

        /// <summary>
        /// currentPortraitMode
        /// </summary>
        private bool currentPortraitMode = false;

        /// <summary>
        /// BackgroundView
        /// </summary>
        /// <param name="parentObj"></param>
        /// <param name="extension"></param>
        internal BackgroundView(object parentObj, BackgroundExtension extension)
        {
            // Only a Layout parent is accepted; any other object, or null, logs an error and
            // leaves every child field null.
            parentLayout = parentObj as Layout;

            if (parentLayout == null)
            {
                FSLogger.ErrorC("parentObj should be exist!", D_CHANGECONTEXT, D_PROCESSINFO, D_REASONCODE);
                return;
            }

            // Add full frame layout
            fullFrameLayout = new Layout(LayoutTypes.Horizontal)
            {
                Name = "fullFrameLayout"
            };
            // Copies the parent's size at construction; UpdateSize copies it again after a later
            // orientation change.
            fullFrameLayout.UnitSize = parentLayout.UnitSize;
            fullFrameLayout.LayoutParam.Rearrange = RearrangeRules.WrapContent;
            fullFrameLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            fullFrameLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            fullFrameLayout.LayoutParam.ItemGap = 0;
            parentLayout.Add(fullFrameLayout);
            // Lowered so the background sits beneath the parent's other children.
            fullFrameLayout.LowerToBottom();

            bgFrame = new Layout(LayoutTypes.Horizontal)
            {
                Name = "PageBgFrame"
            };
            bgFrame.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToParent;
            bgFrame.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            bgFrame.LayoutParam.ItemGap = 0;
            fullFrameLayout.Add(bgFrame);

            bgLayout = new Layout()
            {
                Name = "PageBgLayout"
            };
            bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            bgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            bgLayout.LayoutParam.ItemGap = 0;
            bgLayout.LayoutParam.Padding.All = 0;
            bgLayout.LayoutParam.ItemGap = 0;
            bgLayout.LowerToBottom();

            if (!string.IsNullOrEmpty(extension?.bg_colorchip))
            {
                // An unknown chip name falls back to CC_BG1198, and an empty bg_colorchip leaves
                // the theme color unset.
                bgLayout.ThemeBackgroundColorChip = ColorChipTable.Instance.ExistColorChip(extension.bg_colorchip)
                                                       ? extension.bg_colorchip
                                                       : "CC_BG1198";
            }
            bgFrame.Add(bgLayout);

            gradientLayout = new Layout();
            gradientLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            gradientLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            gradientLayout.LayoutParam.ItemGap = 0;
            // Initial top gap above the bottom band; after an orientation change, UpdateSize
            // replaces it with 0 in portrait or 46 in landscape.
            gradientLayout.LayoutParam.Padding.Top = 42;
            bgLayout.Add(gradientLayout);

            bottomGradient = new ImageBox();
            bottomGradient.UnitSizeHeight = 14;
            bottomGradient.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            bottomGradient.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            gradientLayout.Add(bottomGradient);

            bottomBgLayout = new Layout()
            {
                Name = "PageBottomBgLayout"
            };
            bottomBgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToParent;
            bottomBgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            gradientLayout.Add(bottomBgLayout);

            contentBGLayout = new Layout(LayoutTypes.Vertical)
            {
                Name = "contentBGLayout"
            };
            contentBGLayout.UnitSize = parentLayout.UnitSize;
            contentBGLayout.LayoutParam.Rearrange = RearrangeRules.WrapContent;
            contentBGLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            contentBGLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            contentBGLayout.LayoutParam.ItemGap = 0;
            contentBGLayout.LayoutParam.Align = Aligns.Left;
            fullFrameLayout.Add(contentBGLayout);

            lighting = new LightingImageBox()
            {
                Name = "lightingFrameImage"
            };
            lighting.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            lighting.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            contentBGLayout.Add(lighting);

            // currentPortraitMode is still false here, so lighting starts in landscape; the
            // UpdateSize call below switches it if the device is already in portrait.
            lighting.Init(extension?.lighting_url, extension?.lighting_url_portrait, currentPortraitMode);

            parentLayout.UpdateLayout();
            UpdateSize(true);

            UpdateBackgroundColor(extension);
        }

        /// <summary>
        /// UpdateBackgroundColor
        /// </summary>
        internal void UpdateBackgroundColor(BackgroundExtension extension)
        {
            // Three cases decide the bottom band: an image resource (landscape only), a bottom
            // color chip whose color differs from the main background, or nothing. Only the
            // color-chip case turns on the gradient strip.
            bool isBgResourceBottom = false;
            if (!string.IsNullOrEmpty(extension?.bg_bottom_resource) && !currentPortraitMode)
            {
                isBgResourceBottom = false;
                // The image is reassigned only when it changes, so repeated calls with the same
                // extension do not reload it.
                if (bottomBgLayout.BackgroundImage != extension.bg_bottom_resource)
                {
                    bottomBgLayout.ClearBackground();
                    bottomBgLayout.ThemeBackgroundColorChip = null;
                    bottomBgLayout.BackgroundImage = extension.bg_bottom_resource;
                }
            }
            else if (!string.IsNullOrEmpty(extension?.bg_colorchip) && !string.IsNullOrEmpty(extension?.bg_bottom_colorchip) &&
                !ColorChipTable.Instance.GetColor(extension.bg_colorchip).EqualTo(ColorChipTable.Instance.GetColor(extension.bg_bottom_colorchip)))
            {
                // Resolved colors are compared, not chip names, so two different chips with the
                // same color fall through to the clearing branch. Two chips with distinct colors
                // reach this branch and switch the gradient on.
                isBgResourceBottom = true;
                if (bottomBgLayout.ThemeBackgroundColorChip != extension.bg_bottom_colorchip)
                {
                    bottomBgLayout.ClearBackground();
                    bottomBgLayout.BackgroundImage = null;
                    bottomBgLayout.ThemeBackgroundColorChip = ColorChipTable.Instance.ExistColorChip(extension.bg_bottom_colorchip)
                                                       ? extension.bg_bottom_colorchip
                                                       : "CC_BG1198";
                }
            }
            else
            {
                // Clears both the image and the color so that no earlier background stays on the
                // band.
                bottomBgLayout.ClearBackground();
                bottomBgLayout.ThemeBackgroundColorChip = null;
                bottomBgLayout.BackgroundImage = null;
            }

            if (isBgResourceBottom)
            {
                // An empty bg_gradient_url falls back to the shared TOPBANNER_BOTTOM_GRADIENT
                // resource.
                bottomGradient.ResourceUrl = string.IsNullOrEmpty(extension?.bg_gradient_url) ? VPGUIConfig.TOPBANNER_BOTTOM_GRADIENT : extension.bg_gradient_url;
            }
            else
            {
                bottomGradient.ResourceUrl = null;
            }
        }

        /// <summary>
        /// UpdateSize
        /// </summary>
        /// <param name="onShow"></param>
        private void UpdateSize(bool onShow = true)
        {
            // Acts only when the orientation differs from the last one seen, so repeated calls in
            // the same orientation do nothing.
            if (currentPortraitMode != CurrentState.PortraitMode)
            {
                if (!onShow)
                {
                    // When the call comes from a rotation rather than from showing the view, the
                    // frame takes the parent's current size.
                    fullFrameLayout.UnitSize = parentLayout.UnitSize;
                }
                currentPortraitMode = CurrentState.PortraitMode;
                lighting.SetLightingResource(currentPortraitMode);

                if (gradientLayout == null)
                {
                    fullFrameLayout.UpdateLayout();
                    return;
                }

                if (currentPortraitMode)
                {
                    // Portrait hides the gradient strip and removes the top gap; landscape shows
                    // the strip and restores a 46-unit gap.
                    bottomGradient.Hide();
                    gradientLayout.LayoutParam.Padding.Top = 0;
                }
                else
                {
                    bottomGradient.Show();
                    gradientLayout.LayoutParam.Padding.Top = 46;
                }
                fullFrameLayout.UpdateLayout();
            }
        }

        /// <summary>
        /// UpdateLayout
        /// </summary>
        internal void UpdateLayout()
        {
            // Refreshes the outer frame and then the lighting column, which sits inside it.
            fullFrameLayout.UpdateLayout();
            contentBGLayout.UpdateLayout();
        }

        /// <summary>
        /// Show
        /// </summary>
        internal void Show()
        {
            // Orientation is checked first, so a rotation that happened while the view was hidden
            // is applied before it appears.
            UpdateSize(true);
            fullFrameLayout.Show();
            lighting.Play();
        }

        /// <summary>
        /// Hide
        /// </summary>
        internal void Hide()
        {
            fullFrameLayout.Hide();
            // Lighting playback stops while the view is hidden; Show starts it again.
            lighting.Stop();
        }

        /// <summary>
        /// Destroy
        /// </summary>
        internal void Destroy()
        {
            // Each element goes to DisposeAndErase before the layouts that contain it, with the
            // root fullFrameLayout last.
            EraseUtil.DisposeAndErase(ref bottomGradient);
            EraseUtil.DisposeAndErase(ref gradientLayout);
            EraseUtil.DisposeAndErase(ref bottomBgLayout);
            EraseUtil.DisposeAndErase(ref bgLayout);
            EraseUtil.DisposeAndErase(ref bgFrame);
            EraseUtil.DisposeAndErase(ref lighting);
            EraseUtil.DisposeAndErase(ref dimLayout);
            EraseUtil.DisposeAndErase(ref contentBGLayout);
            EraseUtil.DisposeAndErase(ref fullFrameLayout); ;
        }

        /// <summary>
        /// GetBGFrame
        /// </summary>
        /// <returns></returns>
        internal Layout GetBGFrame()
        {
            // Hands out the frame that carries the main background color, as the live Layout
            // instance.
            return bgFrame;
        }

        /// <summary>
        /// OnAngleChanged
        /// </summary>
        /// <param name="onShow"></param>
        internal void OnAngleChanged(bool onShow)
        {
            UpdateSize(onShow);
        }
        internal void SetBGOpacity(float opacity)
        {
            // Opacity set on gradientLayout also applies to its children, the gradient strip and
            // the bottom band, but not to bgLayout's own color.
            if (gradientLayout != null)
            {
                gradientLayout.Opacity = opacity;
            }
        }
        internal void SetDim(bool isDim)
        {
            if (isDim)
            {
                // The overlay is created once and only while the lighting view exists; another
                // call with true keeps the existing overlay.
                if (dimLayout == null && lighting != null)
                {
                    dimLayout = new Layout(LayoutTypes.Horizontal)
                    {
                        ThemeBackgroundColorChip = "CC_Dim50"
                    };
                    dimLayout.UnitSize = lighting.UnitSize;
                    dimLayout.PositionUsesPivotPoint = true;
                    dimLayout.ParentOrigin = ParentOrigin.Center;
                    dimLayout.PivotPoint = PivotPoint.Center;
                    dimLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
                    dimLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
                    // Touch and gesture events are not dispatched to the overlay.
                    dimLayout.DispatchTouchEvents = false;
                    dimLayout.DispatchGestureEvents = false;

                    lighting.Add(dimLayout);
                    // Raised above lighting's other children so that it covers the image.
                    dimLayout.RaiseToTop();
                    dimLayout.UpdateLayout();
                }
            }
            else
            {
                // A call with false erases the overlay, and the next call with true builds a new
                // one.
                EraseUtil.DisposeAndErase(ref dimLayout);
            }
        }
    }
}
