/*
 * Shows short toast notifications on a dedicated NUI layer, either as a text toast (PopupToast)
 * inside a positioning container or as an image toast with an icon, a background image and text.
 * Show is the single entry point: it tears down any previous text toast, picks the text or image
 * variant from the requested position, speaks the message through TtsPlayer and restarts one
 * shared timer whose tick removes the text toast. The layer, the window Resized subscription and
 * the image toast are created lazily on first use and kept across later calls, while the text
 * toast and its container are rebuilt on every Show. currentPosition is the shared state that the
 * resize handler, the timer tick and the image-toast helpers all read.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// Lazily created singleton, so every caller shares the same layer, timer and toast views.
    /// </summary>
    internal class ToastPopupView : IDisposable
    {
        private static ToastPopupView instance;
        /// <summary>
        /// Creates the view on first access; the private constructor makes this the only way to
        /// obtain one.
        /// </summary>
        public static ToastPopupView Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ToastPopupView();
                }

                return instance;
            }
        }

        /// <summary>
        /// One timer serves every toast; Show sets its interval before each start and DestroyPopup
        /// stops it.
        /// </summary>
        private Timer timer = null;
        private Layer layer = null;
        private PopupToast toast = null;
        /// <summary>
        /// Container that positions the text toast: the full window for Center, otherwise a strip
        /// beside the folded sidebar. It is null whenever no text toast exists.
        /// </summary>
        private Component rect = null;

        /// <summary>
        /// Unlike toast and rect, the image toast is kept across Show calls and updated in place;
        /// only Dispose releases it.
        /// </summary>
        private ImageToastPopup imageToast = null;
        /// <summary>
        /// Position of the last accepted toast; the resize handler and timer tick read it to choose
        /// the layout and whether to remove the toast.
        /// </summary>
        private ToastPopup.Position currentPosition = ToastPopup.Position.Center;

        private ToastPopupView()
        {
            if (timer == null)
            {
                // The 3000 ms here is only a starting value; Show always overwrites Interval
                // through GetInterval before starting.
                timer = new Timer(3000);
                timer.Tick += OnToastPopupTimerTick;
            }
        }

        public void Show(ToastPopup toastPopup)
        {
            FSLogger.InfoC("%s1", FSLogger.GetEnumName(toastPopup.ToastPosition()));
            // Saved so the early return below can undo the position change, leaving the state
            // matching the toast still on screen.
            ToastPopup.Position previousPosition = currentPosition;
            currentPosition = toastPopup.ToastPosition();
            string focusedTileId = CurrentState.FocusedTile?.ID ?? "";
            // Image toasts are dropped on the Home screen unless the settings tile has focus; with
            // no focused tile the ID is empty, so the toast is dropped too.
            if (CurrentState.GetShowModeState(CurrentState.CurrentMode) == ShowModeState.Home && IsImageToastPopupCase() && focusedTileId != GUIDef.SETTING_TILE_ID)
            {
                FSLogger.ErrorC("ignore home&%s1", FSLogger.GetEnumName(currentPosition));
                currentPosition = previousPosition;
                return;
            }

            // Removes only the previous text toast and stops the timer; an existing image toast is
            // left in place for reuse below.
            DestroyPopup();

            // The first Show creates the layer and hooks window resizes once; Dispose undoes both.
            if (layer == null)
            {
                layer = new Layer();
                Window.Instance.AddLayer(layer);
                Window.Instance.Resized += AngleChanged;
            }

            // Raising on every call keeps the toast above any layer added since the last toast.
            layer.RaiseToTop();

            if (IsImageToastPopupCase())
            {
                FSLogger.InfoC("%s1 / %s2", toastPopup.ImageUrl(), toastPopup.BGImageUrl());
                // Both URLs are required; without them no image toast is built or updated.
                if (!String.IsNullOrEmpty(toastPopup.ImageUrl()) && !String.IsNullOrEmpty(toastPopup.BGImageUrl()))
                {
                    if (imageToast == null)
                    {
                        imageToast = new ImageToastPopup(toastPopup.Message(), toastPopup.ImageUrl(), toastPopup.BGImageUrl(), toastPopup.ToastPosition());
                        layer.Add(imageToast);
                        imageToast.UpdateLayout();
                    }
                    else  if (!imageToast.UpdateInfo(toastPopup.Message(), toastPopup.ImageUrl(), toastPopup.BGImageUrl()))
                    {
                        // UpdateInfo returns false when the icon URL is unchanged, so no
                        // ResourceReady will follow and the toast is faded in directly. When it
                        // returns true, the new icon's load triggers the fade-in instead.
                        imageToast.ShowImageToast();
                    }
                }
                else if (currentPosition == ToastPopup.Position.LowerOverlay)
                {
                    // A lower overlay without images ends here with no speech and no timer; a
                    // lowest overlay without images still falls through to speech and the timer.
                    return;
                }
            }
            else
            {
                // The measured line count decides between the single-line and multi-line toast
                // styles in CreatePopup.
                int lineCount = GetLineCount(toastPopup.Message());
                CreatePopup(lineCount, toastPopup.ToastPosition() == ToastPopup.Position.Center);

                toast.MessageText = toastPopup.Message();
                toast.UpdateLayout();
                toast.Show();
            }

            FSLogger.DebugC("IsWait = %s1, message=%s2", MessageBoxView.Instance.IsWaitToastPopup ? "T" : "F", toastPopup.Message());
            // While MessageBoxView is waiting on toast popups the message plays as background
            // speech; otherwise it interrupts current speech.
            TtsPlayer.Play(toastPopup.Message(),
                MessageBoxView.Instance.IsWaitToastPopup ? TtsPlayer.ContentPosition.Background : TtsPlayer.ContentPosition.InterupptAndPlay);

            // Example: a Bottom toast with timeout 0 gets 5000 ms, or 15000 ms when TTS is
            // enabled.
            timer.Interval = GetInterval(toastPopup.ToastPosition(), toastPopup.Timeout());
            timer.Start();
        }

        private bool IsImageToastPopupCase()
        {
            // Both overlay positions use ImageToastPopup; every other position uses the text
            // toast.
            return currentPosition == ToastPopup.Position.LowestOverlay || currentPosition == ToastPopup.Position.LowerOverlay;
        }

        /// <summary>
        /// Runs on every window resize and repeats CreatePopup's geometry, using the current
        /// portrait state and UI direction.
        /// </summary>
        private void AngleChanged(object sender, Window.ResizedEventArgs e)
        {
            if (rect != null && toast != null)
            {
                // With UI direction Right the strip starts at x 0; otherwise it is shifted right
                // by the folded sidebar width.
                rect.UnitPosition = currentPosition == ToastPopup.Position.Center ?
                new UnitPosition(0, 0) : new UnitPosition(SystemProperty.Instance.UIDirection == UIDirection.Right ? 0 : GUIDef.SIDEBAR_FOLDED_WIDTH, 0);
                rect.UnitSize = currentPosition == ToastPopup.Position.Center ?
                    new UnitSize(GUIDef.WINDOW_WIDTH, GUIDef.WINDOW_HEIGHT) :
                    new UnitSize(GUIDef.WINDOW_WIDTH - GUIDef.SIDEBAR_FOLDED_WIDTH,
                        (CurrentState.PortraitMode ? (24 + 7) : (58))); // 24 + 7;
                rect.UpdateLayout();
            }

            if (imageToast != null)
            {
                // Banner focus is passed as the partial flag; in portrait that drops the extra
                // 82-unit bottom offset, so the toast sits lower.
                imageToast.UpdateSize(currentPosition, CurrentState.IsFocused(FocusType.Banner));
            }
        }

        public void HideImageToastPopup()
        {
            // Only fades the image toast out; it stays attached to the layer so a later Show can
            // fade it back in.
            if (IsImageToastPopupCase() && imageToast != null)
            {
                imageToast.HideImageToast();
            }
        }

        public void UpdateImageToastPopup(bool isPartial)
        {
            if (imageToast != null)
            {
                // The caller supplies the partial flag here, whereas AngleChanged derives it from
                // banner focus.
                imageToast.UpdateSize(currentPosition, isPartial);
            }
        }

        /// <summary>
        /// Measures how many lines the message wraps to by laying it out in a throwaway TextBox
        /// with the text toast's width, font size and weight, then disposing it.
        /// </summary>
        private int GetLineCount(string message)
        {
            var dummyText = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = new UnitSize(104, 10),
                MultiLine = true,
                PointSize = Constant.T28,
                HorizontalAlign = HorizontalAlignment.Begin,
                Text = message,
                TextWeight = "QuavilorOneUI_500",
            };

            int lineCount = dummyText.LineCount;
            dummyText.Dispose();
            return lineCount;
        }

        private void CreatePopup(int lineCount, bool center = true)
        {
            // Show always calls DestroyPopup first, so this branch runs on every text toast and
            // the container picks up the current position.
            if (rect == null)
            {
                rect = new Component()
                {
                    UnitPosition = center ? new UnitPosition(0, 0) : new UnitPosition(SystemProperty.Instance.UIDirection == UIDirection.Right ? 0 : GUIDef.SIDEBAR_FOLDED_WIDTH, 0),
                    UnitSize = center ? new UnitSize(GUIDef.WINDOW_WIDTH, GUIDef.WINDOW_HEIGHT) :
                        new UnitSize(GUIDef.WINDOW_WIDTH - GUIDef.SIDEBAR_FOLDED_WIDTH,
                        (CurrentState.PortraitMode ? (24 + 7) : (58))),
                }; // 24 + 7 for Portrait + side bar

                layer.Add(rect);
            }

            if (toast == null)
            {
                // For example, a message wrapping to two lines gets P_PopupToast_03; one line, or
                // zero for empty text, gets P_PopupToast_01.
                if (lineCount > 1)
                {
                    toast = new PopupToast("P_PopupToast_03");
                }
                else
                {
                    toast = new PopupToast("P_PopupToast_01");
                }

                toast.Name = "EdenToast";
                toast.UnitSize = new UnitSize(110, 10);
                toast.Focusable = false;
                toast.PositionUsesPivotPoint = true;
                // With pivot positioning, a centered toast sits in the middle of the window-sized
                // rect, while a bottom toast hangs from the strip's bottom edge.
                toast.ParentOrigin = center ? ParentOrigin.Center : ParentOrigin.BottomCenter;
                toast.PivotPoint = center ? PivotPoint.Center : PivotPoint.BottomCenter;

                rect.Add(toast);
            }
        }

        /// <summary>
        /// Removes each child from its parent before disposing it and nulls the field so
        /// CreatePopup rebuilds it. With no text toast present it only logs and stops the timer.
        /// </summary>
        private void DestroyPopup()
        {
            FSLogger.InfoC("destroy");
            if (toast != null)
            {
                rect?.Remove(toast);
                toast.Dispose();
                toast = null;
            }

            if (rect != null)
            {
                layer?.Remove(rect);
                rect.Dispose();
                rect = null;
            }

            // Stopping here means the timer does not fire again until the next Show starts it.
            timer?.Stop();
        }

        public void Dispose()
        {
            // Tears down in order: the text toast, the layer with its resize hook, the image
            // toast, then the timer with its tick handler.
            DestroyPopup();

            if (layer != null)
            {
                Window.Instance.Resized -= AngleChanged;
                Window.Instance.RemoveLayer(layer);
                layer.Dispose();
                layer = null;
            }

            if (imageToast != null)
            {
                layer?.Remove(imageToast);
                imageToast.Dispose();
                imageToast = null;
            }

            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= OnToastPopupTimerTick;
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Returning true keeps the NUI timer running. A lower overlay is left in place and the
        /// timer keeps ticking; any other position goes through DestroyPopup, which removes only
        /// the text toast and stops the timer.
        /// </summary>
        private bool OnToastPopupTimerTick(object o, Timer.TickEventArgs args)
        {
            if (currentPosition == ToastPopup.Position.LowerOverlay)
            {
                return true;
            }

            DestroyPopup();
            return true;
        }

        private uint GetInterval(ToastPopup.Position position, uint timeout)
        {
            // Base duration by position: Bottom 5000 ms, LowestOverlay 10000 ms, any other
            // position 3000 ms.
            uint interval = 0;

            switch (position)
            {
                case ToastPopup.Position.Bottom:
                    interval = 5000;
                    break;
                case ToastPopup.Position.LowestOverlay:
                    interval = 10000;
                    break;
                default:
                    interval = 3000;
                    break;
            }

            // A nonzero timeout replaces the base; for example, 4000 for a LowestOverlay toast
            // gives 4000 instead of 10000.
            if (timeout != 0) interval = timeout;

            // Tripling is applied after any override, so 4000 becomes 12000 when TTS is enabled.
            if (TtsPlayer.FlagEnable())
            {
                interval *= 3;
            }
            return interval;
        }

        /**
         * Layout root (ConfigEditor Option: Use Layout)
         *  - Image toast container
         *    - LayoutBG: full     / BG image
         *      - LayoutIcon: left / Transparent Layout
         *        - imgBox : left  / Icon Image
         *      - LayoutText: left / Transparent Layout
         *        - LabelText : left/ Text
         */
        private class ImageToastPopup : Layout
        {
            /// <summary>
            /// Background strip sized to defaultSize; it holds the icon and text layouts side by
            /// side.
            /// </summary>
            private Layout layoutBG;
            private Layout layoutIcon;
            private Layout layoutText;

            private ImageBox imgBox;
            private TextBox txtBox;

            private string urlIcon, urlBG, text;

            /// <summary>
            /// A single fade animation shared by show and hide, created on first use.
            /// </summary>
            private FluxAnimation imageAnimation;

            /// <summary>
            /// Base 71 x 24 unit size of the overlay toast; UpdateSize and GetUnitPosition derive
            /// width and position from it.
            /// </summary>
            private readonly UnitSize defaultSize = new UnitSize(71, 24);

            public ImageToastPopup(string text, string urlIcon, string urlBG, ToastPopup.Position position) : base(LayoutTypes.Layout)
            {
                // Starts invisible and appears only when the icon finishes loading or
                // ShowImageToast is called.
                Opacity = 0;

                this.text = text;
                this.urlIcon = urlIcon;
                this.urlBG = urlBG;

                // The lowest overlay covers the whole window and right-aligns its content inside
                // 6-unit padding; the lower overlay uses only the default size.
                if (position == ToastPopup.Position.LowestOverlay)
                {
                    UnitSize = new UnitSize(GUIDef.WINDOW_WIDTH, GUIDef.WINDOW_HEIGHT);
                    UnitPosition = new UnitPosition(0, 0);
                    LayoutParam.Padding.Top = 6;
                    LayoutParam.Padding.Left = 6;
                    LayoutParam.Padding.Right = 6;
                    LayoutParam.Align = Aligns.Right;
                }
                else if (position == ToastPopup.Position.LowerOverlay)
                {
                    UnitSize = defaultSize;
                    // The position set here uses TileSelectBar focus, but the UpdateSize call at
                    // the end recomputes it from banner focus.
                    UnitPosition = GetUnitPosition(!CurrentState.IsFocused(FocusType.TileSelectBar));
                }

                layoutBG = new Layout(LayoutTypes.HorizontalBox)
                {
                    UnitSize = defaultSize,
                    BackgroundImage = urlBG,
                };
                layoutBG.LayoutParam.ItemGap = 0;
                Add(layoutBG);

                layoutIcon = new Layout()
                {
                    UnitSize = new UnitSize(21, 23),
                };
                layoutIcon.LayoutParam.Padding.Left = 3;
                layoutIcon.LayoutParam.Padding.Top = 3;
                layoutBG.Add(layoutIcon);

                imgBox = new ImageBox(urlIcon)
                {
                    UnitSize = new UnitSize(17, 17),
                };
                layoutIcon.Add(imgBox);
                // Loading the initial icon URL triggers the fade-in through this handler.
                imgBox.ResourceReady += ImageBox_ResourceReady;

                // Layout will be changed by image url.
                layoutText = new Layout()
                {
                    UnitSize = new UnitSize(50, 23),// unknown width
                };
                layoutText.LayoutParam.Padding.Left = 2;
                layoutText.LayoutParam.Padding.Right = 3;
                layoutBG.Add(layoutText);

                txtBox = new TextBox("C_TextBoxMultiLine_01")
                {
                    UnitSize = new UnitSize(45, 23),
                    ThemeTextColorPreset = "CP_Info1100",
                    MultiLine = true,
                    PointSize = Constant.T24,
                    HorizontalAlign = HorizontalAlignment.Begin,
                    VerticalAlign = VerticalAlignment.Center,
                    OverflowOption = 2,
                    TextWeight = "QuavilorOneUI_400",
                    Text = text
                };


                layoutText.Add(txtBox);
                UpdateSize(position, CurrentState.IsFocused(FocusType.Banner));
            }

            public void HideImageToast()
            {
                if (imageAnimation == null)
                {
                    imageAnimation = new FluxAnimation(300);
                }
                // Clear discards the previous fade before the new one is added, so the shared
                // animation runs only the latest direction.
                imageAnimation.Clear();
                imageAnimation.AnimateTo(this, "Opacity", 0, 0, 200, GUIDef.ALPHAFUNCTION_FLUX_BASIC);
                imageAnimation.Play();
            }

            public void ShowImageToast()
            {
                if (imageAnimation == null)
                {
                    imageAnimation = new FluxAnimation(300);
                }
                imageAnimation.Clear();
                imageAnimation.AnimateTo(this, "Opacity", 1, 0, 300, GUIDef.ALPHAFUNCTION_FLUX_BASIC);
                imageAnimation.Play();
            }

            void ImageBox_ResourceReady(object sender, ImageBox.ResourceReadyEventArgs e)
            {
                // A failed load leaves opacity unchanged, so a new toast whose icon fails to load
                // stays invisible.
                if (imgBox.LoadingStatus == ImageBox.LoadingStatusTypes.LOADING_SUCCESS)
                {
                    ShowImageToast();
                }
            }

            /// <summary>
            /// Returns true only when the icon URL changed. In that case it returns early, so the
            /// background comparison runs only when the icon is unchanged.
            /// </summary>
            public bool UpdateInfo(string text, string urlIcon, string urlBG)
            {
                if (String.Compare(txtBox.Text, text, StringComparison.InvariantCulture) != 0)
                {
                    txtBox.Text = text;
                }

                if (String.Compare(imgBox.ResourceUrl, urlIcon, StringComparison.InvariantCulture) != 0)
                {
                    imgBox.ResourceUrl = urlIcon;
                    return true;
                }

                if (String.Compare(layoutBG.BackgroundImage, urlBG, StringComparison.InvariantCulture) != 0)
                {
                    layoutBG.BackgroundImage = urlBG;
                }

                return false;
            }

            public void UpdateSize(ToastPopup.Position position, bool isPartial)
            {
                // Only the lower overlay is repositioned; the lowest overlay keeps the full-window
                // geometry set at construction.
                if (position == ToastPopup.Position.LowerOverlay)
                {
                    UnitPosition = GetUnitPosition(isPartial);

                    // Portrait scales the background by 0.75 and widens it to match: 71 / 0.75
                    // truncates to 94, and 94 × 0.75 is about 70.5, near the original 71.
                    float scale = CurrentState.PortraitMode ? 0.75f : 1f;
                    layoutBG.Scale = new Vector3(scale, scale, 1);
                    layoutBG.UnitSizeWidth = UnitSizeWidth = (int)(defaultSize.Width / scale);
                    // With UI direction Right the toast is nudged 4 units right in portrait and 4
                    // units left in landscape.
                    if (SystemProperty.Instance.UIDirection == UIDirection.Right)
                        UnitPositionX = CurrentState.PortraitMode ? UnitPositionX + 4 : UnitPositionX - 4;
                    else
                    {
                        // Otherwise the extra width becomes left padding: 94 - 71 = 23 in portrait
                        // and 0 in landscape.
                        int diffWidth = (int)(defaultSize.Width / scale) - defaultSize.Width;
                        layoutBG.LayoutParam.Padding.Left = diffWidth;
                    }
                }
            }

            private UnitPosition GetUnitPosition(bool isPartial)
            {
                int x;
                // With direction Right the toast sits near the left edge (x -8 in portrait, 4 in
                // landscape); otherwise it is flush with the right window edge at WINDOW_WIDTH -
                // 71.
                if (SystemProperty.Instance.UIDirection == UIDirection.Right)
                {
                    x = CurrentState.PortraitMode ? -8 : 4;
                }
                else
                {
                    x = GUIDef.WINDOW_WIDTH - defaultSize.Width;
                }
                
                // The portrait bottom offset is 32 when partial and 114 when not; landscape always
                // uses 45. Example: portrait and not partial gives y = WINDOW_HEIGHT - 114 - 24.
                int bottomOffset = CurrentState.PortraitMode ? 32 + (isPartial ? 0 : 82) : 45;
                int y = GUIDef.WINDOW_HEIGHT - bottomOffset - defaultSize.Height;
                return new UnitPosition(x, y);
            }

            protected override void Dispose(DisposeTypes type)
            {
                // Guards against disposing twice.
                if (Disposed)
                {
                    return;
                }

                // Child views are released only on explicit disposal; the handler is detached
                // before imgBox is disposed so ImageBox_ResourceReady no longer runs for it.
                if (type == DisposeTypes.Explicit)
                {
                    EraseUtil.DisposeAndErase(ref txtBox);
                    EraseUtil.DisposeAndErase(ref layoutText);
                    if (imgBox != null)
                    {
                        imgBox.ResourceReady -= ImageBox_ResourceReady;
                    }
                    EraseUtil.DisposeAndErase(ref imgBox);
                    EraseUtil.DisposeAndErase(ref layoutIcon);
                    EraseUtil.DisposeAndErase(ref layoutBG);
                    EraseUtil.DisposeAndErase(ref txtBox);
                    EraseUtil.DisposeAndEraseAni(ref imageAnimation);
                }

                base.Dispose(type);
            }
        }
    }
}
