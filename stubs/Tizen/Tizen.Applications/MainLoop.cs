// Stand-in for the Tizen platform's main loop (the application framework's event loop behind
// CoreApplication.Run): reads standard input a line at a time and hands each line to the
// application; between lines it runs the callbacks posted to the synchronization context and the
// timers that are due. "quit", the end of input or Quit() ends it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Tizen.Applications
{
    public static class MainLoop
    {
        private class TimerEntry
        {
            public int Id;
            public long DueMs;
            public uint IntervalMs;
            public Func<bool> Tick;
        }

        private static readonly Stopwatch s_clock = Stopwatch.StartNew();
        private static readonly List<TimerEntry> s_timers = new List<TimerEntry>();
        private static int s_nextTimerId;
        private static volatile bool s_quit;

        /// <summary>
        /// True while Run is looping.
        /// </summary>
        public static bool IsRunning { get; private set; }

        /// <summary>
        /// Adds a timer that calls tick every intervalMs on the loop's thread until tick returns
        /// false or RemoveTimer is called; returns its id.
        /// </summary>
        public static int AddTimer(uint intervalMs, Func<bool> tick)
        {
            lock (s_timers)
            {
                var entry = new TimerEntry { Id = ++s_nextTimerId, DueMs = s_clock.ElapsedMilliseconds + intervalMs, IntervalMs = intervalMs, Tick = tick };
                s_timers.Add(entry);
                return entry.Id;
            }
        }

        public static void RemoveTimer(int id)
        {
            lock (s_timers)
            {
                s_timers.RemoveAll(t => t.Id == id);
            }
        }

        private static readonly Dictionary<string, Action<string[]>> s_commands = new Dictionary<string, Action<string[]>>();

        /// <summary>
        /// Adds an input command for a stand-in: a line whose first word is name goes to handler
        /// with the line's other words.
        /// </summary>
        public static void AddCommand(string name, Action<string[]> handler)
        {
            lock (s_commands)
            {
                s_commands[name] = handler;
            }
        }

        /// <summary>
        /// Runs the line if it is an added command; false if it is none.
        /// </summary>
        public static bool RunCommand(string line)
        {
            string[] words = (line ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Action<string[]> handler = null;
            lock (s_commands)
            {
                if (words.Length == 0 || !s_commands.TryGetValue(words[0], out handler))
                {
                    return false;
                }
            }
            handler(words[1..]);
            return true;
        }

        /// <summary>
        /// Ends the loop after the current line; asked before the loop runs, the loop is not entered.
        /// </summary>
        public static void Quit()
        {
            s_quit = true;
        }

        /// <summary>
        /// Drops a Quit() left from before a program starts.
        /// </summary>
        internal static void Reset()
        {
            s_quit = false;
        }

        /// <summary>
        /// Runs the posted callbacks and the due timers; returns the milliseconds until the next
        /// timer is due (or -1 when there is none).
        /// </summary>
        public static int RunPending()
        {
            TizenSynchronizationContext.RunPending();
            List<TimerEntry> due;
            lock (s_timers)
            {
                long now = s_clock.ElapsedMilliseconds;
                due = s_timers.FindAll(t => t.DueMs <= now);
            }
            foreach (var timer in due)
            {
                bool again = timer.Tick();
                lock (s_timers)
                {
                    if (!again)
                    {
                        s_timers.Remove(timer);
                    }
                    else
                    {
                        timer.DueMs = s_clock.ElapsedMilliseconds + Math.Max(1u, timer.IntervalMs);
                    }
                }
            }
            TizenSynchronizationContext.RunPending();
            lock (s_timers)
            {
                if (s_timers.Count == 0)
                {
                    return -1;
                }
                long next = long.MaxValue;
                foreach (var t in s_timers)
                {
                    next = Math.Min(next, t.DueMs);
                }
                return (int)Math.Max(0, next - s_clock.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// Reads lines from input (standard input when null) and gives each to onLine until "quit",
        /// the end of input or Quit().
        /// </summary>
        public static void Run(Action<string> onLine, TextReader input = null)
        {
            input = input ?? Console.In;
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            }) { IsBackground = true, Name = "stdin" };
            IsRunning = true;
            reader.Start();
            try
            {
                while (!s_quit)
                {
                    int wait = RunPending();
                    if (s_quit)
                    {
                        break;
                    }
                    if (!lines.TryTake(out string line, wait < 0 ? 50 : Math.Min(wait, 50)))
                    {
                        if (lines.IsCompleted)
                        {
                            break;
                        }
                        continue;
                    }
                    line = line.Trim();
                    if (line == "quit")
                    {
                        break;
                    }
                    if (line.Length > 0)
                    {
                        onLine?.Invoke(line);
                    }
                }
                RunPending();
            }
            finally
            {
                IsRunning = false;
                s_quit = false;
            }
        }
    }
}
