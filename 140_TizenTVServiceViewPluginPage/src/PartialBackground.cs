/*
 * Builds and manages a full-window background for the system menu that switches between a normal
 * look and a partial (transparent) look. The constructor builds a fixed tree of layouts under the
 * given root: a live blur area, a content column with a top padding strip, top-menu and preview
 * slots, transparent touch catchers over those slots, and a lighting image. SetTransparent sets
 * the shared partialMode flag, and the touch handlers, paddings and colour chips all read it.
 * OnShow creates the blur and applies per-tile colours, OnHide disposes the blur, and OnDestroy
 * releases every view. UpdateSize re-applies window size and portrait scaling, and
 * NeedToUpdateSize reports when that is needed.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Background Concrete Class
    /// IsTransparent true : Blur
    /// IsTransparent false : BG
    /// </summary>
    internal class PartialBackground
    {
        /// <summary>
        /// Properties
        /// </summary>
        private Layout rootLayout = default;
        private Layout bgFlexH = default;
        private Layout bgFrame = default;
        private Layout blurbgLayout = default;
        private Layout blurWrapper = default;
        /// <summary>
        /// Created lazily by CreateBlurView and disposed in OnHide, so it is null while hidden;
        /// code outside OnShow guards it with null checks.
        /// </summary>
        private BlurView blurView = default;
        private Layout contentFlexVLayout = default;
        private Component paddingComponent = default;
        private Layout bgLayout = default;
        private Layout topMenuLayout = default;
        private Layout previewLayout = default;
        private LightingImageBox lighting = default;
        /// <summary>
        /// True while the background is in partial (transparent) mode; set only by SetTransparent
        /// and read by both touch handlers and both padding getters.
        /// </summary>
        private bool partialMode = default;
        /// <summary>
        /// Portrait state cached at the last UpdateSize; NeedToUpdateSize compares it with
        /// CurrentState.PortraitMode to detect a rotation.
        /// </summary>
        private bool currentPortraitMode = default;

        /// <summary>
        /// Content is scaled by this in portrait while its width is divided by it, so the scaled
        /// result still spans the window.
        /// </summary>
        private static readonly float PORTRAIT_SCALE = 0.75f;
        private static readonly int PORTRAIT_TOP_PADDING = 107;
        /// <summary>
        /// Partial-mode top offset in portrait; GetBGTopPadding and GetBlurTopPadding derive their
        /// paddings from it.
        /// </summary>
        private static readonly int PORTRAIT_PARTIAL_TOP_PADDING = 188;
        private static readonly int TOP_PADDING = 71;

        /// <summary>
        /// Throttles the Back key that PaddingComponentTouchEvent injects, so that one key is sent
        /// per 300 ms timer run.
        /// </summary>
        private Timer keyTimer = default;

        //touch area object
        private Layout topmenuTouchBGLayout = null;
        private Layout topmenuTouchLayout = null;
        private Layout previewTouchBGLayout = null;
        private Layout previewTouchLayout = null;
        /// <summary>
        /// Constructor
        /// </summary>
        public PartialBackground(Layout rootLayout)
        {
            this.rootLayout = rootLayout;

            // Outer container that holds both the blur background and the content column;
            // GetBgLayout hands it out and OnShow/OnHide toggle it.
            bgFrame = new Layout(LayoutTypes.Linear)
            {
                Name = "systemMenubgFrame",
                UnitSize = VPGUIConfig.WINDOW_SIZE,
            };
            bgFrame.LayoutParam.Rearrange = RearrangeRules.RelocateX;
            bgFrame.LayoutParam.ItemGap = 0;
            //gesture touch event trap is need for Partial
            bgFrame.DispatchTouchEvents = false;
            bgFrame.DispatchGestureEvents = false;
            rootLayout.Add(bgFrame);

            /// TopMenu / content Layout Background
            blurbgLayout = new Layout(LayoutTypes.Frame)
            {
                Name = "blurbgLayout",
                UnitSize = VPGUIConfig.WINDOW_SIZE,
            };
            blurbgLayout.LayoutParam.Align = Aligns.CenterBottom;
            blurbgLayout.LayoutParam.ItemGap = 0;
            bgFrame.Add(blurbgLayout);

            bgLayout = new Layout(LayoutTypes.Frame)
            {
                Name = "systemMenuBgLayout",
                UnitSize = VPGUIConfig.WINDOW_SIZE,
            };
            bgLayout.LayoutParam.ItemGap = 0;
            bgLayout.LayoutParam.EnableRTL = false;
            bgFrame.Add(bgLayout);

            // Vertical content column: padding strip, then top menu, then preview. In portrait it
            // is scaled from its centre-left pivot.
            contentFlexVLayout = new Layout(LayoutTypes.Frame)
            {
                Name = "systemMenucontentFlexVLayout",
                ParentOrigin = Tizen.NUI.ParentOrigin.CenterLeft,
                PivotPoint = Tizen.NUI.PivotPoint.CenterLeft,
                PositionUsesPivotPoint = true,
            };
            contentFlexVLayout.UnitSize = VPGUIConfig.WINDOW_SIZE;
            contentFlexVLayout.LayoutParam.ItemGap = 0;
            contentFlexVLayout.LayoutParam.EnableRTL = true;
            bgLayout.Add(contentFlexVLayout);

            // Top strip above the top menu; its height switches between TOP_PADDING and
            // PORTRAIT_TOP_PADDING in UpdateSize. Its touch handler injects Back in partial mode
            // and swallows touches otherwise.
            paddingComponent = new Component()
            {
                Name = "paddingComponent",
                UnitSizeHeight = TOP_PADDING,
                UnitSizeWidth = VPGUIConfig.WINDOW_WIDTH,
                LayoutParam = {
                    WidthResizePolicy = ResizePolicyTypes.Expand,
                    HeightResizePolicy = ResizePolicyTypes.Fixed
                }
            };
            // Touch and tap input are enabled so that the strip actually receives the TouchEvent
            // handler below.
            paddingComponent.InputEnabler["Touch"] = true;
            paddingComponent.InputEnabler["Tap"] = true;
            paddingComponent.TouchEvent += new EventHandlerWithReturnType<object, View.TouchEventArgs, bool>(PaddingComponentTouchEvent);
            contentFlexVLayout.Add(paddingComponent);

            topMenuLayout = new Layout(LayoutTypes.Linear)
            {
                Name = "topMenuLayout",
                UnitSizeHeight = 21,
            };
            topMenuLayout.LayoutParam.ItemGap = 0;
            topMenuLayout.UnitSizeWidth = VPGUIConfig.WINDOW_WIDTH;
            contentFlexVLayout.Add(topMenuLayout);

            {
                // Starts in normal mode, which has no blur top padding; SetTransparent and
                // UpdateSize recompute it later.
                blurbgLayout.LayoutParam.Padding.Top = 0;
                blurbgLayout.UpdateLayout();

                /// dummy layout for touch event
                topmenuTouchBGLayout = new Layout(LayoutTypes.Frame)
                {
                    Name = "topmenuTouchBGLayout",
                };
                topmenuTouchBGLayout.LayoutParam.ItemGap = 0;

                //gesture touch event trap is need for Partial
                topmenuTouchBGLayout.DispatchTouchEvents = false;
                topmenuTouchBGLayout.DispatchGestureEvents = false;
                topmenuTouchBGLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Expand;
                topmenuTouchBGLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Expand;
                topmenuTouchBGLayout.LayoutParam.Align = Aligns.Center;
                topmenuTouchBGLayout.UpdateLayout();
                topMenuLayout.Add(topmenuTouchBGLayout);

                /// Top bar dummy Layout
                topmenuTouchLayout = new Layout(LayoutTypes.Frame)
                {
                    Name = "topmenuTouchLayout",
                };
                topmenuTouchLayout.LayoutParam.ItemGap = 0;
                topmenuTouchLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Expand;
                topmenuTouchLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Expand;
                topmenuTouchLayout.LayoutParam.Align = Aligns.Center;
                // The inner touch layer carries the handler, and the outer layer is what
                // SetTransparent hides or shows to turn touch catching off or on.
                topmenuTouchLayout.TouchEvent += new EventHandlerWithReturnType<object, View.TouchEventArgs, bool>(ContentLayoutTouchEvent);
                topmenuTouchLayout.UpdateLayout();
                topmenuTouchBGLayout.Add(topmenuTouchLayout);

                // Background behind the blur view; its colour chip is CC_BG230 in normal mode and
                // CC_BG200 in partial mode, set in SetTransparent.
                blurWrapper = new Layout(LayoutTypes.Frame)
                {
                    Name = "blurLayout",
                    ThemeBackgroundColorChip = "CC_BG230",
                    UnitSize = VPGUIConfig.WINDOW_SIZE,
                };
                blurWrapper.LayoutParam.ItemGap = 0;
                blurWrapper.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Expand;
                blurWrapper.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Expand;
                blurbgLayout.Add(blurWrapper);

                rootLayout.UpdateLayout();

                previewLayout = new Layout(LayoutTypes.Linear)
                {
                    Name = "previewLayout",
                    ThemeBackgroundColorChip = Tizen.TV.UIFW.UIConfig.ColorChipTable.Instance.ExistColorChip("CC_Home_System280") ? "CC_Home_System280" : "CC_Basic240",
                    UnitSizeHeight = 43,
                    UnitSizeWidth = VPGUIConfig.WINDOW_WIDTH,
                };
                previewLayout.LayoutParam.ItemGap = 0;
                previewLayout.LayoutParam.Align = Aligns.CenterTop;
                contentFlexVLayout.Add(previewLayout);

                /// dummy layout for touch event
                previewTouchBGLayout = new Layout(LayoutTypes.Frame)
                {
                    Name = "previewTouchBGLayout",
                };
                previewTouchBGLayout.LayoutParam.ItemGap = 0;

                previewTouchBGLayout.DispatchTouchEvents = false;
                previewTouchBGLayout.DispatchGestureEvents = false;
                previewTouchBGLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Expand;
                previewTouchBGLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Expand;
                previewTouchBGLayout.LayoutParam.Align = Aligns.Center;
                previewTouchBGLayout.UpdateLayout();
                previewLayout.Add(previewTouchBGLayout);

                /// preview dummy Layout
                previewTouchLayout = new Layout(LayoutTypes.Frame)
                {
                    Name = "priviewTouchLayout",
                };
                previewTouchLayout.LayoutParam.ItemGap = 0;
                previewTouchLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Expand;
                previewTouchLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Expand;
                previewTouchLayout.LayoutParam.Align = Aligns.Center;
                previewTouchLayout.TouchEvent += new EventHandlerWithReturnType<object, View.TouchEventArgs, bool>(ContentLayoutTouchEvent);
                previewTouchLayout.UpdateLayout();
                previewTouchBGLayout.Add(previewTouchLayout);

                /// HomeButton / Bixby / Search / Advertisement
                bgFlexH = new Layout(LayoutTypes.Grid)
                {
                    Name = "layoutFlexV",
                    UnitSize = VPGUIConfig.WINDOW_SIZE,
                };
                bgFlexH.LayoutParam.ItemGap = 0;
                bgFlexH.LayoutParam.Align = Aligns.Center;
                bgFrame.Add(bgFlexH);

                lighting = new LightingImageBox()
                {
                    Name = "PartialLightingImageBox"
                };
                bgFlexH.Add(lighting);

                rootLayout.Add(bgFlexH);
                rootLayout.UpdateLayout();
            }
        }
        /// <summary>
        /// Handler for both touch layers. In partial mode it returns false and leaves the touch
        /// unhandled. Otherwise a primary-button press, while the current focus check passes, sends
        /// TriggerPartialToNormal and consumes the event. Moves, releases and other buttons fall
        /// through to false.
        /// </summary>
        private bool ContentLayoutTouchEvent(object source, View.TouchEventArgs e)
        {
            if (partialMode)
            {
                return false;
            }

            if (e.Touch.GetMouseButton(0) == MouseButton.Primary)
            {
                if (e.Touch.GetState(0) == PointStateType.Down)
                {
                    if (CurrentState.IsFocused(FocusType.Current))
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.TriggerPartialToNormal, null);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Handler for the top padding strip. It always returns true, so every touch reaching the
        /// strip is consumed. In partial mode a primary-button press injects a Back key-down,
        /// unless the throttle timer is still running. For example, two presses 100 ms apart send
        /// only one Back.
        /// </summary>
        private bool PaddingComponentTouchEvent(object source, View.TouchEventArgs e)
        {
            if (!partialMode)
            {
                return true;
            }

            if (e.Touch.GetMouseButton(0) == MouseButton.Primary)
            {
                if (e.Touch.GetState(0) == PointStateType.Down)
                {
                    if (keyTimer == null)
                    {
                        // The timer is created on the first press and reused; its Tick returns
                        // false so that it stops after a single 300 ms interval.
                        keyTimer = new Timer(300);
                        keyTimer.Tick += (keySource, keyEvent) =>
                        {
                            return false;
                        };
                    }

                    if (!keyTimer.IsRunning())
                    {
                        Key key = new Key();
                        key.State = Key.StateType.Down;
                        key.KeyPressedName = "XF86Back";

                        Window.Instance.FeedKey(key);
                    }
                    // Start runs on every press, including presses that were throttled.
                    keyTimer.Start();
                }
            }

            return true;
        }

        /// <summary>
        /// Blur top padding: zero in normal mode. In partial mode it is the top offset plus the
        /// top-menu height. With the constructor's height of 21, that gives 188 - 2 + 21 = 207 in
        /// portrait or 71 + 21 = 92 in landscape.
        /// </summary>
        private int GetBlurTopPadding()
        {
            int padding = 0;
            if (partialMode)
            {
                padding = (currentPortraitMode ? PORTRAIT_PARTIAL_TOP_PADDING - 2 : TOP_PADDING) + topMenuLayout.UnitSizeHeight;
            }
            return padding;
        }

        /// <summary>
        /// Mirrors the lighting whenever the UI direction changes.
        /// </summary>
        private void UIDirectionChangedEvent(object sender, FluxView.DirectionChangedEventArgs e)
        {
            LightingRotation();
        }

        /// <summary>
        /// Rotates the lighting 0 degrees about the Y axis for left-to-right, and 180 degrees
        /// (mirrored horizontally) for any other direction. It does nothing when lighting has
        /// already been disposed.
        /// </summary>
        private void LightingRotation()
        {
            if (lighting != null)
            {
                if (SystemProperty.Instance.UIDirection == UIDirection.LTR)
                {
                    lighting.Orientation = new Rotation(new Radian((new Degree(0.0f))), new Vector3(0, 1, 0));
                }
                else
                {
                    lighting.Orientation = new Rotation(new Radian((new Degree(180.0f))), new Vector3(0, 1, 0));
                }

                lighting.UpdateLayout();
            }
        }

        /// <summary>
        /// Shifts the content column down only in partial portrait mode, by 188 - 107 = 81 units.
        /// In every other case it returns 0, which is the default for int.
        /// </summary>
        private int GetBGTopPadding()
        {
            if (partialMode && currentPortraitMode)
            {
                return PORTRAIT_PARTIAL_TOP_PADDING - PORTRAIT_TOP_PADDING;
            }

            return default;
        }

        /// <summary>
        /// Scaling Check
        /// </summary>
        /// <returns></returns>
        public bool NeedToUpdateSize()
        {
            FSLogger.ErrorC("curruntPortraitMode = %s1, CurrentState.PortraitMode = %s2, bgLayout.UnitSize = %d1", bgLayout.UnitSize?.Width ?? 0, currentPortraitMode ? "T" : "F", CurrentState.PortraitMode ? "T" : "F");
            return (currentPortraitMode != CurrentState.PortraitMode) || bgLayout.UnitSize != VPGUIConfig.WINDOW_SIZE;
        }

        /// <summary>
        /// Create Blur
        /// </summary>
        private void CreateBlurView()
        {
            if (blurView == null)
            {
                blurView = new BlurView(BlurView.BlurViewType.Live, BlurView.BlurViewStyle.CARD_DARK)
                {
                    UnitSize = blurWrapper.UnitSize,
                };
                blurWrapper.Add(blurView);
                blurView.Activate(CurrentState.CurrentMode == ShowMode.PREVIEW);
                blurView.Show();
            }
            else
            {
                blurView.UnitSize = blurWrapper.UnitSize;
            }
        }

        /// <summary>
        /// **Layout Update
        /// </summary>
        /// <param name="enable"></param>
        public void SetTransparent(bool enable)
        {
            FSLogger.DebugC("SetTransparent: %s1", enable ? "TRUE" : "FALSE");
            partialMode = enable;
            if (enable)
            {
                blurView?.Resume();

                lighting.Hide();
                topmenuTouchBGLayout.Hide(); //Hide Touch Area layout
                previewTouchBGLayout.Hide();
            }
            else //Restore from Partial mode to normal mode
            {
                blurView?.ShowStoredCapture();
                lighting.Show();

                topmenuTouchBGLayout.Show(); //Show Touch Area layout
                topmenuTouchBGLayout.RaiseToTop();
                topmenuTouchBGLayout.UpdateLayout();

                previewTouchBGLayout.Show();
                previewTouchBGLayout.RaiseToTop();
                previewTouchBGLayout.UpdateLayout();
            }

            // Paddings, colour and blur size are re-applied in both directions, children first and
            // the root last, so the new padding is laid out in one pass.
            blurWrapper.ThemeBackgroundColorChip = enable ? "CC_BG200" : "CC_BG230";

            blurbgLayout.LayoutParam.Padding.Top = GetBlurTopPadding();
            blurbgLayout.UpdateLayout();

            bgLayout.LayoutParam.Padding.Top = GetBGTopPadding();
            bgLayout.UpdateLayout();

            rootLayout.UpdateLayout();

            // The blur type is reset to Live after the mode change, and the blur is re-sized to
            // its wrapper.
            if (blurView != null)
            {
                blurView.BlurType = BlurView.BlurViewType.Live;
                blurView.UnitSize = blurWrapper.UnitSize;
            }
        }

        /// <summary>
        /// GetLayout function
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Layout GetLayout(SystemLayerType type)
        {
            switch (type)
            {
                case SystemLayerType.preview:
                    return previewLayout;
                case SystemLayerType.topmenu:
                    return topMenuLayout;
            }

            return default;
        }

        /// <summary>
        /// Sets the blur dim colour for the selected tile. An explicit lite_system_bg_colorchip in
        /// the tile's extension wins. Otherwise the tile ID chooses CC_Home_side_3 for IDs
        /// containing game.category, CC_Home_side_5 for art or work categories, and CC_Home_side_1
        /// for anything else or a null ID. It then initialises the lighting with the tile's
        /// landscape and portrait URLs.
        /// </summary>
        private void UpdateLiteBG()
        {
            var extension = CurrentStateManager.SelectedPageTile?.CurrentElement?.UiExtension?.ToObject<LiteThemeExtension>();
            // blurView is dereferenced without a check, so this must run after CreateBlurView, as
            // it does in OnShow.
            try
            {
                if (string.IsNullOrWhiteSpace(extension?.lite_system_bg_colorchip))
                {
                    var catId = CurrentStateManager.SelectedPageTile?.ID;
                    if (catId?.Contains(@"game.category") ?? false)
                    {
                        /// games
                        blurView.AlternativeDimColor = Tizen.TV.UIFW.UIConfig.ColorChipTable.Instance.GetColor("CC_Home_side_3");
                    }
                    else if (catId?.Contains(@"art.category") == true || catId?.Contains(@"work.category") == true)
                    {
                        blurView.AlternativeDimColor = Tizen.TV.UIFW.UIConfig.ColorChipTable.Instance.GetColor("CC_Home_side_5");
                    }
                    else
                    {
                        blurView.AlternativeDimColor = Tizen.TV.UIFW.UIConfig.ColorChipTable.Instance.GetColor("CC_Home_side_1");
                    }
                }
                else
                {
                    blurView.AlternativeDimColor = Tizen.TV.UIFW.UIConfig.ColorChipTable.Instance.GetColor(extension.lite_system_bg_colorchip);
                }
                FSLogger.DebugC("UpdateBlurView Color %s1", blurView.AlternativeDimColor?.ToString());
                lighting.Init(extension?.lighting_url, extension?.lighting_url_portrait, currentPortraitMode);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("ID : %s1 -> BGColor : %s2", CurrentStateManager.SelectedPageTile?.ID, extension?.lite_system_bg_colorchip);
                FSLogger.Error(e);
                /// default state
            }
        }
        /// <summary>
        /// Returns the outer frame, the single view that holds the whole background.
        /// </summary>
        public Layout GetBgLayout()
        {
            return bgFrame;
        }

        /// <summary>
        /// CreateBlurView must come before UpdateLiteBG, because the colour code uses blurView.
        /// Opacity is restored to undo OnHide.
        /// </summary>
        public void OnShow()
        {
            CreateBlurView();
            UpdateLiteBG();

            bgFrame.Show();

            contentFlexVLayout.Opacity = 1.0f;
            bgFlexH.Opacity = 1.0f;
        }

        /// <summary>
        /// Disposes the blur so it is rebuilt on the next OnShow, and fades the content column and
        /// lighting grid to zero opacity as well as hiding the frame.
        /// </summary>
        public void OnHide()
        {
            bgFrame.Hide();

            EraseUtil.DisposeAndErase(ref blurView);

            contentFlexVLayout.Opacity = 0.0f;
            bgFlexH.Opacity = 0.0f;
        }

        /// <summary>
        /// Releases every view, the timer, the lighting and the blur. The two touch layers have
        /// their ContentLayoutTouchEvent handler removed just before their own disposal.
        /// </summary>
        public void OnDestroy()
        {
            EraseUtil.DisposeAndEraseLayout(ref contentFlexVLayout);
            EraseUtil.DisposeAndEraseLayout(ref topMenuLayout);
            EraseUtil.DisposeAndEraseLayout(ref previewLayout);
            EraseUtil.DisposeAndEraseLayout(ref bgFlexH);
            EraseUtil.DisposeAndEraseLayout(ref bgFrame);
            
            EraseUtil.DisposeAndEraseLayout(ref blurWrapper);
            EraseUtil.DisposeAndEraseLayout(ref bgLayout);
            EraseUtil.DisposeAndEraseLayout(ref blurbgLayout);
            EraseUtil.DisposeAndEraseLayout(ref topmenuTouchBGLayout);
            //topmenuTouchLayout have touch event
            topmenuTouchLayout.TouchEvent -= new EventHandlerWithReturnType<object, View.TouchEventArgs, bool>(ContentLayoutTouchEvent);
            EraseUtil.DisposeAndEraseLayout(ref topmenuTouchLayout);
            EraseUtil.DisposeAndEraseLayout(ref previewTouchBGLayout);
            //previewTouchLayout have touch event
            previewTouchLayout.TouchEvent -= new EventHandlerWithReturnType<object, View.TouchEventArgs, bool>(ContentLayoutTouchEvent);
            EraseUtil.DisposeAndEraseLayout(ref previewTouchLayout);

            //Component
            EraseUtil.DisposeAndEraseComponent(ref paddingComponent);

            EraseUtil.DisposeAndEraseTimer(ref keyTimer);

            EraseUtil.DisposeAndErase(ref lighting);

            EraseUtil.DisposeAndErase(ref blurView);
        }

        /// <summary>
        /// Re-applies the window size and orientation to every layer. currentPortraitMode is
        /// updated first because both padding getters and the lighting resource read it. In
        /// portrait the padding strip grows to 107 and the column is scaled by 0.75 with widths
        /// divided by 0.75. For example, a window width of 1920 becomes 2560, which scales back to
        /// 1920.
        /// </summary>
        private void UpdateSize()
        {
            currentPortraitMode = CurrentState.PortraitMode;
            bgFrame.UnitSize = VPGUIConfig.WINDOW_SIZE;
            blurbgLayout.UnitSize = VPGUIConfig.WINDOW_SIZE;
            blurbgLayout.LayoutParam.Padding.Top = GetBlurTopPadding();
            blurbgLayout.UpdateLayout();

            if (blurView != null)
            {
                blurView.UnitSize = blurWrapper.UnitSize;
            }

            lighting.SetLightingResource(currentPortraitMode);

            bgLayout.UnitSize = VPGUIConfig.WINDOW_SIZE;
            // Resetting the full window size here also restores the column width in landscape,
            // where the branch below sets only the child widths.
            contentFlexVLayout.UnitSize = VPGUIConfig.WINDOW_SIZE;
            bgLayout.LayoutParam.Padding.Top = GetBGTopPadding();
            bgLayout.UpdateLayout();
            bgFrame.UpdateLayout();

            if (currentPortraitMode)
            {
                paddingComponent.UnitSizeHeight = PORTRAIT_TOP_PADDING;

                //scale resizing for Portrait
                contentFlexVLayout.Scale = new Vector3(PORTRAIT_SCALE, PORTRAIT_SCALE, 1.0f);
                contentFlexVLayout.UnitSizeWidth = (int)(VPGUIConfig.WINDOW_WIDTH / PORTRAIT_SCALE);
                previewLayout.UnitSizeWidth = (int)(VPGUIConfig.WINDOW_WIDTH / PORTRAIT_SCALE);
                topMenuLayout.UnitSizeWidth = (int)(VPGUIConfig.WINDOW_WIDTH / PORTRAIT_SCALE);
            }
            else
            {
                paddingComponent.UnitSizeHeight = TOP_PADDING;

                contentFlexVLayout.Scale = new Vector3(1.0f, 1.0f, 1.0f);
                previewLayout.UnitSizeWidth = VPGUIConfig.WINDOW_WIDTH;
                topMenuLayout.UnitSizeWidth = VPGUIConfig.WINDOW_WIDTH;
            }

            contentFlexVLayout.UpdateLayout();

            // The touch layers are re-laid out and raised again so that they stay above the
            // resized slot content.
            previewTouchBGLayout.UpdateLayout();
            previewTouchBGLayout.RaiseToTop();

            topmenuTouchBGLayout.UpdateLayout();
            topmenuTouchBGLayout.RaiseToTop();
        }

        /// <summary>
        /// Called after a rotation; it re-runs the full size update.
        /// </summary>
        public void OnAngleChanged()
        {
            UpdateSize();
        }

        /// <summary>
        /// WindowScaleChange
        /// </summary>
        public void UpdateLayout()
        {
            bgFrame.UpdateLayout();
        }
    }
}
