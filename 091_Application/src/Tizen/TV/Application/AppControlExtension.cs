using System;
using System.Collections.Generic;

using Log = Tizen.Log;

namespace Tizen.TV.Application
{
    using AppControlReplyCallback = Tizen.Applications.AppControlReplyCallback;
    using AppControl = Tizen.Applications.AppControl;
    using AppControlHandle = Tizen.Applications.SafeAppControlHandle;
    using static Interop.AppControlExtension;
    /// <summary>
    /// Class to launch the application with virtual geometry
    /// </summary>
    public static class AppControlExtension
    {
        /// <summary>
        /// Guards the handler dictionary and the native registration for each callback type
        /// together.
        /// </summary>
        private static readonly object thisLock = new object();

        /// <summary>
        /// One entry per callback type; an entry exists exactly while a native callback is
        /// registered for that type.
        /// </summary>
        private static Dictionary<VirtualGeometryRequestedCallbackType,
            EventHandler<VirtualGeometryRequestedEventArgs>> virtualGeometryRequestedHandlers
                = new Dictionary<VirtualGeometryRequestedCallbackType,
                    EventHandler<VirtualGeometryRequestedEventArgs>>();

        /// <summary>
        /// Sets the virtual geometry.
        /// </summary>
        /// <param name="applicationId">The application identifier.</param>
        /// <param name="x">The virtual X-axis coordinate of launch request.</param>
        /// <param name="y">The virtual Y-axis coordinate of launch request.</param>
        /// <param name="w">The virtual width of the window where the application is launched.</param>
        /// <param name="h">The virtual height of the window where the application is launched.</param>
        /// <exception cref="ArgumentNullException"><paramref name="applicationId"/> is null.</exception>
        /// <exception cref="InvalidOperationException">
        /// Failed to set the virtual geometry.
        /// </exception>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
        public static void SetVirtualGeometry(string applicationId, int x, int y, int w, int h)
        {
            // The launch privilege is checked on every call, unlike the platform privilege, which
            // is checked once in other classes.
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.APP_LAUNCH_PRIVILEGE);
            // Empty ids are rejected too but reported as ArgumentNullException.
            if (string.IsNullOrEmpty(applicationId))
            {
                throw new ArgumentNullException(nameof(applicationId));
            }
            int ret = Interop.AppControlExtension.SetVirtualGeometry(applicationId, x, y, w, h);
            if (ret < 0)
            {
                throw new InvalidOperationException("failed to set Virtual geometry of " + applicationId);
            }
        }

