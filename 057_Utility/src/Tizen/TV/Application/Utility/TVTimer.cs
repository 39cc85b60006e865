using System;
using System.Runtime.InteropServices;
using static Interop.TVTimer;

namespace Tizen.TV.Application.Utility
{
    /// <summary>
    /// This class describes TV timer item.
    /// </summary>
    public class TVTimer : IDisposable
    {
        private int id;
        private TVTimerType type;
        private int priority;
        private DateTime date;
        private int delay;
        private WeekFlag weeklyFlag;
        private bool isPeriodicDisabling;
        private const string platformPrivilege = "http://tizen.org/privilege/internal/default/platform";
        internal SafeHandle timerHandle = null;
        /// <summary>
        /// Refreshes every cached field from the native item. The id is read first, and the other
        /// fields are loaded only for a registered item (id greater than 0). Any failure throws
        /// before the remaining fields change.
        /// </summary>
        private void LoadItem()
        {
            var err = GetId(timerHandle, out id);
            Log.Info("TVTimer", "timer id: " + id);
            if (err != 0)
            {
                throw new Exception("GetId failed:" + TVTimerUtil.ErrorToString(err));
            }

            if (id > 0)
            {
                err = global::Interop.TVTimer.GetType(timerHandle, out type);
                if (err != 0)
                {
                    throw new Exception("GetType failed:" + TVTimerUtil.ErrorToString(err));
                }

                err = GetPriority(timerHandle, out priority);
                if (err != 0)
                {
                    throw new Exception("GetPriority failed:" + TVTimerUtil.ErrorToString(err));
                }

                var time = new TimeUtil.TM();
                err = GetDate(timerHandle, out time);
                if (err != 0)
                {
                    throw new Exception("GetDate failed:" + TVTimerUtil.ErrorToString(err));
                }
                // Converts the native TM into a DateTime for the cached Date value.
                date = TVTimerUtil.TmToDateTime(time);
                err = GetDelay(timerHandle, out delay);
                if (err != 0)
                {
                    throw new Exception("GetDelay failed:" + TVTimerUtil.ErrorToString(err));
                }

                err = GetWeekFlag(timerHandle, out weeklyFlag);
                if (err != 0)
                {
                    throw new Exception("GetWeekFlag failed:" + TVTimerUtil.ErrorToString(err));
                }
            }
        }
        protected bool disposed = false;

        /// <summary>
        /// Timer's id to be unique
        /// </summary>
        public int Id { get { return id; } }

        /// <summary>
        /// Type of TV timer
        /// </summary>
        public TVTimerType Type { get { return type; } }

        /// <summary>
        /// priority of TV timer
        /// </summary>
        public int Priority { get { return priority; } }

        /// <summary>
        ///  Specifies the date on which a new timer is started, if the timer type is ::TVTIMER_TIMER_TYPE_ON_TIMER or ::TVTIMER_TIMER_TYPE_OFF_TIMER.
        /// </summary>
        public DateTime Date { get { return date; } }

        /// <summary>
        /// Specifies the delay after the scheduled time, if the timer type is not ::TVTIMER_TIMER_TYPE_ON_TIMER, ::TVTIMER_TIMER_TYPE_OFF_TIMER.
        /// </summary>
        public int Delay { get { return delay; } }

        /// <summary>
        /// Specifies if the timer introduces a weekly repeat timer.
        /// </summary>
        public WeekFlag WeeklyFlag { get { return weeklyFlag; } }

        /// <summary>
        /// Use a pre-defined disable period.
        /// </summary>
        public bool IsPeriodicDisabling
        {
            // The value is read from the native item on every get rather than taken from the
            // cached field.
            get
            {
                if (timerHandle == null)
                {
                    throw new Exception("TVTimer handler is null");
                }

                var err = GetDisablePeriodEffect(timerHandle, out isPeriodicDisabling);
                if (err != 0)
                {
                    throw new Exception("GetDisablePeriodEffect failed:" + TVTimerUtil.ErrorToString(err));
                }

                return isPeriodicDisabling;
            }

            set
            {
                // A timer that has not been registered has no handle, so this throws until
                // Register has succeeded.
                if (timerHandle == null)
                {
                    throw new Exception("TVTimer handler is null");
                }

                // The cached value is assigned before the native call, so if that call fails the
                // field no longer matches the native state.
                isPeriodicDisabling = value;
                var err = SetDisablePeriodEffect(timerHandle, isPeriodicDisabling);
                if (err != 0)
                {
                    throw new Exception("SetDisablePeriodEffect failed:" + TVTimerUtil.ErrorToString(err));
                }
            }
        }

