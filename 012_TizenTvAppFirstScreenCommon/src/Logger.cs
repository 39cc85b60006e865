/*
 * Static logging facade that forwards each level call to CoBA.FSLogger, passing the caller's
 * member, file and line so entries point at the real call site. Applications can plug in their own
 * ILogger sinks; each is wrapped in an adapter CoBA accepts and kept in a list so it can be
 * unregistered later. SetPackageName should run before SetLogTag, because the tag setup reads the
 * stored id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Tizen.Tv.App.FirstScreen.Common.Util;
using System.IO;
using CoBA = Tizen.TV.Service.CoBA.Common;
using System.Runtime.CompilerServices;
using Tizen.Applications;

namespace Tizen.Tv.App.FirstScreen.Common
{
    public class Logger
    {
        public static readonly string SSM_PATH = "/home/owner/share/def/";
        private static readonly int MAX_EXCEPTION = 20;

        /// <summary>
        /// Started when the type is initialized, so CurrentTime measures time since Logger was
        /// first used.
        /// </summary>
        private static Stopwatch watch = Stopwatch.StartNew();
        private static string applicationId = "";

        static private List<IExceptionLog> listException = new List<IExceptionLog>();

        /// <summary>
        /// Adapts the app-level ILogger to CoBA's interface: the tag is dropped and the level is
        /// converted by a numeric enum cast, so both LogLevel enums must keep matching values.
        /// </summary>
        private class ConvertLogger : CoBA.FSLogger.ILogger
        {
            public ILogger parent;

            public ConvertLogger(ILogger logger)
            {
                parent = logger;
            }

            public void Print(CoBA.LogLevel level, string tag, string s, string memberName, string sourceFilePath, int sourceLineNumber, int threadId, long time)
            {
                parent.Print((LogLevel)level, s, memberName, sourceFilePath, sourceLineNumber, threadId, time);
            }
        }

        /// <summary>
        /// Kept because CoBA holds the adapter, not the caller's logger, and unregistering must
        /// hand back that same adapter instance.
        /// </summary>
        private static List<ConvertLogger> listLogger = new List<ConvertLogger>();

        public static void SetLogTag(string tag)
        {
            string file = null;
            FileInfo info = new FileInfo("/home/owner/share/filelog");
            // File logging is switched on only while this marker file exists; otherwise null is
            // passed as the file.
            if (info.Exists == true)
            {
                file = "/run/user/5001/" + tag + ".txt";
            }

            // applicationId is read here, so an id set later by SetPackageName does not reach this
            // initialization.
            CoBA.FSLogger.Initialize(applicationId, tag, file);
        }

        public static void SetLogFile(string path)
        {
            // The path is ignored; only a debug notice is logged.
            CoBA.FSLogger.Debug("This function is not supported on Tizen 5.0");
        }

        public static void SetPackageName(string id)
        {
            applicationId = id;
        }

        //! @obsolete
        public static long LastTime(int threadId)
        {
            return CoBA.FSLogger.LastTime(threadId);
        }

        //! @obsolete
        public static long CurrentTime()
        {
            // Converts ticks to microseconds: whole nanoseconds per tick times ticks, divided by
            // 1000. With a 10,000,000 Hz clock that is 100 ns per tick, so 20,000 ticks give
            // 2,000,000 ns, returned as 2000.
            long time = (1000 * 1000 * 1000) / Stopwatch.Frequency * watch.ElapsedTicks / 1000;
            return time;
        }

        public static void RegisterException(IExceptionLog exp)
        {
            listException.Add(exp);
        }

        public static void UnregisterException(IExceptionLog exp)
        {
            listException.Remove(exp);
        }

        public static void RegisterLogger(ILogger logger)
        {
            ConvertLogger conv = new ConvertLogger(logger);
            listLogger.Add(conv);

            CoBA.FSLogger.RegisterLogger(conv);
        }

        public static void UnregisterLogger(ILogger logger)
        {
            // Matches the adapter by reference on the wrapped logger; if the same logger was
            // registered twice, only the first adapter is removed from CoBA and from the list.
            ConvertLogger conv = listLogger.Find(match => match.parent == logger);
            CoBA.FSLogger.UnregisterLogger(conv);
            listLogger.Remove(conv);
        }

        public static void Debug(string s, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The caller attributes are filled in by the compiler at each call site, so callers
            // should leave them out.
            CoBA.FSLogger.Debug(s, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void Error(string s, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            CoBA.FSLogger.Error(s, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void Error(Exception e, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            CoBA.FSLogger.Error(e, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void Warning(string s, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            CoBA.FSLogger.Warning(s, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void Info(string s, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            CoBA.FSLogger.Info(s, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void CheckTime(string s, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            CoBA.FSLogger.CheckTime(s, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void Exception(System.Exception e, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            CoBA.FSLogger.Exception(e, memberName, sourceFilePath, sourceLineNumber);
        }

        public static bool Assert(bool condition, string description = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            return CoBA.FSLogger.Assert(condition, description, memberName, sourceFilePath, sourceLineNumber);
        }
    }
}
