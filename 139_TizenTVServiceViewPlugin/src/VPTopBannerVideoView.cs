/*
 * Builds and refreshes a banner tile with a video on the left and an info column on the right,
 * holding a logo, a title, two subtitles, a progress bar and an optional text button. Create
 * builds the widget tree once and then calls UpdateSize and UpdateView to size and fill it. Update
 * later reruns UpdateView with fresh entity data. UpdateSize keeps the last applied orientation in
 * currentPortraitMode and resizes only when PortraitMode differs from it, or when forced. Focus
 * changes pass focus to the button and title, and Destroy releases the widgets before the layouts
 * that contain them, then calls the base class.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Constants;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// media and progressBar, used throughout, are not declared in this class and are inherited
    /// from VPVideoView.
    /// </summary>
    internal class VPTopBannerVideoView : VPVideoView
    {
        /// <summary>
        /// Class ID that Alloc passes to the constructor, so every instance created by the factory
        /// has this same ID.
        /// </summary>
        public static readonly string CLASS_ID = "TopBannerVideoView";

        // Nui
        private Layout bgLayout = null;
        /// <summary>
        /// Container tree: bgLayout holds leftLayout (video and gradients) and rightLayout (info
        /// column). topInfoLayout and bottomInfoLayout sit in rightLayout, subLayout sits in
        /// topInfoLayout, and progressBarlayout sits in bottomInfoLayout.
        /// </summary>
        private Layout rightLayout = null;
        private Layout leftLayout = null;
        private Layout topInfoLayout = null;
        private Layout bottomInfoLayout = null;
        private Layout progressBarlayout = null;
        private Layout subLayout = null;

        // data
        private ImageBox logo = null;
        private TextBox title = null;
        private TextBox subtitle1 = null;
        private TextBox subtitle2 = null;
        private ButtonBasicText button = null;
        /// <summary>
        /// Orientation last applied by UpdateSize. It is compared with PortraitMode to skip
        /// resizing when nothing changed, and UnfocusedUnitSize reads it too.
        /// </summary>
        private bool currentPortraitMode = false;
        private Layout bottomGradientLayout = null;
        private ImageBox bottomGradient = null;
        private Layout rightGradientLayout = null;
        private ImageBox rightGradient = null;
        /// <summary>
        /// Recomputed by each UpdateView from whether the extension data carries button text.
        /// </summary>
        private bool needShowButton = true;
        /// <summary>
        /// Tile heights in layout units for landscape and portrait. The matching widths, 228 and
        /// 123, are written inline wherever these are used.
        /// </summary>
        private readonly int viewHeight = 56;
        private readonly int viewHeight_Portrait = 31;

        /// <summary>
        /// Text returned by Doxygen(), naming the data items the plugin reads; btn_text comes from
        /// the video extension.
        /// </summary>
        public static readonly string DOXYGEN =
@"This ViewPlugin is used to display preview for setup(ex: SmartThings setup).
@Required Item : unfocused_bg_icon, title, subtitle
@Extension : btn_text";

        public VPTopBannerVideoView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            // Prefixes the log tag so every log line from this view is marked as the banner
            // variant.
            label = "Banner" + label;
            FSLogger.DebugC($"[{label}]");
            // Kept for UpdateView, which resolves the title icon to a local file path through it.
            rmInstance = ResourceManager.GetInstance();
        }

        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC($"Alloc : {instanceId} {CLASS_ID}");
            return new VPTopBannerVideoView(parent, CLASS_ID, instanceId);
        }

        #region implement VPView or VPVideoView
        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC($"[{label}] : {ClassID} - {InstanceID}");
            // base.Create runs before the tree is built, because media, which is added to
            // leftLayout below, is inherited and is not created here.
            base.Create(myView, entity);

            UpdateByRotation = true;

            // Root row. leftLayout and rightLayout sit side by side with no gap, and the widths
            // UpdateSize gives them add up to this layout's width.
            bgLayout = new Layout(LayoutTypes.Horizontal) {
                Name = "TopBannerLayout"
            };
            bgLayout.LayoutParam.ItemGap = 0;
            bgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            myView.Add(bgLayout);

            // Holds the media followed by the two gradient layers. All three fill this layout, so
            // the gradients cover the same area as the video.
            leftLayout = new Layout(LayoutTypes.Stack) {
                Name = "leftLayout"
            };
            leftLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            leftLayout.LayoutParam.Align = Aligns.Left;
            leftLayout.LayoutParam.ItemGap = 0;
            bgLayout.Add(leftLayout);

            media.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            media.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            leftLayout.Add(media);

            // [Right Stack]
            rightLayout = new Layout(LayoutTypes.Free) {
                Name = "rightLayout"
            };
            rightLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            rightLayout.LayoutParam.Align = Aligns.Left;
            rightLayout.LayoutParam.ItemGap = 0;
            bgLayout.Add(rightLayout);

            // Top block: logo, title and subtitle row. Bottom block: progress bar and button.
            // Their sizes, padding and gaps come from UpdateSize.
            topInfoLayout = new Layout(LayoutTypes.Free);
            topInfoLayout.LayoutParam.Align = Aligns.CenterVertical;
            rightLayout.Add(topInfoLayout);

            bottomInfoLayout = new Layout(LayoutTypes.Free);
            bottomInfoLayout.LayoutParam.Align = Aligns.CenterVertical;
            rightLayout.Add(bottomInfoLayout);

            logo = new ImageBox();
            // Like every widget in this view, the logo has Touch and Tap input turned off.
            logo.InputEnabler["Touch"] = false;
            logo.InputEnabler["Tap"] = false;
            topInfoLayout.Add(logo);

            // Starts at T44, the landscape size; UpdateSize switches it to T32 in portrait.
            // Marquee overflow scrolls a long title instead of cutting it off.
            title = new TextBox("C_TextBoxSingleLine_01") {
                ThemeTextColorChip = "CC_Basic1100",
                PointSize = Constant.T44,
                TextWeight = "QuavilorOneUI_600",
                OverflowOption = OverflowOption.Marquee,
                HorizontalAlign = HorizontalAlignment.Begin
            };
            title.InputEnabler["Touch"] = false;
            title.InputEnabler["Tap"] = false;
            topInfoLayout.Add(title);

            // Row of the two subtitles with a 2-unit gap. In landscape 8 + 2 + 77 = 87, and in
            // portrait 6 + 2 + 48 = 56, which matches the subLayout widths set in UpdateSize.
            subLayout = new Layout(LayoutTypes.Horizontal);
            subLayout.LayoutParam.ItemGap = 2;
            topInfoLayout.Add(subLayout);

            subtitle1 = new TextBox("C_TextBoxSingleLine_01") {
                ThemeTextColorChip = "CC_Basic170",
                PointSize = Constant.T20,
                TextWeight = "QuavilorOneUI_500",
                HorizontalAlign = HorizontalAlignment.Begin
            };
            subtitle1.InputEnabler["Touch"] = false;
            subtitle1.InputEnabler["Tap"] = false;
            subLayout.Add(subtitle1);

            subtitle2 = new TextBox("C_TextBoxSingleLine_01") {
                ThemeTextColorChip = "CC_Basic1100",
                PointSize = Constant.T20,
                TextWeight = "QuavilorOneUI_700",
                HorizontalAlign = HorizontalAlignment.Begin
            };
            subtitle2.InputEnabler["Touch"] = false;
            subtitle2.InputEnabler["Tap"] = false;
            subLayout.Add(subtitle2);

            progressBarlayout = new Layout(LayoutTypes.Free);
            progressBarlayout.LayoutParam.Align = Aligns.Left;
            bottomInfoLayout.Add(progressBarlayout);

            // The bar spans 0 to 100. Its value is set by the inherited UpdateProgress, which
            // UpdateView calls.
            progressBar = new ProgressBarStack("C_ProgressBarStack_01") {
                MinValue = 0,
                MaxValue = 100
            };
            progressBar.InputEnabler["Touch"] = false;
            progressBar.InputEnabler["Tap"] = false;
            progressBarlayout.Add(progressBar);

            // The label is looked up by the element name "Label". If the lookup or the cast yields
            // null, the button keeps its default overflow.
            button = new ButtonBasicText("C_ButtonBasicText_01", null);
            TextBox buttonLabel = button.GetElement("Label") as TextBox;
            if (buttonLabel != null) {
                buttonLabel.OverflowOption = OverflowOption.Marquee;
            }
            button.InputEnabler["Touch"] = false;
            button.InputEnabler["Tap"] = false;
            bottomInfoLayout.Add(button);

            // Bottom-aligned layer that fills the video area. The gradient inside it has natural
            // height until UpdateSize sets its unit height.
            bottomGradientLayout = new Layout(LayoutTypes.Free) {
                Name = "bottomGradientLayout"
            };
            bottomGradientLayout.LayoutParam.Align = Aligns.Bottom;
            bottomGradientLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            bottomGradientLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            leftLayout.Add(bottomGradientLayout);

            bottomGradient = new ImageBox()
            {
                ResourceUrl = VPGUIDef.TOPBANNER_BOTTOM_GRADIENT
            };
            bottomGradient.InputEnabler["Touch"] = false;
            bottomGradient.InputEnabler["Tap"] = false;
            bottomGradient.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
            bottomGradient.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            bottomGradientLayout.Add(bottomGradient);
            // Laid out once here after the image is added. UpdateSize later changes the gradient
            // size and lays out leftLayout again.
            bottomGradientLayout.UpdateLayout();

            rightGradientLayout = new Layout(LayoutTypes.Free) {
                Name = "rightGradientLayout"
            };
            rightGradientLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            rightGradientLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            rightGradientLayout.LayoutParam.Align = Aligns.Center;
            // Right-to-left handling is turned off for this layer only; none of the other layouts
            // here sets it.
            rightGradientLayout.LayoutParam.EnableRTL = false;
            leftLayout.Add(rightGradientLayout);
            
            rightGradient = new ImageBox()
            {
                ResourceUrl = VPGUIDef.TOPBANNER_RIGHT_GRADIENT
            };
            rightGradient.InputEnabler["Touch"] = false;
            rightGradient.InputEnabler["Tap"] = false;
            rightGradient.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParentWithBorder;
            // Full height with natural width. UpdateSize then sets the width to 54 units in
            // landscape or 29 in portrait, about half of the video's 107 or 58.
            rightGradient.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseNaturalSize;
            rightGradientLayout.Add(rightGradient);
            rightGradientLayout.UpdateLayout();

            // Forced so that sizes are applied even when PortraitMode equals the field's initial
            // false. The UpdateSize(false) call inside UpdateView then finds no change.
            UpdateSize(true);
            UpdateView(entity);
        }

        public override void Destroy()
        {
            FSLogger.DebugC($"[{label}] Destroy {ClassID} - {InstanceID}");

            // Leaf widgets and gradients are released first, then inner layouts, and bgLayout
            // last, before base.Destroy.
            EraseUtil.DisposeAndErase(ref bottomGradientLayout);
            EraseUtil.DisposeAndErase(ref bottomGradient);
            EraseUtil.DisposeAndErase(ref rightGradientLayout);
            EraseUtil.DisposeAndErase(ref rightGradient);
            EraseUtil.DisposeAndErase(ref button);
            EraseUtil.DisposeAndErase(ref subtitle2);
            EraseUtil.DisposeAndErase(ref subtitle1);
            EraseUtil.DisposeAndErase(ref title);
            EraseUtil.DisposeAndErase(ref logo);
            EraseUtil.DisposeAndErase(ref subLayout);
            EraseUtil.DisposeAndErase(ref bottomInfoLayout);
            EraseUtil.DisposeAndErase(ref progressBarlayout);
            EraseUtil.DisposeAndErase(ref topInfoLayout);
            EraseUtil.DisposeAndErase(ref rightLayout);
            EraseUtil.DisposeAndErase(ref leftLayout);
            EraseUtil.DisposeAndErase(ref bgLayout);
            base.Destroy();
        }

        /// <summary>
        /// Sets every unit size, padding, gap and font size for the current orientation. It then
        /// lays out inner layouts before their parents, ending with bgLayout, so each parent
        /// measures children that are already sized. When not forced and the orientation is
        /// unchanged, it does nothing.
        /// </summary>
        private void UpdateSize(bool forced = false)
        {
            if (forced || this.currentPortraitMode != PortraitMode)
            {
                // Stored before resizing, so a later call with the same PortraitMode returns at
                // once.
                this.currentPortraitMode = PortraitMode;
                FSLogger.InfoC($"CurrentPortaitMode = {(currentPortraitMode ? "T" : "F")}");

                // Landscape splits the 228-unit tile into 107 for the video on the left and 121
                // for the info column on the right. Portrait splits 123 into 58 and 65. Keep each
                // split equal to the total so the horizontal bgLayout fits exactly.
                MyFluxView.UnitSize = currentPortraitMode ? new UnitSize(123, viewHeight_Portrait): new UnitSize(228, viewHeight);
                bgLayout.UnitSize = currentPortraitMode ? new UnitSize(123, viewHeight_Portrait) : new UnitSize(228, viewHeight);
               
                leftLayout.UnitSize = currentPortraitMode ? new UnitSize(58, viewHeight_Portrait) : new UnitSize(107, viewHeight);
                media.UnitSize = currentPortraitMode ? new UnitSize(58, viewHeight_Portrait) : new UnitSize(107, viewHeight);
                rightGradient.UnitSizeWidth = currentPortraitMode ? 29 : 54;
                bottomGradient.UnitSizeHeight = currentPortraitMode ? 7 : 12;
                leftLayout.UpdateLayout();
                
                rightLayout.UnitSize = currentPortraitMode ? new UnitSize(65, viewHeight_Portrait) : new UnitSize(121, viewHeight);

                // Heights fit their blocks. In landscape, logo 4 + title 8 + subtitles 4 plus two
                // 2-unit gaps = 20, within 27. In portrait, 3 + 7 + 4 plus two 1-unit gaps = 16,
                // exactly filling 16.
                topInfoLayout.UnitSize = currentPortraitMode ? new UnitSize(56, 16) : new UnitSize(97, 27);
                // In landscape, 2 units of left padding plus the 97-unit width take 99 of the
                // 121-unit column. In portrait there is no padding, and the block takes 56 of 65.
                topInfoLayout.LayoutParam.Padding.Left = currentPortraitMode ? 0 : 2;
                topInfoLayout.LayoutParam.ItemGap = currentPortraitMode ? 1 : 2;

                // Bottom block in landscape: bar 1 + button 9 plus a 4-unit gap = 14, within 19.
                // In portrait: 1 + 7 + 2 = 10, exactly the block height.
                bottomInfoLayout.UnitSize = currentPortraitMode ? new UnitSize(56, 10) : new UnitSize(97, 19);
                bottomInfoLayout.LayoutParam.Padding.Left = currentPortraitMode ? 0 : 2;
                bottomInfoLayout.LayoutParam.ItemGap = currentPortraitMode ? 2 : 4;

                logo.UnitSize = currentPortraitMode ? new UnitSize(12, 3) : new UnitSize(16, 4);
                title.UnitSize = currentPortraitMode ? new UnitSize(56, 7) : new UnitSize(87, 8);
                title.PointSize = currentPortraitMode ? Constant.T32 : Constant.T44;

                subLayout.UnitSize = currentPortraitMode ? new UnitSize(56, 4) : new UnitSize(87, 4);
                subtitle1.UnitSize = currentPortraitMode ? new UnitSize(6, 4) : new UnitSize(8, 4);
                subtitle1.PointSize = currentPortraitMode ? Constant.T16 : Constant.T20;
                subtitle2.UnitSize = currentPortraitMode ? new UnitSize(48, 4) : new UnitSize(77, 4);
                subtitle2.PointSize = currentPortraitMode ? Constant.T16 : Constant.T20;

                topInfoLayout.UpdateLayout();

                progressBarlayout.UnitSize = currentPortraitMode ? new UnitSize(31, 1) : new UnitSize(43, 1);
                // Unit, minimum and maximum size are set to the same value, so the bar stays
                // exactly this size. The button below is pinned the same way.
                progressBar.UnitSize = progressBar.MinimumUnitSize = progressBar.MaximumUnitSize =
                    currentPortraitMode ? new UnitSize(31, 1) : new UnitSize(43, 1);
                progressBar.UpdateLayout();

                button.UnitSize = button.MinimumUnitSize = button.MaximumUnitSize = 
                                    currentPortraitMode ? new UnitSize(32, 7) : new UnitSize(43, 9);
                // The button label font is T28 in landscape and T24 in portrait. If no TextBox
                // label is found, it is left alone.
                TextBox textBox = button.GetElement("Label") as TextBox;
                if (textBox != null)
                {
                    textBox.PointSize = currentPortraitMode ? Constant.T24 : Constant.T28;
                }
                // Order matters: bottomInfoLayout, then rightLayout, then bgLayout, so each parent
                // sees its children's new sizes.
                bottomInfoLayout.UpdateLayout();

                rightLayout.UpdateLayout();
                bgLayout.UpdateLayout();
            }
        }

        /// <summary>
        /// Focus is given to the button first and then the title, even when the button is hidden.
        /// </summary>
        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC($"[{label}] {ClassID} - {InstanceID}");
            base.OnFocused(notifyEvent);

            button.SetFocus();
            title.SetFocus();
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC($"[{label}] {ClassID} - {InstanceID} ");
            // Focus is cleared from the button and title before the base unfocus runs, the reverse
            // of the order in OnFocused.
            button.KillFocus();
            title.KillFocus();

            base.OnUnfocused(selected, notifyEvent);
        }

        public override void Update(Entity entity)
        {
            FSLogger.DebugC($"[{label}] {ClassID} - {InstanceID}");
            // The base handles the entity first, then UpdateView refreshes sizes and content from
            // it.
            base.Update(entity);
            UpdateView(entity);
        }

        private void UpdateView(Entity entity)
        {
            // Applies any orientation change since the last call; without one, this returns at
            // once.
            UpdateSize(false);

            UIData uidata = GetUIData(entity);

            NoScale = true;

            string logoIconPath;
            // An empty or null resolved path hides the logo. Otherwise the logo is shown, and
            // ResourceUrl is reassigned only when the path differs, so an unchanged icon is not
            // set again.
            rmInstance.GetLocalPath(entity, uidata.title_icon, out logoIconPath);
            if (!string.IsNullOrEmpty(logoIconPath))
            {
                FSLogger.DebugC($"icon = {logoIconPath}");
                logo.Show();
                if (logo.ResourceUrl != logoIconPath)
                {
                    logo.ResourceUrl = logoIconPath;
                }
            }
            else
            {
                logo.Hide();
            }

            // Null values become empty strings, so a missing subtitle clears the old text instead
            // of keeping it.
            title.Text = uidata.title ?? string.Empty;
            subtitle1.Text = uidata.subtitle ?? string.Empty;
            subtitle2.Text = uidata.subtitle2 ?? string.Empty;
            FSLogger.DebugC($"[{label}] title={title.Text}, subtitle1={subtitle1.Text}, subtitle2={subtitle2.Text}");

            subLayout.UpdateLayout();

            VideoViewExtension Extension = GetVideoExtension(uidata);
            // The button is shown only when an extension exists and its btn_text is non-empty.
            // Focusable follows the same test, so a banner without button text is marked not
            // focusable.
            needShowButton = Extension != null && !string.IsNullOrEmpty(Extension.btn_text);
            if(needShowButton)
            {
                Focusable = true;
                button.Text = Extension.btn_text;
                button.Show();

                // If the view already has focus, the newly shown button takes focus right away;
                // otherwise any focus on it is cleared.
                if (Focused) { button.SetFocus(); }
                else { button.KillFocus(); }
            }
            else
            {
                Focusable = false;
                button.Hide();
            }

            bottomInfoLayout.UpdateLayout();

            // Receives the same extension, which is null when the entity carries none.
            UpdateProgress(Extension);

            // The info blocks are refreshed before rightLayout and bgLayout so the outer layouts
            // measure the updated content.
            topInfoLayout.UpdateLayout();
            rightLayout.UpdateLayout();
            bgLayout.UpdateLayout();
        }

        public override UnitSize UnfocusedUnitSize()
        {
            // Uses the cached currentPortraitMode rather than reading PortraitMode again, so the
            // size matches the one last applied to MyFluxView by UpdateSize.
            return currentPortraitMode ? new UnitSize(123, viewHeight_Portrait) : new UnitSize(228, viewHeight);
        }

        public override string Doxygen()
        {
            // Returns the fixed DOXYGEN text; it does not change with the instance or its data.
            return DOXYGEN;
        }
        #endregion
    } // class VPTopBannerVideoView
} // namespace Tizen.TV.Service.ViewPlugin
