/*
 * Fades a single NUI view in or out by animating its Opacity property. Fade-in takes 833 ms and
 * fade-out takes 500 ms. A caller sets the target with SetView, attaches completion callbacks with
 * AddMotion, then calls ProcessFadeIn or ProcessFadeOut. Both do nothing until a view is set. The
 * two Animation objects are reused and cleared before each run.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.Wizard.Core
{
    sealed class WizardMotionController
    {
        public enum WizardAppMotionType
        {
            MotionFadeIn = 0,
            MotionFadeOut,
        }

        private Animation fadeInAni = new Animation();
        private Animation fadeOutAni = new Animation();
        private View view = null;

        /// <summary>
        /// objView must not be null, because its Name is read before it is stored; a later call
        /// replaces the target.
        /// </summary>
        public void SetView(View objView)
        {
            FSLogger.Info("view name = " + objView.Name);
            view = objView;
        }

        /// <summary>
        /// The animations are reused, so adding the same delegate twice makes it run twice per
        /// finish; pass the same delegates to RemoveMotion to detach them.
        /// </summary>
        public void AddMotion(EventHandler endFadeIn, EventHandler endFadeOut)
        {
            FSLogger.Info("AddMotion");
            // animation
            fadeInAni.Finished += endFadeIn;
            fadeOutAni.Finished += endFadeOut;
        }
        public void RemoveMotion(EventHandler endFadeIn, EventHandler endFadeOut)
        {
            FSLogger.Info("RemoveMotion");
            // animation
            fadeInAni.Finished -= endFadeIn;
            fadeOutAni.Finished -= endFadeOut;
        }

        public void ProcessFadeIn(bool opacityinit = true)
        {
            FSLogger.Info("ProcessFadeIn");
            DoFadeInAnimation(opacityinit);
        }
        public void ProcessFadeOut(bool opacityinit = true)
        {
            FSLogger.Info("ProcessFadeOut");
            DoFadeOutAnimation(opacityinit);
        }

        private void DoFadeInAnimation(bool opacityinit)
        {
            FSLogger.Info("wizard fade in ani.");
            if ((fadeInAni != null) && (view != null))
            {
                FSLogger.Info("objView.Name = " + view.Name);

                // Stopping and clearing the fade-out first keeps a running fade-out from pulling
                // opacity back toward 0 while the fade-in raises it.
                fadeInAni.Clear();
                fadeOutAni.Stop();
                fadeOutAni.Clear();
                // With opacityinit false the fade starts from the current opacity, so a view at
                // 0.4 rises to 1.0 over the same 833 ms.
                if (opacityinit)
                {
                    view.Opacity = 0.0f;
                }
                fadeInAni.AnimateTo(view, "Opacity", 1.0f, 0, 833, null);
                fadeInAni.Play();
            }
        }
        private void DoFadeOutAnimation(bool opacityinit)
        {
            FSLogger.Info("wizard fade out ani.");
            if ((fadeOutAni != null) && (view != null))
            {
                FSLogger.Info("objView.Name = " + view.Name);

                fadeOutAni.Clear();
                if (opacityinit)
                {
                    view.Opacity = 1.0f;
                }
                fadeOutAni.AnimateTo(view, "Opacity", 0.0f, 0, 500, null);
                fadeOutAni.Play();
            }
        }

        private void OnFadeInAniFinished(object sender, EventArgs e)
        {
            FSLogger.Info("OnFadeInAniFinished");
        }
        private void OnFadeOutAniFinished(object sender, EventArgs e)
        {
            FSLogger.Info("OnFadeOutAniFinished");
        }
    }
}
