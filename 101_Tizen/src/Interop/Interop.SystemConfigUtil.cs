using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    /// <summary>
    /// The C library's process environment, which native libraries read.
    /// </summary>
    internal static class SystemConfigUtil
    {
        [DllImport("libc.so.6", EntryPoint = "setenv")]
        internal static extern int SetEnv(string name, string val, int overwrite);

        [DllImport("libc.so.6", EntryPoint = "getenv")]
        internal static extern IntPtr GetEnv(string name);
    }
}
