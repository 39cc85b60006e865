/*
 * Sets the current thread's name both on the native pthread, where system tools show it, and on
 * the managed Thread object, so both views carry the same name.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public class FSThread
    {
        [DllImport("/usr/lib/libpthread.so.0")]
        private static extern IntPtr pthread_self();

        [DllImport("/usr/lib/libpthread.so.0")]
        private static extern void pthread_setname_np(IntPtr threadHandle, string name);

        public static void SetName(string name)
        {
            var nativeHandle = pthread_self();
            pthread_setname_np(nativeHandle, name);

            Thread.CurrentThread.Name = name;
        }
    }
}
