using System;
using System.Runtime.InteropServices;
using Tizen.TV.Security;

namespace Tizen.TV.System.Hdmicec
{
    /// <summary>
    /// This is a class for supporting various functions related to Hdmi cec.
    /// </summary>
    public class HdmiCec
    {
        /// <summary>
        /// Static, so it is shared by every HdmiCec instance and every thread. The single-argument
        /// CecSubscribeSignal passes this field as its callback. The delegate it holds must stay
        /// reachable for as long as the native side may invoke it.
        /// </summary>
        private static cec_signal_handler_cb callback;

        /// <summary>
        /// makes instance of HdmiCec.
        /// </summary>
        public HdmiCec()
        {
            // The constructor does the same permission check as every static member. An instance
            // is never created without permission, but holding an instance grants nothing, because
            // each static call checks again.
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
        }

        /// <summary>
        /// Checks whether second depth is available.
        /// </summary>
        /// <returns>0 on success, </returns>
        public static int CecCheckIsSecondDepthAvailable()
        {
            // Every method logs first and checks permission second, so refused calls still leave a
            // trace under the "cs_cec" tag.
            Log.Info("cs_cec", "cec_is_second_depth_available Called!!!");
            // This permission guard repeats in every public member and always runs before any
            // native call. A new member must keep this order, or native code would be reached
            // without the check.
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // The native result is returned unchanged. No status code is translated into an
            // exception, so callers must inspect the integer themselves.
            return Interop.Hdmicec.cec_is_second_depth_available();
        }