        private EventHandler<TVTimerExpiredEventArgs> expiredEventHandler = null;
        /// <summary>
        /// This field holds the delegate passed to native code so the garbage collector does not
        /// collect it while it is registered.
        /// </summary>
        private TVTimerNativeExpiredCallback nativeExpiredCallback = null;

        // A timer created from a native item pointer does not own that item,
        // so its handle must not be freed at Dispose().
        private bool isNeedFreeHandle = true;

        /// <summary>
        /// Initializes a new instance of the TVTimer class from a native timer item.
        /// </summary>
        /// <param name="itemPointer">The native timer item pointer whose values are loaded.</param>
        /// <since_tizen> 3 </since_tizen>
        internal TVTimer(IntPtr itemPointer)
        {
            // The handle does not own the item. Any exception of LoadItem propagates out of the
            // constructor.
            timerHandle = new SafeTimerHandle(itemPointer, false);
            // Items received from native code are never freed by Dispose.
            isNeedFreeHandle = false;
            LoadItem();
        }

        /// <summary>
        /// Initializes a new instance of the TVTimer class.
        /// </summary>
        /// <param name="type">Timer type, ::TVTIMER_TIMER_TYPE_ON_TIMER normally.</param>
        /// <param name="date">Specifies the date on which a new timer is started, if the timer type is ::TVTIMER_TIMER_TYPE_ON_TIMER or ::TVTIMER_TIMER_TYPE_OFF_TIMER.</param>
        /// <param name="weeklyFlag">Specifies if the timer introduces a weekly repeat timer.</param>
        /// <param name="priority">Specifies the timer's priority.</param>
        /// <since_tizen> 3 </since_tizen>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        public TVTimer(TVTimerType type, DateTime date, WeekFlag weeklyFlag, int priority)
        {
            // Both public constructors require the platform privilege before any state is set.
            if (!PrivilegeUtil.IsAllowedStatic(platformPrivilege))
            {
                throw new UnauthorizedAccessException("Platform level signing is required");
            }
            this.type = type;
            this.date = date;
            this.weeklyFlag = weeklyFlag;
            this.priority = priority;
            // With a zero delay and a non-MinValue date, Register takes the date-scheduling path.
            delay = 0;
            id = 0;
        }

        /// <summary>
        /// Initializes a new instance of the TVTimer class.
        /// </summary>
        /// <param name="type">Timer type, ::TVTIMER_TIMER_TYPE_ON_TIMER normally.</param>
        /// <param name="delay">Specifies the delay after the scheduled time, if the timer type is not ::TVTIMER_TIMER_TYPE_ON_TIMER, ::TVTIMER_TIMER_TYPE_OFF_TIMER.</param>
        /// <param name="priority">Specifies the timer's priority.</param>
        /// <since_tizen> 3 </since_tizen>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        public TVTimer(TVTimerType type, int delay, int priority)
        {
            if (!PrivilegeUtil.IsAllowedStatic(platformPrivilege))
            {
                throw new UnauthorizedAccessException("Platform level signing is required");
            }
            this.type = type;
            this.delay = delay;
            this.priority = priority;
            // MinValue marks a delay timer. Register uses it to pick the delay path.
            this.date = DateTime.MinValue;
            this.weeklyFlag = WeekFlag.Once;
            id = 0;
        }

        /// <summary>
        /// Finalizes an instance of the TVTimer class.
        /// </summary>
        ~TVTimer()
        {
            Dispose(false);
        }

        /// <summary>
        /// Handles the native timer expiration and raises the ExpiredEvent.
        /// </summary>
        private void NativeTimerExpiredCallback(IntPtr itemPointer, IntPtr data)
        {
            // Each expiry builds a new non-owning TVTimer over the item pointer, separate from
            // this instance.
            TVTimerExpiredEventArgs e = new TVTimerExpiredEventArgs(new TVTimer(itemPointer));
            expiredEventHandler?.Invoke(this, e);
        }

        /// <summary>
        /// This function registers a callback function triggered by the timer expiration event.
        /// </summary>
        private void AddNativeCallback(TVTimerNativeExpiredCallback callback)
        {
            if (timerHandle == null)
            {
                throw new Exception("TVTimer handler is null");
            }
            var err = SetExpireCallback(timerHandle, callback, IntPtr.Zero);
            if (err != 0)
            {
                throw new Exception("SetExpireCallback failed:" + TVTimerUtil.ErrorToString(err));
            }
        }

