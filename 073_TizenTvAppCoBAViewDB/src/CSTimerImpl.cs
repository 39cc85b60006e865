/*
 * Wraps a System.Timers.Timer as a one-shot timer whose start, stop and tick handling all go
 * through FSEventManager.Send rather than running directly on the timer's own thread. Start and
 * Stop post static callbacks that set `played` and start or stop the underlying timer. When the
 * timer elapses, CbTimerElapsed checks `played` and posts CbTimerElapsedMain with the timer and
 * the listener set by SetHandler. That method calls OnTimer, then restarts the timer on true or
 * stops it on false. Delete detaches the Elapsed handler, and the caller location recorded at
 * construction tags every log line.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Timers;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI.Library;

namespace Tizen.Tv.App.CoBA.ViewDB
{
	public class CSTimerImpl : CSTimer
	{
		private Timer timer;
		private uint ms;
		private string memberName;
		private string sourceFilePath;
		private int sourceLineNumber;
		private String Caller()
		{
			return String.Format("{0}/{1}({2})", this.memberName, this.sourceFilePath, this.sourceLineNumber);
		}
		/// <summary>
		/// Listener installed by SetHandler; it is read each time the timer elapses and travels to
		/// CbTimerElapsedMain as the event's first parameter.
		/// </summary>
		private ITimer timerListener = null;
		/// <summary>
		/// True from a processed Start until a processed Stop; elapsed events that arrive while it
		/// is false are logged and dropped.
		/// </summary>
		private bool played = false;
		private bool exist = false; // For Debug
        public CSTimerImpl(uint ms, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
		{
			this.ms = ms;

			try
			{
				// Uses the frame two levels above this constructor as the reported caller; an
				// out-of-range index or a missing method type throws, and the catch then falls
				// back to the compiler-supplied caller values.
				StackFrame[] sf = new StackTrace().GetFrames();
				this.sourceFilePath = sf[2].GetFileName();
				this.memberName = sf[2].GetMethod().ReflectedType.Name + "." + sf[2].GetMethod().Name;
				this.sourceLineNumber = sf[2].GetFileLineNumber();
			}
			catch (Exception e)
			{
				this.memberName = memberName;
				this.sourceFilePath = sourceFilePath;
				this.sourceLineNumber = sourceLineNumber;

				FSLogger.ErrorC("%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Message);
			}

			timer = new Timer(ms);
			timer.Elapsed += CbTimerElapsed;
			// Fires once per Start; repetition only happens because CbTimerElapsedMain calls Start
			// again whenever OnTimer returns true.
			timer.AutoReset = false;

			this.exist = true;

			FSLogger.DebugC("[CSTimerImpl Debug] Constructor: Interval (%d1) / Caller (%s1)", (long)ms, 9999999L, 9999999L, 9999999L, 9999999L, Caller());
		}

		/// <summary>
		/// Runs only when the garbage collector finalizes the object, so its log line appears at an
		/// unpredictable time.
		/// </summary>
		~CSTimerImpl()
		{
			this.played = false;
			this.exist = false;

			FSLogger.DebugC("[CSTimerImpl Debug] Destructor: Interval (%d1) / Caller (%s1)", (long)ms, 9999999L, 9999999L, 9999999L, 9999999L, Caller());
		}

		/// <summary>
		/// Static because the instance arrives as the event object's userdata; a null object or a
		/// missing timer is logged instead of started.
		/// </summary>
		private static void CbStart(FSEventManager.Object o)
		{
			CSTimerImpl t = o?.userdata as CSTimerImpl;

			if (t == null || t.timer == null)
			{
				FSLogger.Exception(new Exception("[CSTimerImpl Exception] CSTimerImpl is null"));
			}
			else
			{
				t.played = true;
				t.timer.Start();

				FSLogger.DebugC("[CSTimerImpl Debug] Callback CbStart: Timer is started / Interval (%d1) / Caller (%s1)", (long)t.ms, 9999999L, 9999999L, 9999999L, 9999999L, t.Caller());
			}
		}

		private static void CbStop(FSEventManager.Object o)
		{
			CSTimerImpl t = o?.userdata as CSTimerImpl;

			if (t == null || t.timer == null)
			{
				FSLogger.Exception(new Exception("[CSTimerImpl Exception] CSTimerImpl is null"));
			}
			else
			{
				t.played = false;
				t.timer.Stop();

				FSLogger.DebugC("[CSTimerImpl Debug] Callback CbStop: Timer is stopped / Interval (%d1) / Caller (%s1)", (long)t.ms, 9999999L, 9999999L, 9999999L, 9999999L, t.Caller());
			}
		}

		private void CbTimerElapsedMain(FSEventManager.Object o)
		{
			int paramsLength = 0;
			if (o?.param != null)
			{
				paramsLength = o.param.Length;
			}
			FSLogger.InfoC("[CSTimer Info] [Event Object (%s1)] [Params Length (%d1)] Timer Main Thread: Interval (%d2) / Caller (%s2)", (long)paramsLength, (long)ms, 9999999L, 9999999L, 9999999L, o?.userdata?.GetType()?.FullName, Caller());

			// The timer is the elapsed sender packed into userdata; this local shadows the field.
			Timer timer = o?.userdata as Timer;
			if (timer == null)
			{
				FSLogger.Exception(new Exception(String.Format("[CSTimerImpl Exception] Timer Object is null: Interval ({0}) / Caller ({1})", ms, Caller())));
				return;
			}
			
			ITimer timerListener = null;
			if (o?.param?.Length > 0)
			{
				foreach(var p in o.param)
				{
					FSLogger.DebugC("[CSTimerImpl Debug] FSEventManager Object Params: (%s1)", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, p.GetType()?.FullName);
				}
				// Only the first parameter is used as the listener; any other parameters are just
				// logged above.
				timerListener = o.param[0] as ITimer;
			}

			using (var check = new CheckTime(String.Format("OnTimer[{0}]/Caller[{1}]", ms, Caller())))
			{
				if (timerListener == null)
				{
					FSLogger.Exception(new Exception(String.Format("[CSTimerImpl Exception] timerListener is null: Interval ({0}) / Caller ({1})", ms, Caller())));
				}
				else
				{
					FSLogger.InfoC("[CSTimer Info] Invoke OnTimer(): Interval (%d1) / Caller (%s1)", (long)ms, 9999999L, 9999999L, 9999999L, 9999999L, Caller());

					// The listener's return value decides the next cycle: false leaves the timer
					// stopped, true starts one more interval.
					if (!timerListener.OnTimer())
					{
						FSLogger.InfoC("[CSTimerImpl Info] timerListener.OnTimer() returns false. Timer Stop!!!: Interval (%d1) / Caller (%s1)", (long)ms, 9999999L, 9999999L, 9999999L, 9999999L, Caller());
						timer.Stop();
					}
					else
					{
						FSLogger.InfoC("[CSTimerImpl Info] timerListener.OnTimer() returns true. Timer Working!!!: Interval (%d1) / Caller (%s1)", (long)ms, 9999999L, 9999999L, 9999999L, 9999999L, Caller());
						timer.Start();
					}
				}
			}
		}

		private void CbTimerElapsed(Object sender, ElapsedEventArgs e)
		{
			FSLogger.InfoC("[CSTimer Info] [Sender (%s1)] The Elapsed event was raised at (%s2). Send event to main thread: Interval (%d1) / Caller (%s3)", (long)ms, 9999999L, 9999999L, 9999999L, 9999999L, sender?.GetType()?.FullName, e.SignalTime.ToString(), Caller());

			Timer timer = sender as Timer;
			if (timer == null)
			{
				FSLogger.Exception(new Exception(String.Format("[CSTimerImpl Exception] Sender is null: Interval ({0}) / Caller ({1})", ms, Caller())));
			}
			else if (!this.played)
			{
				FSLogger.ErrorC("[CSTimerImpl Error] OnTimer is called After Timer Stop: Interval (%d1) / Caller (%s1)", (long)ms, 9999999L, 9999999L, 9999999L, 9999999L, Caller());
				return;
			}
			else
			{
				// Captures the listener that is current at elapse time, so a later SetHandler does
				// not change an event already posted.
				FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>(CbTimerElapsedMain), new FSEventManager.Object(timer, this.timerListener));
			}
		}

		// Virtual Methods of BPI

		public override void Start([CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
		{
			// Forwards the caller's location to Send at High priority; the timer starts only when
			// CbStart runs.
			FSEventManager.Send(CbStart, new FSEventManager.Object(this), FSEventManager.Priority.High, memberName + "/CSTimer.Start", sourceFilePath, sourceLineNumber);
		}

		public override void Stop(bool sync = true)
		{
			FSEventManager.Send(CbStop, new FSEventManager.Object(this), FSEventManager.Priority.High, nameof(Stop));
		}

		public override void Delete()
		{
			// Start and Stop still post their callbacks, but elapsed ticks no longer reach
			// CbTimerElapsed.
			timer.Elapsed -= CbTimerElapsed;
			FSLogger.DebugC("[CSTimerImpl Debug] timer.Elapsed is unregistered: Interval (%d1) / Caller (%s1)", (long)ms, 9999999L, 9999999L, 9999999L, 9999999L, Caller());
		}

		public override void SetHandler(ITimer timer)
		{
			timerListener = timer;
			FSLogger.DebugC("[CSTimerImpl Debug] timerListener is set: Interval (%d1) / Caller (%s1)", (long)ms, 9999999L, 9999999L, 9999999L, 9999999L, Caller());
		}
	}
}
