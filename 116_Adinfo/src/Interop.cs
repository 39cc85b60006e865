/*
 * Callback shape that native code invokes with an error code and the user data pointer.
 */
using System;

internal static partial class Interop
{
    internal delegate void NativeCallback(int errorCode, IntPtr userData);
}
