/*
 * Runs a background watchdog thread that wakes about once a second, ages every registered
 * CallObject, and reports through FSLogger, as a TimeoutException, each call whose thread has held
 * its entry too long. Callers add entries with Register and remove them with Unregister; the
 * thread scans a snapshot copied under the listCallObject lock. Every watchPeriod passes it also
 * posts a heartbeat to FSEventManager and raises the shared count, which the heartbeat callback
 * lowers, so count tracks heartbeats the event thread has not yet run. Finish stops the loop by
 * setting escape and waking the semaphore wait.
 */
using Tizen.TV.Service.CoBA.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Tizen.TV.Service.CoBA.Common
{
	/// <summary>
	/// Watchdog listener.
	/// </summary>
	[SuppressMessage( "Microsoft.Maintainability", "CA1053:StaticHolderTypesShouldNotHaveDefaultConstructors" )]
    internal class FSThreadWatchdog
    {
		/// <summary>
		/// Created on first use of the class; its constructor starts the watchdog thread, so all
		/// callers share this one thread and list.
		/// </summary>
		private static readonly FSThreadWatchdog watchdog = new FSThreadWatchdog ();

        /// <summary>
        /// One registered call: tick is its registration time, time counts down once per watchdog
        /// pass, and slow marks that its single extension has been granted.
        /// </summary>
        public class CallObject
        {
            public long tick;
            public string memberName;
            public string sourceFilePath;
            public int sourceLineNumber;
            public string caller;
            public string name;
            /// <summary>
            /// Passes left before the first report: 70 on Tizen Lite or the OSCARS chipset, 50
            /// otherwise.
            /// </summary>
            public int time = ((FSSystemProperty.IsTizenLite || FSSystemProperty.Chipset == "OSCARS") ? 70 : 50);
			public int slow = 0;
            public Thread th;
            public CallObject(string name, Thread th, string memberName, string sourceFilePath, int sourceLineNumber)
            {
                caller = string.Format("{0}/{1}/({2})", memberName, sourceFilePath, sourceLineNumber);
                this.name = name;
                this.th = th;
                this.memberName = memberName;
                this.sourceFilePath = sourceFilePath;
                this.sourceLineNumber = sourceLineNumber;
				tick = FSLogger.CurrentTime();
            }
        }
		/// <summary>
		/// The list call object.
		/// </summary>
		public static List<CallObject> listCallObject = new List<CallObject>();
		private const int inittime = 50;
		private static readonly object autolock = new object();
		/// <summary>
		/// Compared with the difference between FSLogger.CurrentTime and FSLogger.LastTime for a
		/// thread; a smaller gap means the thread logged recently.
		/// </summary>
		private static int GAP_SLOW_TIME = 3000000;
		/// <summary>
		/// When choosing which call to blame, another entry whose time has fallen to this value or
		/// below counts as stuck too.
		/// </summary>
		private static int IN_EXCEPTION_TIME = 2;

        private int escape = 0;
	    private IWatchdogHandler handler = null;

		private static double prev = 0; // for MonitorCPU
		/// <summary>
		/// Heartbeats posted but not yet handled by CbMainThread; read and changed only under
		/// autolock.
		/// </summary>
		private static int count = 0; // for CheckWatchDog

		/// <summary>
		/// Zero or below disables OnDeadlock; it is -1 until SetWatchdogEvent sets it.
		/// </summary>
		private int watchdogCount = -1;
		
		private uint perfCount = 0;
		/// <summary>
		/// The heartbeat, CPU check and handler check run once every this many passes.
		/// </summary>
		private ulong watchPeriod = 5;
		/// <summary>
		/// Starts empty, so WaitOne(1000) normally times out after a second; Finish releases it to
		/// end the wait early.
		/// </summary>
		private Semaphore sem = new Semaphore(0, inittime);
		/// <summary>
		/// Last processor milliseconds seen for each OS thread id, so MonitorCPU logs growth rather
		/// than totals.
		/// </summary>
		private Dictionary<int, double> dicThreadId = new Dictionary<int, double>();

        private FSThreadWatchdog()
        {
            try
            {
                Thread th = new Thread(delegate () { m_Main(); });
                th.Start();

                using (Process pcs = Process.GetCurrentProcess())
                {
                    prev = pcs.TotalProcessorTime.TotalMilliseconds;
                }
            }
            catch(Exception e)
            {
				FSLogger.ErrorC("MESSAGE : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Message, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, ".ctor", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 101);
            }
        }
		/// <summary>
		/// Finalizes an instance of the <see cref="Tizen.TV.Service.CoBA.Common.FSThreadWatchdog"/> class.
		/// </summary>
        ~FSThreadWatchdog()
        {
            Finish();
        }

		/// <summary>
		/// Finish this instance.
		/// </summary>
		public void Finish()
		{
			FSLogger.DebugC( "%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, "STEP", null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "Finish", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 110 );
			// escape is set before the release so the woken loop sees it and exits after its
			// current pass.
			escape = 1;
			sem.Release();
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <returns>Instance.</returns>
		public static FSThreadWatchdog GetInstance()
		{
			return watchdog;
		}

		/// <summary>
		/// Sets the watchdog event.
		/// </summary>
		/// <param name="handler">Handler.</param>
		/// <param name="count">Count.</param>
		public void SetWatchdogEvent(IWatchdogHandler handler, int count)
		{
			this.handler = handler;
			// A count of zero or below leaves the handler unused, since CheckWatchdogHandler needs
			// watchdogCount > 0.
			watchdogCount = count;
		}

		/// <summary>
		/// Gets the name of the file.
		/// </summary>
		/// <returns>The file name.</returns>
		/// <param name="source">Source path.</param>
		internal static string GetFileName(string source)
		{
			try
			{
				if (string.IsNullOrEmpty(source))
				{
					return source;
				}
				// Splits on both separators, so "a/b\c.cs" gives "c.cs"; null or empty input is
				// returned unchanged above.
				string[] filepath = source.Split(new char[] { '/', '\\' });
				return filepath[filepath.Length - 1];
			}
			catch (Exception e)
			{
				FSLogger.Error(e, "GetFileName", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 140);
			}
			return source;
		}

		/// <summary>
		/// Runs when FSEventManager handles the heartbeat; each one handled lowers count by one,
		/// and a backlog above one is logged first.
		/// </summary>
		private void CbMainThread(FSEventManager.Object obj)
		{
			lock (autolock)
			{
				if (count > 1)
				{
					FSLogger.InfoC("PP[Out(%d1)] %d2", (long)watchPeriod, count, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "CbMainThread", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 153);
				}
				count--;
			}
		}

		private void MonitorCPU(int ms)
		{
			if (FSSystemProperty.IsDevelopMode)
			{
				// System load check
				try
				{
					using (Process process = Process.GetCurrentProcess())
					{
						double tcurr = process.TotalProcessorTime.TotalMilliseconds;
						double gap = tcurr - prev;

						prev = tcurr;
						// Skips logging when the process used less CPU than half the period: with
						// ms 5000, a gap under 2500 ms returns early.
						if (gap < (ms / 2)) // 반이상 쉬었다면 
						{
							return;
						}
					}
				}
				catch (Exception e)
				{
					FSLogger.ErrorC("MESSAGE : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Message, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "MonitorCPU", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 179);
					return;
				}

				string perfLog = "";
				try
				{
					ProcessThreadCollection currentThreads = Process.GetCurrentProcess().Threads;
					perfLog = string.Format("PERF[{0}]: [TOTAL {1}:{2}] ", ++perfCount, Process.GetCurrentProcess().Id, Process.GetCurrentProcess().TotalProcessorTime.TotalMilliseconds);

					foreach (ProcessThread item in currentThreads)
					{
						try
						{
							double tt = item.TotalProcessorTime.TotalMilliseconds;
							// A thread seen for the first time is logged only if its total exceeds
							// 200 ms; a known thread is logged when it gained over 200 ms since
							// the last check.
							if (!dicThreadId.ContainsKey(item.Id))
							{
								if (tt > 200)
								perfLog += string.Format("[{0}:{1}] ", item.Id, tt);
								dicThreadId.Add(item.Id, tt);
							}
							else
							{
								double diff = dicThreadId[item.Id];
								if (tt - diff > 200)
								{
									perfLog += string.Format("[{0}:{1}->{2}] ", item.Id, diff, tt);
								}
								dicThreadId[item.Id] = tt;
							}
						}
						catch (Exception)
						{
						}
					}
					FSLogger.ErrorC("%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, perfLog, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "MonitorCPU", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 217);

				}
				catch (Exception e)
				{
					FSLogger.ErrorC("MESSAGE : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Message, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "MonitorCPU", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 221);
				}
			}
		}

		private void CheckWatchdogHandler()
		{
			if (count > 0)
			{
				FSLogger.DebugC("CheckWatchdogHandler %d1 / %d2 / %s1", count, watchdogCount, 9999999L, 9999999L, 9999999L, (handler != null ? "TRUE" : "FALSE"), null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "CheckWatchdogHandler", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 230);
			}
			if (FSSystemProperty.IsDevelopMode)
			{
				if (watchdogCount > 0 && handler != null)
				{
					// With watchdogCount 3, OnDeadlock fires when 3, 6 or 9 heartbeats are
					// pending; count is read before m_Main raises it.
					if (count > 0 && count % watchdogCount == 0)
					{
						handler.OnDeadlock();
					}
				}
			}
		}

		private void CheckCountingSpeed(int samples)
		{
			string countList = "";
			for (int i = 0; i < samples; i++)
			{
				countList += string.Format("{0} ", PerformanceInfo.CountingSpeed());
			}
			FSLogger.InfoC("PERF: count[%d1]: %s1", samples, 9999999L, 9999999L, 9999999L, 9999999L, countList, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "CheckCountingSpeed", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 252);
		}
		/// <summary>
		/// Watchdog thread loop.
		/// </summary>
		private void m_Main()
		{
			FSThread.SetName("WatchDog");
			List<CallObject> listCheck = new List<CallObject>();
			int offset = 0;
			ulong watchCount = 0;
			// Extra passes granted once to a call whose thread still logs: 15, or 30 on Tizen Lite
			// or OSCARS, or 50 there in develop mode.
			int slow_time = 15;
			if (FSSystemProperty.IsTizenLite || FSSystemProperty.Chipset == "OSCARS")
			{
				slow_time += 15;
				if (FSSystemProperty.IsDevelopMode)
				{
					slow_time += 20;
				}
			}
			using (Process process = Process.GetCurrentProcess())
			{
				// Premature TI launch : wait 120 seconds
				if (process.Id < 2000)
				{
					// For a process id under 2000, the first 120 passes skip the heartbeat, though
					// call entries are still aged.
					offset = 120;
				}
			}
			FSLogger.DebugC("FSWatchdog starts after %d1 sec", offset, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "m_Main", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 282);
			while (escape == 0)
			{
				// Copies the entries under the lock so Register and Unregister are not held up
				// while the pass scans them.
				lock (listCallObject)
				{
					foreach (CallObject item in listCallObject)
					{
						listCheck.Add(item);
					}
				}
				if (offset > 0)
				{
					offset--; // No use time
				}
				else
				{
					// watchCount also advances during the offset, so the first heartbeat after it
					// lands on the next multiple of watchPeriod.
					if(watchCount % watchPeriod == 0)
					{
						lock (autolock)
						{
							if (count > 2)
							{
								CheckCountingSpeed(1);
							}
							if (count != 0)
							{
								FSLogger.InfoC("PP[IN(%d1)] %d2", (long)watchPeriod, count, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "m_Main", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 311);
							}
							CheckWatchdogHandler();
							// count rises here and falls only when CbMainThread runs, so a stalled
							// event thread makes it grow by one each period.
							count++;
							MonitorCPU((int)watchPeriod * 1000);
						}
						// Posted after autolock is released, since CbMainThread takes the same
						// lock.
						FSEventManager.Send(CbMainThread, new FSEventManager.Object(this, null), FSEventManager.Priority.HighShortWork, "m_Main", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 319);
					}
				}
				List<CallObject> listCheck2 = new List<CallObject>(listCheck);
				foreach (CallObject item in listCheck)
				{
					item.time--;
					// Reports when time reaches 0 and then every 10 passes after that (-10, -20,
					// ...), not on every pass.
					if (item.time <= 0 && item.time % 10 == 0)
					{
						int id = item.th.ManagedThreadId;
						// A thread that logged recently gets one extension: time goes from 0 up to
						// slow_time, and the next time it reaches 0 the call is reported.
						if (FSLogger.CurrentTime() - FSLogger.LastTime(id) < GAP_SLOW_TIME)
						{
							if (item.slow == 0)
							{
								item.slow = 1;
								item.time += slow_time;
								continue;
							}
						}
						CallObject bugobj = item;
						// Blames instead the first other entry that is also at or below
						// IN_EXCEPTION_TIME and was registered later than this one.
						foreach (CallObject item2 in listCheck2)
						{
							if (item == item2)
							{
								continue;
							}
							if (item2.time <= IN_EXCEPTION_TIME && bugobj.tick < item2.tick)
							{
								bugobj = item2;
								break;
							}
						}
						// The report carries the caller, name and managed thread id of the chosen
						// entry, which need not be the one that expired.
						var exception = new TimeoutException(string.Format("??? {0} : {1} /SS T:{2} /SE\n", bugobj.caller, bugobj.name, bugobj.th.ManagedThreadId));
						FSLogger.Exception(exception, bugobj.memberName, bugobj.sourceFilePath, bugobj.sourceLineNumber, bugobj);
					}
				}
				listCheck.Clear();
				// Waits up to a second, so time counts roughly in seconds unless Finish releases
				// the semaphore.
				sem.WaitOne(1000);
				watchCount++;
			}
			FSLogger.DebugC("%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, "Finish Watchdog thread", null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "m_Main", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSWatchdog.cs", 378);
		}

		internal CallObject Register(string name, Thread th, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            // The entry keeps the given thread; m_Main later reads its ManagedThreadId to look up
            // that thread's last log time.
            CallObject obj = new CallObject(name, th, memberName, sourceFilePath, sourceLineNumber);
            lock (listCallObject)
            {
                listCallObject.Add(obj);
            }
            return obj;
        }

        internal void Unregister(CallObject handle)
        {
            lock (listCallObject)
            {
                // A handle that is not in the list is ignored by List.Remove, so a second call
                // removes nothing.
                listCallObject.Remove(handle);
            }
        }
    }
}
