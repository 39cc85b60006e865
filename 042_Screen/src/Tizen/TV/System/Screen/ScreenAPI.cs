using System;

using Tizen.TV.Security.Privilege;
using System.IO;
using System.ComponentModel;

namespace Tizen.TV.System.Screen
{
    /// <summary>
    /// The ScreenAPI class. It defines screen APIs for Tizen.TV.
    /// It checks if the application has a proper privilege before calling screen manager APIs.
    /// If the application doesn't have the privilege, it throws a MethodAccessException with a message indicating the privilege name in it.
    /// </summary>
    /// <remarks>
    /// You are strongly recommended to acquire sufficient background knowledge about Tizen privilege model before working on this namespace.
    /// </remarks>
    public class ScreenAPI
    {
        /// <summary>
        /// This runs once, before the first use of any ScreenAPI member, so every method and event
        /// below is gated by this privilege check. An exception thrown here reaches callers wrapped
        /// in a TypeInitializationException. The initializer is not retried, so later uses of
        /// ScreenAPI keep failing the same way.
        /// </summary>
        static ScreenAPI()
        {
            // Initialize Cynara for access control
            var ret = Cynara.CynaraInitialize(false);

            // A failed initialize throws before the try block. CynaraFinish therefore runs only
            // after a successful initialize.
            if (ret != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
                throw new Exception("Cynara Initialization Fail");

            // The check sits inside try so the Cynara session is finished whether access is
            // allowed, denied, or reading the label throws.
            try
            {
                // get client and user id
                string client;
                try
                {
                    client = File.ReadAllText("/proc/self/attr/current");
                }
                catch (IOException)
                {
                    // A host without a security module has no label to read: the check runs unlabelled.
                    client = "";
                }
                // The client is this process's own security label, read from procfs.
                string user = Cynara.GetUid();

                // Any check result other than ACCESS_ALLOWED, including a check error, throws a
                // MethodAccessException whose message is this privilege string. That tells the
                // caller which privilege is missing.
                string cubeName = "http://tizen.org/privilege/internal/default/platform";
                string session = "";

                // Verify client's access permission using Cynara
                if (Cynara.CynaraCheck(client, session, user, cubeName) != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                    throw new MethodAccessException(cubeName);
            }
            finally
            {
                // This ends the Cynara session opened above, on every path after a successful
                // initialize.
                Cynara.CynaraFinish();
            }
        }

        /// <summary>
        /// Occurs when the screen manager event AmbientappWakeup is changed.
        /// </summary>
        public static event EventHandler<AmbientappWakeupEventArgs> AmbientappWakeupChanged
        {
            add
            {
                // This forwards to the ScreenImpl singleton. The native subscription starts with
                // the first handler and stops when the last one is removed. Handlers get a null
                // sender because the event is static.
                ScreenImpl.Instance.AmbientappWakeupChanged += value;
            }
            remove
            {
                // Removal follows the usual delegate rule: a handler added twice must be removed
                // twice.
                ScreenImpl.Instance.AmbientappWakeupChanged -= value;
            }
        }


        /// <summary>
        /// Occurs when the screen manager event MobileDetectionStateChanged is changed.
        /// </summary>
        public static event EventHandler<MobileDetectionStateChangedEventArgs> MobileDetectionStateChanged
        {
            add
            {
                // Same forwarding as AmbientappWakeupChanged. Handlers receive the native int and
                // StringBuilder.
                ScreenImpl.Instance.MobileDetectionStateChanged += value;
            }
            remove
            {
                ScreenImpl.Instance.MobileDetectionStateChanged -= value;
            }
        }


        /// <summary>
        /// Occurs when the screen manager event AmbientappShowBlackscreenChanged is changed.
        /// </summary>
        public static event EventHandler<AmbientappShowBlackscreenEventArgs> AmbientappShowBlackscreenChanged
        {
            add
            {
                // Same forwarding as AmbientappWakeupChanged. Handlers receive only the native
                // int.
                ScreenImpl.Instance.AmbientappShowBlackscreenChanged += value;
            }
            remove
            {
                ScreenImpl.Instance.AmbientappShowBlackscreenChanged -= value;
            }
        }


        /// <summary>
        /// Occurs when the screen manager event LifestyleappShowBlackscreenChanged is changed.
        /// </summary>
        public static event EventHandler<LifestyleappShowBlackscreenEventArgs> LifestyleappShowBlackscreenChanged
        {
            add
            {
                // Same forwarding as AmbientappWakeupChanged. Handlers receive the native int and
                // StringBuilder.
                ScreenImpl.Instance.LifestyleappShowBlackscreenChanged += value;
            }
            remove
            {
                ScreenImpl.Instance.LifestyleappShowBlackscreenChanged -= value;
            }
        }


        /// <summary>
        /// Occurs when the screen manager event AmbientScreenStateChanged is changed.
        /// </summary>
        public static event EventHandler<AmbientScreenStateChangedEventArgs> AmbientScreenStateChanged
        {
            add
            {
                // Same forwarding as AmbientappWakeupChanged. Handlers receive the state int and
                // the requester StringBuilder.
                ScreenImpl.Instance.AmbientScreenStateChanged += value;
            }
            remove
            {
                ScreenImpl.Instance.AmbientScreenStateChanged -= value;
            }
        }


        /// <summary>
        /// Occurs when the screen manager event AmbientappSensorWakeup is changed.
        /// </summary>
        public static event EventHandler<AmbientappSensorWakeupEventArgs> AmbientappSensorWakeupChanged
        {
            add
            {
                // Same forwarding as AmbientappWakeupChanged, but with a separate native
                // subscription from the plain wakeup event.
                ScreenImpl.Instance.AmbientappSensorWakeupChanged += value;
            }
            remove
            {
                ScreenImpl.Instance.AmbientappSensorWakeupChanged -= value;
            }
        }


        /// <summary>
        /// Occurs when the screen manager event LifestyleappWakeupChanged is changed.
        /// </summary>
        public static event EventHandler<LifestyleappWakeupEventArgs> LifestyleappWakeupChanged
        {
            add
            {
                // Same forwarding as AmbientappWakeupChanged. Handlers receive the native int and
                // StringBuilder.
                ScreenImpl.Instance.LifestyleappWakeupChanged += value;
            }
            remove
            {
                ScreenImpl.Instance.LifestyleappWakeupChanged -= value;
            }
        }

        /// <summary>
        /// Occurs when the screen manager event FrameLuxChanged is changed.
        /// </summary>
        public static event EventHandler<FrameLuxChangedEventArgs> FrameLuxChanged
        {
            add
            {
                // Same forwarding as AmbientappWakeupChanged. Handlers receive only the lux int.
                ScreenImpl.Instance.FrameLuxChanged += value;
            }
            remove
            {
                ScreenImpl.Instance.FrameLuxChanged -= value;
            }
        }

        /// <summary>
        /// Gets the initialize status of the screen manager.
        /// </summary>
        /// <returns>True if the initialization is succeded.</returns>
        public static bool ScreenManagerIsInitialized()
        {
            // Calling this still triggers the static constructor, so even this query needs the
            // platform privilege. The native result is returned directly; false does not throw.
            return Interop.ScreenAPINative.screen_manager_is_initialized();
        }

        /// <summary>
        /// Gets the current Ambient screen state of the platform.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="state">Current Ambient screen state</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerAmbientScreenState"/></remarks>
        public static int ScreenManagerGetAmbientScreenState(ref ScreenManagerAmbientScreenState state)
        {
            // Like every method below, this is a direct pass-through. The native return code comes
            // back unchanged, and nothing here throws on failure. The native call writes the state
            // into the ref variable.
            return Interop.ScreenAPINative.screen_manager_get_ambient_screen_state(ref state);
        }

        /// <summary>
        /// Requests to set Ambient screen state to the desired controlling application.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="state">Defined ambient screen state</param>
        /// <param name="requester">Different types of lifestyle application procedures</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerAmbientScreenState"/></remarks>
        public static int ScreenManagerSetAmbientScreenState(ScreenManagerAmbientScreenState state, ScreenManagerLifestyleAppType requester)
        {
            // Neither enum is range-checked here. A value cast from an out-of-range int reaches
            // the native side unchanged.
            return Interop.ScreenAPINative.screen_manager_set_ambient_screen_state(state, requester);
        }

        /// <summary>
        /// Make the display status turn off (except the part of forced display).
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetAmbientScreenPoweroff()
        {
            return Interop.ScreenAPINative.screen_manager_set_ambient_screen_poweroff();
        }

        /// <summary>
        /// Sets always on notification result.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="bOff">If Always on notification type is Off, then Ambient Backlight will be released to make the display enter an off state and if Always on notification type is On, then AOD will be shown.</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerAmbientScreenState"/></remarks>
        public static int ScreenManagerSetAmbientNotificationResult(bool bOff)
        {
            return Interop.ScreenAPINative.screen_manager_set_ambient_notification_result(bOff);
        }

        /// <summary>
        /// Gets the status of the auto brightness setting.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="bOn">Status of the auto brightness: True(ON), False(OFF).</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerGetAutoBrightnessSettingValue(ref bool bOn)
        {
            // This overload always reports None as the requester. Use the two-argument overload to
            // act for a specific app type.
            return Interop.ScreenAPINative.screen_manager_get_auto_brightness_setting_value(ref bOn, ScreenManagerLifestyleAppType.None);
        }

        /// <summary>
        /// Sets the status of the auto brightness setting.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="bOn">Status of the auto brightness: True(ON), False(OFF).</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetAutoBrightnessSettingValue(bool bOn)
        {
            // This always sends None as the requester, matching the one-argument getter above.
            return Interop.ScreenAPINative.screen_manager_set_auto_brightness_setting_value(bOn, ScreenManagerLifestyleAppType.None);
        }

        /// <summary>
        /// Gets the status of the auto brightness setting.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="bOn">Status of the auto brightness: True(ON), False(OFF).</param>
        /// <param name="requester">Indicates which application is requesting.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerGetAutoBrightnessSettingValue(ref bool bOn, ScreenManagerLifestyleAppType requester)
        {
            // The requester is forwarded unchanged. Passing None makes the same native call as the
            // one-argument overload.
            return Interop.ScreenAPINative.screen_manager_get_auto_brightness_setting_value(ref bOn, requester);
        }

        /// <summary>
        /// Sets the status of the auto brightness setting.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="bOn">Status of the auto brightness: True(ON), False(OFF).</param>
        /// <param name="requester">Indicates which application is requesting.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetAutoBrightnessSettingValue(bool bOn, ScreenManagerLifestyleAppType requester)
        {
            // The requester is forwarded unchanged. Passing None makes the same native call as the
            // one-argument overload.
            return Interop.ScreenAPINative.screen_manager_set_auto_brightness_setting_value(bOn, requester);
        }

        /// <summary>
        /// Extends the sensor timer in Frame.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerExtendSensorTimer()
        {
            return Interop.ScreenAPINative.screen_manager_extend_sensor_timer();
        }

        /// <summary>
        /// Sets the ambient mode of BLE message.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="mode">Ambient mode.</param>
        /// <param name="type">Type of the requester.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetAmbientMode(int mode, int type)
        {
            // Mode and type are plain ints with no enum or range check here, so any value reaches
            // the native side.
            return Interop.ScreenAPINative.screen_manager_set_ambient_mode(mode, type);
        }

        /// <summary>
        /// Gets the reason why the ambient app exits.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="reason">Reason why the ambient app exits.</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerAmbientappTerminateReason"/></remarks>
        public static int ScreenManagerGetAmbientappTerminateReason(ref ScreenManagerAmbientappTerminateReason reason)
        {
            // The native call writes the reason into the ref variable. The returned int is the
            // error code, not the reason.
            return Interop.ScreenAPINative.screen_manager_get_ambientapp_terminate_reason(ref reason);
        }

        /// <summary>
        /// Sets the reason why the ambient app exits.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="reason">Reason why the ambient app exits.</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerAmbientappTerminateReason"/></remarks>
        public static int ScreenManagerSetAmbientappTerminateReason(ScreenManagerAmbientappTerminateReason reason)
        {
            return Interop.ScreenAPINative.screen_manager_set_ambientapp_terminate_reason(reason);
        }

        /// <summary>
        /// Sets the picture mode of the ambient screen display mode.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="mode">Set Ambient screen picture mode.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetAmbientScreenPictureMode(ScreenManagerAmbientScreenPictureMode mode)
        {
            // This overload always names Frame as the requester. The two-argument overload lets
            // the caller choose.
            return Interop.ScreenAPINative.screen_manager_set_ambient_screen_picture_mode(mode, ScreenManagerLifestyleAppType.Frame);
        }

        /// <summary>
        /// Gets the Ambient screen picture setting mode.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="mode">Current Ambient screen picture mode.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerGetAmbientScreenPictureSettingMode(ref bool mode)
        {
            // The native call writes a bool into mode. The returned int is only the error code.
            return Interop.ScreenAPINative.screen_manager_get_ambient_screen_picture_setting_mode(ref mode);
        }

        /// <summary>
        /// Sets the picture mode of the ambient screen display mode.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="mode">Set Ambient screen picture mode.</param>
        /// <param name="requester">Type of the requester.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetAmbientScreenPictureMode(ScreenManagerAmbientScreenPictureMode mode, ScreenManagerLifestyleAppType requester)
        {
            // Same native call as the one-argument overload, but with the caller's requester
            // instead of a fixed Frame.
            return Interop.ScreenAPINative.screen_manager_set_ambient_screen_picture_mode(mode, requester);
        }

        /// <summary>
        /// Sets synchronously the picture mode of the ambient screen display mode.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="mode">Set Ambient screen picture mode.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetAmbientScreenPictureModeSync(ScreenManagerAmbientScreenPictureMode mode)
        {
            // Synchronous variant with Frame fixed as the requester. The two-argument overload
            // below makes the same call with a chosen requester.
            return Interop.ScreenAPINative.screen_manager_set_ambient_screen_picture_mode_sync(mode, ScreenManagerLifestyleAppType.Frame);
        }

        /// <summary>
        /// Sets synchronously the picture mode of the ambient screen display mode.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="mode">Set Ambient screen picture mode.</param>
        /// <param name="requester">Type of the requester.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetAmbientScreenPictureModeSync(ScreenManagerAmbientScreenPictureMode mode, ScreenManagerLifestyleAppType requester)
        {
            // The requester is forwarded unchanged. Passing Frame matches the one-argument
            // synchronous overload.
            return Interop.ScreenAPINative.screen_manager_set_ambient_screen_picture_mode_sync(mode, requester);
        }

        /// <summary>
        /// Gets the Ambient offtimer setting value.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="value">Current Ambient offtimer setting value.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerGetAmbientOfftimerSettingValue(ref ScreenManagerAmbientOfftimerSettingValue value)
        {
            // The native call writes the setting into the ref variable. The return value is only
            // the error code.
            return Interop.ScreenAPINative.screen_manager_get_ambient_offtimer_setting_value(ref value);
        }

        /// <summary>
        /// Sets the Ambient offtimer setting value.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="value">Defined Ambient screen offtimer type.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetAmbientOfftimerSettingValue(ScreenManagerAmbientOfftimerSettingValue value)
        {
            return Interop.ScreenAPINative.screen_manager_set_ambient_offtimer_setting_value(value);
        }

        /// <summary>
        /// Gets the motion sensor setting value.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="value">Current Motion sensor setting value.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerGetMotionSensorSettingValue(ref ScreenManagerMotionSensorSettingValue value)
        {
            // The native call writes the setting into the ref variable. The return value is only
            // the error code.
            return Interop.ScreenAPINative.screen_manager_get_motion_sensor_setting_value(ref value);
        }

        /// <summary>
        /// Sets the motion sensor setting value.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="value">Defined Motion sensor setting type.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetMotionSensorSettingValue(ScreenManagerMotionSensorSettingValue value)
        {
            return Interop.ScreenAPINative.screen_manager_set_motion_sensor_setting_value(value);
        }

        /// <summary>
        /// Handles Ambient key from system.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerHandleAmbientKey()
        {
            return Interop.ScreenAPINative.screen_manager_handle_ambient_key();
        }

        /// <summary>
        /// Installs Security key list.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="path">The user path for key list</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerInstallSecurityKey(string path)
        {
            // The path string goes to the native call as given. This wrapper does no null, empty
            // or existence check.
            return Interop.ScreenAPINative.screen_manager_install_security_key(path);
        }

        /// <summary>
        /// Enables the main scaler.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerEnableMainScaler()
        {
            return Interop.ScreenAPINative.screen_manager_enable_main_scaler();
        }

        /// <summary>
        /// Sets the video plane order.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="order">Plane order type</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetVideoPlaneOrder(ScreenManagerVideoPlaneOrder order)
        {
            return Interop.ScreenAPINative.screen_manager_set_video_plane_order(order);
        }

        /// <summary>
        /// Restores the video plane order.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerRestoreVideoPlaneOrder()
        {
            return Interop.ScreenAPINative.screen_manager_restore_video_plane_order();
        }

        /// <summary>
        /// Restores the origin video plane order.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerRestoreOriginVideoPlaneOrder()
        {
            return Interop.ScreenAPINative.screen_manager_restore_origin_video_plane_order();
        }

        /// <summary>
        /// Sets the lux limit used by sensor.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="value">Lux Limit value.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetLuxLimit(int value)
        {
            // The lux value is not range-checked here. Negative or very large ints reach the
            // native side unchanged.
            return Interop.ScreenAPINative.screen_manager_set_lux_limit(value);
        }

        /// <summary>
        /// Gets picture setting range by type.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="mode">Different types of Ambient Picture Settings.</param>
        /// <param name="min">Minimum picture range.</param>
        /// <param name="max">Maximum picture range.</param>
        /// <param name="requester">Different types of lifestyle application procedures.</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerAmbientPictureSetting"/>
        /// See <see cref="ScreenManagerLifestyleAppType"/></remarks>
        public static int ScreenManagerGetAmbientPictureSettingRange(ScreenManagerAmbientPictureSetting mode, ref int min, ref int max, ScreenManagerLifestyleAppType requester = ScreenManagerLifestyleAppType.Ambient)
        {
            // When omitted, requester defaults to Ambient. The brightness and picture-mode
            // overloads default to None and Frame instead. The one native call writes both min and
            // max.
            return Interop.ScreenAPINative.screen_manager_get_picture_setting_range(mode, ref min, ref max, requester);
        }

        /// <summary>
        /// Gets picture setting value by type.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="requester">Different types of lifestyle application procedures.</param>
        /// <param name="mode">Different types of Ambient Picture Settings.</param>
        /// <param name="value">Picture mode setting value.</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerLifestyleAppType"/>
        /// See <see cref="ScreenManagerAmbientPictureSetting"/></remarks>
        public static int ScreenManagerGetAmbientPictureSettingValue(ScreenManagerLifestyleAppType requester, ScreenManagerAmbientPictureSetting mode, ref int value)
        {
            // Argument order differs from the range getter above. Here requester comes first and
            // is required; there it is last and optional.
            return Interop.ScreenAPINative.screen_manager_get_picture_setting_value_by_type(requester, mode, ref value);
        }

        /// <summary>
        /// Sets picture mode as the given value by type.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="requester">Type of the requester.</param>
        /// <param name="mode">Different types of Ambient Picture Settings.</param>
        /// <param name="value">Picture mode setting value.</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerLifestyleAppType"/>
        /// See <see cref="ScreenManagerAmbientPictureSetting"/></remarks>
        public static int ScreenManagerSetAmbientPictureSettingValue(ScreenManagerLifestyleAppType requester, ScreenManagerAmbientPictureSetting mode, int value)
        {
            // The value is not checked against the range from
            // ScreenManagerGetAmbientPictureSettingRange. Any int is forwarded.
            return Interop.ScreenAPINative.screen_manager_set_picture_setting_value_by_type(requester, mode, value);
        }

        /// <summary>
        /// Resets picture setting value by picture mode and type.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="requester">Different types of lifestyle application procedures.</param>
        /// <param name="mode">Different types of Ambient Picture Settings.</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerLifestyleAppType"/>
        /// See <see cref="ScreenManagerAmbientPictureSetting"/></remarks>
        public static int ScreenManagerResetAmbientPictureSettingValue(ScreenManagerLifestyleAppType requester, ScreenManagerAmbientPictureSetting mode)
        {
            // The reset applies to the given requester and setting pair only. Both enums are
            // forwarded without checks.
            return Interop.ScreenAPINative.screen_manager_reset_picture_setting_value_by_type(requester, mode);
        }

        /// <summary>
        /// Sets the routine timer from a specific time.
        /// <para>Setting timer is possible for only two timer that ScreenManagerAmbientRoutineTimerType.NIGHT_CARE, ScreenManagerAmbientRoutineTimerType.ALWAYS_ON</para>
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="type">The type of routine timer.</param>
        /// <param name="hour">If type is NIGHT_CARE, then hour means to start time. trigger wakeup time is 1 hour before setting time</param>
        /// <param name="min">If type is NIGHT_CARE, then min means to start time. trigger wakeup time is 1 hour before setting time</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerAmbientRoutineTimerType"/></remarks>
        public static int ScreenManagerSetAmbientRoutineTimer(ScreenManagerAmbientRoutineTimerType type, int hour, int min)
        {
            // The wrapper forwards hour and min without range checks. The type is not limited here
            // to the two timers named above.
            return Interop.ScreenAPINative.screen_manager_set_ambient_routine_timer(type, hour, min);
        }

        /// <summary>
        /// Unsets the routine timer from a specific time.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="type">The type of routine timer.</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerAmbientRoutineTimerType"/></remarks>
        public static int ScreenManagerUnSetAmbientRoutineTimer(ScreenManagerAmbientRoutineTimerType type)
        {
            // The type is forwarded without a check. This wrapper does not track which timers were
            // set.
            return Interop.ScreenAPINative.screen_manager_unset_ambient_routine_timer(type);
        }


        /// <summary>
        /// Sets asynchronously the routine timer from a specific time.
        /// <para>Setting timer is possible for only two timer that ScreenManagerAmbientRoutineTimerType.NIGHT_CARE, ScreenManagerAmbientRoutineTimerType.ALWAYS_ON</para>
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="type">The type of routine timer.</param>
        /// <param name="hour">If type is NIGHT_CARE, then hour means to start time. trigger wakeup time is 1 hour before setting time</param>
        /// <param name="min">If type is NIGHT_CARE, then min means to start time. trigger wakeup time is 1 hour before setting time</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerAmbientRoutineTimerType"/></remarks>
        public static int ScreenManagerSetAmbientRoutineTimerAsync(ScreenManagerAmbientRoutineTimerType type, int hour, int min)
        {
            // Same arguments as ScreenManagerSetAmbientRoutineTimer, but through a separate native
            // async call.
            return Interop.ScreenAPINative.screen_manager_set_ambient_routine_timer_async(type, hour, min);
        }

        /// <summary>
        /// Unsets asynchronously the routine timer from a specific time.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="type">The type of routine timer.</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerAmbientRoutineTimerType"/></remarks>
        public static int ScreenManagerUnSetAmbientRoutineTimerAsync(ScreenManagerAmbientRoutineTimerType type)
        {
            // This is the async counterpart of ScreenManagerUnSetAmbientRoutineTimer, with the
            // same single argument.
            return Interop.ScreenAPINative.screen_manager_unset_ambient_routine_timer_async(type);
        }


        /// <summary>
        /// Set ambient routine status for System.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="status">If trigger wake up by routine, enable will be passed to systemd. It'll turn off display.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetAmbientRoutineStatus(bool status)
        {
            return Interop.ScreenAPINative.screen_manager_set_ambient_routine_status(status);
        }

        /// <summary>
        /// Gets the support status of the User Appear Food.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="bSupport">Support status of the User Appear Food.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerGetUAFSupportStatus(ref bool bSupport)
        {
            // The native call writes the support flag into the ref variable. The return value is
            // only the error code.
            return Interop.ScreenAPINative.screen_manager_get_uaf_support_status(ref bSupport);
        }

        /// <summary>
        /// Gets the suspend reason of the sensor manager.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="reason">Suspend reason of the sensor manager.</param>
        /// <returns>The error code of the requested function.</returns>
        /// <remarks>See <see cref="ScreenManagerSensorType"/></remarks>
        public static int ScreenManagerGetSuspendReason(ref ScreenManagerSensorType reason)
        {
            // The native call writes the reason, typed as a ScreenManagerSensorType, into the ref
            // variable.
            return Interop.ScreenAPINative.screen_manager_get_suspend_reason(ref reason);
        }

        /// <summary>
        /// Sets the auto power controller operation.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <deprecated>Deprecated since 4.0 // please, use screen_manager_release_main_scaler insteads </deprecated>
        /// <param name="onOff">If the operation value is "false", then the operation will appear to be "OFF".</param>
        /// <returns>The error code of the requested function.</returns>
        [Obsolete("Use ScreenManagerReleaseMainScaler instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int ScreenManagerSetAutoPowerControl(bool onOff)
        {
            // Obsolete raises a compiler warning at call sites, and EditorBrowsable Never hides
            // the method from completion lists. The call still reaches the native function.
            return Interop.ScreenAPINative.screen_manager_set_auto_power_control(onOff);
        }

        /// <summary>
        /// Gets the status of brightness sensor.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="onOff">Brightness sensor status</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerGetBrightnessSensorEnableValue(ref bool onOff)
        {
            // The native call writes the sensor state into the ref variable. The return value is
            // only the error code.
            return Interop.ScreenAPINative.screen_manager_get_brightness_sensor_enable_value(ref onOff);
        }

        /// <summary>
        /// Sets the status of brightness sensor.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="onOff">Brightness sensor status</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetBrightnessSensorEnableValue(bool onOff)
        {
            return Interop.ScreenAPINative.screen_manager_set_brightness_sensor_enable_value(onOff);
        }

        /// <summary>
        /// Sets the frame flag to BLOD.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetFrameTVFlag()
        {
            return Interop.ScreenAPINative.screen_manager_set_frametv_flag();
        }

        /// <summary>
        /// Get frame blacklight range from tuning XML file.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="min">Backlight minimum value</param>
        /// <param name="max">Backlight maximum value</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerGetFrameBacklightRange(ref int min, ref int max)
        {
            // The one native call writes both bounds into the ref variables.
            return Interop.ScreenAPINative.screen_manager_get_frame_backlight_range(ref min, ref max);
        }

        /// <summary>
        /// Check if frame blacklight flag exeits.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="isExist">True if frame blacklight flag exists</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerIsFrameTVFlagExist(ref bool isExist)
        {
            // The native call writes the flag into the ref variable. The return value is only the
            // error code.
            return Interop.ScreenAPINative.screen_manager_is_frametv_flag_exist(ref isExist);
        }

        /// <summary>
        /// Reset frame blacklight setting.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerResetFrameBacklightSetting()
        {
            return Interop.ScreenAPINative.screen_manager_reset_frame_backlight_setting();
        }

        /// <summary>
        /// It controls wind mode and audio.
        /// If wind mode is set to true, Locker volume will be mute and Bypass may not be applied.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="show">If "true", then wind mode starts. If "false", then wind mode stops</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerSetWind(bool show)
        {
            return Interop.ScreenAPINative.screen_manager_set_wind(show);
        }

        /// <summary>
        /// This function controls screen manager main scaler release.
        /// Main scaler should be released before launching camera/skype.
        /// TVTime, Weather app, Showcase haven't manage call this API because of ScreenManagerSensorManager kill in these case.
        /// @privlevel		internal
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerReleaseMainScaler()
        {
            return Interop.ScreenAPINative.screen_manager_release_main_scaler();
        }

        /// <summary>
        /// This function gets screen manager ambient screen picture setting status.
        /// setting status includes tunedef picture custom, tunedef picture preset and uapp setting value.
        /// If ambient screen picture setting status is true, it shows same picture setting shown on the screen previously and dark tone picture preset is not applied.
        /// @privlevel		platform
		/// @privilege		%http://tizen.org/privilege/appmanager.launch
        /// </summary>
        /// <param name="status">It controls whether 'The setting status' should be kept or not.</param>
        /// <returns>The error code of the requested function.</returns>
        public static int ScreenManagerGetAmbientScreenPictureSettingStatus(ref bool status)
        {
            // The native call writes the status into the ref variable. The return value is only
            // the error code.
            return Interop.ScreenAPINative.screen_manager_get_ambient_screen_picture_setting_status(ref status);
        }
    }
}
