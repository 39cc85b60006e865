/*
 * Runs a one-shot auto-hide timer for the keypad window through a lazily created shared instance.
 * StartTimer replaces any running timer with a new NUI timer. When that timer fires, it hides the
 * window, sets number_pad_show to 0 and tears itself down, so a new StartTimer call is needed to
 * arm it again.
 */
using System.Timers;
using System.Threading;
using Tizen.TV.FLUX;
using Tizen.TV.System;
using Timer = Tizen.NUI.Timer;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    public class FlipTimer
    {
        private static FlipTimer flipTimer;

        private Timer timer;

        private FlipTimer()
        {
            CommLogger.Info(" << FlipTimer >> ");
        }

        public static FlipTimer Instance
        {
            get
            {
                if (flipTimer == null)
                {
                    flipTimer = new FlipTimer();
                }

                return flipTimer;
            }
        }

        public void StartTimer(uint ms)
        {
            CommLogger.Info($"Start Timer {ms} ms!");

            // Only one timer is ever live: starting again stops and disposes the old one, so the
            // countdown restarts from the new ms value.
            if (null != timer)
            {
                EndTimer();
            }

            timer = new Timer(ms);
            timer.Tick += OnTick;
            timer.Start();
        }

        public void EndTimer()
        {
            if (null != timer)
            {
                CommLogger.Info("FlipTimer End!!");
                // The handler is detached before stopping and disposing, so a disposed timer
                // cannot call back into OnTick.
                timer.Tick -= OnTick;
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        private  bool OnTick(object sender, Timer.TickEventArgs e)
        {
            CommLogger.Info("SettingList Timer Come In !!");
            global::Tizen.NUI.Window.Instance.Hide();
            Vconf.SetIntAsync("memory/function-osd/number_pad_show", 0);
            // EndTimer has already disposed the timer and set the field to null, so the false
            // return only ends this tick.
            EndTimer();
            return false;//Return false, the timer stop.
        }
    }
}
