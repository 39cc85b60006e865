/*
 * Wraps an NUI timer behind the CSTimer interface and forwards each tick to a listener object. The
 * constructor records where the timer was created, preferring a stack-trace frame and falling back
 * to the caller-attribute values, and Caller() adds that location to every log line. Each tick
 * runs OnHandler, which returns the listener's OnTimer result, so the listener decides whether the
 * timer keeps running. Start and Stop act on the timer directly on the main thread and otherwise
 * queue the call through FSEventManager. SetHandler should come before Start, and Delete undoes
 * the tick subscription made in the constructor.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Page;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.Library
{
    /// <summary>
    /// A CSTimer, using Timer in NUI.
    /// </summary>
    public class CSTimerImpl : Tizen.TV.Service.CoBA.BPI.Library.CSTimer
    {
        /// <summary>
        /// Created once in the constructor and never replaced; Start, Stop, CbStart and CbStop all
        /// act on this instance.
        /// </summary>
        private NUI.Timer timer;
        private uint ms;
        private string memberName;
        private string sourceFilePath;
        private int sourceLineNumber;

        private string Caller()
        {
            return String.Format("{0}/{1}({2})", memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// Timer listener, simple version
        /// </summary>
        private Tizen.TV.Service.CoBA.BPI.Library.ITimer timerListener = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ms">The time in ms.</param>
        public CSTimerImpl(uint ms,
                [CallerMemberName] string memberName = "",
                [CallerFilePath] string sourceFilePath = "",
                [CallerLineNumber] int sourceLineNumber = 0)
        {
            this.ms = ms;

            try {
                // Frame 0 is this constructor, so frame 2 is two calls above it. A stack too short
                // for that, or a method without a reflected type, throws, and the catch then uses
                // the caller-attribute values instead.
                System.Diagnostics.StackTrace st = new StackTrace();
                var frame= st.GetFrames();
                this.sourceFilePath= frame[2].GetFileName();
                this.memberName = frame[2].GetMethod().ReflectedType.Name + "."+ frame[2].GetMethod().Name;
                this.sourceLineNumber= frame[2].GetFileLineNumber();
            } catch(Exception e) {
                this.memberName = memberName;
                this.sourceFilePath = sourceFilePath;
                this.sourceLineNumber = sourceLineNumber;

                FSLogger.Error(e);
            }

            timer = new NUI.Timer(ms);
            FSLogger.DebugC("Constructor : %d1 %s1", ms, 9999999L, 9999999L, 9999999L, 9999999L, Caller());

            // Subscribed only here; Delete removes this same handler.
            timer.Tick += OnHandler;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~CSTimerImpl()
        {
            FSLogger.DebugC("Destructor CSTimer%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, Caller());
        }

        /// <summary>
        /// On Timer
        /// </summary>
        /// <param name="o">object, usually what you passed to SetHandler</param>
        /// <param name="args">ISignalHandler.SignalArgs</param>
        /// <return>true to continue, false to stop the timer.</return>
		protected bool OnHandler(object o, NUI.Timer.TickEventArgs args)
        {
			// Wraps the tick in CheckTime and CheckDeadlock scopes, both labelled with the
			// creation location.
			using(new CheckTime("OnHandler : " + Caller()))
			using (new CheckDeadlock("OnHandler : " + Caller())) {
				// Defaults to false, so a tick with no listener returns false, which stops the
				// timer; SetHandler must run before the first tick.
				bool ret = false;
				if (timerListener != null) {
					FSLogger.DebugC("Invoke Timer " + Caller());
					// The listener's return value becomes the tick result: true keeps the timer
					// running, false stops it.
					ret = timerListener.OnTimer();
				}
				return ret;
			}
        }

        /// <summary>
        /// Delete
        /// </summary>
        public override void Delete()
        {
            // Detaches the tick handler, so later ticks no longer reach the listener.
            timer.Tick -= OnHandler;
            FSLogger.DebugC("Delete");
        }

        /// <summary>
        /// Set Handler.
        /// </summary>
        /// <param name="timer">ITimer</param>
        public override void SetHandler(Tizen.TV.Service.CoBA.BPI.Library.ITimer timer)
        {
            timerListener = timer;
        }

        /// <summary>
        /// Callback
        /// </summary>
        /// <param name="o">FSEventManager.Object</param>
        private static void CbStart(FSEventManager.Object o)
        {
            FSLogger.DebugC("CSTimer:CbStart");
            // userdata holds the NUI timer that Start wrapped in the event object, so this cast
            // matches what was sent.
            NUI.Timer timer = (NUI.Timer)(o.userdata);
            timer.Start();
        }

        /// <summary>
        /// Start
        /// </summary>
        public override void Start([CallerMemberName] string memberName = "",
                [CallerFilePath] string sourceFilePath = "",
                [CallerLineNumber] int sourceLineNumber = 0)
        {
            FSLogger.DebugC("CSTimer:Start");
            // On the main thread the timer starts at once. From any other thread the start is
            // queued at high priority with CbStart and the caller location, so it takes effect
            // after this method returns.
            if( Thread.CurrentThread.ManagedThreadId == CurrentState.MainThreadId ) {
                timer.Start();
            }
            else {
                FSEventManager.Send<FSEventManager.Object>(CbStart, new FSEventManager.Object(timer),FSEventManager.Priority.High,
                    memberName + "/CSTimer.Start",sourceFilePath,sourceLineNumber);
            }
        }

        /// <summary>
        /// Callback
        /// </summary>
        /// <param name="o">FSEventManager.Object</param>
        private static void CbStop(FSEventManager.Object o)
        {
            FSLogger.DebugC("CSTimer:CbStop");
            NUI.Timer timer = (NUI.Timer)(o.userdata);
            timer.Stop();
        }

        /// <summary>
        /// Stop
        /// </summary>
        public override void Stop(bool sync)
        {
            FSLogger.DebugC("CSTimer:Stop");
            // Follows the same thread check as Start, but the queued request carries only the tag
            // "Stop" instead of the caller location.
            if( Thread.CurrentThread.ManagedThreadId == CurrentState.MainThreadId ) {
                timer.Stop();
            }
            else {
                FSEventManager.Send<FSEventManager.Object>(CbStop, new FSEventManager.Object(timer), FSEventManager.Priority.High,
                    "Stop");
            }
        }
    }
}
