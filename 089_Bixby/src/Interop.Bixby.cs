/*
 * Wraps the native Bixby library by declaring its entry points and wrapping each one in a method
 * that logs, then throws through ErrorCodeExtensions when the returned ErrorCode is not None.
 * Callers initialize first, then register one state request callback and per-action execution
 * callbacks. They answer each request through the complete methods, passing back the handler
 * pointer the native code supplied. Delegates handed to native code are also stored in two static
 * lists, so they stay referenced while the library may call them. The nested Log class sends every
 * message under one tag with a fixed prefix.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;

internal static class Interop
{
    /// <summary>
    /// Cdecl matches the native calling convention for the function pointer built from this
    /// delegate.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void ExecutionRequestCallback(IntPtr actionHandler, IntPtr parameters, IntPtr userData);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void StateRequestCallback(IntPtr appStateHandler, IntPtr userData);

    /// <summary>
    /// The unchecked cast yields int.MinValue, so every error value below is negative;
    /// InvalidState, for example, is -2147483647.
    /// </summary>
    private const Int32 BIXBY2_ERROR = unchecked((Int32)0x80000000);

    /// <summary>
    /// Holding a delegate here keeps a managed reference to it, so it is not garbage collected
    /// while native code keeps its function pointer. Entries are only added, never removed.
    /// </summary>
    public static List<ExecutionRequestCallback> actionExecutionCallbackHolderList = new List<ExecutionRequestCallback>();
    public static List<StateRequestCallback> appStateCallbackHolderList = new List<StateRequestCallback>();

    internal enum ErrorCode
    {
        /// <summary>
        /// None is the only value that IsSuccess treats as success; any other value, even one
        /// outside this enum, counts as failure.
        /// </summary>
        None = 0,
        InvalidState = BIXBY2_ERROR + 1,
        InvalidParameter = BIXBY2_ERROR + 2,
        OutOfMemory = BIXBY2_ERROR + 3,
        PermissionDenied = BIXBY2_ERROR + 4,
        AlreadyInProgress = BIXBY2_ERROR + 5,
        NotSupported = BIXBY2_ERROR + 6
    }

    internal static class Libraries
    {
        public const string Bixby2 = "libbixby.so";
    }

    [DllImport(Libraries.Bixby2, EntryPoint = "bixby_initialize")]
    internal static extern ErrorCode Initialization();

    [DllImport(Libraries.Bixby2, EntryPoint = "bixby_deinitialize")]
    internal static extern ErrorCode Deinitialization();

    internal static void Initialize()
    {
        // ThrowIfFailed logs at error level and throws on failure, so the debug line after it runs
        // only when the native call succeeded.
        ErrorCodeExtensions.ThrowIfFailed(Initialization(), "Failed to initialize");
        Log.Debug( "Successful initialization");
    }

    internal static void Deinitialize()
    {
        ErrorCodeExtensions.ThrowIfFailed(Deinitialization(), "Failed to deinitialize");
        Log.Debug( "Successful deinitialization");
    }

    [DllImport(Libraries.Bixby2, EntryPoint = "bixby_set_app_state_request_cb")]
    internal static extern ErrorCode SetAppStateRequestCallback(StateRequestCallback callback, IntPtr userData);

    [DllImport(Libraries.Bixby2, EntryPoint = "bixby_unset_app_state_request_cb")]
    internal static extern ErrorCode UnsetStateRequestCallback();

    internal static void SetStateRequestCallback(StateRequestCallback callback)
    {
        // The delegate is stored before the native call, so it stays referenced even if
        // registration fails.
        appStateCallbackHolderList.Add(callback);
        // No user data is registered, so the callback always receives IntPtr.Zero as userData.
        ErrorCodeExtensions.ThrowIfFailed(SetAppStateRequestCallback(callback, IntPtr.Zero), "Failed to set state request callback");
        Log.Debug( "Successful registered state request callback");
    }

    internal static void ClearStateRequestCallback()
    {
        ErrorCodeExtensions.ThrowIfFailed(UnsetStateRequestCallback(), "Failed to unset state request callback");
        Log.Debug( "Successful de-registered state request callback");
    }

    [DllImport(Libraries.Bixby2, EntryPoint = "bixby_complete_app_state_request")]
    internal static extern ErrorCode CompleteStateRequest(IntPtr appStateHandler, string appState);

    internal static void CompleteApplicationStateRequest(IntPtr appStateHandler, string appState)
    {
        if (appState == null)
        {
            // The exception built here is thrown, so a null appState never reaches the native
            // call.
            throw ErrorCodeExtensions.GetException(ErrorCode.InvalidParameter, "Response string for application state request can not be null");
        }
        ErrorCodeExtensions.ThrowIfFailed(CompleteStateRequest(appStateHandler, appState), "Failed to complete state request");
        Log.Debug( "Finished processing application state request");
    }

    [DllImport(Libraries.Bixby2, EntryPoint = "bixby_set_action_execution_cb")]
    internal static extern ErrorCode SetActionExecutionCallback(string actionId, ExecutionRequestCallback callback, IntPtr userData);

    [DllImport(Libraries.Bixby2, EntryPoint = "bixby_unset_action_execution_cb")]
    internal static extern ErrorCode ClearActionExecutionCallback(string actionId);

    /// <summary>
    /// A null callback removes the native registration for actionId instead of setting one.
    /// </summary>
    internal static void SetActionExecutionCallback(string actionId, ExecutionRequestCallback callback)
    {
        // The delegate, null included, is stored before actionId is checked.
        actionExecutionCallbackHolderList.Add(callback);
        if (string.IsNullOrEmpty(actionId))
        {
            throw ErrorCodeExtensions.GetException(ErrorCode.InvalidParameter, "Action id field can not be null or empty");
        }
        if (callback != null)
        {
            ErrorCodeExtensions.ThrowIfFailed(SetActionExecutionCallback(actionId, callback, IntPtr.Zero), "Failed to set action execution request callback");
            Log.Debug( "Successful registered action execution request callback for " + actionId);
        }
        else
        {
            ErrorCodeExtensions.ThrowIfFailed(ClearActionExecutionCallback(actionId), "Failed to unset action execution request callback");
            Log.Debug( "Successful de-registered action execution request callback for " + actionId);
        }
    }

    [DllImport(Libraries.Bixby2, EntryPoint = "bixby_complete_action_execution")]
    internal static extern ErrorCode CompleteActionExecutionRequest(IntPtr actionHandler, String actionResult);

    /// <summary>
    /// A null actionResult is rejected with the exception that GetException maps from
    /// InvalidParameter, an ArgumentException, before the native call is made.
    /// </summary>
    internal static void CompleteExecutionRequest(IntPtr actionHandler, String actionResult)
    {
        if (actionResult == null)
        {
            throw ErrorCodeExtensions.GetException(ErrorCode.InvalidParameter, "Response string for execution request can not be null");
        }
        ErrorCodeExtensions.ThrowIfFailed(CompleteActionExecutionRequest(actionHandler, actionResult), "Failed to complete action execution request");
        Log.Debug( "Finished processing action execution request");
    }

    [DllImport(Libraries.Bixby2, EntryPoint = "bixby_get_action_name")]
    internal static extern ErrorCode GetActionNameRequest(IntPtr actionHandler, out string actionId);

    /// <summary>
    /// The action name is marshalled from native code into actionId. If the lookup fails,
    /// ThrowIfFailed throws, so callers only see actionId after a successful call.
    /// </summary>
    internal static void GetNameRequest(IntPtr actionHandler, out string actionId)
    {
        Log.Debug("Finished processing action execution request     .....");
        ErrorCode res = GetActionNameRequest(actionHandler, out actionId);
        ErrorCodeExtensions.ThrowIfFailed(res, "Failed to get action name");
    }

    /// <summary>
    /// Messages go to Tizen.Log under one tag, with the caller's file, member and line filled in by
    /// the caller-info attributes.
    /// </summary>
    internal class Log
    {
        private const string LogTag = "BIXBY_CSHARP";

        /// <summary>
        /// This prefix is prepended to every message, so "Successful initialization" is logged as
        /// "v1.0-beta.1.4.2 : Successful initialization".
        /// </summary>
        private const string AppSdkReleaseVersionNumber = "v1.0-beta.1.4.2 : ";

        internal static void Debug(string msg, [CallerFilePath] string file = "",
        [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Debug(LogTag, AppSdkReleaseVersionNumber + msg, file, func, line);
        }

        internal static void Error(string msg, [CallerFilePath] string file = "",
        [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Error(LogTag, AppSdkReleaseVersionNumber + msg, file, func, line);
        }
    }
}
