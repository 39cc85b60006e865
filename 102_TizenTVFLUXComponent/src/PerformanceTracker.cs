/*
 * Times stretches of code with a Stopwatch and writes the results to the Tizen debug log. Start
 * resets and starts the watch only when the requested level is within the limit read from
 * FLUX_LOG_ENABLED. Record logs each lap and the running total, then restarts the watch. Stop logs
 * the last lap and leaves the watch stopped, so Record and Stop do nothing until a Start runs the
 * watch again. The static helpers accept a null tracker and carry a preset name into the final
 * message.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Performace Log Tracker
    /// </summary>
    internal class PerformanceTracker
    {
        private string preset;
        private Stopwatch netStopWatch = new Stopwatch();
        private int tracingLevel;
        private double totalTime = 0.0d;
        /// <summary>
        /// Milliseconds per tick: with a Frequency of 10,000,000 it is 0.0001, so 250,000 elapsed
        /// ticks give 25 ms.
        /// </summary>
        private readonly double inverseFrequncy = 1000.0d / Stopwatch.Frequency;
        /// <summary>
        /// Shared across instances and bumped once per construction, so each tracker's log lines
        /// carry a distinct ID, starting at 0.
        /// </summary>
        private static uint counter = 0;
        private readonly uint ID;
        private readonly string EnableLogEnvironment = Environment.GetEnvironmentVariable("FLUX_LOG_ENABLED");
        private readonly uint EnableLog = 0;

        /// <summary>
        /// Tracing Level
        /// </summary>
        public enum TRACING_LEVEL
        {
            NONE = 0,
            ALWAYS = 1,
            SERIAL_MAJOR_COMPONENT = 2,
            SERIAL_MINOR_COMPONENT = 3,
            SERIAL_PRESET_DETAIL = 4,
            SERIAL_PRESET_ACTIVATOR = 5,
            SERIAL_SCROLL = 6,
            SERIAL_LEVEL_MAX = 99
        }

        /// <summary>
        /// PerformanceTracker Constructor
        /// </summary>
        public PerformanceTracker()
        {
            ID = counter++;
            // A failed or missing parse leaves 0, so only NONE passes the check in Start, and
            // ALWAYS (1) and higher are skipped.
            uint.TryParse(EnableLogEnvironment, NumberStyles.Integer, CultureInfo.CurrentCulture, out EnableLog);
        }

        /// <summary>
        /// PerformanceTracker Start Log
        /// </summary>
        /// <param name="performanceTracker">performance tracker</param>
        /// <param name="tracingLevel">tracing level</param>
        public static void Start(PerformanceTracker performanceTracker, TRACING_LEVEL tracingLevel)
        {
            performanceTracker?.Start(tracingLevel);
        }

        /// <summary>
        /// PerformanceTracker Start Log for Preset
        /// </summary>
        /// <param name="performanceTracker">performance tracker</param>
        /// <param name="preset">preset</param>
        /// <param name="tracingLevel">tracing level</param>
        /// <returns>preset</returns>
        public static string Start(PerformanceTracker performanceTracker, string preset, TRACING_LEVEL tracingLevel)
        {
            if (performanceTracker != null)
            {
                performanceTracker?.Start(tracingLevel);
                // The preset is stored even when Start skipped timing; the static Stop reads it
                // only for its message.
                performanceTracker.preset= preset;
            }

            return preset;
        }

        /// <summary>
        /// PerformanceTracker Stop Log for PerformanceTracker
        /// </summary>
        /// <param name="performanceTracker">performance tracker</param>
        /// <param name="component">component</param>
        public static void Stop(PerformanceTracker performanceTracker, object component)
        {
            string message = $"{component} (component) - ({performanceTracker?.preset})";
            performanceTracker?.Stop(message);
        }

        /// <summary>
        /// PerformanceTracker Start Log
        /// </summary>
        /// <param name="tracingLevel">tracing level</param>
        public void Start(TRACING_LEVEL tracingLevel)
        {
            // With FLUX_LOG_ENABLED set to 3, levels 0 to 3 start timing and SERIAL_PRESET_DETAIL
            // (4) returns here, leaving any earlier timing as it was.
            if (tracingLevel > (TRACING_LEVEL)EnableLog)
                return;

            this.tracingLevel = (int)tracingLevel;

            totalTime = 0.0d;
            netStopWatch.Reset();
            netStopWatch.Start();
        }

        /// <summary>
        /// PerformanceTracker Record Recent Time Log
        /// </summary>
        /// <param name="message">message</param>
        public void Record(string message)
        {
            // A stopped watch means Start was filtered out or Stop already ran, so nothing is
            // logged.
            if (tracingLevel > EnableLog || netStopWatch.IsRunning == false)
                return;

            netStopWatch.Stop();

            double elapsedMilliseconds = netStopWatch.ElapsedTicks * inverseFrequncy;
            totalTime += elapsedMilliseconds;

            Tizen.Log.Debug("PerformanceTracker", $"({tracingLevel}){message} -> {elapsedMilliseconds.ToString("F3")} ms / {totalTime.ToString("F3")} ms" + $" - {ID} timer");

            // Restarting means the next Record or Stop measures only the time since this lap.
            netStopWatch.Reset();
            netStopWatch.Start();
        }

        /// <summary>
        /// PerformanceTracker Stop Log
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="memberName">memberName</param>
        /// <param name="sourceFilePath">sourceFilePath</param>
        /// <param name="sourceLineNumber">sourceLineNumber</param>
        public void Stop(string message, [CallerMemberName] string memberName = "",
              [CallerFilePath] string sourceFilePath = "",
              [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (netStopWatch.IsRunning == false)
                return;

            netStopWatch.Stop();

            double elapsedMilliseconds = netStopWatch.ElapsedTicks * inverseFrequncy;

            // A total above zero means Record logged laps, so the final lap is added and the total
            // is shown; otherwise only this one span is reported.
            if (totalTime > 0.0d)
            {
                totalTime += elapsedMilliseconds;
                message = $"({tracingLevel}){message} -> {elapsedMilliseconds.ToString("F3")} ms / {totalTime.ToString("F3")} ms" + $" - {ID} timer";
            }
            else
            {
                message = $"({tracingLevel}){message} -> {elapsedMilliseconds.ToString("F3")} ms";
            }

            // Spans longer than 16 ms get a marker; this tests the final lap alone, not the total.
            if (netStopWatch.Elapsed.TotalMilliseconds > 16)
            {
                message = message + " Check!!";
            }

            Tizen.Log.Debug("PerformanceTracker", $"{message}");
        }
    }
}
