/*
 * Wraps a timer with a fixed interval of 3000 that calls a caller-supplied callback each time it
 * fires.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    internal class LockUpdateTiemr :ITimer
    {
        private CSTimer updateTimer = null;

        public delegate void UpdateChildLock();

        UpdateChildLock callback = null;

        /// <summary>
        /// The timer is started immediately, so the callback can fire without StartTimer being
        /// called.
        /// </summary>
        public LockUpdateTiemr(UpdateChildLock callback)
        {
            this.callback = callback;
            updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(3000);
            updateTimer.SetHandler(this);
            updateTimer.Start();
        }

        ~LockUpdateTiemr()
        {
            FSLogger.Info("Stop lock update timer");
        }

        /// <summary>
        /// Builds a new timer if Destroy cleared it, otherwise stops the existing one so the
        /// interval starts over.
        /// </summary>
        public void StartTimer()
        {
            if (updateTimer == null)
            {
                updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(3000);
                updateTimer.SetHandler(this);
            }
            else
            {
                updateTimer.Stop();
            }
         
            FSLogger.Info("start lock update timer");
            updateTimer.Start();
        }

        public void Destroy()
        {
            updateTimer?.Stop();
            updateTimer = null;
        }

        /// <summary>
        /// Keeps the timer object, unlike Destroy, so StartTimer can restart the same timer.
        /// </summary>
        public void StopTimer()
        {
            updateTimer?.Stop();
        }

        public bool OnTimer()
        {
            callback?.Invoke();
            return false;
        }
    }
}
