/*
 * Declares the delegate type that native code calls with Cdecl convention to hand discovery values
 * over as one string, and aliases it for direct use in this namespace.
 */
using System.Runtime.InteropServices;

using CallbackDiscoveryValues = SmartView.Interop.Query.CallbackDiscoveryValues;

namespace SmartView
{
    /// <summary>
    /// Static container that nests the native interop declarations.
    /// </summary>
    internal static class Interop
    {
        /// <summary>
        /// Holds the discovery callback delegate type.
        /// </summary>
        internal static class Query
        {
            /// <summary>
            /// Defines query delegate.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            /// <feature>http://tizen.org/feature/network.wifi</feature>
            /// <param name="discoveryValues">Discovery value.</param>
            /// /// <since_tizen> 6 </since_tizen>
            /// <feature>http://tizen.org/feature/network.wifi</feature>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            internal delegate void CallbackDiscoveryValues(string discoveryValues);
        }
    }
}
