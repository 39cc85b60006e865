/*
 * Makes an arrow image repeat its action while held. A primary-button press starts a delay timer,
 * and its one tick sends an execute event and starts a faster repeat timer. The repeat timer sends
 * another execute event on each tick until release or interruption stops both timers. Touched
 * drives the Pressed visual state, and Dispose unhooks and destroys whichever timers exist.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
namespace Tizen.TV.FLUX.Component
{
    using static Tizen.TV.FLUX.Component.FluxLogger;

    internal class TouchableArrow : FrameImageBox
    {
        private const uint delayTimerTime = 350;
        private const uint repeatTimerTime = 120;
        private Timer delayTimer;
        private Timer repeatTimer;

        public TouchableArrow()
        {
            InputEnabler["Touch"] = true;
            InputEnabler["Tap"] = true;
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed) return;
            if (type == DisposeTypes.Explicit)
            {
                /* Free your own managed resource here */
                InputEnabler["Touch"] = false;
                InputEnabler["Tap"] = false;

                // Timers exist only after a first press, hence the null checks.
                if (delayTimer != null)
                {
                    delayTimer.Tick -= OnDelayTimerTick;
                    DestroyUtility.DestroyTimer(ref delayTimer);
                }

                if (repeatTimer != null)
                {
                    repeatTimer.Tick -= OnRepeatTimerTick;
                    DestroyUtility.DestroyTimer(ref repeatTimer);
                }
            }
            base.Dispose(type);
        }

        internal override void ApplyStateProperty(string changeState, FluxAnimationPlayer animator = null)
        {
            // The applied state comes from Touched, not from changeState: Pressed is updated to
            // match it and the resulting CurrentState goes to the base.
            State.UpdateState(StateUtility.Pressed, Touched);
            base.ApplyStateProperty(State.CurrentState, animator);
        }

        internal override bool OnTouched(object source, View.TouchEventArgs e)
        {
            if (!HasBody())
            {
                DebugP("[OnTouched] No body return false");
                return false;
            }

            // Events from other mouse buttons are still reported as handled but start nothing.
            if (e.Touch.GetMouseButton(0) != MouseButton.Primary) return true;

            if (e.Touch.GetState(0) == PointStateType.Down)
            {
                // The delay timer is created on the first press and reused for later ones.
                if (delayTimer == null)
                {
                    delayTimer = new Timer(delayTimerTime);
                    delayTimer.Tick += OnDelayTimerTick;
                }
                delayTimer.Start();
                Touched = true;
            }
            else if (e.Touch.GetState(0) == PointStateType.Up || e.Touch.GetState(0) == PointStateType.Interrupted)
            {
                // Null-conditional stops cover a release that arrives before either timer has been
                // created.
                delayTimer?.Stop();
                repeatTimer?.Stop();
                Touched = false;
            }
            return true;
        }

        private bool OnDelayTimerTick(object source, Timer.TickEventArgs e)
        {
            SendExecuteEvent();

            if (repeatTimer == null)
            {
                repeatTimer = new Timer(repeatTimerTime);
                repeatTimer.Tick += OnRepeatTimerTick;
            }
            repeatTimer.Start();

            // Returning false ends the delay timer after this one tick, leaving further repeats to
            // repeatTimer.
            return false;
        }

        private bool OnRepeatTimerTick(object source, Timer.TickEventArgs e)
        {
            SendExecuteEvent();
            // Returning true keeps this timer ticking until a release or interruption stops it.
            return true;
        }
    }
}
