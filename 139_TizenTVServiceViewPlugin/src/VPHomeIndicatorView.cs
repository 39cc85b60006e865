/*
 * Shows a small arrow image below this view while the view is focused and its entity's current
 * element has at least one visible menu item. UpdateView recomputes that menu flag on Create and
 * on each Update. OnFocused and UpdateView build the image and its animation when needed, then
 * slide and fade the image in through ShowIndicator. Losing focus without selection, or losing
 * every visible menu item, disposes both and clears the visible flag, so the next focus builds
 * them again.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPHomeIndicatorView : VPFlexibleViewBase
    {
        public static readonly string CLASS_ID = "VPHomeIndicatorView";

        public static readonly string DOXYGEN = "This ViewPlugin is used to display the indicator when focusing. We should use a subclass(ImagePreview)";

        private FrameImageBox indicator = null;

        private FluxAnimation indicatorAnimation = null;

        /// <summary>
        /// Set true when the show animation starts and false on hide or destroy; UpdateView checks
        /// it so a repeated Update while focused does not restart the show animation.
        /// </summary>
        private bool indicatorVisible = false;
        /// <summary>
        /// True only when at least one menu item is visible; it decides whether focusing builds the
        /// indicator and whether ShowIndicator or HideIndicator do anything.
        /// </summary>
        private bool menuExists = false;

        public VPHomeIndicatorView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.Debug("");
        }

        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.Debug("Alloc : " + instanceId + " " + CLASS_ID);

            return new VPHomeIndicatorView(parent, CLASS_ID, instanceId);
        }

        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.Debug("Create: " + this.ClassID + " - " + this.InstanceID);

            base.Create(myView, entity);

            // Sets the menu flag before the first focus; if the view is already focused and has a
            // menu, the indicator appears at once.
            UpdateView(entity);
        }

        private void CreateIndicator()
        {
            using (new CheckTime("CreateIndicator"))
            {
                // Each object is checked separately, so repeated calls from OnFocused and
                // UpdateView reuse what exists instead of adding a second image to the view.
                if (indicator == null)
                {
                    this.indicator = new FrameImageBox
                    {
                        Name = "Indicator",
                        UnitSize = new UnitSize(4, 4),
                        UnitPositionX = -2,
                        ParentOrigin = ParentOrigin.BottomCenter,
                        PivotPoint = PivotPoint.TopCenter,
                        PositionUsesPivotPoint = true,
                        FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_xs"),
                        Orientation = new Rotation(new Radian(new Degree(270f)), Vector3.ZAxis),
                        Opacity = 0f
                    };
                    this.MyFluxView.Add(indicator);

                    this.indicator.Hide();

                    // The state table gives Normal an opacity of 0 and NormalFocused an opacity of
                    // 1, matching the start value here and the target of the show animation.
                    indicator.State.ChangeStatePropertyValue(StateUtility.Normal, "Opacity", 0f);
                    indicator.State.ChangeStatePropertyValue(StateUtility.NormalFocused, "Opacity", 1f);
                }

                if (indicatorAnimation == null)
                {
                    // One animation object is reused by both show and hide; each of them clears it
                    // before adding new targets.
                    this.indicatorAnimation = new FluxAnimation(333)
                    {
                        EndAction = Animation.EndActions.Cancel
                    };
                }
            }
        }

        private void DestroyIndicator()
        {
            using (new CheckTime("DestroyIndicator"))
            {
                // Cleared first so that a later UpdateView while focused sees the indicator as not
                // shown and builds it again.
                this.indicatorVisible = false;

                // The animation is disposed before the image it targets.
                EraseUtil.DisposeAndEraseAni(ref indicatorAnimation);
                EraseUtil.DisposeAndErase(ref indicator);
            }
        }

        public override void Destroy()
        {
            FSLogger.Debug("Destroy " + this.ClassID + " - " + this.InstanceID);

            DestroyIndicator();

            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.Debug("OnFocused " + this.ClassID + " - " + this.InstanceID);

            base.OnFocused(notifyEvent);

            // Without a visible menu item nothing is drawn, and any leftover indicator is removed.
            if(menuExists)
            {
                CreateIndicator();

                if (indicator != null)
                {
                    indicator.Show();
                    this.indicator.RaiseToTop();
                    indicator.Play();

                    ShowIndicator(true);
                }
            }
            else
            {
                DestroyIndicator();
            }
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.Debug("OnUnfocused " + this.ClassID + " - " + this.InstanceID + " ");

            base.OnUnfocused(selected, notifyEvent);

            // A selected item keeps its indicator; only a plain loss of focus removes it.
            if (!selected)
            {
                DestroyIndicator();
            }
        }

        public override void Update(Entity entity)
        {
            FSLogger.Debug("Update " + this.ClassID + " - " + this.InstanceID);

            base.Update(entity);

            UpdateView(entity);
        }

        protected virtual void ShowIndicator(bool withAni)
        {
            // Returns early before CreateIndicator has run or after DestroyIndicator has run,
            // since the animation is then null.
            if (!menuExists || indicatorAnimation == null) return;

            indicatorVisible = true;

            // Clear drops the previous targets, so a show that follows a hide does not stack both
            // sets of values.
            indicatorAnimation.Clear();

            // Slides to UnitPositionY 2 using 0 and 333 as its timing values, while the opacity
            // change uses 83 and 333, so the fade-in starts later than the slide.
            indicatorAnimation.AnimateTo(indicator, "UnitPositionY", 2, 0, 333, VPGUIDef.ALPHAFUNCTION_BASIC);
            indicatorAnimation.AnimateTo(indicator, "Opacity", 1f, 83, 333, VPGUIDef.ALPHAFUNCTION_BREATH_IN);

            indicatorAnimation.Play();
        }

        protected virtual void HideIndicator(bool withAni)
        {
            if (!menuExists || indicatorAnimation == null) return;

            indicatorVisible = false;

            indicatorAnimation.Clear();

            // Slides the arrow to -3, and the opacity ends at 217 instead of 333, so the arrow is
            // invisible before the slide finishes.
            indicatorAnimation.AnimateTo(indicator, "UnitPositionY", -3, 0, 333, VPGUIDef.ALPHAFUNCTION_BASIC);
            indicatorAnimation.AnimateTo(indicator, "Opacity", 0f, 0, 217, VPGUIDef.ALPHAFUNCTION_OUT);

            indicatorAnimation.Play();
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }

        private void UpdateView(Entity entity)
        {
            // Reset on every call; a null entity, element or menu leaves it false and leads to
            // DestroyIndicator.
            menuExists = false;

            if (entity?.CurrentElement?.Menu != null)
            {
                foreach (var item in entity.CurrentElement.Menu)
                {
                    if (item.Visible)
                    {
                        menuExists = true;
                        break;
                    }
                }
            }

            if (menuExists)
            {
                // Only a focused view whose indicator is not already shown starts the show
                // sequence.
                if (Focused && !indicatorVisible)
                {
                    CreateIndicator();

                    if (indicator != null)
                    {
                        indicator.Show();
                        this.indicator.RaiseToTop();
                        indicator.Play();

                        ShowIndicator(true);
                    }
                }
            }
            else
            {
                DestroyIndicator();
            }
        }
    }
}
