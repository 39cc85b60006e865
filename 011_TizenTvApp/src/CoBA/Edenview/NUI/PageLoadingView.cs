/*
 * Shows a loading overlay on a background layout and removes it after a fade-out. Show reads a
 * loading icon path from the tile's side-bar UI extension. It then builds or reuses the overlay, a
 * hidden focusable placeholder and an optional looping frame image, moves focus to the placeholder
 * and raises the overlay. Hide fades the overlay's opacity to zero with one shared animation, and
 * that animation's Finished handler disposes the overlay, image and placeholder. DestroyItems does
 * the same teardown and also releases the animation, so Show and Hide must not be called after it.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using System;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

#pragma warning disable 1591

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class PageLoadingView
    {
        /// <summary>
        /// Hidden but focusable placeholder that holds focus while loading, so key presses reach
        /// OnDummyKeyEvent instead of the page underneath.
        /// </summary>
        private Component dummyComponent = null;
        private Layout bgLayout = null;
        private Layout loadingLayout = null;
        private FrameImageBox loadingImageBox = null;
        /// <summary>
        /// Created once in the constructor and reused by every Hide; Show stops it and DestroyItems
        /// disposes it.
        /// </summary>
        private FluxAnimation hideAnimation = null;

        public PageLoadingView(Layout bgLayout)
        {
            this.bgLayout = bgLayout;
            if (hideAnimation == null)
            {
                hideAnimation = new FluxAnimation(100)
                {
                    DefaultAlphaFunction = GUIDef.ALPHAFUNCTION_FLUX_BASIC,
                    EndAction = Animation.EndActions.StopFinal
                };
                hideAnimation.Finished += HideAnimation_Finished;
            }
        }

        /// <summary>
        /// Runs when the fade ends and tears down the overlay, so the next Show rebuilds the layout
        /// from scratch.
        /// </summary>
        private void HideAnimation_Finished(object sender, EventArgs e)
        {
            StopLoading();
        }

        /// <summary>
        /// Each part is created only when missing, so repeated calls reuse the overlay and
        /// placeholder and only swap or drop the icon.
        /// </summary>
        private void CreateLoadingAnimation(string loadingImagePath)
        {
            if (loadingLayout == null)
            {
                loadingLayout = new Layout(LayoutTypes.Linear)
                {
                    Name = "loadingLayout",
                    UnitSize = GUIDef.DEFAULT_CONTENT_VIEW_UNITSIZE,
                    ThemeBackgroundColorChip = "CC_Dim50"
                };
                loadingLayout.LayoutParam.ItemGap = 0;
                loadingLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
                loadingLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
                loadingLayout.LayoutParam.Align = Aligns.Center;

                bgLayout.Add(loadingLayout);
            }

            if (!string.IsNullOrWhiteSpace(loadingImagePath))
            {
                if (loadingImageBox == null)
                {
                    loadingImageBox = new FrameImageBox()
                    {
                        Name = "loadingImageBox",
                        LoopCount = -1,
                        UnitSize = new UnitSize(15, 15),
                        LiteAnimationOff = false
                    };
                    loadingImageBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Relative;
                    loadingImageBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Relative;
                    loadingLayout.Add(loadingImageBox);
                }

                // Assigns the path only when it differs, so the same animation file is not set
                // again on a reused image box.
                if (loadingImageBox.JsonFilePath != loadingImagePath)
                {
                    loadingImageBox.JsonFilePath = loadingImagePath;
                }

                loadingImageBox.UpdateLayout();
            }
            else
            {
                // An empty or whitespace path disposes any earlier icon, leaving the overlay
                // without an image.
                EraseUtil.DisposeAndEraseComponent(ref loadingImageBox);
            }

            if (dummyComponent == null)
            {
                dummyComponent = new Component()
                {
                    Focusable = true,
                    UnitSize = new UnitSize(1, 1)
                };
                // Hiding it keeps it invisible while it can still receive focus.
                dummyComponent.Hide();
                loadingLayout.Add(dummyComponent);
                dummyComponent.KeyEvent += OnDummyKeyEvent;
                dummyComponent.UpdateLayout();
            }

            loadingLayout.UpdateLayout();
        }

        private bool OnDummyKeyEvent(object sender, View.KeyEventArgs e)
        {
            FSLogger.DebugC("OnDummyKeyEvent");

            // Returning true marks key-down events as handled while loading; key-up events return
            // false and are not consumed.
            if (e.Key.State == Key.StateType.Down)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The placeholder is checked for focus before disposal; if it still has focus, a
        /// ChangeFocus event is sent so focus is not left on a disposed view.
        /// </summary>
        private void StopLoading()
        {
            FSLogger.InfoC("StopLoading");
            EraseUtil.DisposeAndEraseLayout(ref loadingLayout);
            EraseUtil.DisposeAndEraseComponent(ref loadingImageBox);

            if (dummyComponent != null)
            {
                if (dummyComponent.HasFocus())
                {
                    FSLogger.ErrorC("DummyComponent has focus !!!");
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ChangeFocus, false);
                }
                dummyComponent.KeyEvent -= OnDummyKeyEvent;
                EraseUtil.DisposeAndEraseComponent(ref dummyComponent);
            }
        }
        public void DestroyItems()
        {
            StopLoading();
            // Unsubscribes before disposing so the released animation no longer calls into this
            // object.
            hideAnimation.Finished -= HideAnimation_Finished;
            EraseUtil.DisposeAndEraseAni(ref hideAnimation);
        }

        internal void Show(Tile loadingTile)
        {
            FSLogger.DebugC("");
            // Stops any fade in progress before the overlay is reused; the opacity reset below
            // undoes a partial fade.
            AllAnimationStop();


            // Any missing link in the chain yields a null path, which produces an overlay without
            // an icon.
            var sideBarExtension = loadingTile?.CurrentElement?.UiExtension?.ToObject<SideBarUtil.SideBarExtension>();

            CreateLoadingAnimation(sideBarExtension?.loading_icon);

            if (loadingLayout != null)
            {
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HideSideBar,
                    new ViewEventArgs("HideSideBar", null));
                Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(dummyComponent);

                loadingLayout.RaiseToTop();

                // Restores full opacity, because Hide leaves it at zero or partway down.
                loadingLayout.Opacity = 1.0f;
                loadingImageBox?.Play();
            }
        }
        private void AllAnimationStop()
        {
            hideAnimation.Stop();
        }

        internal void Hide()
        {
            AllAnimationStop();

            if (loadingLayout != null)
            {
                loadingLayout.RaiseToTop();
                // Clear drops earlier AnimateTo targets so each play animates only this one
                // opacity change.
                hideAnimation.Clear();
                hideAnimation.AnimateTo(loadingLayout, "Opacity", 0.0f);
                hideAnimation.Play();
            }
        }
    }
}
