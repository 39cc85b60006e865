/*
 * Declares the native adinfo calls. The identifier getter hands back a natively allocated ANSI
 * string, which the wrapper copies and then frees with libc free. The tracking-limit query is
 * bound directly.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class Adinfo
    {
        [DllImport(Libraries.Adinfo, EntryPoint = "adinfo_get_tifa", CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetTIFA(ref IntPtr tifa);

        public static int GetTIFA(ref string tifa)
        {
            IntPtr nativeTifa = IntPtr.Zero;
            int ret = GetTIFA(ref nativeTifa);
            // A null pointer leaves the caller's string unchanged, and the native return code is
            // passed back in either case.
            if (nativeTifa != IntPtr.Zero)
            {
                tifa = Marshal.PtrToStringAnsi(nativeTifa);
                Interop.Libc.Free(nativeTifa);
            }
            return ret;
        }

        [DllImport(Libraries.Adinfo, EntryPoint = "adinfo_is_lat_enabled", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsLATEnabled();
    }
}
