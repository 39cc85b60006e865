using System.Diagnostics;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using Tizen;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
	/// <summary>
	/// Check dead lock.
	/// </summary>
	public class CheckDeadlock : IDisposable
	{
		private string member;
		private string source;
		private int line;
		private FSThreadWatchdog.CallObject handle = null;
		private string checkName = "";
		private bool disposedValue = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="Tizen.TV.Service.CoBA.Common.CheckDeadlock"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="memberName">Member name.</param>
		/// <param name="sourceFilePath">Source file path.</param>
		/// <param name="sourceLineNumber">Source line number.</param>
		public CheckDeadlock(string name = "", [CallerMemberName]string memberName = "",
			[CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
		{
			// The privilege check runs before registration, so a denied caller leaves nothing in
			// the watchdog list.
			FSPrivilegeUtil.PrivilegeChecker ();
			checkName = name;
			handle = FSThreadWatchdog.GetInstance().Register ( name, System.Threading.Thread.CurrentThread, memberName, sourceFilePath, sourceLineNumber );
			member = memberName;
			source = sourceFilePath;
			line = sourceLineNumber;
			FSLogger.DebugC("CheckDeadlock BEGIN: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, name, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, memberName, sourceFilePath, sourceLineNumber);
		}

		/// <summary>
		/// Sets the watchdog event.
		/// </summary>
		/// <param name="handler">Handler.</param>
		/// <param name="count">Count.</param>
		public static void SetWatchdogEvent(IWatchdogHandler handler, int count)
		{
			FSLogger.DebugC("SetWatchdogEvent %d1", count, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "SetWatchdogEvent", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 448);
			FSThreadWatchdog.GetInstance().SetWatchdogEvent(handler, count);
		}

		/// <summary>
		/// Dispose the specified disposing.
		/// </summary>
		/// <param name="disposing">Disposing.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					// Unregistered only on explicit Dispose; there is no finalizer, so an
					// undisposed instance stays tracked and keeps being reported.
					FSThreadWatchdog.GetInstance().Unregister( handle );
				}
                disposedValue = true;
			}
		}

		/// <summary>
		/// Dispose this instance.
		/// </summary>
		public void Dispose()
		{
			FSLogger.DebugC("CheckDeadlock END  :%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, checkName, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, member, source, line);
			Dispose( true );
			GC.SuppressFinalize( this );
		}
	}

	/// <summary>
	/// Check time.
	/// </summary>
	public class CheckTime : IDisposable
    {
		private Stopwatch watch;
		private string memberName;
		private string sourceFilePath;
		private int sourceLineNumber;
		private string checkName = "";
		/// <summary>
		/// Shared across all instances and keyed by file path plus line, so totals add up over
		/// every use of the same call site.
		/// </summary>
		private static Dictionary<string, long> total = new Dictionary<string, long>();
		private FSThreadWatchdog.CallObject handle = null;
		private long prevtime = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="Tizen.TV.Service.CoBA.Common.CheckTime"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="memberName">Member name.</param>
		/// <param name="sourceFilePath">Source file path.</param>
		/// <param name="sourceLineNumber">Source line number.</param>
		public CheckTime( string name = "", [CallerMemberName]string memberName = "",
			[CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0 )
		{
			FSPrivilegeUtil.PrivilegeChecker ();
			watch = System.Diagnostics.Stopwatch.StartNew ();
			FSLogger.DebugC("CheckTime BEGIN: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, name, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, memberName, sourceFilePath, sourceLineNumber);
            this.memberName = memberName;
            this.sourceFilePath = sourceFilePath;
            this.sourceLineNumber = sourceLineNumber;
			checkName = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Tizen.TV.Service.CoBA.Common.CheckTime"/> class.
		/// </summary>
		/// <param name="hwclock">Hwclock.</param>
		/// <param name="name">Name.</param>
		/// <param name="memberName">Member name.</param>
		/// <param name="sourceFilePath">Source file path.</param>
		/// <param name="sourceLineNumber">Source line number.</param>
		public CheckTime( int hwclock, string name, [CallerMemberName]string memberName = "",
			[CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0 )
		{
			FSPrivilegeUtil.PrivilegeChecker ();
			watch = System.Diagnostics.Stopwatch.StartNew();
			if(hwclock == 1)
			{
				FSLogger.CheckTimeC("%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, name, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, ".ctor", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 543);
			}
			FSLogger.DebugC("CheckTime BEGIN: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, name, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, memberName, sourceFilePath, sourceLineNumber);
            this.memberName = memberName;
            this.sourceFilePath = sourceFilePath;
            this.sourceLineNumber = sourceLineNumber;
			checkName = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Tizen.TV.Service.CoBA.Common.CheckTime"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="checkdeadlock">if set to <c>true</c> registers the call with the watchdog.</param>
		/// <param name="memberName">Member name.</param>
		/// <param name="sourceFilePath">Source file path.</param>
		/// <param name="sourceLineNumber">Source line number.</param>
		public CheckTime( string name, bool checkdeadlock, [CallerMemberName]string memberName = "",
							[CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0 )
		{
			FSPrivilegeUtil.PrivilegeChecker ();
			watch = System.Diagnostics.Stopwatch.StartNew ();
			FSLogger.DebugC("CheckTime BEGIN: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, name, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, memberName, sourceFilePath, sourceLineNumber);
			this.memberName = memberName;
			this.sourceFilePath = sourceFilePath;
			this.sourceLineNumber = sourceLineNumber;
			checkName = name;
			if (checkdeadlock) {
				handle = FSThreadWatchdog.GetInstance().Register ( name, System.Threading.Thread.CurrentThread, memberName, sourceFilePath, sourceLineNumber );
			}
		}

		/// <summary>
		/// Check the specified sourceLineNumber.
		/// </summary>
		/// <param name="sourceLineNumber">Source line number.</param>
		public void Check( [CallerLineNumber]int sourceLineNumber = 0 )
		{
			Check(null, sourceLineNumber);
		}

		/// <summary>
		/// Check the specified sourceLineNumber.
		/// </summary>
		/// <param name="message">Source message.</param>
		/// <param name="sourceLineNumber">Source line number.</param>
		public void Check( string message, [CallerLineNumber]int sourceLineNumber = 0)
		{
			// Microseconds. For example, at a frequency of 1000000000 the factor is 1 and ticks
			// divided by 1000 give microseconds. Integer division loses precision when the
			// frequency does not divide 1e9 evenly.
			long checktime = 1000000000 / Stopwatch.Frequency * watch.ElapsedTicks / 1000;
            string strmsg = "";
            if (string.IsNullOrEmpty(message) == false)
            {
                strmsg = "-- MSG: " + message;
			}
			FSLogger.DebugC("CheckTime CHECK: %s1 TIME:%d1 / %d2 %s2", checktime, checktime - prevtime, 9999999L, 9999999L, 9999999L, checkName, strmsg, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, memberName, sourceFilePath, sourceLineNumber);
			// The second number logged is the time since the previous Check, or since start for
			// the first one.
			prevtime = checktime;
		}

		/// <summary>
		/// Ends the measurement and logs the elapsed time.
		/// </summary>
		public void Dispose()
		{
			long time = 1000000000 / Stopwatch.Frequency * watch.ElapsedTicks / 1000;
			string token = sourceFilePath + sourceLineNumber;
			long total1 = 0;
			if (handle != null)
			{
				// Unregistered before the totals are updated, so the watchdog stops counting even
				// if the lock below waits.
				FSThreadWatchdog.GetInstance().Unregister(handle);
			}

			lock (total) {
				if (!total.ContainsKey (token)) {
					total.Add (token, time);
				} else {
					total [token] += time;
				}
				total1 = total [token];
			}
			
			// The time is in microseconds, so 10000000 is 10 seconds; longer runs are logged as
			// errors.
			if (time > 10000000) // 10 Seconds
			{
				FSLogger.ErrorC("CheckTime END  : %s1 TIME:%d1 / %d2", time, total1, 9999999L, 9999999L, 9999999L, checkName, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, memberName, sourceFilePath, sourceLineNumber);
			}
			else
			{
				FSLogger.DebugC("CheckTime END  : %s1 TIME:%d1 / %d2", time, total1, 9999999L, 9999999L, 9999999L, checkName, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, memberName, sourceFilePath, sourceLineNumber);
			}
			GC.SuppressFinalize( this );
		}
    }

	/// <summary>
	/// Dlog logger.
	/// </summary>
	internal class DlogLogger : FSLogger.IInternalLogger
	{
		/// <summary>
		/// The tag.
		/// </summary>
		string tag;

		/// <summary>
		/// Initializes a new instance of the <see cref="Tizen.TV.Service.CoBA.Common.DlogLogger"/> class.
		/// </summary>
		/// <param name="tag">Tag.</param>
		public DlogLogger(string tag)
		{
			this.tag = tag;
		}

		/// <summary>
		/// Print the specified ev.
		/// </summary>
		/// <param name="ev">Ev.</param>
		public void Print(FSLogger.LogEvent ev)
		{
			// Null events and blank messages are dropped without output.
			string msg = ((ev != null) ? (ev.s) : (null));
			if (string.IsNullOrWhiteSpace(msg))
			{
				return;
			}
			PrintLine(ev.level, tag, msg, ev.func, ev.file, ev.line);
		}

		/// <summary>
		/// Prints the line.
		/// </summary>
		/// <param name="level">Level.</param>
		/// <param name="tag">Tag.</param>
		/// <param name="message">Message.</param>
		/// <param name="member">Member.</param>
		/// <param name="file">File.</param>
		/// <param name="line">Line.</param>
		private void PrintLine(LogLevel level, string tag, string message, string member, string file, int line)
		{
			switch (level)
			{
			case LogLevel.DBG:
				InternalLog.Debug(tag, message, file, member, line);
				break;
			case LogLevel.ERR:
				InternalLog.Error(tag, message, file, member, line);
				break;
			case LogLevel.WRN:
				InternalLog.Warn(tag, message, file, member, line);
				break;
			case LogLevel.INF:
				InternalLog.Info(tag, message, file, member, line);
				break;
			// The check-time and exception levels are written at error priority so they still
			// appear where debug output is filtered.
			case LogLevel.CKT:
				InternalLog.Error(tag, message, file, member, line);
				break;
			case LogLevel.EXCEPTION:
				InternalLog.Error(tag, message, file, member, line);
				break;
			default:
				InternalLog.Debug(tag, message, file, member, line);
				break;
			}
		}
	}
}
