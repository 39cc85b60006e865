/*
 * Each helper takes its target by ref and does nothing when the target is already null. Otherwise
 * it tears the target down in a fixed order and sets the caller's field to null, so calling a
 * helper twice is harmless.
 */
extern alias TVNUI;
using System.Collections.Generic;
using Tizen.NUI;
using FrameAnimation = TVNUI::Tizen.TV.NUI.FrameAnimation;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Releases what a component holds and clears the caller's reference: a view is taken out of
    /// its parent and disposed, a timer or animation stopped and disposed, a list emptied.
    /// </summary>
    internal static class DestroyUtility
    {
        internal static void DestroyView<T>(ref T view) where T : View
        {
            if (view != null)
            {
                view.Unparent();
                view.Dispose();
                view = null;
            }
        }

        internal static void DestroyFluxAnimationPlayer<T>(ref T player) where T : FluxAnimationPlayer
        {
            if (player != null)
            {
                player.Stop();
                player.Clear();
                player.Dispose();
                player = null;
            }
        }

        /// <summary>
        /// Stops the frame animation, lets go of its view and clears the reference.
        /// </summary>
        internal static void DestroyFrameAnimation<T>(ref T frameAnimation) where T : FrameAnimation
        {
            if (frameAnimation != null)
            {
                // The frame animation is stopped with Cancel and detached; unlike the other
                // helpers, it is not disposed here.
                frameAnimation.Stop(Animation.EndActions.Cancel);
                frameAnimation.Detach();
                frameAnimation = null;
            }
        }

        internal static void DestroyAnimation<T>(ref T animation) where T : Animation
        {
            if (animation != null)
            {
                animation.Stop();
                animation.Clear();
                animation.Dispose();
                animation = null;
            }
        }

        internal static void DestroyLayer(ref Layer layer)
        {
            if (layer != null)
            {
                // Window is null for a layer that is not in a window, so only attached layers are
                // removed before disposal.
                layer.Window?.RemoveLayer(layer);
                layer.Dispose();
                layer = null;
            }
        }

        internal static void DestroyViewLinkedList<T>(ref LinkedList<T> views) where T : View
        {
            if (views != null)
            {
                // The loop walks a copy, so the collection itself is never enumerated while views
                // are destroyed. The ref helper needs a local, so nulling it leaves the list entry
                // alone. Clear then empties the list before the caller's reference is dropped.
                foreach (T view in new List<T>(views))
                {
                    T item = view;
                    DestroyView(ref item);
                }
                views.Clear();
                views = null;
            }
        }

        internal static void DestroyTimer(ref Timer timer)
        {
            if (timer != null)
            {
                // The timer is stopped before disposal so it cannot tick again.
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        internal static void DestroyViewList<T>(ref List<T> views) where T : View
        {
            if (views != null)
            {
                // Same pattern as the linked-list form, walking an array copy.
                foreach (T view in views.ToArray())
                {
                    T item = view;
                    DestroyView(ref item);
                }
                views.Clear();
                views = null;
            }
        }
    }
}
