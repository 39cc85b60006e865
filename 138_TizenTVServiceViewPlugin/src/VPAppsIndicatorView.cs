/*
 * Shows an arrow indicator on this view only while it is focused and the current element's menu
 * has at least one visible item. UpdateView recomputes that menu flag on Create and on every
 * Update. The indicator and its animation are built lazily by CreateIndicator and then animated in
 * by ShowIndicator. OnFocused and UpdateView both run that create-then-show sequence, and it has
 * to stay in that order because ShowIndicator returns early while the animation is still null.
 * Losing focus without selection, or losing the visible menu, disposes both objects through
 * DestroyIndicator.
 */
using System.Collections.Generic;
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
    internal class VPAppsIndicatorView : VPAppsFlexibleViewBase
    {
        public static readonly string CLASS_ID = "VPAppsIndicatorView";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display the indicator when focusing. We should use a subclass(ImagePreview)";
        /// <summary>
        /// Created on demand and set back to null by DestroyIndicator, so the null checks below
        /// mean "not created yet".
        /// </summary>
        private FrameImageBox indicator = null;
        private FluxAnimation indicatorAnimation = null;
        /// <summary>
        /// Set true once ShowIndicator starts its animation and reset on destroy, so UpdateView
        /// does not restart an animation that is already showing.
        /// </summary>
        bool indicatorVisible = false;
        /// <summary>
        /// True only when the last UpdateView found a menu item with Visible set; an empty or null
        /// menu leaves it false.
        /// </summary>
        bool menuExists = false;

        public VPAppsIndicatorView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC();
        }

        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPAppsIndicatorView(parent, CLASS_ID, instanceId);
        }

        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC("Create: %s1 - %s2", ClassID, InstanceID);
            base.Create(myView, entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Idempotent: each object is created only if null, so repeated focus events reuse the
        /// existing indicator and animation.
        /// </summary>
        void CreateIndicator()
        {
            using (new CheckTime("CreateIndicator"))
            {
                if (indicator == null)
                {
                    // An arrow image rotated 90 degrees about Z, pinned to the top center of the
                    // parent view with its bottom center as pivot.
                    indicator = new FrameImageBox()
                    {
                        Name = "Indicator",
                        UnitSize = new UnitSize(4, 4),
                        UnitPositionX = -2,
                        ParentOrigin = ParentOrigin.TopCenter,
                        PivotPoint = PivotPoint.BottomCenter,
                        PositionUsesPivotPoint = true,
                        FolderPath = ResourceUtility.GetCommonResourcePath("i_icon_arrow_s", ResourceUtility.ResourceSizes.Sx),
                        Orientation = new Rotation(new Radian(new Degree(90.0f)), PositionAxis.Z),
                        Opacity = 0.0f
                    };

                    MyFluxView.Add(indicator);
                    // Starts hidden and fully transparent, and the state table keeps opacity 0 in
                    // Normal and 1 in NormalFocused.
                    indicator.Hide();
                    indicator.State.ChangeStatePropertyValue(StateUtility.Normal, "Opacity", 0.0f);
                    indicator.State.ChangeStatePropertyValue(StateUtility.NormalFocused, "Opacity", 1.0f);
                }
                if (indicatorAnimation == null)
                {
                    // A 333 ms animation matching the timing used in ShowIndicator and
                    // HideIndicator; EndAction Cancel is set here once and reused for every run.
                    indicatorAnimation = new FluxAnimation(333)
                    {
                        EndAction = Animation.EndActions.Cancel
                    };
                }
            }
        }

        void DestroyIndicator()
        {
            using (new CheckTime("DestroyIndicator"))
            {
                // Cleared before disposal so a later UpdateView while focused recreates and shows
                // the indicator again.
                indicatorVisible = false;

                EraseUtil.DisposeAndEraseAni(ref indicatorAnimation);
                EraseUtil.DisposeAndErase(ref indicator);
            }
        }

        public override void Destroy()
        {
            FSLogger.DebugC("Destroy %s1 - %s2", ClassID, InstanceID);
            DestroyIndicator();
            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", ClassID, InstanceID);
            base.OnFocused(notifyEvent);
            // The indicator is only wanted when the last UpdateView found a visible menu item;
            // otherwise any existing one is torn down.
            if (menuExists)
            {
                CreateIndicator();
                if (indicator != null)
                {
                    indicator.Show();
                    indicator.RaiseToTop();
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
            FSLogger.DebugC("OnUnfocused %s1 - %s2", ClassID, InstanceID);
            base.OnUnfocused(selected, notifyEvent);
            // A selected unfocus keeps the indicator; only a plain focus loss disposes it.
            if (selected == false)
            {
                DestroyIndicator();
            }
        }

        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update %s1 - %s2", ClassID, InstanceID);
            base.Update(entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Does nothing until CreateIndicator has run. Clear drops earlier tracks, so moving and
        /// fading never run on stale animations from a previous call.
        /// </summary>
        protected virtual void ShowIndicator(bool withAni)
        {
            if (!menuExists || indicatorAnimation == null)
                return;

            indicatorVisible = true;
            indicatorAnimation.Clear();
            indicatorAnimation.AnimateTo(indicator, "UnitPositionY", -2, 0, 333, VPGUIDef.ALPHAFUNCTION_BASIC);
            // Opacity gets 83 as its first timing argument while the position track gets 0, so the
            // two tracks are timed differently.
            indicatorAnimation.AnimateTo(indicator, "Opacity", 1f, 83, 333, VPGUIDef.ALPHAFUNCTION_BREATH_IN);
            indicatorAnimation.Play();
        }

        /// <summary>
        /// Reverses ShowIndicator: moves UnitPositionY to 3 instead of -2 and fades opacity to 0
        /// with timing arguments 0 and 217.
        /// </summary>
        protected virtual void HideIndicator(bool withAni)
        {
            if (!menuExists || indicatorAnimation == null)
                return;

            indicatorVisible = false;
            indicatorAnimation.Clear();
            indicatorAnimation.AnimateTo(indicator, "UnitPositionY", 3, 0, 333, VPGUIDef.ALPHAFUNCTION_BASIC);
            indicatorAnimation.AnimateTo(indicator, "Opacity", 0f, 0, 217, VPGUIDef.ALPHAFUNCTION_OUT);
            indicatorAnimation.Play();
        }
        
        public override string Doxygen()
        {
            return DOXYGEN;
        }

        /// <summary>
        /// menuExists is reset first, then set by the first visible item; a null entity, element or
        /// menu leaves it false, which destroys the indicator.
        /// </summary>
        void UpdateView(Entity entity)
        {
            menuExists = false;
            if (entity?.CurrentElement?.Menu != null)
            {
                List<MenuItem> menu = entity.CurrentElement.Menu;
                foreach (MenuItem item in menu)
                {
                    if(item.Visible)
                    {
                        menuExists = true;
                        break;
                    }

                }

            }
            if (menuExists)
            {
                // Only a focused view whose indicator is not already showing starts the show
                // sequence, so repeated Updates while focused do not restart it.
                if (Focused && indicatorVisible == false)
                {
                    CreateIndicator();
                    if (indicator != null)
                    {
                        indicator.Show();
                        indicator.RaiseToTop();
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
