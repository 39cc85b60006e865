using System;
using System.Threading;
using Log = Tizen.Log;

namespace Tizen.TV.Application
{
    using static Interop.ThreadUtil;

    /// <summary>
    /// Class for Thread extended functionalities.
    /// </summary>
    public class ThreadUtil
    {
        /// <summary>
        /// Never run because the constructor is private and only static members exist, so SetName
        /// performs no privilege check.
        /// </summary>
        private ThreadUtil()
        {
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.PLATFORM_PRIVILEGE);
        }

        /// <summary>
        /// To set the name of the current thread.
        /// </summary>
        /// <param name="name">The name of the current thread.</param>
        public static void SetName(string name)
        {
            IntPtr pid = pthread_self();
            // The native name is set first and then the managed name; Thread.Name can be set only
            // once in .NET Standard 2.0, so a second call throws after the native rename has
            // already happened.
            pthread_setname_np(pid, name);
            Thread.CurrentThread.Name = name;
        }
    }
}
