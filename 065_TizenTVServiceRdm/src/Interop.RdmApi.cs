using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Service.Rdm
{
    /// <summary>
    /// Raw P/Invoke declarations. Every entry returns a pointer-sized integer that Rdm narrows to
    /// ErrorCode.
    /// </summary>
    internal static class Interop
    {
        /// <summary>
        /// The parameter types here must match the native signatures exactly, because a width
        /// mismatch corrupts the arguments on the call stack.
        /// </summary>
        internal static class RdmApi
        {
            /// <summary>
            /// An absolute path, so the library is loaded from this exact location and not found
            /// through a search path.
            /// </summary>
            private const string LibPath = "/usr/lib/libcapi-register-device.so";

            #region Initialization
            /// <summary>
            /// Initializes the RDM framework. This API should be called before calling other APIs.
            /// Must be called from the main thread. Initialize and Finalize API should be called in pair.
            /// </summary>         
            /// <returns> The operation result.
            /// <list type ="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// </list>
            /// </returns>
            /// <example  code-lang = "c">
            /// rdm_init();
            /// </example>
            /// <seealso cref="rdm_deinit"/>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_init")]
            internal static extern nint rdm_init();
            /// <summary>
            /// Finalizes the RDM framework.
            /// </summary>
            /// <returns> The operation result.
            /// <list type="number"> 
            /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item>
            /// RDM_ERROR_ERROR : Some unspecified error occurred.
            /// </item>
            /// <item>
            /// RDM_ERROR_INPROGRESS : Operation is in progress.
            /// </item>
            /// <item>
            /// RDM_ERROR_NOT_INITIALIZED : Not initialized.
            /// </item>
            /// <item>
            /// RDM_ERROR_INVALID_PARAMETER : Invalid parameter.
            /// </item>
            /// </list>
            /// </returns>
            /// <example  code-lang = "c">
            /// rdm_deinit();
            /// </example>
            /// <seealso cref="rdm_init"/>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_deinit")]
            internal static extern nint rdm_deinit();
            #endregion
            #region Status
            /// <summary>
            /// Gets status for a Device
            /// </summary>
            /// <param name="pMacAddress">Mac address.</param>
            /// <param name="eTechInd">technology indicator.</param>
            /// <param name="pStatus">Pointer of device status.</param>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter. </item>
            /// <item>RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
            /// <item>RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
            /// </list>
            /// </returns>
            /// <seealso cref="rdm_set_status"/>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_get_status")]
            internal static extern nint rdm_get_status(string pMacAddress, Rdm.TechIndicator eTechInd, out nint pStatus);
            #endregion
            #region get device
            /// <summary>
            /// Gets the Device structure for device information data
            /// </summary>
            /// <param name="pMacAddress">Mac address.</param>
            /// <param name="eTechInd">technology indicator.</param>
            /// <param name="pRdmDevice">the pointer of RDM Device</param>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter. </item>
            /// <item>RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
            /// <item>RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
            /// </list>
            /// </returns>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_get_device")]
            internal static extern nint rdm_get_device(string pMacAddress, Rdm.TechIndicator eTechInd, nint pRdmDevice);
            #endregion
            #region set status
            /// <summary>
            /// Sets status for a Device
            /// </summary>
            /// <param name="pMacAddress">Mac address.</param>
            /// <param name="eTechInd">technology indicator.</param>
            /// <param name="eStatus">status of device</param>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// <item>RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
            /// <item>RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
            /// </list>
            /// </returns>
            /// <seealso cref="rdm_get_status"/>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_set_status")]
            internal static extern nint rdm_set_status(string pMacAddress, Rdm.TechIndicator eTechInd, Rdm.StatusCode eStatus);
            #endregion
            #region RDMStatusCallback
            /// <summary>
            /// A callback for deliverting events to event listener.
            /// </summary>
            /// <param name="userData">A user data</param>
            /// <param name="jsonDevice">A devices list in JSON</param>
            public delegate void RDMStatusCB_fn(nint userData, string jsonDevice);
            /// <summary>
            /// Registers a callback to receive status notification
            /// </summary>
            /// <param name="fn">callback</param>
            /// <param name="userdata">userData</param>
            /// <param name="handle">handler by Generic Radio Interface Manager (GRIM)</param>
            /// <returns> The operation result.
            /// <list type ="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// </list>
            /// </returns>
            /// <seealso cref="rdm_callback_deregister2"/>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_callback_register2")]
            internal static extern nint rdm_callback_register2(Rdm.RDMStatusCB fn, nint userdata, out nint handle);
            /// <summary>
            /// Deregisters a callback of status notification
            /// </summary>
            /// <param name="handler"> an indentifier for symbol and status callback </param>
            /// <returns> The operation result.
            /// <list type ="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// </list>
            /// </returns>
            /// <seealso cref="rdm_callback_register2"/>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_callback_deregister2")]
            internal static extern nint rdm_callback_deregister2(int handler);
            #endregion
            #region Mirroring-status
            /// <summary>
            /// Registers a mirroring status changed callback
            /// </summary>
            /// <param name="fn">callback</param>
            /// <param name="userdata">userData</param>
            /// <param name="pHandler">handler by Generic Radio Interface Manager (GRIM)</param>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter. </item>
            /// <item> RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
            /// </list>
            /// </returns> 
            /// <seealso cref="rdm_mirroringStatusChanged_callback_deregister2"/>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_mirroringStatusChanged_callback_register2")]
            internal static extern nint rdm_mirroringStatusChanged_callback_register2(Rdm.RDMStatusCB fn, nint userdata, out nint pHandler);
            /// <summary>
            /// Deregisters a mirroring status changed callback
            /// </summary>
            /// <param name="handler"> an indentifier for symbol and status callback </param>
            /// <returns> The operation result.
            /// <list type ="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// </list>
            /// </returns>
            /// <seealso cref="rdm_mirroringStatusChanged_callback_register2"/>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_mirroringStatusChanged_callback_deregister2")]
            internal static extern nint rdm_mirroringStatusChanged_callback_deregister2(int handler);
            #endregion
            #region Remove
            /// <summary>
            /// Removes a specified device in device DB.
            /// The device is removed from GRadio Interface Manager (GRIM) as following technology. Bt/WiFi/WiFi-D.
            /// </summary>
            /// <param name="sMacAddress">Mac address.</param>
            /// <param name="eTechInd">technology indicator.</param>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// <item> RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
            /// <item> RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
            /// </list>
            /// </returns>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_remove_device")]
            internal static extern nint rdm_remove_device(string sMacAddress, Rdm.TechIndicator eTechInd);
            /// <summary>
            /// Removes all devices in device DB.
            /// The device is removed from GRadio Interface Manager (GRIM) as following technology. Bt/WiFi/WiFi-D.
            /// </summary>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// <item> RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
            /// <item> RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
            /// </list>
            /// </returns>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_remove_all")]
            internal static extern nint rdm_remove_all();
            #endregion
            #region RequestAccess
            /// <summary>
            /// Requests to allow a device by Pop-UP
            /// </summary>
            /// <param name="jsonDevice"> device list string in JSON format.</param>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// <item> RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
            /// <item> RDM_ERROR_DEVICE_IS_DENIED : Device is denied state.</item>
            /// <item> RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
            /// </list>
            /// </returns>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_request_access2")]
            internal static extern nint rdm_request_access2(string jsonDevice);
            /// <summary>
            /// Requests to allow a device by Pop-UP, even if it is already allowed
            /// UX always block and does not store request app info
            /// </summary>
            /// <param name="jsonDevice"> device list string in JSON format. </param>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// <item> RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
            /// <item> RDM_ERROR_DEVICE_IS_DENIED : Device is denied state.</item>
            /// <item> RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
            /// </list>
            /// </returns>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_request_access_show_ux_always2")]
            internal static extern nint rdm_request_access_show_ux_always2(string jsonDevice);
            /// <summary>
            /// Forces this device to be allowed
            /// </summary>
            /// <param name="jsonDevice"> device list string in JSON format.</param>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// <item> RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
            /// <item> RDM_ERROR_DEVICE_IS_DENIED : Device is denied state.</item>
            /// <item> RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
            /// </list>
            /// </returns>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_request_access_force2")]
            internal static extern nint rdm_request_access_force2(string jsonDevice);
            #endregion
            #region get list
            /// <summary>
            /// Gets the deviceList from the device DB This should be deallocated. 
            /// </summary>
            /// <param name="jsonDeviceList">format of jsonDeviceList </param>
            /// <param name="size">size of devicelist pointer</param>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// </list>
            /// </returns>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_get_list2")]
            internal static extern nint rdm_get_list2(out nint jsonDeviceList, out nint size);
            #endregion
            #region getdevice
            /// <summary>
            /// Gets the Device structure for device information data
            /// </summary>
            /// <param name="pMacAddress">Mac address.</param>
            /// <param name="eTechInd">technology indicator.</param>
            /// <param name="devInfo"> Pointer for device</param>
            /// <param name="size">size of pointer</param>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// <item> RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
            /// <item> RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
            /// </list>
            /// </returns>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_get_device2")]
            internal static extern nint rdm_get_device2(string pMacAddress, Rdm.TechIndicator eTechInd, out nint devInfo, out nint size);
            #endregion
            #region TV-initiated-mirroring
            /// <summary>
            /// Sets status for DeviceId to  TV init mirroring
            /// </summary>
            /// <param name="jsonDevice">device list string in JSON format.</param>
            /// <param name="tvInitMirroringStatus">TV init mirroring status</param>
            /// <returns> The operation result.
            /// <list type="number">
            /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
            /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
            /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
            /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
            /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
            /// </list>
            /// </returns>
            /// <seealso cref="rdm_request_access2"/>
            [DllImport(RdmApi.LibPath, EntryPoint = "rdm_set_tv_init_mirroring_status2")]
            internal static extern nint rdm_set_tv_init_mirroring_status2(string jsonDevice, Rdm.AppId tvInitMirroringStatus);
            #endregion
        }
    }
}
