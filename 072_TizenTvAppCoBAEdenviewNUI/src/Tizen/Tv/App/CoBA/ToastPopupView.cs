/*
 * Shows one transient toast at a time for a service's ToastPopup requests, either as a text toast
 * or as an icon-and-background image toast when a TopLeft request carries both image URLs. Show
 * first tears down whatever is on screen, then builds a fresh top layer, picks the view, starts
 * text-to-speech for the message and arms a single shared timer whose tick destroys everything
 * again. The layer, the text toast with its container, the image toast and the timer are all held
 * as fields on the one lazily created instance. DestroyPopup is the one teardown path used by
 * Show, the timer, HideTopLeftToastPopup and Dispose.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using ViewPage = Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA
{
    using CoBA = Tizen.TV.Service.CoBA;

    namespace Edenview.NUI
    {
        internal class ToastPopupView : IDisposable
        {
            /// <summary>
            /// Created on first access to Instance and then kept for the life of the process, so
            /// every caller shares the same layer, timer and position state.
            /// </summary>
            private static ToastPopupView instance;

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

            private Timer timer = null;
            private Layer layer = null;
            private PopupToast toast = null;
            private Component rect = null;
            private ImageToastPopup imageToast = null;
            /// <summary>
            /// Not reset by DestroyPopup, so after a timeout it still holds the position of the
            /// last shown toast; HideTopLeftToastPopup and AngleChanged rely on that.
            /// </summary>
            private CoBA.BPI.ToastPopup.Position currentPosition = CoBA.BPI.ToastPopup.Position.Bottom;

            ToastPopupView()
            {
                if (timer == null)
                {
                    // The 3000 here is only a starting value, because Show sets Interval from
                    // GetInterval before every Start.
                    timer = new Timer(3000);
                    timer.Tick += OnToastPopupTimerTick;
                }
            }

            public void Show(CoBA.BPI.ToastPopup toastPopup)
            {
                CoBA.Common.FSLogger.Info($"{toastPopup.ToastPosition()}");
                // A TopLeft toast requested while the page is in Home mode is dropped before
                // anything is torn down, so a toast already on screen stays up.
                if (ViewPage.CurrentState.CurrentMode == ViewPage.ShowMode.Home && toastPopup.ToastPosition() == CoBA.BPI.ToastPopup.Position.TopLeft)
                {
                    CoBA.Common.FSLogger.Error("ignore home&topleft");
                    return;
                }
                // Tearing down first also stops the timer, so a tick left over from the previous
                // toast cannot remove the new one.
                DestroyPopup();
                currentPosition = toastPopup.ToastPosition();
                // DestroyPopup has just cleared the layer, so a new layer is added to the window
                // here and the Resized handler is attached with it, to be detached together in
                // DestroyPopup.
                if (layer == null)
                {
                    layer = new Layer();
                    Window.Instance.AddLayer(layer);
                    Window.Instance.Resized += AngleChanged;
                }
                layer.RaiseToTop();
                // The image variant needs TopLeft and both an icon URL and a background URL; a
                // TopLeft request missing either one falls through to the text toast.
                if (toastPopup.ToastPosition() == CoBA.BPI.ToastPopup.Position.TopLeft && !string.IsNullOrEmpty(toastPopup.ImageUrl()) && !string.IsNullOrEmpty(toastPopup.BGImageUrl()))
                {
                    CoBA.Common.FSLogger.Info($"{toastPopup.ImageUrl()} / {toastPopup.BGImageUrl()}");

                    if (imageToast == null)
                    {
                        imageToast = new ImageToastPopup(toastPopup.Message(), toastPopup.ImageUrl(), toastPopup.BGImageUrl());
                        layer.Add(imageToast);
                    }
                    else
                    {
                        imageToast.UpdateInfo(toastPopup.Message(), toastPopup.ImageUrl(), toastPopup.BGImageUrl());
                    }
                    imageToast.UpdateLayout();
                }
                else
                {
                    // The measured line count decides which toast style CreatePopup uses; a Bottom
                    // request makes CreatePopup centre the toast in a full-window container.
                    int lineCount = GetLineCount(toastPopup.Message());
                    CreatePopup(lineCount, toastPopup.ToastPosition() == CoBA.BPI.ToastPopup.Position.Bottom);
                    toast.MessageText = toastPopup.Message();
                    toast.UpdateLayout();
                    toast.Show();
                }
                CoBA.Common.FSLogger.Debug($"IsWait = {MessageBoxView.Instance.IsWaitToastPopup}, message={toastPopup.Message()}");
                // When the message box reports that it is waiting for a toast, speech is queued
                // behind the current utterance instead of starting immediately.
                ViewPage.TtsPlayer.Play(toastPopup.Message(), MessageBoxView.Instance.IsWaitToastPopup ? ViewPage.TtsPlayer.ContentPosition.AfterX : ViewPage.TtsPlayer.ContentPosition.NOW);
                timer.Interval = GetInterval(toastPopup.ToastPosition());
                timer.Start();
            }

            /// <summary>
            /// Runs on every window resize while a layer exists, and repeats the container geometry
            /// from CreatePopup so the text toast follows the new size; the image toast is not
            /// touched here.
            /// </summary>
            void AngleChanged(object sender, Window.ResizedEventArgs e)
            {
                if (rect != null && toast != null)
                {
                    // Non-Bottom toasts start after the folded sidebar width in left-to-right UI
                    // and at zero in right-to-left UI, with the strip narrowed by that width and
                    // 31 units tall in portrait or 58 otherwise.
                    rect.UnitPosition = (currentPosition == CoBA.BPI.ToastPopup.Position.Bottom) ? new UnitPosition(0, 0) : 
                        new UnitPosition(SystemProperty.Instance.UIDirection == UIDirection.RTL ? 0 : GUIDef.SIDEBAR_FOLDED_WIDTH, 0);
                    rect.UnitSize = currentPosition == CoBA.BPI.ToastPopup.Position.Bottom ? new UnitSize(GUIDef.WINDOW_WIDTH, GUIDef.WINDOW_HEIGHT) : 
                        new UnitSize(GUIDef.WINDOW_WIDTH - GUIDef.SIDEBAR_FOLDED_WIDTH, ViewPage.CurrentState.PortraitMode ? 31 : 58);
                    rect.UpdateLayout();
                }
            }

            public void HideTopLeftToastPopup()
            {
                // Only acts when the last Show was TopLeft; DestroyPopup also stops the timer, so
                // calling this when nothing is visible just does a harmless empty teardown.
                if (currentPosition == CoBA.BPI.ToastPopup.Position.TopLeft)
                {
                    DestroyPopup();
                }
            }

            /// <summary>
            /// 011's WidgetManager's call: this copy's image toast has one size (no partial UI), so it is laid out again.
            /// </summary>
            public void UpdateImageToastPopup(bool isPartial)
            {
                imageToast?.UpdateLayout();
            }

            /// <summary>
            /// Measures the message with a throwaway multi-line TextBox 104 units wide at the
            /// toast's point size and weight, reads its LineCount, then disposes it; for example,
            /// text that wraps onto a second line returns 2.
            /// </summary>
            int GetLineCount(string message)
            {
                TextBox textbox = new TextBox("C_TextBoxMultiLine_01")
                {
                    UnitSize = new UnitSize(104, 10),
                    MultiLine = true,
                    PointSize = Constant.T28,
                    HorizontalAlign = HorizontalAlignment.Begin,
                    Text = message,
                    TextWeight = "QuavilorOneUI_500",
                };
                int lineCount = textbox.LineCount;
                textbox.Dispose();
                return lineCount;
            }

            void CreatePopup(int lineCount, bool center = true)
            {
                // The container is a full-window box at the origin when center is true, or a strip
                // next to the sidebar otherwise, using the same sizes that AngleChanged reapplies.
                if (rect == null)
                {
                    rect = new Component()
                    {
                        UnitPosition = center ? new UnitPosition(0, 0) : new UnitPosition(SystemProperty.Instance.UIDirection == UIDirection.RTL ? 0 : GUIDef.SIDEBAR_FOLDED_WIDTH, 0),
                        UnitSize = center ? new UnitSize(GUIDef.WINDOW_WIDTH, GUIDef.WINDOW_HEIGHT) : 
                            new UnitSize(GUIDef.WINDOW_WIDTH - GUIDef.SIDEBAR_FOLDED_WIDTH, ViewPage.CurrentState.PortraitMode ? 31 : 58),
                    };
                    layer.Add(rect);
                }

                if (toast == null)
                {
                    // More than one line selects the multi-line style "P_PopupToast_03"; one line,
                    // or zero for an empty message, selects "P_PopupToast_01".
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
                    // With PositionUsesPivotPoint set, matching ParentOrigin and PivotPoint pin
                    // the toast to the middle of the container, or to its bottom centre when
                    // center is false.
                    toast.PositionUsesPivotPoint = true;
                    toast.ParentOrigin = center ? ParentOrigin.Center : ParentOrigin.BottomCenter;
                    toast.PivotPoint = center ? PivotPoint.Center : PivotPoint.BottomCenter;
                    rect.Add(toast);
                }
            }

            void DestroyPopup()
            {
                CoBA.Common.FSLogger.Info("destroy");

                // Children are detached from their parent before they are disposed, innermost
                // first: toast from the container, then the container and the image toast from the
                // layer, and the layer last.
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
                if (imageToast != null)
                {
                    layer?.Remove(imageToast);
                    imageToast.Dispose();
                    imageToast = null;
                }
                if (layer != null)
                {
                    // The Resized handler is unhooked together with the layer, because
                    // AngleChanged would otherwise keep running for views that no longer exist.
                    Window.Instance.Resized -= AngleChanged;
                    Window.Instance.RemoveLayer(layer);
                    layer.Dispose();
                    layer = null;
                }
                timer?.Stop();
            }

            /// <summary>
            /// Tears down any visible toast, then unhooks and disposes the timer.
            /// </summary>
            public void Dispose()
            {
                DestroyPopup();
                if (timer != null)
                {
                    timer.Stop();
                    timer.Tick -= OnToastPopupTimerTick;
                    timer.Dispose();
                    timer = null;
                }
            }

            /// <summary>
            /// DestroyPopup stops the timer inside the handler, so each Show fires exactly one tick
            /// even though true is returned.
            /// </summary>
            bool OnToastPopupTimerTick(object o, Timer.TickEventArgs args)
            {
                DestroyPopup();
                return true;
            }

            /// <summary>
            /// Display time in milliseconds, counted from Show: 5000 for Center, 10000 for TopLeft
            /// and 3000 for Bottom or any other position.
            /// </summary>
            uint GetInterval(CoBA.BPI.ToastPopup.Position position)
            {
                switch (position)
                {
                    case CoBA.BPI.ToastPopup.Position.Center:
                        return 5000;
                    case CoBA.BPI.ToastPopup.Position.TopLeft:
                        return 10000;
                    default:
                        return 3000;
                }
            }

            /// <summary>
            /// A full-window linear layout padded 6 units on the top, left and right with
            /// centre-top alignment, holding one 67 by 21 background box; inside it sit an 18-unit
            /// icon area (3 padding plus a 15-wide image) and a 49-unit text area (2 plus 45 plus
            /// 2), and 18 plus 49 fills the 67.
            /// </summary>
            class ImageToastPopup : Layout
            {
                Layout layoutBG;
                Layout layoutIcon;
                Layout layoutText;
                ImageBox imgBox;
                TextBox txtBox;

                string urlIcon;
                string urlBG;
                string text;

                public ImageToastPopup(string text, string urlIcon, string urlBG) : base(LayoutTypes.LinearLayout)
                {
                    this.text = text;
                    this.urlIcon = urlIcon;
                    this.urlBG = urlBG;

                    UnitSize = new UnitSize(GUIDef.WINDOW_WIDTH, GUIDef.WINDOW_HEIGHT);
                    UnitPosition = new UnitPosition(0, 0);
                    LayoutParam.Padding.Top = 6;
                    LayoutParam.Padding.Left = 6;
                    LayoutParam.Padding.Right = 6;
                    LayoutParam.Align = Aligns.CenterTop;

                    layoutBG = new Layout(LayoutTypes.HorizontalBox)
                    {
                        UnitSize = new UnitSize(67, 21),
                        BackgroundImage = urlBG,
                    };
                    layoutBG.LayoutParam.ItemGap = 0;
                    this.Add(layoutBG);

                    layoutIcon = new Layout()
                    {
                        UnitSize = new UnitSize(18, 21)
                    };
                    layoutIcon.LayoutParam.Padding.Left = 3;
                    layoutBG.Add(layoutIcon);

                    imgBox = new ImageBox(urlIcon)
                    {
                        UnitSize = new UnitSize(15, 21)
                    };
                    layoutIcon.Add(imgBox);

                    layoutText = new Layout()
                    {
                        UnitSize = new UnitSize(49, 21)
                    };
                    layoutText.LayoutParam.Padding.Left = 2;
                    layoutText.LayoutParam.Padding.Right = 2;
                    layoutBG.Add(layoutText);

                    txtBox = new TextBox("C_TextBoxMultiLine_01")
                    {
                        UnitSize = new UnitSize(45, 21),
                        ThemeTextColorPreset = "CP_Info1100",
                        MultiLine = true,
                        PointSize = Constant.T24,
                        HorizontalAlign = HorizontalAlignment.Begin,
                        VerticalAlign = VerticalAlignment.Center,
                        OverflowOption = TextBox.Overflow.Shrink,
                        TextWeight = "QuavilorOneUI_400",
                        Text = text,
                    };

                    layoutText.Add(txtBox);
                }

                /// <summary>
                /// Swaps content in place and keeps every size, so the layout stays the same while
                /// the texts and images change.
                /// </summary>
                public void UpdateInfo(string text, string urlIcon, string urlBG)
                {
                    layoutBG.BackgroundImage = urlBG;
                    imgBox.ResourceUrl = urlIcon;
                    txtBox.Text = text;
                }

                protected override void Dispose(DisposeTypes type)
                {
                    // The Disposed check returns early on a second call, so the children are never
                    // disposed twice.
                    if (this.Disposed)
                        return;

                    if (type == DisposeTypes.Explicit)
                    {
                        // Children are unparented and disposed only on explicit disposal,
                        // innermost first, before the base class disposes this layout.
                        if (txtBox != null)
                        {
                            txtBox.Unparent();
                            txtBox.Dispose();
                            txtBox = null;
                        }
                        if (layoutText != null)
                        {
                            layoutText.Unparent();
                            layoutText.Dispose();
                            layoutText = null;
                        }
                        if (imgBox != null)
                        {
                            imgBox.Unparent();
                            imgBox.Dispose();
                            imgBox = null;
                        }
                        if (layoutIcon != null)
                        {
                            layoutIcon.Unparent();
                            layoutIcon.Dispose();
                            layoutIcon = null;
                        }
                        if (layoutBG != null)
                        {
                            layoutBG.Unparent();
                            layoutBG.Dispose();
                            layoutBG = null;
                        }
                    }

                    base.Dispose(type);
                }
            }
        }
    }
}
