namespace Tizen.TV.Logger
{
    /// <summary>
    /// Definition for errors in LoggerError
    /// </summary>
    public enum LoggerError
    {
        /// <summary>
        /// Call native function success
        /// </summary>
        None = 1,

        /// <summary>
        /// Call native function failed
        /// </summary>
        NativeCallFailed = 0,

        /// <summary>
        /// Invalid Argument
        /// </summary>
        InvalidArgument = -1,

        /// <summary>
        /// Server URL is empty
        /// </summary>
        ServerURLIsEmpty = -2,

        /// <summary>
        /// Service name mismathed
        /// </summary>
        ServiceNameMismathed = -3,

        /// <summary>
        /// Invalid event log level
        /// </summary>
        InvalidEventLogLevel = -4,

        /// <summary>
        /// PrivilegeCheckFailed
        /// </summary>
        PrivilegeCheckFailed = -5,
        /// <summary>
        /// ServiceNameIsEmpty
        /// </summary>
        ServiceNameIsEmpty = -98,
        /// <summary>
        /// EventNameIsEmpty
        /// </summary>
        EventNameIsEmpty = -99,

        /// <summary>
        /// Term of service for the logger service is not agreed, user shouldn't use this combination of {serviceName, eventName}
        /// </summary>
        TermsNotAgreed = -100,

        /// <summary>
        /// Get relative time failed
        /// </summary>
        GetRelativeTimeFailed = -101,

        /// <summary>
        /// Sending D-Bus message failed
        /// </summary>
        GdbusSyncCallFailed = -102,

        /// <summary>
        /// Creating background handle thread failed
        /// </summary>
        CreateHandleThreadFailed = -103,

        /// <summary>
        /// ServiceName is not existed and could not register in D-Bus
        /// </summary>
        ServiceNotExisted = -104,

        /// <summary>
        /// The EventName is not existed and could not register in D-Bus
        /// </summary>
        EventNotExisted = -105,

        /// <summary>
        /// AddEventLogSync is called too fast(in 1sec)
        /// </summary>
        AddEventTooFast = -106,

        /// <summary>
        /// Others
        /// </summary>
        Others = -107,
    }
}
