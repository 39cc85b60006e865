/*
 * Builds and refreshes a banner tile that shows a background picture with a bottom gradient, a
 * guide line, a title, a subtitle, a multi-line description and an optional text button, sized for
 * wide, normal or portrait windows. Create builds a fixed tree of layouts, calls CreateParts to
 * fill it with text boxes and the button, then hands the entity to UpdateView; Update repeats that
 * last step. UpdateView applies portrait sizes through UpdateSize, resolves image paths into the
 * shared imagePath and wideImagePath fields, and UpdateResource picks which one bgFrame shows. The
 * button's text decides whether the tile is focusable, and the focus handlers pass focus on to the
 * button.
 */
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// View plugin whose instances come from Alloc with CLASS_ID as their class id; its geometry is
    /// driven by the landscape and portrait UnitSize sets below.
    /// </summary>
    internal class VPTopBannerSetupView : VPViewBase
    {
        public static readonly string CLASS_ID = "TopBannerSetupView";
        /// <summary>
        /// Text returned by Doxygen(), naming the data items and extension key this view is
        /// described as using.
        /// </summary>
        public static readonly string DOXYGEN = "This ViewPlugin is used to display preview for setup(ex: SmartThings setup).\n@Required Item : unfocused_bg_icon, title, subtitle\n@Extension : btn_text";

        private Layout bgFrame = null;
        private Layout bgLayout = null;
        private Layout contentBGFrame = null;
        private Layout contentBGLayout = null;
        private Layout bottomGradientLayout = null;
        private ImageBox bottomGradient = null;
        private Layout textLayout = null;
        private Layout subtextLayout = null;
        private Layout buttonLayout = null;
        private TextBox guide = null;
        private TextBox title = null;
        private TextBox subtitle = null;
        private TextBox description = null;
        private ButtonBasicText button = null;
        /// <summary>
        /// Portrait state last applied by UpdateSize; it starts false, so the landscape sizes given
        /// in Create count as already applied and UpdateSize only resizes when PortraitMode differs
        /// from it.
        /// </summary>
        private bool currentPortraitMode = false;

        /// <summary>
        /// Landscape geometry: the outer frames and gradient are 303 units wide in a wide window
        /// and 228 otherwise, while the content column stays 228 wide in both; height splits as 42
        /// for text plus 14 for the button row, giving 56.
        /// </summary>
        private readonly UnitSize totalWideSize = new UnitSize(303, 56);
        private readonly UnitSize totalSize = new UnitSize(228, 56);
        private readonly UnitSize textLayoutSize = new UnitSize(228, 42);
        private readonly UnitSize buttonLayoutSize = new UnitSize(228, 14);
        private readonly UnitSize bottomGradientWideSize = new UnitSize(303, 12);
        private readonly UnitSize bottomGradientSize = new UnitSize(228, 12);
        private readonly UnitSize guideSize = new UnitSize(153, 4);
        private readonly UnitSize titleSize = new UnitSize(153, 8);
        private readonly UnitSize subtextLayoutSize = new UnitSize(228, 18);
        private readonly UnitSize subtitleSize = new UnitSize(153, 6);
        private readonly UnitSize descriptionSize = new UnitSize(153, 12);
        private readonly UnitSize buttonSize = new UnitSize(43, 9);
        /// <summary>
        /// Right padding of the button row in landscape; portrait uses rightPadding_Portrait
        /// instead.
        /// </summary>
        private readonly int rightPadding = 18;

        /// <summary>
        /// Portrait geometry, with no separate wide variant: containers are 123 wide and text boxes
        /// 109, and height splits as 42 for text plus 18 for the button row, giving 60.
        /// </summary>
        private readonly UnitSize totalSize_Portrait = new UnitSize(123, 60);
        private readonly UnitSize textLayoutSize_Portrait = new UnitSize(123, 42);
        private readonly UnitSize buttonLayoutSize_Portrait = new UnitSize(123, 18);
        private readonly UnitSize bottomGradientSize_Portrait = new UnitSize(123, 12);
        private readonly UnitSize guideSize_Portrait = new UnitSize(109, 4);
        private readonly UnitSize titleSize_Portrait = new UnitSize(109, 8);
        private readonly UnitSize subtextLayoutSize_Portrait = new UnitSize(123, 18);
        private readonly UnitSize subtitleSize_Portrait = new UnitSize(109, 6);
        private readonly UnitSize descriptionSize_Portrait = new UnitSize(109, 12);
        private readonly int rightPadding_Portrait = 4;

        /// <summary>
        /// Set by UpdateView from the extension's button text; the button is shown and the tile
        /// focusable only while this is true.
        /// </summary>
        private bool needShowButton = true;
        /// <summary>
        /// Resolved local image paths; UpdateResource shows wideImagePath in a wide window and
        /// imagePath otherwise, and wideImagePath falls back to imagePath when no wide picture is
        /// given.
        /// </summary>
        private string imagePath = null;
        private string wideImagePath = null;

        public VPTopBannerSetupView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        /// <summary>
        /// Factory that builds an instance bound to CLASS_ID under the given instance id.
        /// </summary>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPTopBannerSetupView(parent, CLASS_ID, instanceId);
        }

        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC("Create: %s1 - %s2", ClassID, InstanceID);
            base.Create(myView, entity);
            UpdateByRotation = true;
            // The root size here depends only on window width; portrait sizes are applied later by
            // UpdateSize when UpdateView runs at the end of Create.
            myView.UnitSize = CurrentState.IsWideWindow ? totalWideSize : totalSize;

            // Outer frame that carries the banner picture as its background image; with
            // PositionUsesPivotPoint its placement follows the pivot and parent origin that
            // UpdateView sets by UI direction.
            bgFrame = new Layout(LayoutTypes.Frame)
            {
                UnitSize = CurrentState.IsWideWindow ? totalWideSize : totalSize,
                PositionUsesPivotPoint = true,
            };
            bgFrame.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            bgFrame.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            bgFrame.LayoutParam.Align = Aligns.Center;
            myView.Add(bgFrame);

            bgLayout = new Layout(LayoutTypes.Box)
            {
                UnitSize = CurrentState.IsWideWindow ? totalWideSize : totalSize,
            };
            bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            bgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            bgLayout.LayoutParam.Align = Aligns.Center;
            bgFrame.Add(bgLayout);

            // Content frame fixed at 228 wide even in a wide window, so text and button keep a
            // 228-unit column while the background spans 303.
            contentBGFrame = new Layout(LayoutTypes.Frame)
            {
                UnitSize = totalSize,
            };
            contentBGFrame.LayoutParam.Rearrange = RearrangeRules.Fixed;
            contentBGFrame.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            bgLayout.Add(contentBGFrame);

            contentBGLayout = new Layout(LayoutTypes.Box)
            {
                UnitSize = totalSize,
            };
            contentBGFrame.LayoutParam.Rearrange = RearrangeRules.Fixed;
            contentBGLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            contentBGLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            contentBGFrame.Add(contentBGLayout);

            // Text column padded 8 from the top and 10 from the left with a 2-unit gap;
            // CreateParts adds guide, title and subtextLayout to it in that order.
            textLayout = new Layout(LayoutTypes.Box)
            {
                UnitSize = textLayoutSize,
            };
            textLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            textLayout.LayoutParam.Padding.Top = 8;
            textLayout.LayoutParam.Padding.Left = 10;
            textLayout.LayoutParam.ItemGap = 2;
            contentBGLayout.Add(textLayout);
            textLayout.UpdateLayout();

            // Not added here: CreateParts inserts it into textLayout after the title, so it must
            // exist before CreateParts runs.
            subtextLayout = new Layout(LayoutTypes.Box)
            {
                UnitSize = subtextLayoutSize,
            };
            subtextLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            subtextLayout.LayoutParam.ItemGap = 0;
            subtextLayout.UpdateLayout();

            // Right-aligned row under the text column that holds the button; its right padding
            // switches between 18 and 4 in UpdateSize.
            buttonLayout = new Layout(LayoutTypes.Box)
            {
                UnitSize = buttonLayoutSize,
            };
            buttonLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            buttonLayout.LayoutParam.Padding.Right = rightPadding;
            buttonLayout.LayoutParam.Padding.Top = 1;
            buttonLayout.LayoutParam.Align = Aligns.Right;
            contentBGLayout.Add(buttonLayout);

            // Needs textLayout, subtextLayout and buttonLayout to exist, since every part is added
            // into one of them.
            CreateParts();

            // Second child of bgFrame, filling it like bgLayout, that carries the bottom gradient
            // image.
            bottomGradientLayout = new Layout(LayoutTypes.Box)
            {
                Name = "bottomGradientLayout",
                UnitSize = CurrentState.IsWideWindow ? totalWideSize : totalSize,
            };
            bottomGradientLayout.LayoutParam.Align = Aligns.CenterBottom;
            bottomGradientLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            bottomGradientLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            bgFrame.Add(bottomGradientLayout);

            bottomGradient = new ImageBox()
            {
                UnitSize = CurrentState.IsWideWindow ? bottomGradientWideSize : bottomGradientSize,
            };
            // Touch and tap input are turned off on this decorative image, as on every text box
            // and the button below.
            bottomGradient.InputEnabler["Touch"] = false;
            bottomGradient.InputEnabler["Tap"] = false;
            bottomGradient.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            bottomGradientLayout.Add(bottomGradient);
            bottomGradientLayout.UpdateLayout();

            // Fills texts, images and button state from the entity and applies portrait sizes if
            // needed.
            UpdateView(entity);
        }

        /// <summary>
        /// Creates the text boxes with landscape sizes and the button; UpdateSize swaps the sizes
        /// for portrait later, and this method is only called from Create.
        /// </summary>
        private void CreateParts()
        {
            guide = new TextBox("C_TextBoxSingleLine_01")
            {
                UnitSize = guideSize,
                ThemeTextColorChip = "CC_Point180",
                TextWeight = "QuavilorOneUI_500",
                PointSize = Constant.T20,
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin,
            };
            guide.InputEnabler["Touch"] = false;
            guide.InputEnabler["Tap"] = false;
            textLayout.Add(guide);

            title = new TextBox("C_TextBoxSingleLine_01")
            {
                UnitSize = titleSize,
                ThemeTextColorChip = "CC_Basic1100",
                TextWeight = "QuavilorOneUI_700",
                PointSize = Constant.T44,
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin,
            };
            title.InputEnabler["Touch"] = false;
            title.InputEnabler["Tap"] = false;
            textLayout.Add(title);

            textLayout.Add(subtextLayout);

            subtitle = new TextBox("C_TextBoxSingleLine_01")
            {
                UnitSize = subtitleSize,
                ThemeTextColorChip = "CC_Basic180",
                TextWeight = "QuavilorOneUI_500",
                PointSize = Constant.T28,
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin,
            };
            subtitle.InputEnabler["Touch"] = false;
            subtitle.InputEnabler["Tap"] = false;
            subtextLayout.Add(subtitle);

            description = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = descriptionSize,
                ThemeTextColorChip = "CC_Basic180",
                TextWeight = "QuavilorOneUI_500",
                PointSize = Constant.T28,
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin,
                VerticalAlign = Tizen.NUI.VerticalAlignment.Top,
            };
            description.InputEnabler["Touch"] = false;
            description.InputEnabler["Tap"] = false;
            subtextLayout.Add(description);

            // Minimum, maximum and preferred sizes are all buttonSize, so the button stays 43 by 9
            // whatever its label length.
            button = new ButtonBasicText("C_ButtonBasicText_01", null)
            {
                Name = "button",
                UnitSize = buttonSize,
                MinimumUnitSize = buttonSize,
                MaximumUnitSize = buttonSize,
            };
            button.InputEnabler["Touch"] = false;
            button.InputEnabler["Tap"] = false;

            // Only applied when the button's Label element is a TextBox.
            if(button.GetElement("Label") is TextBox buttonText)
            {
                buttonText.OverflowOption = 4;
            }
            buttonLayout.Add(button);

            // One relayout after all parts are attached, so positions reflect the full content.
            contentBGLayout.UpdateLayout();
        }

        /// <summary>
        /// Disposes the parts CreateParts made through EraseUtil, passing each field by ref so the
        /// helper can reset it.
        /// </summary>
        private void DestroyParts()
        {
            EraseUtil.DisposeAndErase(ref button);
            EraseUtil.DisposeAndErase(ref subtitle);
            EraseUtil.DisposeAndErase(ref title);
            EraseUtil.DisposeAndErase(ref guide);
            EraseUtil.DisposeAndErase(ref description);
        }

        /// <summary>
        /// Tears down the parts first, then the containers roughly from inner to outer, and calls
        /// the base last.
        /// </summary>
        public override void Destroy()
        {
            FSLogger.DebugC("Destroy %s1 - %s2", ClassID, InstanceID);
            DestroyParts();

            EraseUtil.DisposeAndErase(ref textLayout);
            EraseUtil.DisposeAndErase(ref subtextLayout);
            EraseUtil.DisposeAndErase(ref bottomGradient);
            EraseUtil.DisposeAndErase(ref buttonLayout);
            EraseUtil.DisposeAndErase(ref bottomGradientLayout);
            EraseUtil.DisposeAndErase(ref contentBGLayout);
            EraseUtil.DisposeAndErase(ref contentBGFrame);
            EraseUtil.DisposeAndErase(ref bgLayout);
            EraseUtil.DisposeAndErase(ref bgFrame);

            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", ClassID, InstanceID);
            base.OnFocused(notifyEvent);
            // Relies on Create having run, since button is only assigned there.
            button.SetFocus();
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused %s1 - %s2", ClassID, InstanceID);
            base.OnUnfocused(selected, notifyEvent);
            button.KillFocus();
        }

        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update %s1 - %s2", ClassID, InstanceID);
            // Base update runs first so base state is current before UpdateView reads the entity
            // again.
            base.Update(entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Resizes every container and text box when the portrait flag changes; for example
        /// switching into portrait sets the root to 123 by 60 and guide to 109 by 4, and switching
        /// back picks 303 by 56 or 228 by 56 from IsWideWindow.
        /// </summary>
        private void UpdateSize()
        {
            if (currentPortraitMode != PortraitMode)
            {
                currentPortraitMode = PortraitMode;
                MyFluxView.UnitSize = currentPortraitMode ? totalSize_Portrait
                    : CurrentState.IsWideWindow ? totalWideSize : totalSize;
                bgFrame.UnitSize = currentPortraitMode ? totalSize_Portrait
                    : CurrentState.IsWideWindow ? totalWideSize : totalSize;
                bgLayout.UnitSize = currentPortraitMode ? totalSize_Portrait
                    : CurrentState.IsWideWindow ? totalWideSize : totalSize;
                // Unlike the outer frames, the content frame returns to 228 rather than the wide
                // width, keeping the column size described above.
                contentBGFrame.UnitSize = currentPortraitMode ? totalSize_Portrait : totalSize;
                buttonLayout.UnitSize = currentPortraitMode ? buttonLayoutSize_Portrait : buttonLayoutSize;

                guide.UnitSize = currentPortraitMode ? guideSize_Portrait : guideSize;
                title.UnitSize = currentPortraitMode ? titleSize_Portrait : titleSize;
                subtitle.UnitSize = currentPortraitMode ? subtitleSize_Portrait : subtitleSize;
                description.UnitSize = currentPortraitMode ? descriptionSize_Portrait : descriptionSize;

                buttonLayout.LayoutParam.Padding.Right = currentPortraitMode ? rightPadding_Portrait : rightPadding;

                // Relayouts the text column so the new text box sizes take effect.
                textLayout.UpdateLayout();
            }
        }

        private void UpdateView(Entity entity)
        {
            UIData uiData = GetUIData(entity);
            // Sizes are settled before texts are set, so each text lays out in its final box.
            UpdateSize();

            NoScale = true;

            // The out variables shadow the fields of the same names; the fields are then set from
            // them, with a null wide path falling back to the plain path.
            rmInstance.GetLocalPath(entity, uiData.focused_bg_icon, uiData.unfocused_bg_icon, out string imagePath, out string wideImagePath);
            this.imagePath = imagePath;
            this.wideImagePath = wideImagePath ?? imagePath;

            FSLogger.DebugC("[%s1]", imagePath);
            FSLogger.DebugC("[%s2]", wideImagePath);
            // First pass shows the picture from the data items before the extension is checked.
            UpdateResource();

            title.Text = uiData.title;
            title.UpdateLayout();

            subtitle.Text = uiData.subtitle;
            subtitle.UpdateLayout();

            // The multi-line description shows the data's second subtitle.
            description.Text = uiData.subtitle2;
            description.UpdateLayout();

            var ext = GetHomeExtension(uiData);

            // A non-blank wide_bg_icon in the extension replaces the wide path; otherwise the wide
            // path is reset to the local imagePath from the first lookup, i.e. the same picture as
            // the plain path.
            if (!string.IsNullOrWhiteSpace(ext?.wide_bg_icon))
            {
                rmInstance.GetLocalPath(entity, ext?.wide_bg_icon, out this.wideImagePath);
            }
            else
            {
                this.wideImagePath = imagePath;
            }

            FSLogger.DebugC("[%s1]", this.imagePath);
            FSLogger.DebugC("[%s2]", this.wideImagePath);
            // Second pass so bgFrame reflects the wide path chosen from the extension.
            UpdateResource();

            // Example: with no extension, or with btn_text of "", the button is hidden and the
            // tile cannot take focus.
            needShowButton = (ext != null) && !string.IsNullOrEmpty(ext.btn_text);
            if (needShowButton)
            {
                Focusable = true;
                button.Text = ext.btn_text;
                button.Show();
                // The button's focus mirrors the tile's current focus, so an update on a focused
                // tile keeps the button highlighted.
                if (Focused)
                {
                    button.SetFocus();
                }
                else
                {
                    button.KillFocus();
                }
            }
            else
            {
                Focusable = false;
                button.Hide();
            }

            // Guide text becomes null when there is no extension.
            guide.Text = ext?.guide_text;
            guide.UpdateLayout();

            contentBGLayout.UpdateLayout();

            // In right-to-left UI the outer frame is anchored at its top right corner, otherwise
            // at its top left.
            if(SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                bgFrame.PivotPoint = Tizen.NUI.PivotPoint.TopRight;
                bgFrame.ParentOrigin = Tizen.NUI.ParentOrigin.TopRight;
            }
            else
            {
                bgFrame.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
                bgFrame.ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
            }
            bgFrame.UpdateLayout();
        }

        /// <summary>
        /// A dummy tile drops both images; otherwise bgFrame shows the wide or plain path by
        /// IsWideWindow and the gradient gets its fixed resource, and each value is compared first
        /// so an unchanged value is not assigned again.
        /// </summary>
        internal override void UpdateResource()
        {
            base.UpdateResource();

            if (isDummy)
            {
                if(bgFrame.BackgroundImage != null)
                {
                    bgFrame.BackgroundImage = null;
                }

                if(bottomGradient.ResourceUrl != null)
                {
                    bottomGradient.ResourceUrl = null;
                }
            }
            else
            {
                if(bgFrame.BackgroundImage != (CurrentState.IsWideWindow ? wideImagePath : imagePath))
                {
                    bgFrame.BackgroundImage = CurrentState.IsWideWindow ? wideImagePath : imagePath;
                }

                if(bottomGradient.ResourceUrl != VPGUIDef.TOPBANNER_BOTTOM_GRADIENT)
                {
                    bottomGradient.ResourceUrl = VPGUIDef.TOPBANNER_BOTTOM_GRADIENT;
                }
            }
        }

        /// <summary>
        /// Same choice as the root size in UpdateSize: 123 by 60 in portrait, else 303 by 56 in a
        /// wide window or 228 by 56.
        /// </summary>
        public override UnitSize UnfocusedUnitSize()
        {
            return currentPortraitMode ? totalSize_Portrait
                : CurrentState.IsWideWindow ? totalWideSize : totalSize;
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
