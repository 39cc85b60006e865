using System;

namespace Tizen.TV.Logger
{
    /// <summary>
    /// It defines NativeCallback delegate
    /// </summary>
    /// <param name="errorCode">The int value of ErrorCode</param>
    /// <param name="userData">The user data</param>
    public delegate void NativeCallback(int errorCode, IntPtr userData);
}
