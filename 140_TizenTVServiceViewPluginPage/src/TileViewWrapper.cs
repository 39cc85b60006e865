/*
 * Adds a tappable arrow indicator under a TileView that appears only while the tile is focused and
 * a system menu exists. UpdateIndicator chooses between showing and hiding. ShowIndicator builds
 * the indicator and its animation on first use, attaches it to this view and plays it.
 * HideIndicator detaches it again, and the shared indicatorVisible flag keeps the two in step. A
 * tap or touch on the indicator invokes ShowMenuByExcute, and explicit disposal stops and releases
 * the indicator and its animation.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;
using StateUtility = Tizen.TV.FLUX.Component.StateUtility;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    class TileViewWrapper : TileView
    {
        /// <summary>
        /// Stays null until the first qualifying ShowIndicator call.
        /// </summary>
        private FrameImageBox indicator = null;
        private FluxAnimation indicatorAnimation = null;
        /// <summary>
        /// True only while the indicator is attached, so repeated shows don't re-add it and restart
        /// the animations, and hides skip an already detached indicator.
        /// </summary>
        private bool indicatorVisible = false;
        /// <summary>
        /// Never set in this class; while it stays false the indicator is never created or shown.
        /// </summary>
        protected bool systemMenuExist = false;
        public Action<Component> WrapperSizeChanged = null;
        public Action ShowMenuByExcute = null;
        public TileViewModel tvm = null; 
        public bool NListMode { get; set; } = false;

        /// <summary>
        /// A null attribute falls back to the default focused scale, selected scale and content
        /// height from VPGUIConfig.
        /// </summary>
        public TileViewWrapper(TileViewAttribute attribute) : base(null)
        {
            if (attribute == null)
            {
                Attribute = new TileViewAttribute((VPGUIConfig.DEFAULT_FOCUSED_SCALE), (VPGUIConfig.DEFAULT_SELECTED_SCALE), VPGUIConfig.DEFAULT_CONTENT_HEIGHT);
            }
            else
            {
                Attribute = attribute;
            }
        }

        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }
            // Only explicit disposal releases the indicator and animation; other dispose types go
            // straight to the base.
            if (Tizen.NUI.DisposeTypes.Explicit == type)
            {
                FSLogger.DebugC("Destroy");
                // The indicator may never have been created, hence the null-conditional stop
                // before disposal.
                indicator?.Stop(FrameImageBox.EndActions.DiscardInstance);
                EraseUtil.DisposeAndEraseComponent(ref indicator);
                EraseUtil.DisposeAndEraseAni(ref indicatorAnimation);
            }
            base.Dispose(type);
        }

        public override void DisposeItem()
        {
            base.DisposeItem();
        }

        /// <summary>
        /// Hands this tile to the listener as a Component; does nothing when no listener is set.
        /// </summary>
        protected void SizeChanged()
        {
            if (WrapperSizeChanged != null)
            {
                FSLogger.DebugC("WrapperSizeChanged");
                WrapperSizeChanged(this as Component);
            }
        }   

        public void UpdateIndicator()
        {
            // All four conditions must hold to show; if any one fails, the indicator is hidden.
            if (Focused && systemMenuExist && !CurrentState.MenuDisplayed && !CurrentState.MovingState)
            {
                ShowIndicator(true);
            }
            else
            {
                HideIndicator(false);
            }
        }

        protected override void ShowIndicator(bool withAni)
        {
            base.ShowIndicator(withAni);

            // The base indicator logic always runs; this view's own arrow is added only under
            // these conditions.
            if (systemMenuExist && !CurrentState.MenuDisplayed && !CurrentState.MovingState)// update this because indicator is shown on top of the menu. 
            {
                CreateIndicator();
                if (indicator != null && indicatorVisible == false)
                {
                    // Detaching first ensures the arrow has this view as its single parent, and
                    // raising it keeps it above the other children.
                    indicator.Unparent();
                    Add(indicator);
                    indicator.Show();
                    indicator.RaiseToTop();
                    indicator.Play();
                    indicatorVisible = true;
                    indicatorAnimation.Play();
                }
            }
        }

        protected override void HideIndicator(bool withAni)
        {
            base.HideIndicator(withAni);
            if (indicatorVisible && indicator != null)
            {
                indicatorVisible = false;
                indicator.Unparent();
                indicator.Hide();
            }
        }

        public virtual bool GetFocusable() { return true; }

        public virtual void UpdateDummyResource(bool dummyResource)
        {
        }

        private void CreateIndicator()
        {
            if (indicator == null)
            {
                // Anchored by its top centre to the tile's bottom centre, shifted 2 units left,
                // rotated 270 degrees about Z, and starting transparent and hidden.
                indicator = new FrameImageBox()
                {
                    Name = "Indicator",
                    UnitSize = new UnitSize(4, 4),
                    UnitPositionX = -2,
                    ParentOrigin = Tizen.NUI.ParentOrigin.BottomCenter,
                    PivotPoint = Tizen.NUI.PivotPoint.TopCenter,
                    PositionUsesPivotPoint = true,
                    FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_xs", ResourceUtility.ResourceSizes.B),
                    Orientation = new Tizen.NUI.Rotation(new Tizen.NUI.Radian(new Tizen.NUI.Degree(270f)), Tizen.NUI.PositionAxis.Z),
                    Opacity = 0.0f
                };
                indicator.InputEnabler["Touch"] = true;
                indicator.InputEnabler["Tap"] = true;
                indicator.Execute += IndicatorExecute;
                indicator.Hide();

                // The state table gives opacity 0 when Normal and 1 when NormalFocused.
                indicator.State.ChangeStatePropertyValue(StateUtility.Normal, "Opacity", 0.0f);
                indicator.State.ChangeStatePropertyValue(StateUtility.NormalFocused, "Opacity", 1.0f);
            }

            if(indicatorAnimation == null)
            {
                // Cancel is the end action for this 333 ms animation.
                indicatorAnimation = new FluxAnimation(333)
                {
                    EndAction = Tizen.NUI.Animation.EndActions.Cancel,
                };

                // add animation for Indicator
                indicatorAnimation.AnimateTo(indicator, "UnitPositionY", 2, 0, 333, VPGUIConfig.ALPHAFUNCTION_BASIC); // default + 2
                indicatorAnimation.AnimateTo(indicator, "Opacity", 1.0f, 83, 333, VPGUIConfig.ALPHAFUNCTION_BREATH_IN);
            }
        }

        /// <summary>
        /// Forwards a tap or touch on the arrow to ShowMenuByExcute; nothing happens when it is
        /// unset.
        /// </summary>
        private void IndicatorExecute(object sender, Component.ExecuteEventArgs e)
        {
            FSLogger.InfoC("");
            ShowMenuByExcute?.Invoke();
        }
    }
}
