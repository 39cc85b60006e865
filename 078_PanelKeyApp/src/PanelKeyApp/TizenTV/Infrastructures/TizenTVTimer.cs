/*
 * Adapts a NUI Timer to the ITimer interface used by content pages and calls a stored handler on
 * each tick. Create must come before Start or Stop, because those use the timer directly. Destroy
 * unhooks, stops and disposes the timer, so a later Create can build a new one.
 */
using PanelKeyApp.Core.Infrastructures;
using System;
using Tizen.NUI;

namespace PanelKeyApp.TizenTV.Infrastructures
{
    public class TizenTVTimer : ITimer
    {
        private ILogger _logger;
        private Timer _timer;
        private Action _timerOutHandler;

        public TizenTVTimer(ILogger logger)
        {
            _logger = logger;
        }

        public void Create(uint ms, Action timeoutHandler)
        {
            _logger.Info($"{ms}ms");

            // A second Create while a timer exists is ignored, which keeps the first interval and
            // handler.
            if (_timer == null)
            {
                _timerOutHandler = timeoutHandler;
                _timer = new Timer(ms);
                _timer.Tick += _timer_Tick;
            }
        }

        public void Destroy()
        {
            _logger.Info("");

            if (_timer)
            {
                _timer.Tick -= _timer_Tick;
                _timerOutHandler = null;
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        private bool _timer_Tick(object source, Timer.TickEventArgs e)
        {
            _logger.Info($"time out");
            _timerOutHandler?.Invoke();
            // Returning true keeps the NUI timer running, so the handler fires again every
            // interval until Stop.
            return true;
        }

        public void Start()
        {
            _logger.TraceBegin();

            _logger.Info($"{_timer.Interval}ms");

            _timer.Start();

            _logger.TraceEnd();
        }

        public void Stop()
        {
            _logger.TraceBegin();

            _logger.Info($"{_timer.Interval}ms");

            _timer.Stop();

            _logger.TraceEnd();
        }
    }
}
