using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Application
{
    using static Interop.AppWindowExtension;

    /// <summary>
    /// Event Args for WindowAppeared event.
    /// </summary>
    public class AppWindowEventArgs
    {
        /// <summary>
        /// Only native callbacks create these, so the constructor is internal.
        /// </summary>
        internal AppWindowEventArgs(string eventName, string applicationId, int windowId, int processId)
        {
            EventName = eventName;
            ApplicationId = applicationId;
            WindowId = windowId;
            ProcessId = processId;
        }

        /// <summary>
        /// The event type
        /// </summary>
        public string EventName { get; internal set; }

        /// <summary>
        /// The application identifier
        /// </summary>
        public string ApplicationId { get; internal set; }

        /// <summary>
        /// The window id
        /// </summary>
        public int WindowId { get; internal set; }

        /// <summary>
        /// The process id
        /// </summary>
        public int ProcessId { get; internal set; }
    }

    /// <summary>
    /// Class to listen window events from AppManager
    /// </summary>
    public static class AppWindowExtension
    {
        /// <summary>
        /// The registered delegate is kept here; a non-null value means the native event is
        /// registered.
        /// </summary>
        private static AulWindowEventCallback _eventCallback;
        private static EventHandler<AppWindowEventArgs> _eventHandler;
        private static readonly object _eventLock = new object();

        /// <summary>
        /// Constructor.
        /// This performs privilege check.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Privilege is needed : http://tizen.org/privilege/internal/default/platform</exception>
        /// <since_tizen>6</since_tizen>
        static AppWindowExtension()
        {
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.PLATFORM_PRIVILEGE);
        }

        /// <summary>
        /// The event to detect that any application has window posted.
        /// </summary>
        /// <since_tizen>6</since_tizen>
        public static event EventHandler<AppWindowEventArgs> WindowAppeared
        {
            add
            {
                lock (_eventLock)
                {
                    // Registration is keyed on the callback, not the handler; a failed
                    // registration clears the callback so a later add registers again.
                    if (_eventCallback == null)
                    {
                        RegisterWindowEvent();
                    }
                    _eventHandler += value;
                }
            }
            remove
            {
                lock (_eventLock)
                {
                    _eventHandler -= value;
                    // Native deregistration happens only when no handlers remain and a
                    // registration exists.
                    if (_eventHandler == null && _eventCallback != null)
                    {
                        DeregisterWindowEvent();
                    }
                }
            }
        }

        private static void RegisterWindowEvent()
        {
            _eventCallback = (eventName, applicationId, windowId, processId, userData) =>
            {
                // Dispatch takes the same lock as add and remove so the handler list is not
                // changed mid-invoke.
                lock (_eventLock)
                {
                    _eventHandler?.Invoke(null, new AppWindowEventArgs(eventName, applicationId, windowId, processId));
                }
            };

            var ret = AulWindowRegisterEvent(_eventCallback, IntPtr.Zero);
            if (ret != ErrorCode.None)
                _eventCallback = null;
            // Native error codes map to matching .NET exceptions; any other non-success becomes
            // InvalidOperationException.
            if (ret == ErrorCode.InvalidParameter)
                throw new ArgumentException("Invalid parameter");
            if (ret == ErrorCode.IoError)
                throw new System.IO.IOException("IO error");
            if (ret == ErrorCode.OutOfMemory)
                throw new OutOfMemoryException("Out of memory");
            if (ret != ErrorCode.None)
                throw new InvalidOperationException("Failed to register window event");
        }

        private static void DeregisterWindowEvent()
        {
            AulWindowDeregisterEvent();
            _eventCallback = null;
        }
    }
}
