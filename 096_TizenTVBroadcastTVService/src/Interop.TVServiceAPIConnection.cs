/*
 * Wraps one native IPC connection handle from the TV service library. The constructor creates the
 * handle from a signal interface name and object name, and every other method forwards that handle
 * to the matching native call and returns its result. Match rules are keyed by message type,
 * message id, profile and screen, and callbacks are registered per message type. The lock and the
 * callback dictionary are static, so all instances share them, and Destroy takes the same lock so
 * teardown does not interleave with callback registration.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService
{
    internal class TVServiceAPIConnection
    {
        /// <summary>
        /// Native connection pointer, set once in the constructor and reset to zero by Destroy;
        /// after that WaitForCreateInterface throws.
        /// </summary>
        private IntPtr handle;
        private String interfaceName;
        private String objectName;
        private bool setupWithMainLoop;

        [System.Runtime.InteropServices.DllImport("libtvs-api-lite.so", EntryPoint = "TCIPCConnection_Create")]
        static extern IntPtr TCIPCConnection_Create(String signalInterfaceName, String signalObjectName, bool setupWithMainLoop);

        [System.Runtime.InteropServices.DllImport("libtvs-api-lite.so", EntryPoint = "TCIPCConnection_Destroy")]
        static extern void TCIPCConnection_Destroy(IntPtr handle);

        [System.Runtime.InteropServices.DllImport("libtvs-api-lite.so", EntryPoint = "TCIPCConnection_AddMatchRule")]
        static extern bool TCIPCConnection_AddMatchRule(IntPtr handle, EIPCMessageType type, int messageId, Profile profileId, ushort screenId);

        [System.Runtime.InteropServices.DllImport("libtvs-api-lite.so", EntryPoint = "TCIPCConnection_RemoveMatchRule")]
        static extern bool TCIPCConnection_RemoveMatchRule(IntPtr handle, EIPCMessageType type, int messageId, Profile profileId, ushort screenId);

        [System.Runtime.InteropServices.DllImport("libtvs-api-lite.so", EntryPoint = "TCIPCConnection_Call")]
        static extern bool TCIPCConnection_Call(IntPtr handle, String interfaceName, Int16 functionCode, IntPtr inputDataHandle, IntPtr outputDataHandle);

        [System.Runtime.InteropServices.DllImport("libtvs-api-lite.so", EntryPoint = "TCIPCConnection_CallAsync")]
        static extern bool TCIPCConnection_CallAsync(IntPtr handle, String interfaceName, Int16 functionCode, IntPtr inputDataHandle);

        [System.Runtime.InteropServices.DllImport("libtvs-api-lite.so", EntryPoint = "TCIPCConnection_WaitForCreateInterface")]
        static extern bool TCIPCConnection_WaitForCreateInterface(IntPtr handle, String interfaceName);

        [System.Runtime.InteropServices.DllImport("libtvs-api-lite.so", EntryPoint = "TCPIConnection_SetCallbackFunction")]
        static extern void TCPIConnection_SetCallbackFunction(IntPtr handle, EIPCMessageType type, IPCCallbackFunction functionCB);

        [System.Runtime.InteropServices.DllImport("libtvs-api-lite.so", EntryPoint = "TCPIConnection_UnsetCallbackFunction")]
        static extern void TCPIConnection_UnsetCallbackFunction(IntPtr handle, EIPCMessageType type, IPCCallbackFunction functionCB);

        private static readonly object locker = new object();
        /// <summary>
        /// Holds one delegate per message type. Keeping the delegate referenced here keeps it
        /// reachable by the garbage collector while native code holds it as a function pointer. A
        /// second registration for the same type replaces the earlier entry.
        /// </summary>
        static private Dictionary<EIPCMessageType, IPCCallbackFunction> registeredCallbacks = new Dictionary<EIPCMessageType, IPCCallbackFunction>();

        public TVServiceAPIConnection(String interfaceName, String objectName, bool setupWithMainLoop)
        {
            this.interfaceName = interfaceName;
            this.objectName = objectName;
            this.setupWithMainLoop = setupWithMainLoop;
            handle = TCIPCConnection_Create(interfaceName, objectName, setupWithMainLoop);
        }

        /// <summary>
        /// A second call returns at once, because the first call has already set the handle to
        /// zero.
        /// </summary>
        public void Destroy()
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }
            lock (locker)
            {
                TCIPCConnection_Destroy(handle);
                handle = IntPtr.Zero;
            }
        }

        public bool AddMatchRule(EIPCMessageType type, int messageId, TVSHandle tvsHandle)
        {
            // The TVSHandle's subId fills the native screen id argument.
            return TCIPCConnection_AddMatchRule(handle, type, messageId, tvsHandle.profileId, tvsHandle.subId);
        }

        public bool RemoveMatchRule(EIPCMessageType type, int messageId, TVSHandle tvsHandle)
        {
            return TCIPCConnection_RemoveMatchRule(handle, type, messageId, tvsHandle.profileId, tvsHandle.subId);
        }

        public bool Call(String interfaceName, Int16 functionCode, MessageBuffer inputData, MessageBuffer outputData)
        {
            // Unlike CallAsync, this form also passes the native handle of an output buffer for
            // the reply.
            return TCIPCConnection_Call(handle, interfaceName, functionCode, inputData.Handle, outputData.Handle);
        }

        public bool CallAsync(String interfaceName, Int16 functionCode, MessageBuffer inputData)
        {
            return TCIPCConnection_CallAsync(handle, interfaceName, functionCode, inputData.Handle);
        }

        public bool WaitForCreateInterface(String interfaceName)
        {
            if (handle == IntPtr.Zero)
            {
                throw new Exception("TVServiceConnection's handle can not be null.");
            }
            return TCIPCConnection_WaitForCreateInterface(handle, interfaceName);
        }

        public void SetCallbackFunction(EIPCMessageType type, IPCCallbackFunction functionCB)
        {
            lock (locker)
            {
                // The dictionary is updated before the native registration, and both steps run
                // under the lock, so the delegate is already referenced when native code receives
                // it.
                registeredCallbacks[type] = functionCB;
                TCPIConnection_SetCallbackFunction(handle, type, functionCB);
            }
        }

        public void UnsetCallbackFunction(EIPCMessageType type, IPCCallbackFunction functionCB)
        {
            lock (locker)
            {
                // Removal is by type only, so whatever delegate is stored for this type is
                // dropped, while the delegate passed in goes to the native unset call. A missing
                // key is ignored without throwing.
                registeredCallbacks.Remove(type);
                TCPIConnection_UnsetCallbackFunction(handle, type, functionCB);
            }
        }
    }
}
