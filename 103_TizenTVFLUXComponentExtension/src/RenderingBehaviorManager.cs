/*
 * Keeps a window rendering continuously for a set time and then returns it to on-demand rendering.
 * RenderingBehaviorManager is a singleton holding one WindowTimer per window ID: a request for an
 * ID that still has a timer restarts that timer's countdown, otherwise a new timer is created,
 * registered and subscribed. When a timer ticks, it switches its window back to IfRequired and
 * raises RenderFinishedEvent, and the manager then drops the entry, so the next request builds a
 * fresh timer.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component.Extension
{
    class WindowTimer
    {
        internal event System.EventHandler<int> RenderFinishedEvent
        {
            add
            {
                renderFinishedEventHandler += value;
            }
            remove
            {
                renderFinishedEventHandler -= value;
            }
        }
        private System.EventHandler<int> renderFinishedEventHandler;
        private Window window;
        private Timer timer;
        private readonly int windowID;

        public WindowTimer(Window window, int windowID)
        {
            this.window = window;
            this.windowID = windowID;
        }

        internal void UpdateRendering(uint duration)
        {
            FluxExLogger.DebugP("Rendering Start : %d1", duration);

            // The 100 passed here is replaced by duration below. A running timer is unhooked
            // before being restarted, so repeated calls leave exactly one Tick subscription and
            // push the end time out by a full duration from the latest call.
            if (timer == null)
            {
                timer = new Timer(100);
            }
            else if (timer.IsRunning())
            {
                timer.Tick -= RenderTimer_Tick;
                timer.Stop();
            }
            timer.Interval = duration;
            timer.Tick += RenderTimer_Tick;
            timer.Start();

            // Only IfRequired is switched, so a window already set to another behavior keeps it
            // until the tick forces IfRequired.
            if (window.RenderingBehavior == RenderingBehaviorType.IfRequired)
            {
                window.RenderingBehavior = RenderingBehaviorType.Continuously;
            }
        }

        private bool RenderTimer_Tick(object source, Timer.TickEventArgs e)
        {
            window.RenderingBehavior = RenderingBehaviorType.IfRequired;
            // The manager subscribes before the first UpdateRendering, so a handler is present
            // when this fires.
            renderFinishedEventHandler(this, windowID);

            FluxExLogger.DebugP("RenderingBehaviorType.IfRequired");

            //timer must be clean
            timer.Tick -= RenderTimer_Tick;
            timer.Dispose();
            timer = null;
            window = null;

            // Returning false ends the timer after one tick; the timer and window were already
            // released, so this object is spent.
            return false;
        }
    }
    class RenderingBehaviorManager
    {
        public static RenderingBehaviorManager Instance { get; } = new RenderingBehaviorManager();

        private readonly System.Collections.Generic.Dictionary<int, WindowTimer> WindowTimerDictionary = new System.Collections.Generic.Dictionary<int, WindowTimer>();
        private readonly Animation animator = new Animation();

        private RenderingBehaviorManager()
        {
            animator.Finished += Animator_Finished;
        }

        private void Animator_Finished(object sender, System.EventArgs e)
        {
            FluxExLogger.DebugP("Animator_Finished");
        }

        internal void UpdateRendering(View view, int duration)
        {
            animator.Stop();
            animator.Clear();
            // Animates Opacity to its current value from 0 to duration, leaving it unchanged while
            // keeping an animation running; the shared animator is stopped and cleared first, so
            // only the latest view counts.
            animator.AnimateTo(view, "Opacity", view.Opacity, 0, duration);
            animator.Play();

            FluxExLogger.DebugP("Rendering Start : %d1", duration);
        }

        internal void UpdateRendering(Window window, int windowID, uint duration)
        {
            if (window == null)
            {
                FluxExLogger.DebugP("Window is null, rendering skip");
                return;
            }

            // A stored null entry is treated as missing and overwritten.
            if (WindowTimerDictionary.TryGetValue(windowID, out WindowTimer windowTimer) && windowTimer != null)
            {
                windowTimer.UpdateRendering(duration);
            }
            else
            {
                windowTimer = new WindowTimer(window, windowID);
                WindowTimerDictionary[windowID] = windowTimer;
                windowTimer.RenderFinishedEvent += WindowTimer_RenderFinishedEvent;
                windowTimer.UpdateRendering(duration);
            }
        }

        private void WindowTimer_RenderFinishedEvent(object sender, int windowID)
        {
            // Removing the entry lets a later call for the same ID start over with a new timer.
            if (WindowTimerDictionary.TryGetValue(windowID, out WindowTimer windowTimer))
            {
                windowTimer.RenderFinishedEvent -= WindowTimer_RenderFinishedEvent;
                WindowTimerDictionary.Remove(windowID);
            }
        }
    }
}
