/*
 * Builds and refreshes a top-banner tile: a background image with a bottom gradient, a title and a
 * subtitle, and an optional button that ignores touch. Create builds the layout tree: bgFrame
 * holds bgLayout, which holds contentBGFrame with the text and button layouts, and bgFrame also
 * holds the gradient layer. Create then calls UpdateView, which Update also calls for each new
 * entity. UpdateView reads the UI data, applies portrait sizing through UpdateSize, resolves the
 * image paths, and hands them to UpdateResource to place on the frame and gradient. The focus
 * overrides pass the tile's focus on to the button, and Destroy disposes the children it created
 * before the base teardown.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using static Tizen.TV.FLUX.Component.Constant;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// This ViewPlugin is used to display preview for setup(ex: SmartThings setup).
    /// @Required Item : unfocused_bg_icon, title, subtitle
    /// @Extension : btn_text
    /// </summary>
    internal class VPTopBannerImageView : VPViewBase
    {
        /// <summary>
        /// Class id that Alloc passes to the constructor and that the log lines print.
        /// </summary>
        public static readonly string CLASS_ID = "TopBannerImageView";
        /// <summary>
        /// Description text that Doxygen returns unchanged.
        /// </summary>
        public static readonly string DOXYGEN = "This ViewPlugin is used to display preview for setup(ex: SmartThings setup).\n"
                                              + "@Required Item : unfocused_bg_icon, title, subtitle\n"
                                              + "@Extension : btn_text";

        /// <summary>
        /// Outer frame that carries the background image; UpdateView sets its pivot and origin from
        /// the UI direction.
        /// </summary>
        private Layout bgFrame = null;
        private Layout bgLayout = null;
        private Layout contentBGFrame = null;
        private Layout textLayout = null;
        private Layout bottomGradientLayout = null;
        private ImageBox bottomGradient = null;
        private Layout buttonLayout = null;
        private ButtonBasicText button = null;
        private TextBox title =  null;
        private TextBox subtitle = null;
        /// <summary>
        /// Portrait state last applied by UpdateSize. Because it starts false, the landscape sizes
        /// set in Create stay until PortraitMode first reads true.
        /// </summary>
        private bool currentPortraitMode = false;

        /// <summary>
        /// Landscape sizes. The wide variants apply only to the view, bgFrame, bgLayout, the
        /// gradient layout and the gradient, and only in a wide window; the inner frames keep the
        /// 228-unit width.
        /// </summary>
        private readonly UnitSize totalWideSize = new UnitSize(303, 56);
        private readonly UnitSize totalSize = new UnitSize(228, 56);
        private readonly UnitSize bottomGradientSize = new UnitSize(228, 12);
        private readonly UnitSize bottomGradientWideSize = new UnitSize(303, 12);
        private readonly UnitSize titleSize = new UnitSize(182, 22);
        private readonly UnitSize subtitleSize = new UnitSize(182, 12);
        private readonly UnitSize buttonSize = new UnitSize(43, 9);

        private readonly int buttonBottomPadding = 4;
        private readonly int textTopPadding = 10;
        private readonly int buttonRightPadding = 18;

        private readonly int titlePointSize = T60;
        private readonly int subtitlePointSize = T28;

        /// <summary>
        /// Portrait counterparts that UpdateSize swaps in; the button stays 43x9 in both modes.
        /// </summary>
        private readonly UnitSize totalSize_Portrait = new UnitSize(123, 31);
        private readonly UnitSize bottomGradientSize_Portrait = new UnitSize(123, 7);
        private readonly UnitSize titleSize_Portrait = new UnitSize(98, 14);
        private readonly UnitSize subtitleSize_Portrait = new UnitSize(98, 8);
        private readonly UnitSize buttonSize_Portrait = new UnitSize(43, 9);

        private readonly int buttonBottomPadding_Portrait = 8;
        private readonly int textTopPadding_Portrait = 4;
        private readonly int buttonRightPadding_Portrait = 4;

        private readonly int titlePointSize_Portrait = T32;
        private readonly int subtitlePointSize_Portrait = T16;

        /// <summary>
        /// Recomputed in each UpdateView from whether the home extension carries non-empty button
        /// text.
        /// </summary>
        private bool needShowButton = true;
        /// <summary>
        /// Local image paths resolved in UpdateView and read by UpdateResource; wideImagePath falls
        /// back to imagePath when no wide icon is given.
        /// </summary>
        private string imagePath = null;
        private string wideImagePath = null;

        public VPTopBannerImageView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }
        /// <summary>
        /// Factory that binds the fixed CLASS_ID to the caller's instance id.
        /// </summary>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);

            return new VPTopBannerImageView(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// Builds the child views once, then fills them from the entity. The fields set here are
        /// used without null checks by UpdateSize, UpdateView, UpdateResource and the focus
        /// overrides, so Create must run before any of them.
        /// </summary>
        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC("Create: %s1 - %s2", base.ClassID, base.InstanceID);

            base.Create(myView, entity);

            base.UpdateByRotation = true;

            // The view starts at 303x56 in a wide window and at 228x56 otherwise; portrait sizing
            // is left to UpdateSize, called later from UpdateView.
            myView.UnitSize = CurrentState.IsWideWindow ? totalWideSize : totalSize;

            bgFrame = new Layout(LayoutTypes.FrameLayout)
            {
                UnitSize = CurrentState.IsWideWindow ? totalWideSize : totalSize,
                PositionUsesPivotPoint = true,
            };
            bgFrame.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            bgFrame.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            bgFrame.LayoutParam.Align = Aligns.Center;

            myView.Add(bgFrame);


            bgLayout = new Layout(LayoutTypes.LinearLayout)
            {
                UnitSize = CurrentState.IsWideWindow ? totalWideSize : totalSize,
            };

            bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            bgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            bgLayout.LayoutParam.Align = Aligns.Center;
            bgFrame.Add(bgLayout);


            contentBGFrame = new Layout(LayoutTypes.FrameLayout)
            {
                Name = "contentBGFrame",
                UnitSize = totalSize,
            };
            bgLayout.Add(contentBGFrame);

            textLayout = new Layout(LayoutTypes.LinearLayout)
            {
                Name = "bottomGradientLayout",
                UnitSize = totalSize,
            };
            textLayout.LayoutParam.Align = Aligns.CenterLeft;
            // Text sits 10 units below the top in landscape; UpdateSize changes this to 4 in
            // portrait.
            textLayout.LayoutParam.Padding.Top = textTopPadding;
            textLayout.LayoutParam.ItemGap = 0;
            textLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            textLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            contentBGFrame.Add(textLayout);

            title = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = titleSize,
                ThemeTextColorChip = "CC_Basic1100",
                TextWeight = "QuavilorOneUI_200",
                PointSize = T60,
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Bottom,
            };

            // The text boxes, gradient and button all have touch and tap disabled, so the tile's
            // own input handling in the base class is what reacts.
            title.InputEnabler["Touch"] = false;
            title.InputEnabler["Tap"] = false;

            textLayout.Add(title);

            subtitle = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = subtitleSize,
                ThemeTextColorChip = "CC_Basic1100",
                TextWeight = "QuavilorOneUI_400",
                PointSize = T28,
                HorizontalAlign = HorizontalAlignment.Center,
            };
           
            subtitle.InputEnabler["Touch"] = false;
            subtitle.InputEnabler["Tap"] = false;

            textLayout.Add(subtitle);


            bottomGradientLayout = new Layout(LayoutTypes.LinearLayout)
            {
                Name = "bottomGradientLayout",
                UnitSize = CurrentState.IsWideWindow ? totalWideSize : totalSize,
            };
            bottomGradientLayout.LayoutParam.Align = Aligns.BottomLeft;
            bottomGradientLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            bottomGradientLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            bgFrame.Add(bottomGradientLayout);

            bottomGradient = new ImageBox
            {
                UnitSize = CurrentState.IsWideWindow ? bottomGradientWideSize : bottomGradientSize,
            };
            bottomGradient.InputEnabler["Touch"] = false;
            bottomGradient.InputEnabler["Tap"] = false;
            bottomGradient.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;

            bottomGradientLayout.Add(bottomGradient);
            // The gradient layout is laid out right away, because the image itself is only
            // assigned later in UpdateResource.
            bottomGradientLayout.UpdateLayout();

            buttonLayout = new Layout(LayoutTypes.LinearLayout)
            {
                Name = "buttonLayout",
                UnitSize = totalSize,
            };
            buttonLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            buttonLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            buttonLayout.LayoutParam.Padding.Right = buttonRightPadding;
            buttonLayout.LayoutParam.Padding.Bottom = buttonBottomPadding;
            buttonLayout.LayoutParam.Align = Aligns.BottomRight;
            contentBGFrame.Add(buttonLayout);

            // Size, minimum and maximum are all pinned to 43x9 so button text cannot stretch it;
            // overlong text is cut with an ellipsis below.
            button = new ButtonBasicText("C_ButtonBasicText_01")
            {
                Name = "button",
                UnitSize = buttonSize,
                MinimumUnitSize = buttonSize,
                MaximumUnitSize = buttonSize,
            };

            button.InputEnabler["Touch"] = false;
            button.InputEnabler["Tap"] = false;
            button.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WrapContent;
            button.LayoutParam.HeightResizePolicy = ResizePolicyTypes.WrapContent;

            // The label element may not be a TextBox, and in that case the null check skips the
            // ellipsis setting.
            TextBox buttonText = button.GetElement("Label") as TextBox;
            if (buttonText != null)
            {
                buttonText.OverflowOption = FSLText.Ellipsis;
            }

            buttonLayout.Add(button);
            // The button stays hidden until UpdateView finds button text in the extension.
            button.Hide();

            // Fills text, images and button state at once, so the tile is complete as soon as
            // Create returns.
            UpdateView(entity);
        }

        /// <summary>
        /// Reapplies every size, padding and point size, but only when PortraitMode differs from
        /// the last applied state. For example, on the first UpdateView with PortraitMode true,
        /// false differs from true, so the view becomes 123x31 and the title drops to T32. A second
        /// call with the same mode does nothing.
        /// </summary>
        private void UpdateSize()
        {
            if (currentPortraitMode != this.PortraitMode)
            {
                currentPortraitMode = this.PortraitMode;
                // Portrait takes priority over wide: in portrait the view is 123x31 whatever
                // IsWideWindow says; otherwise it is 303x56 when wide, else 228x56.
                MyFluxView.UnitSize = currentPortraitMode ? totalSize_Portrait : CurrentState.IsWideWindow ? totalWideSize : totalSize;
                bgFrame.UnitSize = currentPortraitMode ? totalSize_Portrait :  CurrentState.IsWideWindow ? totalWideSize : totalSize;
                bgLayout.UnitSize = currentPortraitMode ? totalSize_Portrait : CurrentState.IsWideWindow ? totalWideSize : totalSize;
                contentBGFrame.UnitSize = currentPortraitMode ? totalSize_Portrait : totalSize;
                textLayout.LayoutParam.Padding.Top = currentPortraitMode ? textTopPadding_Portrait : textTopPadding;

                title.UnitSize = currentPortraitMode ? titleSize_Portrait : titleSize;
                title.PointSize = currentPortraitMode ? titlePointSize_Portrait : titlePointSize;

                subtitle.UnitSize = currentPortraitMode ? subtitleSize_Portrait : subtitleSize;
                subtitle.PointSize = currentPortraitMode ? subtitlePointSize_Portrait : subtitlePointSize;

                bottomGradient.UnitSize = currentPortraitMode ? bottomGradientSize_Portrait : CurrentState.IsWideWindow ? bottomGradientWideSize : bottomGradientSize;
                buttonLayout.LayoutParam.Padding.Bottom = currentPortraitMode ? buttonBottomPadding_Portrait : buttonBottomPadding;
                buttonLayout.LayoutParam.Padding.Right = currentPortraitMode ? buttonRightPadding_Portrait : buttonRightPadding;

                // Layout passes run once, after all sizes and paddings have been changed, working
                // from the inner layouts out to bgFrame.
                buttonLayout.UpdateLayout();
                textLayout.UpdateLayout();
                bgFrame.UpdateLayout();
            }
        }

        /// <summary>
        /// Disposes leaf views and inner layouts before bgFrame, the outermost container, and then
        /// calls the base teardown.
        /// </summary>
        public override void Destroy()
        {
            FSLogger.DebugC("Destroy %s1 - %s2", base.ClassID, base.InstanceID);
            EraseUtil.DisposeAndErase(ref button);
            EraseUtil.DisposeAndErase(ref bottomGradientLayout);
            EraseUtil.DisposeAndErase(ref bottomGradient);
            EraseUtil.DisposeAndErase(ref buttonLayout);
            EraseUtil.DisposeAndErase(ref title);
            EraseUtil.DisposeAndErase(ref subtitle);
            EraseUtil.DisposeAndErase(ref textLayout);
            EraseUtil.DisposeAndErase(ref contentBGFrame);
            EraseUtil.DisposeAndErase(ref bgLayout);
            EraseUtil.DisposeAndErase(ref bgFrame);

            // The base teardown runs last, once the children this class created are disposed.
            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", base.ClassID, base.InstanceID);

            base.OnFocused(notifyEvent);
            // Mirrors the tile's focus onto the button after the base class has handled the focus
            // change.
            button.SetFocus();
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused %s1 - %s2", base.ClassID, base.InstanceID);

            base.OnUnfocused(selected, notifyEvent);
            // Takes focus off the button after the base class has handled the tile losing focus.
            button.KillFocus();
        }

        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update %s1 - %s2", base.ClassID, base.InstanceID);

            // The base update runs first, then this tile's own content refresh.
            base.Update(entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Refreshes sizes, images, button, texts and direction from the entity's UI data. Create
        /// and Update both call it.
        /// </summary>
        private void UpdateView(Entity entity)
        {
            UIData uiData = GetUIData(entity);

            // Sizing runs first, so the later UpdateLayout calls measure against the current
            // portrait or landscape sizes.
            UpdateSize();

            base.NoScale = true;

            // Both the focused and unfocused icons are passed in, but only the first out value is
            // kept, as imagePath; the second is discarded.
            rmInstance.GetLocalPath(entity, uiData.focused_bg_icon, uiData.unfocused_bg_icon, out imagePath, out _);

            HomeExtension extension = GetHomeExtension(uiData);

            // A non-blank wide icon is resolved on its own. Otherwise, for example when the
            // extension is null, the wide path simply reuses imagePath.
            if (!string.IsNullOrWhiteSpace(extension?.wide_bg_icon))
            {
                rmInstance.GetLocalPath(entity, extension?.wide_bg_icon, out wideImagePath);
            }
            else
            {
                wideImagePath = imagePath;
            }

            FSLogger.DebugC("[%s1]", imagePath);
            FSLogger.DebugC("[%s2]", wideImagePath);

            // Must come after both paths are set, because UpdateResource reads them.
            UpdateResource();

            // The button appears only when the extension exists and its btn_text is non-empty; a
            // missing extension hides it.
            needShowButton = extension != null && !string.IsNullOrEmpty(extension.btn_text);

            if (needShowButton)
            {
                // The tile is focusable only while the button is shown.
                Focusable = true;
                button.Text = extension.btn_text;
                button.Show();

                // Brings the button's focus in line with the tile's current focus, since the
                // content may change while the tile is already focused.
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

            title.Text = uiData.title;
			// A null, empty or whitespace-only title hides the title box rather than showing blank
			// space.
			if (string.IsNullOrWhiteSpace(title.Text))
			{
                title.Hide();
            }
            else
            {
                title.Show();
            }
            title.UpdateLayout();

            subtitle.Text = uiData.subtitle;
            // The subtitle follows the same rule: it is hidden when blank and shown otherwise.
            if ( string.IsNullOrWhiteSpace(subtitle.Text) )
            {
                subtitle.Hide();
            }
            else
            {
                subtitle.Show();
            }
            subtitle.UpdateLayout();

            // Relayout after the button's visibility and text have changed.
            buttonLayout.UpdateLayout();

            // In right-to-left UI the frame is anchored to its parent's top-right corner;
            // otherwise it is anchored to the top-left.
            if(SystemProperty.Instance.UIDirection == UIDirection.Rtl)
            {
                bgFrame.PivotPoint = PivotPoint.TopRight;
                bgFrame.ParentOrigin = ParentOrigin.TopRight;
            }
            else
            {
                bgFrame.PivotPoint = PivotPoint.TopLeft;
                bgFrame.ParentOrigin = ParentOrigin.TopLeft;
            }
            bgFrame.UpdateLayout();
        }

        /// <summary>
        /// Applies image resources after the base class runs its own. Dummy tiles clear both
        /// images; real tiles get the wide or normal background path and the fixed gradient
        /// resource.
        /// </summary>
        internal override void UpdateResource()
        {
            base.UpdateResource();

            if(isDummy)
            {
                // Each image property is written only when it differs from the target value, so
                // unchanged values are not assigned again.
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
                // Picks wideImagePath in a wide window and imagePath otherwise, then assigns it
                // only if the current background differs.
                if (bgFrame.BackgroundImage != (CurrentState.IsWideWindow ? wideImagePath : imagePath))
                {
                    bgFrame.BackgroundImage = CurrentState.IsWideWindow ? wideImagePath : imagePath;
                }

                if (bottomGradient.ResourceUrl != VPGUIDef.TOPBANNER_BOTTOM_GRADIENT)
                {
                    bottomGradient.ResourceUrl = VPGUIDef.TOPBANNER_BOTTOM_GRADIENT;
                }
            }
        }

        /// <summary>
        /// Returns the size last set on the view by Create or UpdateSize, for example 123x31 in
        /// portrait or 303x56 in a wide landscape window.
        /// </summary>
        public override UnitSize UnfocusedUnitSize()
        {
            return MyFluxView.UnitSize;
        }
        /// <summary>
        /// Returns the fixed DOXYGEN description.
        /// </summary>
        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
