/*
 * Declares the native entry points that read, set and check the input source. The SourceAPI
 * wrappers call them and return each integer status to their callers unchanged.
 */
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class Libraries
    {
        public const string EPSYSTEMAPI_SO = "/usr/lib/libep-system-api.so";
    }

    internal static partial class SourceAPIs
    {
        [DllImport(Libraries.EPSYSTEMAPI_SO)]
        internal static extern int ep_source_get_source(ref int nSource, int nProfileType,int nCallerType);
        [DllImport(Libraries.EPSYSTEMAPI_SO)]
        internal static extern int ep_source_set_source(int nSource, int nProfileType,int nBannerType,int nCallerType, string strServiceId);
        [DllImport(Libraries.EPSYSTEMAPI_SO)]
        internal static extern int ep_source_check_source_existed(int nSource);
    }
}