        /// <summary>
        /// Registers signal for signal_id
        /// </summary>
        /// <param name="signal_id">denotes signal number</param>
        /// <returns>0 on success, </returns>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("CecSubscribeSignal(int) is deprecated, please use other function instead.")]
        public static int CecSubscribeSignal(int signal_id)
        {
            Log.Info("cs_cec", "CecSubscribeSignal Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Hands the shared static callback field to the native subscription with no user data.
            // Whatever that field holds at call time is what the native layer receives.
            return Interop.Hdmicec.cec_subscribe_signal(signal_id, callback, IntPtr.Zero);
        }

        /// <summary>
        /// Registers signal for signal_id
        /// </summary>
        /// <param name="signal_id">denotes signal number</param>
        /// <param name="callback">denotes cec signal callback function</param>
        /// <param name="userData">denotes user data</param>
        /// <returns>0 on success,</returns>
        public static int CecSubscribeSignal(int signal_id, cec_signal_handler_cb callback, IntPtr userData)
        {
            Log.Info("cs_cec", "CecSubscribeSignal Called!! " );
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // The caller owns this delegate. Marshalling it to native code does not keep it alive,
            // so the caller must hold a reference until CecUnsubscribeSignal has run for this
            // signal_id, or the garbage collector may reclaim it while native code still calls it.
            return Interop.Hdmicec.cec_subscribe_signal(signal_id, callback, userData);
        }

        /// <summary>
        /// Registers signal for a cec_signal_e value
        /// </summary>
        public static int CecSubscribeSignal(uint signal_id, cec_signal_handler_cb callback, IntPtr userData)
        {
            return CecSubscribeSignal((int)signal_id, callback, userData);
        }

        /// <summary>
        /// Unregisters signal for a cec_signal_e value
        /// </summary>
        public static int CecUnsubscribeSignal(uint signal_id)
        {
            return CecUnsubscribeSignal((int)signal_id);
        }

        /// <summary>
        /// Unregisters signal for signal_id
        /// </summary>
        /// <param name="signal_id">denotes signal number</param>
        /// <returns>0 on success, </returns>
        public static int CecUnsubscribeSignal(int signal_id)
        {
            Log.Info("cs_cec", "CecUnsubscribeSignal Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Removes the native subscription for signal_id only. After this returns, a delegate
            // passed for that signal may be released by the caller.
            return Interop.Hdmicec.cec_unsubscribe_signal(signal_id);
        }

        /// <summary>
        /// Initialises proxy
        /// </summary>
        public static void CecInitProxy()
        {
            Log.Info("cs_cec", "CecInitProxy Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // There is no return value, so a native failure here cannot be observed from this
            // wrapper.
            Interop.Hdmicec.cec_init_proxy();
        }

        /// <summary>
        /// Closes proxy
        /// </summary>
        public static void CecCloseProxy()
        {
            Log.Info("cs_cec", "CecCloseProxy Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Closes the proxy opened by CecInitProxy. The two calls are meant to be used as a
            // pair.
            Interop.Hdmicec.cec_close_proxy();
        }


        /// <summary>
        /// Checks whether status is in allowed status list or not
        /// </summary>
        /// <param name="status">denotes status</param>
        /// <returns>the bool value of Hdmicec.cec_check_status()</returns>
        public static int CecCheckStatus(int status)
        {
            Log.Info("cs_cec", "CecCheckStatus Called!!!, status:" + status);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Passes the status through. Despite the summary, the result is an int, not a bool.
            return Interop.Hdmicec.cec_check_status(status);
        }

        /// <summary>
        /// Sends key to hdmi cec
        /// </summary>
        /// <param name="key">denotes key number, refer sender.h in package CEC Framework</param>
        /// <returns>0 on success, </returns>
        public static int CecSendKeyToHDMICEC(int key)
        {
            Log.Info("cs_cec", "CecSendKeyToHDMICEC Called!!!, key: " + key);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // This press should be followed by CecReleaseKeyToHDMICEC with the same key value, so
            // the remote key is not left held down.
            return Interop.Hdmicec.cec_send_key_to_hdmicec(key);
        }

        /// <summary>
        /// Releases key to hdmi cec
        /// </summary>
        /// <param name="key">denotes key number, refer sender.h in package CEC Framework</param>
        /// <returns>0 on success, </returns>
        public static int CecReleaseKeyToHDMICEC(int key)
        {
            Log.Info("cs_cec", "CecReleaseKeyToHDMICEC Called!!!, key : " + key);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Ends the press begun by CecSendKeyToHDMICEC for the same key.
            return Interop.Hdmicec.cec_release_key_to_hdmicec(key);
        }

        /// <summary>
        /// Checks remocon key is valid or not
        /// </summary>
        /// <param name="key_name">denotes remocon key name</param>
        /// <returns>0 on success, </returns>
        public static int CecCheckRemoconKey(IntPtr key_name)
        {
            // Marshal.PtrToStringAnsi reads key_name for this log line before the permission check
            // runs. The pointer must therefore address a null-terminated ANSI string on every
            // call, including calls that are then refused. An IntPtr.Zero pointer gives a null
            // string, which the concatenation turns into an empty suffix.
            Log.Info("cs_cec", "CecCheckRemoconKey Called!!!, key_name:" + Marshal.PtrToStringAnsi(key_name));
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // key_name is passed through as a raw pointer. The caller keeps ownership of the
            // memory, and it must remain valid for the duration of this call.
            return Interop.Hdmicec.cec_check_remocon_key(key_name);
        }

        /// <summary>
        /// Gets device number
        /// </summary>
        /// <param name="is_receiver_included">denotes whether to take receiver into considaretion or not</param>
        /// <param name="device_count">denotes total device number</param>
        public static int CecGetDeviceCount(int is_receiver_included, out int device_count )
        {
            Log.Info("cs_cec", "CecGetDeviceCount Called!!!, is_receiver_included" + is_receiver_included);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // device_count is written by the native call. Its meaning is valid only when the
            // returned status indicates success.
            return Interop.Hdmicec.cec_get_device_count(is_receiver_included, out device_count);
        }

        /// <summary>
        /// Gets device name
        /// </summary>
        /// <param name="device_index">denotes device index in mentioned list</param>
        /// <param name="device_name">denotes device name</param>
        /// <returns>0 on success, </returns>
        public static int CecGetDeviceName(int device_index, out string device_name)
        {
            Log.Info("cs_cec", "CecGetDeviceCount Called!!!, device_index:" + device_index);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
             
            // device_index is forwarded unchecked. The range accepted is decided by the native
            // layer, presumably 0 up to the count from CecGetDeviceCount minus one.
            return Interop.Hdmicec.cec_get_device_name(device_index, out device_name);
        }

        /// <summary>
        /// Gets device port number
        /// </summary>
        /// <param name="device_index">denotes device index in mentioned list</param>
        /// <param name="device_port_num">denotes port number to which device is connected</param>
        /// <returns>0 on success, </returns>
        public static int CecGetDevicePortNum(int device_index, out int device_port_num)
        {
            Log.Info("cs_cec", "CecGetDevicePortNum Called!!!, device_index:" + device_index);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // device_index is not range-checked here. A port number is meaningful only when the
            // returned status reports success.
            return Interop.Hdmicec.cec_get_device_port_num(device_index, out device_port_num);
        }

        /// <summary>
        /// Gets active root device name
        /// </summary>
        /// <param name="active_device_name">denotes active device name</param>
        /// <returns>0 on success, </returns>
        public static int CecGetActiveDeviceName(out string active_device_name)
        {
            Log.Info("cs_cec", "CecGetActiveDeviceName Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // The string is produced by the interop marshaller. It may be null or stale if the
            // returned status reports failure.
            return Interop.Hdmicec.cec_get_active_device_name(out active_device_name);
        }

        /// <summary>
        /// Gets device  name from its logical address
        /// </summary>
        /// <param name="logical_address">denotes device logical address</param>
        /// <param name="device_name">denotes device name</param>
        /// <returns>0 on success, </returns>
        public static int CecGetDeviceNameByLogicalAddress(int logical_address, out string device_name)
        {
            Log.Info("cs_cec", "CecGetDeviceNameByLogicalAddress Called!!!, logical_address:" + logical_address);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // logical_address is forwarded as is, with no range validation in this wrapper.
            return Interop.Hdmicec.cec_get_device_name_by_logical_address(logical_address, out device_name);
        }

        /// <summary>
        /// Gets device type
        /// </summary>
        /// <param name="device_index">denotes device_index in searched list</param>
        /// <param name="device_type">denotes device type</param>
        /// <returns>0 on success, </returns>
        public static int CecGetDeviceType(int device_index, out string device_type)
        {
            Log.Info("cs_cec", "CecGetDeviceType Called!!!, device_index:" + device_index);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // The type is returned as a string, not as an enum. Callers compare the text.
            return Interop.Hdmicec.cec_get_device_type(device_index, out device_type);
        }

        /// <summary>
        /// Checks whether device is of Tuner type or not
        /// </summary>
        /// <returns>the bool value of Hdmicec.cec_is_tuner_device()</returns>
        public static int CecIsTunerDevice()
        {
            Log.Info("cs_cec", "CecIsTunerDevice Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Despite the summary, the result is an int flag, not a bool.
            return Interop.Hdmicec.cec_is_tuner_device();
        }

        /// <summary>
        /// Checks whether the current device is Active device or not
        /// </summary>
        /// <param name="device_index">denotes the device index</param>
        /// <returns>0 on success, </returns>
        public static int CecIsActiveSource(int device_index)
        {
            Log.Info("cs_cec", "CecIsActiveSource Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // device_index is forwarded unchecked. The same index space as CecGetDeviceName
            // applies.
            return Interop.Hdmicec.cec_is_active_source(device_index);
        }

        /// <summary>
        /// Checks whether any device is an active source or not
        /// </summary>
        /// <returns>the bool value of Hdmicec.cec_has_active_source()</returns>
        public static int CecHasActiveSource()
        {
            Log.Info("cs_cec", "CecHasActiveSource Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Returns the native int flag unchanged.
            return Interop.Hdmicec.cec_has_active_source();
        }

        /// <summary>
        /// Set active source
        /// </summary>
        /// <returns>0 on success, </returns>
        public static int CecSetActiveSource()
        {
            Log.Info("cs_cec", "CecSetActiveSource Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // No arguments are passed, so the native layer decides which source becomes active.
            return Interop.Hdmicec.cec_set_active_source();
        }

        /// <summary>
        /// Checks whether only receiver is connected at the HDMI port or not
        /// </summary>
        /// <param name="hdmi_port">denotes the HDMI port number</param>
        /// <returns>0 on success, </returns>
        public static int CecIsOnlyReceiverConnected(int hdmi_port)
        {
            Log.Info("cs_cec", "CecIsOnlyReceiverConnected Called!!!, hdmi_port:" + hdmi_port);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // hdmi_port is forwarded unchecked.
            return Interop.Hdmicec.cec_is_only_receiver_connected(hdmi_port);
        }

        /// <summary>
        /// Checks whether reciver is available or not
        /// </summary>
        /// <returns>0 on success, </returns>
        public static int CecIsReceiverAvailable()
        {
            Log.Info("cs_cec", "CecIsReceiverAvailable Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            return Interop.Hdmicec.cec_is_receiver_available();
        }

        /// <summary>
        /// Toggles receiver status from on to off and vice versa
        /// </summary>
        /// <returns>0 on success, </returns>
        public static int CecToggleReceiver()
        {
            Log.Info("cs_cec", "CecToggleReceiver Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // The result depends on the receiver's current state, so two calls in a row undo each
            // other. Use CecSetReceiverOn or CecSetReceiverOff when the target state is known.
            return Interop.Hdmicec.cec_toggle_receiver();
        }

        /// <summary>
        /// Sets receiver status to on
        /// </summary>
        /// <returns>0 on success, </returns>
        public static int CecSetReceiverOn()
        {
            Log.Info("cs_cec", "CecSetReceiverOn Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            return Interop.Hdmicec.cec_set_receiver_on();
        }

        /// <summary>
        /// Sets receiver status to off
        /// </summary>
        /// <returns>0 on success, </returns>
        public static int CecSetReceiverOff()
        {
            Log.Info("cs_cec", "CecSetReceiverOff Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            return Interop.Hdmicec.cec_set_receiver_off();
        }

        /// <summary>
        /// Starts device searching
        /// </summary>
        /// <returns>0 on success, </returns>
        public static int CecStartDeviceSearching()
        {
            Log.Info("cs_cec", "CecStartDeviceSearching Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Search results are read later through the device getters. Pair this call with
            // CecStopDeviceSearching.
            return Interop.Hdmicec.cec_start_device_searching();
        }

        /// <summary>
        /// Stops device searching
        /// </summary>
        /// <returns>0 on success, </returns>
        public static int CecStopDeviceSearching()
        {
            Log.Info("cs_cec", "CecStopDeviceSearching Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Ends a search begun by CecStartDeviceSearching.
            return Interop.Hdmicec.cec_stop_device_searching();
        }

        /// <summary>
        /// Checks support from the receiver for  the volume control
        /// </summary>
        /// <returns>1 if volume control is supported by the receiver or 0 otherwise, </returns>
        public static int CecIsVolumeControlEnable()
        {
            Log.Info("cs_cec", "CecIsVolumeControlEnable Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Per the summary, the result is 1 if the receiver supports volume control and 0
            // otherwise.
            return Interop.Hdmicec.cec_is_volume_control_enable();
        }

        /// <summary>
        /// sends routing change event to all devices including receiver
        /// </summary>
        /// <param name="from_source"> denotes the source HDMI port number</param>
        /// <param name="to_source">denotes HDMI port number</param>
        /// <returns>1 for success, 0 for failure, </returns>
        public static int CecSendRoutingChange(int from_source, int to_source)
        {
            Log.Info("cs_cec", "CecSendRoutingChange Called!!!, from_source:" + from_source + " to_source:" + to_source);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Per the summary, the result convention here is 1 for success and 0 for failure,
            // which is the opposite of most members that return 0 on success. Callers must not
            // test this result as if 0 meant success.
            return Interop.Hdmicec.cec_send_routing_change(from_source, to_source);
        }

        /// <summary>
        /// Checks whether hdmi-cec is on or off
        /// </summary>
        /// <returns>the return value of Hdmicec.cec_is_enable()</returns>
        public static int CecIsEnable()
        {
            Log.Info("cs_cec", "CecIsEnable Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Returns the native link state unchanged.
            return Interop.Hdmicec.cec_is_enable();
        }

        /// <summary>
        /// Sets hdmi-cec status to on or off
        /// </summary>
        /// <param name="is_enable">denotes enable of hdmi-cec</param>
        /// <returns>0 on success and -1 for all other cases, </returns>
        public static int CecSetEnable(int is_enable)
        {
            Log.Info("cs_cec", "CecSetEnable Called with param is_enable: " + is_enable);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Only 0 and 1 reach the native layer. Any other value, such as 2 or -1, throws
            // ArgumentException here instead of returning -1. The permission check above runs
            // first, so an unpermitted caller with a bad value gets UnauthorizedAccessException,
            // not ArgumentException.
            if (is_enable != 0 && is_enable != 1)
            {
                Log.Info("cs_cec", "wrong parameter!!! is_enable: " + is_enable);
                throw new ArgumentException("Wrong parameter passed");
            }

            // At this point is_enable is guaranteed to be 0 or 1.
            return Interop.Hdmicec.cec_set_enable(is_enable);
        }

        /// <summary>
        /// checks whether an active HDMI link exists or not
        /// </summary>
        /// <returns>the return value of Hdmicec.cec_determine()</returns>
        public static int CecDetermine()
        {
            Log.Info("cs_cec", "CecDetermine Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Returns the native result unchanged.
            return Interop.Hdmicec.cec_determine();
        }

        /// <summary>
        /// Gets receiver power status
        /// </summary>
        /// <returns>receiver power status as defined in hdmicec-setting (hdmicec_receiver_power_status_e).</returns>
        public static int CecGetReceiverPowerStatus()
        {
            Log.Info("cs_cec", "CecGetReceiverPowerStatus Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // The value uses the receiver power status codes of the native settings layer and is
            // not mapped into a .NET enum.
            return Interop.Hdmicec.cec_get_receiver_power_status();
        }

        /// <summary>
        /// Sets sound mode
        /// </summary>
        /// <param name="mode">denotes sound mode to be set</param>  
        /// <returns>0 on success, </returns>
        public static int CecSetSoundMode(int mode)
        {
            Log.Info("cs_cec", "CecSetSoundMode Called!!!, mode:" + mode);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // mode is forwarded unchecked. The valid values are those defined by the native layer.
            return Interop.Hdmicec.cec_set_sound_mode(mode);
        }

        /// <summary>
        /// Checks whether receiver is same vendor as tv or not
        /// </summary>
        /// <returns>1 for yes  and 0 for no, </returns> 
        public static int CecIsReceiverSameVender()
        {
            Log.Info("cs_cec", "CecIsReceiverSameVender Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Per the summary, the result is 1 for yes and 0 for no.
            return Interop.Hdmicec.cec_is_receiver_same_vender();
        }

        /// <summary>
        ///  Sets receiver power on/off
        /// </summary>        
        /// <param name="onoff">denotes on/off values</param> 
        /// <returns>0 on success, </returns>
        public static int CecSetReceiverPowerOnoff(int onoff)
        {
            Log.Info("cs_cec", "CecSetReceiverPowerOnoff Called!!!, onoff:" + onoff);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // onoff is not limited to 0 or 1 here, unlike CecSetEnable. Any int reaches the native
            // layer.
            return Interop.Hdmicec.cec_set_receiver_power_onoff(onoff);
        }

        /// <summary>
        ///  Starts factory test
        /// </summary>        
        /// <returns>0 on success, </returns> 
        public static int CecFactoryTestStart()
        {
            Log.Info("cs_cec", "CecFactoryTestStart Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Starts a factory test through the native layer. The call is guarded by the same
            // permission check as the user-facing calls.
            return Interop.Hdmicec.cec_factory_test_start();
        }

        /// <summary>
        ///  Checks whether the device is tunner device or not
        /// </summary>        
        /// <returns>0 on success, </returns>
        public static int CecHasTuner()
        {
            Log.Info("cs_cec", "CecHasTuner Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Returns the native result unchanged.
            return Interop.Hdmicec.cec_has_tuner();
        }

        /// <summary>
        ///  Gets Tuner Device Port
        /// </summary>                
        /// <returns>0 on success, </returns> 
        public static int CecGetTunerDevicePort()
        {
            Log.Info("cs_cec", "CecGetTunerDevicePort Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Per the summary, the return value carries the port result directly, with no separate
            // out parameter.
            return Interop.Hdmicec.cec_get_tuner_device_port();
        }

        /// <summary>
        ///  Sends receiver options data
        /// </summary>
        /// <param name="param1">denotes option 1 in state</param>
        /// <param name="param2">denotes option 2 in state</param>
        /// <param name="param3">denotes option 3 in state</param>
        /// <param name="param4">denotes option 4 in state</param>
        /// <param name="param5">denotes option 5 in state</param>
        /// <param name="size">denotes byte length of options data</param>                
        /// <returns>0 on success, </returns>
        public static int CecSendReceiverOptionData(int param1, int param2, int param3, int param4, int param5, int size)
        {
            // The log line prints param4 and param5 with no colon separator, so a value such as
            // param4 = 7 appears as "param47".
            Log.Info("cs_cec", "CecSendReceiverOptionData Called!!!,  param1:" + param1 + " param2:" + param2 + " param3:" + param3 + " param4" + param4 + " param5" + param5 + " size:" + size);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // size is the byte length of the option data, forwarded as given. It is not derived
            // from param1 to param5 and is not checked against them.
            return Interop.Hdmicec.cec_send_receiver_option_data(param1, param2, param3, param4, param5, size);
        }

        /// <summary>
        ///  Gets device name, logical address, vendor id of the connected HDMI port
        /// </summary>
        /// <param name="hdmi_port">denotes the HDMI port number</param>
        /// <param name="device_name">denotes device name</param>
        /// <param name="logical_address">denotes logical address</param> 
        /// <param name="vendor_para">denotes vendor id in integer</param>                       
        /// <returns>0 on success, </returns>  
        public static int CecGetDeviceInfoByHDMIPort(int hdmi_port, out string device_name, out int logical_address, out int vendor_para)
        {
            Log.Info("cs_cec", "CecGetDeviceInfoByHDMIPort Called!!!, hdmi_port:" + hdmi_port);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // All three out values come from one native call. They should be read together, and
            // only when the returned status reports success.
            return Interop.Hdmicec.cec_get_device_info_by_hdmi_port(hdmi_port, out device_name, out logical_address, out vendor_para);
        }

        /// <summary>
        ///  Sends an OSD name to the specified logical address
        /// </summary>                     
        /// <returns>0 on success, </returns>
        public static int CecGiveOsdName()
        {
            Log.Info("cs_cec", "CecGiveOsdName Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Takes no arguments, so the target address is chosen by the native layer.
            return Interop.Hdmicec.cec_give_osd_name();
        }

        /// <summary>
        ///  Sends a "Give device power status" message to the specific HDMI device's logical address connected 
        ///  to a HDMI port and gets a reply from the device
        /// </summary>
        /// <param name="hdmi_port">denotes the HDMI port</param>
        /// <returns>0 on success, </returns>
        public static int CecGetDevicePowerStatusByHdmiPort(int hdmi_port)
        {
            Log.Info("cs_cec", "CecGetDevicePowerStatusByHdmiPort Called!!!, hdmi_port: " + hdmi_port);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // The reply from the device is handled by the native layer. This wrapper returns only
            // the call status.
            return Interop.Hdmicec.cec_get_device_power_status_by_hdmi_port(hdmi_port);
        }

        /// <summary>
        ///  Sends a message to a specific HDMI device connected by broadcast to turn
        ///  the device into the active logical device of the network
        /// </summary>
        /// <param name="hdmi_port">denotes the HDMI port</param>   
        /// <returns>0 on success, </returns>
        public static int CecSetDeviceStreamPathByHdmiPort(int hdmi_port)
        {
            Log.Info("cs_cec", "CecSetDeviceStreamPathByHdmiPort Called!!!, hdmi_port:" + hdmi_port);
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // hdmi_port is forwarded unchecked. The native layer broadcasts the stream path for
            // the device on that port.
            return Interop.Hdmicec.cec_set_device_stream_path_by_hdmi_port(hdmi_port);
        }

        /// <summary>
        ///  Gets receiver's model name and icon path
        /// </summary>
        /// <param name="model_name">denotes receiver's model name</param>
        /// <param name="icon_path">denotes receiver's icon path</param>   
        /// <returns>0 on success, </returns>
        public static int CecGetReceiverInfoData(out string model_name, out string icon_path)
        {
            Log.Info("cs_cec", "CecGetReceiverInfoData Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // Both strings are filled by a single native call.
            return Interop.Hdmicec.cec_get_receiver_info_data(out model_name, out icon_path);
        }

        /// <summary>
        ///  Set receiver on by vs-id in MultiView
        /// </summary>
        /// <param name="vsId">denotes vs-id</param>
        /// <returns>0 on success, </returns>
        public static int CecSetReceiverOnInMultiView(string vsId)
        {
            Log.Info("cs_cec", "CecSetReceiverOnInMultiView Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // vsId is marshalled as a string and passed unchanged, with no null check in this
            // wrapper.
            return Interop.Hdmicec.cec_set_receiver_on_in_multi_view(vsId);
        }

        /// <summary>
        ///  Set receiver off by vsId in multiview
        /// </summary>
        /// <param name="vsId"> denotes vs-id</param>
        /// <returns>0 on success, </returns>
        public static int CecSetReceiverOffInMultiView(string vsId)
        {
            Log.Info("cs_cec", "CecSetReceiverOffInMultiView Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // vsId is passed unchanged, with no null check in this wrapper.
            return Interop.Hdmicec.cec_set_receiver_off_in_multi_view(vsId);
        }

        /// <summary>
        ///  Checks receiver availability in multiview
        /// </summary> 
        /// <returns>always -1</returns>
        public static int CecCheckReceiverAvailabilityInMultiView()
        {
            Log.Info("cs_cec", "CecCheckReceiverAvailabilityInMultiView Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // This overload never calls native code. After the permission check, it always returns
            // -1.
            return -1;
        }

        /// <summary>
        ///  Checks receiver availability by vsId in multiview
        /// </summary> 
        /// <param name="vsId">denotes the vs-id</param>
        /// <returns>0 on success, </returns>
        public static int CecCheckReceiverAvailabilityInMultiView(string vsId)
        {
            Log.Info("cs_cec", "CecCheckReceiverAvailabilityInMultiView Called!!!");
            if (HdmicecPrivilegeCheckUtil.IsAllowedStatic() == false)
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }

            // This overload with vsId is the one that reaches the native multiview availability
            // check.
            return Interop.Hdmicec.cec_check_receiver_availability_in_multiview(vsId);
        }
    }
}
