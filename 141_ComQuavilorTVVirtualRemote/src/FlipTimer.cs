/*
 * Hides the application window after a delay in milliseconds, keeping at most one pending timer in
 * a lazily created shared instance. StartTimer replaces any running timer. OnTick hides the window
 * and then releases the timer through EndTimer, so each countdown fires only once.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
namespace Com.Quavilor.TV.VirtualRemote
{
    public class FlipTimer
    {
        private static FlipTimer flipTimer = null;
        private Timer timer;
        private FlipTimer()
        {
            CommLogger.Info(" << FlipTimer >> ");
        }
        public static FlipTimer Instance
        {
            get
            {
                if (null == flipTimer)
                {
                    flipTimer = new FlipTimer();
                }
                return flipTimer;
            }
        }
        public void StartTimer(uint ms)
        {
            CommLogger.Info($"Start Timer {ms} ms!");
            // Restarting cancels the previous countdown, so repeated calls push the hide back. For
            // example, StartTimer(5000) at time 0 and again at 3000 hides the window at 8000.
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
            // Does nothing when no timer is pending. The handler is removed before disposal.
            if(null != timer)
            {
            CommLogger.Info("FlipTimer End!!");
                timer.Tick -= OnTick;
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }
        private bool OnTick(object sender, Timer.TickEventArgs e)
        {
            CommLogger.Info("SettingList Timer Come In !!");
            Window.Instance.Hide();
            EndTimer();
            // Returning false tells the NUI timer not to tick again.
            return false;
        }
    }
}
