/*
 * Names the shared library path that the bridge's native imports load from.
 */
using global::System;
using global::System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static class Libraries
    {
        public const string ITVSlib = "/usr/lib/libslive-provider.so.0.1";
    }
}
