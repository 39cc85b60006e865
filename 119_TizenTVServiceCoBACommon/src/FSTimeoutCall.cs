using Tizen.TV.Service.CoBA.Common;
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Tizen.TV.Service.CoBA.Common
{
	/// <summary>
	/// Call object's method with time limit.
	/// </summary>
    public class FSTimeoutCall
    {
        /// <summary>
        /// Function call.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public delegate void FunctionCall<in T>(T obj);

        /// <summary>
        /// Run the specified func, obj, timeout and force.
        /// </summary>
        /// <param name="func">Func.</param>
        /// <param name="obj">Object.</param>
        /// <param name="timeout">Timeout Value.</param>
        /// <param name="force">if set to <c>true</c> force.</param>
        /// <param name="memberName">Member name.</param>
        /// <param name="sourceFilePath">Source file path.</param>
        /// <param name="sourceLineNumber">Source line number.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static bool Run<T>(FunctionCall<T> func, T obj, int timeout, bool force, [CallerMemberName]string memberName = "",
            [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
		{
			// Throws before any work runs when the privilege check fails, so func is never called
			// without the privilege.
			FSPrivilegeUtil.PrivilegeChecker ();
			string filename = FSThreadWatchdog.GetFileName (sourceFilePath);
			// On Tizen Lite, unless force is set, func runs inline on the caller's thread with
			// deadlock tracking and no time limit, so this path always returns true.
			if (!force && FSSystemProperty.IsTizenLite) {
				using (new CheckTime ("Run", true, memberName, sourceFilePath, sourceLineNumber)) {
					func (obj);
				}
				return true;
			} else {
				Exception exception = null;
				bool ret = true;
                // func runs on a separate thread so the caller can stop waiting after timeout
                // milliseconds.
                Thread th = new Thread(() =>
                {
					FSThread.SetName("FSTC." + memberName);
					try {
						using (new CheckTime("Run", false, memberName, sourceFilePath, sourceLineNumber)) {
							func(obj);
						}
					} catch (ThreadInterruptedException) {
						FSLogger.ErrorC("Interrupted by Timeout", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "Run", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSTimeoutCall.cs", 86);
					} catch (Exception e) {
						if (e.InnerException is ThreadInterruptedException) {
							FSLogger.ErrorC("Interrupted by Timeout", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "Run", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSTimeoutCall.cs", 92);
						} else {
							// Captured for the caller; it is rethrown only if the worker finished
							// before Join returned.
							exception = e;
						}
					}
				});
				th.Start();
				// Join blocks for at most timeout milliseconds. For example, with timeout 3000 and
				// a 5 second func, this returns false after 3 seconds.
				if(th.Join(timeout) == false)
				{
					FSLogger.ErrorC("timeout %d1 expired", timeout, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999.0, 9999999.0, 9999999.0, 9999999.0, 9999999.0, "Run", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-coba-1.2.2/Tizen.TV.Service.CoBA.Common/Tizen.TV.Service.CoBA.Common/FSTimeoutCall.cs", 103);
					// Interrupt only takes effect when the worker blocks or sleeps; a busy func
					// keeps running after Run returns false.
					th.Interrupt();
					ret = false;
				}
				if (exception != null) {
					throw exception;
				}
				return ret;
			}
		}

		/// <summary>
		/// Run the specified func, obj and timeout.
		/// </summary>
		/// <param name="func">Func.</param>
		/// <param name="obj">Object.</param>
		/// <param name="timeout">Timeout value.</param>
		/// <param name="memberName">Member name.</param>
		/// <param name="sourceFilePath">Source file path.</param>
		/// <param name="sourceLineNumber">Source line number.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static bool Run<T> (FunctionCall<T> func, T obj, int timeout, [CallerMemberName]string memberName = "",
			[CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
		{
			// Same as Run with force false, so Tizen Lite runs func inline.
			return Run (func, obj, timeout, false, memberName, sourceFilePath, sourceLineNumber);
		}

		/// <summary>
		/// Run the specified func with an object argument (e.g. null), and timeout.
		/// </summary>
		public static bool Run (FunctionCall<object> func, object obj, int timeout, [CallerMemberName]string memberName = "",
			[CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
		{
			return Run<object> (func, obj, timeout, false, memberName, sourceFilePath, sourceLineNumber);
		}

		/// <summary>
		/// Run the specified func and obj with the default time limit (DefaultTimeout ms).
		/// </summary>
		public const int DefaultTimeout = 5000;

		public static bool Run<T> (FunctionCall<T> func, T obj, [CallerMemberName]string memberName = "",
			[CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
		{
			return Run (func, obj, DefaultTimeout, false, memberName, sourceFilePath, sourceLineNumber);
		}

		/// <summary>
		/// Run the specified func with no argument (null) and the default time limit; the Source component (010) calls it.
		/// </summary>
		public static bool Run (FunctionCall<object> func, [CallerMemberName]string memberName = "",
			[CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
		{
			return Run<object> (func, null, DefaultTimeout, false, memberName, sourceFilePath, sourceLineNumber);
		}
    }
}
