/*
 * Bridges native screen manager notifications to .NET events for eight kinds of notification, each
 * wired the same way. A static handler list per notification is tracked by its null state: adding
 * the first handler subscribes a native callback, and removing the last one unsubscribes it. The
 * native callback copies its integer argument, and for some notifications its second argument,
 * into a fresh event-args object. It then raises the handler list with a null sender. All lists
 * and callback delegates are static, so the single instance returned by Instance is only an access
 * point and every caller shares the same subscriptions.
 */
using System;

namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// The ScreenImpl class. This class is singleton object for ScreenImpl API wrapper.
    /// </summary>
    internal class ScreenImpl
    {
        /// <summary>
        /// Each field keeps the delegate handed to native code reachable for as long as the
        /// subscription lasts, and supplies that same delegate to the matching unsubscribe call. A
        /// field is overwritten with a new delegate each time its listener starts and is not
        /// cleared when it stops.
        /// </summary>
        private static Interop.ScreenAPINative.screen_manager_cb ambientAppWakeupEventListener = null;
        private static Interop.ScreenAPINative.screen_manager_cb mobileDetectionStateChangedEventListener = null;
        private static Interop.ScreenAPINative.screen_manager_cb ambientAppShowBlackscreenEventListener = null;
        private static Interop.ScreenAPINative.screen_manager_cb LifestyleAppShowBlackscreenEventListener = null;
        private static Interop.ScreenAPINative.screen_manager_cb ambientScreenStateChangedEventListener = null;
        private static Interop.ScreenAPINative.screen_manager_cb ambientAppSensorWakeupEventListener = null;
        private static Interop.ScreenAPINative.screen_manager_cb lifestyleappWakeupEventListener = null;
        private static Interop.ScreenAPINative.screen_manager_cb frameLuxChangedEventListener = null;

        /// <summary>
        /// Created on first read of Instance and holds no state of its own.
        /// </summary>
        private static ScreenImpl _instance = null;

        /// <summary>
        /// Static backing list for the wakeup event; null means no subscribers, and that null state
        /// alone decides when the native subscription starts and stops.
        /// </summary>
        private static event EventHandler<AmbientappWakeupEventArgs> ambientappWakeupHandlers;
        internal event EventHandler<AmbientappWakeupEventArgs> AmbientappWakeupChanged
        {
            add
            {
                // Subscribe natively before storing the first handler, so native code is already
                // listening once a handler exists. Example: adding A calls the start method and
                // the list becomes A; adding B then only appends, since the list is no longer
                // null.
                if (ambientappWakeupHandlers == null)
                    StartAmbientappWakeupOnEventListener();

                // Adding the same handler twice stores it twice, so it runs twice per notification
                // and must be removed twice before the list can become null.
                ambientappWakeupHandlers += value;
            }
            remove
            {
                // Remove first and then test for null, so the native subscription ends only with
                // the last handler. Example: with A and B registered, removing A leaves B and
                // keeps listening; removing B leaves null and unsubscribes.
                ambientappWakeupHandlers -= value;

                if (ambientappWakeupHandlers == null)
                    StopAmbientappWakeupOnEventListener(); ;
            }
        }

        /// <summary>
        /// Creates a fresh callback delegate, stores it in the static field, then registers it
        /// natively. It is called only from the add accessor when the list is null.
        /// </summary>
        private static void StartAmbientappWakeupOnEventListener()
        {
            // The callback ignores its second argument and its user-data pointer; only the integer
            // reaches the event args.
            ambientAppWakeupEventListener = (param1, param2, data) =>
            {
                var args = new AmbientappWakeupEventArgs()
                {
                    value = param1
                };

                // The sender is null because the handler list is static. The null-conditional call
                // skips raising when the list is empty at the moment a callback arrives.
                ambientappWakeupHandlers?.Invoke(null, args);
                // The callback returns 0 in every case, whatever the handlers do.
                return 0;
            };

            // IntPtr.Zero is passed as user data, which the callback never reads.
            Interop.ScreenAPINative.screen_manager_subscribe_ambientapp_wakeup(ambientAppWakeupEventListener, IntPtr.Zero);
        }

        private static void StopAmbientappWakeupOnEventListener()
        {
            // Passes the delegate stored at the last start, so native code receives the same
            // delegate it registered.
            Interop.ScreenAPINative.screen_manager_unsubscribe_ambientapp_wakeup(ambientAppWakeupEventListener);
        }


        /// <summary>
        /// Same start-on-first, stop-on-last pattern as the wakeup event above.
        /// </summary>
        private static event EventHandler<MobileDetectionStateChangedEventArgs> mobileDetectionStateChangedHandlers;
        internal event EventHandler<MobileDetectionStateChangedEventArgs> MobileDetectionStateChanged
        {
            add
            {
                if (mobileDetectionStateChangedHandlers == null)
                    StartMobileDetectionStateChangedOnEventListener();

                mobileDetectionStateChangedHandlers += value;
            }
            remove
            {
                mobileDetectionStateChangedHandlers -= value;

                if (mobileDetectionStateChangedHandlers == null)
                    StopMobileDetectionStateChangedOnEventListener(); ;
            }
        }

        private static void StartMobileDetectionStateChangedOnEventListener()
        {
            // Both native arguments are forwarded: the integer as intVal and the second argument,
            // unchanged, as strVal.
            mobileDetectionStateChangedEventListener = (Param1, Param2, data) =>
            {
                var args = new MobileDetectionStateChangedEventArgs()
                {
                    intVal = Param1,
                    strVal = Param2
                };

                mobileDetectionStateChangedHandlers?.Invoke(null, args);
                return 0;
            };

            Interop.ScreenAPINative.screen_manager_subscribe_mobile_detection_state_changed(mobileDetectionStateChangedEventListener, IntPtr.Zero);
        }

        private static void StopMobileDetectionStateChangedOnEventListener()
        {
            Interop.ScreenAPINative.screen_manager_unsubscribe_mobile_detection_state_changed(mobileDetectionStateChangedEventListener);
        }


        /// <summary>
        /// Static list for the ambient app blackscreen event, driving its native subscription the
        /// same way as the others.
        /// </summary>
        private static event EventHandler<AmbientappShowBlackscreenEventArgs> ambientappShowBlackscreenHandlers;
        internal event EventHandler<AmbientappShowBlackscreenEventArgs> AmbientappShowBlackscreenChanged
        {
            add
            {
                if (ambientappShowBlackscreenHandlers == null)
                    StartAmbientappShowBlackscreenOnEventListener();

                ambientappShowBlackscreenHandlers += value;
            }
            remove
            {
                ambientappShowBlackscreenHandlers -= value;

                if (ambientappShowBlackscreenHandlers == null)
                    StopAmbientappShowBlackscreenOnEventListener(); ;
            }
        }

        private static void StartAmbientappShowBlackscreenOnEventListener()
        {
            // Only the first argument is forwarded, because these event args have no field for the
            // second.
            ambientAppShowBlackscreenEventListener = (Param1, Param2, data) =>
            {
                var args = new AmbientappShowBlackscreenEventArgs()
                {
                    intVal = Param1
                };

                ambientappShowBlackscreenHandlers?.Invoke(null, args);
                return 0;
            };

            Interop.ScreenAPINative.screen_manager_subscribe_ambientapp_show_blackscreen(ambientAppShowBlackscreenEventListener, IntPtr.Zero);
        }

        private static void StopAmbientappShowBlackscreenOnEventListener()
        {
            Interop.ScreenAPINative.screen_manager_unsubscribe_ambientapp_show_blackscreen(ambientAppShowBlackscreenEventListener);
        }


        /// <summary>
        /// Same null-driven subscription logic, kept in its own static list.
        /// </summary>
        private static event EventHandler<LifestyleappShowBlackscreenEventArgs> LifestyleappShowBlackscreenHandlers;
        internal event EventHandler<LifestyleappShowBlackscreenEventArgs> LifestyleappShowBlackscreenChanged
        {
            add
            {
                if (LifestyleappShowBlackscreenHandlers == null)
                    StartLifestyleappShowBlackscreenOnEventListener();

                LifestyleappShowBlackscreenHandlers += value;
            }
            remove
            {
                LifestyleappShowBlackscreenHandlers -= value;

                if (LifestyleappShowBlackscreenHandlers == null)
                    StopLifestyleappShowBlackscreenOnEventListener(); ;
            }
        }

        private static void StartLifestyleappShowBlackscreenOnEventListener()
        {
            // Forwards both arguments, like the mobile detection callback.
            LifestyleAppShowBlackscreenEventListener = (param1, param2, data) =>
            {
                var args = new LifestyleappShowBlackscreenEventArgs()
                {
                    intVal = param1,
                    strVal = param2
                };

                LifestyleappShowBlackscreenHandlers?.Invoke(null, args);
                return 0;
            };

            Interop.ScreenAPINative.screen_manager_subscribe_lifestyleapp_show_blackscreen(LifestyleAppShowBlackscreenEventListener, IntPtr.Zero);
        }

        private static void StopLifestyleappShowBlackscreenOnEventListener()
        {
            Interop.ScreenAPINative.screen_manager_unsubscribe_lifestyleapp_show_blackscreen(LifestyleAppShowBlackscreenEventListener);
        }


        /// <summary>
        /// Static list for ambient screen state changes; its native subscription follows the same
        /// add and remove rules.
        /// </summary>
        private static event EventHandler<AmbientScreenStateChangedEventArgs> ambientScreenStateChangedHandlers;
        internal event EventHandler<AmbientScreenStateChangedEventArgs> AmbientScreenStateChanged
        {
            add
            {
                if (ambientScreenStateChangedHandlers == null)
                    StartAmbientScreenStateChangedOnEventListener();

                ambientScreenStateChangedHandlers += value;
            }
            remove
            {
                ambientScreenStateChangedHandlers -= value;

                if (ambientScreenStateChangedHandlers == null)
                    StopAmbientScreenStateChangedOnEventListener(); ;
            }
        }

        private static void StartAmbientScreenStateChangedOnEventListener()
        {
            // Forwards both arguments; strVal carries whatever the native side passes as the
            // second one.
            ambientScreenStateChangedEventListener = (param1, param2, data) =>
            {
                var args = new AmbientScreenStateChangedEventArgs()
                {
                    intVal = param1,
                    strVal = param2
                };

                ambientScreenStateChangedHandlers?.Invoke(null, args);
                return 0;
            };

            Interop.ScreenAPINative.screen_manager_subscribe_ambient_screen_state_changed(ambientScreenStateChangedEventListener, IntPtr.Zero);
        }

        private static void StopAmbientScreenStateChangedOnEventListener()
        {
            Interop.ScreenAPINative.screen_manager_unsubscribe_ambient_screen_state_changed(ambientScreenStateChangedEventListener);
        }


        /// <summary>
        /// Static list for sensor wakeups, separate from the plain wakeup list, so each has its own
        /// native subscription.
        /// </summary>
        private static event EventHandler<AmbientappSensorWakeupEventArgs> ambientappSensorWakeupHandlers;
        internal event EventHandler<AmbientappSensorWakeupEventArgs> AmbientappSensorWakeupChanged
        {
            add
            {
                if (ambientappSensorWakeupHandlers == null)
                    StartAmbientappSensorWakeupOnEventListener();

                ambientappSensorWakeupHandlers += value;
            }
            remove
            {
                ambientappSensorWakeupHandlers -= value;

                if (ambientappSensorWakeupHandlers == null)
                    StopAmbientappSensorWakeupOnEventListener(); ;
            }
        }

        private static void StartAmbientappSensorWakeupOnEventListener()
        {
            // As with the plain wakeup callback, only the integer is copied, into the value
            // property.
            ambientAppSensorWakeupEventListener = (param1, param2, data) =>
            {
                var args = new AmbientappSensorWakeupEventArgs()
                {
                    value = param1
                };

                ambientappSensorWakeupHandlers?.Invoke(null, args);
                return 0;
            };

            Interop.ScreenAPINative.screen_manager_subscribe_ambientapp_sensor_wakeup(ambientAppSensorWakeupEventListener, IntPtr.Zero);
        }

        private static void StopAmbientappSensorWakeupOnEventListener()
        {
            Interop.ScreenAPINative.screen_manager_unsubscribe_ambientapp_sensor_wakeup(ambientAppSensorWakeupEventListener);
        }


        /// <summary>
        /// Static list for lifestyle app wakeups with the same start and stop rules.
        /// </summary>
        private static event EventHandler<LifestyleappWakeupEventArgs> lifestyleappWakeupHandlers;
        internal event EventHandler<LifestyleappWakeupEventArgs> LifestyleappWakeupChanged
        {
            add
            {
                if (lifestyleappWakeupHandlers == null)
                    StartLifestyleappWakeupOnEventListener();

                lifestyleappWakeupHandlers += value;
            }
            remove
            {
                lifestyleappWakeupHandlers -= value;

                if (lifestyleappWakeupHandlers == null)
                    StopLifestyleappWakeupOnEventListener(); ;
            }
        }

        private static void StartLifestyleappWakeupOnEventListener()
        {
            // Forwards both arguments into intVal and strVal.
            lifestyleappWakeupEventListener = (param1, param2, data) =>
            {
                var args = new LifestyleappWakeupEventArgs()
                {
                    intVal = param1,
                    strVal = param2
                };

                lifestyleappWakeupHandlers?.Invoke(null, args);
                return 0;
            };

            Interop.ScreenAPINative.screen_manager_subscribe_lifestyleapp_wakeup(lifestyleappWakeupEventListener, IntPtr.Zero);
        }

        private static void StopLifestyleappWakeupOnEventListener()
        {
            Interop.ScreenAPINative.screen_manager_unsubscribe_lifestyleapp_wakeup(lifestyleappWakeupEventListener);
        }

        /// <summary>
        /// The last of the eight event pairs, with identical start-on-first, stop-on-last logic.
        /// </summary>
        private static event EventHandler<FrameLuxChangedEventArgs> frameLuxChangedHandlers;
        internal event EventHandler<FrameLuxChangedEventArgs> FrameLuxChanged
        {
            add
            {
                if (frameLuxChangedHandlers == null)
                    StartFrameLuxChangedOnEventListener();

                frameLuxChangedHandlers += value;
            }
            remove
            {
                frameLuxChangedHandlers -= value;

                if (frameLuxChangedHandlers == null)
                    StopFrameLuxChangedOnEventListener(); ;
            }
        }

        private static void StartFrameLuxChangedOnEventListener()
        {
            // Only the integer is copied into intVal; the second argument is dropped.
            frameLuxChangedEventListener = (param1, param2, data) =>
            {
                var args = new FrameLuxChangedEventArgs()
                {
                    intVal = param1
                };

                frameLuxChangedHandlers?.Invoke(null, args);
                return 0;
            };

            Interop.ScreenAPINative.screen_manager_subscribe_frame_lux_changed(frameLuxChangedEventListener, IntPtr.Zero);
        }

        private static void StopFrameLuxChangedOnEventListener()
        {
            Interop.ScreenAPINative.screen_manager_unsubscribe_frame_lux_changed(frameLuxChangedEventListener);
        }

        /// <summary>
        /// Lazily creates the single instance on first read, and later reads return that same
        /// object. Because the events it exposes use static storage, the instance carries no
        /// per-object data.
        /// </summary>
        internal static ScreenImpl Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ScreenImpl();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain an object.
        /// </summary>
        private ScreenImpl()
        {
        }

        /// <summary>
        /// The finalizer is empty, so collecting the instance neither unsubscribes native callbacks
        /// nor clears the static lists.
        /// </summary>
        ~ScreenImpl()
        {
        }
    }
}
