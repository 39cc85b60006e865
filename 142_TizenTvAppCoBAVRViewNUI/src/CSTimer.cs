/*
 * Wraps a Tizen NUI timer so that shared library code can get timers through LibraryImpl.GetTimer
 * and receive ticks through an ITimer listener. Start and Stop do not touch the NUI timer
 * directly: they post CbStart or CbStop through FSEventManager at CRITICAL priority, with the
 * timer as userdata, and the callback then starts or stops it. Each tick runs inside a
 * CheckDeadlock scope and forwards to the listener set by SetHandler. Log lines carry a caller
 * label that the constructor fixes once.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using Tizen.NUI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// The value OnHandler returns is the tick handler's return value, which NUI uses to decide
    /// whether the timer keeps ticking.
    /// </summary>
    public class CSTimerImpl : CSTimer
    {
        private Tizen.TV.Service.CoBA.BPI.Library.ITimer timerListener = null;
        private readonly Tizen.NUI.Timer timer;
        private bool exist = false;
        private readonly uint ms;
        private readonly string memberName;
        private readonly string sourceFilePath;
        private readonly int sourceLineNumber;

        /// <summary>
        /// Formats the caller label as "member/path(line)", which is appended to this timer's log
        /// lines.
        /// </summary>
        private string Caller()
        {
            return string.Format("{0}/{1}({2})", memberName, sourceFilePath, sourceLineNumber);
        }

        public CSTimerImpl(uint ms, [CallerMemberName] string memberName = "",
                       [CallerFilePath] string sourceFilePath = "",
                       [CallerLineNumber] int sourceLineNumber = 0)
        {
            this.ms = ms;
            try
            {
                // Frame 0 is this constructor and frame 1 is its direct caller, such as GetTimer.
                // Frame 2 is the code that asked for the timer, so its "Type.Method", file and
                // line become the label.
                StackFrame[] stackFrames = new StackTrace().GetFrames();
                this.sourceFilePath = stackFrames[2].GetFileName();
                this.memberName = stackFrames[2].GetMethod().ReflectedType.Name + "." + stackFrames[2].GetMethod().Name;
                this.sourceLineNumber = stackFrames[2].GetFileLineNumber();
            }
            catch (Exception e)
            {
                // If the stack walk throws, for example because there are too few frames, the
                // compiler-supplied caller values are used instead.
                this.memberName = memberName;
                this.sourceFilePath = sourceFilePath;
                this.sourceLineNumber = sourceLineNumber;
                CommLogger.Error(e.Message ?? "");
            }
            timer = new Tizen.NUI.Timer(ms);
            CommLogger.Debug("Constructor : " + ms + " " + Caller());
            timer.Tick += OnHandler;

            exist = true;
        }

        ~CSTimerImpl()
        {
            exist = false;
            CommLogger.Debug("Destructor CSTimer" + Caller());
        }

        protected bool OnHandler(object o, Tizen.NUI.Timer.TickEventArgs args)
        {
            // Returns the listener's OnTimer result. With no listener set, it returns false, so
            // the first tick stops the timer.
            using (new CheckDeadlock("OnHandler : " + Caller()))
            {
                bool ret = false;
                if (timerListener != null)
                {
                    CommLogger.Debug("Invoke Timer " + Caller());
                    ret = timerListener.OnTimer();
                }
                return ret;
            }
        }

        public override void Delete()
        {
            // Only detaches the tick handler; the NUI timer itself is not stopped here.
            timer.Tick -= OnHandler;
            CommLogger.Debug("Delete");
        }

        public override void SetHandler(ITimer timer) {
            timerListener = timer;
        }

        /// <summary>
        /// Runs as an FSEventManager callback and recovers the NUI timer from the event's userdata.
        /// </summary>
        private static void CbStart(FSEventManager.Object o)
        {
            CommLogger.Debug("CSTimer:CbStart");
            Timer timerInternal = (Timer)o.userdata;
            timerInternal.Start();
        }

        public override void Start([CallerMemberName] string memberName = "",
                      [CallerFilePath] string sourceFilePath = "",
                      [CallerLineNumber] int sourceLineNumber = 0)
        {
            CommLogger.Debug("CSTimer:Start");
            FSEventManager.Send(CbStart, new FSEventManager.Object(timer),
                                FSEventManager.Priority.CRITICAL,
                                    memberName + "/CSTimer.Start",
                                        sourceFilePath, sourceLineNumber);
        }

        private static void CbStop(FSEventManager.Object o)
        {
            CommLogger.Debug("CSTimer:CbStop");
            Timer timerInternal = (Timer)o.userdata;
            timerInternal.Stop();
        }

        public override void Stop(bool sync)
        {
            CommLogger.Debug("CSTimer:Stop");
            FSEventManager.Send(CbStop, new FSEventManager.Object(timer),
                FSEventManager.Priority.CRITICAL, nameof(Stop));
        }
    }

    public class LibraryImpl : LibraryBase
    {
        public override CSTimer GetTimer(uint ms)
        {
            return new CSTimerImpl(ms);
        }
    }
}
