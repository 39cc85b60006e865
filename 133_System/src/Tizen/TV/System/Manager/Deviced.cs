/*
 * Wraps the native device daemon's power and boot calls for managed callers, and every public
 * entry point checks one platform privilege through PrivilegeUtil.IsAllowedStatic before any
 * native work. The query and command methods each make one P/Invoke call and return its raw
 * result. Each public event pairs a private multicast delegate with a stored native callback: the
 * first subscriber registers the callback, later subscribers only join the delegate, and removing
 * the last one unregisters it. The wake-up callbacks add boot information to their arguments, read
 * field by field through a native handle that is then freed. CheckWakeupState classifies wake-up
 * reasons through a static lookup table.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Tizen.TV.System.Manager
{
    /// <summary>
    ///  Device manager helper
    /// </summary>
    ///<since_tizen> 4 </since_tizen>
    public class Deviced
    {
        /// <summary>
        /// Privilege name passed to every IsAllowedStatic check in this class, and also the message
        /// of each MethodAccessException thrown when the check is denied.
        /// </summary>
        static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        /// Created during static initialization, so the Cynara setup in the PrivilegeUtil
        /// constructor runs when Deviced is first used; an IOException thrown there reaches the
        /// caller wrapped in TypeInitializationException.
        /// </summary>
        private static PrivilegeUtil privUtil = new PrivilegeUtil();
        private static readonly object s_lock = new object();

        /// <summary>
        /// Requests power off
        /// </summary>
        /// <param name="reason">the device power off reason</param>
        /// <returns>Returns 0 on success, otherwise a negative error value.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int DevicePowerRequestPoweroff(int reason)
        {
            int ret = 0;

            // The check comes before the native call, so a denied caller gets
            // MethodAccessException and the power-off request is never sent.
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // The native status is returned unchanged and no error becomes an exception here, so
            // callers must test for a negative value themselves.
            ret = Interop.Deviced.device_power_request_poweroff(reason);
            return ret;
        }

        /// <summary>
        /// Request reboot
        /// </summary>
        /// <param name="reason">the device reboot reason</param>
        /// <returns>Returns 0 on success, otherwise a negative error value.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int DevicePowerRequestReboot(int reason)
        {
            int ret = 0;

            // Same gate as DevicePowerRequestPoweroff: a denial throws before
            // device_power_request_reboot is reached.
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // reason is forwarded without any range check, so accepting or rejecting its values is
            // up to the native call.
            ret = Interop.Deviced.device_power_request_reboot(reason);
            return ret;
        }

        /// <summary>
        /// Set power state
        /// </summary>
        /// <param name="state">the power state</param>
        /// <param name="force">whether you want to change power state by force or not, possible 1 or 0</param>
        /// <returns>Returns 0 on success, otherwise a negative error value.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int DevicePowerSetState(PowerState state, int force)
        {
            PowerState _state = state;
            int ret = 0;

            // Denial throws here, before the requested state or the force flag reaches native
            // code.
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // force is forwarded as a plain int with no check that it is 0 or 1.
            ret = Interop.Deviced.device_power_set_state(_state, force);
            return ret;
        }

        /// <summary>
        /// Get power state
        /// </summary>
        /// <returns>It returns PowerState enum class.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static PowerState DevicePowerGetState()
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // The native result arrives already typed as PowerState, so a value with no named
            // member becomes an unnamed enum value rather than an error.
            PowerState retVal = Interop.Deviced.device_power_get_state();
            return retVal;
        }

        /// <summary>
        /// Set wake-up reason
        /// </summary>
        /// <param name="reason">the power wakeup reason</param>
        /// <returns>Returns 0 on success, otherwise a negative error value.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int DevicePowerSetWakeupReason(PowerWakeupReason reason)
        {
            PowerWakeupReason _reason = reason;
            int ret = 0;

            // The privilege is checked on the setter as well as on DevicePowerGetWakeupReason, so
            // both directions need it.
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // Nothing is stored on the managed side; a later DevicePowerGetWakeupReason reads the
            // value back from native code.
            ret = Interop.Deviced.device_power_set_wakeup_reason(_reason);
            return ret;
        }

        /// <summary>
        /// Get wake-up reason
        /// </summary>
        /// <returns>It returns PowerWakeupReason enum class.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static PowerWakeupReason DevicePowerGetWakeupReason()
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // As with DevicePowerGetState, the enum is taken straight from the native return, and
            // there is no separate status value.
            PowerWakeupReason retVal = Interop.Deviced.device_power_get_wakeup_reason();
            return retVal;
        }

        /// <summary>
        /// Check if the master power is on or not
        /// </summary>
        /// <returns>Returns 1 if master power is on, 0 if it is off, otherwise a negative error value.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int DevicePowerIsMasterPowerOn()
        {
            int retVal = 0;

            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // On/off and failure share one int, so a caller that tests for nonzero would take an
            // error for power on; comparing with 1 avoids that.
            retVal = Interop.Deviced.device_power_is_master_power_on();
            return retVal;
        }

        /// <summary>
        /// Get the wake-up count since the device was turned on last time
        /// </summary>
        /// <returns>Returns the wakeup count if it succeeded, otherwise a negative error value.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int DevicePowerGetWakeupCount()
        {
            int retVal = 0;

            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // A result of 0 is a valid count, not an error; only values below zero signal failure.
            retVal = Interop.Deviced.device_power_get_wakeup_count();
            return retVal;
        }

        /// <summary>
        /// It locks the power state for a limited time
        /// </summary>
        /// <param name="powerState">the power state that you want to lock</param>
        /// <param name="timeoutms">time duration for locking power state in milliseconds</param>
        /// <returns>Returns released lock id of power state on success, otherwise a negative error value.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int DevicePowerLockState(PowerState powerState, int timeoutms)
        {
            PowerState _locktype = powerState;
            int retVal = 0;

            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // timeoutms is forwarded unchanged; this wrapper makes no decision about zero or
            // negative durations.
            retVal = Interop.Deviced.device_power_lock_state(_locktype, timeoutms);
            return retVal;
        }

        /// <summary>
        /// Unlock the power state
        /// </summary>
        /// <param name="powerState">the power state that you want to unlock</param>
        /// <returns>Returns released lock id of power state on success, otherwise a negative error value.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int DevicePowerUnlockState(PowerState powerState)
        {
            PowerState _locktype = powerState;
            int retVal = 0;

            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // Unlock takes only the state, not any value returned by DevicePowerLockState.
            retVal = Interop.Deviced.device_power_unlock_state(_locktype);
            return retVal;
        }

        /// <summary>
        /// Get the power lock count of the power state
        /// </summary>
        /// <param name="powerState">the power state that you want to check the lock count</param>
        /// <returns>Returns the count of the power state of locked or unlocked on success, otherwise a negative error value.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int DevicePowerGetLockCount(PowerState powerState)
        {
            PowerState _locktype = powerState;
            int retVal = 0;

            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // The lock count comes back in the same int as the error code, so zero is a valid
            // count and only negatives mean failure.
            retVal = Interop.Deviced.device_power_get_lock_count(_locktype);
            return retVal;
        }

        /// <summary>
        /// Set LCD ON/OFF
        /// </summary>
        /// <param name="onoff">a brightness level to set, between 0 and 100(%), possible -2, -1 or 0~100</param>
        /// <returns>Returns 0 on success, otherwise a negative error value.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int DeviceSetScreenState(int onoff)
        {
            int retVal = 0;

            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // onoff is forwarded unchanged; this side makes no range check against the values in
            // the summary.
            retVal = Interop.Deviced.device_set_screen_state(onoff);
            return retVal;
        }

        /// <summary>
        /// Get ambient mode
        /// </summary>
        /// <returns> AmbientMode class instance will be returned.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static AmbientMode GetAmbientMode()
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // The ambient mode enum is taken directly from the native return and is not validated
            // here.
            AmbientMode retVal = Interop.Deviced.device_power_get_ambient_mode();
            return retVal;
        }

        /// <summary>
        /// Get ambient mode type
        /// </summary>
        /// <returns>Returns the ambient mode type if supported, otherwise AmbientModeType.Unknown.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static AmbientModeType GetAmbientModeType()
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // GetAmbientModeType returns the enum form and GetAmbientType below returns the raw
            // int; each makes its own native call.
            AmbientModeType retVal = Interop.Deviced.device_power_get_ambient_mode_type();
            return retVal;
        }

        /// <summary>
        /// Get ambient mode type
        /// </summary>
        /// <returns>Returns the ambient mode type if supported, otherwise -1.</returns>
        /// <since_tizen> 5 </since_tizen>
        public static int GetAmbientType()
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // The raw int is returned unchanged, so -1 for unsupported is passed through from
            // native code rather than produced here.
            int retVal = Interop.Deviced.device_power_get_ambient_type();
            return retVal;
        }

        /// <summary>
        /// Gets the boot mode corresponding to the wake-up reason provided
        /// </summary>
        /// <param name="reason">the power wakeup reason</param>
        /// <returns>Returns the boot_mode or -1 if the wake reason is not identified in bootloader</returns>
        /// <since_tizen> 6 </since_tizen>
        public static PowerBootMode DevicePowerGetBootMode(PowerWakeupReason reason)
        {
            PowerWakeupReason _reason = reason;

            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // The result is typed directly as PowerBootMode, so a native -1 comes back as that
            // enum's value for -1, named or not.
            PowerBootMode retVal = Interop.Deviced.device_power_get_boot_mode(_reason);
            return retVal;
        }

        /// <summary>
        /// Private multicast delegate behind StateChanged; null means no subscribers, and that null
        /// test decides when the native subscription starts and stops.
        /// </summary>
        private static event EventHandler<PowerStateChangedEventArgs> stateChangedHandlers;
        /// <summary>
        /// Keeps the native callback delegate reachable while it is subscribed, so the garbage
        /// collector cannot reclaim it while native code may still call it, and the same instance
        /// can be handed to the unsubscribe call.
        /// </summary>
        private static Interop.Deviced.PowerStateChangedCb stateChangedEventListener;

        /// <summary>
        /// Publishes events of changes of state.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public static event EventHandler<PowerStateChangedEventArgs> StateChanged
        {
            add
            {
                // The check runs on add and remove alike, so a caller without the privilege can
                // neither attach nor detach handlers.
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                // The listener is registered before the handler is added, so if subscribing
                // throws, the list stays null and the next add tries again.
                if (stateChangedHandlers == null)
                    StartStateChangedEventListener();
                stateChangedHandlers += value;
            }

            remove
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                // After removal, a null list means the last handler is gone, which is when the
                // native callback is unregistered; removing a handler that was never added leaves
                // a non-empty list unchanged.
                stateChangedHandlers -= value;
                if (stateChangedHandlers == null)
                    StopStateChangedEventListener();
            }
        }

        private static void StartStateChangedEventListener()
        {
            // Called from native code: it copies the native struct, casts its raw integer fields
            // to enums and raises the event with a null sender, since the class has no instance to
            // pass.
            stateChangedEventListener = (IntPtr info, IntPtr data) =>
            {
                // PtrToStructure copies the native data into a managed value, so the info pointer
                // is not used after this line.
                var _info = Marshal.PtrToStructure<PowerStateChangedInfo>(info);
                var eventArgs = new PowerStateChangedEventArgs()
                {
                    PrevState = (PowerState)_info.prevState,
                    CurState = (PowerState)_info.curState,
                    PrevMode = (AmbientMode)_info.prevAmbientMode,
                    CurMode = (AmbientMode)_info.curAmbientMode,
                };
                // The handler list is read at call time, and the null-conditional covers a
                // callback that arrives after the last handler was removed.
                stateChangedHandlers?.Invoke(null, eventArgs);
                // Value handed back to the native caller; every callback in this class returns 0.
                return 0;
            };

            try
            {
                // IntPtr.Zero is passed as user data, because the lambdas ignore their data
                // argument and reach their state through static fields.
                Interop.Deviced.device_power_subscribe_state_changed_event(stateChangedEventListener, IntPtr.Zero);
            }
            catch (Exception ex)
            {
                // Any exception from subscribing is rethrown as a plain Exception with only the
                // original message, so callers see Exception rather than the original type, and
                // its stack trace is not carried over.
                throw new Exception(ex.Message);
            }
        }

        private static void StopStateChangedEventListener()
        {
            // Passes the stored delegate, the same instance that was given to the subscribe call.
            Interop.Deviced.device_power_unsubscribe_state_changed_event(stateChangedEventListener);
        }

        /// <summary>
        /// Same start-and-stop-on-null scheme as stateChangedHandlers, here for notifications sent
        /// before a state change.
        /// </summary>
        private static event EventHandler<PowerStateChangingEventArgs> stateChangingHandlers;
        /// <summary>
        /// Uses the same delegate type as the StateChanged listener and is kept in a field for the
        /// same reason: native code holds a pointer to it.
        /// </summary>
        private static Interop.Deviced.PowerStateChangedCb stateChaningListener;

        /// <summary>
        /// Publishes preceding events of changes of state.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public static event EventHandler<PowerStateChangingEventArgs> StateChanging
        {
            add
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                // The first add subscribes the pre-change callback; later adds only extend the
                // multicast delegate.
                if (stateChangingHandlers == null)
                    StartStateChangingEventListener();
                stateChangingHandlers += value;
            }

            remove
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                // The pre-change subscription lasts exactly as long as at least one StateChanging
                // handler is attached.
                stateChangingHandlers -= value;
                if (stateChangingHandlers == null)
                    StopStateChangingEventListener();
            }
        }

        private static void StartStateChangingEventListener()
        {
            // Reuses PowerStateChangedInfo: the state being entered arrives in curState and is
            // exposed as NextState, and prevState and the ambient fields are not read.
            stateChaningListener = (IntPtr info, IntPtr data) =>
            {
                var _info = Marshal.PtrToStructure<PowerStateChangedInfo>(info);
                var eventArgs = new PowerStateChangingEventArgs()
                {
                    NextState = (PowerState)_info.curState,
                    OffType = (PowerOffType)_info.offType,
                };
                stateChangingHandlers?.Invoke(null, eventArgs);
                return 0;
            };
            // This subscribe call is not wrapped in try/catch, so any exception reaches the add
            // accessor with its original type.
            Interop.Deviced.device_power_subscribe_pre_state_changed_event(stateChaningListener, IntPtr.Zero);
        }

        private static void StopStateChangingEventListener()
        {
            Interop.Deviced.device_power_unsubscribe_pre_state_changed_event(stateChaningListener);
        }

        /// <summary>
        /// Backs EnteringPowerOff with the same null-driven start and stop as the state events.
        /// </summary>
        private static event EventHandler<PowerOffEventArgs> enteringPowerOffHandlers;
        /// <summary>
        /// Uses the PowerOffCb delegate type, shared with the entered-power-off and standby
        /// listeners, and is kept in a field so native code can still call it.
        /// </summary>
        private static Interop.Deviced.PowerOffCb enteringPowerOffListener;

        /// <summary>
        /// Publishes preceding events of power-off.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public static event EventHandler<PowerOffEventArgs> EnteringPowerOff
        {
            add
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                // The power-off subscription is made on the first add only.
                if (enteringPowerOffHandlers == null)
                    StartEnteringPowerOffEventListener();
                enteringPowerOffHandlers += value;
            }

            remove
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                enteringPowerOffHandlers -= value;
                // The last removal unregisters the callback passed to
                // device_power_unsubscribe_poweroff_event.
                if (enteringPowerOffHandlers == null)
                    StopEnteringPowerOffEventListener();
            }
        }

        private static void StartEnteringPowerOffEventListener()
        {
            // Copies all three PowerOffInfo fields: InActiveMode is taken as it is, and reason and
            // offType are cast to their enums.
            enteringPowerOffListener = (IntPtr info, IntPtr data) =>
            {
                var _info = Marshal.PtrToStructure<PowerOffInfo>(info);
                var eventArgs = new PowerOffEventArgs()
                {
                    Reason = (PowerOffReason)_info.reason,
                    InActiveMode = _info.inactiveMode,
                    OffType = (PowerOffType)_info.offType,
                };
                enteringPowerOffHandlers?.Invoke(null, eventArgs);
                return 0;
            };
            // Subscribes to the notification sent before power-off; EnteredPowerOff uses a
            // separate subscription.
            Interop.Deviced.device_power_subscribe_poweroff_event(enteringPowerOffListener, IntPtr.Zero);
        }

        private static void StopEnteringPowerOffEventListener()
        {
            Interop.Deviced.device_power_unsubscribe_poweroff_event(enteringPowerOffListener);
        }

        /// <summary>
        /// Shares PowerOffEventArgs with EnteringPowerOff but has its own handler list and native
        /// subscription.
        /// </summary>
        private static event EventHandler<PowerOffEventArgs> enteredPowerOffHandlers;
        private static Interop.Deviced.PowerOffCb enteredPowerOffListener;

        /// <summary>
        /// Publishes events of power-off.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public static event EventHandler<PowerOffEventArgs> EnteredPowerOff
        {
            add
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                // Starts the post-power-off subscription on the first add.
                if (enteredPowerOffHandlers == null)
                    StartEnternedPowerOffEventListener();
                enteredPowerOffHandlers += value;
            }

            remove
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                enteredPowerOffHandlers -= value;
                // The post-power-off callback is unregistered once no handler remains.
                if (enteredPowerOffHandlers == null)
                    StopEnteredPowerOffEventListener();
            }
        }

        private static void StartEnternedPowerOffEventListener()
        {
            // Only Reason is filled here; InActiveMode and OffType keep their default values in
            // the arguments handed to EnteredPowerOff handlers.
            enteredPowerOffListener = (IntPtr info, IntPtr data) =>
            {
                var _info = Marshal.PtrToStructure<PowerOffInfo>(info);
                var eventArgs = new PowerOffEventArgs()
                {
                    Reason = (PowerOffReason)_info.reason,
                };
                enteredPowerOffHandlers?.Invoke(null, eventArgs);
                return 0;
            };
            // Subscribes through device_power_subscribe_post_poweroff, the counterpart of the
            // pre-power-off subscription used by EnteringPowerOff.
            Interop.Deviced.device_power_subscribe_post_poweroff(enteredPowerOffListener, IntPtr.Zero);
        }

        private static void StopEnteredPowerOffEventListener()
        {
            Interop.Deviced.device_power_unsubscribe_post_poweroff(enteredPowerOffListener);
        }

        /// <summary>
        /// Handler list for EnteredBackGroundStandby, started and stopped on null like the others.
        /// </summary>
        private static event EventHandler<PowerOffEventArgs> enterendBackGroundStandbyHandlers;
        private static Interop.Deviced.PowerOffCb enteredBackGroundStandbyListener;

        /// <summary>
        /// Publishes events of entering background standby.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public static event EventHandler<PowerOffEventArgs> EnteredBackGroundStandby
        {
            add
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                // The standby subscription is made on the first add.
                if (enterendBackGroundStandbyHandlers == null)
                    StartEnteredBackGroundStandbyEventListener();
                enterendBackGroundStandbyHandlers += value;
            }

            remove
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                enterendBackGroundStandbyHandlers -= value;
                // The standby callback is unregistered when the last handler is removed.
                if (enterendBackGroundStandbyHandlers == null)
                    StopEnteredBackGroundStandbyEventListener();
            }
        }

        private static void StartEnteredBackGroundStandbyEventListener()
        {
            // Fills all three PowerOffInfo fields, the same mapping as the EnteringPowerOff
            // callback.
            enteredBackGroundStandbyListener = (IntPtr info, IntPtr data) =>
            {
                var _info = Marshal.PtrToStructure<PowerOffInfo>(info);
                var eventArgs = new PowerOffEventArgs()
                {
                    Reason = (PowerOffReason)_info.reason,
                    InActiveMode = _info.inactiveMode,
                    OffType = (PowerOffType)_info.offType,
                };
                enterendBackGroundStandbyHandlers?.Invoke(null, eventArgs);
                return 0;
            };
            // Registers for standby events with the same callback type as the power-off events.
            Interop.Deviced.device_power_subscribe_standby_event(enteredBackGroundStandbyListener, IntPtr.Zero);
        }

        private static void StopEnteredBackGroundStandbyEventListener()
        {
            Interop.Deviced.device_power_unsubscribe_standby_event(enteredBackGroundStandbyListener);
        }

        /// <summary>
        /// Handler list for PowerResumed; the wake-up events below follow the same pattern with the
        /// WakeUpCb delegate type.
        /// </summary>
        private static event EventHandler<WakeUpEventArgs> powerResumedHandlers;
        private static Interop.Deviced.WakeUpCb powerResumedListener;

        /// <summary>
        /// Publishes events of power resume.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public static event EventHandler<WakeUpEventArgs> PowerResumed
        {
            add
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                // The wake-up subscription is made on the first add.
                if (powerResumedHandlers == null)
                    StartPowerResumedEventListener();
                powerResumedHandlers += value;
            }

            remove
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                powerResumedHandlers -= value;
                // Unsubscribes when the last PowerResumed handler is removed.
                if (powerResumedHandlers == null)
                    StopPowerResumedEventListener();
            }
        }

        private static void StartPowerResumedEventListener()
        {
            // option is the raw wake-up reason id: it is cast to PowerWakeupReason and also used
            // for the boot-info lookup, so option 5 gives Reason (PowerWakeupReason)5 and Info
            // from device_get_boot_info_by_reasonid(5).
            powerResumedListener = (int option, IntPtr data) =>
            {
                // The boot-info lookup makes several native calls inside this callback, before any
                // handler sees the event.
                var eventArgs = new WakeUpEventArgs()
                {
                    Reason = (PowerWakeupReason)option,
                    Info = GetBootInfoByReasonIdOrDefault(option)
                };
                powerResumedHandlers?.Invoke(null, eventArgs);
                return 0;
            };
            // Registers for the wake-up notification; PowerResuming below uses the early-wakeup
            // one.
            Interop.Deviced.device_power_subscribe_wakeup(powerResumedListener, IntPtr.Zero);
        }

        private static void StopPowerResumedEventListener()
        {
            Interop.Deviced.device_power_unsubscribe_wakeup(powerResumedListener);
        }

        /// <summary>
        /// Handler list for PowerResuming, filled and emptied through the accessors below.
        /// </summary>
        private static event EventHandler<WakeUpEventArgs> powerResumingHandlers;
        private static Interop.Deviced.WakeUpCb powerResumingListener;

        /// <summary>
        /// Publishes preceding events of power resume.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public static event EventHandler<WakeUpEventArgs> PowerResuming
        {
            add
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                // The early-wakeup subscription is made on the first add.
                if (powerResumingHandlers == null)
                    StartPowerResumingEventListener();
                powerResumingHandlers += value;
            }

            remove
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                powerResumingHandlers -= value;
                // Unsubscribes the early-wakeup callback once no handler remains.
                if (powerResumingHandlers == null)
                    StopPowerResumingEventListener();
            }
        }

        private static void StartPowerResumingEventListener()
        {
            // Builds the same WakeUpEventArgs as the PowerResumed callback, so both events carry
            // the same reason and boot information for a given option.
            powerResumingListener = (int option, IntPtr data) =>
            {
                var eventArgs = new WakeUpEventArgs()
                {
                    Reason = (PowerWakeupReason)option,
                    Info = GetBootInfoByReasonIdOrDefault(option)
                };
                powerResumingHandlers?.Invoke(null, eventArgs);
                return 0;
            };
            // Subscribes to the early-wakeup notification.
            Interop.Deviced.device_power_subscribe_early_wakeup(powerResumingListener, IntPtr.Zero);
        }

        private static void StopPowerResumingEventListener()
        {
            Interop.Deviced.device_power_unsubscribe_early_wakeup(powerResumingListener);
        }

        /// <summary>
        /// Handler list for WakenUp, started and stopped on null like the others.
        /// </summary>
        private static event EventHandler<WakeUpEventArgs> wakenUpHandlers;
        private static Interop.Deviced.WakeUpCb wakenUpListener;

        /// <summary>
        /// Publishes events of wake-up.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public static event EventHandler<WakeUpEventArgs> WakenUp
        {
            add
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                // The post-wakeup subscription is made on the first add.
                if (wakenUpHandlers == null)
                    StartWakenUpEventListener();
                wakenUpHandlers += value;
            }

            remove
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                wakenUpHandlers -= value;
                if (wakenUpHandlers == null)
                    StopWakenUpEventListener();
            }
        }

        private static void StartWakenUpEventListener()
        {
            // Same mapping from option to Reason and Info as the other wake-up callbacks.
            wakenUpListener = (int option, IntPtr data) =>
            {
                var eventArgs = new WakeUpEventArgs()
                {
                    Reason = (PowerWakeupReason)option,
                    Info = GetBootInfoByReasonIdOrDefault(option)
                };
                wakenUpHandlers?.Invoke(null, eventArgs);
                return 0;
            };
            // Registers for the notification sent after wake-up.
            Interop.Deviced.device_power_subscribe_post_wakeup(wakenUpListener, IntPtr.Zero);
        }

        private static void StopWakenUpEventListener()
        {
            Interop.Deviced.device_power_unsubscribe_post_wakeup(wakenUpListener);
        }

        /// <summary>
        /// Handler list for WakingUp, the notification sent before wake-up.
        /// </summary>
        private static event EventHandler<WakeUpEventArgs> wakingUpHandlers;
        private static Interop.Deviced.WakeUpCb wakingUpListener;

        /// <summary>
        /// Publishes preceding events of wake-up.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public static event EventHandler<WakeUpEventArgs> WakingUp
        {
            add
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                // The pre-wakeup subscription is made on the first add.
                if (wakingUpHandlers == null)
                    StartWakingUpEventListener();
                wakingUpHandlers += value;
            }

            remove
            {
                if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
                {
                    throw new MethodAccessException(PlatformPrivilege);
                }
                wakingUpHandlers -= value;
                if (wakingUpHandlers == null)
                    StopWakingUpEventListener();
            }
        }

        private static void StartWakingUpEventListener()
        {
            // Same mapping from option to Reason and Info as the other wake-up callbacks.
            wakingUpListener = (int option, IntPtr data) =>
            {
                var eventArgs = new WakeUpEventArgs()
                {
                    Reason = (PowerWakeupReason)option,
                    Info = GetBootInfoByReasonIdOrDefault(option)
                };
                wakingUpHandlers?.Invoke(null, eventArgs);
                return 0;
            };
            // Registers for the notification sent before wake-up, paired with
            // device_power_unsubscribe_pre_wakeup in the stop method.
            Interop.Deviced.device_power_subscribe_pre_wakeup(wakingUpListener, IntPtr.Zero);
        }

        private static void StopWakingUpEventListener()
        {
            Interop.Deviced.device_power_unsubscribe_pre_wakeup(wakingUpListener);
        }

        private string smackLabel;
        private string uid;
        private string clientSession = "";

        /// <summary>
        /// Reads a zero-terminated UTF-8 string from native memory: it counts bytes up to the first
        /// zero, copies that many into a managed array and decodes them. For the bytes 6F 6B 00 the
        /// length is 2 and the result is "ok". A null pointer gives the text "null IntPtr" and an
        /// empty string gives "invalid length", and callers receive these as ordinary strings.
        /// </summary>
        private static string PtrToStringUtf8(IntPtr ptr)
        { // ptr is nul-terminated
            if (ptr == IntPtr.Zero)
                return "null IntPtr";
            int len = 0;

            while (Marshal.ReadByte(ptr, len) != 0) len++;

            // len is zero only when the first byte is already the terminator.
            if (len == 0)
                return "invalid length";
            byte[] bytes = new byte[len];
            // Exactly len bytes are copied, so the terminating zero is not part of the decoded
            // text.
            Marshal.Copy(ptr, bytes, 0, len);
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Gets a boot-info handle for the current boot into info and returns the native status;
        /// the handle must later be released with FreeBootInfo.
        /// </summary>
        private static int GetBootInfoHandle(out IntPtr info)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            return Interop.Deviced.device_get_boot_info(out info);
        }

        /// <summary>
        /// Decodes the reason text reachable from the handle; this call has no status, so failure
        /// shows up only as the texts from PtrToStringUtf8.
        /// </summary>
        private static string GetBootReason(IntPtr info)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            IntPtr reasonPtr = Interop.Deviced.device_boot_info_get_reason(info);
            return PtrToStringUtf8(reasonPtr);
        }

        private static string GetBootSubReason(IntPtr info)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            IntPtr reasonPtr = Interop.Deviced.device_boot_info_get_subreason(info);
            return PtrToStringUtf8(reasonPtr);
        }

        /// <summary>
        /// The native call sets val for the key and returns a status, which GetBootInfoHelper
        /// treats as failure when nonzero.
        /// </summary>
        private static int GetBootInfoDeatilsBool(IntPtr info, string key, out bool val)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            return Interop.Deviced.device_boot_info_get_detail_bool(info, key, out val);
        }

        /// <summary>
        /// Integer counterpart of the bool detail reader, with the same status convention.
        /// </summary>
        private static int GetBootInfoDetailsInt(IntPtr info, string key, out int val)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            return Interop.Deviced.device_boot_info_get_detail_int(info, key, out val);
        }

        /// <summary>
        /// Unlike the bool and int readers, this one returns no status, so a missing key shows up
        /// only through the texts from PtrToStringUtf8.
        /// </summary>
        private static string GetBootInfoDeatilsStr(IntPtr info, string key)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            IntPtr reasonPtr = Interop.Deviced.device_boot_info_get_detail_str(info, key);
            string _val = PtrToStringUtf8(reasonPtr);
            // Freed only after PtrToStringUtf8 has copied the bytes into a managed string, so the
            // returned value does not depend on the native buffer.
            Interop.CommonBridge.free_native_data(reasonPtr);
            return _val;
        }

        /// <summary>
        /// Releases a handle obtained from GetBootInfoHandle or GetBootInfoHandleByReasonId; the
        /// handle must not be read after this.
        /// </summary>
        private static void FreeBootInfo(IntPtr info)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            Interop.Deviced.device_boot_info_free(info);
        }

        /// <summary>
        /// Builds a BootInfo from an open handle: three strings with no status check, then two
        /// bools and two ints, any of which throws InvalidOperationException when its native status
        /// is nonzero. The handle is only read and never freed here; freeing is left to the caller.
        /// </summary>
        private static BootInfo GetBootInfoHelper(IntPtr infoPtr)
        {
            string reason = GetBootReason(infoPtr);
            string subReason = GetBootSubReason(infoPtr);
            string description = GetBootInfoDeatilsStr(infoPtr, "description");
            // The initial value is replaced through the out argument; on failure the method throws
            // before the value is used.
            bool standbyReboot = true;

            if ((GetBootInfoDeatilsBool(infoPtr, "standbyreboot", out standbyReboot) != 0))
            {
                throw new InvalidOperationException();
            }
            bool lowPower = true;

            if ((GetBootInfoDeatilsBool(infoPtr, "lowpower", out lowPower) != 0))
            {
                throw new InvalidOperationException();
            }
            int powerState = -1;

            if (GetBootInfoDetailsInt(infoPtr, "powerstate", out powerState) != 0)
            {
                throw new InvalidOperationException();
            }
            int reasonID = -1;

            if (GetBootInfoDetailsInt(infoPtr, "reasonid", out reasonID) != 0)
            {
                throw new InvalidOperationException();
            }
            // The constructor's argument order differs from the read order: reasonID and
            // powerState come before lowPower and standbyReboot, and description comes last.
            return new BootInfo(reason, subReason, reasonID, powerState, lowPower, standbyReboot, description);
        }

        /// <summary>
        /// Returns Boot information
        /// </summary>
        /// <returns>the boot information</returns>
        /// <since_tizen> 4 </since_tizen>
        public static BootInfo GetBootInfo()
        {
            IntPtr info;

            // A nonzero status throws before any handle exists, so this path has nothing to free.
            if (GetBootInfoHandle(out info) != 0)
            {
                throw new InvalidOperationException();
            }
            BootInfo retVal = GetBootInfoHelper(info);
            // The helper reads through the handle, so it has to finish before FreeBootInfo
            // releases it.
            FreeBootInfo(info);
            return retVal;
        }

        /// <summary>
        /// Sets the reason of rebooting
        /// </summary>
        /// <param name="subreason">the reason by which device will reboot. It must be null-terminated string</param>
        /// <returns>Returns 0 on success, otherwise a negative error value.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int SetBootInfo(string subreason)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // subreason is forwarded unchanged and the native status is returned as it is.
            return Interop.Deviced.device_set_boot_info(subreason);
        }

        /// <summary>
        /// Same as GetBootInfoHandle but looks up the record for a given wake-up reason id; the
        /// handle must still be freed with FreeBootInfo.
        /// </summary>
        private static int GetBootInfoHandleByReasonId(int reasonid, out IntPtr info)
        {
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            return Interop.Deviced.device_get_boot_info_by_reasonid(reasonid, out info);
        }

        /// <summary>
        /// Gets the boot information recorded against the reason ID
        /// </summary>
        /// <param name="reasonId">the ID which presents the reason why a device wakes up</param>
        /// <returns>the boot information recorded against the reason ID</returns>
        /// <since_tizen> 4 </since_tizen>
        public static BootInfo GetBootInfoByReasonId(int reasonId)
        {
            IntPtr info;

            // This lookup is shared by the public API and the wake-up event callbacks. A nonzero
            // result throws here; the callbacks catch it and pass a null Info.
            if (GetBootInfoHandleByReasonId(reasonId, out info) != 0)
            {
                throw new InvalidOperationException();
            }
            BootInfo retVal = GetBootInfoHelper(info);
            // Released only after GetBootInfoHelper has read every field.
            FreeBootInfo(info);
            return retVal;
        }

        /// <summary>
        /// Used by all four wake-up callbacks. Only InvalidOperationException becomes
        /// default(BootInfo), so a MethodAccessException from the privilege checks still leaves the
        /// callback.
        /// </summary>
        private static BootInfo GetBootInfoByReasonIdOrDefault(int reasonId)
        {
            try
            {
                return GetBootInfoByReasonId(reasonId);
            }
            catch (InvalidOperationException)
            {
                return default(BootInfo);
            }
        }

        /// <summary>
        /// Check the wake-up state
        /// </summary>
        /// <param name="state">the wake-up reason state</param>
        /// <param name="reason">the wake-up reason</param>
        /// <returns>Returns true on success, otherwise false.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static bool CheckWakeupState(PowerWakeupState state, PowerWakeupReason reason)
        {
            bool ret = false;

            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // The bounds check guards the array index: a reason below 0, or at or past
            // WakeupList.Length, returns false instead of throwing IndexOutOfRangeException.
            ret = ((int)reason < WakeupList.Length && (int)reason >= 0) ? true : false;
            if (ret == false)
            {
                return false;
            }
            // The table entry is compared for exact equality. For example, entry 5 is
            // BackgroundStandby, so CheckWakeupState(BackgroundStandby, (PowerWakeupReason)5) is
            // true and CheckWakeupState(Normal, (PowerWakeupReason)5) is false.
            PowerWakeupState bitmask = WakeupList[(int)reason];
            return (bitmask == state) ? true : false;
        }

        /// <summary>
        /// Indexed by the integer value of PowerWakeupReason, with 125 entries for reasons 0 to
        /// 124. Entries are matched only by position, so inserting or removing one shifts every
        /// later reason.
        /// </summary>
        static PowerWakeupState[] WakeupList =
        {
            PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal,
            PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal,
            PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal,
            PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby,
            PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.Normal,
            PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal,
            PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal,
            PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal,
            PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.Normal,
            PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal,
            PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal, PowerWakeupState.Normal, PowerWakeupState.BackgroundStandby, PowerWakeupState.Normal,
        };
    }
}