        /// <summary>
        /// Occurs when the timer has expired.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>        
        public event EventHandler<TVTimerExpiredEventArgs> ExpiredEvent
        {
            add
            {
                // The native callback needs the handle that Register sets, so handlers can only be
                // added after registration.
                if (id <= 0)
                {
                    throw new Exception("Not registered");
                }

                // The native callback is installed only once, on the first add. The empty lambda
                // keeps the handler non-null, so later adds skip the native call, and removing
                // every user handler leaves the native callback registered.
                if (expiredEventHandler == null)
                {
                    expiredEventHandler = (object o, TVTimerExpiredEventArgs s) => {};
                    nativeExpiredCallback = NativeTimerExpiredCallback;
                    AddNativeCallback(nativeExpiredCallback);
                }
                expiredEventHandler += value;
            }

            remove
            {
                if (expiredEventHandler != null)
                {
                    expiredEventHandler -= value;
                }
            }
        }

        /// <summary>
        /// This method registers the timer. 
        /// </summary>
        /// <returns>The registered timer's id.</returns>
        /// <since_tizen> 3 </since_tizen>
        public int Register()
        {
            if (id > 0)
            {
                throw new Exception("Register failed: This timer aleady registed.");
            }

            var timer = IntPtr.Zero;
            // Delay path: requires delay greater than 0 and no date. A date path needs delay equal
            // to 0 and a date set. Any other mix schedules nothing, and the method returns the
            // existing id of 0 without throwing.
            if (delay > 0 && date == DateTime.MinValue)
            {
                // No callback is passed at scheduling time. The callback is attached later through
                // the ExpiredEvent add accessor.
                var err = ScheduleTimerAfterDelay(type, delay, priority, null, IntPtr.Zero, out timer);
                if (err != 0)
                {
                    throw new Exception("ScheduleTimerAfterDelay failed:" + TVTimerUtil.ErrorToString(err));
                }
            }
            else if (delay == 0 && date != DateTime.MinValue)
            {
                var dateTm = new TimeUtil.TM();
                dateTm = TVTimerUtil.DateTimeToTm(date);

                var err = ScheduleTimerAtDate(type, ref dateTm, weeklyFlag, priority, null, IntPtr.Zero, out timer);
                if (err != 0)
                {
                    throw new Exception("ScheduleTimerAtDate failed:" + TVTimerUtil.ErrorToString(err));
                }
            }
            // The new handle does not own the item, and LoadItem then fills the id and the other
            // fields from the native item.
            if (timer != IntPtr.Zero)
            {
                timerHandle = new SafeTimerHandle(timer, false);
                if (timerHandle == null)
                {
                    throw new Exception("TVTimer handler is null");
                }
                LoadItem();
            }

            return id;
        }

        /// <summary>
        /// This method removes the specified timer from the database.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public void Unregister()
        {
            // With an unregistered timer the id is 0, and the result depends on how the native
            // side handles that.
            var err = CancelTimerById(id);
            if (err != 0)
            {
                throw new Exception("CancelTimer failed:" + TVTimerUtil.ErrorToString(err));
            }
        }

        /// <summary>
        /// This method removes the specified timer from the database by the id.
        /// </summary>
        /// <param name="id"> The timer's id to deregistering from the database.</param>
        /// <since_tizen> 3 </since_tizen>
        public static void Unregister(int id)
        {
            var err = CancelTimerById(id);
            if (err != 0)
            {
                throw new Exception("CancelTimer by id failed:" + TVTimerUtil.ErrorToString(err));
            }
        }

        /// <summary>
        /// This method frees the memory of TVTimer items handle.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method frees the memory of TVTimer items handle.
        /// </summary>
        /// <param name="disposing">If disposing equals to true, managed objects should be disposed.</param>
        /// <since_tizen> 3 </since_tizen>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            Log.Info("TVTimer", "Dispose id:" + id);
            // The item is freed only when this instance was created by a public constructor and
            // then registered. An exception thrown here leaves disposed false.
            if (id > 0 && isNeedFreeHandle)
            {
                var err = FreeTVTimer(timerHandle);
                if (err != 0)
                {
                    throw new Exception("FreeTVTimer failed:" + TVTimerUtil.ErrorToString(err));
                }
            }
            disposed = true;
        }
    }
}
