/*
 * Shows a top-banner card with a title, subtitle, optional button and guide text over a background
 * image picked by orientation, window width and text direction. Create builds a fixed tree of
 * nested layouts, CreateParts fills it with three text boxes and a button, and UpdateView writes
 * an entity's UI JSON into them; Update runs that last step again for new data. UpdateSize
 * switches between the landscape and portrait sizes only when the portrait state changes, and
 * UpdateResource with GetImagePath chooses among the six stored background paths. Focus on the
 * view is handed to the button, and Destroy disposes the parts first, then the layouts, then the
 * outer frame.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using FluxLayout = Tizen.TV.FLUX.Component.Layout;
using FluxTextBox = Tizen.TV.FLUX.Component.TextBox;
using FluxButtonBasicText = Tizen.TV.FLUX.Component.ButtonBasicText;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPTopBannerAccountView : VPViewBase
    {
        /// <summary>
        /// Target of the "extension" JSON object, filled through Newtonsoft ToObject, which maps
        /// JSON keys to these properties by name; any key missing from the JSON leaves its property
        /// null. A blank btn_text hides the button, and each blank icon falls back to the focused
        /// background path.
        /// </summary>
        private class ButtonExtension
        {
            public string btn_text { get; set; }
            public string guide_text { get; set; }
            public string wide_bg_icon { get; set; }
            public string portrait_bg_icon { get; set; }
            public string rtl_wide_bg_icon { get; set; }
            public string rtl_portrait_bg_icon { get; set; }
            public string rtl_focused_bg_icon { get; set; }
        }

        // Component
        private FluxLayout bgFrame = null;
        private FluxLayout bgLayout = null;
        private FluxLayout contentBGFrame = null;
        private FluxLayout contentBGLayout = null;
        private FluxLayout bottomContentLayout = null;
        private FluxLayout guideLayout = null;
        private FluxLayout textLayout = null;
        private FluxLayout buttonLayout = null;

        private FluxTextBox guide = null;
        private FluxTextBox title = null;
        private FluxTextBox subtitle = null;
        private FluxButtonBasicText button = null;

        /// <summary>
        /// Portrait state last applied by UpdateSize, compared against the inherited PortraitMode.
        /// It starts false, so a first update in landscape changes no sizes and the sizes set in
        /// Create stay in force.
        /// </summary>
        private bool currentPortraitMode = false;

        // Unit Size
        private readonly UnitSize totalWideSize = new UnitSize(303, 56);
        private readonly UnitSize bottomGradientWideSize = new UnitSize(303, 12);

        private readonly UnitSize totalSize = new UnitSize(228, 56);
        private readonly UnitSize bottomGradientSize = new UnitSize(228, 12);

        private readonly UnitSize guideSize = new UnitSize(62, 9);

        // Focused
        private readonly UnitSize textLayoutSize = new UnitSize(228, 35);
        /// <summary>
        /// The bottom row is split into a 132-wide button area and a 96-wide guide area, which
        /// together fill the 228 width.
        /// </summary>
        private readonly UnitSize bottomLayoutSize = new UnitSize(228, 21);
        private readonly UnitSize buttonLayoutSize = new UnitSize(132, 21);
        private readonly UnitSize guideLayoutSize = new UnitSize(96, 21);
        private readonly UnitSize titleSize = new UnitSize(132, 16);
        private readonly UnitSize subtitleSize = new UnitSize(132, 12);
        private readonly UnitSize buttonSize = new UnitSize(43, 9);


        // Padding
        private readonly int buttonTopPadding = 1;
        private readonly int guideTopPadding = 5;
        private readonly int leftPadding = 10;

        /// <summary>
        /// Portrait heights add up the same way: text area 34 plus bottom row 26 gives 60, and the
        /// 67 and 56 widths of the button and guide areas fill the 123 width.
        /// </summary>
        private readonly UnitSize totalSize_Portrait = new UnitSize(123, 60);

        private readonly UnitSize bottomGradientSize_Portrait = new UnitSize(123, 12);

        private readonly UnitSize guideSize_Portrait = new UnitSize(48, 9);

        // Focused
        private readonly UnitSize textLayoutSize_Portrait = new UnitSize(123, 34);
        private readonly UnitSize bottomLayoutSize_Portrait = new UnitSize(123, 26);
        private readonly UnitSize buttonLayoutSize_Portrait = new UnitSize(67, 26);
        private readonly UnitSize guideLayoutSize_Portrait = new UnitSize(56, 26);
        private readonly UnitSize titleSize_Portrait = new UnitSize(66, 12);
        private readonly UnitSize subtitleSize_Portrait = new UnitSize(66, 12);

        // Padding
        private readonly int buttonTopPadding_Portrait = 3;
        private readonly int guideTopPadding_Portrait = 7;
        private readonly int leftPadding_Portrait = 9;

        public static readonly string CLASS_ID = "TopBannerAccountView";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display preview for setup(ex: SmartThings setup).\n" +
                                                "@Required Item : unfocused_bg_icon, title, subtitle\n" +
                                                "@Extension : btn_text";


        //Application data related
        private bool needShowButton = true;
        /// <summary>
        /// Local path of the focused background; the extension paths below fall back to this value
        /// when their JSON entry is blank.
        /// </summary>
        private string imagePath = null;
        private string wideImagePath = null;
        private string portraitImagePath = null;
        private string imagePath_RTL = null;
        private string wideImagePath_RTL = null;
        private string portraitImagePath_RTL = null;

        // Constructor
        public VPTopBannerAccountView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.Debug("");
        }

        /// <summary>
        /// Factory that builds an instance registered under CLASS_ID with the given instance id.
        /// </summary>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.Debug($"Alloc : {instanceId} {CLASS_ID}");
            return new VPTopBannerAccountView(parent, CLASS_ID, instanceId);
        }

        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.Debug("Create: " + ClassID + " - " + InstanceID);
            base.Create(myView, entity);

            base.UpdateByRotation = true;
            // The initial size is picked from window width only; portrait sizes are applied later
            // by UpdateSize.
            myView.UnitSize = Page.CurrentState.IsWideWindow ? totalWideSize : totalSize;

            // The frame carries the background image and listens for text-direction changes so the
            // image can be chosen again for LTR or RTL.
            bgFrame = new FluxLayout(LayoutTypes.FrameLayout)
            {
                UnitSize = Page.CurrentState.IsWideWindow ? totalWideSize : totalSize,
                PositionUsesPivotPoint = true,
            };

            bgFrame.LayoutParam.WidthResizePolicy = ResizePolicyTypes.ParentSize;
            bgFrame.LayoutParam.HeightResizePolicy = ResizePolicyTypes.ParentSize;
            bgFrame.LayoutParam.Align = Aligns.HorizontalVerticalCenter;
            bgFrame.UIDirectionChangedEvent += UIDirectionChangedEvent;
            myView.Add(bgFrame);

            bgLayout = new FluxLayout(LayoutTypes.LinearX)
            {
                UnitSize = Page.CurrentState.IsWideWindow ? totalWideSize : totalSize,
            };

            bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.ParentSize;
            bgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.ParentSize;
            bgLayout.LayoutParam.Align = Aligns.HorizontalVerticalCenter;
            bgFrame.Add(bgLayout);

            // The content frame is sized with the plain landscape size even in a wide window, so
            // the text and button keep the 228 width while the background widens.
            contentBGFrame = new FluxLayout(LayoutTypes.FrameLayout)
            {
                UnitSize = totalSize,
            };

            contentBGFrame.LayoutParam.Rearrange = RearrangeRules.Top;
            contentBGFrame.LayoutParam.HeightResizePolicy = ResizePolicyTypes.ParentSize;
            bgLayout.Add(contentBGFrame);

            {
                contentBGLayout = new FluxLayout(LayoutTypes.LinearX)
                {
                    UnitSize = totalSize,
                };

                contentBGLayout.LayoutParam.Rearrange = RearrangeRules.Top;
                contentBGLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.ParentSize;
                contentBGLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.ParentSize;
                contentBGFrame.Add(contentBGLayout);


                // textLayout
                {
                    // Title and subtitle go into this area, 3 units below the top and indented by
                    // leftPadding.
                    textLayout = new FluxLayout(LayoutTypes.LinearX)
                    {
                        UnitSize = textLayoutSize,
                    };

                    textLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.ParentSize;
                    textLayout.LayoutParam.Padding.Top = 3;
                    textLayout.LayoutParam.Padding.Left = leftPadding;
                    textLayout.LayoutParam.ItemGap = 2;
                    contentBGLayout.Add(textLayout);
                    textLayout.UpdateLayout();
                }

                // bottomContentLayout
                {
                    // Bottom row that holds the button area and the guide area side by side.
                    bottomContentLayout = new FluxLayout(LayoutTypes.LinearY)
                    {
                        UnitSize = bottomLayoutSize,
                    };
                    bottomContentLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.ParentSize;
                    bottomContentLayout.LayoutParam.ItemGap = 0;
                    contentBGLayout.Add(bottomContentLayout);

                    // buttonLayout
                    {
                        // Button area, indented by the same left padding as the text so the button
                        // lines up with the title.
                        buttonLayout = new FluxLayout(LayoutTypes.LinearX)
                        {
                            UnitSize = buttonLayoutSize,
                        };
                        buttonLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.ParentSize;
                        buttonLayout.LayoutParam.Padding.Left = leftPadding;
                        buttonLayout.LayoutParam.Padding.Top = buttonTopPadding;
                        buttonLayout.LayoutParam.Align = Aligns.VerticalCenter;
                        bottomContentLayout.Add(buttonLayout);
                    }
                    // guideLayout
                    {
                        // Guide area, aligned to the top right of the bottom row and pushed down
                        // by guideTopPadding.
                        guideLayout = new FluxLayout(LayoutTypes.LinearX)
                        {
                            UnitSize = guideLayoutSize,
                        };

                        guideLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.ParentSize;
                        guideLayout.LayoutParam.Padding.Top = guideTopPadding;
                        guideLayout.LayoutParam.Align = Aligns.TopRight;
                        bottomContentLayout.Add(guideLayout);
                    }
                }
            }

            // Parts must be created after the layouts, because CreateParts adds them into
            // textLayout, buttonLayout and guideLayout.
            CreateParts();

            // The first fill runs only after the parts exist, since UpdateView writes into title,
            // subtitle, guide and button.
            UpdateView(entity);
        }


        /// <summary>
        /// A change of text direction only re-selects the background image through UpdateResource;
        /// the frame's pivot and origin are set again on the next UpdateView.
        /// </summary>
        private void UIDirectionChangedEvent(object sender, FluxView.DirectionChangedEventArgs e)
        {
            FSLogger.Info("UIDirectionChangedEvent");
            UpdateResource();
        }

        /// <summary>
        /// Builds the guide, title, subtitle and button and places each into its layout; Touch and
        /// Tap input is switched off on all four. The title and subtitle end long text with an
        /// ellipsis, while the button label clips it.
        /// </summary>
        private void CreateParts()
        {
            guide = new FluxTextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = guideSize,
                ThemeTextColorChip = "CC_Basic180",
                TextWeight = "QuavilorOneUI_400",
                PointSize = Constant.T12,
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Top,
            };
            guide.InputEnabler["Touch"] = false;
            guide.InputEnabler["Tap"] = false;
            guideLayout.Add(guide);

            title = new FluxTextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = titleSize,
                ThemeTextColorChip = "CC_Basic1100",
                TextWeight = "QuavilorOneUI_700",
                PointSize = Constant.T44,
                OverflowOption = (int)TextOverflow.Ellipsis,
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Bottom,
            };
            title.InputEnabler["Touch"] = false;
            title.InputEnabler["Tap"] = false;
            textLayout.Add(title);

            subtitle = new FluxTextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = subtitleSize,
                ThemeTextColorChip = "CC_Basic180",
                TextWeight = "QuavilorOneUI_500",
                PointSize = Constant.T28,
                OverflowOption = (int)TextOverflow.Ellipsis,
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Top,
            };
            subtitle.InputEnabler["Touch"] = false;
            subtitle.InputEnabler["Tap"] = false;
            textLayout.Add(subtitle);

            // The button is pinned to a single size by setting the minimum and maximum to the same
            // 43 by 9 value.
            button = new FluxButtonBasicText("C_ButtonBasicText_01")
            {
                Name = "button",
                UnitSize = buttonSize,
                MinimumUnitSize = buttonSize,
                MaximumUnitSize = buttonSize,
            };

            button.InputEnabler["Touch"] = false;
            button.InputEnabler["Tap"] = false;
            // The label element is looked up by name and cast; if the lookup or the cast gives
            // null, the label keeps its default overflow behaviour.
            var labelElement = button.GetElement("Label") as FluxTextBox;

            if (labelElement != null)
            {
                labelElement.OverflowOption = (int)TextOverflow.Clip;
            }
            buttonLayout.Add(button);

            // One relayout of the content tree after all parts are added places the new children.
            contentBGLayout.UpdateLayout();
        }

        /// <summary>
        /// Disposes only the four parts; the layouts that hold them are disposed afterwards by
        /// Destroy.
        /// </summary>
        private void DestroyParts()
        {
            EraseUtil.DisposeAndErase(ref button);
            EraseUtil.DisposeAndErase(ref subtitle);
            EraseUtil.DisposeAndErase(ref title);
            EraseUtil.DisposeAndErase(ref guide);
        }

        /// <summary>
        /// Tear-down goes from inner to outer: parts, then the layouts, then the frame, then the
        /// base class.
        /// </summary>
        public override void Destroy()
        {
            FSLogger.Debug("Destroy " + ClassID + " - " + InstanceID);

            DestroyParts();

            EraseUtil.DisposeAndErase(ref textLayout);
            EraseUtil.DisposeAndErase(ref buttonLayout);
            EraseUtil.DisposeAndErase(ref buttonLayout);
            EraseUtil.DisposeAndErase(ref guideLayout);
            EraseUtil.DisposeAndErase(ref bottomContentLayout);
            EraseUtil.DisposeAndErase(ref contentBGLayout);
            EraseUtil.DisposeAndErase(ref contentBGFrame);
            EraseUtil.DisposeAndErase(ref bgLayout);

            // The direction handler is removed before the frame is disposed, so the frame no
            // longer refers back to this view. The null check covers a Destroy that runs when
            // Create never built the frame.
            if (bgFrame != null)
            {
                bgFrame.UIDirectionChangedEvent -= UIDirectionChangedEvent;
            }
            EraseUtil.DisposeAndErase(ref bgFrame);

            base.Destroy();
        }

        /// <summary>
        /// Passes the view's focus on to the button, so the button shows its focused look whenever
        /// the card has focus.
        /// </summary>
        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.Debug("OnFocused " + ClassID + " - " + InstanceID);
            base.OnFocused(notifyEvent);
            button.SetFocus();
        }

        /// <summary>
        /// Takes focus off the button as soon as the card loses focus, the counterpart of
        /// OnFocused.
        /// </summary>
        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.Debug("OnUnfocused " + ClassID + " - " + InstanceID);
            base.OnUnfocused(selected, notifyEvent);
            button.KillFocus();
        }

        /// <summary>
        /// Lets the base class take the new entity first, then rebuilds texts, images and button
        /// state from its JSON.
        /// </summary>
        public override void Update(Entity entity)
        {
            FSLogger.Debug("Update " + ClassID + " - " + InstanceID);
            base.Update(entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Resizes the whole tree only when PortraitMode differs from the last applied state.
        /// Example: going from landscape to portrait sets the card to 123 by 60, the title to 66 by
        /// 12 with point size T32, and the left padding to 9. A change of window width alone does
        /// not run this block.
        /// </summary>
        private void UpdateSize()
        {
            if (currentPortraitMode != PortraitMode)
            {
                currentPortraitMode = PortraitMode;

                // The order of checks gives portrait mode priority over a wide window; the plain
                // landscape size is used only when neither applies.
                MyFluxView.UnitSize = currentPortraitMode ? totalSize_Portrait : Page.CurrentState.IsWideWindow ? totalWideSize : totalSize;

                bgFrame.UnitSize = currentPortraitMode ? totalSize_Portrait : Page.CurrentState.IsWideWindow ? totalWideSize : totalSize;
                bgLayout.UnitSize = currentPortraitMode ? totalSize_Portrait : Page.CurrentState.IsWideWindow ? totalWideSize : totalSize;
                // The content frame and its layout never take the wide size, matching how Create
                // sized them.
                contentBGFrame.UnitSize = currentPortraitMode ? totalSize_Portrait : totalSize;
                contentBGLayout.UnitSize = currentPortraitMode ? totalSize_Portrait : totalSize;

                // textLayout
                textLayout.UnitSize = currentPortraitMode ? textLayoutSize_Portrait : textLayoutSize;
                title.UnitSize = currentPortraitMode ? titleSize_Portrait : titleSize;
                title.PointSize = currentPortraitMode ? Constant.T32 : Constant.T44;
                subtitle.UnitSize = currentPortraitMode ? subtitleSize_Portrait : subtitleSize;
                subtitle.PointSize = currentPortraitMode ? Constant.T20 : Constant.T28;
                // Each layout is relaid after its children change size, and contentBGLayout last
                // so the outer layout sees the final sizes.
                textLayout.UpdateLayout();

                // buttonLayout
                buttonLayout.UnitSize = currentPortraitMode ? buttonLayoutSize_Portrait : buttonLayoutSize;
                buttonLayout.LayoutParam.Padding.Left = currentPortraitMode ? leftPadding_Portrait : leftPadding;
                buttonLayout.LayoutParam.Padding.Top = currentPortraitMode ? buttonTopPadding_Portrait : buttonTopPadding;
                buttonLayout.UpdateLayout();

                // guideLayout
                guideLayout.UnitSize = currentPortraitMode ? guideLayoutSize_Portrait : guideLayoutSize;
                guideLayout.LayoutParam.Padding.Top = currentPortraitMode ? guideTopPadding_Portrait : guideTopPadding;

                guide.UnitSize = currentPortraitMode ? guideSize_Portrait : guideSize;

                guideLayout.UpdateLayout();

                contentBGLayout.UpdateLayout();
            }
        }


        /// <summary>
        /// Parses the entity's UI JSON first, so invalid JSON throws before any view state changes.
        /// After that it sets sizes, texts, background paths, button visibility and focus, guide
        /// alignment, and finally anchors the frame for the text direction.
        /// </summary>
        private void UpdateView(Entity entity)
        {
            JObject bodyJson = JObject.Parse(entity?.CurrentElement?.UIJson);

            UpdateSize();

            NoScale = true;
            title.Text = bodyJson["title"]?.ToString();
            title.UpdateLayout();
            subtitle.Text = bodyJson["subtitle"]?.ToString();
            subtitle.UpdateLayout();
            {
                // Extension fields are read with null-propagation, so a missing "extension" object
                // leaves every extension path on the fallback and hides the button.
                ButtonExtension extension = bodyJson["extension"]?.ToObject<ButtonExtension>();
                string localFocusedBgIcon, localUnfocusedBgIcon;
                // Only the focused background's local path is kept; it becomes imagePath, which
                // the five GetLocalPath calls below fall back to.
                rmInstance.GetLocalPath(entity, bodyJson["focused_bg_icon"]?.ToString(), bodyJson["unfocused_bg_icon"]?.ToString(),
                                        out localFocusedBgIcon, out localUnfocusedBgIcon);
                // This assignment must come before the GetLocalPath calls, because each blank
                // extension icon copies imagePath at the time of its call.
                imagePath = localFocusedBgIcon;

                GetLocalPath(entity, out wideImagePath, extension?.wide_bg_icon);
                GetLocalPath(entity, out wideImagePath_RTL, extension?.rtl_wide_bg_icon);
                GetLocalPath(entity, out portraitImagePath, extension?.portrait_bg_icon);
                GetLocalPath(entity, out portraitImagePath_RTL, extension?.rtl_portrait_bg_icon);
                GetLocalPath(entity, out imagePath_RTL, extension?.rtl_focused_bg_icon);

                FSLogger.Debug($"[{imagePath}]");
                // The background is refreshed here, after all six paths are set, so GetImagePath
                // reads values from this entity and not from the previous one.
                UpdateResource();

                needShowButton = extension != null && !string.IsNullOrEmpty(extension.btn_text);

                // While a button is shown the card is focusable, and the button's focus is synced
                // to the view's current Focused state, since an update can arrive while the card
                // is focused.
                if (needShowButton)
                {
                    Focusable = true;
                    button.Text = extension.btn_text;
                    button.Show();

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
                    // Without button text the card is not focusable and the button is hidden.
                    Focusable = false;
                    button.Hide();
                }

                guide.Text = extension?.guide_text;
                // LineCount is read after the new text is set: a guide that fits on one line is
                // centred, and a longer one is aligned to the start.
                guide.HorizontalAlign = guide.LineCount == 1 ? HorizontalAlignment.Center : HorizontalAlignment.Begin;

                guide.UpdateLayout();
                contentBGLayout.UpdateLayout();
            }

            // In RTL the frame pivots on, and is anchored to, the top-right corner; otherwise it
            // uses the top-left corner.
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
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
        /// Turns one extension icon into a local path. A null, empty or whitespace path takes the
        /// current imagePath, so the fallback applies to all five extension icons.
        /// </summary>
        private void GetLocalPath(Entity entity, out string localBgIcon, string path)
        {
            // If rtl_focused_bg_icon not uploaded, use focused_bg_icon
            if (!string.IsNullOrWhiteSpace(path))
            {
                rmInstance.GetLocalPath(entity, path, out localBgIcon);
            }
            else
            {
                localBgIcon = imagePath;
            }
        }

        /// <summary>
        /// Runs after the base resource update. It returns early when the frame is null, which is
        /// the case before Create or after Destroy.
        /// </summary>
        internal override void UpdateResource()
        {
            base.UpdateResource();
            if (bgFrame == null) return;

            // When the inherited isDummy flag is set, the background image is cleared instead of
            // filled.
            if (isDummy)
            {
                if (bgFrame.BackgroundImage != null)
                {
                    bgFrame.BackgroundImage = null;
                }
            }
            else
            {
                // The image is assigned only when the chosen path differs from the current one, so
                // repeated calls with the same path leave the background untouched.
                if (bgFrame.BackgroundImage != GetImagePath())
                {
                    bgFrame.BackgroundImage = GetImagePath();
                }
            }
        }

        /// <summary>
        /// Picks the background by portrait mode first, then window width, then the plain size. Any
        /// direction other than LTR uses the RTL variant. Example: landscape in a wide window with
        /// RTL text returns wideImagePath_RTL.
        /// </summary>
        private string GetImagePath()
        {
            if (currentPortraitMode)
            {
                return SystemProperty.Instance.UIDirection == UIDirection.LTR ? portraitImagePath : portraitImagePath_RTL;
            }
            else if (Page.CurrentState.IsWideWindow)
            {
                return SystemProperty.Instance.UIDirection == UIDirection.LTR ? wideImagePath : wideImagePath_RTL;
            }
            else
            {
                return SystemProperty.Instance.UIDirection == UIDirection.LTR ? imagePath : imagePath_RTL;
            }
        }


        /// <summary>
        /// Gives the size the card takes when unfocused, using the same portrait, wide and plain
        /// order as UpdateSize. Example: in portrait it returns 123 by 60, whatever the window
        /// width.
        /// </summary>
        public override UnitSize UnfocusedUnitSize()
        {
            return currentPortraitMode ? totalSize_Portrait : Page.CurrentState.IsWideWindow ? totalWideSize : totalSize;
        }

        /// <summary>
        /// Returns the static description text kept in DOXYGEN.
        /// </summary>
        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
