/*
 * Adds a background band to a list layer: an image strip stacked over a dimming gradient strip,
 * plus a title and subtitle row. These widgets follow the focused tile's data and the screen
 * orientation. CreateLayerView builds the widget tree once and sizes both strips through
 * GetBGImageWidth from the orientation saved in currentPortraitMode. SetLayerProperty copies the
 * current element's title, subtitle and focused background into the widgets, then resizes
 * everything only when the orientation has changed since the last build or resize. ShowDescription
 * and HideDescription attach and detach the background frame under parentLayout, with titleVisible
 * keeping each from running twice, and OnDestroy disposes the widget fields and the animation
 * before the base teardown.
 */
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using View = Tizen.NUI.BaseComponents.View;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class DynamicNListLayerView : CommonNListLayerView
    {
        /// <summary>
        /// Returned by GetLayerType as the identifier of this layer kind.
        /// </summary>
        public static readonly string TYPE = "dynamiclist";

        //bg dim header
        Layout dynamicTitleLayout = null;
        /// <summary>
        /// Vertical container that stacks bgImageLayout above gradientLayout; ShowDescription and
        /// HideDescription detach it and re-attach it under parentLayout.
        /// </summary>
        Layout dynamicBGFrame = null;
        Layout bgImageLayout = null;
        Layout gradientLayout = null;
        Layout dynamicDescription = null;
        ImageBox gradientImagebox = null;
        ImageBox bgImagebox = null;
        Layout dynamicContentLayout = null;
        TextBox title = null;
        TextBox subtitle = null;
        TextBox description = null;
        /// <summary>
        /// True from the moment ShowDescription attaches the frame until HideDescription detaches
        /// it, so repeated show or hide calls do the attach or detach work only once.
        /// </summary>
        bool titleVisible = false;
        FluxAnimation showAnimation = null;
        /// <summary>
        /// The orientation the current sizes were built for; UpdateRotationSize compares it with
        /// CurrentState.PortraitMode and resizes only when the two differ.
        /// </summary>
        bool currentPortraitMode = false;
        /// <summary>
        /// Extra width units added to the background image strip in portrait mode only.
        /// </summary>
        readonly int portraitCropSize = 48;

        public DynamicNListLayerView(MultiLayerViewModel vm, Description description) : base(vm, description)
        {
            // The tag includes Serial and appears in SetLayerProperty's log lines.
            tag = "DynamicNList_" + Serial.ToString();
        }
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.DebugC("Alloc", 9999999, 9999999, 9999999, 9999999, 9999999, null, null, null, null, null, 9999999, 9999999, 9999999, 9999999, 9999999, "Alloc");
            return new DynamicNListLayerView(vm, description);
        }
        protected override void CreateLayerView()
        {
            using (CheckTime time = new CheckTime("CreateLayerView", "CreateLayerView"))
            {
                // Base construction runs first, and the orientation is read after it; that
                // orientation drives every size choice below.
                base.CreateLayerView();
                currentPortraitMode = CurrentState.PortraitMode;

                // GetBGImageWidth reads currentPortraitMode, so the line above must run first; it
                // overwrites both out values, including the zero initializer.
                int bgImageLayoutWidth, gradientLayoutWidth = 0;
                GetBGImageWidth(out bgImageLayoutWidth, out gradientLayoutWidth);

                dynamicBGFrame = new Layout(LayoutTypes.LINEAR_VERTICAL)
                {
                    LayoutParam = {
                        WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT,
                        HeightResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN,
                        Padding = { Left = 0, Right = 0, Top = 0, Bottom = 0 },
                        ItemGap = 0
                    }
                };
                // The layout and its image box get the same unit width, so the image fills exactly
                // the computed strip width.
                bgImageLayout = new Layout(LayoutTypes.LINEAR_HORIZONTAL)
                {
                    LayoutParam = { WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT,
                                    HeightResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN,
                                    Align = Aligns.CENTER_HORIZONTAL},
                    UnitSizeWidth = bgImageLayoutWidth
                };
                dynamicBGFrame.Add(bgImageLayout);
                bgImagebox = new ImageBox
                {
                    LayoutParam = {
                        WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT,
                        HeightResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN },
                    UnitSizeWidth = bgImageLayoutWidth,
                };
                bgImageLayout.Add(bgImagebox);
                bgImageLayout.UpdateLayout();
                gradientLayout = new Layout(LayoutTypes.LINEAR_HORIZONTAL)
                {
                    LayoutParam = {
                        WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT,
                        HeightResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN,
                        Align = Aligns.CENTER_HORIZONTAL},
                    UnitSizeWidth = gradientLayoutWidth
                };
                dynamicBGFrame.Add(gradientLayout);
                // The gradient strip uses a fixed dim image, and its width comes from
                // GetBGImageWidth like the image strip's.
                gradientImagebox = new ImageBox
                {
                    LayoutParam = {
                        WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT,
                        HeightResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN },
                    UnitSizeWidth = gradientLayoutWidth,
                    ResourceUrl = VPGUIConfig.DYNAMIC_DIM_IMAGE
                };
                gradientLayout.Add(gradientImagebox);

                // Portrait uses height 20, top padding 6→4 and gap 3→1 compared with landscape
                // (29, 6, 3). UpdateRotationSize repeats the same values, so a change here must
                // also be made there.
                dynamicTitleLayout = new Layout(LayoutTypes.LINEAR_HORIZONTAL)
                {
                    LayoutParam = {
                        WidthResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN,
                        Padding = { Right = 0, Top = (currentPortraitMode ? 4 : 6), Bottom = 0 },
                        ItemGap = (currentPortraitMode ? 1 : 3) },
                    UnitSizeHeight = currentPortraitMode ? 20 : 29
                };
                // The row goes into titleLayout rather than dynamicBGFrame, so it shows, hides and
                // fades together with titleLayout.
                titleLayout.Add(dynamicTitleLayout);
                {
                    // Point size T32 in portrait and T44 in landscape, mirrored in
                    // UpdateRotationSize.
                    title = new TextBox("C_TextBoxSingleLine_01")
                    {
                        Text = "Description Title",
                        PointSize = (currentPortraitMode ? Constant.T32 : Constant.T44),
                        TextWeight = "QuavilorOneUI_600",
                        Name = "RowTitle",
                        ThemeTextColorChip = "CC_Basic1100",
                        HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin,
                        VerticalAlign = Tizen.NUI.VerticalAlignment.Center,
                        OverflowOption = 4,
                        UnitSize = new UnitSize(113, 8),
                    };
                    dynamicTitleLayout.Add(title);
                }
                {
                    // Point size T20 in portrait and T28 in landscape, also mirrored in
                    // UpdateRotationSize.
                    subtitle = new TextBox("C_TextBoxMultiLine_01")
                    {
                        Text = "Dynamic Row Body Text Area Dynamic Row Body Text Area Dynamic Row Body Text Area Dynamic Row",
                        PointSize = (currentPortraitMode ? Constant.T20 : Constant.T28),
                        TextWeight = "QuavilorOneUI_500",
                        Name = "BodyTitle",
                        ThemeTextColorChip = "CC_Basic1100",
                        HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin,
                        VerticalAlign = Tizen.NUI.VerticalAlignment.Center,
                        OverflowOption = 4,
                        UnitSize = new UnitSize(113, 12),
                    };
                    dynamicTitleLayout.Add(subtitle);
                }
                // Lays out the new frame and then the base background, so sizes are settled before
                // anything is shown.
                dynamicBGFrame.UpdateLayout();
                layerBg.UpdateLayout();
            }
        }

        public override void SetLayerProperty(Tile parentTile)
        {
            // Logs the tag and a description of the view model's data list before any work is
            // done.
            FSLogger.DebugC("%s1.SetBackground data=%s2", 9999999, 9999999, 9999999, 9999999, 9999999, tag, TileUtils.Describe(vm.GetDataList()), null, null, null, 9999999, 9999999, 9999999, 9999999, 9999999, "SetLayerProperty");
            // A null tile returns early, so even the base property update is skipped.
            if (parentTile == null) { return; }
            base.SetLayerProperty(parentTile);
            UpdateProperty(parentTile);
            FSLogger.DebugC("%s1.SetBackground done", 9999999, 9999999, 9999999, 9999999, 9999999, tag, null, null, null, null, 9999999, 9999999, 9999999, 9999999, 9999999, "SetLayerProperty");
        }
        void UpdateProperty(Tile parentTile)
        {
            // With no current element, the text, image and orientation check all keep their
            // previous state, because the return comes before UpdateRotationSize.
            if (parentTile.CurrentElement == null)
            {
                return;
            }

            // Each property is written only when it differs, so an unchanged tile leaves the
            // widgets untouched.
            if (title.Text != parentTile.CurrentElement.Title)
            {
                title.Text = parentTile.CurrentElement.Title;
            }
            if (subtitle.Text != parentTile.CurrentElement.Subtitle)
            {
                subtitle.Text = parentTile.CurrentElement.Subtitle;
            }
            if (bgImagebox.ResourceUrl != parentTile.CurrentElement.FocusedBackground)
            {
                bgImagebox.ResourceUrl = parentTile.CurrentElement.FocusedBackground;
            }
            UpdateRotationSize();
        }

        void UpdateRotationSize()
        {
            // Example: the view is built in landscape and then rotated. The stored false differs
            // from the current true, so everything below is resized. If the orientation has not
            // changed, nothing happens.
            if (currentPortraitMode != CurrentState.PortraitMode)
            {
                // This is updated before GetBGImageWidth runs, because that method reads it to
                // pick the portrait or landscape widths.
                currentPortraitMode = CurrentState.PortraitMode;

                int bgImageLayoutWidth, gradientLayoutWidth = 0;
                GetBGImageWidth(out bgImageLayoutWidth, out gradientLayoutWidth);

                bgImageLayout.UnitSizeWidth = bgImageLayoutWidth;
                gradientLayout.UnitSizeWidth = gradientLayoutWidth;
                bgImagebox.UnitSizeWidth = bgImageLayoutWidth;
                gradientImagebox.UnitSizeWidth = gradientLayoutWidth;

                // These are the same portrait and landscape values used in CreateLayerView,
                // applied to the existing title row.
                dynamicTitleLayout.UnitSizeHeight = currentPortraitMode ? 20 : 29;
                dynamicTitleLayout.LayoutParam.Padding.Top = currentPortraitMode ? 4 : 6;
                dynamicTitleLayout.LayoutParam.ItemGap = currentPortraitMode ? 1 : 3;
                dynamicTitleLayout.UpdateLayout();

                title.PointSize = (currentPortraitMode ? Constant.T32 : Constant.T44);
                title.UpdateLayout();

                subtitle.PointSize = (currentPortraitMode ? Constant.T20 : Constant.T28);
                subtitle.UpdateLayout();

                // The layout passes run from the inner frame outward; parentLayout may be null
                // here, in which case its pass is skipped.
                dynamicBGFrame.UpdateLayout();
                layerBg.UpdateLayout();
                parentLayout?.UpdateLayout();
            }
        }
        /// <summary>
        /// Example with window width 200 and folded sidebar width 20: landscape gives an image
        /// strip of 180 and a gradient of 144; portrait gives 200 − 20 + 48 = 228 and a gradient of
        /// 100.
        /// </summary>
        void GetBGImageWidth(out int bgImageLayoutWidth, out int gradientLayoutWidth)
        {
            bgImageLayoutWidth = 0;
            gradientLayoutWidth = 0;
            UnitSize unitwindowSize = VPGUIConfig.WINDOW_SIZE;
            if (currentPortraitMode)
            {
                bgImageLayoutWidth = unitwindowSize.Width - VPGUIConfig.SIDEBAR_FOLDED_WIDTH + portraitCropSize;
                gradientLayoutWidth = 100;
            }
            else
            {
                bgImageLayoutWidth = unitwindowSize.Width - VPGUIConfig.SIDEBAR_FOLDED_WIDTH;
                gradientLayoutWidth = 144;
            }
        }
        protected override void HideDescription(bool withAni = true)
        {
            if (titleVisible)
            {
                // The stop comes before the opacity reset below, because StopFinal makes a stopped
                // animation jump its targets to their end opacity of 1.
                showAnimation?.Stop();
                dynamicBGFrame.Unparent();
                titleLayout?.Hide();
                titleVisible = false;
                // Zeroing opacity here makes the next ShowAnimation fade in from fully
                // transparent.
                dynamicBGFrame.Opacity = 0.0f;
                if (titleLayout != null)
                {
                    titleLayout.Opacity = 0.0f;
                }
            }
            // The base hide runs whether or not this layer's own frame was visible.
            base.HideDescription(withAni);
        }
        protected override void ShowDescription(bool withAni = true)
        {
            // This is skipped when dynamicTitleLayout is null (before CreateLayerView or after
            // OnDestroy) or when the description type is "off"; the base show still runs in both
            // cases.
            if (dynamicTitleLayout != null && StyleData.DescriptionType != "off")
            {
                if (!titleVisible)
                {
                    // Unparent clears any earlier attachment before Add, and LowerToBottom places
                    // the frame beneath its siblings so it sits behind the row's content.
                    dynamicBGFrame.Unparent();
                    parentLayout.Add(dynamicBGFrame);
                    parentLayout.UpdateLayout();
                    dynamicBGFrame.LowerToBottom();
                    ShowAnimation();
                    titleLayout.Show();
                    titleVisible = true;
                }
                // Runs on every call, even when the frame is already visible.
                titleLayout.UpdateLayout();
            }

            base.ShowDescription(withAni);
        }
        void ShowAnimation()
        {
            // The animation is built on the first call and reused afterwards; later calls only
            // stop it and replay it. Its targets stay fixed to the widgets that existed when it
            // was created.
            showAnimation?.Stop();
            if (showAnimation == null)
            {
                showAnimation = new FluxAnimation(1000)
                {
                    EndAction = Animation.EndActions.StopFinal
                };
                // Over 1000 ms the frame fades with no alpha function given, while titleLayout
                // uses the configured FLUX alpha function.
                showAnimation.AnimateTo(dynamicBGFrame, "Opacity", 1.0f, 0, 1000, null);
                showAnimation.AnimateTo(titleLayout, "Opacity", 1.0f, 0, 1000, VPGUIConfig.ALPHAFUNCTION_FLUX_BASIC);
            }
            showAnimation.Play();
        }
        public override void OnDestroy()
        {
            // Each field is disposed and cleared, and the animation uses the matching helper; the
            // base teardown runs last.
            EraseUtil.DisposeAndErase(ref dynamicTitleLayout);
            EraseUtil.DisposeAndErase(ref dynamicBGFrame);
            EraseUtil.DisposeAndErase(ref bgImageLayout);
            EraseUtil.DisposeAndErase(ref gradientLayout);
            EraseUtil.DisposeAndErase(ref gradientImagebox);
            EraseUtil.DisposeAndErase(ref bgImagebox);
            EraseUtil.DisposeAndErase(ref dynamicDescription);
            EraseUtil.DisposeAndErase(ref dynamicContentLayout);
            EraseUtil.DisposeAndErase(ref title);
            EraseUtil.DisposeAndErase(ref subtitle);
            EraseUtil.DisposeAndErase(ref description);
            EraseUtil.DisposeAndEraseAni(ref showAnimation);
            base.OnDestroy();
        }
        internal override string GetLayerType()
        {
            // Returns TYPE, which identifies this layer kind.
            return TYPE;
        }
    }
}
