/*
 * Exercises the TV timer API from registration to removal. Timers built with a delay or a date are
 * registered, found again by id in the control's global list, and unregistered; each test removes
 * what it registered because the list is shared. The tests cover registration refusals, the expiry
 * event, the on-timer halt flags, disable periods and an export/import round trip of the timer
 * database. A last class checks that UTC and local conversions undo each other.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Tizen.TV.Application.Utility;
using Xunit;

namespace Tests.P057
{
    public class TVTimerTests
    {
        /// <summary>
        /// Rebuilds the value from its parts, dropping everything below one second and leaving Kind
        /// as Unspecified; for example 13:50:07.482 becomes 13:50:07. Equality with dates read back
        /// from the timer list then does not depend on sub-second parts.
        /// </summary>
        private static DateTime WholeSeconds(DateTime t) => new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);

        [Fact]
        public void DelayTimerIsRegisteredUntilUnregistered()
        {
            // The arguments are the type, the delay in seconds (3600 is one hour) and the
            // priority, as the read-back below shows.
            var timer = new TVTimer(TVTimerType.OnTimerRecord, 3600, 5);
            int id = timer.Register();

            // A positive id means success. The empty timer in a later test shows that 0 comes back
            // when nothing was scheduled.
            Assert.True(id > 0);
            TVTimer listed = TVTimerControl.GetRegisteredTimers().Single(t => t.Id == id);
            Assert.Equal(TVTimerType.OnTimerRecord, listed.Type);
            Assert.Equal(5, listed.Priority);
            Assert.Equal(3600, listed.Delay);

            timer.Unregister();
            Assert.DoesNotContain(TVTimerControl.GetRegisteredTimers(), t => t.Id == id);
            // A second unregister throws, so cleanup must unregister each timer exactly once.
            Assert.Throws<Exception>(() => timer.Unregister());
        }

        [Fact]
        public void DateTimerKeepsItsDate()
        {
            // Forty days ahead keeps a Once timer in the future. The trimmed date must survive
            // both on the instance and in the listed copy.
            DateTime date = WholeSeconds(TimeUtil.CurrentTime.AddDays(40));
            var timer = new TVTimer(TVTimerType.OnTimer, date, WeekFlag.Once, 1);

            int id = timer.Register();

            Assert.True(id > 0);
            Assert.Equal(date, timer.Date);
            Assert.Equal(date, TVTimerControl.GetRegisteredTimers().Single(t => t.Id == id).Date);
            // The static overload cleans up by id without going through the instance.
            TVTimer.Unregister(id);
        }

        [Fact]
        public void RegisterRefusesWhatCannotBeScheduled()
        {
            // A date one day in the past is refused with an exception, not with a zero id.
            var past = new TVTimer(TVTimerType.OnTimer, WholeSeconds(TimeUtil.CurrentTime.AddDays(-1)), WeekFlag.Once, 1);
            Assert.Throws<Exception>(() => past.Register());

            // Neither a delay nor a date: nothing is scheduled and the timer stays unregistered.
            var empty = new TVTimer(TVTimerType.OnTimer, 0, 1);
            Assert.Equal(0, empty.Register());
            // Subscribing to expiry needs a registered timer, so adding the handler throws here.
            Assert.Throws<Exception>(() => empty.ExpiredEvent += (s, e) => { });

            var twice = new TVTimer(TVTimerType.OffTimer, 3600, 1);
            int id = twice.Register();
            // Registering an instance that is already registered throws. The first id is still
            // removed below.
            Assert.Throws<Exception>(() => twice.Register());
            TVTimer.Unregister(id);
        }

        [Fact]
        public void ExpiredEventBringsTheExpiredTimer()
        {
            // The TV clock counts whole seconds: a delay of 1 s can end at once, when its second turns, before the
            // handler (added only once registered) is in; 2 s leave a second at least.
            var timer = new TVTimer(TVTimerType.OnTimer, 2, 1);
            int id = timer.Register();
            int expiredId = 0;
            using (var expired = new ManualResetEventSlim())
            {
                // The handler is added only after Register, which is why the delay is 2 s. The
                // event args carry the timer that expired.
                timer.ExpiredEvent += (s, e) => { expiredId = e.Item.Id; expired.Set(); };

                // Ten seconds covers the 2 s delay plus scheduling slack. Wait returns false on
                // timeout, which fails the assert.
                Assert.True(expired.Wait(TimeSpan.FromSeconds(10)));
            }
            Assert.Equal(id, expiredId);
            // An expired timer leaves the registered list without an explicit unregister.
            Assert.DoesNotContain(TVTimerControl.GetRegisteredTimers(), t => t.Id == id);
        }

        [Fact]
        public void HaltedOntimersStayApartFromOfftimers()
        {
            // Halting is global state, so resuming sits in finally and runs even when an assert
            // fails; otherwise later timer tests would find on-timers halted.
            TVTimerControl.HaltAllOntimers();
            try
            {
                Assert.True(TVTimerControl.IsOntimerHalt);
                // Halting on-timers leaves the off-timer halt flag untouched.
                Assert.False(TVTimerControl.IsOfftimerHalt);
            }
            finally
            {
                TVTimerControl.ResumeAllOntimers();
            }
            Assert.False(TVTimerControl.IsOntimerHalt);
        }

        [Fact]
        public void DisablePeriodIsListedUntilUnregistered()
        {
            DateTime start = WholeSeconds(TimeUtil.CurrentTime.AddDays(1));
            // A two-hour window one day ahead. Its id must be listed with both ends unchanged.
            var period = new TVTimerDisablePeriod(start, start.AddHours(2));

            int id = period.RegisterDisablePeriod();

            TVTimerDisablePeriod listed = TVTimerControl.GetRegisteredDisablePeriods().Single(p => p.Id == id);
            Assert.Equal(start, listed.StartDate);
            Assert.Equal(start.AddHours(2), listed.EndDate);
            // Registering the same period object twice throws.
            Assert.Throws<Exception>(() => period.RegisterDisablePeriod());
            period.UnregisterDisablePeriod();
            Assert.DoesNotContain(TVTimerControl.GetRegisteredDisablePeriods(), p => p.Id == id);

            // A period whose end lies two hours before its start is refused.
            Assert.Throws<Exception>(() => new TVTimerDisablePeriod(start, start.AddHours(-2)).RegisterDisablePeriod());
        }

        [Fact]
        public void ExportedTimersComeBackOnImport()
        {
            var timer = new TVTimer(TVTimerType.OnTimerUpgrade, 7200, 7);
            int id = timer.Register();
            // GetTempFileName creates an empty file for the export to fill. finally deletes it
            // even if the import fails.
            string file = Path.GetTempFileName();
            try
            {
                TVTimerControl.ExportDbFile(file);
                // Unregistering after the export proves the timer later comes back from the file
                // and not from the live list.
                timer.Unregister();

                TVTimerControl.ImportDbFile(file);

                // The imported timer is found by type and priority, not by the old id.
                TVTimer imported = TVTimerControl.GetRegisteredTimers().Single(t => t.Type == TVTimerType.OnTimerUpgrade && t.Priority == 7);
                TVTimer.Unregister(imported.Id);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }

    public class TimeUtilTests
    {
        [Fact]
        public void UtcAndLocalConversionsAreInverse()
        {
            // Kind is Unspecified. Converting to UTC and back must restore the same wall-clock
            // value.
            var local = new DateTime(2024, 3, 5, 13, 50, 0);

            Assert.Equal(local, TimeUtil.ConvertToLocalTime(TimeUtil.ConvertToUtcTime(local)));
        }
    }
}
