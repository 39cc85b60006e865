/*
 * Schedules at most one pulse each time the focus comes to rest. StartRemindTimer arms a wait for
 * the given item, and the tick plays a two-step scale animation on it. Stop, or the next
 * StartRemindTimer call, cancels both.
 */
using System;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component.ScrollableBaseInternal
{
    /// <summary>
    /// The reminder of a list: while enabled, once the focus has rested on an item for
    /// RemindDelay milliseconds, the item pulses (scales up to the focus scale and back) to draw
    /// the eye to it. A key or a scroll stops it.
    /// </summary>
    internal class RemindAnimaion : IDisposable
    {
        internal const uint RemindDelay = 3000;

        private Timer remindTimer;
        private FluxAnimationPlayer remindAni;
        private Component remindView;

        internal bool RemindEnabled { get; set; } = false;

        internal void StartRemindTimer(Component itemView)
        {
            // Stopping first ends any pending wait or running pulse for the previous item, even
            // when this call then returns early.
            Stop();
            if (!RemindEnabled || itemView == null)
            {
                return;
            }

            remindView = itemView;
            if (remindTimer == null)
            {
                remindTimer = new Timer(RemindDelay);
                remindTimer.Tick += OnRemindTimerTick;
            }
            remindTimer.Start();
        }

        internal void Stop()
        {
            remindTimer?.Stop();
            remindAni?.Stop(Animation.EndActions.StopFinal);
            remindView = null;
        }

        private bool OnRemindTimerTick(object source, Timer.TickEventArgs e)
        {
            if (remindView == null || remindView.Disposed)
            {
                // Returning false ends the timer after this tick, so each StartRemindTimer call
                // gives at most one pulse.
                return false;
            }

            if (remindAni == null)
            {
                remindAni = new FluxAnimationPlayer(MotionTypes.FocusIn_01);
            }
            // The player is reused, so old keyframes are cancelled and cleared before new ones are
            // added.
            remindAni.Stop(Animation.EndActions.Cancel);
            remindAni.Clear();
            Vector3 focusScale = new Vector3(Constant.SCALE_FOCUS_IN, Constant.SCALE_FOCUS_IN, 1.0f);
            // The rest scale is read before animating, and a view with no scale returns to 1. The
            // first half grows the view to the focus scale over DURATION_BASIC_01, and the second
            // half brings it back over the same time.
            Vector3 restScale = remindView.Scale ?? new Vector3(1.0f, 1.0f, 1.0f);
            remindAni.Duration = 2 * Constant.DURATION_BASIC_01;
            remindAni.AnimateTo(remindView, "Scale", focusScale, 0, Constant.DURATION_BASIC_01);
            remindAni.AnimateTo(remindView, "Scale", new Vector3(restScale.X, restScale.Y, restScale.Z), Constant.DURATION_BASIC_01, 2 * Constant.DURATION_BASIC_01);
            remindAni.Play();
            return false;
        }

        public void Dispose()
        {
            Stop();
            if (remindTimer != null)
            {
                remindTimer.Tick -= OnRemindTimerTick;
                DestroyUtility.DestroyTimer(ref remindTimer);
            }
            DestroyUtility.DestroyFluxAnimationPlayer(ref remindAni);
        }
    }
}
