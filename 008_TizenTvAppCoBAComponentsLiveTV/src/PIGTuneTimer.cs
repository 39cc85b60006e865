/*
 * Runs the given tune callback when a timer fires. StartTimer stops and restarts the existing
 * timer when the time is unchanged, and otherwise destroys it and creates a new one for the new
 * time.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV{
    internal class PIGTuneTimer : ITimer {
        private PIGTune func = null;
        private CSTimer tuneTimer = null;
        private uint timerTime = 0;

        public PIGTuneTimer(PIGTune func){
            this.func = func;
        }

        public void StartTimer(uint time){
            // e.g. StartTimer(15000) then StartTimer(60000) rebuilds the timer, while a second
            // StartTimer(60000) only restarts it.
            if(timerTime != time || tuneTimer == null){
                Destroy();
                tuneTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(time);
                tuneTimer.SetHandler(this);
                timerTime = time;
            }
            else{
                tuneTimer.Stop(true);
            }
            FSLogger.Debug($"Start Timer. {timerTime}");
            tuneTimer.Start();
        }

        public void StopTimer(){
            tuneTimer?.Stop(true);
        }

        public void Destroy(){
            tuneTimer?.Stop(true);
            tuneTimer = null;
        }

        public bool OnTimer(){
            FSLogger.Debug($"Invoke pig tunning function. timer time {timerTime}");
            func.Invoke();
            return false;
        }
    }
}
