// Stand-in for NUI's timer (Tizen.NUI.Timer): ticks from the main loop (MainLoop) every Interval
// milliseconds while started; a Tick handler returning false stops it.
using System;
using Tizen.Applications;

namespace Tizen.NUI
{
    public class Timer : BaseHandle
    {
        public class TickEventArgs : EventArgs
        {
        }

        private int _id;

        public Timer(uint milliSecond)
        {
            Interval = milliSecond;
        }

        public event EventHandlerWithReturnType<object, TickEventArgs, bool> Tick;

        public uint Interval { get; set; }

        public void Start()
        {
            Stop();
            _id = MainLoop.AddTimer(Interval, OnTick);
        }

        public void Stop()
        {
            if (_id != 0)
            {
                MainLoop.RemoveTimer(_id);
                _id = 0;
            }
        }

        public bool IsRunning() => _id != 0;

        public void SetInterval(uint milliSecond)
        {
            Interval = milliSecond;
            if (IsRunning())
            {
                Start();
            }
        }

        private bool OnTick()
        {
            bool again = false;
            if (Tick != null)
            {
                foreach (EventHandlerWithReturnType<object, TickEventArgs, bool> handler in Tick.GetInvocationList())
                {
                    again = handler(this, new TickEventArgs());
                }
            }
            if (!again)
            {
                _id = 0;
            }
            return again;
        }

        protected override void Dispose(DisposeTypes type)
        {
            Stop();
        }
    }
}
