using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    /// <summary>
    /// Interface delegate for managing unhandled exception
    /// </summary>
    /// <param name="ex">Unhandled exception</param>
    public delegate void FSCustomExceptionHandler(Exception ex);

    /// <summary>
    /// Provides useful methods for managing uncaught exception.
    /// </summary>
    public sealed class GlobalExceptionHandler
    {
        /// <summary>
        /// Delegate function for sender proxy method and vailable exception .
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="ex">exception</param>
        public delegate void ExceptionHandler(object sender, Exception ex);

        private const string _TAG = "CSFS";

        /// <summary>
        /// Handlers are called in registration order; the list is created lazily on first Register.
        /// </summary>
        private static List<ExceptionHandler> eventList;

        private static Object appdomain;

        /// <summary>
        /// Initialize Global Exception Handler
        /// </summary>
        public static void Initialize()
        {
            FSPrivilegeUtil.PrivilegeChecker();
            // Failures while attaching the handler are logged with each inner exception, not
            // rethrown.
            using (CheckTime ct = new CheckTime())
            {
                try
                {
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Proxy);
                    appdomain = AppDomain.CurrentDomain;
                }
                catch (Exception e)
                {
                    for (Exception tempE = e; tempE != null; tempE = tempE.InnerException)
                    {
                        Log.Debug(_TAG, tempE.ToString());
                    }
                }
            }

            // Runs even when subscribing to UnhandledException failed.
            TizenSynchronizationContext.Initialize();
        }

        /// <summary>
        /// Register exception handler function.
        /// </summary>
        /// <param name="handler">Exception handler function</param>
        public static void Register(ExceptionHandler handler)
        {
            // appdomain is assigned once Proxy is subscribed, so Initialize runs only until the
            // subscription succeeds.
            if (appdomain == null)
            {
                Initialize();
            }

            if (eventList == null)
            {
                eventList = new List<ExceptionHandler>();
            }

            eventList.Add(handler);

            Log.Debug(_TAG, "Register Exception Handler!");
        }

        private static void PrintException(Exception ex)
        {
            for (; ex != null; ex = ex.InnerException)
            {
                Log.Error(_TAG, ex.ToString());
            }
        }

        /// <summary>
        /// Runs for each unhandled exception; logs it, then passes it on to every registered
        /// handler.
        /// </summary>
        private static void Proxy(Object sender, UnhandledExceptionEventArgs args)
        {
            Console.WriteLine("CSFS: UnhandledExceptionHandler Called");
            FSLogger.Debug("CSFS: UnhandledExceptionHandler Called");
            Log.Error(_TAG, "UnhandledExceptionHandler Called");

            Exception ex = null;

            try
            {
                Type exceptionTypeObject = Type.GetType("System.UnhandledExceptionEventArgs");
                if (exceptionTypeObject == null)
                {
                    exceptionTypeObject = Type.GetType("UnhandledExceptionEventArgs");
                }

                if (exceptionTypeObject == null)
                {
                    Log.Error(_TAG, "ExceptionArgs is null");
                    throw new Exception("Error!!!");
                }

                // ExceptionObject need not be an Exception; in that case ex is null and handlers
                // still get called with null.
                ex = args.ExceptionObject as Exception;
                Log.Error(FSLogger.TAG, "Exception = " + ex?.ToString());
                FSLogger.Exception(ex);
                PrintException(ex);
            }
            catch (Exception e)
            {
                // An error while logging only prints that error; handlers are still called
                // afterwards.
                PrintException(e);
            }

            if (eventList != null)
            {
                foreach (var item in eventList)
                {
                    if (item != null)
                    {
                        try
                        {
                            // Each handler runs in its own try block, so a throwing handler does
                            // not stop later ones.
                            item(sender, ex);
                        }
                        catch (Exception e)
                        {
                            PrintException(e);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Provides useful methods for debuging codes.
    /// </summary>
    public class FSDebug
    {
        /// <summary>
        /// Initialize the part needed for FOS debugging.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Initialize()
        {
            FSPrivilegeUtil.Initialize();
            FSPrivilegeUtil.PrivilegeChecker();

            // GetInstance is called for its side effect of creating the TraceMemory instance; the
            // returned reference itself is unused.
            TraceMemory memory = TraceMemory.GetInstance();
            GlobalExceptionHandler.Initialize();
        }

        /// <summary>
        /// Initialize, as the first-screen programs ask for it in a development build.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ForDevelop()
        {
            Initialize();
        }

        /// <summary>
        /// Finish the part needed for FOS debugging.
        /// </summary>
        public static void Finish()
        {
            // Shuts down the watchdog, memory tracing, logger and lazy thread in that order.
            FSThreadWatchdog.GetInstance().Finish();
            TraceMemory.GetInstance().Finish();
            FSLogger.Finish();
            FSLazyThread.Finish();
        }

        /// <summary>
        /// Gets callstack information by Managed Thread Id.
        /// </summary>
        /// <param name="managedTid">Managed Thread Id</param>
        /// <param name="full">Full Callstack or not</param>
        /// <returns>Nothing</returns>
        public static string CallstackByManagedTid(int managedTid, bool full = false)
        {
            return "";
        }

        /// <summary>
        /// Gets callstack information.
        /// </summary>
        /// <param name="tid">System Thread Id</param>
        /// <param name="full">Full Callstack or not</param>
        /// <returns>Nothing</returns>
        public static string Callstack(int tid, bool full = false)
        {
            return "";
        }
    }
}
