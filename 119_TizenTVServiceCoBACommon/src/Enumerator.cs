using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;

using Tizen.TV.System;
using Tizen.Network.Connection;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common.CustomIPC;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// An enumeration of FSDLResult
    /// </summary>
    public enum FSDLResult { Unknown = 0, Success, Fail, Equal, Cancel,
        // Names the home Media service (069) compares: a success, and a download kept with an invalid DRM.
        SUCCEEDED = Success, WARN_INVALID_DRM }

    /// <summary>
    /// An enumeration of LogLevel
    /// </summary>
    public enum LogLevel {DBG=0, ERR, WRN, INF, CKT, EXCEPTION}

    /// <summary>
    /// OnDeadlock takes no arguments, so a handler gets no detail about what hung.
    /// </summary>
    public interface IWatchdogHandler
    {
        void OnDeadlock();
    }
}
