/*
 * Stops and releases timers, animations and views, then nulls the caller's variable through a ref
 * parameter, so a second call on the same field does nothing.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.NUI;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    public class EraseUtil
    {
        #region Utilities
        public static void
            DisposeAndEraseTimer<T>(ref T timer) where T : Timer
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        public static void
            DisposeAndEraseAni(ref FrameAnimation animation)
        {
            if (animation != null)
            {
                // Cancel ends the animation without applying its final values, and only then is it
                // detached.
                animation.Stop(Tizen.NUI.Animation.EndActions.Cancel);
                animation.Detach();
                animation = null;
            }
        }

        public static void
            DisposeAndEraseAni(ref FluxAnimation animation)
        {
            if (animation != null)
            {
                animation.Stop(Tizen.NUI.Animation.EndActions.Cancel);
                animation.Clear();
                animation.Dispose();
                animation = null;
            }
        }

        /// <summary>
        /// Takes the view off its parent before disposing it and nulls the caller's field.
        /// </summary>
        public static void
            DisposeAndErase<T>(ref T view) where T : View
        {
            if (view != null)
            {
                view.Unparent();
                view.Dispose();
                view = null;
            }
        }

        /// <summary>
        /// The layout and component names only forward to DisposeAndErase, so they unparent and
        /// dispose the same way.
        /// </summary>
        public static void
            DisposeAndEraseLayout<T>(ref T layout) where T : View => DisposeAndErase(ref layout);

        public static void
            DisposeAndEraseComponent<T>(ref T component) where T : View => DisposeAndErase(ref component);
        #endregion
    }
}
