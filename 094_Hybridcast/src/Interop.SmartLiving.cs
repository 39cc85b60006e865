/*
 * Bridges managed code to exported C functions of the native service library. Through them the
 * code registers one event callback, subscribes to and unsubscribes from numeric events, and makes
 * a generic Call that sends a function code and an input string and returns a native result block.
 * RemoteCall wraps Call with logging and reads the block's result string as JSON, taking its ret
 * field either as a bool or as a raw int. The JsonElement overload builds on the string overload
 * and re-parses the reply into a detached element. Each result wrapper is disposed by a using
 * block before RemoteCall returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Collections.Concurrent;

using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Hybridcast.Utility;
using Utility = Tizen.TV.Broadcast.Hybridcast.Utility;

internal static partial class Interop
{
    internal static class FIIPCConnection_Bridge
    {
        /// <summary>
        /// GetFunctionPointerForDelegate does not keep the delegate alive, so the caller must hold
        /// a reference for as long as native code may call back; null is sent as a zero pointer.
        /// </summary>
        public static void RegisterSliveCallBack(EventHandleFunc callback)
        {
            var callback_local = (callback == null) ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(callback);
            Interop.FIIPCConnection_Bridge.Internal.RegisterSliveCallBack_0(callback_local);
        }

        public static CallResult Call(System.String FunctionCode, System.String InputString)
        {
            // Both strings are copied into unmanaged ANSI buffers that are freed as soon as Call_0
            // returns, so they are valid only during that call.
            var FunctionCode_local = global::System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(FunctionCode);
            var InputString_local = global::System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(InputString);
            var __ret = Interop.FIIPCConnection_Bridge.Internal.Call_0(FunctionCode_local, InputString_local);
            global::System.Runtime.InteropServices.Marshal.FreeHGlobal(FunctionCode_local);
            global::System.Runtime.InteropServices.Marshal.FreeHGlobal(InputString_local);
            CallResult __result0;
            // A zero address yields null, an address already in NativeToManagedMap reuses that
            // wrapper, and any other address gets a new non-owning wrapper that is not added to
            // the map.
            if (__ret == IntPtr.Zero) __result0 = null;
            else if (Interop.CallResult.NativeToManagedMap.ContainsKey(__ret))
                __result0 = Interop.CallResult.NativeToManagedMap[__ret];
            else __result0 = Interop.CallResult.__CreateInstance(__ret);
            return __result0;
        }

        public static int SubscribeSliveEvent(int @event)
        {
            return Interop.FIIPCConnection_Bridge.Internal.SubscribeSliveEvent_0(@event);
        }

        public static int UnSubsribeSliveEvent(int @event)
        {
            return Interop.FIIPCConnection_Bridge.Internal.UnSubsribeSliveEvent_0(@event);
        }

        public static void DisposeCallResult(CallResult pResult)
        {
            var pResult_local = (pResult == null) ? IntPtr.Zero : pResult.__Instance;
            Interop.FIIPCConnection_Bridge.Internal.DisposeCallResult_0(pResult_local);
        }

        /// <summary>
        /// Returns false with an empty output when there is no result block or no result string.
        /// Otherwise it returns ret read as a bool: for example, {"ret":1} gives true, while
        /// {"ret":0} or a reply without ret gives false.
        /// </summary>
        internal static bool RemoteCall(string methodName, string jsonEncodedInput, out string jsonEncodedOutput)
        {
            string valueString;
            valueString = string.Format("Before call /{0}/{1}", methodName, jsonEncodedInput);
            Utility.Logger.Debug(valueString);
            bool isSuccess = false;
            // Disposing the wrapper drops its map entry and frees memory only when the wrapper
            // owns its block.
            using (var pResult = Call(methodName, jsonEncodedInput))
            {
                if (pResult == null || pResult.OutString == null)  //simple check if operation encoded Null as return value or Out string...
                {
                    jsonEncodedOutput = "";
                    valueString = string.Format($"jsonEncodedInput is null");
                    Utility.Logger.Debug(valueString);
                    isSuccess = false;
                    return isSuccess;
                }
                else
                {
                    jsonEncodedOutput = pResult.OutString;
                    valueString = string.Format("After call /{0}/{1}/{2}/", methodName, jsonEncodedInput, jsonEncodedOutput);
                    Utility.Logger.Info(valueString);
                    // ParseReturnValue throws on text that is not valid JSON; the exception leaves
                    // RemoteCall after the using block has disposed the wrapper.
                    isSuccess = ParseReturnValue(jsonEncodedOutput);
                    Utility.Logger.Info("[RemoteCall] jsonEncodedOutput :" + jsonEncodedOutput);
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Here success means only that a result string came back: the method returns true even
        /// when ret is missing or zero. outRes carries the raw ret number, or -1 when ret is absent
        /// or not a number.
        /// </summary>
        internal static bool RemoteCall(string methodName, string jsonEncodedInput, out string jsonEncodedOutput, out int outRes)
        {
            string valueString;
            valueString = string.Format("Before call /{0}/{1}", methodName, jsonEncodedInput);
            Utility.Logger.Debug(valueString);
            using (var pResult = Call(methodName, jsonEncodedInput))
            {
                if (pResult == null || pResult.OutString == null)  //simple check if operation encoded Null as return value or Out string...
                {
                    jsonEncodedOutput = "";
                    valueString = string.Format($"jsonEncodedInput is null");
                    Utility.Logger.Debug(valueString);
                    outRes = -1;
                    return false;
                }
                else
                {
                    jsonEncodedOutput = pResult.OutString;
                    valueString = string.Format("After call /{0}/{1}/{2}/", methodName, jsonEncodedInput, jsonEncodedOutput);
                    Utility.Logger.Info(valueString);
                    outRes = ParseOrgValue(jsonEncodedOutput);
                    Utility.Logger.Info("[RemoteCall] jsonEncodedOutput :" + jsonEncodedOutput);
                }
            }
            return true;
        }

        /// <summary>
        /// Succeeds only when the string overload does, so a reply whose ret is false or 0 gives
        /// false and a default element even if it carries data.
        /// </summary>
        internal static bool RemoteCall(string methodName, JsonElement inJsonElem, out JsonElement outJSonElem)
        {
            string inJsonString = inJsonElem.ToString();
            Utility.Logger.Info("[RemoteCall] methodName :" + methodName + " inJsonString  " + inJsonString);
            if (!RemoteCall(methodName, inJsonString, out string outJsonString))
            {
                outJSonElem = default;
                return false;
            }
            else
            {
                Utility.Logger.Info("[RemoteCall] outJsonString :" + outJsonString);
                // The reply already parsed inside ParseReturnValue on the way to a true result, so
                // a syntax error cannot reach this parse.
                using (JsonDocument doc = JsonDocument.Parse(outJsonString))
                {
                    // Clone copies the root out of the document, because elements of a disposed
                    // JsonDocument can no longer be read.
                    outJSonElem = doc.RootElement.Clone();
                }

                return true;
            }
        }

        /// <summary>
        /// A number counts as true when it is nonzero, so 2 gives true and 0 gives false; a JSON
        /// bool is taken as it is; blank text, a missing ret or any other kind gives false.
        /// </summary>
        internal static bool ParseReturnValue(string jsonString)
        {
            bool returnValue = false;
            if (!String.IsNullOrWhiteSpace(jsonString))
            {
                using (JsonDocument document = JsonDocument.Parse(jsonString))
                {
                    if (document.RootElement.TryGetProperty("ret", out JsonElement element))
                    {
                        if (element.ValueKind == JsonValueKind.Number)
                        {
                            int retInt = element.GetInt32();
                            returnValue =Convert.ToBoolean(retInt);
                        }
                        else if (element.ValueKind == JsonValueKind.True || element.ValueKind == JsonValueKind.False)
                        {
                            returnValue = element.GetBoolean();
                        }
                        else
                        {
                            Utility.Logger.Error("[ParseReturnValue][ret] ret is not number or bool -> just return false");
                            // Returns early, so this case skips the closing info log.
                            return false;
                        }
                    }
                }
            }
            Utility.Logger.Info("[ParseReturnValue][ret]value :" + returnValue.ToString());
            return returnValue;
        }

        /// <summary>
        /// Each import uses the C calling convention and binds to the exported symbol of the same
        /// name in the library named by Libraries.ITVSlib.
        /// </summary>
        public struct Internal
        {
            [global::System.Runtime.InteropServices.DllImport(Interop.Libraries.ITVSlib, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint = "RegisterSliveCallBack")]
            internal static extern void RegisterSliveCallBack_0(IntPtr callback);

            [global::System.Runtime.InteropServices.DllImport(Interop.Libraries.ITVSlib, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint = "Call")]
            internal static extern global::System.IntPtr Call_0(global::System.IntPtr FunctionCode, global::System.IntPtr InputString);

            [global::System.Runtime.InteropServices.DllImport(Interop.Libraries.ITVSlib, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint = "SubscribeSliveEvent")]
            internal static extern int SubscribeSliveEvent_0(int @event);

            [global::System.Runtime.InteropServices.DllImport(Interop.Libraries.ITVSlib, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint = "UnSubsribeSliveEvent")]
            internal static extern int UnSubsribeSliveEvent_0(int @event);

            [global::System.Runtime.InteropServices.DllImport(Interop.Libraries.ITVSlib, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint = "DisposeCallResult")]
            internal static extern void DisposeCallResult_0(global::System.IntPtr pResult);
        }
    }
}
