/*
 * Shows a dimmed overlay, with an optional looping image, on top of a background layout while a
 * page loads, and fades it away afterwards. Show builds the overlay lazily, hands focus to a
 * hidden focusable component that swallows key presses, and fades the overlay in. Hide fades it
 * out, and the hide animation's Finished handler tears the overlay down, so a Show after a
 * completed Hide rebuilds it. Both fades reuse the two animation objects made in the constructor,
 * which DestroyItems disposes.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tile = Tizen.TV.Service.ViewPlugin.Page.Tile;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class PageLoadingView
    {
        private Layout bgLayout = null;
        private Layout loadingLayout = null;
        private FrameImageBox loadingImageBox = null;
        private FluxAnimation showAnimation = null;
        private FluxAnimation hideAnimation = null;
        private Component dummyComponent = null;

        public PageLoadingView(Layout bgLayout)
        {
            this.bgLayout = bgLayout;
            if (showAnimation == null)
            {
                // StopFinal makes a stopped fade land on its end value; Show and Hide set Opacity
                // right after stopping, so each fade still starts from a known value.
                showAnimation = new FluxAnimation(500)
                {
                    DefaultAlphaFunction = GUIDef.ALPHAFUNCTION_FLUX_BASIC,
                    EndAction = Animation.EndActions.StopFinal
                };
            }

            if (hideAnimation == null)
            {
                hideAnimation = new FluxAnimation(500)
                {
                    DefaultAlphaFunction = GUIDef.ALPHAFUNCTION_FLUX_BASIC,
                    EndAction = Animation.EndActions.StopFinal
                };
                // Finishing the fade-out disposes the overlay, image box and key sink, so none of
                // them stay in the tree between loads.
                hideAnimation.Finished += HideAnimation_Finished;
            }
        }

        private void HideAnimation_Finished(object sender, EventArgs e)
        {
            DestroyLoadingAnimation();
        }

        private void CreateLoadingAnimation(string loadingImagePath)
        {
            // Reused across repeated Show calls until DestroyLoadingAnimation disposes it.
            if (loadingLayout == null)
            {
                loadingLayout = new Layout(LayoutTypes.Default)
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

            // A blank or missing icon path leaves only the dimmed layer, and any image box from an
            // earlier load is disposed rather than kept.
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
                    loadingImageBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToChild;
                    loadingImageBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToChild;
                    loadingLayout.Add(loadingImageBox);
                }
                // The path is assigned only when it differs, so a repeated Show with the same icon
                // does not set the same file again.
                if (loadingImageBox.JsonFilePath != loadingImagePath)
                {
                    loadingImageBox.JsonFilePath = loadingImagePath;
                }
                loadingImageBox.UpdateLayout();
            }
            else
            {
                EraseUtil.DisposeAndEraseComponent(ref loadingImageBox);
            }

            // This 1x1 hidden component only holds focus while loading; Show points the focus
            // manager at it so key events go to OnDummyKeyEvent.
            if (dummyComponent == null)
            {
                dummyComponent = new Component()
                {
                    Focusable = true,
                    UnitSize = new UnitSize(1, 1)
                };
                dummyComponent.Hide();
                loadingLayout.Add(dummyComponent);
                dummyComponent.KeyEvent += OnDummyKeyEvent;
                dummyComponent.UpdateLayout();
            }
            loadingLayout.UpdateLayout();
        }

        /// <summary>
        /// Consumes every key-down (any key returns true) while the overlay holds focus; key-up
        /// events return false.
        /// </summary>
        private bool OnDummyKeyEvent(object sender, View.KeyEventArgs e)
        {
            FSLogger.Debug();
            if (e.Key.State == Key.StateType.Down)
            {
                switch (e.Key.KeyPressedName)
                {
                    default:
                        return true;
                }
            }
            return false;
        }

        private void DestroyLoadingAnimation()
        {
            EraseUtil.DisposeAndEraseLayout(ref loadingLayout);
            EraseUtil.DisposeAndEraseComponent(ref loadingImageBox);
            // The key handler is detached before disposal so the component no longer calls back
            // into this view.
            if (dummyComponent != null)
            {
                dummyComponent.KeyEvent -= OnDummyKeyEvent;
                EraseUtil.DisposeAndEraseComponent(ref dummyComponent);
            }
        }

        /// <summary>
        /// Final cleanup: the overlay goes first, then both animations, which Show and Hide rely
        /// on, so call this only when the view is finished with.
        /// </summary>
        public void DestroyItems()
        {
            DestroyLoadingAnimation();

            EraseUtil.DisposeAndEraseAni(ref showAnimation);
            EraseUtil.DisposeAndEraseAni(ref hideAnimation);
        }

        internal void Show(Tile loadingTile)
        {
            AllAnimationStop();
            // A null tile, element or extension gives a null icon path, which shows the dim layer
            // without an image.
            var ext = loadingTile?.CurrentElement?.UiExtension?.ToObject<SideBarUtil.SideBarExtension>();
            CreateLoadingAnimation(ext?.loading_icon);

            if (loadingLayout != null)
            {
                // ExitPageStart is sent before focus moves to the key sink.
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ExitPageStart);
                FocusManager.Instance.SetCurrentFocusView(dummyComponent);

                loadingLayout.RaiseToTop();

                // Starting at opacity 0 each time means a Show that interrupts a half-done
                // fade-out still fades in fully.
                loadingLayout.Opacity = 0;
                showAnimation.AnimateTo(loadingLayout, "Opacity", 1f, null);
                showAnimation.Play();

                // Null when no icon path was given, so only the dim layer appears.
                loadingImageBox?.Play();
            }
        }

        /// <summary>
        /// Stopping both first keeps an earlier fade from running against the new one on the same
        /// Opacity property.
        /// </summary>
        private void AllAnimationStop()
        {
            hideAnimation.Stop();
            showAnimation.Stop();
        }

        internal void Hide()
        {
            AllAnimationStop();
            // Does nothing when the overlay was never built or has already been torn down.
            if (loadingLayout != null)
            {
                loadingLayout.RaiseToTop();
                // Forcing opacity to 1 means a Hide during the fade-in jumps to fully shown before
                // fading out.
                loadingLayout.Opacity = 1;
                hideAnimation.AnimateTo(loadingLayout, "Opacity", 0f, null);
                hideAnimation.Play();
            }
        }
    }
}
