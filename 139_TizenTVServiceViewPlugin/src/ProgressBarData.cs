/*
 * Computes a 0–100 percentage from start, current and end timestamps given as strings, and decides
 * whether the bar should be shown. UpdateData parses and stores the values, and UpdateProgress
 * turns them into progress and ShowProgress. GetProgress reads the last result, so UpdateProgress
 * must run after each UpdateData to refresh it. When no current value is given, UsingUTC makes
 * UpdateProgress read the clock instead.
 */
using System;
using Tizen.TV.Application.Utility;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class ProgressBarData
    {
        /// <summary>
        /// Seconds from the Unix epoch to a fixed cutoff instant; clock readings below it are
        /// treated as unset and replaced by system UTC time.
        /// </summary>
        private static long invalidTime = (new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / TimeSpan.TicksPerSecond;
        private int progress = 0;
        private uint displayFrom = 0;
        private uint displayCurrent = 0;
        private uint displayUntil = 0;
        private bool isProgress = false;

        /* API */
        internal int GetProgress()
        {
            return progress;
        }

        internal void UpdateData(bool isProgress, string from = null, string until = null, string curr = null)
        {
            this.isProgress = isProgress;
            this.UsingUTC = false;
            this.displayFrom = 0;
            this.displayCurrent = 0;
            this.displayUntil = 0;
            if (isProgress)
            {
              try{
                // Parsing runs in order: from, until, then curr. If one throws, including on a
                // null string, the fields parsed before it keep their values and the rest stay 0,
                // and the exception is only logged.
                this.displayFrom = UInt32.Parse(from, global::System.Globalization.NumberStyles.Any, global::System.Globalization.CultureInfo.InvariantCulture);
                this.displayUntil = UInt32.Parse(until, global::System.Globalization.NumberStyles.Any, global::System.Globalization.CultureInfo.InvariantCulture);
                if (string.IsNullOrEmpty(curr))
                {
                    this.UsingUTC = true;
                }
                else
                {
                    this.displayCurrent = UInt32.Parse(curr, global::System.Globalization.NumberStyles.Any, global::System.Globalization.CultureInfo.InvariantCulture);
                }
              } catch (Exception e) {
                FSLogger.Error(e);
                FSLogger.ErrorC("from-current-until = %s1-%s2-%s3", from, curr, until);
              }
            }
        }

        internal void UpdateProgress()
        {
            // A zero span would divide by zero, so equal from and until values hide the bar.
            if (this.isProgress && displayUntil - displayFrom != 0)
            {
                /*
                 * This is the case of the End of Broadcast.
                 * Current time is updated with end time.
                 */
                if (this.UsingUTC)
                {
                    displayCurrent = Math.Min((uint)ProgressBarData.GetCurrentTimeStamp(true), displayUntil);
                }
                // Example: from 100, until 300 and current 150 give (50 / 200) * 100 = 25; the int
                // cast truncates the double toward zero.
                progress = (int)(((displayCurrent -  displayFrom) * 1.0 / (displayUntil - displayFrom)) * 100);
                if (progress >= 0 && progress <= 100)
                {
                    this.ShowProgress = true;
                    FSLogger.DebugC("Show progress for from-current-until = %d1-%d2-%d3, %d4%", displayFrom, displayCurrent, displayUntil, progress);
                }
                else
                {
                    this.ShowProgress = false;
                    FSLogger.ErrorC("Hide progress for from-current-until = %d1-%d2-%d3, %d4%", displayFrom, displayCurrent, displayUntil, progress);
                }
            }
            else
            {
                this.ShowProgress = false;
                FSLogger.DebugC("Hide progress 'is_progress' is NOT TRUE.");
            }
        }

        internal bool ShowProgress {get; set;} = false;
        internal bool UsingUTC {get; set;} = false;

        /* private method */
        private static long GetCurrentTimeStamp(bool networkTime = false)
        {
            long diff = 0;
            try
            {
                long unixTime = (TimeUtil.ConvertToUtcTime(TimeUtil.CurrentTime).Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks);
                diff = unixTime / TimeSpan.TicksPerSecond;
            }
            catch(Exception)
            {

            }
            // A failed conversion leaves diff at 0, which is below the cutoff. With networkTime
            // set, the method then falls back to DateTimeOffset.UtcNow; without it, 0 is returned.
            if (diff < invalidTime && networkTime)
            {
                FSLogger.ErrorC("Timeutil %d1 is invalid. Use network time", diff);
                diff = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }

            return diff;
        }
    }
}
