/*
 * P/Invoke bindings to the ad library's initialize (app id plus response callback), finalize and
 * execute-message calls, and to a bridge routine that frees native buffers.
 */
using System;
using System.Runtime.InteropServices;
using global::Tizen.TV.Service.AdAgent;

internal static class Interop
{
     internal static class Libraries
     {
          public const string AdAgentApi = "/usr/lib/libad-api.so";
          public const string CommonBridge = "libdotnet-native-bridge.so";
     }

     internal static class AdAgent
     {
          /// <summary>
          /// The delegate becomes a native function pointer, so it must stay referenced while
          /// native code can call it.
          /// </summary>
          [DllImport(Libraries.AdAgentApi, CharSet = CharSet.Ansi)]
          internal static extern int InitialzeAd(string strLocalAppId, MsgPortResponseCallback callback);
          [DllImport(Libraries.AdAgentApi, CharSet = CharSet.Ansi)]
          internal static extern void FinalizeAd();
          [DllImport(Libraries.AdAgentApi, CharSet = CharSet.Ansi)]
          internal static extern void ExecuteAd(string strMsg);
     }

     internal static class Common
     {
          [DllImport(Libraries.CommonBridge)]
          internal static extern void free_native_data(IntPtr data);
     }
}
