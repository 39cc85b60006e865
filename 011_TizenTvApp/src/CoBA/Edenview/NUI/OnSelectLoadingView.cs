/*
 * Shows a loading overlay on a caller-supplied layer while a selected tile loads, then fades it
 * out and tears it down. Show builds the overlay lazily through CreateLoadingAnimation. It picks
 * the background chip and whether the indicator shows from a system config flag and the tile's
 * current element, then moves focus to a hidden component that swallows key-down events. Hide
 * disposes the indicator and title at once and plays a 100 ms opacity fade on the outer layout.
 * When the fade finishes, StopLoading disposes the rest, and DestroyItems does the same teardown
 * while also releasing the fade animation.
 */
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using System;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI {
    class OnSelectLoadingView {
        /// <summary>
        /// Layer that receives the outer layout; it comes from the caller and is never disposed
        /// here.
        /// </summary>
        Layer bgLayer = null;

        Tizen.TV.FLUX.Component.Layout loadingLayout = null;
        Tizen.TV.FLUX.Component.Layout loadingFlexV = null;
        Tizen.TV.FLUX.Component.Loading loading = null;
        Tizen.TV.FLUX.Component.TextBox title = null;
        Tizen.TV.FLUX.Component.Component dummyComponent = null;
        /// <summary>
        /// Created once in the constructor and reused by every Hide; its Finished event drives the
        /// final teardown.
        /// </summary>
        FluxAnimation hideAnimation = null;

        public OnSelectLoadingView (Layer bgLayer) {
            this.bgLayer = bgLayer;

            if (hideAnimation == null) {
                // StopFinal means a Stop call jumps the animated property to its end value, so a
                // fade interrupted by Show leaves opacity at 0 until Show sets it back to 1.
                this.hideAnimation = new FluxAnimation(100) {
                    DefaultAlphaFunction = GUIDef.ALPHAFUNCTION_FLUX_BASIC,
                    EndAction = Animation.EndActions.StopFinal,
                };

                hideAnimation.Finished += HideAnimation_Finished;
            }
        }

        private void HideAnimation_Finished(object sender, EventArgs e) {
            StopLoading();
        }

        /// <summary>
        /// invisibleDim selects the background chip and invisibleIcon zeroes the indicator's
        /// opacity. Each child is created only while its field is null, so repeated calls reuse the
        /// existing tree and only reapply these two settings. After Hide, the indicator and title
        /// are rebuilt inside the surviving layouts.
        /// </summary>
        void CreateLoadingAnimation(bool invisibleDim, bool invisibleIcon) {
            if (loadingLayout == null) {
                loadingLayout = new Tizen.TV.FLUX.Component.Layout(Tizen.TV.FLUX.Component.LayoutTypes.Horizontal) {
                    Name = "loadingLayout",
                    UnitSize = new UnitSize(GUIDef.WINDOW_UNIT_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT),
                };
                loadingLayout.LayoutParam.ItemGap = 0;
                loadingLayout.LayoutParam.WidthResizePolicy = Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize;
                loadingLayout.LayoutParam.HeightResizePolicy = Tizen.TV.FLUX.Component.ResizePolicyTypes.UseNaturalSize;
                loadingLayout.LayoutParam.Align = Tizen.TV.FLUX.Component.Aligns.MiddleCenter;

                bgLayer.Add(loadingLayout);
            }

            FSLogger.InfoC("invisibleMode [%s1]", Constant.IntError, Constant.IntError, Constant.IntError, Constant.IntError, Constant.IntError, invisibleDim ? "true" : "false");
            loadingLayout.ThemeBackgroundColorChip = invisibleDim ? "CC_BG200" : "CC_Dim50";

            if (loadingFlexV == null) {
                loadingFlexV = new Tizen.TV.FLUX.Component.Layout(Tizen.TV.FLUX.Component.LayoutTypes.Horizontal);
                loadingFlexV.LayoutParam.WidthResizePolicy = Tizen.TV.FLUX.Component.ResizePolicyTypes.FillToParent;
                loadingFlexV.LayoutParam.HeightResizePolicy = Tizen.TV.FLUX.Component.ResizePolicyTypes.FillToParent;
                loadingFlexV.LayoutParam.Align = Tizen.TV.FLUX.Component.Aligns.MiddleCenter;
                loadingFlexV.LayoutParam.ItemGap = CurrentState.PortraitMode ? 2 : 3;

                loadingLayout.Add(loadingFlexV);
            }

            if (loading == null) {
                loading = new Tizen.TV.FLUX.Component.Loading("C_Loading_01") {
                    Name = "loading",
                    UnitSize = new UnitSize(30, 30),
                    IndicatorSize = CurrentState.PortraitMode ? Tizen.TV.FLUX.Component.Loading.IndicatorSizeType.Normal : Tizen.TV.FLUX.Component.Loading.IndicatorSizeType.Large
                };
                loading.LayoutParam.WidthResizePolicy = Tizen.TV.FLUX.Component.ResizePolicyTypes.Fixed;
                loading.LayoutParam.HeightResizePolicy = Tizen.TV.FLUX.Component.ResizePolicyTypes.Fixed;

                loadingFlexV.Add(loading);
            }

            // The indicator keeps its place in the layout while transparent, so the title does not
            // shift when the icon is hidden.
            loading.Opacity = invisibleIcon ? 0 : 1;
            loading.UpdateLayout();

            if (title == null) {
                title = new Tizen.TV.FLUX.Component.TextBox("C_TextBoxSingleLine_01") {
                    UnitSize = CurrentState.PortraitMode ? new UnitSize(12, 5) : new UnitSize(12, 6),
                    PointSize = Constant.T24,
                    HorizontalAlign = HorizontalAlignment.Center,
                    VerticalAlign = VerticalAlignment.Center,
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.Center,
                    PivotPoint = PivotPoint.Center,
                };
                loadingFlexV.Add(title);
            }

            if (dummyComponent == null) {
                // A focusable component one unit in size, hidden at creation. Show moves focus
                // onto it so remote keys land here instead of on the views beneath the overlay.
                dummyComponent = new Tizen.TV.FLUX.Component.Component() { Focusable = true, UnitSize = new UnitSize(1, 1) };
                dummyComponent.Hide();
                loadingLayout.Add(dummyComponent);

                dummyComponent.KeyEvent += OnDummyKeyEvent;
                dummyComponent.UpdateLayout();
            }

            loadingFlexV.UpdateLayout();
            loadingLayout.UpdateLayout();
        }

        /// <summary>
        /// Consumes every key-down so no press reaches other views while the overlay is up; other
        /// key states return false and keep propagating.
        /// </summary>
        bool OnDummyKeyEvent(object sender, View.KeyEventArgs e) {
            FSLogger.DebugC("OnDummyKeyEvent", Constant.IntError, Constant.IntError, Constant.IntError, Constant.IntError, Constant.IntError);
            if (e.Key.State == Key.StateType.Down) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called from the fade's Finished handler and from DestroyItems.
        /// </summary>
        void StopLoading () {
            FSLogger.InfoC("StopLoading", Constant.IntError, Constant.IntError, Constant.IntError, Constant.IntError, Constant.IntError);
            EraseUtil.DisposeAndEraseLayout(ref loadingLayout);
            EraseUtil.DisposeAndEraseLayout(ref loadingFlexV);

            EraseUtil.DisposeAndEraseComponent(ref loading);
            EraseUtil.DisposeAndEraseComponent(ref title);

            if (dummyComponent != null) {
                // If focus is still on the hidden component, disposing it would leave nothing
                // focused, so a reshow of the current view is requested before disposal.
                if (dummyComponent.HasFocus()) {
                    FSLogger.ErrorC("DummyComponent has focus !!!", Constant.IntError, Constant.IntError, Constant.IntError, Constant.IntError, Constant.IntError);
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SetReShowCurrent, false);
                }

                dummyComponent.KeyEvent -= OnDummyKeyEvent;
                EraseUtil.DisposeAndEraseComponent(ref dummyComponent);
            }
        }

        public void DestroyItems() {
            StopLoading();

            // Unhooked before disposal so a pending Finished event cannot call back into
            // StopLoading.
            hideAnimation.Finished -= HideAnimation_Finished;
            EraseUtil.DisposeAndEraseAni(ref hideAnimation);
        }

        internal void Show(Tile loadingTile) {
            var dimSupport = Tizen.TV.System.Config.system_info.GetCustomBoolean("com.quavilor/featureconf/eden.loading_bg_dim_support");
            // True only when the tile's current element sets OnSelectLoadingVisible to false; a
            // null tile or element yields false here.
            var invisibleMode = !(loadingTile?.CurrentElement?.OnSelectLoadingVisible ?? true);

            FSLogger.InfoC("dimSupport:%s1, loadingTile:%s2, invisibleMode=%s3", Constant.IntError, Constant.IntError, Constant.IntError, Constant.IntError, Constant.IntError, dimSupport ? "T" : "F", loadingTile == null ? "null" : "not null", invisibleMode ? "T" : "F");

            // Example: with a tile present, a visible element and the dim flag on, both arguments
            // are false, so the dim chip and the icon show. With the flag off, only the background
            // switches chip. With a null tile, both are true and the overlay only blocks keys.
            CreateLoadingAnimation((invisibleMode || dimSupport == false) || loadingTile == null, invisibleMode || loadingTile == null);

            if (loadingLayout != null) {
                // Halts any fade from an earlier Hide; the opacity assignment below then undoes
                // the jump to 0 that StopFinal makes.
                hideAnimation?.Stop();
                FocusManager.Instance.SetCurrentFocusView(dummyComponent);
                loadingLayout.RaiseToTop();
                loadingLayout.Opacity = 1;
            }
        }

        /// <summary>
        /// The indicator and title are disposed immediately so only the background layout fades;
        /// the layouts and the hidden component live until the fade finishes.
        /// </summary>
        internal void Hide() {
            hideAnimation.Stop();

            EraseUtil.DisposeAndEraseComponent(ref loading);
            EraseUtil.DisposeAndEraseComponent(ref title);

            if (loadingLayout != null) {
                loadingLayout.RaiseToTop();

                // Clear drops the previous run's target before the new opacity fade from 0 to 100
                // ms is registered.
                hideAnimation.Clear();
                hideAnimation.AnimateTo(loadingLayout, "Opacity", 0f, 0, 100);
                hideAnimation.Play();
            }
        }
    }
}
