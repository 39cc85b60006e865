/*
 * Builds and drives a layered backdrop for the system menu: a blurred, tinted layer under a
 * content column, whose top strip turns taps into a Back key and whose preview layout is handed
 * out through GetLayout. The constructor attaches the whole view tree to the given root layout.
 * OnShow creates the blur view, tints it from the selected page tile and fades the frame in.
 * OnHide stops the fade and disposes the blur view, so every show builds a fresh one.
 * OnAngleChanged resizes everything for portrait or landscape, and NeedToUpdateSize tells callers
 * whether the recorded orientation or frame size no longer matches.
 */
using System;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Component = Tizen.TV.FLUX.Component.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;
using ColorChipTable = Tizen.TV.UIFW.UIConfig.ColorChipTable;


namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class PartialUIBackground
    {
        /// <summary>
        /// Portrait content is drawn at three quarters size, and UpdateSize divides its unit size
        /// by the same factor so the scaled column still spans the window.
        /// </summary>
        static readonly float PORTRAIT_SCALE = 0.75f;
        static readonly int PORTRAIT_TOP_PADDING = 277;
        /// <summary>
        /// 277 - 67 = 210. GetBlurTopPadding subtracts 2 more, so in portrait the blur starts 208
        /// units down while the touch strip is 277 tall.
        /// </summary>
        static readonly int PORTRAIT_PARTIAL_TOP_PADDING = PORTRAIT_TOP_PADDING - 67;
        /// <summary>
        /// In landscape this is both the touch strip's height and the blur's top inset.
        /// </summary>
        static readonly int TOP_PADDING = 92;
        Layout rootLayout = null;
        Layout bgFrame = null;
        Layout blurbgLayout = null;
        Layout blurWrapper = null;
        BlurView blurView = null;
        Layout contentFlexVLayout = null;
        Component paddingComponent = null;
        Layout bgLayout = null;
        Layout previewLayout = null;
        /// <summary>
        /// Orientation last applied by UpdateSize. GetBlurTopPadding reads it, and NeedToUpdateSize
        /// compares it with CurrentState.PortraitMode.
        /// </summary>
        bool currentPortraitMode = false;
        /// <summary>
        /// Created on the first tap and reused afterwards; while it runs, further taps do not feed
        /// another Back key.
        /// </summary>
        Timer keyTimer = null;
        /// <summary>
        /// The animation lasts 600 ms, but OnShow places the opacity change between 300 and 600 ms,
        /// giving a 300 ms wait followed by a 300 ms fade.
        /// </summary>
        FluxAnimation showAnimation = new FluxAnimation(600)
        {
            DefaultAlphaFunction = new AlphaFunction(Constant.CURVE_BASIC_V1, Constant.CURVE_BASIC_V2),
            EndAction = Animation.EndActions.Cancel
        };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rootLayout">
        /// root Layout of ViewPluginPages
        /// </param>
        public PartialUIBackground(Layout rootLayout)
        {
            // Builds the tree rootLayout > bgFrame > (blurbgLayout > blurWrapper, bgLayout >
            // contentFlexVLayout > (paddingComponent, previewLayout)). The blur view itself is
            // only added later by OnShow.
            this.rootLayout = rootLayout;

            bgFrame = new Layout(LayoutTypes.FLUX_LAYOUT_FLEX)
            {
                Name = "PartialUIFrame"
            };

            bgFrame.UnitSize = VPGUIConfig.WINDOW_SIZE;
            bgFrame.LayoutParam.Rearrange = RearrangeRules.VERTICAL_REVERSE;
            bgFrame.LayoutParam.ItemGap = 0;
            bgFrame.DispatchTouchEvents = false;
            bgFrame.DispatchGestureEvents = false;

            rootLayout.Add(bgFrame);

            blurbgLayout = new Layout(LayoutTypes.FLUX_LAYOUT_LINEAR)
            {
                Name = "blurbgLayout"
            };

            blurbgLayout.UnitSize = VPGUIConfig.WINDOW_SIZE;
            blurbgLayout.LayoutParam.Align = Aligns.CENTER_BOTTOM;
            blurbgLayout.LayoutParam.ItemGap = 0;

            bgFrame.Add(blurbgLayout);

            bgLayout = new Layout(LayoutTypes.FLUX_LAYOUT_LINEAR)
            {
                Name = "systemMenuBgLayout"
            };

            bgLayout.UnitSize = VPGUIConfig.WINDOW_SIZE;
            bgLayout.LayoutParam.ItemGap = 0;
            bgLayout.LayoutParam.EnableRTL = false;
            bgFrame.Add(bgLayout);

            contentFlexVLayout = new Layout(LayoutTypes.FLUX_LAYOUT_LINEAR)
            {
                Name = "systemMenucontentFlexVLayout",
                ParentOrigin = ParentOrigin.CenterLeft,
                PivotPoint = PivotPoint.CenterLeft,
                PositionUsesPivotPoint = true,
            };

            contentFlexVLayout.UnitSize = VPGUIConfig.WINDOW_SIZE;
            contentFlexVLayout.LayoutParam.ItemGap = 0;
            contentFlexVLayout.LayoutParam.EnableRTL = true; // default
            bgLayout.Add(contentFlexVLayout);

            // A strip at the top of the content column, TOP_PADDING high and window wide. Touch
            // and Tap are enabled so it receives the events handled by PaddingComponentTouchEvent.
            paddingComponent = new Component()
            {
                Name = "paddingComponent",
                UnitSizeHeight = TOP_PADDING,
                UnitSizeWidth = VPGUIConfig.WINDOW_WIDTH
            };
            paddingComponent.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MATCH_PARENT;
            paddingComponent.LayoutParam.HeightResizePolicy = ResizePolicyTypes.BY_HEIGHT;
            paddingComponent.InputEnabler["Touch"] = true;
            paddingComponent.InputEnabler["Tap"] = true;

            paddingComponent.TouchEvent += PaddingComponentTouchEvent;
            contentFlexVLayout.Add(paddingComponent);

            // The blur begins at the very top until UpdateSize sets this inset to 92 or 208.
            blurbgLayout.LayoutParam.Padding.Top = 0;
            blurbgLayout.UpdateLayout();

            blurWrapper = new Layout(LayoutTypes.FLUX_LAYOUT_LINEAR)
            {
                Name = "blurLayout"
            };

            blurWrapper.UnitSize = VPGUIConfig.WINDOW_SIZE;
            blurWrapper.LayoutParam.ItemGap = 0;
            // Default tint of the area that holds the blur view.
            blurWrapper.ThemeBackgroundColorChip = "CC_Basic260"; // System Menu default
            blurWrapper.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MATCH_PARENT;
            blurWrapper.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MATCH_PARENT;
            blurbgLayout.Add(blurWrapper);

            rootLayout.UpdateLayout();

            // Fixed 43-unit strip below the padding strip, returned by GetLayout for
            // SystemLayerType.preview.
            previewLayout = new Layout(LayoutTypes.FLUX_LAYOUT_FLEX)
            {
                Name = "previewLayout",
                UnitSizeHeight = 43 //previewHeight
            };

            previewLayout.UnitSizeWidth = VPGUIConfig.WINDOW_WIDTH;
            previewLayout.LayoutParam.ItemGap = 0;
            previewLayout.LayoutParam.Align = Aligns.TOP_CENTER;
            contentFlexVLayout.Add(previewLayout);
            rootLayout.UpdateLayout();
        }

        /// <summary>
        /// Padding Component touch event
        /// </summary>
        /// <param name="source">
        /// Source view
        /// </param>
        /// <param name="e">
        /// Touch event
        /// </param>
        private bool PaddingComponentTouchEvent(object source, View.TouchEventArgs e)
        {
            // Only a primary-button press on the first touch point counts, yet every touch returns
            // true.
            if (e.Touch.GetMouseButton(0) == MouseButton.Primary)
            {
                if (e.Touch.GetState(0) == PointStateType.Down)
                {
                    if(keyTimer == null)
                    {
                        // The tick handler returns false, so the timer stops after its first 300
                        // ms tick.
                        keyTimer = new Timer(300);
                        keyTimer.Tick += delegate (object keySource, Timer.TickEventArgs keyEvent)
                        {
                            return false;
                        };
                    }

                    // A press finds the timer idle, feeds one Back key, then Start restarts the
                    // 300 ms window. Example: taps at 0, 200 and 450 ms feed one key, because each
                    // later tap restarts the window before it ends.
                    if (keyTimer.IsRunning() == false)
                    {
                        // Injects a Back key press into the window, as the remote's Back button
                        // would.
                        Key key = new Key() { State = Key.StateType.Down, KeyPressedName = "XF86Back" };
                        Window.Instance.FeedKey(key);
                    }
                    keyTimer.Start();
                }
            }

            return true;
        }

        private int GetBlurTopPadding()
        {
            int topPadding = 0;
            // Landscape gives 92; portrait gives 210 - 2 = 208.
            topPadding = currentPortraitMode ? PORTRAIT_PARTIAL_TOP_PADDING - 2 : TOP_PADDING;
            return topPadding;
        }

        /// <summary>
        /// Check whether Viewplugin's unit size needs to be updated
        /// </summary>
        public bool NeedToUpdateSize()
        {
            FSLogger.ErrorC("curruntPortraitMode = %s1, CurrentState.PortraitMode = %s2, bgLayout.UnitSize = %d1",
                bgLayout?.UnitSize?.Width ?? 0,
                currentPortraitMode ? "T" : "F",
                CurrentState.PortraitMode ? "T" : "F");

            // True when the orientation changed since the last UpdateSize, or when bgLayout's size
            // no longer equals the window size.
            return (currentPortraitMode != CurrentState.PortraitMode || bgLayout.UnitSize != VPGUIConfig.WINDOW_SIZE);
        }

        /// <summary>
        /// Create blur view
        /// </summary>
        private void CreateBlurView()
        {

            if (blurView == null)
            {
                // The first call after construction or after OnHide creates, attaches, activates
                // and shows a blur view sized to blurWrapper; later calls only resize it.
                blurView = new BlurView(BlurView.BlurViewType.BlurImage, BlurView.BlurViewStyle.DarkStyle2)
                {
                    UnitSize = blurWrapper.UnitSize,
                };

                blurWrapper.Add(blurView);
                blurView.Activate();
                blurView.Show();
            }
            else
            {
                blurView.UnitSize = blurWrapper.UnitSize;
            }
        }

        /// <summary>
        /// Get the type layer of viewplugin
        /// </summary>
        /// <param name="type">
        /// layer type
        /// </param>
        /// <returns>
        /// If preview layer, return previewLayout;
        /// else return null;
        /// </returns>
        public Layout GetLayout(SystemLayerType type)
        {
            // Only the preview layer is exposed; any other type yields null, so callers must check
            // the result.
            switch (type)
            {
                case SystemLayerType.preview:
                    {
                        return previewLayout;
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Updaete BG image
        /// </summary>
        private void UpdateLiteBG()
        {
            // Any null link in this chain leaves extension null, which takes the fallback branch
            // below.
            LiteThemeExtension extension = CurrentStateManager.SelectedPageTile?.CurrentElement?.UiExtension?.ToObject<LiteThemeExtension>();
            try
            {

                // With no chip named, the tint follows the tile ID. IDs containing game.category
                // get CC_Home_side_3, art.category or work.category get CC_Home_side_5, and
                // anything else, a null ID included, gets CC_Home_side_1.
                if (string.IsNullOrWhiteSpace(extension?.lite_system_bg_colorchip) == true)
                {
                    var id = CurrentStateManager.SelectedPageTile?.ID;

                    if (id?.Contains("game.category") == true)
                    {
                        blurView.AlternativeDimColor = ColorChipTable.Instance.GetColor("CC_Home_side_3");
                    }
                    else if (id?.Contains("art.category") == true || id?.Contains("work.category") == true)
                    {
                        blurView.AlternativeDimColor = ColorChipTable.Instance.GetColor("CC_Home_side_5");
                    }
                    else
                    {
                        blurView.AlternativeDimColor = ColorChipTable.Instance.GetColor("CC_Home_side_1");
                    }
                }
                else
                {
                    blurView.AlternativeDimColor = ColorChipTable.Instance.GetColor(extension?.lite_system_bg_colorchip);
                }
            }
            catch(Exception e)
            {
                // Any exception from the lookup or the assignment, a null blurView included, is
                // logged with the tile ID and chip name, and no new tint is applied.
                FSLogger.ErrorC("ID : %s1 -> BGColor : %s2", CurrentStateManager.SelectedPageTile?.ID, extension?.lite_system_bg_colorchip);
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Get System Menu background Layout
        /// </summary>
        /// <returns>System Menu BG Layout</returns>
        public Layout GetBgLayout()
        {
            return bgFrame;
        }

        /// <summary>
        /// System Menu On Show
        /// </summary>
        public void OnShow()
        {
            // CreateBlurView must come first: UpdateLiteBG writes the tint onto blurView, which
            // OnHide disposes.
            CreateBlurView();
            UpdateLiteBG();

            // The frame is shown fully transparent so the delayed fade in showAnimation brings it
            // to opacity 1.
            bgFrame.Opacity = 0;
            bgFrame.Show();

            // Restores the content opacity that OnHide sets to 0.
            contentFlexVLayout.Opacity = 1;

            showAnimation.Clear();
            showAnimation.AnimateTo(bgFrame, "Opacity", 1f, 300, 600);
            showAnimation.Play();
        }

        /// <summary>
        /// System Menu bg On Hide
        /// </summary>
        public void OnHide()
        {
            // Halts any fade still running before the frame is hidden.
            showAnimation.Stop();
            bgFrame.Hide();
            // The blur view is disposed on every hide, and the next OnShow builds a new one.
            EraseUtil.DisposeAndErase(ref blurView);

            contentFlexVLayout.Opacity = 0;
            blurView?.Pause();
        }

        /// <summary>
        /// Releases every view, the key timer, the blur view and the show animation. The other
        /// public methods use these fields without null checks, so none of them should be called
        /// after this.
        /// </summary>
        public void OnDestroy()
        {
            EraseUtil.DisposeAndEraseLayout(ref contentFlexVLayout);
            EraseUtil.DisposeAndEraseLayout(ref previewLayout);
            EraseUtil.DisposeAndEraseLayout(ref bgFrame);
            EraseUtil.DisposeAndEraseLayout(ref blurWrapper);
            EraseUtil.DisposeAndEraseLayout(ref bgLayout);
            EraseUtil.DisposeAndEraseLayout(ref blurbgLayout);
            EraseUtil.DisposeAndEraseComponent(ref paddingComponent);
            EraseUtil.DisposeAndEraseTimer(ref keyTimer);
            EraseUtil.DisposeAndErase(ref blurView);
            EraseUtil.DisposeAndEraseAni(ref showAnimation);
        }

        /// <summary>
        /// Update Unit Size
        /// </summary>
        private void UpdateSize()
        {
            {
                // Recorded first because GetBlurTopPadding below reads it.
                currentPortraitMode = CurrentState.PortraitMode;

                bgFrame.UnitSize = VPGUIConfig.WINDOW_SIZE;
                blurbgLayout.UnitSize = VPGUIConfig.WINDOW_SIZE;
                // Insets the blur from the top by 92 units in landscape or 208 in portrait, so the
                // blur begins that far below the top.
                blurbgLayout.LayoutParam.Padding.Top = GetBlurTopPadding();
                blurbgLayout.UpdateLayout();

                // blurView is null between OnHide and the next OnShow, and CreateBlurView sizes it
                // at that point.
                if (blurView != null)
                {
                    blurView.UnitSize = blurWrapper.UnitSize;
                }

                bgLayout.UnitSize = VPGUIConfig.WINDOW_SIZE;
                contentFlexVLayout.UnitSize = VPGUIConfig.WINDOW_SIZE;

                bgLayout.UpdateLayout();
                bgFrame.UpdateLayout();

                // Portrait scales the column to 0.75 about its centre-left pivot, so its unit
                // sizes are divided by 0.75: a width W becomes W / 0.75 and is drawn back at W.
                // The touch strip also grows to 277.
                if (currentPortraitMode)
                {
                    paddingComponent.UnitSizeHeight = PORTRAIT_TOP_PADDING;
                    contentFlexVLayout.Scale = new Vector3(PORTRAIT_SCALE, PORTRAIT_SCALE, 1);
                    contentFlexVLayout.UnitSizeWidth = (int)(VPGUIConfig.WINDOW_WIDTH / PORTRAIT_SCALE);
                    contentFlexVLayout.UnitSizeHeight = (int)(VPGUIConfig.WINDOW_HEIGHT / PORTRAIT_SCALE);

                    previewLayout.UnitSizeWidth = (int)(VPGUIConfig.WINDOW_WIDTH / PORTRAIT_SCALE);
                }
                else
                {
                    // Landscape restores unit scale and window-sized content, and the strip
                    // returns to 92.
                    paddingComponent.UnitSizeHeight = TOP_PADDING;
                    contentFlexVLayout.Scale = new Vector3(1, 1, 1);

                    previewLayout.UnitSizeWidth = VPGUIConfig.WINDOW_WIDTH;
                    contentFlexVLayout.UnitSize = VPGUIConfig.WINDOW_SIZE;
                }
                
                contentFlexVLayout.UpdateLayout();
            }
        }

        /// <summary>
        /// Reapplies sizes for the current orientation; NeedToUpdateSize reports whether this is
        /// needed.
        /// </summary>
        public void OnAngleChanged()
        {
            UpdateSize();
        }

        /// <summary>
        /// bgFrame update layout
        /// </summary>
        public void UpdateLayout()
        {
            bgFrame.UpdateLayout();
        }
    }
}
