/*
 * Moves focus into or out of components that normally cannot take focus, by making the target
 * focusable only around a single SetFocus or KillFocus call.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Com.Quavilor.TV.NotificationApp.UI
{
    internal class FakeMotionHelper
    {
        public static void FocusOut(Component target)
        {
            if (!IsValidTarget(target))
            {
                return;
            }

            target.Focusable = true;
            target.KillFocus();
            target.Focusable = false;
        }

        public static void FocusIn(Component target)
        {
            if (!IsValidTarget(target))
            {
                return;
            }

            target.Focusable = true;
            target.SetFocus();
            target.Focusable = false;
        }

        /// <summary>
        /// Null targets and targets that are already focusable are skipped, so their focusable
        /// state is never changed here.
        /// </summary>
        private static bool IsValidTarget(Component component)
        {
            return component != null && component.Focusable == false;
        }
    }
}