        /// <summary>
        /// Unsets the virtual geometry.
        /// </summary>
        /// <param name="applicationId">The application identifier.</param>
        /// <exception cref="ArgumentNullException"><paramref name="applicationId"/> is null.</exception>
        /// <exception cref="InvalidOperationException">
        /// Failed to set the virtual geometry.
        /// </exception>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
        public static void UnsetVirtualGeometry(string applicationId)
        {
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.APP_LAUNCH_PRIVILEGE);
            if (string.IsNullOrEmpty(applicationId))
            {
                throw new ArgumentNullException(nameof(applicationId));
            }
            int ret = Interop.AppControlExtension.UnsetVirtualGeometry(applicationId);
            if (ret < 0)
            {
                throw new InvalidOperationException("failed to unset Virtual geometry of " + applicationId);
            }
        }

        /// <summary>
        /// A single static native delegate is reused across registrations so it remains reachable
        /// for as long as native code may call it.
        /// </summary>
        private static ReplyCallback replyNativeCallback = (IntPtr launchHandle, IntPtr replyHandle, int result, IntPtr userData) =>
        {
            if (appControlReplyCallback != null)
            {
                AppControlHandle lHandle;
                // Both native handles are cloned so the managed AppControl objects own copies
                // rather than the handles native code passes in.
                CloneAppControl(out lHandle, launchHandle);

                AppControlHandle rHandle;
                CloneAppControl(out rHandle, replyHandle);

                appControlReplyCallback(new AppControl(lHandle), new AppControl(rHandle),
                    (Tizen.Applications.AppControlReplyResult)result);
            }
        };
        private static AppControlReplyCallback appControlReplyCallback;
        /// <summary>
        /// Registers the virtual geometry result callback.
        /// </summary>
        /// <param name="callback">The event handler.</param>
        /// <exception cref="InvalidOperationException">
        /// Failed to register Virtual geometry result callback.
        /// </exception>
        public static void RegisterVirtualGeometryResultCallback(AppControlReplyCallback callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            // Only one result callback is kept; registering again replaces the previous one. It is
            // stored before the native registration, so it stays set even if that registration
            // fails.
            appControlReplyCallback = callback;
            int ret = RegisterVirtualGeometryResultCb(replyNativeCallback, IntPtr.Zero);
            if (ret < 0)
            {
                throw new InvalidOperationException("failed to register Virtual geometry result callback");
            }
        }

        /// <summary>
        /// Deregisters the virtual geometry result callback.
        /// </summary>
        public static void DeregisterVirtualGeometryResultCallback()
        {
            DeregisterVirtualGeometryResultCb();
        }

        /// <summary>
        /// Adds a callback that will be called when the "Virtual geometry set" request received to AppFW
        /// before setting the virtual geometry value
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<VirtualGeometryRequestedEventArgs>
            VirtualGeometryRequestedSetPre
        {
            add
            {
                AddVirtualGeometryRequestedEventHandler(VirtualGeometryRequestedCallbackType.SetPre,
                    value);
            }
            remove
            {
                RemoveVirtualGeometryRequestedEventHandler(VirtualGeometryRequestedCallbackType.SetPre,
                    value);
            }
        }

        /// <summary>
        /// Adds a callback that will be called when the "Virtual geometry set" request received to AppFW
        /// after setting the virtual geometry value
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<VirtualGeometryRequestedEventArgs>
            VirtualGeometryRequestedSetPost
        {
            add
            {
                AddVirtualGeometryRequestedEventHandler(VirtualGeometryRequestedCallbackType.SetPost,
                    value);
            }
            remove
            {
                RemoveVirtualGeometryRequestedEventHandler(VirtualGeometryRequestedCallbackType.SetPost,
                    value);
            }
        }

        /// <summary>
        /// Adds a callback that will be called when the "Virtual geometry unset" request received to AppFW
        /// before unsetting the virtual geometry value
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<VirtualGeometryRequestedEventArgs>
            VirtualGeometryRequestedUnsetPre
        {
            add
            {
                AddVirtualGeometryRequestedEventHandler(VirtualGeometryRequestedCallbackType.UnsetPre,
                    value);
            }
            remove
            {
                RemoveVirtualGeometryRequestedEventHandler(VirtualGeometryRequestedCallbackType.UnsetPre,
                    value);
            }
        }

        /// <summary>
        /// Adds a callback that will be called when the "Virtual geometry unset" request received to AppFW
        /// after unsetting the virtual geometry value
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<VirtualGeometryRequestedEventArgs>
            VirtualGeometryRequestedUnsetPost
        {
            add
            {
                AddVirtualGeometryRequestedEventHandler(VirtualGeometryRequestedCallbackType.UnsetPost,
                    value);
            }
            remove
            {
                RemoveVirtualGeometryRequestedEventHandler(VirtualGeometryRequestedCallbackType.UnsetPost,
                    value);
            }
        }

        /// <summary>
        /// One static method serves all four callback types; the integer type selects which handler
        /// chain runs.
        /// </summary>
        static void VirtualGeometryRequested(int callbackType, string applicationId,
            int x, int y, int w, int h, IntPtr userData)
        {
            lock (thisLock)
            {
                VirtualGeometryRequestedEventArgs args = new VirtualGeometryRequestedEventArgs(
                    (VirtualGeometryRequestedCallbackType)callbackType, applicationId, x, y, w, h);

                // Lock is held during dispatch. The indexer throws KeyNotFoundException if a
                // native call arrives for a type with no entry.
                virtualGeometryRequestedHandlers[(VirtualGeometryRequestedCallbackType)callbackType]?.
                    Invoke(null, args);
            }
        }

        // One delegate, kept for as long as native code may call it and handed again to deregister.
        private static readonly VirtualGeometryRequestedCallback virtualGeometryRequestedCallback = VirtualGeometryRequested;

        static void RegisterVirtualGeometryRequestedCallback(
            VirtualGeometryRequestedCallbackType callbackType)
        {
            RegisterVirtualGeometryRequestedCb((int)callbackType, virtualGeometryRequestedCallback,
                IntPtr.Zero);
        }

        static void DeregisterVirtualGeometryRequestedCallback(
            VirtualGeometryRequestedCallbackType callbackType)
        {
            DeregisterVirtualGeometryRequestedCb((int)callbackType, virtualGeometryRequestedCallback);
        }

        /// <summary>
        /// The first handler for a type registers the native callback before it is stored; later
        /// handlers are only combined.
        /// </summary>
        private static void AddVirtualGeometryRequestedEventHandler(
            VirtualGeometryRequestedCallbackType cbType,
            EventHandler<VirtualGeometryRequestedEventArgs> handler)
        {
            lock (thisLock)
            {
                if (!virtualGeometryRequestedHandlers.ContainsKey(cbType))
                {
                    RegisterVirtualGeometryRequestedCallback(cbType);
                    virtualGeometryRequestedHandlers.Add(cbType, handler);
                }
                else
                {
                    virtualGeometryRequestedHandlers[cbType] += handler;
                }
            }
        }

        private static void RemoveVirtualGeometryRequestedEventHandler(
            VirtualGeometryRequestedCallbackType cbType,
            EventHandler<VirtualGeometryRequestedEventArgs> handler)
        {
            lock (thisLock)
            {
                // Removing an unknown type or handler does nothing; when the chain becomes empty,
                // the entry and the native registration are both dropped so they stay in step.
                if (virtualGeometryRequestedHandlers.TryGetValue(cbType, out EventHandler<VirtualGeometryRequestedEventArgs> handlers))
                {
                    handlers -= handler;
                    if (handlers == null)
                    {
                        virtualGeometryRequestedHandlers.Remove(cbType);
                        DeregisterVirtualGeometryRequestedCallback(cbType);
                    }
                    else
                    {
                        virtualGeometryRequestedHandlers[cbType] = handlers;
                    }
                }
            }
        }
    }
}
