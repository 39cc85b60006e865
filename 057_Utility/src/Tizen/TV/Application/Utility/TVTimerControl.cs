using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using static Interop.TVTimer;

namespace Tizen.TV.Application.Utility
{
    /// <summary>
    /// This class control whole TVTimer items.
    /// </summary>
    public static class TVTimerControl
    {
        /// <summary>
        /// These static lists are filled by the native enumeration callbacks. Each is replaced
        /// under listLock before every enumeration.
        /// </summary>
        static List<TVTimer> timerList = null;
        static List<TVTimerDisablePeriod> disablePeriodList = null;
        static object listLock = new object();

        /// <summary>
        /// Gets whether all In-timers are halted.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public static bool IsOntimerHalt
        {
            get
            {
                int err;
                bool ontimerEffect, offtimerEffect;
                err = GetTimersHaltEffect(out ontimerEffect, out offtimerEffect);
                if (err != 0)
                {
                    throw new Exception("GetTimersHaltEffect failed:" + TVTimerUtil.ErrorToString(err));
                }
                // Only the on-timer flag is returned; the off-timer flag is discarded.
                return ontimerEffect;
            }
        }

        /// <summary>
        /// Gets whether all Off-timers are halted.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public static bool IsOfftimerHalt
        {
            get
            {
                int err;
                bool ontimerEffect, offtimerEffect;
                err = GetTimersHaltEffect(out ontimerEffect, out offtimerEffect);
                if (err != 0)
                {
                    throw new Exception("GetTimersHaltEffect failed:" + TVTimerUtil.ErrorToString(err));
                }
                return offtimerEffect;
            }
        }

        /// <summary>
        /// This function copying Timer's pointer from de-serialized TVTime items to TVTimer item.
        /// </summary>
        /// <param name="itemPointer">Timer's item pointer derived from TVTime.</param>
        /// <param name="data">Not used variable. You should not set value this.</param>
        /// <since_tizen> 3 </since_tizen>
        private static void NativeTimerItemCallback(IntPtr itemPointer, IntPtr data)
        {
            // This runs synchronously inside ForeachItem while the lock is held. Each item becomes
            // a non-owning TVTimer.
            timerList.Add(new TVTimer(itemPointer));
        }

        /// <summary>
        /// This method return de-serialized all timers as a list.
        /// </summary>
        /// <returns>Returns all registered timers.</returns>
        /// <since_tizen> 3 </since_tizen>
        public static List<TVTimer> GetRegisteredTimers()
        {
            
            lock (listLock)
            {
                timerList = new List<TVTimer>();

                // The method group creates a temporary delegate, which stays reachable only while
                // this call is in progress.
                var err = ForeachItem(NativeTimerItemCallback, IntPtr.Zero);
                if (err != 0)
                {
                    throw new Exception("ForeachItem failed:" + TVTimerUtil.ErrorToString(err));
                }

                // The caller receives the same list instance, and the next call replaces the field
                // without clearing this list.
                return timerList;
            }
        }

        /// <summary>
        /// This function copying disable period and its ids from the de-serialized items.
        /// </summary>
        /// <param name="startDate">The disable period's start date.</param>
        /// <param name="endDate">The disable period's end date.</param>
        /// <param name="periodId">The disable period's id.</param>
        /// <param name="userData">Not used variable. You should not set value this.</param>
        /// <since_tizen> 3 </since_tizen>
        private static void NativeTimerDisablePeriodCallback(ref TimeUtil.TM startDate, ref TimeUtil.TM endDate, int periodId, IntPtr userData)
        {
            // The dates arrive as native TM values and are converted as each period is added.
            disablePeriodList.Add(new TVTimerDisablePeriod(TVTimerUtil.TmToDateTime(startDate), TVTimerUtil.TmToDateTime(endDate), periodId));
        }

        /// <summary>
        /// This method return de-serialized all disable period items as a list.
        /// </summary>
        /// <returns>Returns all registered disable periods.</returns>
        /// <since_tizen> 3 </since_tizen>
        public static List<TVTimerDisablePeriod> GetRegisteredDisablePeriods()
        {            

            lock (listLock)
            {
                disablePeriodList = new List<TVTimerDisablePeriod>();

                var err = ForeachDisabledPeriodItem(NativeTimerDisablePeriodCallback, IntPtr.Zero);
                if (err != 0)
                {
                    throw new Exception("ForeachDisabledPeriodItem failed:" + TVTimerUtil.ErrorToString(err));
                }

                return disablePeriodList;
            }
        }

        /// <summary>
        /// This method returns registered wakeup timer point.
        /// </summary>
        /// <returns>Returns the registered wakeup timer.</returns>
        /// <since_tizen> 3 </since_tizen>
        public static TVTimer GetRegisteredWakeupTimer()
        {
            var wakeupTimer = IntPtr.Zero;
            var err = GetWakeupTimer(out wakeupTimer);
            if (err != 0)
            {
                throw new Exception("GetWakeupTimer failed:" + TVTimerUtil.ErrorToString(err));
            }

            // Wraps the pointer without taking ownership. If the native side returns zero, the
            // wrapper has an invalid handle and LoadItem reports the failure.
            return new TVTimer(wakeupTimer);
        }

        /// <summary>
        /// This method halt all registered In-timers.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public static void HaltAllOntimers()
        {
            var err = HaltOntimers();
            if (err != 0)
            {
                throw new Exception("HaltOntimers failed:" + TVTimerUtil.ErrorToString(err));
            }
        }

        /// <summary>
        /// This method resume all registered In-timers.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public static void ResumeAllOntimers()
        {
            var err = ResumeOntimers();
            if (err != 0)
            {
                throw new Exception("ResumeOntimers failed:" + TVTimerUtil.ErrorToString(err));
            }
        }

        /// <summary>
        /// This method halt all registered Off-timers.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public static void HaltAllOfftimers()
        {
            var err = HaltOfftimers();
            if (err != 0)
            {
                throw new Exception("HaltOfftimers failed:" + TVTimerUtil.ErrorToString(err));
            }
        }

        /// <summary>
        /// This method resume all registered Off-timers.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public static void ResumeAllOfftimers()
        {
            var err = ResumeOfftimers();
            if (err != 0)
            {
                throw new Exception("ResumeOfftimers failed:" + TVTimerUtil.ErrorToString(err));
            }
        }

        /// <summary>
        /// This method export the database file to the given path.
        /// @since_tizen 3.0
        /// </summary>
        /// <param name="to">Path for export database file</param>
        /// <since_tizen> 3 </since_tizen>
        public static void ExportDbFile(string to)
        {
            var err = GetDb(to);
            if (err != 0)
            {
                throw new Exception("GetDb failed:" + TVTimerUtil.ErrorToString(err));
            }
        }

        /// <summary>
        /// This method import the database file from the given path.
        /// @since_tizen 3.0
        /// </summary>
        /// <param name="from">Path for import database file</param>
        /// <since_tizen> 3 </since_tizen>
        public static void ImportDbFile(string from)
        {
            var err = SetDb(from);
            if (err != 0)
            {
                throw new Exception("SetDb failed:" + TVTimerUtil.ErrorToString(err));
            }
        }
    }
}
