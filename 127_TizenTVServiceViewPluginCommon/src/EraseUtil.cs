using Tizen.NUI;
using Tizen.TV.NUI;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    public class EraseUtil
    {
        #region Utilities
        /// <summary>
        /// Stops before disposing; the ref parameter nulls the caller's field so a second call does
        /// nothing.
        /// </summary>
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
                // Cancel ends the animation without jumping to its final values before it is
                // detached.
                animation.Stop(Tizen.NUI.Animation.EndActions.Cancel);
                animation.Detach();
                animation = null;
            }
        }
        #endregion
    }
}
