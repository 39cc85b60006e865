/*
 * Binds the TV timer native library. It covers scheduling timers at a date or after a delay,
 * cancelling and freeing them, and reading their properties. It also halts and resumes on/off
 * timers, manages disabled periods, exports or imports the timer database, and registers expiry
 * callbacks. Every function returns an int status, and the managed callers treat zero as success.
 * Timer items cross the boundary either as a raw IntPtr or as a SafeHandle, and they are freed
 * natively only through FreeTVTimer.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class TVTimer
    {
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_init")]
        internal static extern int InitializeTVTimer();

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_fini")]
        internal static extern void FinalizeTVTimer();

        /// <summary>
        /// The date travels as a TM struct by ref. TVTimer.Register passes a null callback and
        /// attaches one later with SetExpireCallback. The returned pointer is wrapped in a
        /// non-owning SafeTimerHandle.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_schedule_timer_at_date")]
        internal static extern int ScheduleTimerAtDate(Tizen.TV.Application.Utility.TVTimerType type, ref Tizen.TV.Application.Utility.TimeUtil.TM date, Tizen.TV.Application.Utility.WeekFlag weekFlag, int priority, Tizen.TV.Application.Utility.TVTimerNativeExpiredCallback callback, IntPtr userData, out IntPtr timer);

        /// <summary>
        /// TVTimer.Register takes this path only when delay is positive and the date is
        /// DateTime.MinValue.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_schedule_timer_after_delay")]
        internal static extern int ScheduleTimerAfterDelay(Tizen.TV.Application.Utility.TVTimerType type, int delay, int priority, Tizen.TV.Application.Utility.TVTimerNativeExpiredCallback callback, IntPtr userData, out IntPtr timer);

        /// <summary>
        /// Needs only the integer id, so both TVTimer.Unregister overloads work without a handle.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_cancel_timer_by_id")]
        internal static extern int CancelTimerById(int timerId);

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_cancel_timer")]
        internal static extern int CancelTimer(SafeHandle timer);

        /// <summary>
        /// The only native release of an item. TVTimer.Dispose calls it only for a registered timer
        /// (id &gt; 0) that it created itself.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_free")]
        internal static extern int FreeTVTimer(SafeHandle timer);

        /// <summary>
        /// Wraps a timer item pointer for the handle-typed imports. Releasing it never frees the
        /// native item.
        /// </summary>
        internal sealed class SafeTimerHandle : SafeHandle
        {
            /// <summary>
            /// The marshaller uses this parameterless constructor to build the handle for out
            /// SafeTimerHandle results.
            /// </summary>
            public SafeTimerHandle() : base(IntPtr.Zero, true)
            {
            }

            public SafeTimerHandle(IntPtr existingHandle, bool ownsHandle)
            : base(IntPtr.Zero, ownsHandle)
            {
                // The handle is set after the base constructor so that ownsHandle can be passed
                // through while still starting from zero.
                SetHandle(existingHandle);
            }

            public override bool IsInvalid
            {
                get { return handle == IntPtr.Zero; }
            }

            protected override bool ReleaseHandle()
            {
                // Only clears the field, even when ownsHandle is true; native memory stays
                // untouched.
                SetHandle(IntPtr.Zero);
                return true;
            }
        }

        /// <summary>
        /// TVTimer.LoadItem treats an id greater than zero as a registered timer and reads the
        /// other properties only then.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_get_id")]
        internal static extern int GetId(SafeHandle timer, out int timerId);

        /// <summary>
        /// Returns a raw pointer, which TVTimerControl wraps in a non-owning TVTimer.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_get_wakeup_timer")]
        internal static extern int GetWakeupTimer(out IntPtr timer);

        /// <summary>
        /// This name hides object.GetType, so TVTimer calls it as global::Interop.TVTimer.GetType.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_get_type")]
        internal static extern int GetType(SafeHandle timer, out Tizen.TV.Application.Utility.TVTimerType type);

        /// <summary>
        /// Bound to the TimeUtil library under its own entry point rather than to the timer
        /// library.
        /// </summary>
        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_get_date_cs")]
        internal static extern int GetDate(SafeHandle timer, out Tizen.TV.Application.Utility.TimeUtil.TM date);

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_get_delay")]
        internal static extern int GetDelay(SafeHandle timer, out int delay);

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_get_priority")]
        internal static extern int GetPriority(SafeHandle timer, out int priority);

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_get_week_flag")]
        internal static extern int GetWeekFlag(SafeHandle timer, out Tizen.TV.Application.Utility.WeekFlag weekFlag);

        /// <summary>
        /// The marshaller must construct a concrete handle type, since an abstract SafeHandle
        /// cannot be instantiated. The call therefore goes through SafeTimerHandle and is then
        /// widened to SafeHandle.
        /// </summary>
        internal static int GetWakeupOntimerItem(out SafeHandle timer)
        {
            SafeTimerHandle item;
            int ret = GetWakeupOntimerItemNative(out item);
            timer = item;
            return ret;
        }

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_get_wakeup_ontimer_item")]
        private static extern int GetWakeupOntimerItemNative(out SafeTimerHandle timer);

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_halt_ontimers")]
        internal static extern int HaltOntimers();

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_resume_ontimers")]
        internal static extern int ResumeOntimers();

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_halt_offtimers")]
        internal static extern int HaltOfftimers();

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_resume_offtimers")]
        internal static extern int ResumeOfftimers();

        /// <summary>
        /// Both flags come from one call; each TVTimerControl halt property calls this and keeps
        /// one flag.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_get_timers_halt_effect")]
        internal static extern int GetTimersHaltEffect(out bool ontimerEffect, out bool offtimerEffect);

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_get_disable_period_effect")]
        internal static extern int GetDisablePeriodEffect(SafeHandle timer, out bool effect);

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_set_disable_period_effect")]
        internal static extern int SetDisablePeriodEffect(SafeHandle timer, bool effect);

        /// <summary>
        /// Dates go by ref as TM structs, and the new period id comes back through periodId.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_set_disable_period")]
        internal static extern int SetDisablePeriod(ref Tizen.TV.Application.Utility.TimeUtil.TM startDate, ref Tizen.TV.Application.Utility.TimeUtil.TM endDate, out int periodId);

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_remove_disabled_period")]
        internal static extern int RemoveDisabledPeriod(int periodId);

        /// <summary>
        /// Exports the timer database to path; SetDb imports it from path.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_get_db")]
        internal static extern int GetDb(string path);

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_set_db")]
        internal static extern int SetDb(string path);

        /// <summary>
        /// TVTimerControl passes a static method and gathers the items into a static list while
        /// holding its lock.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_foreach_disabled_period_item")]
        internal static extern int ForeachDisabledPeriodItem(Tizen.TV.Application.Utility.TVTimerNativeDisabledPeriodItemCallback callback, IntPtr userData);

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_foreach_item")]
        internal static extern int ForeachItem(Tizen.TV.Application.Utility.TVTimerNativeTimerItemCallback callback, IntPtr userData);

        /// <summary>
        /// The delegate must stay referenced while native code may call it, so TVTimer keeps it in
        /// a field; userData is passed as zero.
        /// </summary>
        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_set_expire_cb")]
        internal static extern int SetExpireCallback(SafeHandle timer, Tizen.TV.Application.Utility.TVTimerNativeExpiredCallback callback, IntPtr userData);

        [DllImport(Libraries.TVTimer, CallingConvention = CallingConvention.Cdecl, EntryPoint = "tvtimer_set_expire_cb_by_type")]
        internal static extern int SetExpireCallbackByType(Tizen.TV.Application.Utility.TVTimerType type, Tizen.TV.Application.Utility.TVTimerNativeExpiredCallback callback, IntPtr userData);
    }
}
