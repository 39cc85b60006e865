/*
 * Writes formatted log lines to a text file. The constructor picks an output path and opens it,
 * retrying with numbered names. Print formats each log event as one line, serializes writers
 * through a lock on the stream, and flushes in batches. If no file could be opened, every Print
 * returns at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    /// <summary>
    /// File Logger
    /// </summary>
    internal class FileLogger : FSLogger.IInternalLogger
    {
        private StreamWriter logwriter = null;
        private int flushcount = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="file">
        /// Output file path
        /// </param>
        public FileLogger(string file)
        {
            string outfile = file;

            // When the marker file exists, logs go to /var/tmp under the input's last path segment
            // with the first unused counter, so "app.log" with app.log.0.txt already present gives
            // /var/tmp/app.log.1.txt.
            if(System.IO.File.Exists("/home/owner/share/historylog"))
            {
                string pre_previous = file;
                string[] tokens = pre_previous.Split('/');
                if( tokens.Count() > 0 ) {
                    pre_previous = tokens[tokens.Count() - 1];
                }
                uint ht = 0;
                while( true ) {
                    outfile = string.Format("/var/tmp/{0}.{1}.txt", pre_previous, ht);
                    if(!System.IO.File.Exists(outfile)) {
                        break;
                    }
                    ht += 1;
                }
            }

            // There are up to 10 attempts. FileMode.Create truncates an existing file, and
            // FileShare.Read lets others read it while it is open. Retries use the input path plus
            // the attempt number, such as "app.log0", not the /var/tmp name.
            int retrycount = 0;
            while (retrycount < 10)
            {
                try
                {
                    logwriter = new StreamWriter(File.Open(outfile, FileMode.Create, FileAccess.ReadWrite, FileShare.Read));
                    logwriter.AutoFlush = false;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    logwriter = null;
                    outfile = file + retrycount; // 파일이름 변경해서 한번 더 시도
                    retrycount++;
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Print log
        /// </summary>
        /// <param name="ev">
        /// Log event object
        /// </param>

        public void Print(FSLogger.LogEvent ev)
        {
            if (logwriter == null)
                return;
            try
            {
                var timeout = TimeSpan.FromMilliseconds(500);
                // Waits at most 500 ms for the lock; if another thread holds it longer, this event
                // is dropped without any message.
                if (System.Threading.Monitor.TryEnter(logwriter, timeout))
                {
                    try
                    {
                        string filename = ev.file.Split(new char[] { '\\', '/' }).Last();
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(FSLogger.MAX_STR_BUFFER);
                        sb.AppendFormat("NS{0, 10}, T{1, 3} {2,-30}: {3,-20} ({4,5}) {5} {6}",
                        ev.time.ToString(), ev.threadId.ToString(), filename, ev.func, ev.line.ToString(), ev.level.ToString(), ev.s.Split('\0')[0]);
                        // The counter rises before each write, so a flush happens on every 11th
                        // line; earlier lines stay in the buffer until then.
                        flushcount++;
                        logwriter.WriteLine(sb.ToString());
                        if (flushcount > 10)
                        {
                            logwriter.Flush();
                            flushcount = 0;
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(logwriter);
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.DebugC("Can't write : %s1", ex.Message);
            }
        }
    }
}
