/*
 * Declares P/Invoke bindings to a native analyzer library loaded from one fixed path: a setup
 * call, an app-connect call that takes a name, and two calls that register managed callbacks for
 * native code to invoke. The delegates use Cdecl to match the imports, and a registered delegate
 * instance must be kept referenced by the caller, because marshalling it to a function pointer
 * does not keep it alive.
 */
using System;
using System.Runtime.InteropServices;
#pragma warning disable CS1591

namespace Tizen.TV.NUI
{
    internal static partial class Interop
    {
        internal static class Library
        {
            /// <summary>
            /// All four imports below resolve against this path, so changing it moves every entry
            /// point at once.
            /// </summary>
            public const string NUIAnalyzer = "/usr/lib/libclouseau.so.0.2.0";
        }

        internal static class NUIAnalyzer
        {

            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            internal delegate void NUIAnalyzerCallback();
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            internal delegate void NUIAnalyzerHighlightCallback(int x, int y, int w, int h);

            /// <summary>
            /// The returned pointer is handed back unchanged and is not interpreted here.
            /// </summary>
            [DllImport(Interop.Library.NUIAnalyzer, EntryPoint = "clouseau_init", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern IntPtr Initialize();

            [DllImport(Interop.Library.NUIAnalyzer, EntryPoint = "clouseau_app_connect", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern IntPtr Connect(string name);

            [DllImport(Interop.Library.NUIAnalyzer, EntryPoint = "analyzer_user_recive_event_register", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern void RegisterRequestCallback(NUIAnalyzerCallback func);

            [DllImport(Interop.Library.NUIAnalyzer, EntryPoint = "analyzer_user_highlight_register", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern void RegisterHighlighyCallback(NUIAnalyzerHighlightCallback func);

        }

    }
}
