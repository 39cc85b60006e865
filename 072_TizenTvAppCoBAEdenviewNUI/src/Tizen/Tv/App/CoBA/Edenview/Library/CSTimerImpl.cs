/*
 * Implements the CSTimer abstraction on top of a Tizen.NUI.Timer. Each tick goes to a listener set
 * through SetHandler, and the listener's result decides whether the timer keeps running. Start and
 * Stop act on the timer directly on the main thread; on other threads they post the call through
 * FSEventManager with high priority. The caller location recorded at construction tags every log
 * line, and Delete only detaches the tick handler.
 */
using System;
using System.Runtime.CompilerServices;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.Library
{
    public class CSTimerImpl : CSTimer
    {
        Tizen.NUI.Timer timer;
        private uint ms;

        private string memberName;
        private string sourceFilePath;
        private int sourceLineNumber;

        private string Caller()
        {
            return $"{memberName}/{sourceFilePath}({sourceLineNumber})";
        }

        private ITimer timerListener = null;

        /// <summary>
        /// The compiler-supplied caller arguments are only a fallback; the stack trace below
        /// overrides them when it can be read.
        /// </summary>
        public CSTimerImpl(uint ms,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            this.ms = ms;

            try
            {
                System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace();
                System.Diagnostics.StackFrame[] frames = t.GetFrames();
                // Frame 0 is this constructor and frame 1 its direct caller, so frame 2 is the
                // code two levels up. File name and line may be null or 0 when symbol information
                // is missing.
                this.sourceFilePath = frames[2].GetFileName();
                this.memberName = frames[2].GetMethod().ReflectedType.Name + "." + frames[2].GetMethod().Name;
                this.sourceLineNumber = frames[2].GetFileLineNumber();
            }
            catch (Exception e)
            {
                // Reached when the stack has fewer than three frames or a method lookup fails; the
                // compiler-supplied caller info is used instead.
                this.memberName = memberName;
                this.sourceFilePath = sourceFilePath;
                this.sourceLineNumber = sourceLineNumber;

                FSLogger.Error(e);
            }

            timer = new Tizen.NUI.Timer(ms);
            FSLogger.Debug("Constructor : " + ms.ToString() + " " + Caller());

            // The handler is attached, but the timer is not started here; Start must be called.
            timer.Tick += OnHandler;
        }

        ~CSTimerImpl()
        {
            FSLogger.Debug("Destructor CSTimer" + Caller());
        }

        /// <summary>
        /// Returns false when no listener is set, which stops the NUI timer after this tick.
        /// Otherwise the result of OnTimer decides whether the timer continues.
        /// </summary>
        protected bool OnHandler(object o, Tizen.NUI.Timer.TickEventArgs args)
        {
            using (new CheckTime("OnHandler : " + Caller()))
            using (new CheckDeadlock("OnHandler : " + Caller()))
            {
                bool result = false;
                if (timerListener != null)
                {
                    FSLogger.Debug("Invoke Timer " + Caller());
                    result = timerListener.OnTimer();
                }

                return result;
            }
        }

        public override void Delete()
        {
            // Only unhooks the tick handler; the underlying timer is neither stopped nor disposed
            // here.
            timer.Tick -= OnHandler;
            FSLogger.Debug("Delete");
        }

        public override void SetHandler(ITimer timer)
        {
            // Replaces any earlier listener; passing null makes later ticks return false.
            timerListener = timer;
        }

        private static void CbStart(FSEventManager.Object o)
        {
            // Callback that Start posts from other threads; it recovers the NUI timer from the
            // event's userdata.
            FSLogger.Debug("CSTimer:CbStart");
            Tizen.NUI.Timer tmr = (Tizen.NUI.Timer)o.userdata;
            tmr.Start();
        }

        public override void Start(
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            FSLogger.Debug("CSTimer:Start");
            // Compares against the main thread id in CurrentState; off that thread the start is
            // queued as an event instead of being done directly.
            if (System.Threading.Thread.CurrentThread.ManagedThreadId != CurrentState.MainThreadId)
            {
                // Caller info is forwarded so the queued event can be traced back to whoever
                // called Start.
                FSEventManager.Send(CbStart, new FSEventManager.Object(timer), FSEventManager.Priority.HIGH, memberName + "/CSTimer.Start", sourceFilePath, sourceLineNumber);
            }
            else
            {
                timer.Start();
            }
        }

        private static void CbStop(FSEventManager.Object o)
        {
            FSLogger.Debug("CSTimer:CbStop");
            Tizen.NUI.Timer tmr = (Tizen.NUI.Timer)o.userdata;
            tmr.Stop();
        }

        public override void Stop(bool sync)
        {
            FSLogger.Debug("CSTimer:Stop");
            if (System.Threading.Thread.CurrentThread.ManagedThreadId != CurrentState.MainThreadId)
            {
                // Unlike Start, only the label "Stop" is passed here, with no caller location.
                FSEventManager.Send(CbStop, new FSEventManager.Object(timer), FSEventManager.Priority.HIGH, "Stop");
            }
            else
            {
                timer.Stop();
            }
        }
    }
}
